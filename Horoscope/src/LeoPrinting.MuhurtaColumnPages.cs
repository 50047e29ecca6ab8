/*
 * Lays out a printed muhurta result as a series of fixed-grid pages, either in three columns
 * (date, time window, peak suitability) built from each date's time table, or in two columns
 * (date, weekday) built from the date table alone. Both layout methods follow the same page cycle:
 * ScaleMuhurtaPage sets the scale and font sizes, CreateMuhurtaGrid builds the 50-row content
 * grid, and CreateMuhurtaClipGrid with CreateMuhurtaViewbox builds the positioned container around
 * it. When the row counter reaches the row count, CloseMuhurtaPage attaches the finished page to
 * Page and a fresh set of grids is created. The first page carries a title and a heading row,
 * while later pages start their data at row 0. The methods share the class fields for scale,
 * fonts, page counters and the date and time tables, and set DallaRa.GlobalFunction.ActiveSet to
 * activeSet while the data calls run.
 */
using System.Resources;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using OAM = System.Reflection.Missing;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Windows.Documents;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Printing;
using System.Windows.Annotations;
using System.Diagnostics.CodeAnalysis;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        #region User Defined Private Functions

        /// <summary>
        /// Builds the three-column pages. For each date in dateTable it fetches that date's time
        /// table and merges consecutive rows marked 0 in timeBuffer into one window. A row marked
        /// 1, or the end of the table, closes the window and writes one line: the date (on the
        /// date's first window only), the window's start and end, and the highest column-2 value in
        /// it. left, top, width and height feed the scaling, while right and bottom are used
        /// unscaled as clip grid margins.
        /// </summary>
        private void LayoutThreeColumnPages(double left, double right, double top, double bottom, double width, double height)
        {
            double nleft = left;
            double nright = right;
            double nbottom = bottom;

            // This return happens before ActiveSet or the tables are touched, so nothing is drawn
            // and PrintButton keeps its previous visibility.
            if (IsDisabled) return;

            double left_region;
            double top_region;
            // This is called here and again for every new page, so left_region, top_region and the
            // three font sizes are recomputed for each page.
            ScaleMuhurtaPage(nleft, top, width, height, out left_region, out top_region);

            //define an outer grid with columns for date, time and suitability
            int rows = 50;
            // The three column widths 320, 280 and 40 are scaled by ScaleX inside CreateMuhurtaGrid;
            // 50 rows per page include the title and heading rows on the first page.
            System.Windows.Controls.Grid grid_main = CreateMuhurtaGrid(width, height, rows, 320, 280, 40);

            System.Windows.Controls.TextBlock tb;

            // index is the next free row of the current grid_main. It starts at -1 and reaches 3
            // before the data: the title spans rows 0 and 1 and the headings use row 2. The first
            // page therefore holds 47 data rows (3 to 49), and each later page holds 50 (0 to 49).
            int index = -1;

            index++;

            //define grid to use for clipping and alignment
            System.Windows.Controls.Grid grid = CreateMuhurtaClipGrid(left_region, top_region, nright, nbottom, width, height);
            System.Windows.Controls.Viewbox vb = CreateMuhurtaViewbox();

            // ActiveSet is cleared and then set to activeSet before the date and time calls, and
            // it is cleared again when the layout finishes.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = activeSet;

            // dateMode is a field. It is set to 1 and then passed to CallFillDates, which replaces
            // dateTable on each layout.
            dateMode = 1;
            dateTable = muhurtaProcess.CallFillDates(dateMode);

            DataTable gridResult = new DataTable();
            // gridResult receives the subcategories of CategoryIndex for ChartType. The Select
            // filter must find at least one row whose SubIndex equals subIndex, otherwise
            // rowsResult[0] throws IndexOutOfRangeException.
            DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref gridResult, (byte)CategoryIndex);
            DataRow[] rowsResult = gridResult.Select("SubIndex=" + subIndex);
            string str = rowsResult[0]["SubCategory"].ToString();

            //add muhurta subject in first row
            index++;

            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = TitleFontSize2;
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily11;
            tb.FontWeight = FontWeights.Bold;
            // index is 1 here, so the title starts at row 0 and spans rows 0 and 1 across all
            // three columns.
            System.Windows.Controls.Grid.SetRow(tb, index - 1);
            System.Windows.Controls.Grid.SetRowSpan(tb, 2);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            System.Windows.Controls.Grid.SetColumnSpan(tb, 3);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Text = str;

            grid_main.Children.Add(tb);

            //--------------------------------------------------
            //Display date-time heading
            //--------------------------------------------------
            index++;

            // Latitudes holds the two localized heading texts, and only the first segment returned
            // by ExpandTemplateSegments is used for each. Heading j goes into column j, which puts
            // Date in column 0 and Time in column 1.
            Latitudes = new string[]
            {
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0]
            };

            int j;
            for (j = 0; j < Latitudes.Length; j++)
            {
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tb.FontFamily = Fonts.TextFamily11;
                tb.FontWeight = FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(tb, index);
                System.Windows.Controls.Grid.SetColumn(tb, j);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = Latitudes[j];
                grid_main.Children.Add(tb);
            }

            //----------------------------------------
            //show heading suitability
            //----------------------------------------
            tb = new System.Windows.Controls.TextBlock();
            // The suitability heading uses CellFontSize and TextFamily25 rather than the heading
            // font. It sits in column 2, on the same row as the two text headings.
            tb.FontSize = CellFontSize;

            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = FontWeights.Bold;
            System.Windows.Controls.Grid.SetRow(tb, index);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.Text = "%";
            grid_main.Children.Add(tb);

            //data rows
            index++;
            str = "";
            // This is the window state for the current date. bfirstfound and bsecondfound mark an
            // open window, strFirst and strSecond hold its start and end text, nMaxSuit holds its
            // highest column-2 value, and nCheck counts how many windows of the date have been
            // written.
            bool bfirstfound = false;
            bool bsecondfound = false;
            string strFirst = "";
            string strSecond = "";

            DallaRa.DtType myDt = new DallaRa.DtType();

            // OldMonth and OldYear start at 0, so the first date always gets a month heading,
            // since a valid month is 1 to 12.
            int OldMonth = 0;
            int OldYear = 0;
            int nCheck = 0;
            int nMaxSuit = 0;

            int i1;

            for (i1 = 0; i1 < dateTable.Rows.Count; i1++)
            {
                // The page break is checked before each date. When index reaches rows, the full
                // page is closed and a new one begins at row 0 with no title or headings. The
                // whole layout stops if CloseMuhurtaPage returns false.
                if (index == rows)
                {
                    index = -1;
                    if (!CloseMuhurtaPage(grid_main, grid, vb)) return;

                    ScaleMuhurtaPage(nleft, top, width, height, out left_region, out top_region);
                    grid_main = CreateMuhurtaGrid(width, height, rows, 320, 280, 40);
                    index++;
                    grid = CreateMuhurtaClipGrid(left_region, top_region, nright, nbottom, width, height);
                    vb = CreateMuhurtaViewbox();
                }

                str = dateTable.Rows[i1][0].ToString();
                // myDt parses the date's column-0 text so that its month and year can be compared
                // with the previous date's.
                myDt.StrToDtType(str);

                // A month heading spanning the date and time columns is inserted whenever the
                // month or the year changes, so the same month in a new year also gets one. It
                // takes one row ahead of the date's windows.
                if (myDt.Month != OldMonth || myDt.Year != OldYear)
                {
                    //insert month and year within row
                    OldMonth = myDt.Month;
                    OldYear = myDt.Year;
                    tb = new System.Windows.Controls.TextBlock();
                    System.Windows.Controls.Grid.SetRow(tb, index);
                    System.Windows.Controls.Grid.SetColumn(tb, 0);
                    System.Windows.Controls.Grid.SetColumnSpan(tb, 2);
                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    Run run = new Run();
                    run.FontFamily = Fonts.TextFamily11;
                    // MonthNames is indexed by month minus one, so Month must be 1..12; a month of 0
                    // would index -1 and throw.
                    run.Text = MonthNames[OldMonth - 1];
                    run.FontSize = SmallFontSize2;
                    run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    tb.Inlines.Add(run);
                    run = new Run();
                    run.FontFamily = Fonts.TextFamily25;
                    run.Text = "," + OldYear;
                    run.FontSize = CellFontSize;
                    run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    tb.Inlines.Add(run);
                    grid_main.Children.Add(tb);

                    index++;
                }

                bestTimeIndex = 0;
                SelectedDateIndex = i1;

                // SelectedDateIndex carries the date's position in dateTable, so timeTable, timeBuffer and
                // timeIndexes all describe the date at i1. They are refilled per date, and the
                // windows are read only after this call.
                timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
                recordResult = muhurtaProcess.SetRecForMuArr((byte)2, SelectedDateIndex, 0);

                // The window state resets for each date, so a window never spans two dates and the
                // date text appears again on the first window of each date.
                bfirstfound = false;
                bsecondfound = false;

                nCheck = 0;
                nMaxSuit = 0;

                int j1;
                // If no row of the time table is marked 0, the date gets no row at all, although a
                // month heading may already have been written for it.
                for (j1 = 0; j1 < timeTable.Rows.Count; j1++)
                {
                    // This is the same page break as for dates, checked before each time row. A
                    // window is written at the current index, so a window written right after a
                    // break lands on row 0 of the new page.
                    if (index == rows)
                    {
                        index = -1;
                        if (!CloseMuhurtaPage(grid_main, grid, vb)) return;

                        ScaleMuhurtaPage(nleft, top, width, height, out left_region, out top_region);
                        grid_main = CreateMuhurtaGrid(width, height, rows, 320, 280, 40);
                        index++;
                        grid = CreateMuhurtaClipGrid(left_region, top_region, nright, nbottom, width, height);
                        vb = CreateMuhurtaViewbox();
                    }
                    str = timeTable.Rows[j1][0].ToString();
                    // A 0 in timeBuffer adds the row to the window. The first such row supplies
                    // the start text from column 0. Every such row replaces the end text with its
                    // column 1 and raises nMaxSuit to its column 2 if that is larger. For example,
                    // two 0 rows with column-2 values 60 and 75 leave nMaxSuit at 75 and strSecond
                    // at the second row's column 1.
                    if (timeBuffer[j1] == 0)
                    {
                        if (bfirstfound == false)
                        {
                            strFirst = str;
                            bfirstfound = true;
                            str = timeTable.Rows[j1][1].ToString();
                            strSecond = str;
                            bsecondfound = true;
                            if (nMaxSuit < Convert.ToInt32(timeTable.Rows[j1][2])) nMaxSuit = Convert.ToInt32(timeTable.Rows[j1][2]);
                        }
                        else
                        {
                            str = timeTable.Rows[j1][1].ToString();
                            strSecond = str;
                            bsecondfound = true;
                            if (nMaxSuit < Convert.ToInt32(timeTable.Rows[j1][2])) nMaxSuit = Convert.ToInt32(timeTable.Rows[j1][2]);
                        }
                    }
                    else if (timeBuffer[j1] == 1)
                    {
                        // A 1 in timeBuffer closes an open window and writes one line: the date in
                        // column 0 when nCheck reaches 1, the start-end text in column 1, and
                        // nMaxSuit with a percent sign in column 2. With no open window it writes
                        // nothing. Values other than 0 and 1 neither extend nor close a window.
                        if (bfirstfound == true)
                        {
                            if (bsecondfound == true)
                            {
                                str = strFirst + "-" + strSecond;
                                ++nCheck;
                                // Only the date's first window shows the date, and later windows
                                // of the same date leave column 0 empty.
                                if (nCheck == 1)
                                {
                                    tb = new System.Windows.Controls.TextBlock();
                                    tb.FontSize = CellFontSize;
                                    tb.FontFamily = Fonts.TextFamily25;
                                    tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                    System.Windows.Controls.Grid.SetRow(tb, index);
                                    System.Windows.Controls.Grid.SetColumn(tb, 0);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    tb.Text = dateTable.Rows[i1][0].ToString();
                                    grid_main.Children.Add(tb);
                                }

                                tb = new System.Windows.Controls.TextBlock();
                                tb.FontSize = CellFontSize;
                                tb.FontFamily = Fonts.TextFamily25;
                                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                System.Windows.Controls.Grid.SetRow(tb, index);
                                System.Windows.Controls.Grid.SetColumn(tb, 1);
                                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                tb.Text = str;
                                grid_main.Children.Add(tb);

                                //display maximum suit
                                str = nMaxSuit.ToString() + "%";
                                tb = new System.Windows.Controls.TextBlock();
                                tb.FontSize = CellFontSize;
                                tb.FontFamily = Fonts.TextFamily25;
                                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                System.Windows.Controls.Grid.SetRow(tb, index);
                                System.Windows.Controls.Grid.SetColumn(tb, 2);
                                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                tb.Text = str;
                                grid_main.Children.Add(tb);

                                // Clearing the flags and nMaxSuit after the line is written starts
                                // the next window fresh. strFirst and strSecond are simply
                                // overwritten by the next 0 row.
                                index++;
                                bfirstfound = false;
                                bsecondfound = false;
                                nMaxSuit = 0;
                            }
                        }
                    }

                    // At the date's last time row, an open window is flushed the same way, so a
                    // window that runs to the end of the table is still shown. If that row was a
                    // 1, the window was already closed above and nothing is written twice.
                    if (j1 == timeTable.Rows.Count - 1)
                    {
                        if (bfirstfound == true)
                        {
                            if (bsecondfound == true)
                            {
                                str = strFirst + "-" + strSecond;
                                ++nCheck;
                                if (nCheck == 1)
                                {
                                    tb = new System.Windows.Controls.TextBlock();
                                    tb.FontSize = CellFontSize;
                                    tb.FontFamily = Fonts.TextFamily25;
                                    tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                    System.Windows.Controls.Grid.SetRow(tb, index);
                                    System.Windows.Controls.Grid.SetColumn(tb, 0);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    tb.Text = dateTable.Rows[i1][0].ToString();
                                    grid_main.Children.Add(tb);
                                }

                                tb = new System.Windows.Controls.TextBlock();
                                tb.FontSize = CellFontSize;
                                tb.FontFamily = Fonts.TextFamily25;
                                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                System.Windows.Controls.Grid.SetRow(tb, index);
                                System.Windows.Controls.Grid.SetColumn(tb, 1);
                                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                tb.Text = str;
                                grid_main.Children.Add(tb);

                                //display maximum suit
                                str = nMaxSuit.ToString() + "%";
                                tb = new System.Windows.Controls.TextBlock();
                                tb.FontSize = CellFontSize;
                                tb.FontFamily = Fonts.TextFamily25;
                                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                System.Windows.Controls.Grid.SetRow(tb, index);
                                System.Windows.Controls.Grid.SetColumn(tb, 2);
                                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                tb.Text = str;
                                grid_main.Children.Add(tb);

                                index++;
                                bfirstfound = false;
                                bsecondfound = false;
                                nMaxSuit = 0;
                            }
                        }
                    }
                }
            }

            // The last page is attached here rather than through CloseMuhurtaPage. The page
            // counters, AddCurrentPage, PageLabels and StartPage are therefore not touched for it.
            vb.Child = grid_main;
            grid.Children.Add(vb);
            Page.Children.Add(grid);

            DallaRa.GlobalFunction.ActiveSet = null;

            // PrintButton is shown only when the layout runs to this point; the IsDisabled return
            // and a false from CloseMuhurtaPage both leave before it.
            PrintButton.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Builds the two-column pages with one row per date from dateTable. Each row holds the
        /// date text and the weekday name selected by the date's column 1, and a month and year
        /// heading comes before the first date of each month. It shares the page cycle, title and
        /// heading layout of LayoutThreeColumnPages but makes no time-table calls.
        /// </summary>
        private void LayoutTwoColumnPages(double left, double right, double top, double bottom, double width, double height)
        {
            double nleft = left;
            double nright = right;
            double nbottom = bottom;

            if (IsDisabled) return;

            double left_region;
            double top_region;
            ScaleMuhurtaPage(nleft, top, width, height, out left_region, out top_region);

            //define an outer grid with columns for date and weekday
            int rows = 50;
            // Two columns of 80 scaled by ScaleX; the main grid here is named grid and the clip grid
            // tmpgrid, the reverse of the three-column layout.
            System.Windows.Controls.Grid grid = CreateMuhurtaGrid(width, height, rows, 80, 80);

            System.Windows.Controls.TextBlock tb;

            // The row budget matches the three-column layout: data begins at row 3 on the first
            // page and at row 0 on later pages.
            int index = -1;

            index++;

            //define grid to use for clipping and alignment
            System.Windows.Controls.Grid tmpgrid = CreateMuhurtaClipGrid(left_region, top_region, nright, nbottom, width, height);
            System.Windows.Controls.Viewbox vb = CreateMuhurtaViewbox();

            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = activeSet;

            dateMode = 1;
            dateTable = muhurtaProcess.CallFillDates(dateMode);

            DataTable gridResult = new DataTable();
            DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref gridResult, (byte)CategoryIndex);
            DataRow[] rowsResult = gridResult.Select("SubIndex=" + subIndex);
            string str = rowsResult[0]["SubCategory"].ToString();

            //add muhurta subject in first row
            index++;

            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = TitleFontSize2;
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily11;
            tb.FontWeight = FontWeights.Bold;
            System.Windows.Controls.Grid.SetRow(tb, index - 1);
            System.Windows.Controls.Grid.SetRowSpan(tb, 2);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            // Here the title spans both columns, because this grid has only two.
            System.Windows.Controls.Grid.SetColumnSpan(tb, 2);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Text = str;
            grid.Children.Add(tb);

            //--------------------------------------------------
            //Display date-day heading
            //--------------------------------------------------
            index++;

            // The headings are the Date and Day1 resource texts, placed in columns 0 and 1.
            Latitudes = new string[]
            {
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0]
            };

            int j;
            for (j = 0; j < Latitudes.Length; j++)
            {
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tb.FontFamily = Fonts.TextFamily11;
                tb.FontWeight = FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(tb, index);
                System.Windows.Controls.Grid.SetColumn(tb, j);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = Latitudes[j];
                grid.Children.Add(tb);
            }

            //data rows
            index++;
            str = "";

            DallaRa.DtType myDt = new DallaRa.DtType();

            int OldMonth = 0;
            int OldYear = 0;

            int i1;

            for (i1 = 0; i1 < dateTable.Rows.Count; i1++)
            {
                // The loop runs a second time after a month heading is added, so the page break is
                // checked again before the date row. The second pass finds the month unchanged and
                // exits. For example, at index 48 a heading takes row 48 and the date then goes on
                // row 49. At index 49 the heading takes row 49, index becomes 50, and the second
                // pass breaks the page so the date lands on row 0.
                bool bMonthAdded;
                do
                {
                    if (index == rows)
                    {
                        index = -1;
                        if (!CloseMuhurtaPage(grid, tmpgrid, vb)) return;

                        ScaleMuhurtaPage(nleft, top, width, height, out left_region, out top_region);
                        grid = CreateMuhurtaGrid(width, height, rows, 80, 80);
                        index++;
                        tmpgrid = CreateMuhurtaClipGrid(left_region, top_region, nright, nbottom, width, height);
                        vb = CreateMuhurtaViewbox();
                    }

                    str = dateTable.Rows[i1][0].ToString();
                    myDt.StrToDtType(str);

                    bMonthAdded = myDt.Month != OldMonth || myDt.Year != OldYear;
                    if (bMonthAdded)
                    {
                        //insert month and year within row
                        OldMonth = myDt.Month;
                        OldYear = myDt.Year;
                        tb = new System.Windows.Controls.TextBlock();
                        System.Windows.Controls.Grid.SetRow(tb, index);
                        System.Windows.Controls.Grid.SetColumn(tb, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(tb, 2);
                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        Run run = new Run();
                        run.FontFamily = Fonts.TextFamily11;
                        run.Text = MonthNames[OldMonth - 1];
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        tb.Inlines.Add(run);
                        run = new Run();
                        run.FontFamily = Fonts.TextFamily25;
                        run.Text = "," + OldYear;
                        run.FontSize = CellFontSize;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        tb.Inlines.Add(run);
                        grid.Children.Add(tb);

                        index++;
                    }
                }
                while (bMonthAdded);

                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.TextFamily25;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(tb, index);
                System.Windows.Controls.Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = dateTable.Rows[i1][0].ToString();
                grid.Children.Add(tb);

                //display weekday
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.TextFamily11;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(tb, index);
                System.Windows.Controls.Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                // Column 1 of dateTable is used directly as an index into WeekdayNames, so its
                // values must lie within the array's bounds.
                tb.Text = WeekdayNames[Convert.ToInt32(dateTable.Rows[i1][1])];
                grid.Children.Add(tb);

                // Each date takes exactly one row here, unlike the three-column layout, where a
                // date takes one row per window.
                index++;
            }

            // As in the three-column layout, the last page is attached directly, without advancing
            // the page counters or calling StartPage.
            vb.Child = grid;
            tmpgrid.Children.Add(vb);
            Page.Children.Add(tmpgrid);

            DallaRa.GlobalFunction.ActiveSet = null;

            PrintButton.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// This resets BaseOffset and rescales for every page, recomputing the region origin and
        /// the three font sizes. It uses the smaller of ScaleX and ScaleY so text keeps its proportions
        /// on non-square scaling. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9, and BaseSize +
        /// Padding of 10 becomes font size 9. The cast to int truncates, so fonts round down.
        /// </summary>
        private void ScaleMuhurtaPage(double left, double top, double width, double height, out double left_region, out double top_region)
        {
            BaseOffset = 0;
            ComputeScale(width, height);

            left_region = ScaleHorizontal(left);
            top_region = ScaleVertical(top);

            double MyScale = ScaleX;
            if (ScaleX > ScaleY) MyScale = ScaleY;

            SmallFontSize2 = (int)((BaseSize + Padding) * MyScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * MyScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * MyScale);
        }

        /// <summary>
        /// Each entry in columnWidths adds one column, scaled by ScaleX. Rows are star-sized and
        /// equal, so each gets 1/rows of the scaled height, whether or not it is filled.
        /// </summary>
        private System.Windows.Controls.Grid CreateMuhurtaGrid(double width, double height, int rows, params double[] columnWidths)
        {
            System.Windows.Controls.Grid grid_main;
            grid_main = new System.Windows.Controls.Grid();

            //give width and height to the main grid
            grid_main.Width = width * WidthScale;
            grid_main.Height = height * HeightScale;

            System.Windows.Controls.ColumnDefinition column;
            int i;
            for (i = 0; i < columnWidths.Length; i++)
            {
                column = new System.Windows.Controls.ColumnDefinition();
                // Widths are absolute lengths rather than star sizes, so the column sum can differ
                // from the grid width. For example, 320, 280 and 40 at ScaleX 1 give columns
                // totalling 640.
                column.Width = new System.Windows.GridLength(columnWidths[i] * ScaleX);
                grid_main.ColumnDefinitions.Add(column);
            }

            //define reqired number of rows
            for (i = 0; i < rows; i++)
            {
                grid_main.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            }

            return grid_main;
        }

        /// <summary>
        /// Builds the single-cell container that positions a page. left_region and top_region
        /// arrive already scaled from ScaleMuhurtaPage, while right and bottom are used as given
        /// for the right and bottom margins. Its width and height match the content grid from
        /// CreateMuhurtaGrid.
        /// </summary>
        private System.Windows.Controls.Grid CreateMuhurtaClipGrid(double left_region, double top_region, double right, double bottom, double width, double height)
        {
            System.Windows.Controls.Grid grid;
            grid = new System.Windows.Controls.Grid();

            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            grid.Margin = new System.Windows.Thickness(left_region, top_region, right, bottom);
            grid.Width = width * WidthScale;
            grid.Height = height * HeightScale;
            grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            return grid;
        }

        /// <summary>
        /// The viewbox sits in the clip grid's only cell and scales its content uniformly, keeping
        /// the content grid's aspect ratio. When the scaled content is narrower than the cell, it
        /// is aligned to the left edge.
        /// </summary>
        private System.Windows.Controls.Viewbox CreateMuhurtaViewbox()
        {
            System.Windows.Controls.Viewbox vb;
            vb = new System.Windows.Controls.Viewbox();

            System.Windows.Controls.Grid.SetRow(vb, 0);
            System.Windows.Controls.Grid.SetColumn(vb, 0);

            vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vb.Stretch = System.Windows.Media.Stretch.Uniform;

            return vb;
        }

        /// <summary>
        /// Finishes the current page by nesting grid_main in vb, vb in the clip grid and the clip
        /// grid in Page, then advances the page counters and calls StartPage for the next page. It
        /// returns false, and callers stop laying out, only when alcy is set and PageNumber2
        /// already equals MaxPages. Because the attach happens first, the page that hits the limit
        /// is still added to Page.
        /// </summary>
        private bool CloseMuhurtaPage(System.Windows.Controls.Grid grid_main, System.Windows.Controls.Grid grid, System.Windows.Controls.Viewbox vb)
        {
            vb.Child = grid_main;
            grid.Children.Add(vb);
            Page.Children.Add(grid);
            // With alcy set, only PageNumber2 counts pages, up to MaxPages. For example, with
            // MaxPages 3 and PageNumber2 at 2, the call raises PageNumber2 to 3 and returns true,
            // and the next call returns false without calling StartPage.
            if (alcy)
            {
                if (MaxPages == PageNumber2) return false;
                PageNumber2++;
            }
            else
            {
                // Otherwise PageNumber is raised before AddCurrentPage, and the label is keyed by
                // the new PageNumber. The label is built from PageLabelPrefix and PageNumber2 in
                // brackets; for example, prefix P and PageNumber2 4 give P-[4].
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;

                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // StartPage runs for every closed page except one refused under alcy.
            StartPage();
            return true;
        }
        #endregion
    }
}

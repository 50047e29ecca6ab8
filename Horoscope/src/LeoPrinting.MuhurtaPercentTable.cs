/*
 * Lays out a paginated WPF table of muhurta time ranges for one sub-category, one row per merged
 * range showing its date, weekday, time span and highest percent. BuildPage2 fetches the dates
 * from muhurtaProcess, then fetches each date's time rows and folds each run of rows flagged 0 in
 * timeBuffer into a single range. A range is closed by a row flagged 1 or by the date's last row.
 * Each page is a 50-row Grid inside a Viewbox inside a margin Grid that is added to Page, and when
 * the row counter reaches 50 that page is finished and a fresh set of the same size is built.
 * Offsets, fonts and column widths come from ScaleX and ScaleY after ComputeScale, and
 * GlobalFunction.ActiveSet holds activeSet while the pages are built and is cleared when the
 * method ends normally.
 */
using System;
using System.Data;
using System.Printing;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Documents;

using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;

using System.Data.SQLite;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaktionslogik für LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Builds every page in one call. left and top are passed through ScaleHorizontal and
        /// ScaleVertical, while right and bottom go into the page margin unscaled.
        /// </summary>
        private void BuildPage2(double left, double right, double top, double bottom,
            double widthFactor, double heightFactor)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            // Returns before any field, Page or PageLabels is touched, so a disabled control
            // leaves all shared state as it was.
            if (IsDisabled == true)
                return;

            BaseOffset = 0;

            // ComputeScale runs first, and the offsets, font sizes and column widths below are all
            // derived from ScaleX and ScaleY after it. Each page break repeats this same sequence.
            ComputeScale(widthFactor, heightFactor);

            double offsetX = ScaleHorizontal(leftMargin);
            double offsetY = ScaleVertical(top);

            double scale = ScaleX;
            // The fonts use the smaller of the two factors. With a base of 10, padding 2 and scale
            // 0.75, (10 + 2) * 0.75 = 9. The int cast truncates, so 9.9 becomes 9. Column widths
            // still use ScaleX alone.
            if (ScaleX > ScaleY)
                scale = ScaleY;

            // Example: with ValueBaseSize 12, Padding 2 and scale 0.6, CellFontSize is (int)(14 *
            // 0.6) = (int)8.4 = 8.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            Grid table = new Grid();
            // The table gets the same size as pageGrid, so the Viewbox mostly maps the table onto
            // its page area.
            table.Width = widthFactor * WidthScale;
            table.Height = heightFactor * HeightScale;

            // The four columns hold the date, the weekday, the time range and the percent, in that
            // order. With ScaleX 0.5 their widths are 40, 40, 50 and 20, or 150 in total.
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(80 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(80 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * ScaleX);
            table.ColumnDefinitions.Add(column);

            // Each RowDefinition keeps the default star height, so the 50 rows share the table
            // height equally. The cells only ever use grid rows 0 to 49, and the page-break checks
            // compare row against this count.
            int rowsPerPage = 50;
            int i;
            for (i = 0; i < rowsPerPage; i++)
            {
                table.RowDefinitions.Add(new RowDefinition());
            }

            TextBlock cell;

            // row becomes 0 here and 1 at the next increment, so the title placed at row - 1 with
            // a span of 2 covers grid rows 0 and 1.
            int row = -1;
            row += 1;

            Grid pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // The viewbox receives the table only when a page is finished. Uniform stretch scales
            // the table to fit pageGrid without changing its aspect ratio.
            Viewbox viewbox = new Viewbox();
            pageGrid.Margin = new Thickness(offsetX, offsetY, rightMargin, bottomMargin);
            pageGrid.Width = widthFactor * WidthScale;
            pageGrid.Height = heightFactor * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            // ActiveSet is set to activeSet while the muhurtaProcess calls below run.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = activeSet;

            dateMode = 1;
            // Column 0 of each date row is read as the date text and column 1 as an index into
            // WeekdayNames.
            dateTable = muhurtaProcess.CallFillDates(dateMode);

            DataTable subCategories = new DataTable();
            GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref subCategories, (byte)CategoryIndex);
            // The filter matches rows whose SubIndex equals subIndex. If nothing matches, subRows
            // is empty and subRows[0] throws IndexOutOfRangeException before any cell is built.
            DataRow[] subRows = subCategories.Select("SubIndex=" + subIndex);

            string subCategory = subRows[0]["SubCategory"].ToString();

            row += 1;
            cell = new TextBlock();
            cell.FontSize = TitleFontSize2;
            cell.Foreground =
                new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            cell.FontFamily = Fonts.TextFamily11;
            cell.FontWeight = FontWeights.Bold;
            // The title is bold, centred, and spans the first three columns across grid rows 0 and
            // 1. The percent column beside it stays empty.
            Grid.SetRow(cell, row - 1);
            Grid.SetRowSpan(cell, 2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 3);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Text = subCategory;
            table.Children.Add(cell);

            // Grid row 2 holds the column headers.
            row += 1;

            // Each header label is the first segment that ExpandTemplateSegments returns for its
            // resource string. The array order fixes which of columns 0 to 2 each label lands in.
            Latitudes = new string[3]
            {
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0]
            };

            int dateIndex = 0;
            for (byte col = 0; col < Latitudes.Length; col++)
            {
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.Foreground =
                    new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.TextFamily11;
                cell.FontWeight = FontWeights.Bold;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, col);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.Text = Latitudes[col];
                table.Children.Add(cell);
            }

            // The percent header uses TextFamily25 and CellFontSize, the same as the number cells
            // under it.
            cell = new TextBlock();
            cell.FontSize = CellFontSize;
            cell.Foreground =
                new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            cell.FontFamily = Fonts.TextFamily25;
            cell.FontWeight = FontWeights.Bold;
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 3);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.Text = "%";
            table.Children.Add(cell);

            // Data starts at grid row 3, so the first page has 47 rows for month headers and
            // ranges, and each later page has all 50.
            row += 1;

            // hasStart, hasEnd, startTime, endTime and maxPercent describe the range being built.
            // They are not reset at a page break, so a range that is open when the page fills
            // carries over to the next page.
            string text = "";
            bool hasStart = false;
            bool hasEnd = false;
            string startTime = "";
            string endTime = "";

            DtType date = new DtType();

            // month and year start at 0, and no parsed date has month 0, so the first date always
            // emits a month header.
            int month = 0;
            int year = 0;
            int rangeCount = 0;
            int maxPercent = 0;

            dateIndex = 0;

            for (; dateIndex < dateTable.Rows.Count; dateIndex++)
            {
                // This check runs before each date and before each time row. Each pass adds at
                // most one row, so every cell lands in rows 0 to 49 and row never goes past 50.
                if (row == rowsPerPage)
                {
                    // row is set to -1 here and raised to 0 after the new grid is built.
                    // Continuation pages therefore have no title and no column header, and they
                    // start at grid row 0.
                    row = -1;
                    viewbox.Child = table;
                    pageGrid.Children.Add(viewbox);

                    Page.Children.Add(pageGrid);

                    // In this mode the full page is already added to Page when the limit is hit.
                    // The return then skips the final page add, the clearing of
                    // GlobalFunction.ActiveSet and the PrintButton visibility change.
                    if (alcy == true)
                    {
                        if (MaxPages == PageNumber2)
                            return;
                        PageNumber2 += 1;
                    }
                    else
                    {
                        PageNumber += 1;

                        AddCurrentPage();

                        PageNumber2 += 1;
                        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                    }

                    // A new page rebuilds everything just as the first page did: offsets from ScaleHorizontal
                    // and ScaleVertical after ComputeScale, fonts, columns, rows, pageGrid and viewbox. Any change
                    // to the first page's setup has to be repeated here and in the time-slot
                    // break.
                    StartPage();

                    BaseOffset = 0;

                    ComputeScale(widthFactor, heightFactor);

                    offsetX = ScaleHorizontal(leftMargin);
                    offsetY = ScaleVertical(top);

                    scale = ScaleX;
                    if (ScaleX > ScaleY)
                        scale = ScaleY;

                    SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                    TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
                    CellFontSize = (int)((ValueBaseSize + Padding) * scale);

                    table = new Grid();
                    table.Width = widthFactor * WidthScale;
                    table.Height = heightFactor * HeightScale;

                    column = new ColumnDefinition();
                    column.Width = new GridLength(80 * ScaleX);
                    table.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition();
                    column.Width = new GridLength(80 * ScaleX);
                    table.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition();
                    column.Width = new GridLength(100 * ScaleX);
                    table.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition();
                    column.Width = new GridLength(40 * ScaleX);
                    table.ColumnDefinitions.Add(column);

                    for (i = 0; i < rowsPerPage; i++)
                    {
                        table.RowDefinitions.Add(new RowDefinition());
                    }

                    row += 1;

                    pageGrid = new Grid();
                    pageGrid.RowDefinitions.Add(new RowDefinition());
                    pageGrid.ColumnDefinitions.Add(new ColumnDefinition());

                    viewbox = new Viewbox();
                    pageGrid.Margin = new Thickness(offsetX, offsetY, rightMargin, bottomMargin);
                    pageGrid.Width = widthFactor * WidthScale;
                    pageGrid.Height = heightFactor * HeightScale;
                    pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
                    Grid.SetRow(viewbox, 0);
                    Grid.SetColumn(viewbox, 0);
                    viewbox.HorizontalAlignment = HorizontalAlignment.Left;
                    viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                }

                // StrToDtType fills the reused date object in place from the text in column 0.
                text = dateTable.Rows[dateIndex][0].ToString();

                date.StrToDtType(text);

                // A header row is written whenever the month or the year changes from the previous
                // date. Example: 30 and 31 January, then 1 February, give one January header and
                // one February header, and the same month in a new year also gets a header.
                if ((date.Month != month) ||
                    (date.Year != year))
                {
                    month = date.Month;
                    year = date.Year;

                    cell = new TextBlock();
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, 0);
                    Grid.SetColumnSpan(cell, 3);
                    cell.HorizontalAlignment = HorizontalAlignment.Center;

                    Run run = new Run();
                    run.FontFamily = Fonts.TextFamily11;
                    // MonthNames is indexed by month - 1, so the month has to be in 1..12.
                    run.Text = MonthNames[month - 1];
                    run.FontSize = SmallFontSize2;
                    run.Foreground =
                        new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    cell.Inlines.Add(run);
                    run = new Run();
                    run.FontFamily = Fonts.TextFamily25;
                    // The year is appended after a comma in a separate run, because it uses the
                    // number font and CellFontSize while the month name uses the text font.
                    run.Text = "," + year;
                    run.FontSize = CellFontSize;
                    run.Foreground =
                        new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    cell.Inlines.Add(run);
                    table.Children.Add(cell);

                    row += 1;
                }

                // bestTimeIndex is reset for each date, and SelectedDateIndex is set before
                // CallFillTime so both name the same date.
                bestTimeIndex = 0;

                SelectedDateIndex = dateIndex;
                // For each time row, columns 0, 1 and 2 are read as the start text, the end text
                // and the percent. timeBuffer gives each row a flag at the same index.
                timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);

                recordResult =
                    muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);

                hasStart = false;
                hasEnd = false;
                // rangeCount counts the ranges printed for this date only, so the date and weekday
                // cells appear only on the date's first range row.
                rangeCount = 0;
                for (int timeIndex = 0; timeIndex < timeTable.Rows.Count; timeIndex++)
                {
                    // When the break happens partway through a date, rangeCount stays as it is.
                    // Ranges printed on the new page for that date show no date or weekday.
                    if (row == rowsPerPage)
                    {
                        row = -1;
                        viewbox.Child = table;
                        pageGrid.Children.Add(viewbox);

                        Page.Children.Add(pageGrid);

                        if (alcy == true)
                        {
                            if (MaxPages == PageNumber2)
                                return;
                            PageNumber2 += 1;
                        }
                        else
                        {
                            PageNumber += 1;

                            AddCurrentPage();

                            PageNumber2 += 1;
                            PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                        }

                        StartPage();

                        BaseOffset = 0;

                        ComputeScale(widthFactor, heightFactor);

                        offsetX = ScaleHorizontal(leftMargin);
                        offsetY = ScaleVertical(top);

                        scale = ScaleX;
                        if (ScaleX > ScaleY)
                            scale = ScaleY;

                        SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                        TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
                        CellFontSize = (int)((ValueBaseSize + Padding) * scale);

                        table = new Grid();
                        table.Width = widthFactor * WidthScale;
                        table.Height = heightFactor * HeightScale;

                        column = new ColumnDefinition();
                        column.Width = new GridLength(80 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new ColumnDefinition();
                        column.Width = new GridLength(80 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new ColumnDefinition();
                        column.Width = new GridLength(100 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new ColumnDefinition();
                        column.Width = new GridLength(40 * ScaleX);
                        table.ColumnDefinitions.Add(column);

                        for (i = 0; i < rowsPerPage; i++)
                        {
                            table.RowDefinitions.Add(new RowDefinition());
                        }

                        row += 1;

                        pageGrid = new Grid();
                        pageGrid.RowDefinitions.Add(new RowDefinition());
                        pageGrid.ColumnDefinitions.Add(new ColumnDefinition());

                        viewbox = new Viewbox();
                        pageGrid.Margin = new Thickness(offsetX, offsetY, rightMargin, bottomMargin);
                        pageGrid.Width = widthFactor * WidthScale;
                        pageGrid.Height = heightFactor * HeightScale;
                        pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
                        Grid.SetRow(viewbox, 0);
                        Grid.SetColumn(viewbox, 0);
                        viewbox.HorizontalAlignment = HorizontalAlignment.Left;
                        viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                    }

                    text = timeTable.Rows[timeIndex][0].ToString();
                    // A row flagged 0 either opens a range, taking its start from this row, or
                    // extends the open one. In both cases the range's end is moved to this row's
                    // end, and maxPercent keeps the largest percent seen.
                    if (timeBuffer[timeIndex] == 0)
                    {
                        if (hasStart == false)
                        {
                            startTime = text;
                            hasStart = true;

                            text = timeTable.Rows[timeIndex][1].ToString();
                            endTime = text;
                            hasEnd = true;
                            // Example: for three consecutive rows flagged 0 with percents 60, 75
                            // and 70, maxPercent ends at 75 and the range runs from the first
                            // row's start to the third row's end.
                            if (maxPercent < Convert.ToInt32(timeTable.Rows[timeIndex][2]))
                                maxPercent = Convert.ToInt32(timeTable.Rows[timeIndex][2]);
                        }
                        else
                        {
                            text = timeTable.Rows[timeIndex][1].ToString();
                            endTime = text;
                            hasEnd = true;
                            if (maxPercent < Convert.ToInt32(timeTable.Rows[timeIndex][2]))
                                maxPercent = Convert.ToInt32(timeTable.Rows[timeIndex][2]);
                        }
                    }
                    else if (timeBuffer[timeIndex] == 1)
                    {
                        // A row flagged 1 closes an open range and prints it. If no range is open,
                        // it changes nothing, so a series of 1 flags adds no rows.
                        if (hasStart == true)
                        {
                            if (hasEnd == true)
                            {
                                text = startTime + " - " + endTime;

                                rangeCount += 1;

                                // Only the first range of a date prints the date and weekday
                                // cells, and later ranges leave columns 0 and 1 empty.
                                if (rangeCount == 1)
                                {
                                    cell = new TextBlock();
                                    cell.FontSize = CellFontSize;
                                    cell.FontFamily = Fonts.TextFamily25;
                                    cell.Foreground =
                                        new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                    Grid.SetRow(cell, row);
                                    Grid.SetColumn(cell, 0);
                                    cell.HorizontalAlignment = HorizontalAlignment.Center;
                                    cell.Text = dateTable.Rows[dateIndex][0].ToString();
                                    table.Children.Add(cell);
                                    cell = new TextBlock();
                                    cell.FontSize = SmallFontSize2;
                                    cell.FontFamily = Fonts.TextFamily11;
                                    cell.Foreground =
                                        new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                    Grid.SetRow(cell, row);
                                    Grid.SetColumn(cell, 1);
                                    cell.HorizontalAlignment = HorizontalAlignment.Center;
                                    // The weekday text comes from WeekdayNames, using the integer
                                    // in the date's column 1 as the index.
                                    cell.Text = WeekdayNames[Convert.ToInt32(dateTable.Rows[dateIndex][1])];
                                    table.Children.Add(cell);
                                }

                                cell = new TextBlock();
                                cell.FontSize = CellFontSize;
                                cell.FontFamily = Fonts.TextFamily25;
                                cell.Foreground =
                                    new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                Grid.SetRow(cell, row);
                                Grid.SetColumn(cell, 2);
                                cell.HorizontalAlignment = HorizontalAlignment.Center;
                                cell.Text = text;
                                table.Children.Add(cell);

                                // The percent cell shows the largest percent within the merged
                                // range, not the percent of any single row.
                                text = maxPercent.ToString() + "%";
                                cell = new TextBlock();
                                cell.FontSize = CellFontSize;
                                cell.FontFamily = Fonts.TextFamily25;
                                cell.Foreground =
                                    new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                Grid.SetRow(cell, row);
                                Grid.SetColumn(cell, 3);
                                cell.HorizontalAlignment = HorizontalAlignment.Center;
                                cell.Text = text;
                                table.Children.Add(cell);

                                row += 1;

                                // Clearing the flags and maxPercent makes the next row flagged 0
                                // start a fresh range.
                                hasStart = false;
                                hasEnd = false;
                                maxPercent = 0;
                            }
                        }
                    }

                    // This flushes a range that is still open at the date's last time row.
                    // Example: for flags [0, 0, 1, 0], the range of rows 0 and 1 prints at row 2,
                    // and row 3's range prints here as the date's second range.
                    if (timeIndex == (timeTable.Rows.Count - 1))
                    {
                        // If the last row is flagged 1, its range was already printed and hasStart
                        // is false, so no row is printed twice.
                        if (hasStart == true)
                        {
                            if (hasEnd == true)
                            {
                                text = startTime + " - " + endTime;

                                rangeCount += 1;

                                if (rangeCount == 1)
                                {
                                    cell = new TextBlock();
                                    cell.FontSize = CellFontSize;
                                    cell.FontFamily = Fonts.TextFamily25;
                                    cell.Foreground =
                                        new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                    Grid.SetRow(cell, row);
                                    Grid.SetColumn(cell, 0);
                                    cell.HorizontalAlignment = HorizontalAlignment.Center;
                                    cell.Text = dateTable.Rows[dateIndex][0].ToString();
                                    table.Children.Add(cell);
                                    cell = new TextBlock();
                                    cell.FontSize = SmallFontSize2;
                                    cell.FontFamily = Fonts.TextFamily11;
                                    cell.Foreground =
                                        new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                    Grid.SetRow(cell, row);
                                    Grid.SetColumn(cell, 1);
                                    cell.HorizontalAlignment = HorizontalAlignment.Center;
                                    cell.Text = WeekdayNames[Convert.ToInt32(dateTable.Rows[dateIndex][1])];
                                    table.Children.Add(cell);
                                }

                                cell = new TextBlock();
                                cell.FontSize = CellFontSize;
                                cell.FontFamily = Fonts.TextFamily25;
                                cell.Foreground =
                                    new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                Grid.SetRow(cell, row);
                                Grid.SetColumn(cell, 2);
                                cell.HorizontalAlignment = HorizontalAlignment.Center;
                                cell.Text = text;
                                table.Children.Add(cell);

                                text = maxPercent.ToString() + "%";
                                cell = new TextBlock();
                                cell.FontSize = CellFontSize;
                                cell.FontFamily = Fonts.TextFamily25;
                                cell.Foreground =
                                    new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                Grid.SetRow(cell, row);
                                Grid.SetColumn(cell, 3);
                                cell.HorizontalAlignment = HorizontalAlignment.Center;
                                cell.Text = text;
                                table.Children.Add(cell);

                                row += 1;

                                hasStart = false;
                                hasEnd = false;
                                maxPercent = 0;
                            }
                        }
                    }
                }
            }

            // The last page is added after the loop, even when it is only partly filled. Unlike at
            // a break, PageNumber is not raised here and AddCurrentPage is not called.
            viewbox.Child = table;
            pageGrid.Children.Add(viewbox);

            Page.Children.Add(pageGrid);

            // ActiveSet is cleared only on this path. A return from inside a page break leaves it
            // set.
            GlobalFunction.ActiveSet = null;

            // The print button becomes visible only after every page has been built on this path.
            PrintButton.Visibility = Visibility.Visible;
        }
    }
}

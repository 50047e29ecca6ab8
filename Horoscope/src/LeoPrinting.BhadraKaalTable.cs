/*
 * Turns the Bhadra periods between StartDate and EndDate into one printed page of three
 * side-by-side columns. DallaRa.Panchang.CallBhadra_FP returns a count and Hashtables that the
 * index loop looks up by int index, and that loop flattens them into an intermediate DataTable;
 * the layout reads the periods only from that table. The layout works out how many cells each
 * column grid takes, fills the grids one cell at a time in table order and, when the third grid
 * fills, draws the rules and adds the finished grid to Page. Along the way it writes shared
 * fields: BaseOffset, the four font sizes and Latitudes, and at the end it clears
 * DallaRa.GlobalFunction.ActiveSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using System.Windows;
using System.Windows.Media;

using System.Data;
using System.Collections;

using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Printing;
using System.Windows.Xps;


namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
    
        #region bhadra kaal table

        /// <summary>
        /// Builds the Bhadra page for StartDate through EndDate. It gets the periods, flattens them
        /// into month header rows and period rows, deals those rows into three columns and adds the
        /// result to Page. The margins become gridMain's margin, and width and height are scaled by
        /// WidthScale and HeightScale.
        /// </summary>
        private void PrintPanchangTable(double marginLeft, double marginRight, double marginTop, double marginBottom, double width, double height)
        {

            // cntr takes the count returned by CallBhadra_FP and bounds the index loop, which runs
            // over 0 to cntr − 1.
            int cntr = 0;
            // These five tables are passed as out arguments, which the callee must assign, so the
            // instances created here are replaced before anything reads them.
            Hashtable from = new Hashtable();
            Hashtable to = new Hashtable();
            Hashtable startTime = new Hashtable();
            Hashtable endTime = new Hashtable();
            Hashtable bhadraSpan = new Hashtable();

            // current holds the date of the last period placed; its Month decides when a month
            // header row is needed, and it starts as a fresh DtType, so the first period is
            // compared against that initial value.
            DallaRa.DtType current = new DallaRa.DtType();


            LoadDtTypes();
            // Only Day, Month and Year are copied from StartDate and EndDate, so any time of day
            // in those dates does not reach the calculation.
            DallaRa.DtType date = new DallaRa.DtType();
            DallaRa.DtType endDt = new DallaRa.DtType();
            date.Day = StartDate.Day;
            date.Month = StartDate.Month;
            date.Year = StartDate.Year;
            endDt.Day = EndDate.Day;
            endDt.Month = EndDate.Month;
            endDt.Year = EndDate.Year;
            DallaRa.Panchang pan = new DallaRa.Panchang();
            // Afterwards from holds a DtType date per index, and startTime and to hold numbers
            // that are formatted as the start and end times; an index may have a start without an
            // end, or an end without a start.
            cntr = pan.CallBhadra_FP(date, endDt, out from, out to, out startTime, out endTime, out bhadraSpan);


            // The table keeps rows in print order: month header rows carry Month and Year with
            // zero days and empty times, and period rows carry the start and end day and time.
            DataTable tbl_Bhadras = new DataTable();

            DataColumnCollection dcc = tbl_Bhadras.Columns;
            dcc.AddRange(new DataColumn[]{new DataColumn("SNo", typeof(int)),
                              new DataColumn("StartDate",typeof(int)),
                              new DataColumn("StartTime",typeof(string)),
                              new DataColumn("Month",typeof(int)),
                              new DataColumn("Year",typeof(int)),
                              new DataColumn("EndDate",typeof(int)), 
                              new DataColumn("EndTime",typeof(string))});


            

            CalculationHelpers calc = new CalculationHelpers();
            string hrMinSec = "";
            int sNo = 0;
            DataRow dr = null;
            
            // Example trace: index 0 on 28 Jan with start and end gives a January header row and
            // one period row; index 1 on 2 Feb gives a February header row and its period row,
            // four rows in all.
            for (int abc = 0; abc < cntr; abc++)
            {
               
                // An index that is absent from from is skipped entirely, even if startTime or to
                // hold an entry for it.
                if (from.Contains(abc))
                {
                    if (startTime.Contains(abc))
                    {
                        // A change of month from the last placed period inserts a header row
                        // first, so periods on 28 Jan and 2 Feb produce the rows Jan header, 28
                        // Jan, Feb header, 2 Feb.
                        if (current.Month != ((DallaRa.DtType)from[abc]).Month)
                        {
                            current = (DallaRa.DtType)from[abc];
                            sNo++;
                            dr = tbl_Bhadras.NewRow();
                            dr["Month"] = current.Month;
                            dr["Year"] = current.Year;
                            dr["SNo"] = sNo;
                            dr["StartDate"] = 0;
                            dr["EndDate"] = 0;
                            dr["StartTime"] = "";
                            dr["EndTime"] = "";
                            tbl_Bhadras.Rows.Add(dr);
                            // After the header is added, a fresh row is started for the period and
                            // sNo moves on so the period gets its own serial number.
                            dr = tbl_Bhadras.NewRow();
                            sNo++;
                        }
                        current = (DallaRa.DtType)from[abc];
                        // The start time is formatted into hrMinSec and written into dr, but the
                        // row is not added yet, because the end from to may still be written into
                        // the same row.
                        calc.FormatDegreeMinuteSecond(Convert.ToDouble(startTime[abc]), out hrMinSec);
                        dr["Month"] = current.Month;
                        dr["Year"] = current.Year;
                        dr["SNo"] = sNo;
                        dr["StartDate"] = (int)current.Day;
                        dr["StartTime"] = hrMinSec;
                        dr["EndDate"] = 0;
                        dr["EndTime"] = "";

                    }
                    hrMinSec = "";
                    if (to.Contains(abc))
                    {
                        // When the start branch ran, current already matches from[abc], so this
                        // header path fires only for an index that has an end but no start and
                        // falls in a new month.
                        if (current.Month != ((DallaRa.DtType)from[abc]).Month)
                        {
                            if (sNo>0)
                            {
                                // The row still pending from earlier indexes is added before the
                                // new month header so that it stays under its own month; while sNo
                                // is 0 no row has been started.
                                tbl_Bhadras.Rows.Add(dr);
                            }
                            current = (DallaRa.DtType)from[abc];
                            sNo++;
                            dr = tbl_Bhadras.NewRow();
                            dr["Month"] = current.Month;
                            dr["Year"] = current.Year;
                            dr["SNo"] = sNo;
                            dr["StartDate"] = 0;
                            dr["EndDate"] = 0;
                            dr["StartTime"] = "";
                            dr["EndTime"] = "";
                            tbl_Bhadras.Rows.Add(dr);
                            dr = tbl_Bhadras.NewRow();
                            sNo++;
                        }
                        current = (DallaRa.DtType)from[abc];
                        // The end time is read from to[abc], and EndDate takes its day from
                        // from[abc] as well.
                        calc.FormatDegreeMinuteSecond(Convert.ToDouble(to[abc]), out hrMinSec);
                        // A row that never received a start has a DBNull StartTime, whose ToString
                        // is empty; StartDate is set to 0 so the print step shows the "---"
                        // placeholder for the start.
                        if (dr["StartTime"].ToString()== "")
                        {
                            dr["StartDate"] = 0;
                        }
                        dr["Month"] = current.Month;
                        dr["Year"] = current.Year;
                        dr["SNo"] = sNo;
                        dr["EndDate"] = (int)current.Day;
                        dr["EndTime"] = hrMinSec;
                        // A period row is added only here, once its end is set, and a fresh row
                        // then waits for the next index.
                        tbl_Bhadras.Rows.Add(dr);
                        dr = tbl_Bhadras.NewRow();
                        sNo++;
                    }
                }
            }

            


            // One extra slot is counted for the title cell at the top of the first column, so rem
            // is the number of cells to deal out across the three columns.
            sNo = tbl_Bhadras.Rows.Count+1;
            int column = 3;
            int rem = sNo;
            // quo is each column's base row count, and the three shares always sum to rem; with
            // rem at least 1, qqq2 is always at least 1.
            int quo = Convert.ToInt32(Math.Floor((double)rem / (double)3));
            int qqq=0;
            int qqq2 = 0;
            int qqq3 = 0;
            // The remainder rem − 3·quo is 0, 1 or 2, so an extra row goes first to the first
            // column (qqq2), then to the second (qqq3), and the third (qqq) keeps quo; for
            // example, 10 table rows give rem 11, quo 3 and remainder 2, so the shares are 4, 4
            // and 3.
            if (rem == (quo * column))
            {
                qqq2 = quo;
                qqq3 = quo;
                qqq = quo;
            }
            else
            {
                qqq2 = quo;
                qqq3 = quo;
                qqq = quo;
                if ((rem - (quo * column)) > 0)
                {
                    qqq2++;
                }
                if ((rem - ((quo * column) + 1)) > 0)
                {
                    qqq3++;
                }
                if ((rem - ((quo * column) + 2)) > 0)
                {
                    qqq++;
                }
            }

            double mLeft = marginLeft;
            double mRight = marginRight;
            double mBottom = marginBottom;
            // BaseOffset is reset and the scale is computed from this page's width and height
            // before any scaled margin, font size or column width is derived below.
            BaseOffset = 0;
            ComputeScale(width, height);
            double apl1Left = ScaleHorizontal(mLeft);
            // Only the left and top margins pass through the scaling helpers; the right and bottom
            // margins go into gridMain's margin as given.
            double apl1Top = ScaleVertical(marginTop);
            
            // Font scaling uses the smaller of ScaleX and ScaleY. For example, with
            // ScaleX 1.5 and zoom 1.2, fonts scale by 1.2.
            double f_locValue = ScaleX;
            if (ScaleX > ScaleY)
            {
                f_locValue = ScaleY;
            }

            // A ChartType other than 0 or 11 selects the larger title sizes and a cell font based
            // on BaseSize, and the same test later chooses the title text; for example, BaseSize
            // 10, Padding 0 and f_locValue 1.2 give CellFontSize (int)(6 × 1.2) = 7, because the
            // cast truncates.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * f_locValue);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * f_locValue);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * f_locValue);
                CellFontSize = (int)((BaseSize - 4 + Padding) * f_locValue);

            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * f_locValue);
                TitleFontSize = (int)((TitleFontBase - 1 + Padding) * f_locValue);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * f_locValue);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * f_locValue);

            }
           

            // outerGrid holds a caption row and a data row across three columns; it is sized to
            // the page, and the Viewbox below scales it to fit gridMain.
            Grid outerGrid = new Grid();
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            ColumnDefinition orgsRow = new ColumnDefinition();
            // Each of the three outer columns is 128 × ScaleX wide. This matches the two 64 ×
            // ScaleX sub-columns of the grid placed in it.
            orgsRow.Width = new GridLength(128 * ScaleX);
            outerGrid.ColumnDefinitions.Add(orgsRow);
            orgsRow = new ColumnDefinition();
            orgsRow.Width = new GridLength(128 * ScaleX);
            outerGrid.ColumnDefinitions.Add(orgsRow);
            orgsRow = new ColumnDefinition();
            orgsRow.Width = new GridLength(128 * ScaleX);
            outerGrid.ColumnDefinitions.Add(orgsRow);

            // pdfX is the outerGrid row being built and starts at −1 so that the first increment
            // makes it row 0; it is later reused as the row index inside the column grids.
            int pdfX=-1;

            StackPanel pan1 = new StackPanel();
            pan1.Orientation = System.Windows.Controls.Orientation.Vertical;
            pan1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            Grid gridMain = new Grid();
            gridMain.RowDefinitions.Add(new RowDefinition());
            gridMain.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox pdf = new Viewbox();


            gridMain.Margin = new Thickness(apl1Left, apl1Top, mRight, mBottom);
            gridMain.Width = width * WidthScale;
            gridMain.Height = height * HeightScale;
            gridMain.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(pdf, 0);
            Grid.SetColumn(pdf, 0);
            pdf.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // A Viewbox with Uniform stretch scales the whole table to fit gridMain while keeping
            // its aspect ratio, so the fixed column widths never overflow the page.
            pdf.Stretch = System.Windows.Media.Stretch.Uniform;
            outerGrid.RowDefinitions.Add(new RowDefinition());
            pdfX++;
            // Row 0 of outerGrid is the caption row, fixed at 16 × ScaleY.
            outerGrid.RowDefinitions[pdfX].Height = new GridLength(16 * ScaleY);

            // The two captions are segments 3 and 4 of the expanded PrnPanchEclipseRpt resource,
            // so that resource must expand to at least five segments or the indexing throws; the
            // result is kept in the Latitudes field.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[4] };

            Grid tmpGrid = new Grid();

            // The caption pair is repeated over each of the three outer columns, each pair in its
            // own two-column grid placed at row 0.
            for (byte abcd = 0; abcd < column; abcd++)
            {
                tmpGrid = new Grid();

                orgsRow = new ColumnDefinition();
                orgsRow.Width = new GridLength(64 * ScaleX);
                tmpGrid.ColumnDefinitions.Add(orgsRow);
                orgsRow = new ColumnDefinition();
                orgsRow.Width = new GridLength(64 * ScaleX);
                tmpGrid.ColumnDefinitions.Add(orgsRow);

                Grid.SetRow(tmpGrid, pdfX);
                Grid.SetColumn(tmpGrid, abcd);

                // One caption goes in each sub-column; with two captions, this matches the two 64
                // × ScaleX columns defined just above.
                for (byte abce = 0; abce < Latitudes.Length; abce++)
                {
                    Border tmpBorder = new Border();
                    tmpBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    Grid.SetColumn(tmpBorder, abce);
                    Grid.SetRow(tmpBorder, 0);

                    // Only the first caption has a right edge, which draws the divider between the
                    // start half and the end half.
                    if (abce==0)
                    {
                        tmpBorder.BorderThickness = new Thickness(0, 0, 0.5, 0);
                        tmpBorder.BorderBrush = Brushes.Black;
                    }

                    TextBlock pdfField = new TextBlock();
                    pdfField.FontSize = TitleFontSize2;
                    pdfField.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    pdfField.FontFamily = Fonts.HeaderFont;
                    pdfField.FontWeight = FontWeights.Bold;
                    pdfField.Margin = new Thickness(6, 0, 0, 0);
                    pdfField.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    pdfField.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    pdfField.Text = Latitudes[abce];

                    tmpBorder.Child = pdfField;
                    tmpGrid.Children.Add(tmpBorder);
                }
                outerGrid.Children.Add(tmpGrid);
            }

            // Row 1 holds all the data; cnter keeps its index, 1, for the row spans and bottom
            // rules drawn once the table is complete.
            outerGrid.RowDefinitions.Add(new RowDefinition());
            pdfX++;
            int cnter = pdfX;
            // Each outer column gets a grid with as many rows as its share (qqq2, qqq3 and qqq).
            // Rows not set to 16 × ScaleY for a header keep the default star height, so the period
            // rows share the remaining space equally.
            Grid outerDate = new Grid();
            orgsRow = new ColumnDefinition();
            orgsRow.Width = new GridLength(64 * ScaleX);
            outerDate.ColumnDefinitions.Add(orgsRow);
            orgsRow = new ColumnDefinition();
            orgsRow.Width = new GridLength(64 * ScaleX);
            outerDate.ColumnDefinitions.Add(orgsRow);
            for (int ja = 0; ja < qqq2; ja++)
            {
                outerDate.RowDefinitions.Add(new RowDefinition());
            }
            Grid outerDate2 = new Grid();
            orgsRow = new ColumnDefinition();
            orgsRow.Width = new GridLength(64 * ScaleX);
            outerDate2.ColumnDefinitions.Add(orgsRow);
            orgsRow = new ColumnDefinition();
            orgsRow.Width = new GridLength(64 * ScaleX);
            outerDate2.ColumnDefinitions.Add(orgsRow);
            for (int ja = 0; ja < qqq3; ja++)
            {
                outerDate2.RowDefinitions.Add(new RowDefinition());
            }
            Grid outerDate3 = new Grid();
            orgsRow = new ColumnDefinition();
            orgsRow.Width = new GridLength(64 * ScaleX);
            outerDate3.ColumnDefinitions.Add(orgsRow);
            orgsRow = new ColumnDefinition();
            orgsRow.Width = new GridLength(64 * ScaleX);
            outerDate3.ColumnDefinitions.Add(orgsRow);
            for (int ja = 0; ja < qqq; ja++)
            {
                outerDate3.RowDefinitions.Add(new RowDefinition());
            }
            // The three grids are placed in row 1, columns 0 to 2, but each one is added to
            // outerGrid only when its last row has been filled.
            Grid.SetRow(outerDate, pdfX);
            Grid.SetColumn(outerDate, 0);
            Grid.SetRow(outerDate2, pdfX);
            Grid.SetColumn(outerDate2, 1);
            Grid.SetRow(outerDate3, pdfX);
            Grid.SetColumn(outerDate3, 2);


            // cntr1 selects the column grid being filled (0, 1 or 2); yearCntr holds the month of
            // the last header drawn and starts at 0, so the first table row always draws a header.
            int cntr1 = 0;
            int yearCntr = 0;
            // pdfX now counts rows within the current column grid, starting from that grid's row
            // 0.
            pdfX = 0;

            Border pdfBorder1 = new Border();
            pdfBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            TextBlock pdfField1 = new TextBlock();
            pdfField1.FontSize = SmallFontSize2;
            pdfField1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            pdfField1.FontFamily = Fonts.HeaderFont;
            pdfField1.FontWeight = FontWeights.Bold;
            pdfField1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            pdfField1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The title spans both sub-columns of row 0 in the first column; when ChartType is
            // neither 0 nor 11, the other text set just below is shown instead.
            pdfField1.Text = "Bhadra Kaal";
            if (ChartType != 0 && ChartType != 11)
            {
                pdfField1.Text = "Hknzk dky";
            }
            pdfBorder1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            pdfBorder1.BorderBrush = Brushes.Black;
            pdfBorder1.Background = new SolidColorBrush(GlobalState.DefaultScheme.HeaderBackground);
            pdfBorder1.Child = pdfField1;
            Grid.SetColumn(pdfBorder1, 0);
            Grid.SetRow(pdfBorder1, pdfX);
            Grid.SetColumnSpan(pdfBorder1, 2);
            // Because qqq2 is at least 1, row 0 always exists in the first column grid.
            outerDate.RowDefinitions[pdfX].Height = new GridLength(16 * ScaleY);
            outerDate.Children.Add(pdfBorder1);
            pdfX++;
            // With an empty table qqq2 is 1, so the title alone fills the first column, which is
            // added at once.
            if (pdfX >= qqq2)
            {
                pdfX = 0;
                cntr1++;
                outerGrid.Children.Add(outerDate);
            }

            // Rows are dealt in table order, each into the next row of the current column; the
            // counters at the end of the loop move on to the next column once its share is used
            // up.
            for (int cntr2 = 0; cntr2 < tbl_Bhadras.Rows.Count; cntr2++)
            {
                
                // Header rows are recognised by this change of month, not by their zero days, and
                // each gets a 16 × ScaleY row showing the month name and the year.
                if (yearCntr != Convert.ToInt32(tbl_Bhadras.Rows[cntr2]["Month"].ToString()))
                {
                    yearCntr = Convert.ToInt32(tbl_Bhadras.Rows[cntr2]["Month"].ToString());
                    pdfBorder1 = new Border();
                    pdfBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    pdfField1 = new TextBlock();
                    pdfField1.FontSize = SmallFontSize2;
                    pdfField1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    pdfField1.FontFamily = Fonts.HeaderFont;
                    pdfField1.FontWeight = FontWeights.Bold;
                    pdfField1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    pdfField1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // Month is 1-based, so month 1 reads MonthNames[0] and a Month of 0 would fall
                    // outside the array.
                    pdfField1.Text = MonthNames[yearCntr - 1] + separatorText + " " + tbl_Bhadras.Rows[cntr2]["Year"].ToString();
                    pdfBorder1.BorderThickness = new Thickness(0, 0.25, 0, 0.25);
                    pdfBorder1.BorderBrush = Brushes.Black;
                    pdfBorder1.Child = pdfField1;
                    Grid.SetColumn(pdfBorder1, 0);
                    Grid.SetRow(pdfBorder1, pdfX);
                    Grid.SetColumnSpan(pdfBorder1, 2);
                    // cntr1 picks the grid that receives the cell, and the same three-way choice
                    // repeats for every cell below.
                    if (cntr1 == 0)
                    {
                        outerDate.RowDefinitions[pdfX].Height = new GridLength(16 * ScaleY);
                        outerDate.Children.Add(pdfBorder1);
                    }
                    else if (cntr1 == 1)
                    {
                       
                        outerDate2.RowDefinitions[pdfX].Height = new GridLength(16 * ScaleY);
                        outerDate2.Children.Add(pdfBorder1);
                    }
                    else if (cntr1 == 2)
                    {
                        
                        outerDate3.RowDefinitions[pdfX].Height = new GridLength(16 * ScaleY);
                        outerDate3.Children.Add(pdfBorder1);
                    }

                }
                else
                {
                    // A period row gives two cells: the start in sub-column 0, with a right edge
                    // as the divider, and the end in sub-column 1.
                    pdfBorder1 = new Border();
                    pdfBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    pdfField1 = new TextBlock();
                    pdfField1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                    pdfField1.Margin = new Thickness(5, 0, 0,0);
                    pdfField1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    pdfField1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    
                    // D2 pads the day to two digits, followed by two spaces and the formatted
                    // time, so day 5 becomes "05  " plus the time; an empty start time, as in an
                    // end-only row, shows "     ---" instead.
                    hrMinSec = String.Format("{0:D2}", Convert.ToInt32(tbl_Bhadras.Rows[cntr2]["StartDate"])) + "  " + tbl_Bhadras.Rows[cntr2]["StartTime"].ToString();
                    if (tbl_Bhadras.Rows[cntr2]["StartTime"].ToString() == "")
                    {
                        hrMinSec = "     ---";
                    }
                    
                    Run pdfText = new Run();
                    pdfText.Text = hrMinSec;
                    pdfText.FontFamily = Fonts.ValueFont;
                    pdfText.FontSize = CellFontSize;
                    pdfField1.Inlines.Add(pdfText);
                    pdfBorder1.BorderThickness = new Thickness(0, 0, 0.5, 0);
                    pdfBorder1.BorderBrush = Brushes.Black;
                    pdfBorder1.Child = pdfField1;
                    Grid.SetColumn(pdfBorder1, 0);
                    Grid.SetRow(pdfBorder1, pdfX);

                    if (cntr1 == 0)
                    {
                        outerDate.Children.Add(pdfBorder1);
                    }
                    else if (cntr1 == 1)
                    {
                        outerDate2.Children.Add(pdfBorder1);
                    }
                    else if (cntr1 == 2)
                    {
                        outerDate3.Children.Add(pdfBorder1);
                    }
                   
                    pdfBorder1 = new Border();
                    pdfBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    // The end cell uses the same format and placeholder, built from EndDate and
                    // EndTime.
                    hrMinSec = String.Format("{0:D2}", Convert.ToInt32(tbl_Bhadras.Rows[cntr2]["EndDate"])) + "  " + tbl_Bhadras.Rows[cntr2]["EndTime"].ToString();
                    
                    if (tbl_Bhadras.Rows[cntr2]["EndTime"].ToString() == "")
                    {
                        hrMinSec = "     ---";
                    }
                    pdfField1 = new TextBlock();
                    pdfField1.FontSize = CellFontSize;
                    pdfField1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                    pdfField1.FontFamily = Fonts.ValueFont;
                    pdfField1.Margin = new Thickness(5, 0, 0, 0);
                    pdfField1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    pdfField1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    pdfField1.Text = hrMinSec;
                    pdfBorder1.Child = pdfField1;
                    Grid.SetColumn(pdfBorder1, 1);
                    Grid.SetRow(pdfBorder1, pdfX);
                    if (cntr1 == 0)
                    {
                        outerDate.Children.Add(pdfBorder1);


                    }
                    else if (cntr1 == 1)
                    {
                        outerDate2.Children.Add(pdfBorder1);
                    }
                    else if (cntr1 == 2)
                    {
                        outerDate3.Children.Add(pdfBorder1);
                    }
                }

                // pdfX advances within the current column; when it reaches that column's share,
                // the grid is added to outerGrid and filling moves on to the next column.
                if (cntr1 == 0)
                {
                    pdfX++;
                    if (pdfX >= qqq2)
                    {
                        pdfX = 0;
                        cntr1++;
                        outerGrid.Children.Add(outerDate);

                    }
                }
                else if (cntr1 == 1)
                {
                    pdfX++;
                    if (pdfX >= qqq3)
                    {
                        pdfX = 0;
                        cntr1++;
                        outerGrid.Children.Add(outerDate2);
                    }
                }
                else if (cntr1 == 2)
                {
                    pdfX++;
                    // With at least two table rows, the shares, which sum to the rows plus the
                    // title, make the third column fill on the last table row, so this branch
                    // finishes the page once. With fewer rows the third share is 0, and nothing is
                    // added to Page.
                    if (pdfX >= qqq)
                    {
                        pdfX = 0;
                        cntr1 = 0;
                        outerGrid.Children.Add(outerDate3);

                        Border tmpBrdr = new Border();

                        // Three horizontal rules span all columns: one at the top of row 0, one
                        // under the captions and one at the bottom of the data row. Each is a
                        // childless Border with only a 1-pixel bottom edge, aligned to the top or
                        // bottom of its row.
                        tmpBrdr = new Border();
                        tmpBrdr.BorderThickness = new Thickness(0, 0, 0, 1);
                        tmpBrdr.CornerRadius = new CornerRadius(BorderRadius);
                        tmpBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                        tmpBrdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tmpBrdr.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(tmpBrdr, 0);
                        Grid.SetColumn(tmpBrdr, 0);
                        Grid.SetColumnSpan(tmpBrdr, column);
                        outerGrid.Children.Add(tmpBrdr);

                        tmpBrdr = new Border();
                        tmpBrdr.BorderThickness = new Thickness(0, 0, 0, 1);
                        tmpBrdr.CornerRadius = new CornerRadius(BorderRadius);
                        tmpBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                        tmpBrdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tmpBrdr.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(tmpBrdr, 0);
                        Grid.SetColumn(tmpBrdr, 0);
                        Grid.SetColumnSpan(tmpBrdr, column);
                        outerGrid.Children.Add(tmpBrdr);

                        tmpBrdr = new Border();
                        tmpBrdr.BorderThickness = new Thickness(0, 0, 0, 1);
                        tmpBrdr.CornerRadius = new CornerRadius(BorderRadius);
                        tmpBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                        tmpBrdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tmpBrdr.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(tmpBrdr, cnter);
                        Grid.SetColumn(tmpBrdr, 0);
                        Grid.SetColumnSpan(tmpBrdr, column);
                        outerGrid.Children.Add(tmpBrdr);

                        // Right-aligned 1-pixel edges in columns 0 and 1, spanning both rows, draw
                        // the dividers between the three outer columns.
                        int[] lineColumns = new int[] { 0, 1 };
                        for (byte abc = 0; abc < lineColumns.Length; abc++)
                        {
                            tmpBrdr = new Border();
                            tmpBrdr.BorderThickness = new Thickness(1, 0, 0, 0);
                            tmpBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                            tmpBrdr.HorizontalAlignment = HorizontalAlignment.Right;
                            tmpBrdr.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(tmpBrdr, 0);
                            Grid.SetColumn(tmpBrdr, lineColumns[abc]);
                            Grid.SetRowSpan(tmpBrdr, cnter + 1);
                            outerGrid.Children.Add(tmpBrdr);

                        }

                        // Without the full frame, the outline is drawn as separate lines. Column 5
                        // is beyond the three defined columns, and WPF places such a child in the
                        // last column, so this line draws the right edge; the next one draws the
                        // left edge.
                        if (!BordersEnabled)
                        {
                            tmpBrdr = new Border();
                            tmpBrdr.BorderThickness = new Thickness(1, 0, 0, 0);
                            tmpBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                            tmpBrdr.HorizontalAlignment = HorizontalAlignment.Right;
                            tmpBrdr.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(tmpBrdr, 0);
                            Grid.SetColumn(tmpBrdr, 5);
                            Grid.SetRowSpan(tmpBrdr, cnter + 1);
                            outerGrid.Children.Add(tmpBrdr);

                            tmpBrdr = new Border();
                            tmpBrdr.BorderThickness = new Thickness(1, 0, 0, 0);
                            tmpBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                            tmpBrdr.HorizontalAlignment = HorizontalAlignment.Left;
                            tmpBrdr.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(tmpBrdr, 0);
                            Grid.SetColumn(tmpBrdr, 0);
                            Grid.SetRowSpan(tmpBrdr, cnter + 1);
                            outerGrid.Children.Add(tmpBrdr);

                            tmpBrdr = new Border();
                            tmpBrdr.BorderThickness = new Thickness(0, 0, 0, 1);
                            tmpBrdr.CornerRadius = new CornerRadius(BorderRadius);
                            tmpBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                            tmpBrdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                            tmpBrdr.VerticalAlignment = VerticalAlignment.Bottom;
                            Grid.SetRow(tmpBrdr, cnter);
                            Grid.SetColumn(tmpBrdr, 0);
                            Grid.SetColumnSpan(tmpBrdr, column);
                            outerGrid.Children.Add(tmpBrdr);

                        }

                        Border pdfBorder = new Border();
                        // With borders enabled, a single rounded Border of thickness 1 frames the
                        // whole grid instead.
                        if (BordersEnabled)
                        {
                            pdfBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                            pdfBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                            pdfBorder.CornerRadius = new CornerRadius(BorderRadius);
                        }

                        int row = 1;
                        // AddRangeRowRules and AddVerticalRulesAt add further rules to outerGrid,
                        // and both are given cnter, the index of the data row.
                        AddRangeRowRules(ref outerGrid, 2, row + 1, cnter);
                        int[] columns = { 0, 2, 4 };
                        AddVerticalRulesAt(ref outerGrid, 1, columns, cnter);

                        // The nesting is outerGrid inside the frame Border, inside the Viewbox,
                        // inside gridMain; gridMain carries the margins and is the element added
                        // to Page.
                        pdfBorder.Child = outerGrid;
                        pdf.Child = pdfBorder;
                        gridMain.Children.Add(pdf);
                        
                        Page.Children.Add(gridMain);
                    }
                }
            }
            // This runs after the loop whether or not a page was added, clearing the shared
            // ActiveSet.
            DallaRa.GlobalFunction.ActiveSet = null;
        }
    
        #endregion 
    }
}

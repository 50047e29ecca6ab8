/*
 * Builds one printed page for the year in StartYear. The page shows the days and time windows of
 * seven muhurta categories, arranged in six side-by-side columns. A first pass runs once per
 * category: it reads that category's sunrise- and sunset-relative bounds from MuhurthaAccess,
 * hands an encoded input string to ParseInputSet, then asks muhurtaProcess for the free slots of
 * each row of dateTable, gathering month and date rows in an in-memory table. From that table's
 * size it fixes each column's height, and a second pass lays out headings, month names and
 * date/time cells column by column. Title, column heads, a footnote and rules are added before the
 * grid is put on Page.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        #region Other Functions

        /// <summary>
        /// Draws the report in a box given in layout units. left and top go through ToPageX and
        /// ToPageY, while right and bottom are used as margins unchanged. Returns before StartPage
        /// when IsDisabled is set, so nothing is added to the page.
        /// </summary>
        void BuildMuhurtaGrid4(double left, double right, double top, double bottom, double width, double height)
        {
            double leftOffset = left; ;
            double rightMargin = right;
            double bottomMargin = bottom;

            if (IsDisabled)
            {
                return;
            }

            StartPage();

            BaseOffset = 0;

            // ComputeScale is called with the requested size before ColumnScale, RowScale,
            // WidthScale or HeightScale are read below, and before left and top are converted.
            ComputeScale(width, height);

            double leftMargin = ToPageX(leftOffset);
            double topMargin = ToPageY(top);

            double scale;

            // Takes the smaller of the two scale factors so text sized with it fits both across
            // and down. For example, ColumnScale 1.2 and RowScale 0.9 give 0.9.
            scale = ColumnScale;

            if (ColumnScale > RowScale)
            {
                scale = RowScale;
            }

            // ChartType 0 and 11 get fonts one point below the base sizes, and the others get one
            // or two points above. The result is truncated to int. With BaseSize 10, Padding 0 and
            // scale 0.9, SmallFontSize2 is (int)9.9 = 9 here, or (int)8.1 = 8 in the else branch.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 2 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                TitleFontSize = (int)((TitleBaseSize - 1 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * scale);
            }

            // Outer table of six columns. Four are 107 and two are 106 units wide, 640 units in
            // all before ColumnScale, and the column grids built later split each of these widths
            // exactly.
            Grid gr_Table = new Grid();
            gr_Table.Width = width * WidthScale;
            gr_Table.Height = height * HeightScale;

            ColumnDefinition colum = new ColumnDefinition();
            colum.Width = new GridLength((double)(107 * ColumnScale));
            gr_Table.ColumnDefinitions.Add(colum);

            colum = new ColumnDefinition();
            colum.Width = new GridLength((double)(107 * ColumnScale));
            gr_Table.ColumnDefinitions.Add(colum);

            colum = new ColumnDefinition();
            colum.Width = new GridLength((double)(107 * ColumnScale));
            gr_Table.ColumnDefinitions.Add(colum);

            colum = new ColumnDefinition();
            colum.Width = new GridLength((double)(107 * ColumnScale));
            gr_Table.ColumnDefinitions.Add(colum);

            colum = new ColumnDefinition();
            colum.Width = new GridLength((double)(106 * ColumnScale));
            gr_Table.ColumnDefinitions.Add(colum);

            colum = new ColumnDefinition();
            colum.Width = new GridLength((double)(106 * ColumnScale));
            gr_Table.ColumnDefinitions.Add(colum);

            TextBlock txBlock;
            Run run;

            // rcount holds the index of the last row added. It starts at -1 so the first increment
            // makes it 0. Rows 0 and 1 together hold the title.
            int rcount = -1;
            gr_Table.RowDefinitions.Add(new RowDefinition());
            rcount++;
            gr_Table.RowDefinitions[0].Height = new GridLength(18 * RowScale);

            Grid subTable = new Grid();
            subTable.RowDefinitions.Add(new RowDefinition());
            subTable.ColumnDefinitions.Add(new ColumnDefinition());

            // subTable carries the page placement margins. The Viewbox inside it scales the whole
            // table uniformly, left-aligned, so the aspect ratio is kept whatever space is given.
            Viewbox scaleBox = new Viewbox();
            subTable.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            subTable.Width = width * WidthScale;
            subTable.Height = height * HeightScale;
            subTable.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(scaleBox, 0);
            Grid.SetColumn(scaleBox, 0);
            scaleBox.HorizontalAlignment = HorizontalAlignment.Left;
            scaleBox.Stretch = System.Windows.Media.Stretch.Uniform;

            // Collects the first pass's results. A row with empty Date and Time marks the start of
            // a month, and every other row is one day with its window. SrNo numbers all rows in
            // the order they were added, across all categories, and MuhurtaType is the loop value
            // 1 to 7.
            DataTable xdtbl = new DataTable();
            DataRow xdrw;

            DataColumnCollection xdrwc = xdtbl.Columns;
            xdrwc.AddRange(new DataColumn[] { new DataColumn("SrNo", typeof(int)), new DataColumn("MuhurtaType", typeof(int)), new DataColumn("MonthNo", typeof(int)), new DataColumn("Date", typeof(string)), new DataColumn("Time", typeof(string)) });

            string astr = "";
            string dstr = "";
            bool started;
            string fromTime, toTime;
            DallaRa.DtType xdt = new DallaRa.DtType();
            int lastMonth = 0;
            int srNo = 0;

            // The range is always 1 January to 31 December of StartYear. It is converted to DtType
            // and joined as "from,to" for the input string.
            DateTime yearStart = new DateTime((int)StartYear, 1, 1);
            DateTime yearEnd = new DateTime((int)StartYear, 12, 31);
            DallaRa.DtType fromDate = new DallaRa.DtType();
            DallaRa.DtType toDate = new DallaRa.DtType();
            fromDate.Day = yearStart.Day;
            fromDate.Month = yearStart.Month;
            fromDate.Year = yearStart.Year;
            toDate.Day = yearEnd.Day;
            toDate.Month = yearEnd.Month;
            toDate.Year = yearEnd.Year;
            string dateRange = fromDate.DateToStr() + "," + toDate.DateToStr();

            // categoryIndex stays 20 for every category; only pload, used as SubIndex, changes per
            // category.
            int typeCount = 7;
            int filledTypes = 0;
            byte categoryIndex = 20;
            byte pload = 0;
            byte fromIndex = 0;
            byte toIndex = 0;

            // Labels that MuhurthaAccess stores as FromTime and ToTime. The position of the
            // matching label becomes the index written into the input string. The two arrays are
            // ordered differently, so one label gives different numbers: "SS" is 17 in fromTimes
            // but 8 in toTimes, and "SR+2" as a FromTime gives 2.
            string[] toTimes = { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8",
                                 "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR" };
            string[] fromTimes = { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8",
                                   "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8" };

            // Latitude, longitude and zone of MaleSet, comma-separated, form the location part of
            // each category's input string.
            string location = DallaRa.GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + ","
                + DallaRa.GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + ","
                + DallaRa.GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();

            // Loaded once for the whole year. The second pass queries it in memory to decide the
            // marker prefixes on categories 3, 4 and 5.
            string houseQuery = "Select * from PanchangHouseMuhurat where Year=" + StartYear + " order by SNo";
            DataTable houseTable = DallaRa.DBModule.GetDataTable(houseQuery, "LeoMaster", true);

            // First pass: fills xdtbl with every category's rows and counts the categories that
            // produced any.
            for (int muhurtaType = 1; muhurtaType <= typeCount; muhurtaType++)
            {
                // Categories 1 to 5 use the same SubIndex as their number. Categories 6 and 7
                // swap, using 7 and 6, so the display order differs from the SubIndex order there.
                switch (muhurtaType)
                {
                    case 1:
                        pload = 1;
                        break;
                    case 2:
                        pload = 2;
                        break;
                    case 3:
                        pload = 3;
                        break;
                    case 4:
                        pload = 4;
                        break;
                    case 5:
                        pload = 5;
                        break;
                    case 6:
                        pload = 7;
                        break;
                    case 7:
                        pload = 6;
                        break;
                }
                dstr = "0," + categoryIndex + "," + pload + "," + location + ",0," + dateRange + ",";

                // Only the first returned row is read, so every SubIndex used here needs at least
                // one MuhurthaAccess row. Rows[0] on an empty table throws.
                string zstr = "Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + categoryIndex + " and SubIndex=" + pload;

                var ztbl = DallaRa.DBModule.GetDataTable(zstr, "LeoMaster", true);

                // Each search stops at the first matching label. When no label matches, the index
                // keeps the value it already had.
                for (int t = 0; t < fromTimes.Length; t++)
                {
                    if (ztbl.Rows[0]["FromTime"].ToString() == fromTimes[t])
                    {
                        fromIndex = (byte)t;
                        break;
                    }
                }

                for (int m = 0; m < toTimes.Length; m++)
                {
                    if (ztbl.Rows[0]["ToTime"].ToString() == toTimes[m])
                    {
                        toIndex = (byte)m;
                        break;
                    }
                }

                // Completes the input string with the two time indexes, fixed flag values and the
                // city from MaleSet. dateTable is read only after ParseInputSet has taken this
                // string for the current category.
                dstr += fromIndex + "," + toIndex + "," + "-1" + "," + "-1" + ",0,-1,-1,1,0,0,Ind.##" + DallaRa.GlobalFunction.MaleSet.City + "##S";
                ParseInputSet(dstr);

                // Each dateTable row is one candidate day. Its first column is a date string,
                // which is parsed into xdt. The row position w is passed to CallFillTime, which
                // returns this day's slot table and also fills timeBuffer and timeIndexes.
                for (int w = 0; w < dateTable.Rows.Count; w++)
                {
                    astr = dateTable.Rows[w][0].ToString();
                    xdt.StrToDtType(astr);
                    bestTimeIndex = 0;
                    muhurtaIndex = w;
                    timeTable = muhurtaProcess.CallFillTime(muhurtaIndex, out timeBuffer, out timeIndexes);

                    recordResult = muhurtaProcess.SetRecForMuArr(2, muhurtaIndex, 0);

                    started = false;
                    fromTime = "";
                    toTime = "";
                    // A slot counts when its timeBuffer entry is 0. fromTime is the start (column
                    // 0) of the first such slot and toTime the end (column 1) of the last, so
                    // rejected slots in between still fall inside the reported window. Buffers
                    // 1,0,0,1,0 give the start of slot 1 and the end of slot 4.
                    for (int t = 0; t < timeTable.Rows.Count; t++)
                    {
                        if (timeBuffer[t] == 0)
                        {
                            if (!started)
                            {
                                fromTime = timeTable.Rows[t][0].ToString();
                                started = true;
                            }
                            toTime = timeTable.Rows[t][1].ToString();
                        }
                    }

                    // Days with no qualifying slot add nothing to xdtbl.
                    if (fromTime != "" && toTime != "")
                    {
                        // A month-marker row is added when the month changes. It takes its own
                        // SrNo, so it counts toward the total like a date row.
                        if (xdt.Month != lastMonth)
                        {
                            lastMonth = xdt.Month;
                            srNo++;
                            xdrw = xdtbl.NewRow();
                            xdrw["SrNo"] = srNo;
                            xdrw["MuhurtaType"] = muhurtaType;
                            xdrw["MonthNo"] = xdt.Month;
                            xdrw["Date"] = "";
                            xdrw["Time"] = "";
                            xdtbl.Rows.Add(xdrw);
                        }
                        srNo++;
                        xdrw = xdtbl.NewRow();
                        xdrw["SrNo"] = srNo;
                        xdrw["MuhurtaType"] = muhurtaType;
                        xdrw["MonthNo"] = xdt.Month;
                        // Keeps only the text before the first '/' of the date string;
                        // "14/03/2024" stores "14". The second pass reads this value back as the
                        // day number.
                        xdrw["Date"] = dateTable.Rows[w][0].ToString().Split('/')[0];
                        xdrw["Time"] = fromTime + "-" + toTime;
                        xdtbl.Rows.Add(xdrw);
                    }
                }
                // Counts a category only when it added rows to xdtbl, as only such a category
                // gets a heading cell.
                if (xdtbl.Select("MuhurtaType=" + muhurtaType).Length > 0)
                {
                    filledTypes++;
                }
            }

            // Adds one row per category that added rows, reserving the category heading
            // row the layout pass emits. totalRows must equal the number of cells placed row by
            // row below, or columns end early or late.
            srNo += filledTypes;
            // totalRows is split over six columns. Each gets floor(total/6) rows, and the first
            // total mod 6 columns get one more. For 63 rows, perColumn is 10. The test 63 - (60 +
            // c) > 0 holds for c = 0, 1 and 2, giving 11, 11, 11, 10, 10, 10.
            int totalRows = srNo;
            int perColumn = Convert.ToInt32(Math.Floor(totalRows / 6d));
            int[] columnRows = new int[6];
            for (int c = 0; c < 6; c++)
            {
                columnRows[c] = perColumn;
                if (totalRows - (perColumn * 6 + c) > 0)
                {
                    columnRows[c]++;
                }
            }

            // The first part of this resource text is the title. The second pass takes the
            // remaining parts of the same resource as the seven category names, in order.
            string title = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];
            gr_Table.RowDefinitions.Add(new RowDefinition());
            rcount++;
            gr_Table.RowDefinitions[1].Height = new GridLength(18 * RowScale);

            // Chart types other than 0 and 11 build the title from runs: the title in HindiFont,
            // the year in a smaller English font, then the city. For two particular city values
            // the city run is a fixed string in HindiFont; any other city prints its name in the
            // smaller English font.
            if (ChartType != 0 && ChartType != 11)
            {
                txBlock = new TextBlock();
                txBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(txBlock, rcount - 1);
                Grid.SetRowSpan(txBlock, 2);
                Grid.SetColumn(txBlock, 0);
                Grid.SetColumnSpan(txBlock, 6);
                txBlock.HorizontalAlignment = HorizontalAlignment.Center;
                txBlock.VerticalAlignment = VerticalAlignment.Center;

                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.FontWeight = FontWeights.Bold;
                run.Text = title;
                txBlock.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize - 4;
                run.FontFamily = Fonts.EnglishFont;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = " - " + StartDate.Year + ", ";
                txBlock.Inlines.Add(run);

                run = new Run();
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                if (DallaRa.GlobalFunction.MaleSet.City == "Delhi")
                {
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.HindiFont;
                    run.Text = "fnYyh";
                }
                else if (DallaRa.GlobalFunction.MaleSet.City == "Ujjain")
                {
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.HindiFont;
                    run.Text = "mTtSu";
                }
                else
                {
                    run.FontSize = TitleFontSize - 4;
                    run.FontFamily = Fonts.EnglishFont;
                    run.Text = DallaRa.GlobalFunction.MaleSet.City;
                }
                txBlock.Inlines.Add(run);

                gr_Table.Children.Add(txBlock);
            }
            else
            {
                // ChartType 0 and 11 show the title, year and city as one bold English-font
                // string.
                txBlock = new TextBlock();
                txBlock.FontSize = TitleFontSize;
                txBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txBlock.FontFamily = Fonts.EnglishFont;
                txBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(txBlock, rcount - 1);
                Grid.SetRowSpan(txBlock, 2);
                Grid.SetColumn(txBlock, 0);
                Grid.SetColumnSpan(txBlock, 6);
                txBlock.HorizontalAlignment = HorizontalAlignment.Center;
                txBlock.VerticalAlignment = VerticalAlignment.Center;
                txBlock.Text = title + " - " + StartDate.Year + ", " + DallaRa.GlobalFunction.MaleSet.City;
                gr_Table.Children.Add(txBlock);
            }

            // Row 2 holds the column headings. Every one of the six columns repeats the same two
            // labels side by side.
            gr_Table.RowDefinitions.Add(new RowDefinition());
            rcount++;
            gr_Table.RowDefinitions[2].Height = new GridLength(16 * RowScale);

            // The Latitudes field is overwritten with the two heading labels and read from it in
            // the loop below.
            Latitudes = new string[]
            {
                ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0],
                ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref LanguageResources)[0]
            };

            for (int c = 0; c < 6; c++)
            {
                StackPanel headPanel = new StackPanel();
                headPanel.Orientation = Orientation.Horizontal;
                headPanel.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(headPanel, rcount);
                Grid.SetColumn(headPanel, c);
                for (int h = 0; h < Latitudes.Length; h++)
                {
                    txBlock = new TextBlock();
                    txBlock.FontSize = TitleFontSize2;
                    txBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    txBlock.FontFamily = Fonts.HindiFont;
                    txBlock.FontWeight = FontWeights.Bold;
                    txBlock.Margin = new Thickness(6, 0, 0, 0);
                    txBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    txBlock.VerticalAlignment = VerticalAlignment.Center;
                    txBlock.Text = Latitudes[h] + "  ";
                    headPanel.Children.Add(txBlock);
                }
                gr_Table.Children.Add(headPanel);
            }

            // Row 3 holds the six column grids. It gets no explicit height, so it takes the
            // star-sized remainder of the table height.
            gr_Table.RowDefinitions.Add(new RowDefinition());
            rcount++;

            // Each column grid has a 30-unit day column and a 77- or 76-unit time column. Together
            // these give the 107 or 106 units of the outer column the grid sits in. Its row count
            // is that column's share from columnRows.
            Grid[] columnGrids = new Grid[6];
            for (int c = 0; c < 6; c++)
            {
                columnGrids[c] = new Grid();
                colum = new ColumnDefinition();
                colum.Width = new GridLength(30 * ColumnScale);
                columnGrids[c].ColumnDefinitions.Add(colum);
                colum = new ColumnDefinition();
                colum.Width = new GridLength((c < 4 ? 77 : 76) * ColumnScale);
                columnGrids[c].ColumnDefinitions.Add(colum);
                for (int r = 0; r < columnRows[c]; r++)
                {
                    columnGrids[c].RowDefinitions.Add(new RowDefinition());
                }
                Grid.SetRow(columnGrids[c], rcount);
                Grid.SetColumn(columnGrids[c], c);
            }

            // Second-pass cursor. rowIndex moves down the current column. When it reaches
            // columnRows[columnIndex] it returns to 0, the full grid is added to gr_Table, and
            // columnIndex moves on. Column 5 is not added during the loop.
            int currentType = 0;
            int columnIndex = 0;
            int rowIndex = 0;
            lastMonth = 0;

            // Skip(1) drops the title, so typeNames[type - 1] is the name for category type.
            string[] typeNames = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources).Skip(1).ToArray();

            // The yearly festival report is asked for from 1 January. Of its outputs only
            // periodDates is used here: entries 0 and 1 bound the days highlighted in category 1.
            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType reportDate = new DallaRa.DtType();
            reportDate.Day = yearStart.Day;
            reportDate.Month = yearStart.Month;
            reportDate.Year = yearStart.Year;
            string reportTitle = "For Important Muhurta";

            DateTime rangeStart = default(DateTime);
            DateTime rangeEnd = default(DateTime);
            DateTime cellDate;
            DallaRa.DtType periodDate = new DallaRa.DtType();

            System.Collections.Hashtable reportNames, periodDates, reportTimes, reportTypes, reportCodes;
            panchang.PanchangYearlyFestivalReport(reportDate, reportTitle, 2, out reportNames, out periodDates, out reportTimes, out reportTypes, out reportCodes, 0);

            for (int muhurtaType = 1; muhurtaType <= typeCount; muhurtaType++)
            {
                // The highlight range is read once, while laying out category 1, since only that
                // category's cells are highlighted.
                if (muhurtaType == 1)
                {
                    periodDate.StrToDtType(periodDates[0].ToString());
                    rangeStart = new DateTime(Convert.ToInt32(periodDate.Year), Convert.ToInt32(periodDate.Month), Convert.ToInt32(periodDate.Day));
                    periodDate.StrToDtType(periodDates[1].ToString());
                    rangeEnd = new DateTime(Convert.ToInt32(periodDate.Year), Convert.ToInt32(periodDate.Month), Convert.ToInt32(periodDate.Day));
                }

                // Sorted by SrNo, so rows come back in first-pass order and each month-marker row
                // precedes its days.
                DataRow[] typeRows = xdtbl.Select("MuhurtaType=" + muhurtaType, "SrNo ASC");
                for (int d = 0; d < typeRows.Length; d++)
                {
                    Border cell;

                    // A heading cell spanning both sub-columns is placed when the category
                    // changes. It takes a row of its own and moves the cursor at once; month and
                    // date rows move it only at the end of the loop body.
                    if (currentType != Convert.ToInt32(typeRows[d]["MuhurtaType"]))
                    {
                        currentType = Convert.ToInt32(typeRows[d]["MuhurtaType"]);
                        cell = new Border();
                        cell.BorderThickness = new Thickness(0.25);
                        cell.Background = new SolidColorBrush(ChartData.ChartColors.GroupBackColor);
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;

                        txBlock = new TextBlock();
                        txBlock.FontSize = SmallFontSize2;
                        txBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.GroupForeColor);
                        txBlock.FontFamily = Fonts.HindiFont;
                        txBlock.FontWeight = FontWeights.Bold;
                        txBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        txBlock.VerticalAlignment = VerticalAlignment.Center;
                        txBlock.Text = typeNames[currentType - 1];
                        cell.Child = txBlock;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, rowIndex);
                        Grid.SetColumnSpan(cell, 2);

                        // Once all six columns are full, columnIndex is 6 and further cells are
                        // not placed.
                        if (columnIndex < 6)
                        {
                            columnGrids[columnIndex].Children.Add(cell);
                            rowIndex++;
                            if (rowIndex >= columnRows[columnIndex])
                            {
                                rowIndex = 0;
                                if (columnIndex < 5)
                                {
                                    gr_Table.Children.Add(columnGrids[columnIndex]);
                                }
                                columnIndex++;
                            }
                        }
                    }

                    // A changed month number means this row is the month marker added in the first
                    // pass. The day rows after it carry the same MonthNo, so they reach the else
                    // branch.
                    if (lastMonth != Convert.ToInt32(typeRows[d]["MonthNo"]))
                    {
                        lastMonth = Convert.ToInt32(typeRows[d]["MonthNo"]);
                        cell = new Border();
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        // A month heading in category 1 uses the day of the next row, the first
                        // day listed under it. The heading is highlighted when that day lies in
                        // the range. With a range of 10 to 20 March and a first listed day of 12
                        // March, the March heading is shaded.
                        if (muhurtaType == 1)
                        {
                            cellDate = new DateTime(Convert.ToInt32(StartYear), lastMonth, Convert.ToInt32(typeRows[d + 1]["Date"]));
                            if (rangeStart.CompareTo(cellDate) <= 0 && rangeEnd.CompareTo(cellDate) >= 0)
                            {
                                cell.Background = new SolidColorBrush(ChartData.ChartColors.HighlightBackColor);
                            }
                        }

                        txBlock = new TextBlock();
                        txBlock.FontSize = SmallFontSize2;
                        txBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        txBlock.FontFamily = Fonts.HindiFont;
                        txBlock.FontWeight = FontWeights.Bold;
                        txBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        txBlock.VerticalAlignment = VerticalAlignment.Center;
                        // MonthNo runs 1 to 12, so MonthNames is indexed from 0.
                        txBlock.Text = MonthNames[lastMonth - 1];
                        cell.Child = txBlock;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, rowIndex);
                        Grid.SetColumnSpan(cell, 2);

                        if (columnIndex < 6)
                        {
                            columnGrids[columnIndex].Children.Add(cell);
                        }
                    }
                    else
                    {
                        // A day row fills two cells in the same grid row: the day number
                        // right-aligned in column 0 and the time window in column 1. In category 1
                        // each is highlighted when the day falls between rangeStart and rangeEnd,
                        // both days included.
                        cell = new Border();
                        if (muhurtaType == 1)
                        {
                            cellDate = new DateTime(Convert.ToInt32(StartYear), lastMonth, Convert.ToInt32(typeRows[d]["Date"]));
                            if (rangeStart.CompareTo(cellDate) <= 0 && rangeEnd.CompareTo(cellDate) >= 0)
                            {
                                cell.Background = new SolidColorBrush(ChartData.ChartColors.HighlightBackColor);
                            }
                        }
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;

                        txBlock = new TextBlock();
                        txBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        txBlock.Margin = new Thickness(0, 0, 5, 0);
                        txBlock.HorizontalAlignment = HorizontalAlignment.Right;
                        txBlock.VerticalAlignment = VerticalAlignment.Center;

                        // Category 3 is looked up as house MuhuratType 1. When the year has any
                        // house rows but none for this month and day, the day gets a raised "*" in
                        // SymbolFont. When the year has no house rows at all, no day is marked.
                        if (muhurtaType == 3)
                        {
                            DataRow[] houseRows = houseTable.Select("Year=" + StartYear);
                            if (houseRows.Length > 0)
                            {
                                houseRows = houseTable.Select("MuhuratType=" + (muhurtaType - 2) + " and Year=" + StartYear + "and Month=" + lastMonth + "and Date=" + Convert.ToInt32(typeRows[d]["Date"]));
                                if (houseRows.Length == 0)
                                {
                                    run = new Run();
                                    run.Text = "*";
                                    run.BaselineAlignment = BaselineAlignment.TextTop;
                                    run.FontFamily = Fonts.SymbolFont;
                                    run.FontSize = CellFontSize - 3;
                                    txBlock.Inlines.Add(run);
                                }
                            }
                        }

                        // Categories 4 and 5 are looked up as house MuhuratType 2 and 3, and days
                        // missing from houseTable get a raised "$". The footnote below labels both
                        // markers.
                        if (muhurtaType > 3 && muhurtaType < 6)
                        {
                            DataRow[] houseRows = houseTable.Select("Year=" + StartYear);
                            if (houseRows.Length > 0)
                            {
                                houseRows = houseTable.Select("MuhuratType=" + (muhurtaType - 2) + " and Year=" + StartYear + "and Month=" + lastMonth + "and Date=" + Convert.ToInt32(typeRows[d]["Date"]));
                                if (houseRows.Length == 0)
                                {
                                    run = new Run();
                                    run.Text = "$";
                                    run.BaselineAlignment = BaselineAlignment.TextTop;
                                    run.FontFamily = Fonts.EnglishFont;
                                    run.FontSize = CellFontSize - 3;
                                    txBlock.Inlines.Add(run);
                                }
                            }
                        }

                        run = new Run();
                        run.Text = typeRows[d]["Date"].ToString();
                        run.FontFamily = Fonts.EnglishFont;
                        run.FontSize = CellFontSize;
                        txBlock.Inlines.Add(run);
                        cell.Child = txBlock;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, rowIndex);
                        if (columnIndex < 6)
                        {
                            columnGrids[columnIndex].Children.Add(cell);
                        }

                        cell = new Border();
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        if (muhurtaType == 1)
                        {
                            cellDate = new DateTime(Convert.ToInt32(StartYear), lastMonth, Convert.ToInt32(typeRows[d]["Date"]));
                            if (rangeStart.CompareTo(cellDate) <= 0 && rangeEnd.CompareTo(cellDate) >= 0)
                            {
                                cell.Background = new SolidColorBrush(ChartData.ChartColors.HighlightBackColor);
                            }
                        }

                        txBlock = new TextBlock();
                        txBlock.FontSize = CellFontSize;
                        txBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        txBlock.FontFamily = Fonts.EnglishFont;
                        txBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        txBlock.VerticalAlignment = VerticalAlignment.Center;
                        txBlock.Text = typeRows[d]["Time"].ToString();
                        cell.Child = txBlock;
                        Grid.SetColumn(cell, 1);
                        Grid.SetRow(cell, rowIndex);
                        if (columnIndex < 6)
                        {
                            columnGrids[columnIndex].Children.Add(cell);
                        }
                    }

                    // The cursor moves once per xdtbl row, whether marker or day, which keeps the
                    // count matched to totalRows.
                    if (columnIndex < 6)
                    {
                        rowIndex++;
                        if (rowIndex >= columnRows[columnIndex])
                        {
                            rowIndex = 0;
                            if (columnIndex < 5)
                            {
                                gr_Table.Children.Add(columnGrids[columnIndex]);
                            }
                            columnIndex++;
                        }
                    }
                }
            }

            // The wrap step adds only columns 0 to 4 to the table, so the last column grid is
            // added here after all rows are placed.
            gr_Table.Children.Add(columnGrids[5]);

            // Footnote row below the data row. rcount now indexes this new row.
            gr_Table.RowDefinitions.Add(new RowDefinition());
            rcount++;
            gr_Table.RowDefinitions[rcount].Height = new GridLength(16 * RowScale);

            // The footnote shows a label from resources, then "*" and "$" each followed by its
            // note text. ChartType 0 uses the English note texts; other types use the HindiFont
            // strings.
            txBlock = new TextBlock();
            txBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txBlock.FontWeight = FontWeights.Bold;
            txBlock.Margin = new Thickness(10, 0, 0, 0);
            Grid.SetRow(txBlock, rcount);
            Grid.SetColumn(txBlock, 0);
            Grid.SetColumnSpan(txBlock, 6);
            txBlock.HorizontalAlignment = HorizontalAlignment.Left;
            txBlock.VerticalAlignment = VerticalAlignment.Center;

            run = new Run();
            run.FontFamily = Fonts.HindiFont;
            run.FontSize = SmallFontSize2;
            run.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRptNote"), ref LanguageResources)[0];
            txBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.SymbolFont;
            run.FontSize = CellFontSize - 3;
            run.BaselineAlignment = BaselineAlignment.TextTop;
            run.Text = "       *";
            txBlock.Inlines.Add(run);

            string noteText;
            if (ChartType == 0)
            {
                noteText = "VrishVastu Dosh";
            }
            else
            {
                noteText = "o`\"kokLrq n¨\"k";
            }
            run = new Run();
            run.FontFamily = Fonts.HindiFont;
            run.FontSize = SmallFontSize2;
            run.Text = noteText;
            txBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.EnglishFont;
            run.FontSize = CellFontSize - 3;
            run.BaselineAlignment = BaselineAlignment.TextTop;
            run.Text = "       $";
            txBlock.Inlines.Add(run);

            if (ChartType == 0)
            {
                noteText = "Kalash Dosh";
            }
            else
            {
                noteText = "dy'k n¨\"k";
            }
            run = new Run();
            run.FontFamily = Fonts.HindiFont;
            run.FontSize = SmallFontSize2;
            run.Text = noteText;
            txBlock.Inlines.Add(run);

            gr_Table.Children.Add(txBlock);

            // Horizontal rules above and below the heading row, and one under the data row.
            Border line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 6);
            gr_Table.Children.Add(line);

            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 6);
            gr_Table.Children.Add(line);

            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, rcount - 1);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 6);
            gr_Table.Children.Add(line);

            // Vertical rules on the right edge of columns 0 to 4. They start at the heading row
            // and span rcount - 2 rows, the heading and data rows.
            int[] ruleColumns = { 0, 1, 2, 3, 4 };
            for (int r = 0; r < ruleColumns.Length; r++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, ruleColumns[r]);
                Grid.SetRowSpan(line, rcount - 2);
                gr_Table.Children.Add(line);
            }

            // Without the outer border, rules are drawn on the right of column 5, on the left of
            // column 0 and under the footnote row instead.
            if (!DrawOuterBorder)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 5);
                Grid.SetRowSpan(line, rcount + 1);
                gr_Table.Children.Add(line);

                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Left;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 0);
                Grid.SetRowSpan(line, rcount + 1);
                gr_Table.Children.Add(line);

                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 1);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, rcount);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 6);
                gr_Table.Children.Add(line);
            }

            // The Border is always created so the table has the same wrapper either way. It has
            // thickness, brush and corner radius only when DrawOuterBorder is set.
            Border outerBorder = new Border();
            if (DrawOuterBorder)
            {
                outerBorder.BorderThickness = new Thickness(1);
                outerBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                outerBorder.CornerRadius = new CornerRadius(BorderRadius);
            }

            AddRangeRowRules(ref gr_Table, 2, 2, rcount);
            AddVerticalRulesAt(ref gr_Table, 1, new int[] { 0, 2, 4 }, rcount);

            // Nesting from inside out: table, border, Viewbox, the margin-placed subTable, then
            // Page.
            outerBorder.Child = gr_Table;
            scaleBox.Child = outerBorder;
            subTable.Children.Add(scaleBox);
            Page.Children.Add(subTable);

            // GlobalFunction.ActiveSet is cleared once the page is built; the values read above
            // came from MaleSet.
            DallaRa.GlobalFunction.ActiveSet = null;
        }

        #endregion
    }
}

/*
 * Builds one printed yearly table of six muhurta kinds for the year StartYear and the place in
 * GlobalFunction.MaleSet. Each kind is queried under category 20 with sub-indices 8 to 13. For
 * each kind it reads the allowed time bounds from MuhurthaAccess and passes a comma-separated
 * input string to ParseInputSet. It then walks dateTable and each date's time slots from
 * muhurtaProcess, keeping a date only when some slot is accepted. Kept dates go into a DataTable
 * as month and date rows, and a heading per kind is added later, when drawing. The rows are
 * counted, split into six nearly equal columns and drawn as a title, a header row, six two-column
 * inner grids and border rules, with kind 1 dates inside a Panchang report period shaded. The page
 * is nested in a Viewbox and added to Page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// left and top go through ScaleHorizontal and ScaleVertical before becoming the container
        /// margin, while right and bottom are used unscaled. width and height set the scale and,
        /// multiplied by WidthScale and HeightScale, give the size of both the outer container and
        /// the table.
        /// </summary>
        private void BuildPrintLayout17(double left, double right, double top, double bottom, double width, double height)
        {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            // When IsDisabled is set the method returns before StartPage, so no page is begun and
            // none of the fields below change.
            if (IsDisabled)
            {
                return;
            }
            // Every size computed below reads ScaleX or ScaleY, so these are read only after
            // SetScale has been given the page width and height.
            StartPage();
            BaseOffset = 0;
            SetScale(width, height);
            double scaledLeft = ScaleHorizontal(marginLeft);
            double scaledTop = ScaleVertical(top);
            // Fonts scale by the smaller of ScaleX and ScaleY. For example, with
            // BaseSize 10, Padding 0 and scale 1.25, SmallFontSize2 is (int)(11 * 1.25) = 13, or
            // (int)(9 * 1.25) = 11 for ChartType 0 or 11. The cast truncates.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Outside chart types 0 and 11, each font is one or two points larger than its base
            // before scaling; for 0 and 11 every size is one point below its base. With
            // TitleFontBase 12, Padding 0 and scale 1, TitleFontSize is 14 in the first branch and
            // 11 in the second.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 2 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase - 1 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * scale);
            }
            // The six outer columns are 4 × 107 + 2 × 106 = 640 units wide, times ScaleX. The
            // inner grids built later have matching widths, 30 + 77 and 30 + 76, so each inner
            // grid fills exactly one outer column.
            Grid table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(107 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(107 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(107 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(107 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(106 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(106 * ScaleX);
            table.ColumnDefinitions.Add(column);
            TextBlock text;
            // rowIndex is the index of the last table row added; it starts at -1 so the first Add
            // makes it 0. Rows end up as 0 and 1 for the title, 2 for the column headers, 3 for
            // every listing cell, and 4 as a thin closing row.
            int rowIndex = -1;
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            table.RowDefinitions[0].Height = new GridLength(18 * ScaleY);
            StackPanel stack = new StackPanel();
            stack.Orientation = Orientation.Vertical;
            stack.HorizontalAlignment = HorizontalAlignment.Center;
            // container is the only element added to Page: it carries the margin and the full
            // size, and holds a Viewbox that scales the framed table uniformly to fit, anchored on
            // the left.
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            container.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Uniform;
            // muhurtaTable collects every listed entry before anything is drawn. SrNo is a running
            // count across all kinds, MuhurtaType is the kind from 1 to 6, and MonthNo is the
            // month. A month row has empty Date and Time; a date row holds the day text and the
            // window text.
            DataTable muhurtaTable = new DataTable();
            DataColumnCollection columns = muhurtaTable.Columns;
            columns.AddRange(new DataColumn[] { new DataColumn("SrNo", typeof(int)), new DataColumn("MuhurtaType", typeof(int)), new DataColumn("MonthNo", typeof(int)), new DataColumn("Date", typeof(string)), new DataColumn("Time", typeof(string)) });
            string value = "";
            bool started = false;
            string fromTime = "";
            string toTime = "";
            DtType date = new DtType();
            // currentMonth and serial are shared by all six kinds. serial keeps counting, so SrNo
            // order within a kind is the order of addition, and its final value is the number of
            // month and date rows.
            int currentMonth = 0;
            int serial = 0;
            string inputSet = "";
            // The query covers the whole calendar year StartYear, 1 January to 31 December.
            // dateRange joins the two DtType strings with a comma to form one field pair of
            // inputSet.
            System.DateTime yearStart = new System.DateTime((int)(StartYear), 1, 1);
            System.DateTime yearEnd = new System.DateTime((int)(StartYear), 12, 31);
            DtType fromDate = new DtType();
            DtType toDate = new DtType();
            string dateRange = "";
            fromDate.Day = yearStart.Day;
            fromDate.Month = yearStart.Month;
            fromDate.Year = yearStart.Year;
            toDate.Day = yearEnd.Day;
            toDate.Month = yearEnd.Month;
            toDate.Year = yearEnd.Year;
            dateRange = fromDate.DateToStr() + "," + toDate.DateToStr();
            byte category = 0;
            byte subIndex = 0;
            byte fromIndex = 0;
            byte toIndex = 0;
            // These arrays map the FromTime and ToTime text read from MuhurthaAccess to the index
            // sent in inputSet. For example, FromTime "SR+2" gives 2 and ToTime "SS" gives 8,
            // while "SS" as a FromTime gives 17, because the arrays order their labels
            // differently.
            string[] toTimes = { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8", "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR" };
            string[] fromTimes = { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8", "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8" };
            // location joins the latitude, longitude and zone of GlobalFunction.MaleSet, each
            // formatted by LatLongToStrMuhurat, with commas between them.
            string location = GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();
            int typeCount = 0;
            // All six kinds share category 20 and differ only in subIndex, which equals the kind
            // number plus 7: 8 for kind 1 up to 13 for kind 6.
            category = 20;
            for (int type = 1; type <= 6; type++)
            {
                // Each branch builds the same prefix from "0", category, subIndex, the location
                // fields, "0" and the date range, each followed by a comma; only subIndex differs
                // between kinds.
                if (type == 1)
                {
                    subIndex = 8;
                    inputSet = "0," + category + "," + subIndex + "," + location + ",0," + dateRange + ",";
                }
                else if (type == 2)
                {
                    subIndex = 9;
                    inputSet = "0," + category + "," + subIndex + "," + location + ",0," + dateRange + ",";
                }
                else if (type == 3)
                {
                    subIndex = 10;
                    inputSet = "0," + category + "," + subIndex + "," + location + ",0," + dateRange + ",";
                }
                else if (type == 4)
                {
                    subIndex = 11;
                    inputSet = "0," + category + "," + subIndex + "," + location + ",0," + dateRange + ",";
                }
                else if (type == 5)
                {
                    subIndex = 12;
                    inputSet = "0," + category + "," + subIndex + "," + location + ",0," + dateRange + ",";
                }
                else if (type == 6)
                {
                    subIndex = 13;
                    inputSet = "0," + category + "," + subIndex + "," + location + ",0," + dateRange + ",";
                }
                // Only the first row returned for this category and subIndex is read, so
                // MuhurthaAccess in LeoMaster must hold at least one row for each kind.
                DataTable access = DBModule.GetDataTable("Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + category + " and SubIndex=" + subIndex, "LeoMaster", true);
                // If the FromTime text matches no entry, fromIndex keeps its value from the
                // previous kind, or 0 for the first kind; the ToTime search below behaves the same
                // way for toIndex.
                for (int i = 0; i < fromTimes.Length; ++i)
                {
                    if (access.Rows[0]["FromTime"].ToString() == fromTimes[i])
                    {
                        fromIndex = (byte)i;
                        break;
                    }
                }
                for (int j = 0; j < toTimes.Length; ++j)
                {
                    if (access.Rows[0]["ToTime"].ToString() == toTimes[j])
                    {
                        toIndex = (byte)j;
                        break;
                    }
                }
                // The two indices follow the date range. A fixed tail of flags comes next, then
                // the city between "##" markers and a closing "S", completing the string that
                // ParseInputSet reads.
                inputSet = inputSet + fromIndex.ToString() + "," + toIndex.ToString() + ",";
                inputSet = inputSet + "-1,-1,0,-1,-1,1,0,0,Ind." + "##" + GlobalFunction.MaleSet.City + "##" + "S";
                // ParseInputSet receives the complete string before dateTable is read; each
                // dateTable row gives one candidate date as text in its first column.
                ParseInputSet(inputSet);
                for (int d = 0; d < dateTable.Rows.Count; d++)
                {
                    value = dateTable.Rows[d][0].ToString();
                    date.StrToDtType(value);
                    // The selection state is reset for each date before its time slots are filled,
                    // with SelectedDateIndex pointing at this date.
                    bestTimeIndex = 0;
                    SelectedDateIndex = d;
                    // CallFillTime returns the selected date's slots as timeTable, with column 0
                    // the slot start and column 1 its end. timeBuffer is read with the same index
                    // as timeTable rows, so it needs an entry for every row.
                    timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
                    recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);
                    started = false;
                    fromTime = "";
                    toTime = "";
                    // A slot is accepted when its timeBuffer entry is 0. fromTime takes the start
                    // of the first accepted slot and toTime the end of the last one, so gaps fold
                    // into one window. For example, with slots 0 and 2 accepted and slot 1 not,
                    // the window runs from slot 0's start to slot 2's end.
                    for (int t = 0; t < timeTable.Rows.Count; t++)
                    {
                        value = timeTable.Rows[t][0].ToString();
                        if (timeBuffer[t] == 0)
                        {
                            if (!started)
                            {
                                fromTime = value;
                                started = true;
                                value = timeTable.Rows[t][1].ToString();
                                toTime = value;
                            }
                            else
                            {
                                value = timeTable.Rows[t][1].ToString();
                                toTime = value;
                            }
                        }
                    }
                    // A date with no accepted slot adds nothing. Otherwise the date row keeps only
                    // the text before the first '/' of the date string, so "14/..." keeps "14",
                    // and that text is later read back as the day of the month.
                    if (fromTime != "" && toTime != "")
                    {
                        // A month row is inserted when a date's month differs from the month of
                        // the last date row added, whether that row belongs to this kind or an
                        // earlier one. It gets its own SrNo just before its date, so it sorts
                        // directly ahead of it.
                        if (date.Month != currentMonth)
                        {
                            currentMonth = date.Month;
                            serial++;
                            DataRow monthRow = muhurtaTable.NewRow();
                            monthRow["SrNo"] = serial;
                            monthRow["MuhurtaType"] = type;
                            monthRow["MonthNo"] = date.Month;
                            monthRow["Date"] = "";
                            monthRow["Time"] = "";
                            muhurtaTable.Rows.Add(monthRow);
                        }
                        serial++;
                        DataRow dateRow = muhurtaTable.NewRow();
                        dateRow["SrNo"] = serial;
                        dateRow["MuhurtaType"] = type;
                        dateRow["MonthNo"] = date.Month;
                        dateRow["Date"] = dateTable.Rows[d][0].ToString().Split('/')[0];
                        dateRow["Time"] = fromTime + "-" + toTime;
                        muhurtaTable.Rows.Add(dateRow);
                    }
                }
                // typeCount counts the types that added at least one row to muhurtaTable.
                if (muhurtaTable.Select("MuhurtaType=" + type).Length > 0)
                {
                    typeCount++;
                }
            }
            // Adds one slot per type that has rows, for its heading cell, so total counts
            // headings, month rows and date rows alike. The column split below relies on this
            // matching the number of cells actually placed.
            serial += typeCount;
            // total is the number of cells placed in the six inner grids: every heading, month row
            // and date row takes one grid row, and a date's day and time cells share that row.
            int total = serial;
            // Each column gets floor(total / 6) rows, and the remainder goes one row each to the
            // leftmost columns. With total 50, perColumn is 8 and the remainder is 2, so columns 1
            // and 2 get 9 rows and columns 3 to 6 get 8.
            int perColumn = Convert.ToInt32(System.Math.Floor((double)total / (double)6));
            int rows1 = 0;
            int rows2 = 0;
            int rows3 = 0;
            int rows4 = 0;
            int rows5 = 0;
            int rows6 = 0;
            if (total == perColumn * 6)
            {
                rows6 = perColumn;
                rows5 = perColumn;
                rows4 = perColumn;
                rows3 = perColumn;
                rows2 = perColumn;
                rows1 = perColumn;
            }
            else
            {
                rows6 = perColumn;
                rows5 = perColumn;
                rows4 = perColumn;
                rows3 = perColumn;
                rows2 = perColumn;
                rows1 = perColumn;
                // Each test adds a row when the remainder exceeds the column's position: rows1
                // needs a remainder above 0, rows2 above 1, and so on. rows6 would need a
                // remainder above 5, which a division by 6 never leaves.
                if (total - perColumn * 6 > 0) rows1++;
                if (total - (perColumn * 6 + 1) > 0) rows2++;
                if (total - (perColumn * 6 + 2) > 0) rows3++;
                if (total - (perColumn * 6 + 3) > 0) rows4++;
                if (total - (perColumn * 6 + 4) > 0) rows5++;
                if (total - (perColumn * 6 + 5) > 0) rows6++;
            }
            // value now holds the report title, the first part of the PrnMuhurtaRpt resource text;
            // the title cell spans rows 0 and 1 because rowIndex - 1 is 0 once row 1 exists.
            value = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            table.RowDefinitions[1].Height = new GridLength(18 * ScaleY);
            // Here the title is built from runs: the bold title in LanguageFont, then " - year, "
            // in EnglishFont four points smaller, then the place. For Delhi and Ujjain a fixed
            // LanguageFont string at full title size stands in place of the city name; any other
            // city prints its English name at the smaller size.
            if (ChartType != 0 && ChartType != 11)
            {
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(text, rowIndex - 1);
                Grid.SetRowSpan(text, 2);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 6);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                Run run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.LanguageFont;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.FontWeight = FontWeights.Bold;
                run.Text = value;
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize-4;
                run.FontFamily = Fonts.EnglishFont;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = " - " + StartDate.Year + ", ";
                text.Inlines.Add(run);
                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.LanguageFont;
                    run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    run.Text = "fnYyh";
                    text.Inlines.Add(run);
                }
                else if (GlobalFunction.MaleSet.City == "Ujjain")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.LanguageFont;
                    run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    run.Text = "mTtSu";
                    text.Inlines.Add(run);
                }
                else
                {
                    run = new Run();
                    run.FontSize = TitleFontSize-4;
                    run.FontFamily = Fonts.EnglishFont;
                    run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    run.Text = GlobalFunction.MaleSet.City;
                    text.Inlines.Add(run);
                }
                table.Children.Add(text);
            }
            else
            {
                // For chart types 0 and 11 the whole title is one bold EnglishFont text: title, "
                // - ", year, ", " and city.
                text = new TextBlock();
                text.FontSize = TitleFontSize;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                text.FontFamily = Fonts.EnglishFont;
                text.FontWeight = FontWeights.Bold;
                Grid.SetRow(text, rowIndex - 1);
                Grid.SetRowSpan(text, 2);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 6);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Text = value + " - " + StartDate.Year + ", " + GlobalFunction.MaleSet.City;
                table.Children.Add(text);
            }
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            table.RowDefinitions[2].Height = new GridLength(16 * ScaleY);
            // Latitudes is reused to hold the two column labels, the first parts of the
            // PrnPanchRpt4 and Time resources. Each of the six header cells in row 2 shows both
            // labels side by side, each with a 6-unit left margin and two trailing spaces.
            Latitudes = new string[] { ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
            for (byte col = 0; col < 6; col++)
            {
                StackPanel header = new StackPanel();
                header.Orientation = Orientation.Horizontal;
                header.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(header, rowIndex);
                Grid.SetColumn(header, col);
                for (byte k = 0; k < Latitudes.Length; k++)
                {
                    text = new TextBlock();
                    text.FontSize = TitleFontSize2;
                    text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    text.FontFamily = Fonts.LanguageFont;
                    text.FontWeight = FontWeights.Bold;
                    text.Margin = new Thickness(6, 0, 0, 0);
                    text.HorizontalAlignment = HorizontalAlignment.Center;
                    text.VerticalAlignment = VerticalAlignment.Center;
                    text.Text = Latitudes[k] + "  ";
                    header.Children.Add(text);
                }
                table.Children.Add(header);
            }
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            int row = rowIndex;
            // Each inner grid has a narrow day column and a wider time column, and exactly as many
            // rows as its share computed above. All six are set in table row 3, one per outer
            // column, but each is added to table only once it fills.
            Grid grid1 = new Grid();
            column = new ColumnDefinition();
            column.Width = new GridLength(30 * ScaleX);
            grid1.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(77 * ScaleX);
            grid1.ColumnDefinitions.Add(column);
            for (int n = 0; n < rows1; n++)
            {
                grid1.RowDefinitions.Add(new RowDefinition());
            }
            Grid grid2 = new Grid();
            column = new ColumnDefinition();
            column.Width = new GridLength(30 * ScaleX);
            grid2.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(77 * ScaleX);
            grid2.ColumnDefinitions.Add(column);
            for (int n = 0; n < rows2; n++)
            {
                grid2.RowDefinitions.Add(new RowDefinition());
            }
            Grid grid3 = new Grid();
            column = new ColumnDefinition();
            column.Width = new GridLength(30 * ScaleX);
            grid3.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(77 * ScaleX);
            grid3.ColumnDefinitions.Add(column);
            for (int n = 0; n < rows3; n++)
            {
                grid3.RowDefinitions.Add(new RowDefinition());
            }
            Grid grid4 = new Grid();
            column = new ColumnDefinition();
            column.Width = new GridLength(30 * ScaleX);
            grid4.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(77 * ScaleX);
            grid4.ColumnDefinitions.Add(column);
            for (int n = 0; n < rows4; n++)
            {
                grid4.RowDefinitions.Add(new RowDefinition());
            }
            Grid grid5 = new Grid();
            column = new ColumnDefinition();
            column.Width = new GridLength(30 * ScaleX);
            grid5.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(76 * ScaleX);
            grid5.ColumnDefinitions.Add(column);
            for (int n = 0; n < rows5; n++)
            {
                grid5.RowDefinitions.Add(new RowDefinition());
            }
            Grid grid6 = new Grid();
            column = new ColumnDefinition();
            column.Width = new GridLength(30 * ScaleX);
            grid6.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(76 * ScaleX);
            grid6.ColumnDefinitions.Add(column);
            for (int n = 0; n < rows6; n++)
            {
                grid6.RowDefinitions.Add(new RowDefinition());
            }
            Grid.SetRow(grid1, rowIndex);
            Grid.SetColumn(grid1, 0);
            Grid.SetRow(grid2, rowIndex);
            Grid.SetColumn(grid2, 1);
            Grid.SetRow(grid3, rowIndex);
            Grid.SetColumn(grid3, 2);
            Grid.SetRow(grid4, rowIndex);
            Grid.SetColumn(grid4, 3);
            Grid.SetRow(grid5, rowIndex);
            Grid.SetColumn(grid5, 4);
            Grid.SetRow(grid6, rowIndex);
            Grid.SetColumn(grid6, 5);
            // currentType and currentMonth detect when a heading or a month cell is due.
            // columnIndex picks the inner grid being filled, and row is the next free row in it.
            // Each placed cell or day-and-time pair advances row; when row reaches that grid's
            // share, row returns to 0, the full grid is added to table and columnIndex moves on.
            int currentType = 0;
            int columnIndex = 0;
            // currentMonth restarts from 0 so that the month changes seen below match those seen
            // by the loop that built muhurtaTable, which also began at 0.
            currentMonth = 0;
            row = 0;
            // typeNames holds the kind names in order; the heading for kind k uses entry k - 1.
            string[] typeNames = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources);
            // The report is requested from 1 January of StartYear.
            Panchang panchang = new Panchang();
            DtType firstDay = new DtType();
            System.DateTime firstDate = new System.DateTime((int)(StartYear), 1, 1);
            firstDay.Day = firstDate.Day;
            firstDay.Month = firstDate.Month;
            firstDay.Year = firstDate.Year;
            System.DateTime rangeStart = new System.DateTime();
            System.DateTime rangeEnd = new System.DateTime();
            System.DateTime cellDate = new System.DateTime();
            System.Collections.Hashtable reportNames, periodDates, reportTimes, reportTypes, reportCodes;
            // Only periodDates is used from this report: its entries 0 and 1 bound the highlighted
            // period for the first type.
            panchang.PanchangYearlyFestivalReport(firstDay, "For Important Muhurta", 2, out reportNames, out periodDates, out reportTimes, out reportTypes, out reportCodes, 0);
            Border cell;
            // Within a kind, Select sorted by SrNo returns rows in the order they were added, each
            // month row directly before its dates. A kind with no rows places no heading, matching
            // the typeCount that left it out of total.
            for (int typeNo = 1; typeNo <= 7; typeNo++)
            {
                // The festival period is read once, since only the first type is highlighted. A
                // year whose report finds no period keeps the page without a highlight.
                if (typeNo == 1 && periodDates.Count > 1)
                {
                    date.StrToDtType(periodDates[0].ToString());
                    rangeStart = new System.DateTime(Convert.ToInt32(date.Year), Convert.ToInt32(date.Month), Convert.ToInt32(date.Day));
                    date.StrToDtType(periodDates[1].ToString());
                    rangeEnd = new System.DateTime(Convert.ToInt32(date.Year), Convert.ToInt32(date.Month), Convert.ToInt32(date.Day));
                }
                DataRow[] rows = muhurtaTable.Select("MuhurtaType=" + typeNo, "SrNo ASC");
                for (int r = 0; r < rows.Length; r++)
                {
                    // The first row of a kind starts with a heading cell spanning both columns, in
                    // the category colours, holding typeNames[kind - 1]. The heading takes a grid
                    // row of its own and advances row like any other cell.
                    if (currentType != Convert.ToInt32(rows[r]["MuhurtaType"]))
                    {
                        currentType = Convert.ToInt32(rows[r]["MuhurtaType"]);
                        cell = new Border();
                        cell.BorderThickness = new Thickness(0.25, 0.25, 0.25, 0.25);
                        cell.Background = new SolidColorBrush(ChartData.ChartColors.CategoryBackColor);
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        text = new TextBlock();
                        text.FontSize = SmallFontSize2;
                        text.Foreground = new SolidColorBrush(ChartData.ChartColors.CategoryTextColor);
                        text.FontFamily = Fonts.LanguageFont;
                        text.FontWeight = FontWeights.Bold;
                        text.HorizontalAlignment = HorizontalAlignment.Center;
                        text.VerticalAlignment = VerticalAlignment.Center;
                        text.Text = typeNames[currentType - 1];
                        cell.Child = text;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, row);
                        Grid.SetColumnSpan(cell, 2);
                        if (columnIndex == 0)
                        {
                            grid1.Children.Add(cell);
                            row++;
                            if (row >= rows1)
                            {
                                row = 0;
                                columnIndex++;
                                table.Children.Add(grid1);
                            }
                        }
                        else if (columnIndex == 1)
                        {
                            grid2.Children.Add(cell);
                            row++;
                            if (row >= rows2)
                            {
                                row = 0;
                                columnIndex++;
                                table.Children.Add(grid2);
                            }
                        }
                        else if (columnIndex == 2)
                        {
                            grid3.Children.Add(cell);
                            row++;
                            if (row >= rows3)
                            {
                                row = 0;
                                columnIndex++;
                                table.Children.Add(grid3);
                            }
                        }
                        else if (columnIndex == 3)
                        {
                            grid4.Children.Add(cell);
                            row++;
                            if (row >= rows4)
                            {
                                row = 0;
                                columnIndex++;
                                table.Children.Add(grid4);
                            }
                        }
                        else if (columnIndex == 4)
                        {
                            grid5.Children.Add(cell);
                            row++;
                            if (row >= rows5)
                            {
                                row = 0;
                                columnIndex++;
                                table.Children.Add(grid5);
                            }
                        }
                        else if (columnIndex == 5)
                        {
                            grid6.Children.Add(cell);
                            row++;
                            // grid6 is not added to table when it fills; it is added once after
                            // all kinds are placed.
                            if (row >= rows6)
                            {
                                row = 0;
                                columnIndex++;
                            }
                        }
                    }
                    // A change of month places a cell with the month name, spanning both columns,
                    // through the shared block after the else. For kind 1 its shading follows the
                    // month's first date, rows[r + 1], because each month row was added directly
                    // before the date row that caused it.
                    if (currentMonth != Convert.ToInt32(rows[r]["MonthNo"]))
                    {
                        currentMonth = Convert.ToInt32(rows[r]["MonthNo"]);
                        cell = new Border();
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        if (typeNo == 1)
                        {
                            cellDate = new System.DateTime(Convert.ToInt32(StartYear), currentMonth, Convert.ToInt32(rows[r + 1]["Date"]));
                            // A cell is shaded when cellDate lies between rangeStart and rangeEnd,
                            // with both ends included.
                            if (rangeStart.CompareTo(cellDate) <= 0 && rangeEnd.CompareTo(cellDate) >= 0)
                            {
                                cell.Background = new SolidColorBrush(ChartData.ChartColors.HighlightColor);
                            }
                        }
                        text = new TextBlock();
                        text.FontSize = SmallFontSize2;
                        text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        text.FontFamily = Fonts.LanguageFont;
                        text.FontWeight = FontWeights.Bold;
                        text.HorizontalAlignment = HorizontalAlignment.Center;
                        text.VerticalAlignment = VerticalAlignment.Center;
                        text.Text = MonthNames[currentMonth - 1];
                        cell.Child = text;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, row);
                        Grid.SetColumnSpan(cell, 2);
                    }
                    else
                    {
                        // Otherwise the row is a date: its day goes in column 0 and its window in
                        // column 1 of the same grid row, each with its own shading test for kind
                        // 1. row advances once for the pair.
                        cell = new Border();
                        if (typeNo == 1)
                        {
                            cellDate = new System.DateTime(Convert.ToInt32(StartYear), currentMonth, Convert.ToInt32(rows[r]["Date"]));
                            if (rangeStart.CompareTo(cellDate) <= 0 && rangeEnd.CompareTo(cellDate) >= 0)
                            {
                                cell.Background = new SolidColorBrush(ChartData.ChartColors.HighlightColor);
                            }
                        }
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        text = new TextBlock();
                        text.FontSize = CellFontSize;
                        text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text.FontFamily = Fonts.EnglishFont;
                        text.HorizontalAlignment = HorizontalAlignment.Center;
                        text.VerticalAlignment = VerticalAlignment.Center;
                        text.Text = rows[r]["Date"].ToString();
                        cell.Child = text;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, row);
                        if (columnIndex == 0)
                        {
                            grid1.Children.Add(cell);
                        }
                        else if (columnIndex == 1)
                        {
                            grid2.Children.Add(cell);
                        }
                        else if (columnIndex == 2)
                        {
                            grid3.Children.Add(cell);
                        }
                        else if (columnIndex == 3)
                        {
                            grid4.Children.Add(cell);
                        }
                        else if (columnIndex == 4)
                        {
                            grid5.Children.Add(cell);
                        }
                        else if (columnIndex == 5)
                        {
                            grid6.Children.Add(cell);
                        }
                        cell = new Border();
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        if (typeNo == 1)
                        {
                            cellDate = new System.DateTime(Convert.ToInt32(StartYear), currentMonth, Convert.ToInt32(rows[r]["Date"]));
                            if (rangeStart.CompareTo(cellDate) <= 0 && rangeEnd.CompareTo(cellDate) >= 0)
                            {
                                cell.Background = new SolidColorBrush(ChartData.ChartColors.HighlightColor);
                            }
                        }
                        text = new TextBlock();
                        text.FontSize = CellFontSize;
                        text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text.FontFamily = Fonts.EnglishFont;
                        text.HorizontalAlignment = HorizontalAlignment.Center;
                        text.VerticalAlignment = VerticalAlignment.Center;
                        text.Text = rows[r]["Time"].ToString();
                        cell.Child = text;
                        Grid.SetColumn(cell, 1);
                        Grid.SetRow(cell, row);
                        if (columnIndex == 0)
                        {
                            grid1.Children.Add(cell);
                        }
                        else if (columnIndex == 1)
                        {
                            grid2.Children.Add(cell);
                        }
                        else if (columnIndex == 2)
                        {
                            grid3.Children.Add(cell);
                        }
                        else if (columnIndex == 3)
                        {
                            grid4.Children.Add(cell);
                        }
                        else if (columnIndex == 4)
                        {
                            grid5.Children.Add(cell);
                        }
                        else if (columnIndex == 5)
                        {
                            grid6.Children.Add(cell);
                        }
                        // This is the same advance as for single cells, and each branch ends in
                        // continue so that the block below, which places month cells, is skipped
                        // for date rows.
                        if (columnIndex == 0)
                        {
                            row++;
                            if (row >= rows1)
                            {
                                row = 0;
                                columnIndex++;
                                table.Children.Add(grid1);
                            }
                            continue;
                        }
                        if (columnIndex == 1)
                        {
                            row++;
                            if (row >= rows2)
                            {
                                row = 0;
                                columnIndex++;
                                table.Children.Add(grid2);
                            }
                            continue;
                        }
                        if (columnIndex == 2)
                        {
                            row++;
                            if (row >= rows3)
                            {
                                row = 0;
                                columnIndex++;
                                table.Children.Add(grid3);
                            }
                            continue;
                        }
                        if (columnIndex == 3)
                        {
                            row++;
                            if (row >= rows4)
                            {
                                row = 0;
                                columnIndex++;
                                table.Children.Add(grid4);
                            }
                            continue;
                        }
                        if (columnIndex == 4)
                        {
                            row++;
                            if (row >= rows5)
                            {
                                row = 0;
                                columnIndex++;
                                table.Children.Add(grid5);
                            }
                            continue;
                        }
                        if (columnIndex != 5)
                        {
                            continue;
                        }
                        row++;
                        if (row < rows6)
                        {
                            continue;
                        }
                        row = 0;
                        columnIndex++;
                        continue;
                    }
                    // Places the month cell built above in the current grid and advances row,
                    // adding the grid to table when it fills.
                    if (columnIndex == 0)
                    {
                        grid1.Children.Add(cell);
                        row++;
                        if (row >= rows1)
                        {
                            row = 0;
                            columnIndex++;
                            table.Children.Add(grid1);
                        }
                    }
                    else if (columnIndex == 1)
                    {
                        grid2.Children.Add(cell);
                        row++;
                        if (row >= rows2)
                        {
                            row = 0;
                            columnIndex++;
                            table.Children.Add(grid2);
                        }
                    }
                    else if (columnIndex == 2)
                    {
                        grid3.Children.Add(cell);
                        row++;
                        if (row >= rows3)
                        {
                            row = 0;
                            columnIndex++;
                            table.Children.Add(grid3);
                        }
                    }
                    else if (columnIndex == 3)
                    {
                        grid4.Children.Add(cell);
                        row++;
                        if (row >= rows4)
                        {
                            row = 0;
                            columnIndex++;
                            table.Children.Add(grid4);
                        }
                    }
                    else if (columnIndex == 4)
                    {
                        grid5.Children.Add(cell);
                        row++;
                        if (row >= rows5)
                        {
                            row = 0;
                            columnIndex++;
                            table.Children.Add(grid5);
                        }
                    }
                    else if (columnIndex == 5)
                    {
                        grid6.Children.Add(cell);
                        row++;
                        if (row >= rows6)
                        {
                            row = 0;
                            columnIndex++;
                        }
                    }
                }
            }
            // grid6 is added here after all kinds, full or not.
            table.Children.Add(grid6);
            // A thin closing row, 1 unit times ScaleY high, ends the table; from here rowIndex
            // stays 4 and bounds the spans of the rules below.
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            table.RowDefinitions[rowIndex].Height = new GridLength(1 * ScaleY);

            // Two horizontal rules mark the header row 2, one along its top edge and one along its
            // bottom, each across all six columns.
            Border line = new Border();
            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 6);
            table.Children.Add(line);

            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 6);
            table.Children.Add(line);

            // Vertical rules on the right edges of outer columns 0 to 4 separate the six columns
            // from the header row downward.
            int[] ruleColumns = { 0, 1, 2, 3, 4 };
            for (int c = 0; c < ruleColumns.Length; c++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, ruleColumns[c]);
                Grid.SetRowSpan(line, rowIndex);
                table.Children.Add(line);
            }
            // Without RoundedFrame, the outer edges are drawn as separate rules: the right of
            // column 5, the left of column 0 and a bottom rule on the last row. With RoundedFrame,
            // the frame border below draws all four sides with rounded corners instead.
            if (!RoundedFrame)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 5);
                Grid.SetRowSpan(line, rowIndex + 1);
                table.Children.Add(line);

                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Left;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 0);
                Grid.SetRowSpan(line, rowIndex + 1);
                table.Children.Add(line);

                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 1);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, rowIndex);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 6);
                table.Children.Add(line);
            }
            // frame always wraps the table but only gets a border and corner radius when
            // RoundedFrame is set.
            Border frame = new Border();
            if (RoundedFrame)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            int headerRows = 1;
            // The last rules are added with the header row count and the final rowIndex, after
            // every cell is in place.
            AddRangeRowRules(ref table, 2, headerRows + 1, rowIndex);
            AddVerticalRulesAt(ref table, 1, new int[] { 0, 2, 4 }, rowIndex);
            // The nesting is table inside frame, frame inside viewbox and viewbox inside
            // container; only container goes into Page.
            frame.Child = table;
            viewbox.Child = frame;
            container.Children.Add(viewbox);
            Page.Children.Add(container);
            GlobalFunction.ActiveSet = null;
        }
    }
}

/*
 * Builds a one-page yearly listing of qualifying dates and time windows for seven ceremony types
 * and lays it out as a six-column WPF grid. The work runs in two passes that must stay in step.
 * The first pass runs each type through ParseInputSet, then walks dateTable and timeTable and
 * records month-heading and date rows in muhurtaRows. The second pass spreads those rows, plus one
 * heading per type, evenly over six sub-grids. Both passes share slotCount, lastMonth and the type
 * order, so a change to one pass needs the same change in the other. Title, column labels,
 * footnote and rules are then added, and the finished grid is wrapped in a Border and a Viewbox
 * and added to Page.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Drawing;
using System.Printing;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Microsoft.Win32;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        #region " --- Set Page --- "

        /// <summary>
        /// Left and top go through ScaleLeftMargin and ScaleTopMargin, but right and bottom are
        /// used as given on outerGrid's margin. pageWidth and pageHeight are multiplied by
        /// WidthScale and HeightScale for both pageGrid and outerGrid.
        /// </summary>
        private void BuildMuhurtaLayout(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            int y;
            // When IsDisabled is true the method returns before StartPage, so nothing is added to
            // Page and GlobalFunction.ActiveSet is left unchanged.
            if (IsDisabled == true)
            {
                return;
            }
            // ColumnScale, RowScale, WidthScale and HeightScale are read only after StartPage, the
            // BaseOffset reset and ApplyPageSize, so these calls must stay ahead of any sizing
            // below.
            StartPage();
            BaseOffset = 0;
            ApplyPageSize(pageWidth, pageHeight);
            double scaledLeft = ScaleLeftMargin(leftMargin);
            double scaledTop = ScaleTopMargin(top);
            // fontScale is the smaller of ColumnScale and RowScale, so text shrinks with whichever
            // axis is tighter. Example: ColumnScale 1.2 and RowScale 0.9 give fontScale 0.9.
            double fontScale = ColumnScale; if (ColumnScale > RowScale) { fontScale = RowScale; }
            // ChartType 0 and 11 use sizes one point below their base, and every other type one or
            // two points above. The int cast truncates. Example: BaseSize 10, Padding 0 and
            // fontScale 0.9 give SmallFontSize2 (int)(11 × 0.9) = 9 here, and (int)(9 × 0.9) = 8
            // in the else branch.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize + 2 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                TitleFontSize = (int)((TitleBaseSize - 1 + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * fontScale);
            }
            // pageGrid is the whole printed table. Its six columns, added next, measure 107, 107,
            // 107, 107, 106 and 106 units times ColumnScale, 640 units in all.
            Grid pageGrid = new Grid();
            pageGrid.Width = pageWidth * WidthScale; pageGrid.Height = pageHeight * HeightScale;

            ColumnDefinition cd = new ColumnDefinition();
            cd.Width = new GridLength(107 * ColumnScale);
            pageGrid.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(107 * ColumnScale);
            pageGrid.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(107 * ColumnScale);
            pageGrid.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(107 * ColumnScale);
            pageGrid.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            // The last two columns are one unit narrower. column5Grid and column6Grid below use 30
            // + 76 instead of 30 + 77, so each sub-grid matches the width of its page column.
            cd.Width = new GridLength(106 * ColumnScale);
            pageGrid.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(106 * ColumnScale);
            pageGrid.ColumnDefinitions.Add(cd);

            TextBlock tx;
            // currentRow starts at -1 and is increased after each RowDefinitions.Add, so it always
            // holds the index of the newest page row.
            int currentRow = -1;

            #region " --- Header First Row --- "
            pageGrid.RowDefinitions.Add(new RowDefinition());
            currentRow++;
            // Rows 0 and 1 are each 18 × RowScale high, and the title text spans both.
            pageGrid.RowDefinitions[0].Height = new GridLength(18 * RowScale);
            StackPanel st = new StackPanel();
            st.Orientation = Orientation.Vertical;
            st.HorizontalAlignment = HorizontalAlignment.Center;

            // outerGrid carries the page margins and holds mbox. mbox holds the border that wraps
            // pageGrid, and outerGrid is what finally goes into Page.
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox mbox = new Viewbox();

            outerGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            outerGrid.Width = pageWidth * WidthScale;
            outerGrid.Height = pageHeight * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(mbox, 0);
            Grid.SetColumn(mbox, 0);
            mbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Uniform stretch scales the bordered table to fit outerGrid while keeping its aspect
            // ratio, and the table is anchored to the left.
            mbox.Stretch = System.Windows.Media.Stretch.Uniform;

            #endregion

            // muhurtaRows gets one row per slot in the first pass. Month-heading rows have empty
            // Date and Time; date rows hold the day text and the time window. SrNo is a running
            // number across all types, so ordering by SrNo keeps each month heading ahead of its
            // dates.
            DataTable muhurtaRows = new DataTable();

            DataColumnCollection muhurtaColumns = muhurtaRows.Columns; muhurtaColumns.AddRange(new DataColumn[] { new DataColumn("SrNo", typeof(int)), new DataColumn("MuhurtaType", typeof(int)), new DataColumn("MonthNo", typeof(int)), new DataColumn("Date", typeof(string)), new DataColumn("Time", typeof(string)) });

            // flag records whether windowStart has been set for the current date. slotCount
            // numbers muhurtaRows rows and later becomes the total slot count. lastMonth starts at
            // 0, so the first qualifying date of the year always gets a month heading.
            DataRow dr; bool flag = false; string windowStart = ""; string windowEnd = ""; int lastMonth = 0; int slotCount = 0; string inputSet = ""; DateTime yearStart; DateTime yearEnd; DtType fromDate; DtType toDate; string dateRange;
            int muhurtaTypeCount, typesWithDates; byte categoryIndex, subIndex, fromTimeIndex, toTimeIndex; string[] toTimes, fromTimes; string placeCoordinates, query; DataTable houseMuhurtaTable; int ll;

            // The searched range is 1 January to 31 December of StartYear. Both ends are copied
            // into DtType values and joined as "from,to" by DateToStr, and that text goes into
            // every type's input string.
            yearStart = new DateTime((int)StartYear, 1, 1);
            yearEnd = new DateTime((int)StartYear, 12, 31);
            fromDate = new DtType(); toDate = new DtType();
            dateRange = "";
            fromDate.Day = yearStart.Day; fromDate.Month = yearStart.Month; fromDate.Year = yearStart.Year;
            toDate.Day = yearEnd.Day; toDate.Month = yearEnd.Month; toDate.Year = yearEnd.Year;
            dateRange = fromDate.DateToStr() + "," + toDate.DateToStr();
            // muhurtaTypeCount bounds both the data loop and the layout loop, and must match the
            // seven entries of sectionHeadings and the seven branches that set subIndex.
            muhurtaTypeCount = 7;
            typesWithDates = 0;
            toTimeIndex = 0;
            categoryIndex = 0;
            subIndex = 0;
            fromTimeIndex = 0;
            // The two label tables turn MuhurthaAccess text into positions for the input string.
            // Each has 26 entries, so an index fits in a byte. Example: a FromTime of "SR+2" gives
            // fromTimeIndex 2, and a ToTime of "SS" gives toTimeIndex 8.
            toTimes = new string[26] { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8", "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR" };
            fromTimes = new string[26] { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8", "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8" };
            // placeCoordinates holds three comma-separated fields, namely latitude, longitude and
            // zone of GlobalFunction.MaleSet, each formatted by LatLongToStrMuhurat.
            placeCoordinates = GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();
            // houseMuhurtaTable is loaded once for StartYear and is read only in the layout pass,
            // where it decides the markers on type 3, 4 and 5 dates.
            query = "Select * from PanchangHouseMuhurat where Year=" + StartYear + " order by SNo";
            houseMuhurtaTable = DBModule.GetDataTable(query, @"LeoMaster", true);
            // Each y is one ceremony type. y is stored as MuhurtaType and later selects the
            // heading sectionHeadings[y - 1], so the order here fixes the order of sections on the page.
            // Sub-indices run 14, 2, 3, 4, 5, 7, 6, so types 6 and 7 take sub-indices 7 and 6.
            for (y = 1; y <= muhurtaTypeCount; y++)
            {
                // Every branch uses categoryIndex 20 and builds the same prefix; only subIndex
                // differs. Adding a type needs a branch here, a MuhurthaAccess row for its pair,
                // and a heading in sectionHeadings.
                if (y == 1)
                {
                    categoryIndex = 20; subIndex = 14;
                    // The prefix holds, in order: 0, categoryIndex, subIndex, the three place
                    // fields, 0, the start and end dates, and a trailing comma that the time
                    // indices appended below follow.
                    inputSet = @"0," + categoryIndex + @"," + subIndex + @"," + placeCoordinates + @",0," + dateRange + ",";
                }
                else if (y == 2)
                {
                    categoryIndex = 20; subIndex = 2;
                    inputSet = @"0," + categoryIndex + @"," + subIndex + @"," + placeCoordinates + @",0," + dateRange + ",";
                }
                else if (y == 3)
                {
                    categoryIndex = 20; subIndex = 3;
                    inputSet = @"0," + categoryIndex + @"," + subIndex + @"," + placeCoordinates + @",0," + dateRange + ",";
                }
                else if (y == 4)
                {
                    categoryIndex = 20; subIndex = 4;
                    inputSet = @"0," + categoryIndex + @"," + subIndex + @"," + placeCoordinates + @",0," + dateRange + ",";
                }
                else if (y == 5)
                {
                    categoryIndex = 20; subIndex = 5;
                    inputSet = @"0," + categoryIndex + @"," + subIndex + @"," + placeCoordinates + @",0," + dateRange + ",";
                }
                else if (y == 6)
                {
                    categoryIndex = 20; subIndex = 7;
                    inputSet = @"0," + categoryIndex + @"," + subIndex + @"," + placeCoordinates + @",0," + dateRange + ",";
                }
                else if (y == 7)
                {
                    categoryIndex = 20; subIndex = 6;
                    inputSet = @"0," + categoryIndex + @"," + subIndex + @"," + placeCoordinates + @",0," + dateRange + ",";
                }
                // Only the first row of the result is read, with no count check, so MuhurthaAccess
                // needs a row for every category and sub-index pair used here.
                DataTable accessTimes = DBModule.GetDataTable(@"Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + categoryIndex + " and SubIndex=" + subIndex, "LeoMaster", true);
                // FromTime is matched against fromTimes and ToTime against toTimes. The position found in
                // each table goes into the input string. If no label matches, fromTimeIndex or toTimeIndex keeps its
                // value from the previous ceremony type, or 0 for the first.
                for (ll = 0; ll < fromTimes.Length; ll++)
                {
                    if (accessTimes.Rows[0]["FromTime"].ToString() == fromTimes[ll]) { fromTimeIndex = (byte)ll; break; }
                }
                for (ll = 0; ll < toTimes.Length; ll++)
                {
                    if (accessTimes.Rows[0]["ToTime"].ToString() == toTimes[ll]) { toTimeIndex = (byte)ll; break; }
                }
                // After the two time indices comes a fixed run of literal fields, then the city
                // from MaleSet between "##" markers, and a final "S".
                inputSet = inputSet + fromTimeIndex + @"," + toTimeIndex + @",-1,-1,0,-1,-1,1,0,0,Ind.##" + GlobalFunction.MaleSet.City + "##S";
                // ParseInputSet runs once per type, before that type's dateTable rows are read
                // below.
                ParseInputSet(inputSet);

                # region " --- Set Body Info --- "
                
                // Column 0 of each dateTable row is a date string. StrToDtType parses it into dt1
                // so its month can be used; the stored Date keeps only the text before the first
                // '/'.
                for (int i1 = 0; i1 < dateTable.Rows.Count; i1++)
                {
                    DtType dt1 = new DtType();
                    string dateText = dateTable.Rows[i1][0].ToString(); dt1.StrToDtType(dateText);
                    bestTimeIndex = 0;
                    // SelectedDateIndex is set to i1 before CallFillTime, which returns timeTable
                    // and fills timeBuffer and timeIndexes. timeBuffer is indexed by timeTable row
                    // below, so it must have at least as many entries as timeTable has rows.
                    SelectedDateIndex = i1; timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
                    recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);
                    // These three are reset for each date, so a date with no qualifying slot ends
                    // with both window strings empty and is skipped.
                    flag = false; windowStart = ""; windowEnd = "";
                    // Only slots whose timeBuffer entry is 0 count toward the window. windowStart takes the
                    // start of the first such slot and windowEnd the end of the last, so separate
                    // qualifying slots merge into one span. Example: if slots 1 and 4 qualify, the
                    // span runs from the start of slot 1 to the end of slot 4.
                    for (int i2 = 0; i2 < timeTable.Rows.Count; i2++)
                    {
                        // Column 0 of a timeTable row is the slot's start and column 1 its end.
                        string slotTime = timeTable.Rows[i2][0].ToString();
                        if (timeBuffer[i2] == 0)
                        {
                            if (flag == false) { windowStart = slotTime; flag = true; slotTime = timeTable.Rows[i2][1].ToString(); windowEnd = slotTime; }
                            else { slotTime = timeTable.Rows[i2][1].ToString(); windowEnd = slotTime; }
                        }
                    }
                    // A date gets a row only when some slot qualified. If none of a type's dates
                    // qualify, the type adds no rows and, through the check below, no heading
                    // slot.
                    if (windowStart != "" && windowEnd != "")
                    {

                        // lastMonth is not reset between ceremony types, here or in the layout loop. So
                        // when a type starts in the month where the previous type ended, no month
                        // heading row is added. Both loops must treat lastMonth the same way or their
                        // slot counts drift apart.
                        if (dt1.Month != lastMonth)
                        {
                            // The month heading uses up a slot number of its own before the date
                            // row takes the next one. Example: with slotCount 4, the heading
                            // becomes SrNo 5 and the date SrNo 6.
                            lastMonth = dt1.Month;
                            slotCount = slotCount + 1;
                            dr = muhurtaRows.NewRow();
                            dr["SrNo"] = slotCount; dr["MuhurtaType"] = y; dr["MonthNo"] = dt1.Month; dr["Date"] = ""; dr["Time"] = "";
                            muhurtaRows.Rows.Add(dr);
                        }
                        slotCount = slotCount + 1;
                        dr = muhurtaRows.NewRow();
                        // The Date text is later passed to Convert.ToInt32 for the marker lookup,
                        // so the part before the first '/' must be numeric. Time holds start and
                        // end joined with "-".
                        dr["SrNo"] = slotCount; dr["MuhurtaType"] = y; dr["MonthNo"] = dt1.Month; dr["Date"] = dateTable.Rows[i1][0].ToString().Split('/')[0]; dr["Time"] = (windowStart + "-" + windowEnd);
                        muhurtaRows.Rows.Add(dr);
                    }
                }
                if (muhurtaRows.Select("MuhurtaType=" + y).Length > 0)
                {
                    // Counts ceremony types that kept at least one qualifying date; it is added to
                    // slotCount after the loop.
                    typesWithDates = typesWithDates + 1;
                }
#endregion
            }
            // Each ceremony type that kept any qualifying date also takes one slot for its heading cell,
            // so the slot total is the rows in muhurtaRows plus typesWithDates. Example: one type with 2 month rows
            // and 9 date rows gives 11 rows plus 1 heading, so 12 slots. The layout loop places
            // exactly one slot per muhurtaRows row and one per type heading. If the two counts differ,
            // columns overflow or leave gaps.
            slotCount = slotCount + typesWithDates;

            #region " --- Find No of Row --- "
            // Slots are split across six columns as evenly as possible. Each column gets floor(slotCount
            // / 6), and the first slotCount mod 6 columns take one more. Example: slotCount = 20 gives rowsPerColumn = 3
            // with remainder 2, so the columns hold 4, 4, 3, 3, 3, 3. With fewer than six slots
            // the trailing columns get zero rows.
            int totalSlots = slotCount; int rowsPerColumn = Convert.ToInt32(Math.Floor((double)totalSlots / 6)); int column1Rows = 0, column2Rows = 0, column3Rows = 0, column4Rows = 0, column5Rows = 0, column6Rows = 0;
            // Both branches give every column rowsPerColumn rows, and the else branch adds one to
            // each of the first columns for each leftover slot. Example: slotCount 7 gives
            // rowsPerColumn 1 and a remainder of 1, so column1Rows is 2 and the rest are 1.
            // slotCount 0 takes the first branch and leaves every column empty.
            if (totalSlots == rowsPerColumn * 6)
            {
                column6Rows = rowsPerColumn; column5Rows = rowsPerColumn; column4Rows = rowsPerColumn; column3Rows = rowsPerColumn; column2Rows = rowsPerColumn; column1Rows = rowsPerColumn;
            }
            else
            {
                column6Rows = rowsPerColumn; column5Rows = rowsPerColumn; column4Rows = rowsPerColumn; column3Rows = rowsPerColumn; column2Rows = rowsPerColumn; column1Rows = rowsPerColumn;
                if (totalSlots - (rowsPerColumn * 6) > 0) { column1Rows = column1Rows + 1; }
                if (totalSlots - ((rowsPerColumn * 6) + 1) > 0) { column2Rows = column2Rows + 1; }
                if (totalSlots - ((rowsPerColumn * 6) + 2) > 0) { column3Rows = column3Rows + 1; }
                if (totalSlots - ((rowsPerColumn * 6) + 3) > 0) { column4Rows = column4Rows + 1; }
                if (totalSlots - ((rowsPerColumn * 6) + 4) > 0) { column5Rows = column5Rows + 1; }
                if (totalSlots - ((rowsPerColumn * 6) + 5) > 0) { column6Rows = column6Rows + 1; }
            }
            #endregion
            #region " --- Header Second Row --- "
            // Part 0 of the split "PrnMuhurtaRpt" resource text is the report title. Parts 2 to 8
            // of the same text supply the section headings further down.
            string gg = ChartData.SplitResourceText(languageStrings.GetString("PrnMuhurtaRpt"), ref languageStrings)[0];
            pageGrid.RowDefinitions.Add(new RowDefinition());
            currentRow++;
            pageGrid.RowDefinitions[1].Height = new GridLength(18 * RowScale);
            // Except for ChartType 0 and 11, the title is built from runs: a bold title in
            // LabelFont at TitleFontSize, then the year and a separator in TextFont at
            // TitleFontSize − 4. It sits at currentRow − 1, which is row 0, and spans rows 0 and 1
            // over all six columns.
            if (ChartType != 0 && ChartType != 11)
            {
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tx, currentRow - 1);
                Grid.SetRowSpan(tx, 2);
                Grid.SetColumn(tx, 0);
                Grid.SetColumnSpan(tx, 6);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                Run rg = new Run();
                rg.FontSize = TitleFontSize;
                rg.FontFamily = Fonts.LabelFont;
                rg.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                rg.FontWeight = FontWeights.Bold;
                rg.Text = gg;
                tx.Inlines.Add(rg);
                rg = new Run();
                rg.FontSize = TitleFontSize-4;
                rg.FontFamily = Fonts.TextFont;
                rg.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // The year in the title is read from StartDate.Year; the listed dates come from
                // StartYear.
                rg.Text = " - " + StartDate.Year + ", ";
                tx.Inlines.Add(rg);
                // For the two city names tested here, a fixed LabelFont string at full title size
                // is shown in place of the city; any other city is printed as its name in TextFont
                // at the smaller size.
                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    rg = new Run();
                    rg.FontSize = TitleFontSize;
                    rg.FontFamily = Fonts.LabelFont;
                    rg.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    rg.Text = "fnYyh";
                    tx.Inlines.Add(rg);
                }
                else if (GlobalFunction.MaleSet.City == "Ujjain")
                {
                    rg = new Run();
                    rg.FontSize = TitleFontSize;
                    rg.FontFamily = Fonts.LabelFont;
                    rg.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    rg.Text = "mTtSu";
                    tx.Inlines.Add(rg);
                }
                else
                {
                    rg = new Run();
                    rg.FontSize = TitleFontSize-4;
                    rg.FontFamily = Fonts.TextFont;
                    rg.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    rg.Text = GlobalFunction.MaleSet.City;
                    tx.Inlines.Add(rg);
                }
            pageGrid.Children.Add(tx);
            }
            else
            {
                // ChartType 0 and 11 get the same title as one bold TextFont string at
                // TitleFontSize, with the city name as stored.
                tx = new TextBlock();
                tx.FontSize = TitleFontSize;
                tx.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                tx.FontFamily = Fonts.TextFont;
                tx.FontWeight = FontWeights.Bold;
                Grid.SetRow(tx, currentRow - 1);
                Grid.SetRowSpan(tx, 2);
                Grid.SetColumn(tx, 0);
                Grid.SetColumnSpan(tx, 6);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = gg + " - " + StartDate.Year + ", " + GlobalFunction.MaleSet.City;
                pageGrid.Children.Add(tx);
            }
            #endregion
            #region " --- Header Third Row --- "

            // Row 2 holds the column labels at 16 × RowScale high.
            pageGrid.RowDefinitions.Add(new RowDefinition());
            currentRow++;
            pageGrid.RowDefinitions[2].Height = new GridLength(16 * RowScale);

            // Latitudes is reused here for the two column labels, part 0 of the "PrnPanchRpt4" and
            // "Time" resource texts. Each of the six page columns shows both labels side by side,
            // above its date and time sub-columns.
            Latitudes = new string[2] { ChartData.SplitResourceText(languageStrings.GetString("PrnPanchRpt4"), ref languageStrings)[0], ChartData.SplitResourceText(languageStrings.GetString("Time"), ref languageStrings)[0] };
            for (byte tr = 0; tr < 6; tr++)
            {
                StackPanel sck = new StackPanel();
                sck.Orientation = Orientation.Horizontal;
                sck.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(sck, currentRow);
                Grid.SetColumn(sck, tr);
                for (byte ay1 = 0; ay1 < Latitudes.Length; ay1++)
                {
                    tx = new TextBlock();
                    tx.FontSize = TitleFontSize2;
                    tx.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    tx.FontFamily = Fonts.LabelFont;
                    tx.FontWeight = FontWeights.Bold;
                    tx.Margin = new Thickness(6, 0, 0, 0);
                    tx.HorizontalAlignment = HorizontalAlignment.Center; tx.VerticalAlignment = VerticalAlignment.Center;
                    tx.Text = Latitudes[ay1] + "  ";
                    sck.Children.Add(tx);
                }
                pageGrid.Children.Add(sck);
            }

            #endregion

            // Row 3 is the body and keeps the default star height, so it takes all the height the
            // fixed rows 0, 1, 2 and the footnote row leave.
            pageGrid.RowDefinitions.Add(new RowDefinition());
            currentRow++;

            #region " --- Set 6 Spliting Children --- "

            // Each sub-grid has one row per slot given to its column (column1Rows to column6Rows). The rows keep
            // star height, so they share the body row evenly.
            Grid column1Grid = new Grid();
            // Each sub-grid has a 30-unit date column and a 77-unit (or 76-unit) time column.
            // Heading cells span both columns, while date rows use one cell in each.
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ColumnScale);
            column1Grid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(77 * ColumnScale);
            column1Grid.ColumnDefinitions.Add(cd);
            for (int q = 0; q < column1Rows; q++)
            {
                column1Grid.RowDefinitions.Add(new RowDefinition());
            }

            Grid column2Grid = new Grid();
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ColumnScale);
            column2Grid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(77 * ColumnScale);
            column2Grid.ColumnDefinitions.Add(cd);
            for (int q = 0; q < column2Rows; q++)
            {
                column2Grid.RowDefinitions.Add(new RowDefinition());
            }

            Grid column3Grid = new Grid();
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ColumnScale);
            column3Grid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(77 * ColumnScale);
            column3Grid.ColumnDefinitions.Add(cd);
            for (int q = 0; q < column3Rows; q++)
            {
                column3Grid.RowDefinitions.Add(new RowDefinition());
            }

            Grid column4Grid = new Grid();
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ColumnScale);
            column4Grid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(77 * ColumnScale);
            column4Grid.ColumnDefinitions.Add(cd);
            for (int q = 0; q < column4Rows; q++)
            {
                column4Grid.RowDefinitions.Add(new RowDefinition());
            }

            Grid column5Grid = new Grid();
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ColumnScale);
            column5Grid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(76 * ColumnScale);
            column5Grid.ColumnDefinitions.Add(cd);
            for (int q = 0; q < column5Rows; q++)
            {
                column5Grid.RowDefinitions.Add(new RowDefinition());
            }

            Grid column6Grid = new Grid();
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ColumnScale);
            column6Grid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(76 * ColumnScale);
            column6Grid.ColumnDefinitions.Add(cd);
            for (int q = 0; q < column6Rows; q++)
            {
                column6Grid.RowDefinitions.Add(new RowDefinition());
            }

            // All six sub-grids sit in body row 3, one per page column. The layout loop adds
            // column1Grid to column5Grid to pageGrid as each one fills, and column6Grid is added
            // after the loop.
            Grid.SetRow(column1Grid, currentRow);
            Grid.SetColumn(column1Grid, 0);
            Grid.SetRow(column2Grid, currentRow);
            Grid.SetColumn(column2Grid, 1);

            Grid.SetRow(column3Grid, currentRow);
            Grid.SetColumn(column3Grid, 2);
            Grid.SetRow(column4Grid, currentRow);
            Grid.SetColumn(column4Grid, 3);

            Grid.SetRow(column5Grid, currentRow);
            Grid.SetColumn(column5Grid, 4);
            Grid.SetRow(column6Grid, currentRow);
            Grid.SetColumn(column6Grid, 5);
            // lastMonth is set back to 0 so the layout pass starts from the same value the data
            // pass did. That makes the first row of type 1 a month heading, just as it was stored.
            int currentType = 0; int columnIndex = 0; int rowInColumn = 0;
            lastMonth = 0;
            // gg now holds part 8 of the resource text, which becomes the heading for type 1.
            gg = ChartData.SplitResourceText(languageStrings.GetString("PrnMuhurtaRpt"), ref languageStrings)[8];
            // sectionHeadings[0] comes from part 8 of the resource text and sectionHeadings[1] to sectionHeadings[6] from parts 2 to 7,
            // one heading per ceremony type 1 to 7.
            string[] sectionHeadings = new string[7] { gg, ChartData.SplitResourceText(languageStrings.GetString("PrnMuhurtaRpt"), ref languageStrings)[2], ChartData.SplitResourceText(languageStrings.GetString("PrnMuhurtaRpt"), ref languageStrings)[3], ChartData.SplitResourceText(languageStrings.GetString("PrnMuhurtaRpt"), ref languageStrings)[4], ChartData.SplitResourceText(languageStrings.GetString("PrnMuhurtaRpt"), ref languageStrings)[5], ChartData.SplitResourceText(languageStrings.GetString("PrnMuhurtaRpt"), ref languageStrings)[6], ChartData.SplitResourceText(languageStrings.GetString("PrnMuhurtaRpt"), ref languageStrings)[7] };
            for (y = 1; y <= muhurtaTypeCount; y++)
            {
                // Sorting by SrNo gives the rows back in the order the data pass stored them, so
                // each month heading comes before its dates.
                DataRow[] typeRows = muhurtaRows.Select("MuhurtaType=" + y, "SrNo ASC");
                for (int y1 = 0; y1 < typeRows.Length; y1++)
                {
                    // currentType starts at 0 and types start at 1, so the first row of every type places
                    // its heading cell. That cell spans both sub-columns and uses one slot, which
                    // is the slot typesWithDates reserved.
                    if (currentType != Convert.ToInt32(typeRows[y1]["MuhurtaType"]))
                    {
                        currentType = Convert.ToInt32(typeRows[y1]["MuhurtaType"]);
                        Border cellBorder = new Border();
                        cellBorder.BorderThickness = new Thickness(0.25, 0.25, 0.25, 0.25);
                        cellBorder.Background = new SolidColorBrush(ChartData.ChartColors.SectionBackColor);
                        cellBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tx = new TextBlock();
                        tx.FontSize = SmallFontSize2;
                        tx.Foreground = new SolidColorBrush(ChartData.ChartColors.SectionTextColor);
                        tx.FontFamily = Fonts.LabelFont;
                        tx.FontWeight = FontWeights.Bold;
                        tx.HorizontalAlignment = HorizontalAlignment.Center; tx.VerticalAlignment = VerticalAlignment.Center;
                        tx.Text = sectionHeadings[currentType - 1];
                        cellBorder.Child = tx; Grid.SetColumn(cellBorder, 0); Grid.SetRow(cellBorder, rowInColumn); Grid.SetColumnSpan(cellBorder, 2);
                        // columnIndex is the column being filled (0 to 5) and rowInColumn the row within it. When rowInColumn
                        // reaches that column's row count, the sub-grid is added to pageGrid and filling
                        // moves to the next column. The last column, column6Grid, is added once after the
                        // loop instead, so it appears even when it holds no rows.
                        if (columnIndex == 0)
                        {
                            // Example: with column1Rows 3, the third cell placed here sets
                            // rowInColumn to 3. column1Grid is then added to pageGrid, rowInColumn
                            // goes back to 0 and columnIndex becomes 1.
                            column1Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1;
                            if (rowInColumn >= column1Rows)
                            { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column1Grid); }
                        }
                        else if (columnIndex == 1)
                        {
                            column2Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1;
                            if (rowInColumn >= column2Rows)
                            { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column2Grid); }
                        }
                        else if (columnIndex == 2)
                        {
                            column3Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1;
                            if (rowInColumn >= column3Rows)
                            { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column3Grid); }
                        }
                        else if (columnIndex == 3)
                        {
                            column4Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1;
                            if (rowInColumn >= column4Rows)
                            { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column4Grid); }
                        }
                        else if (columnIndex == 4)
                        {
                            column5Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1;
                            if (rowInColumn >= column5Rows)
                            { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column5Grid); }
                        }
                        else if (columnIndex == 5)
                        {
                            // Once column 6 fills, columnIndex becomes 6 and none of the branches
                            // take further cells.
                            column6Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1;
                            if (rowInColumn >= column6Rows)
                            { rowInColumn = 0; columnIndex = columnIndex + 1; }
                        }
                    }
                    // A change of month places a month heading instead of a date. The matching muhurtaRows
                    // row has no date to show.
                    if (lastMonth != Convert.ToInt32(typeRows[y1]["MonthNo"]))
                    {
                        lastMonth = Convert.ToInt32(typeRows[y1]["MonthNo"]);
                        Border cellBorder = new Border();
                        cellBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tx = new TextBlock();
                        tx.FontSize = SmallFontSize2;
                        tx.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        tx.FontFamily = Fonts.LabelFont;
                        tx.FontWeight = FontWeights.Bold;
                        tx.HorizontalAlignment = HorizontalAlignment.Center; tx.VerticalAlignment = VerticalAlignment.Center;
                        // MonthNo runs from 1 to 12, so lastMonth − 1 gives the index 0 to 11 into
                        // MonthNames.
                        tx.Text = MonthNames[lastMonth - 1];
                        cellBorder.Child = tx; Grid.SetColumn(cellBorder, 0); Grid.SetRow(cellBorder, rowInColumn); Grid.SetColumnSpan(cellBorder, 2);
                        if (columnIndex == 0)
                        {
                            column1Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column1Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column1Grid); }
                        }
                        else if (columnIndex == 1)
                        {
                            column2Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column2Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column2Grid); }

                        }
                        else if (columnIndex == 2)
                        {
                            column3Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column3Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column3Grid); }
                        }
                        else if (columnIndex == 3)
                        {
                            column4Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column4Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column4Grid); }
                        }
                        else if (columnIndex == 4)
                        {
                            column5Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column5Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column5Grid); }
                        }
                        else if (columnIndex == 5)
                        {
                            column6Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column6Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; }
                        }
                    }
                    else
                    {
                        // A date row fills both sub-columns of one slot. Column 0 shows any marker
                        // followed by the day number, aligned right with a 5-unit right margin;
                        // column 1 shows the time window centered.
                        Border cellBorder = new Border();
                        cellBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tx = new TextBlock();
                        tx.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tx.Margin = new Thickness(0, 0, 5, 0);
                        tx.HorizontalAlignment = HorizontalAlignment.Right; tx.VerticalAlignment = VerticalAlignment.Center;
                        if (y == 3)
                        {
                            DataRow[] dr1 = houseMuhurtaTable.Select("Year=" + StartYear);
                            // Markers only appear when houseMuhurtaTable has some row for the year; without
                            // one, no date is marked. Type 3 is checked against MuhuratType 1, and
                            // a date absent from the table gets "*" in the symbol font.
                            if (dr1.Length > 0)
                            {
                                // MuhuratType is y − 2, so type 3 is matched against 1. The month
                                // is taken from lastMonth, which equals this row's MonthNo because
                                // this branch runs only when they match.
                                DataRow[] dr2 = houseMuhurtaTable.Select("MuhuratType=" + (y - 2) + " and Year=" + StartYear + "and Month=" + lastMonth + "and Date=" + Convert.ToInt32(typeRows[y1]["Date"]));
                                if (dr2.Length == 0)
                                {
                                    Run rg = new Run();
                                    rg.Text = "*";
                                    rg.BaselineAlignment = BaselineAlignment.TextTop;
                                    rg.FontFamily = Fonts.SymbolFont;
                                    rg.FontSize = CellFontSize - 3;
                                    tx.Inlines.Add(rg);
                                }
                            }
                        }
                        // Types 4 and 5 are matched against MuhuratType 2 and 3 in the same way
                        // and get "$" in TextFont instead of "*". Types 1, 2, 6 and 7 never get a
                        // marker.
                        if (y > 3 && y < 6)
                        {
                            DataRow[] dr1 = houseMuhurtaTable.Select("Year=" + StartYear);
                            if (dr1.Length > 0)
                            {
                                DataRow[] dr2 = houseMuhurtaTable.Select("MuhuratType=" + (y - 2) + " and Year=" + StartYear + "and Month=" + lastMonth + "and Date=" + Convert.ToInt32(typeRows[y1]["Date"]));
                                if (dr2.Length == 0)
                                {
                                    Run rg = new Run();
                                    rg.Text = "$";
                                    rg.BaselineAlignment = BaselineAlignment.TextTop;
                                    rg.FontFamily = Fonts.TextFont;
                                    rg.FontSize = CellFontSize - 3;
                                    tx.Inlines.Add(rg);
                                }
                            }
                        }
                        // The day number follows any marker, at CellFontSize. The marker is three
                        // points smaller and raised to the text top.
                        Run rg1 = new Run();
                        rg1.Text = typeRows[y1]["Date"].ToString();
                        rg1.FontFamily = Fonts.TextFont;
                        rg1.FontSize = CellFontSize;
                        tx.Inlines.Add(rg1);
                        // rowInColumn is not advanced here. The date and time cells share one row, and only
                        // the time cell below moves on to the next slot.
                        cellBorder.Child = tx; Grid.SetColumn(cellBorder, 0); Grid.SetRow(cellBorder, rowInColumn);
                        #region 
                        if (columnIndex == 0)
                        {
                            column1Grid.Children.Add(cellBorder);

                        }
                        else if (columnIndex == 1)
                        {
                            column2Grid.Children.Add(cellBorder);

                        }
                        else if (columnIndex == 2)
                        {
                            column3Grid.Children.Add(cellBorder);

                        }
                        else if (columnIndex == 3)
                        {
                            column4Grid.Children.Add(cellBorder);

                        }
                        else if (columnIndex == 4)
                        {
                            column5Grid.Children.Add(cellBorder);

                        }
                        else if (columnIndex == 5)
                        {
                            column6Grid.Children.Add(cellBorder);

                        }
                        #endregion
                        // This time cell is what advances rowInColumn and, when the column is
                        // full, moves filling on to the next column.
                        cellBorder = new Border();
                        cellBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tx = new TextBlock();
                        tx.FontSize = CellFontSize;
                        tx.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tx.FontFamily = Fonts.TextFont;
                        tx.HorizontalAlignment = HorizontalAlignment.Center; tx.VerticalAlignment = VerticalAlignment.Center;
                        tx.Text = typeRows[y1]["Time"].ToString();
                        cellBorder.Child = tx; Grid.SetColumn(cellBorder, 1); Grid.SetRow(cellBorder, rowInColumn);
                        if (columnIndex == 0)
                        {
                            column1Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column1Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column1Grid); }
                        }
                        else if (columnIndex == 1)
                        {
                            column2Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column2Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column2Grid); }

                        }
                        else if (columnIndex == 2)
                        {
                            column3Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column3Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column3Grid); }
                        }
                        else if (columnIndex == 3)
                        {
                            column4Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column4Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column4Grid); }
                        }
                        else if (columnIndex == 4)
                        {
                            column5Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column5Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; pageGrid.Children.Add(column5Grid); }
                        }
                        else if (columnIndex == 5)
                        {
                            column6Grid.Children.Add(cellBorder); rowInColumn = rowInColumn + 1; if (rowInColumn >= column6Rows) { rowInColumn = 0; columnIndex = columnIndex + 1; }
                        }
                    }
                }
            }
            // Columns 3 to 5 may have zero rows when there are fewer than six slots. Those
            // sub-grids are then never added, since they never fill, but column6Grid is added here
            // in any case.
            pageGrid.Children.Add(column6Grid);
            #endregion
            pageGrid.RowDefinitions.Add(new RowDefinition());
            currentRow = currentRow + 1;
            // currentRow is 4 here. Rows 0 and 1 hold the title, 2 the column headings, 3 the body and 4
            // the footnote.
            pageGrid.RowDefinitions[currentRow].Height = new GridLength(16 * RowScale);
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            tx.FontWeight = FontWeights.Bold;
            tx.Margin = new Thickness(10, 0, 0, 0);
            Grid.SetRow(tx, currentRow);
            Grid.SetColumn(tx, 0);
            Grid.SetColumnSpan(tx, 6);
            tx.HorizontalAlignment = HorizontalAlignment.Left; tx.VerticalAlignment = VerticalAlignment.Center;
            // The footnote lists the two markers with their labels, using the same fonts and sizes
            // as in the cells: "*" in SymbolFont and "$" in TextFont, each at CellFontSize − 3 and
            // raised.
            Run r = new Run();
            r.FontFamily = Fonts.SymbolFont;
            r.FontSize = CellFontSize - 3;
            r.BaselineAlignment = BaselineAlignment.TextTop;
            r.Text = "*";
            tx.Inlines.Add(r);
            // Only ChartType 0 takes the first label here; ChartType 11 takes the fixed LabelFont
            // string, unlike the font sizes and title above, which treat 0 and 11 alike.
            if (ChartType == 0) { gg = "VrishVastu Dosh"; } else { gg = "o`\"kokLrq n¨\"k"; }
            r = new Run();
            r.FontFamily = Fonts.LabelFont;
            r.FontSize = SmallFontSize2;
            r.Text = gg;
            tx.Inlines.Add(r);
            r = new Run();
            r.FontFamily = Fonts.TextFont;
            r.FontSize = CellFontSize - 3;
            r.BaselineAlignment = BaselineAlignment.TextTop;
            // The leading spaces separate the second marker entry from the first label on the same
            // line.
            r.Text = "       $";
            tx.Inlines.Add(r);
            if (ChartType == 0) { gg = "Kalash Dosh"; } else { gg = "dy'k n¨\"k"; }
            r = new Run();
            r.FontFamily = Fonts.LabelFont;
            r.FontSize = SmallFontSize2;
            r.Text = gg;
            tx.Inlines.Add(r);
            pageGrid.Children.Add(tx);
            // The three horizontal rules run across all six columns: one along the top and one
            // along the bottom of row 2, and one along the bottom of row 3 (currentRow − 1).
            Border mbx = new Border();
            mbx = new Border();
            mbx.BorderThickness = new Thickness(0, 0, 0, 1);
            mbx.CornerRadius = new CornerRadius(BorderCornerRadius);
            mbx.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            mbx.HorizontalAlignment = HorizontalAlignment.Stretch;
            mbx.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(mbx, 2);
            Grid.SetColumn(mbx, 0);
            Grid.SetColumnSpan(mbx, 6);
            pageGrid.Children.Add(mbx);

            mbx = new Border();
            mbx.BorderThickness = new Thickness(0, 0, 0, 1);
            mbx.CornerRadius = new CornerRadius(BorderCornerRadius);
            mbx.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            mbx.HorizontalAlignment = HorizontalAlignment.Stretch;
            mbx.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(mbx, 2);
            Grid.SetColumn(mbx, 0);
            Grid.SetColumnSpan(mbx, 6);
            pageGrid.Children.Add(mbx);

            mbx = new Border();
            mbx.BorderThickness = new Thickness(0, 0, 0, 1);
            mbx.CornerRadius = new CornerRadius(BorderCornerRadius);
            mbx.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            mbx.HorizontalAlignment = HorizontalAlignment.Stretch;
            mbx.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(mbx, currentRow - 1);
            Grid.SetColumn(mbx, 0);
            Grid.SetColumnSpan(mbx, 6);
            pageGrid.Children.Add(mbx);
            // Column dividers are drawn at the right edge of columns 0 to 4, spanning currentRow −
            // 2 = 2 rows from row 2. They cover the label row and the body but not the footnote.
            int[] nv = { 0, 1, 2, 3, 4 };
            for (int nvv = 0; nvv < nv.Length; nvv++)
            {
                mbx = new Border();
                mbx.BorderThickness = new Thickness(1, 0, 0, 0);
                mbx.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                mbx.HorizontalAlignment = HorizontalAlignment.Right;
                mbx.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(mbx, 2);
                Grid.SetColumn(mbx, nv[nvv]);
                Grid.SetRowSpan(mbx, currentRow - 2);
                pageGrid.Children.Add(mbx);
            }
            // Without the outer box, the left and right edges and the bottom rule under the
            // footnote are drawn one by one. Their row span of currentRow + 1 from row 2 goes past
            // the last row, and WPF clamps it, so they reach the bottom of the footnote row.
            if (IsBoxed == false)
            {
                mbx = new Border();
                mbx.BorderThickness = new Thickness(1, 0, 0, 0);
                mbx.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                mbx.HorizontalAlignment = HorizontalAlignment.Right;
                mbx.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(mbx, 2);
                Grid.SetColumn(mbx, 5);
                Grid.SetRowSpan(mbx, currentRow + 1);
                pageGrid.Children.Add(mbx);

                mbx = new Border();
                mbx.BorderThickness = new Thickness(1, 0, 0, 0);
                mbx.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                mbx.HorizontalAlignment = HorizontalAlignment.Left;
                mbx.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(mbx, 2);
                Grid.SetColumn(mbx, 0);
                Grid.SetRowSpan(mbx, currentRow + 1);
                pageGrid.Children.Add(mbx);

                mbx = new Border();
                mbx.BorderThickness = new Thickness(0, 0, 0, 1);
                mbx.CornerRadius = new CornerRadius(BorderCornerRadius);
                mbx.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                mbx.HorizontalAlignment = HorizontalAlignment.Stretch;
                mbx.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(mbx, currentRow);
                Grid.SetColumn(mbx, 0);
                Grid.SetColumnSpan(mbx, 6);
                pageGrid.Children.Add(mbx);
            }
            // mbx wraps pageGrid. When IsBoxed is true it gets a 1-unit outline with
            // BorderCornerRadius; otherwise it keeps default zero thickness and the rules drawn
            // above stand in for the outline.
            mbx = new Border();
            if (IsBoxed == true)
            {
                mbx.BorderThickness = new Thickness(1, 1, 1, 1);

                mbx.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);

                mbx.CornerRadius = new CornerRadius(BorderCornerRadius);
            }
            int acy = 1;
            // Both helpers receive pageGrid by reference with currentRow, which is 4, as the last
            // row. The second also gets the columns 0, 2 and 4.
            AddRangeRowRules(ref pageGrid, 2, acy + 1, currentRow);
            int[] s8 = new int[3] { 0, 2, 4 };
            AddVerticalRulesAt(ref pageGrid, 1, s8, currentRow);
            // Nesting from the inside out: pageGrid in mbx, mbx in the Viewbox mbox, mbox in
            // outerGrid, and outerGrid added to Page.
            mbx.Child = pageGrid;
            mbox.Child = mbx;
            outerGrid.Children.Add(mbox); Page.Children.Add(outerGrid);
            // ActiveSet is set to null only when the method runs to its end.
            DallaRa.GlobalFunction.ActiveSet = null;
        }
        #endregion

    }
}

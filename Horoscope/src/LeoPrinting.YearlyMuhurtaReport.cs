/*
 * Builds a printed muhurta report for fourteen types over StartDate to EndDate, at the location
 * held in GlobalFunction.MaleSet. A first pass runs the muhurta engine once per type through
 * ParseInputSet, CallFillTime and SetRecForMuArr. It merges each date's slots marked 0 into "start
 * - end" ranges and stores them, with month rows, in a DataTable. A second pass reads that table
 * type by type and places one cell per row into five side-by-side sub-grids per page. When the
 * fifth sub-grid fills, the page is closed and a new one is started. Page scale, fonts, Page,
 * AddCurrentPage and PageLabels are state shared with the rest of the partial class, and type 1
 * cells whose day falls between two dates from the Panchang festival report get the highlight
 * color.
 */
using DallaRa;
using Newtonsoft.Json;
using PdfSharp.Pdf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Management;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media;


namespace Horoscope
{
    /// <summary>
    /// LeoPrinting
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        #region Muhurta Report
        /// <summary>
        /// Draws the report into the page area. The scaled top and right arguments become the left
        /// and top margins, the raw bottom and left arguments become the right and bottom margins,
        /// and width and height give the scaled content size. The method works in two passes over
        /// DT: the first pass writes the rows, and the second reads them back in the same type and
        /// SrNo order. The layout therefore relies on the row order written by the first pass.
        /// </summary>
        void PrintMuhurtaReport(double top, double bottom, double right, double left, double width, double height)
        {
            // When the control is disabled, nothing is built and GlobalFunction.ActiveSet is left
            // unchanged.
            if (IsDisabled)
                return;

            // DT holds one row per printed cell line. SrNo is a running number across all types,
            // MuhurtaType is the loop value Acc (1 to 14), and Year and MonthNo come from the
            // date. Date holds the day only on a day's first range, and Time holds one "start -
            // end" range. A row with empty Date and Time marks the start of a new month.
            DataTable DT = new DataTable();
            DataColumnCollection sd = DT.Columns;
            sd.AddRange(new DataColumn[] { new DataColumn("SrNo", typeof(int)), new DataColumn("MuhurtaType", typeof(int)), new DataColumn("Year", typeof(int)), new DataColumn("MonthNo", typeof(int)), new DataColumn("Date", typeof(string)), new DataColumn("Time", typeof(string)) });
            string que = "";
            DataRow dr;
            bool blnTime = false; bool blnDate = false;
            string sel = ""; string SDT = ""; string EDT = "";
            // ACC gives each DT row its SrNo and later becomes the total cell count. k holds the
            // month of the last row written, so a month row is added only when the month changes.
            // Rc receives each parsed date.
            DtType Rc = new DtType(); int ACC = 0; int k = 0; string qry = "";
            // ME and RRT are not reset between types, which is why an unmatched label leaves the
            // previous value in place. SubIndex picks the MuhurthaAccess row for the current type.
            int typeCount = 0; byte SubIndex = 0; byte ME = 0; byte RRT = 0;
            // fromTimes lists the labels that FromTime may take and toTimes the labels that ToTime may
            // take. The index of the match is what goes into the input set.
            string[] toTimes = new string[26] { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8", "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR" };
            string[] fromTimes = new string[26] { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8", "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8" };

            qry = "Select * from PanchangHouseMuhurat where Year=" + StartYear + " order by SNo";
            DBModule.GetDataTable(qry, "LeoMaster", true);
            // DgtNo is the CategoryIndex used for every type. Acc runs from 1 to 14, and each pass
            // handles one report type, whose number later selects both its heading text and its DT
            // rows.
            byte DgtNo = 20;
            int Acc = 1;
            // One pass per type; each pass ends by incrementing Acc, so no type is skipped or
            // repeated.
            while (Acc < 15)
            {
                if (Acc == 1)
                {
                    // Every branch builds the same comma-separated prefix: 0, the category, the
                    // sub index, MaleSet's formatted latitude, longitude and zone, 0, the start
                    // date and the end date, with a trailing comma. Only SubIndex differs between
                    // branches.
                    SubIndex = 1; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 2)
                {
                    // Type 2 takes SubIndex 14. Types 3 to 14 then take 2 to 13 in rising order,
                    // except that types 7 and 8 swap to 7 and 6.
                    SubIndex = 14; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 3)
                {
                    SubIndex = 2; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 4)
                {
                    SubIndex = 3; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 5)
                {
                    SubIndex = 4; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 6)
                {
                    SubIndex = 5; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 7)
                {
                    // Type 7 uses SubIndex 7 and type 8 uses 6; this is the only swap in the
                    // otherwise rising order.
                    SubIndex = 7; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 8)
                {
                    SubIndex = 6; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 9)
                {
                    SubIndex = 8; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 10)
                {
                    SubIndex = 9; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 11)
                {
                    SubIndex = 10; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 12)
                {
                    SubIndex = 11; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 13)
                {
                    SubIndex = 12; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (Acc == 14)
                {
                    SubIndex = 13; sel = "0," + DgtNo + "," + SubIndex + "," + GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }


                // Reads the allowed time window for this type. Only the first returned row is
                // used, so a row must exist for this CategoryIndex and SubIndex pair.
                DataTable dt1 = DBModule.GetDataTable("Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + DgtNo + " and SubIndex=" + SubIndex, "LeoMaster", true);
                for (int t = 0; t < fromTimes.Length; t++)
                {
                    // The match is an exact string match against fromTimes. If FromTime matches no
                    // entry, ME keeps the value from the previous type, or 0 on the first pass.
                    // Example: "SR+2" gives ME = 2.
                    if (dt1.Rows[0]["FromTime"].ToString() == fromTimes[t])
                    {
                        ME = (byte)t; break;
                    }
                }
                for (int t = 0; t < toTimes.Length; t++)
                {
                    // toTimes has its own order, so the same label maps to different indexes in the
                    // two arrays. Example: ToTime "SS" gives RRT = 8, while "SS" is index 17 in
                    // fromTimes.
                    if (dt1.Rows[0]["ToTime"].ToString() == toTimes[t])
                    {
                        RRT = (byte)t; break;
                    }
                }

                // Appends the two indexes. For FromTime "SR+2" and ToTime "SS" this adds "2,8",
                // and a FromTime of "SR" would give 0.
                sel = sel + ME + "," + RRT;

                // Fixed values follow, then MaleSet's city between "##" markers and a closing "S".
                // The field order must match what ParseInputSet reads.
                sel = sel + ",-1,-1,0,-1,-1,1,0,0,Ind.##" + GlobalFunction.MaleSet.City + "##S";




                // dateTable is read right after this call, so its rows must be ready once
                // ParseInputSet returns.
                ParseInputSet(sel);
                // TimeList holds the ranges of one date only and is cleared at the start of every
                // date.
                ArrayList TimeList = new ArrayList();
                for (int i = 0; i < dateTable.Rows.Count; i++)
                {
                    // Column 0 of dateTable holds the date text. StrToDtType parses it into Rc,
                    // whose Month and Year go into DT.
                    que = dateTable.Rows[i][0].ToString();
                    Rc.StrToDtType(que);
                    // bestTimeIndex is reset and SelectedDateIndex set before CallFillTime, which
                    // returns the slot table for that date. timeBuffer is read with the same row
                    // index as timeTable, so it must have at least as many entries.
                    bestTimeIndex = 0; SelectedDateIndex = i; timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
                    // SetRecForMuArr runs for the same date index after the slot table exists. The
                    // flags and range bounds are cleared so that nothing left open on the previous
                    // date joins this one.
                    recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0); blnTime = false; blnDate = false;
                    SDT = ""; EDT = ""; TimeList.Clear();

                    // Merges adjacent good slots into ranges. Example: slots 06:00-07:00,
                    // 07:00-08:00 and 08:00-09:00 with buffer values 1, 0, 0 give a single range
                    // "07:00 - 09:00".
                    for (int row = 0; row < timeTable.Rows.Count; row++)
                    {
                        que = timeTable.Rows[row][0].ToString();
                        // A value of 0 opens a range or extends it. SDT keeps the start of the
                        // first such slot, and EDT moves to the end of each later one.
                        if (timeBuffer[row] == 0)
                        {
                            // blnTime tells whether a range is open. Only the first 0 slot sets
                            // SDT, and later ones only move EDT.
                            if (!blnTime)
                            {
                                SDT = que; blnTime = true;
                                que = timeTable.Rows[row][1].ToString(); EDT = que; blnDate = true;
                            }
                            else
                            {
                                que = timeTable.Rows[row][1].ToString(); EDT = que; blnDate = true;
                            }
                        }
                        else if (timeBuffer[row] == 1)
                        {
                            if (blnTime)
                            {
                                if (blnDate)
                                {
                                    que = SDT + " - " + EDT; TimeList.Add(que);
                                    blnTime = false; blnDate = false;
                                }
                            }
                        }
                        // A range still open at the last slot is closed here. In the example
                        // above, the range "07:00 - 09:00" is added on the third and last slot.
                        if (row == timeTable.Rows.Count - 1)
                        {
                            if (blnTime)
                            {
                                if (blnDate)
                                {
                                    que = SDT + " - " + EDT; TimeList.Add(que);
                                    blnTime = false; blnDate = false;
                                }
                            }
                        }
                    }

                    // Dates without ranges add nothing. A month whose dates all lack ranges
                    // therefore gets no month row.
                    if (TimeList.Count > 0)
                    {
                        // k carries over from the previous date and also from the previous type. A
                        // type whose first month equals the last month written by the type before
                        // it starts without a month row, and the layout pass tracks k the same
                        // way.
                        if (Rc.Month != k)
                        {
                            k = Rc.Month; ACC++;
                            // The month row takes one SrNo and one cell. Its Date and Time stay
                            // empty, and that is how the layout pass treats it: its month differs
                            // from the month before it.
                            dr = DT.NewRow(); dr["SrNo"] = ACC; dr["MuhurtaType"] = Acc; dr["Year"] = Rc.Year; dr["MonthNo"] = Rc.Month; dr["Date"] = ""; dr["Time"] = "";
                            DT.Rows.Add(dr);
                        }
                        for (int j = 0; j < TimeList.Count; j++)
                        {
                            // Each range gets its own row and SrNo. Only the first range of a date
                            // carries the day, so the day is printed once and the later ranges sit
                            // under it.
                            ACC++;
                            dr = DT.NewRow(); dr["SrNo"] = ACC; dr["MuhurtaType"] = Acc; dr["Year"] = Rc.Year; dr["MonthNo"] = Rc.Month;
                            if (j == 0)
                            {
                                // The day is the text before the first '/' of the date string. The
                                // layout pass later converts it to a number and combines it with
                                // the row's month and year to build a DateTime.
                                dr["Date"] = dateTable.Rows[i][0].ToString().Split('/')[0];
                            }
                            else
                            {
                                dr["Date"] = "";
                            }
                            dr["Time"] = TimeList[j].ToString();
                            DT.Rows.Add(dr);
                        }
                    }
                }
                // typeCount counts types that added rows to DT. It feeds the cell total,
                // because each such type gets a heading cell.
                if (DT.Select("MuhurtaType=" + Acc).Length > 0)
                {
                    typeCount++;
                }
                Acc++;
            }

            // The cell total adds one heading cell per type that has rows. rptCount is a quarter
            // of that total by integer division, and rptCountCol1 is a fifth of rptCount. Example:
            // 236 rows and 14 headings give 250 cells, so rptCount is 62 and rptCountCol1 is 12.
            ACC = ACC + typeCount; int rptCount = Convert.ToInt32(Math.Floor(Convert.ToDecimal(ACC / 4)));
            int rptCountCol1 = Convert.ToInt32(Math.Floor(Convert.ToDecimal(rptCount / 5)));
            int maxRow1 = 0; int maxRow2 = 0; int maxRow3 = 0; int maxRow4 = 0; int maxRow5 = 0;
            int colcount = 5;
            // When rptCount divides by five, all five columns get rptCountCol1 rows. With rptCount
            // 60 each column takes 12.
            if (rptCount == rptCountCol1 * 5)
            {
                maxRow1 = maxRow2 = maxRow3 = maxRow4 = maxRow5 = rptCountCol1;
            }
            else
            {
                maxRow1 = maxRow2 = maxRow3 = maxRow4 = maxRow5 = rptCountCol1;
                // Each test adds one row while cells remain beyond those already given. For
                // rptCount 62, the remainder of 2 raises maxRow1 and maxRow2, so the columns hold
                // 13, 13, 12, 12 and 12.
                if (rptCount - (rptCountCol1 * 5) > 0)
                    maxRow1++;
                if (rptCount - ((rptCountCol1 * 5) + 1) > 0)
                    maxRow2++;
                if (rptCount - ((rptCountCol1 * 5) + 2) > 0)
                    maxRow3++;
                if (rptCount - ((rptCountCol1 * 5) + 3) > 0)
                    maxRow4++;
                if (rptCount - ((rptCountCol1 * 5) + 4) > 0)
                    maxRow5++;
            }

            // The margin inputs are copied from the arguments so every page starts from the same
            // values.
            double iTop = top; double iBottom = bottom; double iLeft = left;
            double scaledXrow = 0;


            // StartPage and ComputeScale come before any size is read. The same order is repeated
            // for every later page.
            StartPage();
            BaseOffset = 0; ComputeScale(width, height);
            // The left margin comes from the scaled top argument and the top margin from the
            // scaled right argument. The order here must match the Thickness built for grid below.
            double iMarginLeft = ScaleHorizontal(iTop); double iMarginTop = ScaleVertical(right);
            scaledXrow = ScaleX;
            // Fonts use the smaller of ScaleX and ScaleY, so text fits in both directions.
            // Example: ScaleX 0.8 and ScaleY 0.6 give 0.6.
            if (ScaleX > ScaleY)
                scaledXrow = ScaleY;

            // Chart types 0 and 11 take the second set of offsets, including ValueBaseSize for
            // cells; all other chart types take the first set. Each size is cast to int: with
            // BaseSize 12, Padding 0 and a scale of 0.6, SmallFontSize2 is (int)6.6, which is 6.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scaledXrow);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * scaledXrow);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scaledXrow);
                CellFontSize = (int)((BaseSize - 5 + Padding) * scaledXrow);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scaledXrow);
                TitleFontSize = (int)((TitleBaseSize - 1 + Padding) * scaledXrow);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * scaledXrow);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * scaledXrow);
            }

            // GrdMain is the page table. It has five equal columns of 128 scaled units, and its
            // rows are added one at a time.
            Grid GrdMain = new Grid();
            GrdMain.Width = width * ScaleX;
            GrdMain.Height = height * HeightScale;

            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
            col1 = new ColumnDefinition();
            col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
            col1 = new ColumnDefinition();
            col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
            col1 = new ColumnDefinition();
            col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
            col1 = new ColumnDefinition();
            col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);

            // noOfRows starts at -1, so after each Add and increment it equals the index of the
            // row just added.
            int noOfRows = -1;
            GrdMain.RowDefinitions.Add(new RowDefinition());
            noOfRows++;
            // Row 0 is 18 scaled units high and forms the upper half of the title area.
            GrdMain.RowDefinitions[0].Height = new GridLength((double)(18 * ScaleY));



            // grid is the outer cell that receives the Viewbox. vb's child is set only when the
            // page is closed, so it stays empty while the table is being filled.
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();
            // grid gets the margins computed above in left, top, right, bottom order, and its size
            // matches GrdMain's.
            grid.Margin = new Thickness(iMarginLeft, iMarginTop, iBottom, iLeft);
            grid.Width = width * ScaleX;
            grid.Height = height * HeightScale;
            grid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(vb, 0); Grid.SetColumn(vb, 0);
            // Stretch.Uniform lets the Viewbox fit the table into grid without changing its aspect
            // ratio, aligned to the left.
            vb.HorizontalAlignment = HorizontalAlignment.Left; vb.Stretch = Stretch.Uniform;





            // Row 1 is the lower half of the title area, so the title can span two rows of 18
            // scaled units.
            GrdMain.RowDefinitions.Add(new RowDefinition());
            noOfRows++;
            GrdMain.RowDefinitions[1].Height = new GridLength((double)(18 * ScaleY));

            // spcstr is the first segment of the PrnMuhurtaRpt resource and starts the title.
            // typeNames later takes other segments of the same resource.
            string spcstr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];
            // Outside chart types 0 and 11, the title is built from runs: spcstr, then the start
            // and end years joined by Separator with MonthSuffix, then a place name.
            if (ChartType != 0 && ChartType != 11)
            {
                TextBlock tb1 = new TextBlock();
                tb1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // Row noOfRows - 1 with a span of 2 places the title over rows 0 and 1, centered
                // across all five columns.
                Grid.SetRow(tb1, noOfRows - 1); Grid.SetRowSpan(tb1, 2); Grid.SetColumn(tb1, 0); Grid.SetColumnSpan(tb1, colcount);
                tb1.HorizontalAlignment = HorizontalAlignment.Center; tb1.VerticalAlignment = VerticalAlignment.Center;
                Run tbr1 = new Run();
                tbr1.FontSize = TitleFontSize;
                tbr1.FontFamily = Fonts.LegFFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.FontWeight = FontWeights.Bold;
                tbr1.Text = spcstr; tb1.Inlines.Add(tbr1);
                tbr1 = new Run(); tbr1.FontSize = TitleFontSize; tbr1.FontFamily = Fonts.LegFFamily;
                tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.Text = "  " + StartDate.Year + " " + Separator + " " + EndDate.Year + MonthSuffix + " "; tbr1.FontWeight = FontWeights.Bold; tb1.Inlines.Add(tbr1);
                // For Delhi and Ujjain a fixed string in LegFFamily is printed in place of the
                // city. Any other city prints MaleSet.City in LegMRFamily, 4 points smaller.
                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    tbr1 = new Run();
                    tbr1.FontSize = TitleFontSize;
                    tbr1.FontFamily = Fonts.LegFFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.FontWeight = FontWeights.Bold;
                    tbr1.Text = "fnYyh"; tb1.Inlines.Add(tbr1);
                }
                else if (GlobalFunction.MaleSet.City == "Ujjain")
                {
                    tbr1 = new Run();
                    tbr1.FontSize = TitleFontSize;
                    tbr1.FontFamily = Fonts.LegFFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.FontWeight = FontWeights.Bold;
                    tbr1.Text = "mTtSu"; tb1.Inlines.Add(tbr1);
                }
                else
                {
                    tbr1 = new Run();
                    tbr1.FontSize = TitleFontSize - 4;
                    tbr1.FontFamily = Fonts.LegMRFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    tbr1.Text = GlobalFunction.MaleSet.City; tbr1.FontWeight = FontWeights.Bold; tb1.Inlines.Add(tbr1);
                }
                GrdMain.Children.Add(tb1);
            }
            else
            {
                // For chart types 0 and 11, one TextBlock in LegMRFamily shows the title, both
                // years and the city, joined with dashes and a comma.
                TextBlock tb = new TextBlock();
                tb.FontSize = TitleFontSize;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.LegMRFamily; tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, noOfRows - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, colcount);
                tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Text = spcstr + " - " + StartDate.Year + " - " + EndDate.Year + ", " + GlobalFunction.MaleSet.City;
                GrdMain.Children.Add(tb);
            }
            GrdMain.RowDefinitions.Add(new RowDefinition());
            noOfRows++;
            // Row 2 is the column header row, 16 scaled units high. The rules drawn when a page
            // closes are placed against this row.
            GrdMain.RowDefinitions[2].Height = new GridLength((double)(16 * ScaleY));

            // The Latitudes field here holds the two header labels: the first segment of
            // PrnPanchRpt4 and the first segment of Time. Each of the five columns repeats both
            // labels side by side.
            Latitudes = new string[2] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
            for (uint c = 0; c < colcount; c++)
            {
                StackPanel spnl = new StackPanel();
                spnl.Orientation = Orientation.Horizontal; spnl.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(spnl, noOfRows); Grid.SetColumn(spnl, (int)c);
                for (uint ca = 0; ca < Latitudes.Length; ca++)
                {
                    TextBlock tbadlh = new TextBlock();
                    tbadlh.FontSize = (double)TitleFontSize2; tbadlh.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbadlh.FontFamily = Fonts.LegFFamily;
                    tbadlh.FontWeight = FontWeights.Bold; tbadlh.Margin = new Thickness(6, 0, 0, 0);
                    tbadlh.HorizontalAlignment = HorizontalAlignment.Center; tbadlh.VerticalAlignment = VerticalAlignment.Center;
                    tbadlh.Text = Latitudes[ca] + "    ";
                    spnl.Children.Add(tbadlh);
                }
                GrdMain.Children.Add(spnl);
            }
            // Row 3 keeps its default height and holds the five sub-grids. noOfRows is 3 from here
            // until a note row is added.
            GrdMain.RowDefinitions.Add(new RowDefinition());
            noOfRows++;
            int noOfRows1 = noOfRows;


            // Each sub-grid is split into 30 and 98 scaled units, which together make one 128-unit
            // column of GrdMain. The narrow part holds the day and the wide part the time range.
            Grid grid1 = new Grid(); //column1
            ColumnDefinition clm1 = new ColumnDefinition();
            clm1.Width = new GridLength((double)(30 * ScaleX)); grid1.ColumnDefinitions.Add(clm1);
            clm1 = new ColumnDefinition();
            clm1.Width = new GridLength((double)(98 * ScaleX)); grid1.ColumnDefinitions.Add(clm1);
            // The sub-grid gets exactly maxRow1 rows. Each heading, month row or range row uses
            // one of them, and the cell code indexes these rows directly.
            for (int r = 0; r < maxRow1; r++)
            {
                grid1.RowDefinitions.Add(new RowDefinition());
            }

            Grid grid2 = new Grid(); //column2
            clm1 = new ColumnDefinition();
            clm1.Width = new GridLength((double)(30 * ScaleX)); grid2.ColumnDefinitions.Add(clm1);
            clm1 = new ColumnDefinition();
            clm1.Width = new GridLength((double)(98 * ScaleX)); grid2.ColumnDefinitions.Add(clm1);
            for (int r = 0; r < maxRow2; r++)
            {
                grid2.RowDefinitions.Add(new RowDefinition());
            }

            Grid grid3 = new Grid(); //column3
            clm1 = new ColumnDefinition();
            clm1.Width = new GridLength((double)(30 * ScaleX)); grid3.ColumnDefinitions.Add(clm1);
            clm1 = new ColumnDefinition();
            clm1.Width = new GridLength((double)(98 * ScaleX)); grid3.ColumnDefinitions.Add(clm1);
            for (int r = 0; r < maxRow3; r++)
            {
                grid3.RowDefinitions.Add(new RowDefinition());
            }

            Grid grid4 = new Grid(); //column4
            clm1 = new ColumnDefinition();
            clm1.Width = new GridLength((double)(30 * ScaleX)); grid4.ColumnDefinitions.Add(clm1);
            clm1 = new ColumnDefinition();
            clm1.Width = new GridLength((double)(98 * ScaleX)); grid4.ColumnDefinitions.Add(clm1);
            for (int r = 0; r < maxRow4; r++)
            {
                grid4.RowDefinitions.Add(new RowDefinition());
            }

            Grid grid5 = new Grid(); //column5
            clm1 = new ColumnDefinition();
            clm1.Width = new GridLength((double)(30 * ScaleX)); grid5.ColumnDefinitions.Add(clm1);
            clm1 = new ColumnDefinition();
            clm1.Width = new GridLength((double)(98 * ScaleX)); grid5.ColumnDefinitions.Add(clm1);
            for (int r = 0; r < maxRow5; r++)
            {
                grid5.RowDefinitions.Add(new RowDefinition());
            }

            // All five sub-grids share row 3 and sit in columns 0 to 4. Each one is added to
            // GrdMain only when it fills.
            Grid.SetRow(grid1, noOfRows); Grid.SetColumn(grid1, 0);
            Grid.SetRow(grid2, noOfRows); Grid.SetColumn(grid2, 1);
            Grid.SetRow(grid3, noOfRows); Grid.SetColumn(grid3, 2);
            Grid.SetRow(grid4, noOfRows); Grid.SetColumn(grid4, 3);
            Grid.SetRow(grid5, noOfRows); Grid.SetColumn(grid5, 4);

            // cl is the type of the last heading drawn, and cc is the column (0 to 4) being
            // filled. k and noOfRows1 are reset so this pass tracks months and sub-grid rows from
            // scratch.
            int cl = 0; int cc = 0;
            k = 0; noOfRows1 = 0;

            // typeNames[t - 1] is the heading for type t. Types 1 and 3 to 8 use segments 1 and 2
            // to 7 of PrnMuhurtaRpt, type 2 uses segment 8, and types 9 to 14 use segments 0 to 5
            // of PrnMuhurtaRpt1.
            string[] typeNames = new string[14] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[8], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[4], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[5], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[6], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[7], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[4], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[5] };
            // The festival report is run from StartDate's day, month and year. Of its outputs only
            // sdata1 entries 0 and 1 are read below.
            Panchang p = new Panchang(); DtType rcP = new DtType(); rcP.Day = StartDate.Day; rcP.Month = StartDate.Month; rcP.Year = StartDate.Year; string typeP = "For Important Muhurta";




            // FMinDateTime and TMinDateTime bound the highlight range for type 1. FMaxDateTime
            // holds the date of the cell being drawn.
            DateTime FMinDateTime = new DateTime(); DateTime TMinDateTime = new DateTime();
            DateTime FMaxDateTime = new DateTime(); DtType chDT = new DtType(); TmType chTM = new TmType(); chTM.StrToTmType("12:00:00");

            Hashtable htH, sdata1, mdata, shdata, evdata;

            p.PanchangYearlyFestivalReport(rcP, typeP, 2, out htH, out sdata1, out mdata, out shdata, out evdata, 0);
            // maxrows is filled later with column indexes for rule placement. rowcount is the
            // 1-based number of the page being built.
            int[] maxrows = null;
            int rowcount = 1;
            // Types are walked in the same order as in the first pass, so the month changes
            // tracked in k match the month rows written into DT.
            for (int muType = 1; muType <= 14; muType++)
            {
                if (muType == 1)
                {
                    // The bounds are read once, on type 1. sdata1 is keyed by the integers 0 and
                    // 1, and each value must parse with StrToDtType.
                    chDT.StrToDtType(sdata1[0].ToString());
                    FMinDateTime = new DateTime(Convert.ToInt32(chDT.Year), Convert.ToInt32(chDT.Month), Convert.ToInt32(chDT.Day));

                    chDT.StrToDtType(sdata1[1].ToString());
                    TMinDateTime = new DateTime(Convert.ToInt32(chDT.Year), Convert.ToInt32(chDT.Month), Convert.ToInt32(chDT.Day));
                }
                // A type with no rows produces no cells and no heading, which matches the
                // typeCount added to the cell total.
                DataRow[] drs = DT.Select("MuhurtaType=" + muType, "SrNo ASC");
                for (int n = 0; n < drs.Length; n++)
                {
                    // The first row of a new type gets a heading cell before it. The heading spans
                    // both sub-grid columns and uses one sub-grid row.
                    if (cl != Convert.ToInt32(drs[n]["MuhurtaType"]))
                    {
                        cl = Convert.ToInt32(drs[n]["MuhurtaType"]);
                        Border typeBor = new Border();
                        typeBor.BorderThickness = new Thickness(0.25);
                        typeBor.Background = new SolidColorBrush(GlobalState.Palette.HeaderBackColor);
                        typeBor.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TextBlock txb = new TextBlock();
                        txb.FontSize = SmallFontSize2;
                        txb.Foreground = new SolidColorBrush(GlobalState.Palette.HeaderTextColor);
                        txb.FontFamily = Fonts.LegFFamily; txb.FontWeight = FontWeights.Bold;
                        txb.HorizontalAlignment = HorizontalAlignment.Center;
                        txb.VerticalAlignment = VerticalAlignment.Center;
                        // cl runs from 1 to 14, so cl - 1 indexes typeNames from 0.
                        txb.Text = typeNames[cl - 1];
                        typeBor.Child = txb;
                        Grid.SetColumn(typeBor, 0); Grid.SetRow(typeBor, noOfRows1);
                        Grid.SetColumnSpan(typeBor, 2);
                        // Every placed cell follows the same step: set the row height, add the
                        // cell, move noOfRows1 down one row, and when the column's maxRow is
                        // reached, add that sub-grid to GrdMain and move to the next column.
                        if (cc == 0)
                        {
                            grid1.RowDefinitions[noOfRows1].Height = new GridLength(16 * ScaleY);
                            grid1.Children.Add(typeBor);
                            noOfRows1++;
                            // With maxRow1 of 13, the thirteenth cell moves filling to column 1,
                            // and noOfRows1 starts again at 0.
                            if (noOfRows1 >= (maxRow1))
                            {
                                noOfRows1 = 0; cc++;
                                GrdMain.Children.Add(grid1);
                            }
                        }
                        else if (cc == 1)
                        {
                            grid2.RowDefinitions[noOfRows1].Height = new GridLength(16 * ScaleY);
                            grid2.Children.Add(typeBor);
                            noOfRows1++;
                            if (noOfRows1 >= (maxRow2))
                            {
                                noOfRows1 = 0; cc++;
                                GrdMain.Children.Add(grid2);
                            }
                        }
                        else if (cc == 2)
                        {
                            grid3.RowDefinitions[noOfRows1].Height = new GridLength(16 * ScaleY);
                            grid3.Children.Add(typeBor);
                            noOfRows1++;
                            if (noOfRows1 >= (maxRow3))
                            {
                                noOfRows1 = 0; cc++;
                                GrdMain.Children.Add(grid3);
                            }
                        }
                        else if (cc == 3)
                        {
                            grid4.RowDefinitions[noOfRows1].Height = new GridLength(16 * ScaleY);
                            grid4.Children.Add(typeBor);
                            noOfRows1++;
                            if (noOfRows1 >= (maxRow4))
                            {
                                noOfRows1 = 0; cc++;
                                GrdMain.Children.Add(grid4);
                            }
                        }
                        else if (cc == 4)
                        {
                            grid5.RowDefinitions[noOfRows1].Height = new GridLength(16 * ScaleY);
                            grid5.Children.Add(typeBor);
                            noOfRows1++;
                            // Filling the fifth column closes the page. cc returns to 0, so the
                            // next page starts again in column 0.
                            if (noOfRows1 >= (maxRow5))
                            {
                                noOfRows1 = 0; cc = 0;
                                GrdMain.Children.Add(grid5);
                                Border bord3 = new Border();
                                bord3 = new Border();
                                // Three horizontal rules follow: one at the top and one at the
                                // bottom of header row 2, and one at the bottom of row noOfRows -
                                // 1, which is also 2 at this point.
                                bord3.BorderThickness = new Thickness(0, 0, 0, 1);
                                bord3.CornerRadius = new CornerRadius(BorderRadius);
                                bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                bord3.HorizontalAlignment = HorizontalAlignment.Stretch;
                                bord3.VerticalAlignment = VerticalAlignment.Top;
                                Grid.SetRow(bord3, 2); Grid.SetColumn(bord3, 0);
                                Grid.SetColumnSpan(bord3, colcount);
                                GrdMain.Children.Add(bord3);

                                bord3 = new Border();
                                bord3.BorderThickness = new Thickness(0, 0, 0, 1);
                                bord3.CornerRadius = new CornerRadius(BorderRadius);
                                bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                bord3.HorizontalAlignment = HorizontalAlignment.Stretch;
                                bord3.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(bord3, 2); Grid.SetColumn(bord3, 0);
                                Grid.SetColumnSpan(bord3, colcount);
                                GrdMain.Children.Add(bord3);

                                bord3 = new Border();
                                bord3.BorderThickness = new Thickness(0, 0, 0, 1);
                                bord3.CornerRadius = new CornerRadius(BorderRadius);
                                bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                bord3.HorizontalAlignment = HorizontalAlignment.Stretch;
                                bord3.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(bord3, (noOfRows - 1)); Grid.SetColumn(bord3, 0);
                                Grid.SetColumnSpan(bord3, colcount);
                                GrdMain.Children.Add(bord3);

                                // Right-edge rules on columns 0 to 3 start at row 2 and span
                                // noOfRows - 1 rows, which covers the header row and the sub-grid
                                // row.
                                maxrows = new int[4] { 0, 1, 2, 3 };
                                for (int r = 0; r < maxrows.Length; r++)
                                {
                                    bord3 = new Border();
                                    bord3.BorderThickness = new Thickness(1, 0, 0, 0);
                                    bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    bord3.HorizontalAlignment = HorizontalAlignment.Right;
                                    bord3.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(bord3, 2); Grid.SetColumn(bord3, maxrows[r]);
                                    Grid.SetRowSpan(bord3, noOfRows - 1);
                                    GrdMain.Children.Add(bord3);

                                }
                                // Without an outer border, edge rules are drawn instead. The right
                                // rule names column 5, which a WPF Grid clamps to the last column,
                                // 4. A left rule goes on column 0 and a bottom rule under row
                                // noOfRows.
                                if (!HasBorder)
                                {
                                    bord3 = new Border();
                                    bord3.BorderThickness = new Thickness(1, 0, 0, 0);
                                    bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    bord3.HorizontalAlignment = HorizontalAlignment.Right;
                                    bord3.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(bord3, 2); Grid.SetColumn(bord3, 5);
                                    Grid.SetRowSpan(bord3, noOfRows + 1);
                                    GrdMain.Children.Add(bord3);
                                    bord3 = new Border();
                                    bord3.BorderThickness = new Thickness(1, 0, 0, 0);
                                    bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    bord3.HorizontalAlignment = HorizontalAlignment.Left;
                                    bord3.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(bord3, 2); Grid.SetColumn(bord3, 0);
                                    Grid.SetRowSpan(bord3, noOfRows + 1);
                                    GrdMain.Children.Add(bord3);
                                    bord3 = new Border();
                                    bord3.BorderThickness = new Thickness(0, 0, 0, 1);
                                    bord3.CornerRadius = new CornerRadius(BorderRadius);
                                    bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    bord3.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    bord3.VerticalAlignment = VerticalAlignment.Bottom;
                                    Grid.SetRow(bord3, noOfRows); Grid.SetColumn(bord3, 0);
                                    Grid.SetColumnSpan(bord3, colcount);
                                    GrdMain.Children.Add(bord3);


                                }

                                // On the first page only, a note row from PrnMuhurtaRptNote is
                                // added below the sub-grids with its own bottom rule. noOfRows
                                // becomes 4, so the helpers called next receive 4.
                                if (rowcount == 1)
                                {
                                    GrdMain.RowDefinitions.Add(new RowDefinition());
                                    noOfRows++;
                                    GrdMain.RowDefinitions[noOfRows].Height = new GridLength(16 * ScaleY);
                                    TextBlock txdpl = new TextBlock();
                                    txdpl.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                    txdpl.FontWeight = FontWeights.Bold;
                                    txdpl.Margin = new Thickness(10, 0, 0, 0);
                                    Grid.SetRow(txdpl, noOfRows); Grid.SetColumn(txdpl, 0);
                                    Grid.SetColumnSpan(txdpl, colcount);
                                    txdpl.HorizontalAlignment = HorizontalAlignment.Left; txdpl.VerticalAlignment = VerticalAlignment.Center;
                                    Run txdpll = new Run(); txdpll.FontFamily = Fonts.LegFFamily; txdpll.FontSize = SmallFontSize2;
                                    txdpll.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRptNote"), ref LanguageResources)[0];
                                    txdpl.Inlines.Add(txdpll);
                                    GrdMain.Children.Add(txdpl);
                                    bord3 = new Border();
                                    bord3.BorderThickness = new Thickness(0, 0, 0, 1);
                                    bord3.CornerRadius = new CornerRadius(BorderRadius);
                                    bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    bord3.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    bord3.VerticalAlignment = VerticalAlignment.Bottom;
                                    Grid.SetRow(bord3, noOfRows); Grid.SetColumn(bord3, 0);
                                    Grid.SetColumnSpan(bord3, colcount);
                                    GrdMain.Children.Add(bord3);
                                }

                                // bords wraps GrdMain. It draws a rounded outer border only when
                                // HasBorder is set; otherwise it is a plain container.
                                Border bords = new Border();
                                if (HasBorder)
                                {
                                    bords.BorderThickness = new Thickness(1, 1, 1, 1); bords.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor); bords.CornerRadius = new CornerRadius(BorderRadius);
                                }

                                int kp = 1;
                                // The table is passed by ref with start values derived from kp and
                                // the last row index. The vertical rule helper also receives the
                                // column list 0, 2, 4.
                                AddRangeRowRules(ref GrdMain, 2, kp + 1, noOfRows);
                                maxrows = new int[] { 0, 2, 4 };
                                AddVerticalRulesAt(ref GrdMain, 1, maxrows, noOfRows);
                                // The nesting is GrdMain in bords, bords in the Viewbox, the
                                // Viewbox in grid, and grid on Page. The Viewbox is what scales
                                // the whole page.
                                bords.Child = GrdMain;


                                vb.Child = bords;
                                grid.Children.Add(vb);
                                Page.Children.Add(grid);
                                // After type 14 no new page is started here. Otherwise the
                                // counters advance and a fresh table is built for the next page.
                                if (muType < 14)
                                {
                                    if (IsPreviewMode)
                                    {
                                        // In preview mode the build stops once PageNumber2 reaches
                                        // MaxPages. That return skips the clearing of
                                        // GlobalFunction.ActiveSet at the end.
                                        if (MaxPages == PageNumber2) { return; }
                                        else
                                            PageNumber2++;
                                    }
                                    else
                                    {
                                        // Outside preview, the closed page is committed with
                                        // AddCurrentPage before StartPage begins the next one. Its
                                        // label is PageLabelPrefix followed by the running number
                                        // in brackets, for example "-[2]" on the second page.
                                        PageNumber++;
                                        AddCurrentPage(); PageNumber2++; PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                    }

                                    // rowcount counts pages. The fourth page takes whatever cells
                                    // three full pages leave.
                                    rowcount++;
                                    if (rowcount == 4)
                                    {
                                        // rptCount * 4 - rptCount is three pages' worth. With 250
                                        // cells and rptCount 62 the fourth page gets 250 - 186 =
                                        // 64 cells, rptCountCol1 becomes 12, and the columns hold
                                        // 13, 13, 13, 13 and 12.
                                        rptCount = ACC - (rptCount * 4) + rptCount; rptCountCol1 = Convert.ToInt32(Math.Floor(Convert.ToDecimal(rptCount / 5)));
                                    }

                                    // The column split is recomputed for every new page with the
                                    // same remainder rule used before page 1.
                                    if (rptCount == rptCountCol1 * 5)
                                    {
                                        maxRow1 = maxRow2 = maxRow3 = maxRow4 = maxRow5 = rptCountCol1;
                                    }
                                    else
                                    {
                                        maxRow1 = maxRow2 = maxRow3 = maxRow4 = maxRow5 = rptCountCol1;
                                        if (rptCount - (rptCountCol1 * 5) > 0)
                                            maxRow1++;
                                        if (rptCount - ((rptCountCol1 * 5) + 1) > 0)
                                            maxRow2++;
                                        if (rptCount - ((rptCountCol1 * 5) + 2) > 0)
                                            maxRow3++;
                                        if (rptCount - ((rptCountCol1 * 5) + 3) > 0)
                                            maxRow4++;
                                        if (rptCount - ((rptCountCol1 * 5) + 4) > 0)
                                            maxRow5++;
                                    }
                                    // From here the page is rebuilt exactly as the first one:
                                    // title, header row, sub-grid row and five empty sub-grids
                                    // sized from the new maxRow values.
                                    spcstr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];

                                    // The margin inputs are reset from the arguments, so every
                                    // page uses the same page area.
                                    iTop = top; iBottom = bottom; iLeft = left;
                                    // Fonts are recomputed after the new page is started, so they
                                    // follow the scale that holds once StartPage and
                                    // ComputeScale have run.
                                    StartPage();
                                    BaseOffset = 0; ComputeScale(width, height);
                                    iMarginLeft = ScaleHorizontal(iTop); iMarginTop = ScaleVertical(right);
                                    scaledXrow = ScaleX;
                                    if (ScaleX > ScaleY)
                                        scaledXrow = ScaleY;

                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scaledXrow);
                                        TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * scaledXrow);
                                        TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scaledXrow);
                                        CellFontSize = (int)((BaseSize - 5 + Padding) * scaledXrow);
                                    }
                                    else
                                    {
                                        SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scaledXrow);
                                        TitleFontSize = (int)((TitleBaseSize - 1 + Padding) * scaledXrow);
                                        TitleFontSize2 = (int)((BaseSize - 1 + Padding) * scaledXrow);
                                        CellFontSize = (int)((ValueBaseSize - 1 + Padding) * scaledXrow);
                                    }

                                    // New GrdMain, grid and Viewbox instances replace those now
                                    // held by the finished page. The old ones must not be reused,
                                    // because they already have parents.
                                    GrdMain = new Grid();
                                    GrdMain.Width = width * ScaleX;
                                    GrdMain.Height = height * HeightScale;

                                    col1 = new ColumnDefinition();
                                    col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
                                    col1 = new ColumnDefinition();
                                    col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
                                    col1 = new ColumnDefinition();
                                    col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
                                    col1 = new ColumnDefinition();
                                    col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
                                    col1 = new ColumnDefinition();
                                    col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);

                                    // Row tracking restarts at -1 so the new title rows are again
                                    // rows 0 and 1.
                                    noOfRows = -1;
                                    GrdMain.RowDefinitions.Add(new RowDefinition());
                                    noOfRows++;
                                    GrdMain.RowDefinitions[0].Height = new GridLength((double)(18 * ScaleY));



                                    grid = new Grid();
                                    grid.RowDefinitions.Add(new RowDefinition());
                                    grid.ColumnDefinitions.Add(new ColumnDefinition());
                                    vb = new Viewbox();
                                    grid.Margin = new Thickness(iMarginLeft, iMarginTop, iBottom, iLeft);
                                    grid.Width = width * ScaleX;
                                    grid.Height = height * HeightScale;
                                    grid.HorizontalAlignment = HorizontalAlignment.Stretch;

                                    Grid.SetRow(vb, 0); Grid.SetColumn(vb, 0);
                                    vb.HorizontalAlignment = HorizontalAlignment.Left; vb.Stretch = Stretch.Uniform;





                                    GrdMain.RowDefinitions.Add(new RowDefinition());
                                    noOfRows++;
                                    GrdMain.RowDefinitions[1].Height = new GridLength((double)(18 * ScaleY));


                                    // The title uses the same chart-type and city rules as on page
                                    // 1.
                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        TextBlock tb1 = new TextBlock();
                                        tb1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                        Grid.SetRow(tb1, noOfRows - 1); Grid.SetRowSpan(tb1, 2); Grid.SetColumn(tb1, 0); Grid.SetColumnSpan(tb1, colcount);
                                        tb1.HorizontalAlignment = HorizontalAlignment.Center; tb1.VerticalAlignment = VerticalAlignment.Center;
                                        Run tbr1 = new Run();
                                        tbr1.FontSize = TitleFontSize;
                                        tbr1.FontFamily = Fonts.LegFFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.FontWeight = FontWeights.Bold;
                                        tbr1.Text = spcstr; tb1.Inlines.Add(tbr1);
                                        tbr1 = new Run(); tbr1.FontSize = TitleFontSize; tbr1.FontFamily = Fonts.LegFFamily;
                                        tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.Text = "  " + StartDate.Year + " " + Separator + " " + EndDate.Year + MonthSuffix + " "; tbr1.FontWeight = FontWeights.Bold; tb1.Inlines.Add(tbr1);
                                        if (GlobalFunction.MaleSet.City == "Delhi")
                                        {
                                            tbr1 = new Run();
                                            tbr1.FontSize = TitleFontSize;
                                            tbr1.FontFamily = Fonts.LegFFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.FontWeight = FontWeights.Bold;
                                            tbr1.Text = "fnYyh"; tb1.Inlines.Add(tbr1);
                                        }
                                        else if (GlobalFunction.MaleSet.City == "Ujjain")
                                        {
                                            tbr1 = new Run();
                                            tbr1.FontSize = TitleFontSize;
                                            tbr1.FontFamily = Fonts.LegFFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.FontWeight = FontWeights.Bold;
                                            tbr1.Text = "mTtSu"; tb1.Inlines.Add(tbr1);
                                        }
                                        else
                                        {
                                            tbr1 = new Run();
                                            tbr1.FontSize = TitleFontSize - 4;
                                            tbr1.FontFamily = Fonts.LegMRFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                            tbr1.Text = GlobalFunction.MaleSet.City; tbr1.FontWeight = FontWeights.Bold; tb1.Inlines.Add(tbr1);
                                        }
                                        GrdMain.Children.Add(tb1);
                                    }
                                    else
                                    {
                                        TextBlock tb = new TextBlock();
                                        tb.FontSize = TitleFontSize;
                                        tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                        tb.FontFamily = Fonts.LegMRFamily; tb.FontWeight = FontWeights.Bold;
                                        Grid.SetRow(tb, noOfRows - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, colcount);
                                        tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                                        tb.Text = spcstr + " - " + StartDate.Year + " - " + EndDate.Year + ", " + GlobalFunction.MaleSet.City;
                                        GrdMain.Children.Add(tb);
                                    }
                                    GrdMain.RowDefinitions.Add(new RowDefinition());
                                    noOfRows++;
                                    GrdMain.RowDefinitions[2].Height = new GridLength((double)(16 * ScaleY));

                                    // The two header labels are read again and repeated over the
                                    // five columns of the new page.
                                    Latitudes = new string[2] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
                                    for (uint c = 0; c < colcount; c++)
                                    {
                                        StackPanel spnl = new StackPanel();
                                        spnl.Orientation = Orientation.Horizontal; spnl.VerticalAlignment = VerticalAlignment.Stretch;
                                        Grid.SetRow(spnl, noOfRows); Grid.SetColumn(spnl, (int)c);
                                        for (uint ca = 0; ca < Latitudes.Length; ca++)
                                        {
                                            TextBlock tbadlh = new TextBlock();
                                            tbadlh.FontSize = (double)TitleFontSize2; tbadlh.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbadlh.FontFamily = Fonts.LegFFamily;
                                            tbadlh.FontWeight = FontWeights.Bold; tbadlh.Margin = new Thickness(6, 0, 0, 0);
                                            tbadlh.HorizontalAlignment = HorizontalAlignment.Center; tbadlh.VerticalAlignment = VerticalAlignment.Center;
                                            tbadlh.Text = Latitudes[ca] + "    ";
                                            spnl.Children.Add(tbadlh);
                                        }
                                        GrdMain.Children.Add(spnl);
                                    }
                                    GrdMain.RowDefinitions.Add(new RowDefinition());
                                    noOfRows++;
                                    // noOfRows1 restarts at 0, so the next cell goes to the top of
                                    // the new first column. cc is already 0.
                                    noOfRows1 = 0;


                                    // The new sub-grids take the recomputed maxRow counts, so a
                                    // fourth page can have more rows per column than the first
                                    // three.
                                    grid1 = new Grid(); //column1
                                    clm1 = new ColumnDefinition();
                                    clm1.Width = new GridLength((double)(30 * ScaleX)); grid1.ColumnDefinitions.Add(clm1);
                                    clm1 = new ColumnDefinition();
                                    clm1.Width = new GridLength((double)(98 * ScaleX)); grid1.ColumnDefinitions.Add(clm1);
                                    for (int r = 0; r < maxRow1; r++)
                                    {
                                        grid1.RowDefinitions.Add(new RowDefinition());
                                    }

                                    grid2 = new Grid(); //column2
                                    clm1 = new ColumnDefinition();
                                    clm1.Width = new GridLength((double)(30 * ScaleX)); grid2.ColumnDefinitions.Add(clm1);
                                    clm1 = new ColumnDefinition();
                                    clm1.Width = new GridLength((double)(98 * ScaleX)); grid2.ColumnDefinitions.Add(clm1);
                                    for (int r = 0; r < maxRow2; r++)
                                    {
                                        grid2.RowDefinitions.Add(new RowDefinition());
                                    }

                                    grid3 = new Grid(); //column3
                                    clm1 = new ColumnDefinition();
                                    clm1.Width = new GridLength((double)(30 * ScaleX)); grid3.ColumnDefinitions.Add(clm1);
                                    clm1 = new ColumnDefinition();
                                    clm1.Width = new GridLength((double)(98 * ScaleX)); grid3.ColumnDefinitions.Add(clm1);
                                    for (int r = 0; r < maxRow3; r++)
                                    {
                                        grid3.RowDefinitions.Add(new RowDefinition());
                                    }

                                    grid4 = new Grid(); //column4
                                    clm1 = new ColumnDefinition();
                                    clm1.Width = new GridLength((double)(30 * ScaleX)); grid4.ColumnDefinitions.Add(clm1);
                                    clm1 = new ColumnDefinition();
                                    clm1.Width = new GridLength((double)(98 * ScaleX)); grid4.ColumnDefinitions.Add(clm1);
                                    for (int r = 0; r < maxRow4; r++)
                                    {
                                        grid4.RowDefinitions.Add(new RowDefinition());
                                    }

                                    grid5 = new Grid(); //column5
                                    clm1 = new ColumnDefinition();
                                    clm1.Width = new GridLength((double)(30 * ScaleX)); grid5.ColumnDefinitions.Add(clm1);
                                    clm1 = new ColumnDefinition();
                                    clm1.Width = new GridLength((double)(98 * ScaleX)); grid5.ColumnDefinitions.Add(clm1);
                                    for (int r = 0; r < maxRow5; r++)
                                    {
                                        grid5.RowDefinitions.Add(new RowDefinition());
                                    }

                                    // The five new sub-grids go into row 3 of the new table, as on
                                    // page 1.
                                    Grid.SetRow(grid1, noOfRows); Grid.SetColumn(grid1, 0);
                                    Grid.SetRow(grid2, noOfRows); Grid.SetColumn(grid2, 1);
                                    Grid.SetRow(grid3, noOfRows); Grid.SetColumn(grid3, 2);
                                    Grid.SetRow(grid4, noOfRows); Grid.SetColumn(grid4, 3);
                                    Grid.SetRow(grid5, noOfRows); Grid.SetColumn(grid5, 4);
                                }
                            }
                        }
                    }

                    Border bor;
                    // A row whose month differs from k is the month row from the first pass. It is
                    // drawn as a month-name cell spanning both sub-grid columns, and it takes its
                    // year and, for type 1, its day from drs[n + 1], the first range row of that
                    // month.
                    if (k != Convert.ToInt32(drs[n]["MonthNo"]))
                    {
                        k = Convert.ToInt32(drs[n]["MonthNo"]);
                        bor = new Border();
                        bor.HorizontalAlignment = HorizontalAlignment.Stretch;
                        if (muType == 1)
                        {
                            // For type 1 the month cell is highlighted when that first day lies
                            // between FMinDateTime and TMinDateTime, both inclusive. Example:
                            // bounds of the 10th and the 20th of a month and a first day of 15
                            // give the highlight color.
                            if (drs[n + 1]["Date"].ToString() != "")
                                FMaxDateTime = new DateTime(Convert.ToInt32(drs[n + 1]["Year"]), k, Convert.ToInt32(drs[n + 1]["Date"]));
                            if (FMinDateTime.CompareTo(FMaxDateTime) <= 0 && TMinDateTime.CompareTo(FMaxDateTime) >= 0)
                            {
                                bor.Background = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                            }
                        }
                        TextBlock txb = new TextBlock();
                        txb.FontSize = SmallFontSize2;
                        txb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        txb.FontFamily = Fonts.LegFFamily; txb.FontWeight = FontWeights.Bold;

                        txb.HorizontalAlignment = HorizontalAlignment.Center;
                        txb.VerticalAlignment = VerticalAlignment.Center;
                        // MonthNames is indexed from 0, so month 3 reads MonthNames[2], followed
                        // by MonthSuffix and the year.
                        txb.Text = MonthNames[k - 1] + MonthSuffix + " " + drs[n + 1]["Year"].ToString();

                        bor.Child = txb;
                        Grid.SetColumn(bor, 0); Grid.SetRow(bor, noOfRows1);
                        Grid.SetColumnSpan(bor, 2);
                        // Only the row height is set here. The month cell itself is added in the
                        // shared step below.
                        if (cc == 0)
                        {
                            grid1.RowDefinitions[noOfRows1].Height = new GridLength(16 * ScaleY);
                        }
                        else if (cc == 1)
                        {
                            grid2.RowDefinitions[noOfRows1].Height = new GridLength(16 * ScaleY);
                        }
                        else if (cc == 2)
                        {
                            grid3.RowDefinitions[noOfRows1].Height = new GridLength(16 * ScaleY);
                        }
                        else if (cc == 3)
                        {
                            grid4.RowDefinitions[noOfRows1].Height = new GridLength(16 * ScaleY);
                        }
                        else if (cc == 4)
                        {
                            grid5.RowDefinitions[noOfRows1].Height = new GridLength(16 * ScaleY);
                        }
                    }
                    else
                    {
                        // Any other row is a range row. It places the day, empty after a day's
                        // first range, in the narrow column and the range in the wide column, both
                        // in the same sub-grid row.
                        bor = new Border();
                        if (muType == 1)
                        {
                            // A range row with an empty Date leaves FMaxDateTime at the day last
                            // set. Every later range of a highlighted day is therefore highlighted
                            // too.
                            if (drs[n]["Date"].ToString() != "")
                                FMaxDateTime = new DateTime(Convert.ToInt32(drs[n]["Year"]), k, Convert.ToInt32(drs[n]["Date"]));
                            if (FMinDateTime.CompareTo(FMaxDateTime) <= 0 && TMinDateTime.CompareTo(FMaxDateTime) >= 0)
                            {
                                bor.Background = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                            }
                        }
                        bor.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TextBlock txb = new TextBlock();
                        txb.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                        txb.Margin = new Thickness(0, 0, 5, 0);
                        // The day is right-aligned with a 5-unit right margin, so it sits against
                        // the time column.
                        txb.HorizontalAlignment = HorizontalAlignment.Right;
                        txb.VerticalAlignment = VerticalAlignment.Center;

                        Run txtr = new Run();
                        txtr.Text = drs[n]["Date"].ToString();
                        txtr.FontFamily = Fonts.LegMRFamily; txtr.FontSize = CellFontSize;
                        txb.Inlines.Add(txtr);

                        bor.Child = txb;
                        Grid.SetColumn(bor, 0); Grid.SetRow(bor, noOfRows1);
                        // The day cell is added at once. The time cell built next is added by the
                        // shared step, which also moves to the next row.
                        if (cc == 0)
                        {
                            grid1.Children.Add(bor);
                        }
                        else if (cc == 1)
                        {
                            grid2.Children.Add(bor);
                        }
                        else if (cc == 2)
                        {
                            grid3.Children.Add(bor);
                        }
                        else if (cc == 3)
                        {
                            grid4.Children.Add(bor);
                        }
                        else if (cc == 4)
                        {
                            grid5.Children.Add(bor);
                        }


                        // The time cell repeats the type 1 highlight test, so both cells of a row
                        // share a background.
                        bor = new Border();
                        if (muType == 1)
                        {
                            if (drs[n]["Date"].ToString() != "")
                                FMaxDateTime = new DateTime(Convert.ToInt32(drs[n]["Year"]), k, Convert.ToInt32(drs[n]["Date"]));
                            if (FMinDateTime.CompareTo(FMaxDateTime) <= 0 && TMinDateTime.CompareTo(FMaxDateTime) >= 0)
                            {
                                bor.Background = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                            }
                        }
                        bor.HorizontalAlignment = HorizontalAlignment.Stretch;
                        txb = new TextBlock();
                        txb.FontSize = CellFontSize; txb.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                        txb.FontFamily = Fonts.LegMRFamily;
                        txb.HorizontalAlignment = HorizontalAlignment.Center;
                        txb.VerticalAlignment = VerticalAlignment.Center;
                        txb.Text = drs[n]["Time"].ToString();
                        bor.Child = txb;
                        // The time cell goes in sub-grid column 1, the 98-unit part, in the same
                        // row as its day.
                        Grid.SetColumn(bor, 1); Grid.SetRow(bor, noOfRows1);
                    }

                    // This is the shared step for month cells and time cells. It adds bor to the
                    // current sub-grid, moves down one row, and switches columns when that
                    // column's maxRow is reached.
                    if (cc == 0)
                    {
                        grid1.Children.Add(bor);
                        noOfRows1++;
                        if (noOfRows1 >= (maxRow1))
                        {
                            noOfRows1 = 0; cc++;
                            GrdMain.Children.Add(grid1);
                        }
                    }
                    else if (cc == 1)
                    {
                        grid2.Children.Add(bor);
                        noOfRows1++;
                        if (noOfRows1 >= (maxRow2))
                        {
                            noOfRows1 = 0; cc++;
                            GrdMain.Children.Add(grid2);
                        }
                    }
                    else if (cc == 2)
                    {
                        grid3.Children.Add(bor);
                        noOfRows1++;
                        if (noOfRows1 >= (maxRow3))
                        {
                            noOfRows1 = 0; cc++;
                            GrdMain.Children.Add(grid3);
                        }
                    }
                    else if (cc == 3)
                    {
                        grid4.Children.Add(bor);
                        noOfRows1++;
                        if (noOfRows1 >= (maxRow4))
                        {
                            noOfRows1 = 0; cc++;
                            GrdMain.Children.Add(grid4);
                        }
                    }
                    else if (cc == 4)
                    {
                        grid5.Children.Add(bor);
                        noOfRows1++;
                        // This page close is the same as the one after a heading. It runs when a
                        // month cell or range cell fills the fifth column.
                        if (noOfRows1 >= (maxRow5))
                        {
                            noOfRows1 = 0; cc = 0;
                            GrdMain.Children.Add(grid5);
                            // The rules follow the same layout as in the heading path: top and
                            // bottom of header row 2, then the bottom of row noOfRows - 1.
                            Border bord3 = new Border();
                            bord3 = new Border();
                            bord3.BorderThickness = new Thickness(0, 0, 0, 1);
                            bord3.CornerRadius = new CornerRadius(BorderRadius);
                            bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                            bord3.HorizontalAlignment = HorizontalAlignment.Stretch;
                            bord3.VerticalAlignment = VerticalAlignment.Top;
                            Grid.SetRow(bord3, 2); Grid.SetColumn(bord3, 0);
                            Grid.SetColumnSpan(bord3, colcount);
                            GrdMain.Children.Add(bord3);

                            bord3 = new Border();
                            bord3.BorderThickness = new Thickness(0, 0, 0, 1);
                            bord3.CornerRadius = new CornerRadius(BorderRadius);
                            bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                            bord3.HorizontalAlignment = HorizontalAlignment.Stretch;
                            bord3.VerticalAlignment = VerticalAlignment.Bottom;
                            Grid.SetRow(bord3, 2); Grid.SetColumn(bord3, 0);
                            Grid.SetColumnSpan(bord3, colcount);
                            GrdMain.Children.Add(bord3);

                            bord3 = new Border();
                            bord3.BorderThickness = new Thickness(0, 0, 0, 1);
                            bord3.CornerRadius = new CornerRadius(BorderRadius);
                            bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                            bord3.HorizontalAlignment = HorizontalAlignment.Stretch;
                            bord3.VerticalAlignment = VerticalAlignment.Bottom;
                            Grid.SetRow(bord3, (noOfRows - 1)); Grid.SetColumn(bord3, 0);
                            Grid.SetColumnSpan(bord3, colcount);
                            GrdMain.Children.Add(bord3);

                            // The column separators again go on the right edges of columns 0 to 3.
                            maxrows = new int[4] { 0, 1, 2, 3 };
                            for (int r = 0; r < maxrows.Length; r++)
                            {
                                bord3 = new Border();
                                bord3.BorderThickness = new Thickness(1, 0, 0, 0);
                                bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                bord3.HorizontalAlignment = HorizontalAlignment.Right;
                                bord3.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(bord3, 2); Grid.SetColumn(bord3, maxrows[r]);
                                Grid.SetRowSpan(bord3, noOfRows - 1);
                                GrdMain.Children.Add(bord3);

                            }
                            // The edge rules again apply only when HasBorder is not set, with
                            // column 5 clamped to the last column.
                            if (!HasBorder)
                            {
                                bord3 = new Border();
                                bord3.BorderThickness = new Thickness(1, 0, 0, 0);
                                bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                bord3.HorizontalAlignment = HorizontalAlignment.Right;
                                bord3.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(bord3, 2); Grid.SetColumn(bord3, 5);
                                Grid.SetRowSpan(bord3, noOfRows + 1);
                                GrdMain.Children.Add(bord3);
                                bord3 = new Border();
                                bord3.BorderThickness = new Thickness(1, 0, 0, 0);
                                bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                bord3.HorizontalAlignment = HorizontalAlignment.Left;
                                bord3.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(bord3, 2); Grid.SetColumn(bord3, 0);
                                Grid.SetRowSpan(bord3, noOfRows + 1);
                                GrdMain.Children.Add(bord3);
                                bord3 = new Border();
                                bord3.BorderThickness = new Thickness(0, 0, 0, 1);
                                bord3.CornerRadius = new CornerRadius(BorderRadius);
                                bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                bord3.HorizontalAlignment = HorizontalAlignment.Stretch;
                                bord3.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(bord3, noOfRows); Grid.SetColumn(bord3, 0);
                                Grid.SetColumnSpan(bord3, colcount);
                                GrdMain.Children.Add(bord3);


                            }

                            // The note row again appears only while rowcount is 1, that is, on the
                            // first page.
                            if (rowcount == 1)
                            {
                                GrdMain.RowDefinitions.Add(new RowDefinition());
                                noOfRows++;
                                GrdMain.RowDefinitions[noOfRows].Height = new GridLength(16 * ScaleY);
                                TextBlock txdpl = new TextBlock();
                                txdpl.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                txdpl.FontWeight = FontWeights.Bold;
                                txdpl.Margin = new Thickness(10, 0, 0, 0);
                                Grid.SetRow(txdpl, noOfRows); Grid.SetColumn(txdpl, 0);
                                Grid.SetColumnSpan(txdpl, colcount);
                                txdpl.HorizontalAlignment = HorizontalAlignment.Left; txdpl.VerticalAlignment = VerticalAlignment.Center;
                                Run txdpll = new Run(); txdpll.FontFamily = Fonts.LegFFamily; txdpll.FontSize = SmallFontSize2;
                                txdpll.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRptNote"), ref LanguageResources)[0];
                                txdpl.Inlines.Add(txdpll);
                                GrdMain.Children.Add(txdpl);
                                bord3 = new Border();
                                bord3.BorderThickness = new Thickness(0, 0, 0, 1);
                                bord3.CornerRadius = new CornerRadius(BorderRadius);
                                bord3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                bord3.HorizontalAlignment = HorizontalAlignment.Stretch;
                                bord3.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(bord3, noOfRows); Grid.SetColumn(bord3, 0);
                                Grid.SetColumnSpan(bord3, colcount);
                                GrdMain.Children.Add(bord3);
                            }

                            Border bords = new Border();
                            if (HasBorder)
                            {
                                bords.BorderThickness = new Thickness(1, 1, 1, 1); bords.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor); bords.CornerRadius = new CornerRadius(BorderRadius);
                            }

                            int kp = 1;
                            // The rule helpers get the final row count, so on page 1 the note row
                            // is included.
                            AddRangeRowRules(ref GrdMain, 2, kp + 1, noOfRows);
                            maxrows = new int[] { 0, 2, 4 };
                            AddVerticalRulesAt(ref GrdMain, 1, maxrows, noOfRows);
                            bords.Child = GrdMain;


                            // The page is assembled and placed on Page in the same nesting order
                            // as in the heading path.
                            vb.Child = bords;
                            grid.Children.Add(vb);
                            Page.Children.Add(grid);
                            // The next-page logic matches the heading path. Preview mode stops at
                            // MaxPages; otherwise the page is committed and the split recomputed,
                            // with the remainder rule on page 4.
                            if (muType < 14)
                            {
                                if (IsPreviewMode)
                                {
                                    if (MaxPages == PageNumber2) { return; }
                                    else
                                        PageNumber2++;
                                }
                                else
                                {

                                    PageNumber++;
                                    AddCurrentPage(); PageNumber2++; PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                }

                                rowcount++;
                                if (rowcount == 4)
                                {
                                    // This subtracts three pages of rptCount cells from ACC, so
                                    // the fourth page holds exactly what remains.
                                    rptCount = ACC - (rptCount * 4) + rptCount; rptCountCol1 = Convert.ToInt32(Math.Floor(Convert.ToDecimal(rptCount / 5)));
                                }

                                if (rptCount == rptCountCol1 * 5)
                                {
                                    maxRow1 = maxRow2 = maxRow3 = maxRow4 = maxRow5 = rptCountCol1;
                                }
                                else
                                {
                                    maxRow1 = maxRow2 = maxRow3 = maxRow4 = maxRow5 = rptCountCol1;
                                    if (rptCount - (rptCountCol1 * 5) > 0)
                                        maxRow1++;
                                    if (rptCount - ((rptCountCol1 * 5) + 1) > 0)
                                        maxRow2++;
                                    if (rptCount - ((rptCountCol1 * 5) + 2) > 0)
                                        maxRow3++;
                                    if (rptCount - ((rptCountCol1 * 5) + 3) > 0)
                                        maxRow4++;
                                    if (rptCount - ((rptCountCol1 * 5) + 4) > 0)
                                        maxRow5++;
                                }
                                spcstr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];

                                // The page setup repeats in the same order: StartPage,
                                // ComputeScale, margins, fonts, then the table.
                                iTop = top; iBottom = bottom; iLeft = left;
                                StartPage();
                                BaseOffset = 0; ComputeScale(width, height);
                                iMarginLeft = ScaleHorizontal(iTop); iMarginTop = ScaleVertical(right);
                                scaledXrow = ScaleX;
                                if (ScaleX > ScaleY)
                                    scaledXrow = ScaleY;

                                if (ChartType != 0 && ChartType != 11)
                                {
                                    SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scaledXrow);
                                    TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * scaledXrow);
                                    TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scaledXrow);
                                    CellFontSize = (int)((BaseSize - 5 + Padding) * scaledXrow);
                                }
                                else
                                {
                                    SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scaledXrow);
                                    TitleFontSize = (int)((TitleBaseSize - 1 + Padding) * scaledXrow);
                                    TitleFontSize2 = (int)((BaseSize - 1 + Padding) * scaledXrow);
                                    CellFontSize = (int)((ValueBaseSize - 1 + Padding) * scaledXrow);
                                }

                                // A fresh five-column table is started for the next page, with the
                                // same 128-unit columns.
                                GrdMain = new Grid();
                                GrdMain.Width = width * ScaleX;
                                GrdMain.Height = height * HeightScale;

                                col1 = new ColumnDefinition();
                                col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
                                col1 = new ColumnDefinition();
                                col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
                                col1 = new ColumnDefinition();
                                col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
                                col1 = new ColumnDefinition();
                                col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);
                                col1 = new ColumnDefinition();
                                col1.Width = new GridLength((double)(128 * ScaleX)); GrdMain.ColumnDefinitions.Add(col1);

                                noOfRows = -1;
                                GrdMain.RowDefinitions.Add(new RowDefinition());
                                noOfRows++;
                                GrdMain.RowDefinitions[0].Height = new GridLength((double)(18 * ScaleY));



                                grid = new Grid();
                                grid.RowDefinitions.Add(new RowDefinition());
                                grid.ColumnDefinitions.Add(new ColumnDefinition());
                                vb = new Viewbox();
                                grid.Margin = new Thickness(iMarginLeft, iMarginTop, iBottom, iLeft);
                                grid.Width = width * ScaleX;
                                grid.Height = height * HeightScale;
                                grid.HorizontalAlignment = HorizontalAlignment.Stretch;

                                Grid.SetRow(vb, 0); Grid.SetColumn(vb, 0);
                                vb.HorizontalAlignment = HorizontalAlignment.Left; vb.Stretch = Stretch.Uniform;





                                GrdMain.RowDefinitions.Add(new RowDefinition());
                                noOfRows++;
                                GrdMain.RowDefinitions[1].Height = new GridLength((double)(18 * ScaleY));


                                // The title follows the same chart-type and city rules as on every
                                // other page.
                                if (ChartType != 0 && ChartType != 11)
                                {
                                    TextBlock tb1 = new TextBlock();
                                    tb1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                    Grid.SetRow(tb1, noOfRows - 1); Grid.SetRowSpan(tb1, 2); Grid.SetColumn(tb1, 0); Grid.SetColumnSpan(tb1, colcount);
                                    tb1.HorizontalAlignment = HorizontalAlignment.Center; tb1.VerticalAlignment = VerticalAlignment.Center;
                                    Run tbr1 = new Run();
                                    tbr1.FontSize = TitleFontSize;
                                    tbr1.FontFamily = Fonts.LegFFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.FontWeight = FontWeights.Bold;
                                    tbr1.Text = spcstr; tb1.Inlines.Add(tbr1);
                                    tbr1 = new Run(); tbr1.FontSize = TitleFontSize; tbr1.FontFamily = Fonts.LegFFamily;
                                    tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.Text = "  " + StartDate.Year + " " + Separator + " " + EndDate.Year + MonthSuffix + " "; tbr1.FontWeight = FontWeights.Bold; tb1.Inlines.Add(tbr1);
                                    if (GlobalFunction.MaleSet.City == "Delhi")
                                    {
                                        tbr1 = new Run();
                                        tbr1.FontSize = TitleFontSize;
                                        tbr1.FontFamily = Fonts.LegFFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.FontWeight = FontWeights.Bold;
                                        tbr1.Text = "fnYyh"; tb1.Inlines.Add(tbr1);
                                    }
                                    else if (GlobalFunction.MaleSet.City == "Ujjain")
                                    {
                                        tbr1 = new Run();
                                        tbr1.FontSize = TitleFontSize;
                                        tbr1.FontFamily = Fonts.LegFFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbr1.FontWeight = FontWeights.Bold;
                                        tbr1.Text = "mTtSu"; tb1.Inlines.Add(tbr1);
                                    }
                                    else
                                    {
                                        tbr1 = new Run();
                                        tbr1.FontSize = TitleFontSize - 4;
                                        tbr1.FontFamily = Fonts.LegMRFamily; tbr1.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                        tbr1.Text = GlobalFunction.MaleSet.City; tbr1.FontWeight = FontWeights.Bold; tb1.Inlines.Add(tbr1);
                                    }
                                    GrdMain.Children.Add(tb1);
                                }
                                else
                                {
                                    TextBlock tb = new TextBlock();
                                    tb.FontSize = TitleFontSize;
                                    tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                    tb.FontFamily = Fonts.LegMRFamily; tb.FontWeight = FontWeights.Bold;
                                    Grid.SetRow(tb, noOfRows - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, colcount);
                                    tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                                    tb.Text = spcstr + " - " + StartDate.Year + " - " + EndDate.Year + ", " + GlobalFunction.MaleSet.City;
                                    GrdMain.Children.Add(tb);
                                }
                                GrdMain.RowDefinitions.Add(new RowDefinition());
                                noOfRows++;
                                GrdMain.RowDefinitions[2].Height = new GridLength((double)(16 * ScaleY));

                                Latitudes = new string[2] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
                                for (uint c = 0; c < colcount; c++)
                                {
                                    StackPanel spnl = new StackPanel();
                                    spnl.Orientation = Orientation.Horizontal; spnl.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(spnl, noOfRows); Grid.SetColumn(spnl, (int)c);
                                    for (uint ca = 0; ca < Latitudes.Length; ca++)
                                    {
                                        TextBlock tbadlh = new TextBlock();
                                        tbadlh.FontSize = (double)TitleFontSize2; tbadlh.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tbadlh.FontFamily = Fonts.LegFFamily;
                                        tbadlh.FontWeight = FontWeights.Bold; tbadlh.Margin = new Thickness(6, 0, 0, 0);
                                        tbadlh.HorizontalAlignment = HorizontalAlignment.Center; tbadlh.VerticalAlignment = VerticalAlignment.Center;
                                        tbadlh.Text = Latitudes[ca] + "    ";
                                        spnl.Children.Add(tbadlh);
                                    }
                                    GrdMain.Children.Add(spnl);
                                }
                                // Row 3, for the sub-grids, is added last, so noOfRows is 3 when
                                // the sub-grids are placed.
                                GrdMain.RowDefinitions.Add(new RowDefinition());
                                noOfRows++;

                                // Cell placement restarts at the top of column 0 on the new page.
                                noOfRows1 = 0;


                                // The sub-grids are sized from the maxRow values just recomputed
                                // for this page.
                                grid1 = new Grid(); //column1
                                clm1 = new ColumnDefinition();
                                clm1.Width = new GridLength((double)(30 * ScaleX)); grid1.ColumnDefinitions.Add(clm1);
                                clm1 = new ColumnDefinition();
                                clm1.Width = new GridLength((double)(98 * ScaleX)); grid1.ColumnDefinitions.Add(clm1);
                                for (int r = 0; r < maxRow1; r++)
                                {
                                    grid1.RowDefinitions.Add(new RowDefinition());
                                }

                                grid2 = new Grid(); //column2
                                clm1 = new ColumnDefinition();
                                clm1.Width = new GridLength((double)(30 * ScaleX)); grid2.ColumnDefinitions.Add(clm1);
                                clm1 = new ColumnDefinition();
                                clm1.Width = new GridLength((double)(98 * ScaleX)); grid2.ColumnDefinitions.Add(clm1);
                                for (int r = 0; r < maxRow2; r++)
                                {
                                    grid2.RowDefinitions.Add(new RowDefinition());
                                }

                                grid3 = new Grid(); //column3
                                clm1 = new ColumnDefinition();
                                clm1.Width = new GridLength((double)(30 * ScaleX)); grid3.ColumnDefinitions.Add(clm1);
                                clm1 = new ColumnDefinition();
                                clm1.Width = new GridLength((double)(98 * ScaleX)); grid3.ColumnDefinitions.Add(clm1);
                                for (int r = 0; r < maxRow3; r++)
                                {
                                    grid3.RowDefinitions.Add(new RowDefinition());
                                }

                                grid4 = new Grid(); //column4
                                clm1 = new ColumnDefinition();
                                clm1.Width = new GridLength((double)(30 * ScaleX)); grid4.ColumnDefinitions.Add(clm1);
                                clm1 = new ColumnDefinition();
                                clm1.Width = new GridLength((double)(98 * ScaleX)); grid4.ColumnDefinitions.Add(clm1);
                                for (int r = 0; r < maxRow4; r++)
                                {
                                    grid4.RowDefinitions.Add(new RowDefinition());
                                }

                                grid5 = new Grid(); //column5
                                clm1 = new ColumnDefinition();
                                clm1.Width = new GridLength((double)(30 * ScaleX)); grid5.ColumnDefinitions.Add(clm1);
                                clm1 = new ColumnDefinition();
                                clm1.Width = new GridLength((double)(98 * ScaleX)); grid5.ColumnDefinitions.Add(clm1);
                                for (int r = 0; r < maxRow5; r++)
                                {
                                    grid5.RowDefinitions.Add(new RowDefinition());
                                }

                                Grid.SetRow(grid1, noOfRows); Grid.SetColumn(grid1, 0);
                                Grid.SetRow(grid2, noOfRows); Grid.SetColumn(grid2, 1);
                                Grid.SetRow(grid3, noOfRows); Grid.SetColumn(grid3, 2);
                                Grid.SetRow(grid4, noOfRows); Grid.SetColumn(grid4, 3);
                                Grid.SetRow(grid5, noOfRows); Grid.SetColumn(grid5, 4);
                            }
                        }
                    }
                }
            }
            // GlobalFunction.ActiveSet is cleared once all fourteen types are laid out. The early
            // return in preview mode does not reach this line.
            GlobalFunction.ActiveSet = null;
        }

        #endregion
    }
}

/*
 * Builds a paged, printable report of the time spans that the muhurta calculation flags for
 * fourteen event kinds over the StartDate to EndDate range, and draws it as WPF grids on the
 * control's pages. A first pass queries each kind's time window and runs the calculation once for
 * every day. It merges consecutive slots flagged 0 into "start - end" spans and stores them in a
 * DataTable, with month heading rows between them. It then counts the row slots, which are the
 * table rows plus one heading per kind that has rows, and spreads them evenly over every column
 * block of every page. A second pass replays the table in insertion order into three-cell rows,
 * and it closes a page and starts the next whenever the page's last block fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Data;
using System.Collections;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Lays out and adds the whole report given the layout counts, the margins and the page
        /// size. In the layout below, RowCount acts as the page count, ColCount as the number of
        /// column blocks on a full page, MaxRows as the blocks on the first page and MaxCols as the
        /// blocks on page RowCount. The left and top margins go through ScaleLeft and ScaleTop,
        /// while right and bottom go into the margin unscaled.
        /// </summary>
        private void BuildMuhurtaReport(byte rowCount, byte colCount, byte maxRows, byte maxCols, double left, double right, double top,
            double bottom, double pageWidth, double pageHeight
            )
        {
            // Returns before any field or page is touched when IsDisabled is set.
            if (IsDisabled) return;
            // The four counts replace the stored RowCount, ColCount, MaxRows and MaxCols only when
            // all of them are nonzero. A single zero keeps every stored value, so passing zeros
            // reuses the layout already held by the control.
            if ((rowCount > 0) && (colCount > 0) && (maxRows > 0) && (maxCols > 0))
            {
                RowCount = rowCount; ColCount = colCount; MaxRows = maxRows; MaxCols = maxCols;
            }
            // Holds every line of the report before layout. SrNo is a running count that later
            // fixes the row order within a kind. Month heading rows have an empty Date, an empty
            // Time and a Day of 0. Span rows carry the day part of the date only on a day's first
            // span.
            DataTable temp = new DataTable();
            temp.Columns.AddRange(new DataColumn[7] { 
                    new DataColumn("SrNo", typeof(int)),
                    new DataColumn("MuhurtaType", typeof(int)),
                    new DataColumn("Day", typeof(int)),
                    new DataColumn("Year",typeof(int)),
                    new DataColumn("MonthNo",typeof(int)),
                    new DataColumn("Date", typeof(string)), 
                    new DataColumn("Time", typeof(string)), });
            // b11 marks an open span whose start text is in s2, and s13 holds the end of the
            // latest slot merged into it. b12 is set together with b11 each time a slot is taken.
            DataRow dr; String s2 = ""; string s13 = ""; bool b11 = false, b12 = false;
            // temproDate holds the day parsed from the current dateTable row. Its Month drives the
            // month headings, and its Year and Month are written into each stored row.
            DtType temproDate = new DtType();

            // currMaxRow is the number of event kinds, 1 to 14. tithiCurm holds the last month
            // that got a heading. tithiPrev counts kinds that produced any rows.
            int tithiCurm = 0, tithiPrev = 0; String s1 = ""; int currMaxRow = 14, totalMuhurta = 0; byte b1 = 0, u = 0, b3 = 0, b5 = 0;
            // gsp is the comma-separated input handed to ParseInputSet. It is rebuilt in full for
            // each kind, so its starting value is overwritten before it is used.
            String gsp = "0,"; string strTime;
            Hashtable hForDays, hForDate, hForTime, hForDayNo, hForFestName;
            Grid grid, sni, rowRiseSet; Viewbox viewbox; ColumnDefinition cc; TextBlock tb; Run run;
            Border vSe1, vSe2, rowborder; StackPanel stkRiseSet; DataRow[] dataRows;
            // Labels for the end of a span, matched against the ToTime field. Indexes 0 to 16 run
            // from SS-8 to SS+8, and 17 to 25 run from SR-8 to SR. The index found, not the label,
            // is what goes into gsp.
            string[] arrString = new String[26]{"SS-8",
                                                    "SS-7",
                                                    "SS-6",
                                                    "SS-5",
                                                    "SS-4",
                                                    "SS-3",
                                                    "SS-2",
                                                    "SS-1",
                                                    "SS",
                                                    "SS+1",
                                                    "SS+2",
                                                    "SS+3",
                                                    "SS+4",
                                                    "SS+5",
                                                    "SS+6",
                                                    "SS+7",
                                                    "SS+8",
                                                    "SR-8",
                                                    "SR-7",
                                                    "SR-6",
                                                    "SR-5",
                                                    "SR-4",
                                                    "SR-3",
                                                    "SR-2",
                                                    "SR-1",
                                                    "SR"};

            // Labels for the start of a span, matched against FromTime. Indexes 0 to 8 run from SR
            // to SR+8, and 9 to 25 run from SS-8 to SS+8. The two tables are ordered differently,
            // so one label gives a different number in each: SS is 17 here but 8 in arrString.
            string[] arrString1 = new String[26]{  
                                                    "SR",
                                                    "SR+1",
                                                    "SR+2",
                                                    "SR+3",
                                                    "SR+4",
                                                    "SR+5",
                                                    "SR+6",
                                                    "SR+7",
                                                    "SR+8",
                                                    "SS-8",
                                                    "SS-7",
                                                    "SS-6",
                                                    "SS-5",
                                                    "SS-4",
                                                    "SS-3",
                                                    "SS-2",
                                                    "SS-1",
                                                    "SS",
                                                    "SS+1",
                                                    "SS+2",
                                                    "SS+3",
                                                    "SS+4",
                                                    "SS+5",
                                                    "SS+6",
                                                    "SS+7",
                                                    "SS+8"};
            // Latitude, longitude and zone of the selected place, each formatted by
            // LatLongToStrMuhurat and joined with commas. The same text goes into gsp for all
            // fourteen kinds.
            strTime = GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," +
                           GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," +
                           GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();
            // Heading text for each kind, indexed by kind number minus one. Kinds 1 to 8 take
            // segments 1, 8, 2, 3, 4, 5, 6 and 7 of PrnMuhurtaRpt, and kinds 9 to 14 take segments
            // 0 to 5 of PrnMuhurtaRpt1. Layout reads arrTemp[at - 1], so this order must match the
            // MuhurtaType numbers written in the first pass.
            string[] arrTemp = new string[14] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[1],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[8],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[2],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[3],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[4],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[5],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[6],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[7],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[0],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[1],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[2],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[3],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[4],
                                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[5]
                                                    };
            Panchang p2 = new Panchang();
            // dt2 carries only the day, month and year of StartDate into the yearly festival
            // report call.
            DtType dt2 = new DtType(); dt2.Day = StartDate.Day; dt2.Month = StartDate.Month; dt2.Year = StartDate.Year;
            string strForWhat = "For Important Muhurta";
            // Keys 0 and 1 of the hForDate table filled here later become d1 and d2, the inclusive
            // range that highlights rows of kind 1.
            p2.PanchangYearlyFestivalReport(dt2, strForWhat, (byte)2, out hForDays, out hForDate, out hForTime, out hForDayNo, out hForFestName, (byte)0);
            // b1 is the CategoryIndex for every kind. It goes both into the MuhurthaAccess query
            // and into gsp.
            b1 = 20;
            // First pass: for each kind, fetch its time window, run the calculation day by day and
            // append its rows to temp. Kind numbers map to SubIndex values as 1 to 1, 2 to 14, 3–6
            // to 2–5, 7 to 7, 8 to 6 and 9–14 to 8–13. The branches differ only in b5, so ar
            // itself is never the SubIndex.
            for (int ar = 1; ar <= currMaxRow; ar++)
            {
                if (ar == 1)
                {
                    b5 = 1;
                    // gsp so far holds 0, the CategoryIndex, the SubIndex, the place text, 0, and
                    // the start and end dates, each followed by a comma. The window indexes and a
                    // fixed tail are added after the label lookup.
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 2)
                {
                    b5 = 14;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 3)
                {
                    b5 = 2;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 4)
                {
                    b5 = 3;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 5)
                {
                    b5 = 4;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 6)
                {
                    b5 = 5;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 7)
                {
                    b5 = 7;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 8)
                {
                    b5 = 6;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 9)
                {
                    b5 = 8;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 10)
                {
                    b5 = 9;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 11)
                {
                    b5 = 10;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 12)
                {
                    b5 = 11;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 13)
                {
                    b5 = 12;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (ar == 14)
                {
                    b5 = 13;
                    gsp = "0," + b1 + "," + b5 + "," + strTime + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                // Reads the FromTime and ToTime labels for this CategoryIndex and SubIndex. Only
                // the first row is used, and the query must return at least one row or Rows[0]
                // throws.
                DataTable dt13 = DallaRa.DBModule.GetDataTable("Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + b1 + " and SubIndex=" + b5, "LeoMaster", true);
                // b3 becomes the position of FromTime in arrString1; for example, SR+2 gives 2. If
                // no label matches, b3 keeps the value left by the previous kind, or 0 on the
                // first kind.
                for (int i = 0; i < arrString1.Length; i++)
                {
                    if (dt13.Rows[0]["FromTime"].ToString() == arrString1[i])
                    {
                        b3 = (byte)i;
                        break;
                    }
                }
                // u becomes the position of ToTime in arrString; for example, SS gives 8 and SR
                // gives 25. When nothing matches, u likewise keeps its earlier value.
                for (int i = 0; i < arrString.Length; i++)
                {
                    if (dt13.Rows[0]["ToTime"].ToString() == arrString[i])
                    {
                        u = (byte)i;
                        break;
                    }
                }
                // Completes gsp with both window indexes, then a fixed tail that ends with the
                // place's City between ## markers. For kind 2 with FromTime SR+2 and ToTime SS,
                // the string reads 0,20,14, then the place and dates, then ,2,8,-1,-1,0,...
                gsp = gsp + b3.ToString() + "," + u.ToString() + ",";
                gsp = gsp + "-1,-1,0,-1,-1,1,0,0,Ind.##" + GlobalFunction.MaleSet.City + "##S";
                // The day loop below reads dateTable right after this call, so each kind's days
                // come from the state that ParseInputSet leaves behind.
                ParseInputSet(gsp);
                // Collects the span texts of a single day. It is cleared before each day is
                // scanned.
                ArrayList arrTime1 = new ArrayList();
                // One pass for each row of dateTable. Column 0 is the date string parsed into
                // temproDate, and the Date and Day columns are read later for the span rows.
                for (int i = 0; i < dateTable.Rows.Count; i++)
                {
                    s1 = dateTable.Rows[i][0].ToString();
                    temproDate.StrToDtType(s1);
                    // bestTimeIndex is reset, and dayIndex is set to the current row, before each
                    // day's calculation calls.
                    bestTimeIndex = 0; dayIndex = i;

                    // CallFillTime returns the day's slot table, with a start in column 0 and an
                    // end in column 1, and fills timeBuffer. The loop below reads timeBuffer by
                    // the same index as the table rows, so it needs at least as many entries as
                    // timeTable has rows.
                    timeTable = muhurtaProcess.CallFillTime(dayIndex, out timeBuffer, out timeIndexes);
                    recordResult = muhurtaProcess.SetRecForMuArr((byte)2, dayIndex, 0);
                    b11 = false; b12 = false;
                    s2 = ""; s13 = ""; arrTime1.Clear();
                    // Merges runs of slots flagged 0 into spans. A 0 opens a span at that slot's
                    // start, or moves the end of an open span to that slot's end. A 1 closes an
                    // open span, and any other flag leaves the span as it is. For flags 1,0,0,1,0
                    // on slots 0 to 4, the day yields "start of slot 1 - end of slot 2" and "start
                    // of slot 4 - end of slot 4".
                    for (int j = 0; j < timeTable.Rows.Count; j++)
                    {
                        s1 = timeTable.Rows[j][0].ToString();
                        if (timeBuffer[j] == 0)
                        {
                            if (!b11)
                            {
                                s2 = s1;
                                b11 = true;
                                s1 = timeTable.Rows[j][1].ToString();
                                s13 = s1;
                                b12 = true;
                            }
                            else
                            {
                                s1 = timeTable.Rows[j][1].ToString();
                                s13 = s1;
                                b12 = true;
                            }
                        }
                        else if ((timeBuffer[j] == 1))
                        {
                            // A span is emitted only while one is open. After the first 1 in a run
                            // of several, the later ones add nothing.
                            if (b11)
                            {
                                if (b12)
                                {
                                    s1 = s2 + " - " + s13;
                                    arrTime1.Add(s1);
                                    b11 = false; b12 = false;
                                }
                            }
                        }
                        // After the last slot is handled, a span that is still open is closed
                        // there. A run of 0 flags that reaches the end of the day therefore still
                        // produces its span.
                        if (j == timeTable.Rows.Count - 1)
                        {
                            if (b11)
                            {
                                if (b12)
                                {
                                    s1 = s2 + " - " + s13;
                                    arrTime1.Add(s1);
                                    b11 = false; b12 = false;
                                }
                            }
                        }
                    }
                    // Days without any span add nothing to temp, not even a month heading.
                    if (arrTime1.Count > 0)
                    {
                        // tithiCurm is not reset between kinds, so a heading row is added only
                        // when a day with spans falls in a different month from the last heading,
                        // even across kinds. A kind whose first spans share the previous kind's
                        // last month gets no month heading row. The layout pass tracks months the
                        // same way, so its month changes land on these rows.
                        if (temproDate.Month != tithiCurm)
                        {
                            tithiCurm = temproDate.Month;
                            totalMuhurta++;
                            dr = temp.NewRow();

                            dr["SrNo"] = totalMuhurta;
                            dr["MuhurtaType"] = ar;
                            dr["Year"] = temproDate.Year;
                            dr["MonthNo"] = temproDate.Month;
                            dr["Date"] = "";
                            dr["Time"] = "";
                            dr["Day"] = 0;
                            temp.Rows.Add(dr);
                        }
                        // One row for each span, in the order found. SrNo keeps rising, so sorting
                        // by it later restores this order.
                        for (int j = 0; j < arrTime1.Count; j++)
                        {
                            totalMuhurta++;
                            dr = temp.NewRow();

                            dr["SrNo"] = totalMuhurta;
                            dr["MuhurtaType"] = ar;
                            dr["Year"] = temproDate.Year;
                            dr["MonthNo"] = temproDate.Month;
                            // Only the first span of a day shows the date, taken as the text
                            // before the first '/' of the Date column. Later spans of the same day
                            // leave Date empty.
                            if (j == 0)
                                dr["Date"] = dateTable.Rows[i]["Date"].ToString().Split('/')[0];
                            else
                                dr["Date"] = "";
                            dr["Time"] = arrTime1[j].ToString();
                            // Day comes from dateTable as text and is stored in the int column.
                            // Layout uses it as an index into dayNames.
                            dr["Day"] = dateTable.Rows[i]["Day"].ToString();
                            temp.Rows.Add(dr);
                        }
                    }
                }
                // Each kind that yields rows adds one to tithiPrev. This reserves a slot for that
                // kind's heading row when rows are shared out over columns.
                if (temp.Select("MuhurtaType=" + ar).Length > 0)
                    tithiPrev++;
            }
            // The total counts every table row plus one heading row per kind with rows. That is
            // the number of row slots to place.
            totalMuhurta = totalMuhurta + tithiPrev;
            // t is the number of row slots, and tr is the number of column blocks over all pages.
            // That is MaxRows on the first page, ColCount on each of the RowCount - 2 middle pages
            // and MaxCols on the last. For RowCount 3, ColCount 3, MaxRows 2 and MaxCols 1, tr is
            // 3 + 2 + 1 = 6.
            int t = totalMuhurta, tr = ((RowCount - 2) * ColCount) + MaxRows + MaxCols;
            // With a single page, the first page's MaxRows blocks are the only blocks.
            if (RowCount == 1) tr = MaxRows;
            // Every block starts with t / tr rows, and the remainder is handed out below. For t =
            // 100 and tr = 7, pm is 14.
            int pm = t / tr;
            int rs = ColCount; Hashtable hNew = new Hashtable(); int x1 = 0;
            x1 = pm;
            // hNew is keyed by block number, from 0 to tr - 1, and counts blocks across all pages
            // in order.
            for (int l = 0; l < tr; l++) { hNew.Add(l, x1); }
            // The first t - pm * tr blocks get one extra row, so the sizes sum to exactly t. With
            // t = 100 and tr = 7, blocks 0 and 1 get 15 and the other five get 14, giving 30 + 70
            // = 100. If t is below tr, pm is 0 and only the first t blocks get a row.
            if (t != (pm * tr))
            {
                for (int j = 0; j < tr; j++) { if ((t - ((pm * tr) + j)) > 0) { hNew[j] = Convert.ToInt32(hNew[j]) + 1; } }
            }
            int ctr1 = 1;
            // ScaleLeft, ScaleTop, ScaleX and ScaleY are read only after the first page is started
            // and ApplyPageSize has run.
            StartPage();
            BaseOffset = 0;
            ApplyPageSize(pageWidth, pageHeight);
            double thick = ScaleLeft(left), fortop = ScaleTop(top);
            // scale is the smaller of ScaleX and ScaleY, so fonts follow the tighter axis. With
            // BaseSize 12, Padding 0 and a scale of 1.5, SmallFontSize2 becomes (int)(11 * 1.5) =
            // 16.
            double scale = ScaleX;
            if (ScaleX > ScaleY) scale = ScaleY;
            // ChartType 0 and 11 use a smaller title and take the cell font from ValueBaseSize.
            // Every other ChartType uses the larger title and BaseSize - 5 for cells. The same
            // test later chooses between the multi-run Hindi title and the one-line English title.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize - 5 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase - 1 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * scale);
            }
            int x0i = -1;
            // Splits pageWidth into rs integer columns. Convert.ToInt32 rounds to the nearest
            // value; when m1 rounds down, the first columns each get one extra unit until the sum
            // reaches pageWidth. For 790 and 3, m1 is 263 and column 0 becomes 264, so the sum is
            // 790. For 800 and 3, m1 rounds up to 267, no column is widened and the sum is 801.
            int m1 = Convert.ToInt32(pageWidth / rs); Hashtable cg1 = new Hashtable();
            for (int l = 0; l < rs; l++) { cg1.Add(l, m1); }
            for (int z = 0; z < rs; z++) { if (pageWidth - ((m1 * rs) + z) > 0d) { cg1[z] = Convert.ToInt32(cg1[z]) + 1; } }
            // The outer grid holds the title, the column headers and the column blocks. Its column
            // widths are cg1 times ScaleX.
            grid = new Grid(); grid.Width = pageWidth * WidthScale; grid.Height = pageHeight * HeightScale;
            for (int z = 0; z < rs; z++)
            {
                cc = new ColumnDefinition(); cc.Width = new GridLength(Convert.ToInt32(cg1[z]) * ScaleX);
                grid.ColumnDefinitions.Add(cc);
            }

            // sni carries the page margin and hosts a left-aligned Viewbox, which scales the
            // bordered grid uniformly into the page area.
            sni = new Grid(); sni.RowDefinitions.Add(new RowDefinition()); sni.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox(); sni.Margin = new Thickness(thick, fortop, right, bottom);
            sni.Width = pageWidth * WidthScale; sni.Height = pageHeight * HeightScale; sni.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0); viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            // Layout state shared by both row paths. x is the grid column of the current block and
            // y the next row inside it. y1 is the block index into hNew across all pages, and at
            // is the last kind given a heading. a is the page number, and ctr2 is the first column
            // the page uses.
            int x = 0; int y = 0; int y1 = 0, at = 0, a, ctr2 = 0;
            // The first page starts at column ColCount - MaxRows, so its MaxRows blocks fill the
            // right-hand columns. With ColCount 3 and MaxRows 2, blocks go in columns 1 and 2.
            a = 1; x = ColCount - MaxRows; ctr2 = x;
            // x0i is the index of the last grid row added. Rows 0 and 1, each 18 units high, are
            // shared by the title.
            x0i = -1; grid.RowDefinitions.Add(new RowDefinition()); x0i++; grid.RowDefinitions[0].Height = new GridLength(18d * ScaleY); grid.RowDefinitions.Add(new RowDefinition()); x0i++; grid.RowDefinitions[1].Height = new GridLength(18d * ScaleY);

            // The report title is segment 0 of PrnMuhurtaRpt. Kind headings use segments from 1
            // onward.
            s1 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];
            if (ChartType != 0 && ChartType != 11)
            {
                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(tb, x0i - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0);
                Grid.SetColumnSpan(tb, rs);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); run.FontWeight = FontWeights.Bold;
                run.Text = s1; tb.Inlines.Add(run);

                run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = "  " + StartDate.Year + " " + Separator + " " + EndDate.Year + separatorText + " ";
                run.FontWeight = FontWeights.Bold;
                tb.Inlines.Add(run);
                // Delhi and Ujjain each get a fixed text in the Hindi font at full title size. Any
                // other city is written by name in the English font, 4 units smaller.
                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); run.FontWeight = FontWeights.Bold;
                    run.Text = "fnYyh"; tb.Inlines.Add(run);
                }
                else if (GlobalFunction.MaleSet.City == "Ujjain")
                {
                    run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); run.FontWeight = FontWeights.Bold;
                    run.Text = "mTtSu"; tb.Inlines.Add(run);
                }
                else
                {
                    run = new Run(); run.FontSize = TitleFontSize - 4; run.FontFamily = Fonts.EnglishFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.Text = GlobalFunction.MaleSet.City; run.FontWeight = FontWeights.Bold;
                    tb.Inlines.Add(run);
                }
                grid.Children.Add(tb);
            }
            else
            {
                // ChartType 0 and 11 get a single English line: the title, the start year, the end
                // year and the city.
                tb = new TextBlock();
                tb.FontSize = TitleFontSize;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.EnglishFont; tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, x0i - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0);
                Grid.SetColumnSpan(tb, rs);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Text = s1 + " - " + StartDate.Year + " - " + EndDate.Year + ", " + GlobalFunction.MaleSet.City + "";
                grid.Children.Add(tb);
            }
            // Row 2, 16 units high, holds the column headers. The border lines drawn when a page
            // closes are placed on this row.
            grid.RowDefinitions.Add(new RowDefinition()); x0i++; grid.RowDefinitions[2].Height = new GridLength(16d * ScaleY);
            // Two header labels for each column block, from segment 0 of PrnPanchRpt4 and of Time.
            // They are kept in the Latitudes field and reused on every new page.
            Latitudes = new string[2] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
            // Headers go only on the columns the first page uses, from ctr2 to the last column.
            for (int w = ctr2; w < rs; w++)
            {
                stkRiseSet = new StackPanel(); stkRiseSet.Orientation = System.Windows.Controls.Orientation.Horizontal;
                stkRiseSet.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(stkRiseSet, x0i); Grid.SetColumn(stkRiseSet, w);
                for (int i = 0; i < Latitudes.Length; i++)
                {
                    tb = new TextBlock();
                    tb.FontSize = TitleFontSize2; tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    tb.FontFamily = Fonts.HindiFont; tb.FontWeight = FontWeights.Bold;
                    tb.Margin = new Thickness(6, 0, 0, 0);
                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tb.Text = Latitudes[i] + "       ";
                    stkRiseSet.Children.Add(tb);
                }
                grid.Children.Add(stkRiseSet);
            }
            // Row 3 receives the column blocks. It is left star sized, so it fills the height
            // remaining under the headers.
            grid.RowDefinitions.Add(new RowDefinition());
            x0i++;
            // Each column block is its own grid with three columns. The first is 25 units for the
            // date, the second 25 for the day name, and the third takes cg1[0] less 50 for the
            // time text. Every block takes its width from cg1[0], even in grid columns that got an
            // extra unit.
            rowRiseSet = new Grid();
            cc = new ColumnDefinition();
            cc.Width = new GridLength(25d * ScaleX);
            rowRiseSet.ColumnDefinitions.Add(cc);
            cc = new ColumnDefinition();
            cc.Width = new GridLength(25d * ScaleX);
            rowRiseSet.ColumnDefinitions.Add(cc);
            cc = new ColumnDefinition();
            cc.Width = new GridLength((Convert.ToInt32(cg1[0]) - 50) * ScaleX);
            rowRiseSet.ColumnDefinitions.Add(cc);
            // The block gets exactly hNew[y1] row definitions. Heading rows are later fixed at 16
            // units, and the other rows share the rest of the block height.
            x1 = Convert.ToInt32(hNew[y1]);
            for (int l = 0; l < x1; l++)
            {
                rowRiseSet.RowDefinitions.Add(new RowDefinition());
            }
            Grid.SetRow(rowRiseSet, x0i);
            Grid.SetColumn(rowRiseSet, ctr2);
            // tithiCurm is reset once before layout and then follows MonthNo row by row across all
            // kinds, in the same order the first pass set it. Month changes seen here therefore
            // fall on the month heading rows of temp.
            tithiCurm = 0;
            y = 0;
            // d1 and d2 bound the highlight range for kind 1, and d3 is the date of the row being
            // drawn.
            DateTime d1 = new DateTime();
            DateTime d2 = new DateTime();
            DateTime d3 = new DateTime();
            DtType dt3 = new DtType();

            // Second pass: replays temp kind by kind in SrNo order, so rows appear in the order
            // they were added. Each kind heading, month heading or span row takes one row of the
            // current block.
            for (int p1 = ctr1; p1 <= currMaxRow; p1++)
            {
                ctr1 = p1;
                // For kind 1 only, d1 and d2 are built from keys 0 and 1 of hForDate through
                // StrToDtType. Rows of kind 1 whose date lies between them, inclusive, get the
                // highlight background.
                if (p1 == 1)
                {
                    dt3.StrToDtType(hForDate[0].ToString());
                    d1 = new DateTime(Convert.ToInt32(dt3.Year),
                        Convert.ToInt32(dt3.Month), Convert.ToInt32(dt3.Day));
                    dt3.StrToDtType(hForDate[1].ToString());
                    d2 = new DateTime(Convert.ToInt32(dt3.Year),
                        Convert.ToInt32(dt3.Month), Convert.ToInt32(dt3.Day));
                }

                // A kind without rows gives an empty array and draws nothing, not even its
                // heading. This matches tithiPrev counting only kinds that have rows.
                dataRows = temp.Select("MuhurtaType=" + p1, "SrNo ASC");
                for (int i = 0; i < dataRows.Length; i++)
                {
                    // at starts at 0, so the first row of each kind with rows triggers that kind's
                    // heading. The heading takes its own slot without consuming the table row,
                    // which is still drawn further down in the same pass.
                    if (at != Convert.ToInt32(dataRows[i]["MuhurtaType"]))
                    {
                        at = Convert.ToInt32(dataRows[i]["MuhurtaType"]);
                        rowborder = new Border();
                        rowborder.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                        rowborder.BorderBrush = Brushes.Black;
                        rowborder.Background = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                        rowborder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        tb = new TextBlock(); tb.FontSize = SmallFontSize2; tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        tb.FontFamily = Fonts.HindiFont; tb.FontWeight = FontWeights.Bold;
                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        tb.Text = arrTemp[at - 1].ToString();
                        rowborder.Child = tb;
                        Grid.SetColumn(rowborder, 0); Grid.SetRow(rowborder, y); Grid.SetColumnSpan(rowborder, 3);

                        // Heading rows are fixed at 16 units. Rows without a set height share what
                        // is left of the block.
                        rowRiseSet.RowDefinitions[y].Height = new GridLength(16d * ScaleY);
                        rowRiseSet.Children.Add(rowborder);
                        // Once the block's rows are used up, it is added to the grid. The next
                        // block is prepared in column x with hNew[y1] rows, as long as x is still
                        // inside the page.
                        y++; if (y >= x1)
                        {
                            y = 0; x++; y1++; grid.Children.Add(rowRiseSet);
                            if (x < rs)
                            {
                                rowRiseSet = new Grid();
                                cc = new ColumnDefinition();
                                cc.Width = new GridLength(25d * ScaleX);
                                rowRiseSet.ColumnDefinitions.Add(cc);
                                cc = new ColumnDefinition();
                                cc.Width = new GridLength(25d * ScaleX);
                                rowRiseSet.ColumnDefinitions.Add(cc);
                                cc = new ColumnDefinition();
                                cc.Width = new GridLength((Convert.ToInt32(cg1[0]) - 50) * ScaleX);
                                rowRiseSet.ColumnDefinitions.Add(cc);
                                x1 = Convert.ToInt32(hNew[y1]);
                                for (int l = 0; l < x1; l++)
                                {
                                    rowRiseSet.RowDefinitions.Add(new RowDefinition());
                                }
                                Grid.SetRow(rowRiseSet, x0i);
                                Grid.SetColumn(rowRiseSet, x);
                            }
                            // The page is full when x reaches rs, or when MaxCols blocks are done
                            // on page RowCount. Because hNew sums to the slot count, the last row
                            // of the last kind fills the last block exactly. These two checks are
                            // the only places where a page is closed and added.
                            if (x == rs || (a == RowCount && x == MaxCols))
                            {
                                vSe1 = new Border();
                                vSe1.BorderThickness = new Thickness(0, 0, 0, 1); vSe1.CornerRadius = new CornerRadius(cornerRadius);
                                vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                                // Lines at the top and bottom of the header row and under the
                                // block row, each starting at ctr2 and spanning x columns.
                                Grid.SetRow(vSe1, 2); Grid.SetColumn(vSe1, ctr2);
                                Grid.SetColumnSpan(vSe1, x);
                                grid.Children.Add(vSe1);
                                vSe1 = new Border();
                                vSe1.BorderThickness = new Thickness(0, 0, 0, 1); vSe1.CornerRadius = new CornerRadius(cornerRadius);
                                vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                Grid.SetRow(vSe1, 2); Grid.SetColumn(vSe1, ctr2);
                                Grid.SetColumnSpan(vSe1, x);
                                grid.Children.Add(vSe1);
                                vSe1 = new Border();
                                vSe1.BorderThickness = new Thickness(0, 0, 0, 1); vSe1.CornerRadius = new CornerRadius(cornerRadius);
                                vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                Grid.SetRow(vSe1, x0i); Grid.SetColumn(vSe1, ctr2);
                                Grid.SetColumnSpan(vSe1, x);
                                grid.Children.Add(vSe1);
                                // Right-edge separators for each used column except the last one.
                                // They cover the header row and the block row, since x0i - 1 is 2
                                // while x0i is 3.
                                for (int v = ctr2; v < x - 1; v++)
                                {
                                    vSe1 = new Border();
                                    vSe1.BorderThickness = new Thickness(1, 0, 0, 0);
                                    vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                    vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(vSe1, 2); Grid.SetColumn(vSe1, v);
                                    Grid.SetRowSpan(vSe1, x0i - 1);
                                    grid.Children.Add(vSe1);
                                }
                                // Without an outer border, vertical lines are drawn on the right
                                // of the last used column and on the left of the first, spanning
                                // x0i + 1 rows.
                                if (!hasOuterBorder)
                                {
                                    vSe1 = new Border();
                                    vSe1.BorderThickness = new Thickness(1, 0, 0, 0);
                                    vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                    vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(vSe1, 2); Grid.SetColumn(vSe1, x - 1);
                                    Grid.SetRowSpan(vSe1, x0i + 1);
                                    grid.Children.Add(vSe1);
                                    vSe1 = new Border();
                                    vSe1.BorderThickness = new Thickness(1, 0, 0, 0);
                                    vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(vSe1, 2); Grid.SetColumn(vSe1, ctr2);
                                    Grid.SetRowSpan(vSe1, x0i + 1);
                                    grid.Children.Add(vSe1);
                                }
                                // Only the first page gets a note row under the blocks, with
                                // segment 0 of PrnMuhurtaRptNote and a bottom line.
                                if (a == 1)
                                {
                                    grid.RowDefinitions.Add(new RowDefinition()); x0i++; grid.RowDefinitions[x0i].Height = new GridLength(16d * ScaleY);
                                    tb = new TextBlock(); tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); tb.FontWeight = FontWeights.Bold;
                                    tb.Margin = new Thickness(10, 0, 0, 0);
                                    Grid.SetRow(tb, x0i); Grid.SetColumn(tb, ctr2); Grid.SetColumnSpan(tb, x);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    run = new Run(); run.FontFamily = Fonts.HindiFont; run.FontSize = SmallFontSize2;
                                    s1 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRptNote"), ref LanguageResources)[0];
                                    run.Text = s1;
                                    tb.Inlines.Add(run);
                                    grid.Children.Add(tb);

                                    vSe1 = new Border();
                                    vSe1.BorderThickness = new Thickness(0, 0, 0, 1); vSe1.CornerRadius = new CornerRadius(cornerRadius);
                                    vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                    vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                    Grid.SetRow(vSe1, x0i); Grid.SetColumn(vSe1, ctr2);
                                    Grid.SetColumnSpan(vSe1, x);
                                    grid.Children.Add(vSe1);
                                }
                                // The grid is wrapped in a border that is outlined only when
                                // hasOuterBorder is set. It is then placed in the Viewbox and the
                                // margin grid and added to Page.
                                vSe2 = new Border();
                                if (hasOuterBorder)
                                {
                                    vSe2.BorderThickness = new Thickness(1, 1, 1, 1); vSe2.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    vSe2.CornerRadius = new CornerRadius(cornerRadius);
                                }
                                vSe2.Child = grid;
                                viewbox.Child = vSe2;
                                sni.Children.Add(viewbox); Page.Children.Add(sni);
                                // A new page is started only while kinds or rows remain. Otherwise the
                                // finished page is left as the last one.
                                if (p1 < currMaxRow || i < dataRows.Length)
                                {
                                    // In page-limited mode, reaching MaxPages returns from the
                                    // whole method at once. The remaining rows are dropped and the
                                    // ActiveSet reset at the end is not reached. Otherwise only
                                    // PageNumber2 advances. In normal mode the page goes to
                                    // AddCurrentPage, and a label PageLabelPrefix-[n] is stored
                                    // under the new PageNumber.
                                    if (isPageLimited)
                                    {
                                        if (MaxPages == PageNumber2) return;
                                        PageNumber2++;
                                    }
                                    else
                                    {
                                        PageNumber++; AddCurrentPage(); PageNumber2++;
                                        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                    }
                                    // a counts pages. The new page is rebuilt like the first one,
                                    // with the title rows, the header row and the block row.
                                    a++;
                                    StartPage();
                                    BaseOffset = 0;
                                    ApplyPageSize(pageWidth, pageHeight);
                                    grid = new Grid(); grid.Width = pageWidth * WidthScale; grid.Height = pageHeight * HeightScale;

                                    for (int z = 0; z < rs; z++)
                                    {
                                        cc = new ColumnDefinition();
                                        cc.Width = new GridLength(Convert.ToInt32(cg1[z]) * ScaleX);
                                        grid.ColumnDefinitions.Add(cc);
                                    }

                                    sni = new Grid(); sni.RowDefinitions.Add(new RowDefinition()); sni.ColumnDefinitions.Add(new ColumnDefinition());
                                    viewbox = new Viewbox(); sni.Margin = new Thickness(thick, fortop, right, bottom);
                                    sni.Width = pageWidth * WidthScale; sni.Height = pageHeight * HeightScale; sni.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                    Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0); viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                                    x0i = -1; grid.RowDefinitions.Add(new RowDefinition()); x0i++; grid.RowDefinitions[0].Height = new GridLength(18d * ScaleY);
                                    grid.RowDefinitions.Add(new RowDefinition()); x0i++; grid.RowDefinitions[1].Height = new GridLength(18d * ScaleY);

                                    s1 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];
                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        tb = new TextBlock(); tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                        Grid.SetRow(tb, x0i - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, rs);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); run.FontWeight = FontWeights.Bold;
                                        run.Text = s1; tb.Inlines.Add(run);
                                        run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                        run.Text = "  " + StartDate.Year + " " + Separator + " " + EndDate.Year + separatorText + " ";
                                        run.FontWeight = FontWeights.Bold;
                                        tb.Inlines.Add(run);
                                        if (GlobalFunction.MaleSet.City == "Delhi")
                                        {
                                            run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); run.FontWeight = FontWeights.Bold;
                                            run.Text = "fnYyh";
                                            tb.Inlines.Add(run);
                                        }
                                        else if (GlobalFunction.MaleSet.City == "Ujjain")
                                        {
                                            run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); run.FontWeight = FontWeights.Bold;
                                            run.Text = "mTtSu";
                                            tb.Inlines.Add(run);
                                        }
                                        else
                                        {
                                            run = new Run(); run.FontSize = TitleFontSize - 4; run.FontFamily = Fonts.EnglishFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                            run.Text = GlobalFunction.MaleSet.City; run.FontWeight = FontWeights.Bold;
                                            tb.Inlines.Add(run);
                                        }
                                        grid.Children.Add(tb);
                                    }
                                    else
                                    {
                                        tb = new TextBlock(); tb.FontSize = TitleFontSize; tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                        tb.FontFamily = Fonts.EnglishFont; tb.FontWeight = FontWeights.Bold;
                                        Grid.SetRow(tb, x0i - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, rs);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = s1 + " - " + StartDate.Year + " - " + EndDate.Year + ", " + GlobalFunction.MaleSet.City + ""; grid.Children.Add(tb);
                                    }

                                    grid.RowDefinitions.Add(new RowDefinition()); x0i++; grid.RowDefinitions[2].Height = new GridLength(16d * ScaleY);
                                    // Pages after the first start at column 0 and use all ColCount
                                    // columns, except page RowCount, which uses MaxCols. Headers
                                    // are drawn only for these columns.
                                    x = ColCount; ctr2 = 0;
                                    if (a == RowCount)
                                    {
                                        x = MaxCols;
                                    }
                                    for (int w = ctr2; w < x; w++)
                                    {
                                        stkRiseSet = new StackPanel(); stkRiseSet.Orientation = System.Windows.Controls.Orientation.Horizontal;
                                        stkRiseSet.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                        Grid.SetRow(stkRiseSet, x0i); Grid.SetColumn(stkRiseSet, w);
                                        for (int i1 = 0; i1 < Latitudes.Length; i1++)
                                        {
                                            tb = new TextBlock(); tb.FontSize = TitleFontSize2; tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                            tb.FontFamily = Fonts.HindiFont; tb.FontWeight = FontWeights.Bold;
                                            tb.Margin = new Thickness(6, 0, 0, 0);
                                            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                            tb.Text = Latitudes[i1] + "       "; stkRiseSet.Children.Add(tb);
                                        }
                                        grid.Children.Add(stkRiseSet);
                                    }
                                    grid.RowDefinitions.Add(new RowDefinition());
                                    x0i++;
                                    rowRiseSet = new Grid();
                                    cc = new ColumnDefinition();
                                    cc.Width = new GridLength(25d * ScaleX);
                                    rowRiseSet.ColumnDefinitions.Add(cc);
                                    cc = new ColumnDefinition();
                                    cc.Width = new GridLength(25d * ScaleX);
                                    rowRiseSet.ColumnDefinitions.Add(cc);
                                    cc = new ColumnDefinition();
                                    cc.Width = new GridLength((Convert.ToInt32(cg1[0]) - 50) * ScaleX);
                                    rowRiseSet.ColumnDefinitions.Add(cc);
                                    // y1 is never reset, so the new page's first block takes the
                                    // next size in hNew.
                                    x1 = Convert.ToInt32(hNew[y1]);
                                    for (int l = 0; l < x1; l++)
                                    {
                                        rowRiseSet.RowDefinitions.Add(new RowDefinition());
                                    }
                                    Grid.SetRow(rowRiseSet, x0i);
                                    Grid.SetColumn(rowRiseSet, 0);
                                    // x and ctr2 go back to 0, so block placement restarts at the
                                    // page's left edge.
                                    x = 0; ctr2 = x;
                                }
                            }
                        }
                    }
                    // A month change means row i is a month heading row from the first pass. The
                    // heading shows the name for MonthNo and the Year of row i + 1, the first span
                    // row after it. That row exists because a heading was added only ahead of at
                    // least one span row of the same kind.
                    if (tithiCurm != Convert.ToInt32(dataRows[i]["MonthNo"]))
                    {
                        tithiCurm = Convert.ToInt32(dataRows[i]["MonthNo"]);
                        rowborder = new Border();
                        rowborder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        rowborder.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                        rowborder.BorderBrush = Brushes.Black;
                        // For kind 1 the month heading is highlighted when its first day lies in
                        // the d1 to d2 range. d3 is built from the next row, using its Date as the
                        // day of the month and tithiCurm as the month.
                        if (p1 == 1)
                        {
                            if (dataRows[i + 1]["Date"].ToString() != "")
                                d3 = new DateTime(Convert.ToInt32(dataRows[i + 1]["Year"]), tithiCurm,
                            Convert.ToInt32(dataRows[i + 1]["Date"]));
                            if (d1.CompareTo(d3) <= 0)
                            {
                                if (d2.CompareTo(d3) >= 0)
                                {
                                    rowborder.Background = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                                }
                            }
                        }
                        tb = new TextBlock(); tb.FontSize = SmallFontSize2; tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        tb.FontFamily = Fonts.HindiFont; tb.FontWeight = FontWeights.Bold;
                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        tb.Text = monthNames[tithiCurm - 1] + separatorText + " " + dataRows[i + 1]["Year"].ToString();
                        rowborder.Child = tb;
                        Grid.SetColumn(rowborder, 0); Grid.SetRow(rowborder, y); Grid.SetColumnSpan(rowborder, 3);
                        rowRiseSet.RowDefinitions[y].Height = new GridLength(16d * ScaleY);
                        rowRiseSet.Children.Add(rowborder);

                    }
                    else
                    {
                        // A span row fills three cells of block row y: the date, the day name and
                        // the time. For kind 1, each cell is highlighted separately by the same d1
                        // to d2 test.
                        vSe1 = new Border();

                        if (p1 == 1)
                        {
                            // When Date is empty, the row is a further span of the same day. d3
                            // then keeps the value set for that day, so every span of a day shares
                            // its highlight.
                            if (dataRows[i]["Date"].ToString() != "")
                                d3 = new DateTime(Convert.ToInt32(dataRows[i]["Year"]), tithiCurm,
                                    Convert.ToInt32(dataRows[i]["Date"]));
                            if (d1.CompareTo(d3) <= 0)
                            {
                                if (d2.CompareTo(d3) >= 0)
                                {
                                    vSe1.Background = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                                }
                            }
                        }
                        vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                        tb.Margin = new Thickness(0, 0, 5, 0);
                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        run = new Run();
                        // Date is empty on a day's later spans, so only the first span shows the
                        // day number.
                        run.Text = dataRows[i]["Date"].ToString();
                        run.FontFamily = Fonts.EnglishFont; run.FontSize = CellFontSize;
                        tb.Inlines.Add(run);
                        vSe1.Child = tb;
                        Grid.SetColumn(vSe1, 0); Grid.SetRow(vSe1, y);
                        rowRiseSet.Children.Add(vSe1);

                        vSe1 = new Border();
                        vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                        if (p1 == 1)
                        {
                            if (dataRows[i]["Date"].ToString() != "")
                                d3 = new DateTime(Convert.ToInt32(dataRows[i]["Year"]), tithiCurm,
                                    Convert.ToInt32(dataRows[i]["Date"]));
                            if (d1.CompareTo(d3) <= 0)
                            {
                                if (d2.CompareTo(d3) >= 0)
                                {
                                    vSe1.Background = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                                }
                            }
                        }
                        tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                        tb.FontFamily = Fonts.HindiFont; tb.FontSize = SmallFontSize2;
                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The stored Day value is used as an index into dayNames and must lie
                        // within that array.
                        tb.Text = dayNames[Convert.ToInt32(dataRows[i]["Day"])];
                        vSe1.Child = tb;
                        Grid.SetColumn(vSe1, 1); Grid.SetRow(vSe1, y); rowRiseSet.Children.Add(vSe1);


                        vSe1 = new Border();
                        vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                        if (p1 == 1)
                        {
                            if (dataRows[i]["Date"].ToString() != "")
                                d3 = new DateTime(Convert.ToInt32(dataRows[i]["Year"]), tithiCurm,
                                    Convert.ToInt32(dataRows[i]["Date"]));
                            if (d1.CompareTo(d3) <= 0)
                            {
                                if (d2.CompareTo(d3) >= 0)
                                {
                                    vSe1.Background = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                                }
                            }
                        }

                        tb = new TextBlock();
                        tb.FontSize = CellFontSize;
                        tb.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                        tb.FontFamily = Fonts.EnglishFont;
                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // Time is the "start - end" text built in the first pass.
                        tb.Text = dataRows[i]["Time"].ToString();
                        vSe1.Child = tb;
                        Grid.SetColumn(vSe1, 2); Grid.SetRow(vSe1, y); rowRiseSet.Children.Add(vSe1);
                    }
                    // Each table row, heading or span, takes one slot here. The block and page
                    // closing that follows mirrors the one after a kind heading.
                    y++; if (y >= x1)
                    {
                        y = 0; x++; y1++; grid.Children.Add(rowRiseSet);
                        if (x < rs)
                        {
                            rowRiseSet = new Grid();
                            cc = new ColumnDefinition();
                            cc.Width = new GridLength(25d * ScaleX);
                            rowRiseSet.ColumnDefinitions.Add(cc);
                            cc = new ColumnDefinition();
                            cc.Width = new GridLength(25d * ScaleX);
                            rowRiseSet.ColumnDefinitions.Add(cc);
                            cc = new ColumnDefinition();
                            cc.Width = new GridLength((Convert.ToInt32(cg1[0]) - 50) * ScaleX);
                            rowRiseSet.ColumnDefinitions.Add(cc);
                            x1 = Convert.ToInt32(hNew[y1]);
                            for (int l = 0; l < x1; l++)
                            {
                                rowRiseSet.RowDefinitions.Add(new RowDefinition());
                            }
                            Grid.SetRow(rowRiseSet, x0i);
                            Grid.SetColumn(rowRiseSet, x);
                        }
                        if (x == rs || (a == RowCount && x == MaxCols))
                        {
                            vSe1 = new Border();
                            vSe1.BorderThickness = new Thickness(0, 0, 0, 1); vSe1.CornerRadius = new CornerRadius(cornerRadius);
                            vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                            vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                            vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                            Grid.SetRow(vSe1, 2); Grid.SetColumn(vSe1, ctr2);
                            Grid.SetColumnSpan(vSe1, x);
                            grid.Children.Add(vSe1);
                            vSe1 = new Border();
                            vSe1.BorderThickness = new Thickness(0, 0, 0, 1); vSe1.CornerRadius = new CornerRadius(cornerRadius);
                            vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                            vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                            vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            Grid.SetRow(vSe1, 2); Grid.SetColumn(vSe1, ctr2);
                            Grid.SetColumnSpan(vSe1, x);
                            grid.Children.Add(vSe1);
                            vSe1 = new Border();
                            vSe1.BorderThickness = new Thickness(0, 0, 0, 1); vSe1.CornerRadius = new CornerRadius(cornerRadius);
                            vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                            vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                            vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            Grid.SetRow(vSe1, x0i); Grid.SetColumn(vSe1, ctr2);
                            Grid.SetColumnSpan(vSe1, x);
                            grid.Children.Add(vSe1);
                            for (int v = ctr2; v < x - 1; v++)
                            {
                                vSe1 = new Border();
                                vSe1.BorderThickness = new Thickness(1, 0, 0, 0);
                                vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                Grid.SetRow(vSe1, 2); Grid.SetColumn(vSe1, v);
                                Grid.SetRowSpan(vSe1, x0i - 1);
                                grid.Children.Add(vSe1);
                            }
                            if (!hasOuterBorder)
                            {
                                vSe1 = new Border();
                                vSe1.BorderThickness = new Thickness(1, 0, 0, 0);
                                vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                Grid.SetRow(vSe1, 2); Grid.SetColumn(vSe1, x - 1);
                                Grid.SetRowSpan(vSe1, x0i + 1);
                                grid.Children.Add(vSe1);
                                vSe1 = new Border();
                                vSe1.BorderThickness = new Thickness(1, 0, 0, 0);
                                vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                Grid.SetRow(vSe1, 2); Grid.SetColumn(vSe1, ctr2);
                                Grid.SetRowSpan(vSe1, x0i + 1);
                                grid.Children.Add(vSe1);
                            }
                            if (a == 1)
                            {
                                grid.RowDefinitions.Add(new RowDefinition()); x0i++; grid.RowDefinitions[x0i].Height = new GridLength(16d * ScaleY);
                                tb = new TextBlock();
                                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                tb.FontWeight = FontWeights.Bold;
                                tb.Margin = new Thickness(10, 0, 0, 0);
                                Grid.SetRow(tb, x0i); Grid.SetColumn(tb, ctr2); Grid.SetColumnSpan(tb, x);
                                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                run = new Run(); run.FontFamily = Fonts.HindiFont; run.FontSize = SmallFontSize2;
                                s1 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRptNote"), ref LanguageResources)[0];
                                run.Text = s1;
                                tb.Inlines.Add(run);
                                grid.Children.Add(tb);
                                vSe1 = new Border();
                                vSe1.BorderThickness = new Thickness(0, 0, 0, 1); vSe1.CornerRadius = new CornerRadius(cornerRadius);
                                vSe1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                vSe1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                vSe1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                Grid.SetRow(vSe1, x0i); Grid.SetColumn(vSe1, ctr2); Grid.SetColumnSpan(vSe1, x);
                                grid.Children.Add(vSe1);
                            }

                            vSe2 = new Border();
                            if (hasOuterBorder)
                            {
                                vSe2.BorderThickness = new Thickness(1, 1, 1, 1); vSe2.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                vSe2.CornerRadius = new CornerRadius(cornerRadius);
                            }
                            vSe2.Child = grid;
                            viewbox.Child = vSe2;
                            sni.Children.Add(viewbox); Page.Children.Add(sni);

                            // A new page follows unless this row is the last row of the last kind,
                            // that is, p1 is 14 and i is the final index.
                            if (p1 < currMaxRow || i < dataRows.Length - 1)
                            {
                                if (isPageLimited)
                                {
                                    // The page just closed is already in Page when this return is
                                    // taken, so it stays as the last page shown.
                                    if (MaxPages == PageNumber2) return;
                                    PageNumber2++;
                                }
                                else
                                {
                                    PageNumber++; AddCurrentPage(); PageNumber2++;
                                    PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                }
                                a++;
                                StartPage();
                                BaseOffset = 0;
                                ApplyPageSize(pageWidth, pageHeight);
                                grid = new Grid(); grid.Width = pageWidth * WidthScale; grid.Height = pageHeight * HeightScale;
                                for (int z = 0; z < rs; z++)
                                {
                                    cc = new ColumnDefinition();
                                    cc.Width = new GridLength(Convert.ToInt32(cg1[z]) * ScaleX);
                                    grid.ColumnDefinitions.Add(cc);
                                }
                                sni = new Grid(); sni.RowDefinitions.Add(new RowDefinition()); sni.ColumnDefinitions.Add(new ColumnDefinition());
                                viewbox = new Viewbox(); sni.Margin = new Thickness(thick, fortop, right, bottom);
                                sni.Width = pageWidth * WidthScale; sni.Height = pageHeight * HeightScale; sni.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0); viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                                x0i = -1; grid.RowDefinitions.Add(new RowDefinition()); x0i++; grid.RowDefinitions[0].Height = new GridLength(18d * ScaleY);
                                grid.RowDefinitions.Add(new RowDefinition()); x0i++; grid.RowDefinitions[1].Height = new GridLength(18d * ScaleY);

                                s1 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];
                                if (ChartType != 0 && ChartType != 11)
                                {
                                    tb = new TextBlock(); tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                    Grid.SetRow(tb, x0i - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0);
                                    Grid.SetColumnSpan(tb, rs);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); run.FontWeight = FontWeights.Bold;
                                    run.Text = s1; tb.Inlines.Add(run);
                                    run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                    run.Text = "  " + StartDate.Year + " " + Separator + " " + EndDate.Year + separatorText + " ";
                                    run.FontWeight = FontWeights.Bold;
                                    tb.Inlines.Add(run);
                                    if (GlobalFunction.MaleSet.City == "Delhi")
                                    {
                                        run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); run.FontWeight = FontWeights.Bold;
                                        run.Text = "fnYyh";
                                        tb.Inlines.Add(run);
                                    }
                                    else if (GlobalFunction.MaleSet.City == "Ujjain")
                                    {
                                        run = new Run(); run.FontSize = TitleFontSize; run.FontFamily = Fonts.HindiFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor); run.FontWeight = FontWeights.Bold;
                                        run.Text = "mTtSu";
                                        tb.Inlines.Add(run);
                                    }
                                    else
                                    {
                                        run = new Run(); run.FontSize = TitleFontSize - 4; run.FontFamily = Fonts.EnglishFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                        run.Text = GlobalFunction.MaleSet.City; run.FontWeight = FontWeights.Bold;
                                        tb.Inlines.Add(run);
                                    }
                                    grid.Children.Add(tb);
                                }
                                else
                                {
                                    tb = new TextBlock(); tb.FontSize = TitleFontSize; tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                    tb.FontFamily = Fonts.EnglishFont; tb.FontWeight = FontWeights.Bold;
                                    Grid.SetRow(tb, x0i - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, rs);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    tb.Text = s1 + " - " + StartDate.Year + " - " + EndDate.Year + ", " + GlobalFunction.MaleSet.City + ""; grid.Children.Add(tb);
                                }
                                grid.RowDefinitions.Add(new RowDefinition()); x0i++; grid.RowDefinitions[2].Height = new GridLength(16d * ScaleY);
                                // From here the new page is set up exactly as after a kind
                                // heading. It uses columns 0 to ColCount - 1, or only MaxCols
                                // columns on page RowCount.
                                x = ColCount; ctr2 = 0;
                                if (a == RowCount)
                                {
                                    x = MaxCols;
                                }
                                for (int w = ctr2; w < x; w++)
                                {
                                    stkRiseSet = new StackPanel(); stkRiseSet.Orientation = System.Windows.Controls.Orientation.Horizontal;
                                    stkRiseSet.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(stkRiseSet, x0i); Grid.SetColumn(stkRiseSet, w);
                                    for (int i1 = 0; i1 < Latitudes.Length; i1++)
                                    {
                                        tb = new TextBlock(); tb.FontSize = TitleFontSize2; tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                        tb.FontFamily = Fonts.HindiFont; tb.FontWeight = FontWeights.Bold;
                                        tb.Margin = new Thickness(6, 0, 0, 0);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = Latitudes[i1] + "       "; stkRiseSet.Children.Add(tb);
                                    }
                                    grid.Children.Add(stkRiseSet);
                                }
                                grid.RowDefinitions.Add(new RowDefinition());
                                x0i++;
                                rowRiseSet = new Grid();
                                cc = new ColumnDefinition();
                                cc.Width = new GridLength(25d * ScaleX);
                                rowRiseSet.ColumnDefinitions.Add(cc);
                                cc = new ColumnDefinition();
                                cc.Width = new GridLength(25d * ScaleX);
                                rowRiseSet.ColumnDefinitions.Add(cc);
                                cc = new ColumnDefinition();
                                cc.Width = new GridLength((Convert.ToInt32(cg1[0]) - 50) * ScaleX);
                                rowRiseSet.ColumnDefinitions.Add(cc);
                                // The next block size continues from hNew[y1].
                                x1 = Convert.ToInt32(hNew[y1]);
                                for (int l = 0; l < x1; l++)
                                {
                                    rowRiseSet.RowDefinitions.Add(new RowDefinition());
                                }
                                Grid.SetRow(rowRiseSet, x0i);
                                Grid.SetColumn(rowRiseSet, 0);
                                x = 0; ctr2 = x;
                            }
                        }
                    }
                }
            }
            // Clears GlobalFunction.ActiveSet after every kind has been laid out. The MaxPages
            // returns above leave it as it is.
            GlobalFunction.ActiveSet = null;
        }
    }
}

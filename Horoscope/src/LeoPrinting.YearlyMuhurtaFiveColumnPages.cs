/*
 * Builds a yearly report of time windows for 13 muhurta types, laid out on pages of five
 * side-by-side columns. For each type, a first pass builds a request from the place, the date
 * range and the from/to label indices read from MuhurthaAccess, and sends it to ParseInputSet. It
 * then merges each date's flagged time rows into "start - end" windows stored in dtDay, with a
 * month header row before each new month. The total slot count sets how many slots each column of
 * each page holds. A second pass fills those slots from dtDay in order and attaches each page to
 * Page once its fifth column fills.
 */
using DallaRa;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using System.Windows.Ink;
using System.Management;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// The margins and page size feed ComputeScale, GetScaledLeft and GetScaledTop, and
        /// pageWidth and pageHeight also size every page grid. The work runs in two passes over the
        /// same dtDay table: the first fills it type by type, the second turns it into pages. The
        /// variables i, monthNo and rpti are shared by both passes and are reset where the second
        /// pass needs a fresh start.
        /// </summary>
        private void BuildMuhurtaReport2(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double pageWidth, double pageHeight)
        {
            // Returns before any query runs or any page is started, so nothing is added to Page
            // and ActiveSet is left as it was.
            if (IsDisabled == true)
            {
                return;
            }

            // dtDay gets one row per printed slot except the type headings. A row is either a
            // month header (Vaar 0, empty Date and Time) or one time window. SrNo keeps insertion
            // order across all types, and the second pass sorts by it.
            System.Data.DataTable dtDay = new System.Data.DataTable();
            // AddRange appends the columns in array order, so the seven columns keep the positions
            // given in arr1.
            System.Data.DataColumnCollection cols = dtDay.Columns;
            System.Data.DataColumn[] arr1 = new System.Data.DataColumn[7];
            arr1[0] = new System.Data.DataColumn("SrNo", typeof(int));
            arr1[1] = new System.Data.DataColumn("MuhurtaType", typeof(int));
            arr1[2] = new System.Data.DataColumn("Year", typeof(int));
            arr1[3] = new System.Data.DataColumn("MonthNo", typeof(int));
            // Vaar holds a weekday number that later indexes WeekdayNames. Month header rows store
            // 0 here, and the second pass never reads it for them.
            arr1[4] = new System.Data.DataColumn("Vaar", typeof(int));
            // Date holds only the day text. It is empty for a day's second and later windows,
            // which leaves the printed date cell blank and keeps the day used for shading
            // unchanged.
            arr1[5] = new System.Data.DataColumn("Date", typeof(string));
            arr1[6] = new System.Data.DataColumn("Time", typeof(string));
            cols.AddRange(arr1);

            string strSQL = "";
            int i = 0;
            // Counts the types that produced at least one row. After the first pass it is added to
            // i so the slot total includes one heading per such type.
            int iPNote = 0;
            // fromIndex and toIndex are declared outside the type loop. A stored label with no
            // match in the arrays below therefore keeps the index found for the previous type, or
            // 0 for the first type.
            byte fromIndex = 0;
            byte toIndex = 0;
            // strMuhurat is rebuilt from its prefix for every type, so nothing from the previous
            // type's request carries over except through fromIndex and toIndex.
            string strMuhurat = "";
            bool bCond;
            bool bCond1;
            string strDate = "";
            string strTime = "";
            // dtRow parses each candidate date so its month and year can drive the month header
            // check and fill the Year and MonthNo columns.
            DallaRa.DtType dtRow = new DallaRa.DtType();
            int monthNo = 0;
            // catI is the MuhurthaAccess category and also the second field of the request; subI
            // is the sub index chosen per type below.
            int catI = 0;
            int subI = 0;
            // rpti is the type number, 1 to 13, in both passes. It is stored as MuhurtaType and
            // later selects the heading text.
            int rpti;
            // Latitude, longitude and zone of the selected place as three comma-separated fields,
            // each converted by LatLongToStrMuhurat. They are inserted unchanged into every type's
            // request.
            string strAsm = DallaRa.GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + DallaRa.GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() +
                "," + DallaRa.GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();
            // Labels for the end of a window; the request carries the position of the matched
            // label, not the label. "SS-8" is 0, "SS" is 8, "SS+8" is 16 and "SR" is 25.
            string[] toTimes = new string[] { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6",
                "SS+7", "SS+8","SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR"
            };

            // Labels for the start of a window, in a different order from toTimes: "SR" gives 0,
            // "SR+2" gives 2 and "SS-8" gives 9. Both arrays hold 26 labels, so any index fits in
            // a byte.
            string[] fromTimes = new string[] { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6",
                "SR+7", "SR+8","SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6",
                "SS+7", "SS+8"
            };

            strSQL = "Select * from PanchangHouseMuhurat where Year=" + StartYear + " order by SNo";
            DallaRa.DBModule.GetDataTable(strSQL, "LeoMaster", true);
            // All thirteen types share category 20; only the sub index differs between them.
            catI = 20;
            // First pass: one request and one scan of dateTable per type, rpti running from 1 to
            // 13 in the same order the second pass later uses.
            for (rpti = 1; rpti <= 13; rpti++)
            {
                // Types map to sub indices one to one, except that type 2 uses sub index 14 and
                // types 6 and 7 use 7 and 6. Each branch builds the same prefix: "0", category,
                // sub index, the place fields, "0", start date and end date, each followed by a
                // comma. Example: type 1 starts "0,20,1,".
                if (rpti == 1)
                {
                    subI = 1;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 2)
                {
                    // Type 2 asks for sub index 14, so its request starts "0,20,14,".
                    subI = 14;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 3)
                {
                    subI = 3;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 4)
                {
                    subI = 4;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 5)
                {
                    subI = 5;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 6)
                {
                    // Type 6 requests sub index 7 while type 7 below requests 6, so the two swap
                    // their sub indices while keeping their own type numbers in dtDay.
                    subI = 7;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 7)
                {
                    subI = 6;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 8)
                {
                    // From type 8 through type 13 the sub index equals the type number again.
                    subI = 8;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 9)
                {
                    subI = 9;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 10)
                {
                    subI = 10;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 11)
                {
                    subI = 11;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 12)
                {
                    subI = 12;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (rpti == 13)
                {
                    subI = 13;
                    strMuhurat = "0," + catI + "," + subI + "," + strAsm + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }

                // Reads the start and end labels configured for this category and sub index. Only
                // the first returned row is read, so the table must hold at least one matching row
                // or Rows[0] throws.
                strSQL = "Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + catI + " and SubIndex=" + subI;
                DataTable dt = DallaRa.DBModule.GetDataTable(strSQL, "LeoMaster", true);
                // Turns the FromTime label into its position in fromTimes by exact string
                // comparison, stopping at the first match. Example: "SS" gives 17 and "SR+8" gives
                // 8.
                for (int fromI = 0; fromI < fromTimes.Length; fromI++)
                {
                    // The stored label must equal an array entry exactly, case and spaces
                    // included. Otherwise the loop ends without assigning anything.
                    if (dt.Rows[0]["FromTime"].ToString() == fromTimes[fromI])
                    {
                        fromIndex = (byte)fromI;
                        break;
                    }
                }
                // The same lookup for ToTime runs over toTimes, whose order differs. Example:
                // "SS+1" gives 9 and "SR-1" gives 24.
                for (int toI = 0; toI < toTimes.Length; toI++)
                {
                    if (dt.Rows[0]["ToTime"].ToString() == toTimes[toI])
                    {
                        toIndex = (byte)toI;
                        break;
                    }
                }
                // Appends the two indices as the next two request fields. Example: FromTime "SR"
                // and ToTime "SS" append "0,8,".
                strMuhurat = strMuhurat + fromIndex + "," + toIndex + ",";
                // Closes the request with a run of fixed fields, the selected city between "##"
                // markers and a trailing "S". Between types only the sub index and the two indices
                // change.
                strMuhurat = strMuhurat + "-1,-1,0,-1,-1,1,0,0,Ind.##" + DallaRa.GlobalFunction.MaleSet.City + "##S";
                // The finished request goes to ParseInputSet. The loop below then reads dateTable,
                // using column 0 as the date text and column 1 as the weekday number.
                ParseInputSet(strMuhurat);
                // monthNo restarts at 0 for each type, so the first date that yields a window
                // always gets a month header row, even when the previous type ended in the same
                // month.
                monthNo = 0;
                // One iteration per candidate date in dateTable. A date whose time table yields no
                // window adds no row at all.
                for (int j = 0; j < dateTable.Rows.Count; j++)
                {
                    strDate = dateTable.Rows[j][0].ToString();
                    // dtRow takes this date's month and year for the header check and the Year and
                    // MonthNo columns below.
                    dtRow.StrToDtType(strDate);

                    // bestTimeIndex and currentDateIndex are set for this date before CallFillTime
                    // runs. CallFillTime returns the date's time table and, through out
                    // parameters, timeBuffer, which is read with the same index as the table rows,
                    // and timeIndexes.
                    bestTimeIndex = 0;
                    currentDateIndex = j;
                    timeTable = muhurtaProcess.CallFillTime(currentDateIndex, out timeBuffer, out timeIndexes);
                    recordResult = muhurtaProcess.SetRecForMuArr((byte)2, currentDateIndex, 0);

                    // bCond marks an open window and bCond1 that it has an end time; they are set
                    // and cleared together. strTime holds the open window's start and strTime1 its
                    // latest end.
                    bCond = false;
                    bCond1 = false;
                    strTime = "";
                    strDate = "";
                    string strTime1 = "";
                    // alVal collects this date's finished windows as "start - end" strings, in
                    // table order.
                    System.Collections.ArrayList alVal = new System.Collections.ArrayList();
                    // Merges each run of rows flagged 0 into one window, from column 0 of the
                    // run's first row to column 1 of its last row. A row flagged 1 closes the run;
                    // any other flag neither extends nor closes it. Example: flags 1,0,0,1,0 over
                    // rows 6-7, 7-8, 8-9, 9-10 and 10-11 give "7 - 9" and "10 - 11".
                    for (int k = 0; k < timeTable.Rows.Count; k++)
                    {
                        // strDate is only scratch text in this loop; the day stored later is
                        // re-read from dateTable.
                        strDate = timeTable.Rows[k][0].ToString();
                        if (timeBuffer[k] == 0)
                        {
                            // The first flagged row of a run fixes the start. Its own end becomes
                            // the window's end until a later flagged row moves it.
                            if (bCond == false)
                            {
                                strTime = strDate;
                                bCond = true;
                                strDate = timeTable.Rows[k][1].ToString();
                                strTime1 = strDate;
                                bCond1 = true;
                            }
                            else
                            {
                                // Each further flagged row of the run moves the end to its column
                                // 1, while the start stays where the run began.
                                strDate = timeTable.Rows[k][1].ToString();
                                strTime1 = strDate;
                                bCond1 = true;
                            }
                        }
                        else if (timeBuffer[k] == 1)
                        {
                            // A row flagged 1 with no open run does nothing, so a stretch of 1s
                            // adds no windows.
                            if (bCond == true)
                            {
                                if (bCond1 == true)
                                {
                                    // Example: start "06:10" and end "07:45" are joined as "06:10
                                    // - 07:45" before the run is reset.
                                    strDate = strTime + " - " + strTime1;
                                    alVal.Add(strDate);
                                    bCond = false;
                                    bCond1 = false;
                                }
                            }
                        }
                        // On the last row an open run is also closed, so a window that reaches the
                        // end of the table is kept. The check comes after the flag tests, so a
                        // last row flagged 0 has already extended the end.
                        if (k == timeTable.Rows.Count - 1)
                        {
                            if (bCond == true)
                            {
                                if (bCond1 == true)
                                {
                                    strDate = strTime + " - " + strTime1;
                                    alVal.Add(strDate);
                                    bCond = false;
                                    bCond1 = false;
                                }
                            }
                        }

                    }
                    // Only dates with at least one window add rows. i counts every row added
                    // across all types and becomes SrNo.
                    if (alVal.Count > 0)
                    {
                        // A month header row goes in before the first window of each new month for
                        // this type. It carries MuhurtaType, Year and MonthNo so the second pass
                        // can label it.
                        if (dtRow.Month != monthNo)
                        {

                            // monthNo now tracks this header's month, so later dates in the same
                            // month add only window rows.
                            monthNo = dtRow.Month;
                            // Header rows take an SrNo too, one below their first window, so
                            // sorting by SrNo keeps each header directly above that window.
                            i = i + 1;
                            DataRow row = dtDay.NewRow();
                            row["SrNo"] = i;
                            row["MuhurtaType"] = rpti;
                            row["Year"] = dtRow.Year;
                            row["MonthNo"] = dtRow.Month;
                            row["Vaar"] = 0;
                            row["Date"] = "";
                            row["Time"] = "";
                            dtDay.Rows.Add(row);
                        }

                        // One row per window. Every row of a date carries the weekday; only the
                        // first carries the day, so the rest print with an empty date cell.
                        for (int j1 = 0; j1 < alVal.Count; j1++)
                        {
                            i = i + 1;
                            DataRow row = dtDay.NewRow();
                            row["SrNo"] = i;
                            row["MuhurtaType"] = rpti;
                            row["Year"] = dtRow.Year;
                            row["MonthNo"] = dtRow.Month;
                            // The weekday text from dateTable column 1 is assigned to an int
                            // column, so the DataRow converts it on assignment and it must be
                            // numeric text.
                            row["Vaar"] = dateTable.Rows[j][1].ToString();
                            if (j1 == 0)
                            {
                                // Keeps the text before the first '/', which the second pass
                                // parses as the day of the month. Example: "05/03/2024" stores
                                // "05".
                                row["Date"] = dateTable.Rows[j][0].ToString().Split('/')[0];
                            }
                            else
                            {
                                row["Date"] = "";
                            }
                            // The merged "start - end" text, printed unchanged in the third inner
                            // column.
                            row["Time"] = alVal[j1].ToString();
                            dtDay.Rows.Add(row);
                        }
                    }
                }
                // Counts the types that produced at least one row, to reserve a heading slot for
                // each in the layout.
                if (dtDay.Select("MuhurtaType=" + rpti).Length > 0)
                {
                    iPNote = iPNote + 1;
                }
            }
            // Adds one slot per type that produced rows, for the heading row the layout pass puts
            // above that type's first row.
            i = i + iPNote;
            // totalCnt keeps the slot total because i is reused as a scratch value when each page
            // is finished.
            int totalCnt = i;
            // dblChild is the slot count for each of the first pages, a quarter of all slots
            // rounded down, and temp1 is an even fifth of that per column. Example: 230 slots give
            // dblChild 57 and temp1 11.
            double dblChild = Math.Floor((float)i / 4f);
            double temp1 = Math.Floor((float)dblChild / 5);
            int iA = 0;
            int iB = 0;
            int iC = 0;
            int iD = 0;
            int iE = 0;
            // iForAll is the column span used for the horizontal rules and the note, covering all
            // five page columns.
            int iForAll = 5;
            // The remainder dblChild - 5 * temp1, from 0 to 4, adds one extra slot to the leftmost
            // columns in turn, so the five counts sum to dblChild. Example: 57 = 5 * 11 + 2 gives
            // iA and iB 12, and iC, iD and iE 11.
            if (dblChild == (temp1 * 5))
            {
                iA = (int)temp1;
                iE = (int)temp1;
                iD = (int)temp1;
                iC = (int)temp1;
                iB = (int)temp1;
            }
            else
            {
                iA = (int)temp1;
                iE = (int)temp1;
                iD = (int)temp1;
                iC = (int)temp1;
                iB = (int)temp1;
                if (dblChild - (temp1 * 5) > 0)
                {
                    iA = iA + 1;
                }
                if (dblChild - ((temp1 * 5) + 1) > 0)
                {
                    iB = iB + 1;
                }
                if (dblChild - ((temp1 * 5) + 2) > 0)
                {
                    iC = iC + 1;
                }
                if (dblChild - ((temp1 * 5) + 3) > 0)
                {
                    iD = iD + 1;
                }
                if (dblChild - ((temp1 * 5) + 4) > 0)
                {
                    iE = iE + 1;
                }
            }

            // Starts the first page. The order StartPage, BaseOffset reset, ComputeScale, then
            // scaled left and top margins is repeated at every page break. The right and bottom
            // margins are used as passed.
            double left = leftMargin;
            double right = rightMargin;
            double bottom = bottomMargin;
            StartPage();
            BaseOffset = 0;
            // Every size below is read after this ComputeScale(pageWidth, pageHeight) call.
            ComputeScale(pageWidth, pageHeight);
            double thickness = GetScaledLeft(left);
            double thickness1 = GetScaledTop(topMargin);
            double mgScale;

            // mgScale is the smaller of ScaleX and ScaleY.
            if (ScaleX > ScaleY)
            {
                mgScale = ScaleY;
            }
            else
            {
                mgScale = ScaleX;
            }
            // Font sizes scale by mgScale from BaseSize, TitleFontBase or ValueBaseSize plus
            // Padding. Chart types 0 and 11 use smaller titles and headings and take cell text
            // from ValueBaseSize. The int cast truncates: with BaseSize 12, Padding 0 and mgScale
            // 0.95, SmallFontSize2 is 11, not 11.4.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * mgScale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * mgScale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * mgScale);
                CellFontSize = (int)((BaseSize - 4 + Padding) * mgScale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * mgScale);
                TitleFontSize = (int)((TitleFontBase - 1 + Padding) * mgScale);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * mgScale);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * mgScale);
            }

            // Page table: five equal columns, each 128 * ScaleX wide. That equals the 20, 25
            // and 83 widths of each inner grid, so an inner grid exactly fills its column. Rows: 0
            // and 1 hold the title, 2 the column headings, 3 the inner grids, and on the first
            // page 4 holds the note.
            Grid myGrid1 = new Grid();
            // The page grid is pageWidth by pageHeight scaled by ScaleX and HeightScale. The five
            // fixed columns below take 640 * ScaleX in all, whatever pageWidth is.
            myGrid1.Width = pageWidth * ScaleX;
            myGrid1.Height = pageHeight * HeightScale;

            ColumnDefinition gridCol1 = new ColumnDefinition();
            gridCol1.Width = new GridLength(128 * ScaleX);
            myGrid1.ColumnDefinitions.Add(gridCol1);
            gridCol1 = new ColumnDefinition();
            gridCol1.Width = new GridLength(128 * ScaleX);
            myGrid1.ColumnDefinitions.Add(gridCol1);
            gridCol1 = new ColumnDefinition();
            gridCol1.Width = new GridLength(128 * ScaleX);
            myGrid1.ColumnDefinitions.Add(gridCol1);
            gridCol1 = new ColumnDefinition();
            gridCol1.Width = new GridLength(128 * ScaleX);
            myGrid1.ColumnDefinitions.Add(gridCol1);
            gridCol1 = new ColumnDefinition();
            gridCol1.Width = new GridLength(128 * ScaleX);
            myGrid1.ColumnDefinitions.Add(gridCol1);

            // i123 always holds the index of the newest page-grid row. Placement below is written
            // relative to it; for example, the title is set at i123 - 1 once row 1 exists.
            int i123 = -1;
            RowDefinition gridRow1 = new RowDefinition();
            myGrid1.RowDefinitions.Add(gridRow1);
            i123 = i123 + 1;
            gridRow1 = myGrid1.RowDefinitions[0];
            // Rows 0 and 1 are each 18 * ScaleY, giving the title 36 * ScaleY of height.
            gridRow1.Height = new GridLength(18 * ScaleY);

            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Vertical;
            sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            // myGridHC wraps the page. It carries the page margins, and the Viewbox inside it
            // scales the bordered page grid to fit.
            Grid myGridHC = new Grid();
            RowDefinition rdHC = new RowDefinition();
            myGridHC.RowDefinitions.Add(rdHC);
            ColumnDefinition cdHC = new ColumnDefinition();
            myGridHC.ColumnDefinitions.Add(cdHC);
            Viewbox vbHC = new Viewbox();

            // Only the left and top margins are scaled here; right and bottom go in as passed to
            // the method.
            myGridHC.Margin = new Thickness(thickness, thickness1, right, bottom);
            myGridHC.Width = pageWidth * ScaleX;
            myGridHC.Height = pageHeight * HeightScale;
            myGridHC.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(vbHC, 0);
            Grid.SetColumn(vbHC, 0);
            vbHC.HorizontalAlignment = HorizontalAlignment.Left;
            // Uniform stretch scales the content to fit while keeping its aspect ratio, and the
            // Viewbox sits at the left.
            vbHC.Stretch = Stretch.Uniform;

            RowDefinition gridRow2 = new RowDefinition();
            myGrid1.RowDefinitions.Add(gridRow2);
            i123 = i123 + 1;
            gridRow2 = myGrid1.RowDefinitions[1];
            gridRow2.Height = new GridLength(18 * ScaleY);
            // miCity is the first piece of the PrnMuhurtaRpt resource text and opens the title on
            // every page.
            string miCity = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];
            TextBlock TB;
            Run RN2;
            // The title spans rows 0 and 1 and all five columns. For chart types other than 0 and
            // 11 it is built from runs so the place name can use its own font and size; otherwise
            // it is one plain string.
            if (ChartType != 0 && ChartType != 11)
            {
                TB = new TextBlock();
                TB.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);

                Grid.SetRow(TB, (i123) - 1);
                Grid.SetRowSpan(TB, 2);
                Grid.SetColumn(TB, 0);
                Grid.SetColumnSpan(TB, 5);
                TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                RN2 = new Run();
                RN2.FontSize = TitleFontSize;
                RN2.FontFamily = Fonts.rfFontStd;
                RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                RN2.FontWeight = FontWeights.Bold;
                RN2.Text = miCity;
                TB.Inlines.Add(RN2);

                RN2 = new Run();
                RN2.FontSize = TitleFontSize;
                RN2.FontFamily = Fonts.rfFontStd;
                RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                RN2.FontWeight = FontWeights.Bold;
                // The year span run: two spaces, the start year, Separator, the end year,
                // separatorText and a trailing space.
                RN2.Text = "  " + StartDate.Year + " " + Separator + " " + EndDate.Year + separatorText + " ";
                TB.Inlines.Add(RN2);

                // Delhi and Ujjain get fixed run texts in the standard font at full title size.
                // Any other city prints its own name in rfFontStd1, four units smaller than the
                // title.
                if (DallaRa.GlobalFunction.MaleSet.City == "Delhi")
                {
                    RN2 = new Run();
                    RN2.FontSize = TitleFontSize;
                    RN2.FontFamily = Fonts.rfFontStd;
                    RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    RN2.FontWeight = FontWeights.Bold;
                    RN2.Text = "fnYyh";
                    TB.Inlines.Add(RN2);
                }
                else if (DallaRa.GlobalFunction.MaleSet.City == "Ujjain")
                {
                    RN2 = new Run();
                    RN2.FontSize = TitleFontSize;
                    RN2.FontFamily = Fonts.rfFontStd;
                    RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    RN2.FontWeight = FontWeights.Bold;
                    RN2.Text = "mTtSu";
                    TB.Inlines.Add(RN2);
                }
                else
                {
                    RN2 = new Run();
                    RN2.FontSize = TitleFontSize - 4;
                    RN2.FontFamily = Fonts.rfFontStd1;
                    RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);

                    RN2.Text = DallaRa.GlobalFunction.MaleSet.City;
                    RN2.FontWeight = FontWeights.Bold;
                    TB.Inlines.Add(RN2);
                }
                myGrid1.Children.Add(TB);
            }
            else
            {
                // For chart types 0 and 11 the title is a single string in rfFontStd1: the
                // resource text, the two years and the city, separated by dashes and a comma.
                TB = new TextBlock();
                TB.FontSize = TitleFontSize;
                TB.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                TB.FontFamily = Fonts.rfFontStd1;
                TB.FontWeight = FontWeights.Bold;
                Grid.SetRow(TB, (i123) - 1);
                Grid.SetRowSpan(TB, 2);
                Grid.SetColumn(TB, 0);
                Grid.SetColumnSpan(TB, 5);
                TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                TB.Text = miCity + " - " + StartDate.Year + " - " + EndDate.Year + ", " + DallaRa.GlobalFunction.MaleSet.City;

                myGrid1.Children.Add(TB);
            }

            // Row 2 holds the column headings, 16 * ScaleY tall. Each of the five page columns
            // gets the same pair of labels side by side.
            RowDefinition gridRow3 = new RowDefinition();
            myGrid1.RowDefinitions.Add(gridRow3);
            i123 = i123 + 1;
            gridRow3 = myGrid1.RowDefinitions[2];
            gridRow3.Height = new GridLength(16 * ScaleY);
            string[] strTemp = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources);
            string[] strTemp1 = ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref LanguageResources);
            // Latitudes is a shared field reused here for the two heading labels: the first pieces
            // of the PrnPanchRpt4 and Time resources. It is reassigned on every page.
            Latitudes = new string[] { strTemp[0], strTemp1[0] };

            // Builds one horizontal StackPanel per page column in row 2, each holding both labels
            // in bold with a left margin of 6.
            for (int rptniCounter = 0; rptniCounter < 5; rptniCounter++)
            {
                StackPanel stackPanelHeader = new StackPanel();
                stackPanelHeader.Orientation = Orientation.Horizontal;
                stackPanelHeader.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(stackPanelHeader, i123);
                Grid.SetColumn(stackPanelHeader, rptniCounter);
                for (int subCounter1 = 0; subCounter1 < Latitudes.Length; subCounter1++)
                {
                    TextBlock HeaderText = new TextBlock();
                    HeaderText.FontSize = TitleFontSize2;
                    HeaderText.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    HeaderText.FontFamily = Fonts.rfFontStd;
                    HeaderText.FontWeight = FontWeights.Bold;
                    HeaderText.Margin = new Thickness(6, 0, 0, 0);
                    HeaderText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    HeaderText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    HeaderText.Text = Latitudes[subCounter1] + "    ";
                    stackPanelHeader.Children.Add(HeaderText);
                }
                myGrid1.Children.Add(stackPanelHeader);
            }


            // The content row has no height set, so as a star row it takes the space left after
            // the fixed rows. The five inner grids sit in it.
            RowDefinition gridRow4 = new RowDefinition();
            myGrid1.RowDefinitions.Add(gridRow4);

            i123 = i123 + 1;

            // Five inner grids, one per page column, each with date, weekday and time columns of
            // 20, 25 and 83 times ScaleX. Each gets iA to iE rows, one per slot, so those counts
            // must be ready before this point.
            Grid gridChild1 = new Grid();
            ColumnDefinition gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(20 * ScaleX);
            gridChild1.ColumnDefinitions.Add(gridColChild1);
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(25 * ScaleX);
            gridChild1.ColumnDefinitions.Add(gridColChild1);
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(83 * ScaleX);
            gridChild1.ColumnDefinitions.Add(gridColChild1);

            // Slot rows get no height here, so they share the inner grid's height equally.
            // Headings and month labels later fix their own slot at 16 * ScaleY.
            for (int xCounter = 0; xCounter < iA; xCounter++)
            {
                RowDefinition gridRowChild1 = new RowDefinition();
                gridChild1.RowDefinitions.Add(gridRowChild1);
            }

            Grid gridChild2 = new Grid();
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(20 * ScaleX);
            gridChild2.ColumnDefinitions.Add(gridColChild1);
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(25 * ScaleX);
            gridChild2.ColumnDefinitions.Add(gridColChild1);
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(83 * ScaleX);
            gridChild2.ColumnDefinitions.Add(gridColChild1);
            for (int xCounter = 0; xCounter < iB; xCounter++)
            {
                RowDefinition gridRowChild1 = new RowDefinition();
                gridChild2.RowDefinitions.Add(gridRowChild1);
            }

            Grid gridChild3 = new Grid();
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(20 * ScaleX);
            gridChild3.ColumnDefinitions.Add(gridColChild1);
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(25 * ScaleX);
            gridChild3.ColumnDefinitions.Add(gridColChild1);
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(83 * ScaleX);
            gridChild3.ColumnDefinitions.Add(gridColChild1);
            for (int xCounter = 0; xCounter < iC; xCounter++)
            {
                RowDefinition gridRowChild1 = new RowDefinition();
                gridChild3.RowDefinitions.Add(gridRowChild1);
            }

            Grid gridChild4 = new Grid();
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(20 * ScaleX);
            gridChild4.ColumnDefinitions.Add(gridColChild1);
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(25 * ScaleX);
            gridChild4.ColumnDefinitions.Add(gridColChild1);
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(83 * ScaleX);
            gridChild4.ColumnDefinitions.Add(gridColChild1);

            for (int xCounter = 0; xCounter < iD; xCounter++)
            {
                RowDefinition gridRowChild1 = new RowDefinition();
                gridChild4.RowDefinitions.Add(gridRowChild1);
            }

            Grid gridChild5 = new Grid();
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(20 * ScaleX);
            gridChild5.ColumnDefinitions.Add(gridColChild1);
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(25 * ScaleX);
            gridChild5.ColumnDefinitions.Add(gridColChild1);
            gridColChild1 = new ColumnDefinition();
            gridColChild1.Width = new GridLength(83 * ScaleX);
            gridChild5.ColumnDefinitions.Add(gridColChild1);
            for (int xCounter = 0; xCounter < iE; xCounter++)
            {
                RowDefinition gridRowChild1 = new RowDefinition();
                gridChild5.RowDefinitions.Add(gridRowChild1);
            }

            // The inner grids get their row and column now but join the page grid only when full,
            // in the slot-advance code of the second pass.
            Grid.SetRow(gridChild1, i123);
            Grid.SetColumn(gridChild1, 0);

            Grid.SetRow(gridChild2, i123);
            Grid.SetColumn(gridChild2, 1);


            Grid.SetRow(gridChild3, i123);
            Grid.SetColumn(gridChild3, 2);

            Grid.SetRow(gridChild4, i123);
            Grid.SetColumn(gridChild4, 3);

            Grid.SetRow(gridChild5, i123);
            Grid.SetColumn(gridChild5, 4);

            // Second-pass cursors: xx is the current page column, 0 to 4, and qq the free slot
            // within it. tempI1 is the type whose heading was placed last.
            int tempI1 = 0;
            int index = 0;
            int xx = 0;
            int qq = 0;
            monthNo = 0;
            // Heading text per type, indexed by type minus 1. Types 1 to 7 take pieces 1, 8, 3, 4,
            // 5, 6 and 7 of PrnMuhurtaRpt; types 8 to 13 take pieces 0 to 5 of PrnMuhurtaRpt1.
            string[] strHeaders = new string[] { ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[1], ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[8], ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[3], 
                                       ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[4], ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[5], ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[6], ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[7], 
                                       ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[0], ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[1], ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[2],
                                       ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[3], ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[4], ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[5]
                                   };

            // The yearly festival report is requested for the start date's day, month and year.
            // Its hTable entries 0 and 1 are read below as the ends of the date range shaded for
            // type 1.
            DallaRa.Panchang objPnach = new DallaRa.Panchang();
            DtType dtt = new DtType();

            dtt.Day = (byte)StartDate.Day;
            dtt.Month = (byte)StartDate.Month;
            dtt.Year = (int)StartDate.Year;
            string rType = "For Important Muhurta";
            DateTime dtTemp3 = new DateTime();
            DateTime dtTemp1 = new DateTime();
            DateTime dtTemp2 = new DateTime();
            DtType DT = new DtType();
            TmType TM = new TmType();
            TM.StrToTmType("12:00:00");
            System.Collections.Hashtable hTable;
            System.Collections.Hashtable htPan;
            System.Collections.Hashtable htTemp1;
            System.Collections.Hashtable htTemp2;
            System.Collections.Hashtable htTemp3;

            // rType and the two byte arguments are fixed values. hTable entries 0 and 1 must hold
            // date strings that StrToDtType can parse.
            objPnach.PanchangYearlyFestivalReport(dtt, rType, (byte)2,
              out htPan, out hTable, out htTemp1, out htTemp2, out htTemp3, (byte)0);


            DataRow[] dr;
            Border boundMargin1;
            Border boundMargin;
            Run RN1;

            int[] xt = null;
            // index is the page number within this report. Page 1 gets the note row, and page 4
            // switches to the remainder split.
            index = 1;
            // Second pass: types in the same order as the first pass, and each type's rows in SrNo
            // order. Slots therefore fill top to bottom, column by column, page by page.
            for (rpti = 1; rpti <= 13; rpti++)
            {
                // For type 1 only, the range from hTable entries 0 and 1 is parsed once. A date
                // between them, both ends included, gets the colWeekEnd2 background.
                if (rpti == 1)
                {
                    DT.StrToDtType(hTable[(object)(0)].ToString());
                    dtTemp1 = new DateTime(Convert.ToInt32(DT.Year), Convert.ToInt32(DT.Month), Convert.ToInt32(DT.Day));
                    DT.StrToDtType(hTable[(object)(1)].ToString());
                    dtTemp2 = new DateTime(Convert.ToInt32(DT.Year), Convert.ToInt32(DT.Month), Convert.ToInt32(DT.Day));
                }
                // dr holds this type's rows, month headers included. A type with no rows places
                // nothing, not even a heading, which matches the iPNote count.
                dr = dtDay.Select("MuhurtaType=" + rpti, "SrNo ASC");
                // monthNo restarts per type as in the first pass, so each type's first row is read
                // as its month header.
                monthNo = 0;
                for (int x1 = 0; x1 < dr.Length; x1++)
                {
                    // The first row of each type places a heading slot before its own content;
                    // this is the slot counted through iPNote. Consecutive types always differ, so
                    // each type gets exactly one heading.
                    if (tempI1 != Convert.ToInt32(dr[x1]["MuhurtaType"]))
                    {

                        tempI1 = Convert.ToInt32(dr[x1]["MuhurtaType"]);
                        // The heading is a bordered cell with colSkyBackground behind bold
                        // colSkyInLine text, spanning all three inner columns.
                        boundMargin1 = new Border();
                        boundMargin1.BorderThickness = new Thickness(0.25, 0.25, 0.25, 0.25);
                        boundMargin1.Background = new SolidColorBrush(ChartData.ChartColors.colSkyBackground);
                        boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TB = new TextBlock();
                        TB.FontSize = (double)SmallFontSize2;
                        TB.Foreground = new SolidColorBrush(ChartData.ChartColors.colSkyInLine);
                        TB.FontFamily = Fonts.rfFontStd;
                        TB.FontWeight = FontWeights.Bold;
                        TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // Example: type 2 shows strHeaders[1], which is piece 8 of PrnMuhurtaRpt.
                        TB.Text = strHeaders[tempI1 - 1];
                        boundMargin1.Child = TB;
                        Grid.SetColumn(boundMargin1, 0);
                        // qq is the current free slot of the active inner grid; the heading takes
                        // it.
                        Grid.SetRow(boundMargin1, ((qq)));
                        Grid.SetColumnSpan(boundMargin1, 3);

                        // Slot advance for the heading, as for data rows below: fix the slot
                        // height, add the cell, step qq, and when qq reaches the column's count
                        // add that inner grid to the page grid and move xx to the next column.
                        if (xx == 0)
                        {
                            gridChild1.RowDefinitions[qq].Height = new GridLength(16 * ScaleY);
                            gridChild1.Children.Add(boundMargin1);
                            qq = qq + 1;
                            if (qq >= iA)
                            {
                                qq = 0;
                                xx = xx + 1;
                                // The inner grid joins the page grid only now that its last slot
                                // is used, so a grid is never added twice.
                                myGrid1.Children.Add(gridChild1);
                            }
                        }
                        else if (xx == 1)
                        {
                            gridChild2.RowDefinitions[qq].Height = new GridLength(16 * ScaleY);
                            gridChild2.Children.Add(boundMargin1);
                            qq = qq + 1;
                            if (qq >= iB)
                            {
                                qq = 0;
                                xx = xx + 1;
                                myGrid1.Children.Add(gridChild2);
                            }
                        }
                        else if (xx == 2)
                        {
                            gridChild3.RowDefinitions[qq].Height = new GridLength(16 * ScaleY);
                            gridChild3.Children.Add(boundMargin1);
                            qq = qq + 1;
                            if (qq >= iC)
                            {
                                qq = 0;
                                xx = xx + 1;
                                myGrid1.Children.Add(gridChild3);
                            }
                        }
                        else if (xx == 3)
                        {
                            gridChild4.RowDefinitions[qq].Height = new GridLength(16 * ScaleY);
                            gridChild4.Children.Add(boundMargin1);
                            qq = qq + 1;
                            if (qq >= iD)
                            {
                                qq = 0;
                                xx = xx + 1;
                                myGrid1.Children.Add(gridChild4);
                            }
                        }
                        else if (xx == 4)
                        {
                            // The heading may take the slot that fills the fifth column. The page
                            // is then finished here, before the row's own content is placed, and
                            // that content goes to the first slot of the next page.
                            gridChild5.RowDefinitions[qq].Height = new GridLength(16 * ScaleY);
                            gridChild5.Children.Add(boundMargin1);
                            qq = qq + 1;
                            if (qq >= iE)
                            {
                                qq = 0;
                                xx = 0;
                                myGrid1.Children.Add(gridChild5);


                                // Finishing a page starts with horizontal rules spanning all five
                                // columns at the top and bottom of row 2.
                                boundMargin1 = new Border();
                                boundMargin1 = new Border();
                                boundMargin1.BorderThickness = new Thickness(0, 0, 0, 1);
                                boundMargin1.CornerRadius = new CornerRadius(BorderRadius);
                                boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                boundMargin1.VerticalAlignment = VerticalAlignment.Top;
                                Grid.SetRow(boundMargin1, 2);
                                Grid.SetColumn(boundMargin1, 0);
                                Grid.SetColumnSpan(boundMargin1, iForAll);
                                myGrid1.Children.Add(boundMargin1);
                                boundMargin1 = new Border();
                                boundMargin1.BorderThickness = new Thickness(0, 0, 0, 1);
                                boundMargin1.CornerRadius = new CornerRadius(BorderRadius);
                                boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                boundMargin1.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(boundMargin1, 2);
                                Grid.SetColumn(boundMargin1, 0);
                                Grid.SetColumnSpan(boundMargin1, iForAll);
                                myGrid1.Children.Add(boundMargin1);
                                boundMargin1 = new Border();
                                boundMargin1.BorderThickness = new Thickness(0, 0, 0, 1);
                                boundMargin1.CornerRadius = new CornerRadius(BorderRadius);
                                boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                boundMargin1.VerticalAlignment = VerticalAlignment.Bottom;
                                // Row i123 - 1 is row 2 at this point, since the note row is added
                                // only further down.
                                Grid.SetRow(boundMargin1, (i123 - 1));
                                Grid.SetColumn(boundMargin1, 0);
                                Grid.SetColumnSpan(boundMargin1, iForAll);
                                myGrid1.Children.Add(boundMargin1);

                                // Thin right-edge rules on columns 0 to 3 separate the five page
                                // columns from row 2 downward.
                                xt = new int[] { 0, 1, 2, 3 };
                                for (int aa = 0; aa < xt.Length; aa++)
                                {
                                    boundMargin1 = new Border();
                                    boundMargin1.BorderThickness = new Thickness(0.5, 0, 0, 0);
                                    boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    boundMargin1.HorizontalAlignment = HorizontalAlignment.Right;
                                    boundMargin1.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(boundMargin1, 2);
                                    Grid.SetColumn(boundMargin1, xt[aa]);
                                    Grid.SetRowSpan(boundMargin1, (i123 - 1));
                                    myGrid1.Children.Add(boundMargin1);
                                }

                                // When the outer frame is not rounded, the outer left and right
                                // edges and the rule under the content row are drawn as separate
                                // borders.
                                if (blRndRect == false)
                                {
                                    boundMargin1 = new Border();
                                    boundMargin1.BorderThickness = new Thickness(1, 0, 0, 0);
                                    boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    boundMargin1.HorizontalAlignment = HorizontalAlignment.Right;
                                    boundMargin1.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(boundMargin1, 2);
                                    Grid.SetColumn(boundMargin1, 5);
                                    Grid.SetRowSpan(boundMargin1, (i123) + 1);
                                    myGrid1.Children.Add(boundMargin1);
                                    boundMargin1 = new Border();
                                    boundMargin1.BorderThickness = new Thickness(1, 0, 0, 0);
                                    boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    boundMargin1.HorizontalAlignment = HorizontalAlignment.Left;
                                    boundMargin1.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(boundMargin1, 2);
                                    Grid.SetColumn(boundMargin1, 0);
                                    Grid.SetRowSpan(boundMargin1, (i123) + 1);
                                    myGrid1.Children.Add(boundMargin1);
                                    boundMargin1 = new Border();
                                    boundMargin1.BorderThickness = new Thickness(0, 0, 0, 1);
                                    boundMargin1.CornerRadius = new CornerRadius(BorderRadius);
                                    boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    boundMargin1.VerticalAlignment = VerticalAlignment.Bottom;
                                    Grid.SetRow(boundMargin1, (i123));
                                    Grid.SetColumn(boundMargin1, 0);
                                    Grid.SetColumnSpan(boundMargin1, iForAll);
                                    myGrid1.Children.Add(boundMargin1);
                                }

                                // Page 1 only: one more row below the content holds the note, the
                                // first piece of PrnMuhurtaRptNote, with a rule beneath it, and
                                // i123 becomes 4.
                                if (index == 1)
                                {
                                    myGrid1.RowDefinitions.Add(new RowDefinition());
                                    i123 = i123 + 1;
                                    myGrid1.RowDefinitions[(i123)].Height = new GridLength(16 * ScaleY);
                                    TB = new TextBlock();

                                    TB.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    TB.FontWeight = FontWeights.Bold;
                                    TB.Margin = new Thickness(10, 0, 0, 0);
                                    Grid.SetRow(TB, (i123));
                                    Grid.SetColumn(TB, 0);
                                    Grid.SetColumnSpan(TB, iForAll);
                                    TB.HorizontalAlignment = HorizontalAlignment.Left;
                                    TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    RN1 = new Run();
                                    RN1.FontFamily = Fonts.rfFontStd;
                                    RN1.FontSize = SmallFontSize2;
                                    RN1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRptNote"), ref LanguageResources)[0];
                                    TB.Inlines.Add(RN1);
                                    myGrid1.Children.Add(TB);


                                    boundMargin1 = new Border();
                                    boundMargin1.BorderThickness = new Thickness(0, 0, 0, 1);
                                    boundMargin1.CornerRadius = new CornerRadius(BorderRadius);
                                    boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    boundMargin1.VerticalAlignment = VerticalAlignment.Bottom;
                                    Grid.SetRow(boundMargin1, (i123));
                                    Grid.SetColumn(boundMargin1, 0);
                                    Grid.SetColumnSpan(boundMargin1, iForAll);
                                    myGrid1.Children.Add(boundMargin1);
                                }

                                // With blRndRect set, the whole page grid is wrapped in one
                                // rounded border of BorderRadius instead of the separate edge
                                // rules.
                                boundMargin = new Border();
                                if (blRndRect == true)
                                {
                                    boundMargin.BorderThickness = new Thickness(1, 1, 1, 1);
                                    boundMargin.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    boundMargin.CornerRadius = new CornerRadius(BorderRadius);
                                }

                                // i is set to 1, so the first pass's count survives only in
                                // totalCnt. AddRangeRowRules gets the page grid by ref with 2, i +
                                // 1 (also 2) and i123; AddVerticalRulesAt gets 1, the array 0, 2,
                                // 4 and i123.
                                i = 1;
                                AddRangeRowRules(ref myGrid1, 2, i + 1, i123);
                                AddVerticalRulesAt(ref myGrid1, 1, new int[] { 0, 2, 4 }, i123);

                                // Nesting order: page grid inside the border, inside the Viewbox,
                                // inside myGridHC, which joins Page. Only a page whose fifth
                                // column filled reaches this point.
                                boundMargin.Child = myGrid1;

                                vbHC.Child = boundMargin;
                                myGridHC.Children.Add(vbHC);
                                Page.Children.Add(myGridHC);
                                // After type 13 no new page is started. Otherwise, with bIsNew
                                // set, reaching MaxPages equal to PageNumber2 returns from the
                                // method at once, skipping the ActiveSet reset at its end.
                                if (rpti < 13)
                                {
                                    if (bIsNew == true)
                                    {
                                        if (MaxPages == PageNumber2)
                                        {
                                            return;
                                        }
                                        else
                                        {
                                            PageNumber2 = PageNumber2 + 1;
                                        }
                                    }
                                    else
                                    {
                                        // Without bIsNew, PageNumber rises before AddCurrentPage
                                        // and keys the label. PageNumber2 numbers this report's
                                        // pages and appears in the label, for example prefix-[2].
                                        PageNumber = PageNumber + 1;
                                        this.AddCurrentPage();
                                        PageNumber2 = PageNumber2 + 1;
                                        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                    }

                                    // Pages 2 and 3 reuse the first page's split. Page 4 gets all
                                    // slots left after three full pages, totalCnt - 3 * dblChild,
                                    // so the four page totals add up to totalCnt.
                                    index = index + 1;
                                    if (index == 4)
                                    {
                                        // Example: 230 - 4 * 57 + 57 = 59, which gives temp1 11.
                                        dblChild = totalCnt - (dblChild * 4) + dblChild;
                                        temp1 = Math.Floor((float)dblChild / 5);
                                    }

                                    // Redistributes the per-page count as on page 1. Example: 59 =
                                    // 5 * 11 + 4 gives iA to iD 12 and iE 11.
                                    if (dblChild == (temp1 * 5))
                                    {
                                        iE = (int)temp1;
                                        iD = (int)temp1;
                                        iC = (int)temp1;
                                        iB = (int)temp1;
                                        iA = (int)temp1;
                                    }
                                    else
                                    {
                                        iE = (int)temp1;
                                        iD = (int)temp1;
                                        iC = (int)temp1;
                                        iB = (int)temp1;
                                        iA = (int)temp1;
                                        if (dblChild - (temp1 * 5) > 0)
                                        {
                                            iA = iA + 1;
                                        }
                                        if (dblChild - ((temp1 * 5) + 1) > 0)
                                        {
                                            iB = iB + 1;
                                        }
                                        if (dblChild - ((temp1 * 5) + 2) > 0)
                                        {
                                            iC = iC + 1;
                                        }
                                        if (dblChild - ((temp1 * 5) + 3) > 0)
                                        {
                                            iD = iD + 1;
                                        }
                                        if (dblChild - ((temp1 * 5) + 4) > 0)
                                        {
                                            iE = iE + 1;
                                        }
                                    }

                                    // The next page repeats the first page's setup. It needs new
                                    // page, wrapper and inner grids because the finished ones are
                                    // now children of Page.
                                    left = leftMargin;
                                    right = rightMargin;
                                    bottom = bottomMargin;
                                    StartPage();
                                    BaseOffset = 0;
                                    ComputeScale(pageWidth, pageHeight);

                                    thickness = GetScaledLeft(left);
                                    thickness1 = GetScaledTop(topMargin);

                                    if (ScaleX > ScaleY)
                                    {
                                        mgScale = ScaleY;
                                    }
                                    else
                                    {
                                        mgScale = ScaleX;
                                    }

                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        SmallFontSize2 = (int)((BaseSize + Padding) * mgScale);
                                        TitleFontSize = (int)((TitleFontBase + 2 + Padding) * mgScale);
                                        TitleFontSize2 = (int)((BaseSize + 1 + Padding) * mgScale);
                                        CellFontSize = (int)((BaseSize - 4 + Padding) * mgScale);
                                    }
                                    else
                                    {
                                        SmallFontSize2 = (int)((BaseSize + Padding) * mgScale);
                                        TitleFontSize = (int)((TitleFontBase - 1 + Padding) * mgScale);
                                        TitleFontSize2 = (int)((BaseSize - 1 + Padding) * mgScale);
                                        CellFontSize = (int)((ValueBaseSize - 1 + Padding) * mgScale);
                                    }

                                    // A fresh page grid with the same width, height and five 128 *
                                    // ScaleX columns as the first.
                                    myGrid1 = new Grid();
                                    myGrid1.Width = pageWidth * ScaleX;
                                    myGrid1.Height = pageHeight * HeightScale;

                                    gridCol1 = new ColumnDefinition();
                                    gridCol1.Width = new GridLength(128 * ScaleX);
                                    myGrid1.ColumnDefinitions.Add(gridCol1);
                                    gridCol1 = new ColumnDefinition();
                                    gridCol1.Width = new GridLength(128 * ScaleX);
                                    myGrid1.ColumnDefinitions.Add(gridCol1);
                                    gridCol1 = new ColumnDefinition();
                                    gridCol1.Width = new GridLength(128 * ScaleX);
                                    myGrid1.ColumnDefinitions.Add(gridCol1);
                                    gridCol1 = new ColumnDefinition();
                                    gridCol1.Width = new GridLength(128 * ScaleX);
                                    myGrid1.ColumnDefinitions.Add(gridCol1);
                                    gridCol1 = new ColumnDefinition();
                                    gridCol1.Width = new GridLength(128 * ScaleX);
                                    myGrid1.ColumnDefinitions.Add(gridCol1);

                                    // i123 restarts at -1 so the new grid's rows are numbered from
                                    // 0 again and the title lands at i123 - 1 = 0.
                                    i123 = -1;
                                    gridRow1 = new RowDefinition();
                                    myGrid1.RowDefinitions.Add(gridRow1);
                                    i123 = i123 + 1;
                                    gridRow1 = myGrid1.RowDefinitions[0];
                                    gridRow1.Height = new GridLength(18 * ScaleY);

                                    sp = new StackPanel();
                                    sp.Orientation = Orientation.Vertical;
                                    sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                                    // A new wrapper grid and Viewbox take the recomputed margins,
                                    // so the finished page keeps its own.
                                    myGridHC = new Grid();
                                    rdHC = new RowDefinition();
                                    myGridHC.RowDefinitions.Add(rdHC);
                                    cdHC = new ColumnDefinition();
                                    myGridHC.ColumnDefinitions.Add(cdHC);
                                    vbHC = new Viewbox();

                                    myGridHC.Margin = new Thickness(thickness, thickness1, right, bottom);
                                    myGridHC.Width = pageWidth * ScaleX;
                                    myGridHC.Height = pageHeight * HeightScale;
                                    myGridHC.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                    Grid.SetRow(vbHC, 0);
                                    Grid.SetColumn(vbHC, 0);
                                    vbHC.HorizontalAlignment = HorizontalAlignment.Left;
                                    vbHC.Stretch = Stretch.Uniform;

                                    gridRow2 = new RowDefinition();
                                    myGrid1.RowDefinitions.Add(gridRow2);
                                    i123 = i123 + 1;
                                    gridRow2 = myGrid1.RowDefinitions[1];
                                    gridRow2.Height = new GridLength(18 * ScaleY);
                                    // The resource text is re-read for each page, and the title is
                                    // built exactly as on page 1.
                                    miCity = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];
                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        TB = new TextBlock();
                                        TB.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);

                                        Grid.SetRow(TB, (i123) - 1);
                                        Grid.SetRowSpan(TB, 2);
                                        Grid.SetColumn(TB, 0);
                                        Grid.SetColumnSpan(TB, 5);
                                        TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                                        RN2 = new Run();
                                        RN2.FontSize = TitleFontSize;
                                        RN2.FontFamily = Fonts.rfFontStd;
                                        RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        RN2.FontWeight = FontWeights.Bold;
                                        RN2.Text = miCity;
                                        TB.Inlines.Add(RN2);

                                        RN2 = new Run();
                                        RN2.FontSize = TitleFontSize;
                                        RN2.FontFamily = Fonts.rfFontStd;
                                        RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        RN2.FontWeight = FontWeights.Bold;
                                        RN2.Text = "  " + StartDate.Year + " " + Separator + " " + EndDate.Year + separatorText + " ";
                                        TB.Inlines.Add(RN2);

                                        if (DallaRa.GlobalFunction.MaleSet.City == "Delhi")
                                        {
                                            RN2 = new Run();
                                            RN2.FontSize = TitleFontSize;
                                            RN2.FontFamily = Fonts.rfFontStd;
                                            RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                            RN2.FontWeight = FontWeights.Bold;
                                            RN2.Text = "fnYyh";
                                            TB.Inlines.Add(RN2);
                                        }
                                        else if (DallaRa.GlobalFunction.MaleSet.City == "Ujjain")
                                        {
                                            RN2 = new Run();
                                            RN2.FontSize = TitleFontSize;
                                            RN2.FontFamily = Fonts.rfFontStd;
                                            RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                            RN2.FontWeight = FontWeights.Bold;
                                            RN2.Text = "mTtSu";
                                            TB.Inlines.Add(RN2);
                                        }
                                        else
                                        {
                                            RN2 = new Run();
                                            RN2.FontSize = TitleFontSize - 4;
                                            RN2.FontFamily = Fonts.rfFontStd1;
                                            RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);

                                            RN2.Text = DallaRa.GlobalFunction.MaleSet.City;
                                            RN2.FontWeight = FontWeights.Bold;
                                            TB.Inlines.Add(RN2);
                                        }
                                        myGrid1.Children.Add(TB);
                                    }
                                    else
                                    {
                                        TB = new TextBlock();
                                        TB.FontSize = TitleFontSize;
                                        TB.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        TB.FontFamily = Fonts.rfFontStd1;
                                        TB.FontWeight = FontWeights.Bold;
                                        Grid.SetRow(TB, (i123) - 1);
                                        Grid.SetRowSpan(TB, 2);
                                        Grid.SetColumn(TB, 0);
                                        Grid.SetColumnSpan(TB, 5);
                                        TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                                        TB.Text = miCity + " - " + StartDate.Year + " - " + EndDate.Year + ", " + DallaRa.GlobalFunction.MaleSet.City;

                                        myGrid1.Children.Add(TB);
                                    }

                                    gridRow3 = new RowDefinition();
                                    myGrid1.RowDefinitions.Add(gridRow3);
                                    i123 = i123 + 1;
                                    gridRow3 = myGrid1.RowDefinitions[2];
                                    gridRow3.Height = new GridLength(16 * ScaleY);
                                    strTemp = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources);
                                    strTemp1 = ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref LanguageResources);
                                    // The heading labels are reassigned to the shared Latitudes
                                    // field before the five heading panels are built again.
                                    Latitudes = new string[] { strTemp[0], strTemp1[0] };

                                    for (int rptniCounter = 0; rptniCounter < 5; rptniCounter++)
                                    {
                                        StackPanel stackPanelHeader = new StackPanel();
                                        stackPanelHeader.Orientation = Orientation.Horizontal;
                                        stackPanelHeader.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                        Grid.SetRow(stackPanelHeader, i123);
                                        Grid.SetColumn(stackPanelHeader, rptniCounter);
                                        for (int subCounter1 = 0; subCounter1 < Latitudes.Length; subCounter1++)
                                        {
                                            TextBlock HeaderText = new TextBlock();
                                            HeaderText.FontSize = TitleFontSize2;
                                            HeaderText.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                            HeaderText.FontFamily = Fonts.rfFontStd;
                                            HeaderText.FontWeight = FontWeights.Bold;
                                            HeaderText.Margin = new Thickness(6, 0, 0, 0);
                                            HeaderText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                            HeaderText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                            HeaderText.Text = Latitudes[subCounter1]+"    ";
                                            stackPanelHeader.Children.Add(HeaderText);
                                        }
                                        myGrid1.Children.Add(stackPanelHeader);
                                    }

                                    // The content row is added again; the note row is not, since
                                    // index is now 2 or more.
                                    gridRow4 = new RowDefinition();
                                    myGrid1.RowDefinitions.Add(gridRow4);

                                    i123 = i123 + 1;
                                    // qq goes back to the first slot. xx is already 0, so the row
                                    // continues in the first column of the new page.
                                    qq = 0;

                                    // The new inner grids take the slot counts just recomputed for
                                    // this page, which differ from earlier pages only from page 4
                                    // on.
                                    gridChild1 = new Grid();
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(20 * ScaleX);
                                    gridChild1.ColumnDefinitions.Add(gridColChild1);
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(25 * ScaleX);
                                    gridChild1.ColumnDefinitions.Add(gridColChild1);
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(83 * ScaleX);
                                    gridChild1.ColumnDefinitions.Add(gridColChild1);
                                    for (int xCounter = 0; xCounter < iA; xCounter++)
                                    {
                                        RowDefinition gridRowChild1 = new RowDefinition();
                                        gridChild1.RowDefinitions.Add(gridRowChild1);
                                    }

                                    gridChild2 = new Grid();
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(20 * ScaleX);
                                    gridChild2.ColumnDefinitions.Add(gridColChild1);
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(25 * ScaleX);
                                    gridChild2.ColumnDefinitions.Add(gridColChild1);
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(83 * ScaleX);
                                    gridChild2.ColumnDefinitions.Add(gridColChild1);
                                    for (int xCounter = 0; xCounter < iB; xCounter++)
                                    {
                                        RowDefinition gridRowChild1 = new RowDefinition();
                                        gridChild2.RowDefinitions.Add(gridRowChild1);
                                    }

                                    gridChild3 = new Grid();
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(20 * ScaleX);
                                    gridChild3.ColumnDefinitions.Add(gridColChild1);
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(25 * ScaleX);
                                    gridChild3.ColumnDefinitions.Add(gridColChild1);
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(83 * ScaleX);
                                    gridChild3.ColumnDefinitions.Add(gridColChild1);
                                    for (int xCounter = 0; xCounter < iC; xCounter++)
                                    {
                                        RowDefinition gridRowChild1 = new RowDefinition();
                                        gridChild3.RowDefinitions.Add(gridRowChild1);
                                    }

                                    gridChild4 = new Grid();
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(20 * ScaleX);
                                    gridChild4.ColumnDefinitions.Add(gridColChild1);
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(25 * ScaleX);
                                    gridChild4.ColumnDefinitions.Add(gridColChild1);
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(83 * ScaleX);
                                    gridChild4.ColumnDefinitions.Add(gridColChild1);

                                    for (int xCounter = 0; xCounter < iD; xCounter++)
                                    {
                                        RowDefinition gridRowChild1 = new RowDefinition();
                                        gridChild4.RowDefinitions.Add(gridRowChild1);
                                    }

                                    gridChild5 = new Grid();
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(20 * ScaleX);
                                    gridChild5.ColumnDefinitions.Add(gridColChild1);
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(25 * ScaleX);
                                    gridChild5.ColumnDefinitions.Add(gridColChild1);
                                    gridColChild1 = new ColumnDefinition();
                                    gridColChild1.Width = new GridLength(83 * ScaleX);
                                    gridChild5.ColumnDefinitions.Add(gridColChild1);
                                    for (int xCounter = 0; xCounter < iE; xCounter++)
                                    {
                                        RowDefinition gridRowChild1 = new RowDefinition();
                                        gridChild5.RowDefinitions.Add(gridRowChild1);
                                    }

                                    // Each new inner grid is placed in row 3 of the new page grid,
                                    // one per column, and joins it only once filled.
                                    Grid.SetRow(gridChild1, i123);
                                    Grid.SetColumn(gridChild1, 0);

                                    Grid.SetRow(gridChild2, i123);
                                    Grid.SetColumn(gridChild2, 1);


                                    Grid.SetRow(gridChild3, i123);
                                    Grid.SetColumn(gridChild3, 2);

                                    Grid.SetRow(gridChild4, i123);
                                    Grid.SetColumn(gridChild4, 3);

                                    Grid.SetRow(gridChild5, i123);
                                    Grid.SetColumn(gridChild5, 4);
                                }
                            }
                        }
                    }


                    // A row whose MonthNo differs from monthNo is a month header row from the
                    // first pass and prints as one month label across the three inner columns. Its
                    // shading date comes from the next row, which is always that month's first
                    // window.
                    if (monthNo != Convert.ToInt32(dr[x1]["MonthNo"]))
                    {
                        monthNo = Convert.ToInt32(dr[x1]["MonthNo"]);
                        boundMargin1 = new Border();
                        boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        if (rpti == 1)
                        {
                            // The next row is a day's first window, so its Date holds the day text
                            // used to build dtTemp3.
                            if (dr[x1 + 1]["Date"].ToString() != "")
                            {
                                dtTemp3 = new DateTime(Convert.ToInt32(dr[x1 + 1]["Year"]), monthNo, Convert.ToInt32(dr[x1 + 1]["Date"]));
                            }
                            // Shading test: dtTemp1 <= dtTemp3 <= dtTemp2. Example: a range of 10
                            // to 20 March shades a 15 March row but not a 21 March row.
                            if (dtTemp1.CompareTo(dtTemp3) <= 0 && dtTemp2.CompareTo(dtTemp3) >= 0)
                            {
                                boundMargin1.Background = new SolidColorBrush(ChartData.ChartColors.colWeekEnd2);
                            }
                        }

                        // The month label uses bold header-colour text in the standard font at
                        // SmallFontSize2.
                        TB = new TextBlock();
                        TB.FontSize = (double)SmallFontSize2;
                        TB.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        TB.FontFamily = Fonts.rfFontStd;
                        TB.FontWeight = FontWeights.Bold;
                        TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // MonthNames is indexed from 0 while MonthNo runs from 1. The year comes
                        // from the window row, so a range crossing a year labels each month with
                        // its own year.
                        TB.Text = MonthNames[monthNo - 1] + separatorText + " " + dr[x1 + 1]["Year"].ToString();
                        // The month label takes the current slot; the advance step after this
                        // branch moves qq past it.
                        boundMargin1.Child = TB;
                        Grid.SetColumn(boundMargin1, 0);
                        Grid.SetRow(boundMargin1, ((qq)));
                        Grid.SetColumnSpan(boundMargin1, 3);

                        if (xx == 0)
                        {
                            // Month labels fix their slot at 16 * ScaleY, as headings do, while
                            // window slots keep the shared height.
                            gridChild1.RowDefinitions[qq].Height = new GridLength(16 * ScaleY);
                            gridChild1.Children.Add(boundMargin1);
                        }
                        else if (xx == 1)
                        {
                            gridChild2.RowDefinitions[qq].Height = new GridLength(16 * ScaleY);
                            gridChild2.Children.Add(boundMargin1);
                        }
                        else if (xx == 2)
                        {
                            gridChild3.RowDefinitions[qq].Height = new GridLength(16 * ScaleY);
                            gridChild3.Children.Add(boundMargin1);
                        }
                        else if (xx == 3)
                        {
                            gridChild4.RowDefinitions[qq].Height = new GridLength(16 * ScaleY);
                            gridChild4.Children.Add(boundMargin1);
                        }
                        else if (xx == 4)
                        {
                            gridChild5.RowDefinitions[qq].Height = new GridLength(16 * ScaleY);
                            gridChild5.Children.Add(boundMargin1);
                        }
                    }
                    else
                    {
                        // A window row fills its slot with three separately bordered cells: day in
                        // column 0, weekday in column 1 and window text in column 2.
                        boundMargin1 = new Border();
                        if (rpti == 1)
                        {
                            // Continuation rows have an empty Date, so dtTemp3 keeps the day from
                            // the row above and all windows of one day shade alike.
                            if (dr[x1]["Date"].ToString() != "")
                            {
                                dtTemp3 = new DateTime(Convert.ToInt32(dr[x1]["Year"]), monthNo, Convert.ToInt32(dr[x1]["Date"]));
                            }
                            if (dtTemp1.CompareTo(dtTemp3) <= 0 && dtTemp2.CompareTo(dtTemp3) >= 0)
                            {
                                boundMargin1.Background = new SolidColorBrush(ChartData.ChartColors.colWeekEnd2);
                            }
                        }
                        boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TB = new TextBlock();
                        TB.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        TB.Margin = new Thickness(2, 0, 0, 0);
                        TB.HorizontalAlignment = HorizontalAlignment.Left;
                        TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        RN1 = new Run();
                        // The day text stored in the first pass; it is empty for a day's second
                        // and later windows, leaving that cell blank.
                        RN1.Text = dr[x1]["Date"].ToString();
                        RN1.FontFamily = Fonts.rfFontStd1;
                        RN1.FontSize = (double)CellFontSize;
                        TB.Inlines.Add(RN1);
                        boundMargin1.Child = TB;
                        Grid.SetColumn(boundMargin1, 0);
                        Grid.SetRow(boundMargin1, ((qq)));
                        if (xx == 0)
                        {
                            gridChild1.Children.Add(boundMargin1);
                        }
                        else if (xx == 1)
                        {
                            gridChild2.Children.Add(boundMargin1);
                        }
                        else if (xx == 2)
                        {
                            gridChild3.Children.Add(boundMargin1);
                        }
                        else if (xx == 3)
                        {
                            gridChild4.Children.Add(boundMargin1);
                        }
                        else if (xx == 4)
                        {
                            gridChild5.Children.Add(boundMargin1);
                        }
                        // The shading test is repeated for the weekday cell, since each cell has
                        // its own Border background.
                        boundMargin1 = new Border();
                        if (rpti == 1)
                        {
                            if (dr[x1]["Date"].ToString() != "")
                            {
                                dtTemp3 = new DateTime(Convert.ToInt32(dr[x1]["Year"]), monthNo, Convert.ToInt32(dr[x1]["Date"]));
                            }
                            if (dtTemp1.CompareTo(dtTemp3) <= 0 && dtTemp2.CompareTo(dtTemp3) >= 0)
                            {
                                boundMargin1.Background = new SolidColorBrush(ChartData.ChartColors.colWeekEnd2);
                            }
                        }
                        boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TB = new TextBlock();
                        TB.FontSize = (double)SmallFontSize2;
                        TB.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        TB.FontFamily = Fonts.rfFontStd;
                        TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // WeekdayNames is indexed by the stored Vaar number.
                        TB.Text = WeekdayNames[Convert.ToInt32(dr[x1]["Vaar"])];
                        boundMargin1.Child = TB;
                        // The weekday cell goes in inner column 1 of the same slot.
                        Grid.SetColumn(boundMargin1, 1);
                        Grid.SetRow(boundMargin1, ((qq)));
                        if (xx == 0)
                        {
                            gridChild1.Children.Add(boundMargin1);
                        }
                        else if (xx == 1)
                        {
                            gridChild2.Children.Add(boundMargin1);
                        }
                        else if (xx == 2)
                        {
                            gridChild3.Children.Add(boundMargin1);
                        }
                        else if (xx == 3)
                        {
                            gridChild4.Children.Add(boundMargin1);
                        }
                        else if (xx == 4)
                        {
                            gridChild5.Children.Add(boundMargin1);
                        }

                        // The third cell repeats the same shading test so the whole slot is
                        // tinted, not just the date.
                        boundMargin1 = new Border();
                        boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        if (rpti == 1)
                        {
                            if (dr[x1]["Date"].ToString() != "")
                            {
                                dtTemp3 = new DateTime(Convert.ToInt32(dr[x1]["Year"]), monthNo, Convert.ToInt32(dr[x1]["Date"]));
                            }
                            if (dtTemp1.CompareTo(dtTemp3) <= 0 && dtTemp2.CompareTo(dtTemp3) >= 0)
                            {
                                boundMargin1.Background = new SolidColorBrush(ChartData.ChartColors.colWeekEnd2);
                            }
                        }
                        TB = new TextBlock();
                        TB.FontSize = CellFontSize;
                        TB.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        TB.FontFamily = Fonts.rfFontStd1;
                        TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The "start - end" text built in the first pass, in rfFontStd1 at
                        // CellFontSize.
                        TB.Text = dr[x1]["Time"].ToString();
                        boundMargin1.Child = TB;
                        // The time cell goes in inner column 2, the widest at 83 * ScaleX.
                        Grid.SetColumn(boundMargin1, 2);
                        Grid.SetRow(boundMargin1, ((qq)));
                        if (xx == 0)
                        {
                            gridChild1.Children.Add(boundMargin1);
                        }
                        else if (xx == 1)
                        {
                            gridChild2.Children.Add(boundMargin1);
                        }
                        else if (xx == 2)
                        {
                            gridChild3.Children.Add(boundMargin1);
                        }
                        else if (xx == 3)
                        {
                            gridChild4.Children.Add(boundMargin1);
                        }
                        else if (xx == 4)
                        {
                            gridChild5.Children.Add(boundMargin1);
                        }
                    }

                    // Every month label and window takes one slot. qq steps, and when it reaches
                    // the column's count (iA to iE) the full inner grid joins the page grid and xx
                    // moves on.
                    if (xx == 0)
                    {
                        qq = qq + 1;
                        // Example: with iA 12, the twelfth slot used in the first column sets qq
                        // to 12, so the grid is added and filling continues in column 1 at slot 0.
                        if (qq >= iA)
                        {
                            qq = 0;
                            xx = xx + 1;
                            myGrid1.Children.Add(gridChild1);
                        }
                    }
                    else if (xx == 1)
                    {
                        qq = qq + 1;
                        if (qq >= iB)
                        {
                            qq = 0;
                            xx = xx + 1;
                            myGrid1.Children.Add(gridChild2);
                        }
                    }
                    else if (xx == 2)
                    {
                        qq = qq + 1;
                        if (qq >= iC)
                        {
                            qq = 0;
                            xx = xx + 1;
                            myGrid1.Children.Add(gridChild3);
                        }
                    }
                    else if (xx == 3)
                    {
                        qq = qq + 1;
                        if (qq >= iD)
                        {
                            qq = 0;
                            xx = xx + 1;
                            myGrid1.Children.Add(gridChild4);
                        }
                    }
                    else if (xx == 4)
                    {
                        // Filling the fifth column finishes the page exactly as in the heading
                        // case above, then starts the next page unless this is type 13.
                        qq = qq + 1;
                        if (qq >= iE)
                        {
                            qq = 0;
                            xx = 0;
                            myGrid1.Children.Add(gridChild5);


                            // Page finish after a data row: rules at the top and bottom of the
                            // heading row span all five columns.
                            boundMargin1 = new Border();
                            boundMargin1 = new Border();
                            boundMargin1.BorderThickness = new Thickness(0, 0, 0, 1);
                            boundMargin1.CornerRadius = new CornerRadius(BorderRadius);
                            boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                            boundMargin1.VerticalAlignment = VerticalAlignment.Top;
                            Grid.SetRow(boundMargin1, 2);
                            Grid.SetColumn(boundMargin1, 0);
                            Grid.SetColumnSpan(boundMargin1, iForAll);
                            myGrid1.Children.Add(boundMargin1);
                            boundMargin1 = new Border();
                            boundMargin1.BorderThickness = new Thickness(0, 0, 0, 1);
                            boundMargin1.CornerRadius = new CornerRadius(BorderRadius);
                            boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                            boundMargin1.VerticalAlignment = VerticalAlignment.Bottom;
                            Grid.SetRow(boundMargin1, 2);
                            Grid.SetColumn(boundMargin1, 0);
                            Grid.SetColumnSpan(boundMargin1, iForAll);
                            myGrid1.Children.Add(boundMargin1);
                            boundMargin1 = new Border();
                            boundMargin1.BorderThickness = new Thickness(0, 0, 0, 1);
                            boundMargin1.CornerRadius = new CornerRadius(BorderRadius);
                            boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                            boundMargin1.VerticalAlignment = VerticalAlignment.Bottom;
                            // i123 is 3 here on every page, so this rule also falls on row 2.
                            Grid.SetRow(boundMargin1, (i123 - 1));
                            Grid.SetColumn(boundMargin1, 0);
                            Grid.SetColumnSpan(boundMargin1, iForAll);
                            myGrid1.Children.Add(boundMargin1);

                            // Right-edge rules of columns 0 to 3 start at row 2 and span i123 - 1
                            // rows.
                            xt = new int[] { 0, 1, 2, 3 };
                            for (int aa = 0; aa < xt.Length; aa++)
                            {
                                boundMargin1 = new Border();
                                boundMargin1.BorderThickness = new Thickness(0.5, 0, 0, 0);
                                boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                boundMargin1.HorizontalAlignment = HorizontalAlignment.Right;
                                boundMargin1.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(boundMargin1, 2);
                                Grid.SetColumn(boundMargin1, xt[aa]);
                                Grid.SetRowSpan(boundMargin1, (i123 - 1));
                                myGrid1.Children.Add(boundMargin1);
                            }

                            // The separate outer edges are drawn only when blRndRect is false;
                            // otherwise the rounded border below provides them.
                            if (blRndRect == false)
                            {
                                boundMargin1 = new Border();
                                boundMargin1.BorderThickness = new Thickness(1, 0, 0, 0);
                                boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                boundMargin1.HorizontalAlignment = HorizontalAlignment.Right;
                                boundMargin1.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(boundMargin1, 2);
                                Grid.SetColumn(boundMargin1, 5);
                                Grid.SetRowSpan(boundMargin1, (i123) + 1);
                                myGrid1.Children.Add(boundMargin1);
                                boundMargin1 = new Border();
                                boundMargin1.BorderThickness = new Thickness(1, 0, 0, 0);
                                boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                boundMargin1.HorizontalAlignment = HorizontalAlignment.Left;
                                boundMargin1.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(boundMargin1, 2);
                                Grid.SetColumn(boundMargin1, 0);
                                Grid.SetRowSpan(boundMargin1, (i123) + 1);
                                myGrid1.Children.Add(boundMargin1);
                                boundMargin1 = new Border();
                                boundMargin1.BorderThickness = new Thickness(0, 0, 0, 1);
                                boundMargin1.CornerRadius = new CornerRadius(BorderRadius);
                                boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                boundMargin1.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(boundMargin1, (i123));
                                Grid.SetColumn(boundMargin1, 0);
                                Grid.SetColumnSpan(boundMargin1, iForAll);
                                myGrid1.Children.Add(boundMargin1);
                            }

                            // The note row is added only on page 1, making that page's grid one
                            // row taller than later pages.
                            if (index == 1)
                            {
                                myGrid1.RowDefinitions.Add(new RowDefinition());
                                i123 = i123 + 1;
                                myGrid1.RowDefinitions[(i123)].Height = new GridLength(16 * ScaleY);
                                TB = new TextBlock();

                                TB.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                TB.FontWeight = FontWeights.Bold;
                                TB.Margin = new Thickness(10, 0, 0, 0);
                                Grid.SetRow(TB, (i123));
                                Grid.SetColumn(TB, 0);
                                Grid.SetColumnSpan(TB, iForAll);
                                TB.HorizontalAlignment = HorizontalAlignment.Left;
                                TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                RN1 = new Run();
                                RN1.FontFamily = Fonts.rfFontStd;
                                RN1.FontSize = SmallFontSize2;
                                RN1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRptNote"), ref LanguageResources)[0];
                                TB.Inlines.Add(RN1);
                                myGrid1.Children.Add(TB);


                                boundMargin1 = new Border();
                                boundMargin1.BorderThickness = new Thickness(0, 0, 0, 1);
                                boundMargin1.CornerRadius = new CornerRadius(BorderRadius);
                                boundMargin1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                boundMargin1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                boundMargin1.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(boundMargin1, (i123));
                                Grid.SetColumn(boundMargin1, 0);
                                Grid.SetColumnSpan(boundMargin1, iForAll);
                                myGrid1.Children.Add(boundMargin1);
                            }

                            // boundMargin is always created, and it takes a visible rounded frame
                            // only when blRndRect is set.
                            boundMargin = new Border();
                            if (blRndRect == true)
                            {
                                boundMargin.BorderThickness = new Thickness(1, 1, 1, 1);
                                boundMargin.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                boundMargin.CornerRadius = new CornerRadius(BorderRadius);
                            }

                            // The first pass's row counter is no longer needed here; i only
                            // supplies 2 to AddRangeRowRules.
                            i = 1;
                            AddRangeRowRules(ref myGrid1, 2, i + 1, i123);
                            AddVerticalRulesAt(ref myGrid1, 1, new int[] { 0, 2, 4 }, i123);

                            // The page grid, border, Viewbox and wrapper are linked and attached
                            // to Page before any new page state is set up.
                            boundMargin.Child = myGrid1;

                            vbHC.Child = boundMargin;
                            myGridHC.Children.Add(vbHC);
                            Page.Children.Add(myGridHC);
                            // For type 13 the finished page is attached and no next page is
                            // started.
                            if (rpti < 13)
                            {
                                // With bIsNew, the page limit is checked before PageNumber2
                                // advances; a page is not registered through AddCurrentPage on
                                // this path.
                                if (bIsNew == true)
                                {
                                    if (MaxPages == PageNumber2)
                                    {
                                        return;
                                    }
                                    else
                                    {
                                        PageNumber2 = PageNumber2 + 1;
                                    }
                                }
                                else
                                {
                                    // The page is registered after it was added to Page and before
                                    // StartPage begins the next one.
                                    PageNumber = PageNumber + 1;
                                    this.AddCurrentPage();
                                    PageNumber2 = PageNumber2 + 1;
                                    PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                }

                                // From page 4 on the remainder count applies; index is only ever
                                // compared with 1 and 4.
                                index = index + 1;
                                if (index == 4)
                                {
                                    // The subtraction uses the per-page count of pages 1 to 3, so
                                    // this must run before dblChild changes.
                                    dblChild = totalCnt - (dblChild * 4) + dblChild;
                                    temp1 = Math.Floor((float)dblChild / 5);
                                }

                                // The same leftmost-first spread as on page 1. Example: 57 gives
                                // 12, 12, 11, 11, 11.
                                if (dblChild == (temp1 * 5))
                                {
                                    iE = (int)temp1;
                                    iD = (int)temp1;
                                    iC = (int)temp1;
                                    iB = (int)temp1;
                                    iA = (int)temp1;
                                }
                                else
                                {
                                    iE = (int)temp1;
                                    iD = (int)temp1;
                                    iC = (int)temp1;
                                    iB = (int)temp1;
                                    iA = (int)temp1;
                                    if (dblChild - (temp1 * 5) > 0)
                                    {
                                        iA = iA + 1;
                                    }
                                    if (dblChild - ((temp1 * 5) + 1) > 0)
                                    {
                                        iB = iB + 1;
                                    }
                                    if (dblChild - ((temp1 * 5) + 2) > 0)
                                    {
                                        iC = iC + 1;
                                    }
                                    if (dblChild - ((temp1 * 5) + 3) > 0)
                                    {
                                        iD = iD + 1;
                                    }
                                    if (dblChild - ((temp1 * 5) + 4) > 0)
                                    {
                                        iE = iE + 1;
                                    }
                                }

                                // Margins, scale and fonts are set up again exactly as for page 1,
                                // because StartPage begins a new page.
                                left = leftMargin;
                                right = rightMargin;
                                bottom = bottomMargin;
                                StartPage();
                                BaseOffset = 0;
                                ComputeScale(pageWidth, pageHeight);

                                thickness = GetScaledLeft(left);
                                thickness1 = GetScaledTop(topMargin);

                                if (ScaleX > ScaleY)
                                {
                                    mgScale = ScaleY;
                                }
                                else
                                {
                                    mgScale = ScaleX;
                                }

                                if (ChartType != 0 && ChartType != 11)
                                {
                                    SmallFontSize2 = (int)((BaseSize + Padding) * mgScale);
                                    TitleFontSize = (int)((TitleFontBase + 2 + Padding) * mgScale);
                                    TitleFontSize2 = (int)((BaseSize + 1 + Padding) * mgScale);
                                    CellFontSize = (int)((BaseSize - 4 + Padding) * mgScale);
                                }
                                else
                                {
                                    SmallFontSize2 = (int)((BaseSize + Padding) * mgScale);
                                    TitleFontSize = (int)((TitleFontBase - 1 + Padding) * mgScale);
                                    TitleFontSize2 = (int)((BaseSize - 1 + Padding) * mgScale);
                                    CellFontSize = (int)((ValueBaseSize - 1 + Padding) * mgScale);
                                }

                                // A fresh page grid replaces the one now inside Page.
                                myGrid1 = new Grid();
                                myGrid1.Width = pageWidth * ScaleX;
                                myGrid1.Height = pageHeight * HeightScale;

                                gridCol1 = new ColumnDefinition();
                                gridCol1.Width = new GridLength(128 * ScaleX);
                                myGrid1.ColumnDefinitions.Add(gridCol1);
                                gridCol1 = new ColumnDefinition();
                                gridCol1.Width = new GridLength(128 * ScaleX);
                                myGrid1.ColumnDefinitions.Add(gridCol1);
                                gridCol1 = new ColumnDefinition();
                                gridCol1.Width = new GridLength(128 * ScaleX);
                                myGrid1.ColumnDefinitions.Add(gridCol1);
                                gridCol1 = new ColumnDefinition();
                                gridCol1.Width = new GridLength(128 * ScaleX);
                                myGrid1.ColumnDefinitions.Add(gridCol1);
                                gridCol1 = new ColumnDefinition();
                                gridCol1.Width = new GridLength(128 * ScaleX);
                                myGrid1.ColumnDefinitions.Add(gridCol1);

                                // Row numbering restarts so the title, heading and content rows of
                                // the new page are again 0 to 3.
                                i123 = -1;
                                gridRow1 = new RowDefinition();
                                myGrid1.RowDefinitions.Add(gridRow1);
                                i123 = i123 + 1;
                                gridRow1 = myGrid1.RowDefinitions[0];
                                gridRow1.Height = new GridLength(18 * ScaleY);

                                sp = new StackPanel();
                                sp.Orientation = Orientation.Vertical;
                                sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                                myGridHC = new Grid();
                                rdHC = new RowDefinition();
                                myGridHC.RowDefinitions.Add(rdHC);
                                cdHC = new ColumnDefinition();
                                myGridHC.ColumnDefinitions.Add(cdHC);
                                vbHC = new Viewbox();

                                myGridHC.Margin = new Thickness(thickness, thickness1, right, bottom);
                                myGridHC.Width = pageWidth * ScaleX;
                                myGridHC.Height = pageHeight * HeightScale;
                                myGridHC.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                Grid.SetRow(vbHC, 0);
                                Grid.SetColumn(vbHC, 0);
                                vbHC.HorizontalAlignment = HorizontalAlignment.Left;
                                vbHC.Stretch = Stretch.Uniform;

                                // The second title row is added before the title is placed, so
                                // i123 - 1 points at row 0.
                                gridRow2 = new RowDefinition();
                                myGrid1.RowDefinitions.Add(gridRow2);
                                i123 = i123 + 1;
                                gridRow2 = myGrid1.RowDefinitions[1];
                                gridRow2.Height = new GridLength(18 * ScaleY);
                                miCity = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];
                                if (ChartType != 0 && ChartType != 11)
                                {
                                    TB = new TextBlock();
                                    TB.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);

                                    Grid.SetRow(TB, (i123) - 1);
                                    Grid.SetRowSpan(TB, 2);
                                    Grid.SetColumn(TB, 0);
                                    Grid.SetColumnSpan(TB, 5);
                                    TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                                    RN2 = new Run();
                                    RN2.FontSize = TitleFontSize;
                                    RN2.FontFamily = Fonts.rfFontStd;
                                    RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    RN2.FontWeight = FontWeights.Bold;
                                    RN2.Text = miCity;
                                    TB.Inlines.Add(RN2);

                                    RN2 = new Run();
                                    RN2.FontSize = TitleFontSize;
                                    RN2.FontFamily = Fonts.rfFontStd;
                                    RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    RN2.FontWeight = FontWeights.Bold;
                                    RN2.Text = "  " + StartDate.Year + " " + Separator + " " + EndDate.Year + separatorText + " ";
                                    TB.Inlines.Add(RN2);

                                    // Same city-dependent title runs as on the first page.
                                    if (DallaRa.GlobalFunction.MaleSet.City == "Delhi")
                                    {
                                        RN2 = new Run();
                                        RN2.FontSize = TitleFontSize;
                                        RN2.FontFamily = Fonts.rfFontStd;
                                        RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        RN2.FontWeight = FontWeights.Bold;
                                        RN2.Text = "fnYyh";
                                        TB.Inlines.Add(RN2);
                                    }
                                    else if (DallaRa.GlobalFunction.MaleSet.City == "Ujjain")
                                    {
                                        RN2 = new Run();
                                        RN2.FontSize = TitleFontSize;
                                        RN2.FontFamily = Fonts.rfFontStd;
                                        RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        RN2.FontWeight = FontWeights.Bold;
                                        RN2.Text = "mTtSu";
                                        TB.Inlines.Add(RN2);
                                    }
                                    else
                                    {
                                        RN2 = new Run();
                                        RN2.FontSize = TitleFontSize - 4;
                                        RN2.FontFamily = Fonts.rfFontStd1;
                                        RN2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);

                                        RN2.Text = DallaRa.GlobalFunction.MaleSet.City;
                                        RN2.FontWeight = FontWeights.Bold;
                                        TB.Inlines.Add(RN2);
                                    }
                                    myGrid1.Children.Add(TB);
                                }
                                else
                                {
                                    TB = new TextBlock();
                                    TB.FontSize = TitleFontSize;
                                    TB.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    TB.FontFamily = Fonts.rfFontStd1;
                                    TB.FontWeight = FontWeights.Bold;
                                    Grid.SetRow(TB, (i123) - 1);
                                    Grid.SetRowSpan(TB, 2);
                                    Grid.SetColumn(TB, 0);
                                    Grid.SetColumnSpan(TB, 5);
                                    TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                                    TB.Text = miCity + " - " + StartDate.Year + " - " + EndDate.Year + ", " + DallaRa.GlobalFunction.MaleSet.City;

                                    myGrid1.Children.Add(TB);
                                }

                                // The column-heading row is rebuilt with its 16 * ScaleY height.
                                gridRow3 = new RowDefinition();
                                myGrid1.RowDefinitions.Add(gridRow3);
                                i123 = i123 + 1;
                                gridRow3 = myGrid1.RowDefinitions[2];
                                gridRow3.Height = new GridLength(16 * ScaleY);
                                strTemp = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources);
                                strTemp1 = ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref LanguageResources);
                                Latitudes = new string[] { strTemp[0], strTemp1[0] };

                                for (int rptniCounter = 0; rptniCounter < 5; rptniCounter++)
                                {
                                    StackPanel stackPanelHeader = new StackPanel();
                                    stackPanelHeader.Orientation = Orientation.Horizontal;
                                    stackPanelHeader.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(stackPanelHeader, i123);
                                    Grid.SetColumn(stackPanelHeader, rptniCounter);
                                    for (int subCounter1 = 0; subCounter1 < Latitudes.Length; subCounter1++)
                                    {
                                        TextBlock HeaderText = new TextBlock();
                                        HeaderText.FontSize = TitleFontSize2;
                                        HeaderText.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        HeaderText.FontFamily = Fonts.rfFontStd;
                                        HeaderText.FontWeight = FontWeights.Bold;
                                        HeaderText.Margin = new Thickness(6, 0, 0, 0);
                                        HeaderText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        HeaderText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        HeaderText.Text = Latitudes[subCounter1]+"    ";
                                        stackPanelHeader.Children.Add(HeaderText);
                                    }
                                    myGrid1.Children.Add(stackPanelHeader);
                                }

                                // The content row of the new page; no note row is added after page
                                // 1.
                                gridRow4 = new RowDefinition();
                                myGrid1.RowDefinitions.Add(gridRow4);

                                i123 = i123 + 1;
                                // qq restarts at 0 while xx is already 0, so the next slot is the
                                // top of the new page's first column.
                                qq = 0;

                                // New inner grids use the slot counts recomputed above for this
                                // page.
                                gridChild1 = new Grid();
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(20 * ScaleX);
                                gridChild1.ColumnDefinitions.Add(gridColChild1);
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(25 * ScaleX);
                                gridChild1.ColumnDefinitions.Add(gridColChild1);
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(83 * ScaleX);
                                gridChild1.ColumnDefinitions.Add(gridColChild1);
                                for (int xCounter = 0; xCounter < iA; xCounter++)
                                {
                                    RowDefinition gridRowChild1 = new RowDefinition();
                                    gridChild1.RowDefinitions.Add(gridRowChild1);
                                }

                                gridChild2 = new Grid();
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(20 * ScaleX);
                                gridChild2.ColumnDefinitions.Add(gridColChild1);
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(25 * ScaleX);
                                gridChild2.ColumnDefinitions.Add(gridColChild1);
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(83 * ScaleX);
                                gridChild2.ColumnDefinitions.Add(gridColChild1);
                                for (int xCounter = 0; xCounter < iB; xCounter++)
                                {
                                    RowDefinition gridRowChild1 = new RowDefinition();
                                    gridChild2.RowDefinitions.Add(gridRowChild1);
                                }

                                gridChild3 = new Grid();
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(20 * ScaleX);
                                gridChild3.ColumnDefinitions.Add(gridColChild1);
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(25 * ScaleX);
                                gridChild3.ColumnDefinitions.Add(gridColChild1);
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(83 * ScaleX);
                                gridChild3.ColumnDefinitions.Add(gridColChild1);
                                for (int xCounter = 0; xCounter < iC; xCounter++)
                                {
                                    RowDefinition gridRowChild1 = new RowDefinition();
                                    gridChild3.RowDefinitions.Add(gridRowChild1);
                                }

                                gridChild4 = new Grid();
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(20 * ScaleX);
                                gridChild4.ColumnDefinitions.Add(gridColChild1);
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(25 * ScaleX);
                                gridChild4.ColumnDefinitions.Add(gridColChild1);
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(83 * ScaleX);
                                gridChild4.ColumnDefinitions.Add(gridColChild1);

                                for (int xCounter = 0; xCounter < iD; xCounter++)
                                {
                                    RowDefinition gridRowChild1 = new RowDefinition();
                                    gridChild4.RowDefinitions.Add(gridRowChild1);
                                }

                                gridChild5 = new Grid();
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(20 * ScaleX);
                                gridChild5.ColumnDefinitions.Add(gridColChild1);
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(25 * ScaleX);
                                gridChild5.ColumnDefinitions.Add(gridColChild1);
                                gridColChild1 = new ColumnDefinition();
                                gridColChild1.Width = new GridLength(83 * ScaleX);
                                gridChild5.ColumnDefinitions.Add(gridColChild1);
                                for (int xCounter = 0; xCounter < iE; xCounter++)
                                {
                                    RowDefinition gridRowChild1 = new RowDefinition();
                                    gridChild5.RowDefinitions.Add(gridRowChild1);
                                }

                                // The inner grids take row 3 and columns 0 to 4 of the new page
                                // grid and join it as each one fills.
                                Grid.SetRow(gridChild1, i123);
                                Grid.SetColumn(gridChild1, 0);

                                Grid.SetRow(gridChild2, i123);
                                Grid.SetColumn(gridChild2, 1);


                                Grid.SetRow(gridChild3, i123);
                                Grid.SetColumn(gridChild3, 2);

                                Grid.SetRow(gridChild4, i123);
                                Grid.SetColumn(gridChild4, 3);

                                Grid.SetRow(gridChild5, i123);
                                Grid.SetColumn(gridChild5, 4);

                            }
                        }
                    }
                }
            }
            // After both passes, ActiveSet is cleared; the early returns above leave it as it was.
            DallaRa.GlobalFunction.ActiveSet = null;
        }

    }
}

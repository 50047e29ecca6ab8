/*
 * Builds one printed page of favourable time windows for fourteen muhurta types between StartDate
 * and EndDate. For each type it builds a comma-separated input string from category 20, a per-type
 * sub-index, the place coordinates and start and end indices from MuhurthaAccess, then runs
 * ParseInputSet. It then scans each dateTable day's slots from muhurtaProcess and merges runs of
 * favourable slots into windows. Days with windows become DataTable rows, with a month heading row
 * before them when the month changes. Those rows plus one heading per type are split into four
 * column quotas and placed in order into four sub-grids, and the page is added when the fourth
 * fills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Collections;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Drawing.Drawing2D;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Text;
using DallaRa;
using System.Windows.Media.Converters;
using System.Drawing;
using System.Windows.Controls.Ribbon;
using System.Drawing.Printing;
using System.Printing;

namespace Horoscope
{
    public partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// left and top are scaled through ScaleHorizontal and ScaleVertical into the outer margin,
        /// while right and bottom go into it unscaled. width and height are passed to SetPageScale
        /// and, multiplied by WidthScale and HeightScale, size both the outer grid and the table
        /// grid. Nothing is returned; the output is the element added to Page and the fields set
        /// along the way, such as the font sizes, Latitudes, timeTable and SelectedDateIndex.
        /// </summary>
        private void BuildMuhurtaGrid5(double left, double right, double top, double bottom, double width, double height)
        {
            // When disabled, nothing is queried or drawn, and the clearing of
            // DallaRa.GlobalFunction.ActiveSet at the end is skipped as well.
            if (IsDisabled)
            {
                return;
            }

            // muhurtaRows collects every printable row before any layout happens. SrNo is one
            // running sequence across all types, and MuhurtaType is the print order 1 to 14. A row
            // with empty Date, Day and Time but a set Year and MonthNo is a month heading. Extra
            // windows of the same day also have empty Date and Day, so only a day's first window
            // shows them.
            System.Data.DataTable muhurtaRows = new System.Data.DataTable();
            DataColumnCollection muhurtaColumns = muhurtaRows.Columns;
            muhurtaColumns.AddRange(new System.Data.DataColumn[7]
              {
                  new System.Data.DataColumn("SrNo", typeof (int)),
                  new System.Data.DataColumn("MuhurtaType", typeof (int)),
                  new System.Data.DataColumn("Day", typeof (String)),
                  new System.Data.DataColumn("Year", typeof (int)),
                  new System.Data.DataColumn("MonthNo", typeof (int)),
                  new System.Data.DataColumn("Date", typeof (String)),
                  new System.Data.DataColumn("Time", typeof (String))
              }
            );

            // Rebuilt from scratch for each type. The fields it gathers, in order, are a leading
            // 0, the category, the sub-index, three coordinate fields, a 0, the start date, the
            // end date, the from index and the to index, then a fixed tail.
            string inputSet = "";

            //Row that is added into the dit 

            DataRow newRow;

            //State that trak the rising event of mut
            bool inWindow = false;

            //status that track th end of mht 
            bool windowHasEnd = false;

            //variable to track starting time 
            string windowStart = "";

            //variable to track ending time 
            string windowEnd = "";

            //hold Dt value 
            DtType rowDate;
            // One DtType instance is reparsed for every dated row. Only its Month and Year are
            // read afterwards, for month-change detection and for the Year and MonthNo columns.
            rowDate = new DtType();

            //track the month of the last added row
            int lastMonth = 0;

            // hold seial number

            int slotCount = 0;

            // number of muhurta types
            int muhurtaTypeCount = 14;


            // count of muhurta types that have time windows

            int typesWithDates = 0;

            //main category category 

            byte categoryIndex = 20;
            // subIndex is chosen per type inside the loop below. Together with categoryIndex it
            // forms both the MuhurthaAccess lookup key and the second and third fields of
            // inputSet.
            byte subIndex = 0;


            //start index from access table 

            byte fromTimeIndex = 0;

            //end index from  accset 
            byte toTimeIndex = 0;

            //for time string 
            string[] toTimes = { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8", "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR" };
            // fromTimes holds the tokens a window may start at and toTimes those it may end at. The index
            // found in each is appended to the input string as the start and end positions, and
            // both must fit in a byte.
            string[] fromTimes = { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8", "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8" };

            // variable to store tha latitude and lagence 


            string placeCoordinates = DallaRa.GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + DallaRa.GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + DallaRa.GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();

            string query = "Select * from PanchangHouseMuhurat where Year=" + StartYear + " order by SNo";
            DallaRa.DBModule.GetDataTable(query, "LeoMaster");


            // categoryIndex stays 20 for all types; only subIndex changes. The do-while runs its
            // body for muhurtaNo 1 through 14, so it always makes exactly fourteen passes.
            categoryIndex = 20;
            int muhurtaNo = 1;
            do
            {
                // muhurtaNo is the print order and subIndex is the sub-index looked up for it. They
                // differ from 2 onward: 2 maps to 14, and 7 and 8 map to 7 and 6. The headings in
                // sectionHeadings are picked by MuhurtaType - 1, so reordering this list means reordering sectionHeadings as
                // well.
                if (muhurtaNo == 1)
                {
                    subIndex = 1;
                    // Example for muhurtaNo 2: the string starts "0,20,14," and continues with the
                    // three coordinate fields, ",0,", the two dates as formatted by DateToStr, and
                    // a trailing comma. Every branch builds the same shape and differs only in
                    // subIndex.
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 2)
                {
                    subIndex = 14;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 3)
                {
                    subIndex = 2;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 4)
                {
                    subIndex = 3;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 5)
                {
                    subIndex = 4;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 6)
                {
                    subIndex = 5;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 7)
                {
                    subIndex = 7;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 8)
                {
                    subIndex = 6;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 9)
                {
                    subIndex = 8;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 10)
                {
                    subIndex = 9;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 11)
                {
                    subIndex = 10;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 12)
                {
                    subIndex = 11;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 13)
                {
                    subIndex = 12;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }
                else if (muhurtaNo == 14)
                {
                    subIndex = 13;
                    inputSet = "0," + categoryIndex + "," + subIndex + "," + placeCoordinates + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
                }

                // Only the first matching row is used, and a row must exist for every (20, subIndex) pair
                // or Rows[0] throws. FromTime is matched against fromTimes and ToTime against toTimes by exact
                // string comparison. When no token matches, fromTimeIndex or toTimeIndex keeps the value from the
                // previous type.
                string accessQuery = "Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + categoryIndex + " and SubIndex=" + subIndex;
                var accessTimes = DallaRa.DBModule.GetDataTable(accessQuery, "LeoMaster");

                // Finds the position of FromTime in fromTimes. Example: a FromTime of "SR+2" stops
                // the loop at gl = 2. "SS" would stop it at 17, because fromTimes lists all the SR
                // tokens first.
                for (int gl = 0; gl < fromTimes.Length; gl++)
                {
                    if (accessTimes.Rows[0]["FromTime"].ToString() == fromTimes[gl])
                    {
                        fromTimeIndex = (byte)gl;
                        break;
                    }
                }

                // toTimes lists the SS tokens first and ends with SR, so the same text maps to
                // different indices in the two arrays. "SS" is 8 here but 17 in fromTimes, and
                // "SR" is 25 here but 0 there.
                for (int um = 0; um < toTimes.Length; um++)
                {
                    if (accessTimes.Rows[0]["ToTime"].ToString() == toTimes[um])
                    {
                        toTimeIndex = (byte)um;
                        break;
                    }
                }

                // With FromTime "SR+2" and ToTime "SS", this appends "2,8,". Both numbers are
                // positions in the two arrays above, so reordering either array changes what is
                // sent for every type.
                inputSet = inputSet + fromTimeIndex.ToString() + "," + toTimeIndex.ToString() + ",";

                // The tail is the same for every type: eight fixed numeric fields, a fixed text
                // field, then the city of MaleSet between "##" markers and a final "S".
                inputSet = inputSet + "-1,-1,0,-1,-1,1,0,0,Ind.##" + DallaRa.GlobalFunction.MaleSet.City + "##S";
                // ParseInputSet runs once per type, before this type's date loop reads dateTable
                // and calls into muhurtaProcess.
                ParseInputSet(inputSet);

                // typesWithDates counts the types with at least one time window. It sizes the section
                // heading rows in totalSlots.
                int ajkStart = slotCount;

                // A fresh list for each type, cleared again for each date. It holds the current
                // day's windows as "start-end" strings.
                var timeWindows = new ArrayList();
                // lastMonth is reset for each type, so a type's first dated day always opens with a
                // month heading, even when the month matches the previous type's last row.
                lastMonth = 0;

                // Each dateTable row is one day. Its column 0 date text feeds rowDate and, cut at
                // the first '/', the Date column; its Day column feeds the Day field.
                for (int dateIndex = 0; dateIndex < dateTable.Rows.Count; dateIndex++)
                {
                    var cmd = dateTable.Rows[dateIndex][0].ToString();
                    rowDate.StrToDtType(cmd);
                    // SelectedDateIndex must be set before CallFillTime, which receives it and
                    // fills timeBuffer by ref. timeBuffer[i] is then read as the state of
                    // timeTable row i.
                    bestTimeIndex = 0;
                    SelectedDateIndex = dateIndex;

                    // timeTable rows are the day's slots: column 0 holds a slot's start text and
                    // column 1 its end text. timeBuffer holds one state per row at the same index.
                    timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
                    recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);

                    // Window state is reset for each day, so no window ever spans two days.
                    inWindow = false;
                    windowHasEnd = false;
                    windowStart = "";
                    windowEnd = "";
                    timeWindows.Clear();

                    // A run of 0 states merges into one window, from the first slot's start to the
                    // last slot's end, and a 1 closes it. Example with states 1, 0, 0, 1, 0 over
                    // slots s0 to s4: the 1 at s3 emits the window from s1's start to s2's end,
                    // and the last-slot check emits s4's start to s4's end. Any value other than 0
                    // or 1 leaves an open window open, so a later 0 stretches the window over that
                    // slot.
                    for (int slotIndex = 0; slotIndex < timeTable.Rows.Count; slotIndex++)
                    {
                        cmd = timeTable.Rows[slotIndex][0].ToString();
                        //Favourable 
                        if (timeBuffer[slotIndex] == 0)
                        {
                            //Start of Mut

                            if (inWindow == false)
                            {
                                // Opening a window records both of its ends at once. A one-slot
                                // window therefore already has an end, and the next 1 or the
                                // last-slot check can emit it.
                                windowStart = cmd;
                                inWindow = true;
                                cmd = timeTable.Rows[slotIndex][1].ToString();
                                windowEnd = cmd;
                                windowHasEnd = true;
                            }
                            else
                            {
                                cmd = timeTable.Rows[slotIndex][1].ToString();
                                windowEnd = cmd;
                                windowHasEnd = true;
                            }
                        }
                        else if (timeBuffer[slotIndex] == 1)
                        {
                            // A 1 with no open window changes nothing, so a run of unfavourable
                            // slots emits nothing.
                            if (inWindow == true)
                            {
                                if (windowHasEnd == true)
                                {
                                    cmd = windowStart + "-" + windowEnd;

                                    timeWindows.Add(cmd);
                                    inWindow = false;
                                    windowHasEnd = false;
                                }
                            }
                        }

                        // The last-slot check runs after that slot's state checks, so a window
                        // that opens or grows on the last slot is still emitted. An empty
                        // timeTable skips the loop and leaves timeWindows empty.
                        if (slotIndex == timeTable.Rows.Count - 1)
                        {
                            if (inWindow == true)
                            {
                                if (windowHasEnd == true)
                                {
                                    cmd = windowStart + "-" + windowEnd;

                                    timeWindows.Add(cmd);
                                    inWindow = false;
                                    windowHasEnd = false;
                                }
                            }
                        }
                    }

                    // Days with no window add no rows at all, not even a month heading. A month
                    // with no window for this type is therefore absent from its section.
                    if (timeWindows.Count > 0)
                    {
                        // A heading row goes before the day's first window row when the day's
                        // month differs from the last dated row of this type. The heading counts
                        // toward slotCount, so it takes part in the column arithmetic.
                        if (rowDate.Month != lastMonth)
                        {
                            lastMonth = rowDate.Month;
                            slotCount += 1;
                            newRow = muhurtaRows.NewRow();
                            newRow["SrNo"] = slotCount;
                            newRow["MuhurtaType"] = muhurtaNo;
                            newRow["Year"] = rowDate.Year;
                            newRow["MonthNo"] = rowDate.Month;
                            newRow["Date"] = "";
                            newRow["Time"] = "";
                            newRow["Day"] = "";
                            muhurtaRows.Rows.Add(newRow);
                        }

                        // Each window gets its own row and SrNo. Example: a day with windows A and
                        // B gives two rows; the first carries the date and the day, and the second
                        // only its time.
                        for (int windowIndex = 0; windowIndex < timeWindows.Count; windowIndex++)
                        {
                            slotCount += 1;
                            newRow = muhurtaRows.NewRow();
                            newRow["SrNo"] = slotCount;
                            newRow["MuhurtaType"] = muhurtaNo;
                            newRow["Year"] = rowDate.Year;
                            newRow["MonthNo"] = rowDate.Month;

                            if (windowIndex == 0)
                            {
                                // The date cell is the text of dateTable column 0 up to its first
                                // '/'. For type 1, this text is later passed to Convert.ToInt32 as
                                // the day of a DateTime.
                                newRow["Date"] = dateTable.Rows[dateIndex][0].ToString().Split('/')[0];
                                newRow["Day"] = dateTable.Rows[dateIndex]["Day"].ToString();
                            }
                            else
                            {
                                newRow["Date"] = "";
                                newRow["Day"] = "";
                            }

                            newRow["Time"] = timeWindows[windowIndex].ToString();
                            // Rows enter muhurtaRows in build order, and SrNo records that order
                            // for the placement pass.
                            muhurtaRows.Rows.Add(newRow);

                        }

                    }
                }

                // slotCount only grows, so comparing it with its value from before the date loop
                // shows whether this type added any row.
                if (slotCount > ajkStart)
                {
                    typesWithDates += 1;
                }

                muhurtaNo += 1;
            } while (muhurtaNo <= muhurtaTypeCount);

            // Every muhurta type that has a time window also takes one section heading row, so
            // typesWithDates is added to the data-row count. totalSlots is then the number of grid rows the placement
            // loop below fills.
            slotCount = slotCount + typesWithDates;

            // columnCount is both the number of quotas and the column span used by the title and
            // the header rules.
            byte columnCount = 4;

            int totalSlots = slotCount;
            // Splits the total row count across four columns, with the extra rows going to the
            // leftmost ones. Example: totalSlots = 10 gives rowsPerColumn = 2 and a remainder of 2, so the columns
            // get 3, 3, 2 and 2 rows. The four counts always add up to totalSlots.
            int rowsPerColumn = Convert.ToInt32(Math.Floor((double)totalSlots / (double)4));

            int column1Rows = 0;
            int column2Rows = 0;
            int column3Rows = 0;
            int column4Rows = 0;

            // When totalSlots divides evenly by four, every column gets rowsPerColumn. Otherwise
            // the tests below hand out the remainder one row at a time, starting from the left.
            if (totalSlots == rowsPerColumn * columnCount)
            {
                column4Rows = rowsPerColumn;
                column3Rows = rowsPerColumn;
                column2Rows = rowsPerColumn;
                column1Rows = rowsPerColumn;
            }
            else
            {
                column4Rows = rowsPerColumn;
                column3Rows = rowsPerColumn;
                column2Rows = rowsPerColumn;
                column1Rows = rowsPerColumn;

                if ((totalSlots - rowsPerColumn * columnCount) > 0)
                {
                    column1Rows = column1Rows + 1;
                }

                // Each later test subtracts one more. With a remainder r, column 1 gains a row
                // when r > 0, column 2 when r > 1 and column 3 when r > 2. Example: totalSlots 11
                // gives rowsPerColumn 2 and r = 3, so the columns get 3, 3, 3 and 2 rows.
                if ((totalSlots - (rowsPerColumn * columnCount + 1)) > 0)
                {
                    column2Rows = column2Rows + 1;
                }

                if ((totalSlots - (rowsPerColumn * columnCount + 2)) > 0)
                {
                    column3Rows = column3Rows + 1;
                }


                if ((totalSlots - (rowsPerColumn * columnCount + 3)) > 0)
                {
                    column4Rows = column4Rows + 1;
                }
            }

            // With fewer rows than columns, every row goes to the fourth sub-grid.
            if (rowsPerColumn == 0)
            {
                column1Rows = 0;
                column2Rows = 0;
                column3Rows = 0;
                // With columnIndex starting at 3 and the fourth sub-grid placed in Grd1 column 0,
                // a short list ends up in the leftmost column. Example: totalSlots 3 gives
                // rowsPerColumn 0 and column4Rows 3.
                column4Rows = totalSlots;
            }

            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            // BaseOffset is cleared and SetPageScale is called before any scaled value is read.
            // ScaleHorizontal, ScaleVertical, ScaleX, RowScale, WidthScale and HeightScale are
            // used only after this point.
            SetPageScale(width, height);

            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(top);
            // The font scale is the smaller of ScaleX and RowScale.
            double fontScale = ScaleX;
            if (ScaleX > RowScale)
            {
                fontScale = RowScale;
            }

            // The int casts truncate the sizes. Example: with BaseSize + Padding = 10 and
            // fontScale 0.85, this branch gives SmallFontSize2 = (int)8.5 = 8 and CellFontSize =
            // (int)(6 * 0.85) = 5. ChartType values other than 0 and 11 also get the Hindi-font
            // title with a separate city run; 0 and 11 get a single English-font title.
            if ((ChartType) != 0 && (ChartType != 11))
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                CellFontSize = (int)((BaseSize - 4 + Padding) * fontScale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase - 1 + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * fontScale);
            }


            // Four equal columns of 110 * ScaleX. Each sub-grid below splits its column as 20
            // + 18 + 72 = 110 for date, weekday and time.
            Grid Grd1 = new Grid();
            // Grd1 is sized to the scaled page area, while its columns are 110 * ScaleX each. The
            // table width therefore follows ScaleX rather than WidthScale, and the Viewbox later
            // scales the whole grid uniformly into hd.
            Grd1.Width = width * WidthScale;
            Grd1.Height = height * HeightScale;
            ColumnDefinition CDef = new ColumnDefinition();
            CDef.Width = new GridLength(110 * ScaleX);
            Grd1.ColumnDefinitions.Add(CDef);
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength(110 * ScaleX);
            Grd1.ColumnDefinitions.Add(CDef);
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength(110 * ScaleX);
            Grd1.ColumnDefinitions.Add(CDef);
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength(110 * ScaleX);
            Grd1.ColumnDefinitions.Add(CDef);

            // GrdRow tracks the index of the last row added to Grd1. Rows 0 and 1 hold the title,
            // row 2 the column labels and row 3 the four sub-grids.
            int GrdRow = -1;
            Grd1.RowDefinitions.Add(new RowDefinition());
            GrdRow += 1;
            Grd1.RowDefinitions[0].Height = new GridLength((18 * RowScale));


            StackPanel pnlNow = new StackPanel();
            pnlNow.Orientation = Orientation.Vertical;
            pnlNow.HorizontalAlignment = HorizontalAlignment.Center;


            // hd is a single-cell grid placed on the page by its margin, and vb sits in its only
            // cell.
            Grid hd = new Grid();

            hd.RowDefinitions.Add(new RowDefinition());
            
            hd.ColumnDefinitions.Add(new ColumnDefinition());
           
            // With Stretch set to Uniform, vb scales its child to fit hd and keeps the table's
            // proportions.
            Viewbox vb = new Viewbox();

            hd.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            hd.Width = width * WidthScale;
            hd.Height = height * HeightScale;
            hd.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = System.Windows.Media.Stretch.Uniform;


            Grd1.RowDefinitions.Add(new RowDefinition());
            GrdRow += 1;
            Grd1.RowDefinitions[1].Height = new GridLength((18 * RowScale));

            // Fest is the first piece of the split PrnMuhurtaRpt resource. Pieces 1 to 8 of the
            // same resource are used as section headings further down.
            string Fest = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];

            if ((ChartType) != 0 && (ChartType != 11))
            {
                TextBlock TBlk = new TextBlock();
                TBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // GrdRow is 1 here, so the title starts at row 0 and spans both 18 * RowScale rows
                // across all four columns.
                Grid.SetRow(TBlk, GrdRow - 1);
                Grid.SetRowSpan(TBlk, 2);
                Grid.SetColumn(TBlk, 0);
                Grid.SetColumnSpan(TBlk, columnCount);
                TBlk.HorizontalAlignment = HorizontalAlignment.Center;
                TBlk.VerticalAlignment = VerticalAlignment.Center;
                Run Rn = new Run();
                Rn.FontSize = TitleFontSize;
                Rn.FontFamily = Fonts.HindiFont;
                Rn.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Rn.FontWeight = FontWeights.Bold;
                Rn.Text = Fest;
                TBlk.Inlines.Add(Rn);
                Rn = new Run();
                Rn.FontSize = TitleFontSize;
                Rn.FontFamily = Fonts.HindiFont;
                Rn.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Rn.Text = " " + Separator + " ";
                Rn.FontWeight = FontWeights.Bold;
                TBlk.Inlines.Add(Rn);

                // Two cities get fixed title text in the Hindi font. Any other city is printed as
                // its stored name in the English font, 4 units smaller than the rest of the title.
                if (DallaRa.GlobalFunction.MaleSet.City == "Delhi")
                {
                    Rn = new Run();
                    Rn.FontSize = TitleFontSize;
                    Rn.FontFamily = Fonts.HindiFont;
                    Rn.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    Rn.FontWeight = FontWeights.Bold;
                    Rn.Text = "fnYyh";
                    TBlk.Inlines.Add(Rn);
                }
                else if (DallaRa.GlobalFunction.MaleSet.City == "Ujjain")
                {
                    Rn = new Run();
                    Rn.FontSize = TitleFontSize;
                    Rn.FontFamily = Fonts.HindiFont;
                    Rn.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    Rn.FontWeight = FontWeights.Bold;
                    Rn.Text = "mTtSu";
                    TBlk.Inlines.Add(Rn);
                }
                else
                {
                    Rn = new Run();
                    Rn.FontSize = TitleFontSize - 4;
                    Rn.FontFamily = Fonts.EnglishFont;
                    Rn.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    Rn.Text = DallaRa.GlobalFunction.MaleSet.City;
                    Rn.FontWeight = FontWeights.Bold;
                    TBlk.Inlines.Add(Rn);
                }

                Grd1.Children.Add(TBlk);
            }
            else
            {
                // In this branch the whole title is one English-font line that joins Fest and the
                // city with " - ".
                TextBlock TBlk = new TextBlock();
                TBlk.FontSize = TitleFontSize;
                TBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                TBlk.FontFamily = Fonts.EnglishFont;
                TBlk.FontWeight = FontWeights.Bold;
                Grid.SetRow(TBlk, GrdRow - 1);
                Grid.SetRowSpan(TBlk, 2);
                Grid.SetColumn(TBlk, 0);
                Grid.SetColumnSpan(TBlk, columnCount);
                TBlk.HorizontalAlignment = HorizontalAlignment.Center;
                TBlk.VerticalAlignment = VerticalAlignment.Center;
                TBlk.Text = Fest + " - " + DallaRa.GlobalFunction.MaleSet.City;
                Grd1.Children.Add(TBlk);
            }


            Grd1.RowDefinitions.Add(new RowDefinition());
            GrdRow += 1;
            Grd1.RowDefinitions[2].Height = new GridLength((16 * RowScale));

            // Latitudes holds the two column labels, which repeat over each of the four columns: a
            // piece of PrnPanchRpt4 and a piece of Time.
            Latitudes = new string[]
            {
                ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0],
                ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref LanguageResources)[0]
            };

            // Header row 2 (16 * RowScale high) gets one horizontal panel per column. Each panel
            // holds both labels, with a 6-unit left margin and trailing spaces between them.
            for (int hrc = 0; hrc < columnCount; hrc++)
            {
                StackPanel spRow = new StackPanel();
                spRow.Orientation = Orientation.Horizontal;
                spRow.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(spRow, GrdRow);
                Grid.SetColumn(spRow, hrc);
                for (int wan = 0; wan < Latitudes.Length; wan++)
                {
                    TextBlock TBlk = new TextBlock();
                    TBlk.FontSize = TitleFontSize2;
                    TBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    TBlk.FontFamily = Fonts.HindiFont;
                    TBlk.FontWeight = FontWeights.Bold;
                    TBlk.Margin = new Thickness(6, 0, 0, 0);
                    TBlk.HorizontalAlignment = HorizontalAlignment.Center;
                    TBlk.VerticalAlignment = VerticalAlignment.Center;
                    TBlk.Text = Latitudes[wan] + "    ";
                    spRow.Children.Add(TBlk);
                }
                Grd1.Children.Add(spRow);

            }


            // Row 3 gets no fixed height, so in WPF it takes the default star size and fills the
            // rest of Grd1 below the 18 + 18 + 16 rows.
            Grd1.RowDefinitions.Add(new RowDefinition());
            GrdRow += 1;

            int row1 = GrdRow;

            Grid grActive = new Grid();
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength((20 * ScaleX));
            grActive.ColumnDefinitions.Add(CDef);
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength((18 * ScaleX));
            grActive.ColumnDefinitions.Add(CDef);
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength((72 * ScaleX));
            grActive.ColumnDefinitions.Add(CDef);

            // A sub-grid gets exactly its quota of rows. Headings and month labels later get a
            // fixed 16 * RowScale height, while data rows keep the star height and share what
            // remains, so a column with more headings has shorter data rows.
            for (int hrc = 0; hrc < column1Rows; hrc++)
            {
                grActive.RowDefinitions.Add(new RowDefinition());

            }

            Grid grActive2 = new Grid();
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength(20 * ScaleX);
            grActive2.ColumnDefinitions.Add(CDef);
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength((18 * ScaleX));
            grActive2.ColumnDefinitions.Add(CDef);
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength((72 * ScaleX));
            grActive2.ColumnDefinitions.Add(CDef);


            for (int hrc = 0; hrc < column2Rows; hrc++)
            {
                grActive2.RowDefinitions.Add(new RowDefinition());
            }


            Grid grActive3 = new Grid();
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength((20 * ScaleX));
            grActive3.ColumnDefinitions.Add(CDef);
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength((18 * ScaleX));
            grActive3.ColumnDefinitions.Add(CDef);
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength((72 * ScaleX));
            grActive3.ColumnDefinitions.Add(CDef);

            for (int hrc = 0; hrc < column3Rows; hrc++)
            {
                grActive3.RowDefinitions.Add(new RowDefinition());
            }

            Grid grActive4 = new Grid();
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength((20 * ScaleX));
            grActive4.ColumnDefinitions.Add(CDef);
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength((18 * ScaleX));
            grActive4.ColumnDefinitions.Add(CDef);
            CDef = new ColumnDefinition();
            CDef.Width = new GridLength((72 * ScaleX));
            grActive4.ColumnDefinitions.Add(CDef);

            for (int hrc = 0; hrc < column4Rows; hrc++)
            {
                grActive4.RowDefinitions.Add(new RowDefinition());
            }

            Grid.SetRow(grActive, GrdRow);
            Grid.SetColumn(grActive, 0);

            Grid.SetRow(grActive2, GrdRow);
            Grid.SetColumn(grActive2, 1);

            Grid.SetRow(grActive3, GrdRow);
            Grid.SetColumn(grActive3, 2);


            Grid.SetRow(grActive4, GrdRow);
            // When rowsPerColumn is 0, the fourth sub-grid is placed in Grd1 column 0, the only
            // column that receives rows.
            Grid.SetColumn(grActive4, (rowsPerColumn == 0) ? 0 : 3);


            // currentType is the type whose heading was placed last. columnIndex selects the sub-grid being
            // filled, 0 to 3 from left to right.
            int currentType = 0;
            int columnIndex = (rowsPerColumn == 0) ? 3 : 0;
            lastMonth = 0;
            // row1 now counts rows inside the current sub-grid, not rows of Grd1. The headings in
            // sectionHeadings are indexed by MuhurtaType - 1, so their order must follow muhurtaNo above, not
            // the order of the resource text.
            row1 = 0;
            // headings of the muhurta types
            string[] sectionHeadings = new string[]
            {
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[1],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[8],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[2],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[3],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[4],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[5],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[6],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[7],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[0],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[1],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[2],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[3],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[4],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources)[5]
            };

            // The festival report is requested for StartDate's year, on StartDate's day but in
            // month 1. Only its second output, fin2, is read here.
            var cal = new Panchang();
            var Date1 = new DtType();
            Date1.Day = StartDate.Day;
            Date1.Month = 1;
            Date1.Year = StartDate.Year;
            string desc = "For Important Muhurta";
            DateTime Dt1 = new DateTime();
            DateTime Dt2 = new DateTime();
            DateTime Dt3 = new DateTime();
            var Dt4 = new DtType();

            var Tm1 = new TmType();
            Tm1.StrToTmType("12:00:00");
            Hashtable fin, fin2, fin3, fin4, fin5;
            cal.PanchangYearlyFestivalReport(Date1, desc, 2, out fin, out fin2, out fin3, out fin4, out fin5, ChartType);
            int[] EvalsX = null;


            // Types are visited in print order, and Select returns each type's rows sorted by
            // SrNo, which is their build order. Headings, month labels and windows therefore come
            // out in the order they were built.
            for (int hrc = 1; hrc <= muhurtaTypeCount; hrc++)
            {
                if (hrc == 1)
                {
                    // Dt1 and Dt2 are parsed from fin2[0] and fin2[1] on the first pass only. They
                    // bound, inclusively, the dates of type-1 rows that get HighlightColor.
                    Dt4.StrToDtType(fin2[0].ToString());
                    Dt1 = new DateTime(Convert.ToInt32(Dt4.Year), Convert.ToInt32(Dt4.Month), Convert.ToInt32(Dt4.Day));
                    Dt4.StrToDtType(fin2[1].ToString());
                    Dt2 = new DateTime(Convert.ToInt32(Dt4.Year), Convert.ToInt32(Dt4.Month), Convert.ToInt32(Dt4.Day));
                }
                DataRow[] typeRows = muhurtaRows.Select("MuhurtaType=" + hrc, "SrNo ASC");

                for (int wan = 0; wan < typeRows.Length; wan++)
                {
                    // Runs on the first row of each type, because currentType starts at 0 and
                    // types arrive in order. It places one section heading and resets lastMonth,
                    // so the type's first row is taken as a month heading, matching the heading
                    // row stored at build time.
                    if (currentType != Convert.ToInt32(typeRows[wan]["MuhurtaType"]))
                    {
                        lastMonth = 0;
                        currentType = Convert.ToInt32(typeRows[wan]["MuhurtaType"]);

                        Border bdMained = new Border();
                        bdMained.BorderThickness = new Thickness(.25, .25, .25, .25);
                        bdMained.Background = new SolidColorBrush(ChartData.ChartColors.SectionBackColor);
                        bdMained.HorizontalAlignment = HorizontalAlignment.Stretch;


                        TextBlock TBlk1 = new TextBlock();
                        TBlk1.FontSize = SmallFontSize2;
                        TBlk1.Foreground = new SolidColorBrush(ChartData.ChartColors.SectionForeColor);
                        TBlk1.FontFamily = Fonts.HindiFont;
                        TBlk1.FontWeight = FontWeights.Bold;
                        TBlk1.HorizontalAlignment = HorizontalAlignment.Center;
                        TBlk1.VerticalAlignment = VerticalAlignment.Center;
                        // sectionHeadings is zero-based, while MuhurtaType starts at 1.
                        TBlk1.Text = sectionHeadings[currentType - 1];

                        bdMained.Child = TBlk1;
                        Grid.SetColumn(bdMained, 0);
                        Grid.SetRow(bdMained, row1);
                        Grid.SetColumnSpan(bdMained, 3);

                        // The heading takes one row of the current sub-grid. If that fills the
                        // quota, the sub-grid is attached to Grd1 and filling moves on to the next
                        // one. A type can therefore start in one column and continue in the next
                        // without a repeated heading.
                        if (columnIndex == 0)
                        {
                            grActive.RowDefinitions[row1].Height = new GridLength((16 * RowScale));
                            grActive.Children.Add(bdMained);
                            row1 = row1 + 1;
                            if (row1 >= column1Rows)
                            {
                                row1 = 0;
                                columnIndex = columnIndex + 1;
                                Grd1.Children.Add(grActive);
                            }

                        }
                        else if (columnIndex == 1)
                        {
                            grActive2.RowDefinitions[row1].Height = new GridLength((16 * RowScale));
                            grActive2.Children.Add(bdMained);
                            row1 = row1 + 1;
                            if (row1 >= column2Rows)
                            {
                                row1 = 0;
                                columnIndex = columnIndex + 1;
                                Grd1.Children.Add(grActive2);
                            }
                        }
                        else if (columnIndex == 2)
                        {
                            grActive3.RowDefinitions[row1].Height = new GridLength((16 * RowScale));
                            grActive3.Children.Add(bdMained);
                            row1 = row1 + 1;
                            if (row1 >= column3Rows)
                            {
                                row1 = 0;
                                columnIndex = columnIndex + 1;
                                Grd1.Children.Add(grActive3);
                            }
                        }
                        else if (columnIndex == 3)
                        {
                            grActive4.RowDefinitions[row1].Height = new GridLength((16 * RowScale));
                            grActive4.Children.Add(bdMained);
                            row1 = row1 + 1;
                            // Filling the fourth quota finishes the page: rules, borders and the
                            // outer wrappers are added, and hd goes onto Page. The same block
                            // appears again after the data rows below.
                            if (row1 >= column4Rows)
                            {
                                row1 = 0;
                                columnIndex = 0;
                                Grd1.Children.Add(grActive4);


                                Border bd1 = new Border();
                                bd1 = new Border();
                                bd1.BorderThickness = new Thickness(0, 0, 0, 1);
                                bd1.CornerRadius = new CornerRadius(BorderRadius);
                                bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                bd1.VerticalAlignment = VerticalAlignment.Top;
                                // Horizontal rules frame the column-label row, row 2, at its top
                                // and bottom.
                                Grid.SetRow(bd1, 2);
                                Grid.SetColumn(bd1, 0);
                                Grid.SetColumnSpan(bd1, columnCount);
                                Grd1.Children.Add(bd1);

                                bd1 = new Border();
                                bd1.BorderThickness = new Thickness(0, 0, 0, 1);
                                bd1.CornerRadius = new CornerRadius(BorderRadius);
                                bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                bd1.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(bd1, 2);
                                Grid.SetColumn(bd1, 0);
                                Grid.SetColumnSpan(bd1, columnCount);
                                Grd1.Children.Add(bd1);

                                bd1 = new Border();
                                bd1.BorderThickness = new Thickness(0, 0, 0, 1);
                                bd1.CornerRadius = new CornerRadius(BorderRadius);
                                bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                bd1.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(bd1, GrdRow - 1);
                                Grid.SetColumn(bd1, 0);
                                Grid.SetColumnSpan(bd1, columnCount);
                                Grd1.Children.Add(bd1);

                                // Adds a right-edge rule to each of the four columns, starting at
                                // row 2 and spanning GrdRow - 1 rows, which covers the label row
                                // and the sub-grid row.
                                EvalsX = new int[] { 0, 1, 2, 3 };
                                for (int fltr = 0; fltr < EvalsX.Length; fltr++)
                                {
                                    bd1 = new Border();
                                    bd1.BorderThickness = new Thickness(1, 0, 0, 0);
                                    bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    bd1.HorizontalAlignment = HorizontalAlignment.Right;
                                    bd1.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(bd1, 2);
                                    Grid.SetColumn(bd1, EvalsX[fltr]);
                                    Grid.SetRowSpan(bd1, GrdRow - 1);
                                    Grd1.Children.Add(bd1);
                                }

                                // Without the outer border, single rules take the place of its
                                // right, left and bottom edges.
                                if (!ShowOuterBorder)
                                {
                                    bd1 = new Border();
                                    bd1.BorderThickness = new Thickness(1, 0, 0, 0);
                                    bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    bd1.HorizontalAlignment = HorizontalAlignment.Right;
                                    bd1.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(bd1, 2);
                                    // Column 5 is beyond the four defined columns, and a WPF Grid
                                    // places such an element in its last column, so this rule sits
                                    // on the table's right edge.
                                    Grid.SetColumn(bd1, 5);
                                    Grid.SetRowSpan(bd1, GrdRow + 1);
                                    Grd1.Children.Add(bd1);

                                    bd1 = new Border();
                                    bd1.BorderThickness = new Thickness(1, 0, 0, 0);
                                    bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    bd1.HorizontalAlignment = HorizontalAlignment.Left;
                                    bd1.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(bd1, 2);
                                    Grid.SetColumn(bd1, 0);
                                    Grid.SetRowSpan(bd1, GrdRow + 1);
                                    Grd1.Children.Add(bd1);

                                    bd1 = new Border();
                                    bd1.BorderThickness = new Thickness(0, 0, 0, 1);
                                    bd1.CornerRadius = new CornerRadius(BorderRadius);
                                    bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    bd1.VerticalAlignment = VerticalAlignment.Bottom;
                                    Grid.SetRow(bd1, GrdRow);
                                    Grid.SetColumn(bd1, 0);
                                    Grid.SetColumnSpan(bd1, columnCount);
                                    Grd1.Children.Add(bd1);
                                }

                                // bdOuter is always created and always wraps Grd1; only when
                                // ShowOuterBorder is set does it get a visible 1-unit rounded
                                // border.
                                Border bdOuter = new Border();
                                if (ShowOuterBorder)
                                {
                                    bdOuter.BorderThickness = new Thickness(1, 1, 1, 1);
                                    bdOuter.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    bdOuter.CornerRadius = new CornerRadius(BorderRadius);
                                }

                                int PtRow1 = 1;
                                // AddRangeRowRules and AddVerticalRulesAt receive Grd1 by ref
                                // after all four sub-grids are attached to it.
                                AddRangeRowRules(ref Grd1, 2, PtRow1 + 1, GrdRow);

                                AddVerticalRulesAt(ref Grd1, 1, new int[] { 0, 2, 4 }, GrdRow);

                                // The nesting is Grd1 inside bdOuter inside vb inside hd, and hd
                                // is the only element this method adds to Page.
                                bdOuter.Child = Grd1;
                                vb.Child = bdOuter;
                                hd.Children.Add(vb);
                                Page.Children.Add(hd);
                            }
                        }

                    }

                    Border Bder;
                    // MonthNo changes exactly where a heading row was stored, because both passes
                    // reset lastMonth per type and walk the rows in the same order. A stored
                    // heading row therefore takes this branch and becomes a full-width month
                    // label.
                    if (lastMonth != Convert.ToInt32(typeRows[wan]["MonthNo"]))
                    {
                        lastMonth = Convert.ToInt32(typeRows[wan]["MonthNo"]);

                        Bder = new Border();
                        Bder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        // A month heading has no date of its own. Its year, and for highlighting
                        // its day, come from the next row, which is always the first dated row of
                        // that month. For the same reason, wan + 1 stays inside typeRows.
                        if (hrc == 1)
                        {
                            if (typeRows[wan + 1]["Date"].ToString() != "")
                                Dt3 = new DateTime(Convert.ToInt32(typeRows[wan + 1]["Year"]), lastMonth, Convert.ToInt32(typeRows[wan + 1]["Date"]));

                            // For a month label the test uses the following day's date, so the
                            // label is highlighted when its first listed day lies between Dt1 and
                            // Dt2.
                            if (Dt1.CompareTo(Dt3) <= 0 && Dt2.CompareTo(Dt3) >= 0)
                            {
                                Bder.Background = new SolidColorBrush(ChartData.ChartColors.HighlightColor);
                            }
                        }


                        TextBlock TBlk1 = new TextBlock();
                        TBlk1.FontSize = SmallFontSize2;
                        TBlk1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        TBlk1.FontFamily = Fonts.HindiFont;
                        TBlk1.FontWeight = FontWeights.Bold;
                        TBlk1.HorizontalAlignment = HorizontalAlignment.Center;
                        TBlk1.VerticalAlignment = VerticalAlignment.Center;
                        // MonthNo 1 to 12 selects MonthNames 0 to 11. The label joins the month
                        // name, separatorText and the year of the next row.
                        TBlk1.Text = MonthNames[lastMonth - 1] + separatorText + " " + typeRows[wan + 1]["Year"].ToString();

                        Bder.Child = TBlk1;
                        Grid.SetColumn(Bder, 0);
                        Grid.SetRow(Bder, row1);
                        Grid.SetColumnSpan(Bder, 3);
                        // Month labels get the same fixed 16 * RowScale height as section
                        // headings. The label's border is added to the sub-grid in the shared step
                        // below.
                        if (columnIndex == 0)
                        {
                            grActive.RowDefinitions[row1].Height = new GridLength((16 * RowScale));
                        }
                        else if (columnIndex == 1)
                        {
                            grActive2.RowDefinitions[row1].Height = new GridLength((16 * RowScale));
                        }
                        else if (columnIndex == 2)
                        {
                            grActive3.RowDefinitions[row1].Height = new GridLength((16 * RowScale));
                        }
                        else if (columnIndex == 3)
                        {
                            grActive4.RowDefinitions[row1].Height = new GridLength((16 * RowScale));
                        }
                    }
                    else
                    {
                        // A data row fills three cells: the date in column 0, the weekday in
                        // column 1 and the time in column 2. The first two are added to the
                        // current sub-grid here, and the time cell is left in Bder for the shared
                        // step.
                        Bder = new Border();

                        if (hrc == 1)
                        {
                            // An extra window of the same day has an empty Date, so Dt3 keeps the
                            // date of the row before it and the extra row is highlighted the same
                            // way.
                            if (typeRows[wan]["Date"].ToString() != "")
                                Dt3 = new DateTime(Convert.ToInt32(typeRows[wan]["Year"]), lastMonth, Convert.ToInt32(typeRows[wan]["Date"]));

                            if (Dt1.CompareTo(Dt3) <= 0 && Dt2.CompareTo(Dt3) >= 0)
                            {
                                Bder.Background = new SolidColorBrush(ChartData.ChartColors.HighlightColor);
                            }
                        }

                        Bder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TextBlock TBlk1 = new TextBlock();
                        TBlk1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        TBlk1.Margin = new Thickness(2, 0, 0, 0);
                        TBlk1.HorizontalAlignment = HorizontalAlignment.Center;
                        TBlk1.VerticalAlignment = VerticalAlignment.Center;
                        Run Rn = new Run();
                        Rn.Text = typeRows[wan]["Date"].ToString();
                        Rn.FontFamily = Fonts.EnglishFont;
                        Rn.FontSize = CellFontSize;
                        TBlk1.Inlines.Add(Rn);

                        Bder.Child = TBlk1;
                        Grid.SetColumn(Bder, 0);
                        Grid.SetRow(Bder, row1);
                        if (columnIndex == 0)
                        {
                            grActive.Children.Add(Bder);
                        }
                        else if (columnIndex == 1)
                        {
                            grActive2.Children.Add(Bder);
                        }
                        else if (columnIndex == 2)
                        {
                            grActive3.Children.Add(Bder);
                        }
                        else if (columnIndex == 3)
                        {
                            grActive4.Children.Add(Bder);
                        }

                        Bder = new Border();

                        if (hrc == 1)
                        {
                            if (typeRows[wan]["Date"].ToString() != "")
                                Dt3 = new DateTime(Convert.ToInt32(typeRows[wan]["Year"]), lastMonth, Convert.ToInt32(typeRows[wan]["Date"]));

                            if (Dt1.CompareTo(Dt3) <= 0 && Dt2.CompareTo(Dt3) >= 0)
                            {
                                Bder.Background = new SolidColorBrush(ChartData.ChartColors.HighlightColor);
                            }
                        }

                        Bder.HorizontalAlignment = HorizontalAlignment.Stretch;


                        TBlk1 = new TextBlock();
                        TBlk1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        TBlk1.HorizontalAlignment = HorizontalAlignment.Center;
                        TBlk1.VerticalAlignment = VerticalAlignment.Center;

                        Rn = new Run();

                        // Day holds a number used directly as an index into WeekdayNames. An extra
                        // window's empty Day leaves the cell blank.
                        if (typeRows[wan]["Day"].ToString() != "")
                        {
                            Rn.Text = WeekdayNames[Convert.ToInt32(typeRows[wan]["Day"])];

                        }
                        else
                        {
                            Rn.Text = "";
                        }
                        Rn.FontFamily = Fonts.HindiFont;
                        Rn.FontSize = SmallFontSize2;
                        TBlk1.Inlines.Add(Rn);


                        Bder.Child = TBlk1;
                        Grid.SetColumn(Bder, 1);
                        Grid.SetRow(Bder, row1);
                        if (columnIndex == 0)
                        {
                            grActive.Children.Add(Bder);
                        }
                        else if (columnIndex == 1)
                        {
                            grActive2.Children.Add(Bder);
                        }
                        else if (columnIndex == 2)
                        {
                            grActive3.Children.Add(Bder);
                        }
                        else if (columnIndex == 3)
                        {
                            grActive4.Children.Add(Bder);
                        }


                        Bder = new Border();


                        if (hrc == 1)
                        {
                            if (typeRows[wan]["Date"].ToString() != "")
                                Dt3 = new DateTime(Convert.ToInt32(typeRows[wan]["Year"]), lastMonth, Convert.ToInt32(typeRows[wan]["Date"]));

                            if (Dt1.CompareTo(Dt3) <= 0 && Dt2.CompareTo(Dt3) >= 0)
                            {
                                Bder.Background = new SolidColorBrush(ChartData.ChartColors.HighlightColor);
                            }
                        }
                        Bder.HorizontalAlignment = HorizontalAlignment.Stretch;


                        TBlk1 = new TextBlock();
                        TBlk1.FontSize = CellFontSize;
                        TBlk1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        TBlk1.FontFamily = Fonts.EnglishFont;
                        TBlk1.HorizontalAlignment = HorizontalAlignment.Center;
                        TBlk1.VerticalAlignment = VerticalAlignment.Center;
                        // The time text is the "start-end" string built from timeTable columns 0
                        // and 1 during the scan.
                        TBlk1.Text = typeRows[wan]["Time"].ToString();

                        Bder.Child = TBlk1;
                        Grid.SetColumn(Bder, 2);
                        Grid.SetRow(Bder, row1);
                    }

                    // Every row from typeRows, whether a month label or a data row, takes exactly
                    // one sub-grid row here. Together with the one row per section heading, this
                    // is why the quotas derived from slotCount and typesWithDates match what is
                    // placed.
                    if (columnIndex == 0)
                    {
                        grActive.Children.Add(Bder);
                        row1 += 1;

                        // Reaching the quota attaches this sub-grid to Grd1 and moves filling to
                        // the next column, with row1 starting again at 0.
                        if (row1 >= column1Rows)
                        {
                            row1 = 0;
                            Grd1.Children.Add(grActive);
                            columnIndex = columnIndex + 1;
                        }
                    }
                    else if (columnIndex == 1)
                    {
                        grActive2.Children.Add(Bder);
                        row1 += 1;
                        if (row1 >= column2Rows)
                        {
                            row1 = 0;
                            Grd1.Children.Add(grActive2);
                            columnIndex = columnIndex + 1;
                        }
                    }
                    else if (columnIndex == 2)
                    {
                        grActive3.Children.Add(Bder);
                        row1 += 1;
                        if (row1 >= column3Rows)
                        {
                            row1 = 0;
                            Grd1.Children.Add(grActive3);
                            columnIndex = columnIndex + 1;
                        }
                    }
                    else if (columnIndex == 3)
                    {
                        grActive4.Children.Add(Bder);
                        row1 += 1;
                        // totalSlots equals the number of rows placed, so the fourth quota is
                        // reached on the final row, and that starts the page assembly below.
                        if (row1 >= column4Rows)
                        {
                            row1 = 0;
                            columnIndex = 0;

                            Grd1.Children.Add(grActive4);

                            Border bd1 = new Border();
                            bd1 = new Border();
                            bd1.BorderThickness = new Thickness(0, 0, 0, 1);
                            bd1.CornerRadius = new CornerRadius(BorderRadius);
                            bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                            bd1.VerticalAlignment = VerticalAlignment.Top;
                            Grid.SetRow(bd1, 2);
                            Grid.SetColumn(bd1, 0);
                            Grid.SetColumnSpan(bd1, columnCount);
                            Grd1.Children.Add(bd1);

                            bd1 = new Border();
                            bd1.BorderThickness = new Thickness(0, 0, 0, 1);
                            bd1.CornerRadius = new CornerRadius(BorderRadius);
                            bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                            bd1.VerticalAlignment = VerticalAlignment.Bottom;
                            Grid.SetRow(bd1, 2);
                            Grid.SetColumn(bd1, 0);
                            Grid.SetColumnSpan(bd1, columnCount);
                            Grd1.Children.Add(bd1);

                            bd1 = new Border();
                            bd1.BorderThickness = new Thickness(0, 0, 0, 1);
                            bd1.CornerRadius = new CornerRadius(BorderRadius);
                            bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                            bd1.VerticalAlignment = VerticalAlignment.Bottom;
                            Grid.SetRow(bd1, GrdRow - 1);
                            Grid.SetColumn(bd1, 0);
                            Grid.SetColumnSpan(bd1, columnCount);
                            Grd1.Children.Add(bd1);
                            EvalsX = new int[] { 0, 1, 2, 3 };
                            for (int Agb = 0; Agb < EvalsX.Length; Agb++)
                            {
                                bd1 = new Border();

                                bd1.BorderThickness = new Thickness(1, 0, 0, 0);

                                bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                bd1.HorizontalAlignment = HorizontalAlignment.Right;
                                bd1.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(bd1, 2);
                                Grid.SetColumn(bd1, EvalsX[Agb]);
                                Grid.SetRowSpan(bd1, GrdRow - 1);
                                Grd1.Children.Add(bd1);
                            }

                            if (!ShowOuterBorder)
                            {
                                bd1 = new Border();
                                bd1.BorderThickness = new Thickness(1, 0, 0, 0);
                                bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                bd1.HorizontalAlignment = HorizontalAlignment.Right;
                                bd1.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(bd1, 2);
                                Grid.SetColumn(bd1, 5);
                                Grid.SetRowSpan(bd1, GrdRow + 1);
                                Grd1.Children.Add(bd1);

                                bd1 = new Border();
                                bd1.BorderThickness = new Thickness(1, 0, 0, 0);
                                bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                bd1.HorizontalAlignment = HorizontalAlignment.Left;
                                bd1.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(bd1, 2);
                                Grid.SetColumn(bd1, 0);
                                Grid.SetRowSpan(bd1, GrdRow + 1);
                                Grd1.Children.Add(bd1);


                                bd1 = new Border();
                                bd1.BorderThickness = new Thickness(0, 0, 0, 1);
                                bd1.CornerRadius = new CornerRadius(BorderRadius);
                                bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                bd1.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(bd1, GrdRow);
                                Grid.SetColumn(bd1, 0);
                                Grid.SetColumnSpan(bd1, columnCount);
                                Grd1.Children.Add(bd1);
                            }

                            Border bdOuter = new Border();
                            if (ShowOuterBorder)
                            {
                                bdOuter.BorderThickness = new Thickness(1, 1, 1, 1);
                                bdOuter.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                bdOuter.CornerRadius = new CornerRadius(BorderRadius);
                            }

                            int PtRow1 = 1;
                            AddRangeRowRules(ref Grd1, 2, PtRow1 + 1, GrdRow);

                            AddVerticalRulesAt(ref Grd1, 1, new int[] { 0, 2, 4 }, GrdRow);


                            bdOuter.Child = Grd1;
                            vb.Child = bdOuter;
                            hd.Children.Add(vb);
                            Page.Children.Add(hd);
                        }
                    }
                }
            }
            // Runs after the placement loop on every path past the IsDisabled check, including
            // when no row was found and nothing was added to Page.
            DallaRa.GlobalFunction.ActiveSet = null;
        }
    }
}

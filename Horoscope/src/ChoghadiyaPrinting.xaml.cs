/*
 * Builds plain-text reports by appending tab-separated lines to the caller's StringBuilder.
 * PrintMuhurtaDays, PrintMuhurtaPercent and PrintMuhurtaTimes share one pattern. Each first points
 * GlobalFunction.ActiveSet at activeSet and gets a date list from muhurtaProcess. For each date it
 * then gets time rows with one flag per row, and groups consecutive flag-0 rows into runs that it
 * prints. PrintEphemerisTable and PrintNakSubLordTable read GlobalFunction.ActiveSet without
 * setting it, so it must already hold a chart; they take a month from its DOB and write one row
 * per day from hashtables filled by Panchang. All five methods reuse the fields Latitudes,
 * MonthNames, WeekdayNames, PlanetNames2 and the separator strings, and the muhurta methods
 * overwrite dateTable, timeTable, timeBuffer and SelectedDateIndex.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        #region METHODS

        /// <summary>
        /// Lists, under month headings, each date that has at least one time row flagged 0, with
        /// its weekday name; a date is printed once however many runs it has.
        /// </summary>
        void PrintMuhurtaDays(ref StringBuilder strb)
        {
            // Clearing and then assigning GlobalFunction.ActiveSet makes the shared chart the one
            // held in activeSet before the date list is built.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = activeSet;
            dateMode = 1;
            // In each returned row, column 0 holds a "/"-separated date and column 1 a weekday
            // index into WeekdayNames, as read below.
            dateTable = muhurtaProcess.CallFillDates(dateMode);
            DataTable dt = new DataTable();

            GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref dt, (byte)CategoryIndex);
            // The row whose SubIndex equals subIndex supplies the title; if no row matches, RId is
            // empty and RId[0] throws IndexOutOfRangeException.
            DataRow[] RId = dt.Select("SubIndex=" + subIndex.ToString());
            String strRC = RId[0]["SubCategory"].ToString();
            strb.Append(strRC + "\r\n\r\n");

            // Latitudes is reused here as the list of column headings; only segment 0 of each
            // expanded resource string is used.
            Latitudes = new string[2] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0] };

            for (byte bx = 0; bx < Latitudes.Length; bx++)
                strb.Append(Latitudes[bx] + "\t");

            strb.Append("\r\n");

            // bIni marks an open run of flag-0 rows and bStOrEd is set and cleared together with
            // it; intTrue counts runs closed for the current date. monthLastXW and yearLastXW
            // start at 0, so the first date always gets a month heading.
            string strDate; bool bIni = false, bStOrEd = false;
            DtType dtTP;
            int monthLastXW = 0; int yearLastXW = 0; int intTrue = 0;
            dtTP = new DtType();
            for (int intx = 0; intx < dateTable.Rows.Count; intx++)
            {
                strDate = dateTable.Rows[intx][0].ToString();
                dtTP.StrToDtType(strDate);
                // A heading is written whenever month or year differs from the previous row, so a
                // month that reappears after another one gets a second heading.
                if (dtTP.Month != monthLastXW || dtTP.Year != yearLastXW)
                {
                    monthLastXW = dtTP.Month; yearLastXW = dtTP.Year;
                    // MonthNames is indexed by month - 1, so dtTP.Month must be in the range 1 to 12.
                    strb.Append(MonthNames[monthLastXW - 1] + separatorText + yearLastXW + "\r\n");
                }

                // SelectedDateIndex is passed to CallFillTime, which returns the time rows for
                // that date and one flag per row in timeBuffer, read at the same index as the
                // rows.
                bestTimeIndex = 0; SelectedDateIndex = intx;
                timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes); //Dates and Indices From MuSearch
                recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);

                // Run state is reset for every date, so a run never carries over from one date
                // into the next.
                bIni = false; bStOrEd = false; intTrue = 0;
                for (int intx1 = 0; intx1 < timeTable.Rows.Count; intx1++)
                {
                    strDate = timeTable.Rows[intx1][0].ToString();
                    // A flag of 0 opens a run or extends the open one, a flag of 1 closes an open
                    // run, and any other value leaves the state unchanged.
                    if (timeBuffer[intx1] == 0)
                    {
                        if (!bIni) { bIni = true; strDate = timeTable.Rows[intx1][1].ToString(); bStOrEd = true; }
                        else { strDate = timeTable.Rows[intx1][1].ToString(); bStOrEd = true; }
                    }
                    else if (timeBuffer[intx1] == 1)
                    {
                        if (bIni)
                            if (bStOrEd)
                            {
                                intTrue = intTrue + 1;
                                // Only the first closed run writes the line. Example: flags
                                // 0,1,0,1 close two runs, intTrue reaches 2, and the date is
                                // written once.
                                if (intTrue == 1)
                                {
                                    strb.Append(dateTable.Rows[intx][0].ToString().Replace("/", DateSeparator) + "\t");
                                    strb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[intx][1])] + "\r\n");
                                }
                                bIni = false; bStOrEd = false;
                            }
                    }

                    // A run still open at the last row has no closing flag-1 row, so it is closed
                    // here. If the last row was flag 1, bIni is already false and nothing is
                    // written twice. Example: flags 1,0,0 open a run at row 1 that closes here.
                    if (intx1 == timeTable.Rows.Count - 1)
                    {
                        if (bIni)
                            if (bStOrEd)
                            {
                                intTrue = intTrue + 1;
                                if (intTrue == 1)
                                {
                                    strb.Append(dateTable.Rows[intx][0].ToString().Replace("/", DateSeparator) + "\t");
                                    strb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[intx][1])] + "\r\n");
                                }
                                bIni = false; bStOrEd = false;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Same scan as PrintMuhurtaDays, but writes one line per run, giving its time range and
        /// the highest percentage among its rows.
        /// </summary>
        void PrintMuhurtaPercent(ref StringBuilder strb)
        {
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = activeSet;
            dateMode = 1;
            dateTable = muhurtaProcess.CallFillDates(dateMode);
            DataTable dt = new DataTable();

            GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref dt, (byte)CategoryIndex);
            DataRow[] RId = dt.Select("SubIndex=" + subIndex.ToString());
            String strRC = RId[0]["SubCategory"].ToString();
            strb.Append(strRC + "\r\n\r\n");

            Latitudes = new string[3] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] };

            for (byte bx = 0; bx < Latitudes.Length; bx++)
            {
                strb.Append(Latitudes[bx] + "\t");
                // An extra tab after the Day1 heading shifts Time one more tab stop right, and "%"
                // follows after one more tab.
                if (bx == 1) strb.Append("\t");
            }
            strb.Append("\t%");
            strb.Append("\r\n");

            string strDate; bool bIni = false, bStOrEd = false;
            string strSTm = "", strETm = ""; DtType dtTP;
            int monthLastXW = 0; int yearLastXW = 0; int intTrue = 0; int MaxPer = 0;
            dtTP = new DtType();
            for (int intx = 0; intx < dateTable.Rows.Count; intx++)
            {
                strDate = dateTable.Rows[intx][0].ToString();
                dtTP.StrToDtType(strDate);
                if (dtTP.Month != monthLastXW || dtTP.Year != yearLastXW)
                {
                    monthLastXW = dtTP.Month; yearLastXW = dtTP.Year;
                    // Each month heading is preceded by a blank line and indented two tabs.
                    strb.Append("\r\n\t\t"); strb.Append(MonthNames[monthLastXW - 1] + separatorText + yearLastXW + "\r\n");
                }

                bestTimeIndex = 0; SelectedDateIndex = intx;
                timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes); //Dates and Indices From MuSearch
                recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);

                bIni = false; bStOrEd = false; intTrue = 0; MaxPer = 0;
                for (int intx1 = 0; intx1 < timeTable.Rows.Count; intx1++)
                {
                    strDate = timeTable.Rows[intx1][0].ToString();
                    if (timeBuffer[intx1] == 0)
                    {
                        // strSTm keeps column 0 (start) of the run's first row and strETm column 1
                        // (end) of its latest row, so the range spans the whole run.
                        if (!bIni) { strSTm = strDate; bIni = true; strDate = timeTable.Rows[intx1][1].ToString(); strETm = strDate; bStOrEd = true; }
                        else { strDate = timeTable.Rows[intx1][1].ToString(); strETm = strDate; bStOrEd = true; }
                        // MaxPer keeps the largest column-2 value in the open run. Example: rows
                        // 06:00–07:00 at 40 and 07:00–08:00 at 70, then a flag-1 row, print the
                        // range 06:00, Separator, 08:00 (colons replaced) and "70%".
                        if (MaxPer < Convert.ToInt32(timeTable.Rows[intx1][2])) MaxPer = Convert.ToInt32(timeTable.Rows[intx1][2]);
                    }
                    else if (timeBuffer[intx1] == 1)
                    {
                        if (bIni)
                            if (bStOrEd)
                            {
                                strDate = strSTm + Separator + strETm;
                                // Colons in the time range become Colon, the same substitution used
                                // in the other tables.
                                strDate = strDate.Replace(":", Colon);
                                intTrue = intTrue + 1;
                                // The first run writes date and weekday before the range; later
                                // runs of the same date start with three tabs so the range stays
                                // under the Time column.
                                if (intTrue == 1)
                                {
                                    strb.Append(dateTable.Rows[intx][0].ToString().Replace("/", DateSeparator) + "\t");
                                    strb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[intx][1])] + "\t");
                                    strb.Append(strDate);
                                }
                                else { strb.Append("\t\t\t" + strDate); }
                                strDate = MaxPer.ToString() + "%";
                                strb.Append("\t" + strDate + "\r\n");
                                // MaxPer goes back to 0 so the next run reports its own maximum; a
                                // run whose values are all 0 or below prints "0%".
                                bIni = false; bStOrEd = false; MaxPer = 0;
                            }
                    }

                    // Same close-at-last-row rule as in PrintMuhurtaDays, printing range and
                    // percentage like the flag-1 branch.
                    if (intx1 == timeTable.Rows.Count - 1)
                    {
                        if (bIni)
                            if (bStOrEd)
                            {
                                strDate = strSTm + Separator + strETm;
                                strDate = strDate.Replace(":", Colon);
                                intTrue = intTrue + 1;
                                if (intTrue == 1)
                                {
                                    strb.Append(dateTable.Rows[intx][0].ToString().Replace("/", DateSeparator) + "\t");
                                    strb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[intx][1])] + "\t");
                                    strb.Append(strDate);
                                }
                                else { strb.Append("\t\t\t" + strDate); }
                                strDate = MaxPer.ToString() + "%";
                                strb.Append("\t" + strDate + "\r\n");
                                bIni = false; bStOrEd = false; MaxPer = 0;
                            }
                    }

                }
            }
        }


        /// <summary>
        /// Writes one row per day of a month: the date text, the weekday, and a cell for each of
        /// the planet slots 1 to 12.
        /// </summary>
        void PrintEphemerisTable(ref StringBuilder b)
        {

            Hashtable ht1 = null, ht2 = null, ht3 = null, ht4 = null; Panchang p = new Panchang();
            int[] min = new int[13];

            DtType dtT = new DtType(); DateTime DtM;
            // The month is DOB's year and month moved by MonthOffset2 months, with day always 1;
            // AddMonths rolls the year, so a November DOB with offset 3 gives February of the next
            // year.
            DtM = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, 1);
            DtM = DtM.AddMonths(MonthOffset2); dtT.Day = DtM.Day; dtT.Month = DtM.Month; dtT.Year = DtM.Year;
            
            // CallEphemeriesReport fills four hashtables keyed by day index from 0, plus delT,
            // which is printed below in hour-minute-second form.
            double[] dTm = new double[13]; double delT = 0; p.CallEphemeriesReport(dtT, out ht1, out ht2, out ht3, out ht4, out delT);
            CalculationHelpers.UpdateFebruaryDays(dtT.Year);
            // MonthDays is indexed by month number 1 to 12 after UpdateFebruaryDays sets the year.
            // Because Day is 1, LmLt equals Lmt: a 30-day month gives 30 rows with keys 0 to 29.
            int Lmt = CalculationHelpers.MonthDays[dtT.Month]; int LmLt = Lmt - dtT.Day + 1; CalculationHelpers calc = new CalculationHelpers(); string str4 = "";
            Latitudes = new string[2] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[1] };
            // Title: segment 2 of PanchangOptNm, the month name from DBMonthNm at month - 1, then
            // the year.
            str4 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchangOptNm"), ref LanguageResources)[2].Trim() + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[dtT.Month - 1] + separatorText + "   " + dtT.Year;
            b.Append(str4 + "\r\n");
            // Segments 7, 8 and 9 of lBirthDetails label latitude, longitude and zone, each
            // followed by the direction label that DirectionLbl selects.
            str4 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + " " + Colon + " " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] +
                "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + " " + Colon + " " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] +
                "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + " " + Colon + " " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            b.Append(str4 + "\r\n"); str4 = "";
            calc.FormatHourMinuteSecondRound(delT, out str4);
            str4 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("EphemerisOptNm"), ref LanguageResources)[14].Trim() + " " + Colon + " " + str4 + "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] + " " + GlobalFunction.ActiveSet.TOB.TimeToStr();
            b.Append(str4 + "\r\n\r\n");

            // The heading row has no line break of its own; each data row starts with "\r\n"
            // instead, so the table ends without one.
            for (byte bx = 0; bx < 2; bx++)
            {
                b.Append(Latitudes[bx] + "\t");
            }
            for (byte bx = 1; bx < 13; bx++)
            {
                b.Append(PlanetNames2[bx] + "\t");
            }
            for (int i = 0; i < LmLt; i++)
            {
                // ht1 gives the date text and ht2 the weekday index; lookups use the boxed int i
                // as the key.
                str4 = ht1[i].ToString();
                b.Append("\r\n" + str4 + "\t");
                str4 = WeekdayNames[Convert.ToInt32(ht2[i])]; b.Append(str4 + "\t");

                // For this day, ht3 holds a double array and ht4 an int array, both read at slots
                // 1 to 12; slot 0 is not read.
                dTm = (double[])ht3[Convert.ToInt32(i)];
                min = (int[])ht4[Convert.ToInt32(i)];
                for (int x = 1; x < 13; x++)
                {
                    // Each cell is min[x] padded to two digits, followed by the
                    // degree-minute-second text, with every colon then replaced by Colon. For
                    // example, min 5 gives "05" in front.
                    calc.FormatDegreeMinuteSecond(dTm[x], out str4); str4 = String.Format("{0:D2}", Convert.ToInt32(min[x])) + ":" + str4; str4 = str4.Replace(":", Colon);
                    b.Append(str4 + "\t");
                }
            }
        }

        /// <summary>
        /// Writes the same month as PrintEphemerisTable, one row per day, with two cells for each
        /// of planets 1 to 9.
        /// </summary>
        void PrintNakSubLordTable(ref StringBuilder b)
        {

            Hashtable ht1 = null, ht2 = null, ht3 = null, ht4 = null, ht5 = null, ht6 = null; Panchang p = new Panchang();

            DtType dtT = new DtType(); DateTime DtM;
            DtM = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, 1);
            DtM = DtM.AddMonths(MonthOffset2); dtT.Day = DtM.Day; dtT.Month = DtM.Month; dtT.Year = DtM.Year;

            double[] dTm = new double[13];
            byte[] bNk = new byte[13], bNkLd = new byte[13], bSbLd = new byte[13];
            // CallNakSubLordReport fills six hashtables keyed by day index from 0, plus dlT,
            // printed below in hour-minute-second form.
            double dlT = 0; p.CallNakSubLordReport(dtT, out ht1, out ht2, out ht3, out ht4, out ht5, out ht6, out dlT);
            CalculationHelpers.UpdateFebruaryDays(dtT.Year);
            int Lmt = CalculationHelpers.MonthDays[dtT.Month]; int LmLt = Lmt - dtT.Day + 1; CalculationHelpers calc = new CalculationHelpers(); string str4 = "";
            string strLoc;
            // The first heading joins the Date and sunrise labels with DateSeparator; the second
            // is segment 5 of PrnPanchRahuRpt, repeated after every planet name.
            Latitudes = new string[2] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0] + DateSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[5] };
            // Unlike PrintEphemerisTable, this title and the labels below use the literals "- ",
            // ",   " and " : " rather than Separator, separatorText and Colon.
            str4 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchangOptNm"), ref LanguageResources)[2].Trim() + "- " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[dtT.Month - 1] + ",   " + dtT.Year;
            b.Append(str4 + "\r\n");

            strLoc = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)];
            strLoc = strLoc + "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
            strLoc = strLoc + "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];

            // The location text ends the same line as dlT and the time of birth.
            calc.FormatHourMinuteSecondRound(dlT, out str4); str4 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("EphemerisOptNm"), ref LanguageResources)[14].Trim() + " : " + str4 + "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] + " " + GlobalFunction.ActiveSet.TOB.TimeToStr() + "  " + strLoc;
            b.Append(str4 + "\r\n\r\n");

            b.Append(Latitudes[0] + "\t");
            for (byte bx = 1; bx < 10; bx++)
            {
                // Each planet name is followed by a tab and then the second heading plus a space.
                b.Append(PlanetNames2[bx] + "\t"); b.Append(Latitudes[1] + " ");
            }
            for (int i = 0; i < LmLt; i++)
            {
                // The day number from ht1 is padded to two digits (7 gives "07") and joined to the
                // weekday name with DateSeparator.
                str4 = String.Format("{0:D2}", Convert.ToInt32(ht1[i])) + DateSeparator + WeekdayNames[Convert.ToInt32(ht2[i])];
                b.Append("\r\n" + str4 + "\t");

                // ht3 holds a double per planet, ht4 the byte shown before it, and ht5 and ht6
                // byte indexes into PlanetNames2 for the two names in the second cell.
                dTm = (double[])ht3[Convert.ToInt32(i)]; bNk = (byte[])ht4[Convert.ToInt32(i)];
                bNkLd = (byte[])ht5[Convert.ToInt32(i)]; bSbLd = (byte[])ht6[Convert.ToInt32(i)];

                for (int x = 1; x < 10; x++)
                {
                    // The first cell is bNk[x] padded to two digits, a colon, then dTm[x] as
                    // rounded minutes and seconds; here colons are not replaced by Colon.
                    str4 = calc.FormatMinuteSecondRounded(dTm[x]); str4 = String.Format("{0:D2}", Convert.ToInt32(bNk[x])) + ":" + str4;
                    b.Append(str4 + "\t"); str4 = PlanetNames2[bNkLd[x]] + DateSeparator + PlanetNames2[bSbLd[x]];
                    b.Append(str4 + "\t");
                }
            }
        }

        /// <summary>
        /// Same scan as PrintMuhurtaPercent, but each run line holds only the date and the time
        /// range, with no weekday or percentage.
        /// </summary>
        void PrintMuhurtaTimes(ref StringBuilder strb)
        {
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = activeSet;
            dateMode = 1;
            dateTable = muhurtaProcess.CallFillDates(dateMode);
            DataTable dt = new DataTable();

            GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref dt, (byte)CategoryIndex);
            DataRow[] RId = dt.Select("SubIndex=" + subIndex.ToString());
            String strRC = RId[0]["SubCategory"].ToString();
            strb.Append(strRC + "\r\n\r\n");

            Latitudes = new string[2] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
            for (byte bx = 0; bx < Latitudes.Length; bx++)
            {
                strb.Append(Latitudes[bx] + "\t");
            }
            strb.Append("\r\n");

            string strDate; bool bIni = false, bStOrEd = false;
            string strSTm = "", strETm = ""; DtType dtTP;
            int monthLastXW = 0; int yearLastXW = 0; int intTrue = 0;
            dtTP = new DtType();
            for (int intx = 0; intx < dateTable.Rows.Count; intx++)
            {
                strDate = dateTable.Rows[intx][0].ToString();
                dtTP.StrToDtType(strDate);
                if (dtTP.Month != monthLastXW || dtTP.Year != yearLastXW)
                {
                    monthLastXW = dtTP.Month; yearLastXW = dtTP.Year;
                    strb.Append(MonthNames[monthLastXW - 1] + separatorText + yearLastXW + "\r\n");
                }
                
                bestTimeIndex = 0; SelectedDateIndex = intx;
                timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes); //Dates and Indices From MuSearch
                recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);

                bIni = false; bStOrEd = false; intTrue = 0;
                for (int intx1 = 0; intx1 < timeTable.Rows.Count; intx1++)
                {
                    strDate = timeTable.Rows[intx1][0].ToString();
                    if (timeBuffer[intx1] == 0)
                    {
                        if (!bIni) { strSTm = strDate; bIni = true; strDate = timeTable.Rows[intx1][1].ToString(); strETm = strDate; bStOrEd = true; }
                        else { strDate = timeTable.Rows[intx1][1].ToString(); strETm = strDate; bStOrEd = true; }
                    }
                    else if (timeBuffer[intx1] == 1)
                    {
                        if (bIni)
                            if (bStOrEd)
                            {
                                strDate = strSTm + Separator + strETm;
                                strDate = strDate.Replace(":", Colon);
                                intTrue = intTrue + 1;
                                // The first run writes the date; later runs of the same date start
                                // with two tabs so their range stays under the Time column.
                                if (intTrue == 1)
                                {
                                    strb.Append(dateTable.Rows[intx][0].ToString().Replace("/", DateSeparator) + "\t");
                                    strb.Append(strDate + "\r\n");
                                }
                                else { strb.Append("\t\t" + strDate + "\r\n"); }
                                bIni = false; bStOrEd = false;
                            }
                    }

                    // Same close-at-last-row rule as in PrintMuhurtaDays, written like the flag-1
                    // branch.
                    if (intx1 == timeTable.Rows.Count - 1)
                    {
                        if (bIni)
                            if (bStOrEd)
                            {
                                strDate = strSTm + Separator + strETm;
                                strDate = strDate.Replace(":", Colon);
                                intTrue = intTrue + 1;
                                if (intTrue == 1)
                                {
                                    strb.Append(dateTable.Rows[intx][0].ToString().Replace("/", DateSeparator) + "\t");
                                    strb.Append(strDate + "\r\n");
                                }
                                else { strb.Append("\t\t" + strDate + "\r\n"); }
                                bIni = false; bStOrEd = false;
                            }
                    }
                    
                }
            }
        }
        #endregion
    }
}

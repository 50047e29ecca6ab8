/*
 * Builds three month-long, tab-separated text tables (an ascendant timing grid and two panchang
 * tables) into a StringBuilder passed in by the caller. Each method takes the first day of the
 * active chart's birth month and moves it by MonthOffset2 months. It then asks a DallaRa.Panchang
 * call for per-day Hashtables keyed by row index, and writes a title line, a
 * latitude/longitude/zone line, one header row and one row per day. Header text comes from
 * LanguageResources through GlobalState.ExpandTemplateSegments. Each method overwrites the shared
 * Latitudes field with its own column headers, so Latitudes holds the headers of whichever report
 * ran last.
 */
using System;
using System.Text;
using System.Windows;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;



namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
	{
        #region Print Screen Date Range



       
        /// <summary>
        /// Writes the ascendant grid for one month: a title, a formatted time from dbmoonas, the
        /// location line, then one row per day with its date, weekday name and twelve times, one
        /// per entry of SignNames. Rows come from the three Hashtables filled by
        /// CallAscEndingReport, indexed 0 to days-in-month minus one. Unlike the panchang reports
        /// it does not check Contains, so tables 0 and 2 must hold every index in that range; a
        /// missing key yields null, and the ToString call or the array read would throw.
        /// </summary>
        void AppendAscendantReport(ref StringBuilder b)
        {
            DallaRa.Panchang CalP_Ascend_Panchanga1 = new DallaRa.Panchang();
            DallaRa.DtType CurDt_Ascend_Panchanga1 = new DallaRa.DtType();
            // The day is fixed at 1, and AddMonths keeps it at 1 because every month has a first
            // day, so the report always starts at the beginning of a month.
            System.DateTime tdate = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
            // AddMonths rolls the year as needed: with a birth date in November 2023 and
            // MonthOffset2 = 2, tdate becomes 1 January 2024, and the title shows January and
            // 2024.
            tdate = tdate.AddMonths(MonthOffset2);
            CurDt_Ascend_Panchanga1.Day = tdate.Day;
            CurDt_Ascend_Panchanga1.Month = tdate.Month;
            CurDt_Ascend_Panchanga1.Year = tdate.Year;

            // Three slots filled as out arguments below: index 0 holds the date text per row, 1
            // the weekday index, 2 a double[12] per row.
            Hashtable[] htarraylist = new Hashtable[3];
            // This first array is only a placeholder; each row replaces it with that day's entry
            // from table 2.
            double[] dbtarray = new double[12];
            UInt16 wkht = 0;
            double dbmoonas = 0.0;
            // Fills the three row tables and dbmoonas, whose formatted time is printed on the
            // second line of the output.
            CalP_Ascend_Panchanga1.CallAscEndingReport(CurDt_Ascend_Panchanga1, out htarraylist[0], out htarraylist[1], out htarraylist[2], out dbmoonas, out wkht);
            CalculationHelpers mn1 = new CalculationHelpers();
            // UpdateFebruaryDays must run for this year before MonthDays is read, because
            // MonthDays is static and shared, so February gives 28 or 29 days for the year shown.
            CalculationHelpers.UpdateFebruaryDays(CurDt_Ascend_Panchanga1.Year);
            int daysg = CalculationHelpers.MonthDays[CurDt_Ascend_Panchanga1.Month];
            // Because Day is always 1, daysdelt equals the month length: for February 2024, 29 - 1
            // + 1 = 29 rows.
            int daysdelt = daysg - CurDt_Ascend_Panchanga1.Day + 1;
            // Replaces the shared Latitudes field with the two leading column headers: segment 0
            // of the Date resource and segment 1 of tPanchangSunRise.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[1] };
            string strOut;
            // Title line: month names from DBMonthNm are zero-based, so Month 1 (January) reads
            // segment 0 and Month 12 reads segment 11.
            strOut = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("EphemerisOptNm"), ref LanguageResources)[1].Trim() + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[CurDt_Ascend_Panchanga1.Month - 1] + separatorText + "   " + CurDt_Ascend_Panchanga1.Year;
            b.Append(strOut + "\r\n");
            // dbmoonas is formatted as hours, minutes and seconds and printed after the label
            // taken from segment 14 of EphemerisOptNm.
            mn1.FormatHourMinuteSecondRound(dbmoonas, out strOut);
            strOut = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("EphemerisOptNm"), ref LanguageResources)[14].Trim() + " " + Colon + " " + strOut;
            b.Append(strOut + "\r\n");
            // Location line: latitude, longitude and zone are each printed in short form, followed
            // by a label from DirectionLabels indexed by the integer DirectionLbl returns for that
            // coordinate's Direction; their captions are segments 7, 8 and 9 of lBirthDetails.
            strOut = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + " " + Colon + " " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort()
                   + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] +
                   "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + " " + Colon + " " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort()
                   + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)] +
                   "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + " " + Colon + " " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " "
                   + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)];
            // A blank line separates the location line from the table.
            b.Append(strOut + "\r\n\r\n");
            // The header row ends with no line break because each data row begins with one; the
            // first header is followed by two tabs and the second by one.
            b.Append(Latitudes[0] + "\t\t");
            b.Append(Latitudes[1] + "\t");
            // Twelve sign headers, matching the twelve values written per row below.
            for (byte btloop = 0; btloop < 12; btloop++)
            {
                b.Append(SignNames[btloop] + "\t");
            }
            string strCustomFormat = "";

            // One row per day; since each row starts with a line break, the text ends without a
            // trailing line break and every row ends with a tab.
            for (int iloop = 0; iloop < daysdelt; iloop++)
            {
                // Slashes in the stored date text are swapped for DateSeparator.
                strOut = htarraylist[0][iloop].ToString().Replace("/", DateSeparator);
                b.Append("\r\n" + strOut + "\t");
                // Table 1 holds an index into WeekdayNames, converted with Convert.ToInt32 because
                // Hashtable values are untyped objects.
                strOut = WeekdayNames[Convert.ToInt32(htarraylist[1][iloop])];
                b.Append(strOut + "\t");
                // The cast requires table 2 values to be double arrays of at least twelve items,
                // one per sign column.
                dbtarray = (double[])htarraylist[2][iloop];
                for (byte bloop = 0; bloop < 12; bloop++)
                {
                    // Values close to either end of the 0 to 24 range get two times in one cell,
                    // joined by DateSeparator; 23.93447 + 0.06553 = 24, so the two thresholds mark
                    // a window of the same width at each end.
                    if (dbtarray[bloop] > 23.93447 || dbtarray[bloop] < 0.06553)
                    {
                        // For a value above 23.93447 the earlier time, value minus 23.93447, comes
                        // first: 23.95 prints the formatting of 0.01553, then DateSeparator, then
                        // the formatting of 23.95.
                        if (dbtarray[bloop] > 23.93447)
                        {
                            mn1.FormatDegreeMinuteSecond(dbtarray[bloop] - 23.93447, out strOut);
                            strCustomFormat = strOut + DateSeparator;
                            mn1.FormatDegreeMinuteSecond(dbtarray[bloop], out strOut);
                            strCustomFormat = strCustomFormat + strOut;
                            strOut = strCustomFormat;
                        }
                        else if (dbtarray[bloop] < 0.06553)
                        {
                            // For a value below 0.06553 the value itself comes first and the later
                            // time, value plus 23.93447, second: 0.05 prints the formatting of
                            // 0.05, then that of 23.98447.
                            mn1.FormatDegreeMinuteSecond(dbtarray[bloop], out strOut);
                            strCustomFormat = strOut + DateSeparator;
                            mn1.FormatDegreeMinuteSecond(dbtarray[bloop] + 23.93447, out strOut);
                            strCustomFormat = strCustomFormat + strOut;
                            strOut = strCustomFormat;
                        }
                    }
                    else
                    {
                        // Values strictly between the thresholds print as one time; a value
                        // exactly equal to either threshold also lands here.
                        mn1.FormatDegreeMinuteSecond(dbtarray[bloop], out strOut);
                    }
                    // Colons in the formatted time are replaced with Colon, the same separator used
                    // in the header lines.
                    strOut = strOut.Replace(":", Colon);
                    b.Append(strOut + "\t");
                }
            }
        }
        /// <summary>
        /// Writes the shorter panchang table for one month: a title, the location line, 15 headers
        /// and numofobj rows. The 16 Hashtables from CallPanchang1Report are keyed by row index,
        /// and every lookup checks Contains first, so a missing key yields an empty cell and later
        /// cells keep their positions. Several cells depend on table 6: a missing entry blanks the
        /// cell from table 4, and a zero or missing entry also blanks the cells from tables 5 and
        /// 6.
        /// </summary>
        void AppendPanchangReport2(ref StringBuilder b)
        {
            // Sixteen slots, one per out argument of CallPanchang1Report, in the same order.
            Hashtable[] htarraylist = new Hashtable[16];

            DallaRa.Panchang CalP_Ascend_Panchanga1 = new DallaRa.Panchang();
            DallaRa.DtType CurDt_Ascend_Panchanga1 = new DallaRa.DtType();
            System.DateTime tdate = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
            tdate = tdate.AddMonths(MonthOffset2);
            CurDt_Ascend_Panchanga1.Day = tdate.Day;
            CurDt_Ascend_Panchanga1.Month = tdate.Month;
            CurDt_Ascend_Panchanga1.Year = tdate.Year;
            int numofobj = 0;
            // The returned count sets the number of rows; it is not derived from the month length
            // as in the ascendant grid.
            numofobj = CalP_Ascend_Panchanga1.CallPanchang1Report(CurDt_Ascend_Panchanga1, out htarraylist[0], out htarraylist[1], out htarraylist[2], out htarraylist[3], out htarraylist[4], out htarraylist[5], out htarraylist[6], out htarraylist[7], out htarraylist[8], out htarraylist[9], out htarraylist[10], out htarraylist[11], out htarraylist[12], out htarraylist[13], out htarraylist[14], out htarraylist[15]);

            CalculationHelpers mn1 = new CalculationHelpers();

            CalculationHelpers.UpdateFebruaryDays(CurDt_Ascend_Panchanga1.Year);

            // Column headers for this report, replacing whatever Latitudes held before; the inline
            // numbers count headers from 1.
            Latitudes = new string[15] {
            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0],						/*! (1), Astro Graphics !*/
		    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[1],					/*! (2), Sunrise  !*/
		    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[2],					/*! (3), Sunset  !*/
		    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[3],					/*! (4), Noon  !*/

		   /*! (5), Nakshatra nada prEndovati  !*/
		   GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[3],
		    /*! (6), Nak nadi ghatika   !*/
		  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1],
		    /*! (7), Ending  !*/
		     GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0],
		    /*! (8), Saka   !*/
		     GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[7] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Saka"), ref LanguageResources)[0],
		    /*! (9), Maha  !*/
		     GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Mah"), ref LanguageResources)[0],
		    /*! (10), Vikrama   !*/
		    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[6] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0],
		    /*! (11), Saka   !*/
		    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Saka"), ref LanguageResources)[0],
		    /*! (12), Maha   !*/
		    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Mah"), ref LanguageResources)[0],
		    /*! (13), Ayanam   !*/
		    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[2],
		     /*! (14), Rtuhu / Season  !*/
		    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[3],
		   /*! (15), Maasam   !*/
		    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[4]};
            string strOut;
            // Title line: segment 7 of DBPackageTypeNm, then the month name (zero-based, hence
            // Month - 1) and the year, joined with a literal dash and comma rather than the
            // Separator fields used by the ascendant grid.
            strOut = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[7].Trim() + "- " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[CurDt_Ascend_Panchanga1.Month - 1] + ",   " + CurDt_Ascend_Panchanga1.Year;
            b.Append(strOut + "\r\n");
            // Same location line as the ascendant grid, but with a literal " : " in place of the
            // Colon field.
            strOut = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + " : " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort()
              + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] +
              "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + " : " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort()
              + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)] +
              "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + " : " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " "
              + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)];
            b.Append(strOut + "\r\n\r\n");
            // Every header is followed by one tab, so the header row ends with a tab and no line
            // break.
            for (byte btloop = 0; btloop < Latitudes.Length; btloop++)
            {
                b.Append(Latitudes[btloop] + "\t");
            }
            strOut = "";

            // Rows run from 0 to numofobj - 1; keys must be boxed int values, since
            // Contains(iloop) compares a boxed int and would not match keys stored as another
            // numeric type.
            for (int iloop = 0; iloop < numofobj; iloop++)
            {
                if (htarraylist[0].Contains(iloop))
                    strOut = htarraylist[0][iloop].ToString();
                else
                    strOut = "";

                // Each row starts on a new line, so the output ends without a trailing line break.
                b.Append("\r\n" + strOut + "\t");

                if (htarraylist[1].Contains(iloop))
                    strOut = WeekdayNames[Convert.ToInt32(htarraylist[1][iloop])];
                else
                    strOut = "";

                b.Append(strOut + "\t");

                // A fresh TmType formats the two times in this row with TimeStrFull.
                DallaRa.TmType tekTm;
                tekTm = new DallaRa.TmType();

                if (htarraylist[2].Contains(iloop))
                    strOut = tekTm.TimeStrFull(Convert.ToDouble(htarraylist[2][iloop]));
                else
                    strOut = "";

                b.Append(strOut + "\t");

                if (htarraylist[3].Contains(iloop))
                    strOut = tekTm.TimeStrFull(Convert.ToDouble(htarraylist[3][iloop]));
                else
                    strOut = "";

                b.Append(strOut + "\t");

                // The PakshaNames cell appears only when table 6 has an entry for the row, even
                // though the name index itself comes from table 4.
                if (htarraylist[6].Contains(iloop))
                {
                    if (htarraylist[4].Contains(iloop))
                        strOut = PakshaNames[Convert.ToInt32(htarraylist[4][iloop])];
                    else
                        strOut = "";
                }
                else
                    strOut = "";
                b.Append(strOut + "\t");

                // Table 5 text is shown only when table 6 holds a nonzero value; a zero there
                // blanks both this cell and the next.
                if (htarraylist[6].Contains(iloop))
                {
                    if (Math.Abs(Convert.ToDouble(htarraylist[6][iloop])) > 0)
                    {
                        if (htarraylist[5].Contains(iloop))
                            strOut = htarraylist[5][iloop].ToString();
                        else
                            strOut = "";
                    }
                    else
                        strOut = "";
                }
                else
                    strOut = "";
                b.Append(strOut + "\t");

                // The reset is needed because the call below runs only for a nonzero table 6 value
                // and has no else branch; without it the previous cell's text would repeat here.
                strOut = "";
                if (htarraylist[6].Contains(iloop))
                {
                    if (Math.Abs(Convert.ToDouble(htarraylist[6][iloop])) > 0)
                        mn1.FormatHourMinuteSecondRound(Convert.ToDouble(htarraylist[6][iloop]), out strOut);
                }
                b.Append(strOut + "\t");

                if (htarraylist[10].Contains(iloop))
                    strOut = htarraylist[10][iloop].ToString();
                else
                    strOut = "";

                // Two tabs follow this cell, leaving an empty field before the table 11 value.
                b.Append(strOut + "\t\t");

                // Reset here, and before the other lookups that lack an else branch, so an absent
                // key writes an empty cell instead of the previous value.
                strOut = "";
                if (htarraylist[11].Contains(iloop))
                    strOut = htarraylist[11][iloop].ToString();

                b.Append(strOut + "\t");
                strOut = "";
                // Table 12 holds an index into SignNames3; tables 7 and 8 below print as stored
                // text and table 9 is another SignNames3 index.
                if (htarraylist[12].Contains(iloop))
                    strOut = SignNames3[Convert.ToInt32(htarraylist[12][iloop])];

                b.Append(strOut + "\t");

                if (htarraylist[7].Contains(iloop))
                    strOut = htarraylist[7][iloop].ToString();
                else
                    strOut = "";

                b.Append(strOut + "\t");
                strOut = "";
                if (htarraylist[8].Contains(iloop))
                    strOut = htarraylist[8][iloop].ToString();

                b.Append(strOut + "\t");

                if (htarraylist[9].Contains(iloop))
                    strOut = SignNames3[Convert.ToInt32(htarraylist[9][iloop])];
                else
                    strOut = "";

                b.Append(strOut + "\t");
                // The indices in tables 13, 15 and 14 select entries from SeasonNames, AyanNames and GolaNames.
                // Each value must fall within the bounds of its array.
                if (htarraylist[13].Contains(iloop))
                    strOut = SeasonNames[Convert.ToInt32(htarraylist[13][iloop])];
                else
                    strOut = "";

                b.Append(strOut + "\t");
                if (htarraylist[15].Contains(iloop))
                    strOut = AyanNames[Convert.ToInt32(htarraylist[15][iloop])];
                else
                    strOut = "";

                b.Append(strOut + "\t");
                strOut = "";
                if (htarraylist[14].Contains(iloop))
                    strOut = GolaNames[Convert.ToInt32(htarraylist[14][iloop])];

                b.Append(strOut + "\t");
            }
        }

        /// <summary>
        /// Writes the full panchang table for one month with 27 headers and numobjs rows, using the
        /// same month start, title and location line as the shorter table. Its 27 Hashtables come
        /// from CallPanchang2Report, and the columns do not follow table order; for example, tables
        /// 25 and 26 are written before 19. Name cells from tables 6, 8, 10 and 14 show only when
        /// the matching time in tables 7, 9, 11 or 15 is present and nonzero, while the Paksha and
        /// Karan names need only an entry in table 7 or 13.
        /// </summary>
        void AppendPanchangFullReport(ref StringBuilder b)
        {
            int numobjs;
            DallaRa.Panchang CalP_Ascend_Panchanga2 = new DallaRa.Panchang();
            DallaRa.DtType CurDt_Ascend_Panchanga2 = new DallaRa.DtType();
            System.DateTime tdate = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
            tdate = tdate.AddMonths(MonthOffset2);
            CurDt_Ascend_Panchanga2.Day = tdate.Day;
            CurDt_Ascend_Panchanga2.Month = tdate.Month;
            CurDt_Ascend_Panchanga2.Year = tdate.Year;

            // Twenty-seven slots, filled in out-argument order by CallPanchang2Report.
            Hashtable[] htarraylist = new Hashtable[27];
            // The returned count, numobjs, sets how many rows are written.
            numobjs = CalP_Ascend_Panchanga2.CallPanchang2Report(CurDt_Ascend_Panchanga2, out htarraylist[0],
                out htarraylist[1], out htarraylist[2], out htarraylist[3], out htarraylist[4],
                out htarraylist[5], out htarraylist[6], out htarraylist[7], out htarraylist[8],
                out htarraylist[9], out htarraylist[10], out htarraylist[11], out htarraylist[12],
                out htarraylist[13], out htarraylist[14], out htarraylist[15], out htarraylist[16],
                out htarraylist[17], out htarraylist[18], out htarraylist[19], out htarraylist[20],
                out htarraylist[21], out htarraylist[22], out htarraylist[23], out htarraylist[24],
                out htarraylist[25], out htarraylist[26]);

            CalculationHelpers.UpdateFebruaryDays(CurDt_Ascend_Panchanga2.Year);
            CalculationHelpers mn1 = new CalculationHelpers();

            string strName;
            // Twenty-seven headers, numbered from 1 in the inline comments, replacing the previous
            // contents of Latitudes.
            Latitudes = new string[27] {
            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0],			/*! (1), Astro Graphics !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[1],		/*! (2), Sunrise  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[2],		/*! (3), Sunset  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[3],		/*! (4), NOON  !*/

			/*! (5), NakNada   !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[8],
			/*! (6), nadi   !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[3],
			/*! (7), Ngatiaka   !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1],
			 /*! (8), Ending  !*/
			 GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0],
			  /*! (9), Nakshatra Day   !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangNakshatra"), ref LanguageResources)[3],
			 /*! (10), Ending  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0],
			 /*! (11), Day Lord  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[5],
			 /*! (12), Ending  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0],
			 /*! (13), Moon Rasi  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[6],
			 /*! (14), Ending  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0],
			 /*! (15), Aarambam  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7],

			/*! (16), Vedanta Navari  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[9],
			/*! (17), Moon Rise  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangMoonRise"), ref LanguageResources)[2],
			/*! (18), Moon Set  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangMoonRise"), ref LanguageResources)[3],

			 /*! (19), Shaka   !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[7] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0],
			/*! (20), Saka   !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Saka"), ref LanguageResources)[0],
			/*! (21), Maha   !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Mah"), ref LanguageResources)[0],

			 /*! (22), Vikrama   !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[6]  + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0],
			/*! (23), Saka   !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Saka"), ref LanguageResources)[0],
			/*! (24), Maha  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Mah"), ref LanguageResources)[0],

			      /*! (25), Ayanam  !*/
			    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[2],
			     /*! (26), Rutuhu  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[3],
				 /*! (27), Maasam  !*/
			GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[4]};

            // Title and location lines match those of the shorter panchang table, with month names
            // indexed from zero.
            strName = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[7].Trim() + "- " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[CurDt_Ascend_Panchanga2.Month - 1] + ",   " + CurDt_Ascend_Panchanga2.Year;

            b.Append(strName + "\r\n");
            strName = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + " : " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort()
                  + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] +
                  "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + " : " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort()
                  + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)] +
                  "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + " : " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " "
                  + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)];
            b.Append(strName + "\r\n\r\n");
            // One tab after each header; the header row ends without a line break because each
            // data row starts with one.
            for (byte bloop = 0; bloop < Latitudes.Length; bloop++)
            {
                b.Append(Latitudes[bloop] + "\t");
            }
            strName = "";

            // Rows are keyed by boxed int index as in the shorter table, and each missing key
            // yields an empty cell, so columns stay aligned.
            for (int iloop = 0; iloop < numobjs; iloop++)
            {
                if (htarraylist[0].Contains(iloop))
                    strName = htarraylist[0][iloop].ToString();
                else
                    strName = "";

                b.Append("\r\n" + strName + "\t");

                // Table 1 holds an index into WeekdayNames, converted from the untyped Hashtable
                // value.
                if (htarraylist[1].Contains(iloop))
                    strName = WeekdayNames[Convert.ToInt32(htarraylist[1][iloop])];
                else
                    strName = "";
                b.Append(strName + "\t");
                DallaRa.TmType tekTm;
                tekTm = new DallaRa.TmType();

                if (htarraylist[2].Contains(iloop))
                    strName = tekTm.TimeStrFull(Convert.ToDouble(htarraylist[2][iloop]));
                else
                    strName = "";

                b.Append(strName + "\t");

                if (htarraylist[3].Contains(iloop))
                    strName = tekTm.TimeStrFull(Convert.ToDouble(htarraylist[3][iloop]));
                else
                    strName = "";

                b.Append(strName + "\t");
                // Table 4 is formatted as hours, minutes and seconds whenever it is present, even
                // at zero, unlike the time cells below that are gated on a nonzero value.
                if (htarraylist[4].Contains(iloop))
                    mn1.FormatHourMinuteSecondRound(Convert.ToDouble(htarraylist[4][iloop]), out strName);
                else
                    strName = "";
                b.Append(strName + "\t");

                // The Paksha name is indexed by table 5 but shown only when table 7 has an entry
                // for this row.
                if (htarraylist[7].Contains(iloop))
                {
                    if (htarraylist[5].Contains(iloop))
                        strName = PakshaNames[Convert.ToInt32(htarraylist[5][iloop])];
                    else
                        strName = "";
                }
                else
                    strName = "";
                b.Append(strName + "\t");

                // Table 6 text is shown only for a nonzero table 7 value; a zero blanks both this
                // cell and the time cell after it.
                if (htarraylist[7].Contains(iloop))
                {
                    if (Math.Abs(Convert.ToDouble(htarraylist[7][iloop])) > 0)
                    {
                        if (htarraylist[6].Contains(iloop))
                            strName = htarraylist[6][iloop].ToString();
                        else
                            strName = "";
                    }
                    else
                        strName = "";
                }
                else
                    strName = "";
                b.Append(strName + "\t");

                // Reset so that a present but zero table 7 value, which skips the formatting call,
                // writes an empty cell.
                strName = "";
                if (htarraylist[7].Contains(iloop))
                {
                    if (Math.Abs(Convert.ToDouble(htarraylist[7][iloop])) > 0)
                        mn1.FormatHourMinuteSecondRound(Convert.ToDouble(htarraylist[7][iloop]), out strName);
                }
                else
                    strName = "";
                b.Append(strName + "\t");

                // The name from NakshatraNames3 is indexed by table 8 and gated on a nonzero table
                // 9 time, which fills the next cell.
                if (htarraylist[9].Contains(iloop))
                {
                    if (Math.Abs(Convert.ToDouble(htarraylist[9][iloop])) > 0)
                    {
                        if (htarraylist[8].Contains(iloop))
                            strName = NakshatraNames3[Convert.ToInt32(htarraylist[8][iloop])];
                        else
                            strName = "";
                    }
                    else
                        strName = "";
                }
                else
                    strName = "";
                b.Append(strName + "\t");

                strName = "";
                if (htarraylist[9].Contains(iloop))
                {
                    if (Math.Abs(Convert.ToDouble(htarraylist[9][iloop])) > 0)
                        mn1.FormatHourMinuteSecondRound(Convert.ToDouble(htarraylist[9][iloop]), out strName);
                }
                else
                    strName = "";
                b.Append(strName + "\t");

                // The name from YogaNames is indexed by table 10 and gated on a nonzero table 11
                // time, which fills the following cell.
                if (htarraylist[11].Contains(iloop))
                {
                    if (Math.Abs(Convert.ToDouble(htarraylist[11][iloop])) > 0)
                    {
                        if (htarraylist[10].Contains(iloop))
                            strName = YogaNames[Convert.ToInt32(htarraylist[10][iloop])];
                        else
                            strName = "";
                    }
                    else
                        strName = "";
                }
                else
                    strName = "";

                b.Append(strName + "\t");

                strName = "";
                if (htarraylist[11].Contains(iloop))
                {
                    if (Math.Abs(Convert.ToDouble(htarraylist[11][iloop])) > 0)
                        mn1.FormatHourMinuteSecondRound(Convert.ToDouble(htarraylist[11][iloop]), out strName);
                }
                else
                    strName = "";

                b.Append(strName + "\t");

                // The name from KaranNames, indexed by table 12, needs only an entry in table 13;
                // that value may be zero.
                if (htarraylist[13].Contains(iloop))
                {
                    if (htarraylist[12].Contains(iloop))
                        strName = KaranNames[Convert.ToInt32(htarraylist[12][iloop])];
                    else
                        strName = "";
                }
                else
                    strName = "";
                b.Append(strName + "\t");

                // Table 13 is formatted even when it is zero, so a present zero passes through
                // FormatHourMinuteSecondRound rather than leaving the cell empty.
                if (htarraylist[13].Contains(iloop))
                    mn1.FormatHourMinuteSecondRound(Convert.ToDouble(htarraylist[13][iloop]), out strName);
                else
                    strName = "";
                b.Append(strName + "\t");

                if (htarraylist[15].Contains(iloop))
                {
                    // The name from RasiNames is looked up by the table 14 index, but it is gated by a
                    // nonzero time in table 15.
                    if (Math.Abs(Convert.ToDouble(htarraylist[15][iloop])) > 0)
                    {
                        if (htarraylist[14].Contains(iloop))
                            strName = RasiNames[Convert.ToInt32(htarraylist[14][iloop])];
                        else
                            strName = "";
                    }
                    else
                        strName = "";
                }
                else
                    strName = "";
                b.Append(strName + "\t");


                strName = "";
                // Reset so that a zero in table 15 leaves this time cell empty, matching the blank
                // name cell before it.
                if (htarraylist[15].Contains(iloop))
                {
                    if (Math.Abs(Convert.ToDouble(htarraylist[15][iloop])) > 0)
                        mn1.FormatHourMinuteSecondRound(Convert.ToDouble(htarraylist[15][iloop]), out strName);
                }
                else
                    strName = "";
                b.Append(strName + "\t");

                // Tables 25 and 26 come next as stored text, ahead of the calendar-year columns
                // that begin with table 19.
                if (htarraylist[25].Contains(iloop))
                    strName = htarraylist[25][iloop].ToString();
                else
                    strName = "";
                b.Append(strName + "\t");

                if (htarraylist[26].Contains(iloop))
                    strName = htarraylist[26][iloop].ToString();
                else
                    strName = "";
                b.Append(strName + "\t");

                if (htarraylist[19].Contains(iloop))
                    strName = htarraylist[19][iloop].ToString();
                else
                    strName = "";
                // Two tabs follow table 19, leaving an empty field before table 20, as the shorter
                // table does after table 10.
                b.Append(strName + "\t\t");

                strName = "";
                if (htarraylist[20].Contains(iloop))
                    strName = htarraylist[20][iloop].ToString();
                else
                    strName = "";
                b.Append(strName + "\t");

                strName = "";
                // Tables 21 and 18 hold SignNames3 indexes; tables 16, 17 and 20 print as stored
                // text.
                if (htarraylist[21].Contains(iloop))
                    strName = SignNames3[Convert.ToInt32(htarraylist[21][iloop])];
                else
                    strName = "";
                b.Append(strName + "\t");

                if (htarraylist[16].Contains(iloop))
                    strName = htarraylist[16][iloop].ToString();
                else
                    strName = "";
                b.Append(strName + "\t");
                strName = "";
                if (htarraylist[17].Contains(iloop))
                    strName = htarraylist[17][iloop].ToString();
                else
                    strName = "";
                b.Append(strName + "\t");

                if (htarraylist[18].Contains(iloop))
                    strName = SignNames3[Convert.ToInt32(htarraylist[18][iloop])];
                else
                    strName = "";
                b.Append(strName + "\t");

                // The last three cells take names from SeasonNames, AyanNames and GolaNames
                // through tables 22, 24 and 23, in that order, and the row ends with a trailing
                // tab.
                if (htarraylist[22].Contains(iloop))
                    strName = SeasonNames[Convert.ToInt32(htarraylist[22][iloop])];
                else
                    strName = "";
                b.Append(strName + "\t");

                if (htarraylist[24].Contains(iloop))
                    strName = AyanNames[Convert.ToInt32(htarraylist[24][iloop])];
                else
                    strName = "";
                b.Append(strName + "\t");
                strName = "";
                if (htarraylist[23].Contains(iloop))
                    strName = GolaNames[Convert.ToInt32(htarraylist[23][iloop])];
                else
                    strName = "";
                b.Append(strName + "\t");
            }
        }
        #endregion

    }
}

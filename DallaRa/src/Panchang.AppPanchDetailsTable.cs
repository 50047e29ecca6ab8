/*
 * Builds a flat DataTable of calendar and sky-position values for one date and place. The method
 * parses its string inputs into a SetClass stored in GlobalFunction.ActiveSet and sets several
 * GlobalFunction options, so the Astronomy calls and this class's helper methods all read that
 * shared state and must run after those assignments. It computes sunrise, sunset and longitudes,
 * reruns the calendar calculations under modes 7 and 6, then loads DTBinaryFile through
 * FillBinaryData and walks its rows to find where each tracked value changes before a bound taken
 * from a later sunrise. Each result becomes a row with a running id, a parentid that restarts at 1
 * for each group, a label, a tag, a value and an optional end time. The last groups search forward
 * with CalculateTransit for crossings of Moon and Moon-minus-Sun angle boundaries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Data;

namespace DallaRa
{
    public partial class Panchang
    {
        #region CallPanchDetailsForAppInTable 
        /// <summary>
        ///   <para>Calculate Sunrise sunset time and panchang time calcualtion in table format(For app).</para>
        /// </summary>
        public DataTable CallPanchDetailsForAppInTable(int para1, string DOB, string TOB, string Latitude, string Longitude, string Zone, double TCor, char AyanCode, string vCode, string weburl, int para2)
        {
            // OldFinal holds the code-1 degree value computed under ayanamsa code 'Z'; NewFinal
            // holds the same code-1 value under the caller's AyanCode, so the two can differ by
            // the ayanamsa offset.
            double OldFinal, NewFinal;
            int i = 0;
            // strBuffer is restarted with a letter for each group and collects comma-separated
            // "T<value>^<end time>!" entries; its trailing "!" tells whether a group's loop
            // recorded anything.
            string strBuffer = string.Empty;
            string strYog = string.Empty;
            // Both are filled by reference from GetMDetailsinStr; the value "-1" means there is no
            // time to format, and it is then written to the table as is.
            string mukhyaTithi = string.Empty;
            string ushaKaalKapal = string.Empty;
            Astronomy CalcClass = new Astronomy();
            // The default database path is applied only when none was set, so a path chosen by an
            // earlier caller is kept.
            if (GlobalFunction.SetDBPath == null)
            {
                GlobalFunction.SetDBPath = "Data/Lib.db";
            }
            // Lmt is reset on every call and Lmt1 is derived from it as Lmt minus 2000, giving
            // 10964.
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = (GlobalFunction.Lmt - 2000);
            // The ayanamsa name and its index are always set as a pair, because later degree
            // calculations read the index rather than the letter.
            GlobalFunction.OptAyanamsaName = AyanCode;
            GlobalFunction.OptAyanamsaIndex = (byte)CalcClass.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            short Paksha, Tithi, Chaugadia, InMuhurat;
            double SunriseTime, SunsetTime, TotalDayLength, Transit, MoonDeg, SunRsPrevDay;
            int PakshaNo, TithiNo, CalendarNo, VedicNo, Month, AdhikMas, DayNo, KaranNo;
            SetClass set = new SetClass();
            // Date, time, latitude, longitude and zone arrive as strings and are parsed by each
            // typed field's own parser; TCor is copied unchanged.
            set.DOB.StrToDtType(DOB);
            set.TOB.StrToTmType(TOB);
            set.Latitude.StrToLatLongType(Latitude);
            set.Longitude.StrToLatLongType(Longitude);
            set.Zone.StrToLatLongType(Zone);
            set.TCor = TCor;
            // ActiveSet is replaced by this call's set; the Astronomy calls and helpers below take
            // date and place from here rather than from parameters, so this assignment must
            // precede them.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = set;
            // Sunrise is found for the day given by DOB and the caller's TOB.
            SunriseTime = CalcClass.SunRise(CalcClass.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB));
            // TOB is overwritten with the sunrise time before SetAstroData runs, so the astro data
            // is prepared for sunrise rather than for the caller's time; swapping these two lines
            // would change every value derived from it.
            set.TOB.NumToTimeType(SunriseTime);
            CalcClass.SetAstroData();
            GlobalFunction.OptCalculationMode = false;
            // SunRsPrevDay is the sunrise found from a point 1.5 days after today's sunrise; it
            // serves as the upper time bound in every change-detection loop and both transit loops
            // below.
            SunRsPrevDay = CalcClass.SunRise(SunriseTime + 1.5);
            SunsetTime = CalcClass.SunSet(SunriseTime);
            // Day length is the difference of the TimeNum values of sunset and sunrise and is
            // later formatted with Jd2str.
            TotalDayLength = CalcClass.TimeNum(SunsetTime) - CalcClass.TimeNum(SunriseTime);
            // The ayanamsa is switched to code 'Z' only for OldFinal and the three values derived
            // from it, then restored to AyanCode; the restore must come before NewFinal and
            // MoonDeg are computed.
            GlobalFunction.OptAyanamsaName = 'Z';
            GlobalFunction.OptAyanamsaIndex = (byte)CalcClass.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            OldFinal = CalcClass.CalcDegreePanchang(1, SunriseTime);
            OldFinal = Astronomy.mod(OldFinal, 360);
            // Shifting by 90° and dividing by 180 gives 1 or 2; for example OldFinal 100 gives
            // 190/180 + 1 = 2.05, truncated to 2, while OldFinal 300 gives 30/180 + 1, truncated
            // to 1.
            Paksha = (short)((Astronomy.mod(OldFinal + 90, 360) / 180) + 1);
            // Gives 1 for OldFinal below 180 and 2 from 180 up; OldFinal 100 gives 1.55, truncated
            // to 1.
            Tithi = (short)((OldFinal / 180) + 1);
            // Splits the shifted angle into six 60° parts numbered 1 to 6; OldFinal 100 gives
            // 190/60 + 1 = 4.17, truncated to 4.
            Chaugadia = (short)((Astronomy.mod(OldFinal + 90, 360) / (360 / 6)) + 1);
            GlobalFunction.OptAyanamsaName = AyanCode;
            GlobalFunction.OptAyanamsaIndex = (byte)CalcClass.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            // Sunrise plus the zone divided by 360, less one, is taken modulo 7 and offset by one,
            // so the result is 1 to 7; a remainder of 3.4 gives 4.
            InMuhurat = (short)((Astronomy.mod((SunriseTime + (GlobalFunction.ActiveSet.dZone / 360.0)) - 1, 7)) + 1);
            // Reads latitude, longitude and date from ActiveSet and returns two time strings by
            // reference, or "-1" for either that has none.
            CalcClass.GetMDetailsinStr(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, GlobalFunction.ActiveSet.DOB, ref mukhyaTithi, ref ushaKaalKapal);
            NewFinal = Astronomy.mod(CalcClass.CalcDegreePanchang(1, SunriseTime), 360); //Sun Lon
            MoonDeg = Astronomy.mod(CalcClass.CalcDegreePanchang(2, SunriseTime), 360); //Moon Lon
            TmType t = new TmType();
            // Every row gets an id that grows by one across the whole table, starting at 1, and a
            // parentid that is reset to 0 before each group and incremented per row, so it numbers
            // rows within their group.
            DataTable DTPanchang = new DataTable();
            DataColumnCollection columns = DTPanchang.Columns;
            columns.AddRange(new DataColumn[] { 
                new DataColumn("id", typeof(int)), 
                new DataColumn("parentid", typeof(int)), 
                new DataColumn("display_name", typeof(string)), 
                new DataColumn("tag_name", typeof(string)), 
                new DataColumn("display_val", typeof(string)), 
                new DataColumn("additional_val", typeof(string)) 
            });
            int id = 0, parentId = 0;
            // Any exception stops the building and is swallowed, so the caller receives whatever
            // rows were added before the failure.
            try
            {
                // The calendar mode is stored globally before CallPanchangCalc and
                // CallAfterCalanderChange run, because both depend on it for their outputs.
                int CalanderMode = 7;
                GlobalFunction.OptCalanderMode = (byte)CalanderMode;
                double[] Panchang;
                CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out Panchang);
                CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out PakshaNo, out TithiNo, out CalendarNo, out VedicNo, out Month, out AdhikMas);

                // Each calendar group has two rows: the first holds the mode number as its value,
                // the second holds the computed number with the mode in additional_val.
                id = id + 1;
                parentId = parentId + 1;
                DataRow row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Calendar Type";
                row["tag_name"] = "display_name";
                row["display_val"] = CalanderMode;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Calendar Type";
                row["tag_name"] = "CalendarName";
                row["display_val"] = CalendarNo;
                row["additional_val"] = CalanderMode;
                DTPanchang.Rows.Add(row);

                // Rerun under mode 6; parentId is reset so this group again starts at 1 while id
                // keeps counting.
                CalanderMode = 6;
                GlobalFunction.OptCalanderMode = (byte)CalanderMode;
                CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out Panchang);
                CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out PakshaNo, out TithiNo, out CalendarNo, out VedicNo, out Month, out AdhikMas);
                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Calendar Type";
                row["tag_name"] = "display_name";
                row["display_val"] = CalanderMode;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Calendar Type";
                row["tag_name"] = "CalendarName";
                row["display_val"] = CalendarNo.ToString();
                row["additional_val"] = CalanderMode;
                DTPanchang.Rows.Add(row);

                // Mode 0 is only used as a label here: no recalculation runs and the global mode
                // stays 6, so VedicNo written below is the one from the mode-6 call.
                CalanderMode = 0;
                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Calendar Type";
                row["tag_name"] = "display_name";
                row["display_val"] = CalanderMode;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Calendar Type";
                row["tag_name"] = "VedicName";
                row["display_val"] = VedicNo.ToString();
                row["additional_val"] = CalanderMode;
                DTPanchang.Rows.Add(row);


                // The end date is DOB plus two days, built through DateTime so month and year roll
                // over correctly, e.g. 31 December becomes 2 January of the next year.
                DtType StartAchrendu = default(DtType);
                System.DateTime StartDate;
                StartDate = new System.DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
                StartDate = StartDate.AddDays(2);

                StartAchrendu.Day = StartDate.Day;
                StartAchrendu.Month = StartDate.Month;
                StartAchrendu.Year = StartDate.Year;

                // FillBinaryData fills DTBinaryFile for the range from DOB to StartAchrendu; every
                // later loop reads its rows in order, treats row 0 as the starting state, and uses
                // TTDate of the row just before a change as the time that change happened.
                FillBinaryData(GlobalFunction.ActiveSet.DOB, StartAchrendu);
                // Month is the row-0 M value plus one; when T is above 15 and Month is below 13 it
                // advances by one more with 12 wrapping to 1, so M = 4 with T = 20 gives 6, and M
                // = 11 with T = 20 gives 12 then 1.
                TithiNo = Convert.ToInt32(DTBinaryFile.Rows[0]["T"]);
                Month = Convert.ToInt32(DTBinaryFile.Rows[0]["M"]) + 1;
                if (TithiNo > 15 && Month < 13)
                {
                    Month = (int)Astronomy.mod(Month, 12) + 1;
                }
                // DayNo and KaranNo are the starting values that the d and m loops compare each
                // later row against.
                DayNo = Convert.ToInt32(DTBinaryFile.Rows[0]["d"]);
                KaranNo = Convert.ToInt32(DTBinaryFile.Rows[0]["m"]);
                string strEnd = string.Empty;
                byte IsDone = 0, oldNksta = 0, oldNkstaCnt = 0, Nksta = 0, NkstaCnt = 0;
                byte oldAyana = 0;
                byte Ayana = 0;
                byte AyanaCnt = 0;
                parentId = 0;

                // A is split with integer division: for A = 14, Ayana = 14/3 = 4, oldAyana = 14 -
                // 4 + 4/4 = 11, and AyanaCnt = 12 - 4 + 1 = 9.
                Ayana = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["A"]) / 3);
                oldAyana = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["A"]) - Ayana + (Ayana / 4));
                AyanaCnt = (byte)((Ayana * 3) - Ayana + (int)Math.Floor(Ayana / 4.0));

                // The Ayan group has four rows: Ayana itself, then AyanaCnt, AyanaCnt + 1 and
                // AyanaCnt + 2 under the tags SthAyn, UtrAyn and AyanSaura.
                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Ayan";
                row["tag_name"] = "Ayan";
                row["display_val"] = Ayana.ToString();
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Ayan";
                row["tag_name"] = "SthAyn";
                row["display_val"] = AyanaCnt.ToString();
                row["additional_val"] = "";
                DTPanchang.Rows.Add(row);

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Ayan";
                row["tag_name"] = "UtrAyn";
                row["display_val"] = (AyanaCnt + 1);
                row["additional_val"] = "";
                DTPanchang.Rows.Add(row);

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Ayan";
                row["tag_name"] = "AyanSaura";
                row["display_val"] = (AyanaCnt + 2);
                row["additional_val"] = "";
                DTPanchang.Rows.Add(row);

                // oldAyana from the A split above becomes its own one-row group.
                parentId = 0;
                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Kaalamana";
                row["tag_name"] = "Kaalamana";
                row["display_val"] = oldAyana;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                // Ayana is reused for floor(OldFinal / 30); since OldFinal is still the 0 to 360°
                // 'Z' value this is 0 to 11, e.g. 100 gives 3.
                Ayana = (byte)Math.Floor(OldFinal / 30);
                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Ayana";
                row["tag_name"] = "Ayana";
                row["display_val"] = Ayana;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                // ALT is split the same way as A: for ALT = 14 the count is 4 and the value is 14
                // - 4 + 1 = 11.
                oldNkstaCnt = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["ALT"]) / 3);
                oldNksta = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["ALT"]) - oldNkstaCnt + (oldNkstaCnt / 4));
                parentId = 0;
                strBuffer = "F";
                // Walks the rows from the second one and compares each row's split value with the
                // previous value to find where it changes.
                for (i = 1; i < DTBinaryFile.Rows.Count; i++)
                {
                    NkstaCnt = (byte)(Convert.ToByte(DTBinaryFile.Rows[i]["ALT"]) / 3);
                    Nksta = (byte)(Convert.ToByte(DTBinaryFile.Rows[i]["ALT"]) - NkstaCnt + (NkstaCnt / 4));
                    if (oldNksta != Nksta)
                    {
                        // Only changes whose time precedes SunRsPrevDay produce a row; later
                        // changes still update oldNksta so following comparisons stay correct.
                        if (SunRsPrevDay > Convert.ToDouble(DTBinaryFile.Rows[i - 1]["TTDate"]))
                        {
                            Transit = Convert.ToDouble(DTBinaryFile.Rows[i - 1]["TTDate"]);
                            // Every end time goes through the same three steps: TTDate is
                            // converted by ConvertTTJDToJD, shifted by CountTimeZone, then
                            // formatted by Jd2str.
                            Transit = ConvertTTJDToJD(ref Transit);
                            CountTimeZone(ref Transit);
                            Jd2str(Transit, out strEnd);
                            strBuffer = strBuffer + "," + "T" + oldNksta + "^" + strEnd + "!";
                            id = id + 1;
                            parentId = parentId + 1;
                            row = DTPanchang.NewRow();
                            row["id"] = id;
                            row["parentid"] = parentId;
                            row["display_name"] = "Nakshatra";
                            row["tag_name"] = "Nakshatra";
                            row["display_val"] = oldNksta;
                            row["additional_val"] = strEnd;
                            DTPanchang.Rows.Add(row);

                        }
                        // Updated on every change, whether or not a row was written for it.
                        oldNksta = Nksta;
                    }
                }
                // The buffer ends with "!" only when the loop appended at least one entry;
                // otherwise the starting value is written with an empty end time.
                if (strBuffer.EndsWith("!"))
                {
                    strBuffer = strBuffer.Substring(0, strBuffer.Length - 1);
                }
                else
                {
                    // Recomputed from row 0 because the loop may have advanced oldNksta through
                    // changes that fell after the bound.
                    oldNkstaCnt = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["ALT"]) / 3);
                    oldNksta = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["ALT"]) - oldNkstaCnt + (oldNkstaCnt / 4));
                    strBuffer = strBuffer + "," + "T" + oldNksta + "^";
                    id = id + 1;
                    parentId = parentId + 1;
                    row = DTPanchang.NewRow();
                    row["id"] = id;
                    row["parentid"] = parentId;
                    row["display_name"] = "Nakshatra";
                    row["tag_name"] = "Nakshatra";
                    row["display_val"] = oldNksta;
                    row["additional_val"] = string.Empty;
                    DTPanchang.Rows.Add(row);
                }

                // A second pass over ALT that tracks only the quotient ALT / 3, written under the
                // YogEnds label, with the same bound and fallback rules as the pass before.
                parentId = 0;
                oldNkstaCnt = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["ALT"]) / 3);
                oldNksta = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["ALT"]) - oldNkstaCnt + (oldNkstaCnt / 4));
                strBuffer = "S";
                strEnd = string.Empty;
                for (i = 1; i < DTBinaryFile.Rows.Count; i++)
                {
                    NkstaCnt = (byte)(Convert.ToByte(DTBinaryFile.Rows[i]["ALT"]) / 3);
                    Nksta = (byte)(Convert.ToByte(DTBinaryFile.Rows[i]["ALT"]) - NkstaCnt + (NkstaCnt / 4));
                    // Here the quotient is compared, so a change only in the derived remainder
                    // value does not count.
                    if (oldNkstaCnt != NkstaCnt)
                    {
                        if (SunRsPrevDay > Convert.ToDouble(DTBinaryFile.Rows[i - 1]["TTDate"]))
                        {
                            Transit = Convert.ToDouble(DTBinaryFile.Rows[i - 1]["TTDate"]);
                            Transit = ConvertTTJDToJD(ref Transit);
                            CountTimeZone(ref Transit);
                            Jd2str(Transit, out strEnd);
                            strBuffer = strBuffer + "," + "T" + (oldNkstaCnt) + "^" + strEnd + "!";
                            id = id + 1;
                            parentId = parentId + 1;
                            row = DTPanchang.NewRow();
                            row["id"] = id;
                            row["parentid"] = parentId;
                            row["display_name"] = "YogEnds";
                            row["tag_name"] = "YogEnds";
                            row["display_val"] = oldNkstaCnt;
                            row["additional_val"] = strEnd;
                            DTPanchang.Rows.Add(row);
                        }
                        oldNkstaCnt = NkstaCnt;
                    }
                }
                if (strBuffer.EndsWith("!"))
                {
                    strBuffer = strBuffer.Substring(0, strBuffer.Length - 1);
                }
                else
                {
                    // As in the first pass, the row-0 quotient is recomputed because the loop may
                    // have moved it past the bound.
                    oldNkstaCnt = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["ALT"]) / 3);
                    strBuffer = strBuffer + "," + "T" + (oldNkstaCnt) + "^";
                    id = id + 1;
                    parentId = parentId + 1;
                    row = DTPanchang.NewRow();
                    row["id"] = id;
                    row["parentid"] = parentId;
                    row["display_name"] = "YogEnds";
                    row["tag_name"] = "YogEnds";
                    row["display_val"] = oldNkstaCnt;
                    row["additional_val"] = string.Empty;
                    DTPanchang.Rows.Add(row);
                }
                // Paksha follows the starting T value: 16 and above gives 2, anything lower gives
                // 1.
                if (TithiNo > 15)
                {
                    PakshaNo = 2;
                }
                else
                {
                    PakshaNo = 1;//Shukla
                }
                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Paksha";
                row["tag_name"] = "Paksha";
                row["display_val"] = PakshaNo;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                bool IsPass = true;

                // The T loop starts at row 0; IsPass stays true until a change before the bound
                // has been recorded.
                parentId = 0;
                strBuffer = "D";
                for (i = 0; i < DTBinaryFile.Rows.Count; i++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[i]["T"]) != TithiNo)
                    {
                        // A change before the bound records the previous tithi with its end time
                        // and clears IsPass.
                        if (SunRsPrevDay > Convert.ToDouble(DTBinaryFile.Rows[i - 1]["TTDate"]))
                        {
                            IsPass = false;
                            Transit = Convert.ToDouble(DTBinaryFile.Rows[i - 1]["TTDate"]);
                            Transit = ConvertTTJDToJD(ref Transit);
                            CountTimeZone(ref Transit);
                            Jd2str(Transit, out strYog);
                            // Values above 15 are folded into 1 to 15, with 30 kept for a
                            // remainder of 0: 20 becomes 5, 30 becomes 30, and 15 stays 15.
                            if (TithiNo > 15)
                            {
                                TithiNo = (int)(Astronomy.mod(TithiNo, 15));
                                if (TithiNo == 0)
                                {
                                    TithiNo = 30;
                                }
                            }
                            strBuffer = strBuffer + "," + "T" + TithiNo + "^" + strYog + "!";
                            id = id + 1;
                            parentId = parentId + 1;
                            row = DTPanchang.NewRow();
                            row["id"] = id;
                            row["parentid"] = parentId;
                            row["display_name"] = "T";
                            row["tag_name"] = "T";
                            row["display_val"] = TithiNo;
                            row["additional_val"] = strYog;
                            DTPanchang.Rows.Add(row);

                        }
                        else
                        {
                            // At the first change on or after the bound, the loop stops if
                            // anything was recorded; otherwise it writes the current value with an
                            // empty end time and stops, so that fallback row appears only when the
                            // first change falls after the bound.
                            if (!IsPass)
                            {
                                break;
                            }
                            if (TithiNo > 15)
                            {
                                TithiNo = (int)(Astronomy.mod(TithiNo, 15));
                                if (TithiNo == 0)
                                {
                                    TithiNo = 30;
                                }
                            }
                            strBuffer = strBuffer + "," + "T" + TithiNo + "^" + "!";
                            id = id + 1;
                            parentId = parentId + 1;
                            row = DTPanchang.NewRow();
                            row["id"] = id;
                            row["parentid"] = parentId;
                            row["display_name"] = "T";
                            row["tag_name"] = "T";
                            row["display_val"] = TithiNo;
                            row["additional_val"] = string.Empty;
                            DTPanchang.Rows.Add(row);
                            break;
                        }
                        // TithiNo takes the raw new T value, so the next comparison is against
                        // unfolded numbers even though the written value was folded.
                        TithiNo = Convert.ToInt32(DTBinaryFile.Rows[i]["T"]);
                    }
                }
                // MoonDeg is still the full 0 to 360° value here; it is split into 40/3° segments,
                // so MoonDeg 95 gives floor(285 / 40) = 7.
                IsDone = (byte)(Math.Floor(MoonDeg * 3 / 40.0));
                // The remainder within the segment is split into four 10/3° parts numbered 1 to 4;
                // MoonDeg 95 leaves 95 - 93.33 = 1.67, times 0.3 is 0.5, plus one, giving 1.
                oldNksta = (byte)(Math.Floor(((MoonDeg - (IsDone * 40 / 3.0)) * 3 / 10) + 1));

                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Nksta";
                row["tag_name"] = "Nksta";
                row["display_val"] = oldNksta;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);


                // The d loop follows the T loop rules exactly, with IsPass, early stop and a
                // single empty-time fallback row, but without folding.
                parentId = 0;
                IsPass = true;
                strBuffer = "A";
                for (i = 0; i < DTBinaryFile.Rows.Count; i++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[i]["d"]) != DayNo)
                    {
                        if (SunRsPrevDay > Convert.ToDouble(DTBinaryFile.Rows[i - 1]["TTDate"]))
                        {
                            IsPass = false;
                            Transit = Convert.ToDouble(DTBinaryFile.Rows[i - 1]["TTDate"]);
                            Transit = ConvertTTJDToJD(ref Transit);
                            CountTimeZone(ref Transit);
                            Jd2str(Transit, out strYog);
                            strBuffer = strBuffer + "," + "T" + DayNo + "^" + strYog + "!";
                            id = id + 1;
                            parentId = parentId + 1;
                            row = DTPanchang.NewRow();
                            row["id"] = id;
                            row["parentid"] = parentId;
                            row["display_name"] = "d";
                            row["tag_name"] = "d";
                            row["display_val"] = DayNo;
                            row["additional_val"] = strYog;
                            DTPanchang.Rows.Add(row);

                        }
                        else
                        {
                            if (!IsPass)
                            {
                                break;
                            }
                            strBuffer = strBuffer + "," + "T" + DayNo + "^" + "!";
                            id = id + 1;
                            parentId = parentId + 1;
                            row = DTPanchang.NewRow();
                            row["id"] = id;
                            row["parentid"] = parentId;
                            row["display_name"] = "d";
                            row["tag_name"] = "d";
                            row["display_val"] = DayNo;
                            row["additional_val"] = string.Empty;
                            DTPanchang.Rows.Add(row);
                            break;
                        }
                        DayNo = Convert.ToInt32(DTBinaryFile.Rows[i]["d"]);
                    }
                }
                // The m loop records every change before the bound and has neither IsPass, early
                // stop nor fallback row, so the group can end up empty.
                parentId = 0;
                strBuffer = "E";
                for (i = 0; i < DTBinaryFile.Rows.Count; i++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[i]["m"]) != KaranNo)
                    {
                        if (SunRsPrevDay > Convert.ToDouble(DTBinaryFile.Rows[i - 1]["TTDate"]))
                        {
                            Transit = Convert.ToDouble(DTBinaryFile.Rows[i - 1]["TTDate"]);
                            Transit = ConvertTTJDToJD(ref Transit);
                            CountTimeZone(ref Transit);
                            Jd2str(Transit, out strYog);
                            // KaranNo is mapped before being written plus one: 0 gives 11, 57
                            // gives 8, 60 gives 11, 1 and 8 both give 1, and 14 gives 7.
                            if (KaranNo == 0)
                            {
                                Transit = 10;
                            }
                            else if (KaranNo >= 57)
                            {
                                Transit = (KaranNo - 50);
                            }
                            else if (KaranNo > 0 && KaranNo < 57)
                            {
                                Transit = (KaranNo - 1) % 7;
                            }
                            // Transit is reused to hold the mapped number; the end time was
                            // already formatted into strYog before the mapping overwrote it.
                            strBuffer = strBuffer + "," + "T" + (Transit + 1) + "^" + strYog + "!";
                            id = id + 1;
                            parentId = parentId + 1;
                            row = DTPanchang.NewRow();
                            row["id"] = id;
                            row["parentid"] = parentId;
                            row["display_name"] = "m";
                            row["tag_name"] = "m";
                            row["display_val"] = (Transit + 1);
                            row["additional_val"] = strYog;
                            DTPanchang.Rows.Add(row);
                        }
                        // KaranNo takes the new raw m value so later changes are found against it.
                        KaranNo = Convert.ToInt32(DTBinaryFile.Rows[i]["m"]);
                    }
                }
                // A positive INT in row 0 marks AdhikMas 2; otherwise a Month above 12 is brought
                // back by 12 with AdhikMas 1, e.g. M = 12 gives Month 13, the earlier advance
                // skips it, and it becomes 1.
                if (Convert.ToInt32(DTBinaryFile.Rows[0]["INT"]) > 0)
                {
                    AdhikMas = 2; //Adh Mas
                }
                else if (Month > 12)
                {
                    Month = Month - 12;
                    AdhikMas = 1;
                }
                else
                {
                    AdhikMas = 0;
                }

                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "M";
                row["tag_name"] = "M";
                row["display_val"] = Month;
                row["additional_val"] = AdhikMas;
                DTPanchang.Rows.Add(row);

                parentId = 0;

                // The 1 to 7 value derived from sunrise and zone at the start is written as the
                // Week row.
                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Week";
                row["tag_name"] = "Week";
                row["display_val"] = InMuhurat;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                // Sunrise and sunset are formatted with TimeStr, while day length is formatted
                // with Jd2str.
                strYog = t.TimeStr(SunriseTime);

                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Sunrise";
                row["tag_name"] = "Sunrise";
                row["display_val"] = strYog;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                strYog = t.TimeStr(SunsetTime);

                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Sunset";
                row["tag_name"] = "Sunset";
                row["display_val"] = strYog;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);
                Jd2str(TotalDayLength, out strYog);
                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "DayDuration";
                row["tag_name"] = "DayDuration";
                row["display_val"] = strYog;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                // A real time string is parsed into t, combined with DOB through Days, and
                // formatted; "-1" is written unchanged.
                if (mukhyaTithi != "-1")
                {
                    t.StrToTmType(mukhyaTithi.ToString());
                    strYog = t.TimeStr(CalcClass.Days(GlobalFunction.ActiveSet.DOB, t));
                }
                else
                    strYog = mukhyaTithi;
                parentId = 0;
                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "MainTithi";
                row["tag_name"] = "MainTithi";
                row["display_val"] = strYog;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                // t is reused for the second time string, overwriting the state set by the
                // previous parse.
                if (ushaKaalKapal != "-1")
                {
                    t.StrToTmType(ushaKaalKapal.ToString());
                    strYog = t.TimeStr(CalcClass.Days(GlobalFunction.ActiveSet.DOB, t));
                }
                else
                    strYog = ushaKaalKapal;
                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "UshaKaalKaalParas";
                row["tag_name"] = "UshaKaalKaalParas";
                row["display_val"] = strYog;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                // The three small values computed at the start under 'Z' are written here: Paksha
                // under the Tithi label, Tithi under Yoga, and Chaugadia under FirstYog.
                strYog = Paksha.ToString();

                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Tithi";
                row["tag_name"] = "Tithi";
                row["display_val"] = strYog;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                strYog = Tithi.ToString();

                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Yoga";
                row["tag_name"] = "Yoga";
                row["display_val"] = strYog;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                strYog = Chaugadia.ToString();

                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "FirstYog";
                row["tag_name"] = "FirstYog";
                row["display_val"] = strYog;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                // NewFinal is reduced to its offset within a 30° part, e.g. 100 gives 10, and
                // formatted with the same Jd2str used for times.
                NewFinal = Astronomy.mod(NewFinal, 30);
                Jd2str(NewFinal, out strYog);

                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Sun";
                row["tag_name"] = "Sun";
                row["display_val"] = strYog;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                // OldFinal is reduced the same way and written as SecondYog; the earlier Ayana
                // value was already taken from its full value.
                OldFinal = Astronomy.mod(OldFinal, 30);
                Jd2str(OldFinal, out strYog);

                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "SecondYog";
                row["tag_name"] = "SecondYog";
                row["display_val"] = strYog;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                // MoonDeg is reduced only after every use of its full value above; the full values
                // are recomputed below for the later searches.
                MoonDeg = Astronomy.mod(MoonDeg, 30);
                Jd2str(MoonDeg, out strYog);
                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Moon";
                row["tag_name"] = "Moon";
                row["display_val"] = strYog;
                row["additional_val"] = string.Empty;
                DTPanchang.Rows.Add(row);

                // Sun and Moon values are recomputed without reduction because the earlier
                // variables now hold offsets within 30°.
                NewFinal = CalcClass.CalcDegreePanchang(1, SunriseTime);
                MoonDeg = CalcClass.CalcDegreePanchang(2, SunriseTime);
                // IsMonth is the 30° part holding MoonDeg, numbered from 1; MoonDeg 95 gives 4.
                int IsMonth = (int)Math.Floor(MoonDeg / 30) + 1;
                // The search starts just before SunriseTime so a crossing that falls exactly at
                // sunrise is still found.
                double PrevTransit = (SunriseTime - .00001);
                // The target is the upper edge of the current 30° part: IsMonth 4 gives Mon 4 and
                // 120°, while IsMonth 12 gives Mon 0 and 0°.
                double Mon = Astronomy.mod(IsMonth, 12);
                Transit = CalculateTransit(PrevTransit, Mon * 30, 2, 1);
                PrevTransit = ConvertTTJDToJD(ref Transit);
                // mon is the 30° part of the code-2 value at SunRsPrevDay, numbered 1 to 12, and
                // is compared with IsMonth below.
                MonDeg = CalcClass.CalcDegreePanchang(2, SunRsPrevDay);
                int mon = (int)Math.Floor(MonDeg / 30) + 1;
                // This row is always added; it keeps an empty tag and value 0 unless one of the
                // three tests below matches.
                parentId = 0;

                id = id + 1;
                parentId = parentId + 1;
                row = DTPanchang.NewRow();
                row["id"] = id;
                row["parentid"] = parentId;
                row["display_name"] = "Solar Month";
                row["tag_name"] = string.Empty;
                row["display_val"] = 0;
                row["additional_val"] = string.Empty;
                // The tests are mutually exclusive (10 then 11; 12 then 1; 11 or 12 with 11 or 12,
                // or 11 then 1), so at most one sets the row.
                if (IsMonth == 10 && mon == 11)
                {
                    // The time zone shift is applied only when the crossing time is going to be
                    // written.
                    CountTimeZone(ref PrevTransit);
                    Jd2str(PrevTransit, out strYog);
                    row["tag_name"] = "Adhik Mas";
                    row["display_val"] = strYog;
                    row["additional_val"] = string.Empty;
                }
                if (IsMonth == 12 && mon == 1)
                {
                    CountTimeZone(ref PrevTransit);
                    Jd2str(PrevTransit, out strYog);
                    row["tag_name"] = "Lunar/Solar";
                    row["display_val"] = strYog;
                    row["additional_val"] = string.Empty;
                }
                // This case writes the number 100 instead of a time.
                if ((IsMonth >= 11 && mon >= 11) || (IsMonth == 11 && mon == 1))
                {
                    row["tag_name"] = "MonthChange";
                    row["display_val"] = 100;
                    row["additional_val"] = string.Empty;
                }
                DTPanchang.Rows.Add(row);

                // The Moon-minus-Sun angle is split into 6° parts numbered 0 to 59; Moon 95 and
                // Sun 30 give 65 / 6, floored to 10.
                int ChaughDiya = (int)Math.Floor(Astronomy.mod(MoonDeg - NewFinal, 360) / 6);
                Mon = Astronomy.mod(ChaughDiya + 1, 60);
                // The first search starts at sunrise and looks for the next 6° boundary, e.g. part
                // 10 gives Mon 11 and 66°.
                Transit = CalculateTransit(SunriseTime, Mon * 6, 3, 1);
                PrevTransit = ConvertTTJDToJD(ref Transit);
                parentId = 0;
                // The loop compares Transit as returned by CalculateTransit with the bound, while
                // the time written is PrevTransit after conversion and time zone shift.
                while (Transit < SunRsPrevDay)
                {
                    CountTimeZone(ref PrevTransit);
                    // Only crossings where Mon is 7, 8, 14, 15 and so on up to 56 and 57 are
                    // written; the test Mon > 5 excludes 0 and 1, and both branches write the same
                    // kind of row.
                    if (Mon % 7 == 0 && Mon > 5)
                    {
                        Jd2str(PrevTransit, out strYog);
                        id = id + 1;
                        parentId = parentId + 1;
                        row = DTPanchang.NewRow();
                        row["id"] = id;
                        row["parentid"] = parentId;
                        row["display_name"] = "Day Chawgadiya";
                        row["tag_name"] = "Muhurat";
                        row["display_val"] = strYog;
                        row["additional_val"] = string.Empty;
                        DTPanchang.Rows.Add(row);
                    }
                    else if (Mon % 7 == 1 && Mon > 5)
                    {
                        Jd2str(PrevTransit, out strYog);
                        id = id + 1;
                        parentId = parentId + 1;
                        row = DTPanchang.NewRow();
                        row["id"] = id;
                        row["parentid"] = parentId;
                        row["display_name"] = "Day Chawgadiya";
                        row["tag_name"] = "Muhurat";
                        row["display_val"] = strYog;
                        row["additional_val"] = string.Empty;
                        DTPanchang.Rows.Add(row);
                    }
                    // Mon wraps from 59 to 0, and the next search starts from the crossing just
                    // found.
                    Mon = Astronomy.mod(Mon + 1, 60);
                    Transit = CalculateTransit(Transit, Mon * 6, 3, 1);
                    PrevTransit = ConvertTTJDToJD(ref Transit);
                }
                // The 40/3° segment of the full Moon value, 0 to 26; MoonDeg 95 gives 7.
                int NkstaNo = (int)Math.Floor(Astronomy.mod(MoonDeg, 360) * 3 / 40);
                PrevTransit = SunriseTime;
                Mon = Astronomy.mod(NkstaNo + 1, 27);
                // The target is the upper edge of that segment: NkstaNo 7 gives Mon 8 and 106.67°,
                // and NkstaNo 26 wraps Mon to 0.
                Transit = CalculateTransit(PrevTransit, Mon * 40 / 3, 2, 1);
                PrevTransit = ConvertTTJDToJD(ref Transit);
                parentId = 0;
                while (Transit < SunRsPrevDay)
                {
                    CountTimeZone(ref PrevTransit);
                    // The two sets {26, 8, 17} and {1, 10, 19} are disjoint, so each crossing
                    // writes at most one row.
                    if (Mon == 26 || Mon == 8 || Mon == 17)
                    {
                        Jd2str(PrevTransit, out strYog);
                        id = id + 1;
                        parentId = parentId + 1;
                        row = DTPanchang.NewRow();
                        row["id"] = id;
                        row["parentid"] = parentId;
                        row["display_name"] = "Night Chawgadiya";
                        row["tag_name"] = "Muhurat";
                        row["display_val"] = strYog;
                        row["additional_val"] = string.Empty;
                        DTPanchang.Rows.Add(row);
                    }
                    if (Mon == 1 || Mon == 10 || Mon == 19)
                    {
                        Jd2str(PrevTransit, out strYog);
                        id = id + 1;
                        parentId = parentId + 1;
                        row = DTPanchang.NewRow();
                        row["id"] = id;
                        row["parentid"] = parentId;
                        row["display_name"] = "Night Chawgadiya";
                        row["tag_name"] = "Muhurat";
                        row["display_val"] = strYog;
                        row["additional_val"] = string.Empty;
                        DTPanchang.Rows.Add(row);
                    }

                    // The next search starts from the crossing just found, with Mon wrapping from
                    // 26 to 0.
                    PrevTransit = Transit;
                    Mon = Astronomy.mod(Mon + 1, 27);
                    Transit = CalculateTransit(PrevTransit, Mon * 40 / 3, 2, 1);
                    PrevTransit = ConvertTTJDToJD(ref Transit);
                }
            }
            catch (Exception)
            {
            }
            // Returns the table whether it was completed or cut short by a swallowed exception.
            return DTPanchang;
        }
        #endregion
    }
}

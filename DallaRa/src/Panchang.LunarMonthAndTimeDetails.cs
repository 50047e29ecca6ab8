/*
 * Derives calendar positions for a date from Sun and Moon longitudes and from precomputed daily
 * rows, and the calculations pass their results through shared Panchang fields rather than return
 * values. The solar path (GetMPK with a date) finds when the Sun entered its current and next
 * 30-degree sign and turns that into a day, a month, two year counts and a month length. The lunar
 * path (GetTimeDetails with a date, wrapped by BGetMPK) turns the Moon-Sun elongation at sunrise
 * into tithi, fortnight and month through an iterative new-moon search.
 * GlobalFunction.OptCalanderMode picks the day boundary and the month numbering for both paths.
 * FillBinaryData loads up to 120 database rows through DBModule into DTBinaryFile and must run
 * before the parameterless GetTimeDetails, which resumes at BinaryFileRow and records change
 * points in the bb arrays.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SQLite;
using System.Globalization;

namespace DallaRa
{
    public partial class Panchang
    {
        #region private Methods

        /// <summary>
        /// Solar-month calculation. It takes a mode-specific reference moment for date d and time n
        /// and iterates back to the moment the Sun entered its current sign. It snaps both moments
        /// to a civil day for the mode and sets spareInt4 (day of month, at least 1), spareInt3
        /// (month 1..12), spareInt6 and spareInt5 (year counts) and spareInt7 (days until the next
        /// sign entry). Any exception is swallowed, so the fields set before the failure keep their
        /// new values.
        /// </summary>
        private void GetMPK(DtType d, TmType n)
        {
            try
            {
                Astronomy ast = new Astronomy();
                GlobalFunction.ActiveSet.OptSunRise = false;

                double jdnext = ast.Days(d, n);

                // The reference moment depends on the mode: Gujarati snaps it to a day start with
                // fgetJD, Tamil uses SunSet, Telugu uses sunrise plus 0.3 day, Maharashtra uses
                // the day start plus one day, and the rest use the next day's sunrise. The same
                // mode rule is applied again to the sign-entry moment, so both moments are
                // measured from the same kind of boundary.
                switch (GlobalFunction.OptCalanderMode)
                {
                    case 2:  // Gujarati Pancha
                        jdnext = fgetJD(jdnext);
                        break;
                    case 3:  // Tamil
                        jdnext = ast.SunSet(jdnext);
                        break;
                    case 4:  // Telugu
                        jdnext = ast.SunRise(jdnext);
                        jdnext = jdnext + 0.3;
                        break;
                    case 5:  // Maharastra
                        jdnext = fgetJD(jdnext);
                        jdnext++;
                        break;
                    default:  // 1- North Indian , 6 - Malauam, 7 - Orisa
                        jdnext = ast.SunRise(jdnext + 1);
                        break;
                }
                double jdnexTt = jdnext;
                SunDeg = ast.CalcDegree(1, jdnexTt);
                // Sign index 0..11 of the Sun; for example, 95.4 degrees gives 3, whose boundary
                // is 90 degrees.
                spareDouble1 = Math.Floor(SunDeg / 30);

                double tday;
                double diff = SunDeg - spareDouble1 * 30;
                // Newton-style search for the sign entry. Each step moves back by the remaining
                // arc times 365.25/360 days per degree, so 5.4 degrees past the boundary steps
                // back about 5.48 days. There are at most ten steps, and setting j to 99 ends the
                // loop once the Sun is within 0.0001 degree of the boundary.
                for (int j = 1; j <= 10; j++)
                {
                    jdnexTt = jdnexTt - diff * 365.25 / 360;
                    SunDeg = ast.CalcDegree(1, jdnexTt);
                    diff = SunDeg - spareDouble1 * 30;
                    // Wraps the difference into -180..180 so the sign starting at 0 degrees still
                    // converges: a reading of 359.9 gives diff 359.9, which becomes -0.1 and moves
                    // the moment forward slightly.
                    if (diff > 180)
                    {
                        diff = diff - 360;
                    }
                    else if (diff < -180)
                    {
                        diff = diff + 360;
                    }
                    if (Math.Abs(diff) < 0.0001)
                    {
                        j = 99;
                    }
                }

                // flagInt adds one day to the day count, and only the Tamil branch sets it.
                int flagInt = 0;
                switch (GlobalFunction.OptCalanderMode)
                {
                    case 2:  // Gujarati Pancha
                        jdnexTt = fgetJD(jdnexTt);
                        break;
                    case 3:  // Tamil
                        tday = ast.SunSet(jdnexTt);
                        if (jdnexTt > tday) // If actual month day's Calc rise is today evening, Add one day
                        {
                            jdnexTt = tday + 1;  // Next day Extracting
                        }
                        else
                        {
                            jdnexTt = tday;   // Month day to be considered as tomorow sun rise is today only
                        }
                        flagInt = 1;
                        break;
                    case 4:  // Telugu
                        tday = ast.SunRise(jdnexTt);
                        // A product below 18 means the entry lies less than 0.3 day after the
                        // sunrise found (or before it). In that case the sunrise looked up from
                        // half a day earlier is used instead, so the day matches the
                        // sunrise-plus-0.3 reference.
                        if ((((jdnexTt - tday) * 60) < 18)) // Before time teluju day month to be minused
                        {
                            tday = ast.SunRise(tday - 0.5);
                        }

                        // Adds the same 0.3 day offset as the reference moment, so the subtraction
                        // below comes out in whole days.
                        jdnexTt = tday + 0.3;
                        break;
                    case 5:  // Maharastra
                        jdnexTt = fgetJD(jdnexTt);
                        break;
                    default:  // 1- North Indian , 6 - Malauam, 7 - Orisa
                        // Snaps the entry to a sunrise not after it; if the sunrise found is later
                        // than the entry, one day is subtracted from it.
                        tday = ast.SunRise(jdnexTt);
                        if (tday > jdnexTt)
                        {
                            jdnexTt = tday - 1;
                        }
                        else
                        {
                            jdnexTt = tday;
                        }
                        break;
                }
                // The day of month is the number of whole days from the snapped entry to the
                // reference, rounded by adding 0.5 and flooring. For example, a gap of 4.97 days
                // gives floor(5.47) = 5, and Tamil adds one more.
                diff = jdnext - jdnexTt;
                diff = diff + 0.5 + flagInt;
                spareInt4 = Convert.ToInt32(Math.Floor(diff));
                
                //if tithi day or weekday is zero then put it as one
                if (spareInt4 == 0) // !!! DO NOT CHANGE IT WILL AFFECT FIRST DAY OF KARAN, YOGA
                    spareInt4 = 1;

                // Year count before adjustment; for example, d.Year 2020 gives 2077.
                spareInt6 = d.Year + 57;

                // Tamil and Telugu number months from the sign itself (sign 0 gives 1, sign 11
                // gives 12). The other modes shift by one (sign 0 gives 2, sign 11 gives 1), and
                // for them month 1 lowers the year count by one.
                if (GlobalFunction.OptCalanderMode == 3 || GlobalFunction.OptCalanderMode == 4)
                {
                    spareInt3 = Convert.ToInt32(Astronomy.Modulo(spareDouble1, 12) + 1);  
                }
                else
                {
                    spareInt3 = Convert.ToInt32(Astronomy.Modulo(spareDouble1 + 1, 12) + 1);
                    if (spareInt3 == 1)
                    {
                        spareInt6 = spareInt6 - 1;
                    }
                }

                // For example, d.Month 2 with spareInt3 11 lowers 2077 to 2076.
                if (d.Month < 6 && spareInt3 > 6)
                {
                    spareInt6 = spareInt6 - 1;
                }

                // The second year count uses a fixed offset per mode. From 2077 this gives 1196
                // for Telugu (1195 when the month is below 5), 1427 for Gujarati and 1942 for the
                // other modes.
                if (GlobalFunction.OptCalanderMode == 4)
                {
                    spareInt5 = spareInt6 - 881;
                    if (spareInt3 < 5)
                    {
                        spareInt5 = spareInt5 - 1;
                    }
                }
                else if (GlobalFunction.OptCalanderMode == 2)
                {
                    spareInt5 = spareInt6 - 650;
                }
                else
                {
                    spareInt5 = spareInt6 - 135;
                }

                // jdnext now holds the snapped start of this month, so the second search can
                // measure the month's length from it.
                jdnext = jdnexTt;

                // Index of the next boundary. After the first search SunDeg lies within 0.0001 of
                // the current boundary, so adding 31 falls inside the next 30-degree band. For
                // example, 90.00005 gives floor(121.00005/30) = 4, a 120-degree target, and sign
                // 11 gives 12, a 360-degree target.
                spareDouble1 = Math.Floor((SunDeg + 31) / 30);

                diff = SunDeg - spareDouble1 * 30;
                // Same search toward the next boundary. The first diff is about -30, so the first
                // step moves forward roughly 30.4 days.
                for (int j = 1; j <= 10; j++)
                {
                    jdnexTt = jdnexTt - diff * 365.25 / 360;
                    SunDeg = ast.CalcDegree(1, jdnexTt);
                    diff = SunDeg - spareDouble1 * 30;
                    if (diff > 180)
                    {
                        diff = 360 - diff;
                    }
                    else if (diff < -180)
                    {
                        diff = diff + 360;
                    }
                    if (Math.Abs(diff) < 0.0001)
                    {
                        j = 99;
                    }
                }
                // The next entry is snapped with the same per-mode rules as the first one,
                // including Tamil's extra day.
                flagInt = 0;
                switch (GlobalFunction.OptCalanderMode)
                {
                    case 2:  // Gujarati Pancha
                        jdnexTt = fgetJD(jdnexTt);
                        break;
                    case 3:  // Tamil
                        tday = ast.SunSet(jdnexTt);
                        if (jdnexTt > tday) // If actual month day's Calc rise is today evening, Add one day
                        {
                            jdnexTt = tday + 1;  // Next day Extracting
                        }
                        else
                        {
                            jdnexTt = tday;   // Month day to be considered as tomorow sun rise is today only
                        }
                        flagInt = 1;
                        break;
                    case 4:  // Telugu
                        tday = ast.SunRise(jdnexTt);
                        if ((((jdnexTt - tday) * 60) < 18)) // Before time teluju day month to be minused
                        {
                            tday = ast.SunRise(tday - 0.5);
                        }

                        jdnexTt = tday + 0.3;
                        break;
                    case 5:  // Maharastra
                        jdnexTt = fgetJD(jdnexTt);
                        break;
                    default:  // 1- North Indian , 6 - Malauam, 7 - Orisa
                        tday = ast.SunRise(jdnexTt);  
                        if (tday > jdnexTt)   
                        {
                            jdnexTt = tday - 1;
                        }
                        else
                        {
                            jdnexTt = tday;
                        }
                        break;
                }

                // Month length in days between the two snapped entries, rounded to the nearest
                // day; for example, 30.6 gives (int)31.1 = 31.
                spareInt7 = (int)(jdnexTt - jdnext + 0.5);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Variant of the lunar calculation: advances both year counts for months 1 to 7 and, in
        /// the second fortnight (spareInt9 2), moves the month on by one, wrapping 12 to 1.
        /// </summary>
        private void BGetMPK(DtType d, TmType n)
        {
            try
            {
                // GetTimeDetails fills spareInt3, spareInt5, spareInt6 and spareInt9, which the
                // adjustments below read.
                GetTimeDetails(d, n);
                // spareInt3 is 1..12 at this point. For example, month 7 with year counts 2077 and
                // 1942 becomes 2078 and 1943.
                if (spareInt3 < 8)
                {
                    spareInt6 = spareInt6 + 1;
                    spareInt5 = spareInt5 + 1;
                }

                if (spareInt9 == 2)
                { 
                    spareInt3 = (spareInt3 % 12) + 1;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Lunar version: finds the tithi at sunrise, flags skipped or repeated tithis in spareInt10,
        /// locates the preceding new moon and derives month, fortnight, day and years from it.
        /// </summary>
        private void GetTimeDetails(DtType d, TmType n)
        {
            try
            {
                Astronomy ast = new Astronomy();
                double jdn1s, jdn1, jdnMid, ddd, degInRasi, asd, asd1;
                int sh;

                DtType dtn = d;

                // Stays 0 unless one of the neighbouring-sunrise checks below matches; 1, 2 and 3
                // mark the three cases.
                spareInt10 = 0;

                double tday = ast.Days(d, n);
                jdn1 = ast.SunRise(tday);

                // Elongation from 0 to 360 degrees (longitude 2 minus longitude 1), divided by 12
                // below into a tithi position from 0 to 30. For example, 207 degrees gives 17.25,
                // which is index 17.
                spareDouble1 = Astronomy.Modulo(ast.CalcDegree(2, jdn1) - ast.CalcDegree(1, jdn1), 360); 
                jdnMid = jdn1;

                spareDouble1 = spareDouble1 / 12;
                spareInt4 = Convert.ToInt32(Math.Floor(spareDouble1));

                // Near the start of a tithi, the same tithi index at the next sunrise means it
                // spans two sunrises (spareInt10 = 1).
                if (spareDouble1 - spareInt4 < 0.2)
                {
                    // A fraction of 0.2 of a tithi is 2.4 degrees of elongation; for example, 17.1
                    // makes the method compare against the next sunrise.
                    jdn1s = ast.SunRise(tday + 1);
                    ddd = Astronomy.Modulo(
                        ast.CalcDegree(2, jdn1s) - ast.CalcDegree(1, jdn1s), 360) / 12;
                    sh = Convert.ToInt32(Math.Floor(ddd));
                    if (spareInt4 == sh)
                    {
                        spareInt10 = 1;
                    }
                }
                else if (spareDouble1 - spareInt4 > 0.8)
                {
                    // Late in a tithi, the same index at the previous sunrise gives 2. Otherwise
                    // an index two ahead at the next sunrise gives 3; for example, 17 now and 19
                    // next gives Modulo(17, 30) = 17, which matches.
                    jdn1s = ast.SunRise(tday - 1);
                    ddd = Astronomy.Modulo(
                        ast.CalcDegree(2, jdn1s) - ast.CalcDegree(1, jdn1s), 360) / 12;
                    sh = Convert.ToInt32(Math.Floor(ddd));
                    if (spareInt4 == sh)
                    {
                        spareInt10 = 2;
                    }
                    else
                    {
                        jdn1s = ast.SunRise(tday + 1);
                        ddd = Astronomy.Modulo(
                            ast.CalcDegree(2, jdn1s) - ast.CalcDegree(1, jdn1s), 360) / 12;
                        sh = Convert.ToInt32(Math.Floor(ddd));
                        if (spareInt4 == Astronomy.Modulo(sh - 2, 30))
                        {
                            spareInt10 = 3;
                            jdnMid = jdnMid + 0.5;
                            ddd = Astronomy.Modulo(
                                ast.CalcDegree(2, jdnMid) - ast.CalcDegree(1, jdnMid), 360);
                        }
                    }
                }

                // Converts back to degrees, which become the first step of the new-moon search:
                // about elongation × 29.53/360 days back, so 207 degrees steps back about 17 days.
                spareDouble1 = spareDouble1 * 12;
                // In mode 6, an elongation of 180 or more is made negative so the search steps
                // forward to the following new moon. For example, 200 becomes -160, and the first
                // step is about +13.1 days.
                if (GlobalFunction.OptCalanderMode == 6 && spareDouble1 >= 180)
                {
                    spareDouble1 = spareDouble1 - 360;
                }

                // After this call jdn1 is the new-moon moment and spareDouble1 holds the Sun's longitude at
                // it.
                GetMPK(ref jdn1, ref spareDouble1); 
                dtn.NumToDateType(jdn1);
                // degInRasi is the Sun's position inside its sign at the new moon. Within 3
                // degrees of either edge of the sign, a neighbouring new moon is checked.
                degInRasi = Astronomy.Modulo(spareDouble1, 30);
                spareDouble1 = Math.Floor(spareDouble1 / 30);

                spareInt8 = 0;
                // Passing asd -360 makes GetMPK jump 29.53 days forward to the next new moon; if
                // the Sun there is past 27 degrees of a sign, spareInt8 becomes 1. Mode 6 then
                // restores the saved moment asd1, searches one month back with asd 360, and adds 3
                // when the same test holds.
                if (degInRasi < 3.0)
                {
                    asd = -360;
                    asd1 = jdn1;
                    GetMPK(ref jdn1, ref asd);
                    if (Astronomy.Modulo(asd, 30) > 27)
                    {
                        spareInt8 = 1;
                    }
                    if (GlobalFunction.OptCalanderMode == 6)
                    {
                        jdn1 = asd1;
                        asd = 360;
                        GetMPK(ref jdn1, ref asd);
                        if (Astronomy.Modulo(asd, 30) > 27)
                        {
                            spareInt8 = spareInt8 + 3;
                        }
                    }
                }
                else if (degInRasi > 27.0)
                {
                    // This is the mirror case near the end of a sign: the previous new moon with
                    // the Sun under 3 degrees gives 2. Mode 7 also tests the next new moon and
                    // adds 3, so spareInt8 ranges from 0 to 5.
                    asd = 360;
                    asd1 = jdn1;
                    GetMPK(ref jdn1, ref asd);
                    if (Astronomy.Modulo(asd, 30) < 3)
                    {
                        spareInt8 = 2;
                    }
                    if (GlobalFunction.OptCalanderMode == 7)
                    {
                        jdn1 = asd1;
                        asd = -360;
                        GetMPK(ref jdn1, ref asd);
                        if (Astronomy.Modulo(asd, 30) < 3)
                        {
                            spareInt8 = spareInt8 + 3;
                        }
                    }
                }

                // Tithi index 0 to 29 split into fortnight (0 or 1) and day 1 to 15; example:
                // index 17 gives spareInt9 1, spareInt4 3.
                spareInt9 = Convert.ToInt32(Math.Floor(spareInt4 / 15d));
                spareInt4 = spareInt4 - spareInt9 * 15 + 1;

                // Mode 6 takes the month from the Sun's own sign in the second fortnight; every
                // other case takes the next sign. For example, sign 11 gives (11 + 1) % 12 = 0,
                // which becomes month 1 after the +1 below.
                if (GlobalFunction.OptCalanderMode == 6 && spareInt9 == 1)
                {
                    spareInt3 = (int)spareDouble1 % 12;
                }
                else
                {
                    spareInt3 = ((int)spareDouble1 + 1) % 12;
                }

                // For example, d.Year 2020 gives 2076. An index above 6 (months 8 to 12 after the
                // +1) combined with a date in July or later adds one.
                spareInt6 = d.Year + 56;

                if (spareInt3 > 6 && d.Month > 6)
                {
                    spareInt6 = spareInt6 + 1;  // Next yr
                }
                spareInt3 = spareInt3 + 1;
                spareInt9 = spareInt9 + 1;
                // Derived from the first year count; for example, 2076 gives 1941.
                spareInt5 = spareInt6 - 135;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Snaps ajd down to a day boundary shifted by dZone/360 and TCor/24 days, then removes the
        /// shift. For example, with ajd 100.7, dZone/360 = 0.2 and TCor 0, floor(100.9) = 100 and
        /// the result is 99.8.
        /// </summary>
        private double fgetJD(double ajd)
        {
            return Math.Floor(ajd + 
            GlobalFunction.ActiveSet.dZone / 360 - 
            GlobalFunction.ActiveSet.TCor / 24) 
            - GlobalFunction.ActiveSet.dZone / 360 + GlobalFunction.ActiveSet.TCor / 24;
        }

        /// <summary>
        /// Iterative new-moon search: each step moves jdn1 back by diff × 29.53/360 days, so the
        /// caller's diff sets the first jump. A positive elongation goes back, -360 goes forward a
        /// whole month and 360 goes back one. After that, diff is the Moon-Sun elongation wrapped
        /// into -180..180, and the search stops after ten steps or within 0.0001 degree. On return
        /// jdn1 is the conjunction moment, diff holds the Sun's longitude there, and SunDeg and
        /// MonDeg hold the last computed longitudes.
        /// </summary>
        private void GetMPK(ref double jdn1, ref double diff)
        {
            Astronomy ast = new Astronomy();
            for (int i = 1; i <= 10; i++)
            {
                jdn1 = jdn1 - diff * 29.53 / 360;
                SunDeg = ast.CalcDegree(1, jdn1);
                MonDeg = ast.CalcDegree(2, jdn1);
                diff = MonDeg - SunDeg;
                if (diff > 180)
                {
                    diff = diff - 360;
                }
                else if (diff < -180)
                {
                    diff = diff + 360;
                }
                if (Math.Abs(diff) < 0.0001)
                {
                    i = 99;
                }
            }
            diff = SunDeg;
        }

        /// <summary>
        /// Maps a byte as follows: 0 gives 10; 57 and above give vl - 50 (57 gives 7, 60 gives 10);
        /// 1 to 56 give (vl - 1) % 7, which cycles through 0..6 (1 gives 0, 13 gives 5, 14 gives
        /// 6). The parameterless GetTimeDetails treats results 5 and 6 as the trigger for bbw.
        /// </summary>
        private byte getyogayagno(byte vl)
        {
            int a = 0;
            try
            {
                if (vl == 0)
                {
                    a = 10;
                }
                else if (vl >= 57)
                {
                    a = (vl - 50);
                }
                else if (vl > 0 && vl < 57)
                {
                    a = (vl - 1) % 7;
                }
            }
            catch (Exception)
            {
            }
            return (byte)a;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Builds SubEventsTable from the PanchangContent rows of the given FestType. Each row's
        /// subevents field is split on '#' into groups that pair by position with the comma entries
        /// of FestStrings. Entry j supplies the Mas value and the name looked up in profile, and
        /// each comma-separated id in group j pulls in the first matching Festival row. Exceptions
        /// are swallowed, so the rows added so far are returned.
        /// </summary>
        public DataTable FillSubEvents(string StrPanchang, byte languagecode)
        {
            string str = string.Empty;
            string strFestName = string.Empty;

            // The flag is set only when a row is added, so a FestType with no matching Festival
            // rows is queried again on every call.
            if (FillSubEventFlag)
            {
                return SubEventsTable;
            }
            SubEventsTable = new DataTable();
            DataColumnCollection col = SubEventsTable.Columns;
            col.AddRange(new DataColumn[12] { 
                        new DataColumn("Mas", typeof(int)), 
                        new DataColumn("PakDay", typeof(int)), 
                        new DataColumn("PakValue", typeof(string)), 
                        new DataColumn("PakValueCaption", typeof(string)), 
                        new DataColumn("DayOfMonth", typeof(double)), 
                        new DataColumn("PakDayValue", typeof(string)), 
                        new DataColumn("PakDayPray", typeof(int)), 
                        new DataColumn("PakDayPrayCaption", typeof(string)), 
                        new DataColumn("PakDayPrayFest", typeof(string)), 
                        new DataColumn("PakDayWD", typeof(int)), 
                        new DataColumn("Season", typeof(int)), 
                        new DataColumn("SeasonCaption", typeof(string))
            });

            try
            {
                // Data From Database PanchangContent
                str = "Select Caption,FestStrings,masno,subevents from PanchangContent where FestType='" + (StrPanchang ?? string.Empty).Replace("'", "''") + "'";
                DataTable contdt = new DataTable();
                contdt = DBModule.GetDataTable(str, "PanchangData", true);

                DataTable dtsubevent = new DataTable();
                string[] cap = null, festMemo = null, festStrings = null;
                for (int i = 0; i < contdt.Rows.Count; i++)
                {
                    string pStrPak = contdt.Rows[i]["subevents"].ToString();
                    char[] delimiterChars = { '#' };
                    cap = pStrPak.Split(delimiterChars);

                    string strMem = contdt.Rows[i]["FestStrings"].ToString();
                    char[] delimiterChar = { ',' };
                    festMemo = strMem.Split(delimiterChar);

                    // Ends holding the FestStrings of the last content row.
                    FestivalTypeList = contdt.Rows[i]["FestStrings"].ToString();

                    for (int j = 0; j < cap.Length; j++)
                    {
                        string InfoTag = cap[j];
                        char[] delimiterChs = { ',' };
                        festStrings = InfoTag.Split(delimiterChs);

                        // festMemo[j] must exist for every '#' group; a shorter FestStrings list
                        // throws here, and the catch returns the table as built so far.
                        str = "Select [OTHER_LANGUAGE] from profile where REG_LANGUAGE=" + festMemo[j];
                        strFestName = DBModule.GetExecuteScalar(str, "PanchangData", true).ToString();

                        for (int k = 0; k < festStrings.Length; k++)
                        {
                            str = "Select * from Festival where RID_UNIQUE=" + festStrings[k] + "";
                            dtsubevent.Rows.Clear();
                            dtsubevent = DBModule.GetDataTable(str, "PanchangData", true);
                            // Ids with no Festival row are skipped, and only the first matching
                            // row is copied.
                            if (dtsubevent.Rows.Count > 0)
                            {
                                DataRow dr = SubEventsTable.NewRow();
                                dr["Mas"] = festMemo[j];
                                dr["PakDay"] = dtsubevent.Rows[0]["PakDay"];
                                dr["PakValue"] = strFestName;
                                dr["PakValueCaption"] = dtsubevent.Rows[0]["PakValueCaption"];
                                dr["DayOfMonth"] = dtsubevent.Rows[0]["DayOfMonth"];
                                dr["PakDayValue"] = dtsubevent.Rows[0]["PakDayValue"];
                                dr["PakDayPray"] = dtsubevent.Rows[0]["PakDayPray"];
                                dr["PakDayPrayCaption"] = dtsubevent.Rows[0]["PakDayPrayCaption"];
                                dr["PakDayPrayFest"] = dtsubevent.Rows[0]["PakDayPrayFest"];
                                dr["PakDayWD"] = dtsubevent.Rows[0]["PakDayWD"];
                                dr["Season"] = dtsubevent.Rows[0]["Season"];
                                dr["SeasonCaption"] = dtsubevent.Rows[0]["SeasonCaption"];
                                SubEventsTable.Rows.Add(dr);
                                FillSubEventFlag = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return SubEventsTable;
        }

        /// <summary>
        /// Walks forward from the current row until the next sunrise after CurrentSunRise, noting the
        /// jdrisenew of the row just before each change of a tracked value; each array holds at
        /// most 12 change points.
        /// </summary>
        public void GetTimeDetails()
        {
            Astronomy ast = new Astronomy();

            try
            {
                // The starting values are the spare bytes that FillBinaryData left from the last
                // row it read, so FillBinaryData must run first.
                byte wd = spareByte3;
                byte wdb = spareByte4;
                byte prb = spareByte5;
                byte pra = spareByte1;
                byte ktno = spareByte6;
                byte kno = spareByte7;
                // The counters are reset on each call. bbl has no counter, and only its slot 0 is
                // written.
                bbt = 0;
                bbr = 0;
                bbp = 0;
                bbn = 0;
                bbv = 0;
                bbx = 0;

                double tday = CurrentSunRise;
                // The loop runs until a row's jdrisenew reaches this sunrise; the row that reaches
                // it is still processed.
                double tsmjd = ast.SunRise(CurrentSunRise + 1.5);
                bbl = new double[12];
                bbm = new double[12];
                bbo = new double[12];
                bbq = new double[12];
                bbs = new double[12];
                bbu = new double[12];
                bbw = new double[12];

                // A thirteenth change in any one array throws IndexOutOfRange, which the catch
                // swallows, ending the scan.
                while (tsmjd > tday)
                {
                    BinaryFileRow++;
                    // BinaryFileRow carries over between calls, and the end of the table ends the scan
                    // early.
                    if (BinaryFileRow >= DTBinaryFile.Rows.Count)
                    {
                        break;
                    }

                    // Each change records the jdrisenew of the row before it, the last row with
                    // the old value. For example, Weekday 3, 3, 4 on rows 10, 11, 12 stores row
                    // 11's value. Weekday holds TimeRasiPra / 2 + 1, so both 4 and 5 give 3.
                    if (pra != Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["Weekday"]))
                    {
                        bbs[bbt] = Convert.ToDouble(DTBinaryFile.Rows[BinaryFileRow - 1]["jdrisenew"]);
                        bbt++;
                        pra = Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["Weekday"]);
                    }

                    if (wd != Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["mphaseno"]))
                    {
                        bbq[bbr] = Convert.ToDouble(DTBinaryFile.Rows[BinaryFileRow - 1]["jdrisenew"]);
                        bbr++;
                        wd = Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["mphaseno"]);
                    }

                    // bbw also records this change when the old value maps to 5 or 6 through
                    // getyogayagno; for example, an old value of 13 gives 5.
                    if (wdb != Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["TimeRasiPra"]))
                    {
                        bbo[bbp] = Convert.ToDouble(DTBinaryFile.Rows[BinaryFileRow - 1]["jdrisenew"]);
                        bbp++;
                        if (getyogayagno(wdb) == 6 || getyogayagno(wdb) == 5)
                        {
                            bbw[bbx] = Convert.ToDouble(DTBinaryFile.Rows[BinaryFileRow - 1]["jdrisenew"]);
                            bbx++;
                        }
                        wdb = Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["TimeRasiPra"]);
                    }

                    if (prb != Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["TimeNakshat"]))
                    {
                        bbu[bbv] = Convert.ToDouble(DTBinaryFile.Rows[BinaryFileRow - 1]["jdrisenew"]);
                        bbv++;
                        prb = Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["TimeNakshat"]);
                    }

                    // Only the latest RiseRasiBeg change is kept, in bbl[0].
                    if (ktno != Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["RiseRasiBeg"]))
                    {
                        bbl[0] = Convert.ToDouble(DTBinaryFile.Rows[BinaryFileRow - 1]["jdrisenew"]);
                        ktno = Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["RiseRasiBeg"]);
                    }

                    if (kno != Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["RiseNakshat"]))
                    {
                        bbm[bbn] = Convert.ToDouble(DTBinaryFile.Rows[BinaryFileRow - 1]["jdrisenew"]);
                        bbn++;
                        kno = Convert.ToByte(DTBinaryFile.Rows[BinaryFileRow]["RiseNakshat"]);
                    }

                    tday = Convert.ToDouble(DTBinaryFile.Rows[BinaryFileRow]["jdrisenew"]);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads up to 120 rows whose Riserasi_New lies between the start and end sunrises, trying
        /// panchang, then panchangwkd, then panchangfull (the last includes the start bound). Each
        /// row's detil string becomes a DTBinaryFile row. CurrentSunRise and the spare bytes are
        /// left at the last row's values, and a bad detil value throws to the caller because this
        /// method has no catch.
        /// </summary>
        public void FillBinaryData(DtType piday, DtType pEndDate)
        {
            DTBinaryFile = new System.Data.DataTable();
            DataColumnCollection col = DTBinaryFile.Columns;
            col.AddRange(new DataColumn[11] {
                        new DataColumn("jdrisenew", typeof(double)),
                        new DataColumn("masaka", typeof(int)),
                        new DataColumn("Weekday", typeof(int)),
                        new DataColumn("WeekdayNumeric", typeof(int)),
                        new DataColumn("RiseRasiBeg", typeof(int)),
                        new DataColumn("RiseNakshat", typeof(int)),
                        new DataColumn("TimeNakshat", typeof(int)),
                        new DataColumn("mphaseno", typeof(int)),
                        new DataColumn("TimeRasiPra", typeof(int)),
                        new DataColumn("ID", typeof(long)),
                        new DataColumn("RiseRasiPra", typeof(int))
            });
            Astronomy ast = new Astronomy();
            int weekdate;
            TmType piTime;
            DtType pd;
            double pjd, pend;
            DataRow dr1;
            string str;
            string[] strType;
            byte pw;
            bool exists = false;
            int j;
            piTime = new TmType();
            piTime.StrToTmType("0:0:0");
            pd = new DtType();
            pjd = 0;

            // Writes 12964 and 10964 to GlobalFunction on every load.
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            pd.Day = piday.Day;
            pd.Month = piday.Month;
            pd.Year = piday.Year;
            pjd = ast.Days(pd, piTime);
            // Start bound: the sunrise for the start date at 0:0:0. If SunRise returns a moment
            // after that midnight, the one looked up from a day earlier is used instead; the end
            // bound below follows the same rule.
            CurrentSunRise = ast.SunRise(pjd);
            if (CurrentSunRise > pjd)
            {
                CurrentSunRise = ast.SunRise(pjd - 1);
            }
            pd.Day = pEndDate.Day;
            pd.Month = pEndDate.Month;
            pd.Year = pEndDate.Year;
            pjd = ast.Days(pd, piTime);
            pend = ast.SunRise(pjd);
            if (pend > pjd)
            {
                pend = ast.SunRise(pjd - 1);
            }
            // InvariantCulture keeps '.' as the decimal separator in the SQL text whatever the
            // current culture is.
            str = "SELECT * FROM panchang where Riserasi_New>" + CurrentSunRise.ToString(CultureInfo.InvariantCulture) + 
                " and Riserasi_New<" + pend.ToString(CultureInfo.InvariantCulture) + " Limit 0,120";
            PanchangDataRows = DBModule.GetDataTable(str, "PanchangData", true);
            if (PanchangDataRows.Rows.Count == 0)
            {
                str = "Select * from panchangwkd where Riserasi_New>" + 
                    CurrentSunRise.ToString(CultureInfo.InvariantCulture) + " and Riserasi_New<" + pend.ToString(CultureInfo.InvariantCulture) + " Limit 0,120";
                PanchangDataRows = DBModule.GetDataTable(str, "PanchangData", true);
            }
            if (PanchangDataRows.Rows.Count == 0)
            {
                str = "Select * from panchangfull where Riserasi_New>=" + 
                    CurrentSunRise.ToString(CultureInfo.InvariantCulture) + " and Riserasi_New<" + pend.ToString(CultureInfo.InvariantCulture) + " Limit 0,120";
                PanchangDataRows = DBModule.GetDataTable(str, "PanchangData", true);
            }
            pd.Day = piday.Day;
            pd.Month = piday.Month;
            pd.Year = piday.Year;
            pw = 0;
            exists = false;
            for (j = 0; j < PanchangDataRows.Rows.Count; j++)
            {
                pjd = Convert.ToDouble(PanchangDataRows.Rows[j]["Riserasi_New"]);
                // CurrentSunRise ends as the sunrise of the last row read, which is where GetTimeDetails
                // starts.
                CurrentSunRise = ast.SunRise(pjd);

                // Modulo(x, 7) reduces the shifted Julian day to 0..6; the +0.25 moves a
                // sunrise fraction to the same integer day.
                weekdate = Convert.ToInt32(Astronomy.Modulo((CurrentSunRise + 0.25), 7));
                str = PanchangDataRows.Rows[j]["detil"].ToString();
                char[] delimiterChars = { ',' };
                // detil must hold at least seven comma-separated numbers from 0 to 255, read in
                // this order: RiseRasiBeg, RiseNakshat, TimeRasiPra, mphaseno, masaka,
                // TimeNakshat, RiseRasiPra.
                strType = str.Split(delimiterChars);
                spareByte6 = Convert.ToByte(strType[0]);
                spareByte7 = Convert.ToByte(strType[1]);
                spareByte4 = Convert.ToByte(strType[2]);
                // Integer division; for example, TimeRasiPra 9 gives 9 / 2 + 1 = 5.
                spareByte1 = Convert.ToByte((spareByte4 / 2) + 1);
                spareByte3 = Convert.ToByte(strType[3]);
                pw = Convert.ToByte(strType[4]);
                spareByte5 = Convert.ToByte(strType[5]);
                spareByte8 = Convert.ToByte(strType[6]);
                spareByte2 = pw;

                dr1 = DTBinaryFile.NewRow();
                // ID is the source row index, so IDs skip numbers where duplicates are dropped.
                dr1["ID"] = j;
                dr1["jdrisenew"] = pjd;
                dr1["masaka"] = spareByte2;
                dr1["Weekday"] = spareByte1;
                dr1["WeekdayNumeric"] = weekdate;
                dr1["RiseRasiBeg"] = spareByte6;
                dr1["RiseNakshat"] = spareByte7;
                dr1["TimeNakshat"] = spareByte5;
                dr1["mphaseno"] = spareByte3;
                dr1["TimeRasiPra"] = spareByte4;
                dr1["RiseRasiPra"] = spareByte8;
                exists = false;
                // A row is dropped when a kept row matches it on every column except ID, mphaseno
                // and TimeRasiPra. Weekday still compares TimeRasiPra / 2, and each new row is
                // checked against all kept rows.
                for (int i = 0; i < DTBinaryFile.Rows.Count; i++)
                {
                    if (Convert.ToDouble(DTBinaryFile.Rows[i]["jdrisenew"]) == Convert.ToDouble(dr1["jdrisenew"]) && Convert.ToByte(DTBinaryFile.Rows[i]["masaka"]) == Convert.ToByte(dr1["masaka"]) &&
                    Convert.ToByte(DTBinaryFile.Rows[i]["Weekday"]) == Convert.ToByte(dr1["Weekday"]) &&
                    Convert.ToInt32(DTBinaryFile.Rows[i]["WeekdayNumeric"]) == Convert.ToInt32(dr1["WeekdayNumeric"]) && Convert.ToInt32(DTBinaryFile.Rows[i]["RiseRasiBeg"]) == Convert.ToInt32(dr1["RiseRasiBeg"]) &&
                    Convert.ToInt32(DTBinaryFile.Rows[i]["RiseNakshat"]) == Convert.ToInt32(dr1["RiseNakshat"]) && Convert.ToInt32(DTBinaryFile.Rows[i]["TimeNakshat"]) == Convert.ToInt32(dr1["TimeNakshat"]) &&
                    Convert.ToInt32(DTBinaryFile.Rows[i]["RiseRasiPra"]) == Convert.ToInt32(dr1["RiseRasiPra"]))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    DTBinaryFile.Rows.Add(dr1);
                }
            }
        }

        #endregion

        #region props


        /// <summary>
        /// Write-only setters; each stores the given array in the matching field: KaranNames,
        /// YogaNames, RasiNames3, RasiNames or NakshatraNames.
        /// </summary>
        public string[] SetKaranNm
        {
            set
            {
                KaranNames = value;
            }
        }

        public string[] SetYogaNm
        {
            set
            {
                YogaNames = value;
            }
        }

        public string[] SetRasiNm3
        {
            set
            {
                RasiNames3 = value;
            }
        }

        public string[] SetRasiNm
        {
            set
            {
                RasiNames = value;
            }
        }

        public string[] SetNakshatraNm
        {
            set
            {
                NakshatraNames = value;
            }
        }
                
        #endregion
    }
}

/*
 * Finds, for one festival rule, the days within a year from a given start day on which that
 * festival falls. Each day goes into a Hashtable as a date string under keys 0, 1, 2 and so on,
 * and the method returns how many it added. The start day fixes an inclusive window that ends one
 * year later less a day; FillBinaryData is called for that window unless FillSubEventFlag is set,
 * and the categories then query the DataTable DTBinaryFile, whose rows carry id, tithi, tithiMonth
 * and a time in dblDTit. Categories 2 to 9 load the festival's row from tblFesAyanamsa, call
 * FesCal with three '#'-parts of its tithi field before their search and FesCal() after it, and
 * read a window kind plus numeric settings from its comma-separated tithi1 field. Most of them
 * compare a span of time with a daily window, such as sunrise to next sunrise, walking day by day
 * until one fits; any exception is swallowed and the caller keeps what was built until then.
 */
namespace DallaRa
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    /// The panchang.
    /// </summary>
    public partial class Panchang
    {
        #region Public Methods

        /// <summary>
        /// The panchang festival wise_ jain.
        /// </summary>
        /// <param name="piday">
        /// The ix day.
        /// </param>
        /// <param name="eventVal">
        /// The event val.
        /// </param>
        /// <param name="eventCat">
        /// The event cat.
        /// </param>
        /// <param name="eventID">
        /// The event id.
        /// </param>
        /// <param name="eventText">
        /// The event text.
        /// </param>
        /// <param name="strDate">
        /// The str date.
        /// </param>
        /// <returns>
        /// The panchang festival wise_ jain.
        /// </returns>
        public int PanchangFestivalWise_Jain(DtType piday, double eventVal, int eventCat, int eventID, string eventText, out Hashtable strDate)
        {
            // strDate is assigned before anything that can fail, so the caller receives a
            // Hashtable in every outcome: empty when a guard returns early, when the first lookup
            // throws, or when the category finds nothing inside the window.
            strDate = new Hashtable();
            string d = string.Empty;
            // Timezone is parsed once from GlobalFunction.TimezoneNagpur and passed to every Days
            // call that turns a DtType into a day number. The moon-based windows instead use the
            // TmType that MoonRise or MoonSet return, held in TimezoneTemp, so changing Timezone
            // does not affect them.
            TmType Timezone = default(TmType);
            TmType TimezoneTemp = default(TmType);
            Timezone.StrToTmType(GlobalFunction.TimezoneNagpur);
            // i is both the next key and the running count: each Add uses it and then raises it by
            // one, so keys run 0 to i - 1 with no gaps and the value returned always equals
            // strDate.Count.
            int i = 0;
            try
            {
                Astronomy objAstro;
                double sunRiseToday, _sunRiseYesterday;
                string strSQL;
                objAstro = new Astronomy();
                // sunRiseToday is the sunrise that SunRise gives for piday's day number. The two
                // tblSun lookups below bound it from both sides; a piday outside those bounds ends
                // the call with 0 before any festival work, FillBinaryData or FesCal is done.
                sunRiseToday = objAstro.SunRise(objAstro.Days(piday, Timezone));
                strSQL = "SELECT sunRise FROM tblSun WHERE tithiDate = year(Date())-1 || substr('0'|| month(Date()),-2,2)  || substr('0'|| day(Date()),-2,2) AND fkAreaID = " + GlobalFunction.LocationIdNagpur;
                _sunRiseYesterday = Convert.ToDouble(DBModule.GetExecuteScalar(strSQL, GlobalFunction.ConnectionStringNagpur, true));
                _sunRiseYesterday = objAstro.SunRise(_sunRiseYesterday);
                // Returning here gives 0 because nothing has been added yet; a sunrise equal to
                // the stored one passes, only a strictly earlier one stops the call.
                if (sunRiseToday < _sunRiseYesterday)
                {
                    return i;
                }

                double dtSunRisePN;
                // Same lookup with the year raised by one instead; its converted sunrise is the
                // upper bound for sunRiseToday.
                strSQL = "SELECT sunRise FROM tblSun WHERE tithiDate = year(Date())+1 || substr('0'|| month(Date()),-2,2)  || substr('0'|| day(Date()),-2,2) AND fkAreaID = " + GlobalFunction.LocationIdNagpur;
                dtSunRisePN = Convert.ToDouble(DBModule.GetExecuteScalar(strSQL, GlobalFunction.ConnectionStringNagpur, true));
                dtSunRisePN = objAstro.SunRise(dtSunRisePN);

                // Only a strictly later sunrise returns here; an equal value carries on into the
                // category work.
                if (sunRiseToday > dtSunRisePN)
                {
                    return i;
                }

                DtType _DateDataS = default(DtType);
                DtType _DateDataTST = default(DtType);
                DtType _DateDataTS = default(DtType);
                DtType _DateDataFound;
                DtType _DateDataTempDecha;
                DateTime fromDate = default(DateTime);
                DateTime fromDateEnd = default(DateTime);
                DateTime toDate = default(DateTime);
                DateTime toDatePN = default(DateTime);
                DateTime fromDateST;
                DateTime fromDateS, fromDateE;
                DataRow[] row, rowNext, row1;

                // Lmt and Lmt1 are written to shared GlobalFunction state on every call, Lmt1
                // being 2000 below Lmt, that is 10964; nothing in this method reads them back.
                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

                string[] splitValues = OptMuhurtaSelectionAyan.Split(new char[] { ',' });

                int intTid = 0, intEndTid = 0;
                double dblSeasonTime = 0, d1 = 0, dblSun = 0, dblBeginTimemo = 0, d2 = 0, dblBJ = 0, dblECorrect = 0;
                double dblSuBegin = 0, dblSuBeginR = 0, dblSuEnd = 0, dblSuEndR = 0, dblNextTB = 0, dblNextTE = 0;
                double dbleclat = 0, dbleclat1 = 0, dblTE = 0, dblTB = 0, dblFirstTime = 0, dblSecondTime = 0;
                int intSatAyanamsa = 0, intSatAyanamsa2 = 0;
                string[] arrDate = null, strArray = null, arrNakshatr = null;
                int intTidTemp = 0, intCount = 0, intMR = 0, intEndPaksha = 0, intOffset = 0, intDayOfWeek = 0, intE = 0, intAyanamsa = 0;
                double dblDays = 0, dblMoonSet = 0;
                char cAyanamsaOption = 'L';
                _InData = 0;
                d = string.Empty;
                double dblTarget = 0;
                int intLunation = 0, intMonthIndex = 0, intCount1 = 0;
                strSQL = string.Empty;
                DataTable dt = new DataTable();
                int intDTemp = 0;
                _DateDataTS.StrToDtType(piday.DateToStr());
                // eventVal packs two numbers: the part from the hundreds up goes to intTid and the
                // last two digits to intEndTid, so 1215 gives 12 and 15. Category 2 and 8 use them
                // as tithiMonth and tithi, category 3 uses only the tithi, category 4 reads intTid
                // as a weekday code, category 7 uses intTid as a month index, and categories 1 and
                // 5 re-read the same split as month and day.
                intTid = Convert.ToInt32(Math.Floor(eventVal / 100));
                intEndTid = Convert.ToInt32(eventVal % 100);
                double dblTransit = 0;

                string strSplitdata, strtime;
                DayOfWeek sunday;
                double Time1, dblNextSunRise, dblNextSunRiseR, dblEndDays, dblTransitNext;
                int intLoop, intday;
                bool blnMatched, blnSkipAdjust;

                // The window bounds come from piday: toDate is piday itself and toDatePN is one
                // year later less a day, both inclusive in every range test below. For 2024-06-15
                // that is 2024-06-15 to 2025-06-14; for 2024-02-29, AddYears(1) lands on
                // 2025-02-28, so the window ends 2025-02-27.
                _DateDataS.Day = piday.Day;
                _DateDataS.Month = piday.Month;
                _DateDataS.Year = piday.Year;

                // fromDate is piday, fromDateEnd repeats the last window day, and fromDateST is
                // reused everywhere below as a scratch DateTime, so its value at any point only
                // matters right after it is set.
                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                fromDate = fromDateST.AddDays(0);
                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                fromDateST = fromDateST.AddYears(1);
                fromDateEnd = fromDateST.AddDays(-1);
                toDate = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                fromDateST = fromDateST.AddYears(1);
                fromDateST = fromDateST.AddDays(-1);
                toDatePN = fromDateST;

                // _DateDataS and _DateDataTST now hold the first and last window days, which is
                // what FillBinaryData receives. After that call both are reused: _DateDataS as the
                // moving candidate day in every category, _DateDataTST as a scratch date for the
                // moon windows and as the last day in category 9.
                _DateDataS.Day = fromDate.Day;
                _DateDataS.Month = fromDate.Month;
                _DateDataS.Year = fromDate.Year;

                _DateDataTST = default(DtType);
                _DateDataTST.Day = fromDateEnd.Day;
                _DateDataTST.Month = fromDateEnd.Month;
                _DateDataTST.Year = fromDateEnd.Year;

                // With FillSubEventFlag set, the queries below read DTBinaryFile as it stands,
                // without a FillBinaryData call from here.
                if (!FillSubEventFlag)
                {
                    FillBinaryData(_DateDataS, _DateDataTST);
                }

                #region main if specific code

                // eventCat selects one of nine rule categories; any other value falls through the
                // switch and the method returns 0 with an empty table.
                switch (eventCat)
                {
                    #region date wise

                    // Category 1 is a fixed civil date and needs neither the festival row nor
                    // DTBinaryFile.
                    case 1:

                        // eventVal is read as month × 100 + day, so 310 is 10 March. With piday
                        // 2024-06-15, 2024-03-10 lies before toDate, so the else branch tries
                        // 2025-03-10, which is inside the window and is added. A pair that is no
                        // real date, such as 231 in a common year, makes the DateTime constructor
                        // throw and the catch returns 0.
                        _DateDataS.Month = Convert.ToInt32(Math.Floor(eventVal / 100));
                        _DateDataS.Day = Convert.ToInt32(eventVal % 100);
                        _DateDataS.Year = piday.Year;

                        fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);

                        // The window is one day short of a year, so the same month and day cannot
                        // fall in it in both years; this category adds zero or one date.
                        if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                        {
                            d = _DateDataS.DateToStr();
                            strDate.Add(i, d);
                            i = i + 1;
                        }
                        else
                        {
                            _DateDataS.Year = piday.Year + 1;
                            fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                            if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                            {
                                d = _DateDataS.DateToStr();
                                strDate.Add(i, d);
                                i = i + 1;
                            }
                        }
                        break;

                    #endregion date wise

                    #region Rest tithi wise

                    // Category 2 handles lunar day intEndTid of month intTid: for each run of
                    // matching DTBinaryFile rows it walks civil days from the run's start and
                    // picks the day the festival is kept, using the window kind and numbers from
                    // tithi1 plus further checks for named kinds such as Chau, Sub, ACha or Krur.
                    // Found days inside the window are added; TR decides whether later runs are
                    // handled too.
                    case 2:

                        // arrDate and arrNakshatr start as a single empty string so the tests on
                        // arrDate[0] and the length checks work when the row's fields are blank.
                        arrDate = new string[] { string.Empty };
                        arrNakshatr = new string[] { string.Empty };
                        intCount = 0;
                        intMR = 0;
                        intEndPaksha = 0;

                        // Each rule category reads the festival's first row from tblFesAyanamsa,
                        // filtered by eventID, status 'T' and calendar type 1. Only Rows[0] is
                        // used; with no row, indexing it throws and the catch returns what has
                        // been added so far, here 0.
                        strSQL = "SELECT tithi,name,tithi1,masik,TR FROM tblFesAyanamsa WHERE fkFestivalID =  " + eventID + " AND status = 'T' AND fkCalendarType = 1";
                        dt.Rows.Clear();
                        dt = DBModule.GetDataTable(strSQL, GlobalFunction.ConnectionStringNagpur, true);

                        // The tithi field is split on '#' and its items 2, 3 and 4 go to FesCal;
                        // fewer than five items make the indexing throw. The closing FesCal()
                        // after the search runs under the same non-empty test on this field.
                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi"].ToString();
                            arrNakshatr = strSplitdata.Split(new string[] { "#" }, StringSplitOptions.None);
                            FesCal(arrNakshatr[2], arrNakshatr[3], arrNakshatr[4]);
                        }

                        // tithi1 is split on commas: item 0 names the daily window kind, and items
                        // 1, 2 and 3, when present and non-empty, are read into intMR,
                        // intEndPaksha and intCount inside the day loop. For example "Gulik,3,0,1"
                        // means Gulik windows, rule 3 for a span that covers the window, and one
                        // extra day on the result.
                        if (dt.Rows[0]["tithi1"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi1"].ToString();
                            arrDate = strSplitdata.Split(new char[] { ',' });
                        }

                        // masik = 1 accepts a second tithiMonth besides intTid - 1: intTid + 11
                        // when intEndTid is under 16, intTid + 12 otherwise. For intTid 5 and
                        // intEndTid 10 that is tithiMonth 4 or 16; without masik only 4. Rows come
                        // back in ascending id order, which the run grouping below depends on.
                        if (Convert.ToInt32(dt.Rows[0]["masik"]) == 1)
                        {
                            if (intEndTid < 16)
                            {
                                row = DTBinaryFile.Select("(tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12 - 1) + ") AND tithi = " + intEndTid, "id ASC");
                            }
                            else
                            {
                                row = DTBinaryFile.Select("(tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12) + ") AND tithi = " + intEndTid, "id ASC");
                            }
                        }
                        else
                        {
                            row = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " AND tithi = " + intEndTid, "id ASC");
                        }

                        // TR = 1 sets intCount1, which keeps the outer loop going over every run
                        // of matching rows; with intCount1 at 0 the loop stops after the first run
                        // has been handled.
                        if (Convert.ToInt32(dt.Rows[0]["TR"]) == 1)
                        {
                            intCount1 = 1;
                        }

                        // Rows whose ids follow each other without gaps form one run and each run
                        // is handled once: the inner j loop finds where it ends and i1 jumps
                        // there. intMR, intEndPaksha and intCount are cleared per run so one run's
                        // settings never leak into the next.
                        if (row.Length > 0)
                        {
                            for (int i1 = 0; i1 < row.Length; i1++)
                            {
                                intMR = 0;
                                intEndPaksha = 0;
                                intCount = 0;

                                // dblDTit is used as the end time of a row's span: a run begins at
                                // the dblDTit of the row just before its first id and ends at the
                                // dblDTit of its last id. When that previous row is missing the
                                // run is skipped. The search for a matching civil day starts at
                                // the calendar day of dblTB.
                                intTidTemp = Convert.ToInt32(row[i1]["id"]) - 1;
                                row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                if (row1.Length > 0)
                                {
                                    dblTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                    _DateDataS.NumToDateType(dblTB);

                                    intE = 0;
                                    intDTemp = 0;
                                    // Example: matching ids 500, 501 and 730 with intTidTemp 499.
                                    // j = i1 sees 500 = 499 + 1 and 501 = 499 + 2, then 730 ≠ 502
                                    // breaks, so intE points at 501 and dblTE is read from id 501.
                                    // i1 is set to intE, so the for loop's increment resumes at
                                    // 730, which then starts its own run from row 729.
                                    for (int j = i1; j < row.Length; j++)
                                    {
                                        intDTemp++;
                                        if (Convert.ToInt32(row[j]["id"]) != intTidTemp + intDTemp)
                                        {
                                            break;
                                        }

                                        intE = j;
                                    }

                                    intTidTemp = Convert.ToInt32(row[intE]["id"]);
                                    i1 = intE;
                                    row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                    if (row1.Length > 0)
                                    {
                                        dblTE = Convert.ToDouble(row1[0]["dblDTit"]);

                                        blnMatched = false;
                                        // Walks forward one civil day at a time from the day of
                                        // dblTB. Each pass builds the day's window [dbleclat,
                                        // dbleclat1] and compares it with the span [dblTB, dblTE]:
                                        // a span starting before the window and ending before its
                                        // end picks this day, one covering the whole window picks
                                        // by intMR, and one starting and ending after the window's
                                        // edges moves to the next day; anything else stops the
                                        // loop. Times here behave as day numbers, so adding 1
                                        // moves one day.
                                        while (true)
                                        {
                                            // dblSunRise is not a local of this method, so each
                                            // assignment here also changes that member of the
                                            // class. dblSuBeginR and dblSuEndR are the sunrise and
                                            // sunset looked up from 1.5 and 1 day later; the
                                            // windows below use them as the following day's edges.
                                            dblSunRise = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                            dblSuBegin = dblSunRise;
                                            dblSuBeginR = objAstro.SunRise(dblSunRise + 1.5);
                                            dblSun = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                                            dblSuEnd = dblSun;
                                            dblSuEndR = objAstro.SunSet(dblSun + 1);
                                            // dblSeasonTime is one fifteenth of the daylight, in
                                            // days: the TimeNum difference on a 24-hour scale is
                                            // divided by 15 and then by 24. With sunrise at 6.0
                                            // and sunset at 18.0 it is 12 / 15 / 24 ≈ 0.0333 day,
                                            // 48 minutes.
                                            dblSeasonTime = (objAstro.TimeNum(dblSuEnd) - objAstro.TimeNum(dblSuBegin)) / 15 / 24;
                                            // dblBeginTimemo is one fifteenth of the night: the
                                            // same difference reversed and wrapped with +24.
                                            // Sunrise 6.0 and sunset 18.0 give (6 − 18 + 24) / 15
                                            // / 24 ≈ 0.0333 day; sunrise 5.5 and sunset 18.5 give
                                            // 11 / 15 / 24 ≈ 0.0306 day.
                                            dblBeginTimemo = (objAstro.TimeNum(dblSuBegin) - objAstro.TimeNum(dblSuEnd) + 24) / 15 / 24;
                                            // d1 and d2 are the daylight and night fifteenths for
                                            // the following day, taken from dblSuBeginR and
                                            // dblSuEndR; windows that end after the next sunrise
                                            // or sunset measure their end with these rather than
                                            // with today's parts.
                                            d1 = (objAstro.TimeNum(dblSuEndR) - objAstro.TimeNum(dblSuBeginR)) / 15 / 24;
                                            d2 = (objAstro.TimeNum(dblSuBeginR) - objAstro.TimeNum(dblSuEndR) + 24) / 15 / 24;
                                            dbleclat = dblSunRise;

                                            // Kinds in this list skip the window table: AChau,
                                            // ACha, SockChau, BChau and Sub get their own windows
                                            // in the branches after it, and the rest fall to the
                                            // last branch, sunrise to the next sunrise. Every
                                            // other non-empty kind goes through the table; a name
                                            // matching none of its tests keeps dbleclat at sunrise
                                            // and leaves dbleclat1 as it was.
                                            if (arrDate.Length > 0 && arrDate[0] != string.Empty && arrDate[0] != "Chau" && arrDate[0] != "Cha" && arrDate[0] != "SockCha" && arrDate[0] != "SockChau" && arrDate[0] != "BCh" && arrDate[0] != "BChau" && arrDate[0] != "AChau" && arrDate[0] != "ACha" && arrDate[0] != "Krur" && arrDate[0] != "Sub" && arrDate[0] != "Decho" && arrDate[0] != "PD" && arrDate[0] != "SunsetRiseday" && arrDate[0] != "Ugra" && arrDate[0] != "Nakshatra21")
                                            {
                                                // Shubhrisaat keeps the start at sunrise and ends at
                                                // the sunrise looked up 1.5 days on, the same window
                                                // as the default.
                                                if (arrDate[0] == "Shubhrisaat")
                                                {
                                                    dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                                                }
                                                else if (arrDate[0] == "Amrutsaat")
                                                {
                                                    // Amrutsaat runs from this day's sunset to the
                                                    // sunset looked up one day later.
                                                    dbleclat = dblSuEnd;
                                                    dbleclat1 = objAstro.SunSet(dbleclat + 1);
                                                }
                                                else if (arrDate[0] == "Abhijit")
                                                {
                                                    // Abhijit and Brahmi move the start back from
                                                    // sunrise by NumToHours(sunrise) / 24 and then
                                                    // forward by half a day or by a whole day; each
                                                    // window is exactly one day long.
                                                    dbleclat = dblSunRise + 0.5 - Timezone.NumToHours(dblSunRise) / 24;
                                                    dbleclat1 = dbleclat + 1;
                                                }
                                                else if (arrDate[0] == "Brahmi")
                                                {
                                                    dbleclat = dblSunRise + 1 - Timezone.NumToHours(dblSunRise) / 24;
                                                    dbleclat1 = dbleclat + 1;
                                                }
                                                else if (arrDate[0] == "Rahu Kalam")
                                                {
                                                    // Moon windows: the start is the day number Days
                                                    // gives with the TmType that MoonRise returns for
                                                    // the candidate day, and the end repeats this for
                                                    // the day at dbleclat + 1, for which _DateDataTST is
                                                    // overwritten. Yam Ganda below does the same with
                                                    // MoonSet.
                                                    TimezoneTemp = objAstro.MoonRise(_DateDataS);
                                                    dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                                    _DateDataTST.NumToDateType(dbleclat + 1);
                                                    TimezoneTemp = objAstro.MoonRise(_DateDataTST);
                                                    dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                                }
                                                else if (arrDate[0] == "Yam Ganda")
                                                {
                                                    TimezoneTemp = objAstro.MoonSet(_DateDataS);
                                                    dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                                    _DateDataTST.NumToDateType(dbleclat + 1);
                                                    TimezoneTemp = objAstro.MoonSet(_DateDataTST);
                                                    dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                                }
                                                else if (arrDate[0] == "Gulik")
                                                {
                                                    // Day-part windows start a whole number of
                                                    // dblSeasonTime after sunrise and end three fewer
                                                    // next-day parts d1 after the next sunrise (none for
                                                    // Gulik). With 48-minute parts, Bhadra begins 6 × 48
                                                    // = 288 minutes, 4.8 hours, after sunrise and ends 3
                                                    // × 48 = 144 minutes after the next sunrise.
                                                    dbleclat = dblSuBegin + 3 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR;
                                                }
                                                else if (arrDate[0] == "Bhadra")
                                                {
                                                    dbleclat = dblSuBegin + 6 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR + 3 * d1;
                                                }
                                                else if (arrDate[0] == "Kaal")
                                                {
                                                    dbleclat = dblSuBegin + 9 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR + 6 * d1;
                                                }
                                                else if (arrDate[0] == "Roga")
                                                {
                                                    dbleclat = dblSuBegin + 12 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR + 9 * d1;
                                                }
                                                else if (arrDate[0] == "Dhumr")
                                                {
                                                    dbleclat = dblSuBegin + 15 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR + 12 * d1;
                                                }
                                                else if (arrDate[0] == "Dhan")
                                                {
                                                    // Night-part windows mirror the day ones from
                                                    // sunset: the start is 3, 6, 9, 12 or 15 night
                                                    // fifteenths after sunset and the end three fewer
                                                    // next-night parts d2 after the next sunset. With
                                                    // 48-minute night parts Mrutyu begins 4.8 hours
                                                    // after sunset.
                                                    dbleclat = dblSuEnd + 3 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR;
                                                }
                                                else if (arrDate[0] == "Mrutyu")
                                                {
                                                    dbleclat = dblSuEnd + 6 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR + 3 * d2;
                                                }
                                                else if (arrDate[0] == "Shiv")
                                                {
                                                    dbleclat = dblSuEnd + 9 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR + 6 * d2;
                                                }
                                                else if (arrDate[0] == "Agnee")
                                                {
                                                    dbleclat = dblSuEnd + 12 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR + 9 * d2;
                                                }
                                                else if (arrDate[0] == "Chal")
                                                {
                                                    dbleclat = dblSuEnd + 15 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR + 12 * d2;
                                                }
                                                else if (arrDate[0] == "Amrit")
                                                {
                                                    // Amrit and Maangal use 8 parts at the start and 7
                                                    // at the end, counted from sunrise and from sunset
                                                    // respectively.
                                                    dbleclat = dblSuBegin + 8 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR + 7 * d1;
                                                }
                                                else if (arrDate[0] == "Maangal")
                                                {
                                                    dbleclat = dblSuEnd + 8 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR + 7 * d2;
                                                }
                                                else if (arrDate[0].IndexOf('+') != -1)
                                                {
                                                    if (!arrDate[0].EndsWith("Auspicious"))
                                                    {
                                                        strSplitdata = arrDate[0];
                                                        strArray = strSplitdata.Split(new char[] { '+' });
                                                        // Example: "X+5" gives 5 × 0.4 = 2 hours, 2 / 24 ≈
                                                        // 0.0833 day after sunrise. strArray[1] must parse
                                                        // as a double, and text after a second '+' is
                                                        // ignored.
                                                        dbleclat = dblSunRise + (Convert.ToDouble(strArray[1]) * 0.4) / 24;
                                                        dbleclat1 = dbleclat + 1;
                                                    }
                                                    else if (arrDate[0].StartsWith("Aasan"))
                                                    {
                                                        // Aasan takes the first space-separated token after
                                                        // '+' as a count of daylight fifteenths: "Aasan+3
                                                        // Auspicious" gives 3, so the start is sunrise + 3 ×
                                                        // dblSeasonTime and the end the next sunrise + 3 ×
                                                        // d1.
                                                        strSplitdata = arrDate[0];
                                                        strArray = strSplitdata.Split(new char[] { '+' });
                                                        strtime = strArray[1];
                                                        strArray = strtime.Split(new char[] { ' ' });
                                                        dbleclat = dblSuBegin + (Convert.ToDouble(strArray[0]) * dblSeasonTime);
                                                        dbleclat1 = dblSuBeginR + (Convert.ToDouble(strArray[0]) * d1);
                                                    }
                                                    else if (arrDate[0].StartsWith("Ahuti"))
                                                    {
                                                        // Ahuti reads the count the same way but counts
                                                        // night fifteenths from sunset and from the next
                                                        // sunset.
                                                        strSplitdata = arrDate[0];
                                                        strArray = strSplitdata.Split(new char[] { '+' });
                                                        strtime = strArray[1];
                                                        strArray = strtime.Split(new char[] { ' ' });
                                                        dbleclat = dblSuEnd + (Convert.ToDouble(strArray[0]) * dblBeginTimemo);
                                                        dbleclat1 = dblSuEndR + (Convert.ToDouble(strArray[0]) * d2);
                                                    }
                                                }
                                            }
                                            else if (arrDate[0] == "AChau")
                                            {
                                                dbleclat = dblSunRise + 1 - Timezone.NumToHours(dblSunRise) / 24;
                                                dbleclat1 = dbleclat + 1;
                                            }
                                            else if (arrDate[0] == "ACha")
                                            {
                                                dbleclat = dblSunRise + 1 - Timezone.NumToHours(dblSunRise) / 24;
                                                dbleclat1 = dbleclat + 1;
                                            }
                                            else if (arrDate[0] == "SockChau")
                                            {
                                                dbleclat = dblSuEnd + 3 * dblBeginTimemo;
                                                dbleclat1 = dblSuEndR;
                                            }
                                            else if (arrDate[0] == "BChau")
                                            {
                                                dbleclat = dblSuBegin + 12 * dblSeasonTime;
                                                dbleclat1 = dblSuBeginR + 9 * d1;
                                            }
                                            else if (arrDate[0] == "Sub")
                                            {
                                                dbleclat = dblSuBegin + 9 * dblSeasonTime;
                                                dbleclat1 = dblSuBeginR + 6 * d1;
                                            }
                                            else
                                            {
                                                // The remaining excluded kinds, and a blank tithi1,
                                                // use sunrise to the sunrise looked up 1.5 days on.
                                                dbleclat = dblSunRise;
                                                dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                                            }

                                            // Items 1 to 3 are read afresh on every pass of the
                                            // day loop, so each pass starts from the configured
                                            // values; a blank or missing item leaves the value
                                            // from the per-run reset, 0. Non-numeric text makes
                                            // Convert.ToInt32 throw and ends the method through
                                            // the catch.
                                            if (arrDate.Length >= 2 && arrDate[1] != string.Empty)
                                            {
                                                intMR = Convert.ToInt32(arrDate[1]);
                                            }
                                            if (arrDate.Length >= 3 && arrDate[2] != string.Empty)
                                            {
                                                intEndPaksha = Convert.ToInt32(arrDate[2]);
                                            }
                                            if (arrDate.Length >= 4 && arrDate[3] != string.Empty)
                                            {
                                                intCount = Convert.ToInt32(arrDate[3]);
                                            }

                                            // The span began before the window opened and ends
                                            // before it closes, so this civil day is taken, after
                                            // the kind-specific checks adjust intCount. With a
                                            // window 100.25 to 101.25, a span 100.10 to 100.90 is
                                            // taken on day 100; a span 100.40 to 101.35 is not,
                                            // and the loop moves to day 101, where 100.40 < 101.25
                                            // and 101.35 < 102.25.
                                            if (dblTB < dbleclat && dblTE < dbleclat1)
                                            {
                                                // SockChau compares this span with the next lunar
                                                // day, intEndTid + 1, found with the same tithiMonth
                                                // rule; its first run gives dblNextTB and dblNextTE
                                                // in the same way as the main span.
                                                if (arrDate[0] == "SockChau")
                                                {
                                                    if (Convert.ToInt32(dt.Rows[0]["masik"]) == 1)
                                                    {
                                                        if (intEndTid + 1 < 16)
                                                        {
                                                            // The tithiMonth choice follows the main query, with
                                                            // the limit of 16 applied to intEndTid + 1.
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12 - 1) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                        }
                                                        else
                                                        {
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                    }

                                                    if (rowNext.Length > 0)
                                                    {
                                                        // The next span's start comes from the row before
                                                        // its first id and its end from the last of its
                                                        // consecutive ids; k walks only from the first
                                                        // returned row, so only the earliest run in the year
                                                        // is measured.
                                                        intTidTemp = Convert.ToInt32(rowNext[0]["id"]) - 1;
                                                        row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                        if (row1.Length > 0)
                                                        {
                                                            dblNextTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                                        }

                                                        intE = 0;
                                                        for (int k = 0; k < rowNext.Length; k++)
                                                        {
                                                            if (Convert.ToInt32(rowNext[k]["id"]) != intTidTemp + 1 + k)
                                                            {
                                                                break;
                                                            }

                                                            intE = k;
                                                        }

                                                        intTidTemp = Convert.ToInt32(rowNext[intE]["id"]);
                                                        row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                        if (row1.Length > 0)
                                                        {
                                                            dblNextTE = Convert.ToDouble(row1[0]["dblDTit"]);
                                                        }

                                                        // One day is added when the span ends more than
                                                        // 0.4375 day, 10.5 hours, after the sunrise
                                                        // following the candidate day's sunrise, and the
                                                        // next lunar day lasts longer than this one. The
                                                        // nested SunRise(SunRise(...) + 1.5) is that
                                                        // following sunrise.
                                                        if (dblTE > objAstro.SunRise(objAstro.SunRise(objAstro.Days(_DateDataS, Timezone)) + 1.5) + 0.4375 && dblNextTE - dblNextTB > dblTE - dblTB)
                                                        {
                                                            intCount++;
                                                        }
                                                    }
                                                }
                                                else if (arrDate[0] == "Sub")
                                                {
                                                    // Sub looks at the previous lunar day, intEndTid -
                                                    // 1, and needs only its start dblNextTB.
                                                    if (Convert.ToInt32(dt.Rows[0]["masik"]) == 1)
                                                    {
                                                        if (intEndTid - 1 < 16)
                                                        {
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12 - 1) + " AND tithi = " + (intEndTid - 1), "id ASC");
                                                        }
                                                        else
                                                        {
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12) + " AND tithi = " + (intEndTid - 1), "id ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " AND tithi = " + (intEndTid - 1), "id ASC");
                                                    }

                                                    if (rowNext.Length > 0)
                                                    {
                                                        intTidTemp = Convert.ToInt32(rowNext[0]["id"]) - 1;
                                                        row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                        if (row1.Length > 0)
                                                        {
                                                            dblNextTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                                        }

                                                        // From three days before the candidate day,
                                                        // CalculateTransit is asked for the transit to 22 ×
                                                        // 40/3 ≈ 293.33 degrees, where the floor(degrees ×
                                                        // 3/40) + 1 index used below steps from 22 to 23.
                                                        // _DateDataTempDecha carries that earlier day so the
                                                        // candidate day itself is not moved.
                                                        fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                        fromDateST = fromDateST.AddDays(-3);
                                                        _DateDataTempDecha = default(DtType);
                                                        _DateDataTempDecha.Day = fromDateST.Day;
                                                        _DateDataTempDecha.Month = fromDateST.Month;
                                                        _DateDataTempDecha.Year = fromDateST.Year;
                                                        dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataTempDecha, Timezone));
                                                        intSatAyanamsa = 22;
                                                        // Modulo(22, 27) leaves 22 unchanged; the same form
                                                        // turns any index from 0 to 26 into its degree
                                                        // target by × 40/3.
                                                        dblTransit = Astronomy.Modulo(intSatAyanamsa, 27);
                                                        dblTransit = CalculateTransit(dblSuBegin, dblTransit * 40 / 3, 2, 1);
                                                        intOffset = 0;
                                                        // If that transit falls after the previous lunar day
                                                        // began and before this span began, intCount drops
                                                        // by one, so the festival moves a day earlier. When
                                                        // the transit is also before the sunrise SunRise
                                                        // returns for dblTB, and dblTB is after that
                                                        // sunrise, the candidate day is first reset to that
                                                        // sunrise's day; intOffset is -1 on both paths.
                                                        if (dblTransit < dblTB && dblTransit > dblNextTB)
                                                        {
                                                            intOffset = -1;
                                                            if (dblTransit < objAstro.SunRise(dblTB) && dblTB > objAstro.SunRise(dblTB))
                                                            {
                                                                dblSuBegin = objAstro.SunRise(dblTB);
                                                                _DateDataS.NumToDateType(dblSuBegin);
                                                                intOffset = -1;
                                                            }
                                                            intCount += intOffset;
                                                        }
                                                    }
                                                }
                                                else if (arrDate[0] == "BCh")
                                                {
                                                    // BCh takes a day off when the span ends within the
                                                    // first fifteenth of daylight of the candidate day,
                                                    // before sunrise + dblSeasonTime.
                                                    if (dblTE < objAstro.SunRise(objAstro.Days(_DateDataS, Timezone)) + dblSeasonTime)
                                                    {
                                                        intCount += -1;
                                                    }
                                                }
                                                else if (arrDate[0] == "Chau")
                                                {
                                                    // Chau takes the next lunar day, intEndTid + 1, and
                                                    // measures its first run the same way as SockChau
                                                    // does.
                                                    if (Convert.ToInt32(dt.Rows[0]["masik"]) == 1)
                                                    {
                                                        if (intEndTid + 1 < 16)
                                                        {
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12 - 1) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                        }
                                                        else
                                                        {
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                    }

                                                    if (rowNext.Length > 0)
                                                    {
                                                        intTidTemp = Convert.ToInt32(rowNext[0]["id"]) - 1;
                                                        row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                        if (row1.Length > 0)
                                                        {
                                                            dblNextTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                                        }

                                                        intE = 0;
                                                        for (int k = 0; k < rowNext.Length; k++)
                                                        {
                                                            if (Convert.ToInt32(rowNext[k]["id"]) != intTidTemp + 1 + k)
                                                            {
                                                                break;
                                                            }

                                                            intE = k;
                                                        }

                                                        intTidTemp = Convert.ToInt32(rowNext[intE]["id"]);
                                                        row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                        if (row1.Length > 0)
                                                        {
                                                            dblNextTE = Convert.ToDouble(row1[0]["dblDTit"]);
                                                        }

                                                        // A day comes off when that next span starts after
                                                        // the candidate day's sunrise and ends before the
                                                        // following sunrise, so it lies wholly inside that
                                                        // one day.
                                                        if (dblNextTB > objAstro.SunRise(objAstro.Days(_DateDataS, Timezone)) && dblNextTE < objAstro.SunRise(objAstro.SunRise(objAstro.Days(_DateDataS, Timezone)) + 1.5))
                                                        {
                                                            intCount += -1;
                                                        }
                                                    }
                                                }
                                                else if (arrDate[0] == "BChau")
                                                {
                                                    // Index from a degree value: CalcDegreePanchang(2,
                                                    // t) is reduced mod 360, multiplied by 3/40, floored
                                                    // and raised by 1, giving 1 to 27; 95 degrees gives
                                                    // floor(7.125) + 1 = 8. BChau computes it at the
                                                    // window's start and end.
                                                    dblFirstTime = objAstro.CalcDegreePanchang(2, dbleclat);
                                                    intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                                                    dblSecondTime = objAstro.CalcDegreePanchang(2, dbleclat1);
                                                    intSatAyanamsa2 = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblSecondTime, 360) * 3 / 40) + 1);
                                                    // BChau adds a day when the index changes between
                                                    // window start and end to 22 and the span ends more
                                                    // than three next-day fifteenths after the following
                                                    // sunrise.
                                                    if (dblTB < dbleclat && dblTE > objAstro.SunRise(objAstro.SunRise(objAstro.Days(_DateDataS, Timezone)) + 1.5) + 3 * d1 && intSatAyanamsa2 == 22 && intSatAyanamsa != intSatAyanamsa2)
                                                    {
                                                        intCount++;
                                                    }
                                                }
                                                else if (arrDate[0] == "Cha")
                                                {
                                                    // Cha takes a day off when the span ends within
                                                    // three daylight fifteenths of the window start,
                                                    // which for Cha is sunrise.
                                                    if (dblTE < dbleclat + 3 * dblSeasonTime)
                                                    {
                                                        intCount += -1;
                                                    }
                                                }
                                                else if (arrDate[0] == "SockCha")
                                                {
                                                    // SockCha uses the same test with twelve fifteenths,
                                                    // so a span ending up to about nine and a half hours
                                                    // after sunrise on a 12-hour day still moves the
                                                    // result back.
                                                    if (dblTE < dbleclat + 12 * dblSeasonTime)
                                                    {
                                                        intCount += -1;
                                                    }
                                                }
                                                else if (arrDate[0] == "Krur")
                                                {
                                                    // Krur's test reduces to the end index alone. Start
                                                    // 8 and end 8 passes; start not 8 and end 8 passes;
                                                    // start 8 and end not 8 fails; neither 8 fails. So a
                                                    // day is added exactly when the index at the window
                                                    // end is 8.
                                                    dblFirstTime = objAstro.CalcDegreePanchang(2, dbleclat);
                                                    intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                                                    dblSecondTime = objAstro.CalcDegreePanchang(2, dbleclat1);
                                                    intSatAyanamsa2 = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblSecondTime, 360) * 3 / 40) + 1);
                                                    if (!(intSatAyanamsa == 8 && intSatAyanamsa != intSatAyanamsa2) && ((intSatAyanamsa2 == 8 && intSatAyanamsa != intSatAyanamsa2) || (intSatAyanamsa == 8 && intSatAyanamsa2 == 8)))
                                                    {
                                                        intCount++;
                                                    }
                                                }
                                                else if (arrDate[0] == "ACha")
                                                {
                                                    // ACha looks at the index at the span's own start
                                                    // and end. If either is 4, the candidate day moves
                                                    // back three days and a transit to 3 × 40/3 = 40
                                                    // degrees, where the index steps from 3 to 4, is
                                                    // found from that day's sunrise.
                                                    dblFirstTime = objAstro.CalcDegreePanchang(2, dblTB);
                                                    intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                                                    dblSecondTime = objAstro.CalcDegreePanchang(2, dblTE);
                                                    intSatAyanamsa2 = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblSecondTime, 360) * 3 / 40) + 1);
                                                    if (intSatAyanamsa == 4 || intSatAyanamsa2 == 4)
                                                    {
                                                        fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                        fromDateST = fromDateST.AddDays(-3);
                                                        _DateDataS.Day = fromDateST.Day;
                                                        _DateDataS.Month = fromDateST.Month;
                                                        _DateDataS.Year = fromDateST.Year;
                                                        dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                                        intSatAyanamsa = 3;
                                                        dblTransit = Astronomy.Modulo(intSatAyanamsa, 27);
                                                        dblTransit = CalculateTransit(dblSuBegin, dblTransit * 40 / 3, 2, 1);
                                                        // The new candidate day is the day of the sunrise
                                                        // SunRise gives for the transit when it falls inside
                                                        // the span, else for dblTB when the span began after
                                                        // it; otherwise it stays at the sunrise three days
                                                        // back. intCount is not changed here.
                                                        if (dblTransit > dblTB && dblTransit < dblTE)
                                                        {
                                                            dblSuBegin = objAstro.SunRise(dblTransit);
                                                        }
                                                        else if (dblTB > dblTransit)
                                                        {
                                                            dblSuBegin = objAstro.SunRise(dblTB);
                                                        }
                                                        _DateDataS.NumToDateType(dblSuBegin);
                                                    }
                                                }
                                                else if (arrDate[0] == "Decho")
                                                {
                                                    // Decho takes the next lunar day only from rows with
                                                    // id above intTidTemp - 1, which here is the last id
                                                    // of the current run, so the next-day run after this
                                                    // occurrence is used rather than the earliest one in
                                                    // the year.
                                                    if (Convert.ToInt32(dt.Rows[0]["masik"]) == 1)
                                                    {
                                                        if (intEndTid + 1 < 16)
                                                        {
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12 - 1) + " AND tithi = " + (intEndTid + 1) + " AND id > " + (intTidTemp - 1), "id ASC");
                                                        }
                                                        else
                                                        {
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12) + " AND tithi = " + (intEndTid + 1) + " AND id > " + (intTidTemp - 1), "id ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " AND tithi = " + (intEndTid + 1) + " AND id > " + (intTidTemp - 1), "id ASC");
                                                    }

                                                    if (rowNext.Length > 0)
                                                    {
                                                        intTidTemp = Convert.ToInt32(rowNext[0]["id"]) - 1;
                                                        row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                        if (row1.Length > 0)
                                                        {
                                                            dblNextTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                                        }

                                                        intE = 0;
                                                        for (int k = 0; k < rowNext.Length; k++)
                                                        {
                                                            if (Convert.ToInt32(rowNext[k]["id"]) != intTidTemp + 1 + k)
                                                            {
                                                                break;
                                                            }

                                                            intE = k;
                                                        }

                                                        intTidTemp = Convert.ToInt32(rowNext[intE]["id"]);
                                                        row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                        if (row1.Length > 0)
                                                        {
                                                            dblNextTE = Convert.ToDouble(row1[0]["dblDTit"]);
                                                        }

                                                        // dblNextSunRiseR is the sunrise looked up 1.5 days
                                                        // after the sunrise SunRise gives for the next
                                                        // span's start.
                                                        dblNextSunRise = objAstro.SunRise(dblNextTB);
                                                        dblNextSunRiseR = objAstro.SunRise(dblNextSunRise + 1.5);
                                                        // 0.016666… is 1/60 of a day, 24 minutes. A day
                                                        // comes off when this span ends within 24 minutes
                                                        // after the window start, or the next lunar day ends
                                                        // before dblNextSunRiseR.
                                                        if (dblTE < dbleclat + 0.016666666666666666 || dblNextTE < dblNextSunRiseR)
                                                        {
                                                            intCount += -1;
                                                        }
                                                    }
                                                }
                                                else if (arrDate[0] == "SunsetRiseday" || arrDate[0] == "PD" || arrDate[0] == "Ugra" || arrDate[0] == "Nakshatra21")
                                                {
                                                    // SunsetRiseday, PD, Ugra and Nakshatra21 move the
                                                    // candidate day back three days and recompute its
                                                    // sunrise, sunset and dblSeasonTime before searching
                                                    // for a transit.
                                                    dblFirstTime = objAstro.CalcDegreePanchang(2, dbleclat);
                                                    intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                    fromDateST = fromDateST.AddDays(-3);
                                                    _DateDataS.Day = fromDateST.Day;
                                                    _DateDataS.Month = fromDateST.Month;
                                                    _DateDataS.Year = fromDateST.Year;
                                                    dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                                    dblSuEnd = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                                                    dblSeasonTime = (objAstro.TimeNum(dblSuEnd) - objAstro.TimeNum(dblSuBegin)) / 15 / 24;
                                                    if (arrDate[0] == "SunsetRiseday")
                                                    {
                                                        intSatAyanamsa = 18;
                                                    }
                                                    else if (arrDate[0] == "PD")
                                                    {
                                                        intSatAyanamsa = 19;
                                                    }
                                                    else if (arrDate[0] == "Ugra")
                                                    {
                                                        intSatAyanamsa = 20;
                                                    }
                                                    else
                                                    {
                                                        intSatAyanamsa = 21;
                                                    }
                                                    // Targets are 18, 19, 20 or 21 × 40/3 degrees: 240,
                                                    // 253.33, 266.67 or 280. The candidate day becomes
                                                    // the day of the sunrise SunRise gives for the
                                                    // transit, and dblSuEnd the sunset found from that
                                                    // sunrise.
                                                    dblTransit = Astronomy.Modulo(intSatAyanamsa, 27);
                                                    dblTransit = CalculateTransit(dblSuBegin, dblTransit * 40 / 3, 2, 1);
                                                    dblSuBegin = objAstro.SunRise(dblTransit);
                                                    dblSuEnd = objAstro.SunSet(dblSuBegin);
                                                    _DateDataS.NumToDateType(dblSuBegin);
                                                    // For index 21 a day is added when the transit is at
                                                    // or after sunset + 0.375 day, 9 hours; for the
                                                    // others when it is at or after sunset minus three
                                                    // daylight fifteenths, the fifteenth being the one
                                                    // measured three days back.
                                                    if (intSatAyanamsa == 21)
                                                    {
                                                        if (!(dblTransit < dblSuEnd + 0.375))
                                                        {
                                                            intCount++;
                                                        }
                                                    }
                                                    else if (!(dblTransit < dblSuEnd - 3 * dblSeasonTime))
                                                    {
                                                        intCount++;
                                                    }
                                                }

                                                // The chosen day moves by intCount and is added only
                                                // when it falls inside the window. With intCount 1
                                                // from tithi1 and one day taken off by a Cha check,
                                                // the net shift is 0 and the candidate day itself is
                                                // reported.
                                                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                fromDateST = fromDateST.AddDays(intCount);
                                                _DateDataS.Day = fromDateST.Day;
                                                _DateDataS.Month = fromDateST.Month;
                                                _DateDataS.Year = fromDateST.Year;
                                                if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                                {
                                                    d = _DateDataS.DateToStr();
                                                    strDate.Add(i, d);
                                                    i = i + 1;
                                                }

                                                // blnMatched keeps the after-loop test from handling
                                                // the same run a second time.
                                                blnMatched = true;
                                                break;
                                            }

                                            // The span began before the window and outlasts it.
                                            // dblBJ is how long the span ran before the window
                                            // opened and dblECorrect how long it goes on after it
                                            // closed: span 100.10 to 101.30 with window 100.25 to
                                            // 101.25 gives 0.15 and 0.05.
                                            if (dblTB < dbleclat && dblTE > dbleclat1)
                                            {
                                                dblBJ = dbleclat - dblTB;
                                                dblECorrect = dblTE - dbleclat1;
                                                // intMR 1 keeps the candidate day and 2 takes the
                                                // next one; 0 becomes 1, and 3 to 6 are resolved
                                                // into 1 or 2 just below.
                                                if (intMR == 0)
                                                {
                                                    intMR = 1;
                                                }
                                                if (intMR > 2)
                                                {
                                                    // Rule 3 gives 2 when the span reaches more than
                                                    // three daylight fifteenths before the start and
                                                    // more than three next-day fifteenths past the end;
                                                    // otherwise 1 if more of it lies before than after,
                                                    // else 2. In the example with 48-minute parts,
                                                    // 100.15 is after 100.10 but 101.35 is not below
                                                    // 101.30, so 0.15 > 0.05 gives 1.
                                                    if (intMR == 3)
                                                    {
                                                        if (dbleclat - 3 * dblSeasonTime > dblTB && dbleclat1 + 3 * d1 < dblTE)
                                                        {
                                                            intMR = 2;
                                                        }
                                                        else if (dblBJ > dblECorrect)
                                                        {
                                                            intMR = 1;
                                                        }
                                                        else
                                                        {
                                                            intMR = 2;
                                                        }
                                                    }
                                                    else if (intMR == 4)
                                                    {
                                                        // Rule 4 mirrors rule 3: the same two margins give
                                                        // 1, otherwise 2 if more of the span lies after the
                                                        // window than before, else 1. Equal amounts give 2
                                                        // under rule 3 and 1 under rule 4.
                                                        if (dbleclat - 3 * dblSeasonTime > dblTB && dbleclat1 + 3 * d1 < dblTE)
                                                        {
                                                            intMR = 1;
                                                        }
                                                        else if (dblBJ < dblECorrect)
                                                        {
                                                            intMR = 2;
                                                        }
                                                        else
                                                        {
                                                            intMR = 1;
                                                        }
                                                    }
                                                    else if (intMR == 5)
                                                    {
                                                        // Rule 5 uses the margin that fits the kind: three
                                                        // daylight parts for Gulik to Dhumr, three night
                                                        // parts for Dhan to Chal, one daylight part for
                                                        // Amrit and Aasan, one night part for Maangal and
                                                        // Ahuti. It gives 1 when the span starts more than
                                                        // that margin before the window and ends more than
                                                        // that margin after it, else 2.
                                                        if (arrDate[0] == "Gulik" || arrDate[0] == "Bhadra" || arrDate[0] == "Kaal" || arrDate[0] == "Roga" || arrDate[0] == "Dhumr")
                                                        {
                                                            intMR = (dbleclat - 3 * dblSeasonTime > dblTB && dbleclat1 + 3 * d1 < dblTE) ? 1 : 2;
                                                        }
                                                        else if (arrDate[0] == "Dhan" || arrDate[0] == "Mrutyu" || arrDate[0] == "Shiv" || arrDate[0] == "Agnee" || arrDate[0] == "Chal")
                                                        {
                                                            intMR = (dbleclat - 3 * dblBeginTimemo > dblTB && dbleclat1 + 3 * d2 < dblTE) ? 1 : 2;
                                                        }
                                                        else if (arrDate[0] == "Amrit" || arrDate[0].StartsWith("Aasan"))
                                                        {
                                                            intMR = (dbleclat - dblSeasonTime > dblTB && dbleclat1 + d1 < dblTE) ? 1 : 2;
                                                        }
                                                        else if (arrDate[0] == "Maangal" || arrDate[0].StartsWith("Ahuti"))
                                                        {
                                                            intMR = (dbleclat - dblBeginTimemo > dblTB && dbleclat1 + d2 < dblTE) ? 1 : 2;
                                                        }
                                                    }
                                                    else if (intMR == 6)
                                                    {
                                                        // Rule 6 gives 2 when the span starts less than the
                                                        // kind's margin before the window yet ends more than
                                                        // that margin after it, else 1.
                                                        if (arrDate[0] == "Gulik" || arrDate[0] == "Bhadra" || arrDate[0] == "Kaal" || arrDate[0] == "Roga" || arrDate[0] == "Dhumr")
                                                        {
                                                            intMR = (dbleclat - 3 * dblSeasonTime < dblTB && dbleclat1 + 3 * d1 < dblTE) ? 2 : 1;
                                                        }
                                                        else if (arrDate[0] == "Dhan" || arrDate[0] == "Mrutyu" || arrDate[0] == "Shiv" || arrDate[0] == "Agnee" || arrDate[0] == "Chal")
                                                        {
                                                            intMR = (dbleclat - 3 * dblBeginTimemo < dblTB && dbleclat1 + 3 * d2 < dblTE) ? 2 : 1;
                                                        }
                                                        else if (arrDate[0] == "Amrit" || arrDate[0].StartsWith("Aasan"))
                                                        {
                                                            intMR = (dbleclat - dblSeasonTime < dblTB && dbleclat1 + d1 < dblTE) ? 2 : 1;
                                                        }
                                                        else if (arrDate[0] == "Maangal" || arrDate[0].StartsWith("Ahuti"))
                                                        {
                                                            intMR = (dbleclat - dblBeginTimemo < dblTB && dbleclat1 + d2 < dblTE) ? 2 : 1;
                                                        }
                                                    }
                                                }

                                                // Chau again measures the first run of the next
                                                // lunar day, as in the check above.
                                                if (arrDate[0] == "Chau")
                                                {
                                                    if (Convert.ToInt32(dt.Rows[0]["masik"]) == 1)
                                                    {
                                                        if (intEndTid + 1 < 16)
                                                        {
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12 - 1) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                        }
                                                        else
                                                        {
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                    }

                                                    if (rowNext.Length > 0)
                                                    {
                                                        intTidTemp = Convert.ToInt32(rowNext[0]["id"]) - 1;
                                                        row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                        if (row1.Length > 0)
                                                        {
                                                            dblNextTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                                        }

                                                        intE = 0;
                                                        for (int k = 0; k < rowNext.Length; k++)
                                                        {
                                                            if (Convert.ToInt32(rowNext[k]["id"]) != intTidTemp + 1 + k)
                                                            {
                                                                break;
                                                            }

                                                            intE = k;
                                                        }

                                                        intTidTemp = Convert.ToInt32(rowNext[intE]["id"]);
                                                        row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                        if (row1.Length > 0)
                                                        {
                                                            dblNextTE = Convert.ToDouble(row1[0]["dblDTit"]);
                                                        }

                                                        // The next day, intMR 2, is taken when the next span
                                                        // lies on the same side of both the candidate day's
                                                        // sunrise and the following sunrise: starting before
                                                        // sunrise and ending before the following one, or
                                                        // starting after sunrise and ending after the
                                                        // following one.
                                                        if ((dblNextTB < objAstro.SunRise(objAstro.Days(_DateDataS, Timezone)) && dblNextTE < objAstro.SunRise(objAstro.SunRise(objAstro.Days(_DateDataS, Timezone)) + 1.5)) || (dblNextTB > objAstro.SunRise(objAstro.Days(_DateDataS, Timezone)) && dblNextTE > objAstro.SunRise(objAstro.SunRise(objAstro.Days(_DateDataS, Timezone)) + 1.5)))
                                                        {
                                                            intMR = 2;
                                                        }
                                                    }
                                                }
                                                else if (arrDate[0] == "Sub")
                                                {
                                                    // Sub first repeats the previous-lunar-day check
                                                    // with the 293.33-degree transit, which may take a
                                                    // day off and reset the candidate day.
                                                    if (Convert.ToInt32(dt.Rows[0]["masik"]) == 1)
                                                    {
                                                        if (intEndTid - 1 < 16)
                                                        {
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12 - 1) + " AND tithi = " + (intEndTid - 1), "id ASC");
                                                        }
                                                        else
                                                        {
                                                            rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12) + " AND tithi = " + (intEndTid - 1), "id ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " AND tithi = " + (intEndTid - 1), "id ASC");
                                                    }

                                                    _DateDataTempDecha = default(DtType);
                                                    dblTransit = 0;
                                                    if (rowNext.Length > 0)
                                                    {
                                                        intTidTemp = Convert.ToInt32(rowNext[0]["id"]) - 1;
                                                        row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                        if (row1.Length > 0)
                                                        {
                                                            dblNextTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                                        }

                                                        fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                        fromDateST = fromDateST.AddDays(-3);
                                                        _DateDataTempDecha.Day = fromDateST.Day;
                                                        _DateDataTempDecha.Month = fromDateST.Month;
                                                        _DateDataTempDecha.Year = fromDateST.Year;
                                                        dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataTempDecha, Timezone));
                                                        intSatAyanamsa = 22;
                                                        dblTransit = Astronomy.Modulo(intSatAyanamsa, 27);
                                                        dblTransit = CalculateTransit(dblSuBegin, dblTransit * 40 / 3, 2, 1);
                                                        intOffset = 0;
                                                        if (dblTransit < dblTB && dblTransit > dblNextTB)
                                                        {
                                                            intOffset = -1;
                                                            if (dblTransit < objAstro.SunRise(dblTB) && dblTB > objAstro.SunRise(dblTB))
                                                            {
                                                                dblSuBegin = objAstro.SunRise(dblTB);
                                                                _DateDataS.NumToDateType(dblSuBegin);
                                                                intOffset = -1;
                                                            }
                                                            intCount += intOffset;
                                                        }
                                                    }

                                                    // Then a transit to 21 × 40/3 = 280 degrees is found
                                                    // from three days before the candidate day, and
                                                    // dblSuBegin becomes the sunrise looked up 1.5 days
                                                    // after the sunrise SunRise gives for dblTB.
                                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                    fromDateST = fromDateST.AddDays(-3);
                                                    _DateDataTempDecha.Day = fromDateST.Day;
                                                    _DateDataTempDecha.Month = fromDateST.Month;
                                                    _DateDataTempDecha.Year = fromDateST.Year;
                                                    dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataTempDecha, Timezone));
                                                    intSatAyanamsa = 21;
                                                    dblTransit = Astronomy.Modulo(intSatAyanamsa, 27);
                                                    dblTransit = CalculateTransit(dblSuBegin, dblTransit * 40 / 3, 2, 1);
                                                    // When the 280-degree transit falls after that later
                                                    // sunrise and before the span ends, the candidate
                                                    // day becomes that later sunrise's day; intMR is
                                                    // still added on top.
                                                    dblSuBegin = objAstro.SunRise(dblTB);
                                                    dblSuBegin = objAstro.SunRise(dblSuBegin + 1.5);
                                                    if (dblTransit > dblSuBegin && dblTransit < dblTE)
                                                    {
                                                        _DateDataS.NumToDateType(dblSuBegin);
                                                    }
                                                }
                                                else if (arrDate[0] == "AChau")
                                                {
                                                    // AChau keeps the candidate day, intMR 1, when the
                                                    // index at the window start is 4 and differs at the
                                                    // end; otherwise the rule value stands.
                                                    dblFirstTime = objAstro.CalcDegreePanchang(2, dbleclat);
                                                    intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                                                    dblSecondTime = objAstro.CalcDegreePanchang(2, dbleclat1);
                                                    intSatAyanamsa2 = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblSecondTime, 360) * 3 / 40) + 1);
                                                    if (intSatAyanamsa == 4 && intSatAyanamsa != intSatAyanamsa2)
                                                    {
                                                        intMR = 1;
                                                    }
                                                }
                                                else if (arrDate[0] == "ACha")
                                                {
                                                    // ACha: when neither end of the span has index 4,
                                                    // intMR comes from the window ends instead, 1 if the
                                                    // start is 4 and the end differs, else 2. When
                                                    // either end is 4 the day moves as in the first ACha
                                                    // check, with the 40-degree transit found from three
                                                    // days back.
                                                    dblFirstTime = objAstro.CalcDegreePanchang(2, dblTB);
                                                    intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                                                    dblSecondTime = objAstro.CalcDegreePanchang(2, dblTE);
                                                    intSatAyanamsa2 = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblSecondTime, 360) * 3 / 40) + 1);
                                                    if (intSatAyanamsa != 4 && intSatAyanamsa2 != 4)
                                                    {
                                                        dblFirstTime = objAstro.CalcDegreePanchang(2, dbleclat);
                                                        intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                                                        dblSecondTime = objAstro.CalcDegreePanchang(2, dbleclat1);
                                                        intSatAyanamsa2 = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblSecondTime, 360) * 3 / 40) + 1);
                                                        if (intSatAyanamsa == 4 && intSatAyanamsa != intSatAyanamsa2)
                                                        {
                                                            intMR = 1;
                                                        }
                                                        else
                                                        {
                                                            intMR = 2;
                                                        }
                                                    }
                                                    else if (intSatAyanamsa == 4 || intSatAyanamsa2 == 4)
                                                    {
                                                        fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                        fromDateST = fromDateST.AddDays(-3);
                                                        _DateDataS.Day = fromDateST.Day;
                                                        _DateDataS.Month = fromDateST.Month;
                                                        _DateDataS.Year = fromDateST.Year;
                                                        dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                                        intSatAyanamsa = 3;
                                                        dblTransit = Astronomy.Modulo(intSatAyanamsa, 27);
                                                        dblTransit = CalculateTransit(dblSuBegin, dblTransit * 40 / 3, 2, 1);
                                                        if (dblTransit > dblTB && dblTransit < dblTE)
                                                        {
                                                            dblSuBegin = objAstro.SunRise(dblTransit);
                                                        }
                                                        else if (dblTB > dblTransit)
                                                        {
                                                            dblSuBegin = objAstro.SunRise(dblTB);
                                                        }
                                                        _DateDataS.NumToDateType(dblSuBegin);
                                                    }
                                                }
                                                else if (arrDate[0] == "BChau")
                                                {
                                                    // BChau takes the next day when the index turns to
                                                    // 22 by the window end, else keeps the candidate
                                                    // day; this overrides any value the rules gave.
                                                    dblFirstTime = objAstro.CalcDegreePanchang(2, dbleclat);
                                                    intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                                                    dblSecondTime = objAstro.CalcDegreePanchang(2, dbleclat1);
                                                    intSatAyanamsa2 = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblSecondTime, 360) * 3 / 40) + 1);
                                                    if (intSatAyanamsa2 == 22 && intSatAyanamsa != intSatAyanamsa2)
                                                    {
                                                        intMR = 2;
                                                    }
                                                    else
                                                    {
                                                        intMR = 1;
                                                    }
                                                }
                                                else if (arrDate[0] == "SunsetRiseday" || arrDate[0] == "PD" || arrDate[0] == "Ugra" || arrDate[0] == "Nakshatra21")
                                                {
                                                    // These four kinds force intMR to 1 and then apply
                                                    // the transit step from the first check: the day is
                                                    // set from the transit's sunrise and intCount may
                                                    // rise by one.
                                                    intMR = 1;
                                                    dblFirstTime = objAstro.CalcDegreePanchang(2, dbleclat);
                                                    intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                    fromDateST = fromDateST.AddDays(-3);
                                                    _DateDataS.Day = fromDateST.Day;
                                                    _DateDataS.Month = fromDateST.Month;
                                                    _DateDataS.Year = fromDateST.Year;
                                                    dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                                    dblSuEnd = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                                                    dblSeasonTime = (objAstro.TimeNum(dblSuEnd) - objAstro.TimeNum(dblSuBegin)) / 15 / 24;
                                                    if (arrDate[0] == "SunsetRiseday")
                                                    {
                                                        intSatAyanamsa = 18;
                                                    }
                                                    else if (arrDate[0] == "PD")
                                                    {
                                                        intSatAyanamsa = 19;
                                                    }
                                                    else if (arrDate[0] == "Ugra")
                                                    {
                                                        intSatAyanamsa = 20;
                                                    }
                                                    else
                                                    {
                                                        intSatAyanamsa = 21;
                                                    }
                                                    dblTransit = Astronomy.Modulo(intSatAyanamsa, 27);
                                                    dblTransit = CalculateTransit(dblSuBegin, dblTransit * 40 / 3, 2, 1);
                                                    dblSuBegin = objAstro.SunRise(dblTransit);
                                                    dblSuEnd = objAstro.SunSet(dblSuBegin);
                                                    _DateDataS.NumToDateType(dblSuBegin);
                                                    if (intSatAyanamsa == 21)
                                                    {
                                                        if (!(dblTransit < dblSuEnd + 0.375))
                                                        {
                                                            intCount++;
                                                        }
                                                    }
                                                    else if (!(dblTransit < dblSuEnd - 3 * dblSeasonTime))
                                                    {
                                                        intCount++;
                                                    }
                                                }

                                                // Final shift: intMR - 1 plus intCount days from the
                                                // candidate day. With intMR 2 and intCount 1, a span
                                                // chosen on 2025-03-10 is reported on 2025-03-12,
                                                // provided that day is still inside the window.
                                                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                fromDateST = fromDateST.AddDays(intMR - 1);
                                                fromDateST = fromDateST.AddDays(intCount);
                                                _DateDataS.Day = fromDateST.Day;
                                                _DateDataS.Month = fromDateST.Month;
                                                _DateDataS.Year = fromDateST.Year;
                                                if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                                {
                                                    d = _DateDataS.DateToStr();
                                                    strDate.Add(i, d);
                                                    i = i + 1;
                                                }

                                                blnMatched = true;
                                                break;
                                            }

                                            // Reached only when neither case matched. The loop
                                            // goes on only while the span starts after the window
                                            // opens and ends after it closes; equality in either
                                            // comparison stops it without a match.
                                            if (!(dblTB > dbleclat) || !(dblTE > dbleclat1))
                                            {
                                                break;
                                            }

                                            // Next civil day; the window is rebuilt from its
                                            // sunrise and sunset on the next pass.
                                            fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                            fromDateST = fromDateST.AddDays(1);
                                            _DateDataS.Day = fromDateST.Day;
                                            _DateDataS.Month = fromDateST.Month;
                                            _DateDataS.Year = fromDateST.Year;
                                        }

                                        // The loop stopped on a day whose window holds the whole
                                        // span: it started after the window opened and ended
                                        // before it closed. intEndPaksha picks that day (1) or
                                        // later ones, 0 counting as 1.
                                        if (!blnMatched && dblTB > dbleclat && dblTE < dbleclat1)
                                        {
                                            if (intEndPaksha == 0)
                                            {
                                                intEndPaksha = 1;
                                            }

                                            // Chau measures the next lunar day's first run once
                                            // more for the inside-window case.
                                            if (arrDate[0] == "Chau")
                                            {
                                                if (Convert.ToInt32(dt.Rows[0]["masik"]) == 1)
                                                {
                                                    if (intEndTid + 1 < 16)
                                                    {
                                                        rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12 - 1) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                    }
                                                    else
                                                    {
                                                        rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                    }
                                                }
                                                else
                                                {
                                                    rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " AND tithi = " + (intEndTid + 1), "id ASC");
                                                }

                                                if (rowNext.Length > 0)
                                                {
                                                    intTidTemp = Convert.ToInt32(rowNext[0]["id"]) - 1;
                                                    row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                    if (row1.Length > 0)
                                                    {
                                                        dblNextTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                                    }

                                                    intE = 0;
                                                    for (int k = 0; k < rowNext.Length; k++)
                                                    {
                                                        if (Convert.ToInt32(rowNext[k]["id"]) != intTidTemp + 1 + k)
                                                        {
                                                            break;
                                                        }

                                                        intE = k;
                                                    }

                                                    intTidTemp = Convert.ToInt32(rowNext[intE]["id"]);
                                                    row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                    if (row1.Length > 0)
                                                    {
                                                        dblNextTE = Convert.ToDouble(row1[0]["dblDTit"]);
                                                    }

                                                    // Here Chau moves to the next day, intEndPaksha 2,
                                                    // when the next lunar day starts before the
                                                    // candidate day's sunrise and ends after the
                                                    // following one, covering that whole day.
                                                    if (dblNextTB < objAstro.SunRise(objAstro.Days(_DateDataS, Timezone)) && dblNextTE > objAstro.SunRise(objAstro.SunRise(objAstro.Days(_DateDataS, Timezone)) + 1.5))
                                                    {
                                                        intEndPaksha = 2;
                                                    }
                                                }
                                            }
                                            else if (arrDate[0] == "Sub")
                                            {
                                                // Sub applies only the previous-lunar-day transit
                                                // check here, possibly taking a day off and
                                                // resetting the candidate day.
                                                if (Convert.ToInt32(dt.Rows[0]["masik"]) == 1)
                                                {
                                                    if (intEndTid - 1 < 16)
                                                    {
                                                        rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12 - 1) + " AND tithi = " + (intEndTid - 1), "id ASC");
                                                    }
                                                    else
                                                    {
                                                        rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12) + " AND tithi = " + (intEndTid - 1), "id ASC");
                                                    }
                                                }
                                                else
                                                {
                                                    rowNext = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " AND tithi = " + (intEndTid - 1), "id ASC");
                                                }

                                                _DateDataTempDecha = default(DtType);
                                                dblTransit = 0;
                                                if (rowNext.Length > 0)
                                                {
                                                    intTidTemp = Convert.ToInt32(rowNext[0]["id"]) - 1;
                                                    row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                                    if (row1.Length > 0)
                                                    {
                                                        dblNextTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                                    }

                                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                    fromDateST = fromDateST.AddDays(-3);
                                                    _DateDataTempDecha.Day = fromDateST.Day;
                                                    _DateDataTempDecha.Month = fromDateST.Month;
                                                    _DateDataTempDecha.Year = fromDateST.Year;
                                                    dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataTempDecha, Timezone));
                                                    intSatAyanamsa = 22;
                                                    dblTransit = Astronomy.Modulo(intSatAyanamsa, 27);
                                                    dblTransit = CalculateTransit(dblSuBegin, dblTransit * 40 / 3, 2, 1);
                                                    intOffset = 0;
                                                    if (dblTransit < dblTB && dblTransit > dblNextTB)
                                                    {
                                                        intOffset = -1;
                                                        if (dblTransit < objAstro.SunRise(dblTB) && dblTB > objAstro.SunRise(dblTB))
                                                        {
                                                            dblSuBegin = objAstro.SunRise(dblTB);
                                                            _DateDataS.NumToDateType(dblSuBegin);
                                                            intOffset = -1;
                                                        }
                                                        intCount += intOffset;
                                                    }
                                                }
                                            }
                                            else if (arrDate[0] == "ACha")
                                            {
                                                // ACha moves the candidate day as in the first ACha
                                                // check when either end of the span has index 4.
                                                dblFirstTime = objAstro.CalcDegreePanchang(2, dblTB);
                                                intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                                                dblSecondTime = objAstro.CalcDegreePanchang(2, dblTE);
                                                intSatAyanamsa2 = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblSecondTime, 360) * 3 / 40) + 1);
                                                if (intSatAyanamsa == 4 || intSatAyanamsa2 == 4)
                                                {
                                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                    fromDateST = fromDateST.AddDays(-3);
                                                    _DateDataS.Day = fromDateST.Day;
                                                    _DateDataS.Month = fromDateST.Month;
                                                    _DateDataS.Year = fromDateST.Year;
                                                    dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                                    intSatAyanamsa = 3;
                                                    dblTransit = Astronomy.Modulo(intSatAyanamsa, 27);
                                                    dblTransit = CalculateTransit(dblSuBegin, dblTransit * 40 / 3, 2, 1);
                                                    if (dblTransit > dblTB && dblTransit < dblTE)
                                                    {
                                                        dblSuBegin = objAstro.SunRise(dblTransit);
                                                    }
                                                    else if (dblTB > dblTransit)
                                                    {
                                                        dblSuBegin = objAstro.SunRise(dblTB);
                                                    }
                                                    _DateDataS.NumToDateType(dblSuBegin);
                                                }
                                            }
                                            else if (arrDate[0] == "SunsetRiseday" || arrDate[0] == "PD" || arrDate[0] == "Ugra" || arrDate[0] == "Nakshatra21")
                                            {
                                                // These four kinds reset intEndPaksha to 1 and then
                                                // apply the same transit step, which may add a day
                                                // through intCount.
                                                intEndPaksha = 1;
                                                dblFirstTime = objAstro.CalcDegreePanchang(2, dbleclat);
                                                intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                                                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                fromDateST = fromDateST.AddDays(-3);
                                                _DateDataS.Day = fromDateST.Day;
                                                _DateDataS.Month = fromDateST.Month;
                                                _DateDataS.Year = fromDateST.Year;
                                                dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                                dblSuEnd = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                                                dblSeasonTime = (objAstro.TimeNum(dblSuEnd) - objAstro.TimeNum(dblSuBegin)) / 15 / 24;
                                                if (arrDate[0] == "SunsetRiseday")
                                                {
                                                    intSatAyanamsa = 18;
                                                }
                                                else if (arrDate[0] == "PD")
                                                {
                                                    intSatAyanamsa = 19;
                                                }
                                                else if (arrDate[0] == "Ugra")
                                                {
                                                    intSatAyanamsa = 20;
                                                }
                                                else
                                                {
                                                    intSatAyanamsa = 21;
                                                }
                                                dblTransit = Astronomy.Modulo(intSatAyanamsa, 27);
                                                dblTransit = CalculateTransit(dblSuBegin, dblTransit * 40 / 3, 2, 1);
                                                dblSuBegin = objAstro.SunRise(dblTransit);
                                                dblSuEnd = objAstro.SunSet(dblSuBegin);
                                                _DateDataS.NumToDateType(dblSuBegin);
                                                if (intSatAyanamsa == 21)
                                                {
                                                    if (!(dblTransit < dblSuEnd + 0.375))
                                                    {
                                                        intCount++;
                                                    }
                                                }
                                                else if (!(dblTransit < dblSuEnd - 3 * dblSeasonTime))
                                                {
                                                    intCount++;
                                                }
                                            }

                                            // Shift by intEndPaksha - 1 and intCount, then add
                                            // only if inside the window.
                                            fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                            fromDateST = fromDateST.AddDays(intEndPaksha - 1);
                                            fromDateST = fromDateST.AddDays(intCount);
                                            _DateDataS.Day = fromDateST.Day;
                                            _DateDataS.Month = fromDateST.Month;
                                            _DateDataS.Year = fromDateST.Year;
                                            if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                            {
                                                d = _DateDataS.DateToStr();
                                                strDate.Add(i, d);
                                                i = i + 1;
                                            }
                                        }

                                        // Without TR only the first run of matching rows is
                                        // handled; later runs in the same year are left out.
                                        if (intCount1 == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // Closes the FesCal call made with the tithi parts before the search.
                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            FesCal();
                        }

                        break;

                    #endregion Rest tithi wise

                    #region Rest auspicious wise

                    // Category 3 looks for lunar day intEndTid in any month and handles only its
                    // first run, with the window table and offsets but none of the named-kind
                    // checks of category 2.
                    case 3:

                        arrDate = new string[] { string.Empty };
                        intCount = 0;
                        intMR = 0;
                        intEndPaksha = 0;

                        strSQL = "SELECT tithi,name,tithi1,masik,TR FROM tblFesAyanamsa WHERE fkFestivalID =  " + eventID + " AND status = 'T' AND fkCalendarType = 1";
                        dt.Rows.Clear();
                        dt = DBModule.GetDataTable(strSQL, GlobalFunction.ConnectionStringNagpur, true);
                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi"].ToString();
                            arrNakshatr = strSplitdata.Split(new string[] { "#" }, StringSplitOptions.None);
                            FesCal(arrNakshatr[2], arrNakshatr[3], arrNakshatr[4]);
                        }

                        if (dt.Rows[0]["tithi1"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi1"].ToString();
                            arrDate = strSplitdata.Split(new char[] { ',' });
                        }

                        // No tithiMonth filter: every row with tithi intEndTid qualifies, ordered
                        // by id, and only the run that starts with the first of them is used.
                        rowNext = DTBinaryFile.Select("tithi = " + intEndTid, "id ASC");

                        if (rowNext.Length > 0)
                        {
                            // If the row before the first match, or the last row of the run, is
                            // missing, the method returns at once with the count so far.
                            intTidTemp = Convert.ToInt32(rowNext[0]["id"]) - 1;
                            row1 = DTBinaryFile.Select("id = " + intTidTemp);
                            if (row1.Length > 0)
                            {
                                dblTB = Convert.ToDouble(row1[0]["dblDTit"]);
                            }
                            else
                            {
                                return i;
                            }

                            // The day search starts at the calendar day of the run's begin time,
                            // as in category 2.
                            _DateDataS.NumToDateType(dblTB);
                            intE = 0;
                            for (int k = 0; k < rowNext.Length; k++)
                            {
                                if (Convert.ToInt32(rowNext[k]["id"]) != intTidTemp + 1 + k)
                                {
                                    break;
                                }

                                intE = k;
                            }

                            intTidTemp = Convert.ToInt32(rowNext[intE]["id"]);
                            row1 = DTBinaryFile.Select("id = " + intTidTemp);
                            if (row1.Length > 0)
                            {
                                dblTE = Convert.ToDouble(row1[0]["dblDTit"]);
                            }
                            else
                            {
                                return i;
                            }

                            // Same day walk as category 2: match, cover, advance, or stop.
                            blnMatched = false;
                            while (true)
                            {
                                // The window is built only for a non-empty kind; a blank tithi1
                                // gives sunrise to the sunrise looked up 1.5 days on.
                                if (arrDate.Length > 0 && arrDate[0] != string.Empty)
                                {
                                    dblSunRise = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                    dblSuBegin = dblSunRise;
                                    dblSuBeginR = objAstro.SunRise(dblSunRise + 1.5);
                                    dblSun = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                                    dblSuEnd = dblSun;
                                    dblSuEndR = objAstro.SunSet(dblSun + 1);
                                    dblSeasonTime = (objAstro.TimeNum(dblSuEnd) - objAstro.TimeNum(dblSuBegin)) / 15 / 24;
                                    dblBeginTimemo = (objAstro.TimeNum(dblSuBegin) - objAstro.TimeNum(dblSuEnd) + 24) / 15 / 24;
                                    d1 = (objAstro.TimeNum(dblSuEndR) - objAstro.TimeNum(dblSuBeginR)) / 15 / 24;
                                    d2 = (objAstro.TimeNum(dblSuBeginR) - objAstro.TimeNum(dblSuEndR) + 24) / 15 / 24;
                                    dbleclat = dblSunRise;

                                    if (arrDate[0] == "Shubhrisaat")
                                    {
                                        dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                                    }
                                    else if (arrDate[0] == "Amrutsaat")
                                    {
                                        // In this category Amrutsaat keeps the start at sunrise;
                                        // only the end moves, to the sunset found from sunrise
                                        // plus one day.
                                        dbleclat1 = objAstro.SunSet(dbleclat + 1);
                                    }
                                    else if (arrDate[0] == "Abhijit")
                                    {
                                        dbleclat = dblSunRise + 0.5 - Timezone.NumToHours(dblSunRise) / 24;
                                        dbleclat1 = dbleclat + 1;
                                    }
                                    else if (arrDate[0] == "Brahmi")
                                    {
                                        dbleclat = dblSunRise + 1 - Timezone.NumToHours(dblSunRise) / 24;
                                        dbleclat1 = dbleclat + 1;
                                    }
                                    else if (arrDate[0] == "Rahu Kalam")
                                    {
                                        TimezoneTemp = objAstro.MoonRise(_DateDataS);
                                        dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                        _DateDataTST.NumToDateType(dbleclat + 1);
                                        TimezoneTemp = objAstro.MoonRise(_DateDataTST);
                                        dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                    }
                                    else if (arrDate[0] == "Yam Ganda")
                                    {
                                        TimezoneTemp = objAstro.MoonSet(_DateDataS);
                                        dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                        _DateDataTST.NumToDateType(dbleclat + 1);
                                        TimezoneTemp = objAstro.MoonSet(_DateDataTST);
                                        dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                    }
                                    else if (arrDate[0] == "Gulik")
                                    {
                                        dbleclat = dblSuBegin + 3 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR;
                                    }
                                    else if (arrDate[0] == "Bhadra")
                                    {
                                        dbleclat = dblSuBegin + 6 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR + 3 * d1;
                                    }
                                    else if (arrDate[0] == "Kaal")
                                    {
                                        dbleclat = dblSuBegin + 9 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR + 6 * d1;
                                    }
                                    else if (arrDate[0] == "Roga")
                                    {
                                        dbleclat = dblSuBegin + 12 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR + 9 * d1;
                                    }
                                    else if (arrDate[0] == "Dhumr")
                                    {
                                        dbleclat = dblSuBegin + 15 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR + 12 * d1;
                                    }
                                    else if (arrDate[0] == "Dhan")
                                    {
                                        dbleclat = dblSuEnd + 3 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR;
                                    }
                                    else if (arrDate[0] == "Mrutyu")
                                    {
                                        dbleclat = dblSuEnd + 6 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR + 3 * d2;
                                    }
                                    else if (arrDate[0] == "Shiv")
                                    {
                                        dbleclat = dblSuEnd + 9 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR + 6 * d2;
                                    }
                                    else if (arrDate[0] == "Agnee")
                                    {
                                        dbleclat = dblSuEnd + 12 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR + 9 * d2;
                                    }
                                    else if (arrDate[0] == "Chal")
                                    {
                                        dbleclat = dblSuEnd + 15 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR + 12 * d2;
                                    }
                                    else if (arrDate[0] == "Amrit")
                                    {
                                        dbleclat = dblSuBegin + 8 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR + 7 * d1;
                                    }
                                    else if (arrDate[0] == "Maangal")
                                    {
                                        dbleclat = dblSuEnd + 8 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR + 7 * d2;
                                    }
                                    else if (arrDate[0].IndexOf('+') != -1)
                                    {
                                        if (!arrDate[0].EndsWith("Auspicious"))
                                        {
                                            strSplitdata = arrDate[0];
                                            strArray = strSplitdata.Split(new char[] { '+' });
                                            dbleclat = dblSunRise + (Convert.ToDouble(strArray[1]) * 0.4) / 24;
                                            dbleclat1 = dbleclat + 1;
                                        }
                                        else if (arrDate[0].StartsWith("Aasan"))
                                        {
                                            strSplitdata = arrDate[0];
                                            strArray = strSplitdata.Split(new char[] { '+' });
                                            strtime = strArray[1];
                                            strArray = strtime.Split(new char[] { ' ' });
                                            dbleclat = dblSuBegin + (Convert.ToDouble(strArray[0]) * dblSeasonTime);
                                            dbleclat1 = dblSuBeginR + (Convert.ToDouble(strArray[0]) * d1);
                                        }
                                        else if (arrDate[0].StartsWith("Ahuti"))
                                        {
                                            strSplitdata = arrDate[0];
                                            strArray = strSplitdata.Split(new char[] { '+' });
                                            strtime = strArray[1];
                                            strArray = strtime.Split(new char[] { ' ' });
                                            dbleclat = dblSuEnd + (Convert.ToDouble(strArray[0]) * dblBeginTimemo);
                                            dbleclat1 = dblSuEndR + (Convert.ToDouble(strArray[0]) * d2);
                                        }
                                    }
                                }
                                else
                                {
                                    dbleclat = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                    dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                                }

                                // Items 1 to 3 are converted whenever present, with no blank test;
                                // Convert.ToInt32 of an empty item throws and ends the method
                                // through the catch.
                                if (arrDate.Length >= 2)
                                {
                                    intMR = Convert.ToInt32(arrDate[1]);
                                }
                                if (arrDate.Length >= 3)
                                {
                                    intEndPaksha = Convert.ToInt32(arrDate[2]);
                                }
                                if (arrDate.Length >= 4)
                                {
                                    intCount = Convert.ToInt32(arrDate[3]);
                                }

                                // Span starting before the window and ending before its end: the
                                // day moves by intCount only.
                                if (dblTB < dbleclat && dblTE < dbleclat1)
                                {
                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                    fromDateST = fromDateST.AddDays(intCount);
                                    _DateDataS.Day = fromDateST.Day;
                                    _DateDataS.Month = fromDateST.Month;
                                    _DateDataS.Year = fromDateST.Year;
                                    if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                    {
                                        d = _DateDataS.DateToStr();
                                        strDate.Add(i, d);
                                        i = i + 1;
                                    }

                                    blnMatched = true;
                                    break;
                                }

                                // Span covering the window; dblBJ and dblECorrect are the parts
                                // before and after it.
                                if (dblTB < dbleclat && dblTE > dbleclat1)
                                {
                                    dblBJ = dbleclat - dblTB;
                                    dblECorrect = dblTE - dbleclat1;
                                    if (intMR == 0)
                                    {
                                        intMR = 1;
                                    }
                                    if (intMR > 2)
                                    {
                                        if (intMR == 3)
                                        {
                                            // Rules 3 and 4 here compare only the time before and
                                            // after: 3 gives 1 when more of the span precedes the
                                            // window, 4 gives 2 when more follows it.
                                            intMR = (dblBJ > dblECorrect) ? 1 : 2;
                                        }
                                        else if (intMR == 4)
                                        {
                                            intMR = (dblBJ < dblECorrect) ? 2 : 1;
                                        }
                                        else if (intMR == 5)
                                        {
                                            if (arrDate[0] == "Gulik" || arrDate[0] == "Bhadra" || arrDate[0] == "Kaal" || arrDate[0] == "Roga" || arrDate[0] == "Dhumr")
                                            {
                                                // Rule 5 here gives 1 when the span starts more than
                                                // the kind's margin before the window and dbleclat1
                                                // plus that margin is past dblTE, else 2.
                                                intMR = (dbleclat - 3 * dblSeasonTime > dblTB && dbleclat1 + 3 * d1 > dblTE) ? 1 : 2;
                                            }
                                            else if (arrDate[0] == "Dhan" || arrDate[0] == "Mrutyu" || arrDate[0] == "Shiv" || arrDate[0] == "Agnee" || arrDate[0] == "Chal")
                                            {
                                                intMR = (dbleclat - 3 * dblBeginTimemo > dblTB && dbleclat1 + 3 * d2 > dblTE) ? 1 : 2;
                                            }
                                            else if (arrDate[0] == "Amrit" || arrDate[0].StartsWith("Aasan"))
                                            {
                                                intMR = (dbleclat - dblSeasonTime > dblTB && dbleclat1 + d1 > dblTE) ? 1 : 2;
                                            }
                                            else if (arrDate[0] == "Maangal" || arrDate[0].StartsWith("Ahuti"))
                                            {
                                                intMR = (dbleclat - dblBeginTimemo > dblTB && dbleclat1 + d2 > dblTE) ? 1 : 2;
                                            }
                                        }
                                        else if (intMR == 6)
                                        {
                                            if (arrDate[0] == "Gulik" || arrDate[0] == "Bhadra" || arrDate[0] == "Kaal" || arrDate[0] == "Roga" || arrDate[0] == "Dhumr")
                                            {
                                                // Rule 6 has the same form as in category 2.
                                                intMR = (dbleclat - 3 * dblSeasonTime < dblTB && dbleclat1 + 3 * d1 < dblTE) ? 2 : 1;
                                            }
                                            else if (arrDate[0] == "Dhan" || arrDate[0] == "Mrutyu" || arrDate[0] == "Shiv" || arrDate[0] == "Agnee" || arrDate[0] == "Chal")
                                            {
                                                intMR = (dbleclat - 3 * dblBeginTimemo < dblTB && dbleclat1 + 3 * d2 < dblTE) ? 2 : 1;
                                            }
                                            else if (arrDate[0] == "Amrit" || arrDate[0].StartsWith("Aasan"))
                                            {
                                                intMR = (dbleclat - dblSeasonTime < dblTB && dbleclat1 + d1 < dblTE) ? 2 : 1;
                                            }
                                            else if (arrDate[0] == "Maangal" || arrDate[0].StartsWith("Ahuti"))
                                            {
                                                intMR = (dbleclat - dblBeginTimemo < dblTB && dbleclat1 + d2 < dblTE) ? 2 : 1;
                                            }
                                        }
                                    }

                                    // Result is intMR - 1 plus intCount days after the candidate
                                    // day, added if inside the window.
                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                    fromDateST = fromDateST.AddDays(intMR - 1);
                                    fromDateST = fromDateST.AddDays(intCount);
                                    _DateDataS.Day = fromDateST.Day;
                                    _DateDataS.Month = fromDateST.Month;
                                    _DateDataS.Year = fromDateST.Year;
                                    if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                    {
                                        d = _DateDataS.DateToStr();
                                        strDate.Add(i, d);
                                        i = i + 1;
                                    }

                                    blnMatched = true;
                                    break;
                                }

                                // Advance only while the span starts after the window start and
                                // ends after its end.
                                if (!(dblTB > dbleclat) || !(dblTE > dbleclat1))
                                {
                                    break;
                                }

                                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                fromDateST = fromDateST.AddDays(1);
                                _DateDataS.Day = fromDateST.Day;
                                _DateDataS.Month = fromDateST.Month;
                                _DateDataS.Year = fromDateST.Year;
                            }

                            // Span wholly inside the stopping day's window: shifted by
                            // intEndPaksha - 1 and intCount.
                            if (!blnMatched && dblTB > dbleclat && dblTE < dbleclat1)
                            {
                                if (intEndPaksha == 0)
                                {
                                    intEndPaksha = 1;
                                }

                                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                fromDateST = fromDateST.AddDays(intEndPaksha - 1);
                                fromDateST = fromDateST.AddDays(intCount);
                                _DateDataS.Day = fromDateST.Day;
                                _DateDataS.Month = fromDateST.Month;
                                _DateDataS.Year = fromDateST.Year;
                                if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                {
                                    d = _DateDataS.DateToStr();
                                    strDate.Add(i, d);
                                    i = i + 1;
                                }
                            }
                        }

                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            FesCal();
                        }
                        break;

                    #endregion Rest auspicious wise

                    #region masik-Specific Auspicious wise

                    // Category 4 works like the tithi search of category 2 over all months, but
                    // keeps a result only when it falls on a chosen weekday.
                    case 4:

                        // The variable named sunday holds the weekday a result must fall on:
                        // Tuesday for intTid 2, Saturday for 6, Monday otherwise. For eventVal 215
                        // that is Tuesday and lunar day 15.
                        sunday = System.DayOfWeek.Monday;
                        if (intTid == 1)
                        {
                            sunday = System.DayOfWeek.Monday;
                        }
                        else if (intTid == 2)
                        {
                            sunday = System.DayOfWeek.Tuesday;
                        }
                        else if (intTid == 6)
                        {
                            sunday = System.DayOfWeek.Saturday;
                        }

                        // intCount1 stays 0 in this category, and nothing below reads it.
                        intCount1 = 0;
                        intDTemp = 0;
                        arrDate = new string[] { string.Empty };
                        arrNakshatr = new string[] { string.Empty };
                        intCount = 0;
                        intMR = 0;
                        intEndPaksha = 0;

                        strSQL = "SELECT tithi,name,tithi1,masik,TR FROM tblFesAyanamsa WHERE fkFestivalID =  " + eventID + " AND status = 'T' AND fkCalendarType = 1";
                        dt.Rows.Clear();
                        dt = DBModule.GetDataTable(strSQL, GlobalFunction.ConnectionStringNagpur, true);
                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi"].ToString();
                            arrNakshatr = strSplitdata.Split(new string[] { "#" }, StringSplitOptions.None);
                            FesCal(arrNakshatr[2], arrNakshatr[3], arrNakshatr[4]);
                        }

                        if (dt.Rows[0]["tithi1"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi1"].ToString();
                            arrDate = strSplitdata.Split(new char[] { ',' });
                        }

                        // All rows of lunar day intEndTid in any month; each run is handled and
                        // there is no TR stop, so every occurrence in the window can yield a date.
                        row = DTBinaryFile.Select("tithi = " + intEndTid, "id ASC");

                        if (row.Length > 0)
                        {
                            // Runs are grouped and measured exactly as in category 2.
                            for (int i1 = 0; i1 < row.Length; i1++)
                            {
                                intMR = 0;
                                intEndPaksha = 0;
                                intCount = 0;

                                intTidTemp = Convert.ToInt32(row[i1]["id"]) - 1;
                                row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                if (row1.Length > 0)
                                {
                                    dblTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                    _DateDataS.NumToDateType(dblTB);

                                    intE = 0;
                                    intDTemp = 0;
                                    for (int j = i1; j < row.Length; j++)
                                    {
                                        intDTemp++;
                                        if (Convert.ToInt32(row[j]["id"]) != intTidTemp + intDTemp)
                                        {
                                            break;
                                        }

                                        intE = j;
                                    }

                                    intTidTemp = Convert.ToInt32(row[intE]["id"]);
                                    i1 = intE;
                                    row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                    if (row1.Length > 0)
                                    {
                                        dblTE = Convert.ToDouble(row1[0]["dblDTit"]);

                                        blnMatched = false;
                                        // Day walk with the full window table and no kind
                                        // exclusions.
                                        while (true)
                                        {
                                            dblSunRise = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                            dblSuBegin = dblSunRise;
                                            dblSuBeginR = objAstro.SunRise(dblSunRise + 1.5);
                                            dblSun = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                                            dblSuEnd = dblSun;
                                            dblSuEndR = objAstro.SunSet(dblSun + 1);
                                            dblSeasonTime = (objAstro.TimeNum(dblSuEnd) - objAstro.TimeNum(dblSuBegin)) / 15 / 24;
                                            dblBeginTimemo = (objAstro.TimeNum(dblSuBegin) - objAstro.TimeNum(dblSuEnd) + 24) / 15 / 24;
                                            d1 = (objAstro.TimeNum(dblSuEndR) - objAstro.TimeNum(dblSuBeginR)) / 15 / 24;
                                            d2 = (objAstro.TimeNum(dblSuBeginR) - objAstro.TimeNum(dblSuEndR) + 24) / 15 / 24;
                                            dbleclat = dblSunRise;

                                            // Any non-empty kind runs through the table; names
                                            // that match none of its tests keep the sunrise start
                                            // and the previous dbleclat1.
                                            if (arrDate.Length > 0 && arrDate[0] != string.Empty)
                                            {
                                                if (arrDate[0] == "Shubhrisaat")
                                                {
                                                    dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                                                }
                                                else if (arrDate[0] == "Amrutsaat")
                                                {
                                                    dbleclat = dblSuEnd;
                                                    dbleclat1 = objAstro.SunSet(dbleclat + 1);
                                                }
                                                else if (arrDate[0] == "Abhijit")
                                                {
                                                    dbleclat = dblSunRise + 0.5 - Timezone.NumToHours(dblSunRise) / 24;
                                                    dbleclat1 = dbleclat + 1;
                                                }
                                                else if (arrDate[0] == "Brahmi")
                                                {
                                                    dbleclat = dblSunRise + 1 - Timezone.NumToHours(dblSunRise) / 24;
                                                    dbleclat1 = dbleclat + 1;
                                                }
                                                else if (arrDate[0] == "Rahu Kalam")
                                                {
                                                    TimezoneTemp = objAstro.MoonRise(_DateDataS);
                                                    dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                                    _DateDataTST.NumToDateType(dbleclat + 1);
                                                    TimezoneTemp = objAstro.MoonRise(_DateDataTST);
                                                    dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                                }
                                                else if (arrDate[0] == "Yam Ganda")
                                                {
                                                    TimezoneTemp = objAstro.MoonSet(_DateDataS);
                                                    dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                                    _DateDataTST.NumToDateType(dbleclat + 1);
                                                    TimezoneTemp = objAstro.MoonSet(_DateDataTST);
                                                    dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                                }
                                                else if (arrDate[0] == "Gulik")
                                                {
                                                    dbleclat = dblSuBegin + 3 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR;
                                                }
                                                else if (arrDate[0] == "Bhadra")
                                                {
                                                    dbleclat = dblSuBegin + 6 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR + 3 * d1;
                                                }
                                                else if (arrDate[0] == "Kaal")
                                                {
                                                    dbleclat = dblSuBegin + 9 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR + 6 * d1;
                                                }
                                                else if (arrDate[0] == "Roga")
                                                {
                                                    dbleclat = dblSuBegin + 12 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR + 9 * d1;
                                                }
                                                else if (arrDate[0] == "Dhumr")
                                                {
                                                    dbleclat = dblSuBegin + 15 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR + 12 * d1;
                                                }
                                                else if (arrDate[0] == "Dhan")
                                                {
                                                    dbleclat = dblSuEnd + 3 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR;
                                                }
                                                else if (arrDate[0] == "Mrutyu")
                                                {
                                                    dbleclat = dblSuEnd + 6 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR + 3 * d2;
                                                }
                                                else if (arrDate[0] == "Shiv")
                                                {
                                                    dbleclat = dblSuEnd + 9 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR + 6 * d2;
                                                }
                                                else if (arrDate[0] == "Agnee")
                                                {
                                                    dbleclat = dblSuEnd + 12 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR + 9 * d2;
                                                }
                                                else if (arrDate[0] == "Chal")
                                                {
                                                    dbleclat = dblSuEnd + 15 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR + 12 * d2;
                                                }
                                                else if (arrDate[0] == "Amrit")
                                                {
                                                    dbleclat = dblSuBegin + 8 * dblSeasonTime;
                                                    dbleclat1 = dblSuBeginR + 7 * d1;
                                                }
                                                else if (arrDate[0] == "Maangal")
                                                {
                                                    dbleclat = dblSuEnd + 8 * dblBeginTimemo;
                                                    dbleclat1 = dblSuEndR + 7 * d2;
                                                }
                                                else if (arrDate[0].IndexOf('+') != -1)
                                                {
                                                    if (!arrDate[0].EndsWith("Auspicious"))
                                                    {
                                                        strSplitdata = arrDate[0];
                                                        strArray = strSplitdata.Split(new char[] { '+' });
                                                        dbleclat = dblSunRise + (Convert.ToDouble(strArray[1]) * 0.4) / 24;
                                                        dbleclat1 = dbleclat + 1;
                                                    }
                                                    else if (arrDate[0].StartsWith("Aasan"))
                                                    {
                                                        strSplitdata = arrDate[0];
                                                        strArray = strSplitdata.Split(new char[] { '+' });
                                                        strtime = strArray[1];
                                                        strArray = strtime.Split(new char[] { ' ' });
                                                        dbleclat = dblSuBegin + (Convert.ToDouble(strArray[0]) * dblSeasonTime);
                                                        dbleclat1 = dblSuBeginR + (Convert.ToDouble(strArray[0]) * d1);
                                                    }
                                                    else if (arrDate[0].StartsWith("Ahuti"))
                                                    {
                                                        strSplitdata = arrDate[0];
                                                        strArray = strSplitdata.Split(new char[] { '+' });
                                                        strtime = strArray[1];
                                                        strArray = strtime.Split(new char[] { ' ' });
                                                        dbleclat = dblSuEnd + (Convert.ToDouble(strArray[0]) * dblBeginTimemo);
                                                        dbleclat1 = dblSuEndR + (Convert.ToDouble(strArray[0]) * d2);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                dbleclat = dblSunRise;
                                                dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                                            }

                                            if (arrDate.Length >= 2 && arrDate[1] != string.Empty)
                                            {
                                                intMR = Convert.ToInt32(arrDate[1]);
                                            }
                                            if (arrDate.Length >= 3 && arrDate[2] != string.Empty)
                                            {
                                                intEndPaksha = Convert.ToInt32(arrDate[2]);
                                            }
                                            if (arrDate.Length >= 4 && arrDate[3] != string.Empty)
                                            {
                                                intCount = Convert.ToInt32(arrDate[3]);
                                            }

                                            // Span starting before the window and ending before
                                            // its end.
                                            if (dblTB < dbleclat && dblTE < dbleclat1)
                                            {
                                                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                fromDateST = fromDateST.AddDays(intCount);
                                                // A date is added only when, after the intCount
                                                // shift, it falls on the chosen weekday; blnMatched
                                                // is set either way, so a run ending on another
                                                // weekday yields nothing.
                                                if (fromDateST.DayOfWeek == sunday)
                                                {
                                                    _DateDataS.Day = fromDateST.Day;
                                                    _DateDataS.Month = fromDateST.Month;
                                                    _DateDataS.Year = fromDateST.Year;
                                                    if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                                    {
                                                        d = _DateDataS.DateToStr();
                                                        strDate.Add(i, d);
                                                        i = i + 1;
                                                    }
                                                }

                                                blnMatched = true;
                                                break;
                                            }

                                            // Span covering the window; intMR rules follow.
                                            if (dblTB < dbleclat && dblTE > dbleclat1)
                                            {
                                                dblBJ = dbleclat - dblTB;
                                                dblECorrect = dblTE - dbleclat1;
                                                if (intMR == 0)
                                                {
                                                    intMR = 1;
                                                }
                                                if (intMR > 2)
                                                {
                                                    if (intMR == 3)
                                                    {
                                                        // Rules 3 and 4 here test dbleclat1 + 3 × d1 > dblTE
                                                        // for the end margin before falling back to the
                                                        // before-and-after comparison; rule 5 uses the same
                                                        // direction.
                                                        if (dbleclat - 3 * dblSeasonTime > dblTB && dbleclat1 + 3 * d1 > dblTE)
                                                        {
                                                            intMR = 2;
                                                        }
                                                        else if (dblBJ > dblECorrect)
                                                        {
                                                            intMR = 1;
                                                        }
                                                        else
                                                        {
                                                            intMR = 2;
                                                        }
                                                    }
                                                    else if (intMR == 4)
                                                    {
                                                        if (dbleclat - 3 * dblSeasonTime > dblTB && dbleclat1 + 3 * d1 > dblTE)
                                                        {
                                                            intMR = 1;
                                                        }
                                                        else if (dblBJ < dblECorrect)
                                                        {
                                                            intMR = 2;
                                                        }
                                                        else
                                                        {
                                                            intMR = 1;
                                                        }
                                                    }
                                                    else if (intMR == 5)
                                                    {
                                                        if (arrDate[0] == "Gulik" || arrDate[0] == "Bhadra" || arrDate[0] == "Kaal" || arrDate[0] == "Roga" || arrDate[0] == "Dhumr")
                                                        {
                                                            intMR = (dbleclat - 3 * dblSeasonTime > dblTB && dbleclat1 + 3 * d1 > dblTE) ? 1 : 2;
                                                        }
                                                        else if (arrDate[0] == "Dhan" || arrDate[0] == "Mrutyu" || arrDate[0] == "Shiv" || arrDate[0] == "Agnee" || arrDate[0] == "Chal")
                                                        {
                                                            intMR = (dbleclat - 3 * dblBeginTimemo > dblTB && dbleclat1 + 3 * d2 > dblTE) ? 1 : 2;
                                                        }
                                                        else if (arrDate[0] == "Amrit" || arrDate[0].StartsWith("Aasan"))
                                                        {
                                                            intMR = (dbleclat - dblSeasonTime > dblTB && dbleclat1 + d1 > dblTE) ? 1 : 2;
                                                        }
                                                        else if (arrDate[0] == "Maangal" || arrDate[0].StartsWith("Ahuti"))
                                                        {
                                                            intMR = (dbleclat - dblBeginTimemo > dblTB && dbleclat1 + d2 > dblTE) ? 1 : 2;
                                                        }
                                                    }
                                                    else if (intMR == 6)
                                                    {
                                                        if (arrDate[0] == "Gulik" || arrDate[0] == "Bhadra" || arrDate[0] == "Kaal" || arrDate[0] == "Roga" || arrDate[0] == "Dhumr")
                                                        {
                                                            intMR = (dbleclat - 3 * dblSeasonTime < dblTB && dbleclat1 + 3 * d1 < dblTE) ? 2 : 1;
                                                        }
                                                        else if (arrDate[0] == "Dhan" || arrDate[0] == "Mrutyu" || arrDate[0] == "Shiv" || arrDate[0] == "Agnee" || arrDate[0] == "Chal")
                                                        {
                                                            intMR = (dbleclat - 3 * dblBeginTimemo < dblTB && dbleclat1 + 3 * d2 < dblTE) ? 2 : 1;
                                                        }
                                                        else if (arrDate[0] == "Amrit" || arrDate[0].StartsWith("Aasan"))
                                                        {
                                                            intMR = (dbleclat - dblSeasonTime < dblTB && dbleclat1 + d1 < dblTE) ? 2 : 1;
                                                        }
                                                        else if (arrDate[0] == "Maangal" || arrDate[0].StartsWith("Ahuti"))
                                                        {
                                                            intMR = (dbleclat - dblBeginTimemo < dblTB && dbleclat1 + d2 < dblTE) ? 2 : 1;
                                                        }
                                                    }
                                                }

                                                // The weekday test is applied to the day after both
                                                // shifts, the one that would be reported.
                                                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                fromDateST = fromDateST.AddDays(intMR - 1);
                                                fromDateST = fromDateST.AddDays(intCount);
                                                if (fromDateST.DayOfWeek == sunday)
                                                {
                                                    _DateDataS.Day = fromDateST.Day;
                                                    _DateDataS.Month = fromDateST.Month;
                                                    _DateDataS.Year = fromDateST.Year;
                                                    if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                                    {
                                                        d = _DateDataS.DateToStr();
                                                        strDate.Add(i, d);
                                                        i = i + 1;
                                                    }
                                                }

                                                blnMatched = true;
                                                break;
                                            }

                                            if (!(dblTB > dbleclat) || !(dblTE > dbleclat1))
                                            {
                                                break;
                                            }

                                            fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                            fromDateST = fromDateST.AddDays(1);
                                            _DateDataS.Day = fromDateST.Day;
                                            _DateDataS.Month = fromDateST.Month;
                                            _DateDataS.Year = fromDateST.Year;
                                        }

                                        // Span wholly inside the stopping day's window: shifted by
                                        // intEndPaksha - 1 and intCount and kept only on the
                                        // chosen weekday.
                                        if (!blnMatched && dblTB > dbleclat && dblTE < dbleclat1)
                                        {
                                            if (intEndPaksha == 0)
                                            {
                                                intEndPaksha = 1;
                                            }

                                            fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                            fromDateST = fromDateST.AddDays(intEndPaksha - 1);
                                            fromDateST = fromDateST.AddDays(intCount);
                                            if (fromDateST.DayOfWeek == sunday)
                                            {
                                                _DateDataS.Day = fromDateST.Day;
                                                _DateDataS.Month = fromDateST.Month;
                                                _DateDataS.Year = fromDateST.Year;
                                                if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                                {
                                                    d = _DateDataS.DateToStr();
                                                    strDate.Add(i, d);
                                                    i = i + 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            FesCal();
                        }
                        break;

                    #endregion masik-Specific Auspicious wise

                    #region Parv Days

                    // Category 5 finds the first occurrence of a lunar day after a fixed civil
                    // date and then moves it to a set weekday of the same week.
                    case 5:

                        // _DateDataFound starts as the default DtType with Day, Month and Year at
                        // zero; a non-zero field later means a qualifying day was found.
                        _DateDataFound = default(DtType);
                        // intEndTid defaults to 14 here and is replaced by item 1 of tithi1 when
                        // given; item 2 is the target weekday number and item 3 an extra day
                        // count.
                        intEndTid = 14;
                        arrDate = new string[] { string.Empty };
                        intCount = 0;
                        intMR = 0;
                        intEndPaksha = 0;

                        strSQL = "SELECT tithi,name,tithi1,masik,TR FROM tblFesAyanamsa WHERE fkFestivalID =  " + eventID + " AND status = 'T' AND fkCalendarType = 1";
                        dt.Rows.Clear();
                        dt = DBModule.GetDataTable(strSQL, GlobalFunction.ConnectionStringNagpur, true);
                        intOffset = 0;
                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi"].ToString();
                            arrNakshatr = strSplitdata.Split(new string[] { "#" }, StringSplitOptions.None);
                            FesCal(arrNakshatr[2], arrNakshatr[3], arrNakshatr[4]);
                        }

                        if (dt.Rows[0]["tithi1"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi1"].ToString();
                            arrDate = strSplitdata.Split(new char[] { ',' });
                        }

                        // Unlike the other categories these items are read once, before the day
                        // loop, and converted whenever present.
                        if (arrDate.Length > 1)
                        {
                            intEndTid = Convert.ToInt32(arrDate[1]);
                        }
                        if (arrDate.Length > 2)
                        {
                            intDayOfWeek = Convert.ToInt32(arrDate[2]);
                        }
                        if (arrDate.Length > 3)
                        {
                            intCount = Convert.ToInt32(arrDate[3]);
                        }

                        // eventVal is read as month and day, moved to the next year when it falls
                        // before piday: with piday 2024-06-15, 1105 stays 2024-11-05 while 310
                        // becomes 2025-03-10.
                        _DateDataS.Month = Convert.ToInt32(Math.Floor(eventVal / 100));
                        _DateDataS.Day = Convert.ToInt32(eventVal % 100);
                        _DateDataS.Year = piday.Year;
                        fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                        if (toDate.CompareTo(fromDateST) > 0)
                        {
                            _DateDataS.Year = piday.Year + 1;
                        }

                        // The search starts at that day's sunrise: the first query only checks
                        // that some row ends after it, the second takes rows of lunar day
                        // intEndTid that end after it, and only their first run is used.
                        dblSunRise = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                        rowNext = DTBinaryFile.Select("dblDTit > " + dblSunRise, "id ASC");
                        if (rowNext.Length > 0)
                        {
                            rowNext = DTBinaryFile.Select("tithi = " + intEndTid + " AND dblDTit > " + dblSunRise, "id ASC");
                            if (rowNext.Length > 0)
                            {
                                // Begin and end of that first run are read as in the other
                                // categories; a missing row returns the count so far.
                                intTidTemp = Convert.ToInt32(rowNext[0]["id"]) - 1;
                                row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                if (row1.Length > 0)
                                {
                                    dblTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                }
                                else
                                {
                                    return i;
                                }

                                _DateDataS.NumToDateType(dblTB);
                                intE = 0;
                                for (int k = 0; k < rowNext.Length; k++)
                                {
                                    if (Convert.ToInt32(rowNext[k]["id"]) != intTidTemp + 1 + k)
                                    {
                                        break;
                                    }

                                    intE = k;
                                }

                                intTidTemp = Convert.ToInt32(rowNext[intE]["id"]);
                                row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                if (row1.Length > 0)
                                {
                                    dblTE = Convert.ToDouble(row1[0]["dblDTit"]);
                                }
                                else
                                {
                                    return i;
                                }

                                blnMatched = false;
                                // Day walk from the day of the run's begin time.
                                while (true)
                                {
                                    if (arrDate.Length > 0 && arrDate[0] != string.Empty)
                                    {
                                        dblSunRise = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                        dblSuBegin = dblSunRise;
                                        dblSuBeginR = objAstro.SunRise(dblSunRise + 1.5);
                                        dblSun = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                                        dblSuEnd = dblSun;
                                        dblSuEndR = objAstro.SunSet(dblSun + 1);
                                        dblSeasonTime = (objAstro.TimeNum(dblSuEnd) - objAstro.TimeNum(dblSuBegin)) / 15 / 24;
                                        dblBeginTimemo = (objAstro.TimeNum(dblSuBegin) - objAstro.TimeNum(dblSuEnd) + 24) / 15 / 24;
                                        d1 = (objAstro.TimeNum(dblSuEndR) - objAstro.TimeNum(dblSuBeginR)) / 15 / 24;
                                        d2 = (objAstro.TimeNum(dblSuBeginR) - objAstro.TimeNum(dblSuEndR) + 24) / 15 / 24;
                                        dbleclat = dblSunRise;

                                        if (arrDate[0] == "Shubhrisaat")
                                        {
                                            dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                                        }
                                        else if (arrDate[0] == "Amrutsaat")
                                        {
                                            // As in category 3, Amrutsaat keeps the start at
                                            // sunrise.
                                            dbleclat1 = objAstro.SunSet(dbleclat + 1);
                                        }
                                        else if (arrDate[0] == "Abhijit")
                                        {
                                            dbleclat = dblSunRise + 0.5 - Timezone.NumToHours(dblSunRise) / 24;
                                            dbleclat1 = dbleclat + 1;
                                        }
                                        else if (arrDate[0] == "Brahmi")
                                        {
                                            dbleclat = dblSunRise + 1 - Timezone.NumToHours(dblSunRise) / 24;
                                            dbleclat1 = dbleclat + 1;
                                        }
                                        else if (arrDate[0] == "Rahu Kalam")
                                        {
                                            TimezoneTemp = objAstro.MoonRise(_DateDataS);
                                            dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                            _DateDataTST.NumToDateType(dbleclat + 1);
                                            TimezoneTemp = objAstro.MoonRise(_DateDataTST);
                                            dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                        }
                                        else if (arrDate[0] == "Yam Ganda")
                                        {
                                            TimezoneTemp = objAstro.MoonSet(_DateDataS);
                                            dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                            _DateDataTST.NumToDateType(dbleclat + 1);
                                            TimezoneTemp = objAstro.MoonSet(_DateDataTST);
                                            dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                        }
                                        else if (arrDate[0] == "Gulik")
                                        {
                                            dbleclat = dblSuBegin + 3 * dblSeasonTime;
                                            dbleclat1 = dblSuBeginR;
                                        }
                                        else if (arrDate[0] == "Bhadra")
                                        {
                                            dbleclat = dblSuBegin + 6 * dblSeasonTime;
                                            dbleclat1 = dblSuBeginR + 3 * d1;
                                        }
                                        else if (arrDate[0] == "Kaal")
                                        {
                                            dbleclat = dblSuBegin + 9 * dblSeasonTime;
                                            dbleclat1 = dblSuBeginR + 6 * d1;
                                        }
                                        else if (arrDate[0] == "Roga")
                                        {
                                            dbleclat = dblSuBegin + 12 * dblSeasonTime;
                                            dbleclat1 = dblSuBeginR + 9 * d1;
                                        }
                                        else if (arrDate[0] == "Dhumr")
                                        {
                                            dbleclat = dblSuBegin + 15 * dblSeasonTime;
                                            dbleclat1 = dblSuBeginR + 12 * d1;
                                        }
                                        else if (arrDate[0] == "Dhan")
                                        {
                                            dbleclat = dblSuEnd + 3 * dblBeginTimemo;
                                            dbleclat1 = dblSuEndR;
                                        }
                                        else if (arrDate[0] == "Mrutyu")
                                        {
                                            dbleclat = dblSuEnd + 6 * dblBeginTimemo;
                                            dbleclat1 = dblSuEndR + 3 * d2;
                                        }
                                        else if (arrDate[0] == "Shiv")
                                        {
                                            dbleclat = dblSuEnd + 9 * dblBeginTimemo;
                                            dbleclat1 = dblSuEndR + 6 * d2;
                                        }
                                        else if (arrDate[0] == "Agnee")
                                        {
                                            dbleclat = dblSuEnd + 12 * dblBeginTimemo;
                                            dbleclat1 = dblSuEndR + 9 * d2;
                                        }
                                        else if (arrDate[0] == "Chal")
                                        {
                                            dbleclat = dblSuEnd + 15 * dblBeginTimemo;
                                            dbleclat1 = dblSuEndR + 12 * d2;
                                        }
                                        else if (arrDate[0] == "Amrit")
                                        {
                                            dbleclat = dblSuBegin + 8 * dblSeasonTime;
                                            dbleclat1 = dblSuBeginR + 7 * d1;
                                        }
                                        else if (arrDate[0] == "Maangal")
                                        {
                                            dbleclat = dblSuEnd + 8 * dblBeginTimemo;
                                            dbleclat1 = dblSuEndR + 7 * d2;
                                        }
                                        else if (arrDate[0].IndexOf('+') != -1)
                                        {
                                            if (!arrDate[0].EndsWith("Auspicious"))
                                            {
                                                strSplitdata = arrDate[0];
                                                strArray = strSplitdata.Split(new char[] { '+' });
                                                dbleclat = dblSunRise + (Convert.ToDouble(strArray[1]) * 0.4) / 24;
                                                dbleclat1 = dbleclat + 1;
                                            }
                                            else if (arrDate[0].StartsWith("Aasan"))
                                            {
                                                strSplitdata = arrDate[0];
                                                strArray = strSplitdata.Split(new char[] { '+' });
                                                strtime = strArray[1];
                                                strArray = strtime.Split(new char[] { ' ' });
                                                dbleclat = dblSuBegin + (Convert.ToDouble(strArray[0]) * dblSeasonTime);
                                                dbleclat1 = dblSuBeginR + (Convert.ToDouble(strArray[0]) * d1);
                                            }
                                            else if (arrDate[0].StartsWith("Ahuti"))
                                            {
                                                strSplitdata = arrDate[0];
                                                strArray = strSplitdata.Split(new char[] { '+' });
                                                strtime = strArray[1];
                                                strArray = strtime.Split(new char[] { ' ' });
                                                dbleclat = dblSuEnd + (Convert.ToDouble(strArray[0]) * dblBeginTimemo);
                                                dbleclat1 = dblSuEndR + (Convert.ToDouble(strArray[0]) * d2);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A blank kind gives sunrise to the sunrise looked up 1.5
                                        // days on.
                                        dbleclat = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                        dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                                    }

                                    // Both before-window cases count alike here: a span that
                                    // started before the window opens takes the candidate day,
                                    // whatever its end. The day is stored only if it lies in the
                                    // window; nothing is added yet.
                                    if ((dblTB < dbleclat && dblTE < dbleclat1) || (dblTB < dbleclat && dblTE > dbleclat1))
                                    {
                                        fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                        if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                        {
                                            _DateDataFound = _DateDataS;
                                        }

                                        blnMatched = true;
                                        break;
                                    }

                                    if (!(dblTB > dbleclat) || !(dblTE > dbleclat1))
                                    {
                                        break;
                                    }

                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                    fromDateST = fromDateST.AddDays(1);
                                    _DateDataS.Day = fromDateST.Day;
                                    _DateDataS.Month = fromDateST.Month;
                                    _DateDataS.Year = fromDateST.Year;
                                }

                                // A span wholly inside the stopping day's window also takes that
                                // day.
                                if (!blnMatched && dblTB > dbleclat && dblTE < dbleclat1)
                                {
                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                    if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                    {
                                        _DateDataFound = _DateDataS;
                                    }
                                }

                                // Proceeds only when some day was stored in _DateDataFound.
                                if (_DateDataFound.Day != 0 || _DateDataFound.Month != 0 || _DateDataFound.Year != 0)
                                {
                                    fromDateST = new DateTime(_DateDataFound.Year, _DateDataFound.Month, _DateDataFound.Day);
                                    intOffset = 0;
                                    // The offset is intDayOfWeek minus the day's number, Sunday 0
                                    // to Saturday 6, so the day moves to weekday intDayOfWeek of
                                    // its own Sunday-to-Saturday week. For Thursday 2025-03-13,
                                    // intDayOfWeek 0 gives -4, Sunday 2025-03-09; intDayOfWeek 6
                                    // gives +2, Saturday 2025-03-15.
                                    if (fromDateST.DayOfWeek == DayOfWeek.Monday)
                                    {
                                        intOffset = intDayOfWeek - 1;
                                    }
                                    if (fromDateST.DayOfWeek == DayOfWeek.Tuesday)
                                    {
                                        intOffset = intDayOfWeek - 2;
                                    }
                                    if (fromDateST.DayOfWeek == DayOfWeek.Wednesday)
                                    {
                                        intOffset = intDayOfWeek - 3;
                                    }
                                    if (fromDateST.DayOfWeek == DayOfWeek.Thursday)
                                    {
                                        intOffset = intDayOfWeek - 4;
                                    }
                                    if (fromDateST.DayOfWeek == DayOfWeek.Friday)
                                    {
                                        intOffset = intDayOfWeek - 5;
                                    }
                                    if (fromDateST.DayOfWeek == DayOfWeek.Saturday)
                                    {
                                        intOffset = intDayOfWeek - 6;
                                    }
                                    if (fromDateST.DayOfWeek == DayOfWeek.Sunday)
                                    {
                                        intOffset = intDayOfWeek;
                                    }

                                    // intCount is added after the weekday move.
                                    fromDateST = fromDateST.AddDays(intOffset);
                                    fromDateST = fromDateST.AddDays(intCount);
                                    _DateDataS.Day = fromDateST.Day;
                                    _DateDataS.Month = fromDateST.Month;
                                    _DateDataS.Year = fromDateST.Year;
                                    // Both the stored day and the final day must lie in the window
                                    // for an entry.
                                    if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                    {
                                        d = _DateDataS.DateToStr();
                                        strDate.Add(i, d);
                                        i = i + 1;
                                    }
                                }
                            }
                        }

                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            FesCal();
                        }
                        break;

                    #endregion Parv Days

                    #region Masik Parv Kalam

                    // Category 6 reports one day per call, fixed from the time GetMonthEnd gives
                    // for the window under an ayanamsa chosen in tithi1.
                    case 6:

                        // The candidate day starts at piday; it is replaced once Time1 is known.
                        _DateDataS.Day = toDate.Day;
                        _DateDataS.Month = toDate.Month;
                        _DateDataS.Year = toDate.Year;

                        arrDate = new string[] { string.Empty };
                        intCount = 0;
                        cAyanamsaOption = 'L';
                        // The global ayanamsa choice is saved here because this branch changes it
                        // for GetMonthEnd. It is put back after the branch, also when an
                        // exception leaves it.
                        intAyanamsa = GlobalFunction.OptAyanamsaIndex;

                        strSQL = "SELECT tithi,name,tithi1,masik,TR FROM tblFesAyanamsa WHERE fkFestivalID =  " + eventID + " AND status = 'T' AND fkCalendarType = 1";
                        dt.Rows.Clear();
                        dt = DBModule.GetDataTable(strSQL, GlobalFunction.ConnectionStringNagpur, true);

                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi"].ToString();
                            arrNakshatr = strSplitdata.Split(new string[] { "#" }, StringSplitOptions.None);
                            FesCal(arrNakshatr[2], arrNakshatr[3], arrNakshatr[4]);
                        }

                        if (dt.Rows[0]["tithi1"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi1"].ToString();
                            arrDate = strSplitdata.Split(new char[] { ',' });
                        }

                        // Only items 3 and 4 are read: item 3 into intCount, item 4 as a single
                        // character for the ayanamsa, 'L' when absent. Convert.ToChar throws
                        // unless the item is exactly one character long.
                        if (arrDate.Length > 0 && arrDate[0] != string.Empty)
                        {
                            if (arrDate.Length > 3 && arrDate[3] != string.Empty)
                            {
                                intCount = Convert.ToInt32(arrDate[3]);
                            }

                            if (arrDate.Length > 4 && arrDate[4] != string.Empty)
                            {
                                cAyanamsaOption = Convert.ToChar(arrDate[4]);
                            }
                        }

                        // The global ayanamsa index and name are set from that character before
                        // GetMonthEnd is called; the finally block below puts them back whether or
                        // not an exception leaves the try.
                        GlobalFunction.OptAyanamsaIndex = Convert.ToByte(objAstro.GetAyanamsaIndex(cAyanamsaOption));
                        GlobalFunction.OptAyanamsaName = cAyanamsaOption;
                        try
                        {
                        // Time1 is the value GetMonthEnd returns for the window bounds and the
                        // masik flag, used as a day number; the candidate day is the day of the
                        // sunrise SunRise gives for it.
                        Time1 = Convert.ToDouble(GetMonthEnd(toDate, toDatePN, Convert.ToInt32(dt.Rows[0]["masik"])));

                        dblSunRise = objAstro.SunRise(Time1);
                        _DateDataS.NumToDateType(dblSunRise);

                        // The window is built once, for the candidate day only; there is no day
                        // walk in this category.
                        if (arrDate.Length > 0 && arrDate[0] != string.Empty)
                        {
                            dblSunRise = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                            dblSuBegin = dblSunRise;
                            dblSuBeginR = objAstro.SunRise(dblSunRise + 1.5);
                            dblSun = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                            dblSuEnd = dblSun;
                            dblSuEndR = objAstro.SunSet(dblSun + 1);
                            dblSeasonTime = (objAstro.TimeNum(dblSuEnd) - objAstro.TimeNum(dblSuBegin)) / 15 / 24;
                            dblBeginTimemo = (objAstro.TimeNum(dblSuBegin) - objAstro.TimeNum(dblSuEnd) + 24) / 15 / 24;
                            d1 = (objAstro.TimeNum(dblSuEndR) - objAstro.TimeNum(dblSuBeginR)) / 15 / 24;
                            d2 = (objAstro.TimeNum(dblSuBeginR) - objAstro.TimeNum(dblSuEndR) + 24) / 15 / 24;
                            dbleclat = dblSunRise;

                            if (arrDate[0] == "Shubhrisaat")
                            {
                                dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                            }
                            else if (arrDate[0] == "Amrutsaat")
                            {
                                dbleclat1 = objAstro.SunSet(dbleclat + 1);
                            }
                            else if (arrDate[0] == "Abhijit")
                            {
                                dbleclat = dblSunRise + 0.5 - Timezone.NumToHours(dblSunRise) / 24;
                                dbleclat1 = dbleclat + 1;
                            }
                            else if (arrDate[0] == "Brahmi")
                            {
                                dbleclat = dblSunRise + 1 - Timezone.NumToHours(dblSunRise) / 24;
                                dbleclat1 = dbleclat + 1;
                            }
                            else if (arrDate[0] == "Rahu Kalam")
                            {
                                TimezoneTemp = objAstro.MoonRise(_DateDataS);
                                dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                _DateDataTST.NumToDateType(dbleclat + 1);
                                TimezoneTemp = objAstro.MoonRise(_DateDataTST);
                                dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                            }
                            else if (arrDate[0] == "Yam Ganda")
                            {
                                TimezoneTemp = objAstro.MoonSet(_DateDataS);
                                dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                _DateDataTST.NumToDateType(dbleclat + 1);
                                TimezoneTemp = objAstro.MoonSet(_DateDataTST);
                                dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                            }
                            else if (arrDate[0] == "SunriseNext")
                            {
                                // SunriseNext sets only the start, to the sunrise looked up 1.5
                                // days after the day's sunrise; only the start is compared below.
                                dbleclat = objAstro.SunRise(dblSunRise + 1.5);
                            }
                            else if (arrDate[0] == "Gulik")
                            {
                                dbleclat = dblSuBegin + 3 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR;
                            }
                            else if (arrDate[0] == "Bhadra")
                            {
                                dbleclat = dblSuBegin + 6 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR + 3 * d1;
                            }
                            else if (arrDate[0] == "Kaal")
                            {
                                dbleclat = dblSuBegin + 9 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR + 6 * d1;
                            }
                            else if (arrDate[0] == "Roga")
                            {
                                dbleclat = dblSuBegin + 12 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR + 9 * d1;
                            }
                            else if (arrDate[0] == "Dhumr")
                            {
                                dbleclat = dblSuBegin + 15 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR + 12 * d1;
                            }
                            else if (arrDate[0] == "Dhan")
                            {
                                dbleclat = dblSuEnd + 3 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR;
                            }
                            else if (arrDate[0] == "Mrutyu")
                            {
                                dbleclat = dblSuEnd + 6 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR + 3 * d2;
                            }
                            else if (arrDate[0] == "Shiv")
                            {
                                dbleclat = dblSuEnd + 9 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR + 6 * d2;
                            }
                            else if (arrDate[0] == "Agnee")
                            {
                                dbleclat = dblSuEnd + 12 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR + 9 * d2;
                            }
                            else if (arrDate[0] == "Chal")
                            {
                                dbleclat = dblSuEnd + 15 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR + 12 * d2;
                            }
                            else if (arrDate[0] == "Amrit")
                            {
                                dbleclat = dblSuBegin + 8 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR + 7 * d1;
                            }
                            else if (arrDate[0] == "Maangal")
                            {
                                dbleclat = dblSuEnd + 8 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR + 7 * d2;
                            }
                            else if (arrDate[0].IndexOf('+') != -1)
                            {
                                if (!arrDate[0].EndsWith("Auspicious"))
                                {
                                    strSplitdata = arrDate[0];
                                    strArray = strSplitdata.Split(new char[] { '+' });
                                    dbleclat = dblSunRise + (Convert.ToDouble(strArray[1]) * 0.4) / 24;
                                    dbleclat1 = dbleclat + 1;
                                }
                                else if (arrDate[0].StartsWith("Aasan"))
                                {
                                    strSplitdata = arrDate[0];
                                    strArray = strSplitdata.Split(new char[] { '+' });
                                    strtime = strArray[1];
                                    strArray = strtime.Split(new char[] { ' ' });
                                    dbleclat = dblSuBegin + (Convert.ToDouble(strArray[0]) * dblSeasonTime);
                                    dbleclat1 = dblSuBeginR + (Convert.ToDouble(strArray[0]) * d1);
                                }
                                else if (arrDate[0].StartsWith("Ahuti"))
                                {
                                    strSplitdata = arrDate[0];
                                    strArray = strSplitdata.Split(new char[] { '+' });
                                    strtime = strArray[1];
                                    strArray = strtime.Split(new char[] { ' ' });
                                    dbleclat = dblSuEnd + (Convert.ToDouble(strArray[0]) * dblBeginTimemo);
                                    dbleclat1 = dblSuEndR + (Convert.ToDouble(strArray[0]) * d2);
                                }
                            }
                        }
                        else
                        {
                            // A blank kind starts the window at the day's sunrise.
                            dbleclat = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                            dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                        }

                        // Only the window start is compared with Time1: if it comes after Time1
                        // the candidate day is kept, else the next day is taken, and intCount is
                        // added either way. For Time1 = 200.30 and a sunrise start of 200.26, the
                        // next day is taken.
                        if (dbleclat > Time1)
                        {
                            fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                            fromDateST = fromDateST.AddDays(intCount);
                            _DateDataS.Day = fromDateST.Day;
                            _DateDataS.Month = fromDateST.Month;
                            _DateDataS.Year = fromDateST.Year;

                            if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                            {
                                d = _DateDataS.DateToStr();
                                strDate.Add(i, d);
                                i = i + 1;
                            }
                        }
                        else
                        {
                            fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                            fromDateST = fromDateST.AddDays(1);
                            fromDateST = fromDateST.AddDays(intCount);
                            _DateDataS.Day = fromDateST.Day;
                            _DateDataS.Month = fromDateST.Month;
                            _DateDataS.Year = fromDateST.Year;

                            if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                            {
                                d = _DateDataS.DateToStr();
                                strDate.Add(i, d);
                                i = i + 1;
                            }
                        }

                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            FesCal();
                        }

                        }
                        finally
                        {
                        // The index comes back from the value saved before the change, and the
                        // name is derived from it through GetAyanamsaChar rather than restored
                        // from a saved name.
                        GlobalFunction.OptAyanamsaIndex = Convert.ToByte(intAyanamsa);
                        GlobalFunction.OptAyanamsaName = Astronomy.GetAyanamsaChar(GlobalFunction.OptAyanamsaIndex);
                        }
                        break;

                    #endregion Masik Parv Kalam

                    #region nakshatra

                    // Category 7 works from transits rather than DTBinaryFile runs and always
                    // reports the day it reaches.
                    case 7:

                        intCount1 = 0;
                        arrDate = new string[] { string.Empty };
                        arrNakshatr = new string[] { string.Empty };
                        intCount = 0;
                        intMR = 0;
                        intEndPaksha = 0;
                        dblTarget = 0;
                        intLunation = 0;

                        strSQL = "SELECT tithi,name,tithi1,masik,TR FROM tblFesAyanamsa WHERE fkFestivalID =  " + eventID + " AND status = 'T' AND fkCalendarType = 1";
                        dt.Rows.Clear();
                        dt = DBModule.GetDataTable(strSQL, GlobalFunction.ConnectionStringNagpur, true);

                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi"].ToString();
                            arrNakshatr = strSplitdata.Split(new string[] { "#" }, StringSplitOptions.None);
                            FesCal(arrNakshatr[2], arrNakshatr[3], arrNakshatr[4]);
                        }

                        if (dt.Rows[0]["tithi1"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi1"].ToString();
                            arrDate = strSplitdata.Split(new char[] { ',' });
                        }

                        if (Convert.ToInt32(dt.Rows[0]["TR"]) == 1)
                        {
                            intCount1 = 1;
                        }

                        row = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " AND tithi = " + intEndTid, "id ASC");

                        if (Convert.ToInt32(dt.Rows[0]["TR"]) == 1)
                        {
                            intCount1 = 1;
                        }

                        dblTarget = 8;
                        intMR = 0;
                        intEndPaksha = 0;
                        intCount = 0;
                        // CalculateTransit with target 8 and arguments 3 and 1, started at piday's
                        // day number, gives dblTB; its day becomes the first candidate.
                        dblDays = objAstro.Days(piday, Timezone);
                        dblTB = CalculateTransit(dblDays, dblTarget, 3, 1);
                        dblDays = dblTB;
                        _DateDataS.NumToDateType(dblTB);

                        dblSunRise = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                        dblSuBegin = dblSunRise;
                        dblSuBeginR = objAstro.SunRise(dblSunRise + 1.5);
                        dblSun = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                        dblSuEnd = dblSun;
                        dblSuEndR = objAstro.SunSet(dblSun + 1);
                        dblSeasonTime = (objAstro.TimeNum(dblSuEnd) - objAstro.TimeNum(dblSuBegin)) / 15 / 24;
                        dblBeginTimemo = (objAstro.TimeNum(dblSuBegin) - objAstro.TimeNum(dblSuEnd) + 24) / 15 / 24;
                        d1 = (objAstro.TimeNum(dblSuEndR) - objAstro.TimeNum(dblSuBeginR)) / 15 / 24;
                        d2 = (objAstro.TimeNum(dblSuBeginR) - objAstro.TimeNum(dblSuEndR) + 24) / 15 / 24;
                        dbleclat = dblSunRise;

                        if (arrDate.Length > 0 && arrDate[0] != string.Empty)
                        {
                            if (arrDate[0] == "Shubhrisaat")
                            {
                                dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                            }
                            else if (arrDate[0] == "Amrutsaat")
                            {
                                dbleclat = dblSuEnd;
                                dbleclat1 = objAstro.SunSet(dbleclat + 1);
                            }
                            else if (arrDate[0] == "Abhijit")
                            {
                                dbleclat = dblSunRise + 0.5 - Timezone.NumToHours(dblSunRise) / 24;
                                dbleclat1 = dbleclat + 1;
                            }
                            else if (arrDate[0] == "Brahmi")
                            {
                                dbleclat = dblSunRise + 1 - Timezone.NumToHours(dblSunRise) / 24;
                                dbleclat1 = dbleclat + 1;
                            }
                            else if (arrDate[0] == "Rahu Kalam")
                            {
                                TimezoneTemp = objAstro.MoonRise(_DateDataS);
                                dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                _DateDataTST.NumToDateType(dbleclat + 1);
                                TimezoneTemp = objAstro.MoonRise(_DateDataTST);
                                dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                            }
                            else if (arrDate[0] == "Yam Ganda")
                            {
                                TimezoneTemp = objAstro.MoonSet(_DateDataS);
                                dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                _DateDataTST.NumToDateType(dbleclat + 1);
                                TimezoneTemp = objAstro.MoonSet(_DateDataTST);
                                dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                            }
                            else if (arrDate[0] == "Gulik")
                            {
                                dbleclat = dblSuBegin + 3 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR;
                            }
                            else if (arrDate[0] == "Bhadra")
                            {
                                dbleclat = dblSuBegin + 6 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR + 3 * d1;
                            }
                            else if (arrDate[0] == "Kaal")
                            {
                                dbleclat = dblSuBegin + 9 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR + 6 * d1;
                            }
                            else if (arrDate[0] == "Roga")
                            {
                                dbleclat = dblSuBegin + 12 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR + 9 * d1;
                            }
                            else if (arrDate[0] == "Dhumr")
                            {
                                dbleclat = dblSuBegin + 15 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR + 12 * d1;
                            }
                            else if (arrDate[0] == "Dhan")
                            {
                                dbleclat = dblSuEnd + 3 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR;
                            }
                            else if (arrDate[0] == "Mrutyu")
                            {
                                dbleclat = dblSuEnd + 6 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR + 3 * d2;
                            }
                            else if (arrDate[0] == "Shiv")
                            {
                                dbleclat = dblSuEnd + 9 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR + 6 * d2;
                            }
                            else if (arrDate[0] == "Agnee")
                            {
                                dbleclat = dblSuEnd + 12 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR + 9 * d2;
                            }
                            else if (arrDate[0] == "Chal")
                            {
                                dbleclat = dblSuEnd + 15 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR + 12 * d2;
                            }
                            else if (arrDate[0] == "Amrit")
                            {
                                dbleclat = dblSuBegin + 8 * dblSeasonTime;
                                dbleclat1 = dblSuBeginR + 7 * d1;
                            }
                            else if (arrDate[0] == "Maangal")
                            {
                                dbleclat = dblSuEnd + 8 * dblBeginTimemo;
                                dbleclat1 = dblSuEndR + 7 * d2;
                            }
                            else if (arrDate[0].IndexOf('+') != -1)
                            {
                                if (!arrDate[0].EndsWith("Auspicious"))
                                {
                                    strSplitdata = arrDate[0];
                                    strArray = strSplitdata.Split(new char[] { '+' });
                                    dbleclat = dblSunRise + (Convert.ToDouble(strArray[1]) * 0.4) / 24;
                                    dbleclat1 = dbleclat + 1;
                                }
                                else if (arrDate[0].StartsWith("Aasan"))
                                {
                                    strSplitdata = arrDate[0];
                                    strArray = strSplitdata.Split(new char[] { '+' });
                                    strtime = strArray[1];
                                    strArray = strtime.Split(new char[] { ' ' });
                                    dbleclat = dblSuBegin + (Convert.ToDouble(strArray[0]) * dblSeasonTime);
                                    dbleclat1 = dblSuBeginR + (Convert.ToDouble(strArray[0]) * d1);
                                }
                                else if (arrDate[0].StartsWith("Ahuti"))
                                {
                                    strSplitdata = arrDate[0];
                                    strArray = strSplitdata.Split(new char[] { '+' });
                                    strtime = strArray[1];
                                    strArray = strtime.Split(new char[] { ' ' });
                                    dbleclat = dblSuEnd + (Convert.ToDouble(strArray[0]) * dblBeginTimemo);
                                    dbleclat1 = dblSuEndR + (Convert.ToDouble(strArray[0]) * d2);
                                }
                            }
                        }
                        else
                        {
                            dbleclat = dblSunRise;
                            dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                        }

                        if (arrDate.Length >= 2 && arrDate[1] != string.Empty)
                        {
                            intMR = Convert.ToInt32(arrDate[1]);
                        }
                        if (arrDate.Length >= 3 && arrDate[2] != string.Empty)
                        {
                            intEndPaksha = Convert.ToInt32(arrDate[2]);
                        }
                        if (arrDate.Length >= 4 && arrDate[3] != string.Empty)
                        {
                            intCount = Convert.ToInt32(arrDate[3]);
                        }

                        // A month step is estimated from the candidate day's number: intLunation
                        // is days / 29.531 rounded plus 9 plus 17040, and intMonthIndex is
                        // intLunation mod 12 plus 1. If days / 29.531 is 100.4, that is 100 + 9 +
                        // 17040 = 17149 and index 17149 mod 12 + 1 = 2. Convert.ToInt32 rounds a
                        // .5 to the nearest even integer.
                        dblDays = objAstro.Days(_DateDataS, Timezone);
                        intLunation = Convert.ToInt32(dblDays / 29.531) + 9 + 17040;
                        intMonthIndex = Convert.ToInt32(Astronomy.Modulo(intLunation, 12)) + 1;
                        // The start moves ahead by whole steps of 29.531 days towards month
                        // intTid, one step less, plus 10 days: for intTid 5 and index 2, (3 − 1) ×
                        // 29.531 + 10 = 69.062 days. The transit search with target 8 then runs
                        // again from there.
                        dblDays = dblDays + (Astronomy.Modulo(intTid - intMonthIndex, 12) - 1) * 29.531 + 10;
                        dblTB = CalculateTransit(dblDays, dblTarget, 3, 1);
                        _DateDataS.NumToDateType(dblTB);
                        dblSuEnd = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                        // A transit after the day's sunset counts for the next civil day, whose
                        // sunset is then recomputed.
                        if (dblTB > dblSuEnd)
                        {
                            fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                            fromDateST = fromDateST.AddDays(1);
                            _DateDataS.Day = fromDateST.Day;
                            _DateDataS.Month = fromDateST.Month;
                            _DateDataS.Year = fromDateST.Year;
                            dblSuEnd = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                        }

                        // When the moonset value from MoonSetInDouble is less than 0.75 after the
                        // sunset as adjusted by CorrectTime, the date moves one more day.
                        dblMoonSet = objAstro.MoonSetInDouble(_DateDataS);
                        dblSuEnd = CorrectTime(ref dblSuEnd);
                        if (dblMoonSet - dblSuEnd < 0.75)
                        {
                            fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                            fromDateST = fromDateST.AddDays(1);
                            _DateDataS.Day = fromDateST.Day;
                            _DateDataS.Month = fromDateST.Month;
                            _DateDataS.Year = fromDateST.Year;
                        }

                        // intCount from item 3 shifts the result.
                        fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                        fromDateST = fromDateST.AddDays(intCount);
                        _DateDataS.Day = fromDateST.Day;
                        _DateDataS.Month = fromDateST.Month;
                        _DateDataS.Year = fromDateST.Year;

                        // Unlike the other categories the date is added without a window test, so
                        // this category adds exactly one entry unless an exception ends it first.
                        d = _DateDataS.DateToStr();
                        strDate.Add(i, d);
                        i = i + 1;

                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            FesCal();
                        }

                        break;

                    #endregion nakshatra

                    #region Akhatrij chapadiyo

                    // Category 8 runs the tithi search of category 2, without the named-kind
                    // checks, twice: once for eventVal's lunar day and once for a later one, and
                    // reports a day derived from both.
                    case 8:

                        // intLoop counts passes, fromDateS keeps the first pass's day, intday is
                        // intCount - 1, and blnSkipAdjust marks a result that needs no comparison
                        // of passes.
                        intCount1 = 0;
                        arrDate = new string[] { string.Empty };
                        arrNakshatr = new string[] { string.Empty };
                        intCount = 0;
                        intMR = 0;
                        intEndPaksha = 0;
                        intLoop = 0;
                        fromDateS = default(DateTime);
                        fromDateE = default(DateTime);
                        intday = 0;
                        blnSkipAdjust = false;

                        strSQL = "SELECT tithi,name,tithi1,masik,TR FROM tblFesAyanamsa WHERE fkFestivalID =  " + eventID + " AND status = 'T' AND fkCalendarType = 1";
                        dt.Rows.Clear();
                        dt = DBModule.GetDataTable(strSQL, GlobalFunction.ConnectionStringNagpur, true);

                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi"].ToString();
                            arrNakshatr = strSplitdata.Split(new string[] { "#" }, StringSplitOptions.None);
                            FesCal(arrNakshatr[2], arrNakshatr[3], arrNakshatr[4]);
                        }

                        if (dt.Rows[0]["tithi1"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi1"].ToString();
                            arrDate = strSplitdata.Split(new char[] { ',' });
                        }

                        // At most two passes: the first finds the day for intTid and intEndTid; if
                        // intCount is positive the lunar day moves intCount - 1 ahead and a second
                        // pass finds that day's date, and the two are compared after the loop.
                        while (true)
                        {
                            // The queries are rebuilt each pass because intTid and intEndTid may
                            // change between passes.
                            if (Convert.ToInt32(dt.Rows[0]["masik"]) == 1)
                            {
                                if (intEndTid < 16)
                                {
                                    row = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12 - 1) + " AND tithi = " + intEndTid, "id ASC");
                                }
                                else
                                {
                                    row = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " OR tithiMonth = " + (intTid + 12) + " AND tithi = " + intEndTid, "id ASC");
                                }
                            }
                            else
                            {
                                row = DTBinaryFile.Select("tithiMonth = " + (intTid - 1) + " AND tithi = " + intEndTid, "id ASC");
                            }

                            if (Convert.ToInt32(dt.Rows[0]["TR"]) == 1)
                            {
                                intCount1 = 1;
                            }

                            if (row.Length > 0)
                            {
                                // As in category 2, each run of consecutive rows is handled; with
                                // TR set every run is processed and the last one's day is what
                                // stays in _DateDataS, without TR only the first.
                                for (int i1 = 0; i1 < row.Length; i1++)
                                {
                                    intMR = 0;
                                    intEndPaksha = 0;
                                    intCount = 0;

                                    intTidTemp = Convert.ToInt32(row[i1]["id"]) - 1;
                                    row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                    if (row1.Length > 0)
                                    {
                                        dblTB = Convert.ToDouble(row1[0]["dblDTit"]);
                                        _DateDataS.NumToDateType(dblTB);

                                        intE = 0;
                                        intDTemp = 0;
                                        for (int j = i1; j < row.Length; j++)
                                        {
                                            intDTemp++;
                                            if (Convert.ToInt32(row[j]["id"]) != intTidTemp + intDTemp)
                                            {
                                                break;
                                            }

                                            intE = j;
                                        }

                                        intTidTemp = Convert.ToInt32(row[intE]["id"]);
                                        i1 = intE;
                                        row1 = DTBinaryFile.Select("id = " + intTidTemp);
                                        if (row1.Length > 0)
                                        {
                                            dblTE = Convert.ToDouble(row1[0]["dblDTit"]);

                                            blnMatched = false;
                                            while (true)
                                            {
                                                dblSunRise = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                                                dblSuBegin = dblSunRise;
                                                dblSuBeginR = objAstro.SunRise(dblSunRise + 1.5);
                                                dblSun = objAstro.SunSet(objAstro.Days(_DateDataS, Timezone));
                                                dblSuEnd = dblSun;
                                                dblSuEndR = objAstro.SunSet(dblSun + 1);
                                                dblSeasonTime = (objAstro.TimeNum(dblSuEnd) - objAstro.TimeNum(dblSuBegin)) / 15 / 24;
                                                dblBeginTimemo = (objAstro.TimeNum(dblSuBegin) - objAstro.TimeNum(dblSuEnd) + 24) / 15 / 24;
                                                d1 = (objAstro.TimeNum(dblSuEndR) - objAstro.TimeNum(dblSuBeginR)) / 15 / 24;
                                                d2 = (objAstro.TimeNum(dblSuBeginR) - objAstro.TimeNum(dblSuEndR) + 24) / 15 / 24;
                                                dbleclat = dblSunRise;

                                                if (arrDate.Length > 0 && arrDate[0] != string.Empty)
                                                {
                                                    if (arrDate[0] == "Shubhrisaat")
                                                    {
                                                        dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                                                    }
                                                    else if (arrDate[0] == "Amrutsaat")
                                                    {
                                                        dbleclat = dblSuEnd;
                                                        dbleclat1 = objAstro.SunSet(dbleclat + 1);
                                                    }
                                                    else if (arrDate[0] == "Abhijit")
                                                    {
                                                        dbleclat = dblSunRise + 0.5 - Timezone.NumToHours(dblSunRise) / 24;
                                                        dbleclat1 = dbleclat + 1;
                                                    }
                                                    else if (arrDate[0] == "Brahmi")
                                                    {
                                                        dbleclat = dblSunRise + 1 - Timezone.NumToHours(dblSunRise) / 24;
                                                        dbleclat1 = dbleclat + 1;
                                                    }
                                                    else if (arrDate[0] == "Rahu Kalam")
                                                    {
                                                        TimezoneTemp = objAstro.MoonRise(_DateDataS);
                                                        dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                                        _DateDataTST.NumToDateType(dbleclat + 1);
                                                        TimezoneTemp = objAstro.MoonRise(_DateDataTST);
                                                        dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                                    }
                                                    else if (arrDate[0] == "Yam Ganda")
                                                    {
                                                        TimezoneTemp = objAstro.MoonSet(_DateDataS);
                                                        dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                                        _DateDataTST.NumToDateType(dbleclat + 1);
                                                        TimezoneTemp = objAstro.MoonSet(_DateDataTST);
                                                        dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                                    }
                                                    else if (arrDate[0] == "Gulik")
                                                    {
                                                        dbleclat = dblSuBegin + 3 * dblSeasonTime;
                                                        dbleclat1 = dblSuBeginR;
                                                    }
                                                    else if (arrDate[0] == "Bhadra")
                                                    {
                                                        dbleclat = dblSuBegin + 6 * dblSeasonTime;
                                                        dbleclat1 = dblSuBeginR + 3 * d1;
                                                    }
                                                    else if (arrDate[0] == "Kaal")
                                                    {
                                                        dbleclat = dblSuBegin + 9 * dblSeasonTime;
                                                        dbleclat1 = dblSuBeginR + 6 * d1;
                                                    }
                                                    else if (arrDate[0] == "Roga")
                                                    {
                                                        dbleclat = dblSuBegin + 12 * dblSeasonTime;
                                                        dbleclat1 = dblSuBeginR + 9 * d1;
                                                    }
                                                    else if (arrDate[0] == "Dhumr")
                                                    {
                                                        dbleclat = dblSuBegin + 15 * dblSeasonTime;
                                                        dbleclat1 = dblSuBeginR + 12 * d1;
                                                    }
                                                    else if (arrDate[0] == "Dhan")
                                                    {
                                                        dbleclat = dblSuEnd + 3 * dblBeginTimemo;
                                                        dbleclat1 = dblSuEndR;
                                                    }
                                                    else if (arrDate[0] == "Mrutyu")
                                                    {
                                                        dbleclat = dblSuEnd + 6 * dblBeginTimemo;
                                                        dbleclat1 = dblSuEndR + 3 * d2;
                                                    }
                                                    else if (arrDate[0] == "Shiv")
                                                    {
                                                        dbleclat = dblSuEnd + 9 * dblBeginTimemo;
                                                        dbleclat1 = dblSuEndR + 6 * d2;
                                                    }
                                                    else if (arrDate[0] == "Agnee")
                                                    {
                                                        dbleclat = dblSuEnd + 12 * dblBeginTimemo;
                                                        dbleclat1 = dblSuEndR + 9 * d2;
                                                    }
                                                    else if (arrDate[0] == "Chal")
                                                    {
                                                        dbleclat = dblSuEnd + 15 * dblBeginTimemo;
                                                        dbleclat1 = dblSuEndR + 12 * d2;
                                                    }
                                                    else if (arrDate[0] == "Amrit")
                                                    {
                                                        dbleclat = dblSuBegin + 8 * dblSeasonTime;
                                                        dbleclat1 = dblSuBeginR + 7 * d1;
                                                    }
                                                    else if (arrDate[0] == "Maangal")
                                                    {
                                                        dbleclat = dblSuEnd + 8 * dblBeginTimemo;
                                                        dbleclat1 = dblSuEndR + 7 * d2;
                                                    }
                                                    else if (arrDate[0].IndexOf('+') != -1)
                                                    {
                                                        if (!arrDate[0].EndsWith("Auspicious"))
                                                        {
                                                            strSplitdata = arrDate[0];
                                                            strArray = strSplitdata.Split(new char[] { '+' });
                                                            dbleclat = dblSunRise + (Convert.ToDouble(strArray[1]) * 0.4) / 24;
                                                            dbleclat1 = dbleclat + 1;
                                                        }
                                                        else if (arrDate[0].StartsWith("Aasan"))
                                                        {
                                                            strSplitdata = arrDate[0];
                                                            strArray = strSplitdata.Split(new char[] { '+' });
                                                            strtime = strArray[1];
                                                            strArray = strtime.Split(new char[] { ' ' });
                                                            dbleclat = dblSuBegin + (Convert.ToDouble(strArray[0]) * dblSeasonTime);
                                                            dbleclat1 = dblSuBeginR + (Convert.ToDouble(strArray[0]) * d1);
                                                        }
                                                        else if (arrDate[0].StartsWith("Ahuti"))
                                                        {
                                                            strSplitdata = arrDate[0];
                                                            strArray = strSplitdata.Split(new char[] { '+' });
                                                            strtime = strArray[1];
                                                            strArray = strtime.Split(new char[] { ' ' });
                                                            dbleclat = dblSuEnd + (Convert.ToDouble(strArray[0]) * dblBeginTimemo);
                                                            dbleclat1 = dblSuEndR + (Convert.ToDouble(strArray[0]) * d2);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    dbleclat = dblSunRise;
                                                    dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                                                }

                                                if (arrDate.Length >= 2 && arrDate[1] != string.Empty)
                                                {
                                                    intMR = Convert.ToInt32(arrDate[1]);
                                                }
                                                if (arrDate.Length >= 3 && arrDate[2] != string.Empty)
                                                {
                                                    intEndPaksha = Convert.ToInt32(arrDate[2]);
                                                }
                                                if (arrDate.Length >= 4 && arrDate[3] != string.Empty)
                                                {
                                                    intCount = Convert.ToInt32(arrDate[3]);
                                                }

                                                // Dates are not added inside the passes; each case
                                                // only sets _DateDataS, which is read after the
                                                // loop.
                                                if (dblTB < dbleclat && dblTE < dbleclat1)
                                                {
                                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                    fromDateST = fromDateST.AddDays(intCount);
                                                    _DateDataS.Day = fromDateST.Day;
                                                    _DateDataS.Month = fromDateST.Month;
                                                    _DateDataS.Year = fromDateST.Year;

                                                    blnMatched = true;
                                                    break;
                                                }

                                                // Span covering the window; the rules below decide
                                                // between the candidate day and the next.
                                                if (dblTB < dbleclat && dblTE > dbleclat1)
                                                {
                                                    dblBJ = dbleclat - dblTB;
                                                    dblECorrect = dblTE - dbleclat1;
                                                    if (intMR == 0)
                                                    {
                                                        intMR = 1;
                                                    }
                                                    if (intMR > 2)
                                                    {
                                                        if (intMR == 3)
                                                        {
                                                            // Rules 3 to 6 take the same forms as in category 4,
                                                            // with the end margin for rules 3, 4 and 5 tested as
                                                            // dbleclat1 + margin > dblTE.
                                                            if (dbleclat - 3 * dblSeasonTime > dblTB && dbleclat1 + 3 * d1 > dblTE)
                                                            {
                                                                intMR = 2;
                                                            }
                                                            else if (dblBJ > dblECorrect)
                                                            {
                                                                intMR = 1;
                                                            }
                                                            else
                                                            {
                                                                intMR = 2;
                                                            }
                                                        }
                                                        else if (intMR == 4)
                                                        {
                                                            if (dbleclat - 3 * dblSeasonTime > dblTB && dbleclat1 + 3 * d1 > dblTE)
                                                            {
                                                                intMR = 1;
                                                            }
                                                            else if (dblBJ < dblECorrect)
                                                            {
                                                                intMR = 2;
                                                            }
                                                            else
                                                            {
                                                                intMR = 1;
                                                            }
                                                        }
                                                        else if (intMR == 5)
                                                        {
                                                            if (arrDate[0] == "Gulik" || arrDate[0] == "Bhadra" || arrDate[0] == "Kaal" || arrDate[0] == "Roga" || arrDate[0] == "Dhumr")
                                                            {
                                                                intMR = (dbleclat - 3 * dblSeasonTime > dblTB && dbleclat1 + 3 * d1 > dblTE) ? 1 : 2;
                                                            }
                                                            else if (arrDate[0] == "Dhan" || arrDate[0] == "Mrutyu" || arrDate[0] == "Shiv" || arrDate[0] == "Agnee" || arrDate[0] == "Chal")
                                                            {
                                                                intMR = (dbleclat - 3 * dblBeginTimemo > dblTB && dbleclat1 + 3 * d2 > dblTE) ? 1 : 2;
                                                            }
                                                            else if (arrDate[0] == "Amrit" || arrDate[0].StartsWith("Aasan"))
                                                            {
                                                                intMR = (dbleclat - dblSeasonTime > dblTB && dbleclat1 + d1 > dblTE) ? 1 : 2;
                                                            }
                                                            else if (arrDate[0] == "Maangal" || arrDate[0].StartsWith("Ahuti"))
                                                            {
                                                                intMR = (dbleclat - dblBeginTimemo > dblTB && dbleclat1 + d2 > dblTE) ? 1 : 2;
                                                            }
                                                        }
                                                        else if (intMR == 6)
                                                        {
                                                            if (arrDate[0] == "Gulik" || arrDate[0] == "Bhadra" || arrDate[0] == "Kaal" || arrDate[0] == "Roga" || arrDate[0] == "Dhumr")
                                                            {
                                                                intMR = (dbleclat - 3 * dblSeasonTime < dblTB && dbleclat1 + 3 * d1 < dblTE) ? 2 : 1;
                                                            }
                                                            else if (arrDate[0] == "Dhan" || arrDate[0] == "Mrutyu" || arrDate[0] == "Shiv" || arrDate[0] == "Agnee" || arrDate[0] == "Chal")
                                                            {
                                                                intMR = (dbleclat - 3 * dblBeginTimemo < dblTB && dbleclat1 + 3 * d2 < dblTE) ? 2 : 1;
                                                            }
                                                            else if (arrDate[0] == "Amrit" || arrDate[0].StartsWith("Aasan"))
                                                            {
                                                                intMR = (dbleclat - dblSeasonTime < dblTB && dbleclat1 + d1 < dblTE) ? 2 : 1;
                                                            }
                                                            else if (arrDate[0] == "Maangal" || arrDate[0].StartsWith("Ahuti"))
                                                            {
                                                                intMR = (dbleclat - dblBeginTimemo < dblTB && dbleclat1 + d2 < dblTE) ? 2 : 1;
                                                            }
                                                        }
                                                    }

                                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                    fromDateST = fromDateST.AddDays(intMR - 1);
                                                    fromDateST = fromDateST.AddDays(intCount);
                                                    _DateDataS.Day = fromDateST.Day;
                                                    _DateDataS.Month = fromDateST.Month;
                                                    _DateDataS.Year = fromDateST.Year;

                                                    blnMatched = true;
                                                    break;
                                                }

                                                if (!(dblTB > dbleclat) || !(dblTE > dbleclat1))
                                                {
                                                    break;
                                                }

                                                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                fromDateST = fromDateST.AddDays(1);
                                                _DateDataS.Day = fromDateST.Day;
                                                _DateDataS.Month = fromDateST.Month;
                                                _DateDataS.Year = fromDateST.Year;
                                            }

                                            // Span wholly inside the stopping day's window:
                                            // _DateDataS is shifted by intEndPaksha - 1 and
                                            // intCount.
                                            if (!blnMatched && dblTB > dbleclat && dblTE < dbleclat1)
                                            {
                                                if (intEndPaksha == 0)
                                                {
                                                    intEndPaksha = 1;
                                                }

                                                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                                fromDateST = fromDateST.AddDays(intEndPaksha - 1);
                                                fromDateST = fromDateST.AddDays(intCount);
                                                _DateDataS.Day = fromDateST.Day;
                                                _DateDataS.Month = fromDateST.Month;
                                                _DateDataS.Year = fromDateST.Year;
                                            }

                                            // Without TR the run loop ends after the first run, as
                                            // in category 2.
                                            if (intCount1 == 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // With intCount 0 or below no second pass is made and the first pass's
                            // day is the answer. The test uses intCount as read in the last pass
                            // of the day loop.
                            if (intCount <= 0)
                            {
                                blnSkipAdjust = true;
                                break;
                            }

                            // With intCount 3, intday is 2: the second pass looks for the lunar
                            // day two after the first.
                            intday = intCount - 1;

                            // After the second pass intLoop is 1, so the loop ends here; the first
                            // pass instead shifts the lunar day and records its result.
                            if (intLoop != 0)
                            {
                                break;
                            }

                            // intEndTid can go past 30. Above 30, both numbers wrap: with lunar
                            // day 28 + 5 = 33 the day becomes 33 mod 30 = 3, and the month 12
                            // becomes 12 mod 12 + 1 = 1.
                            intEndTid += intday;

                            if (intEndTid > 30)
                            {
                                intTid = Convert.ToInt32(Astronomy.Modulo(intTid, 12)) + 1;
                                intEndTid = Convert.ToInt32(Astronomy.Modulo(intEndTid, 30));
                            }

                            // fromDateS is the first pass's day, saved before _DateDataS is
                            // overwritten by the second pass.
                            fromDateS = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                            intLoop++;
                        }

                        if (!blnSkipAdjust)
                        {
                            // fromDateE is the second pass's day, including its intCount shift.
                            fromDateE = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);

                            // When stepping back intday days from fromDateE lands before
                            // fromDateS, the result is the day before fromDateS; otherwise
                            // fromDateS itself. With intday 2, fromDateS 2025-04-30 and fromDateE
                            // 2025-05-01, 2025-04-29 is earlier, so 2025-04-29 is reported; with
                            // fromDateE 2025-05-02 it stays 2025-04-30.
                            if (fromDateE.AddDays(-intday).CompareTo(fromDateS) < 0)
                            {
                                fromDateS = fromDateS.AddDays(-1);
                            }

                            _DateDataS.Day = fromDateS.Day;
                            _DateDataS.Month = fromDateS.Month;
                            _DateDataS.Year = fromDateS.Year;
                        }

                        // The single result is added only when it lies inside the window.
                        fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);

                        if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                        {
                            d = _DateDataS.DateToStr();
                            strDate.Add(i, d);
                            i = i + 1;
                        }

                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            FesCal();
                        }

                        break;

                    #endregion Akhatrij chapadiyo

                    #region Sheshnaag divas

                    // Category 9 scans the whole window for spans where the degree index is 4,
                    // from 40 to about 53.33 degrees, and reports a day for each span found,
                    // stepping 20 days after each.
                    case 9:

                        // The scan starts at piday; _DateDataTST holds the window's last day.
                        _DateDataS.Day = toDate.Day;
                        _DateDataS.Month = toDate.Month;
                        _DateDataS.Year = toDate.Year;

                        _DateDataTST.Day = toDatePN.Day;
                        _DateDataTST.Month = toDatePN.Month;
                        _DateDataTST.Year = toDatePN.Year;

                        // dblEndDays is the day number of the window's last day and ends the scan
                        // below.
                        dblEndDays = objAstro.Days(_DateDataTST, Timezone);

                        intCount1 = 0;
                        arrDate = new string[] { string.Empty };
                        arrNakshatr = new string[] { string.Empty };
                        intCount = 0;
                        intMR = 0;
                        intEndPaksha = 0;
                        dblTarget = 0;

                        strSQL = "SELECT tithi,name,tithi1,masik,TR FROM tblFesAyanamsa WHERE fkFestivalID =  " + eventID + " AND status = 'T' AND fkCalendarType = 1";
                        dt.Rows.Clear();
                        dt = DBModule.GetDataTable(strSQL, GlobalFunction.ConnectionStringNagpur, true);

                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi"].ToString();
                            arrNakshatr = strSplitdata.Split(new string[] { "#" }, StringSplitOptions.None);
                            FesCal(arrNakshatr[2], arrNakshatr[3], arrNakshatr[4]);
                        }

                        if (dt.Rows[0]["tithi1"].ToString() != string.Empty)
                        {
                            strSplitdata = dt.Rows[0]["tithi1"].ToString();
                            arrDate = strSplitdata.Split(new char[] { ',' });
                        }

                        if (Convert.ToInt32(dt.Rows[0]["TR"]) == 1)
                        {
                            intCount1 = 1;
                        }

                        // Each outer pass finds one span and handles it, then jumps ahead.
                        while (true)
                        {
                            dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                            // If the index at the day's sunrise is already 4, the start goes back
                            // three days before the transits are searched for.
                            dblFirstTime = objAstro.CalcDegreePanchang(2, dblSuBegin);
                            intSatAyanamsa = Convert.ToByte(Math.Floor(Astronomy.Modulo(dblFirstTime, 360) * 3 / 40) + 1);
                            if (intSatAyanamsa == 4)
                            {
                                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                fromDateST = fromDateST.AddDays(-3);
                                _DateDataS.Day = fromDateST.Day;
                                _DateDataS.Month = fromDateST.Month;
                                _DateDataS.Year = fromDateST.Year;
                            }

                            dblSuBegin = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                            // dblTransit is the transit to 3 × 40/3 = 40 degrees and
                            // dblTransitNext to 4 × 40/3 ≈ 53.33, the bounds of index 4; both
                            // searches start from the same sunrise.
                            intSatAyanamsa = 3;
                            dblTransit = Astronomy.Modulo(intSatAyanamsa, 27);
                            dblTransit = CalculateTransit(dblSuBegin, dblTransit * 40 / 3, 2, 1);
                            dblTransitNext = Astronomy.Modulo(intSatAyanamsa + 1, 27);
                            dblTransitNext = CalculateTransit(dblSuBegin, dblTransitNext * 40 / 3, 2, 1);
                            // The first window is built from the sunrise SunRise gives for
                            // dblTransit; _DateDataS is not moved to that day.
                            dblSunRise = objAstro.SunRise(dblTransit);

                            blnMatched = false;
                            // The day loop compares [dblTransit, dblTransitNext] with each day's
                            // window in the same way as the span tests of the other categories.
                            while (true)
                            {
                                dblSuBegin = dblSunRise;
                                dblSuBeginR = objAstro.SunRise(dblSunRise + 1.5);
                                dblSun = objAstro.SunSet(dblSunRise);
                                dblSuEnd = dblSun;
                                dblSuEndR = objAstro.SunSet(dblSun + 1);
                                dblSeasonTime = (objAstro.TimeNum(dblSuEnd) - objAstro.TimeNum(dblSuBegin)) / 15 / 24;
                                dblBeginTimemo = (objAstro.TimeNum(dblSuBegin) - objAstro.TimeNum(dblSuEnd) + 24) / 15 / 24;
                                d1 = (objAstro.TimeNum(dblSuEndR) - objAstro.TimeNum(dblSuBeginR)) / 15 / 24;
                                d2 = (objAstro.TimeNum(dblSuBeginR) - objAstro.TimeNum(dblSuEndR) + 24) / 15 / 24;
                                dbleclat = dblSunRise;

                                if (arrDate.Length > 0 && arrDate[0] != string.Empty)
                                {
                                    if (arrDate[0] == "Shubhrisaat")
                                    {
                                        // In this category Shubhrisaat starts at the sunrise
                                        // looked up 1.5 days on and ends at the sunrise 1.5 days
                                        // after that.
                                        dbleclat = objAstro.SunRise(dblSunRise + 1.5);
                                        dbleclat1 = objAstro.SunRise(dbleclat + 1.5);
                                    }
                                    else if (arrDate[0] == "Amrutsaat")
                                    {
                                        dbleclat = dblSuEnd;
                                        dbleclat1 = objAstro.SunSet(dbleclat + 1);
                                    }
                                    else if (arrDate[0] == "Abhijit")
                                    {
                                        dbleclat = dblSunRise + 0.5 - Timezone.NumToHours(dblSunRise) / 24;
                                        dbleclat1 = dbleclat + 1;
                                    }
                                    else if (arrDate[0] == "Brahmi")
                                    {
                                        dbleclat = dblSunRise + 1 - Timezone.NumToHours(dblSunRise) / 24;
                                        dbleclat1 = dbleclat + 1;
                                    }
                                    else if (arrDate[0] == "Rahu Kalam")
                                    {
                                        TimezoneTemp = objAstro.MoonRise(_DateDataS);
                                        dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                        _DateDataTST.NumToDateType(dbleclat + 1);
                                        TimezoneTemp = objAstro.MoonRise(_DateDataTST);
                                        dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                    }
                                    else if (arrDate[0] == "Yam Ganda")
                                    {
                                        TimezoneTemp = objAstro.MoonSet(_DateDataS);
                                        dbleclat = objAstro.Days(_DateDataS, TimezoneTemp);
                                        _DateDataTST.NumToDateType(dbleclat + 1);
                                        TimezoneTemp = objAstro.MoonSet(_DateDataTST);
                                        dbleclat1 = objAstro.Days(_DateDataTST, TimezoneTemp);
                                    }
                                    else if (arrDate[0] == "Gulik")
                                    {
                                        dbleclat = dblSuBegin + 3 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR;
                                    }
                                    else if (arrDate[0] == "Bhadra")
                                    {
                                        dbleclat = dblSuBegin + 6 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR + 3 * d1;
                                    }
                                    else if (arrDate[0] == "Kaal")
                                    {
                                        dbleclat = dblSuBegin + 9 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR + 6 * d1;
                                    }
                                    else if (arrDate[0] == "Roga")
                                    {
                                        dbleclat = dblSuBegin + 12 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR + 9 * d1;
                                    }
                                    else if (arrDate[0] == "Dhumr")
                                    {
                                        dbleclat = dblSuBegin + 15 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR + 12 * d1;
                                    }
                                    else if (arrDate[0] == "Dhan")
                                    {
                                        dbleclat = dblSuEnd + 3 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR;
                                    }
                                    else if (arrDate[0] == "Mrutyu")
                                    {
                                        dbleclat = dblSuEnd + 6 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR + 3 * d2;
                                    }
                                    else if (arrDate[0] == "Shiv")
                                    {
                                        dbleclat = dblSuEnd + 9 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR + 6 * d2;
                                    }
                                    else if (arrDate[0] == "Agnee")
                                    {
                                        dbleclat = dblSuEnd + 12 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR + 9 * d2;
                                    }
                                    else if (arrDate[0] == "Chal")
                                    {
                                        dbleclat = dblSuEnd + 15 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR + 12 * d2;
                                    }
                                    else if (arrDate[0] == "Amrit")
                                    {
                                        dbleclat = dblSuBegin + 8 * dblSeasonTime;
                                        dbleclat1 = dblSuBeginR + 7 * d1;
                                    }
                                    else if (arrDate[0] == "Maangal")
                                    {
                                        dbleclat = dblSuEnd + 8 * dblBeginTimemo;
                                        dbleclat1 = dblSuEndR + 7 * d2;
                                    }
                                    else if (arrDate[0].IndexOf('+') != -1)
                                    {
                                        if (!arrDate[0].EndsWith("Auspicious"))
                                        {
                                            strSplitdata = arrDate[0];
                                            strArray = strSplitdata.Split(new char[] { '+' });
                                            dbleclat = dblSunRise + (Convert.ToDouble(strArray[1]) * 0.4) / 24;
                                            dbleclat1 = dbleclat + 1;
                                        }
                                        else if (arrDate[0].StartsWith("Aasan"))
                                        {
                                            strSplitdata = arrDate[0];
                                            strArray = strSplitdata.Split(new char[] { '+' });
                                            strtime = strArray[1];
                                            strArray = strtime.Split(new char[] { ' ' });
                                            dbleclat = dblSuBegin + (Convert.ToDouble(strArray[0]) * dblSeasonTime);
                                            dbleclat1 = dblSuBeginR + (Convert.ToDouble(strArray[0]) * d1);
                                        }
                                        else if (arrDate[0].StartsWith("Ahuti"))
                                        {
                                            strSplitdata = arrDate[0];
                                            strArray = strSplitdata.Split(new char[] { '+' });
                                            strtime = strArray[1];
                                            strArray = strtime.Split(new char[] { ' ' });
                                            dbleclat = dblSuEnd + (Convert.ToDouble(strArray[0]) * dblBeginTimemo);
                                            dbleclat1 = dblSuEndR + (Convert.ToDouble(strArray[0]) * d2);
                                        }
                                    }
                                }

                                if (arrDate.Length >= 2 && arrDate[1] != string.Empty)
                                {
                                    intMR = Convert.ToInt32(arrDate[1]);
                                }
                                if (arrDate.Length >= 3 && arrDate[2] != string.Empty)
                                {
                                    intEndPaksha = Convert.ToInt32(arrDate[2]);
                                }
                                if (arrDate.Length >= 4 && arrDate[3] != string.Empty)
                                {
                                    intCount = Convert.ToInt32(arrDate[3]);
                                }

                                // Both transits lie before the window's start and end: the day of
                                // the window start, plus intCount, is added when inside the
                                // window.
                                if (dblTransit < dbleclat && dblTransitNext < dbleclat1)
                                {
                                    _DateDataS.NumToDateType(dbleclat);
                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                    fromDateST = fromDateST.AddDays(intCount);
                                    _DateDataS.Day = fromDateST.Day;
                                    _DateDataS.Month = fromDateST.Month;
                                    _DateDataS.Year = fromDateST.Year;
                                    if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                    {
                                        d = _DateDataS.DateToStr();
                                        strDate.Add(i, d);
                                        i = i + 1;
                                    }

                                    blnMatched = true;
                                    break;
                                }

                                // Advances only while both transits lie after the window's edges.
                                if (!(dblTransit > dbleclat) || !(dblTransitNext > dbleclat1))
                                {
                                    break;
                                }

                                // _DateDataS moves a day and dblSunRise is recomputed from it,
                                // replacing the transit-based sunrise used first.
                                fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                fromDateST = fromDateST.AddDays(1);
                                _DateDataS.Day = fromDateST.Day;
                                _DateDataS.Month = fromDateST.Month;
                                _DateDataS.Year = fromDateST.Year;
                                dblSunRise = objAstro.SunRise(objAstro.Days(_DateDataS, Timezone));
                            }

                            // No match in the day loop: the last window is checked for containing
                            // or being covered by the span.
                            if (!blnMatched)
                            {
                                // Span inside the window: the day comes from the sunrise for
                                // dblTransit, shifted by intEndPaksha - 1 and intCount, 0 counting
                                // as 1.
                                if (dblTransit > dbleclat && dblTransitNext < dbleclat1)
                                {
                                    if (intEndPaksha == 0)
                                    {
                                        intEndPaksha = 1;
                                    }

                                    dblSuBegin = objAstro.SunRise(dblTransit);
                                    _DateDataS.NumToDateType(dblSuBegin);
                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                    fromDateST = fromDateST.AddDays(intEndPaksha - 1);
                                    fromDateST = fromDateST.AddDays(intCount);
                                    _DateDataS.Day = fromDateST.Day;
                                    _DateDataS.Month = fromDateST.Month;
                                    _DateDataS.Year = fromDateST.Year;
                                    if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                    {
                                        d = _DateDataS.DateToStr();
                                        strDate.Add(i, d);
                                        i = i + 1;
                                    }
                                }
                                else if (dblTransit < dbleclat && dblTransitNext > dbleclat1)
                                {
                                    if (intMR == 0)
                                    {
                                        intMR = 1;
                                    }

                                    dblSuBegin = objAstro.SunRise(dblTransit);
                                    _DateDataS.NumToDateType(dblSuBegin);
                                    fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                                    fromDateST = fromDateST.AddDays(intMR - 1);
                                    fromDateST = fromDateST.AddDays(intCount);
                                    _DateDataS.Day = fromDateST.Day;
                                    _DateDataS.Month = fromDateST.Month;
                                    _DateDataS.Year = fromDateST.Year;
                                    if (toDate.CompareTo(fromDateST) <= 0 && toDatePN.CompareTo(fromDateST) >= 0)
                                    {
                                        d = _DateDataS.DateToStr();
                                        strDate.Add(i, d);
                                        i = i + 1;
                                    }
                                }
                            }

                            // The scan ends once the 40-degree transit is at or after dblEndDays;
                            // a span found at the very end is still handled before this test.
                            if (!(dblTransit < dblEndDays))
                            {
                                break;
                            }

                            // The next search starts 20 days after the day last held in
                            // _DateDataS, which may be a reported day.
                            fromDateST = new DateTime(_DateDataS.Year, _DateDataS.Month, _DateDataS.Day);
                            fromDateST = fromDateST.AddDays(20);
                            _DateDataS.Day = fromDateST.Day;
                            _DateDataS.Month = fromDateST.Month;
                            _DateDataS.Year = fromDateST.Year;
                        }

                        if (dt.Rows[0]["tithi"].ToString() != string.Empty)
                        {
                            FesCal();
                        }

                        break;

                    #endregion Sheshnaag divas
                }

                #endregion main if specific code
            }
            catch (Exception)
            {
            }

            // The count of entries added, also after an exception in any category, since the catch
            // discards it and falls through to here.
            return i;
        }

        #endregion Public Methods
    }
}

/*
 * Builds the tables behind several reports: the NextRiseSet events of a planet through a year, its
 * sign and nakshatra entries, planet positions at fixed steps with lunar calendar data, daily moon
 * positions, and a month of sunrise-based panchang elements with their ending times. Each method
 * creates its own Astronomy instance and fills Hashtables keyed by a running row number, which the
 * caller reads up to the returned count or the fixed array size. The methods also read and write
 * static GlobalFunction settings and Panchang fields such as weekDay, sunRiseTime, paksha and
 * adhikMasaFlag, so one call can change what later calls see. Several save OptCalculationMode and
 * OptCalanderMode, force their own values, and restore them at the end, while OptSunRise, Lmt and
 * Lmt1 are left as set.
 */
using System;
using System.Collections;

namespace DallaRa
{
    public partial class Panchang
    {
        #region " Rise Set Functions "
        /// <summary>
        /// Walks Astro.NextRiseSet events for planet PlnNo until one reaches the last day of
        /// piday's year, storing each event's day number and Astro.nflagr[PlnNo] under keys 0, 1, 2
        /// … and returning how many were stored. The loop tests jd only before each step, so the
        /// final stored event can lie past the year's last day. Example: a piday in 2024 bounds the
        /// search by the day numbers of 1 Jan 2024 and 31 Dec 2024 at the TOB time.
        /// </summary>
        public int CallPlanetCombustReportPrint(DtType piday, byte PlnNo, out Hashtable pdayNum, out Hashtable pRetroFlag)
        {
            pdayNum = new System.Collections.Hashtable();
            pRetroFlag = new System.Collections.Hashtable();

            Astronomy Astro = new Astronomy();

            Astro.InitCombust();

            // Lmt1 is a shared static, so the value set here stays in force for later callers.
            GlobalFunction.Lmt1 = 10964d;
            double jd = Astro.Days(piday, GlobalFunction.ActiveSet.TOB);
            double calcPrecision = 0;
            double Diff = 0;
            // The returned byte, held in Ayanamsha, only decides whether the first search starts
            // 25 days early.
            byte Ayanamsha = Astro.CombustAndRetroStatus(jd, PlnNo, ref calcPrecision); ;

            // When CombustAndRetroStatus returns 1, the first approximation starts 25 days before piday.
            if (Ayanamsha == 1)
                Diff = 25;

            // Example: a piday day number of 2460400 with status 1 starts the first-approximation
            // search at 2460375.
            jd = Astro.FirstAproxDayNum(jd-Diff, PlnNo);
            // The year's last day is 1 Jan plus one year minus one day, which gives 31 Dec in leap
            // and common years alike.
            DateTime d = new DateTime(piday.Year,1,1);
            DateTime d1 = d.AddYears(1);
            d1 = d1.AddDays(-1);
            DtType d2 = new DtType();
            d2.Day = d1.Day;
            d2.Month = d1.Month;
            d2.Year = d1.Year;
            double toYearjd = Astro.Days(d2, GlobalFunction.ActiveSet.TOB);
            d2.Day = d.Day;
            d2.Month = d.Month;
            d2.Year = d.Year;
            double fromYearjd = Astro.Days(d2, GlobalFunction.ActiveSet.TOB);
            int ind = 0;
            // Keys run 0..ind−1 without gaps, so the caller can read the tables by the returned
            // count.
            while (jd<toYearjd)
            {
                jd = Astro.NextRiseSet(jd, PlnNo);

                pdayNum.Add(ind, jd);
                // The flag is read from Astro.nflagr immediately after the NextRiseSet call and
                // stored under the same key as the event.
                pRetroFlag.Add(ind, Astro.nflagr[PlnNo]);
                ind++;

                // Once an event lands more than 100 days before 1 Jan, the loop stops and keeps
                // the events already stored.
                if (jd < fromYearjd)
                    if (fromYearjd - jd > 100)
                        break;
            }
            return ind;
        }

        /// <summary>
        /// Gets the sign and nakshatra changes of planet PlnNo from piday to the last day of its
        /// year through GetPlanetTransits, then turns each returned longitude into a 0-based sign
        /// (30° each) and nakshatra (40/3° each) in pSign and pNak. The return is the number of
        /// rows to read; it is 0 both when GetPlanetTransits reports none and when its first event
        /// falls after the year ends, and in both cases slot 0 of pSign and pNak is still filled
        /// from OrbiArr[0].
        /// </summary>
        public int CallPlanetRasiEntryReport(DtType piday, byte PlnNo,
                    bool RetroFlag,  
                    byte RasiNakFlag,out Hashtable MyDaysArr, out Hashtable pSign, out Hashtable RetroArr, out Hashtable pNak)
        {

            Astronomy Astro = new Astronomy();
            TmType piTime = GlobalFunction.ActiveSet.TOB;

            // Both limits are shared statics; Lmt1 ends up at 10964, the value the other methods
            // here set directly.
            GlobalFunction.Lmt = 12964d;
            GlobalFunction. Lmt1 = GlobalFunction.Lmt - 2000d;

            double jd = Astro.Days(piday, piTime);

            DateTime d = new DateTime(piday.Year, 1, 1);
            // AddMonths(12) and then one day back gives 31 Dec of piday's year.
            DateTime d1 = d.AddMonths(12);
            d1 = d1.AddDays(-1);

            DtType d2 = new DtType();
            d2.Day = d1.Day;
            d2.Month = d1.Month;
            d2.Year = d1.Year;
            double toYearjd = Astro.Days(d2, piTime);
            int ind = 12;

            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
            pNak = new Hashtable();
            Hashtable OrbiArr = new Hashtable();
            // GetPlanetTransits must assign its out arguments, so MyDaysArr, OrbiArr and RetroArr
            // are the tables it returns, and only pSign and pNak keep the tables created above.
            // The initial 12 in ind is replaced by its result.
            ind =  GetPlanetTransits(PlnNo, toYearjd, jd, out MyDaysArr, out OrbiArr, out RetroArr, RetroFlag, RasiNakFlag);

            if (ind == 0)
            {
                // Example: OrbiArr[0] = 100° gives sign floor(100/30) = 3 and nakshatra
                // floor(100·3/40) = floor(7.5) = 7; no wrap is applied on this path.
                pSign[0] = Convert.ToByte(Math.Floor(Convert.ToDouble(OrbiArr[0]) / 30));
                pNak[0] = Convert.ToByte(Math.Floor(Convert.ToDouble(OrbiArr[0]) * 3 / 40d));
            }
            
            if(ind > 0 && Convert.ToDouble(MyDaysArr[0]) > toYearjd)
            {
                // For 8 and 9 the first longitude is used as is; for every other planet one is
                // taken off both sign and nakshatra before wrapping, e.g. 60° gives sign 2 − 1 = 1
                // and nakshatra 4 − 1 = 3.
                if(PlnNo == 8 || PlnNo == 9)
                {
                    pSign[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(OrbiArr[0]) / 30), 12d));
                    pNak[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(OrbiArr[0]) * 3 / 40), 27d));	
                }
                else
                {
                    pSign[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(OrbiArr[0]) / 30) - 1, 12d));
                    pNak[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(OrbiArr[0]) * 3 / 40) - 1, 27d));	
                }

                // Zero rows tell the caller that no entry falls inside the year, although slot 0
                // is filled.
                ind = 0;
            }
            else
            {
                for (int i = 0; i < ind; i++)
                {
                    // For planets other than 8 and 9, a longitude whose RetroArr flag is 0 is
                    // pulled back by 0.0001° before flooring, so a value exactly on a boundary
                    // counts in the lower division: 120.0 becomes 119.9999, giving sign 3 instead
                    // of 4 and nakshatra 8 instead of 9.
                    if (PlnNo != 8 && PlnNo != 9)
                    {
                        if (Convert.ToInt32(RetroArr[i]) == 0)
                            OrbiArr[i] = Convert.ToDouble(OrbiArr[i]) - 0.0001;
                    }

                    pSign[i] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(OrbiArr[i]) / 30), 12d));
                    pNak[i] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(OrbiArr[i]) * 3 / 40), 27d));
                    OrbiArr[i] = Astronomy.Modulo(Convert.ToDouble(OrbiArr[i]), 30d);
                }
            }

            return ind;
        }
        #endregion

        #region " Report Ephemeries "
        /// <summary>
        /// Builds 76 rows starting at piday. Each row holds the lunar day, month, half, weekday and
        /// the positions of planets 1..12. The date moves on through Astro.AddDays(piday, 5) after each
        /// row.
        /// </summary>
        public void CallEphemeriesReportPunjabi(DtType piday, out Hashtable pDayArr, out Hashtable pDay,
                    out Hashtable pPlanetDegArr, out Hashtable pRashiArr,
                    out double pAyanDeg, 
                    out string[] Paksharr, out string[] thithiarr, out string[] Maharr, out DateTime[] dtarr)
        {
            Astronomy Astro = new Astronomy();

            pDay = new Hashtable();
            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();

            DateTime d = new DateTime(piday.Year, piday.Month, piday.Day);

            double[] fPValue = new double[12];
            int[] pRashiStr = new int[12];
            double[] prashidegreestr = new double[12];

            string currRashi = string.Empty;
            string prevRashi = string.Empty;

            TmType dtme = new TmType();
            int DayCount;
            int ind = 0;
            double tjd1 = 0;

            // MonthLengths is read only after SetYearMonthLengths has run for piday's year.
            int yrlen = Astro.SetYearMonthLengths(piday.Year);
            int mthlen = Astro.MonthLengths[piday.Month];

            int arrsize = 76;

            Paksharr = new string[arrsize];
            thithiarr = new string[arrsize];
            Maharr = new string[arrsize];
            dtarr = new DateTime[arrsize];
            // OptSunRise and Lmt1 are shared settings that are not restored when the method ends,
            // unlike the two modes saved below.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;
            dtme.Hour = GlobalFunction.ActiveSet.TOB.Hour;
            dtme.Minute = GlobalFunction.ActiveSet.TOB.Minute;
            dtme.Second = GlobalFunction.ActiveSet.TOB.Second;

            // OptCalculationMode is forced to true for every position here and restored from
            // gCalcProcOld after the loop completes.
            bool gCalcProcOld = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;

            tjd1 = Astro.Days(piday, GlobalFunction.ActiveSet.TOB);
            // pAyanDeg is computed once, for piday only. It uses the selected index when one is
            // set, otherwise CalcAyanamsa + CalcNutation.
            if (GlobalFunction.OptAyanamsaIndex > 0)
                pAyanDeg = Astro.CalcCustomAyanamsa(tjd1, GlobalFunction.OptAyanamsaIndex);
            else
                pAyanDeg = Astro.CalcAyanamsa(tjd1) + Astro.CalcNutation(tjd1);

            double[] asclong = new double[4];
            int alt;
            int tithino;
            int Maharashi;
            int Adhik;
            int yearNo;
            
            // Calendar mode 1 is in force while the rows are built; CalcMode gives the caller's
            // value back at the end.
            byte CalcMode = GlobalFunction.OptCalanderMode;
            GlobalFunction.OptCalanderMode = 1;
            for (ind = 0; ind < arrsize; ind++)
            {
                // CallAfterCalanderChange supplies the paksha (alt), tithi and month for the
                // current piday, and they are stored as strings at the same index as the date.
                CallAfterCalanderChange(piday, out alt, out tithino, out Adhik, out yearNo, out Maharashi, out DayCount);
                thithiarr[ind] = tithino.ToString();
                Maharr[ind] = Maharashi.ToString();
                Paksharr[ind] = alt.ToString();
                dtarr[ind] = new DateTime(piday.Year, piday.Month, piday.Day);

                tjd1 = Astro.Days(piday, GlobalFunction.ActiveSet.TOB);

                // weekDay, a Panchang field, is the row's day number plus dZone/360, less one,
                // wrapped by 7 and truncated: a sum of 2460000.3 gives 2460000.3 mod 7 = 4.3, so
                // 4.
                weekDay = (short)Astronomy.Modulo(tjd1 + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);

                pDayArr.Add(ind, piday.Day);
                pDay.Add(ind, weekDay);

                // Fresh arrays for each row matter, because each Hashtable entry keeps a reference
                // to its own array; reusing one would make every row show the last row's values.
                // Index 0 stays unused and 1..12 hold the planets.
                fPValue = new double[13];
                pRashiStr = new int[13];
                prashidegreestr = new double[13];
                for (DayCount = 1; DayCount < 13; DayCount++)
                {
                    if (DayCount < 13)
                    {
                        // Slots 8 and 9 come from one node: OptRahu picks PlanetPosition(8) or
                        // PlanetPosition(9) as the base for slot 8, and slot 9 is that base moved
                        // by 180° and wrapped, e.g. 100° gives 280°.
                        if (DayCount == 8 || DayCount == 9)
                        {
                            if (GlobalFunction.OptRahu)
                            {
                                if (DayCount == 8)
                                    fPValue[DayCount] = Astro.PlanetPosition(8, tjd1, ref asclong);
                                else
                                    fPValue[DayCount] = Astronomy.Modulo(Astro.PlanetPosition(8, tjd1, ref asclong) - 180, 360d);
                            }
                            else
                            {
                                if (DayCount == 8)
                                    fPValue[DayCount] = Astro.PlanetPosition(9, tjd1, ref asclong);
                                else
                                    fPValue[DayCount] = Astronomy.Modulo(Astro.PlanetPosition(9, tjd1, ref asclong) - 180, 360d);
                            }
                        }
                        else
                            fPValue[DayCount] = Astro.PlanetPosition((byte)DayCount, tjd1, ref asclong);


                        // With an index selected, CalcAyanamsa + CalcNutation is added back and the selected value
                        // subtracted, so every position uses the same ayanamsa as pAyanDeg.
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                            fPValue[DayCount] = fPValue[DayCount] + Astro.CalcAyanamsa(tjd1) + Astro.CalcNutation(tjd1) - Astro.CalcCustomAyanamsa(tjd1, GlobalFunction.OptAyanamsaIndex);
                    }

                    // The +1 − 1 cancels, so the sign is 0-based: 250° gives sign 8 and 10° within
                    // it.
                    pRashiStr[DayCount] = (int)(Math.Floor(fPValue[DayCount] / 30) + 1 - 1);
                    prashidegreestr[DayCount] = Astronomy.Modulo(fPValue[DayCount], 30d);
                }
                pPlanetDegArr.Add(ind, prashidegreestr);
                pRashiArr.Add(ind, pRashiStr);

                piday = Astro.AddDays(piday, 5);
            }
            GlobalFunction.OptCalculationMode = gCalcProcOld;
            GlobalFunction.OptCalanderMode = CalcMode;
        }

        /// <summary>
        /// Returns the Monday on or before 1 January of d's year; d's month and day play no part.
        /// The English DayOfWeek name of 1 Jan is looked up in a Monday-first list, and its
        /// position is the number of days to step back: a Wednesday gives index 2, so 1 Jan moves
        /// back to 30 Dec of the year before. All seven names are in the list, so a match is always
        /// found.
        /// </summary>
        private DateTime CalculateFirstDayOfWeek(DateTime d)
        {            
            DateTime d1 = new DateTime(d.Year, 1, 1);
            string dow = d1.DayOfWeek.ToString();
            string s1 = "Monday~Tuesday~Wednesday~Thursday~Friday~Saturday~Sunday";
            string[] aDayOfWeek = s1.Split('~');

            int idx = 0;
            for (int i = 0; i < aDayOfWeek.Length; i++)
            {
                if (dow == aDayOfWeek[i].ToString())
                {
                    idx = i;
                    break;
                }
            }
            return d1.AddDays(-idx);
        }

        /// <summary>
        /// Builds 12 monthly rows, with piday advanced by one month each pass. Unlike
        /// the 76-row version, the ayanamsa is stored for every row in pAyanDeg.
        /// </summary>
        public void CallEphemeriesReportBen(DtType piday, out Hashtable pDayArr, out Hashtable pDay,
                    out Hashtable pPlanetDegArr, out Hashtable pRashiArr, out Hashtable pAyanDeg, out string[] Paksharr, out string[] thithiarr, out string[] Maharr, out DateTime[] dtarr)
        {
            Astronomy Astro = new Astronomy();

            
            pDay = new Hashtable();
            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();
            pAyanDeg = new Hashtable();

            DateTime d = new DateTime(piday.Year, piday.Month, piday.Day);

            double[] fPValue = new double[12];
            int[] pRashiStr = new int[12];
            double[] prashidegreestr = new double[12];

            string currRashi = string.Empty;
            string prevRashi = string.Empty;

            TmType dtme = new TmType();
            int DayCount = 0;
            int ind = 0;
            double tjd1 = 0;

            int yrlen = Astro.SetYearMonthLengths(piday.Year);
            int mthlen = Astro.MonthLengths[piday.Month];

            int arrsize = 12;

            Paksharr = new string[arrsize];
            thithiarr = new string[arrsize];
            Maharr = new string[arrsize];
            dtarr = new DateTime[arrsize];
            // As in the 76-row version, OptSunRise and Lmt1 are set here and not restored.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;
            dtme.Hour = GlobalFunction.ActiveSet.TOB.Hour;
            dtme.Minute = GlobalFunction.ActiveSet.TOB.Minute;
            dtme.Second = GlobalFunction.ActiveSet.TOB.Second;

            bool gCalcProcOld = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;

            tjd1 = Astro.Days(piday, GlobalFunction.ActiveSet.TOB);

            double[] asclong = new double[4];
            double AyanDeg = 0;
            int alt; 
            int tithino;
            int Maharashi;
            int Adhik;
            int yearNo;
            byte CalcMode = GlobalFunction.OptCalanderMode;
            // Calendar mode 2 is in force while the rows are built; CalcMode gives the caller's
            // value back at the end.
            GlobalFunction.OptCalanderMode = 2;
            for (ind = 0; ind < arrsize; ind++)
            {
                CallAfterCalanderChange(piday, out alt, out tithino, out Adhik, out yearNo, out Maharashi, out DayCount);
                thithiarr[ind] = tithino.ToString();
                Maharr[ind] = Maharashi.ToString();
                Paksharr[ind] = alt.ToString();
                dtarr[ind] = new DateTime(piday.Year, piday.Month, piday.Day);
                tjd1 = Astro.Days(piday, GlobalFunction.ActiveSet.TOB);

                // The ayanamsa is worked out at each row's own day number, so every stored value
                // matches that row's date.
                if (GlobalFunction.OptAyanamsaIndex > 0)
                    AyanDeg = Astro.CalcCustomAyanamsa(tjd1, GlobalFunction.OptAyanamsaIndex);
                else
                    AyanDeg = Astro.CalcAyanamsa(tjd1) + Astro.CalcNutation(tjd1);

                pAyanDeg.Add(ind, AyanDeg); 

                weekDay = (short)Astronomy.Modulo(tjd1 + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);

                pDayArr.Add(ind, piday.Day);
                pDay.Add(ind, weekDay);

                fPValue = new double[13];
                pRashiStr = new int[13];
                prashidegreestr = new double[13];

                // OptRahu is held in bNirayanHold, changed per slot below, and put back once all
                // 12 slots are done.
                bool bNirayanHold = GlobalFunction.OptRahu;
                for (DayCount = 1; DayCount < 13; DayCount++)
                {
                    if (DayCount < 13)
                    {
                        
                        // Slot 8 is computed with OptRahu true and slot 9 with OptRahu false, each
                        // from its own planet number rather than by a 180° offset. For slot 8 the
                        // general call in the else of the slot-9 test also runs, so slot 8 keeps a
                        // PlanetPosition(8) result taken with OptRahu true. Slots 10 to 12 come
                        // after slot 9 and so run with OptRahu false.
                        if (DayCount == 8)
                        {
                            GlobalFunction.OptRahu = true;
                            fPValue[DayCount] = Astro.PlanetPosition(8, tjd1, ref asclong);
                        }
                        if (DayCount == 9)
                        {
                            GlobalFunction.OptRahu = false;
                            fPValue[DayCount] = Astro.PlanetPosition(9, tjd1, ref asclong);
                        }
                        else
                            fPValue[DayCount] = Astro.PlanetPosition((byte)DayCount, tjd1, ref asclong);


                        if (GlobalFunction.OptAyanamsaIndex > 0)
                            fPValue[DayCount] = fPValue[DayCount] + Astro.CalcAyanamsa(tjd1) + Astro.CalcNutation(tjd1) - Astro.CalcCustomAyanamsa(tjd1, GlobalFunction.OptAyanamsaIndex);
                            
                    }

                    // Sign index and degree within the sign follow the same 0-based rule as the
                    // 76-row report.
                    pRashiStr[DayCount] = (int)(Math.Floor(fPValue[DayCount] / 30) + 1 - 1);
                    prashidegreestr[DayCount] = Astronomy.Modulo(fPValue[DayCount], 30d);
                }

                GlobalFunction.OptRahu = bNirayanHold;
                pPlanetDegArr.Add(ind, prashidegreestr);
                pRashiArr.Add(ind, pRashiStr);

                // The month is raised from the start date, with the year carried and the day
                // kept within the month.
                DateTime nm = d.AddMonths(ind + 1);
                // Example: starting on 31 Jan 2024, the later rows fall on 29 Feb, 31 Mar, 30 Apr
                // and 31 May, because each month is added to the original 31 Jan rather than to
                // the clamped date.
                piday.Year = nm.Year;
                piday.Month = nm.Month;
                piday.Day = nm.Day;
            }
            GlobalFunction.OptCalculationMode = gCalcProcOld;

            GlobalFunction.OptCalanderMode = CalcMode;

        }

        /// <summary>
        /// Builds daily rows from the Monday on or before 1 Jan of piday's year and returns how
        /// many it stored. Each row holds the date, a month number and its adhik flag from
        /// CalculateRashi, the sunrise tithi within its half, the paksha, and the moon's 0-based
        /// sign and degree within the sign at the birth time. The loop stops before a date past
        /// startYear whenever the row just stored had weekDay 6.
        /// </summary>
        public int CallEphemeriesMoonDegree(DtType piday, out Hashtable pDayArr, out Hashtable pPlanetDegArr, out Hashtable pRashiArr,
                    out Hashtable Paksharr, out Hashtable tithiarr, out Hashtable Maharr, out Hashtable pAdhik)
        {
            Astronomy Astro = new Astronomy();

            int startYear = piday.Year;
            DateTime d = new DateTime(piday.Year, piday.Month, piday.Day);
            // The start can fall in the previous year, so startYear keeps the original year for
            // the stop test.
            d = CalculateFirstDayOfWeek(d);
            piday.Year = d.Year;
            piday.Month = d.Month;
            piday.Day = d.Day;
            // weekDay takes all seven values as the day number rises by one each row, so the
            // weekday stop ends the loop well within 400 rows, after at most about 380.
            int TableSize = 400;

            string currRashi = string.Empty;
            string prevRashi = string.Empty;

            TmType dtme = new TmType();
            double jd = 0;
            double sunriseTime;
            double sunset;

            double sunDeg = 0;
            double monDeg = 0;
            short tithi = 0;

            double tithiStartTime = 0;
            double htlDeg = 0;
            double tiKS = 0;
            double moonDeg;
            double currtithi = 0;
            int ind = 0;
            int rashi = 0;

            int yrlen = Astro.SetYearMonthLengths(piday.Year);
            int arrsize = TableSize;

            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();

            Paksharr = new Hashtable();
            tithiarr = new Hashtable();
            Maharr = new Hashtable();
            pAdhik = new Hashtable();
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;
            // Each day's sunrise is searched from noon of that date.
            dtme.Hour = 12;
            dtme.Minute = 0;
            dtme.Second = 0;
            bool gCalcProcOld = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            byte CalcMode = GlobalFunction.OptCalanderMode;
            GlobalFunction.OptCalanderMode = 6;
            double[] asclong = new double[4];
            int gCounter = 0;
            short prevTithi = 0;

            for (ind = 0; ind < arrsize; ind++)
            {
                // weekDay here still holds the weekday of the previous row, which was set near the end
                // of the loop body.
                if (piday.Year > startYear && weekDay == 6)
                    break;

                jd = Astro.Days(piday, dtme);
                sunRiseTime = Astro.SunRise(jd);
                sunriseTime = sunRiseTime;
                // The next sunrise is searched from 1.5 days after this sunrise and bounds the
                // tithi scan below.
                nextSunRiseTime = Astro.SunRise(sunRiseTime + 1.5d);
                sunset = Astro.SunSet(sunRiseTime);
                Astro.TimeNum(sunset);
                Astro.TimeNum(sunriseTime);
                SunDeg = Astro.CalcDegreePanchang(1, sunRiseTime);
                MonDeg = Astro.CalcDegreePanchang(2, sunRiseTime);

                // Each lunar day spans 12°, giving 0..29. For example, moon − sun = 100° gives 8,
                // which is day 9 of the first half (paksha 1).
                tithi = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 12d);
                sunriseTithi = (short)((tithi % 15) + 1);

                // CalculateRashi returns the adhik flag and writes a value into tithiStartTime,
                // which then gives the month: 3 gives (3 + 1) % 12 + 1 = 5, stored as 4, and 11
                // gives 1, stored as 0.
                adhikMasaFlag = CalculateRashi(ref tithiStartTime, MonDeg, SunDeg, sunRiseTime);

                // paksha is 1 for tithi 0..14 and 2 for 15..29; Paksharr stores it less one.
                paksha = (short)Math.Floor(tithi / 15d);
                masa = (short)((tithiStartTime + 1) % 12);
                masa++;
                paksha++;

                // shakaYear is samvatYear, a field this loop reads but does not set, less 135.
                shakaYear = samvatYear - 135;
                weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                spareInt4 = CalculateDayIndex(jd);

                Maharr.Add(gCounter, masa - 1);
                pAdhik.Add(gCounter, adhikMasaFlag);
                tithiarr.Add(gCounter, sunriseTithi);
                // Unlike the other reports, pDayArr holds the DtType date itself rather than its
                // day number.
                pDayArr.Add(gCounter, piday);

                tithiEndTime = sunRiseTime;
                // The scan targets the end of the sunrise tithi: tithi 8 gives htlDeg 9 and a
                // target elongation of 108°, and tithi 29 wraps to 0, a target of 0°.
                htlDeg = Astronomy.Modulo((double)(tithi + 1), 30d);
                tithiStartTime = CalculateTransit(tithiEndTime, htlDeg * 12, 3, 1);
                tithiEndTime = CalculateRashiFirstTime(ref tithiStartTime);

                Paksharr.Add(gCounter, paksha - 1);
                prevTithi = paksha;
                // While tithi boundaries fall before the next sunrise, each step moves to the
                // following boundary and updates sunriseTithi, paksha, the sunRiseTime field and,
                // when the half changes, adhikMasaFlag from positions at that boundary. The row's
                // tables were filled above, so the scan changes only these fields.
                while (tithiStartTime < nextSunRiseTime)
                {
                    AdjustEndingTime(ref tithiEndTime);
                    sunRiseTime = tithiStartTime;

                    currtithi = htlDeg;
                    htlDeg = Astronomy.Modulo(htlDeg + 1, 30d);
                    tithiStartTime = CalculateTransit(sunRiseTime, htlDeg * 12, 3, 1);
                    tithiEndTime = CalculateRashiFirstTime(ref tithiStartTime);

                    // This is the same test as the loop condition, so the loop ends either here or
                    // by never starting.
                    if (!(tithiStartTime < nextSunRiseTime))
                        break;

                    sunriseTithi = (short)(currtithi % 15 + 1);
                    paksha = (short)Math.Floor(currtithi / 15);
                    paksha++;

                    if (prevTithi != paksha)
                    {
                        sunDeg = Astro.CalcDegreePanchang(1, tithiStartTime);
                        monDeg = Astro.CalcDegreePanchang(2, tithiStartTime);
                        adhikMasaFlag = CalculateRashi(ref tiKS, monDeg, sunDeg, nextSunRiseTime);
                    }
                    prevTithi = paksha;
                }

                // The moon's position is taken at the birth time, not at sunrise. weekDay is also
                // refreshed here, and the next pass tests it.
                jd = Astro.Days(piday, GlobalFunction.ActiveSet.TOB);
                weekDay = (short)Astronomy.Modulo(jd + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                moonDeg = Astro.PlanetPosition(2, jd, ref asclong);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                    moonDeg = moonDeg + Astro.CalcAyanamsa(jd) + Astro.CalcNutation(jd) - Astro.CalcCustomAyanamsa(jd, GlobalFunction.OptAyanamsaIndex);

                // The custom ayanamsa is applied first, then the longitude is split into a 0-based
                // sign and degree within the sign.
                rashi = (int)(Math.Floor(moonDeg / 30) + 1 - 1);
                moonDeg = Astronomy.Modulo(moonDeg, 30d);
                pRashiArr.Add(gCounter, rashi);
                pPlanetDegArr.Add(gCounter, moonDeg);

                // The date moves on through Astro.AddDays(piday, 1) after each row.
                piday = Astro.AddDays(piday, 1);
                gCounter++;
            }

            GlobalFunction.OptCalanderMode = CalcMode;
            GlobalFunction.OptCalculationMode = gCalcProcOld;
            return gCounter;
        }

        /// <summary>
        /// For each day from piday to the month's end, finds the sunrise tithi, nakshatra, yoga and
        /// karana, two month numbers (pChMah, pKMah) with their adhik flags, and the ending time of
        /// each element, filling row-keyed tables and returning the row count. A day gets one row,
        /// plus one more each time a tithi, nakshatra or yoga that began during the day also ends
        /// before the next sunrise; those rows repeat the day's date and weekday. An ending of 0
        /// means the element lasts past the next sunrise.
        /// </summary>
        public int CallPanchang4Report(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pPaksh,
                    out Hashtable pTithi, out Hashtable pTithiEnding, out Hashtable pNakshatra, out Hashtable pNEnding,
                    out Hashtable pYoga, out Hashtable pYEnding, out Hashtable pKaran, out Hashtable pKEnding,
                    out Hashtable pChMah, out Hashtable pAdhik, out Hashtable pKMah, out Hashtable pKAdhik)
        {
            Astronomy Astro = new Astronomy();

            string currRashi = string.Empty;
            string prevRashi = string.Empty;

            pDayArr = new Hashtable();
            pDay = new Hashtable();
            pPaksh = new Hashtable();

            pTithi = new Hashtable();
            pTithiEnding = new Hashtable();

            pNakshatra = new Hashtable();
            pNEnding = new Hashtable();

            pYoga = new Hashtable();
            pYEnding = new Hashtable();

            pKaran = new Hashtable();
            pKEnding = new Hashtable();

            pChMah = new Hashtable();
            pAdhik = new Hashtable();
            pKMah = new Hashtable();
            pKAdhik = new Hashtable();

            TmType dtme = new TmType();
            int ind;
            double jd=0;
            double sunriseTime;
            double sunset;

            double sunDeg=0;
            double monDeg=0;
            short tithi;
            short naktrampeStartRashi;
            short yogaStart;
            short vyakaranStart;

            double transitTime = 0;
            double htlDeg;
            double currtithi;
            double tithiNo;
            double tiKS = 0;

            int gCounter = 0;

            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;
            dtme.Hour = 12;
            dtme.Minute = 0;
            dtme.Second = 0;
            GlobalFunction.ActiveSet.OptSunRise = false;
            int alt = 0;
            int startCounter = 0;
            short karnaAdhik = 0;
            bool passedNextSunrise;

            try
            {
                int yrlen = Astro.SetYearMonthLengths(piday.Year);
                int mthlen = Astro.MonthLengths[piday.Month];

                // Rows run from piday to the month's last day: a 30-day month starting on day 10
                // gives 21 days.
                int arrsize = mthlen - piday.Day + 1;

                short prevTithi = 0;
                short chMah = 0;
                short karnaMonth = 0;
                short kMah = 0;

                for (ind = 0; ind < arrsize; ind++)
                {
                    jd = Astro.Days(piday, dtme);
                    sunRiseTime = Astro.SunRise(jd);
                    sunriseTime = sunRiseTime;
                    nextSunRiseTime = Astro.SunRise(sunRiseTime + 1.5d);
                    sunset = Astro.SunSet(sunRiseTime);
                    Astro.TimeNum(sunset);
                    Astro.TimeNum(sunriseTime);
                    SunDeg = Astro.CalcDegreePanchang(1, sunRiseTime);
                    MonDeg = Astro.CalcDegreePanchang(2, sunRiseTime);

                    // All four start values use sunrise longitudes: tithi = elongation/12°
                    // (0..29), nakshatra = moon·3/40, 13°20′ each (0..26), yoga = (moon +
                    // sun)·3/40 (0..26), and karana = elongation/6° (0..59).
                    tithi = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 12d);
                    naktrampeStartRashi = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);
                    yogaStart = (short)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360d) * 3d / 40d);
                    vyakaranStart = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 6d);

                    sunriseTithi = (short)((tithi % 15) + 1);
                    // (n + 1) mod 27 with 0 turned into 27: n = 4 gives 5 and n = 26 gives 27; the
                    // table later stores this less one, which equals n.
                    sunriseNakshatra = (short)Astronomy.Modulo((double)(naktrampeStartRashi + 1), 27d);
                    if (sunriseNakshatra == 0)
                    {
                        sunriseNakshatra = 27;
                    }
                    sunriseYoga = (short)(yogaStart + 1);
                    // moonRasi is 1-based, unlike the 0-based signs in the ephemeris reports.
                    moonRasi = (short)Math.Floor(MonDeg / 30d) + 1;
                    // The 60 karana positions map to 1..11: k = 0 gives 11, k = 57..59 give 8..10,
                    // and any other k gives (k − 1) % 7 + 1 in 1..7, e.g. k = 20 gives 19 % 7 + 1
                    // = 6.
                    if (vyakaranStart == 0)
                    {
                        vyakaranStart = 10;
                    }
                    else if (vyakaranStart > 56)
                    {
                        vyakaranStart = (short)(vyakaranStart - 50);
                    }
                    else
                        vyakaranStart = (short)((vyakaranStart - 1) % 7);
                    sunriseKarana = (short)(vyakaranStart + 1);

                    // The same mapping is applied to the following karana (k + 1, wrapped at 60)
                    // for nextKarana.
                    vyakaranStart = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 6d);
                    vyakaranStart = (short)((vyakaranStart + 1) % 60);
                    if (vyakaranStart == 0)
                    {
                        vyakaranStart = 10;
                    }
                    else if (vyakaranStart > 56)
                    {
                        vyakaranStart = (short)(vyakaranStart - 50);
                    }
                    else
                        vyakaranStart = (short)((vyakaranStart - 1) % 7);
                    nextKarana = (short)(vyakaranStart + 1);
                    // vyakaranStart goes back to the raw 0..59 index, because the karana boundary
                    // search below needs that index, not the mapped number.
                    vyakaranStart = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 6d);

                    // As in the moon-degree report, the value written to transitTime becomes the
                    // month: masa = (value + 1) % 12 + 1.
                    adhikMasaFlag = CalculateRashi(ref transitTime, MonDeg, SunDeg, sunRiseTime);

                    paksha = (short)Math.Floor(tithi / 15d);
                    masa = (short)((transitTime + 1) % 12);
                    masa++;
                    paksha++;

                    shakaYear = samvatYear - 135;
                    // transitTime is cleared so CalculateKarnaRashi receives 0 rather than the
                    // month value just used.
                    transitTime = 0;
                    SunDeg = Astro.CalcDegreePanchang(1, sunRiseTime);
                    MonDeg = Astro.CalcDegreePanchang(2, sunRiseTime);
                    karnaAdhik = CalculateKarnaRashi(ref transitTime, MonDeg, SunDeg, sunRiseTime);

                    karnaMonth = (short)((transitTime + 1) % 12);
                    karnaMonth++;

                    SunDeg = Astro.CalcDegreePanchang(1, sunRiseTime);
                    MonDeg = Astro.CalcDegreePanchang(2, sunRiseTime);
                    weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);


                    pChMah.Add(gCounter, masa - 1);
                    pAdhik.Add(gCounter, adhikMasaFlag);
                    pTithi.Add(gCounter, sunriseTithi);
                    pDayArr.Add(gCounter, piday.Day);
                    pDay.Add(gCounter, weekDay);

                    pKMah.Add(gCounter, karnaMonth - 1);
                    pKAdhik.Add(gCounter, karnaAdhik);

                    // Each element's search starts from this day's sunrise.
                    tithiEndTime = sunRiseTime;
                    nakshatraEndTime = sunRiseTime;
                    yogaEndTime = sunRiseTime;
                    karanaEndTime = sunRiseTime;

                    // rasiEndTime is set just before sunrise.
                    rasiEndTime = sunRiseTime - 0.00001;

                    double sunAyanDeg = Astronomy.Modulo(Astro.CalcDegreePanchang(1, jd) + GlobalFunction.ActiveSet.Dayan, 360d);
                    htlDeg = Astronomy.Modulo((double)(tithi + 1), 30d);
                    transitTime = CalculateTransit(tithiEndTime, htlDeg * 12, 3, 1);
                    tithiEndTime = CalculateRashiFirstTime(ref transitTime);

                    pPaksh.Add(gCounter, (paksha - 1));
                    prevTithi = paksha;
                    chMah = (short)(masa - 1);
                    kMah = (short)(karnaMonth - 1);
                    startCounter = gCounter;
                    passedNextSunrise = false;
                    // startCounter is the day's first row; each further boundary before the next
                    // sunrise opens row gCounter + 1, and alt keeps the highest row any element
                    // has used. The nakshatra and yoga scans restart at startCounter and share
                    // those rows.
                    while (transitTime < nextSunRiseTime)
                    {
                        AdjustEndingTime(ref tithiEndTime);
                        // The row's end time is stored before looking ahead; if the next boundary
                        // also falls before the next sunrise, a row is opened for the tithi that
                        // began here, otherwise that tithi is left to the next day's sunrise row.
                        pTithiEnding.Add(gCounter, tithiEndTime);

                        sunRiseTime = transitTime;
                        currtithi = htlDeg;
                        htlDeg = Astronomy.Modulo(htlDeg + 1, 30d);
                        transitTime = CalculateTransit(sunRiseTime, htlDeg * 12, 3, 1);
                        tithiEndTime = CalculateRashiFirstTime(ref transitTime);

                        if (!(transitTime < nextSunRiseTime))
                        {
                            passedNextSunrise = true;
                            break;
                        }

                        alt = Math.Max(alt, gCounter + 1);
                        gCounter++;
                        // The Contains test keeps date and weekday from being added twice when a
                        // later element reaches a row an earlier one opened.
                        if (!pDayArr.Contains(gCounter))
                        {
                            pDayArr.Add(gCounter, piday.Day);
                            pDay.Add(gCounter, weekDay);
                        }

                        // currtithi is the tithi that began at the boundary just passed: 16 gives
                        // tithi number 2 in paksha 2.
                        tithiNo = (short)(currtithi % 15 + 1);
                        paksha = (short)Math.Floor(currtithi / 15);
                        paksha++;

                        pTithi.Add(gCounter, tithiNo);
                        pPaksh.Add(gCounter, (paksha - 1));

                        // With the half unchanged, both month values stay at the day's values. On
                        // a change into paksha 1 only kMah moves on (karnaMonth % 12), and on a
                        // change into paksha 2 only chMah moves on (masa % 12): masa 5, stored as
                        // 4, becomes 5. The adhik flags are then recomputed from positions at the
                        // boundary.
                        if (prevTithi == paksha)
                        {
                            chMah = (short)(masa - 1);
                            kMah = (short)(karnaMonth - 1);
                        }
                        else
                        {
                            if (paksha == 1)
                            {
                                chMah = (short)(masa - 1);
                                kMah = (short)(karnaMonth % 12);
                            }
                            else
                            {
                                chMah = (short)(masa % 12);
                                kMah = (short)(karnaMonth - 1);
                            }

                            sunDeg = Astro.CalcDegreePanchang(1, transitTime);
                            monDeg = Astro.CalcDegreePanchang(2, transitTime);
                            adhikMasaFlag = CalculateRashi(ref tiKS, monDeg, sunDeg, nextSunRiseTime);

                            tiKS = 0;
                            sunDeg = Astro.CalcDegreePanchang(1, transitTime);
                            monDeg = Astro.CalcDegreePanchang(2, transitTime);
                            karnaAdhik = CalculateRashi(ref tiKS, monDeg, sunDeg, nextSunRiseTime);
                        }
                        pChMah.Add(gCounter, chMah);
                        pAdhik.Add(gCounter, adhikMasaFlag);
                        pKMah.Add(gCounter, kMah);
                        pKAdhik.Add(gCounter, karnaAdhik);
                        prevTithi = paksha;
                    }
                    // passedNextSunrise stays false only when the loop never ran, so the sunrise
                    // tithi outlasts the next sunrise and its ending is 0.
                    if (!passedNextSunrise)
                        pTithiEnding.Add(gCounter, 0);
                    gCounter = startCounter;

                    // Nakshatra rows reuse the tithi rows from startCounter; the first boundary is
                    // (n + 1) mod 27 × 40/3°, e.g. n = 26 gives 0°.
                    pNakshatra.Add(gCounter, sunriseNakshatra - 1);
                    htlDeg = Astronomy.Modulo((double)(naktrampeStartRashi + 1), 27d);
                    transitTime = CalculateTransit(nakshatraEndTime, htlDeg * 40d / 3d, 2, 1);
                    nakshatraEndTime = CalculateRashiFirstTime(ref transitTime);

                    startCounter = gCounter;
                    passedNextSunrise = false;
                    while (transitTime < nextSunRiseTime)
                    {
                        AdjustEndingTime(ref nakshatraEndTime);
                        pNEnding.Add(gCounter, nakshatraEndTime);

                        sunRiseTime = transitTime;
                        htlDeg = Astronomy.Modulo(htlDeg + 1, 27d);
                        // After the step htlDeg is the nakshatra that began at the boundary just
                        // passed, stored less one.
                        sunriseNakshatra = (short)htlDeg;
                        if (sunriseNakshatra == 0)
                        {
                            sunriseNakshatra = 27;
                        }
                        transitTime = CalculateTransit(sunRiseTime, htlDeg * 40d / 3d, 2, 1);
                        nakshatraEndTime = CalculateRashiFirstTime(ref transitTime);

                        if (!(transitTime < nextSunRiseTime))
                        {
                            passedNextSunrise = true;
                            break;
                        }

                        alt = Math.Max(alt, gCounter + 1);
                        gCounter++;
                        if (!pDayArr.Contains(gCounter))
                        {
                            pDayArr.Add(gCounter, piday.Day);
                            pDay.Add(gCounter, weekDay);
                        }

                        pNakshatra.Add(gCounter, sunriseNakshatra - 1);
                    }
                    if (!passedNextSunrise)
                        pNEnding.Add(gCounter, 0);
                    gCounter = startCounter;

                    // The yoga search uses mode 4 with the same 40/3° spacing; sunriseYoga is
                    // reset from the boundary number, giving y + 1 with 27 for 0, so the stored
                    // value y + 1 − 1 is y.
                    htlDeg = Astronomy.Modulo((double)(yogaStart + 1), 27d);
                    transitTime = CalculateTransit(yogaEndTime, htlDeg * 40d / 3d, 4, 1);
                    yogaEndTime = CalculateRashiFirstTime(ref transitTime);
                    sunriseYoga = (short)htlDeg;
                    if (sunriseYoga == 0)
                    {
                        sunriseYoga = 27;
                    }
                    pYoga.Add(gCounter, sunriseYoga - 1);

                    startCounter = gCounter;
                    passedNextSunrise = false;
                    while (transitTime < nextSunRiseTime)
                    {
                        AdjustEndingTime(ref yogaEndTime);
                        pYEnding.Add(gCounter, yogaEndTime);

                        sunRiseTime = transitTime;
                        htlDeg = Astronomy.Modulo(htlDeg + 1, 27d);
                        transitTime = CalculateTransit(sunRiseTime, htlDeg * 40d / 3d, 4, 1);
                        yogaEndTime = CalculateRashiFirstTime(ref transitTime);

                        if (!(transitTime < nextSunRiseTime))
                        {
                            passedNextSunrise = true;
                            break;
                        }

                        alt = Math.Max(alt, gCounter + 1);
                        gCounter++;
                        if (!pDayArr.Contains(gCounter))
                        {
                            pDayArr.Add(gCounter, piday.Day);
                            pDay.Add(gCounter, weekDay);
                        }

                        sunriseYoga = (short)htlDeg;
                        if (sunriseYoga == 0)
                        {
                            sunriseYoga = 27;
                        }
                        pYoga.Add(gCounter, sunriseYoga - 1);
                    }
                    if (!passedNextSunrise)
                        pYEnding.Add(gCounter, 0);
                    gCounter = startCounter;

                    // Karana keeps a single row: its end time when the next 6° boundary falls
                    // before the next sunrise, otherwise 0, and an existing entry for the row is
                    // overwritten. Example: elongation 125° gives k = 20 and a target of 126°.
                    htlDeg = Astronomy.Modulo((double)(vyakaranStart + 1), 60d);
                    transitTime = CalculateTransit(karanaEndTime, htlDeg * 6, 3, 1);
                    karanaEndTime = CalculateRashiFirstTime(ref transitTime);
                    pKaran.Add(gCounter, sunriseKarana - 1);
                    if (transitTime < nextSunRiseTime)
                    {
                        AdjustEndingTime(ref karanaEndTime);

                        if (!pKEnding.Contains(gCounter))
                            pKEnding.Add(gCounter, karanaEndTime);
                        else
                            pKEnding[gCounter] = karanaEndTime;
                    }
                    else
                    {
                        pKEnding.Add(gCounter, 0);
                    }

                    piday = Astro.AddDays(piday, 1);

                    // The next day starts after the highest row used: base 5 with one extra tithi
                    // row and two extra nakshatra rows gives alt 7, so the next day's base is 8.
                    if (alt > gCounter)
                        gCounter = alt;
                    ++gCounter;
                }
            }
            catch (System.Exception ex)
            {
            }
            // Returns the next free row, which equals the number of rows; if an exception was
            // caught, it is the value gCounter had when the work stopped.
            return gCounter;
        }
        #endregion
     }
}

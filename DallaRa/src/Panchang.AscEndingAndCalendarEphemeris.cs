/*
 * Builds day-by-day tables for Panchang reports: the twelve rising-sign values for each remaining
 * day of a month, the Moon's sign and degree with regional calendar dates over about a year,
 * planet signs and degrees at five-day or monthly steps, and sunrise and sunset times. Each report
 * method creates its own Astronomy instance, moves a DtType forward with AddDays or a month
 * offset, and fills Hashtables or arrays keyed by row index. Regional dates come from
 * CallAfterCalanderChange, which switches GlobalFunction.ActiveSet to a fixed location chosen by
 * OptCalanderMode, runs ByWeek, Surya, SauramSGU or DrikSGU, and reads the results from the shared
 * spareInt fields. The report methods set global options such as OptCalculationMode,
 * OptCalanderMode and OptRahu and put their old values back at the end; OptSunRise and Lmt1 are
 * set but not restored.
 */
using System;
using System.Collections;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Fills one row per day from piday to the end of its month. pDayArr[k] holds the date
        /// string, pDay[k] the weekday, and pRashiArr[k] a 12-element array in which slot i is
        /// AscendantSignEndHours for sign i+1. pAyanDeg and pAyanIndex are worked out once, for the
        /// start date only, and are not given per row.
        /// </summary>
        public void CallAscEnding1Report(DtType piday, out  Hashtable pDayArr, out Hashtable pDay, out Hashtable pRashiArr, out double pAyanDeg, out ushort pAyanIndex)
        {
            Astronomy calc = new Astronomy();
            double[] ArrLagnaSeconds = new double[12];
            int k = 0;
            double JD;
            int BoDaysleft;
            pDay = new Hashtable();
            pDayArr = new Hashtable();
            pRashiArr = new Hashtable();
            calc.SetYearMonthLengths(piday.Year);
            // SetYearMonthLengths(year) must run before MonthLengths is read, since it fills the month-length table for
            // that year.
            int lastday = calc.MonthLengths[piday.Month];
            if (piday.Month == 2)
                lastday = 29;
            // These are the days left in the month, counting piday itself. Day 27 of a 31-day
            // month gives 31 - 27 + 1 = 5 rows, keyed 0 to 4.
            BoDaysleft = lastday - piday.Day + 1;
            // OptSunRise and Lmt1 are written on shared settings and stay that way after the
            // method returns; only OptCalculationMode is saved and put back.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0d;
            bakTOB.Hour = 12;
            bakTOB.Minute = 0;
            bakTOB.Second = 0;
            // OptCalculationMode is forced on for the whole loop. Its old value waits in _akz and
            // is written back after the last row.
            bool _akz = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            // This start-date JD at the active TOB is used only for the ayanamsa below; the loop
            // works out its own JD for each day.
            JD = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
            // pAyanIndex is looked up from OptAyanamsaName and is only handed back to the caller;
            // the branch below is chosen by OptAyanamsaIndex instead.
            pAyanIndex = calc.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            // A positive ayanamsa index picks a chosen ayanamsa; otherwise it is the sum of CalcAyanamsa
            // and CalcNutation.
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                pAyanDeg = calc.CalcCustomAyanamsa(JD, GlobalFunction.OptAyanamsaIndex);
            }
            else
            {
                pAyanDeg = calc.CalcAyanamsa(JD) + calc.CalcNutation(JD);
            }
            for (k = 0; k < BoDaysleft; k++)
            {
                JD = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
                // The weekday is JD shifted by the zone term dZone/360 and by one, reduced modulo
                // 7 and truncated to Int16. It is stored in the shared weekDay field, and the
                // other reports use the same formula.
                weekDay = (Int16)Astronomy.Modulo(JD + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                // Rows are keyed by the loop counter, so keys run 0..BoDaysleft-1 with no gaps.
                pDayArr.Add(k, piday.DateToStr());
                pDay.Add(k, weekDay);
                double[] degs = null;
                // A new array is made for each day because the Hashtable keeps a reference to it;
                // with one shared array, every row would show the last day's values.
                degs = new double[12];
                for (int i = 0; i < 12; i++)
                {
                    // Signs are passed as 1..12 while the array is 0-based, so degs[0] belongs to
                    // sign 1 and degs[11] to sign 12.
                    degs[i] = calc.AscendantSignEndHours(piday, (ushort)(i + 1));
                }
                pRashiArr.Add(k, degs);
                // AddDays(piday, 1) moves the date on by one day; the next turn of the loop relies on
                // it.
                piday = calc.AddDays(piday, 1);
            }
            // Put back the caller's calculation mode, which was switched on for the per-day calls
            // above.
            GlobalFunction.OptCalculationMode = _akz;
        }
        /// <summary>
        /// Single-day version of the report above: only the twelve rising-sign degrees for piday,
        /// with the weekday stored in weekDay as a side effect.
        /// </summary>
        public void CallAscEnding1ReportForCity(DtType piday, out double[] pAscDeg)
        {
            // Uses the same global setup as the month report: OptSunRise off, Lmt1 set, bakTOB at
            // noon, and OptCalculationMode forced on for the calculation and restored afterward.
            Astronomy calc = new Astronomy();
            pAscDeg = new double[12];
            double JD = 0;
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0d;
            bakTOB.Hour = 12;
            bakTOB.Minute = 0;
            bakTOB.Second = 0;
            bool _akz = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            JD = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
            // The weekday goes only into the shared weekDay field; the caller reads it from there,
            // not from an out parameter.
            weekDay = (Int16)Astronomy.Modulo(JD + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
            for (int i = 0; i < 12; i++)
            {
                // pAscDeg[i] belongs to sign i+1, matching one row of pRashiArr in the month
                // report.
                pAscDeg[i] = calc.AscendantSignEndHours(piday, (ushort)(i + 1));
            }
            GlobalFunction.OptCalculationMode = _akz;
        }
        /// <summary>
        /// Walks day by day from a start date moved by AddPanchangStartDays, for at most 400 days.
        /// Each row records the date, the Moon's 0-based sign, its degree within the sign, and the
        /// national-calendar day and month from ByWeek. The method returns the row count, which is
        /// also the number of keys 0..count-1 in every Hashtable.
        /// </summary>
        public int CallEphemeriesNationalCalendarMoonDegree(DtType piday, out Hashtable pDayArr, out Hashtable pPlanetDegArr, out Hashtable pRashiArr, out Hashtable tithiarr, out Hashtable Maharr)
        {
            Astronomy calc = new Astronomy();
            // startyear is read before AddPanchangStartDays moves the date, so the stop test below
            // compares with the caller's year, not the shifted one.
            int startyear = piday.Year;
            DateTime dt = new DateTime(piday.Year, piday.Month, piday.Day);
            dt = AddPanchangStartDays(dt);
            piday.Year = dt.Year;
            piday.Month = dt.Month;
            piday.Day = dt.Day;
            string RiseString;
            string SetString;
            TmType SetSunRiseTob;
            SetSunRiseTob = default(TmType);
            double dsunrise, sunsettemp;
            Int16 tithii;
            double starts;
            double DSSMSS;
            int tc;
            int tti;
            double jd;
            // Month lengths are loaded for the shifted start year only; AddDays is left to carry
            // the date into later months and years.
            calc.SetYearMonthLengths(piday.Year);
            // The 400-day cap bounds the loop even if the stop test below never fires.
            int maxx = 400;
            int days = maxx;
            int count = 0;
            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();
            tithiarr = new Hashtable();
            Maharr = new Hashtable();
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0d;
            // SetSunRiseTob at noon is used only for the JD given to the sunrise search; the Moon
            // position later uses the active TOB.
            SetSunRiseTob.Hour = 12;
            SetSunRiseTob.Minute = 0;
            SetSunRiseTob.Second = 0;
            bool _akz = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            // OptCalanderMode is saved in _anil, set to 6 for the run, and restored after the
            // loop.
            byte _anil = GlobalFunction.OptCalanderMode;
            GlobalFunction.OptCalanderMode = 6;
            // enmArr is a scratch buffer passed by ref to every PlanetPosition call; only the
            // returned longitude is used.
            double[] enmArr = new double[4];
            double angam = 0;
            int j = 0;
            for (j = 0; j < days; j++)
            {
                // weekDay still holds the value set at the end of the previous pass (or the
                // field's earlier value on the first pass). The walk therefore ends on the day
                // after a weekday-6 day, once the date has moved past startyear.
                if (piday.Year > startyear && weekDay == 6)
                {
                    break;
                }
                // A noon JD gives the day's sunrise. Searching from 1.5 days later then finds the
                // following sunrise, which bounds the tithi scan.
                jd = calc.Days(piday, SetSunRiseTob);
                sunRiseTime = calc.SunRise(jd);
                dsunrise = sunRiseTime;
                // nextSunRiseTime is the next sunrise, searched from about 1.5 days after this sunrise; tithis
                // are followed only until it.
                nextSunRiseTime = calc.SunRise(sunRiseTime + 1.5d);
                sunsettemp = calc.SunSet(sunRiseTime);
                RiseString = calc.TimeNum(sunsettemp).ToString();
                SetString = calc.TimeNum(dsunrise).ToString();
                // The tithi index is the Moon-minus-Sun angle in 12-degree steps, read from the
                // fields MonDeg and SunDeg as they stand. An angle of 100 degrees gives
                // floor(100/12) = 8.
                tithii = (Int16)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg,360.0d)/12.0d);
                weekDay = (Int16)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0d - 1.0d, 7.0d);
                // ByWeek fills the spareInt fields for this date; two of them are copied into the
                // row at the end of the pass.
                ByWeek(piday);
                pDayArr.Add(count, piday);
                tithiEndTime = sunRiseTime;
                // The next tithi index wraps from 29 to 0, so its boundary angle tti*12 runs up to
                // 348 and then back to 0. With tithii = 8, the first boundary asked for is 108
                // degrees.
                tti = (int)Astronomy.Modulo((tithii + 1.0), 30.0);
                // CalculateTransit gets the search start and the boundary angle tti*12. Its result
                // is compared with nextSunRiseTime, so it is used as a time on the same scale as
                // SunRise.
                starts = CalculateTransit(tithiEndTime, (tti) * 12, 3, 1);
                tithiEndTime = BdltoDou(ref starts);
                // Each pass moves on to the following 12-degree boundary, so the loop walks the
                // tithi boundaries that fall before the next sunrise. When none does, the body
                // never runs and sunriseTithi keeps its earlier value.
                while (starts < nextSunRiseTime)
                {
                    AscdeltoDou(ref tithiEndTime);
                    // sunRiseTime is reused as the start of the next search, so after this loop it
                    // no longer holds the day's sunrise.
                    sunRiseTime = starts;
                    // DSSMSS keeps the index of the tithi whose boundary was just passed, before
                    // tti moves on. Index 17 later gives 17 % 15 + 1 = 3.
                    DSSMSS = tti;
                    tti = (int)Astronomy.Modulo((tti + 1), 30);
                    starts = CalculateTransit(sunRiseTime, tti * 12, 3, 1);
                    tithiEndTime = BdltoDou(ref starts);
                    // Leaving here means sunriseTithi is set only while a later boundary still
                    // falls before the next sunrise.
                    if (starts >= nextSunRiseTime)
                        break;
                    // sunriseTithi holds the paksha-day 1..15 of the tithi that ended.
                    sunriseTithi = (Int16)((DSSMSS % 15) + 1);
                }
                // The Moon is taken at the active TOB for the same date, and the weekday is worked
                // out again from this JD.
                jd = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
                weekDay = (Int16)Astronomy.Modulo(jd + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                // Body 2 is taken as the Moon here; with a chosen ayanamsa the default one (CalcAyanamsa +
                // CalcNutation) is swapped for it.
                angam = calc.PlanetPosition((byte)2, jd, ref enmArr);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    // PlanetPosition's result is treated as already reduced by the default
                    // ayanamsa: the default is added back and the custom one taken off. With a
                    // default of 24.1, a custom value of 23.9 and 100.0 from PlanetPosition, angam
                    // becomes 100.2.
                    angam = Astronomy.Modulo(angam + calc.CalcAyanamsa(jd) + calc.CalcNutation(jd) - calc.CalcCustomAyanamsa(jd, GlobalFunction.OptAyanamsaIndex), 360.0d);
                }
                // The +1 and -1 cancel, so this is the 0-based sign. An angam of 95.5 gives sign
                // 3, and the next line leaves 5.5 degrees within the sign.
                tc = (int)(((System.Math.Floor(angam / 30.0d) + 1.0d) - 1.0d));
                angam = Astronomy.Modulo(angam, 30.0d);
                pRashiArr.Add(count, tc);
                pPlanetDegArr.Add(count, angam);
                // spareInt4 and spareInt3 are the national day and month set by ByWeek for this date; the
                // month is stored 0-based.
                tithiarr.Add(count, spareInt4);
                Maharr.Add(count, spareInt3 - 1);
                // Advance one day; the stop test at the top of the next pass sees this new date
                // together with the weekday just computed.
                piday = calc.AddDays(piday, 1);
                count++;
            }
            GlobalFunction.OptCalanderMode = _anil;
            GlobalFunction.OptCalculationMode = _akz;
            // count equals the number of rows added, so callers can index keys 0..count-1.
            return count;
        }
        /// <summary>
        /// Follows the same day walk as CallEphemeriesNationalCalendarMoonDegree and adds two
        /// tables, NepaliTithi and NepaliMah. Both are filled each day from CallAfterCalanderChange
        /// run in mode 5.
        /// </summary>
        public int CallEphemeriesNational_NepaliCalendarMoonDegree(DtType piday, out Hashtable pDayArr, out Hashtable pPlanetDegArr, out Hashtable pRashiArr, out Hashtable tithiarr, out Hashtable Maharr, out Hashtable NepaliTithi, out Hashtable NepaliMah)
        {
            Astronomy calc = new Astronomy();
            int startyear = piday.Year;
            DateTime dt = new DateTime(piday.Year, piday.Month, piday.Day);
            dt = AddPanchangStartDays(dt);
            piday.Year = dt.Year;
            piday.Month = dt.Month;
            piday.Day = dt.Day;
            string RiseString;
            string SetString;
            TmType SetSunRiseTob;
            SetSunRiseTob = default(TmType);
            double dsunrise, sunsettemp;
            Int16 tithii;
            double starts;
            double DSSMSS;
            int tc;
            int tti;
            double jd;
            calc.SetYearMonthLengths(piday.Year);
            int maxx = 400;
            int days = maxx;
            int count = 0;
            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();
            tithiarr = new Hashtable();
            Maharr = new Hashtable();
            NepaliTithi = new Hashtable();
            NepaliMah = new Hashtable();
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0d;
            SetSunRiseTob.Hour = 12;
            SetSunRiseTob.Minute = 0;
            SetSunRiseTob.Second = 0;
            bool _akz = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            byte _anil = GlobalFunction.OptCalanderMode;
            GlobalFunction.OptCalanderMode = 6;
            double[] enmArr = new double[4];
            double angam = 0;
            int j = 0;
            // These locals take CallAfterCalanderChange's outputs by position, so their names do
            // not match the values they receive.
            int _saka = 0;
            int _samvat = 0;
            int _paksha = 0;
            int _badi_sudi = 0;
            int _ny_y = 0;
            int _ny_m = 0;
            int _ny_b = 0;
            for (j = 0; j < days; j++)
            {
                // As in the national report, weekDay here is the previous pass's value, so the
                // walk stops the day after a weekday-6 day once past startyear.
                if (piday.Year > startyear && weekDay == 6)
                {
                    break;
                }
                jd = calc.Days(piday, SetSunRiseTob);
                sunRiseTime = calc.SunRise(jd);
                dsunrise = sunRiseTime;
                nextSunRiseTime = calc.SunRise(sunRiseTime + 1.5d);
                sunsettemp = calc.SunSet(sunRiseTime);
                RiseString = calc.TimeNum(sunsettemp).ToString();
                SetString = calc.TimeNum(dsunrise).ToString();
                tithii = (Int16)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0d) / 12.0d);
                weekDay = (Int16)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0d - 1.0d, 7.0d);
                // After the mode-5 call the mode is set to 0, so from the second pass on
                // OptCalanderMode is 0 rather than the 6 set above; _anil is restored after the
                // loop.
                GlobalFunction.OptCalanderMode = 5; //Nepal
                // Out arguments match by position: _ny_y gets the calendar day (spareInt4), _ny_b
                // the samvat, _ny_m the saka, _samvat the month (spareInt3) and _saka the adhik
                // value (spareInt8).
                CallAfterCalanderChange(piday, out _paksha, out _ny_y, out _ny_b, out _ny_m, out _samvat, out _saka);
                GlobalFunction.OptCalanderMode = 0;
                // ByWeek runs after the Nepal call and overwrites spareInt3 to spareInt7. tithiarr
                // and Maharr therefore hold the national calendar, while the Nepal values were
                // already copied into the locals.
                ByWeek(piday);
                pDayArr.Add(count, piday);
                tithiEndTime = sunRiseTime;
                tti = (int)Astronomy.Modulo((tithii + 1.0), 30.0);
                starts = CalculateTransit(tithiEndTime, (tti) * 12, 3, 1);
                tithiEndTime = BdltoDou(ref starts);
                while (starts < nextSunRiseTime)
                {
                    AscdeltoDou(ref tithiEndTime);
                    sunRiseTime = starts;
                    DSSMSS = tti;
                    tti = (int)Astronomy.Modulo((tti + 1), 30);
                    starts = CalculateTransit(sunRiseTime, tti * 12, 3, 1);
                    tithiEndTime = BdltoDou(ref starts);
                    if (starts >= nextSunRiseTime)
                        break;
                    sunriseTithi = (Int16)((DSSMSS % 15) + 1);
                }
                jd = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
                weekDay = (Int16)Astronomy.Modulo(jd + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                angam = calc.PlanetPosition((byte)2, jd, ref enmArr);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    angam = Astronomy.Modulo(angam + calc.CalcAyanamsa(jd) + calc.CalcNutation(jd) - calc.CalcCustomAyanamsa(jd, GlobalFunction.OptAyanamsaIndex), 360.0d);
                }
                tc = (int)(((System.Math.Floor(angam / 30.0d) + 1.0d) - 1.0d));
                angam = Astronomy.Modulo(angam, 30.0d);
                pRashiArr.Add(count, tc);
                pPlanetDegArr.Add(count, angam);
                tithiarr.Add(count, spareInt4);
                Maharr.Add(count, spareInt3 - 1);
                // NepaliTithi stores the Nepal calendar day, and NepaliMah stores its month made
                // 0-based by the -1.
                NepaliTithi.Add(count, _ny_y);
                NepaliMah.Add(count, _samvat - 1);
                piday = calc.AddDays(piday, 1);
                count++;
            }
            // Both global modes go back to the caller's values, undoing the 6 and the 0 set during
            // the loop.
            GlobalFunction.OptCalanderMode = _anil;
            GlobalFunction.OptCalculationMode = _akz;
            return count;
        }
        /// <summary>
        /// Builds 76 rows from piday. Each row holds the Bengali Drik day and month (mode 2); the
        /// Bengali Surya day, month and paksha (mode 1); the date; the day of month; the weekday;
        /// and the sign and degree within the sign for slots 1..12. pAyanDeg is worked out once,
        /// for the start date.
        /// </summary>
        public void CallEphemeriesReportPunjabi_Bengali(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pPlanetDegArr, out Hashtable pRashiArr, out double pAyanDeg, out string[] Paksharr, out string[] thithiarr, out string[] Maharr, out DateTime[] dtarr, out string[] BengaliTithi, out string[] BengaliMah)
        {
            Astronomy calc = new Astronomy();
            int k = 0;
            int days;
            int j = 0;
            double JD;
            pDay = new Hashtable();
            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();
            DateTime dt = new DateTime(piday.Year, piday.Month, piday.Day);
            double[] degs = null;
            int[] tithi = null;
            double[] dm = null;
            string RiseString;
            string SetString;
            TmType SetSunRiseTob;
            SetSunRiseTob = default(TmType);
            int DayNo = 0;
            int i;
            double Doy = 0;
            calc.SetYearMonthLengths(piday.Year);
            int lastday = calc.MonthLengths[piday.Month];
            // days must match the length of the six output arrays, since rows are written by index
            // j up to days-1.
            days = 76;
            Paksharr = new string[76];
            thithiarr = new string[76];
            Maharr = new string[76];
            dtarr = new DateTime[76];
            BengaliTithi = new string[76];
            BengaliMah = new string[76];
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0d;
            SetSunRiseTob.Hour = GlobalFunction.ActiveSet.TOB.Hour;
            SetSunRiseTob.Minute = GlobalFunction.ActiveSet.TOB.Minute;
            SetSunRiseTob.Second = GlobalFunction.ActiveSet.TOB.Second;
            bool _akz = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            JD = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                pAyanDeg = calc.CalcCustomAyanamsa(JD, GlobalFunction.OptAyanamsaIndex);
            }
            else
            {
                pAyanDeg = calc.CalcAyanamsa(JD) + calc.CalcNutation(JD);
            }
            double[] enmArr = new double[4];
            int _saka;
            int _samvat;
            int _paksha;
            int _badi_sudi;
            int _ny_y;
            int _ny_m;
            int _ny_b;
            // The caller's calendar mode is kept in _anil, because each row switches it to 2 and
            // then to 1.
            byte _anil = GlobalFunction.OptCalanderMode;
            for (j = 0; j < days; j++)
            {
                GlobalFunction.OptCalanderMode = 2; //Bengali_Drik
                // Out arguments match by position: _badi_sudi gets the calendar day (spareInt4),
                // _samvat the month (spareInt3) and _paksha the paksha (spareInt9).
                CallAfterCalanderChange(piday, out _paksha, out _badi_sudi, out _ny_y, out _ny_m, out _samvat, out _saka);
                BengaliTithi[j] = _badi_sudi.ToString();
                BengaliMah[j] = _samvat.ToString();
                GlobalFunction.OptCalanderMode = 1; //Bengali Surya
                // The Surya call comes second, so Paksharr, thithiarr and Maharr hold the mode-1
                // results.
                CallAfterCalanderChange(piday, out _paksha, out _badi_sudi, out _ny_y, out _ny_m, out _samvat, out _saka);
                thithiarr[j] = _badi_sudi.ToString();
                Maharr[j] = _samvat.ToString();
                Paksharr[j] = _paksha.ToString();
                dtarr[j] = new DateTime(piday.Year, piday.Month, piday.Day);
                // JD is worked out after CallAfterCalanderChange has put a copy of the caller's
                // settings back as the active set.
                JD = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
                weekDay = (Int16)Astronomy.Modulo(JD + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                // Only the day of the month is kept here, unlike the date string stored by the
                // month-long reports.
                pDayArr.Add(j, piday.Day);
                pDay.Add(j, weekDay);
                degs = null;
                // The arrays have 13 entries, with slot 0 unused, so the slot number equals the
                // body number passed to PlanetPosition for slots 1 to 7 and 10 to 12.
                degs = new double[13];
                tithi = null;
                tithi = new int[13];
                dm = null;
                dm = new double[13];
                for (DayNo = 1; DayNo < 13; DayNo++)
                {
                    if (DayNo < 13)
                    {
                        if (DayNo == 8 || DayNo == 9)
                        {
                            // Slots 8 and 9 take the same body, 8 when OptRahu is set and 9
                            // otherwise, and slot 9 is placed 180 degrees away. A body at 10
                            // degrees gives 190 in slot 9.
                            if (GlobalFunction.OptRahu == true)
                            {
                                if (DayNo == 8)
                                {
                                    degs[DayNo] = calc.PlanetPosition(8, JD, ref enmArr);
                                }
                                else
                                {
                                    degs[DayNo] = Astronomy.Modulo(calc.PlanetPosition(8, JD, ref enmArr) - 180, 360);
                                }
                            }
                            else
                            {
                                if (DayNo == 8)
                                {
                                    degs[DayNo] = calc.PlanetPosition(9, JD, ref enmArr);
                                }
                                else
                                {
                                    degs[DayNo] = Astronomy.Modulo(calc.PlanetPosition(9, JD, ref enmArr) - 180, 360);
                                }
                            }
                        }
                        else
                        {
                            // Every slot other than 8 and 9 uses its own number as the body code.
                            degs[DayNo] = calc.PlanetPosition((byte)DayNo, JD, ref enmArr);
                        }
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        {
                            // The same ayanamsa swap as in the Moon reports is applied, after the
                            // 180-degree shift for slot 9.
                            degs[DayNo] = Astronomy.Modulo(degs[DayNo] + calc.CalcAyanamsa(JD) + calc.CalcNutation(JD) - calc.CalcCustomAyanamsa(JD, GlobalFunction.OptAyanamsaIndex), 360d);
                        }
                    }
                    // tithi[DayNo] gets the 0-based sign and dm[DayNo] the degree within it; 250.0
                    // gives sign 8 and 10.0 degrees.
                    tithi[DayNo] = (int)(((System.Math.Floor(degs[DayNo] / 30d) + 1d) - 1d));
                    dm[DayNo] = Astronomy.Modulo(degs[DayNo], 30d);
                }
                // Each row stores its own 13-entry arrays, read from index 1.
                pPlanetDegArr.Add(j, dm);
                pRashiArr.Add(j, tithi);
                // AddDays(piday, 5) moves on five days, so the 76 rows cover 380 days.
                piday=calc.AddDays(piday, 5);
            }
            GlobalFunction.OptCalculationMode = _akz;
            GlobalFunction.OptCalanderMode = _anil;
        }
        /// <summary>
        /// Builds 12 monthly rows from piday. Each row holds the Malayalam Drik day and month (mode
        /// 4); the Tamil Surya day, month and paksha (mode 3); the date; the day; the weekday; that
        /// row's ayanamsa in pAyanDeg; and the sign and degree within the sign for slots 1..12.
        /// </summary>
        public void CallEphemeriesReportTamilKerala(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pPlanetDegArr, out Hashtable pRashiArr, out Hashtable pAyanDeg, out string[] Paksharr, out string[] thithiarr, out string[] Maharr, out DateTime[] dtarr, out string[] KeralaTithi, out string[] KeralaMah)
        {
            Astronomy calc = new Astronomy();
            int k = 0;
            int days;
            int j = 0;
            double JD;
            pDay = new Hashtable();
            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();
            pAyanDeg = new Hashtable();
            // dt keeps the original start date, and each row's date is taken as a month offset
            // from it.
            DateTime dt = new DateTime(piday.Year, piday.Month, piday.Day);
            double[] degs = null;
            int[] tithi = null;
            double[] dm = null;
            string RiseString;
            string SetString;
            TmType SetSunRiseTob;
            SetSunRiseTob = default(TmType);
            int DayNo = 0;
            int i;
            double Doy = 0;
            double AyanMop;
            calc.SetYearMonthLengths(piday.Year);
            int lastday = calc.MonthLengths[piday.Month];
            // The loop count matches the length of the six output arrays.
            days = 12;
            Paksharr = new string[12];
            thithiarr = new string[12];
            Maharr = new string[12];
            dtarr = new DateTime[12];
            KeralaTithi = new string[12];
            KeralaMah = new string[12];
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0d;
            SetSunRiseTob.Hour = GlobalFunction.ActiveSet.TOB.Hour;
            SetSunRiseTob.Minute = GlobalFunction.ActiveSet.TOB.Minute;
            SetSunRiseTob.Second = GlobalFunction.ActiveSet.TOB.Second;
            bool _akz = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            JD = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
            double[] enmArr = new double[4];
            double ayadeg = 0;
            int _saka;
            int _samvat;
            int _paksha;
            int _badi_sudi;
            int _ny_y;
            int _ny_m;
            byte _anil = GlobalFunction.OptCalanderMode;
            for (j = 0; j < days; j++)
            {
                GlobalFunction.OptCalanderMode = 4; //Malayalam Drik
                // As in the Bengali report, _badi_sudi is the calendar day, _samvat the month and
                // _paksha the paksha, matched by position.
                CallAfterCalanderChange(piday, out _paksha, out _badi_sudi, out _ny_y, out _ny_m, out _samvat, out _saka);
                KeralaTithi[j] = _badi_sudi.ToString();
                KeralaMah[j] = _samvat.ToString();
                GlobalFunction.OptCalanderMode = 3; //Tamil Surya
                CallAfterCalanderChange(piday, out _paksha, out _badi_sudi, out _ny_y, out _ny_m, out _samvat, out _saka);
                thithiarr[j] = _badi_sudi.ToString();
                Maharr[j] = _samvat.ToString();
                Paksharr[j] = _paksha.ToString();
                dtarr[j] = new DateTime(piday.Year, piday.Month, piday.Day);
                JD = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
                // Unlike the Bengali report, the ayanamsa is worked out for every row's JD and
                // stored under its row key.
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    ayadeg = calc.CalcCustomAyanamsa(JD, GlobalFunction.OptAyanamsaIndex);
                }
                else
                {
                    ayadeg = calc.CalcAyanamsa(JD) + calc.CalcNutation(JD);
                }
                pAyanDeg.Add(j, ayadeg);
                weekDay = (Int16)Astronomy.Modulo(JD + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                pDayArr.Add(j, piday.Day);
                pDay.Add(j, weekDay);
                degs = null;
                degs = new double[13];
                tithi = null;
                tithi = new int[13];
                dm = null;
                dm = new double[13];
                // OptRahu is saved here because slots 8 and 9 overwrite it; it is restored once
                // the twelve slots are done.
                bool _ndk = GlobalFunction.OptRahu;
                for (DayNo = 1; DayNo < 13; DayNo++)
                {
                    if (DayNo < 13)
                    {
                        // Slot 8 is computed with OptRahu set to true and slot 9 with it set to
                        // false. Slots 10 to 12 then run with OptRahu still false.
                        if (DayNo == 8)
                        {
                            GlobalFunction.OptRahu = true;
                            degs[DayNo] = calc.PlanetPosition((byte)8, JD, ref enmArr);
                        }
                        if (DayNo == 9)
                        {
                            GlobalFunction.OptRahu = false;
                            degs[DayNo] = calc.PlanetPosition((byte)9, JD, ref enmArr);
                        }
                        else
                        {
                            degs[DayNo] = calc.PlanetPosition((byte)DayNo, JD, ref enmArr);
                        }
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        {
                            degs[DayNo] = Astronomy.Modulo(degs[DayNo] + calc.CalcAyanamsa(JD) + calc.CalcNutation(JD) - calc.CalcCustomAyanamsa(JD, GlobalFunction.OptAyanamsaIndex), 360d);
                        }
                    }
                    tithi[DayNo] = (int)(((System.Math.Floor(degs[DayNo] / 30d) + 1d) - 1d));
                    dm[DayNo] = Astronomy.Modulo(degs[DayNo], 30d);
                }
                GlobalFunction.OptRahu = _ndk;
                pPlanetDegArr.Add(j, dm);
                pRashiArr.Add(j, tithi);
                // The month is raised from the start date, with the year carried and the day
                // kept within the month.
                DateTime nm = dt.AddMonths(j + 1);
                // Offsetting from dt rather than from the last row keeps month ends. A 31 January
                // start gives the last day of February, then 31 March.
                piday.Year = nm.Year;
                piday.Month = nm.Month;
                piday.Day = nm.Day;
            }
            GlobalFunction.OptCalculationMode = _akz;
            GlobalFunction.OptCalanderMode = _anil;
        }
        /// <summary>
        /// Returns sunrise and sunset for each day from piday to the end of its month.
        /// pRiseSet[k][0] holds the sunrise and pRiseSet[k][1] the sunset, both found from that
        /// day's noon JD. With a 30-day month, day 25 gives 6 rows, and the return value is that
        /// count.
        /// </summary>
        public int CallPanchSunRiseSunSet(DtType piday, out Hashtable pDayArr, out double[][] pRiseSet)
        {
            Astronomy calc = new Astronomy();
            int k;
            int days;
            TmType SetSunRiseTob;
            SetSunRiseTob = default(TmType);
            calc.SetYearMonthLengths(piday.Year);
            int lastday = calc.MonthLengths[piday.Month];
            days = lastday - piday.Day + 1;
            pDayArr = new Hashtable();
            // The jagged array is sized and every inner pair is allocated before any calculation,
            // so it always has days rows of length 2.
            pRiseSet = new double[days][];
            for (k = 0; k < days; k++)
            {
                pRiseSet[k] = new double[2];
            }
            try
            {
                double JD = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0d;
                SetSunRiseTob.Hour = 12;
                SetSunRiseTob.Minute = 0;
                SetSunRiseTob.Second = 0;
                for (k = 0; k < days; k++)
                {
                    JD = calc.Days(piday, SetSunRiseTob);
                    pDayArr.Add(k, piday.DateToStr());
                    // Both times are searched from the same noon JD; the Moon reports instead pass
                    // the sunrise time to SunSet.
                    pRiseSet[k][0] = calc.SunRise(JD);
                    pRiseSet[k][1] = calc.SunSet(JD);
                    piday = calc.AddDays(piday, 1);
                }
            }
            catch (Exception ex)
            {

            }
            return days;
        }
        /// <summary>
        /// Writes an angle as whole degrees and minutes through a language-string format, with a
        /// language-string prefix for negative values. The sign is taken before the absolute value,
        /// so -5.5 and 5.5 differ only by that prefix.
        /// </summary>
        void DegtoStrray(double d, out string s)
        {
            s = string.Empty;
            try
            {
                if (d < 0.0)
                {
                    s = Transliteration.GetLanguageString(340676844);
                }
                else
                    s = string.Empty;
                d = Math.Abs(d);
                int num = (int)Math.Floor(d);
                // Each step takes the fractional part times 60. For 5.5083 this gives 30.498
                // minutes (30), then 29.88 seconds.
                d = (d - (double)num) * 60.0;
                int num2 = (int)Math.Floor(d);
                d = (d - (double)num2) * 60.0;
                int num3 = (int)Math.Round(d);
                // Seconds are rounded and push the minute up only when above 30. For 12.9999 the
                // minutes are 59 and the seconds round to 60, so the minutes become 60 and carry
                // over, giving 13 degrees 0 minutes.
                if (num3 > 30)
                {
                    num2++;
                    if (num2 > 59)
                    {
                        num++;
                        num2 -= 60;
                    }
                    num3 -= 60;
                }
                // Only degrees and minutes reach the string; the adjusted seconds are not shown.
                s = string.Format(Transliteration.GetLanguageString(340682346), num, num2);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Works out the regional calendar date for piday under GlobalFunction.OptCalanderMode and
        /// returns it through six out parameters. The method copies the active settings into
        /// AstroSetTmp. For modes 1 to 5 it then installs a new SetClass whose date, time,
        /// longitude, latitude, zone and city come from language strings, and runs SetAstroData.
        /// Next it calls the calendar routine, and at the end it makes AstroSetTmp the active set.
        /// </summary>
        public void CallAfterCalanderChange(DtType piday, out int pCalendarPaksh, out int pCalendarTithi, out int pCalendarSamvat, out int pCalendarSaka, out int pCalendarMah, out int pCalendarAdhik)
        {
            // temp is a fixed noon time passed to Surya, SauramSGU and DrikSGU; ByWeek works from
            // the date alone.
            TmType temp = new TmType();
            temp.Hour = 12;
            temp.Minute = 0;
            temp.Second = 0;
            // The copy is taken before any switch. After the call, ActiveSet is this new object,
            // not the instance that was active before, even in modes 0, 6 and above.
            SetClass AstroSetTmp = new SetClass();
            AstroSetTmp.CopyAstroOptions(ref GlobalFunction.ActiveSet);
            AstroSetTmp.CopyCalculations(ref GlobalFunction.ActiveSet);
            AstroSetTmp.CopyInputVars(ref GlobalFunction.ActiveSet);
            AstroSetTmp.CopyHoraryData(ref GlobalFunction.ActiveSet);
            if (GlobalFunction.OptCalanderMode == 1) //if Bengali_Surya
            {
                SetClass SetAstro = new SetClass();

                // SetAstroData runs while the new fixed-location set is active, before the
                // calendar routine below reads it.
                GlobalFunction.ActiveSet = null;
                SetAstro.DOB.StrToDtType(Transliteration.GetLanguageString(340663646));
                SetAstro.TOB.StrToTmType(Transliteration.GetLanguageString(340663629));
                SetAstro.Longitude.StrToLatLongType(Transliteration.GetLanguageString(340663993));
                SetAstro.Latitude.StrToLatLongType(Transliteration.GetLanguageString(340663988));
                SetAstro.Zone.StrToLatLongType(Transliteration.GetLanguageString(340663975));
                SetAstro.City = Transliteration.GetLanguageString(340663954);
                SetAstro.TCor = 0;
                SetAstro.TCorString = Transliteration.GetLanguageString(340682209);
                GlobalFunction.ActiveSet = SetAstro;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy calc = new Astronomy();
                calc.SetAstroData();
            }
            else if (GlobalFunction.OptCalanderMode == 2)  //if Bengali_Drik
            {
                SetClass SetAstro = new SetClass();
                GlobalFunction.ActiveSet = null;
                SetAstro.DOB.StrToDtType(Transliteration.GetLanguageString(340663646));
                SetAstro.TOB.StrToTmType(Transliteration.GetLanguageString(340663629));
                SetAstro.Longitude.StrToLatLongType(Transliteration.GetLanguageString(340663939));
                SetAstro.Latitude.StrToLatLongType(Transliteration.GetLanguageString(340664062));
                SetAstro.Zone.StrToLatLongType(Transliteration.GetLanguageString(340663975));
                SetAstro.City = Transliteration.GetLanguageString(340664041);
                SetAstro.TCor = 0;
                SetAstro.TCorString = Transliteration.GetLanguageString(340682209);
                GlobalFunction.ActiveSet = SetAstro;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy calc = new Astronomy();
                calc.SetAstroData();
            }
            else if (GlobalFunction.OptCalanderMode == 3)
            {
                SetClass SetAstro = new SetClass();
                GlobalFunction.ActiveSet = null;
                SetAstro.DOB.StrToDtType(Transliteration.GetLanguageString(340663646));
                SetAstro.TOB.StrToTmType(Transliteration.GetLanguageString(340663629));
                SetAstro.Longitude.StrToLatLongType(Transliteration.GetLanguageString(340664026));
                SetAstro.Latitude.StrToLatLongType(Transliteration.GetLanguageString(340664021));
                SetAstro.Zone.StrToLatLongType(Transliteration.GetLanguageString(340663975));
                SetAstro.City = Transliteration.GetLanguageString(340664000);
                SetAstro.TCor = 0;
                SetAstro.TCorString = Transliteration.GetLanguageString(340682209);
                GlobalFunction.ActiveSet = SetAstro;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy calc = new Astronomy();
                calc.SetAstroData();
            }
            else if (GlobalFunction.OptCalanderMode == 4)
            {
                SetClass SetAstro = new SetClass();
                GlobalFunction.ActiveSet = null;
                SetAstro.DOB.StrToDtType(Transliteration.GetLanguageString(340663646));
                SetAstro.TOB.StrToTmType(Transliteration.GetLanguageString(340663629));
                SetAstro.Longitude.StrToLatLongType(Transliteration.GetLanguageString(340663858));
                SetAstro.Latitude.StrToLatLongType(Transliteration.GetLanguageString(340663853));
                SetAstro.Zone.StrToLatLongType(Transliteration.GetLanguageString(340663975));
                SetAstro.City = Transliteration.GetLanguageString(340663832);
                SetAstro.TCor = 0;
                SetAstro.TCorString = Transliteration.GetLanguageString(340682209);
                GlobalFunction.ActiveSet = SetAstro;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy calc = new Astronomy();
                calc.SetAstroData();
            }
            else if (GlobalFunction.OptCalanderMode == 5)  //if Nepal
            {
                SetClass SetAstro = new SetClass();
                GlobalFunction.ActiveSet = null;
                SetAstro.DOB.StrToDtType(Transliteration.GetLanguageString(340663646));
                SetAstro.TOB.StrToTmType(Transliteration.GetLanguageString(340663629));
                SetAstro.Longitude.StrToLatLongType(Transliteration.GetLanguageString(340663815));
                SetAstro.Latitude.StrToLatLongType(Transliteration.GetLanguageString(340663922));
                SetAstro.Zone.StrToLatLongType(Transliteration.GetLanguageString(340663917));
                SetAstro.City = Transliteration.GetLanguageString(340663896);
                SetAstro.TCor = 0;
                SetAstro.TCorString = Transliteration.GetLanguageString(340682209);
                GlobalFunction.ActiveSet = SetAstro;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy calc = new Astronomy();
                calc.SetAstroData();
            }
            // Dispatch: mode 0 runs ByWeek, modes 1 to 5 run Surya, mode 6 runs SauramSGU, and any
            // higher mode runs DrikSGU.
            if (GlobalFunction.OptCalanderMode == 0)
            {
                ByWeek(piday);
            }
            else if (GlobalFunction.OptCalanderMode <= 5)
            {
                Surya(piday, temp);
            }
            else if (GlobalFunction.OptCalanderMode == 6)
            {
                SauramSGU(piday, temp);
            }
            else
            {
                DrikSGU(piday, temp);
                // For DrikSGU results with a month below 8, both year counts are raised by one;
                // month 3 with samvat 2080 returns 2081.
                if (spareInt3 < 8)
                {
                    spareInt6++;
                    spareInt5++;
                }
            }

            GlobalFunction.ActiveSet = null;
            // Putting the copy back undoes the location switch for the caller; spareInt fields
            // keep the values the calendar routine set.
            GlobalFunction.ActiveSet = AstroSetTmp;
            // Outputs in parameter order come from spareInt9, spareInt4, spareInt6, spareInt5,
            // spareInt3 and spareInt8.
            pCalendarPaksh = spareInt9;
            pCalendarTithi = spareInt4;
            pCalendarSamvat = spareInt6;
            pCalendarSaka = spareInt5;
            pCalendarMah = spareInt3;
            pCalendarAdhik = spareInt8;

        }
        /// <summary>
        /// Uses the same calendar dispatch as CallAfterCalanderChange, but under the current
        /// ActiveSet with no location switch, and returns only spareInt6.
        /// </summary>
        public void CallForSamvat(DtType piday, out int pCalendarSamvat)
        {
            TmType temp = new TmType();
            temp.Hour = 12;
            temp.Minute = 0;
            temp.Second = 0;
            if (GlobalFunction.OptCalanderMode == 0)
            {
                ByWeek(piday);
            }
            else if (GlobalFunction.OptCalanderMode <= 5)
            {
                Surya(piday, temp);
            }
            else if (GlobalFunction.OptCalanderMode == 6)
            {
                SauramSGU(piday, temp);
            }
            else
            {
                DrikSGU(piday, temp);
                if (spareInt3 < 8)
                {
                    spareInt6++;
                    spareInt5++;
                }
            }
            pCalendarSamvat = spareInt6;
        }
        /// <summary>
        /// Converts a Gregorian date to a national-calendar date in the shared fields: spareInt3 is
        /// the month 1..12, spareInt4 the day, spareInt6 and spareInt5 two year counts, and
        /// spareInt7 the month length.
        /// </summary>
        void ByWeek(DtType d)
        {
            try
            {
                // nd[i] is the Gregorian day on which month i+1 begins. Index 0 belongs to March,
                // index 10 to January and index 11 to February.
                int[] nd = new int[] { 22, 21, 22, 22, 23, 23, 23, 23, 22, 22, 21, 20 };
                if (GlobalFunction.LeapYear(Convert.ToInt32(Math.Abs(d.Year))))
                {
                    // In a leap year, the month starting in March begins a day earlier, on the
                    // 21st instead of the 22nd.
                    nd[0] = nd[0] - 1;
                }
                // This maps March to 0, January to 10 and February to 11, the index of the month
                // that begins within this Gregorian month.
                spareInt3 = (d.Month + 9) % 12;
                // On or after the start day, the date lies in that month. 22 March in a non-leap
                // year gives day 22 - 22 + 1 = 1 of month 1.
                if (d.Day >= nd[spareInt3])
                {
                    spareInt4 = d.Day - nd[spareInt3] + 1;
                    spareInt3++;
                }
                else
                {
                    GlobalFunction.CalcMonthDays(Math.Abs(d.Year));
                    // Before the start day, the date lies in the month that began in the previous
                    // Gregorian month. For 10 March with a 28-day February, this gives 10 + 28 -
                    // 20 + 1 = 19.
                    spareInt4 = d.Day + GlobalFunction.MonthDays[((d.Month + 10) % 12) + 1] - nd[((d.Month + 8) % 12)] + 1;
                    // This keeps index 1..11 as the month number and turns 0 into 12, so 10 March
                    // falls in month 12.
                    spareInt3 = ((spareInt3 + 11) % (12)) + 1;
                }
                // For 2024 this gives 2081. For 15 January, month 10 day 25, the test below lowers
                // it to 2080, because months 7 to 12 that fall before June belong to the earlier
                // year.
                spareInt6 = d.Year + 57;
                if (spareInt3 > 6 && d.Month < 6)
                {
                    spareInt6--;
                }
                // spareInt5 is spareInt6 less 135, so 2081 gives 1946.
                spareInt5 = spareInt6 - 135;
                // Months 1 to 6 have 31 days and the rest 30, except month 1, which has 30 in a
                // non-leap year.
                spareInt7 = 30;
                if (spareInt3 < 7)
                {
                    spareInt7 = 31;
                }
                if (!GlobalFunction.LeapYear(Math.Abs(d.Year)) && spareInt3 == 1)
                {
                    spareInt7 = 30;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}

/*
 * Scans a range of days and, for each day, finds the stretch between one sunrise and the next in
 * which a weekday-specific rule holds. It writes each stretch's start and end as clock hours into
 * five hashtables. One rule family splits the degree from CalcDegreePanchang(2, …) into 27
 * segments of 40/3 degrees. The other splits the difference between the body-2 and body-1 degrees
 * into 30 segments of 12 degrees, grouped into two halves of 15. The per-day sunrise, next
 * sunrise, weekday and degrees are kept in class fields shared with the rest of Panchang, and each
 * report method sets GlobalFunction.ActiveSet.OptSunRise and GlobalFunction.Lmt1 before its loop.
 * GetStartDateOfSamvat is a separate helper that passes its input to CalendarLunarToGregorian
 * through spare fields.
 */
using System;
using System.Collections;

namespace DallaRa
{
    /// <summary>
    /// Calculation of Panchang.
    /// </summary>
    public partial class Panchang
    {
        /// <summary>
        /// Returns start day of Specfic Samvat Year.
        /// </summary>
        public DtType GetStartDateOfSamvat(DtType piday, int pSamvat)
        {
            DtType t3 = new DtType();
            // The result comes only through shared state: pSamvat and three values of 1 are stored
            // in spare fields, spareInt3 is also passed as the argument, and those fields keep
            // these values after the call returns.
            this.spareInt6 = pSamvat;
            this.spareInt9 = 1;
            this.spareInt3 = 1;
            this.spareInt4 = 1;
            t3 = this.CalendarLunarToGregorian(this.spareInt3);
            return t3;
        }

        /// <summary>
        /// Lists, for every day from pidayFrom to pidayTo inclusive, the windows in which the
        /// weekday and the 27-segment index form one of the pairs in the tables below. Keys start
        /// at 2 and rise by one per entry. Each key is in pDayArr with its day, and in exactly one
        /// of the pairs pYStart/pYStartDay or pYEnding/pYEndingDay. Times are hours counted from
        /// the clock hour of that day's sunrise, so values above 24 fall after midnight. The return
        /// is the next unused key; 2 means no entries.
        /// </summary>
        public int CallSarvarthSiddhiYogaReport_FP(DtType pidayFrom, DtType pidayTo, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
        {
            Astronomy astronomica = new Astronomy();
            TmType td = new TmType();
            double suNRise;
            short bayo;
            short swas;
            double mhs = 0;
            int i;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double JD;
            int yCNT = 2;
            double fSR = 0;
            double StD = 0;
            double EnD = 0;
            double EnDN = 0;
            try
            {
                System.DateTime dtStart = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                System.DateTime dtEnd = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                // Inclusive day count, so equal dates give 1. If pidayTo is before pidayFrom the
                // loop never runs and 2 comes back with empty tables. An impossible date makes the
                // DateTime constructor throw, and the catch below turns that into the same empty
                // result.
                int xDB = dtEnd.Subtract(dtStart).Days + 1;
                // These globals are changed before any sunrise or transit is computed and are not
                // restored on return, so later callers see the new values.
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                // Every date is converted at 12:00:00; only the date part, advanced at the bottom
                // of the loop, changes between passes.
                td.Hour = 12;
                td.Minute = 0;
                td.Second = 0;
                for (i = 0; i < xDB; i = i + 1)
                {
                    JD = astronomica.Days(pidayFrom, td);
                    suNRise = astronomica.SunRise(JD);
                    // sunRiseTime, weekDay, nextSunRiseTime and MonDeg are class fields, so other
                    // Panchang members see the current day's values while the loop runs.
                    sunRiseTime = suNRise;
                    // The sunrise value, shifted by dZone/360 and less one, is taken modulo 7 and
                    // truncated to 0..6; that number selects the weekday row in every table below.
                    weekDay = (short)(Astronomy.Modulo(suNRise + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));
                    // Starting the search 1.5 days past this sunrise lands it on the next sunrise.
                    // That sunrise, nextSunRiseTime, caps every window found for this day.
                    nextSunRiseTime = astronomica.SunRise(suNRise + 1.5);
                    MonDeg = astronomica.CalcDegreePanchang(2, suNRise);
                    // Segment index is floor(degree × 3 / 40) in 0..26. For example, 150 degrees
                    // gives floor(11.25) = 11, the segment from 146.67 to 160 degrees.
                    bayo = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3.0 / 40);
                    EnD = 0;
                    fSR = 0;
                    // Qualifying (weekDay, bayo) pairs; when the segment at sunrise matches, the
                    // window opens at sunrise itself.
                    if ((((
                        ((weekDay == 0 && (bayo == 12 || bayo == 18 || bayo == 11 || bayo == 20 || bayo == 25 || bayo == 7 || bayo == 0)) ||
                        (weekDay == 1 && (bayo == 21 || bayo == 3 || bayo == 4 || bayo == 7 || bayo == 16))) ||
                        (weekDay == 2 && (bayo == 0 || bayo == 25 || bayo == 2 || bayo == 8))) ||
                        (weekDay == 3 && (bayo == 3 || bayo == 16 || bayo == 12 || bayo == 2 || bayo == 4))) ||
                        ((weekDay == 4 && (bayo == 26 || bayo == 16 || bayo == 0 || bayo == 6 || bayo == 7) ||
                        (weekDay == 5 && (bayo == 26 || bayo == 16 || bayo == 0 || bayo == 6 || bayo == 21)) || (weekDay == 6 && (bayo == 21 || bayo == 3 || bayo == 14))))))
                    {
                        fSR = suNRise;
                        // For these seven pairs the end target is the boundary two segments ahead,
                        // so the window spans the matching segment and the one after it. For
                        // example, weekDay 0 with bayo 11 aims at (11 + 2) × 40/3 = 173.33 degrees
                        // instead of 160.
                        if (((weekDay == 0 && bayo == 11) || (weekDay == 1 && bayo == 3) || (weekDay == 3 && (bayo == 2 || bayo == 3)) || (weekDay == 4 && (bayo == 6 || bayo == 26) || (weekDay == 5 && bayo == 26))))
                        {
                            mhs = CalculateTransit(suNRise, ((bayo + 2) * 40f / 3f), 2, 1);
                        }
                        else
                        {
                            mhs = CalculateTransit(suNRise, ((bayo + 1) * 40f / 3f), 2, 1);
                        }
                        // The window is cut at the next sunrise when the transit comes later.
                        if (mhs > nextSunRiseTime) EnD = nextSunRiseTime;
                        else EnD = mhs;
                        // The same seven pairs are excluded here. For every other pair, the
                        // segment holding the next sunrise is checked, because a second qualifying
                        // segment may begin before that sunrise.
                        if (!(((weekDay == 0 && bayo == 11) || (weekDay == 1 && bayo == 3) || (weekDay == 3 && (bayo == 2 || bayo == 3))) || ((weekDay == 4 && (bayo == 6 || bayo == 26)) || (weekDay == 5 && bayo == 26))))
                        {
                            MonDeg = astronomica.CalcDegreePanchang(2, nextSunRiseTime);
                            swas = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3.0 / 40);
                            if (
                            ((weekDay == 0 && (swas == 12 || swas == 18 || swas == 11 || swas == 20 || swas == 25 || swas == 7 || swas == 0)) ||
                            (weekDay == 1 && (swas == 21 || swas == 3 || swas == 4 || swas == 7 || swas == 16))) ||
                            (weekDay == 2 && (swas == 0 || swas == 25 || swas == 2 || swas == 8) ||
                            (weekDay == 3 && (swas == 3 || swas == 16 || swas == 12 || swas == 2 || swas == 4)) ||
                            ((weekDay == 4 && (swas == 26 || swas == 16 || swas == 0 || swas == 6 || swas == 7) ||
                            (weekDay == 5 && (swas == 26 || swas == 16 || swas == 0 || swas == 6 || swas == 21)) || (weekDay == 6 && (swas == 21 || swas == 3 || swas == 14))))))
                            {
                                // Both parts of the first window are written now, because fSR and
                                // EnD are about to be overwritten by the second window, which the
                                // shared block after this branch records. StD is the clock hour of
                                // this sunrise.
                                StD = BdltoDou(ref suNRise);
                                if (fSR > 0)
                                {
                                    pDayArr.Add(yCNT, pidayFrom);
                                    // The offset from sunrise in days is converted to hours and
                                    // added to the clock hour of sunrise that BdltoDou returns. For
                                    // example, 0.25 days past a 6.0 h sunrise gives 12.0.
                                    fSR = ((fSR - suNRise) * 24) + StD;
                                    pYStart.Add(yCNT, fSR);
                                    pYStartDay.Add(yCNT, weekDay);
                                    yCNT++;
                                }
                                if (EnD > 0)
                                {
                                    pDayArr.Add(yCNT, pidayFrom);
                                    EnD = ((EnD - suNRise) * 24) + StD;
                                    pYEnding.Add(yCNT, EnD);
                                    pYEndingDay.Add(yCNT, weekDay);
                                    yCNT++;
                                }
                                // The second window runs from the transit into segment swas,
                                // searched from this sunrise, up to the next sunrise.
                                EnD = nextSunRiseTime;
                                mhs = CalculateTransit(suNRise, swas * 40f / 3f, 2, 1);
                                fSR = mhs;
                            }
                        }
                    }
                    else
                    {
                        /// CHECK IF NEXT DAY STARTS HERE
                        MonDeg = astronomica.CalcDegreePanchang(2, nextSunRiseTime);
                        // swas is the segment holding the next sunrise, while bayo is the segment
                        // at this sunrise; the tests below compare the two.
                        swas = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3.0 / 40);
                        if (
                            ((weekDay == 0 && (swas == 12 || swas == 18 || swas == 11 || swas == 20 || swas == 25 || swas == 7 || swas == 0)) ||
                            (weekDay == 1 && (swas == 21 || swas == 3 || swas == 4 || swas == 7 || swas == 16)) ||
                            (weekDay == 2 && (swas == 0 || swas == 25 || swas == 2 || swas == 8) ||
                            (weekDay == 3 && (swas == 3 || swas == 16 || swas == 12 || swas == 2 || swas == 4)) ||
                            ((weekDay == 4 && (swas == 26 || swas == 16 || swas == 0 || swas == 6 || swas == 7) ||
                            (weekDay == 5 && (swas == 26 || swas == 16 || swas == 0 || swas == 6 || swas == 21)) || (weekDay == 6 && (swas == 21 || swas == 3 || swas == 14)))))))
                        {
                            // The next sunrise falls in a qualifying segment, so the window starts
                            // where that segment begins and ends at the next sunrise.
                            EnD = nextSunRiseTime;
                            mhs = CalculateTransit(suNRise, swas * 40f / 3f, 2, 1);
                            fSR = mhs;
                        }
                        else if ((swas - bayo + 27) % 27 == 2 && (
                            ((weekDay == 0 && (swas == 13 || swas == 19 || swas == 12 || swas == 21 || swas == 26 || swas == 8 || swas == 1)) ||
                            (weekDay == 1 && (swas == 22 || swas == 4 || swas == 5 || swas == 8 || swas == 17)) ||
                            (weekDay == 2 && (swas == 1 || swas == 26 || swas == 3 || swas == 9) ||
                            (weekDay == 3 && (swas == 4 || swas == 17 || swas == 13 || swas == 3 || swas == 5)) ||
                            ((weekDay == 4 && (swas == 0 || swas == 17 || swas == 1 || swas == 7 || swas == 8) ||
                            (weekDay == 5 && (swas == 0 || swas == 17 || swas == 1 || swas == 7 || swas == 22)) || (weekDay == 6 && (swas == 22 || swas == 4 || swas == 15))))))))
                        {
                            // This branch runs when swas is exactly two segments past bayo (modulo
                            // 27) and swas is one past a qualifying value. That means the whole
                            // middle segment, bayo + 1, lies between the two sunrises and
                            // qualifies. For example, weekDay 0 with bayo 10 and swas 12 gives a
                            // window from 146.67 to 160 degrees.
                            mhs = CalculateTransit(suNRise, ((bayo + 1) * 40f / 3f), 2, 1);
                            fSR = mhs;
                            mhs = CalculateTransit(suNRise, (swas % 27 * 40f / 3f), 2, 1);
                            EnD = mhs;
                        }
                        else
                        {
                            // Zero in both means no entry is written for this day.
                            EnD = 0;
                            fSR = 0;
                        }
                    }
                    // A start later than its end clears both values, so neither is written for the
                    // day.
                    if (fSR > EnD)
                    {
                        EnD = 0;
                        fSR = 0;
                    }
                    // EnDN is the clock hour of this sunrise from BdltoDou. Each time below
                    // becomes (time − sunrise) × 24 plus that hour.
                    EnDN = BdltoDou(ref suNRise);
                    // Start and end each take their own key; when both are written, the end key is
                    // one above the start key.
                    if (fSR > 0)
                    {
                        pDayArr.Add(yCNT, pidayFrom);
                        fSR = ((fSR - suNRise) * 24) + EnDN;
                        pYStart.Add(yCNT, fSR);
                        pYStartDay.Add(yCNT, weekDay);
                        yCNT++;
                    }
                    if (EnD > 0)
                    {
                        pDayArr.Add(yCNT, pidayFrom);
                        EnD = ((EnD - suNRise) * 24) + EnDN;
                        pYEnding.Add(yCNT, EnD);
                        pYEndingDay.Add(yCNT, weekDay);
                        yCNT++;
                    }
                    // After the last pass, sunRiseTime holds the sunrise that follows pidayTo.
                    pidayFrom = astronomica.AddDays(pidayFrom, 1);
                    sunRiseTime = nextSunRiseTime;
                    weekDay = (short)((weekDay + 1) % 7);
                }
            }
            catch (System.Exception ex)
            {

            }
            // If an exception occurs, the scan stops and the count reached so far is returned
            // together with any entries already added.
            return yCNT;
        }

        /// <summary>
        /// Lists, for every day from pidayFrom to pidayTo inclusive, the windows in which the
        /// weekday and the 12-degree segment index form one of the pairs below. The index is taken
        /// within its half of 15. Keys, hours and the return value follow the same layout as
        /// CallSarvarthSiddhiYogaReport_FP, and an invalid or reversed range also returns 2 with
        /// empty tables.
        /// </summary>
        public int CallSiddhiYogaReport_FP(DtType pidayFrom, DtType pidayTo, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
        {
            Astronomy astronomica = new Astronomy();
            TmType td = new TmType();
            double suNRise;
            short bayo, k;
            short swas, prK;
            double mhs = 0;
            int i;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double JD;
            int yCNT = 2;
            double fSR = 0;
            double StD = 0;
            double EnD = 0;
            double EnDN = 0;
            try
            {
                System.DateTime dtStart = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                System.DateTime dtEnd = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                int xDB = dtEnd.Subtract(dtStart).Days + 1;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                td.Hour = 12;
                td.Minute = 0;
                td.Second = 0;
                for (i = 0; i < xDB; i = i + 1)
                {
                    JD = astronomica.Days(pidayFrom, td);
                    suNRise = astronomica.SunRise(JD);
                    sunRiseTime = suNRise;
                    weekDay = (short)(Astronomy.Modulo(suNRise + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));
                    nextSunRiseTime = astronomica.SunRise(suNRise + 1.5);
                    SunDeg = astronomica.CalcDegreePanchang(1, suNRise);
                    MonDeg = astronomica.CalcDegreePanchang(2, suNRise);
                    EnD = 0;
                    fSR = 0;
                    // The difference is cut into 30 segments of 12 degrees. k keeps the half (0
                    // below 180 degrees, 1 from 180) and bayo the index 0..14 within it. For
                    // example, a difference of 200 degrees gives segment 16, so k = 1 and bayo =
                    // 1.
                    bayo = (short)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg), 360.0) / (360.0 / 30));
                    k = (short)(bayo / 15);
                    bayo %= 15;
                    // One row per weekday serves both halves, because k has been removed from
                    // bayo.
                    if (
                        ((weekDay == 0 && (bayo == 2 || bayo == 7 || bayo == 12)) ||
                        (weekDay == 1 && (bayo == 0 || bayo == 5 || bayo == 10)) ||
                        (weekDay == 2 && (bayo == 2 || bayo == 7 || bayo == 12)) ||
                        ((weekDay == 3 && (bayo == 1 || bayo == 6 || bayo == 11)) ||
                        ((weekDay == 4 && (bayo == 4 || bayo == 9 || bayo == 14)) ||
                        (weekDay == 5 && (bayo == 0 || bayo == 5 || bayo == 10)) || (weekDay == 6 && (bayo == 3 || bayo == 8 || bayo == 13))))))
                    {
                        fSR = suNRise;
                        // Adding k × 15 back gives the full-circle boundary: with k = 1 and bayo =
                        // 1 the target is (1 + 1 + 15) × 12 = 204 degrees. The end is then capped
                        // at the next sunrise.
                        EnD = CalculateTransit(fSR, ((bayo + 1 + k * 15) * 12), 3, 1);
                        if (EnD > nextSunRiseTime)
                            EnD = nextSunRiseTime;
                    }
                    else
                    {
                        SunDeg = astronomica.CalcDegreePanchang(1, nextSunRiseTime);
                        MonDeg = astronomica.CalcDegreePanchang(2, nextSunRiseTime);
                        // swas and prK are the index within the half and the half itself for the
                        // next sunrise, computed the same way as bayo and k.
                        swas = (short)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg), 360.0) / (360.0 / 30));
                        prK = (short)(swas / 15);
                        swas %= 15;
                        if (
                        ((weekDay == 0 && (swas == 2 || swas == 7 || swas == 12)) ||
                        (weekDay == 1 && (swas == 0 || swas == 5 || swas == 10)) ||
                        (weekDay == 2 && (swas == 2 || swas == 7 || swas == 12)) ||
                        ((weekDay == 3 && (swas == 1 || swas == 6 || swas == 11)) ||
                        ((weekDay == 4 && (swas == 4 || swas == 9 || swas == 14)) ||
                        (weekDay == 5 && (swas == 0 || swas == 5 || swas == 10)) || (weekDay == 6 && (swas == 3 || swas == 8 || swas == 13))))))
                        {
                            // fSR is still 0 here, so the start becomes the transit into segment
                            // swas and the window runs to the next sunrise.
                            EnD = CalculateTransit(suNRise, ((swas + prK * 15) * 12), 3, 1);
                            if (fSR < EnD) fSR = EnD;
                            EnD = nextSunRiseTime;
                        }
                        else if ((swas - bayo + 15) % 15 == 2)
                        {
                            // This branch runs when swas is two past bayo modulo 15, so the whole
                            // segment bayo + 1 lies between the sunrises. These lists hold each
                            // qualifying value less one, which tests that middle segment. The wrap
                            // across halves also counts: bayo 14 and swas 1 give (1 − 14 + 15) %
                            // 15 = 2.
                            if (
                        ((weekDay == 0 && (bayo == 1 || bayo == 6 || bayo == 11)) ||
                        (weekDay == 1 && (bayo == 4 || bayo == 14 || bayo == 9)) ||
                        (weekDay == 2 && (bayo == 1 || bayo == 6 || bayo == 11)) ||
                        ((weekDay == 3 && (bayo == 0 || bayo == 5 || bayo == 10)) ||
                        ((weekDay == 4 && (bayo == 8 || bayo == 13 || bayo == 3)) ||
                        (weekDay == 5 && (bayo == 9 || bayo == 4 || bayo == 14)) || (weekDay == 6 && (bayo == 7 || bayo == 2 || bayo == 12))))))
                            {
                                // The end is searched from the start, not from sunrise. For
                                // example, bayo 14 with k = 0 and swas 1 with prK = 1 give a
                                // window from 180 to 192 degrees.
                                fSR = CalculateTransit(suNRise, ((bayo + 1 + k * 15) * 12), 3, 1);
                                EnD = CalculateTransit(fSR, ((swas + prK * 15) * 12), 3, 1);
                            }
                            else
                            {
                                EnD = 0;
                                fSR = 0;
                            }
                        }
                        else
                        {
                            EnD = 0;
                            fSR = 0;
                        }
                    }
                    // Both times are turned into hours after the sunrise clock hour, using the
                    // same keying as in the other reports.
                    EnDN = BdltoDou(ref suNRise);
                    if (fSR > 0)
                    {
                        pDayArr.Add(yCNT, pidayFrom);
                        fSR = ((fSR - suNRise) * 24) + EnDN;
                        pYStart.Add(yCNT, fSR);
                        pYStartDay.Add(yCNT, weekDay);
                        yCNT++;
                    }
                    if (EnD > 0)
                    {
                        pDayArr.Add(yCNT, pidayFrom);
                        EnD = ((EnD - suNRise) * 24) + EnDN;
                        pYEnding.Add(yCNT, EnD);
                        pYEndingDay.Add(yCNT, weekDay);
                        yCNT++;
                    }
                    pidayFrom = astronomica.AddDays(pidayFrom, 1);
                    sunRiseTime = nextSunRiseTime;
                    weekDay = (short)((weekDay + 1) % 7);
                }
            }
            catch (System.Exception ex)
            {

            }
            return yCNT;
        }

        /// <summary>
        /// Lists, for every day from pidayFrom to pidayTo inclusive, the windows in which the
        /// weekday and the 12-degree segment index, taken within its half of 15, form one of the
        /// pairs below. The control flow matches CallSiddhiYogaReport_FP; only the tables differ.
        /// Output keys, hours and the return value follow the same layout.
        /// </summary>
        public int CallAmritYogaReport_FP(DtType pidayFrom, DtType pidayTo, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
        {
            Astronomy astronomica = new Astronomy();
            TmType td = new TmType();
            double suNRise;
            short bayo, k;
            short swas, prK;
            double mhs = 0;
            int i;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double JD;
            int yCNT = 2;
            double fSR = 0;
            double StD = 0;
            double EnD = 0;
            double EnDN = 0;
            try
            {
                System.DateTime dtStart = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                System.DateTime dtEnd = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                int xDB = dtEnd.Subtract(dtStart).Days + 1;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                td.Hour = 12;
                td.Minute = 0;
                td.Second = 0;
                for (i = 0; i < xDB; i = i + 1)
                {
                    JD = astronomica.Days(pidayFrom, td);
                    suNRise = astronomica.SunRise(JD);
                    sunRiseTime = suNRise;
                    weekDay = (short)(Astronomy.Modulo(suNRise + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));
                    nextSunRiseTime = astronomica.SunRise(suNRise + 1.5);
                    SunDeg = astronomica.CalcDegreePanchang(1, suNRise);
                    MonDeg = astronomica.CalcDegreePanchang(2, suNRise);
                    EnD = 0;
                    fSR = 0;
                    // The difference is cut into 30 segments of 12 degrees; k is the half and bayo
                    // the index 0..14 within it, as in the report above.
                    bayo = (short)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg), 360.0) / (360.0 / 30));
                    k = (short)(bayo / 15);
                    bayo %= 15;
                    // The rows for weekDay 0 and 1 are identical, as are the rows for weekDay 3
                    // and 6.
                    if (
                        ((weekDay == 0 && (bayo == 4 || bayo == 9 || bayo == 14)) ||
                        (weekDay == 1 && (bayo == 4 || bayo == 9 || bayo == 14)) ||
                        (weekDay == 2 && (bayo == 1 || bayo == 6 || bayo == 11)) ||
                        ((weekDay == 3 && (bayo == 0 || bayo == 5 || bayo == 10)) ||
                        ((weekDay == 4 && (bayo == 2 || bayo == 7 || bayo == 12)) ||
                        (weekDay == 5 && (bayo == 3 || bayo == 8 || bayo == 13)) || (weekDay == 6 && (bayo == 0 || bayo == 5 || bayo == 10))))))
                    {
                        fSR = suNRise;
                        // The target is the next 12-degree boundary on the full circle. For
                        // example, k = 0 with bayo 9 ends at (9 + 1) × 12 = 120 degrees, capped at
                        // the next sunrise.
                        EnD = CalculateTransit(fSR, ((bayo + 1 + k * 15) * 12), 3, 1);
                        if (EnD > nextSunRiseTime)
                            EnD = nextSunRiseTime;
                    }
                    else
                    {
                        SunDeg = astronomica.CalcDegreePanchang(1, nextSunRiseTime);
                        MonDeg = astronomica.CalcDegreePanchang(2, nextSunRiseTime);
                        swas = (short)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg), 360.0) / (360.0 / 30));
                        prK = (short)(swas / 15);
                        swas %= 15;
                        if (
                        ((weekDay == 0 && (swas == 4 || swas == 9 || swas == 14)) ||
                        (weekDay == 1 && (swas == 4 || swas == 9 || swas == 14)) ||
                        (weekDay == 2 && (swas == 1 || swas == 6 || swas == 11)) ||
                        ((weekDay == 3 && (swas == 0 || swas == 5 || swas == 10)) ||
                        ((weekDay == 4 && (swas == 2 || swas == 7 || swas == 12)) ||
                        (weekDay == 5 && (swas == 3 || swas == 8 || swas == 13)) || (weekDay == 6 && (swas == 0 || swas == 5 || swas == 10))))))
                        {
                            // fSR is 0 here, so the window starts at the transit into swas and
                            // ends at the next sunrise.
                            EnD = CalculateTransit(suNRise, ((swas + prK * 15) * 12), 3, 1);
                            if (fSR < EnD) fSR = EnD;
                            EnD = nextSunRiseTime;
                        }
                        else if ((swas - bayo + 15) % 15 == 2)
                        {
                            // These lists hold each qualifying value less one, so they test the
                            // middle segment bayo + 1. The value 14 stands for qualifying value 0
                            // through the wrap modulo 15.
                            if (
                        ((weekDay == 0 && (bayo == 3 || bayo == 8 || bayo == 13)) ||
                        (weekDay == 1 && (bayo == 3 || bayo == 8 || bayo == 13)) ||
                        (weekDay == 2 && (bayo == 0 || bayo == 5 || bayo == 10)) ||
                        ((weekDay == 3 && (bayo == 14 || bayo == 4 || bayo == 9)) ||
                        ((weekDay == 4 && (bayo == 1 || bayo == 6 || bayo == 11)) ||
                        (weekDay == 5 && (bayo == 2 || bayo == 7 || bayo == 12)) || (weekDay == 6 && (bayo == 14 || bayo == 4 || bayo == 9))))))
                            {
                                // Start is the transit into the middle segment and end the transit
                                // into swas, searched from that start.
                                fSR = CalculateTransit(suNRise, ((bayo + 1 + k * 15) * 12), 3, 1);
                                EnD = CalculateTransit(fSR, ((swas + prK * 15) * 12), 3, 1);
                            }
                            else
                            {
                                EnD = 0;
                                fSR = 0;
                            }
                        }
                        else
                        {
                            EnD = 0;
                            fSR = 0;
                        }
                    }
                    // Converts both times to hours after the sunrise clock hour, using the same
                    // keying as above.
                    EnDN = BdltoDou(ref suNRise);
                    if (fSR > 0)
                    {
                        pDayArr.Add(yCNT, pidayFrom);
                        fSR = ((fSR - suNRise) * 24) + EnDN;
                        pYStart.Add(yCNT, fSR);
                        pYStartDay.Add(yCNT, weekDay);
                        yCNT++;
                    }
                    if (EnD > 0)
                    {
                        pDayArr.Add(yCNT, pidayFrom);
                        EnD = ((EnD - suNRise) * 24) + EnDN;
                        pYEnding.Add(yCNT, EnD);
                        pYEndingDay.Add(yCNT, weekDay);
                        yCNT++;
                    }
                    pidayFrom = astronomica.AddDays(pidayFrom, 1);
                    sunRiseTime = nextSunRiseTime;
                    weekDay = (short)((weekDay + 1) % 7);
                }
            }
            catch (System.Exception ex)
            {

            }
            // If an exception occurs, the count reached so far is returned with any entries
            // already added.
            return yCNT;
        }

        /// <summary>
        /// Runs the same 27-segment scan as CallSarvarthSiddhiYogaReport_FP, but with one
        /// qualifying segment per weekday and at most one window per day. Output keys, hours and
        /// the return value follow the same layout.
        /// </summary>
        public int CallAmritSiddhiYogaReport_FP(DtType pidayFrom, DtType pidayTo, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
        {
            Astronomy astronomica = new Astronomy();
            TmType td = new TmType();
            double suNRise;
            short bayo;
            short swas;
            double mhs = 0;
            int i;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double JD;
            int yCNT = 2;
            double fSR = 0;
            double StD = 0;
            double EnD = 0;
            double EnDN = 0;
            try
            {
                System.DateTime dtStart = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                System.DateTime dtEnd = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                int xDB = dtEnd.Subtract(dtStart).Days + 1;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                td.Hour = 12;
                td.Minute = 0;
                td.Second = 0;
                for (i = 0; i < xDB; i = i + 1)
                {
                    JD = astronomica.Days(pidayFrom, td);
                    suNRise = astronomica.SunRise(JD);
                    sunRiseTime = suNRise;
                    weekDay = (short)(Astronomy.Modulo(suNRise + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));
                    nextSunRiseTime = astronomica.SunRise(suNRise + 1.5);
                    MonDeg = astronomica.CalcDegreePanchang(2, suNRise);
                    bayo = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3.0 / 40);
                    EnD = 0;
                    fSR = 0;
                    // Each weekday has exactly one qualifying segment. The window opens at sunrise
                    // and ends at the next segment boundary, capped at the next sunrise; for
                    // example, weekDay 2 with bayo 0 ends at 1 × 40/3 = 13.33 degrees.
                    if (((weekDay == 2 && bayo == 0) || (weekDay == 6 && bayo == 3) || (weekDay == 4 && bayo == 7) || (weekDay == 1 && bayo == 4) || (weekDay == 3 && bayo == 16) || (weekDay == 0 && bayo == 12) || (weekDay == 5 && bayo == 26)))
                    {
                        fSR = suNRise;
                        mhs = CalculateTransit(suNRise, ((bayo + 1) * 40f / 3f), 2, 1);
                        if (mhs > nextSunRiseTime) EnD = nextSunRiseTime;
                        else EnD = mhs;
                    }
                    else
                    {
                        // This checks the segment holding the next sunrise, for days where the
                        // sunrise segment did not qualify.
                        MonDeg = astronomica.CalcDegreePanchang(2, nextSunRiseTime);
                        swas = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3.0 / 40);
                        if (((weekDay == 2 && swas == 0) || (weekDay == 6 && swas == 3) || (weekDay == 4 && swas == 7) || (weekDay == 1 && swas == 4) || (weekDay == 3 && swas == 16) || (weekDay == 0 && swas == 12) || (weekDay == 5 && swas == 26)))
                        {
                            // The qualifying segment starts before the next sunrise, so the window
                            // runs from its starting transit to that sunrise.
                            EnD = nextSunRiseTime;
                            mhs = CalculateTransit(suNRise, swas * 40f / 3f, 2, 1);
                            fSR = mhs;
                        }
                        else if ((swas - bayo + 27) % 27 == 2)
                        {
                            // Here swas is two segments past bayo modulo 27 and one past the
                            // qualifying value, so the middle segment qualifies. Segment 26 wraps
                            // to 0, which is why weekDay 5 tests swas 0.
                            if (((weekDay == 2 && swas == 1) || (weekDay == 6 && swas == 4) || (weekDay == 4 && swas == 8) || (weekDay == 1 && swas == 5) || (weekDay == 3 && swas == 17) || (weekDay == 0 && swas == 13) || (weekDay == 5 && swas == 0)))
                            {
                                mhs = CalculateTransit(suNRise, ((bayo + 1) * 40f / 3f), 2, 1);
                                fSR = mhs;
                                mhs = CalculateTransit(suNRise, (swas % 27 * 40f / 3f), 2, 1);
                                EnD = mhs;
                            }
                            else
                            {
                                EnD = 0;
                                fSR = 0;
                            }
                        }
                        else
                        {
                            EnD = 0;
                            fSR = 0;
                        }
                    }
                    // Converts both times to hours after the sunrise clock hour, one key each.
                    EnDN = BdltoDou(ref suNRise);
                    if (fSR > 0)
                    {
                        pDayArr.Add(yCNT, pidayFrom);
                        fSR = ((fSR - suNRise) * 24) + EnDN;
                        pYStart.Add(yCNT, fSR);
                        pYStartDay.Add(yCNT, weekDay);
                        yCNT++;
                    }
                    if (EnD > 0)
                    {
                        pDayArr.Add(yCNT, pidayFrom);
                        EnD = ((EnD - suNRise) * 24) + EnDN;
                        pYEnding.Add(yCNT, EnD);
                        pYEndingDay.Add(yCNT, weekDay);
                        yCNT++;
                    }
                    pidayFrom = astronomica.AddDays(pidayFrom, 1);
                    sunRiseTime = nextSunRiseTime;
                    weekDay = (short)((weekDay + 1) % 7);
                }
            }
            catch (System.Exception ex)
            {

            }
            // The return is the next unused key; entries occupy keys 2 up to this value minus one.
            return yCNT;
        }
    }
}

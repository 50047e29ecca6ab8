/*
 * Scans a run of consecutive dates. For each date it finds the span between one sunrise and the
 * next during which a segment index matches a rule tied to the weekday index. The index is either
 * MonDeg in 27 equal segments or MonDeg minus SunDeg in 30 segments of 12 degrees. Every method
 * follows the same path: objAstronomy gives sunrise and the weekday index, the segment index is
 * taken at this sunrise and at the next, and CalculateTransit gives the moment a segment boundary
 * is crossed. Found moments become hours through CalculateSetTime and are stored under one running
 * key across five Hashtables. The methods read and write instance members sunRiseTime,
 * nextSunRiseTime, weekDay, MonDeg and SunDeg, and set GlobalFunction values, so calls on one
 * Panchang object share that state.
 */
using System;
using System.Collections;
using DallaRa;

// One Nakshatra=13 deg 20 minutes

namespace DallaRa
{
    public partial class Panchang
    {

        /// <summary>
        /// On days whose weekday index is 0, finds when MonDeg lies in segment 7 (93.33 to 106.67
        /// degrees) between sunrise and next sunrise. A start moment is stored in
        /// pYStart/pYStartDay and an end moment in pYEnding/pYEndingDay, while pDayArr holds the
        /// date under both keys. Keys begin at 2 and the return value is the next unused key, so
        /// the entry count is the return value minus 2. Any exception ends the scan silently and
        /// keeps what was stored.
        /// </summary>
        public int CallRaviPushyaYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
        {
            int result = 0;
            Astronomy objAstronomy = new Astronomy();
            int j;
            TmType piTime;
            piTime = new TmType();
            double day;
            double sunRise;
            short x, y;
            double yline1St = 0.0;
            // A single counter serves both start and end entries, so any key is in pYStart or in
            // pYEnding but never both; pDayArr has every key.
            int yline1Jj = 2;
            // 0.0 is the "nothing found" marker for both yline1St and yline2En; only values above
            // zero are stored later.
            double yline2En = 0.0;
            double SetTime;
            // The tables are created before the try block, so the out parameters are always
            // assigned even when the scan throws right away.
            pDayArr = new System.Collections.Hashtable();
            pYStart = new System.Collections.Hashtable();
            pYEnding = new System.Collections.Hashtable();
            pYStartDay = new System.Collections.Hashtable();
            pYEndingDay = new System.Collections.Hashtable();
            try
            {
                int iYear = piday.Year;
                int iMonth = piday.Month;
                int iDay = piday.Day;
                // An invalid year/month/day makes DateTime throw; the catch then leaves all tables
                // empty and the method returns 2.
                DateTime from = new DateTime(iYear, iMonth, iDay);
                DateTime to = from.AddMonths(AddMonths);
                // Pulling the end back one day makes the span exactly AddMonths months. For
                // example, from the 1st of a 31-day month with AddMonths 1, to is the 31st and
                // diffDays is 30 + 1 = 31. AddMonths 0 gives diffDays 0, and a negative value also
                // gives no passes.
                to = to.AddDays(-1);
                TimeSpan ts = to.Subtract(from);
                int diffDays = ts.Days + 1;

                // These globals are set for the scan and are not restored afterwards, so other
                // code reading them sees these values.
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                // Every date is evaluated at 12:00:00; that day number is the input SunRise works
                // from.
                piTime.Hour = 12;
                piTime.Minute = 0;
                piTime.Second = 0;
                for (j = 0; j < diffDays; j++)
                {
                    day = objAstronomy.Days(piday, piTime);
                    sunRiseTime = objAstronomy.SunRise(day);
                    sunRise = sunRiseTime;
                    // Weekday index 0..6 taken from the sunrise moment shifted by the zone; weekDay
                    // keeps the same value and is stored with each entry.
                    result = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                    weekDay = (short)result;
                    // Only weekday index 0 is examined. Other days skip to the date advance,
                    // leaving nextSunRiseTime as it was.
                    if (result == 0)
                    {
                        // The moment 1.5 days after this sunrise is the input for the following
                        // sunrise, which closes this day's window.
                        nextSunRiseTime = objAstronomy.SunRise(sunRiseTime + 1.5);
                        this.MonDeg = objAstronomy.CalcDegreePanchang(2, sunRiseTime);
                        // Maps the degree onto 27 segments of 40/3 degrees, giving 0 to 26. For
                        // example, MonDeg 100 gives 100*3/40 = 7.5, which floors to 7.
                        x = (short)Math.Floor(Astronomy.Modulo(this.MonDeg, 360.0) * 3.0 / 40.0);
                        yline1St = 0;
                        yline2En = 0;
                        // Segment 7 at sunrise: the span starts at sunrise and ends at the
                        // boundary (7+1)*40/3 = 106.67 degrees. It is cut to next sunrise if that
                        // boundary comes later.
                        if (x == 7)
                        {
                            yline1St = sunRise;
                            yline2En = CalculateTransit(sunRise, (x + 1) * 40.0f / 3.0f, 2, 1);
                            if (yline2En > nextSunRiseTime)
                            {
                                yline2En = nextSunRiseTime;
                            }
                        }
                        else
                        {
                            // MonDeg is overwritten with the value at next sunrise; later code in
                            // this pass only uses y.
                            this.MonDeg = objAstronomy.CalcDegreePanchang(2, nextSunRiseTime);
                            y = (short)Math.Floor(Astronomy.Modulo(this.MonDeg, 360.0) * 3.0 / 40.0);
                            // Segment 7 reached during the day: the span starts at the
                            // 93.33-degree boundary and runs to next sunrise.
                            if (y == 7)
                            {
                                yline2En = nextSunRiseTime;
                                yline1St = CalculateTransit(sunRise, y * 40.0f / 3.0f, 2, 1);
                            }
                            else if ((y - x + 27) % 27 == 2 && y == 8)
                            {
                                // y == 8 together with the distance of 2 means x is 6, so segment
                                // 7 began and ended inside the day. The span starts at 93.33
                                // degrees and ends at 106.67. Adding 27 keeps the difference
                                // non-negative across the wrap, e.g. x 26 and y 1 give
                                // (1-26+27)%27 = 2.
                                yline1St = CalculateTransit(sunRise, (x + 1) * 40.0f / 3.0f, 2, 1);
                                yline2En = CalculateTransit(sunRise, y % 27 * 40f / 3f, 2, 1);
                            }
                            else
                            {
                                yline2En = 0.0;
                                yline1St = 0.0;
                            }
                        }
                        // sunRise is passed by ref, so whatever value CalculateSetTime leaves in
                        // it is the base subtracted below.
                        SetTime = CalculateSetTime(ref sunRise);
                        if (yline1St > 0.0)
                        {
                            // pDayArr receives the key before the time tables; a throw between
                            // these Adds leaves pDayArr with a key the other tables lack.
                            pDayArr.Add(yline1Jj, piday);
                            // Day-count difference times 24 gives hours after sunrise, offset by
                            // SetTime; a moment 0.25 day after sunrise becomes 6.0 + SetTime.
                            yline1St = (yline1St - sunRise) * 24.0 + SetTime;
                            pYStart.Add(yline1Jj, yline1St);
                            pYStartDay.Add(yline1Jj, weekDay);
                            yline1Jj++;
                        }
                        if (yline2En > 0.0)
                        {
                            // When both moments fall on one date, the start uses key k and the end
                            // k+1; for a first match these are 2 and 3, and the return becomes 4.
                            pDayArr.Add(yline1Jj, piday);
                            yline2En = (yline2En - sunRise) * 24.0 + SetTime;
                            pYEnding.Add(yline1Jj, yline2En);
                            pYEndingDay.Add(yline1Jj, weekDay);
                            yline1Jj++;
                        }
                    }

                    // Moves to the next calendar date; sunrise and weekday index are recomputed
                    // from it at the top of the next pass.
                    piday = objAstronomy.AddDays(piday, 1);
                    sunRiseTime = nextSunRiseTime;
                    weekDay = (short)((weekDay + 1) % 7);

                }
            }
            catch (Exception e1)
            {
            }
            // Returned even after a caught exception, so callers get the count of entries stored
            // before the failure.
            return yline1Jj;
        }

        /// <summary>
        /// Same scan and output layout as CallRaviPushyaYogaReport, including the segment-7 rules,
        /// the 0.0 markers and keys starting at 2, but only days with weekday index 4 are examined.
        /// </summary>
        public int CallGuruPushyaYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
        {
            int result = 0;
            Astronomy objAstronomy = new Astronomy();
            int j;
            TmType piTime;
            piTime = new TmType();
            double day;
            double sunRise;
            short x, y;
            double yline1St = 0.0;
            int yline1Jj = 2;
            double yline2En = 0.0;
            double SetTime;
            pDayArr = new System.Collections.Hashtable();
            pYStart = new System.Collections.Hashtable();
            pYEnding = new System.Collections.Hashtable();
            pYStartDay = new System.Collections.Hashtable();
            pYEndingDay = new System.Collections.Hashtable();
            try
            {
                int iYear = piday.Year;
                int iMonth = piday.Month;
                int iDay = piday.Day;
                DateTime from = new DateTime(iYear, iMonth, iDay);
                DateTime to = from.AddMonths(AddMonths);
                to = to.AddDays(-1);
                TimeSpan ts = to.Subtract(from);
                int diffDays = ts.Days + 1;

                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                piTime.Hour = 12;
                piTime.Minute = 0;
                piTime.Second = 0;
                for (j = 0; j < diffDays; j++)
                {
                    day = objAstronomy.Days(piday, piTime);
                    sunRiseTime = objAstronomy.SunRise(day);
                    sunRise = sunRiseTime;
                    result = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                    weekDay = (short)result;
                    // Only weekday index 4 goes on; nextSunRiseTime is computed only on these
                    // days.
                    if (result == 4)
                {
                  nextSunRiseTime = objAstronomy.SunRise (sunRiseTime+1.5);
                  MonDeg= objAstronomy.CalcDegreePanchang(2, sunRiseTime);
                  // Index of the 40/3-degree segment at sunrise; e.g. 95 degrees gives
                  // floor(7.125) = 7 and takes the first branch.
                  x = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) *3.0/ 40.0);
                  yline1St = 0;
                  yline2En = 0;
                  if (x == 7)
                  {
                    yline1St = sunRise;
                    // End is the 106.67-degree boundary, capped below at next sunrise so the span
                    // never runs into the next day.
                    yline2En = CalculateTransit(sunRise, (x + 1) * 40.0f / 3.0f, 2, 1);
                    if (yline2En > nextSunRiseTime)
                    {
                      yline2En = nextSunRiseTime;
                    }
                  }
                  else
                  {
                    MonDeg = objAstronomy.CalcDegreePanchang(2, nextSunRiseTime);
                    y = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) *3.0/ 40.0);
                    if (y == 7)
                    {
                      yline2En = nextSunRiseTime;
                      yline1St = CalculateTransit(sunRise, y * 40.0f / 3.0f, 2, 1);
                    }
                    else
                    {
                      // Both conditions together require x to be 6, meaning segment 7 was entered
                      // and left between the two sunrises.
                      if ((y - x + 27) % 27 == 2 && y == 8)
                      {
                        yline1St = CalculateTransit(sunRise, (x + 1) * 40.0f / 3.0f, 2, 1);
                        yline2En = CalculateTransit(sunRise, y % 27 * 40f / 3f, 2, 1);
                      }
                      else
                      {
                        yline2En = 0.0;
                        yline1St = 0.0;
                      }
                    }
                  }
                  // Called only on examined days; the ref sunRise value it leaves is the base for
                  // both conversions below.
                  SetTime = CalculateSetTime(ref sunRise);
                  if (yline1St > 0.0)
                  {
                    pDayArr.Add (yline1Jj ,piday);
                    yline1St = (yline1St - sunRise) * 24.0 + SetTime;
                    pYStart.Add (yline1Jj, yline1St);
                    pYStartDay.Add (yline1Jj, weekDay);
                    yline1Jj++;
                  }
                  if (yline2En > 0.0)
                  {
                    pDayArr.Add (yline1Jj, piday);
                    // Hours after sunrise plus SetTime, using the next key after any start entry
                    // stored for the same date.
                    yline2En = (yline2En - sunRise) * 24.0 + SetTime;
                    pYEnding.Add (yline1Jj, yline2En);
                    pYEndingDay.Add (yline1Jj, weekDay);
                    yline1Jj++;
                  }
                }

                    // The date moves forward one day whether or not the weekday matched.
                    piday = objAstronomy.AddDays(piday, 1);
                    sunRiseTime = nextSunRiseTime;
                    weekDay = (short)((weekDay + 1) % 7);

                }
            }
            catch (Exception e1)
            {
            }
            // Next unused key; entries stored equal the return value minus 2.
            return yline1Jj;
        }

        /// <summary>
        /// Checks every date. Each weekday index is paired with one segment: 0 with 1, 1 with 5, 2
        /// with 9, 3 with 13, 4 with 17 and 6 with 24. Index 5 has no pair, so those days store
        /// nothing. The span rules and output layout match CallRaviPushyaYogaReport, with the
        /// paired segment in place of 7.
        /// </summary>
        public int CallKaalYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
        {
            int result = 0;
            Astronomy objAstronomy = new Astronomy();
            int j;
            TmType piTime;
            piTime = new TmType();
            double day;
            double sunRise;
            short x, y;
            double yline1St = 0.0;
            int yline1Jj = 2;
            double yline2En = 0.0;
            double SetTime;
            pDayArr = new System.Collections.Hashtable();
            pYStart = new System.Collections.Hashtable();
            pYEnding = new System.Collections.Hashtable();
            pYStartDay = new System.Collections.Hashtable();
            pYEndingDay = new System.Collections.Hashtable();

            try
            {
                int iYear = piday.Year;
                int iMonth = piday.Month;
                int iDay = piday.Day;
                DateTime from = new DateTime(iYear, iMonth, iDay);
                // Without an AddDays(-1), the span includes the date one month on. From the 1st of
                // a 31-day month with AddMonths 1, ts.Days is 31 and diffDays is 32. AddMonths 0
                // still scans one date.
                DateTime to = from.AddMonths(AddMonths);
                TimeSpan ts = to.Subtract(from);
                int diffDays = ts.Days + 1;

                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                piTime.Hour = 12;
                piTime.Minute = 0;
                piTime.Second = 0;
                for (j = 0; j < diffDays; j++)
                {
                    day = objAstronomy.Days(piday, piTime);
                    sunRiseTime = objAstronomy.SunRise(day);
                    sunRise = sunRiseTime;
                    result = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                    weekDay = (short)result;
                  // Computed on every date here, because no weekday filter wraps the body.
                  nextSunRiseTime = objAstronomy.SunRise (sunRiseTime+1.5);
                  MonDeg= objAstronomy.CalcDegreePanchang(2, sunRiseTime);
                  x = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) *3.0/ 40.0);
                  yline1St = 0;
                  yline2En = 0;
                  // The single | between two terms evaluates both sides but yields the same truth
                  // value as ||. A match means the paired segment holds at sunrise, so the span
                  // starts at sunrise and ends at the paired segment's upper boundary.
                  if ((result == 0 && x == 1) || (result == 1 && x == 5) || (result == 2 && x == 9) ||
                      (result == 3 && x == 13) | (result == 4 && x == 17) || (result == 6 && x == 24))
                  {
                    yline1St = sunRise;
                    // For index 2 with x 9, the boundary is 10*40/3 = 133.33 degrees.
                    yline2En = CalculateTransit(sunRise, (x + 1) * 40.0f / 3.0f, 2, 1);
                    if (yline2En > nextSunRiseTime)
                    {
                      yline2En = nextSunRiseTime;
                    }
                  }
                  else
                  {
                    MonDeg = objAstronomy.CalcDegreePanchang(2, nextSunRiseTime);
                    y = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) *3.0/ 40.0);
                    // The paired segment holds at next sunrise: the span starts at its lower
                    // boundary and runs to next sunrise.
                    if ((result == 0 && y == 1) || (result == 1 && y == 5) || (result == 2 && y == 9) ||
                        (result == 3 && y == 13) | (result == 4 && y == 17) || (result == 6 && y == 24))
                    {
                      yline2En = nextSunRiseTime;
                      yline1St = CalculateTransit(sunRise, y * 40.0f / 3.0f, 2, 1);
                    }
                    else
                    {
                      // y must be one past the paired segment and two past x, so the paired
                      // segment was crossed entirely within the day. For example, index 0 needs y
                      // 2 and x 0, giving a span from 13.33 to 26.67 degrees.
                      if ((y - x + 27) % 27 == 2 &&
                          ((result == 0 && y == 2) || (result == 1 && y == 6) || (result == 2 && y == 10) ||
                           (result == 3 && y == 14) | (result == 4 && y == 18) || (result == 6 && y == 25)))
                      {
                        yline1St = CalculateTransit(sunRise, (x + 1) * 40.0f / 3.0f, 2, 1);
                        yline2En = CalculateTransit(sunRise, y % 27 * 40f / 3f, 2, 1);
                      }
                      else
                      {
                        yline2En = 0.0;
                        yline1St = 0.0;
                      }
                    }
                  }
                  // The ref sunRise that CalculateSetTime leaves is the base for converting both
                  // moments to hours.
                  SetTime = CalculateSetTime(ref sunRise);
                  if (yline1St > 0.0)
                  {
                    pDayArr.Add (yline1Jj, piday);
                    yline1St = (yline1St - sunRise) * 24.0 + SetTime;
                    pYStart.Add (yline1Jj, yline1St);
                    pYStartDay.Add (yline1Jj, weekDay);
                    yline1Jj++;
                  }
                  if (yline2En > 0.0)
                  {
                    pDayArr.Add (yline1Jj, piday);
                    yline2En = (yline2En - sunRise) * 24.0 + SetTime;
                    pYEnding.Add (yline1Jj, yline2En);
                    pYEndingDay.Add (yline1Jj, weekDay);
                    yline1Jj++;
                  }

                    // The date advances after every pass, since every date is examined here.
                    piday = objAstronomy.AddDays(piday, 1);
                    sunRiseTime = nextSunRiseTime;
                    weekDay = (short)((weekDay + 1) % 7);

                }
            }
            catch (Exception e1)
            {
            }
            // Next unused key; with no match the tables stay empty and 2 is returned.
            return yline1Jj;
        }

        /// <summary>
        /// Checks every date with its own pairing of weekday index to segment: 0 with 9, 1 with 15,
        /// 2 with 5, 3 with 18, 4 with 2, 5 with 3 and 6 with 12. The span rules and output layout
        /// are the same as in CallKaalYogaReport.
        /// </summary>
        public int CallYamghantYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
        {
            int result = 0;
            Astronomy objAstronomy = new Astronomy();
            int j;
            TmType piTime;
            piTime = new TmType();
            double day;
            double sunRise;
            short x, y;
            double yline1St = 0.0;
            int yline1Jj = 2;
            double yline2En = 0.0;
            double SetTime;
            pDayArr = new System.Collections.Hashtable();
            pYStart = new System.Collections.Hashtable();
            pYEnding = new System.Collections.Hashtable();
            pYStartDay = new System.Collections.Hashtable();
            pYEndingDay = new System.Collections.Hashtable();

            try
            {
                int iYear = piday.Year;
                int iMonth = piday.Month;
                int iDay = piday.Day;
                DateTime from = new DateTime(iYear, iMonth, iDay);
                // The end date is not pulled back a day here either, so AddMonths months plus one
                // date are scanned.
                DateTime to = from.AddMonths(AddMonths);
                TimeSpan ts = to.Subtract(from);
                int diffDays = ts.Days + 1;

                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                piTime.Hour = 12;
                piTime.Minute = 0;
                piTime.Second = 0;
                for (j = 0; j < diffDays; j++)
                {
                    day = objAstronomy.Days(piday, piTime);
                    sunRiseTime = objAstronomy.SunRise(day);
                    sunRise = sunRiseTime;
                    result = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                    weekDay = (short)result;
                  nextSunRiseTime = objAstronomy.SunRise (sunRiseTime+1.5);
                  MonDeg= objAstronomy.CalcDegreePanchang(2, sunRiseTime);
                  x = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) *3.0/ 40.0);
                  yline1St = 0;
                  yline2En = 0;
                  // All seven indexes have a pair, so any date can match; single | still gives the
                  // same truth value as ||.
                  if ((result == 0 && x == 9) || (result == 1 && x == 15) || (result == 2 && x == 5) ||
                      (result == 3 && x == 18) | (result == 4 && x == 2) | (result == 5 && x == 3) | (result == 6 && x == 12))
                  {
                    yline1St = sunRise;
                    yline2En = CalculateTransit(sunRise, (x + 1) * 40.0f / 3.0f, 2, 1);
                    if (yline2En > nextSunRiseTime)
                    {
                      yline2En = nextSunRiseTime;
                    }
                  }
                  else
                  {
                    MonDeg = objAstronomy.CalcDegreePanchang(2, nextSunRiseTime);
                    y = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) *3.0/ 40.0);
                    // Same pairing, tested against the segment at next sunrise; a match starts the
                    // span at y*40/3 degrees.
                    if ((result == 0 && y == 9) || (result == 1 && y == 15) || (result == 2 && y == 5) ||
                        (result == 3 && y == 18) | (result == 4 && y == 2) | (result == 5 && y == 3) | (result == 6 && y == 12))
                    {
                      yline2En = nextSunRiseTime;
                      yline1St = CalculateTransit(sunRise, y * 40.0f / 3.0f, 2, 1);
                    }
                    else
                    {
                      // Each listed y is its paired segment plus one. For example, index 4 needs y
                      // 3 and x 1, so segment 2 lay wholly between the sunrises, from 26.67 to 40
                      // degrees.
                      if ((y - x + 27) % 27 == 2 &&
                          ((result == 0 && y == 10) || (result == 1 && y == 16) || (result == 2 && y == 6) ||
                           (result == 3 && y == 19) | (result == 4 && y == 3) | (result == 5 && y == 4) | (result == 6 && y == 13)))
                      {
                        yline1St = CalculateTransit(sunRise, (x + 1) * 40.0f / 3.0f, 2, 1);
                        yline2En = CalculateTransit(sunRise, y % 27 * 40f / 3f, 2, 1);
                      }
                      else
                      {
                        yline2En = 0.0;
                        yline1St = 0.0;
                      }
                    }
                  }
                  // Converts only after the branch, so the 0.0 markers from the no-match case are
                  // still 0.0 and are skipped.
                  SetTime = CalculateSetTime(ref sunRise);
                  if (yline1St > 0.0)
                  {
                    pDayArr.Add (yline1Jj, piday);
                    yline1St = (yline1St - sunRise) * 24.0 + SetTime;
                    pYStart.Add (yline1Jj, yline1St);
                    pYStartDay.Add (yline1Jj, weekDay);
                    yline1Jj++;
                  }
                  if (yline2En > 0.0)
                  {
                    pDayArr.Add (yline1Jj, piday);
                    yline2En = (yline2En - sunRise) * 24.0 + SetTime;
                    pYEnding.Add (yline1Jj, yline2En);
                    pYEndingDay.Add (yline1Jj, weekDay);
                    yline1Jj++;
                  }
                    // The date advances after each pass.
                    piday = objAstronomy.AddDays(piday, 1);
                    sunRiseTime = nextSunRiseTime;
                    weekDay = (short)((weekDay + 1) % 7);

                }
            }
            catch (Exception e1)
            {
            }
            // Next unused key after all stored start and end entries.
            return yline1Jj;
        }


        /// <summary>
        /// Uses the MonDeg minus SunDeg angle split into 30 segments of 12 degrees. These are
        /// folded into two halves of 15, and the weekday index selects which indexes in a half
        /// qualify. A span is stored when a qualifying index holds at sunrise, is reached by next
        /// sunrise, or lies wholly between them. Output keys and conversion match the other
        /// methods.
        /// </summary>
        public int CallAmritYogaReport(DtType piday, int AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            int result = 0;
            Astronomy objAstronomy = new Astronomy();
            int j;
            TmType piTime;
        piTime = new TmType();
            double day;
            double sunRise;
            short x,y, z;
            short cn;
            double yline1St = 0.0;
            // Shared running key, as in the other methods; it starts at 2 and is returned.
            int yline1Jj = 2;
            double yline2En = 0.0;
            double SetTime;
            
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();

            try
            {

            int iYear = piday.Year;
            int iMonth = piday.Month;
            int iDay = piday.Day;
            DateTime from=new DateTime(iYear,iMonth,iDay);
            DateTime to= from.AddMonths(AddMonths);
            to=to.AddDays(-1);
            TimeSpan ts = to.Subtract(from);
            int diffDays = ts.Days+1;

            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0;
            piTime.Hour = 12;
            piTime.Minute = 0;
            piTime.Second = 0;

            for (j = 0; j < diffDays; j++)
            {
                day = objAstronomy.Days(piday, piTime);
                sunRiseTime = objAstronomy.SunRise(day);
                sunRise = sunRiseTime;
                result = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                weekDay = (short)result;
                // Computed every day, because there is no weekday filter around the body.
                nextSunRiseTime = objAstronomy.SunRise(sunRiseTime + 3.0/2.0); //sunrise on next day
                SunDeg= objAstronomy.CalcDegreePanchang(1, sunRiseTime);//sunsrise
                MonDeg = objAstronomy.CalcDegreePanchang(2, sunRiseTime);
                yline2En = 0.0;
	                  yline1St = 0.0;

                  // Angle index 0 to 29. For example, MonDeg - SunDeg = 250 gives floor(20.83) =
                  // 20.
                  x = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0);
 
                  // y records the half: 20 / 15 = 1, so the angle is in the second half.
                  y = (short)(x / 15);

                  // x becomes the position within the half, 20 % 15 = 5; y*15 is added back when
                  // boundaries are rebuilt.
                  x = (short)(x % 15);

                  // Qualifying positions per weekday index are one residue class mod 5: 0 and 1
                  // use 4/9/14, 2 uses 1/6/11, 3 and 6 use 0/5/10, 4 uses 2/7/12, and 5 uses
                  // 3/8/13.
                  if ((result == 0 && (x == 4 || x == 9 || x == 14)) ||
                      (result == 1 && (x == 4 || x == 9 || x == 14)) ||
                      (result == 2 && (x == 1 || x == 6 || x == 11)) ||
                      (result == 3 && (x == 0 || x == 5 || x == 10)) ||
                      (result == 4 && (x == 2 || x == 7 || x == 12)) ||
                      (result == 5 && (x == 3 || x == 8 || x == 13)) ||
                      (result == 6 && (x == 0 || x == 5 || x == 10)))
                  {
                      yline1St = sunRise;
                      // Upper boundary of the current segment with mode 3. For y 1 and x 5 this is
                      // (5+1+15)*12 = 252 degrees.
                      yline2En = CalculateTransit(yline1St, (x + 1 + y * 15) * 12, 3, 1);
                      // The end is capped at next sunrise when the qualifying segment outlasts the
                      // day.
                      if (yline2En > nextSunRiseTime)
                      {
                          yline2En = nextSunRiseTime;
                      }
                  }
                  else
                  {
                      // SunDeg and MonDeg are overwritten with next-sunrise values; the index at
                      // sunrise stays in x and y.
                      SunDeg = objAstronomy.CalcDegreePanchang(1, nextSunRiseTime);
                      MonDeg = objAstronomy.CalcDegreePanchang(2, nextSunRiseTime);

                    // Same folding at next sunrise: z is the position in the half and cn the half.
                    z = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0);
                    // cn is 0 or 1, and (z + cn*15)*12 rebuilds the segment's lower boundary
                    // below.
                    cn = (short)(z / 15);
                    z = (short)(z % 15);
                    // Same qualifying table as for x, tested at next sunrise.
                    if ((result == 0 && (z == 4 || z == 9 || z == 14)) ||
                        (result == 1 && (z == 4 || z == 9 || z == 14)) ||
                        (result == 2 && (z == 1 || z == 6 || z == 11)) ||
                        (result == 3 && (z == 0 || z == 5 || z == 10)) ||
                        (result == 4 && (z == 2 || z == 7 || z == 12)) ||
                        (result == 5 && (z == 3 || z == 8 || z == 13)) ||
                        (result == 6 && (z == 0 || z == 5 || z == 10))
                        )
                    {
                        // Moment the qualifying segment is entered, e.g. z 9 and cn 0 give 108
                        // degrees.
                        yline2En = CalculateTransit(sunRise, (z + cn * 15) * 12, 3, 1);
                        // yline1St is still 0.0 here, so any positive transit moment is copied
                        // into it as the span start.
                        if (yline1St < yline2En)
                        {
                            yline1St = yline2En;
                        }
                        // The qualifying segment still holds at next sunrise, so the span ends
                        // there.
                        yline2En = nextSunRiseTime;
                    }
                    else if ((z - x + 15) % 15 == 2)
                    {
                        // With z two positions after x, the segment between them is crossed inside
                        // the day; each listed x is one position before a qualifying one. For
                        // example, index 3 with x 4 and z 6 spans 60 to 72 degrees.
                        if ((result == 0 && (x == 3 || x == 8 || x == 13)) ||
                            (result == 1 && (x == 3 || x == 8 || x == 13)) ||
                            (result == 2 && (x == 0 || x == 5 || x == 10)) ||
                            (result == 3 && (x == 14 || x == 4 || x == 9)) ||
                            (result == 4 && (x == 1 || x == 6 || x == 11)) ||
                            (result == 5 && (x == 2 || x == 7 || x == 12)) ||
                            (result == 6 && (x == 14 || x == 4 || x == 9)))
                        {
                            // Across the half boundary, x 14 with y 0 and z 1 with cn 1 start at
                            // (14+1)*12 = 180 degrees.
                            yline1St = CalculateTransit(sunRise, (x + 1 + y * 15) * 12, 3, 1);
                            // The end search starts from the found start rather than sunrise; in
                            // the example above it ends at (1+15)*12 = 192 degrees.
                            yline2En = CalculateTransit(yline1St, (z + cn * 15) * 12, 3, 1);
                        }
                        else
                        {
                            // z is two ahead, but the skipped segment does not qualify for this
                            // weekday index, so nothing is stored.
                            yline2En = 0.0;
                            yline1St = 0.0;
                        }
                    }
                    else
                    {
                        // Covers z equal to x or one ahead without qualifying, and jumps of more
                        // than two.
                        yline2En = 0.0;
                        yline1St = 0.0;
                    }
                    
                }
                // The ref sunRise left by CalculateSetTime is the base for both conversions below.
                SetTime = CalculateSetTime(ref sunRise);
                if (yline1St > 0.0)
                {
                  pDayArr.Add (yline1Jj, piday);
                  yline1St = (yline1St - sunRise) * 24.0 + SetTime;
                  pYStart.Add (yline1Jj, yline1St);
                  pYStartDay.Add (yline1Jj, weekDay);
                  yline1Jj++;
                }
                if (yline2En > 0.0)
                {
                  pDayArr.Add (yline1Jj, piday);
                  yline2En = (yline2En - sunRise) * 24.0 + SetTime;
                  pYEnding.Add (yline1Jj, yline2En);
                  pYEndingDay.Add (yline1Jj, weekDay);
                  yline1Jj++;
                }

                // The date advances after each pass.
                piday = objAstronomy.AddDays(piday, 1);
                sunRiseTime = nextSunRiseTime;
                weekDay = (short)((weekDay + 1) % 7);

            }
            }
            catch (Exception e1)
            {
            }
            // Next unused key; a caught exception returns the count reached so far.
            return yline1Jj;
        }


        /// <summary>
        /// Same steps as CallAmritYogaReport, including the 12-degree folding into halves, the
        /// three span cases and the output layout, but with a different qualifying table per
        /// weekday index.
        /// </summary>
        public int CallSiddhiYogaReport(DtType piday, int AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            int result = 0;
            Astronomy objAstronomy = new Astronomy();
            int j;
            TmType piTime;
            piTime = new TmType();
            double day;
            double sunRise;
            short x, y, z;
            short cn;
            double yline1St = 0.0;
            int yline1Jj = 2;
            double yline2En = 0.0;
            double SetTime;

            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();

            try
            {

                int iYear = piday.Year;
                int iMonth = piday.Month;
                int iDay = piday.Day;
                DateTime from = new DateTime(iYear, iMonth, iDay);
                DateTime to = from.AddMonths(AddMonths);
                to = to.AddDays(-1);
                TimeSpan ts = to.Subtract(from);
                // The end date is pulled back one day, so exactly AddMonths months of dates are
                // scanned.
                int diffDays = ts.Days + 1;

                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                piTime.Hour = 12;
                piTime.Minute = 0;
                piTime.Second = 0;

                for (j = 0; j < diffDays; j++)
                {
                    day = objAstronomy.Days(piday, piTime);
                    sunRiseTime = objAstronomy.SunRise(day);
                    sunRise = sunRiseTime;
                    result = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                    weekDay = (short)result;
                    nextSunRiseTime = objAstronomy.SunRise(sunRiseTime + 3.0 / 2.0); //sunrise on next day
                    SunDeg = objAstronomy.CalcDegreePanchang(1, sunRiseTime);//sunsrise
                    MonDeg = objAstronomy.CalcDegreePanchang(2, sunRiseTime);
                    yline2En = 0.0;
                    yline1St = 0.0;

                     // Angle index 0 to 29 from the difference at sunrise. For example, 30 degrees
                     // gives 2, and y 0 with x 2 qualifies for index 0 or 2.
                     x = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0);
 
                     y = (short)(x / 15);

                    x = (short)(x % 15);

                    // Residue classes mod 5 per weekday index: 0 and 2 use 2/7/12, 1 and 5 use
                    // 0/5/10, 3 uses 1/6/11, 4 uses 4/9/14, and 6 uses 3/8/13.
                    if ((result == 0 && (x == 2 || x == 7 || x == 12)) ||
                        (result == 1 && (x == 0 || x == 5 || x == 10)) ||
                        (result == 2 && (x == 2 || x == 7 || x == 12)) ||
                        (result == 3 && (x == 1 || x == 6 || x == 11)) ||
                        (result == 4 && (x == 4 || x == 9 || x == 14)) ||
                        (result == 5 && (x == 0 || x == 5 || x == 10)) ||
                        (result == 6 && (x == 3 || x == 8 || x == 13)))
                        
                    {
                        yline1St = sunRise;
                        // Upper boundary of the current segment; for x 2 and y 0 that is 36
                        // degrees. It is capped at next sunrise below.
                        yline2En = CalculateTransit(yline1St, (x + 1 + y * 15) * 12, 3, 1);
                        if (yline2En > nextSunRiseTime)
                        {
                            yline2En = nextSunRiseTime;
                        }
                    }
                    else
                    {
                        // SunDeg and MonDeg are overwritten with next-sunrise values for the z/cn
                        // index.
                        SunDeg = objAstronomy.CalcDegreePanchang(1, nextSunRiseTime);
                        MonDeg = objAstronomy.CalcDegreePanchang(2, nextSunRiseTime);
                        z = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) /12.0);
                        cn = (short)(z / 15);
                        z = (short)(z %15);
                        // Same table tested at next sunrise; a match starts the span at (z +
                        // cn*15)*12 and ends it at next sunrise.
                        if ((result == 0 && (z == 2 || z == 7 || z == 12)) ||
                            (result == 1 && (z == 0 || z == 5 || z == 10)) ||
                            (result == 2 && (z == 2 || z == 7 || z == 12)) ||
                            (result == 3 && (z == 1 || z == 6 || z == 11)) ||
                            (result == 4 && (z == 4 || z == 9 || z == 14)) ||
                            (result == 5 && (z == 0 || z == 5 || z == 10)) ||
                            (result == 6 && (z == 3 || z == 8 || z == 13))
                            )
                        {
                            // yline1St is 0.0 at this point, so the following comparison copies
                            // this moment in as the start.
                            yline2En = CalculateTransit(sunRise, (z + cn * 15) * 12, 3, 1);
                            if (yline1St < yline2En)
                            {
                                yline1St = yline2En;
                            }
                            yline2En = nextSunRiseTime;
                        }
                        else if ((z - x + 15) % 15 == 2)
                        {
                            // Each listed x is one position before a qualifying one. For example,
                            // index 1 with x 14, y 0, z 1 and cn 1 spans 180 to 192 degrees, the
                            // segment at position 0 of the second half.
                            if ((result == 0 && (x == 1 || x == 6 || x == 11)) ||
                                (result == 1 && (x == 14 || x == 4 || x == 9)) ||
                                (result == 2 && (x == 1 || x == 6 || x == 11)) ||
                                (result == 3 && (x == 0 || x == 5 || x == 10)) ||
                                (result == 4 && (x == 3 || x == 8 || x == 13)) ||
                                (result == 5 && (x == 14 || x == 4 || x == 9)) ||
                                (result == 6 && (x == 2 || x == 7 || x == 12)))

                            {
                                // Start is the boundary leaving segment x; the end is then
                                // searched from that start.
                                yline1St = CalculateTransit(sunRise, (x + 1 + y * 15) * 12, 3, 1);
                                yline2En = CalculateTransit(yline1St, (z + cn * 15) * 12, 3, 1);
                            }
                            else
                            {
                                yline2En = 0.0;
                                yline1St = 0.0;
                            }
                        }
                        else
                        {
                            yline2En = 0.0;
                            yline1St = 0.0;
                        }

                    }
                    // Conversion to hours uses the ref sunRise left by CalculateSetTime plus
                    // SetTime.
                    SetTime = CalculateSetTime(ref sunRise);
                    if (yline1St > 0.0)
                    {
                        pDayArr.Add(yline1Jj, piday);
                        yline1St = (yline1St - sunRise) * 24.0 + SetTime;
                        pYStart.Add(yline1Jj, yline1St);
                        pYStartDay.Add(yline1Jj, weekDay);
                        yline1Jj++;
                    }
                    if (yline2En > 0.0)
                    {
                        pDayArr.Add(yline1Jj, piday);
                        yline2En = (yline2En - sunRise) * 24.0 + SetTime;
                        pYEnding.Add(yline1Jj, yline2En);
                        pYEndingDay.Add(yline1Jj, weekDay);
                        yline1Jj++;
                    }

                    piday = objAstronomy.AddDays(piday, 1);
                    sunRiseTime = nextSunRiseTime;
                    weekDay = (short)((weekDay + 1) % 7);

                }
            }
            catch (Exception e1)
            {
            }
            // Next unused key; the entry count is the return value minus 2.
            return yline1Jj;
        }

    }
}

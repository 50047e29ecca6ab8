/*
 * Scans a date range one day at a time and collects the moments at which set lunar conditions
 * begin and end. Every method follows one pattern. It sets shared GlobalFunction sunrise settings
 * and gets each day's sunrise from a 12:00 day number. It reads Moon and Sun longitudes with
 * Astronomy.CalcDegreePanchang and finds boundary crossings with CalculateTransit, then fills five
 * Hashtables keyed by a running counter. pDayArr holds the date under every key, while start times
 * and weekdays go to pYStart/pYStartDay and end times and weekdays to pYEnding/pYEndingDay, so
 * each key sits in only one of the start or end pairs. Instance members such as sunRiseTime,
 * nextSunRiseTime, MonDeg and SunDeg are overwritten as each scan runs.
 */
namespace DallaRa
{
    using System;
    using System.Collections;

    public partial class Panchang
    {
        /// <summary>
        /// For each day from pidayFrom to pidayTo whose weekday index is 0, 2 or 6, finds a window
        /// in which the Moon is in nakshatra index 4, 13 or 22 between sunrise and next sunrise. It
        /// then narrows that window by tithi position 1, 6 or 11 within the paksha. A surviving
        /// window is stored as a start and an end under consecutive keys, both as hours from
        /// sunrise plus the BdltoDou offset, and keys begin at 2.
        /// </summary>
        public int CallDwipushkarYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astronomy = new Astronomy();
            int index = 0;
            TmType tmType = new TmType();
            double sunRise;
            short nakshatraStart;
            short nakshatraEnd;
            double tithiTransit = 0.0;
            double transit = 0.0;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double days = 0.0;
            // These shared settings are changed before any sunrise is computed and are not
            // restored afterwards, so later users of GlobalFunction see OptSunRise false and this
            // Lmt1 value.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0;
            // Every date is turned into a day number at 12:00:00, and that number is what SunRise
            // receives for the day.
            tmType.Hour = 12;
            tmType.Minute = 0;
            tmType.Second = 0;
            short tithiStart;
            short tithiEnd;
            short pakshaStart;
            short pakshaEnd;
            int count = 2;
            double yogaStart = 0.0;
            double yogaEnd = 0.0;
            double offset = 0.0;
            // Any exception is swallowed, including one from a DateTime that cannot be built from
            // the DtType fields or from the astronomy calls; the tables keep the entries already
            // added and the counter reached so far is returned.
            try
            {
                DateTime time = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime time2 = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                // Only year, month and day take part, and the +1 makes the range inclusive: the
                // 1st to the 3rd gives 2 + 1 = 3 passes, while a pidayTo earlier than pidayFrom
                // gives zero or fewer and the loop does not run.
                int dayCount = (time2.Subtract(time).Days + 1);
                for (index = 0; index < dayCount; index++)
                {
                    days = astronomy.Days(pidayFrom, tmType);
                    this.sunRiseTime = astronomy.SunRise(days);
                    sunRise = this.sunRiseTime;
                    // The weekday index is the sunrise day number shifted by dZone / 360 and by
                    // -1, reduced modulo 7 and truncated; a shifted value leaving remainder 5.3
                    // gives index 5.
                    this.weekDay = (short) Astronomy.Modulo((double) ((this.sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360.0)) - 1.0), 7.0);
                    // Only days with weekday index 0, 2 or 6 are examined further; on other days
                    // no window is searched and nothing is stored.
                    if ((this.weekDay == 0) || (this.weekDay == 2) || (this.weekDay == 6))
                    {
                        // The next sunrise is searched from 1.5 days after this one; sunRise and
                        // nextSunRiseTime bound the span in which a window may fall.
                        this.nextSunRiseTime = astronomy.SunRise(this.sunRiseTime + 1.5);
                        this.MonDeg = astronomy.CalcDegreePanchang(2, this.sunRiseTime);
                        // The Moon's longitude is split into 27 parts of 40/3 degrees, so the
                        // index runs 0 to 26: a Moon at 60° gives 60 * 3 / 40 = 4.5, floored to 4.
                        nakshatraStart = (short) Math.Floor((double) ((Astronomy.Modulo(this.MonDeg, 360.0) * 3.0) / 40.0));
                        yogaEnd = 0.0;
                        yogaStart = 0.0;
                        // First case: the Moon is already in a target nakshatra at sunrise, so the
                        // window opens at sunrise and closes at that nakshatra's upper boundary or
                        // at next sunrise, whichever is earlier.
                        if ((nakshatraStart == 4) || (nakshatraStart == 13) || (nakshatraStart == 22))
                        {
                            yogaStart = sunRise;
                            // The boundary passed is the end of the current nakshatra, (index + 1)
                            // * 40 / 3; for index 4 that is 66.67°, searched with the same code 2
                            // used to read MonDeg.
                            transit = CalculateTransit(sunRise, ((nakshatraStart + 1) * 40f) / 3f, 2, 1);
                            if (transit > this.nextSunRiseTime)
                            {
                                yogaEnd = this.nextSunRiseTime;
                            }
                            else
                            {
                                yogaEnd = transit;
                            }
                        }
                        else
                        {
                            // Second case: the Moon is not in a target at sunrise, so its
                            // nakshatra at next sunrise decides whether a target is entered during
                            // the day.
                            this.MonDeg = astronomy.CalcDegreePanchang(2, this.nextSunRiseTime);
                            nakshatraEnd = (short) Math.Floor((double) ((Astronomy.Modulo(this.MonDeg, 360.0) * 3.0) / 40.0));
                            if ((nakshatraEnd == 4) || (nakshatraEnd == 13) || (nakshatraEnd == 22))
                            {
                                yogaEnd = this.nextSunRiseTime;
                                // Here the boundary is the start of nakshatraEnd, nakshatraEnd *
                                // 40 / 3, so the window opens when the Moon enters it and runs to
                                // next sunrise; for index 13 that is 173.33°.
                                transit = CalculateTransit(sunRise, (nakshatraEnd * 40f) / 3f, 2, 1);
                                yogaStart = transit;
                            }
                            else if (((((nakshatraEnd - nakshatraStart) + 27) % 27) == 2) && ((nakshatraEnd == 5) || (nakshatraEnd == 14) || (nakshatraEnd == 23)))
                            {
                                // Third case: the Moon advances two nakshatras and lands one past
                                // a target, so the target in between is entered and left within
                                // the day. Start 3 and end 5 give (5 - 3 + 27) % 27 = 2, and the
                                // window runs from the 53.33° crossing to the 66.67° crossing; the
                                // +27 keeps the difference positive across the 26-to-0 wrap.
                                transit = CalculateTransit(sunRise, ((nakshatraStart + 1) * 40f) / 3f, 2, 1);
                                yogaStart = transit;
                                transit = CalculateTransit(sunRise, ((nakshatraEnd % 27) * 40f) / 3f, 2, 1);
                                yogaEnd = transit;
                            }
                            else
                            {
                                yogaEnd = 0.0;
                                yogaStart = 0.0;
                            }
                        }
                        // A nakshatra window is kept only if the tithi test below also passes;
                        // every branch above sets both bounds together, so testing yogaStart alone
                        // is enough.
                        if (yogaStart != 0.0)
                        {
                            this.SunDeg = astronomy.CalcDegreePanchang(1, yogaStart);
                            this.MonDeg = astronomy.CalcDegreePanchang(2, yogaStart);
                            // The tithi index is the Moon-minus-Sun elongation in 12° steps, 0 to
                            // 29, then split into paksha 0 or 1 and a position 0 to 14; an
                            // elongation of 200° gives floor(200 / 12) = 16, paksha 1, position 1.
                            tithiStart = (short) Math.Floor((double) (Astronomy.Modulo((this.MonDeg - this.SunDeg), 360.0) / 12.0));
                            pakshaStart = (short) (tithiStart / 15);
                            tithiStart %= 15;
                            // A window that opens in a target tithi keeps its start and is closed
                            // early if that tithi ends before yogaEnd.
                            if ((tithiStart == 1) || (tithiStart == 6) || (tithiStart == 11))
                            {
                                // The tithi's end is rebuilt as a full elongation, (position + 1 +
                                // paksha * 15) * 12; in the 200° example that is (1 + 1 + 15) * 12
                                // = 204°, searched from yogaStart with code 3.
                                tithiTransit = CalculateTransit(yogaStart, ((tithiStart + 1) + (pakshaStart * 15)) * 12, 3, 1);
                                if (yogaEnd > tithiTransit)
                                {
                                    yogaEnd = tithiTransit;
                                }
                            }
                            else
                            {
                                // Otherwise the tithi at the window's end decides: a target tithi
                                // there means it begins inside the window.
                                this.SunDeg = astronomy.CalcDegreePanchang(1, yogaEnd);
                                this.MonDeg = astronomy.CalcDegreePanchang(2, yogaEnd);
                                tithiEnd = (short) Math.Floor((double) (Astronomy.Modulo((this.MonDeg - this.SunDeg), 360.0) / 12.0));
                                pakshaEnd = (short) (tithiEnd / 15);
                                tithiEnd %= 15;
                                if ((tithiEnd == 1) || (tithiEnd == 6) || (tithiEnd == 11))
                                {
                                    // The elongation passed is the start of tithiEnd, (position +
                                    // paksha * 15) * 12, and yogaStart is only ever moved later by
                                    // it, never earlier.
                                    tithiTransit = CalculateTransit(yogaStart, (tithiEnd + (pakshaEnd * 15)) * 12, 3, 1);
                                    if (yogaStart < tithiTransit)
                                    {
                                        yogaStart = tithiTransit;
                                    }
                                }
                                else if ((tithiEnd - tithiStart) == 2)
                                {
                                    // With positions two apart and the start at 0, 5 or 10, the
                                    // target tithi lies wholly inside the window, so the window
                                    // becomes that tithi: start 5 and end 7 in paksha 0 give the
                                    // span from the 72° crossing to the 84° crossing.
                                    if ((tithiStart == 0) || (tithiStart == 5) || (tithiStart == 10))
                                    {
                                        yogaStart = CalculateTransit(yogaStart, ((tithiStart + 1) + (pakshaStart * 15)) * 12, 3, 1);
                                        // This search starts from the already updated yogaStart,
                                        // so the end crossing is looked for after the tithi's
                                        // beginning.
                                        yogaEnd = CalculateTransit(yogaStart, (tithiEnd + (pakshaEnd * 15)) * 12, 3, 1);
                                    }
                                    else
                                    {
                                        yogaEnd = 0.0;
                                        yogaStart = 0.0;
                                    }
                                }
                                else
                                {
                                    yogaEnd = 0.0;
                                    yogaStart = 0.0;
                                }
                            }
                        }
                        // sunRise is passed by reference, so the hour conversions below subtract
                        // whatever value BdltoDou leaves in it.
                        offset = BdltoDou(ref sunRise);
                        if (yogaStart > 0.0)
                        {
                            // Start and end go to separate tables under consecutive keys, with the
                            // date in pDayArr under both, so a full window sits at keys k and k +
                            // 1 (2 and 3 for the first, 4 and 5 for the next).
                            pDayArr.Add(count, pidayFrom);
                            // The Julian-day difference from sunrise is turned into hours and
                            // shifted by the offset from BdltoDou. For example, a start 0.25 day after
                            // sunrise becomes 6.0 hours plus that offset.
                            yogaStart = ((yogaStart - sunRise) * 24.0) + offset;
                            pYStart.Add(count, yogaStart);
                            pYStartDay.Add(count, this.weekDay);
                            count++;
                        }
                        if (yogaEnd > 0.0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            // The end carries this.weekDay of the sunrise date even when it falls
                            // after midnight, because both start and end are measured from the
                            // same sunrise.
                            yogaEnd = ((yogaEnd - sunRise) * 24.0) + offset;
                            pYEnding.Add(count, yogaEnd);
                            pYEndingDay.Add(count, this.weekDay);
                            count++;
                        }
                    }
                    pidayFrom = astronomy.AddDays(pidayFrom, 1);
                    this.sunRiseTime = this.nextSunRiseTime;
                    this.weekDay = (short) ((this.weekDay + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            // The value returned is the next unused key, not a window count: with keys starting at
            // 2, a single full window returns 4 and an empty scan returns 2.
            return count;
        }

        /// <summary>
        /// Same scan as CallDwipushkarYogaReport_FP with the same weekday and tithi tests, but the
        /// target nakshatra indices are 2, 6, 11, 15, 20 and 24, and the two-step case expects an
        /// end index one past each of them.
        /// </summary>
        public int CallTripushkarYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astronomy = new Astronomy();
            int index = 0;
            TmType tmType = new TmType();
            double sunRise;
            short nakshatraStart;
            short nakshatraEnd;
            double tithiTransit = 0.0;
            double transit = 0.0;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double days = 0.0;
            short tithiStart;
            short tithiEnd;
            short pakshaStart;
            short pakshaEnd;
            int count = 2;
            double yogaStart = 0.0;
            double yogaEnd = 0.0;
            double offset = 0.0;
            try
            {
                DateTime time = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime time2 = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                int dayCount = (time2.Subtract(time).Days + 1);
                // Here the shared settings are changed inside the try, after both dates are built,
                // so a date that cannot be built leaves them untouched.
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                tmType.Hour = 12;
                tmType.Minute = 0;
                tmType.Second = 0;
                for (index = 0; index < dayCount; index++)
                {
                    days = astronomy.Days(pidayFrom, tmType);
                    this.sunRiseTime = astronomy.SunRise(days);
                    sunRise = this.sunRiseTime;
                    this.weekDay = (short) Astronomy.Modulo((double) ((this.sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360.0)) - 1.0), 7.0);
                    if ((this.weekDay == 0) || (this.weekDay == 2) || (this.weekDay == 6))
                    {
                        this.nextSunRiseTime = astronomy.SunRise(this.sunRiseTime + 1.5);
                        this.MonDeg = astronomy.CalcDegreePanchang(2, this.sunRiseTime);
                        nakshatraStart = (short) Math.Floor((double) ((Astronomy.Modulo(this.MonDeg, 360.0) * 3.0) / 40.0));
                        yogaEnd = 0.0;
                        yogaStart = 0.0;
                        // Six targets; for index 20 the end boundary searched below is 21 * 40 / 3
                        // = 280°.
                        if ((nakshatraStart == 2) || (nakshatraStart == 6) || (nakshatraStart == 11) || (nakshatraStart == 15) || (nakshatraStart == 20) || (nakshatraStart == 24))
                        {
                            yogaStart = sunRise;
                            transit = CalculateTransit(sunRise, ((nakshatraStart + 1) * 40f) / 3f, 2, 1);
                            if (transit > this.nextSunRiseTime)
                            {
                                yogaEnd = this.nextSunRiseTime;
                            }
                            else
                            {
                                yogaEnd = transit;
                            }
                        }
                        else
                        {
                            this.MonDeg = astronomy.CalcDegreePanchang(2, this.nextSunRiseTime);
                            nakshatraEnd = (short) Math.Floor((double) ((Astronomy.Modulo(this.MonDeg, 360.0) * 3.0) / 40.0));
                            if ((nakshatraEnd == 2) || (nakshatraEnd == 6) || (nakshatraEnd == 11) || (nakshatraEnd == 15) || (nakshatraEnd == 20) || (nakshatraEnd == 24))
                            {
                                yogaEnd = this.nextSunRiseTime;
                                transit = CalculateTransit(sunRise, (nakshatraEnd * 40f) / 3f, 2, 1);
                                yogaStart = transit;
                            }
                            else if (((((nakshatraEnd - nakshatraStart) + 27) % 27) == 2) && ((nakshatraEnd == 3) || (nakshatraEnd == 7) || (nakshatraEnd == 12) || (nakshatraEnd == 16) || (nakshatraEnd == 21) || (nakshatraEnd == 25)))
                            {
                                // Start 23 and end 25 pass this test, and the window then spans
                                // the Moon's passage through index 24, from 320° to 333.33°.
                                transit = CalculateTransit(sunRise, ((nakshatraStart + 1) * 40f) / 3f, 2, 1);
                                yogaStart = transit;
                                transit = CalculateTransit(sunRise, ((nakshatraEnd % 27) * 40f) / 3f, 2, 1);
                                yogaEnd = transit;
                            }
                            else
                            {
                                yogaEnd = 0.0;
                                yogaStart = 0.0;
                            }
                        }
                        // The tithi filter matches the Dwipushkar report: positions 1, 6 and 11
                        // qualify directly, and 0, 5 or 10 two steps before the end qualify the
                        // tithi in between.
                        if (yogaStart != 0.0)
                        {
                            this.SunDeg = astronomy.CalcDegreePanchang(1, yogaStart);
                            this.MonDeg = astronomy.CalcDegreePanchang(2, yogaStart);
                            tithiStart = (short) Math.Floor((double) (Astronomy.Modulo((this.MonDeg - this.SunDeg), 360.0) / 12.0));
                            pakshaStart = (short) (tithiStart / 15);
                            tithiStart %= 15;
                            if ((tithiStart == 1) || (tithiStart == 6) || (tithiStart == 11))
                            {
                                tithiTransit = CalculateTransit(yogaStart, ((tithiStart + 1) + (pakshaStart * 15)) * 12, 3, 1);
                                if (yogaEnd > tithiTransit)
                                {
                                    yogaEnd = tithiTransit;
                                }
                            }
                            else
                            {
                                this.SunDeg = astronomy.CalcDegreePanchang(1, yogaEnd);
                                this.MonDeg = astronomy.CalcDegreePanchang(2, yogaEnd);
                                tithiEnd = (short) Math.Floor((double) (Astronomy.Modulo((this.MonDeg - this.SunDeg), 360.0) / 12.0));
                                pakshaEnd = (short) (tithiEnd / 15);
                                tithiEnd %= 15;
                                if ((tithiEnd == 1) || (tithiEnd == 6) || (tithiEnd == 11))
                                {
                                    tithiTransit = CalculateTransit(yogaStart, (tithiEnd + (pakshaEnd * 15)) * 12, 3, 1);
                                    if (yogaStart < tithiTransit)
                                    {
                                        yogaStart = tithiTransit;
                                    }
                                }
                                else if ((tithiEnd - tithiStart) == 2)
                                {
                                    if ((tithiStart == 0) || (tithiStart == 5) || (tithiStart == 10))
                                    {
                                        yogaStart = CalculateTransit(yogaStart, ((tithiStart + 1) + (pakshaStart * 15)) * 12, 3, 1);
                                        yogaEnd = CalculateTransit(yogaStart, (tithiEnd + (pakshaEnd * 15)) * 12, 3, 1);
                                    }
                                    else
                                    {
                                        yogaEnd = 0.0;
                                        yogaStart = 0.0;
                                    }
                                }
                                else
                                {
                                    yogaEnd = 0.0;
                                    yogaStart = 0.0;
                                }
                            }
                        }
                        // As above, BdltoDou may change sunRise through the reference before it is
                        // used as the zero point for hours.
                        offset = BdltoDou(ref sunRise);
                        if (yogaStart > 0.0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaStart = ((yogaStart - sunRise) * 24.0) + offset;
                            pYStart.Add(count, yogaStart);
                            pYStartDay.Add(count, this.weekDay);
                            count++;
                        }
                        if (yogaEnd > 0.0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaEnd = ((yogaEnd - sunRise) * 24.0) + offset;
                            pYEnding.Add(count, yogaEnd);
                            pYEndingDay.Add(count, this.weekDay);
                            count++;
                        }
                    }
                    pidayFrom = astronomy.AddDays(pidayFrom, 1);
                    this.sunRiseTime = this.nextSunRiseTime;
                    this.weekDay = (short) ((this.weekDay + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            return count;
        }

        /// <summary>
        /// Single-nakshatra form of the same scan: only weekday index 0 is examined, the target is
        /// nakshatra index 7 (93.33° to 106.67°), and there is no tithi test, so each window is
        /// stored as found.
        /// </summary>
        public int CallRaviPushyaYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astronomy = new Astronomy();
            int index = 0;
            TmType tmType = new TmType();
            double sunRise;
            short nakshatraStart;
            short nakshatraEnd;
            double transit = 0.0;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double days = 0.0;
            int count = 2;
            double yogaStart = 0.0;
            double yogaEnd = 0.0;
            double offset = 0.0;
            try
            {
                DateTime time = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime time2 = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                int dayCount = (time2.Subtract(time).Days + 1);
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                tmType.Hour = 12;
                tmType.Minute = 0;
                tmType.Second = 0;
                for (index = 0; index < dayCount; index++)
                {
                    days = astronomy.Days(pidayFrom, tmType);
                    this.sunRiseTime = astronomy.SunRise(days);
                    sunRise = this.sunRiseTime;
                    this.weekDay = (short) Astronomy.Modulo((double) ((this.sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360.0)) - 1.0), 7.0);
                    if (this.weekDay == 0)
                    {
                        this.nextSunRiseTime = astronomy.SunRise(this.sunRiseTime + 1.5);
                        this.MonDeg = astronomy.CalcDegreePanchang(2, this.sunRiseTime);
                        nakshatraStart = (short) Math.Floor((double) ((Astronomy.Modulo(this.MonDeg, 360.0) * 3.0) / 40.0));
                        yogaEnd = 0.0;
                        yogaStart = 0.0;
                        if (nakshatraStart == 7)
                        {
                            yogaStart = sunRise;
                            transit = CalculateTransit(sunRise, ((nakshatraStart + 1) * 40f) / 3f, 2, 1);
                            if (transit > this.nextSunRiseTime)
                            {
                                yogaEnd = this.nextSunRiseTime;
                            }
                            else
                            {
                                yogaEnd = transit;
                            }
                        }
                        else
                        {
                            this.MonDeg = astronomy.CalcDegreePanchang(2, this.nextSunRiseTime);
                            nakshatraEnd = (short) Math.Floor((double) ((Astronomy.Modulo(this.MonDeg, 360.0) * 3.0) / 40.0));
                            if (nakshatraEnd == 7)
                            {
                                yogaEnd = this.nextSunRiseTime;
                                transit = CalculateTransit(sunRise, (nakshatraEnd * 40f) / 3f, 2, 1);
                                yogaStart = transit;
                            }
                            else if (((((nakshatraEnd - nakshatraStart) + 27) % 27) == 2) && (nakshatraEnd == 8))
                            {
                                // Reached only when the Moon is in index 6 at sunrise and in 8 at
                                // next sunrise, so it enters and leaves index 7 within the day.
                                transit = CalculateTransit(sunRise, ((nakshatraStart + 1) * 40f) / 3f, 2, 1);
                                yogaStart = transit;
                                transit = CalculateTransit(sunRise, ((nakshatraEnd % 27) * 40f) / 3f, 2, 1);
                                yogaEnd = transit;
                            }
                            else
                            {
                                yogaEnd = 0.0;
                                yogaStart = 0.0;
                            }
                        }
                        // Without a tithi filter the nakshatra bounds go straight to the hour
                        // conversion.
                        offset = BdltoDou(ref sunRise);
                        if (yogaStart > 0.0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaStart = ((yogaStart - sunRise) * 24.0) + offset;
                            pYStart.Add(count, yogaStart);
                            pYStartDay.Add(count, this.weekDay);
                            count++;
                        }
                        if (yogaEnd > 0.0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaEnd = ((yogaEnd - sunRise) * 24.0) + offset;
                            pYEnding.Add(count, yogaEnd);
                            pYEndingDay.Add(count, this.weekDay);
                            count++;
                        }
                    }
                    pidayFrom = astronomy.AddDays(pidayFrom, 1);
                    this.sunRiseTime = this.nextSunRiseTime;
                    this.weekDay = (short) ((this.weekDay + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            return count;
        }

        /// <summary>
        /// Same as CallRaviPushyaYogaReport_FP except that the weekday index examined is 4.
        /// </summary>
        public int CallGuruPushyaYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astronomy = new Astronomy();
            int index = 0;
            TmType tmType = new TmType();
            double sunRise;
            short nakshatraStart;
            short nakshatraEnd;
            double transit = 0.0;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double days = 0.0;
            int count = 2;
            double yogaStart = 0.0;
            double yogaEnd = 0.0;
            double offset = 0.0;
            try
            {
                DateTime time = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime time2 = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                int dayCount = (time2.Subtract(time).Days + 1);
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                tmType.Hour = 12;
                tmType.Minute = 0;
                tmType.Second = 0;
                for (index = 0; index < dayCount; index++)
                {
                    days = astronomy.Days(pidayFrom, tmType);
                    this.sunRiseTime = astronomy.SunRise(days);
                    sunRise = this.sunRiseTime;
                    this.weekDay = (short) Astronomy.Modulo((double) ((this.sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360.0)) - 1.0), 7.0);
                    if (this.weekDay == 4)
                    {
                        this.nextSunRiseTime = astronomy.SunRise(this.sunRiseTime + 1.5);
                        this.MonDeg = astronomy.CalcDegreePanchang(2, this.sunRiseTime);
                        nakshatraStart = (short) Math.Floor((double) ((Astronomy.Modulo(this.MonDeg, 360.0) * 3.0) / 40.0));
                        yogaEnd = 0.0;
                        yogaStart = 0.0;
                        if (nakshatraStart == 7)
                        {
                            yogaStart = sunRise;
                            transit = CalculateTransit(sunRise, ((nakshatraStart + 1) * 40f) / 3f, 2, 1);
                            if (transit > this.nextSunRiseTime)
                            {
                                yogaEnd = this.nextSunRiseTime;
                            }
                            else
                            {
                                yogaEnd = transit;
                            }
                        }
                        else
                        {
                            this.MonDeg = astronomy.CalcDegreePanchang(2, this.nextSunRiseTime);
                            nakshatraEnd = (short) Math.Floor((double) ((Astronomy.Modulo(this.MonDeg, 360.0) * 3.0) / 40.0));
                            if (nakshatraEnd == 7)
                            {
                                yogaEnd = this.nextSunRiseTime;
                                transit = CalculateTransit(sunRise, (nakshatraEnd * 40f) / 3f, 2, 1);
                                yogaStart = transit;
                            }
                            else if (((((nakshatraEnd - nakshatraStart) + 27) % 27) == 2) && (nakshatraEnd == 8))
                            {
                                transit = CalculateTransit(sunRise, ((nakshatraStart + 1) * 40f) / 3f, 2, 1);
                                yogaStart = transit;
                                transit = CalculateTransit(sunRise, ((nakshatraEnd % 27) * 40f) / 3f, 2, 1);
                                yogaEnd = transit;
                            }
                            else
                            {
                                yogaEnd = 0.0;
                                yogaStart = 0.0;
                            }
                        }
                        offset = BdltoDou(ref sunRise);
                        if (yogaStart > 0.0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaStart = ((yogaStart - sunRise) * 24.0) + offset;
                            pYStart.Add(count, yogaStart);
                            pYStartDay.Add(count, this.weekDay);
                            count++;
                        }
                        if (yogaEnd > 0.0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaEnd = ((yogaEnd - sunRise) * 24.0) + offset;
                            pYEnding.Add(count, yogaEnd);
                            pYEndingDay.Add(count, this.weekDay);
                            count++;
                        }
                    }
                    pidayFrom = astronomy.AddDays(pidayFrom, 1);
                    this.sunRiseTime = this.nextSunRiseTime;
                    this.weekDay = (short) ((this.weekDay + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            return count;
        }

        /// <summary>
        /// For every day, walks each nakshatra boundary the Moon crosses between sunrise and next
        /// sunrise. Crossings into index 26, 8 or 17 are stored as starts, and crossings into 1, 10
        /// or 19 as ends. Unlike the yoga reports, every weekday is examined, keys start at 0, and
        /// times are stored as converted by BdltoDou and AscdeltoDou rather than as hours from
        /// sunrise.
        /// </summary>
        public int CallGandMoolNakshatra_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astronomy = new Astronomy();
            int index = 0;
            TmType tmType = new TmType();
            short nakshatra;
            short weekDay;
            double transit;
            double nextNakshatra;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double days = 0.0;
            int count = 0;
            try
            {
                DateTime time = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime time2 = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                int dayCount = (time2.Subtract(time).Days + 1);
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                tmType.Hour = 12;
                tmType.Minute = 0;
                tmType.Second = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                for (index = 0; index < dayCount; index++)
                {
                    days = astronomy.Days(pidayFrom, tmType);
                    this.sunRiseTime = astronomy.SunRise(days);
                    this.nextSunRiseTime = astronomy.SunRise(this.sunRiseTime + 1.5);
                    // weekDay is a local here, so this method leaves this.weekDay unchanged.
                    weekDay = (short) Astronomy.Modulo((double) ((this.sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360.0)) - 1.0), 7.0);
                    this.SunDeg = astronomy.CalcDegreePanchang(1, this.sunRiseTime);
                    this.MonDeg = astronomy.CalcDegreePanchang(2, this.sunRiseTime);
                    nakshatra = (short) Math.Floor((double) ((Astronomy.Modulo(this.MonDeg, 360.0) * 3.0) / 40.0));
                    // sunriseNakshatra is 1-based, 1 to 27: index 26 gives (26 + 1) mod 27 = 0,
                    // which is mapped to 27.
                    this.sunriseNakshatra = (short) Astronomy.Modulo((double) (nakshatra + 1), 27.0);
                    if (this.sunriseNakshatra == 0)
                    {
                        this.sunriseNakshatra = 27;
                    }
                    nakshatraEndTime = this.sunRiseTime;
                    // nextNakshatra is the 0-based index the Moon enters next, and its start
                    // nextNakshatra * 40 / 3 is the crossing searched for; from index 26 it wraps
                    // to 0, the 0° boundary.
                    nextNakshatra = Astronomy.Modulo((double) (nakshatra + 1), 27.0);
                    transit = CalculateTransit(nakshatraEndTime, (nextNakshatra * 40.0) / 3.0, 2, 1);
                    // transit keeps the crossing used for the loop test and the next search, and
                    // nakshatraEndTime gets BdltoDou's result; since transit is passed by
                    // reference, the loop tests whatever BdltoDou leaves in it.
                    nakshatraEndTime = BdltoDou(ref transit);
                    // Each pass handles one crossing that falls before next sunrise; the first one
                    // at or after it ends the day.
                    while (transit < this.nextSunRiseTime)
                    {
                        AscdeltoDou(ref nakshatraEndTime);
                        // Entering index 26, 8 or 17, the last of the groups 0-8, 9-17 and 18-26,
                        // is stored as a start.
                        if ((nextNakshatra == 26.0) || (nextNakshatra == 8.0) || (nextNakshatra == 17.0))
                        {
                            pDayArr.Add(count, pidayFrom);
                            // The value stored is nakshatraEndTime after BdltoDou and AscdeltoDou, not a raw Julian day.
                            pYStart.Add(count, nakshatraEndTime);
                            pYStartDay.Add(count, weekDay);
                            count++;
                        }
                        // Entering 1, 10 or 19 closes the span, so entering 26 at 346.67° and then
                        // 1 at 13.33° bounds a span covering indices 26 and 0.
                        if ((nextNakshatra == 1.0) || (nextNakshatra == 10.0) || (nextNakshatra == 19.0))
                        {
                            pDayArr.Add(count, pidayFrom);
                            pYEnding.Add(count, nakshatraEndTime);
                            pYEndingDay.Add(count, weekDay);
                            count++;
                        }
                        // The next search starts from the raw crossing time, not from the
                        // converted value just stored.
                        nakshatraEndTime = transit;
                        nextNakshatra = Astronomy.Modulo(nextNakshatra + 1.0, 27.0);
                        // After each crossing this holds the 1-based number of the nakshatra just
                        // entered: entering index 8 makes it 9, and index 26 makes 0, mapped to
                        // 27.
                        this.sunriseNakshatra = (short) nextNakshatra;
                        if (this.sunriseNakshatra == 0)
                        {
                            this.sunriseNakshatra = 27;
                        }
                        transit = CalculateTransit(nakshatraEndTime, (nextNakshatra * 40.0) / 3.0, 2, 1);
                        nakshatraEndTime = BdltoDou(ref transit);
                    }
                    pidayFrom = astronomy.AddDays(pidayFrom, 1);
                    this.sunRiseTime = this.nextSunRiseTime;
                    // The counter also advances once per day, leaving gaps in the keys, so without
                    // an exception the return value is the number of days plus the number of
                    // entries stored.
                    count++;
                }
            }
            catch (Exception)
            {
            }
            return count;
        }

        /// <summary>
        /// For every day, compares the Moon's sign at sunrise and at next sunrise and records a
        /// start when it moves from sign 10 to 11 and an end when it moves from 12 to 1. The stored
        /// time is the Moon's exit from its sunrise sign, converted by BdltoDou and AscdeltoDou.
        /// Keys start at 0 and also advance once per day.
        /// </summary>
        public int CallPanchak_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astronomy = new Astronomy();
            int index = 0;
            TmType tmType = new TmType();
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double transit;
            double sign;
            double days = 0.0;
            int count = 0;
            try
            {
                int nextSign;
                short weekDay;
                DateTime time = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime time2 = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                int dayCount = (time2.Subtract(time).Days + 1);
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                tmType.Hour = 12;
                tmType.Minute = 0;
                tmType.Second = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                for (index = 0; index < dayCount; index++)
                {
                    days = astronomy.Days(pidayFrom, tmType);
                    this.sunRiseTime = astronomy.SunRise(days);
                    this.nextSunRiseTime = astronomy.SunRise(this.sunRiseTime + 1.5);
                    weekDay = (short) Astronomy.Modulo((double) ((this.sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360.0)) - 1.0), 7.0);
                    this.SunDeg = astronomy.CalcDegreePanchang(1, this.sunRiseTime);
                    this.MonDeg = astronomy.CalcDegreePanchang(2, this.sunRiseTime);
                    // The sign number is 1-based, floor(longitude / 30) + 1; a Moon at 305° gives
                    // 10 + 1 = 11.
                    this.moonRasi = ((short) Math.Floor((double) (this.MonDeg / 30.0))) + 1;
                    // The sign search starts 1E-05 day, under a second, before sunrise rather than
                    // at it.
                    rasiEndTime = this.sunRiseTime - 1E-05;
                    // moonRasi mod 12 is the 0-based index of the following sign, so sign * 30 is
                    // where the Moon leaves its sunrise sign: sign number 11 gives 330°, and 12
                    // wraps to 0°.
                    sign = Astronomy.Modulo((double) this.moonRasi, 12.0);
                    transit = CalculateTransit(rasiEndTime, sign * 30.0, 2, 1);
                    rasiEndTime = BdltoDou(ref transit);
                    // MonDeg is overwritten with the longitude at next sunrise, which only
                    // nextSign uses.
                    this.MonDeg = astronomy.CalcDegreePanchang(2, this.nextSunRiseTime);
                    nextSign = (short) (Math.Floor((double) (this.MonDeg / 30.0)) + 1.0);
                    // A start needs sign 10 at sunrise and sign 11 at next sunrise, so the stored
                    // time is the 300° crossing found above.
                    if ((this.moonRasi == 10) && (nextSign == 11))
                    {
                        AscdeltoDou(ref rasiEndTime);
                        pDayArr.Add(count, pidayFrom);
                        pYStart.Add(count, rasiEndTime);
                        pYStartDay.Add(count, weekDay);
                        count++;
                    }
                    // An end is the move from sign 12 to 1, the 0° crossing, so a span runs from a
                    // 300° crossing on one day to a 0° crossing on a later day.
                    if ((this.moonRasi == 12) && (nextSign == 1))
                    {
                        AscdeltoDou(ref rasiEndTime);
                        pDayArr.Add(count, pidayFrom);
                        pYEnding.Add(count, rasiEndTime);
                        pYEndingDay.Add(count, weekDay);
                        count++;
                    }
                    pidayFrom = astronomy.AddDays(pidayFrom, 1);
                    this.sunRiseTime = this.nextSunRiseTime;
                    // As in CallGandMoolNakshatra_FP, the per-day increment leaves a gap, so the
                    // return value is the number of days plus the entries stored.
                    count++;
                }
            }
            catch (Exception)
            {
            }
            return count;
        }

        /// <summary>
        /// For every day, walks each karana boundary, 6° steps of Moon-minus-Sun elongation,
        /// crossed between sunrise and next sunrise. Entries into 7, 14, ..., 56 are stored as
        /// starts and entries into 8, 15, ..., 57 as ends, converted by BdltoDou and AscdeltoDou.
        /// Along the way sunriseKarana is set to a category number from 1 to 11.
        /// </summary>
        public int CallBhadra_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astronomy = new Astronomy();
            int index = 0;
            TmType tmType = new TmType();
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double transit;
            double karana;
            double days = 0.0;
            short karanaIndex;
            short weekDay;
            int count = 0;
            try
            {
                DateTime time = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime time2 = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                int dayCount = (time2.Subtract(time).Days + 1);
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                tmType.Hour = 12;
                tmType.Minute = 0;
                tmType.Second = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                for (index = 0; index < dayCount; index++)
                {
                    days = astronomy.Days(pidayFrom, tmType);
                    this.sunRiseTime = astronomy.SunRise(days);
                    this.nextSunRiseTime = astronomy.SunRise(this.sunRiseTime + 1.5);
                    weekDay = (short) Astronomy.Modulo((double) ((this.sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360.0)) - 1.0), 7.0);
                    this.SunDeg = astronomy.CalcDegreePanchang(1, this.sunRiseTime);
                    this.MonDeg = astronomy.CalcDegreePanchang(2, this.sunRiseTime);
                    // The raw karana index is elongation / 6, 0 to 59; an elongation of 100° gives
                    // 16.
                    karanaIndex = (short) Math.Floor((double) (Astronomy.Modulo((this.MonDeg - this.SunDeg), 360.0) / 6.0));
                    // Index 0 becomes 60 and then 10, so elongations below 6° give category 11.
                    if (karanaIndex == 0)
                    {
                        karanaIndex = 60;
                    }
                    if (karanaIndex == 60)
                    {
                        karanaIndex = 10;
                    }
                    else if (karanaIndex > 56)
                    {
                        // Indices 57, 58 and 59 map to 7, 8 and 9, giving categories 8, 9 and 10.
                        karanaIndex = (short) (karanaIndex - 50);
                    }
                    else
                    {
                        // Indices 1 to 56 cycle through 0 to 6, giving categories 1 to 7: index 16
                        // gives (16 - 1) % 7 = 1, category 2.
                        karanaIndex = (short) ((karanaIndex - 1) % 7);
                    }
                    this.sunriseKarana = (short) (karanaIndex + 1);
                    // The mapping above overwrote karanaIndex, so the raw index is computed again
                    // to find the next boundary.
                    karanaIndex = (short) Math.Floor((double) (Astronomy.Modulo((this.MonDeg - this.SunDeg), 360.0) / 6.0));
                    // karana is the index about to be entered, and karana * 6 is the elongation
                    // searched for with code 3: from index 16 that is 17 * 6 = 102°, and from 59
                    // it wraps to 0°.
                    karana = Astronomy.Modulo((double) (karanaIndex + 1), 60.0);
                    transit = CalculateTransit(this.sunRiseTime, karana * 6.0, 3, 1);
                    karanaEndTime = BdltoDou(ref transit);
                    // Each pass handles one boundary crossed before next sunrise and tests the
                    // index entered there.
                    while (transit < this.nextSunRiseTime)
                    {
                        AscdeltoDou(ref karanaEndTime);
                        // Entering a multiple of 7 above 5 opens a span, and entering the next
                        // index closes it, so each span covers one 6° karana, such as 42° to 48°
                        // for index 7.
                        if (((karana % 7.0) == 0.0) && (karana > 5.0))
                        {
                            // The indexer is used here where the other tables use Add; for a key
                            // not yet present both add the entry.
                            pYStart[count] = karanaEndTime;
                            pDayArr.Add(count, pidayFrom);
                            pYStartDay.Add(count, weekDay);
                            count++;
                        }
                        else if (((karana % 7.0) == 1.0) && (karana > 5.0))
                        {
                            pYEnding.Add(count, karanaEndTime);
                            pDayArr.Add(count, pidayFrom);
                            pYEndingDay.Add(count, weekDay);
                            count++;
                        }
                        // sunRiseTime is advanced to each crossing, so after the loop it holds the last
                        // crossing of the day rather than sunrise. The next day's sunrise replaces
                        // it at the top of the loop.
                        this.sunRiseTime = transit;
                        // karanaIndex keeps the index just entered, for the category update below.
                        karanaIndex = (short) karana;
                        karana = Astronomy.Modulo(karana + 1.0, 60.0);
                        transit = CalculateTransit(this.sunRiseTime, karana * 6.0, 3, 1);
                        karanaEndTime = BdltoDou(ref transit);
                        // A boundary at or after next sunrise ends the walk here, before the
                        // category update, so sunriseKarana is refreshed only for indices entered
                        // before the day's last crossing.
                        if (!(transit < this.nextSunRiseTime))
                        {
                            break;
                        }
                        // Same index-to-category mapping as at sunrise.
                        if (karanaIndex == 0)
                        {
                            karanaIndex = 60;
                        }
                        if (karanaIndex == 60)
                        {
                            karanaIndex = 10;
                        }
                        else if (karanaIndex > 56)
                        {
                            karanaIndex = (short) (karanaIndex - 50);
                        }
                        else
                        {
                            karanaIndex = (short) ((karanaIndex - 1) % 7);
                        }
                        this.sunriseKarana = (short) (karanaIndex + 1);
                    }
                    pidayFrom = astronomy.AddDays(pidayFrom, 1);
                    // The per-day increment leaves a gap in the keys, so the return value is the
                    // number of days plus the entries stored.
                    count++;
                }
            }
            catch (Exception)
            {
            }
            return count;
        }
    }
}

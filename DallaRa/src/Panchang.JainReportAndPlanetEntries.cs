/*
 * Builds almanac tables for each day from a given date to the end of its month, and lists the
 * dates on which a planet enters a new sign, mansion or quarter over a span of months. The month
 * report finds each day's sunrise values and then follows the tithi, nakshatra, yoga and karana
 * boundaries up to the next sunrise, adding a row for each extra segment. Every output Hashtable
 * is keyed by the same running row number. The helpers give a month index with an adhik flag from
 * a conjunction search, and the count of days since the Sun entered its current 30-degree segment.
 * The methods read and write instance fields such as SunDeg, adhikMasaFlag and sunRiseTime, and
 * global GlobalFunction settings, so the order of their calls matters.
 */
using System;
using System.Collections;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Returns the number of rows written. Row numbers start at 0 and each day takes one row,
        /// plus one more for each extra tithi, nakshatra, yoga or karana segment that ends before
        /// the next sunrise. The tables are not filled evenly: an extra row exists only in the
        /// columns that needed it. Any exception ends the loop silently, and the method then
        /// returns the row counter as it stood at that point.
        /// </summary>
        public int CallPanchang3ReportJain(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pSunRise, out Hashtable pSunSet, out Hashtable pDayDuration, out Hashtable pPaksh, out Hashtable pTithi, out Hashtable pTithiEnding, out Hashtable pNakshatra, out Hashtable pNEnding, out Hashtable pYoga, out Hashtable pYEnding, out Hashtable pKaran, out Hashtable pKEnding, out Hashtable pRashi, out Hashtable pREnding, out Hashtable pChSamvat, out Hashtable pChSaka, out Hashtable pChMah, out Hashtable pMoonRise, out Hashtable pMoonSet, out Hashtable pJainTithi, out Hashtable pAdhik, out Hashtable pJainYoga, out Hashtable pKaran2, out Hashtable pKEnding2, out Hashtable pPunjabiTithi)
        {
            Astronomy calc = new Astronomy();

            int i;
            string txt1 = string.Empty, txt2 = string.Empty;
            TmType tt = new TmType();
            short pTithi1, temp;
            double ldTime, SunSet2, dt;
            short Nak, Chaog, tithi3, tithi4;
            double jd = 0, tynext, jdt;
            short oNakshatra, oChaog;
            double alt = 0;

            pDayArr = new Hashtable();
            pDay = new Hashtable();
            pSunRise = new Hashtable();
            pSunSet = new Hashtable();
            pDayDuration = new Hashtable();
            pPaksh = new Hashtable();
            pTithi = new Hashtable();
            pTithiEnding = new Hashtable();
            pNakshatra = new Hashtable();
            pNEnding = new Hashtable();
            pYoga = new Hashtable();
            pYEnding = new Hashtable();
            pKaran = new Hashtable();
            pKEnding = new Hashtable();
            pKaran2 = new Hashtable();
            pKEnding2 = new Hashtable();
            pRashi = new Hashtable();
            pREnding = new Hashtable();
            pChSamvat = new Hashtable();
            pChSaka = new Hashtable();
            pChMah = new Hashtable();
            pJainTithi = new Hashtable();
            pAdhik = new Hashtable();
            pJainYoga = new Hashtable();
            pPunjabiTithi = new Hashtable();
            pMoonRise = new Hashtable();
            pMoonSet = new Hashtable();
            double M_JD = 0;

            // These global settings are left changed after the method returns; nothing restores
            // them.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;

            // Noon is the fixed clock time used to turn each calendar date into the day number
            // M_JD.
            tt.Hour = 12;
            tt.Minute = 00;
            tt.Second = 00;

            int rec = 0;
            // rec2 holds the highest extra row used so far. recOld holds the first row of the
            // current day, because each element's loop starts again from that row.
            int rec2 = 0, recOld = 0;
            double Sun1, Moon1, tm2 = 0;

            try
            {

                calc.SetYearMonthLengths(piday.Year);
                int j = calc.MonthLengths[piday.Month];
                // Counts the days from the start date to the month's end, inclusive. For example,
                // day 20 of a 31-day month gives 31 - 20 + 1 = 12 iterations.
                int numberOfDays = j - piday.Day + 1;
                short oPaksh = 0, chMah = 0;
                for (i = 0; i < numberOfDays; i++)
                {
                    M_JD = calc.Days(piday, tt);

                    // sunRiseTime and nextSunRiseTime are instance fields. nextSunRiseTime is the
                    // upper bound for every boundary loop below.
                    sunRiseTime = calc.SunRise(M_JD);
                    ldTime = sunRiseTime;
                    nextSunRiseTime = calc.SunRise(sunRiseTime + 1.5);

                    SunSet2 = calc.SunSet(sunRiseTime);
                    dt = calc.TimeNum(SunSet2) - calc.TimeNum(ldTime);

                    SunDeg = calc.CalcDegreePanchang(1, sunRiseTime);
                    MonDeg = calc.CalcDegreePanchang(2, sunRiseTime);

                    // Tithi index 0..29 from the Moon-Sun elongation in 12-degree steps. For
                    // example, an elongation of 200 gives floor(16.67) = 16.
                    pTithi1 = (short)Math.Floor((Astronomy.Modulo(MonDeg - SunDeg, 360)) / 12);
                    // Nakshatra index 0..26, with 40/3 degrees of Moon longitude per mansion. For
                    // example, 100 degrees gives floor(7.5) = 7.
                    Nak = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / (double)40);
                    // Yoga index 0..26, from the sum of the Sun and Moon longitudes wrapped to 360
                    // and cut into 40/3-degree steps.
                    Chaog = (short)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360) * 3 / (double)40);
                    // Karana index 0..59, with 6 degrees of elongation per half-tithi.
                    temp = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6);

                    // tithi 1-15
                    sunriseTithi = (short)(pTithi1 % 15 + 1);

                    // nakshatra 1- 27
                    sunriseNakshatra = (short)Astronomy.Modulo((Nak + 1), 27);
                    // oNakshatra uses a 28-slot numbering in which indexes above 20 move up by
                    // one, so that slot 21 is left for the range checked next.
                    oNakshatra = Nak;
                    if (oNakshatra > 20)
                    {
                        oNakshatra += 1;
                    }
                    // A Moon longitude inside this open range is forced to slot 21. The range
                    // spans 280 degrees, the start of Nak 21, so it catches the end of Nak 20 and
                    // the start of Nak 21, which would otherwise be 20 and 22.
                    const double cMin = 276.6666666666667;
                    const double cMax = 280.88888888888886;
                    if ((MonDeg > cMin) && (MonDeg < cMax))
                    {
                        oNakshatra = 21;
                    }
                    // Modulo(n, 27) returns 0 at the wrap point, and the 1-based mansion number is 27
                    // there.
                    if (sunriseNakshatra == 0)
                    {
                        sunriseNakshatra = 27;
                    }

                    // yoga 1-27
                    sunriseYoga = (short)(Chaog + 1);

                    // rashis
                    moonRasi = (short)Math.Floor(MonDeg / 30);
                    // Turns the 0-based sign into a 1-based one. For example, a Moon longitude of
                    // 345 gives 11 + 1 = 12.
                    moonRasi += 1;

                    // karan
                    if (temp == 0) { temp = 10; }
                    else if (temp > 56) { temp = (short)(temp - 50); }
                    else { temp = (short)((temp - 1) % 7); }
                    // The mapping above sends index 0 to 10, indexes 57..59 to 7..9, and the rest
                    // through (temp - 1) % 7 into 0..6. Adding one gives karana numbers 1..11. For
                    // example, temp 16 gives 15 % 7 = 1, which is karana 2.
                    sunriseKarana = (short)(temp + 1);

                    // Takes the karana that follows the sunrise one. Index 59 wraps to 0 and so
                    // maps to karana 11.
                    temp = (short)Math.Floor((Astronomy.Modulo(MonDeg - SunDeg, 360)) / 6);
                    temp = (short)((temp + 1) % 60);
                    if (temp == 0) { temp = 10; }
                    else if (temp > 56) { temp = (short)(temp - 50); }
                    else { temp = (short)((temp - 1) % 7); }
                    nextKarana = (short)(temp + 1);

                    // temp is reset to the raw 0..59 index because the lines above overwrote it.
                    // The karana boundary search further down needs the raw value.
                    temp = (short)Math.Floor((Astronomy.Modulo(MonDeg - SunDeg, 360)) / 6);
                    // CalculateRashi writes the month index into jd and returns adhikMasaFlag,
                    // which it also stores in the field. jd is reused later as a transit time.
                    adhikMasaFlag = CalculateRashi(ref jd, MonDeg, SunDeg, sunRiseTime);
                    // Paksha is 0 for tithi indexes 0..14 and 1 for 15..29; it is made 1-based
                    // just below.
                    paksha = (short)Math.Floor(pTithi1 / (double)15);
                    // masa is taken from the month index, shifted by one and wrapped into 0..11.
                    // The row tables store masa - 1 after the increment below.
                    masa = (short)((jd + 1) % 12);
                    CallForSamvat(piday, out samvatYear);

                    masa++;
                    paksha++;

                    // For example, samvat 2080 gives a shaka year of 2080 - 135 = 1945.
                    shakaYear = samvatYear - 135;

                    // Weekday 0..6, from the sunrise day number shifted by the zone term. The
                    // short cast drops the fraction.
                    weekDay = (short)(Astronomy.Modulo(sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360d) - 1, 7));
                    // The pJainYoga value moves the 28-slot mansion back by four slots per weekday
                    // and wraps it into 0..27.
                    oChaog = (short)(Astronomy.Modulo(oNakshatra - (weekDay * 4), 28));
                    pJainYoga.Add(rec, oChaog);
                    // CalculateDayIndex overwrites the SunDeg field. The sunrise SunDeg and MonDeg
                    // have already been used, and both are recomputed on the next lines, so this
                    // call must stay before that recomputation.
                    spareInt4 = CalculateDayIndex(M_JD);
                    pPunjabiTithi.Add(rec, spareInt4);

                    // 2.4 / 24 is 0.1 day, so pJainTithi holds the 1..15 tithi in force 2.4 hours
                    // after sunrise.
                    tm2 = sunRiseTime + (Convert.ToDouble(2.4000000000000004) / 24d);
                    SunDeg = calc.CalcDegreePanchang(1, tm2);
                    MonDeg = calc.CalcDegreePanchang(2, tm2);
                    tithi3 = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);
                    tithi4 = (short)(tithi3 % 15 + 1);
                    pJainTithi.Add(rec, tithi4);

                    pChSamvat.Add(rec, samvatYear);
                    pChSaka.Add(rec, shakaYear);
                    pChMah.Add(rec, (masa - 1));
                    pAdhik.Add(rec, adhikMasaFlag);

                    pTithi.Add(rec, sunriseTithi);
                    pDayArr.Add(rec, piday.Day);
                    pSunRise.Add(rec, ldTime);
                    pSunSet.Add(rec, SunSet2);
                    pDay.Add(rec, weekDay);
                    pDayDuration.Add(rec, dt);

                    // The two text results from this call are stored as the day's pMoonRise and
                    // pMoonSet entries.
                    calc.CalculateSunTimes(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref txt1, ref txt2);

                    pMoonRise.Add(rec, txt1);
                    pMoonSet.Add(rec, txt2);

                    // Every boundary search starts at sunrise. The rasi search starts 0.00001 day
                    // earlier.
                    tithiEndTime = sunRiseTime;
                    nakshatraEndTime = sunRiseTime;
                    yogaEndTime = sunRiseTime;
                    karanaEndTime = sunRiseTime;
                    rasiEndTime = sunRiseTime - 0.00001;
                    // tynext is the next tithi index, and its start (tynext * 12 degrees) is the
                    // current tithi's end. For example, pTithi1 29 gives tynext 0, a target of 0
                    // degrees.
                    tynext = Astronomy.Modulo(pTithi1 + 1, 30);
                    jd = CalculateTransit(tithiEndTime, tynext * 12, 3, 1);
                    tithiEndTime = BdltoDou(ref jd);

                    pPaksh.Add(rec, paksha - 1);
                    oPaksh = paksha;
                    chMah = (short)(masa - 1);
                    recOld = rec;
                    // An ending of 0 means the sunrise tithi lasts past the next sunrise.
                    if (jd >= nextSunRiseTime)
                    {
                        pTithiEnding.Add(rec, 0);
                    }
                    // nextSunRiseTime is the next sunrise, so every boundary found before it splits the day
                    // into an extra row; nextSunRiseTime itself is never changed by these loops.
                    while (jd < nextSunRiseTime)
                    {
                        AscdeltoDou(ref tithiEndTime);
                        pTithiEnding.Add(rec, tithiEndTime);
                        // sunRiseTime is reused as the start point for the next search, so the
                        // field no longer holds the day's sunrise after these loops.
                        sunRiseTime = jd;
                        jdt = tynext;
                        tynext = Astronomy.Modulo(tynext + 1, 30);
                        jd = CalculateTransit(sunRiseTime, tynext * 12, 3, 1);
                        tithiEndTime = BdltoDou(ref jd);
                        // A new row is added only if the tithi that has just begun also ends
                        // before the next sunrise. For example, if tithi 5 ends at 10:00 and tithi
                        // 6 ends at 05:30 with the next sunrise at 06:00, row rec holds 5 and row
                        // rec+1 holds 6. Tithi 7 then appears as the next day's sunrise tithi.
                        if (jd < nextSunRiseTime)
                        {
                            rec2 = Math.Max(rec2, rec + 1);
                            rec += 1;
                            // Another element's loop for this day may already have created this
                            // row, so the shared day columns are filled only once.
                            if (!pDayArr.Contains(rec))
                            {
                                pDayArr.Add(rec, piday.Day);
                                pDay.Add(rec, weekDay);
                            }

                            // jdt is the 0..29 index of the tithi that began at the previous
                            // boundary. For example, 16 gives tithi 2 of paksha 2.
                            double tt2 = (short)((jdt % 15) + 1);
                            paksha = (short)Math.Floor(jdt / 15d);
                            paksha += 1;

                            pTithi.Add(rec, tt2);
                            pPaksh.Add(rec, paksha - 1);
                            // The month is recomputed only when the paksha changes between rows.
                            // CalculateRashi is given the degrees at the boundary and starts its
                            // search at the next sunrise.
                            if (oPaksh == paksha)
                            {
                                chMah = (short)(masa - 1);
                            }
                            else
                            {
                                Sun1 = calc.CalcDegreePanchang(1, jd);
                                Moon1 = calc.CalcDegreePanchang(2, jd);
                                adhikMasaFlag = CalculateRashi(ref alt, Moon1, Sun1, nextSunRiseTime);
                                chMah = (short)((alt + 1) % 12);
                            }
                            pChMah.Add(rec, chMah);
                            pAdhik.Add(rec, adhikMasaFlag);
                            oPaksh = paksha;
                        }
                    }

                    // Each element fills rows from the day's first row, so row k holds the k-th
                    // segment of that element.
                    rec = recOld;
                    pNakshatra.Add(rec, (sunriseNakshatra - 1));
                    // The nakshatra's end is searched at the start of the next mansion, (Nak + 1)
                    // * 40/3 degrees of Moon longitude.
                    jdt = Astronomy.Modulo(Nak + 1, 27);
                    jd = CalculateTransit(nakshatraEndTime, jdt * 40 / (double)3, 2, 1);
                    nakshatraEndTime = BdltoDou(ref jd);
                    if (jd >= nextSunRiseTime)
                    {
                        pNEnding.Add(rec, 0);
                    }
                    while (jd < nextSunRiseTime)
                    {
                        AscdeltoDou(ref nakshatraEndTime);
                        pNEnding.Add(rec, nakshatraEndTime);
                        sunRiseTime = jd;
                        jdt = Astronomy.Modulo(jdt + 1, 27);
                        sunriseNakshatra = (short)jdt;
                        if (sunriseNakshatra == 0)
                        {
                            sunriseNakshatra = 27;
                        }
                        jd = CalculateTransit(sunRiseTime, jdt * 40 / (double)3, 2, 1);
                        nakshatraEndTime = BdltoDou(ref jd);
                        if (jd < nextSunRiseTime)
                        {
                            rec2 = Math.Max(rec2, rec + 1);
                            rec += 1;

                            // Rows that only a nakshatra change creates take paksha, chMah and
                            // adhikMasaFlag as the tithi loop left them.
                            if (!pDayArr.Contains(rec))
                            {
                                pDayArr.Add(rec, piday.Day);
                                pDay.Add(rec, weekDay);
                                pPaksh.Add(rec, paksha - 1);
                                pChMah.Add(rec, chMah);
                                pAdhik.Add(rec, adhikMasaFlag);
                            }

                            pNakshatra.Add(rec, sunriseNakshatra - 1);
                        }
                    }

                    rec = recOld;
                    // The yoga's end is the start of the next 40/3-degree yoga step. An index that
                    // wraps to 0 is shown as 27 and stored 0-based.
                    jdt = Astronomy.Modulo(Chaog + 1, 27);
                    jd = CalculateTransit(yogaEndTime, jdt * 40 / (double)3, 4, 1);
                    yogaEndTime = BdltoDou(ref jd);
                    sunriseYoga = (short)(jdt);
                    if (sunriseYoga == 0) { sunriseYoga = 27; }

                    pYoga.Add(rec, sunriseYoga - 1);
                    if (jd >= nextSunRiseTime)
                    {
                        pYEnding.Add(rec, 0);
                    }
                    while (jd < nextSunRiseTime)
                    {
                        AscdeltoDou(ref yogaEndTime);
                        pYEnding.Add(rec, yogaEndTime);
                        sunRiseTime = jd;
                        jdt = Astronomy.Modulo(jdt + 1, 27);
                        jd = CalculateTransit(sunRiseTime, jdt * 40 / (double)3, 4, 1);
                        yogaEndTime = BdltoDou(ref jd);
                        if (jd < nextSunRiseTime)
                        {
                            rec2 = Math.Max(rec2, rec + 1);
                            rec += 1;
                            if (!pDayArr.Contains(rec))
                            {
                                pDayArr.Add(rec, piday.Day);
                                pDay.Add(rec, weekDay);
                                pPaksh.Add(rec, paksha - 1);
                                pChMah.Add(rec, chMah);
                                pAdhik.Add(rec, adhikMasaFlag);
                            }

                            sunriseYoga = (short)(jdt);
                            if (sunriseYoga == 0) { sunriseYoga = 27; }

                            pYoga.Add(rec, sunriseYoga - 1);
                        }
                    }

                    rec = recOld;
                    // Karana boundaries are 6-degree multiples of elongation. The first search
                    // finds where the sunrise karana ends.
                    jdt = Astronomy.Modulo(temp + 1, 60);
                    jd = CalculateTransit(karanaEndTime, jdt * 6, 3, 1);
                    karanaEndTime = BdltoDou(ref jd);

                    pKaran.Add(rec, sunriseKarana - 1);
                    // pKaran and pKEnding hold only the sunrise karana and its single ending.
                    // Later karanas go to pKaran2 and pKEnding2.
                    if (jd < nextSunRiseTime)
                    {
                        AscdeltoDou(ref karanaEndTime);
                        pKEnding.Add(rec, karanaEndTime);
                    }
                    else
                    {
                        pKEnding.Add(rec, 0);
                    }

                    // pKaran2 starts with the karana that follows the sunrise one. The next
                    // search, beginning at the first karana boundary, finds where that karana
                    // ends.
                    pKaran2.Add(rec, nextKarana - 1);
                    sunRiseTime = jd;
                    nextKarana = (short)jdt;
                    if (nextKarana == 0) { nextKarana = 10; }
                    else if (nextKarana > 56) { nextKarana = (short)(nextKarana - 50); }
                    else { nextKarana = (short)((nextKarana - 1) % 7); }
                    sunriseKarana = (short)(nextKarana + 1);

                    jdt = Astronomy.Modulo(jdt + 1, 60);
                    jd = CalculateTransit(sunRiseTime, jdt * 6, 3, 1);
                    karanaEndTime = BdltoDou(ref jd);

                    if (jd >= nextSunRiseTime)
                    {
                        pKEnding2.Add(rec, 0);
                    }
                    while (jd < nextSunRiseTime)
                    {
                        AscdeltoDou(ref karanaEndTime);
                        // The new-row branch below stores the ending before it is converted.
                        // Because its condition is the same as the loop's, the next pass always
                        // runs and overwrites that entry with the converted value.
                        if (pKEnding2.Contains(rec))
                        {
                            pKEnding2[rec] = karanaEndTime;
                        }
                        else
                        {
                            pKEnding2.Add(rec, karanaEndTime);
                        }

                        sunRiseTime = jd;
                        nextKarana = (short)jdt;
                        if (nextKarana == 0) { nextKarana = 10; }
                        else if (nextKarana > 56) { nextKarana = (short)(nextKarana - 50); }
                        else { nextKarana = (short)((nextKarana - 1) % 7); }
                        sunriseKarana = (short)(nextKarana + 1);

                        jdt = Astronomy.Modulo(jdt + 1, 60);
                        jd = CalculateTransit(sunRiseTime, jdt * 6, 3, 1);
                        karanaEndTime = BdltoDou(ref jd);
                        if (jd < nextSunRiseTime)
                        {
                            rec2 = Math.Max(rec2, rec + 1);
                            rec += 1;
                            if (!pDayArr.Contains(rec))
                            {
                                pDayArr.Add(rec, piday.Day);
                                pDay.Add(rec, weekDay);
                                pPaksh.Add(rec, paksha - 1);
                                pChMah.Add(rec, chMah);
                                pAdhik.Add(rec, adhikMasaFlag);
                            }

                            pKaran2.Add(rec, sunriseKarana - 1);
                            pKEnding2.Add(rec, karanaEndTime);
                        }
                    }

                    rec = recOld;
                    // For example, a Moon longitude of 345 gives moonRasi 12, so jdt is 0 and the
                    // search looks for 0 degrees.
                    jdt = Astronomy.Modulo(moonRasi, 12);
                    // Sign entry is searched at the next 30-degree multiple of Moon longitude; moonRasi
                    // is 1-based, so Modulo(moonRasi, 12) * 30 is the start of the next sign.
                    jd = CalculateTransit(rasiEndTime, jdt * 30, 2, 1);
                    rasiEndTime = BdltoDou(ref jd);

                    // The row shows the 0-based sign the Moon is in at sunrise, whose ending time is
                    // stored beside it.
                    int rashi = moonRasi - 1;
                    pRashi.Add(rec, rashi);

                    if (jd < nextSunRiseTime)
                    {
                        AscdeltoDou(ref rasiEndTime);
                        pREnding.Add(rec, rasiEndTime);
                    }
                    else
                    {
                        pREnding.Add(rec, 0);
                    }

                    piday = calc.AddDays(piday, 1);
                    // The next day begins after the highest row any element used on this day.
                    if (rec2 > rec)
                    {
                        rec = rec2;
                    }

                    rec++;
                }
            }
            catch (Exception)
            {
            }

            // rec has already been advanced past the last day's rows, so it equals the row count.
            return rec;
        }

        /// <summary>
        /// Writes the 30-degree index of the value that FindConjunction leaves in d, and returns
        /// adhikMasaFlag, which it also stores in the field. The flag stays 0 unless that value
        /// lies within 3 degrees of a 30-degree boundary. In that case the previous and next
        /// conjunctions are checked, which gives 1, 3 or 4 near a segment start, or 2 near its end.
        /// </summary>
        short CalculateRashi(ref double d, double n, double x, double y)
        {
            double t = 0;

            d = Astronomy.Modulo(n - x, 360);
            // Elongations of 180 or more become negative, so they lie in the range from -180 up to
            // 180.
            if (d >= 180) { d = d - 360; }
            double next;
            double ding = y;
            FindConjunction(ref ding, ref d);
            // t is the position inside the 30-degree segment, and it picks which boundary check
            // runs.
            t = Astronomy.Modulo(d, 30);
            d = Math.Floor(d / 30);
            adhikMasaFlag = 0;
            double di;
            if (t < 3)
            {
                next = -360;
                di = ding;
                FindConjunction(ref ding, ref next);
                if (Astronomy.Modulo(next, 30) > 27)
                {
                    adhikMasaFlag = 1;
                }
                // ding is restored so the forward search starts from the same time as the backward
                // search.
                ding = di;

                next = 360;
                FindConjunction(ref ding, ref next);
                if (Astronomy.Modulo(next, 30) > 27)
                {
                    adhikMasaFlag += 3;
                }
            }
            else if (t > 27)
            {
                next = 360;
                di = ding;
                FindConjunction(ref ding, ref next);
                if (Astronomy.Modulo(next, 30) < 3)
                {
                    adhikMasaFlag = 2;
                }
            }
            return adhikMasaFlag;
        }
        /// <summary>
        /// Same check as CalculateRashi but with different flag values and look-back order for the near-end
        /// case.
        /// </summary>
        short CalculateKarnaRashi(ref double d, double n, double x, double y)
        {
            double t = 0;
            double next, ding, di;
            short dt = 0;

            // Unlike CalculateRashi, this does not fold the elongation into the range around zero,
            // and it leaves the field adhikMasaFlag untouched. It can return 0, 1, 2, 3 or 5.
            d = Astronomy.Modulo(n - x, 360);
            ding = y;
            FindConjunction(ref ding, ref d);
            t = Astronomy.Modulo(d, 30);
            d = Math.Floor(d / 30);
            dt = 0;
            if (t < 3)
            {
                next = -360;
                di = ding;
                FindConjunction(ref ding, ref next);
                if (Astronomy.Modulo(next, 30) > 27)
                {
                    dt = 1;
                }
            }
            else if (t > 27)
            {
                next = 360;
                di = ding;
                FindConjunction(ref ding, ref next);
                if (Astronomy.Modulo(next, 30) < 3)
                {
                    dt = 2;
                }

                ding = di;

                next = -360;
                FindConjunction(ref ding, ref next);
                if (Astronomy.Modulo(next, 30) < 3)
                {
                    dt += 3;
                }
            }
            return dt;
        }

        /// <summary>
        /// Returns the number of days since the Sun entered its current 30-degree segment, counted
        /// as 1 on the entry day. It returns 0 if an exception occurs. It overwrites the shared
        /// SunDeg field.
        /// </summary>
        int CalculateDayIndex(double d)
        {
            int i;
            int peri = 0;
            try
            {

                Astronomy ca = new Astronomy();

                double s = d;
                s = ca.SunRise(s + 1);
                double s0 = s;
                SunDeg = ca.CalcDegreePanchang(1, s0);
                // siMax is the Sun's current 30-degree segment, and ss is how far, in degrees, the
                // Sun is past its start.
                double siMax = Math.Floor(SunDeg / 30);

                double ss = SunDeg - (siMax * 30);
                // Steps back by about 365.25/360 days per degree still left, for up to 10 tries.
                // Setting i to 99 ends the loop once the Sun is within 0.0001 degree of the
                // segment start.
                for (i = 1; i <= 10; i++)
                {
                    s0 -= ss * 365.25 / 360;
                    SunDeg = ca.CalcDegreePanchang(1, s0);
                    ss = SunDeg - (siMax * 30);
                    if (ss > 180) { ss -= 360; }
                    else if (ss < -180) { ss += 360; }
                    if (Math.Abs(ss) < .0001)
                    {
                        i = 99;
                    }
                }
                // The entry moment is moved to a sunrise: the one returned for it, or one day
                // earlier if that sunrise comes after the entry.
                double s2 = ca.SunRise(s0);
                if (s2 > s0)
                {
                    s0 = s2 - 1;
                }
                else
                {
                    s0 = s2;
                }
                // Rounds the sunrise gap to whole days. For example, a gap of 14.0 gives
                // floor(14.5) = 14; a gap of 0 is raised to 1.
                ss = s - s0;
                ss += .5;
                peri = Convert.ToInt32(Math.Floor(ss));
                if (peri == 0)
                {
                    peri = 1;
                }
            }
            catch (Exception)
            {
            }
            return peri;
        }

        /// <summary>
        /// Returns the number of entries found, or 0 when there are none or the first one comes
        /// after the 12-month mark. In the zero case, only slot 0 of pSign and pNak is filled, with
        /// the sign and mansion the planet is in.
        /// </summary>
        public int CallPlanetRasiEntry(DtType piday, byte PlnNo, bool RetroFlag, byte RasiNakFlag, out Hashtable MyDaysArr, out Hashtable pSign, out Hashtable RetroArr, out Hashtable pNak)
        {
            Astronomy calc = new Astronomy();

            TmType tt = GlobalFunction.ActiveSet.TOB;

            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            tt.Hour = 12;
            tt.Minute = 0;
            tt.Second = 0;
            double m_JD = calc.Days(piday, tt);

            // m_JD1 is the start date plus 12 months minus one day. m_JD2 is the start date plus
            // 16 months minus one day, and it bounds the transit search.
            DateTime dt1 = new DateTime(piday.Year, piday.Month, piday.Day);
            DateTime dt11 = dt1.AddMonths(12);
            dt11 = dt11.AddDays(-1);

            DtType piday1 = new DtType();

            piday1.Day = dt11.Day;
            piday1.Month = dt11.Month;
            piday1.Year = dt11.Year;

            double m_JD1 = calc.Days(piday1, tt);

            dt1 = new DateTime(piday.Year, piday.Month, piday.Day);
            dt11 = dt1.AddMonths(16);
            dt11 = dt11.AddDays(-1);

            piday1 = new DtType();

            piday1.Day = dt11.Day;
            piday1.Month = dt11.Month;
            piday1.Year = dt11.Year;

            double m_JD2 = calc.Days(piday1, tt);

            int rec = 12;
            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
            pNak = new Hashtable();
            Hashtable qDeg = new Hashtable();

            rec = GetPlanetTransits(PlnNo, m_JD2, m_JD, out MyDaysArr, out qDeg, out RetroArr, RetroFlag, RasiNakFlag);
            // With no entries, slot 0 is read straight from qDeg[0] without wrapping.
            if (rec == 0)
            {
                pSign[0] = Convert.ToByte(Math.Floor(Convert.ToDouble(qDeg[0]) / 30));
                pNak[0] = Convert.ToByte(Math.Floor(Convert.ToDouble(qDeg[0]) * 3 / (double)40));
            }

            // Checking rec first keeps MyDaysArr[0] from being read when nothing was found.
            if (rec > 0 && Convert.ToDouble(MyDaysArr[0]) > m_JD1)
            {
                // For PlnNo 8 or 9, the entry degree's own segment is used. For other planets, the
                // segment below it is used. For example, 120 degrees gives sign floor(4) - 1 = 3
                // and mansion 9 - 1 = 8.
                if (PlnNo == 8 || PlnNo == 9)
                {
                    pSign[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(qDeg[0]) / 30), 12));
                    pNak[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(qDeg[0]) * 3 / (double)40), 27));
                }
                else
                {
                    pSign[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(qDeg[0]) / 30) - 1, 12));
                    pNak[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(qDeg[0]) * 3 / (double)40) - 1, 27));
                }

                rec = 0;
            }
            else
            {
                // Each entry degree becomes a 0-based sign and mansion. For example, 95.5 gives
                // sign 3 and mansion floor(7.16) = 7.
                for (int i = 0; i < rec; i++)
                {
                    pSign[i] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(qDeg[i]) / 30), 12));
                    pNak[i] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(qDeg[i]) * 3.0 / 40.00), 27));
                    // The degree is reduced to its offset inside the sign, but only in the local
                    // qDeg table.
                    qDeg[i] = Astronomy.Modulo(Convert.ToDouble(qDeg[i]), 30);
                }
            }
            return rec;
        }
        /// <summary>
        /// Works like CallPlanetRasiEntry, but uses GetPlanetTransitsAlt and also fills pCharanNo
        /// with the 0-based quarter inside the mansion.
        /// </summary>
        public int CallPlanetCharanEntry(DtType piday, byte PlnNo, bool RetroFlag, byte RasiNakFlag, out Hashtable MyDaysArr, out Hashtable pSign, out Hashtable RetroArr, out Hashtable pNak, out Hashtable pCharanNo)
        {
            Astronomy calc = new Astronomy();

            TmType tt = GlobalFunction.ActiveSet.TOB;

            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

            // Unlike CallPlanetRasiEntry, the TOB time is used as it stands, without being set to
            // noon.
            double m_JD = calc.Days(piday, tt);

            DateTime dt1 = new DateTime(piday.Year, piday.Month, piday.Day);
            DateTime dt11 = dt1.AddMonths(12);
            dt11 = dt11.AddDays(-1);

            DtType piday1 = new DtType();

            piday1.Day = dt11.Day;
            piday1.Month = dt11.Month;
            piday1.Year = dt11.Year;

            double m_JD1 = calc.Days(piday1, tt);

            dt1 = new DateTime(piday.Year, piday.Month, piday.Day);
            dt11 = dt1.AddMonths(16);
            dt11 = dt11.AddDays(-1);

            piday1 = new DtType();

            piday1.Day = dt11.Day;
            piday1.Month = dt11.Month;
            piday1.Year = dt11.Year;

            double m_JD2 = calc.Days(piday1, tt);

            int rec = 12;
            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
            pCharanNo = new Hashtable();
            pNak = new Hashtable();
            Hashtable qDeg = new Hashtable();

            rec = GetPlanetTransitsAlt(PlnNo, m_JD2, m_JD, out MyDaysArr, out qDeg, out RetroArr, RetroFlag, RasiNakFlag);
            if (rec == 0)
            {
                pSign[0] = Convert.ToByte(Math.Floor(Convert.ToDouble(qDeg[0]) / 30));
                pNak[0] = Convert.ToByte(Math.Floor(Convert.ToDouble(qDeg[0]) * 3 / (double)40));
                // The quarter is the degree's offset past the mansion start, measured in
                // 10/3-degree steps.
                pCharanNo[0] = Convert.ToInt32((Convert.ToDouble(qDeg[0]) - (Convert.ToByte(pNak[0]) * 40 / 3)) * 3d / 10d);
            }

            if (rec > 0 && Convert.ToDouble(MyDaysArr[0]) > m_JD1)
            {
                if (PlnNo == 8 || PlnNo == 9)
                {
                    pSign[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(qDeg[0]) / 30), 12));
                    pNak[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(qDeg[0]) * 3 / (double)40), 27));
                    pCharanNo[0] = Convert.ToInt32((Convert.ToDouble(qDeg[0]) - (Convert.ToByte(pNak[0]) * 40 / 3)) * 3d / 10d);
                }
                else
                {
                    // The planet stays in the quarter just before the entry degree (a boundary, a
                    // whole number of 10/3-degree quarters), so sign, mansion and quarter are read
                    // from that quarter's number.
                    int quarter = Convert.ToInt32(Astronomy.Modulo(Math.Round(Convert.ToDouble(qDeg[0]) * 3d / 10d) - 1, 108));
                    // For example, 120 degrees gives quarter round(36) - 1 = 35, which is sign 35
                    // / 9 = 3, mansion 35 / 4 = 8 and quarter 35 % 4 = 3.
                    pSign[0] = Convert.ToByte(quarter / 9);
                    pNak[0] = Convert.ToByte(quarter / 4);
                    pCharanNo[0] = quarter % 4;
                }

                rec = 0;
            }
            else
            {
                for (int i = 0; i < rec; i++)
                {
                    pSign[i] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(qDeg[i]) / 30), 12));
                    pNak[i] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(qDeg[i]) * 3.0 / 40.00), 27));
                    // Same quarter formula as above, applied to each entry after its sign and
                    // mansion are set.
                    pCharanNo[i] = Convert.ToInt32((Convert.ToDouble(qDeg[i]) - (Convert.ToByte(pNak[i]) * 40 / 3)) * 3d / 10d);
                    qDeg[i] = Astronomy.Modulo(Convert.ToDouble(qDeg[i]), 30);
                }
            }
            return rec;
        }
    }
}

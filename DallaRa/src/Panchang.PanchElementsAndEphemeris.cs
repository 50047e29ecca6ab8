/*
 * Builds day-by-day almanac tables and ephemeris rows for the partial Panchang class, starting
 * from a given date. The tithi, nakshatra, yoga, karana and moon-sign methods share one pattern:
 * find the current division index at sunrise, ask CalculateTransit when the next division boundary
 * falls, and compare that moment with the next sunrise. If the boundary comes first, the row gets
 * an ending hour, and a second boundary before the same sunrise adds an extra row for the same
 * date. ToLocalHour and AddDayToEnding turn those moments into local clock hours, and all of these
 * methods share instance fields such as sunRiseTime, nextSunRiseTime, weekDay and TrDaysToAdd. The
 * ephemeris methods fill per-body longitudes, signs, nakshatras and sub-lords, using Calc_Sublord
 * and CalcRetro.
 */
using System;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Fills 10 rows of [day of month, weekday, masa-1, paksha-1, tithi number 1..15], and
        /// pEnding with the local hour each tithi ends on that row, or 0. It also leaves masa,
        /// paksha, samvatYear, shakaYear, adhikMasaFlag and TrDaysToAdd set on the instance.
        /// </summary>
        public void CallPanchTithi(DtType piday, out short[][] pDayArr, out double[] pEnding)
        {
            Astronomy obj_Air = new Astronomy();
            double d;
            double deg1 = 0.0;
            double deg2 = 0.0;
            double cur = 0.0;
            double track;
            short dd;
            float sTyp = 0.0F;
            short tTyp = 0;
            short i = 0;

            // The output arrays are allocated before the try, so the caller always receives 10
            // rows, with zeros in any row that is not written.
            pEnding = new double[10];
            pDayArr = new short[10][];

            ushort x;
            ushort cnt = 0;
            for (cnt = 0; cnt < 10; cnt++)
                pDayArr[cnt] = new short[5];

            try
            {
                // TrDaysToAdd counts how many civil days the loop below moves piday forward.
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                // Each table method in this class assigns this same value to GlobalFunction.Lmt1
                // before its first Astronomy call.
                GlobalFunction.Lmt1 = 10964;

                sunRiseTime = obj_Air.Days(piday, PanchtxtTime);
                // The cast truncates the Modulo result, so weekDay is an index from 0 to 6; the
                // loop below then keeps it in step with piday.
                weekDay = (short)Astronomy.Modulo(sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360) - 1.0, 7.0);
                sunRiseTime = obj_Air.SunRise(sunRiseTime);
                SunDeg = obj_Air.CalcDegreePanchang(1, sunRiseTime);
                MonDeg = obj_Air.CalcDegreePanchang(2, sunRiseTime);
                // dd is the index (0..29) of the 12-degree slice of MonDeg minus SunDeg at
                // sunrise; for example, a difference of 100 degrees gives floor(8.33) = 8.
                dd = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12);
                deg1 = Astronomy.Modulo(MonDeg - SunDeg, 360.0);
                // Folding the difference into -180..180 makes the step below move backward when
                // the difference is positive and forward when it is negative, toward the nearest
                // point where it is zero.
                if (deg1 > 180) deg1 -= 360.0;
                cur = sunRiseTime;

                for (cnt = 1; cnt <= 10; cnt++)
                {
                    // Each degree of difference is treated as 29.5/360 days, so a difference of 90
                    // degrees moves cur back 7.375 days. The difference is then re-measured, and
                    // the loop stops within 0.0001 degree or after 10 passes.
                    cur -= deg1 * 29.5 / 360;
                    SunDeg = obj_Air.CalcDegreePanchang(1, cur);
                    MonDeg = obj_Air.CalcDegreePanchang(2, cur);
                    deg1 = MonDeg - SunDeg;
                    if (deg1 > 180)
                        deg1 -= 360;
                    else if (deg1 < -180)
                        deg1 += 360;
                    if (Math.Abs(deg1) < 0.0001)
                        break;
                }
                // deg1 now holds the 30-degree sign index (0..11) of SunDeg at the found zero
                // point, and track holds SunDeg's degrees within that sign.
                deg1 = Math.Floor(SunDeg / 30.0);
                adhikMasaFlag = 0;
                track = SunDeg - (deg1 * 30);

                // The previous conjunction is checked only when the sun sits in the last 3 degrees
                // of its sign. If both conjunctions fall in the same sign, adhikMasaFlag is set to 1.
                if (track > 27)
                {
                    // Starting deg2 at 360 makes the first step exactly 29.5 days back; later
                    // passes refine the result from the new difference.
                    deg2 = 360.0;
                    for (cnt = 1; cnt <= 10; cnt++)
                    {
                        cur -= deg2 * 29.5 / 360;
                        SunDeg = obj_Air.CalcDegreePanchang(1, cur);
                        MonDeg = obj_Air.CalcDegreePanchang(2, cur);
                        deg2 = MonDeg - SunDeg;
                        if (deg2 > 180)
                            deg2 -= 360;
                        else if (deg2 < -180)
                            deg2 += 360;
                        if (Math.Abs(deg2) < 0.0001)
                            break;
                    }
                    deg2 = Math.Floor(SunDeg / 30.0);
                    if (deg1 == deg2) adhikMasaFlag = 1;
                }

                // paksha is 0 or 1 here: elongation index 0..14 gives 0 and 15..29 gives 1. The +1
                // below moves it to 1..2.
                paksha = (short)Math.Floor(dd / 15.0);
                // masa is derived from the sign index plus one, wrapped at 12, and later raised by
                // 1; for example, deg1 = 11 gives 0, and then 1.
                masa = (short)((deg1 + 1) % 12);
                CallForSamvat(piday, out samvatYear);
                masa += 1;
                paksha += 1;
                // shakaYear is always 135 less than the samvatYear returned by CallForSamvat.
                shakaYear = samvatYear - 135;
                sTyp = 12;
                tTyp = 3;
                // i keeps the 0..29 index of the tithi current at sunrise. deg2 is the index whose
                // starting boundary (deg2 * 12 degrees) is searched next; for example, dd = 29
                // gives deg2 = 0, a boundary at 0 degrees.
                i = dd;
                deg2 = Astronomy.Modulo(dd + 1, 30.0);
                // deg1 is reused from here on as the moment CalculateTransit returns for that
                // boundary, searching from sunRiseTime, and d holds its local clock hour.
                deg1 = CalculateTransit(sunRiseTime, deg2 * 12, 3, 1);
                d = ToLocalHour(ref deg1);
                // x = 1 means the next row stays on the same civil day because a second boundary
                // falls before the same next sunrise.
                x = 0;
                cnt = 0;

                for (cnt = 0; cnt < 10; cnt++)
                {
                    // x==0 means a new civil day starts. Its next sunrise (nextSunRiseTime) is found from
                    // about 1.5 days past the current sunrise. When x is 1, the same day is kept
                    // for a second ending.
                    if (x == 0)
                    {
                        nextSunRiseTime = obj_Air.SunRise(sunRiseTime + 1.5);
                    }
                    pDayArr[cnt][0] = (short)piday.Day;
                    pDayArr[cnt][1] = weekDay;
                    // masa advances, wrapping 12 to 1, only on rows after the first, when the
                    // boundary awaited is index 16 and the displayed counter still holds 15.
                    if (cnt > 0 && deg2 == 16 && i == 15)
                        masa = (short)((masa % 12) + 1);
                    pDayArr[cnt][2] = (short)(masa - 1);

                    // deg2 is the next index, so the current index is deg2 - 1. deg2 in 16..29 or
                    // equal to 0 means a current index of 15..29, which is paksha 2.
                    if (deg2 > 15 || deg2 == 0)
                        paksha = 2;
                    else
                        paksha = 1;
                    pDayArr[cnt][3] = (short)(paksha - 1);
                    // Folds the 0..29 index into 1..15: for example, 0 becomes 1, 14 becomes 15,
                    // 15 becomes 1, and 29 becomes 15.
                    i = (short)((i % 15) + 1);
                    pDayArr[cnt][4] = i;

                    // The boundary falls before the next sunrise, so the tithi ends on this row's
                    // day and its ending hour is recorded.
                    if (deg1 < nextSunRiseTime)
                    {
                        AddDayToEnding(ref d);
                        pEnding[cnt] = d;

                        // The next search starts at the boundary just found, and i becomes deg2,
                        // the index that starts there, ready for folding on the next row.
                        sunRiseTime = deg1;
                        i = (short)deg2;
                        deg2 = Astronomy.Modulo(deg2 + 1, 30.0);
                        deg1 = CalculateTransit(sunRiseTime, deg2 * sTyp, tTyp, 1);
                        d = ToLocalHour(ref deg1);
                        // A second boundary before the same sunrise keeps x at 1, so the next row
                        // repeats this row's date and weekday.
                        if (deg1 < nextSunRiseTime)
                            x = 1;
                        else
                            x = 0;
                    }
                    else
                    {
                        pEnding[cnt] = 0;
                        x = 0;
                        // Undoes the +1 from the fold so the next row shows the same tithi again:
                        // 15 becomes 14 and folds back to 15, and 1 becomes 0 and folds back to 1.
                        i -= 1;
                    }
                    if (x == 0)
                    {
                        // Moves to the next civil day: the date, the weekday (wrapping 6 to 0) and
                        // the day counter advance together, and the search base becomes the next
                        // sunrise.
                        piday = obj_Air.AddDays(piday, 1);
                        TrDaysToAdd++;
                        weekDay = (short)((weekDay + 1) % 7);
                        sunRiseTime = nextSunRiseTime;
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Takes f, the local-day fraction of nextSunRiseTime. If the ending hour d is earlier on
        /// the clock than f * 24 and f is below 0.5, it adds 24 hours. For example, with next
        /// sunrise at 06:00 (f = 0.25), an ending at 2.5 becomes 26.5.
        /// </summary>
        private void AddDayToEnding(ref double d)
        {
            if (d < (((GlobalFunction.ActiveSet.dZone / 360) + nextSunRiseTime) - Math.Floor((GlobalFunction.ActiveSet.dZone / 360) + nextSunRiseTime)) * 24)
            {
                if (((((GlobalFunction.ActiveSet.dZone / 360) + nextSunRiseTime) - Math.Floor((GlobalFunction.ActiveSet.dZone / 360) + nextSunRiseTime)) < 0.5))
                    d += 24;
            }
        }

        /// <summary>
        /// Returns the local clock hour of day number d, shifted by dZone/360 and taking only the
        /// fractional part; a fraction of 0.75 gives 18.0. The ref argument is only read.
        /// </summary>
        private double ToLocalHour(ref double d)
        {
            double t = ((GlobalFunction.ActiveSet.dZone / 360) + d - Math.Floor((GlobalFunction.ActiveSet.dZone / 360) + d)) * 24;
            return t;
        }

        /// <summary>
        /// Fills 10 rows of [day of month, weekday, nakshatra number 1..27, that number minus 1],
        /// with pEnding set as in CallPanchTithi but for 40/3-degree slices of MonDeg.
        /// </summary>
        public void CallPanchNakshatra(DtType piday, out short[][] pDayArr, out double[] pEnding)
        {
            Astronomy obj_Air = new Astronomy();
            double d;

            double deg1 = 0.0, deg2 = 0;
            short nak;

            short tTyp = 0;
            short i = 0;
            float sTyp = 0.0F;

            pEnding = new double[10];
            pDayArr = new short[10][];
            ushort x;
            ushort cnt = 0;
            for (cnt = 0; cnt < 10; cnt++)
                pDayArr[cnt] = new short[4];

            try
            {
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;

                TmType Tmp = new TmType();

                // The day number is taken at 12:00:00 of piday before moving to sunrise.
                Tmp.Hour = 12;
                Tmp.Minute = 0;
                Tmp.Second = 0;
                GlobalFunction.Lmt1 = 10964;
                sunRiseTime = obj_Air.Days(piday, Tmp);
                weekDay = (short)Astronomy.Modulo(sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360) - 1.0, 7.0);

                sunRiseTime = obj_Air.SunRise(sunRiseTime);
                SunDeg = obj_Air.CalcDegreePanchang(1, sunRiseTime);
                MonDeg = obj_Air.CalcDegreePanchang(2, sunRiseTime);
                // nak is the 0..26 index of MonDeg in 40/3-degree slices; for example, 100 degrees
                // gives floor(7.5) = 7.
                nak = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3.0 / 40.0);

                sTyp = 13.333333F;
                tTyp = 2;
                // deg1 is the next index, and i is the 1-based number of the current nakshatra;
                // for example, nak = 26 gives deg1 = 0, a boundary at 0 degrees, and i = 27.
                deg1 = Astronomy.Modulo(nak + 1, 27.0);
                deg2 = CalculateTransit(sunRiseTime, deg1 * 40.0 / 3.0, 2, 1);
                d = ToLocalHour(ref deg2);
                i = (short)deg1;
                if (i == 0)
                    i = 27;

                x = 0;
                cnt = 0;

                for (cnt = 0; cnt < 10; cnt++)
                {
                    if (x == 0)
                    {
                        nextSunRiseTime = obj_Air.SunRise(sunRiseTime + 1.5);
                    }

                    pDayArr[cnt][0] = (short)piday.Day;
                    pDayArr[cnt][1] = weekDay;
                    pDayArr[cnt][2] = i;
                    pDayArr[cnt][3] = (short)(i - 1);

                    // Unlike the tithi table, i is not raised at the top of the loop, so a row
                    // without an ending simply repeats the current number.
                    if ((deg2) < nextSunRiseTime)
                    {
                        AddDayToEnding(ref d);
                        pEnding[cnt] = d;

                        sunRiseTime = deg2;
                        // After an ending, the nakshatra that has just begun becomes current, and
                        // its 1-based number is deg1, with 0 shown as 27.
                        deg1 = Astronomy.Modulo(deg1 + 1, 27.0);
                        i = (short)deg1;
                        if (i == 0)
                        {
                            i = 27;
                        }

                        deg2 = CalculateTransit(sunRiseTime, deg1 * sTyp, tTyp, 1);
                        d = ToLocalHour(ref deg2);
                        if (deg2 < nextSunRiseTime)
                            x = 1;
                        else
                            x = 0;
                    }
                    else
                    {
                        pEnding[cnt] = 0;
                        x = 0;
                    }

                    if (x == 0)
                    {
                        piday = obj_Air.AddDays(piday, 1);
                        TrDaysToAdd++;
                        weekDay = (short)((weekDay + 1) % 7);
                        sunRiseTime = nextSunRiseTime;
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Same procedure as CallPanchNakshatra, but with the slice index taken from MonDeg plus
        /// SunDeg and transit type 4 passed to CalculateTransit.
        /// </summary>
        public void CallPanchYoga(DtType piday, out short[][] pDayArr, out double[] pEnding)
        {
            Astronomy obj_Air = new Astronomy();

            double d;

            double deg1 = 0.0, deg2 = 0;
            short nak;

            short tTyp = 0;
            short i = 0;
            float sTyp = 0.0F;

            pEnding = new double[10];
            pDayArr = new short[10][];
            ushort x;
            ushort cnt = 0;
            for (cnt = 0; cnt < 10; cnt++)
                pDayArr[cnt] = new short[4];

            try
            {
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;

                TmType Tmp = new TmType();

                Tmp.Hour = 12;
                Tmp.Minute = 0;
                Tmp.Second = 0;

                GlobalFunction.Lmt1 = 10964;
                sunRiseTime = obj_Air.Days(piday, Tmp);
                weekDay = (short)Astronomy.Modulo(sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360) - 1.0, 7.0);

                sunRiseTime = obj_Air.SunRise(sunRiseTime);
                SunDeg = obj_Air.CalcDegreePanchang(1, sunRiseTime);
                MonDeg = obj_Air.CalcDegreePanchang(2, sunRiseTime);
                // For example, MonDeg 200 plus SunDeg 190 is 390, which Modulo reduces to 30,
                // giving floor(2.25) = 2.
                nak = (short)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360.0) * 3.0 / 40.0);

                sTyp = 13.333333F;
                tTyp = 4;
                deg1 = Astronomy.Modulo(nak + 1, 27.0);
                deg2 = CalculateTransit(sunRiseTime, deg1 * 40.0 / 3.0, 4, 1);
                d = ToLocalHour(ref deg2);
                i = (short)deg1;
                if (i == 0)
                {
                    i = 27;
                }

                x = 0;
                cnt = 0;

                for (cnt = 0; cnt < 10; cnt++)
                {
                    if (x == 0)
                    {
                        nextSunRiseTime = obj_Air.SunRise(sunRiseTime + 1.5);
                    }

                    pDayArr[cnt][0] = (short)piday.Day;
                    pDayArr[cnt][1] = weekDay;
                    pDayArr[cnt][2] = i;
                    pDayArr[cnt][3] = (short)(i - 1);

                    if ((deg2) < nextSunRiseTime)
                    {
                        AddDayToEnding(ref d);
                        pEnding[cnt] = d;

                        sunRiseTime = deg2;
                        deg1 = Astronomy.Modulo(deg1 + 1, 27.0);
                        i = (short)deg1;
                        if (i == 0)
                        {
                            i = 27;
                        }
                        deg2 = CalculateTransit(sunRiseTime, deg1 * sTyp, tTyp, 1);
                        d = ToLocalHour(ref deg2);
                        if (deg2 < nextSunRiseTime)
                            x = 1;
                        else
                            x = 0;
                    }
                    else
                    {
                        pEnding[cnt] = 0;
                        x = 0;
                    }

                    if (x == 0)
                    {
                        piday = obj_Air.AddDays(piday, 1);
                        TrDaysToAdd++;
                        weekDay = (short)((weekDay + 1) % 7);
                        sunRiseTime = nextSunRiseTime;
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Fills 10 rows of [day of month, weekday, karana number, a derived class index], with
        /// pEnding set from 6-degree slices of MonDeg minus SunDeg.
        /// </summary>
        public void CallPanchKaran(DtType piday, out short[][] pDayArr, out double[] pEnding)
        {
            Astronomy obj_Air = new Astronomy();

            double deg1 = 0.0, deg2 = 0;
            double track;

            short karana;

            short tTyp = 0;
            short i = 0;
            float sTyp = 0.0F;

            pEnding = new double[10];
            pDayArr = new short[10][];
            ushort x;
            ushort cnt = 0;
            for (cnt = 0; cnt < 10; cnt++)
                pDayArr[cnt] = new short[4];

            try
            {
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;

                TmType Tmp = new TmType();

                Tmp.Hour = 12;
                Tmp.Minute = 0;
                Tmp.Second = 0;

                GlobalFunction.Lmt1 = 10964;
                sunRiseTime = obj_Air.Days(piday, Tmp);
                weekDay = (short)Astronomy.Modulo(sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360) - 1.0, 7.0);
                sunRiseTime = obj_Air.SunRise(sunRiseTime);
                SunDeg = obj_Air.CalcDegreePanchang(1, sunRiseTime);
                MonDeg = obj_Air.CalcDegreePanchang(2, sunRiseTime);
                // karana is the 0..59 index of the 6-degree slice; for example, a difference of
                // 100 degrees gives 16.
                karana = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6.0);

                tTyp = 3;
                sTyp = 6;
                track = Astronomy.Modulo(karana + 1, 60.0);
                // Here deg1 holds the boundary moment and deg2 its local hour, which is the
                // reverse of their roles in CallPanchTithi.
                deg1 = CalculateTransit(sunRiseTime, track * 6, 3, 1);
                deg2 = ToLocalHour(ref deg1);
                i = karana;
                x = 0;
                cnt = 0;

                for (cnt = 0; cnt < 10; cnt++)
                {
                    if (x == 0)
                    {
                        nextSunRiseTime = obj_Air.SunRise(sunRiseTime + 1.5);
                    }

                    pDayArr[cnt][0] = (short)piday.Day;
                    pDayArr[cnt][1] = weekDay;
                    // Index 0 is shown as 60. The second column then maps 60 to 10 and 57..59 to
                    // 7..9, and any other value to (i - 1) % 7; for example, 1 and 8 both map to
                    // 0, and 56 maps to 6.
                    if (i == 0) i = 60;
                    pDayArr[cnt][2] = i;
                    if (i == 60)
                        i = 10;
                    else if (i > 56) i -= 50;
                    else
                        i = (short)((i - 1) % 7);
                    pDayArr[cnt][3] = i;

                    if ((deg1) < nextSunRiseTime)
                    {
                        AddDayToEnding(ref deg2);
                        pEnding[cnt] = deg2;

                        sunRiseTime = deg1;
                        // After an ending, i takes the index that began at the boundary just
                        // found.
                        i = (short)track;
                        track = Astronomy.Modulo(track + 1, 60.0);
                        deg1 = CalculateTransit(sunRiseTime, track * sTyp, tTyp, 1);
                        deg2 = ToLocalHour(ref deg1);
                        if (deg1 < nextSunRiseTime)
                            x = 1;
                        else
                            x = 0;
                    }
                    else
                    {
                        pEnding[cnt] = 0;
                        x = 0;
                    }

                    if (x == 0)
                    {
                        piday = obj_Air.AddDays(piday, 1);
                        TrDaysToAdd++;
                        weekDay = (short)((weekDay + 1) % 7);
                        sunRiseTime = nextSunRiseTime;
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Fills 10 rows of [day of month, weekday, moon sign 1..12, moon sign 0..11], with pEnding
        /// set when MonDeg crosses a 30-degree boundary.
        /// </summary>
        public void CallPanchRasi(DtType piday, out short[][] pDayArr, out double[] pEnding)
        {
            Astronomy obj_Air = new Astronomy();

            double track = 0.0;

            double deg1 = 0.0, deg2 = 0;

            short tTyp = 0;
            short i = 0;
            float sTyp = 0.0F;

            pEnding = new double[10];
            pDayArr = new short[10][];

            ushort x;
            ushort cnt = 0;

            for (cnt = 0; cnt < 10; cnt++)
                pDayArr[cnt] = new short[4];

            try
            {
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;

                TmType Tmp = new TmType();

                Tmp.Hour = 12;
                Tmp.Minute = 0;
                Tmp.Second = 0;

                GlobalFunction.Lmt1 = 10964;
                sunRiseTime = obj_Air.Days(piday, Tmp);
                sunRiseTime = obj_Air.SunRise(sunRiseTime);
                SunDeg = obj_Air.CalcDegreePanchang(1, sunRiseTime);
                MonDeg = obj_Air.CalcDegreePanchang(2, sunRiseTime);
                // moonRasi is the 0..11 sign index of MonDeg at sunrise.
                moonRasi = (short)Math.Floor(MonDeg / 30.0);
                weekDay = (short)Astronomy.Modulo(sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360) - 1.0, 7.0);
                sTyp = 30;
                tTyp = 2;
                i = (short)moonRasi;
                track = Astronomy.Modulo(moonRasi + 1, 12.0);
                deg1 = CalculateTransit(sunRiseTime, track * 30, 2, 1);
                deg2 = ToLocalHour(ref deg1);
                x = 0;
                cnt = 0;

                for (cnt = 0; cnt < 10; cnt++)
                {
                    if (x == 0)
                    {
                        nextSunRiseTime = obj_Air.SunRise(sunRiseTime + 1.5);
                    }
                    pDayArr[cnt][0] = (short)piday.Day;
                    pDayArr[cnt][1] = weekDay;
                    // When a boundary falls before the next sunrise, the sign is advanced before
                    // it is written, so that day's row shows the sign being entered; for example,
                    // i = 3 gives 4/5 on the row.
                    if ((deg1) < nextSunRiseTime)
                    {
                        i = (short)((i + 1) % 12);
                    }
                    pDayArr[cnt][2] = (short)(i + 1);
                    pDayArr[cnt][3] = i;

                    if ((deg1) < nextSunRiseTime)
                    {
                        AddDayToEnding(ref deg2);
                        pEnding[cnt] = deg2;
                        sunRiseTime = deg1;
                        // The sign just entered becomes current, and track moves on to the
                        // following boundary, wrapping 11 to 0.
                        i = (short)track;
                        track = Astronomy.Modulo(track + 1, 12.0);
                        deg1 = CalculateTransit(sunRiseTime, track * sTyp, tTyp, 1);
                        deg2 = ToLocalHour(ref deg1);
                        if (deg1 < nextSunRiseTime)
                            x = 1;
                        else
                            x = 0;
                    }
                    else
                    {
                        pEnding[cnt] = 0;
                        x = 0;
                    }

                    if (x == 0)
                    {
                        piday = obj_Air.AddDays(piday, 1);
                        TrDaysToAdd++;
                        weekDay = (short)((weekDay + 1) % 7);
                        sunRiseTime = nextSunRiseTime;
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Lists the next 10 moments when SunDeg enters a new division: 12 signs of 30 degrees when
        /// OptNo is 1, otherwise 27 slices of 40/3 degrees. Each row holds the 1-based and 0-based
        /// division index, the date string and an hour value.
        /// </summary>
        public void CallSunRasi(DtType piday, byte OptNo, out short[][] pDayArr, out double[] pEnding, out string[] pEntryDate)
        {
            Astronomy obj_Air = new Astronomy();
            double d, dd, cur = 0.0;

            double deg1;

            float sTyp;
            short tTyp;
            pEnding = new double[10];
            pEntryDate = new string[10];
            pDayArr = new short[10][];
            ushort cnt = 0;
            for (cnt = 0; cnt < 10; cnt++)
                pDayArr[cnt] = new short[2];

            try
            {
                GlobalFunction.ActiveSet.OptSunRise = false;

                TmType Tmp = new TmType();

                Tmp.Hour = 12;
                Tmp.Minute = 0;
                Tmp.Second = 0;
                GlobalFunction.Lmt1 = 10964;

                cur = obj_Air.Days(piday, Tmp);

                sunRiseTime = obj_Air.SunRise(cur);
                SunDeg = obj_Air.CalcDegreePanchang(1, sunRiseTime);
                if (OptNo == 1)
                {
                    // Example: SunDeg 100 gives sign index 3 with OptNo 1; otherwise it gives
                    // floor(7.5) = 7.
                    deg1 = (int)Math.Floor(SunDeg / 30);
                    sTyp = 30.0F;
                    tTyp = 12;
                }
                else
                {
                    deg1 = (int)Math.Floor(SunDeg * 3 / 40);
                    sTyp = 13.333333F;
                    tTyp = 27;
                }

                for (cnt = 0; cnt < 10; cnt++)
                {
                    // tTyp here is the number of divisions, used as the wrap count.
                    // CalculateTransit always gets type 1, and cur is fed back so each search
                    // begins at the previous entry.
                    deg1 = (int)Astronomy.Modulo(deg1 + 1, (double)tTyp);
                    cur = CalculateTransit(cur, deg1 * sTyp, 1, 1);
                    sunRiseTime = obj_Air.SunRise(cur);
                    // d is the hour returned by TimeNum for the sunrise from SunRise(cur), plus
                    // the hours from that sunrise to cur. For example, a 6.0 sunrise with cur 20
                    // hours later gives 26.
                    d = obj_Air.TimeNum(sunRiseTime) + ((cur - sunRiseTime) * 24);
                    dd = d / 24;
                    // Whole days in d are taken off the date while pEnding keeps the full count; d
                    // = 26 moves the date back one day but stores 26, not 2.
                    piday.NumToDateType(cur - Math.Floor(dd));
                    pDayArr[cnt][0] = (short)(deg1 + 1);
                    pDayArr[cnt][1] = (short)deg1;
                    pEntryDate[cnt] = piday.DateToStr();
                    pEnding[cnt] = d;
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Fills 13 body rows at piday's TOB: sign index, degree within sign, nakshatra 1..27,
        /// charan 1..4, sub-lord, combust and retro flags. Body 0 is the ascendant from
        /// CalcAscendant.
        /// </summary>
        public void CallEphemeries(DtType piday, out double[] pPlnDeg, out byte[] Nakshatra, out byte[] pSubLord, out byte[] Combust, out byte[] Retro, out int[] Charan, out byte[] Rasi)
        {
            Astronomy obj_Air = new Astronomy();

            ushort i;
            double curDate;
            double DegreeVal = 0.0, combD = 0.0;

            byte[] subBySub = new byte[13];

            double[] Planets = new double[13];
            Nakshatra = new byte[13];
            byte[] NakLordEph = new byte[13];
            pSubLord = new byte[13];

            Combust = new byte[13];
            Retro = new byte[13];

            pPlnDeg = new double[13];
            Rasi = new byte[13];
            Charan = new int[13];

            try
            {
                GlobalFunction.Lmt1 = 10964;
                double[] tempVal = new double[4];

                // curDate is recomputed on each pass from the same piday and TOB, so all 13 bodies
                // share one moment.
                for (i = 0; i < 13; i++)
                {
                    curDate = obj_Air.Days(piday, GlobalFunction.ActiveSet.TOB);
                    if (i < 13)
                    {
                        if (i == 0)
                        {
                            DegreeVal = obj_Air.CalcAscendant(curDate);

                            // With a chosen precession model, the default precession (CalcAyanamsa+CalcNutation) is
                            // added back and the chosen one is taken away.
                            if (GlobalFunction.OptAyanamsaIndex > 0)
                                DegreeVal += obj_Air.CalcAyanamsa(curDate) + obj_Air.CalcNutation(curDate) - obj_Air.CalcCustomAyanamsa(curDate, GlobalFunction.OptAyanamsaIndex);
                        }
                        else
                        {
                            // OptRahu picks whether PlanetPosition index 8 or 9 is the base; slot
                            // 8 takes the base value and slot 9 the point 180 degrees away, so a
                            // base of 10 gives 190.
                            if (i == 8 || i == 9)
                            {
                                if (GlobalFunction.OptRahu)
                                {
                                    if (i == 8)
                                        DegreeVal = obj_Air.PlanetPosition((byte)8, curDate, ref tempVal);
                                    else
                                        DegreeVal = Astronomy.Modulo(obj_Air.PlanetPosition((byte)8, curDate, ref tempVal) - 180, 360.0);
                                }
                                else
                                {
                                    if (i == 8)
                                        DegreeVal = obj_Air.PlanetPosition((byte)9, curDate, ref tempVal);
                                    else
                                        DegreeVal = Astronomy.Modulo(obj_Air.PlanetPosition((byte)9, curDate, ref tempVal) - 180, 360.0);
                                }
                            }
                            else
                                DegreeVal = obj_Air.PlanetPosition((byte)i, curDate, ref tempVal);
                            if (GlobalFunction.OptAyanamsaIndex > 0)
                                DegreeVal += obj_Air.CalcAyanamsa(curDate) + obj_Air.CalcNutation(curDate) - obj_Air.CalcCustomAyanamsa(curDate, GlobalFunction.OptAyanamsaIndex);
                        }
                        Planets[i] = DegreeVal;
                        // The nakshatra is 1-based: 45 degrees gives floor(3.375) + 1 = 4.
                        Nakshatra[i] = (byte)(Math.Floor(Planets[i] * 3 / 40) + 1);
                        // Nakshatra lords repeat every 9, so nakshatra 10 maps to (9 mod 9) + 1 =
                        // 1, the same lord as nakshatra 1.
                        NakLordEph[i] = Astronomy.nLord((int)(Astronomy.Modulo(Nakshatra[i] - 1, 9.0) + 1));
                        Combust[i] = obj_Air.CombustAndRetroStatus(curDate, (byte)i, ref combD);
                    }
                    // These run on every pass over the whole arrays. Entries not yet filled are
                    // still 0, so the last pass, with all 13 bodies in place, sets the final
                    // sub-lord and retro values.
                    Calc_Sublord(Planets, Nakshatra, ref pSubLord, ref subBySub);
                    CalcRetro(curDate, ref Retro);
                    // The +1 - 1 cancels out, so Rasi is the 0..11 sign index.
                    Rasi[i] = (byte)(Math.Floor(Planets[i] / 30) + 1 - 1);

                    pPlnDeg[i] = Astronomy.Modulo(Planets[i], 30.0);
                    // Charan is the 1..4 quarter of a nakshatra in 10/3-degree slices; 45 degrees
                    // gives floor(13.5) = 13, 13 mod 4 = 1, and so charan 2.
                    Charan[i] = (int)(Astronomy.Modulo(Math.Floor(Planets[i] * 3 / 10), 4.0) + 1);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// For the one body selected by OptSub, fills 10 consecutive-day rows from piday at TOB:
        /// sign, degree, nakshatra, charan and sub-lord, plus the date and weekday, along with the
        /// ayanamsa index and value.
        /// </summary>
        public void CallEphemeriesOthers(DtType piday, byte OptSub, out int pAyanIndex, out double pAyanDeg, out byte[] pDate, out double[] pPlnDeg, out byte[] pNakshatra, out byte[] pSubLord, out int[] Charan, out byte[] Rasi, out byte[] pDay)
        {
            Astronomy obj_Air = new Astronomy();

            ushort i, j;
            double curDate;
            double DegreeVal = 0.0;

            byte[] Nakshatra = new byte[13];
            byte[] subLord = new byte[13];
            byte[] subBySub = new byte[13];

            double[] Planets = new double[13];
            byte[] NakLordEph = new byte[13];
            pSubLord = new byte[13];

            pAyanIndex = 0;
            pAyanDeg = 0.0;
            pPlnDeg = new double[13];
            Rasi = new byte[13];
            Charan = new int[13];
            pDay = new byte[13];

            pDate = new byte[13];
            pNakshatra = new byte[13];
            pAyanIndex = 0;
            // OptSub 1 selects body 0 (the ascendant) and 13 selects body 12. OptSub 14 gives j =
            // 13, which fills only dates, weekdays and the ayanamsa, and OptSub 0 wraps to 65535
            // through the unchecked cast.
            j = unchecked((ushort)(OptSub - 1));

            try
            {
                GlobalFunction.Lmt1 = 10964;

                double[] tempVal = new double[4];

                pAyanIndex = obj_Air.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

                for (i = 0; i < 10; i++)
                {
                    curDate = obj_Air.Days(piday, GlobalFunction.ActiveSet.TOB);
                    if (j < 13)
                    {
                        if (j == 0)
                        {
                            DegreeVal = obj_Air.CalcAscendant(curDate);

                            if (GlobalFunction.OptAyanamsaIndex > 0)
                                DegreeVal += obj_Air.CalcAyanamsa(curDate) + obj_Air.CalcNutation(curDate) - obj_Air.CalcCustomAyanamsa(curDate, GlobalFunction.OptAyanamsaIndex);
                        }
                        else
                        {
                            if (j == 8 || j == 9)
                            {
                                if (GlobalFunction.OptRahu)
                                {
                                    if (j == 8)
                                        DegreeVal = obj_Air.PlanetPosition((byte)8, curDate, ref tempVal);
                                    else
                                        DegreeVal = Astronomy.Modulo(obj_Air.PlanetPosition((byte)8, curDate, ref tempVal) - 180, 360.0);
                                }
                                else
                                {
                                    if (j == 8)
                                        DegreeVal = obj_Air.PlanetPosition((byte)9, curDate, ref tempVal);
                                    else
                                        DegreeVal = Astronomy.Modulo(obj_Air.PlanetPosition((byte)9, curDate, ref tempVal) - 180, 360.0);
                                }
                            }
                            else
                                DegreeVal = obj_Air.PlanetPosition((byte)j, curDate, ref tempVal);

                            if (GlobalFunction.OptAyanamsaIndex > 0)
                                DegreeVal += obj_Air.CalcAyanamsa(curDate) + obj_Air.CalcNutation(curDate) - obj_Air.CalcCustomAyanamsa(curDate, GlobalFunction.OptAyanamsaIndex);
                        }
                        Planets[j] = DegreeVal;
                        Nakshatra[j] = (byte)(Math.Floor(Planets[j] * 3 / 40) + 1);
                        NakLordEph[j] = Astronomy.nLord((int)(Astronomy.Modulo(Nakshatra[j] - 1, 9.0) + 1));
                    }
                    Calc_Sublord(Planets, Nakshatra, ref subLord, ref subBySub);

                    // The ayanamsa is taken once on the first day for a single body; with OptSub
                    // 14 it is rewritten each day, so the last day's value is kept.
                    if ((OptSub > 0 && OptSub < 14 && i == 0) || OptSub == 14)
                    {
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                            pAyanDeg = obj_Air.CalcCustomAyanamsa(curDate, GlobalFunction.OptAyanamsaIndex);
                        else
                            pAyanDeg = obj_Air.CalcAyanamsa(curDate) + obj_Air.CalcNutation(curDate);
                    }
                    pDate[i] = (byte)piday.Day;
                    // The +1 - 1 cancels out, leaving the same 0..6 weekday index used by the
                    // table methods.
                    pDay[i] = (byte)(Math.Floor(Astronomy.Modulo((curDate + (GlobalFunction.ActiveSet.dZone / 360) - 1.0), 7.0)) + 1 - 1);
                    if (j < 13)
                    {
                        Rasi[i] = (byte)(Math.Floor(Planets[j] / 30) + 1 - 1);
                        pPlnDeg[i] = Astronomy.Modulo(Planets[j], 30.0);
                        pNakshatra[i] = Nakshatra[j];
                        Charan[i] = (int)(Astronomy.Modulo(Math.Floor(Planets[j] * 3 / 10), 4.0) + 1);
                        pSubLord[i] = subLord[j];
                    }

                    // piday moves one day per row, so the rows cover 10 consecutive dates, each at
                    // the TOB time of day.
                    piday = obj_Air.AddDays(piday, 1);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Fills the first 10 of 13 slots with one ayanamsa value per consecutive day, starting at
        /// piday at TOB, together with each day's date and 0..6 weekday.
        /// </summary>
        public void CallEphemeriesAyanamsa(DtType piday, out int pAyanIndex, out double[] pAyanDeg, out byte[] pDate, out byte[] pDay)
        {
            Astronomy obj_Air = new Astronomy();
            ushort i;
            double Days = 0.0;

            pAyanDeg = new double[13];
            pDay = new byte[13];
            pDate = new byte[13];
            pAyanIndex = 0;

            try
            {
                pAyanIndex = obj_Air.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

                for (i = 0; i < 10; i++)
                {
                    Days = obj_Air.Days(piday, GlobalFunction.ActiveSet.TOB);
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                        pAyanDeg[i] = obj_Air.CalcCustomAyanamsa(Days, GlobalFunction.OptAyanamsaIndex);
                    else
                        pAyanDeg[i] = obj_Air.CalcAyanamsa(Days) + obj_Air.CalcNutation(Days);
                    pDate[i] = (byte)piday.Day;
                    pDay[i] = (byte)(Math.Floor(Astronomy.Modulo((Days + (GlobalFunction.ActiveSet.dZone / 360) - 1.0), 7.0)) + 1 - 1);

                    piday = obj_Air.AddDays(piday, 1);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Gets 10 successive transit rows for body PlnNo from CalcPlanetTransits, turns each
        /// degree into a sign index, a nakshatra index and a degree within the sign, and stores the
        /// last transit moment for a later call.
        /// </summary>
        public void CallNextRasiNakshatra(DtType piday, byte PlnNo, bool RetroFlag, byte RasiNakFlag, out byte[] RetroArr, out double[] DegArr, out double[] MyDaysArr, out byte[] pSign, out byte[] pNak, out double pAyanDeg, out int pAyanIndex)
        {
            Astronomy obj_Air = new Astronomy();
            double Days1 = 0.0;
            TmType Test = GlobalFunction.ActiveSet.TOB;

            // A nonzero MyDaysBkp from an earlier call replaces the TOB time of day in Test before
            // the start day number is taken.
            if (MyDaysBkp != 0)
                Test.NumToTimeType(MyDaysBkp);
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

            Days1 = obj_Air.Days(piday, Test);

            int cnt = 12;
            pAyanIndex = 0;
            pAyanDeg = 0.0;
            // All arrays hold cnt - 2 = 10 entries, so index cnt - 3 = 9 is the last transit.
            MyDaysArr = new double[cnt - 2];
            DegArr = new double[cnt - 2];
            RetroArr = new byte[cnt - 2];
            pSign = new byte[cnt - 2];
            pNak = new byte[cnt - 2];

            pAyanIndex = obj_Air.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            if (GlobalFunction.OptAyanamsaIndex > 0)
                pAyanDeg = obj_Air.CalcCustomAyanamsa(Days1, GlobalFunction.OptAyanamsaIndex);
            else
                pAyanDeg = obj_Air.CalcAyanamsa(Days1) + obj_Air.CalcNutation(Days1);

            CalcPlanetTransits(PlnNo, System.Convert.ToInt16(cnt - 2), Days1, ref MyDaysArr, ref DegArr, ref RetroArr, RetroFlag, RasiNakFlag);
            for (int i = 0; i < cnt - 2; i++)
            {
                // For bodies other than 8 and 9 whose RetroArr entry is 0, the degree is lowered
                // by 0.0001; for example, 60.0 becomes 59.9999, which gives sign index 1 and
                // degree 29.9999 instead of sign 2 and degree 0.
                if ((PlnNo < 8 || PlnNo > 9) && RetroArr[i] == 0)
                {
                    DegArr[i] = DegArr[i] - 0.0001;
                }

                // The sign and nakshatra indexes must be taken from the full degree before DegArr
                // is reduced to degrees within its sign.
                pSign[i] = System.Convert.ToByte(Astronomy.Modulo(Math.Floor(System.Convert.ToDouble(DegArr[i]) / 30), 12.0));
                pNak[i] = System.Convert.ToByte(Astronomy.Modulo(Math.Floor((System.Convert.ToDouble(DegArr[i])) * 3 / 40), 27.0));
                DegArr[i] = Astronomy.Modulo(DegArr[i], 30.0);
            }

            // bakDOB gets the last transit's day number, plus one day for any PlnNo above 0, and
            // MyDaysBkp keeps that moment for the time-of-day step of the next call.
            if (PlnNo > 0)
                bakDOB.NumToDateType(MyDaysArr[cnt - 3] + 1);
            else
                bakDOB.NumToDateType(MyDaysArr[cnt - 3]);
            MyDaysBkp = MyDaysArr[cnt - 3];
        }

        /// <summary>
        /// For each of the 13 entries, splits its 40/3-degree nakshatra into 9 parts sized by
        /// VimDash, starting from the nakshatra's own lord, to get the sub-lord in x. It then
        /// splits that part the same way to get the sub-sub-lord in y.
        /// </summary>
        private void Calc_Sublord(double[] d, byte[] n, ref byte[] x, ref byte[] y)
        {
            int cnt, cnt1;
            int s = 0, sb = 0;
            double startVal, cntVal;
            // The weights sum to 120, so parts of VimDash[s] / 9 degrees add up to 120/9 = 13.333
            // degrees, one full nakshatra.
            double[] VimDash = new double[] { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
            double total = 120.0;
            try
            {
                for (cnt = 0; cnt < 13; cnt++)
                {
                    // startVal is the position within the current nakshatra, from 0 up to 13.333
                    // degrees.
                    startVal = Astronomy.Modulo(d[cnt], 13.3333333);
                    for (cnt1 = 0; cnt1 <= 8; cnt1++)
                    {
                        // Walks the parts in lord order from nakshatra n. For n = 1 and startVal
                        // 1.0: part 0 is 7/9 = 0.778, leaving 0.222, which fits in part 1 (20/9),
                        // so s = 1.
                        s = (int)Astronomy.Modulo(n[cnt] - 1 + cnt1, 9.0);
                        if (startVal <= VimDash[s] / 9) break;
                        startVal -= VimDash[s] / 9;
                    }
                    x[cnt] = Astronomy.nLord(s + 1);
                    for (cnt1 = 0; cnt1 <= 8; cnt1++)
                    {
                        sb = (int)Astronomy.Modulo(s + cnt1, 9.0);
                        // Sub-parts of part s are VimDash[s] * VimDash[sb] / 9 / 120 and sum to
                        // VimDash[s] / 9. In the example, 0.222 fits the first sub-part of 20 * 20
                        // / 1080 = 0.370, so sb = 1.
                        cntVal = VimDash[s] * VimDash[sb] / 9.0 / total;
                        if (startVal <= cntVal) break;
                        startVal -= cntVal;
                    }
                    y[cnt] = Astronomy.nLord(sb + 1);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Marks n[i] = 1 for each of the 13 bodies whose value in row 2 of the swisseph_CalcSpeed
        /// result is negative, evaluated at d plus GlobalFunction.DayOffset.
        /// </summary>
        private void CalcRetro(double d, ref byte[] n)
        {
            try
            {
                byte i;
                double[][] p = new double[3][];
                for (i = 0; i < 3; i++)
                    p[i] = new double[13];

                Double[] s = new double[13];

                GlobalFunction.SwissEph.swisseph_CalcSpeed(d + GlobalFunction.DayOffset, ref p);

                for (i = 0; i < 13; i++)
                {
                    s[i] = p[2][i];
                    // Indexes 8 and 9 are always marked 0, whatever their sign in row 2.
                    if (s[i] < 0 && i != 8 && i != 9)
                        n[i] = 1;
                    else
                        n[i] = 0;
                }
            }
            catch (Exception e)
            {
            }
        }
    }

}

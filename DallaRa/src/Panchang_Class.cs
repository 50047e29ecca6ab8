/*
 * Computes almanac tables. It finds the day numbers at which a planet, or the ascendant for planet
 * 0, crosses sign, nakshatra or finer division boundaries, and planetary rise or set events. It
 * also gives daily Rahu and Gulika periods, hora and chaughadia lords, the day number of a lunar
 * date, the time the ascendant reaches a degree, and month-long sun, moon and panchang reports.
 * Each method builds its own Astronomy object and reads settings from GlobalFunction and
 * GlobalFunction.ActiveSet; several set OptSunRise to false and Lmt1 before computing. Transit
 * lists flow from CalcPlanetTransits to the forward or backward walkers, which step through
 * NextBoundary or PrevBoundary and time each crossing with RefineTransitTime. The lunar methods
 * write shared instance fields such as SunDeg, MonDeg and the end-time fields, and each call
 * overwrites them.
 */
using System;
using System.Collections;

namespace DallaRa
{
    public partial class Panchang
    {
        // Methods

        private void CalcPlanetTransits(Byte planet, Int16 count, double startDay, ref double[] days, ref double[] degrees, ref Byte[] flags, Boolean withStations, Byte mode)
        {
            // Produces count events for one planet into days, degrees and flags, which must each
            // hold at least count entries. Flag 1 marks a boundary crossed in direction 1
            // (increasing degree), 0 one crossed in direction 0, and 2 or 3 a station. Planets
            // below 3 take only the forward path, and planets 8 and 9 without OptRahu only the
            // backward path. All others walk from station to station.
            Astronomy astro = new Astronomy();
            Byte planetNo = planet;
            double speed = 0;
            double dayNum = startDay;
            double stationDay = 0;
            double stationDeg = 0;
            double prevDeg = 0;
            Int32 retroOpt = 1;

            if (planetNo < 3)
            {
                // The forward walker never reverses, so every entry it writes is flagged 1.
                CalcForwardTransits(planetNo, count, startDay, ref days, ref degrees, mode);
                for (Int32 i = 0; i < count; i++)
                    flags[i] = 1;
            }
            else if ((planetNo == 8 || planetNo == 9) && !GlobalFunction.OptRahu)
            {
                // Without OptRahu these two go through the backward walker, so every entry is
                // flagged 0.
                CalcBackwardTransits(planetNo, count, startDay, ref days, ref degrees, mode);
                for (Int32 i = 0; i < count; i++)
                    flags[i] = 0;
            }
            else
            {
                Int16 idx = default(Int16);

                // The ephemeris is given the day shifted by GlobalFunction.DayOffset, while the
                // ayanamsa terms use the unshifted day. With a custom ayanamsa index the degree
                // gets ayanamsa plus nutation minus the custom ayanamsa, the same correction the
                // other transit methods apply.
                double targetDeg = GlobalFunction.SwissEph.CalcPlanetDegreeRetro((dayNum + GlobalFunction.DayOffset), planetNo, ref speed, retroOpt, GlobalFunction.OptRahu);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                    targetDeg = targetDeg + astro.CalcAyanamsa(dayNum) + astro.CalcNutation(dayNum) - astro.CalcCustomAyanamsa(dayNum, GlobalFunction.OptAyanamsaIndex);
                Byte direction = default(Byte);
                // Stepping startDay back one day makes the first FindStation call, which receives
                // startDay + 1, search from the requested day itself.
                startDay = (startDay - 1);
                prevDeg = targetDeg;
                // The starting target moves 1 degree against the motion: a position of 45.3 gives
                // 44.3 with positive speed and 46.3 with negative speed.
                if (speed < 0)
                {
                    targetDeg = Astronomy.Modulo(targetDeg + 1, 360);
                }
                else
                {
                    targetDeg = Astronomy.Modulo(targetDeg - 1, 360);
                }

                // Each pass finds the next station after startDay and records what lies between
                // the previous point (prevDeg, startDay) and that station. idx advances only when
                // an entry is written.
                while (idx < count)
                {
                    astro.FindStation(planetNo, (startDay + 1), ref direction, ref stationDay, ref stationDeg);
                    // In this mode only stations are listed. The direction from FindStation is
                    // toggled before storing, so a station found with direction 1 gets flag 2 and
                    // one with direction 0 gets flag 3, the same flags the branches below give.
                    if (withStations && ((int)mode > 2))
                    {
                        degrees[idx] = stationDeg;
                        days[idx] = stationDay;
                        if (direction == 0L)
                            direction = 1;
                        else
                            direction = 0;
                        flags[idx] = (Byte)(direction + 2);
                        prevDeg = stationDeg;
                        startDay = stationDay;
                        idx = (short)(idx + 1);
                    }
                    else
                    {
                        // Direction 1 pairs with increasing degree: DivisionEnd gives the next
                        // boundary ahead, and the test below checks it lies between prevDeg and
                        // stationDeg going forward.
                        if (direction == 1)
                        {
                            targetDeg = astro.DivisionEnd(targetDeg, mode);
                            // The target counts as crossed when stationDeg - targetDeg is in (0,
                            // 180) or below -180, and prevDeg - targetDeg is in (-180, 0) or above
                            // 180; this covers the wrap at 360. Example: prevDeg 355, stationDeg
                            // 5, target 0 gives 5 and 355, so it passes. For planets 3 and 6 the
                            // loop also keeps going while the station is more than 90 days after
                            // dayNum.
                            while (((((((stationDeg - targetDeg) > 0) & ((stationDeg - targetDeg) < 180)) || ((stationDeg - targetDeg) < -180)) & ((((prevDeg - targetDeg) < 0) & ((prevDeg - targetDeg) > -180)) || ((prevDeg - targetDeg) > 180))) || (((planetNo == 3) || (planetNo == 6)) && ((stationDay - dayNum) > 90))))
                            {
                                // RefineTransitTime searches between the previous point and the
                                // station and writes the crossing day into dayNum. For planets 3
                                // and 6 the window then starts at this crossing; for other planets
                                // every boundary is refined from the same start.
                                astro.RefineTransitTime(startDay, prevDeg, stationDay, stationDeg, ref dayNum, targetDeg, planetNo);
                                degrees[idx] = targetDeg;
                                days[idx] = dayNum;
                                if ((planetNo == 3) || (planetNo == 6))
                                {
                                    prevDeg = targetDeg;
                                    startDay = dayNum;
                                }
                                flags[idx] = direction;
                                idx = (short)(idx + 1);
                                targetDeg = astro.DivisionEnd(targetDeg, mode);
                                if (idx >= count)
                                    break;
                            }
                            // The station is appended with flag 2 only when room remains and
                            // withStations is set.
                            if (idx < count)
                            {
                                if (withStations)
                                {
                                    degrees[idx] = stationDeg;
                                    days[idx] = stationDay;
                                    flags[idx] = 2;
                                    idx = (short)(idx + 1);
                                }
                            }
                        }
                        else
                        {
                            // Mirrors the direction 1 branch: DivisionStart gives the next
                            // boundary below, and the test requires targetDeg to lie between
                            // stationDeg and prevDeg going downward, with the same wrap handling.
                            // The 90-day rule and the moving window start are absent here.
                            targetDeg = astro.DivisionStart(targetDeg, mode);
                            while ((((((stationDeg - targetDeg) < 0) & ((stationDeg - targetDeg) > -180)) || ((stationDeg - targetDeg) > 180)) & ((((prevDeg - targetDeg) > 0) & ((prevDeg - targetDeg) < 180)) || ((prevDeg - targetDeg) < -180))))
                            {
                                astro.RefineTransitTime(startDay, prevDeg, stationDay, stationDeg, ref dayNum, targetDeg, planetNo);
                                degrees[idx] = targetDeg;
                                days[idx] = dayNum;
                                flags[idx] = direction;
                                idx = (short)(idx + 1);
                                targetDeg = astro.DivisionStart(targetDeg, mode);
                                if (idx >= count)
                                    break;
                            }
                            // A station reached in direction 0 is stored with flag 3.
                            if (idx < count)
                            {
                                if (withStations)
                                {
                                    degrees[idx] = stationDeg;
                                    days[idx] = stationDay;
                                    flags[idx] = 3;
                                    idx = (short)(idx + 1);
                                }
                            }
                        }
                        // The station becomes the start of the next window, so the next pass
                        // searches from this station to the following one.
                        prevDeg = stationDeg;
                        startDay = stationDay;
                    }
                }
            }
        }
        /// <summary>
        /// Lists count successive boundary crossings ahead of the current position, each timed by
        /// RefineTransitTime starting from the previous crossing. Planet 0 starts from the
        /// ascendant instead of the ephemeris. The station arguments stay 0 throughout.
        /// </summary>
        private void CalcForwardTransits(Byte planet, Int16 count, double startDay, ref double[] days, ref double[] degrees, Byte mode)
        {
            Astronomy astro = new Astronomy();
            Byte planetNo = (Byte)planet;
            double speed = 0.0, dayNum = startDay, stationDay = 0, stationDeg = 0, targetDeg = 0;
            Int32 retroOpt = 1;

            double prevDeg = 0;
            if (planet == 0)
                prevDeg = astro.CalcAscendant(dayNum);
            else
                prevDeg = GlobalFunction.SwissEph.CalcPlanetDegreeRetro((dayNum + GlobalFunction.DayOffset), planetNo, ref speed, retroOpt, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
                prevDeg = prevDeg + astro.CalcAyanamsa(dayNum) + astro.CalcNutation(dayNum) - astro.CalcCustomAyanamsa(dayNum, GlobalFunction.OptAyanamsaIndex);

            Int16 idx = 0;
            // Starting 0.1 degree back offsets the 0.1 that NextBoundary adds before rounding up.
            // In mode 0 a position of 45 becomes 44.9, then 45.0, so the first target is 60; a
            // position of 29.95 gives 30.
            targetDeg = Astronomy.Modulo((prevDeg - 0.1), 360);
            for (; idx < count; ++idx)
            {
                // After the first pass targetDeg sits exactly on a boundary, so the added 0.1
                // moves past it and the call returns the following one, for example 60 then 90.
                targetDeg = NextBoundary(targetDeg, mode);
                degrees[idx] = targetDeg;
                astro.RefineTransitTime(startDay, prevDeg, stationDay, stationDeg, ref dayNum, targetDeg, planetNo);
                days[idx] = dayNum;
                // Each search starts at the previous crossing's day and degree, so the crossings
                // come out in time order.
                startDay = dayNum;
                prevDeg = targetDeg;
            }
        }
        /// <summary>
        /// Returns the first division boundary above deg + 0.1. Mode 3 uses whole degrees, mode 0
        /// multiples of 30, mode 1 multiples of 40/3, mode 2 the nearer of the mode 0 and mode 1
        /// boundaries, and mode 4 multiples of 10/3. Any other mode returns the wrapped deg + 0.1.
        /// </summary>
        private double NextBoundary(double deg, Byte mode)
        {
            // Mode 3 example: deg 45 gives floor(45.1) + 1 = 46.
            if (mode == 3L)
                deg = Astronomy.Modulo((Math.Floor(deg + 0.1) + 1), 360);
            else
            {
                deg = Astronomy.Modulo((deg + 0.1), 360);
                // Rounds up to the next multiple of 40/3: 25.1 × 3 / 40 = 1.88, truncated to 1,
                // plus one gives 2 × 40 / 3 = 26.67.
                double nakshatraEnd = Astronomy.Modulo((((int)((deg * 3D) / 40D) + 1) * 40D) / 3D, 360);
                double signEnd = Astronomy.Modulo((((int)(deg / 30D) + 1) * 30D), 360);
                if (mode == 0L)
                    deg = signEnd;
                if (mode == 1L)
                    deg = nakshatraEnd;
                if (mode == 2L)
                {
                    // A negative difference means the nakshatra boundary comes first, as with
                    // 26.67 against 30 for deg 25.1. A difference above 180 is treated as signEnd
                    // lying past the 0 degree wrap, and the nakshatra boundary is taken.
                    deg = nakshatraEnd - signEnd;
                    if ((deg < 0D) || (deg > 180D))
                        deg = nakshatraEnd;
                    else
                        deg = signEnd;
                }
                if (mode == 4L)
                    deg = Astronomy.Modulo((((int)((deg * 3D) / 10D) + 1) * 10D) / 3D, 360);
            }
            return deg;
        }

        /// <summary>
        /// Mirror of CalcForwardTransits for motion toward lower degrees, using PrevBoundary.
        /// Planet 0 has no ascendant case here.
        /// </summary>
        private void CalcBackwardTransits(Byte planet, Int16 count, double startDay, ref double[] days, ref double[] degrees, Byte mode)
        {
            Astronomy astro = new Astronomy();
            Byte planetNo = planet;
            double speed = 0.0, dayNum = startDay, stationDay = 0, stationDeg = 0, targetDeg = 0; Int32 retroOpt = 1; double prevDeg = GlobalFunction.SwissEph.CalcPlanetDegreeRetro((dayNum + GlobalFunction.DayOffset), planetNo, ref speed, retroOpt, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
                prevDeg = prevDeg + astro.CalcAyanamsa(dayNum) + astro.CalcNutation(dayNum) - astro.CalcCustomAyanamsa(dayNum, GlobalFunction.OptAyanamsaIndex);
            Int16 idx = 0;
            // Starting 0.1 degree ahead offsets the 0.1 that PrevBoundary subtracts: a position of
            // 45 becomes 45.1, then 45.0, giving 30 in mode 0.
            targetDeg = Astronomy.Modulo((prevDeg + 0.1), 360);
            for (; idx < count; ++idx)
            {
                targetDeg = PrevBoundary(targetDeg, mode);
                degrees[idx] = targetDeg;
                astro.RefineTransitTime(startDay, prevDeg, stationDay, stationDeg, ref dayNum, targetDeg, planetNo);
                days[idx] = dayNum;
                startDay = dayNum;
                prevDeg = targetDeg;
            }
        }
        /// <summary>
        /// Returns the last boundary below deg - 0.1, with the same modes as NextBoundary. Mode 2
        /// takes the larger of the two starts, the nearer one below. Example: 30 becomes 29.9, and
        /// the nakshatra start 26.67 beats the sign start 0.
        /// </summary>
        private double PrevBoundary(double deg, Byte mode)
        {
            // In mode 3 a whole deg moves down by one: 46 gives floor(45.9) = 45.
            if (mode == 3L)
                deg = Astronomy.Modulo(Math.Floor(deg - 0.1), 360);
            else
            {
                deg = Astronomy.Modulo((deg - 0.1), 360);
                double nakshatraStart = Astronomy.Modulo(((int)((deg * 3D) / 40D)) * 40D / 3D, 360);
                double signStart = Astronomy.Modulo(((int)(deg / 30D)) * 30D, 360);
                if (mode == 0L)
                    deg = signStart;
                if (mode == 1L)
                    deg = nakshatraStart;
                if (mode == 2L)
                {
                    if (nakshatraStart > signStart)
                        deg = nakshatraStart;
                    else
                        deg = signStart;
                }
                if (mode == 4L)
                    deg = Astronomy.Modulo(((int)((deg * 3D) / 10D)) * 10D / 3D, 360);
            }
            return deg;
        }
        /// <summary>
        /// Maps planet numbers 0 through 7 to the codes below. Any other input returns 0.
        /// </summary>
        private Byte MapPlanetIndex(Byte planet)
        {
            Byte result = 0;
            if (planet == 0L)
                result = 4;
            else if (planet == 1L)
                result = 6;
            else if (planet == 2L)
                result = 3;
            else if (planet == 3L)
                result = 5;
            else if (planet == 4L)
                result = 7;
            else if (planet == 5L)
                result = 10;
            else if (planet == 6L)
                result = 11;
            else if (planet == 7L)
                result = 12;
            return result;
        }
        /// <summary>
        /// Fills the first 12 of 13 slots with successive rise or set day numbers for PlnNo, each
        /// found by NextRiseSet from the previous result. Beside each goes RetrogradeStates for
        /// that planet as it stands right after the call; slot 12 keeps its default. InitCombust
        /// runs first on the new Astronomy object.
        /// </summary>
        public void CallPlanetCombust(DtType piday, Byte PlnNo, out Double[] pdayNum, out Boolean[] pRetroFlag)
        {
            Astronomy astro = new Astronomy();
            astro.InitCombust();

            GlobalFunction.Lmt1 = 10964;

            double dayNum = astro.Days(piday, GlobalFunction.ActiveSet.TOB), offset = 0;
            double retroValue = 0;
            Byte pdRetrogress = astro.CombustAndRetroStatus(dayNum, PlnNo, ref retroValue);
            // When CombustAndRetroStatus returns 1, the first approximation starts 25 days
            // earlier.
            if (pdRetrogress == 1)
                offset = 25;
            dayNum = astro.FirstAproxDayNum((dayNum - offset), PlnNo);
            pdayNum = new Double[13];
            pRetroFlag = new Boolean[13];

            for (int i = 0; i < 12; i++)
            {
                dayNum = astro.NextRiseSet(dayNum, PlnNo);
                pdayNum[i] = dayNum;
                pRetroFlag[i] = astro.RetrogradeStates[PlnNo];
            }
        }

        /// <summary>
        /// For ten days from piday, splits sunrise to sunset into eight equal parts and reports the
        /// Rahu and Gulika parts, with the day of month and a weekday index for each day. An
        /// exception stops the loop silently and leaves later entries at 0.
        /// </summary>
        public void CallPanchRahuKaal(DtType piday, out Byte[] pDate, out Byte[] pDay, out Double[] RahuKalStart,
            out Double[] RahuKalEnd, out Double[] GulikKalStart, out Double[] GulikKalEnd)
        {
            Astronomy astro = new Astronomy();
            // Indexed by weekDay; each value is how many eighths of daylight after sunrise the
            // Rahu period starts. Example: weekDay 1 reads 7, so it starts 7 × dayLength / 8 after
            // sunrise.
            Int16[] rahuOrder = { 2, 7, 1, 6, 4, 5, 3, 2 };
            RahuKalStart = new Double[10];
            RahuKalEnd = new Double[10];
            GulikKalStart = new Double[10];
            GulikKalEnd = new Double[10];
            pDate = new byte[10];
            pDay = new byte[10];
            double dayLength;
            short weekDay;

            try
            {
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                for (byte i = 0; i < 10; i++)
                {
                    double dayNum = astro.Days(piday, GlobalFunction.ActiveSet.TOB), sunRise = astro.SunRise(dayNum);
                    double sunSet = astro.SunSet(dayNum);
                    dayLength = astro.TimeNum(sunSet) - astro.TimeNum(sunRise);
                    // Weekday number from the day number shifted by the zone (dZone / 360 of a
                    // day), with 1 added and truncated to a whole number by the cast.
                    weekDay = (Int16)(Astronomy.Modulo(dayNum + GlobalFunction.ActiveSet.dZone / 360D - 1, 7) + 1);
                    RahuKalStart[i] = (dayLength / 8D) * rahuOrder[weekDay] + astro.TimeNum(astro.SunRise(dayNum));
                    RahuKalEnd[i] = (RahuKalStart[i] + (dayLength / 8));
                    // The Gulika period starts (7 - weekDay) eighths after sunrise, so weekDay 3
                    // gives 4 eighths.
                    GulikKalStart[i] = (dayLength / 8D) * (7 - weekDay) + astro.TimeNum(astro.SunRise(dayNum));
                    GulikKalEnd[i] = (GulikKalStart[i] + (dayLength / 8));
                    pDate[i] = (Byte)piday.Day;
                    // pDay holds weekDay - 1. pDate holds the calendar day, read before piday is
                    // advanced.
                    pDay[i] = (Byte)(weekDay - 1);
                    piday = astro.AddDays(piday, 1);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Gives 24 hora lords from sunrise of piday in slots 1 to 24; slot 0 stays 0. pSunRise[h]
        /// holds the end time of hora h, since the time is advanced before it is stored.
        /// </summary>
        public void CallPanchHora(DtType piday, out Byte[] pHoraNo, out Double[] pSunRise)
        {
            Astronomy astro = new Astronomy();
            Int16 hora, lord;
            double horaTime, riseTime, horaLength;
            double hDay = 0;

            pHoraNo = new byte[25];
            pSunRise = new double[25];

            try
            {
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                hDay = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
                horaTime = astro.TimeNum(astro.SunRise(hDay)); riseTime = horaTime;
                // riseTime was just set equal to horaTime, so horaLength works out to (horaTime +
                // 24 - horaTime) / 24 = 1 unit of TimeNum per hora.
                Int32 hDy = (Int32)Astronomy.Modulo(hDay + GlobalFunction.ActiveSet.dZone / 360D - 1, 7) + 1; horaLength = ((riseTime + 24 - horaTime) / 24);
                for (hora = 1; hora <= 24; hora++)
                {
                    lord = hora;
                    // The lord moves 5 places modulo 7 each hora, and 0 is stored as 7. Example:
                    // hDy 2 gives 2, 7, 5, 3 for horas 1 to 4.
                    lord = (Int16)Astronomy.Modulo((double)(hDy + (5 * (lord - 1))), 7);
                    if (lord == 0)
                        lord = 7;
                    pHoraNo[hora] = (Byte)lord;
                    horaTime = horaTime + horaLength;
                    pSunRise[hora] = (double)horaTime;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Builds 16 slots: eight from sunrise to sunset and eight from sunset to the next sunrise
        /// (riseTime + 24). Each slot gets a lord number and its end time in pSunRise. An exception
        /// leaves the remaining slots at 0.
        /// </summary>
        public void CallPanchChaugharia(DtType piday, out Byte[] pChaugharia, out Double[] pSunRise)
        {
            Astronomy astro = new Astronomy();
            Int16 half, slot, step;
            double slotTime, setTime, riseTime, slotLength;
            double hDay = 0;

            pChaugharia = new byte[16];
            pSunRise = new double[16];

            try
            {
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                hDay = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
                slotTime = astro.TimeNum(astro.SunRise(hDay));
                setTime = astro.TimeNum(astro.SunSet(hDay));
                riseTime = slotTime;
                // Unlike the hora method, no 1 is added, so _day is the plain wrapped weekday
                // number.
                Int32 _day = (Int32)Astronomy.Modulo(hDay + GlobalFunction.ActiveSet.dZone / 360D - 1, 7);
                Int32 _hor = 0;
                for (half = 0; half < 2; half++)
                {
                    if (half == 0)
                    {
                        // By day each slot is one eighth of daylight and the lord moves 5 places
                        // per slot.
                        slotLength = (setTime - slotTime) / 8D;
                        step = 5;
                    }
                    else
                    {
                        // At night a slot is one eighth of sunset-to-next-sunrise, the step is 4,
                        // and the start moves back 3 places with 0 replaced by 7. Example: _day 5
                        // becomes 2, and _day 3 becomes 0 and then 7.
                        slotLength = (riseTime + 24 - setTime) / 8D;
                        slotTime = setTime;
                        step = 4;
                        _day = (Int32)Astronomy.Modulo((double)(_day - 3), 7);
                        if (_day == 0)
                            _day = 7;
                    }
                    for (slot = 1; slot <= 8; slot++)
                    {
                        short lord;
                        lord = slot;
                        slotTime = slotTime + slotLength;
                        if (lord == 0)
                            lord = 7;
                        // The stored lord is (_day + step × (slot - 1)) reduced modulo 7, and here
                        // a result of 0 is stored as 0. Example by day with _day 2: 2, 0, 5, 3.
                        lord = (Int16)Astronomy.Modulo((double)(_day + (step * (lord - 1))), 7);
                        pChaugharia[_hor] = (Byte)lord;
                        pSunRise[_hor] = (double)slotTime;
                        _hor = _hor + 1;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Converts a lunar date to a day number with three successive-correction searches. The
        /// first finds the Sun's entry into the month's sign, the second optionally decides whether
        /// the month is adhik, and the third finds the Sun–Moon elongation of the tithi. SunDeg,
        /// MonDeg and transitRestartFlag are written along the way. An exception returns the
        /// estimate reached so far.
        /// </summary>
        public Double ChaitradiToGregorian(UInt16 Samvat, UInt16 Mah, UInt16 Adhik, UInt16 Paksh, UInt16 Tithi)
        {
            Astronomy astro = new Astronomy();
            double dayNum = 0;

            try
            {
                // The month, paksha and tithi inputs are zero-based; from here they count from 1.
                Mah = (UInt16)(Mah + 1);
                Paksh = (UInt16)(Paksh + 1);
                Tithi = (UInt16)(Tithi + 1);
                // First guess: 365.2564 days per year counted from Samvat 2057, plus 104 days,
                // plus 30.5 days per month past month 2. Example: Mah input 3 becomes 4 and adds
                // 30.5 × 2 = 61 days.
                dayNum = (Samvat - 2057) * (365.2564) + 104 + 30.5 * Astronomy.Modulo(Mah - 2, 12);
                // Month 1 in paksha 1 is moved back one year.
                if (Mah == 1 && Paksh == 1)
                    dayNum = dayNum - 365.256;

                double targetDeg = Astronomy.Modulo(Mah - 2, 12) * 30;
                SunDeg = astro.CalcDegreePanchang(1, dayNum);
                double diff = SunDeg - targetDeg;
                // Each pass turns the Sun's degree error into days at 365.2564 days per 360
                // degrees, so a 3 degree error moves about 3.04 days. The error is folded into
                // -180..180, and setting i to 99 ends the loop once it is under 0.0001 degree.
                for (short i = 1; i <= 10; i++)
                {
                    dayNum = dayNum - diff * 365.2564 / 360;
                    SunDeg = astro.CalcDegreePanchang(1, dayNum);
                    diff = SunDeg - targetDeg;
                    if (diff > 180) diff = diff - 360;
                    else if (diff < -180) diff = diff + 360;
                    if (Math.Abs(diff) < 0.0001) i = 99;
                }

                MonDeg = astro.CalcDegreePanchang(2, dayNum);
                double sunMoonGap = Astronomy.Modulo(SunDeg - MonDeg, 360);
                double baseDay = dayNum;
                // With Adhik 0 and a Sun–Moon gap under 30 degrees, a second search finds the
                // Sun's entry into the next sign. Its starting diff of -30 moves the first guess
                // about 30.4 days later. If the Moon is then less than 60 degrees ahead of the
                // Sun, Adhik becomes 1.
                if (Adhik == 0 && sunMoonGap < 30)
                {
                    targetDeg = Astronomy.Modulo(targetDeg + 30, 360);
                    diff = -30;

                    for (short i = 1; i <= 10; i++)
                    {
                        dayNum = dayNum - diff * 365.2564 / 360;
                        SunDeg = astro.CalcDegreePanchang(1, dayNum);
                        diff = SunDeg - targetDeg;
                        if (diff > 180) diff = diff - 360;
                        else if (diff < -180) diff = diff + 360;
                        if (Math.Abs(diff) < 0.0001) i = 99;
                    }

                    MonDeg = astro.CalcDegreePanchang(2, dayNum);
                    diff = Astronomy.Modulo(MonDeg - SunDeg, 360);
                    if (diff < 60)
                        Adhik = 1;
                }
                // Tithi target: (Tithi - 1) × 12, less 180 in the second paksha. Example: tithi
                // input 3 in paksha 0 gives 36.
                targetDeg = (Tithi - 1) * 12 - (Paksh - 1) * 180;
                // The first correction scales the gap at the sign entry by 1.083. With Adhik 2 an
                // extra -360 moves the guess 29.53 days later. The search restarts from baseDay,
                // the sign-entry day.
                diff = -sunMoonGap * 1.083 - targetDeg;
                if (Adhik == 2)
                    diff = diff - 360;
                dayNum = baseDay;

                for (short i = 1; i <= 10; i++)
                {
                    // The elongation error is turned into days at 29.53 days per 360 degrees.
                    dayNum = dayNum - diff * 29.53 / 360;
                    SunDeg = astro.CalcDegreePanchang(1, dayNum);
                    MonDeg = astro.CalcDegreePanchang(2, dayNum);
                    diff = -Astronomy.Modulo(SunDeg - MonDeg, 360) - targetDeg;
                    if (diff > 180) diff = 360 - diff;
                    else if (diff < -180) diff = diff + 360;
                    if (Math.Abs(diff) < 0.0001) i = 99;
                }
                // transitRestartFlag is set to 1 only on the normal return path.
                transitRestartFlag = 1;
                return dayNum;
            }
            catch (Exception)
            {
                return dayNum;
            }
        }
        /// <summary>
        /// Moves MyDateTime until the ascendant reaches EndDegree and returns the time reached; an
        /// exception returns the time reached so far. AscDeg and GlobalFunction.ActiveSet.Dayan are
        /// rewritten on every pass, with the custom ayanamsa correction when an index is selected.
        /// </summary>
        public Double CalculateAscTime(double MyDateTime, double EndDegree, Int16 Dir)
        {
            try
            {
                Astronomy astro = new Astronomy();
                double step, diff;
                short pass = 0;
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    // The custom ayanamsa is taken at ActiveSet.DayNum rather than MyDateTime, so
                    // it does not change from pass to pass.
                    GlobalFunction.ActiveSet.Dayan = astro.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                    AscDeg = astro.CalcAscendant(MyDateTime) + astro.CalcAyanamsa(MyDateTime) + astro.CalcNutation(MyDateTime) - GlobalFunction.ActiveSet.Dayan;
                }
                else
                {
                    GlobalFunction.ActiveSet.Dayan = astro.CalcAyanamsa(MyDateTime) + astro.CalcNutation(MyDateTime);
                    AscDeg = astro.CalcAscendant(MyDateTime);
                }
                // Degrees of ascendant error are turned into days by this fixed factor.
                double dayPerDegree = 0.002770083102493075;
                // At most 19 passes. The loop stops early once a step is 1e-6 day or less.
                for (short i = 1; i < 20; ++i)
                {
                    ++pass;
                    if (pass >= 2)
                    {
                        // After the first pass the step follows the signed error folded into
                        // -180..180, so the time can move either way to settle on EndDegree.
                        diff = EndDegree - AscDeg;
                        if (diff > 180)
                            diff = diff - 360;
                        else if (diff < -180)
                            diff = 360 + diff;
                        step = diff * dayPerDegree;
                    }
                    else
                    {
                        // The first step covers the whole arc in the requested direction. With
                        // AscDeg 350 and EndDegree 10, Dir 1 steps forward 20 degrees' worth,
                        // about 0.055 day, and Dir -1 steps back 340 degrees' worth, about 0.94
                        // day. A nonzero Tr360 replaces this with Tr360 degrees' worth times Dir.
                        if (Dir == 1)
                            step = Astronomy.Modulo(EndDegree - AscDeg, 360) * dayPerDegree;
                        else
                            step = Astronomy.Modulo(AscDeg - EndDegree, 360) * dayPerDegree * -1;
                        if (GlobalFunction.ActiveSet.Tr360 != 0)
                            step = GlobalFunction.ActiveSet.Tr360 * dayPerDegree * Dir;
                    }
                    if (!(Math.Abs(step) > 1.0E-06))
                        break;
                    MyDateTime = MyDateTime + step;
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        GlobalFunction.ActiveSet.Dayan = astro.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                        AscDeg = astro.CalcAscendant(MyDateTime) + astro.CalcAyanamsa(MyDateTime) + astro.CalcNutation(MyDateTime) - GlobalFunction.ActiveSet.Dayan;
                    }
                    else
                    {
                        GlobalFunction.ActiveSet.Dayan = astro.CalcAyanamsa(MyDateTime) + astro.CalcNutation(MyDateTime);
                        AscDeg = astro.CalcAscendant(MyDateTime);
                    }
                }
            }
            catch (Exception)
            {
            }
            return MyDateTime;
        }

        /// <summary>
        /// For each day from piday to month end, keyed from 0, records the date text, sunrise and
        /// sunset at that day's noon, and the moon rise and set strings from CalculateSunTimes. An
        /// exception ends the loop with the tables partly filled.
        /// </summary>
        public void CallMoonReport(DtType piday, out Hashtable pDayArr, out Hashtable pSunRise, out Hashtable pMoonRise,
            out Hashtable pSunSet, out Hashtable pMoonSet)
        {
            Astronomy astro = new Astronomy();
            int i;
            string moonRise = string.Empty;
            string moonSet = string.Empty;
            var oTime = new TmType();

            pDayArr = new System.Collections.Hashtable();
            pSunRise = new System.Collections.Hashtable();
            pSunSet = new System.Collections.Hashtable();
            pMoonRise = new System.Collections.Hashtable();
            pMoonSet = new System.Collections.Hashtable();

            try
            {
                // This call appears to fill MonthLengths with the month lengths for the given year before
                // MonthLengths is read.
                astro.SetYearMonthLengths(piday.Year);
                // MonthLengths is indexed by piday.Month. dayCount includes piday itself, so day
                // 28 of a 30-day month gives 3 rows.
                int monthDays = astro.MonthLengths[piday.Month];
                int dayCount = (monthDays - piday.Day) + 1;
                double dayNum = 0;

                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                oTime.Hour = 12;
                oTime.Minute = 0;
                oTime.Second = 0;


                for (i = 0; i < dayCount; i++)
                {
                    dayNum = astro.Days(piday, oTime);
                    pDayArr.Add(i, piday.DateToStr());
                    // moonRise and moonSet are passed by ref and read right after, so each row
                    // holds what this call wrote.
                    astro.CalculateSunTimes(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref moonRise, ref moonSet);
                    pMoonRise.Add(i, moonRise);
                    pSunRise.Add(i, astro.SunRise(dayNum));
                    pMoonSet.Add(i, moonSet);
                    pSunSet.Add(i, astro.SunSet(dayNum));
                    piday = astro.AddDays(piday, 1);
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Builds the panchang from piday to the end of the month. Tables share a row key. When a
        /// tithi, nakshatra or yoga ends before the next sunrise (nextSunRiseTime), an extra row is added. The
        /// method returns the number of rows.
        /// </summary>
        public int CallPanchangReport(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pSunRise,
            out Hashtable pSunSet, out Hashtable pDayDuration, out Hashtable pPaksh, out Hashtable pTithi, out Hashtable pTithiEnding,
            out Hashtable pNakshatra, out Hashtable pNEnding, out Hashtable pYoga, out Hashtable pYEnding, out Hashtable pKaran,
            out Hashtable pKEnding, out Hashtable pRashi, out Hashtable pREnding)
        {
            Astronomy astro = new Astronomy();
            int day, iter;
            var oTime = new TmType();

            pDayArr = new System.Collections.Hashtable();
            pDay = new System.Collections.Hashtable();
            pSunRise = new System.Collections.Hashtable();
            pSunSet = new System.Collections.Hashtable();
            pDayDuration = new System.Collections.Hashtable();
            pPaksh = new System.Collections.Hashtable();
            pTithi = new System.Collections.Hashtable();
            pTithiEnding = new System.Collections.Hashtable();
            pNakshatra = new System.Collections.Hashtable();
            pNEnding = new System.Collections.Hashtable();
            pYoga = new System.Collections.Hashtable();
            pYEnding = new System.Collections.Hashtable();
            pKaran = new System.Collections.Hashtable();
            pKEnding = new System.Collections.Hashtable();
            pRashi = new System.Collections.Hashtable();
            pREnding = new System.Collections.Hashtable();

            Int16 karanIdx, tithiIdx, nakIdx, yogaIdx;
            double sunRise, sunSet, dayLength, gap, sunSign, newMoonDay, signOffset, endTime, prevTithi, tithiNo, target;
            double dayNum = 0;
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            oTime.Hour = 12;
            oTime.Minute = 0;
            oTime.Second = 0;

            // OptCalculationMode is forced to true and set back to prevMode only after the day
            // loop finishes; when an exception is caught it stays true.
            bool prevMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            GlobalFunction.ActiveSet.OptSunRise = false;

            // _cnt is the current row, _bkt the day's first row, and _init the last extra row
            // added. Tithi, nakshatra and yoga each start at _bkt and may open rows; karana and
            // rashi are written at _bkt only.
            int _cnt = 0;
            int _bkt = 0;
            int _init = 0;

            try
            {
                astro.SetYearMonthLengths(piday.Year);
                int monthDays = astro.MonthLengths[piday.Month];
                int dayCount = (monthDays - piday.Day) + 1;

                for (day = 0; day < dayCount; day++)
                {
                    dayNum = astro.Days(piday, oTime);

                    sunRiseTime = astro.SunRise(dayNum);
                    sunRise = sunRiseTime;
                    // nextSunRiseTime is the next day's sunrise, found by searching 1.5 days ahead. It marks
                    // the end of this day's window.
                    nextSunRiseTime = astro.SunRise(sunRiseTime + 1.5);

                    sunSet = astro.SunSet(sunRiseTime);
                    dayLength = astro.TimeNum(sunSet) - astro.TimeNum(sunRise);
                    SunDeg = astro.CalcDegreePanchang(1, sunRiseTime);
                    MonDeg = astro.CalcDegreePanchang(2, sunRiseTime);

                    // Sunrise indices: tithi from elongation in 12 degree steps (0 to 29),
                    // nakshatra from the Moon and yoga from Sun plus Moon in 40/3 degree steps,
                    // karana from elongation in 6 degree steps. Example: elongation 200 gives
                    // tithiIdx 16, so tithi 2 in paksha 2; Moon at 100 gives nakIdx 7 and
                    // nakshatra 8.
                    tithiIdx = (Int16)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg), 360) / 12);
                    nakIdx = (Int16)Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40);
                    yogaIdx = (Int16)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360) * 3 / 40);
                    karanIdx = (Int16)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg), 360) / 6);
                    sunriseTithi = (Int16)((tithiIdx % 15) + 1);
                    sunriseNakshatra = (Int16)((nakIdx + 1) % 27); if (sunriseNakshatra == 0) sunriseNakshatra = 27;
                    sunriseYoga = (Int16)(yogaIdx + 1);
                    moonRasi = (Int16)Math.Floor(MonDeg / 30) + 1;

                    // Index 0 becomes 10 (karana 11), indices 57 to 59 become 7 to 9, and 1 to 56
                    // cycle through 0 to 6. Example: elongation 200 gives index 33 and (33 - 1) %
                    // 7 = 4, so karana 5; nextKarana uses index 34 and gives 6.
                    if (karanIdx == 0) karanIdx = 10;
                    else if (karanIdx > 56) karanIdx = (Int16)(karanIdx - 50);
                    else karanIdx = (Int16)((karanIdx - 1) % 7);
                    sunriseKarana = (Int16)(karanIdx + 1);
                    karanIdx = (Int16)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg), 360) / 6);
                    karanIdx = (Int16)((karanIdx + 1) % 60);
                    if (karanIdx == 0) karanIdx = 10;
                    else if (karanIdx > 56) karanIdx = (Int16)(karanIdx - 50);
                    else karanIdx = (Int16)((karanIdx - 1) % 7);
                    nextKarana = (Int16)(karanIdx + 1);

                    // Reset to the raw 6-degree index for the karana end search further down.
                    karanIdx = (Int16)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg), 360) / 6);
                    gap = Astronomy.Modulo(MonDeg - SunDeg, 360);
                    if (gap > 180)
                        gap = gap - 360;
                    // Searches for the new moon by moving gap × 29.5 / 360 days per pass, so a 90
                    // degree gap moves 7.375 days earlier. It stops below 0.0001 degree or after
                    // 10 passes, leaving SunDeg and MonDeg at that new moon.
                    newMoonDay = sunRiseTime;

                    for (iter = 1; iter <= 10; iter++)
                    {
                        newMoonDay = newMoonDay - gap * 29.5 / 360;
                        SunDeg = astro.CalcDegreePanchang(1, newMoonDay);
                        MonDeg = astro.CalcDegreePanchang(2, newMoonDay);
                        gap = MonDeg - SunDeg;

                        if (gap > 180)
                            gap = gap - 360;
                        else if (gap < -180)
                            gap = gap + 360;

                        if (Math.Abs(gap) < 0.0001) break;
                    }

                    // sunSign is the Sun's sign index at the new moon; signOffset is how far into
                    // that sign the Sun stands.
                    sunSign = Math.Floor(SunDeg / 30);
                    adhikMasaFlag = 0;

                    signOffset = (SunDeg) - (sunSign * 30);

                    // A new moon within the last 3 degrees of a sign is checked against the next
                    // new moon. If both fall in the same sign, adhikMasaFlag is set.
                    if (signOffset > 27)
                    {
                        // target starts at 360, so the first step moves newMoonDay 360 × 29.5 /
                        // 360 = 29.5 days earlier, and later passes correct by the signed
                        // elongation. adhikMasaFlag becomes 1 only when the Sun has the same sign
                        // index at the new moon found this way.
                        target = 360;

                        for (iter = 1; iter <= 10; iter++)
                        {
                            newMoonDay = newMoonDay - target * 29.5 / 360;
                            SunDeg = astro.CalcDegreePanchang(1, newMoonDay);
                            MonDeg = astro.CalcDegreePanchang(2, newMoonDay);
                            target = MonDeg - SunDeg;
                            if (target > 180)
                                target = target - 360;
                            else if (target < -180)
                                target = target + 360;

                            if (Math.Abs(target) < 0.0001) break;
                        }

                        target = Math.Floor(SunDeg / 30);
                        if (sunSign == target)
                            adhikMasaFlag = 1;
                    }

                    paksha = (Int16)Math.Floor(tithiIdx / 15D);
                    // The sign after the new-moon sign, counted 1 to 12 after the increment below:
                    // sunSign 11 gives 0, then 1.
                    masa = (Int16)((sunSign + 1) % 12);

                    // shakaYear is 135 less than the samvatYear that CallForSamvat returns.
                    CallForSamvat(piday, out samvatYear);
                    masa = (Int16)(masa + 1);
                    paksha = (Int16)(paksha + 1);
                    shakaYear = samvatYear - 135;
                    // No 1 is added here, unlike CallPanchRahuKaal, and pDay stores this value as
                    // it is.
                    weekDay = (Int16)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360D - 1, 7);

                    pTithi.Add(_cnt, sunriseTithi);
                    pDayArr.Add(_cnt, piday.Day);
                    pSunRise.Add(_cnt, sunRise);
                    pSunSet.Add(_cnt, sunSet);
                    pDay.Add(_cnt, weekDay);
                    pDayDuration.Add(_cnt, dayLength);

                    // Each end search starts at sunrise, the rashi search 0.00001 day earlier.
                    // sunRiseTime then serves as the moving start of each loop and no longer holds
                    // sunrise after the tithi loop.
                    tithiEndTime = sunRiseTime; nakshatraEndTime = sunRiseTime; yogaEndTime = sunRiseTime; karanaEndTime = sunRiseTime; rasiEndTime = sunRiseTime - 0.00001;

                    // The tithi ends when the elongation reaches the next multiple of 12: tithiIdx
                    // 16 gives target 17, that is 204 degrees.
                    target = Astronomy.Modulo((double)(tithiIdx + 1), 30);
                    endTime = CalculateTransit(tithiEndTime, target * 12, (int)Body.Moon, (int)Directions.ANY_DIRECTION);

                    tithiEndTime = BdltoDou(ref endTime);
                    pPaksh.Add(_cnt, paksha - 1);
                    _bkt = _cnt;

                    // While a tithi ends before next sunrise, its ending goes on the current row
                    // and the next boundary is searched. A new row opens only when that next tithi
                    // also ends before next sunrise, labelled from prevTithi, the boundary just
                    // passed. Example: prevTithi 17 gives tithi 3 with paksha index 1.
                    while (endTime < nextSunRiseTime)
                    {
                        AscdeltoDou(ref tithiEndTime);
                        pTithiEnding.Add(_cnt, tithiEndTime);
                        sunRiseTime = endTime;
                        prevTithi = target;

                        target = Astronomy.Modulo(target + 1, 30);
                        endTime = CalculateTransit(sunRiseTime, target * 12, (int)Body.Moon, (int)Directions.ANY_DIRECTION);
                        tithiEndTime = BdltoDou(ref endTime);

                        if (endTime < nextSunRiseTime)
                        {
                            _init = _cnt + 1;
                            _cnt = _cnt + 1;

                            // Another element may already have opened this row, so the shared day
                            // and weekday are added only once. Hashtable.Add throws on an existing
                            // key, and the outer catch would then end the report early.
                            if (!pDayArr.Contains(_cnt))
                            {
                                pDayArr.Add(_cnt, piday.Day);
                                pDay.Add(_cnt, weekDay);
                            }
                            tithiNo = (Int16)(prevTithi % 15 + 1);
                            paksha = (Int16)Math.Floor(prevTithi / 15);
                            paksha = (Int16)(paksha + 1);
                            pTithi.Add(_cnt, tithiNo);
                            pPaksh.Add(_cnt, paksha - 1);
                        }
                    }

                    // A row with no ending before next sunrise gets 0.
                    if (!pTithiEnding.Contains(_cnt))
                        pTithiEnding.Add(_cnt, 0);

                    _cnt = _bkt;
                    pNakshatra.Add(_cnt, sunriseNakshatra - 1);
                    // Nakshatra boundaries are multiples of 40/3 degrees of the Moon: nakIdx 7
                    // gives target 8, that is 106.67 degrees. Rows open by the same rule as in the
                    // tithi loop.
                    target = Astronomy.Modulo((double)(nakIdx + 1), 27);
                    endTime = CalculateTransit(nakshatraEndTime, target * 40 / 3, (int)Body.Nakshatra, (int)Directions.ANY_DIRECTION);
                    nakshatraEndTime = BdltoDou(ref endTime);
                    while (endTime < nextSunRiseTime)
                    {
                        AscdeltoDou(ref nakshatraEndTime);
                        pNEnding.Add(_cnt, nakshatraEndTime);

                        sunRiseTime = endTime;

                        target = Astronomy.Modulo(target + 1, 27);
                        // A target of 0 after wrapping at 27 is taken as nakshatra 27 and stored
                        // as 26.
                        sunriseNakshatra = (Int16)target;
                        if (sunriseNakshatra == 0) sunriseNakshatra = 27;
                        endTime = CalculateTransit(sunRiseTime, target * 40 / 3, 2, 1);
                        nakshatraEndTime = BdltoDou(ref endTime);
                        if (endTime < nextSunRiseTime)
                        {
                            _init = _cnt + 1;

                            _cnt = _cnt + 1;

                            if (!pDayArr.Contains(_cnt))
                            {
                                pDayArr.Add(_cnt, piday.Day);
                                pDay.Add(_cnt, weekDay);
                            }
                            pNakshatra.Add(_cnt, (Int32)(sunriseNakshatra - 1));
                        }
                    }
                    if (!pNEnding.Contains(_cnt))
                        pNEnding.Add(_cnt, 0);

                    _cnt = _bkt;

                    // Yoga boundaries are multiples of 40/3 degrees of the Sun–Moon sum. The first
                    // row's label comes from this target, with 0 taken as 27.
                    target = Astronomy.Modulo(((yogaIdx + 1)), 27);

                    endTime = CalculateTransit(yogaEndTime, target * 40D / 3D, (int)Body.SunMoon, (int)Directions.ANY_DIRECTION);
                    yogaEndTime = BdltoDou(ref endTime);
                    sunriseYoga = (Int16)(target);
                    if (sunriseYoga == 0) sunriseYoga = 27;
                    pYoga.Add(_cnt, sunriseYoga - 1);

                    while (endTime < nextSunRiseTime)
                    {
                        AscdeltoDou(ref yogaEndTime);
                        pYEnding.Add(_cnt, yogaEndTime);
                        sunRiseTime = endTime;
                        target = Astronomy.Modulo(target + 1, 27);

                        endTime = CalculateTransit(sunRiseTime, target * 40D / 3D, (int)Body.SunMoon, (int)Directions.ANY_DIRECTION);
                        yogaEndTime = BdltoDou(ref endTime);

                        if (endTime < nextSunRiseTime)
                        {
                            _init = _cnt + 1;
                            _cnt = _cnt + 1;
                            if (!pDayArr.Contains(_cnt))
                            {
                                pDayArr.Add((int)_cnt, piday.Day);
                                pDay.Add(_cnt, weekDay);
                            }

                            sunriseYoga = (Int16)(target);
                            if (sunriseYoga == 0) sunriseYoga = 27;
                            pYoga.Add(_cnt, sunriseYoga - 1);
                        }
                    }
                    if (!pYEnding.Contains(_cnt))
                        pYEnding.Add(_cnt, 0);

                    _cnt = _bkt;
                    // Karana: only the first ending, at the next multiple of 6 degrees of
                    // elongation, is searched. It is kept when it falls before next sunrise;
                    // otherwise 0 is stored. Index 33 gives 204 degrees.
                    target = Astronomy.Modulo((karanIdx + 1), 60);

                    endTime = CalculateTransit(karanaEndTime, target * 6.0, (int)Body.Moon, (int)Directions.ANY_DIRECTION);
                    karanaEndTime = BdltoDou(ref endTime);

                    pKaran.Add(_cnt, (sunriseKarana - 1));

                    if (endTime < nextSunRiseTime)
                    {
                        AscdeltoDou(ref karanaEndTime);
                        // If the row already has an entry it is replaced instead of added.
                        if (!pKEnding.Contains(_cnt))
                            pKEnding.Add(_cnt, karanaEndTime);
                        else
                            pKEnding[_cnt] = karanaEndTime;
                    }
                    else
                    {
                        pKEnding.Add(_cnt, 0);
                    }

                    // moonRasi wrapped at 12, times 30, is the Moon's next sign boundary; moonRasi
                    // 4 gives 120 degrees. As with karana, only the first ending is checked.
                    target = Astronomy.Modulo(moonRasi, 12);
                    endTime = CalculateTransit(rasiEndTime, target * 30, (int)Body.Nakshatra, (int)Directions.ANY_DIRECTION);
                    rasiEndTime = BdltoDou(ref endTime);

                    Int32 cntR = (Int32)(moonRasi - 1);

                    pRashi.Add(_cnt, cntR);
                    if (endTime < nextSunRiseTime)
                    {
                        AscdeltoDou(ref rasiEndTime);
                        pREnding.Add(_cnt, rasiEndTime);
                    }
                    else
                    {
                        pREnding.Add(_cnt, 0);
                    }
                    piday = astro.AddDays(piday, 1);

                    // The next day's first row follows the larger of _cnt and _init, so the
                    // returned _cnt is one past the last row used.
                    if (_init > _cnt) _cnt = _init;

                    _cnt = _cnt + 1;
                }

                GlobalFunction.OptCalculationMode = prevMode;
            }
            catch (Exception)
            {
            }
            return _cnt;
        }
    }

}

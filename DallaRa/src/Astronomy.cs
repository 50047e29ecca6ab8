/*
 * Computes positions, the ascendant, retrograde flags and combustion states for the chart held in
 * GlobalFunction.ActiveSet. CalculatePlanets drives the work: it loads the location into the
 * shared EphemerisInput, derives local time, the day number and the ayanamsa, then fetches all 13
 * positions through either the Swiss Ephemeris wrapper or SunCalc, as ModernCalculationFlag
 * selects. From those positions it then derives signs, nakshatras, lords, retrogression and
 * combustion. The Swiss calls add GlobalFunction.DayOffset to the day number, and most helpers
 * return 0 when aor or aos is set or an exception is caught. FirstAproxDayNum and NextRiseSet
 * share per-planet state arrays, so their calls form a sequence that steps from one visibility
 * event to the next.
 */
using System;

namespace DallaRa
{
    public partial class Astronomy
    {
        /// <summary>
        /// Degree and radian conversion factors used by every spherical formula below.
        /// </summary>
        private const double DegToRad = 0.0174532925199433;
        private const double RadToDeg = 57.2957795130824;

        public Astronomy()
        {
        }

        /// <summary>
        /// Copies the active chart's longitude and latitude (degrees, minutes, seconds and
        /// direction) into EphemerisInput, and picks the first time-scale name and the first
        /// house-system letter. CalculatePlanets calls it first because every swisseph call below
        /// reads EphemerisInput by ref. An exception partway through is swallowed, which leaves the
        /// fields set before it in place.
        /// </summary>
        public void InitializePlanetDegreeVariables()
        {
            try
            {
                GlobalFunction.EphemerisInput.lon_deg = GlobalFunction.ActiveSet.Longitude.Deg;
                GlobalFunction.EphemerisInput.lon_min = GlobalFunction.ActiveSet.Longitude.Min;
                GlobalFunction.EphemerisInput.lon_sec = GlobalFunction.ActiveSet.Longitude.Sec;
                GlobalFunction.EphemerisInput.lat_deg = GlobalFunction.ActiveSet.Latitude.Deg;
                GlobalFunction.EphemerisInput.lat_min = GlobalFunction.ActiveSet.Latitude.Min;
                GlobalFunction.EphemerisInput.lat_sec = GlobalFunction.ActiveSet.Latitude.Sec;

                GlobalFunction.EphemerisInput.ephe = EPHE_PATH_OFFSET;
                GlobalFunction.EphemerisInput.plansel = PLANSEL_OFFSET;
                GlobalFunction.EphemerisInput.ctr = CTR_OFFSET;
                GlobalFunction.EphemerisInput.etut = GlobalFunction.TimeScaleNames[0];
                GlobalFunction.EphemerisInput.lon_e_w = GlobalFunction.ActiveSet.Longitude.Direction.ToString();
                GlobalFunction.EphemerisInput.lat_n_s = GlobalFunction.ActiveSet.Latitude.Direction.ToString();
                GlobalFunction.EphemerisInput.hsysname = GlobalFunction.HouseSystemLetters[0];
            }
            catch (Exception)
            {
            }
        }

        short calcMode;
        internal double siderealOffset;
        internal double[] planetValues = new double[13];
        string statusText = String.Empty;
        bool useDefaultLatitude = true;
        /// <summary>
        /// Per-planet toggle indexed 0 to 12; each NextRiseSet call flips it, and FirstAproxDayNum
        /// clears it.
        /// </summary>
        public bool[] RiseSet = new bool[13];
        /// <summary>
        /// Stays false until NextRiseSet has run once for the planet; while false, NextRiseSet
        /// solves from the given day rather than jumping ahead.
        /// </summary>
        private bool[] riseSetStarted = new bool[13];
        /// <summary>
        /// Used only for planets 4 and 6. FirstAproxDayNum sets it on its first pass, and
        /// NextRiseSet flips it after each event in which RiseSet was false.
        /// </summary>
        internal bool[] oppositionPhase = new bool[13];
        /// <summary>
        /// Target arc per planet for the NextRiseSet solver. Entry 0 stands in for planet 4 while
        /// planet 4 is in its opposition phase, and entries 3 to 7 equal the arc limits tested in
        /// IsCombust.
        /// </summary>
        private double[] visibilityArc = new double[] { 11, 6, 12, 14, 10, 8.5, 6, 12, 15, 15, 15, 15, 15 };
        /// <summary>
        /// The three statics are set by InitCombust and read by the horizon formulas, so
        /// InitCombust must run before any combustion calculation.
        /// </summary>
        internal static double combustLongitude = 0;
        internal static double combustLatitude = 0;
        internal static double combustZone = 0;
        private double workValue1;
        private double workValue2;
        private double workValue3;
        private double workValue4;
        private double workValue5;
        private double workValue6;
        /// <summary>
        /// Index 0 is a placeholder so months index 1 to 12; February is fixed at 28 days.
        /// </summary>
        internal int[] daysInMonth = new int[] { 0, 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        /// <summary>
        /// Returns the longitude of planet Plno at day tjd_ut. The result is 0 unless IModeRunTest
        /// holds the value CalculatePlanets sets on its normal path, and also 0 when aor or aos is
        /// set or an exception is caught. With a custom ayanamsa, the standard ayanamsa plus
        /// nutation is added and the custom value subtracted; the sum is not reduced modulo 360.
        /// </summary>
        public double CalcDegree(byte Plno, double tjd_ut)
        {
            double ShortPlNo = 0;
            if (GlobalFunction.IModeRunTest != 18081965)
            {
                return 0;
            }

            try
            {
                if (GlobalFunction.aor || GlobalFunction.aos)
                {
                    return 0;
                }

                if (GlobalFunction.ModernCalculationFlag == 0)
                {
                    ShortPlNo = GlobalFunction.SwissEph.swisseph(tjd_ut + GlobalFunction.DayOffset, Plno, 3, ref GlobalFunction.EphemerisInput);
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        // Example: a Swiss result of 100, ayanamsa 24, nutation 0.004 and custom
                        // value 23.5 give 100 + 24 + 0.004 − 23.5 = 100.504.
                        ShortPlNo = ShortPlNo + CalcAyanamsa(tjd_ut) + CalcNutation(tjd_ut) - CalcCustomAyanamsa(tjd_ut, GlobalFunction.OptAyanamsaIndex);
                    }
                }
                else
                {
                    double Ahargan = GlobalFunction.SunCalc.GetAhargan(tjd_ut);
                    ShortPlNo = GlobalFunction.SunCalc.CalPlanetDegree(Ahargan, Plno);
                }
            }
            catch (Exception)
            {
            }
            return ShortPlNo;
        }
        /// <summary>
        /// Follows the same steps as CalcDegree line for line, including the IModeRunTest guard, so
        /// a change to one normally belongs in both.
        /// </summary>
        public double CalcDegreePanchang(byte Plno, double tjd_ut)
        {
            double ShortPlNo = 0;
            if (GlobalFunction.IModeRunTest != 18081965)
            {
                return 0;
            }

            try
            {
                if (GlobalFunction.aor || GlobalFunction.aos)
                {
                    return 0;
                }

                if (GlobalFunction.ModernCalculationFlag == 0)
                {
                    ShortPlNo = GlobalFunction.SwissEph.swisseph(tjd_ut + GlobalFunction.DayOffset, Plno, 3, ref GlobalFunction.EphemerisInput);
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        ShortPlNo = ShortPlNo + CalcAyanamsa(tjd_ut) + CalcNutation(tjd_ut) - CalcCustomAyanamsa(tjd_ut, GlobalFunction.OptAyanamsaIndex);
                    }
                }
                else
                {
                    double Ahargan = GlobalFunction.SunCalc.GetAhargan(tjd_ut);
                    ShortPlNo = GlobalFunction.SunCalc.CalPlanetDegree(Ahargan, Plno);
                }
            }
            catch (Exception)
            {
            }
            return ShortPlNo;
        }
        /// <summary>
        /// Uses ephemeris mode 2, with no ayanamsa adjustment and no SunCalc branch.
        /// FirstAproxDayNum calls it for both the Sun and the planet.
        /// </summary>
        internal double PlanetLongitude(byte d, double n)
        {
            double x = 0.0;
            try
            {
                if (GlobalFunction.aor || GlobalFunction.aos)
                {
                    return 0;
                }
                x = GlobalFunction.SwissEph.swisseph(n + GlobalFunction.DayOffset, d, 2, ref GlobalFunction.EphemerisInput);
            }
            catch (Exception)
            {
            }
            return x;
        }
        /// <summary>
        /// Replaces x with the mode-3 array from swissephOther; CalculatePlanets reads element 1 as
        /// latitude, 2 as distance and 3 as speed. In SunCalc mode only x[0] is overwritten, so
        /// latitude, distance and speed still come from the Swiss call. On the aor/aos path x is
        /// left untouched.
        /// </summary>
        internal double PlanetPosition(byte d, double n, ref double[] x)
        {
            try
            {
                if (GlobalFunction.aor || GlobalFunction.aos)
                {
                    return 0;
                }

                x = GlobalFunction.SwissEph.swissephOther(n + GlobalFunction.DayOffset, d, 3, ref GlobalFunction.EphemerisInput);
                if (GlobalFunction.ModernCalculationFlag == 1)
                {
                    double Ahargan = GlobalFunction.SunCalc.GetAhargan(n);
                    x[0] = GlobalFunction.SunCalc.CalPlanetDegree(Ahargan, d);
                }
            }
            catch (Exception)
            {
            }
            return x[0];
        }

        /// <summary>
        /// Same as PlanetPosition but uses mode 0 and has no SunCalc override. CombustStatus reads
        /// degree from element 0, latitude from 1 and speed from 3.
        /// </summary>
        internal double PlanetPositionRaw(byte d, double n, ref double[] x)
        {
            try
            {
                if (GlobalFunction.aor || GlobalFunction.aos)
                {
                    return 0;
                }
                x = GlobalFunction.SwissEph.swissephOther(n + GlobalFunction.DayOffset, d, 0, ref GlobalFunction.EphemerisInput);
            }
            catch (Exception)
            {
            }
            return x[0];
        }

        /// <summary>
        /// Returns element 0 of the mode-0 swissephOther result for the planet, with DayOffset
        /// applied.
        /// </summary>
        public double CalcDegSayan(byte Plno, double tjd_ut)
        {
            double[] position = null;
            try
            {
                if (GlobalFunction.aor || GlobalFunction.aos)
                {
                    return 0;
                }
                position = GlobalFunction.SwissEph.swissephOther(tjd_ut + GlobalFunction.DayOffset, Plno, 0, ref GlobalFunction.EphemerisInput);
            }
            catch (Exception)
            {
            }
            return position[0];
        }

        /// <summary>
        /// On the Swiss path, swe_houses_ex fills ActiveSet.Cusp and the local array, and element 0
        /// is returned as the ascendant. On the SunCalc path only element 0 is set. In both cases
        /// the cusps are then saved through House_KP, using KPNo when gPackageType is 6 and 0
        /// otherwise.
        /// </summary>
        internal double CalcAscendant(double d)
        {
            double[] Speed = new double[10];
            try
            {
                if (GlobalFunction.aor || GlobalFunction.aos)
                {
                    return 0;
                }
                if (GlobalFunction.ModernCalculationFlag == 0)
                {
                    GlobalFunction.SwissEph.swe_houses_ex(ref GlobalFunction.EphemerisInput, d + GlobalFunction.DayOffset, FixedVariables.PSZHOUSE, ref GlobalFunction.ActiveSet.Cusp, ref Speed, 3);
                }
                else
                {
                    Speed[0] = GlobalFunction.SunCalc.CalcAscendant(d);
                }
                if (GlobalFunction.gPackageType == 6)
                {
                    new House_KP().SaveCusps((short)GlobalFunction.ActiveSet.KPNo);
                }
                else
                {
                    new House_KP().SaveCusps((short)0);
                }
            }
            catch (Exception)
            {
            }
            return Speed[0];
        }
        /// <summary>
        /// On the Swiss path, values above 180 are folded into the negative range (359.5 becomes
        /// −0.5). The SunCalc path converts its result from the ahargan. A caught exception returns
        /// 0.
        /// </summary>
        internal double CalcAyanamsa(double d)
        {
            try
            {
                double asc = 0;
                if (GlobalFunction.aor || GlobalFunction.aos)
                {
                    return 0;
                }
                if (GlobalFunction.ModernCalculationFlag == 0)
                {
                    asc = GlobalFunction.SwissEph.GetAyanamsa(1, d + GlobalFunction.DayOffset);
                    if (asc > 180)
                        asc = asc - 360;
                }
                else
                {
                    double Ahargan = GlobalFunction.SunCalc.GetAhargan(d);
                    asc = Convert.ToDouble(GlobalFunction.SunCalc.AyanamsaAtAhargan(Ahargan));
                }
                return asc;
            }
            catch (Exception)
            {
            }
            return 0;
        }
        /// <summary>
        /// Example of the linear formula: 100 days after the epoch, with a rate of 0.0000382 and a
        /// base of 23.8, gives 23.8 + 0.00382 = 23.80382. An n with no matching triple raises an
        /// index error, which is caught, and 0 is returned.
        /// </summary>
        internal double CalcCustomAyanamsa(double d, byte n)
        {
            double ykVal = 0;
            try
            {
                // AyanamsaEpochs holds year, month, day triples, one per custom ayanamsa, so n indexes a
                // triple and the matching AyanamsaDailyRates and AyanamsaEpochValues entries.
                DtType[] YkArr = new DtType[GlobalFunction.AyanamsaEpochs.Length / 3];

                for (byte i = 0; i < GlobalFunction.AyanamsaEpochs.Length / 3; i++)
                {
                    YkArr[i].Year = GlobalFunction.AyanamsaEpochs[(i * 3) + 0];
                    YkArr[i].Month = GlobalFunction.AyanamsaEpochs[(i * 3) + 1];
                    YkArr[i].Day = GlobalFunction.AyanamsaEpochs[(i * 3) + 2];
                }

                // The value grows linearly from the nth reference date: days since that date times
                // the rate AyanamsaDailyRates[n], plus the base AyanamsaEpochValues[n].
                ykVal = (d - this.MidnightDayNum(YkArr[n])) * GlobalFunction.AyanamsaDailyRates[n] + GlobalFunction.AyanamsaEpochValues[n];
            }
            catch (Exception)
            {
            }
            return ykVal;
        }

        /// <summary>
        /// Unlike the other helpers it has no aor/aos check; a caught exception returns 0.
        /// </summary>
        internal double CalcNutation(double d)
        {
            double l = 0;
            try
            {
                l = GlobalFunction.SwissEph.GetNutation(d + GlobalFunction.DayOffset);
            }
            catch (Exception)
            {
            }
            return l;
        }

        /// <summary>
        /// Needs PlanetSpeed filled first, so CalculatePlanets calls it after the position loop.
        /// RetroDegree always receives a copy of the speeds. In Swiss mode Retro is 1 only for
        /// negative speed, so a speed of exactly 0 counts as direct; in SunCalc mode
        /// SunCalc.CalRetro decides the flag.
        /// </summary>
        internal void CalcRetrograde(double d)
        {
            try
            {
                byte n = 0;
                double[][] x = new double[3][];
                for (n = 0; n < 3; n++)
                {
                    x[n] = new double[13];
                }
                double Ahargan = GlobalFunction.SunCalc.GetAhargan(d);
                for (n = 0; n < 13; n++)
                {
                    GlobalFunction.ActiveSet.RetroDegree[n] = GlobalFunction.ActiveSet.PlanetSpeed[n];
                    if (GlobalFunction.ModernCalculationFlag == 0)
                    {
                        if (GlobalFunction.ActiveSet.RetroDegree[n] < 0)
                            GlobalFunction.ActiveSet.Retro[n] = 1;
                        else
                            GlobalFunction.ActiveSet.Retro[n] = 0;
                    }
                    else
                    {
                        GlobalFunction.ActiveSet.Retro[n] = GlobalFunction.SunCalc.CalRetro(Ahargan, n);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reduces the value to degrees within a 30° sign, then to minutes and rounded seconds,
        /// printed with no separator between degrees and minutes: 15.5 gives 1530'00". A negative
        /// input is formatted from its absolute value and prefixed with "(-)".
        /// </summary>
        internal string FormatDegree(double d)
        {
            double np, min, sec;
            string s = String.Empty;
            int sgn;
            if (d < 0)
            {
                d = -d;
                sgn = -1;
            }
            else
                sgn = 1;
            // Because the sign reduction happens before rounding, a carry can push degrees to 30
            // (29.99999 prints as 3000'00").
            d %= 30.0;
            np = Convert.ToInt32(Math.Floor(d));
            d -= np;
            d *= 60.0;
            min = Convert.ToInt32(Math.Floor(d));
            d -= min;
            d *= 60.0;
            sec = Math.Round(d);
            // Rounding can produce 60 seconds. Example: 45.9999 reduces to 15.9999, giving 15° 59'
            // 59.64", which rounds to 60 seconds; the carry makes the minutes 60, which carries
            // again to 16° 00' 00".
            if (sec > 59)
            {
                min++;
                if (min > 59)
                {
                    np++;
                    min -= 60.0;
                }
                sec -= 60.0;
            }
            s = string.Format("{0}{1:00}\'{2:00}\"", (int)np, (int)min, (int)sec);
            if (sgn < 0)
            {
                GlobalFunction.SwissEph.strpbrk(s, "-");
                s = @"(-)" + s;
            }
            return s;
        }

        /// <summary>
        /// Longitude and zone come from the values CalculatePlanets has just parsed.
        /// useDefaultLatitude starts true, so the fixed latitude applies unless that flag is set
        /// false.
        /// </summary>
        public void InitCombust()
        {
            combustLongitude = GlobalFunction.ActiveSet.dLongitude;
            combustZone = GlobalFunction.ActiveSet.dZone;
            combustLatitude = 23.183333333333334;
            if (useDefaultLatitude == false)
                combustLatitude = GlobalFunction.ActiveSet.dLatitude;
        }

        /// <summary>
        /// Moves DayNum toward a visibility event for planets 3 to 7 and 10 to 12; planets 0, 1, 2,
        /// 8 and 9 return the input unchanged. Each pass converts the angular excess over an offset
        /// into days and stops once a step is at most 1 day, or after 10 passes. It clears RiseSet
        /// and riseSetStarted so the next NextRiseSet call starts fresh. PlNo must be below 13
        /// because the arrays are indexed without a catch.
        /// </summary>
        public double FirstAproxDayNum(double DayNum, byte PlNo)
        {
            if (PlNo <= 2 || PlNo == 8 || PlNo == 9)
                return DayNum;

            // Both tables are indexed by planet number; fDA = periodDays × (angle − offset) / 360
            // turns an angle into a step in days.
            double[] periodDays = new double[] { 0, 0, 29.5, 780, 116, 399, 584, 378, 346, 346, 369, 367, 366 };
            double[] arcOffset = new double[] { 18, 2.3, 12, 23, 40, 10, 14.3, 13.2, 15, 15, 15, 15, 15 };

            double fRaSun = 0, fRaPl = 0, fTmp = 0, fDiff = 0, fDA = 0;
            int loopCount = 0;
            oppositionPhase[PlNo] = false;

            riseSetStarted[PlNo] = false;
            RiseSet[PlNo] = false;
            do
            {
                // fRaSun is the point opposite the Sun. Example: with the Sun at 10 and planet 3
                // at 200, fRaSun is 190 and fDiff is 10, so fDA = 780 × (10 − 23) / 360 ≈ −28.17
                // days.
                fRaSun = Modulo(this.PlanetLongitude(1, DayNum) + 180, 360);
                fRaPl = this.PlanetLongitude(PlNo, DayNum);
                fDiff = Modulo(fRaPl - fRaSun, 360);

                // Planets 4 and 6 choose a phase on the first pass, and fTmp keeps that pass's
                // offset for all later passes. Example for planet 4 with fDiff 30: it is in the
                // opposition phase, fTmp is 18 and fDiff becomes 150, so fDA = 116 × 132 / 360 ≈
                // 42.53 days.
                if (PlNo == 4 || PlNo == 6)
                {
                    // Later passes measure the remaining angle with the opposite sign, shifted by
                    // 180 in the opposition phase or by 360 when the value falls below −180.
                    if (loopCount > 0)
                    {
                        fDiff = -fDiff;
                        if (oppositionPhase[PlNo])
                            fDiff += 180;
                        else if (fDiff < -180)
                            fDiff += 360;
                    }
                    if (loopCount == 0)
                    {
                        if (fDiff < 180)
                        {
                            oppositionPhase[PlNo] = true;
                            fTmp = PlNo == 4 ? arcOffset[0] : arcOffset[1];
                            fDiff = 180 - fDiff;
                        }
                        else
                        {
                            oppositionPhase[PlNo] = false;
                            fDiff = 360 - fDiff;
                            fTmp = arcOffset[PlNo];
                        }
                    }
                    fDA = periodDays[PlNo] * (fDiff - fTmp) / 360;
                }
                else
                {
                    fDA = periodDays[PlNo] * (fDiff - arcOffset[PlNo]) / 360;
                }
                DayNum += fDA;
                loopCount++;
            } while (Math.Abs(fDA) > 1 && loopCount < 10);
            return DayNum;
        }

        /// <summary>
        /// Finds the day on which the CombustStatus arc reaches the planet's visibility arc. After
        /// the first call, the search first jumps ahead by fadp1 days when the previous event left
        /// RiseSet true, and by fadp2 days otherwise. It then flips RiseSet and refines the day
        /// with a secant iteration of at most 10 steps, stopping within 0.0001 of the target.
        /// </summary>
        public double NextRiseSet(double DayNum, byte PlNo)
        {
            double State = 0;
            double[] fadp1 = new double[13], fadp2 = new double[13], state2 = new double[13];
            double state1state2diff;
            double value1 = visibilityArc[PlNo];
            fadp1 = new double[] { 15, 10, 1, 90, 30, 30, 50, 30, 28, 28, 30, 30, 30 };
            fadp2 = new double[] { 30, 0, 28, 690, 35, 369, 260, 348, 318, 318, 340, 337, 336 };

            value1 = visibilityArc[PlNo];
            if (riseSetStarted[PlNo])
            {
                if (RiseSet[PlNo])
                {
                    // In the opposition phase, planet 4 uses entry 0 of both the jump and the arc
                    // tables, while planet 6 uses jump entry 1 but keeps its own arc.
                    if (PlNo == 4 && oppositionPhase[PlNo])
                    {
                        DayNum += fadp1[0];
                        value1 = visibilityArc[0];
                    }
                    else if (PlNo == 6 && oppositionPhase[PlNo])
                    {
                        DayNum += fadp1[1];
                    }
                    else
                    {
                        DayNum += fadp1[PlNo];
                    }
                }
                else
                {
                    if (PlNo == 4 || PlNo == 6)
                    {
                        // Planets 4 and 6 alternate between phases after each event reached with
                        // RiseSet false.
                        oppositionPhase[PlNo] = !oppositionPhase[PlNo];
                    }
                    if (PlNo == 4 && oppositionPhase[PlNo])
                    {
                        value1 = visibilityArc[0];
                        DayNum += fadp2[0];
                    }
                    else
                        DayNum += fadp2[PlNo];
                    // FirstAproxDayNum resets RiseSet[4] to false here, so the toggle below leaves
                    // it true.
                    if (PlNo == 4)
                        DayNum = this.FirstAproxDayNum(DayNum, PlNo);
                }
            }

            RiseSet[PlNo] = !RiseSet[PlNo];

            riseSetStarted[PlNo] = true;
            // The first slope comes from a one-day difference taken as State minus the next day's
            // value. Example: State 9, target 10 and next day 9.5 give a difference of −0.5, so
            // the step is (9 − 10) / −0.5 = 2 days.
            this.CombustStatus(DayNum, PlNo, ref State);
            this.CombustStatus(DayNum + 1, PlNo, ref state2[0]);
            state1state2diff = State - state2[0];
            double value2 = DayNum;
            for (int i = 0; (Math.Abs(State - value1) > 0.0001 && i < 10); i++)
            {
                DayNum += (State - value1) / state1state2diff;
                this.CombustStatus(DayNum, PlNo, ref state2[0]);
                // Later slopes use the last two sampled days, which makes each step a secant step.
                state1state2diff = (State - state2[0]) / (DayNum - value2);
                State = state2[0];
                value2 = DayNum;
            }
            return DayNum;
        }

        /// <summary>
        /// Recomputes Combust and plnZen for planets 1 to 12 from the stored chart, so it needs
        /// PlanetDegree, PlanetLat, PlanetSpeed, Dayan and Rlst already set, and InitCombust
        /// already run. Adding Dayan to each stored degree undoes the sidereal shift before the
        /// equatorial conversion, which uses a fixed obliquity of 23.439281. The Sun, at index 1,
        /// is never flagged, because IsCombust only tests planets 3 to 7.
        /// </summary>
        internal void CalcCombustionByZenith()
        {
            GlobalFunction.ActiveSet.Combust[0] = 0;
            GlobalFunction.ActiveSet.Combust[1] = 0;
            double degree = 0, lat = 0, Eps = 23.439281;

            double PlanetDec = 0, PlanetRA = 0, PlanetAzi = 0, PlanetArc = 0, SecTot = 0;
            double SunDec = 0, SunRA = 0, SunAzi = 0;
            lat = GlobalFunction.ActiveSet.PlanetLat[1];
            degree = GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan;

            SunDec = this.Declination(Eps, degree, lat);
            SunRA = this.RightAscension(Eps, degree, lat);
            SunAzi = this.Azimuth(combustLatitude, SunDec, SunRA);
            for (int PlNo = 1; PlNo < 13; PlNo++)
            {
                GlobalFunction.ActiveSet.Combust[PlNo] = 0;
                lat = GlobalFunction.ActiveSet.PlanetLat[PlNo];
                degree = GlobalFunction.ActiveSet.PlanetDegree[PlNo] + GlobalFunction.ActiveSet.Dayan;
                PlanetDec = this.Declination(Eps, degree, lat);
                PlanetRA = this.RightAscension(Eps, degree, lat);
                this.ZenithDistance(combustLatitude, PlanetDec, PlanetRA);
                PlanetAzi = this.Azimuth(combustLatitude, PlanetDec, PlanetRA);
                PlanetArc = this.HorizonArc(combustLatitude, PlanetDec, SunDec, PlanetRA, SunRA);
                SecTot = Math.Abs(PlanetArc);
                GlobalFunction.ActiveSet.Combust[PlNo] = this.IsCombust(PlNo, SecTot, GlobalFunction.ActiveSet.PlanetSpeed[PlNo], PlanetAzi, SunAzi);
                GlobalFunction.ActiveSet.plnZen[PlNo] = PlanetArc;
            }
        }

        /// <summary>
        /// Computes the same test as CalcCombustionByZenith for one planet on a given day, using
        /// fresh mode-0 positions for the Sun and the planet, with speed taken from element 3. It
        /// returns the 0/1 flag and passes the signed horizon arc back through Zenith.
        /// </summary>
        internal byte CombustStatus(double DayNum, byte PlNo, ref double Zenith)
        {
            byte returnValue = 0;
            double degree = 0, lat = 0, Eps = 23.439281;
            double SunDec = 0, SunRA = 0, SunAzi = 0;
            double PlanetDec = 0, PlanetRA = 0, PlanetAzi = 0, PlanetArc = 0, SecTot = 0;
            double[] fDist = new double[4];

            degree = this.PlanetPositionRaw(1, DayNum, ref fDist);
            lat = fDist[1];
            SunDec = this.Declination(Eps, degree, lat);
            SunRA = this.RightAscension(Eps, degree, lat);
            SunAzi = this.Azimuth(combustLatitude, SunDec, SunRA);

            degree = this.PlanetPositionRaw(PlNo, DayNum, ref fDist);
            lat = fDist[1];
            PlanetDec = this.Declination(Eps, degree, lat);
            PlanetRA = this.RightAscension(Eps, degree, lat);
            this.ZenithDistance(combustLatitude, PlanetDec, PlanetRA);
            PlanetAzi = this.Azimuth(combustLatitude, PlanetDec, PlanetRA);
            PlanetArc = this.HorizonArc(combustLatitude, PlanetDec, SunDec, PlanetRA, SunRA);
            SecTot = Math.Abs(PlanetArc);

            returnValue = this.IsCombust((int)PlNo, SecTot, fDist[3], PlanetAzi, SunAzi);
            Zenith = PlanetArc;
            return returnValue;
        }

        /// <summary>
        /// Ecliptic-to-equatorial conversion: sin δ = sin ε sin λ cos β + cos ε sin β. Example: λ =
        /// 90, β = 0 gives δ equal to the obliquity, 23.439281.
        /// </summary>
        internal double Declination(double eps, double longitude, double latitude)
        {
            return Math.Asin(Math.Sin(eps * DegToRad) * Math.Sin(longitude * DegToRad) * Math.Cos(latitude * DegToRad)
                + Math.Cos(eps * DegToRad) * Math.Sin(latitude * DegToRad)) * RadToDeg;
        }

        /// <summary>
        /// The arctangent alone only spans −90 to 90, so 180 is added when cos λ is negative and
        /// negative results are wrapped by 360. Example: λ = 120, β = 0 gives atan(0.9175 × −1.732)
        /// ≈ −57.82, which becomes 122.18.
        /// </summary>
        internal double RightAscension(double eps, double longitude, double latitude)
        {
            double ra = Math.Atan((Math.Cos(eps * DegToRad) * Math.Sin(longitude * DegToRad) * Math.Cos(latitude * DegToRad)
                - Math.Sin(eps * DegToRad) * Math.Sin(latitude * DegToRad))
                / (Math.Cos(longitude * DegToRad) * Math.Cos(latitude * DegToRad))) * RadToDeg;
            if (Math.Cos(longitude * DegToRad) < 0)
                ra = 180 + ra;
            if (ra < 0)
                ra = 360 + ra;
            return ra;
        }

        /// <summary>
        /// The hour angle is local sidereal time (Rlst hours × 15) minus right ascension plus
        /// combustLongitude, reduced to 0 to 360. Then cos z = sin φ sin δ + cos φ cos δ cos H.
        /// </summary>
        internal double ZenithDistance(double latitude, double declination, double rightAscension)
        {
            double hourAngle = Modulo(GlobalFunction.ActiveSet.Rlst * 15 - rightAscension + combustLongitude, 360);
            return Math.Acos(Math.Sin(latitude * DegToRad) * Math.Sin(declination * DegToRad)
                + Math.Cos(latitude * DegToRad) * Math.Cos(declination * DegToRad) * Math.Cos(hourAngle * DegToRad)) * RadToDeg;
        }

        /// <summary>
        /// Uses tan A = sin H / (cos H sin φ − tan δ cos φ). It adds 180 when the denominator is
        /// negative to recover the quadrant, then wraps negatives into 0 to 360. The Sun and the
        /// planet use the same convention, so only their difference matters in IsCombust.
        /// </summary>
        internal double Azimuth(double latitude, double declination, double rightAscension)
        {
            double hourAngle = Modulo(GlobalFunction.ActiveSet.Rlst * 15 - rightAscension + combustLongitude, 360);
            double numerator = Math.Sin(hourAngle * DegToRad);
            double denominator = Math.Cos(hourAngle * DegToRad) * Math.Sin(latitude * DegToRad)
                - Math.Tan(declination * DegToRad) * Math.Cos(latitude * DegToRad);
            double azimuth = Math.Atan(numerator / denominator) * RadToDeg;
            if (denominator < 0)
                azimuth += 180;
            if (azimuth < 0)
                azimuth += 360;
            return azimuth;
        }

        /// <summary>
        /// acos(−tan φ tan δ) is the planet's half day-arc, and the right-ascension gap folded to
        /// at most 180 is added to it. The Sun's zenith distance at that hour angle, minus 90, is
        /// returned, which is positive when the Sun is below the horizon. When |tan φ tan δ|
        /// exceeds 1 the arc is NaN, and every comparison in IsCombust then fails, giving 0.
        /// </summary>
        internal double HorizonArc(double latitude, double declination, double sunDeclination, double rightAscension, double sunRightAscension)
        {
            double arc = Math.Acos(-Math.Tan(latitude * DegToRad) * Math.Tan(declination * DegToRad)) * RadToDeg;
            double raDiff = Math.Abs(rightAscension - sunRightAscension);
            if (raDiff > 180)
                raDiff = 360 - raDiff;
            arc += raDiff;
            double sunZenith = Math.Acos(Math.Sin(latitude * DegToRad) * Math.Sin(sunDeclination * DegToRad)
                + Math.Cos(latitude * DegToRad) * Math.Cos(sunDeclination * DegToRad) * Math.Cos(arc * DegToRad)) * RadToDeg;
            return sunZenith - 90;
        }

        /// <summary>
        /// Shorter arc between two stored chart degrees, in the range 0 to 180. Example: 350 and 10
        /// give Modulo(−340, 360) = 20.
        /// </summary>
        internal double Separation(int fromPlanet, int toPlanet)
        {
            double distance = Modulo(GlobalFunction.ActiveSet.PlanetDegree[toPlanet] - GlobalFunction.ActiveSet.PlanetDegree[fromPlanet], 360);
            if (distance > 180)
                distance = 360 - distance;
            return distance;
        }

        /// <summary>
        /// Returns 1 only when the planet's azimuth lies within 60 of the Sun's (a difference of
        /// 330 passes), its separation from the Sun is under 20, and its arc is below that planet's
        /// limit: 14 for planet 3, 10 for planet 4 (11 when its speed is negative), 8.5 for planet
        /// 5, 6 for planet 6 and 12 for planet 7. Every other planet number gives 0.
        /// </summary>
        internal byte IsCombust(int PlNo, double Arc, double Speed, double PlanetAzi, double SunAzi)
        {
            byte result = 0;
            double aziDiff = Modulo(PlanetAzi - SunAzi, 360);
            if (aziDiff < 60 || aziDiff > 300)
            {
                if (this.Separation(1, PlNo) < 20)
                {
                    if (PlNo == 3)
                    {
                        if (Arc < 14)
                            result = 1;
                    }
                    else if (PlNo == 4)
                    {
                        if (Arc < 10)
                            result = 1;
                        if (Arc < 11 && Speed < 0)
                            result = 1;
                    }
                    else if (PlNo == 5)
                    {
                        if (Arc < 8.5)
                            result = 1;
                    }
                    else if (PlNo == 6)
                    {
                        if (Arc < 6)
                            result = 1;
                    }
                    else if (PlNo == 7 && Arc < 12)
                    {
                        result = 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the whole chart in order: location and time, ayanamsa, combustion setup,
        /// positions, signs and lords, then retrogression and combustion. PlanetDegreeCalcFlag is
        /// set only if every step finishes without an exception.
        /// </summary>
        private void CalculatePlanets()
        {
            InitializePlanetDegreeVariables();
            int PlNo;
            double hour, minute, second;
            double[] position = new double[4];
            Util util = new Util();
            // When the Util comparison matches, IModeRunTest takes a different value and nothing
            // is calculated, so CalcDegree and CalcDegreePanchang then return 0.
            if (util.bkq() == q.ahw(340676836))
            {
                GlobalFunction.IModeRunTest = 13121956;
                return;
            }
            GlobalFunction.IModeRunTest = 18081965;
            try
            {
                if (GlobalFunction.aor || GlobalFunction.aos)
                {
                    return;
                }
                // Lmt1 keeps 12964 − 2000 = 10964; Lmt is recomputed below.
                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
                GlobalFunction.ActiveSet.dZone = GlobalFunction.ActiveSet.Zone.StrDeg();
                GlobalFunction.ActiveSet.dLongitude = GlobalFunction.ActiveSet.Longitude.StrDeg();
                // Example: zone 82.5, longitude 77.5 and TCor 0 give TotCor = −5 / 15 ≈ −0.333
                // hours.
                GlobalFunction.ActiveSet.TotCor = GlobalFunction.ActiveSet.TCor - (GlobalFunction.ActiveSet.dZone - GlobalFunction.ActiveSet.dLongitude) / 15;
                GlobalFunction.ActiveSet.dLatitude = GlobalFunction.ActiveSet.Latitude.StrDeg();

                hour = GlobalFunction.ActiveSet.TOB.Hour;
                minute = GlobalFunction.ActiveSet.TOB.Minute;
                second = GlobalFunction.ActiveSet.TOB.Second;
                // Local mean time in hours. Example: with 10:30:00, longitude 77.5 and zone 82.5,
                // the result is 10.5 − 0.333 ≈ 10.167.
                GlobalFunction.Lmt = hour + minute / 60 + second / 3600
                    + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15 + GlobalFunction.ActiveSet.TCor;
                GlobalFunction.ActiveSet.DayNum = Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

                // With a custom ayanamsa, Dayan holds the custom value alone; otherwise it holds
                // the standard ayanamsa plus nutation.
                if (GlobalFunction.OptAyanamsaIndex > 0)
                    GlobalFunction.ActiveSet.Dayan = this.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                else
                    GlobalFunction.ActiveSet.Dayan = CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + CalcNutation(GlobalFunction.ActiveSet.DayNum);

                InitCombust();

                for (PlNo = 0; PlNo < 13; PlNo++)
                {
                    if (PlNo == 0)
                    {
                        // the ascendant takes the place of planet 0
                        double ascAhead = this.CalcAscendant(GlobalFunction.ActiveSet.DayNum + 0.001);
                        // This call comes after the look-ahead call, so the cusps House_KP saves
                        // belong to DayNum itself.
                        GlobalFunction.ActiveSet.PlanetDegree[0] = this.CalcAscendant(GlobalFunction.ActiveSet.DayNum);
                        // Speed in degrees per day from a 0.001-day difference; Modulo keeps it
                        // positive across the 360 wrap. Example: 359.9 now and 0.26 ahead give
                        // 0.36 × 1000 = 360.
                        GlobalFunction.ActiveSet.PlanetSpeed[0] = Modulo(ascAhead - GlobalFunction.ActiveSet.PlanetDegree[0], 360) * 1000;
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        {
                            GlobalFunction.ActiveSet.PlanetDegree[0] = GlobalFunction.ActiveSet.PlanetDegree[0]
                                + CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + CalcNutation(GlobalFunction.ActiveSet.DayNum)
                                - this.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                        }
                        GlobalFunction.ActiveSet.PlanetDegree[0] = Modulo(GlobalFunction.ActiveSet.PlanetDegree[0], 360);
                        continue;
                    }

                    if (PlNo == 8 || PlNo == 9)
                    {
                        // Both 8 and 9 come from the node OptRahu selects, and 9 is placed 180
                        // from it; both also take latitude, distance and speed from that node's
                        // array.
                        byte node = GlobalFunction.OptRahu ? (byte)8 : (byte)9;
                        double nodeDegree = this.PlanetPosition(node, GlobalFunction.ActiveSet.DayNum, ref position);
                        if (PlNo == 8)
                            GlobalFunction.ActiveSet.PlanetDegree[PlNo] = nodeDegree;
                        else
                            GlobalFunction.ActiveSet.PlanetDegree[PlNo] = Modulo(nodeDegree - 180, 360);
                    }
                    else
                    {
                        GlobalFunction.ActiveSet.PlanetDegree[PlNo] = this.PlanetPosition((byte)PlNo, GlobalFunction.ActiveSet.DayNum, ref position);
                    }
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        GlobalFunction.ActiveSet.PlanetDegree[PlNo] = GlobalFunction.ActiveSet.PlanetDegree[PlNo]
                            + CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + CalcNutation(GlobalFunction.ActiveSet.DayNum)
                            - this.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                    }
                    GlobalFunction.ActiveSet.PlanetDegree[PlNo] = Modulo(GlobalFunction.ActiveSet.PlanetDegree[PlNo], 360);
                    GlobalFunction.ActiveSet.PlanetLat[PlNo] = position[1];
                    GlobalFunction.ActiveSet.PlanetDistance[PlNo] = position[2];
                    GlobalFunction.ActiveSet.PlanetSpeed[PlNo] = position[3];
                }

                GlobalFunction.ActiveSet.Rlst = CalcCustomAyanamsa((GlobalFunction.ActiveSet.DayNum + 1) / 365.2422 * 24 - 17.401211 + siderealOffset, 24);

                for (PlNo = 0; PlNo < 13; PlNo++)
                {
                    // Signs run 1 to 12 in 30° steps and nakshatras 1 to 27 in 13°20' steps.
                    // Example: 45° gives sign 2 and nakshatra floor(3.375) + 1 = 4.
                    GlobalFunction.ActiveSet.Rasi[PlNo] = (byte)(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[PlNo] / 30) + 1);
                    GlobalFunction.ActiveSet.Nakshatra[PlNo] = (byte)(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[PlNo] * 3 / 40) + 1);
                    this.KPLords(GlobalFunction.ActiveSet.PlanetDegree[PlNo], out GlobalFunction.ActiveSet.RasiLord[PlNo], out GlobalFunction.ActiveSet.NakshatraLord[PlNo],
                        out GlobalFunction.ActiveSet.SubLord[PlNo], out GlobalFunction.ActiveSet.SubSubLord[PlNo]);
                }

                CalcRetrograde(GlobalFunction.ActiveSet.DayNum);
                // Either combustion path relies on the positions, speeds and Rlst set above.
                if (GlobalFunction.OptCombustionMode == 0)
                    this.CalcCombustionByZenith();
                else
                    CalcCombustion();
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = true;
            }
            catch (Exception)
            {
            }
        }
    }
}

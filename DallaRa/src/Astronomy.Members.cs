using System;

namespace DallaRa
{
    /// <summary>
    /// Members of Astronomy that its pieces and callers use. Several are the
    /// short names under which callers reach the named methods of the other pieces (Lagna, Trues,
    /// Fn_*): those forward to the named method.
    /// Day numbers are days from 0h UT of 1 January 2000 (Julian day less 2451544.5), as Days gives.
    /// </summary>
    public partial class Astronomy
    {
        /// <summary>Month lengths of the year that SetYearMonthLengths was last given, by month 1..12.</summary>
        public int[] MonthLengths = new int[] { 0, 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        internal const string EPHE_PATH_OFFSET = "";
        internal const string PLANSEL_OFFSET = "0123456789mtABC";
        internal const string CTR_OFFSET = "0";

        internal double SiderealOffset
        {
            get { return siderealOffset; }
        }

        // ---- modulo and its other names ----
        /// <summary>a modulo b, in [0, b).</summary>
        public static double Modulo(double a, double b)
        {
            double r = a - Math.Floor(a / b) * b;
            return r >= b ? 0 : r;
        }

        public static double Amod(double a, double b) { return Modulo(a, b); }
        public static double amod(double a, double b) { return Modulo(a, b); }
        public static double mod(double a, double b) { return Modulo(a, b); }
        public static double MyMod(double a, double b) { return Modulo(a, b); }
        public static double ModDiv(double a, double b) { return Modulo(a, b); }

        /// <summary>The whole part (floor) of x.</summary>
        internal double WholePart(double x)
        {
            return Math.Floor(x);
        }

        // ---- lords ----
        private static readonly byte[] SignLords = { 0, 3, 6, 4, 2, 1, 4, 6, 3, 5, 7, 7, 5 };

        /// <summary>The lord (1 Sun .. 7 Saturn) of a sign 1..12.</summary>
        public static byte RLord(int Sign)
        {
            return SignLords[(int)Modulo(Sign - 1, 12) + 1];
        }

        /// <summary>Vimshottari order of the nakshatra lords and their years.</summary>
        private static readonly byte[] DashaLords = { 9, 6, 1, 2, 3, 8, 5, 7, 4 };
        private static readonly double[] DashaYears = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };

        /// <summary>The lord of the nakshatra whose place in the cycle of nine is N (1..9).</summary>
        public static byte nLord(int N)
        {
            return DashaLords[(int)Modulo(N - 1, 9)];
        }

        /// <summary>
        /// The KP lords of a longitude: of its sign, its nakshatra, its sub (the nakshatra shared
        /// among the nine lords by their years, from the nakshatra lord on) and its sub-sub.
        /// </summary>
        public void KPLords(double Degree, out byte RasiLord, out byte NakshatraLord, out byte SubLord, out byte SubSubLord)
        {
            double deg = Modulo(Degree, 360);
            RasiLord = RLord((int)Math.Floor(deg / 30) + 1);
            double span = 40.0 / 3.0;
            int nak = (int)Math.Floor(deg / span);
            int start = nak % 9;
            NakshatraLord = DashaLords[start];
            double rest = deg - nak * span;
            int sub = start;
            double subSpan = 0;
            for (int i = 0; i < 9; i++)
            {
                sub = (start + i) % 9;
                subSpan = span * DashaYears[sub] / 120.0;
                if (rest < subSpan || i == 8)
                    break;
                rest -= subSpan;
            }
            SubLord = DashaLords[sub];
            int subSub = sub;
            for (int i = 0; i < 9; i++)
            {
                subSub = (sub + i) % 9;
                double ss = subSpan * DashaYears[subSub] / 120.0;
                if (rest < ss || i == 8)
                    break;
                rest -= ss;
            }
            SubSubLord = DashaLords[subSub];
        }

        /// <summary>The KP lords of a longitude: sign, nakshatra and sub.</summary>
        public void KPLords(double Degree, out byte RasiLord, out byte NakshatraLord, out byte SubLord)
        {
            byte subSub;
            KPLords(Degree, out RasiLord, out NakshatraLord, out SubLord, out subSub);
        }

        // ---- ayanamsa names ----
        private const string AyanamsaChars = "LKZ";

        /// <summary>The index of an ayanamsa letter: L the built-in one (0), K, Z (none, sayana).</summary>
        public byte GetAyanamsaIndex(char AType)
        {
            int i = AyanamsaChars.IndexOf(char.ToUpper(AType));
            return (byte)(i < 0 ? 0 : i);
        }

        public static char GetAyanamsaChar(int Index)
        {
            return (Index >= 0 && Index < AyanamsaChars.Length) ? AyanamsaChars[Index] : AyanamsaChars[0];
        }

        // ---- the short names of the named methods ----
        /// <summary>The ascendant at a day number.</summary>
        public double Lagna(double DayNum) { return CalcAscendant(DayNum); }
        /// <summary>The built-in ayanamsa at a day number.</summary>
        public double Trues(double DayNum) { return CalcAyanamsa(DayNum); }
        /// <summary>The nutation in longitude at a day number.</summary>
        public double Nutation(double DayNum) { return CalcNutation(DayNum); }
        /// <summary>The ayanamsa of index n at a day number.</summary>
        public double Ayanamsa(double DayNum, byte n) { return CalcCustomAyanamsa(DayNum, n); }

        /// <summary>The retrograde state of each planet at the day of the last CombustAndRetroStatus call.</summary>
        public bool[] RetrogradeStates = new bool[13];

        /// <summary>The combustion state of a planet on a day (CombustStatus), its arc in Zenith; RetrogradeStates gets its retrograde state.</summary>
        public byte CombustAndRetroStatus(double DayNum, byte Planet, ref double Zenith)
        {
            double[] x = new double[4];
            PlanetPosition(Planet, DayNum, ref x);
            RetrogradeStates[Planet] = x[3] < 0;
            return CombustStatus(DayNum, Planet, ref Zenith);
        }

        /// <summary>The longitude of a planet on a day, and its speed.</summary>
        public double PlanetDegreeAndSpeed(byte Planet, double DayNum, ref double Speed)
        {
            double[] x = new double[4];
            double deg = PlanetPosition(Planet, DayNum, ref x);
            Speed = x[3];
            return deg;
        }

        /// <summary>The moon's and the sun's longitudes at a day number.</summary>
        public double moon1(double DayNum) { return CalcDegree(2, DayNum); }
        public double earth(double DayNum) { return CalcDegree(1, DayNum); }

        /// <summary>Moon rise on a date at the active set's place.</summary>
        public TmType MoonRise(DtType MyDate)
        {
            string rise = string.Empty, set = string.Empty;
            CalculateSunTimes(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, MyDate, ref rise, ref set);
            TmType t = new TmType();
            t.StrToTmType(rise);
            return t;
        }

        /// <summary>Positions with their signs, nakshatras, nakshatra lords, retrograde and combust flags.</summary>
        public double[] CalcPlnDegreeSayan(double DayNum, int geoFlag, ref byte[] PRasi, ref byte[] PNakshatra, ref byte[] PNakshatraLord, ref byte[] PRetro, ref byte[] PCombust)
        {
            return ComputePlanetAndHouseData(DayNum, geoFlag, ref PRasi, ref PNakshatra, ref PNakshatraLord, ref PRetro, ref PCombust);
        }

        public double GetSunAyanamsa(double DayNum) { return CalcAyanamsa(DayNum); }
        public double GetKPAyanamsa(double DayNum) { return CalcNutation(DayNum); }
        public double GetSunAyanamsa(double DayNum, byte n) { return CalcCustomAyanamsa(DayNum, n); }
        /// <summary>The sun's longitude at a day number.</summary>
        public double GetSunDegree(double DayNum) { return CalcDegree(1, DayNum); }

        /// <summary>Works out the ashtakavarga tables of the active set.</summary>
        public bool CalculateAshtakVarga() { return CalcAshtakVarga(); }

        // ---- the strength tables of the planet degree screen (LeoPlanetDegree) ----
        // CalculateChartStrengths fills the active set's SHAD rows (0..4 the place strengths,
        // 5 direction, 6..14 time, 15 motion, 16 natural, 17 aspect, 18 total, 19 in rupas,
        // 20 required, 21 ratio, 22 rank, 23 ishta, 24 kashta; columns 1..7 the planets) and
        // Bhava (the house strengths).

        /// <summary>The shadbala summary, eleven rows by planets 1..7 (column 0 = planet 1): place, direction, time, motion, natural, aspect, total, rupas, required, ratio, rank.</summary>
        public void CallShadBalCalc(out double[][] Rows)
        {
            CalculateChartStrengths();
            double[][] shad = GlobalFunction.ActiveSet.SHAD;
            int[][] parts = { new[] { 0, 1, 2, 3, 4 }, new[] { 5 }, new[] { 6, 7, 8, 9, 10, 11, 12, 13, 14 }, new[] { 15 }, new[] { 16 }, new[] { 17 },
                new[] { 18 }, new[] { 19 }, new[] { 20 }, new[] { 21 }, new[] { 22 } };
            Rows = new double[parts.Length][];
            for (int r = 0; r < parts.Length; r++)
            {
                Rows[r] = new double[7];
                for (int p = 1; p <= 7; p++)
                    foreach (int row in parts[r])
                        Rows[r][p - 1] += shad[row][p];
            }
        }

        // ---- varga bhedas and vimsopaka strength (the planet degree screen and the printed tables) ----
        // The four groupings of division charts, as rows of ActiveSet.ChartMatrix (BuildShodashCharts:
        // 0 D1, 1 D2, 2 D3, 3 D4, 4 D7, 5 D9, 6 D10, 7 D12, 8 D16, 9 D20, 10 D24, 11 D27, 12 D30, 13 D40,
        // 14 D45, 15 D60), with the shares of twenty each chart has in the vimsopaka strength.
        private static readonly int[][] VargaGroups =
        {
            new[] { 0, 1, 2, 5, 7, 12 },                                   // shad-varga
            new[] { 0, 1, 2, 4, 5, 7, 12 },                                // sapta-varga
            new[] { 0, 1, 2, 4, 5, 6, 7, 8, 12, 15 },                      // dasa-varga
            new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 } // shodasa-varga
        };
        private static readonly double[][] VargaShares =
        {
            new[] { 6, 2, 4, 5, 2, 1.0 },
            new[] { 5, 2, 3, 2.5, 4.5, 2, 1.0 },
            new[] { 3, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 5 },
            new[] { 3.5, 1, 1, 0.5, 0.5, 3, 0.5, 0.5, 2, 0.5, 0.5, 0.5, 1, 0.5, 0.5, 4 }
        };
        // The sign (1..12) in which planets 1..9 are exalted (Rahu in Taurus, Ketu in Scorpio).
        private static readonly byte[] ExaltationSign = { 0, 1, 2, 10, 6, 4, 12, 7, 2, 8 };
        // Points of a planet in the sign of a lord it holds as (five-fold, FriendFiveFold 0..4)
        // great enemy, enemy, neutral, friend, great friend; its own sign gives 20.
        private static readonly double[] DignityPoints = { 5, 7, 10, 15, 18 };

        private void BuildVargaTables()
        {
            BuildShodashCharts();
            BuildFriendshipTables();
        }

        /// <summary>For planets 1..9, the number of charts of grouping Group in which the planet is in its own or its exaltation sign.</summary>
        private int[] VargaBhedas(int Group)
        {
            SetClass set = GlobalFunction.ActiveSet;
            int[] count = new int[10];
            for (int p = 1; p <= 9; p++)
                foreach (int row in VargaGroups[Group])
                {
                    byte sign = set.ChartMatrix[row][p];
                    if (RLord(sign) == p || ExaltationSign[p] == sign)
                        count[p]++;
                }
            return count;
        }

        /// <summary>For planets 1..9, the vimsopaka strength (out of 20) in grouping Group.</summary>
        private double[] Vimsopaka(int Group)
        {
            SetClass set = GlobalFunction.ActiveSet;
            double[] strength = new double[10];
            for (int p = 1; p <= 9; p++)
                for (int v = 0; v < VargaGroups[Group].Length; v++)
                {
                    int lord = RLord(set.ChartMatrix[VargaGroups[Group][v]][p]);
                    double points = lord == p ? 20 : DignityPoints[Math.Max(0, Math.Min(4, set.FriendFiveFold[lord][p]))];
                    strength[p] += VargaShares[Group][v] * points / 20;
                }
            return strength;
        }

        /// <summary>The varga bheda counts of planets 1..9: shad-, sapta-, shodasa- and dasa-varga (the order the callers pass them).</summary>
        public void CallVargaBhedasCalc(ref int[] Shad, ref int[] Sapta, ref int[] Shodasa, ref int[] Dasa)
        {
            BuildVargaTables();
            Shad = VargaBhedas(0);
            Sapta = VargaBhedas(1);
            Dasa = VargaBhedas(2);
            Shodasa = VargaBhedas(3);
        }

        public void CallVargaBhedasCalc(ref short[] Shad, ref short[] Sapta, ref short[] Shodasa, ref short[] Dasa)
        {
            int[] a = null, b = null, c = null, d = null;
            CallVargaBhedasCalc(ref a, ref b, ref c, ref d);
            Shad = Array.ConvertAll(a, x => (short)x);
            Sapta = Array.ConvertAll(b, x => (short)x);
            Shodasa = Array.ConvertAll(c, x => (short)x);
            Dasa = Array.ConvertAll(d, x => (short)x);
        }

        /// <summary>The vimsopaka strengths of planets 1..9: sapta-, dasa-, shodasa- and shad-varga (the order the callers pass them).</summary>
        public void CallVimsopakaStrengthCalc(ref double[] Sapta, ref double[] Dasa, ref double[] Shodasa, ref double[] Shad)
        {
            BuildVargaTables();
            Shad = Vimsopaka(0);
            Sapta = Vimsopaka(1);
            Dasa = Vimsopaka(2);
            Shodasa = Vimsopaka(3);
        }

        public void CallVimsopakaStrengthCalc(ref float[] Sapta, ref float[] Dasa, ref float[] Shodasa, ref float[] Shad)
        {
            double[] a = null, b = null, c = null, d = null;
            CallVimsopakaStrengthCalc(ref a, ref b, ref c, ref d);
            Sapta = Array.ConvertAll(a, x => (float)x);
            Dasa = Array.ConvertAll(b, x => (float)x);
            Shodasa = Array.ConvertAll(c, x => (float)x);
            Shad = Array.ConvertAll(d, x => (float)x);
        }

        /// <summary>Ishta (row 0) and kashta (row 1) phala of planets 1..7 (column 0 = planet 1).</summary>
        public void CallIshtaKashtaCalc(ref double[][] Rows)
        {
            CalculateChartStrengths();
            double[][] shad = GlobalFunction.ActiveSet.SHAD;
            Rows = new double[2][];
            Rows[0] = new double[7];
            Rows[1] = new double[7];
            for (int p = 1; p <= 7; p++)
            {
                Rows[0][p - 1] = shad[23][p];
                Rows[1][p - 1] = shad[24][p];
            }
        }

        /// <summary>The house strengths, into the active set's Bhava rows (which the screen reads).</summary>
        public void CallBhavaBalaCalc()
        {
            CalculateChartStrengths();
        }

        /// <summary>
        /// The ashtakavarga tables into the active set (SarvAshtak, which the screen reads);
        /// StartSigns the sign (1..12) of each planet 0..12, Bindus each planet's row of SarvAshtak.
        /// </summary>
        /// <summary>
        /// The form the printed ashtakavarga tables call: StartSigns as above, PlanetOrder the
        /// contributor (row of PPOS/SarvAshtak) shown at each display position, in the engine's own
        /// order (the sources show no other).
        /// </summary>
        public void CallAshtakVargaCalc(out byte[] StartSigns, out byte[] PlanetOrder)
        {
            byte[][] bindus;
            CallAshtakVargaCalc(out StartSigns, out bindus);
            PlanetOrder = new byte[bindus.Length];
            for (int i = 0; i < PlanetOrder.Length; i++)
                PlanetOrder[i] = (byte)i;
        }

        public void CallAshtakVargaCalc(out byte[] StartSigns, out byte[][] Bindus)
        {
            CalcAshtakVarga();
            SetClass set = GlobalFunction.ActiveSet;
            StartSigns = new byte[set.Rasi.Length];
            Array.Copy(set.Rasi, StartSigns, set.Rasi.Length);
            Bindus = new byte[set.SarvAshtak.Length][];
            for (int p = 0; p < set.SarvAshtak.Length; p++)
                Bindus[p] = Array.ConvertAll(set.SarvAshtak[p], v => (byte)v);
        }

        // ---- dates and times ----
        /// <summary>
        /// The day number of a local date and clock time at the active set's place (zone dZone,
        /// time correction TCor).
        /// </summary>
        public double Days(DtType MyDate, TmType MyTime)
        {
            double year = MyDate.Year, month = MyDate.Month, day = MyDate.Day;
            double monthAdjust = Math.Floor((14.0 - month) / 12d);
            double dayNumber = day + Math.Floor(367.0 * (month + monthAdjust * 12.0 - 2.0) / 12.0) + Math.Floor(1461.0 * (year + 4800.0 - monthAdjust) / 4.0) - 32113.0;
            if (dayNumber > 2299170.0)
                dayNumber -= Math.Floor(3.0 * Math.Floor((year + 100.0 - monthAdjust) / 100.0) / 4.0) - 2.0;
            double hours = MyTime.Hour + MyTime.Minute / 60d + MyTime.Second / 3600d;
            return dayNumber + (hours - GlobalFunction.ActiveSet.dZone / 15d + GlobalFunction.ActiveSet.TCor) / 24d - 2451545.0;
        }

        /// <summary>The day number of the local midnight that begins a date.</summary>
        public double MidnightDayNum(DtType MyDate)
        {
            return Days(MyDate, new TmType());
        }

        /// <summary>
        /// The local clock hours on a date at which the ascendant leaves the sign Sign (1..12),
        /// found by halving from the hour in which it crosses the sign's end; -1 if it does not on that date.
        /// </summary>
        public double AscendantSignEndHours(DtType MyDate, ushort Sign)
        {
            double start = MidnightDayNum(MyDate);
            double end = Sign * 30.0;
            double prev = Modulo(CalcAscendant(start) - end + 180, 360);
            for (int h = 1; h <= 24; h++)
            {
                double t1 = start + h / 24d;
                double cur = Modulo(CalcAscendant(t1) - end + 180, 360);
                if (prev < 180 && cur >= 180 && cur - prev < 90)
                {
                    double lo = t1 - 1 / 24d, hi = t1;
                    for (int i = 0; i < 20; i++)
                    {
                        double mid = (lo + hi) / 2;
                        if (Modulo(CalcAscendant(mid) - end + 180, 360) < 180) lo = mid; else hi = mid;
                    }
                    return (hi - start) * 24d;
                }
                prev = cur;
            }
            return -1;
        }

        public DtType AddDays(DtType MyDate, int N)
        {
            DateTime d = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day).AddDays(N);
            DtType r = new DtType();
            r.Year = d.Year; r.Month = d.Month; r.Day = d.Day;
            return r;
        }

        /// <summary>Fills MonthLengths with the month lengths of a year, and gives the year's length in days.</summary>
        public int SetYearMonthLengths(int Year)
        {
            for (int m = 1; m <= 12; m++)
                MonthLengths[m] = DateTime.DaysInMonth(Year, m);
            return DateTime.IsLeapYear(Year) ? 366 : 365;
        }

        /// <summary>The rise/set state of each planet that NextRiseSet leaves (RiseSet, under the name Panchang reads).</summary>
        public bool[] nflagr { get { return RiseSet; } }

        /// <summary>The local clock hours (0..24) of a day number at the active set's zone.</summary>
        public double TimeNum(double DayNum)
        {
            double d = DayNum + GlobalFunction.ActiveSet.dZone / 360d;
            return (d - Math.Floor(d)) * 24d;
        }

        /// <summary>Ghatis (2.5 an hour) from the sunrise of the day to a date and time.</summary>
        public double TimeToGhati(DtType MyDate, TmType MyTime)
        {
            double d = Days(MyDate, MyTime);
            double sunrise = SunRise(d);
            if (sunrise > d)
                sunrise = SunRise(d - 1);
            return (d - sunrise) * 24d * 2.5;
        }

        // ---- the sun: low-precision apparent position ----
        private static void SunPosition(double DayNum, out double Declination, out double EquationOfTime)
        {
            double n = DayNum - 0.5;
            double L = Modulo(280.460 + 0.9856474 * n, 360);
            double g = (357.528 + 0.9856003 * n) * DegToRad;
            double lambda = (L + 1.915 * Math.Sin(g) + 0.020 * Math.Sin(2 * g)) * DegToRad;
            double eps = (23.439 - 0.0000004 * n) * DegToRad;
            double ra = Math.Atan2(Math.Cos(eps) * Math.Sin(lambda), Math.Cos(lambda)) * RadToDeg;
            Declination = Math.Asin(Math.Sin(eps) * Math.Sin(lambda)) * RadToDeg;
            double e = Modulo(L - ra + 180, 360) - 180;
            EquationOfTime = e / 15d;
        }

        /// <summary>The equation of time (hours) at a day number.</summary>
        public double EquTime(double DayNum)
        {
            double dec, eot;
            SunPosition(DayNum, out dec, out eot);
            return eot;
        }

        /// <summary>
        /// The day number of the sun's rise (Sign -1) or set (Sign 1) on the local date of a day
        /// number, at the active set's place; the upper limb on the horizon with refraction.
        /// </summary>
        private double SunRiseSet(double DayNum, int Sign)
        {
            double lat = GlobalFunction.ActiveSet.dLatitude * DegToRad;
            double lon = GlobalFunction.ActiveSet.dLongitude;
            double zone = GlobalFunction.ActiveSet.dZone;
            double localDay = Math.Floor(DayNum + zone / 360d);
            double t = localDay + 0.5 - lon / 360d;
            for (int i = 0; i < 4; i++)
            {
                double dec, eot;
                SunPosition(t, out dec, out eot);
                double transit = localDay + 0.5 - lon / 360d - eot / 24d;
                double cosH = (Math.Sin(-0.833 * DegToRad) - Math.Sin(lat) * Math.Sin(dec * DegToRad)) / (Math.Cos(lat) * Math.Cos(dec * DegToRad));
                cosH = Math.Max(-1, Math.Min(1, cosH));
                t = transit + Sign * Math.Acos(cosH) * RadToDeg / 360d;
            }
            return t;
        }

        public double SunRise(double DayNum)
        {
            return SunRiseSet(DayNum, -1);
        }

        public double SunSet(double DayNum)
        {
            return SunRiseSet(DayNum, 1);
        }

        /// <summary>
        /// The moon's rise and set on a date at a place, as text (the engine's CalculateSunTimes,
        /// which keeps its "none" value when the moon does not rise or set that day): Panchang.DailyPanchangDetails,
        /// its only caller, writes them as the Moonrise and Moonset rows and tests for that value;
        /// Panchang.WebAppPanchDetails and Panchang.AppPanchDetailsTable call the same step Amat and GetMDetailsinStr.
        /// </summary>
        public void SunRiseSet_Lalkitab(LatLongType Latitude, LatLongType Longitude, DtType MyDate, ref string RiseTime, ref string SetTime)
        {
            CalculateSunTimes(Latitude, Longitude, MyDate, ref RiseTime, ref SetTime);
        }

        public void Amat(LatLongType Latitude, LatLongType Longitude, DtType MyDate, ref string RiseTime, ref string SetTime) { CalculateSunTimes(Latitude, Longitude, MyDate, ref RiseTime, ref SetTime); }
        public void GetMDetailsinStr(LatLongType Latitude, LatLongType Longitude, DtType MyDate, ref string RiseTime, ref string SetTime) { CalculateSunTimes(Latitude, Longitude, MyDate, ref RiseTime, ref SetTime); }

        /// <summary>Combustion by distance from the sun: within each planet's orb (a smaller one when retrograde).</summary>
        internal void CalcCombustion()
        {
            double[] orb = { 0, 0, 12, 17, 14, 11, 10, 15, 0, 0, 0, 0, 0 };
            double[] orbRetro = { 0, 0, 12, 17, 12, 11, 8, 15, 0, 0, 0, 0, 0 };
            for (int p = 0; p < 13; p++)
            {
                double limit = GlobalFunction.ActiveSet.PlanetSpeed[p] < 0 ? orbRetro[p] : orb[p];
                GlobalFunction.ActiveSet.Combust[p] = (byte)(limit > 0 && Separation(1, p) < limit ? 1 : 0);
            }
        }
    }
}

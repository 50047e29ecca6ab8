using System;
using System.Collections;

namespace DallaRa
{
    /// <summary>
    /// The transit-table engine that the transit master (Transit_Master) and the panchang's kranti
    /// samya (Panchang.KrantiSamyaEclipseCalendar) call: the times at which the sun, the moon and the planets reach the
    /// next division of the zodiac, computed with the engine's own positions (Astronomy,
    /// Panchang.CalculateTransit). The values are those that the transit
    /// tables and their readers (AccessingBinaryFile, MuhurtaProcess, Panchang.MonthWise) hold:
    /// a "RasiNx" position is the packed sign/nakshatra position 0..35 (the zodiac cut at every
    /// sign and every nakshatra boundary, three parts to a sign), karan the half-tithi 0..59,
    /// yoga 0..26, navamsa 0..107, mah the lunar month 0..11 (+12 in an adhik month).
    /// Days are the engine's day numbers (Astronomy.Days), longitudes sidereal
    /// (CalcDegreePanchang).
    /// </summary>
    public class MuTransit
    {
        private readonly Astronomy ast = new Astronomy();
        private readonly Panchang pan = new Panchang();
        private bool combustReady;

        /// <summary>The day number of a local date and time.</summary>
        public double CalcDays(DtType MyDate, TmType MyTime)
        {
            return ast.Days(MyDate, MyTime);
        }

        /// <summary>
        /// The next time after Day at which the body of CalcType enters a new part: 1 sun, 2 moon
        /// (packed sign/nakshatra position), 8 sun, 9 moon (navamsa). Value is the part entered.
        /// </summary>
        public double NextSunMonRasiNx(double Day, ref byte Value, byte CalcType)
        {
            byte planet = (byte)(CalcType == 1 || CalcType == 8 ? 1 : 2);
            Func<double, int> part;
            if (CalcType >= 8)
                part = t => Navamsa(Longitude(planet, t));
            else
                part = t => RasiNx(Longitude(planet, t));
            double next = NextChange(part, Day, planet == 1 ? 0.5 : 0.05);
            Value = (byte)part(next);
            return next;
        }

        /// <summary>
        /// The next time after Day at which CalcType changes: 1 karan (Value, and Mah when a new
        /// month begins), 2 yoga (Value), 3 the lunar month (Mah; returns the next new moon).
        /// </summary>
        public double NextKaranYoga(double Day, ref byte Value, int CalcType, ref byte Mah)
        {
            if (CalcType == 3)
            {
                Mah = LunarMonth(Day);
                return pan.CalculateTransit(Day, 0, 3, 1);
            }
            Func<double, int> part;
            if (CalcType == 1)
                part = t => (int)Math.Floor(Astronomy.Modulo(Longitude(2, t) - Longitude(1, t), 360) / 6);
            else
                part = t => (int)Math.Floor(Astronomy.Modulo(Longitude(2, t) + Longitude(1, t), 360) / (40d / 3));
            double next = NextChange(part, Day, 0.05);
            Value = (byte)part(next);
            if (CalcType == 1 && Value == 0)
                Mah = LunarMonth(next + 0.01);
            return next;
        }

        /// <summary>The next time after Day at which the sun reaches a whole degree; SunDeg is that degree.</summary>
        public double NextSunDeg(double Day, ref short SunDeg)
        {
            Func<double, int> part = t => (int)Math.Floor(Longitude(1, t));
            double next = NextChange(part, Day, 0.25);
            SunDeg = (short)part(next);
            return next;
        }

        /// <summary>The time after Day at which the body Pno (1 sun, 2 moon, 3 moon less sun, 4 moon plus sun) reaches Degree.</summary>
        public double GetReqCalculateTransit(double Day, double Degree, short Pno, short Dir)
        {
            return pan.CalculateTransit(Day, Degree, Pno, Dir);
        }

        /// <summary>
        /// The planet's tropical declination and right ascension at Day (mean obliquity, as
        /// Astronomy.CallAscensionCalc), and the declination's change per day.
        /// </summary>
        public void GetDeclination_Ascension(double Day, byte Planet, ref double Declination, ref double Ascension, ref double DeclinationSpeed)
        {
            double lon = ast.CalcDegSayan(Planet, Day);
            double[] x = new double[6];
            ast.PlanetPosition(Planet, Day, ref x);
            double lat = x.Length > 1 ? x[1] : 0;
            Declination = ast.Declination(Obliquity, lon, lat);
            Ascension = ast.RightAscension(Obliquity, lon, lat);
            DeclinationSpeed = (ast.Declination(Obliquity, ast.CalcDegSayan(Planet, Day + 0.01), lat) - ast.Declination(Obliquity, ast.CalcDegSayan(Planet, Day - 0.01), lat)) / 0.02;
        }

        public void GetDeclination_Ascension(double Day, CelesType Planet, out double Declination, out double Ascension, out double DeclinationSpeed)
        {
            Declination = Ascension = DeclinationSpeed = 0;
            GetDeclination_Ascension(Day, (byte)Planet, ref Declination, ref Ascension, ref DeclinationSpeed);
        }

        /// <summary>
        /// The state of planets 3..7 at Day (longitude, speed, sign, packed position, the next
        /// change of position) and, for each, its next rising or setting; returns per planet
        /// whether it is visible (not combust) until then.
        /// </summary>
        public bool[] CallInitPlanet(double Day, ref double[] NextDate, ref double[] Speed, ref int[] Rasi, ref int[] Position, ref double[] Longitudes, ref double[] OldDegree, ref double[] RiseSetDates)
        {
            Size(ref NextDate); Size(ref Speed); Size(ref Longitudes); Size(ref OldDegree); Size(ref RiseSetDates);
            if (Rasi == null || Rasi.Length < 13) Rasi = new int[13];
            if (Position == null || Position.Length < 13) Position = new int[13];
            bool[] visible = new bool[13];
            if (!combustReady)
            {
                ast.InitCombust();
                combustReady = true;
            }
            for (byte planet = 3; planet <= 7; planet++)
            {
                SetPlanet(planet, Day, Speed, Rasi, Position, Longitudes, OldDegree);
                NextDate[planet] = NextChange(t => RasiNx(Longitude(planet, t)), Day, PlanetStep(planet));
                RiseSetDates[planet] = ast.NextRiseSet(ast.FirstAproxDayNum(Day, planet), planet);
                visible[planet] = !ast.nflagr[planet];
            }
            return visible;
        }

        /// <summary>Moves planet CalcType to its change of position at NextDate[CalcType] and finds the one after.</summary>
        public void GetNextPlnRasiNx(int CalcType, ref double[] NextDate, ref double[] Speed, ref int[] Rasi, ref int[] Position, ref double[] Longitudes, ref double[] OldDegree)
        {
            byte planet = (byte)CalcType;
            double day = NextDate[planet];
            SetPlanet(planet, day, Speed, Rasi, Position, Longitudes, OldDegree);
            NextDate[planet] = NextChange(t => RasiNx(Longitude(planet, t)), day, PlanetStep(planet));
        }

        /// <summary>The planet's rising or setting after the one just reached; Flags[Planet] takes the state it leaves.</summary>
        public double CallNextRiseSet(double Day, int Planet, ref bool[] Flags)
        {
            Flags[Planet] = ast.nflagr[Planet];
            return ast.NextRiseSet(Day, (byte)Planet);
        }

        /// <summary>
        /// The spans from Day on during which planet CalcType stays in Leo (its stays there,
        /// broken by retrograde motion, within one pass): Starts and Ends keyed 0..n-1; First and
        /// Last the first start and last end; RasiNo the sign (4, Leo, counted from 0).
        /// </summary>
        public void GetInitPlnRasi(double Day, int CalcType, ref Hashtable Starts, ref Hashtable Ends, ref double First, ref double Last, ref byte RasiNo)
        {
            byte planet = (byte)CalcType;
            RasiNo = 4;
            Starts = new Hashtable();
            Ends = new Hashtable();
            double step = PlanetStep(planet);
            Func<double, int> inSign = t => (int)Math.Floor(Longitude(planet, t) / 30) == 4 ? 1 : 0;
            double t0 = Day;
            double limit = Day + 4500;
            while (t0 < limit)
            {
                double start = inSign(t0) == 1 ? t0 : NextChange(inSign, t0, step, limit - t0);
                if (inSign(start) != 1)
                    break;
                double end = NextChange(inSign, start, step, 4500);
                Starts.Add(Starts.Count, start);
                Ends.Add(Ends.Count, end);
                // A retrograde return into the sign comes within a year of leaving it.
                t0 = end;
                limit = end + 400;
            }
            if (Starts.Count > 0)
            {
                First = Convert.ToDouble(Starts[0]);
                Last = Convert.ToDouble(Ends[Ends.Count - 1]);
            }
        }

        private const double Obliquity = 23.439281;

        private double Longitude(byte Planet, double Day)
        {
            return Astronomy.Modulo(ast.CalcDegreePanchang(Planet, Day), 360);
        }

        /// <summary>The packed sign/nakshatra position (0..35) of a longitude.</summary>
        internal static int RasiNx(double Longitude)
        {
            int rasi = (int)Math.Floor(Longitude / 30) % 12;
            int nakshatra = (int)Math.Floor(Longitude * 3 / 40) % 27;
            return nakshatra + rasi - rasi / 4;
        }

        private static int Navamsa(double Longitude)
        {
            return (int)Math.Floor(Longitude * 3 / 10) % 108;
        }

        /// <summary>The lunar month at Day: the sign after the sun's at the last new moon; +12 when the sun stays in that sign until the next new moon (adhik).</summary>
        private byte LunarMonth(double Day)
        {
            double elongation = Astronomy.Modulo(Longitude(2, Day) - Longitude(1, Day), 360);
            double newMoon = pan.CalculateTransit(Day - elongation / 12.19 - 2, 0, 3, 1);
            if (newMoon > Day)
                newMoon = pan.CalculateTransit(newMoon - 31, 0, 3, 1);
            double nextNewMoon = pan.CalculateTransit(newMoon + 2, 0, 3, 1);
            int sign = (int)Math.Floor(Longitude(1, newMoon + 0.001) / 30);
            int nextSign = (int)Math.Floor(Longitude(1, nextNewMoon + 0.001) / 30);
            return (byte)((sign + 1) % 12 + (sign == nextSign ? 12 : 0));
        }

        private void SetPlanet(byte Planet, double Day, double[] Speed, int[] Rasi, int[] Position, double[] Longitudes, double[] OldDegree)
        {
            OldDegree[Planet] = Longitudes[Planet];
            // Just past the change, so that the position entered is read.
            double lon = Longitude(Planet, Day + 0.0001);
            Longitudes[Planet] = lon;
            Speed[Planet] = (Astronomy.Modulo(Longitude(Planet, Day + 0.5) - Longitude(Planet, Day - 0.5) + 180, 360) - 180);
            Rasi[Planet] = (int)Math.Floor(lon / 30);
            Position[Planet] = RasiNx(lon);
        }

        /// <summary>Steps short enough that a planet cannot enter and leave a part (or turn back) between two of them.</summary>
        private static double PlanetStep(byte Planet)
        {
            return Planet == 5 || Planet == 7 ? 2 : 1;
        }

        private static void Size(ref double[] Values)
        {
            if (Values == null || Values.Length < 13)
                Values = new double[13];
        }

        /// <summary>
        /// The first time after From at which Part changes: steps of Step days, then halving to
        /// a second; From itself when no change comes within Range days.
        /// </summary>
        private static double NextChange(Func<double, int> Part, double From, double Step, double Range = 5000)
        {
            int first = Part(From);
            double low = From, high = From + Step;
            while (Part(high) == first)
            {
                low = high;
                high += Step;
                if (high - From > Range)
                    return From;
            }
            while (high - low > 0.00001)
            {
                double mid = (low + high) / 2;
                if (Part(mid) == first)
                    low = mid;
                else
                    high = mid;
            }
            return high;
        }
    }

    /// <summary>The planet numbers under which Panchang.KrantiSamyaEclipseCalendar asks the engine for the sun's and moon's places.</summary>
    public static class SunType
    {
        public const byte Sun = 1;
        public const byte Moon = 2;
    }

    /// <summary>The bodies whose declination Panchang's kranti samya asks for (the planet numbers of the engine).</summary>
    public enum CelesType : byte
    {
        Sun = 1,
        Moon = 2
    }
}

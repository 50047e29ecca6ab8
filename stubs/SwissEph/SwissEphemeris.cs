// Stand-in for the ephemeris library that the DallaRa engine calls through GlobalFunction.SwissEph
// (swisseph, swissephOther, swe_houses_ex, swisseph_CalcSpeed,
// CalcPlanetDegreeRetro, GetAyanamsa, GetNutation, strpbrk). The library is not in the sources
// and no registry serves it. This replacement does the work with the engine's own planetary
// theory (SunCalculation): longitudes of planets 1..7 (sun to Saturn), the ascending node (Rahu)
// for both node bodies 8 and 9 (mean and true), speeds by a difference over one day; the ascendant
// from the sidereal time, and equal houses from it; the outer planets 10..12 give 0, and
// latitude and distance are not computed. Places are sidereal for flag 3 and tropical (the ayanamsa added back) for
// the other flags, as the engine asks for them. Compiled into DallaRa.
using PlanetDegreeCalc;

namespace DallaRa
{
    internal class SwissEphemeris
    {
        private readonly SunCalculation calc = new SunCalculation();

        private double DayNum(double tjd_ut)
        {
            return tjd_ut - GlobalFunction.DayOffset;
        }

        private double Longitude(double tjd_ut, int planet)
        {
            if (planet < 1 || planet > 9)
                return 0;
            // The ephemeris numbers 8 and 9 are the mean and the true node (Rahu): both the theory's
            // ascending node (8).
            if (planet == 9)
                planet = 8;
            return calc.CalPlanetDegree(calc.GetAhargan(DayNum(tjd_ut)), (byte)planet);
        }

        private double Speed(double tjd_ut, int planet)
        {
            double d = Longitude(tjd_ut + 0.5, planet) - Longitude(tjd_ut - 0.5, planet);
            if (d > 180) d -= 360;
            if (d < -180) d += 360;
            return d;
        }

        /// <summary>The sidereal longitude of a planet at a Julian day.</summary>
        public double swisseph(double tjd_ut, int planet, int flag, ref pdStructure pd)
        {
            return Longitude(tjd_ut, planet);
        }

        /// <summary>
        /// The sidereal ascendant at the active set's place: the tropical one from the local
        /// sidereal time and the obliquity, less the ayanamsa.
        /// </summary>
        private double Ascendant(double tjd_ut)
        {
            const double rad = System.Math.PI / 180;
            double t = tjd_ut - 2451545.0;
            double ramc = (280.46061837 + 360.98564736629 * t + GlobalFunction.ActiveSet.dLongitude) % 360;
            double eps = (23.439291 - 0.0000004 * t) * rad;
            double lat = GlobalFunction.ActiveSet.dLatitude * rad;
            double a = ramc * rad;
            double asc = System.Math.Atan2(System.Math.Cos(a), -(System.Math.Sin(a) * System.Math.Cos(eps) + System.Math.Tan(lat) * System.Math.Sin(eps))) / rad;
            asc -= GetAyanamsa(1, tjd_ut);
            asc %= 360;
            return asc < 0 ? asc + 360 : asc;
        }

        /// <summary>Longitude, latitude, distance and the speed of longitude (index 3).</summary>
        public double[] swissephOther(double tjd_ut, int planet, int flag, ref pdStructure pd)
        {
            return new double[] { Zodiac(Longitude(tjd_ut, planet), flag, tjd_ut, planet >= 1 && planet <= 9), 0, 0, Speed(tjd_ut, planet), 0, 0 };
        }

        /// <summary>
        /// The engine asks for sidereal places with flag 3 (as its planet and house calls pass it)
        /// and for tropical (sayana) places with the other flags, from which it takes the ayanamsa
        /// itself: a sidereal longitude is given back with the ayanamsa added for those.
        /// </summary>
        private double Zodiac(double sidereal, int flag, double tjd_ut, bool known)
        {
            if (flag == 3 || !known)
                return sidereal;
            double tropical = (sidereal + GetAyanamsa(1, tjd_ut)) % 360;
            return tropical < 0 ? tropical + 360 : tropical;
        }

        /// <summary>Cusps 1..12 (equal houses from the ascendant) and ascmc[0], the ascendant.</summary>
        public void swe_houses_ex(ref pdStructure pd, double tjd_ut, string hsys, ref double[] cusps, ref double[] ascmc, int flag)
        {
            double asc = Zodiac(Ascendant(tjd_ut), flag, tjd_ut, true);
            if (cusps == null || cusps.Length < 13) cusps = new double[13];
            if (ascmc == null || ascmc.Length < 10) ascmc = new double[10];
            for (int i = 1; i <= 12; i++)
                cusps[i] = (asc + 30.0 * (i - 1)) % 360.0;
            ascmc[0] = asc;
            ascmc[1] = (asc + 270.0) % 360.0;
        }

        /// <summary>Longitude [0], latitude [1] and speed [2] of planets 0..12: table[planet][k].</summary>
        public void swisseph_CalcSpeed(double tjd_ut, ref double[][] table, int flag, ref pdStructure pd)
        {
            for (int p = 0; p < table.Length && p < 13; p++)
            {
                table[p][0] = Longitude(tjd_ut, p);
                table[p][2] = Speed(tjd_ut, p);
            }
        }

        /// <summary>The same table laid out table[k][planet].</summary>
        public void swisseph_CalcSpeed(double tjd_ut, ref double[][] table)
        {
            for (int p = 0; p < 13 && p < table[0].Length; p++)
            {
                table[0][p] = Longitude(tjd_ut, p);
                table[2][p] = Speed(tjd_ut, p);
            }
        }

        /// <summary>The longitude of a planet and its speed (degrees a day).</summary>
        public double CalcPlanetDegreeRetro(double tjd_ut, int planet, ref double speed, int mode, bool trueRahu)
        {
            speed = Speed(tjd_ut, planet);
            return Longitude(tjd_ut, planet);
        }

        /// <summary>The ayanamsa at a Julian day, from the engine's own one.</summary>
        public double GetAyanamsa(int mode, double tjd_ut)
        {
            return calc.AyanamsaAtAhargan(calc.GetAhargan(DayNum(tjd_ut)));
        }

        /// <summary>Nutation in longitude: none in this theory.</summary>
        public double GetNutation(double tjd_ut)
        {
            return 0;
        }

        /// <summary>The index of the first character of s that is in chars, or -1.</summary>
        public int strpbrk(string s, string chars)
        {
            return s.IndexOfAny(chars.ToCharArray());
        }
    }
}

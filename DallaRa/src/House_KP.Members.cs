using System;

namespace DallaRa
{
    /// <summary>
    /// Members of House_KP that its callers use: other names of its named
    /// methods, and the equal-house placing.
    /// </summary>
    public partial class House_KP
    {
        /// <summary>The bhava chalit sign of each planet, after Calc.</summary>
        internal byte[] dblHcusp
        {
            get { return chalitRasi; }
        }

        /// <summary>The sign of each cusp 1..12 (slot 0 the first cusp's), after CalculatePlanetInCusp.</summary>
        internal byte[] arrCuspRasi = new byte[13];
        /// <summary>For planets 1..12, the sign of the cusp of the house (between cusps) it lies in; slot 0 the first cusp's sign.</summary>
        internal byte[] arrPlanetInCusp = new byte[13];

        /// <summary>The house (1..12) between the cusps that holds a longitude.</summary>
        private static byte HouseBetweenCusps(double Degree)
        {
            double[] cusp = GlobalFunction.ActiveSet.Cusp;
            for (int h = 1; h <= 12; h++)
            {
                double from = cusp[h], to = cusp[h % 12 + 1];
                if (Astronomy.Modulo(Degree - from, 360) < Astronomy.Modulo(to - from, 360)) return (byte)h;
            }
            return 1;
        }

        internal void CalculatePlanetInCusp()
        {
            double[] cusp = GlobalFunction.ActiveSet.Cusp;
            for (int h = 1; h <= 12; h++)
                arrCuspRasi[h] = (byte)(Math.Floor(cusp[h] / 30.0) + 1);
            arrCuspRasi[0] = arrCuspRasi[1];
            arrPlanetInCusp[0] = arrCuspRasi[1];
            for (int p = 1; p <= 12; p++)
                arrPlanetInCusp[p] = arrCuspRasi[HouseBetweenCusps(GlobalFunction.ActiveSet.PlanetDegree[p])];
        }

        /// <summary>Sets the house (1..12, between the cusps) of each planet in PlanetIncusp.</summary>
        internal void CalculatePlanetHouse()
        {
            for (int p = 1; p <= 12; p++)
                GlobalFunction.ActiveSet.PlanetIncusp[p] = HouseBetweenCusps(GlobalFunction.ActiveSet.PlanetDegree[p]);
        }
        internal void Calc() { CalcChalitRasi(); }

        /// <summary>Equal houses from cusp 1: the cusps 30 degrees apart, and the house (1..12) of each planet.</summary>
        internal void EqCusp()
        {
            double first = GlobalFunction.ActiveSet.Cusp[1];
            for (int i = 1; i <= 12; i++)
                GlobalFunction.ActiveSet.Cusp[i] = Astronomy.Modulo(first + 30.0 * (i - 1), 360);
            for (int p = 1; p <= 12; p++)
                GlobalFunction.ActiveSet.PlanetIncusp[p] = (byte)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[p] - first, 360) / 30.0) + 1);
        }
    }

    /// <summary>The package types that gPackageType holds, as House_KP compares them.</summary>
    internal static class eModulePackage
    {
        internal const long KP = 6;
    }

    /// <summary>Fixed settings of the ephemeris calls: PSZHOUSE, the house system (Placidus).</summary>
    internal static class FixedVariables
    {
        internal const string PSZHOUSE = "P";
    }
}

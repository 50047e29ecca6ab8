using System;

namespace DallaRa
{
    /// <summary>
    /// Members of House_KP that its callers use and no file held: short names of its named
    /// methods, and the equal-house placing. Written from the callers.
    /// </summary>
    public partial class House_KP
    {
        /// <summary>The bhava chalit sign of each planet, after Calc.</summary>
        internal byte[] dblHcusp
        {
            get { return chalitRasi; }
        }

        /// <summary>The bhava starts, after FillBhava.</summary>
        internal double[] ast
        {
            get { return bhavaStart; }
        }

        /// <summary>The bhava chalit sign of each planet, after atj.</summary>
        internal byte[] asz
        {
            get { return chalitRasi; }
        }

        internal void atj() { CalcChalitRasi(); }

        internal void atk(short KPNo) { SaveCusps(KPNo); }
        internal void atl() { CalcCuspTables(); }
        internal void Calc() { CalcChalitRasi(); }

        /// <summary>Equal houses from cusp 1: the cusps 30 degrees apart, and the house (1..12) of each planet.</summary>
        internal void EqCusp()
        {
            double first = GlobalFunction.ActiveSet.Cusp[1];
            for (int i = 1; i <= 12; i++)
                GlobalFunction.ActiveSet.Cusp[i] = Astronomy.akx(first + 30.0 * (i - 1), 360);
            for (int p = 1; p <= 12; p++)
                GlobalFunction.ActiveSet.PlanetIncusp[p] = (byte)(Math.Floor(Astronomy.akx(GlobalFunction.ActiveSet.PlanetDegree[p] - first, 360) / 30.0) + 1);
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

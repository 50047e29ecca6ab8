namespace DallaRa
{
    public static partial class GlobalFunction
    {
        /// <summary>The ephemeris (stubs/SwissEph); swe is the same one.</summary>
        internal static SwissEphemeris aox = new SwissEphemeris();
        internal static SwissEphemeris swe = aox;
        internal static SunCalculation aoz = new SunCalculation();
    }
}

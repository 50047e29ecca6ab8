namespace DallaRa
{
    public static partial class GlobalFunction
    {
        /// <summary>The ephemeris (stubs/SwissEph).</summary>
        internal static SwissEphemeris SwissEph = new SwissEphemeris();
        internal static SunCalculation SunCalc = new SunCalculation();
    }
}

namespace Horoscope
{
    /// <summary>GlobalState's reader of the ephemeris file that the muhurta search reads.</summary>
    public static partial class GlobalState
    {
        public static DallaRa.AccessingBinaryFile AstroFileAccessor = new DallaRa.AccessingBinaryFile();
    }
}

namespace Horoscope
{
    /// <summary>GlobalState's reader of the ephemeris file that the muhurta search reads.</summary>
    public static partial class GlobalState
    {
        public static DallaRa.bBinaryData.AccessingBinaryFile AstroFileAccessor = new DallaRa.bBinaryData.AccessingBinaryFile();
    }
}

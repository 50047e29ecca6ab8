namespace DallaRa
{
    /// <summary>
    /// The working values of the panchang reports of Panchang.3 and Panchang.10 (another version's
    /// pieces: rahu kaal, ascendant endings, the daily panchang reports, the yoga reports). Each
    /// report sets them itself before it reads them, under these names; declared here, with the
    /// types their uses need. SunriseHours is a sunrise's clock hours (Astronomy.TimeNum).
    /// </summary>
    public partial class Panchang
    {
        internal short WeekDay;
        internal double SunriseTime, NextSunrise, TithiStartTime, YogaStartTime, NakshatraStartTime, KaranStartTime, RashiStartTime;
        internal short PakshaIndex, YogaIndex, NakshatraIndex, ChandraMonthIndex, TithiNumber, KaliPakshaIndex, KaranIndex, KaranNextIndex;
        internal byte TithiRepeatFlag;
        internal int KaliYear, SamvatYear, SakaYear, KaliSakaYear, RashiNumber;
        internal TmType NoonTime;

        internal double SunriseHours(ref double Sunrise) { return new Astronomy().TimeNum(Sunrise); }
    }
}

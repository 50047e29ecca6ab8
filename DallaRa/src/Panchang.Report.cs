namespace DallaRa
{
    /// <summary>
    /// The working values of the panchang reports of Panchang.RahuKaalAndPanchangReports and Panchang.RajPradMrityuDagdhaYogas (another version's
    /// pieces: rahu kaal, ascendant endings, the daily panchang reports, the yoga reports). Each
    /// report sets them itself before it reads them, under these names; declared here, with the
    /// types their uses need. SunriseHours is a sunrise's clock hours (Astronomy.TimeNum). Also
    /// CallAscEnding, the three-day form of Panchang.AscEndingAndCalendarEphemeris's ascendant endings.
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

        /// <summary>
        /// The ascendant endings of three days from piday, as LeoPlanetDegree's table shows them
        /// (three columns headed by the dates, twelve rows by the signs): for each day its date and
        /// the end time of each rising sign, computed as CallAscEnding1Report computes them.
        /// </summary>
        public void CallAscEnding(DtType piday, ref double[][] pEndings, ref string[] pDates)
        {
            Astronomy calc = new Astronomy();
            pEndings = new double[3][];
            pDates = new string[3];
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0d;
            bool mode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            for (int k = 0; k < 3; k++)
            {
                pDates[k] = piday.DateToStr();
                pEndings[k] = new double[12];
                for (int i = 0; i < 12; i++)
                    pEndings[k][i] = calc.AscendantSignEndHours(piday, (ushort)(i + 1));
                piday = calc.AddDays(piday, 1);
            }
            GlobalFunction.OptCalculationMode = mode;
        }
    }
}

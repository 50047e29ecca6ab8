#pragma warning disable 1591

namespace Horoscope {
    using System.Data;
    using DallaRa;

    /// <summary>
    /// LeoPrintingPanchangToday
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Fills Latitudes with the three era labels read by the month line. [0] joins SamvatsarNm
        /// entry 13 with Samvat entry 0, [1] is Samvat entry 0 alone, and [2] is Saka entry 0.
        /// </summary>
        private void SetSamvatLabels() {
            Latitudes = new string[3];
            Latitudes [0] = ChartData.SplitResourceText(LanguageStrings2.GetString("SamvatsarNm"), ref LanguageStrings2)[13] + " " + ChartData.SplitResourceText(LanguageStrings2.GetString("Samvat"), ref LanguageStrings2)[0];
            Latitudes [1] = ChartData.SplitResourceText(LanguageStrings2.GetString("Samvat"), ref LanguageStrings2)[0];
            Latitudes [2] = ChartData.SplitResourceText(LanguageStrings2.GetString("Saka"), ref LanguageStrings2)[0];
        }
        /// <summary>
        /// Replaces Latitudes with eleven labels whose order must match the rows that read [0] to
        /// [10]: tithi, nakshatra, yoga, karan, Moon sign, the two Sun signs, Sun nakshatra, ayan,
        /// gola and season. Entries [5] and [7] are prefixed with PlanetNames[1].
        /// </summary>
        private void SetPanchangLabels() {
            Latitudes = new string[] {
                ChartData.SplitResourceText(LanguageStrings2.GetString("lGhatak"),ref LanguageStrings2)[1],
                ChartData.SplitResourceText(LanguageStrings2.GetString("lGhatak"),ref LanguageStrings2)[3],
                ChartData.SplitResourceText(LanguageStrings2.GetString("TevaCommonStr"),ref LanguageStrings2)[0],
                ChartData.SplitResourceText(LanguageStrings2.GetString("TevaCommonStr"),ref LanguageStrings2)[10],
                ChartData.SplitResourceText(LanguageStrings2.GetString("TevaCommonStr"),ref LanguageStrings2)[7],
                PlanetNames[1]+" "+ChartData.SplitResourceText(LanguageStrings2.GetString("TevaCommonStr"),ref LanguageStrings2)[7],
                ChartData.SplitResourceText(LanguageStrings2.GetString("MuOptionStr"),ref LanguageStrings2)[6],
                PlanetNames[1]+" "+ChartData.SplitResourceText(LanguageStrings2.GetString("lGhatak"),ref LanguageStrings2)[3],
                ChartData.SplitResourceText(LanguageStrings2.GetString("PrnPanchRahuRpt"),ref LanguageStrings2)[3],
                ChartData.SplitResourceText(LanguageStrings2.GetString("PrnPanchRahuRpt"),ref LanguageStrings2)[4],
                ChartData.SplitResourceText(LanguageStrings2.GetString("PrnPanchRahuRpt"),ref LanguageStrings2)[2]
            };
        }
    }
}

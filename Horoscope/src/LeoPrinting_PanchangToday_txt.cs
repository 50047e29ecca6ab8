/*
 * Fills the shared Latitudes array with localized label sets that the daily almanac builder reads
 * by index. Each method replaces the array instead of editing it. The builder calls
 * SetSamvatLabels just before the almanac line's samvat runs and SetPanchangLabels just before the
 * rows from tithi to season, and any read after the next replacement sees the new set. All text
 * comes from LanguageResources through ChartData.SplitResourceText, one numbered item per split.
 */
#pragma warning disable 1591

namespace Horoscope {
    using System.Data;
    using DallaRa;

    /// <summary>
    /// LeoPrintingPanchangToday
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Makes a three-item array. Item 0 is SamvatsarNm item 13, a space, and Samvat item 0;
        /// item 1 is Samvat item 0 alone; item 2 is Saka item 0. The builder prints items 2 and 0
        /// before the two Calendar '6' values and item 1 before the Calendar '7' value.
        /// </summary>
        private void SetSamvatLabels() {
            Latitudes = new string[3];
            Latitudes [0] = ChartData.SplitResourceText(LanguageResources.GetString("SamvatsarNm"), ref LanguageResources)[13] + " " + ChartData.SplitResourceText(LanguageResources.GetString("Samvat"), ref LanguageResources)[0];
            Latitudes [1] = ChartData.SplitResourceText(LanguageResources.GetString("Samvat"), ref LanguageResources)[0];
            Latitudes [2] = ChartData.SplitResourceText(LanguageResources.GetString("Saka"), ref LanguageResources)[0];
        }
        /// <summary>
        /// Makes an eleven-item array in the order the builder reads it: tithi, Moon nakshatra,
        /// yoga, karan, Moon sign, the Niryan and Sayan Sun-sign labels, the Sun's nakshatra, Ayan,
        /// Gola and Season. Items 5 and 7 start with PlanetNames[1] and a space.
        /// </summary>
        private void SetPanchangLabels() {
            Latitudes = new string[] {
                ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"),ref LanguageResources)[1],
                ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"),ref LanguageResources)[3],
                ChartData.SplitResourceText(LanguageResources.GetString("TevaCommonStr"),ref LanguageResources)[0],
                ChartData.SplitResourceText(LanguageResources.GetString("TevaCommonStr"),ref LanguageResources)[10],
                ChartData.SplitResourceText(LanguageResources.GetString("TevaCommonStr"),ref LanguageResources)[7],
                PlanetNames[1]+" "+ChartData.SplitResourceText(LanguageResources.GetString("TevaCommonStr"),ref LanguageResources)[7],
                ChartData.SplitResourceText(LanguageResources.GetString("MuOptionStr"),ref LanguageResources)[6],
                PlanetNames[1]+" "+ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"),ref LanguageResources)[3],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRahuRpt"),ref LanguageResources)[3],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRahuRpt"),ref LanguageResources)[4],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRahuRpt"),ref LanguageResources)[2]
            };
        }
    }
}

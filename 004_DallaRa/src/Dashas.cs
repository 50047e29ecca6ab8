namespace DallaRa
{
    /// <summary>
    /// The dasha calculator under the name the programs use (DallaRa.Dashas): DashasApp, whose
    /// CallDashaCalc, CallDashaPredictionCalc, GetKPBalanceDasha and FlagPrint they call.
    /// </summary>
    public class Dashas : DashasApp
    {
    }

    /// <summary>The setting types of a chart screen (FrmShow.settingType).</summary>
    public static class SetType
    {
        public const short Rasi = 0;
    }

    /// <summary>The transit dates and degrees that research reads from its transit table, one row a month or year.</summary>
    public class TransitData
    {
        public TransitDataArray[] _TransitDataArr;
    }

    /// <summary>One transit row: its date and the planet and heliocentric degrees, as the table stores them.</summary>
    public class TransitDataArray
    {
        public string TransitDate = string.Empty;
        public string TransitPlanetDegree = string.Empty;
        public string TransitHelioDegree = string.Empty;
    }
}

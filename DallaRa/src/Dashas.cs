namespace DallaRa
{
    /// <summary>
    /// The dasha calculator under the name the programs use (DallaRa.Dashas): DashasApp, whose
    /// CallDashaCalc, CallDashaPredictionCalc, GetKPBalanceDasha and FlagPrint they call.
    /// </summary>
    public class Dashas : DashasApp
    {
        // The forms the programs call on the active set (GlobalFunction.ActiveSet): its planets,
        // signs, birth, place, dasha date (OptDashaDate) and ashtottari mode.

        public void CallDashaCalc(short pSettingType, sbyte pNextSet, byte pDashaLevel, int pDashaName, ref double[] pDashaFillValue, ref int pTotN)
        {
            SetClass a = GlobalFunction.ActiveSet;
            CallDashaCalc(pSettingType, pNextSet, pDashaLevel, pDashaName, a.PlanetDegree, a.Rasi, a.DOB, a.TOB, a.OptDashaDate, a.OptAshtottariMode,
                a.dLongitude, a.dZone, a.dLatitude, a.TCor, a.Zone, a.Longitude, a.Latitude, out pDashaFillValue, out pTotN);
        }

        public void CallDashaCalc(sbyte pNextSet, byte pDashaLevel, int pDashaName, ref double[] pDashaFillValue, ref int pTotN)
        {
            SetClass a = GlobalFunction.ActiveSet;
            CallDashaCalc(pNextSet, pDashaLevel, pDashaName, a.PlanetDegree, a.Rasi, a.DOB, a.TOB, a.OptDashaDate, a.OptAshtottariMode,
                a.dLongitude, a.dZone, a.dLatitude, a.TCor, a.Zone, a.Longitude, a.Latitude, out pDashaFillValue, out pTotN);
        }

        public void CallDashaCalc(byte pDashaLevel, int pDashaName, ref double[] pDashaFillValue, ref int pTotN)
        {
            SetClass a = GlobalFunction.ActiveSet;
            CallDashaCalc(pDashaLevel, pDashaName, a.PlanetDegree, a.Rasi, a.DOB, a.TOB, a.OptDashaDate, a.OptAshtottariMode, out pDashaFillValue, out pTotN);
        }

        public void CallDashaPredictionCalc(byte pDashaLevel, int pDashaName, ref double[] pDashaFillValue, ref int pTotN, ref string[] pMyDashaDate, ref short[] pMyDashaPlanet, short SettingType)
        {
            SetClass a = GlobalFunction.ActiveSet;
            CallDashaPredictionCalc(pDashaLevel, pDashaName, a.PlanetDegree, a.Rasi, a.DOB, a.TOB, a.OptDashaDate, a.OptAshtottariMode,
                out pDashaFillValue, out pTotN, out pMyDashaDate, out pMyDashaPlanet, SettingType);
        }

        public void CallDashaPredictionCalc(byte pDashaLevel, int pDashaName, ref double[] pDashaFillValue, ref int pTotN, ref string[] pMyDashaDate, ref short[] pMyDashaPlanet)
        {
            SetClass a = GlobalFunction.ActiveSet;
            CallDashaPredictionCalc(pDashaLevel, pDashaName, a.PlanetDegree, a.Rasi, a.DOB, a.TOB, a.OptDashaDate, a.OptAshtottariMode,
                out pDashaFillValue, out pTotN, out pMyDashaDate, out pMyDashaPlanet);
        }

        /// <summary>The sub periods of row RowNo of the last calculation, with their dates and lords (FrmShow.SetChangeAndDashaMenus, LeoPrintingEditingForm.DashaGemsAndPeriodic).</summary>
        public void CallDashaCalc(byte pDashaLevel, int pDashaName, byte RowNo, ref double[] pDashaFillValue, ref int pTotN, ref string[] DateArr, ref short[] DashaPlanet)
        {
            SetClass a = GlobalFunction.ActiveSet;
            CallDashaCalc(pDashaLevel, pDashaName, a.PlanetDegree, a.Rasi, a.DOB, a.TOB, a.OptDashaDate, a.OptAshtottariMode, RowNo,
                out pDashaFillValue, out pTotN, out DateArr, out DashaPlanet);
        }

        /// <summary>The dashas running on a chosen date (LeoDashaDisplay's date mode).</summary>
        public void CallDashaCalc(DtType DDate, short pSettingType, sbyte pNextSet, byte pDashaLevel, int pDashaName, ref double[] pDashaFillValue, ref int pTotN)
        {
            SetClass a = GlobalFunction.ActiveSet;
            CallDashaCalc(DDate, pSettingType, pNextSet, pDashaLevel, pDashaName, a.PlanetDegree, a.Rasi, a.DOB, a.TOB, a.OptDashaDate, a.OptAshtottariMode,
                a.dLongitude, a.dZone, a.dLatitude, a.TCor, a.Zone, a.Longitude, a.Latitude, out pDashaFillValue, out pTotN);
        }

        /// <summary>The sub periods of the row clicked (LeoDashaDisplay's level up and down).</summary>
        public void CallDashaCalc(byte pDashaLevel, int pDashaName, ref double[] pDashaFillValue, ref int pTotN, int pRowClicked)
        {
            SetClass a = GlobalFunction.ActiveSet;
            CallDashaCalc(pDashaLevel, pDashaName, a.PlanetDegree, a.Rasi, a.DOB, a.TOB, a.OptDashaDate, a.OptAshtottariMode, out pDashaFillValue, out pTotN,
                pRowClicked, a.dLongitude, a.dZone, a.dLatitude, a.TCor, a.Zone, a.Longitude, a.Latitude);
        }

        /// <summary>The KP balance of the birth dasha from the active set's moon.</summary>
        public double[] GetKPBalanceDasha()
        {
            return GetKPBalanceDasha(GlobalFunction.ActiveSet.PlanetDegree[2]);
        }

        /// <summary>The balance of the birth dasha, from the active set's moon and day.</summary>
        public double[] GetBhayatBhabhogBalanceDasha(DtType piday, double year)
        {
            SetClass a = GlobalFunction.ActiveSet;
            return GetBhayatBhabhogBalanceDasha(piday, year, a.PlanetDegree[2], a.DayNum);
        }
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

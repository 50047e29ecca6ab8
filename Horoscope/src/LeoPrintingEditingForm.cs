/*
 * Builds a printable prediction page from database-driven lists of report items. RefreshPage
 * resolves a PageMaster group for the current language, with QueryPageTable supplying the fallback
 * chain. It reads the page's item list and package number, prepares a yearly chart set when the
 * package type calls for one, and hands each item to ApplyPrediction, which picks a chart set and
 * dispatches to a report builder. LoadSets and ResetActiveSets load two chart sets by index,
 * compute their planet data and choose chartSet. DallaRa.GlobalFunction.ActiveSet is shared global
 * state that each step assigns right before use and clears afterwards, and the Wrap helpers
 * surround text with marker tokens.
 */
using System.Linq;

namespace Horoscope;

public sealed partial class LeoPrintingEditingForm : System.Windows.Window
{
    /// <summary>
    /// Filled by LoadSets from the set that GlobalState selects for index birthMonth, and published
    /// as DallaRa.GlobalFunction.MaleSet.
    /// </summary>
    private DallaRa.SetClass maleSet;

    /// <summary>
    /// Runs in four stages: resolve GroupName for PageName, load the page's item list and package
    /// type, run every item, then rebuild the font list and the preview. Only the GroupName left by
    /// the first stage matters later, because the query at the end of that stage is run again with
    /// it.
    /// </summary>
    public void RefreshPage()
    {
        // Codes 0, 4, 5, 11 and 12 take the English fallback chain when their own group has no row
        // for this page. The other listed codes take the Hindi chain. An lxtLanguageCode outside both lists
        // skips the lookup, so GroupName keeps its previous value.
        if (lxtLanguageCode == 0 || (lxtLanguageCode == 4 || lxtLanguageCode == 5 || lxtLanguageCode == 11 || lxtLanguageCode == 12))
        {
            // For codes 4, 5 and 11 the code's own group is queried first. When it has no rows,
            // the fallback passes languageMode 1, so it runs the Hnd, "Hnd like", All chain in
            // QueryPageTable and GroupName becomes the last group tried.
            if (lxtLanguageCode == 4)
            {
                GroupName = "Tam";
                // EscapeSql doubles single quotes only. Because the filter uses LIKE, any % or _
                // in PageName still acts as a wildcard.
                CommandText = "Select * from PageMaster where PageName like '" + EscapeSql(PageName) + "' and GroupName like '" + EscapeSql(GroupName) + "'";
                // This table is used only for its row count. When it has rows, GroupName stays as
                // the language group set just above.
                var pageTable = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
                if (pageTable.Rows.Count == 0)
                {
                    pageTable = QueryPageTable(PageName, 1, ref GroupName);
                }
            }
            else if (lxtLanguageCode == 5)
            {
                GroupName = "Tel";
                CommandText = "Select * from PageMaster where PageName like '" + EscapeSql(PageName) + "' and GroupName like '" + EscapeSql(GroupName) + "'";
                var pageTable = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
                if (pageTable.Rows.Count == 0)
                {
                    pageTable = QueryPageTable(PageName, 1, ref GroupName);
                }
            }
            else if (lxtLanguageCode == 11)
            {
                GroupName = "Spa";
                CommandText = "Select * from PageMaster where PageName like '" + EscapeSql(PageName) + "' and GroupName like '" + EscapeSql(GroupName) + "'";
                var pageTable = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
                if (pageTable.Rows.Count == 0)
                {
                    pageTable = QueryPageTable(PageName, 1, ref GroupName);
                }
            }
            else
            {
                // Codes 0 and 12 go straight to the Eng, "Eng like", All chain. The returned table
                // is discarded and only the ref GroupName is kept.
                QueryPageTable(PageName, 0, ref GroupName);
            }
        }
        else if (lxtLanguageCode == 1 || lxtLanguageCode == 2 || lxtLanguageCode == 3 || lxtLanguageCode == 8 || lxtLanguageCode == 9 || lxtLanguageCode == 7 || lxtLanguageCode == 10)
        {
            // Codes 9, 2, 8, 3, 7 and 10 each try their own group first and fall back to the Hindi
            // chain. Code 1 goes straight to that chain in the final else.
            if (lxtLanguageCode == 9)
            {
                GroupName = "Nep";
                CommandText = "Select * from PageMaster where PageName like '" + EscapeSql(PageName) + "' and GroupName like '" + EscapeSql(GroupName) + "'";
                var pageTable = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
                if (pageTable.Rows.Count == 0)
                {
                    pageTable = QueryPageTable(PageName, 1, ref GroupName);
                }
            }
            else if (lxtLanguageCode == 2)
            {
                GroupName = "Guj";
                CommandText = "Select * from PageMaster where PageName like '" + EscapeSql(PageName) + "' and GroupName like '" + EscapeSql(GroupName) + "'";
                var pageTable = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
                if (pageTable.Rows.Count == 0)
                {
                    pageTable = QueryPageTable(PageName, 1, ref GroupName);
                }
            }
            else if (lxtLanguageCode == 8)
            {
                GroupName = "Pun";
                CommandText = "Select * from PageMaster where PageName like '" + EscapeSql(PageName) + "' and GroupName like '" + EscapeSql(GroupName) + "'";
                var pageTable = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
                if (pageTable.Rows.Count == 0)
                {
                    pageTable = QueryPageTable(PageName, 1, ref GroupName);
                }
            }
            else if (lxtLanguageCode == 3)
            {
                GroupName = "Mar";
                CommandText = "Select * from PageMaster where PageName like '" + EscapeSql(PageName) + "' and GroupName like '" + EscapeSql(GroupName) + "'";
                var pageTable = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
                if (pageTable.Rows.Count == 0)
                {
                    pageTable = QueryPageTable(PageName, 1, ref GroupName);
                }
            }
            else if (lxtLanguageCode == 7)
            {
                GroupName = "Ben";
                CommandText = "Select * from PageMaster where PageName like '" + EscapeSql(PageName) + "' and GroupName like '" + EscapeSql(GroupName) + "'";
                var pageTable = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
                if (pageTable.Rows.Count == 0)
                {
                    pageTable = QueryPageTable(PageName, 1, ref GroupName);
                }
            }
            else if (lxtLanguageCode == 10)
            {
                GroupName = "Ori";
                CommandText = "Select * from PageMaster where PageName like '" + EscapeSql(PageName) + "' and GroupName like '" + EscapeSql(GroupName) + "'";
                var pageTable = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
                if (pageTable.Rows.Count == 0)
                {
                    pageTable = QueryPageTable(PageName, 1, ref GroupName);
                }
            }
            else
            {
                QueryPageTable(PageName, 1, ref GroupName);
            }
        }
        // Re-reads the page with the resolved group. When even the All fallback found no rows,
        // this table is empty and the whole prediction block is skipped, but the fonts and preview
        // below are still refreshed.
        CommandText = "Select Value,PackageNo from PageMaster where PageName like '" + EscapeSql(PageName) + "' and GroupName like '" + EscapeSql(GroupName) + "'";
        var dataTable2 = new System.Data.DataTable();
        dataTable2 = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
        string[] array = null;
        if (dataTable2.Rows.Count > 0)
        {
            // ReportText is cleared only when a page row exists, before any item runs.
            ReportText = "";
            string text = dataTable2.Rows[0]["Value"].ToString();
            char[] separator = new char[1] { ';' };
            // Value is a ';'-separated list of items, and ApplyPrediction splits each item at ','.
            // For example "PlanetPrediction,0;HousePrediction,1" gives two items. Every item needs
            // at least two comma fields, because ApplyPrediction reads array[1].
            array = text.Split(separator);
            // calcMode stays 0 when no PackageNos entry matches the row's PackageNo. PackageNos
            // and InstalledPackageTypes are read with the same index, so they must be the same length
            // and in matching order.
            calcMode = 0;
            for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
            {
                if (PackageNos[i] == dataTable2.Rows[0]["PackageNo"].ToString())
                {
                    calcMode = GlobalState.InstalledPackageTypes[i];
                    break;
                }
            }
            // chartSet is active by default. When calcMode is 3, that branch switches to
            // VarshPhalSet and clears ActiveSet before the items run.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = chartSet;
            // calcMode 3 needs a yearly chart. locationSet is compared with chartSet on birth
            // date, time, latitude, longitude, zone and TCor, and the first difference found sets
            // InitReq. For example, identical birth data with a different TCor still sets InitReq.
            if (calcMode == 3)
            {
                // Cleared first so that an unchanged chart keeps locationSet's earlier
                // calculations.
                locationSet.InitReq = false;
                if (locationSet.DOB.Year != chartSet.DOB.Year || locationSet.DOB.Month != chartSet.DOB.Month || locationSet.DOB.Day != chartSet.DOB.Day)
                {
                    locationSet.InitReq = true;
                }
                else if (locationSet.TOB.Hour != chartSet.TOB.Hour || locationSet.TOB.Minute != chartSet.TOB.Minute || locationSet.TOB.Second != chartSet.TOB.Second)
                {
                    locationSet.InitReq = true;
                }
                else if (locationSet.Latitude.Deg != chartSet.Latitude.Deg || locationSet.Latitude.Min != chartSet.Latitude.Min || locationSet.Latitude.Sec != chartSet.Latitude.Sec || locationSet.Latitude.Direction != chartSet.Latitude.Direction)
                {
                    locationSet.InitReq = true;
                }
                else if (locationSet.Longitude.Deg != chartSet.Longitude.Deg || locationSet.Longitude.Min != chartSet.Longitude.Min || locationSet.Longitude.Sec != chartSet.Longitude.Sec || locationSet.Longitude.Direction != chartSet.Longitude.Direction)
                {
                    locationSet.InitReq = true;
                }
                else if (locationSet.Zone.Deg != chartSet.Zone.Deg || locationSet.Zone.Min != chartSet.Zone.Min || locationSet.Zone.Sec != chartSet.Zone.Sec || locationSet.Zone.Direction != chartSet.Zone.Direction)
                {
                    locationSet.InitReq = true;
                }
                else if (locationSet.TCor != chartSet.TCor)
                {
                    locationSet.InitReq = true;
                }

                if (locationSet.InitReq)
                {
                    // Copies inputs, options and calculations from chartSet into locationSet and
                    // publishes it as VarshPhalSet. When InitReq stays false, VarshPhalSet is not
                    // reassigned here, so it must already be set, because it is read just below.
                    locationSet.CopyInputVars(ref chartSet);
                    locationSet.CopyAstroOptions(ref chartSet);
                    locationSet.CopyCalculations(ref chartSet);
                    DallaRa.GlobalFunction.VarshPhalSet = null;
                    DallaRa.GlobalFunction.VarshPhalSet = locationSet;
                }

                if (VarshPhalReader == null)
                {
                    VarshPhalReader = new DallaRa.VarshPhal();
                }

                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.VarshPhalSet;
                // SetAstroData runs only while the flag on VarshPhalSet is false. The Astronomy
                // instance is created lazily and reused on later refreshes.
                if (!DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
                {
                    if (Ephemeris == null)
                    {
                        Ephemeris = new DallaRa.Astronomy();
                    }

                    Ephemeris.SetAstroData();
                }

                // The prediction year goes into both OptPredictionYear and DOB.Year, and
                // PrevVarshYear is reset, all before SetVarshphalDateTime is called.
                DallaRa.GlobalFunction.VarshPhalSet.OptPredictionYear = PredictionYear2;
                DallaRa.GlobalFunction.PrevVarshYear = 0;
                DallaRa.GlobalFunction.VarshPhalSet.DOB.Year = PredictionYear2;
                VarshPhalReader.SetVarshphalDateTime();
                var aSet = new DallaRa.SetClass();
                aSet.CopyAstroOptions(ref DallaRa.GlobalFunction.VarshPhalSet);
                aSet.CopyCalculations(ref DallaRa.GlobalFunction.VarshPhalSet);
                aSet.CopyHoraryData(ref DallaRa.GlobalFunction.VarshPhalSet);
                aSet.CopyInputVars(ref DallaRa.GlobalFunction.VarshPhalSet);
                // MonthOffset is narrowed to byte, so it must lie in 0..255 to arrive unchanged.
                // The four out parameters receive the month's start and end date and time, and
                // MonthIndex records which offset they belong to.
                VarshPhalReader.CallMonthlyPrediction((byte)MonthOffset, out MonthStartDate, out MonthStartTime, out MonthEndDate, out MonthEndTime);
                MonthIndex = MonthOffset;
                // Cleared so that each item in the loop chooses its own set in ApplyPrediction.
                DallaRa.GlobalFunction.ActiveSet = null;
            }

            // Items run in the order they appear in Value.
            for (int j = 0; j < array.Length; j++)
            {
                ApplyPrediction(array[j]);
            }
        }

        // IsUpdating stays true while ItemsSource is cleared and rebuilt and SelectedItem is set,
        // and is false again before RenderPrediction.
        IsUpdating = true;
        FontComboBox.ItemsSource = null;
        // Both delegates are created once and reused on every later refresh.
        if (FontFilter == null)
        {
            FontFilter = new System.Func<System.Drawing.FontFamily, bool>(IsLeoFontFamily);
        }

        if (FontNameSelector == null)
        {
            FontNameSelector = new System.Func<System.Drawing.FontFamily, string>(GetFontFamilyName);
        }

        // Lists installed font families that pass FontFilter, mapped to names by FontNameSelector.
        // Where and Select are lazy, so the list is enumerated when the combo box reads it.
        FontComboBox.ItemsSource = new System.Drawing.Text.InstalledFontCollection().Families.Where(FontFilter).Select(FontNameSelector);
        FontComboBox.SelectedItem = ImageSource;
        IsUpdating = false;
        RenderPrediction();
        // The preview font is taken from the combo box text after RenderPrediction, then
        // LoadPredictionList runs last.
        PreviewDocument.FontFamily = new System.Windows.Media.FontFamily(FontComboBox.Text);
        LoadPredictionList();
    }

    /// <summary>
    /// Doubles every single quote so the value stays inside a SQL string literal: a'b becomes a''b.
    /// A null input returns null, which string concatenation treats as empty.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Tries up to three GroupName values in turn and stops at the first that returns rows.
    /// languageMode 0 uses Eng, then "Eng like", then All, and any other value uses Hnd, then "Hnd
    /// like", then All. It returns the last table queried, which may be empty, and always writes
    /// the last group tried to groupName, so it is "All" when every attempt fails.
    /// </summary>
    private System.Data.DataTable QueryPageTable(string pagename, int languageMode, ref string groupName)
    {
        string hndAstroLan = "";
        string qryAstroLan = "";
        var dataTable = new System.Data.DataTable();
        if (languageMode == 0)
        {
            hndAstroLan = "Eng";
            // hndAstroLan is not escaped. It only ever holds the fixed group strings set in this
            // method.
            string[] q1 = new string[5] { "Select * from PageMaster where PageName like '", EscapeSql(pagename), "' and GroupName like '", hndAstroLan, "'" };
            qryAstroLan = string.Concat(q1);
            dataTable = DallaRa.DBModule.GetDataTable(qryAstroLan, "LeoMaster", true);
            if (dataTable.Rows.Count == 0)
            {
                // The pattern is the literal text "Eng like" inside the quotes, with no wildcard,
                // so it matches only a GroupName written that way.
                hndAstroLan = "Eng like";
                string[] q2 = new string[5] { "Select * from PageMaster where PageName like '", EscapeSql(pagename), "' and GroupName like '", hndAstroLan, "'" };
                qryAstroLan = string.Concat(q2);
                dataTable = DallaRa.DBModule.GetDataTable(qryAstroLan, "LeoMaster", true);
            }

            if (dataTable.Rows.Count == 0)
            {
                hndAstroLan = "All";
                string[] q3 = new string[5] { "Select * from PageMaster where PageName like '", EscapeSql(pagename), "' and GroupName like '", hndAstroLan, "'" };
                qryAstroLan = string.Concat(q3);
                dataTable = DallaRa.DBModule.GetDataTable(qryAstroLan, "LeoMaster", true);
            }
        }
        else
        {
            hndAstroLan = "Hnd";
            string[] q1 = new string[5] { "Select * from PageMaster where PageName like '", EscapeSql(pagename), "' and GroupName like '", hndAstroLan, "'" };
            qryAstroLan = string.Concat(q1);
            dataTable = DallaRa.DBModule.GetDataTable(qryAstroLan, "LeoMaster", true);
            if (dataTable.Rows.Count == 0)
            {
                hndAstroLan = "Hnd like";
                string[] q2 = new string[5] { "Select * from PageMaster where PageName like '", EscapeSql(pagename), "' and GroupName like '", hndAstroLan, "'" };
                qryAstroLan = string.Concat(q2);
                dataTable = DallaRa.DBModule.GetDataTable(qryAstroLan, "LeoMaster", true);
            }

            if (dataTable.Rows.Count == 0)
            {
                hndAstroLan = "All";
                string[] q3 = new string[5] { "Select * from PageMaster where PageName like '", EscapeSql(pagename), "' and GroupName like '", hndAstroLan, "'" };
                qryAstroLan = string.Concat(q3);
                dataTable = DallaRa.DBModule.GetDataTable(qryAstroLan, "LeoMaster", true);
            }
        }

        // Set whether or not any query found rows, so callers cannot tell a real All page from an
        // empty result by groupName alone.
        groupName = hndAstroLan;
        return dataTable;
    }

    /// <summary>
    /// The male set index is stored in birthMonth, which LoadSets passes to GlobalState.SelectSet.
    /// </summary>
    public int GetMaleSetIndex()
    {
        return birthMonth;
    }

    public void SetMaleSetIndex(int MaleIdx)
    {
        birthMonth = MaleIdx;
    }

    /// <summary>
    /// The female set index is stored in birthYear, which LoadSets passes to GlobalState.SelectSet.
    /// </summary>
    public int GetFemaleSetIndex()
    {
        return birthYear;
    }

    public void SetFemaleSetIndex(int FIdx)
    {
        birthYear = FIdx;
    }

    /// <summary>
    /// SelectSet changes GlobalState.CurrentSet. Each set must therefore be read right after its
    /// own SelectSet call, since the second call replaces what the first one selected.
    /// ResetActiveSets then computes both sets and points CurrentSet back at chartSet.
    /// </summary>
    private void LoadSets()
    {
        maleSet = null;
        GlobalState.SelectSet(birthMonth);
        maleSet = GlobalState.CurrentSet;
        DallaRa.GlobalFunction.MaleSet = maleSet;
        femaleSet = null;
        GlobalState.SelectSet(birthYear);
        femaleSet = GlobalState.CurrentSet;
        DallaRa.GlobalFunction.FemaleSet = femaleSet;
        ResetActiveSets();
    }

    /// <summary>
    /// Publishes both sets globally and computes planet data for the female set, then the male set,
    /// each while it is the ActiveSet. It then picks chartSet by calendarType.
    /// </summary>
    private void ResetActiveSets()
    {
        DallaRa.GlobalFunction.MaleSet = null;
        DallaRa.GlobalFunction.MaleSet = maleSet;
        DallaRa.GlobalFunction.FemaleSet = null;
        DallaRa.GlobalFunction.FemaleSet = femaleSet;
        DallaRa.GlobalFunction.ActiveSet = null;
        DallaRa.GlobalFunction.ActiveSet = femaleSet;
        // Because the flag is cleared just before the check, a new Astronomy is built and
        // SetAstroData runs on every call.
        DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
        if (!DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
        {
            Ephemeris = new DallaRa.Astronomy();
            Ephemeris.SetAstroData();
        }

        DallaRa.GlobalFunction.ActiveSet = null;
        DallaRa.GlobalFunction.ActiveSet = null;
        DallaRa.GlobalFunction.ActiveSet = maleSet;
        DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
        if (!DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
        {
            Ephemeris = new DallaRa.Astronomy();
            Ephemeris.SetAstroData();
        }

        // Receives chartSet as it was before the reassignment below.
        GlobalState.CurrentSet = chartSet;
        DallaRa.GlobalFunction.ActiveSet = null;
        // calendarType 1 selects the male set, and any other value selects the female set.
        if (calendarType == 1)
        {
            chartSet = null;
            chartSet = maleSet;
        }
        else
        {
            chartSet = null;
            chartSet = femaleSet;
        }
    }

    /// <summary>
    /// chartSet is the default ActiveSet for items in RefreshPage and ApplyPrediction, and the
    /// source copied into locationSet for yearly charts.
    /// </summary>
    public void SetCurrentSet(DallaRa.SetClass TSt)
    {
        chartSet = TSt;
    }

    /// <summary>
    /// Item has the form "ScreenName,flag". The name drives both the ScreenMaster lookup and the
    /// switch. Convert.ToByte on the flag throws for non-numeric text or values above 255.
    /// </summary>
    private void ApplyPrediction(string Item)
    {
        char[] separator = new char[1] { ',' };
        string[] array = Item.Split(separator);
        string text = null;
        string text2 = "Select distinct ScreenSize from [ScreenMaster] where Screens like '" + EscapeSql(array[0]) + "'";
        text = ((object)DallaRa.DBModule.GetExecuteScalar(text2, "LeoMaster", true)).ToString();
        // Set choice: calcMode 2 with flag 0 uses MaleSet, and calcMode 2 with flag 1 uses
        // FemaleSet. calcMode 3 uses VarshPhalSet whatever the flag, and anything else uses
        // chartSet. For example, "HousePrediction,1" with calcMode 2 uses FemaleSet, while
        // calcMode 2 with flag 2 falls through to chartSet.
        if (System.Convert.ToByte(array[1]) == 0 && calcMode == 2)
        {
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
        }
        else if (System.Convert.ToByte(array[1]) == 1 && calcMode == 2)
        {
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
        }
        else if (calcMode == 3)
        {
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.VarshPhalSet;
        }
        else
        {
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = chartSet;
        }

        // The match is exact and case-sensitive. Plain, "M-" and "S-" names share one builder, and
        // an unlisted name builds nothing.
        switch (array[0])
        {
            case "NavamsaPrediction":
            case "M-NavamsaPrediction":
            case "S-NavamsaPrediction":
                ShowNavamsa();
                break;
            case "PlanetPrediction":
            case "M-PlanetPrediction":
            case "S-PlanetPrediction":
                ShowPlanetInHouseReadings();
                break;
            case "HousePrediction":
            case "M-HousePrediction":
            case "S-HousePrediction":
                ShowPlanetInHouse();
                break;
            case "TransitPrediction":
            case "M-TransitPrediction":
            case "S-TransitPrediction":
                ShowGochar();
                break;
            case "DetailedYearlyPrediction":
                ShowYearlyPredictions();
                break;
            case "TransitPredictionMonthlyNew":
                ShowDailyPredictions();
                break;
            case "TransitPredictionDailyNew":
                BuildMahPredictionText();
                break;
            case "MahaDasaPrediction":
            case "M-MahaDasaPrediction":
                // A numeric suffix on a dasha item name becomes the argument, and no suffix
                // becomes 0. For example, MahaDasaPrediction5 calls ShowMahaDasa(5).
                ShowMahaDasa(0);
                break;
            case "MahaDasaPrediction1":
            case "M-MahaDasaPrediction1":
                ShowMahaDasa(1);
                break;
            case "MahaDasaPrediction2":
            case "M-MahaDasaPrediction2":
                ShowMahaDasa(2);
                break;
            case "MahaDasaPrediction5":
            case "M-MahaDasaPrediction5":
                ShowMahaDasa(5);
                break;
            case "MahaDasaPrediction10":
            case "M-MahaDasaPrediction10":
                ShowMahaDasa(10);
                break;
            case "MahaDasaPrediction20":
            case "M-MahaDasaPrediction20":
                ShowMahaDasa(20);
                break;
            case "MahaDasaPrediction30":
            case "M-MahaDasaPrediction30":
                ShowMahaDasa(30);
                break;
            case "AntarDasaPrediction":
            case "M-AntarDasaPrediction":
                ShowDashaReport(0);
                break;
            case "AntarDasaPrediction1":
            case "M-AntarDasaPrediction1":
                ShowDashaReport(1);
                break;
            case "AntarDasaPrediction2":
            case "M-AntarDasaPrediction2":
                ShowDashaReport(2);
                break;
            case "AntarDasaPrediction5":
            case "M-AntarDasaPrediction5":
                ShowDashaReport(5);
                break;
            case "AntarDasaPrediction10":
            case "M-AntarDasaPrediction10":
                ShowDashaReport(10);
                break;
            case "AntarDasaPrediction20":
            case "M-AntarDasaPrediction20":
                ShowDashaReport(20);
                break;
            case "AntarDasaPrediction30":
            case "M-AntarDasaPrediction30":
                ShowDashaReport(30);
                break;
            case "ManglikVicharPrediction":
            case "M-ManglikVicharPrediction":
                ShowManglik();
                break;
            case "KaalSarpYogaPrediction":
            case "M-KaalSarpYogaPrediction":
                ShowKaalSarp();
                break;
            case "M-NakshatraPrediction":
            case "NakshatraPrediction":
                ShowNakshatraReading();
                break;
            case "RudrakshPrediction":
                ShowRudrakshReading();
                break;
            case "PitridoshVicharPrediction":
                BuildPitridoshText();
                break;
            case "RatnaVicharPrediction":
                BuildGemsReport();
                break;
            case "LuckyStonePrediction":
                ShowGemsReading();
                break;
            case "MatchingPrediction":
            case "M-MatchingPrediction":
                BuildMatchingReport();
                break;
            case "MKaalSarpYoga":
                BuildKaalSarpReport();
                break;
            case "MNumPrediction":
                BuildNumerologyReport();
                break;
            case "MNavamsaPrediction":
                BuildNavamsaReport();
                break;
            case "MPlanetReading":
                BuildPlanetInHouseReport();
                break;
            case "MHouseReading":
                BuildHouseNotesReport();
                break;
            case "MNakshatraPhal":
                BuildNakshatraReport();
                break;
            case "MRashiPhal":
                ShowNakshatraReading2();
                break;
            case "MPayaVichar":
                ShowPayaVichar();
                break;
            case "MGanaReading":
                ShowGanaReading();
                break;
            case "MYoniReading":
                ShowYoniReading();
                break;
            case "MMahaDashaReading":
                // The parameterless ShowMahaDasa overload, unlike the numbered MahaDasaPrediction
                // items.
                ShowMahaDasa();
                break;
            case "LKDebtsPrediction":
            case "M-LKDebtsPrediction":
                ShowLalKitabDebts();
                break;
            case "LKPlanetaryPrediction":
            case "M-LKPlanetaryPrediction":
                ShowLalKitabReadings();
                break;
            case "LKTeva":
            case "M-LKTeva":
                ShowLalKitabTeva();
                break;
            case "LKVarshPrediction":
            case "M-LKVarshPrediction":
                ShowLalKitabVarshReadings();
                break;
            case "LKNotePrediction":
            case "M-LKNotePrediction":
                ShowLalKitabNote();
                break;
            case "LKIntroduction":
            case "M-LKIntroduction":
                ShowLalKitabVarshSpecial();
                break;
            case "LKRatnaIntroduction":
                ShowVarshSpecialReadings();
                break;
            case "NumPrediction":
            case "M-NumPrediction":
                ShowNumerology();
                break;
            case "NumRemediePrediction":
            case "M-NumRemediePrediction":
                ShowNumerologyRemedies();
                break;
            case "VarsheshPrediction":
            case "M-VarsheshPrediction":
                ShowVarshesh();
                break;
            case "MunthaPrediction":
            case "M-MunthaPrediction":
                ShowMuntha();
                break;
            case "MuntheshPrediction":
            case "M-MuntheshPrediction":
                ShowMunthesh();
                break;
            case "VarshLagneshPrediction":
            case "M-VarshLagneshPrediction":
                ShowVarshLagnesh();
                break;
            case "VYogaPrediction":
            case "M-VYogaPrediction":
                ShowVarshYogas();
                break;
        }

        // Cleared after every item, so the next item always starts from its own choice.
        DallaRa.GlobalFunction.ActiveSet = null;
    }

    /// <summary>
    /// Each Wrap helper surrounds text with a start and end marker padded by spaces. The heading,
    /// colored-text and page markers end with CRLF, while the shloka, centered shloka and special
    /// markers do not.
    /// </summary>
    private string WrapTopHeading(string ss)
    {
        string s = " <TopHeadingStart> ";
        string s2 = " <TopHeadingEnd> \r\n";
        ss = s + ss + s2;
        return ss;
    }

    private string WrapSubHeading(string ss)
    {
        string s = " <SubHeadingStart> ";
        string s2 = " <SubHeadingEnd> \r\n";
        ss = s + ss + s2;
        return ss;
    }

    private string WrapSubHeadingLeft(string ss)
    {
        string s = " <SubHeadingLeftStart> ";
        string s2 = " <SubHeadingLeftEnd> \r\n";
        ss = s + ss + s2;
        return ss;
    }

    private string WrapSubHeading2(string ss)
    {
        string s = " <SubHeading2Start> ";
        string s2 = " <SubHeading2End> \r\n";
        ss = s + ss + s2;
        return ss;
    }

    /// <summary>
    /// p 1 returns only the start marker and p 2 only the end marker, ignoring ss, so a shloka can
    /// be opened and closed across separate calls. Any other p wraps ss, so ("x", 0) gives "
    /// &lt;ShlokaTextStart&gt; x &lt;ShlokaTextEnd&gt; ".
    /// </summary>
    private string WrapShloka(string ss, int p)
    {
        string s = " <ShlokaTextStart> ";
        string s2 = " <ShlokaTextEnd> ";
        switch (p)
        {
            case 1:
                ss = s;
                break;
            case 2:
                ss = s2;
                break;
            default:
                ss = s + ss + s2;
                break;
        }

        return ss;
    }

    private string WrapCenteredShloka(string ss)
    {
        string s = " <CenteredShlokaTextStart> ";
        string s2 = " <CenteredShlokaTextEnd> ";
        ss = s + ss + s2;
        return ss;
    }

    /// <summary>
    /// Unlike the Start/End pairs, this uses a &lt;special&gt; and &lt;/special&gt; tag pair.
    /// </summary>
    private string WrapSpecial(string ss)
    {
        string s = " <special> ";
        string s2 = " </special> ";
        ss = s + ss + s2;
        return ss;
    }

    private string WrapSubHeading2Eng(string ss)
    {
        string s = " <SubHeading2EngStart> ";
        string s2 = " <SubHeading2EngEnd> \r\n";
        ss = s + ss + s2;
        return ss;
    }

    /// <summary>
    /// Returns a fixed page-break marker followed by CRLF, with no text of its own.
    /// </summary>
    private string NewPageMarker()
    {
        string result = " <NewPage> \r\n";
        return result;
    }

    private string WrapColoredText(string ss)
    {
        string s = " <ColoredTextStart> ";
        string s2 = " <ColoredTextEnd> \r\n";
        ss = s + ss + s2;
        return ss;
    }
}

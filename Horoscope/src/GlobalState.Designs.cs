using System;
using System.Collections.Generic;
using System.Data;
using DallaRa;
using InputLanguageSelector;

namespace Horoscope
{
    /// <summary>
    /// GlobalState's LeoMaster lookups: chart designs (ChartDesign with its population rows in
    /// ChartPopMaster, BorderDesign), the border type of a chart in the chosen style (StyleMaster,
    /// "Rect" when the style names none, as chartstylemaster reads it), printing styles
    /// (PrintingStyle), ayanamsa names, and the saved astrology option defaults.
    /// </summary>
    public static partial class GlobalState
    {
        /// <summary>Fills design with the ChartDesign rows of a design in one chart style (North
        /// Indian, South Indian, ..., Miscellaneous), in ObjectSeq order, as ChartMaster keys and
        /// draws them, and population with the ChartPopMaster rows that the design names.</summary>
        private static void LoadDesign(string chartStyle, string designName, DataTable design, DataTable population)
        {
            DataTable rows = Query("ChartMaster", "select * from ChartDesign where ChartStyle like @p1 and DesignName like @p2 order by ObjectSeq", chartStyle ?? string.Empty, designName ?? string.Empty);
            design.Clear();
            design.Merge(rows, false, MissingSchemaAction.Add);
            string populationName = designName;
            if (rows.Rows.Count > 0 && rows.Columns.Contains("PopulationName") && rows.Rows[0]["PopulationName"].ToString() != "")
            {
                populationName = rows.Rows[0]["PopulationName"].ToString();
            }
            population.Clear();
            population.Merge(Query("ChartMaster", "select * from ChartPopMaster where PopulationName like @p1", populationName ?? string.Empty), false, MissingSchemaAction.Add);
        }

        /// <summary>The design that the chosen style names for a chart layout (StyleMaster, as
        /// chartstylemaster saves it; "" when the style names none).</summary>
        private static string GetStyleDesignName(string chartName)
        {
            DataTable rows = Query("LeoMaster", "select DesignName from StyleMaster where Style like @p1 and Chart like @p2 and DisplayFlag>=@p3", ChartStyleName ?? string.Empty, chartName ?? string.Empty, MinDisplayFlag);
            return rows.Rows.Count > 0 ? rows.Rows[0][0].ToString() : "";
        }

        /// <summary>The design of the chart layout being drawn (its callers hand the layout's
        /// name), in the chosen style.</summary>
        public static void LoadChartDesignTables(string chartName, byte chartType, byte chartMode, bool showLabels, ref bool flag)
        {
            LoadDesign(chartName, GetStyleDesignName(chartName), ChartDesignTable, ChartPopulationTable);
        }

        public static void LoadChalitDesign(string chartName, byte chartType, byte chartMode, bool showLabels, ref bool flag)
        {
            LoadDesign(chartName, GetStyleDesignName(chartName), ChalitDesignTable, ChalitPopTable);
        }

        /// <summary>A design named in a row of the KP chart's Miscellaneous design
        /// (LoadDesignByPrefix), in that design's style.</summary>
        public static void LoadDesignTables(string designName, string baseDesignName, byte chartType, byte chartMode)
        {
            LoadDesign("Miscellaneous", designName, CuspDesignTable, CuspPopTable);
        }

        /// <summary>A design named in a row of the chalit chart's design, in the layout being
        /// drawn (groupName).</summary>
        public static void LoadShortDesign(string groupName, string designName, byte chartType, byte chartMode)
        {
            LoadDesign(groupName, designName, ShortDesignTable, ShortPopTable);
        }

        /// <summary>A design named in a row of the chart's design, in the layout being drawn
        /// (baseDesignName).</summary>
        public static void LoadSingleChartDesign(string baseDesignName, string designName, byte chartType, byte chartMode)
        {
            LoadDesign(baseDesignName, designName, SingleChartDesignTable, SingleChartPopulationTable);
        }

        /// <summary>The Miscellaneous design whose name starts with prefix.</summary>
        public static void LoadDesignByPrefix(string prefix, string drawType)
        {
            DataTable rows = Query("ChartMaster", "select * from ChartDesign where ChartStyle like 'Miscellaneous' and DesignName like @p1", (prefix ?? string.Empty) + "%");
            string name = rows.Rows.Count > 0 ? rows.Rows[0]["DesignName"].ToString() : prefix;
            LoadDesign("Miscellaneous", name, DesignLookupTable, DesignLookupPopTable);
        }

        public static void LoadBorderDesign(string borderName)
        {
            BorderDesignTable.Clear();
            BorderDesignTable.Merge(Query("ChartMaster", "select * from BorderDesign where BorderName like @p1", borderName ?? string.Empty), false, MissingSchemaAction.Add);
        }

        private static string GetBorderType(string sql, params object[] values)
        {
            DataTable rows = Query("LeoMaster", sql, values);
            string type = rows.Rows.Count > 0 ? rows.Rows[0][0].ToString() : "";
            return type == "" ? "Rect" : type;
        }

        /// <summary>Border type of a chart layout (North Indian, South Indian, ...) in the chosen style.</summary>
        public static string GetChartBorderType(string chartName, byte chartStyle, byte chartMenu, bool frame)
        {
            return GetBorderType("select BorderType from StyleMaster where Style like @p1 and Chart like @p2 and DisplayFlag>=@p3", ChartStyleName ?? string.Empty, chartName ?? string.Empty, MinDisplayFlag);
        }

        public static string GetChalitBorderType(string chartName)
        {
            return GetChartBorderType(chartName, 0, 0, false);
        }

        public static string GetKpBorderType(string chartName)
        {
            return GetChartBorderType(chartName, 0, 0, false);
        }

        private static string GetMiscellaneousBorderType(string designPrefix)
        {
            return GetBorderType("select BorderType from StyleMaster where Style like @p1 and Chart like 'Miscellaneous' and DesignName like @p2 and DisplayFlag>=@p3", ChartStyleName ?? string.Empty, designPrefix + "%", MinDisplayFlag);
        }

        public static string GetLoshuBorderType()
        {
            return GetMiscellaneousBorderType("Loshu");
        }

        public static string GetShannadiBorderType()
        {
            return GetMiscellaneousBorderType("Shannadi");
        }

        public static string GetSudarshanBorderType()
        {
            return GetMiscellaneousBorderType("Sudarshan");
        }

        public static string GetTriptakiBorderType()
        {
            return GetMiscellaneousBorderType("Triptaki");
        }

        public static void SetChartStyleName(string styleName)
        {
            ChartStyleName = styleName;
        }

        /// <summary>Makes a printing style current: its PrintingStyle row, and the paper, pages,
        /// chart style, colours, fonts, borders and printer type that it names.</summary>
        public static void SetPrintingStyleName(string styleName)
        {
            PrintingStyleName = styleName;
            PrintingStyleTable = Query("LeoMaster", "select * from PrintingStyle where StyleName like @p1", styleName ?? string.Empty);
            if (PrintingStyleTable.Rows.Count == 0)
            {
                return;
            }
            DataRow row = PrintingStyleTable.Rows[0];
            PageName = row["Paper"].ToString();
            EndPageName = row["EndPage"].ToString();
            ChartStyleName = row["ChartStyle"].ToString();
            PrintColorScheme = row["PrintColor"].ToString();
            PrintFontScheme = row["PrintFont"].ToString();
            PrintBorderName = row["PrintBorder"].ToString();
            DisplayColorSchemeAlt = row["DisplayColor"].ToString();
            DisplayBorderName = row["DisplayBorder"].ToString();
            DisplayIndex = Convert.ToInt32(row["PrinterType"]);
        }

        /// <summary>Adds the last row of PrintingStyleTable to PrintingStyle.</summary>
        public static void InsertPrintingStyles()
        {
            DataRow row = PrintingStyleTable.Rows[PrintingStyleTable.Rows.Count - 1];
            List<string> columns = new List<string>();
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            foreach (DataColumn c in PrintingStyleTable.Columns)
            {
                columns.Add("[" + c.ColumnName + "]");
                names.Add("@p" + (names.Count + 1));
                values.Add(row[c]);
            }
            DBModule.GetExecuteNonQuery("insert into PrintingStyle(" + string.Join(",", columns) + ") values(" + string.Join(",", names) + ")", names.ToArray(), values.ToArray(), "LeoMaster", true);
        }

        /// <summary>Writes the last row of PrintingStyleTable over the PrintingStyle row of the same StyleName.</summary>
        public static void UpdatePrintingStyles()
        {
            DataRow row = PrintingStyleTable.Rows[PrintingStyleTable.Rows.Count - 1];
            List<string> sets = new List<string>();
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            foreach (DataColumn c in PrintingStyleTable.Columns)
            {
                names.Add("@p" + (names.Count + 1));
                sets.Add("[" + c.ColumnName + "]=" + names[names.Count - 1]);
                values.Add(row[c]);
            }
            names.Add("@p" + (names.Count + 1));
            values.Add(row["StyleName"]);
            DBModule.GetExecuteNonQuery("update PrintingStyle set " + string.Join(",", sets) + " where StyleName like " + names[names.Count - 1], names.ToArray(), values.ToArray(), "LeoMaster", true);
        }

        /// <summary>The ayanamsa names of Ayanamsa_Master (f3 in f2 order), as Ayanamsa_Master lists them.</summary>
        public static void LoadAyanamsaTable()
        {
            DataTable rows = Query("LeoMaster", "select f3 from [Ayanamsa_Master] where DisplayFlag>=@p1 order by f2", MinDisplayFlag);
            List<string> names = new List<string>();
            foreach (DataRow r in rows.Rows)
            {
                if (!names.Contains(r[0].ToString()))
                {
                    names.Add(r[0].ToString());
                }
            }
            AyanamsaNames = names.ToArray();
        }

        /// <summary>
        /// The stored licence text that the start validates. Where activation stores it is not in
        /// the sources, and nothing here stores one, so none is found and the check refuses.
        /// </summary>
        public static string GetLicenseTextFromDb()
        {
            return string.Empty;
        }

        /// <summary>The keyboard back to English (language code 0).</summary>
        public static void ResetDisplayTab()
        {
            LanguageSelector.English();
        }

        /// <summary>The keyboard of the language chosen in ActiveTabIndex.</summary>
        public static void RefreshDisplayTab()
        {
            LanguageSelector.SetKeyBoardLanguage(IntToLanguageName(ActiveTabIndex));
        }

        /// <summary>
        /// The astrology option defaults that RestoreDefaults puts back, and the default place,
        /// kept in LeoPalmAO (OptName 'AstroOptions', Set1: the values joined by '|'). Without a
        /// saved row the engine's current options are the defaults.
        /// </summary>
        public static void LoadAstroOptionsFromDatabase()
        {
            DataTable rows = Query("LeoMaster", "select Set1 from LeoPalmAO where OptName like @p1", "AstroOptions");
            string[] v = rows.Rows.Count > 0 ? rows.Rows[0][0].ToString().Split('|') : new string[0];
            if (v.Length < 26)
            {
                DisplayFlagSet = GlobalFunction.OptCalculationMode;
                AyanamsaCode = GlobalFunction.OptAyanamsaName;
                AyanamsaIndex = GlobalFunction.OptAyanamsaIndex;
                ShowAshtakVarga = GlobalFunction.OptAshtakVarga;
                ShowRahu = GlobalFunction.OptRahu;
                ShowUNP = GlobalFunction.OptUNP;
                ChartStyleIndex = GlobalFunction.OptChartStyle;
                PaddhatiType = GlobalFunction.OptAstPaddhatiType;
                MatchingStyleIndex = GlobalFunction.OptMatchingStyle;
                VarshphalMethodIndex = GlobalFunction.OptVarshphalMethod;
                AstPlanetOrder = GlobalFunction.OptAstPlanetOrd;
                AstRasiOrder = GlobalFunction.OptAstRasiOrd;
                AstHouseOrder = GlobalFunction.OptAstHouse;
                CalendarModeIndex = GlobalFunction.OptCalanderMode;
                CombustionModeIndex = GlobalFunction.OptCombustionMode;
                AshtottariModeIndex = GlobalFunction.OptAshtottariMode;
                return;
            }
            DisplayFlagSet = Convert.ToBoolean(v[0]);
            AyanamsaCode = Convert.ToChar(v[1]);
            AyanamsaIndex = Convert.ToByte(v[2]);
            ShowAshtakVarga = Convert.ToBoolean(v[3]);
            ShowRahu = Convert.ToBoolean(v[4]);
            ShowUNP = Convert.ToBoolean(v[5]);
            ChartStyleIndex = Convert.ToByte(v[6]);
            PaddhatiType = Convert.ToByte(v[7]);
            MatchingStyleIndex = Convert.ToByte(v[8]);
            VarshphalMethodIndex = Convert.ToByte(v[9]);
            AstPlanetOrder = Convert.ToByte(v[10]);
            AstRasiOrder = Convert.ToByte(v[11]);
            AstHouseOrder = Convert.ToByte(v[12]);
            CalendarModeIndex = Convert.ToByte(v[13]);
            CombustionModeIndex = Convert.ToByte(v[14]);
            AshtottariModeIndex = Convert.ToByte(v[15]);
            CountryName = v[16];
            CountryCode = v[17];
            StateName = v[18];
            StateCode = v[19];
            CityName = v[20];
            DistrictName = v[21];
            BirthLatitude.StrToLatLongType(v[22]);
            BirthLongitude.StrToLatLongType(v[23]);
            BirthZone.StrToLatLongType(v[24]);
            TCorDescription = v[25];
        }

        public static void SaveAstroOptionsToDatabase()
        {
            string value = string.Join("|", new string[] {
                DisplayFlagSet.ToString(), AyanamsaCode.ToString(), AyanamsaIndex.ToString(), ShowAshtakVarga.ToString(),
                ShowRahu.ToString(), ShowUNP.ToString(), ChartStyleIndex.ToString(), PaddhatiType.ToString(),
                MatchingStyleIndex.ToString(), VarshphalMethodIndex.ToString(), AstPlanetOrder.ToString(), AstRasiOrder.ToString(),
                AstHouseOrder.ToString(), CalendarModeIndex.ToString(), CombustionModeIndex.ToString(), AshtottariModeIndex.ToString(),
                CountryName, CountryCode, StateName, StateCode, CityName, DistrictName,
                BirthLatitude.LatLongToStrFull(), BirthLongitude.LatLongToStrFull(), BirthZone.LatLongToStrFull(), TCorDescription });
            string[] names = { "@p1", "@p2" };
            if (DBModule.CountRecord("select count(*) from LeoPalmAO where OptName like 'AstroOptions'", "LeoMaster", true) > 0)
            {
                DBModule.GetExecuteNonQuery("update LeoPalmAO set Set1=@p2 where OptName like @p1", names, new object[] { "AstroOptions", value }, "LeoMaster", true);
            }
            else
            {
                DBModule.GetExecuteNonQuery("insert into LeoPalmAO(OptName,Set1) values(@p1,@p2)", names, new object[] { "AstroOptions", value }, "LeoMaster", true);
            }
        }
    }
}

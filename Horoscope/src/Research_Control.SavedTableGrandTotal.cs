/*
 * Recomputes a saved research table and adds TotalRec, GrandTotal and Avg columns to it. Rule rows
 * for TableName come from ResearchFormula and the display rows from BuildResearchTable. Nested
 * loops walk each saved chart row, rule row, enabled filter category, enabled chart slot and
 * gender index. Each pass installs a per-chart SetClass as the global ActiveSet, derives sign,
 * nakshatra, house and transit data, and adds weighted values from ReportCache.ResearchVariableSet
 * to the display row whose Filter, Chart and Graph columns match. The prior ActiveSet is
 * snapshotted first and copied back before the table is bound to datagrid1.
 */
using System;
using System.Data;
using System.Linq;
using System.Resources;
using System.Windows;
using DallaRa;

namespace Horoscope {

    public partial class Research_Control : System.Windows.Controls.UserControl {

        /// <summary>
        /// Returns the DataBaseName of the lowest-numbered rule row saved under TableName, or an
        /// empty string when there is no rule row; filling the grid is a side effect. It reads
        /// GlobalState.ReportCache (ChartRows, DegreeMode, DateColumn, TransitSuffix, AspectRules,
        /// ResearchVariableSet) and GlobalState.SqlCache, so those must be loaded before the call.
        /// It writes ReportCache.FilterMode, ChartTypeToken and ChartChanged, and those stay
        /// changed after it returns.
        /// </summary>
        public string DisplaySavedDataTable_WithGrandTotal(string TableName) {
            // Stays empty when the rule lookup returns no rows, and that empty string is what the
            // caller gets back.
            string Chartwise_DataBase = "";
            // Switches the control to grid mode: the progress panel, the second progress bar and
            // the result panel are collapsed, while the progress count and datagrid1 are shown.
            ProgressPanel.Visibility = Visibility.Collapsed;
            this.pogressbar2.Visibility = Visibility.Collapsed;
            this.ProgressCount.Visibility = Visibility.Visible;
            this.ResultPanel.Visibility = Visibility.Collapsed;
            this.datagrid1.Visibility = Visibility.Visible;
            // Single quotes in the rule name are doubled so an apostrophe stays inside the SQL
            // literal, and a null name becomes an empty one; for example Rule's gives
            // RuleName='Rule''s'. ORDER BY RuleNo fixes the row order. Row.RowIndex later indexes
            // both this table and ResearchVariableSet._ResearchTypeVariables, so both follow that
            // order.
            string Query = "Select * from ResearchFormula where RuleName='" + (TableName ?? "").Replace("'", "''") + "' order by RuleNo";
            // Rows are read from the Research\LeoResearch store. Each row holds one rule's
            // comma-separated flag fields (Sex, Filter, FilterOption, ChartType), its
            // ResearchType, its CalculationOptions and its DataBaseName.
            DataTable SubDirDt = DallaRa.DBModule.GetDataTable(Query, "Research" + "\\" + "LeoResearch", false);
            // With zero rule rows nothing is read here, and the rule loop further down never runs,
            // so every display row keeps TotalRec 0, GrandTotal 0 and Avg 0.
            if (SubDirDt.Rows.Count > 0) {
                // Only the first row's DataBaseName is taken; names held by later rule rows are
                // not returned.
                Chartwise_DataBase = SubDirDt.Rows[0]["DataBaseName"].ToString();
            }
            // Data carries the shared lookup context (Period, Table, Signs, Names, PeriodPrefixes,
            // Rating). It is later handed to State and to each aggregator object through their
            // Source or GraphState fields.
            ChartData Data = new ChartData();
            ChartDataBuilder Asd = new ChartDataBuilder();
            // The one Asd instance builds the table, loads the formula settings and maps chart
            // codes for the whole call, and Data keeps it as its Period.
            Data.Period = Asd;
            // Builds the display table for the same rule name and store. Each row has Filter,
            // Chart and Graph text columns, and those three values are the key every accumulation
            // below uses to find its row.
            DataTable dt_tempdisplaytable = Asd.BuildResearchTable(TableName, "Research" + "\\" + "LeoResearch", false, "");
            Data.Table = dt_tempdisplaytable;
            // The three result columns are added to the built table rather than read from storage,
            // so every call starts its totals from nothing.
            dt_tempdisplaytable.Columns.Add("TotalRec", typeof(int));
            // GrandTotal and Avg are float columns. TotalRec counts how many passes added to a
            // row, and Avg later divides by it.
            dt_tempdisplaytable.Columns.Add("GrandTotal", typeof(float));
            dt_tempdisplaytable.Columns.Add("Avg", typeof(float));
            // Every row is seeded with zeros because each accumulation step reads the current
            // value with Convert.ToSingle or Convert.ToInt32, which throw on DBNull, before adding
            // to it.
            for (int j = 0; j < dt_tempdisplaytable.Rows.Count; j++) {
                dt_tempdisplaytable.Rows[j]["TotalRec"] = 0;
                dt_tempdisplaytable.Rows[j]["GrandTotal"] = 0;
                dt_tempdisplaytable.Rows[j]["Avg"] = 0;
            }
            // Commits the seeded values so the rows start in the Unchanged state before
            // accumulation begins.
            dt_tempdisplaytable.AcceptChanges();
            // Loads the saved formula settings for this rule name into Asd once, ahead of every
            // per-chart call that goes through it (UpdateIfChanged, MapIndexToSignCode,
            // ParseDegreeValues, MapSignCodeToIndex).
            Asd.LoadFormulaSettings(TableName, "Research" + "\\" + "LeoResearch");
            // The thirteen slots match the thirteen bodies named in Rs2, with index 0 for the
            // ascendant. AyanDeg and RasiDeg are replaced on every pass, and RasiDeg, RasiDeg3 and
            // NxDeg are replaced through ShowChart's out parameters, so these first arrays only
            // give the variables a value before the loop.
            double[] AyanDeg = new double[13];
            Byte[] RasiDeg = new Byte[13];
            Byte[] RasiDeg2 = new Byte[13];
            Byte[] RasiDeg3 = new Byte[13];
            Byte[] NxDeg = new Byte[13];
            // VarshData is passed by ref to every ShowChart call, and VargChart is the one chart
            // object used for all of those calls.
            DallaRa.VarshPhal VarshData = new DallaRa.VarshPhal();
            DallaRa.LeoChart VargChart = new DallaRa.LeoChart();
            // The global ActiveSet is replaced for every chart processed below. Its input values,
            // calculations, astro options and horary data are therefore copied into a separate
            // SetClass here and copied back after the loop. When no set is active, the snapshot
            // stays null and the method clears ActiveSet at the end instead.
            DallaRa.SetClass TempActiveSet = null;
            if (DallaRa.GlobalFunction.ActiveSet != null) {
                TempActiveSet = new DallaRa.SetClass();
                TempActiveSet.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
                TempActiveSet.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
                TempActiveSet.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);
                TempActiveSet.CopyHoraryData(ref DallaRa.GlobalFunction.ActiveSet);
            }
            // Rs supplies the label prefix for filter mode 0, indexed by Category.Value 0..9; for
            // example category 1 with sign 5 gives the label Sun5.
            string[] Rs = { "L", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket" };
            // Rs2 names the thirteen bodies by index (0 Asc, 1..9 Sun to Ket, 10..12 the outer
            // planets). It is used to build the Graph text that the Yoga, Transit and some Dasha
            // steps match against.
            string[] Rs2 = { "Asc", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket", "Ura", "Nep", "Plu" };
            // Rs2en puts None at index 0 so sign numbers 1..12 index their names directly. Filter
            // modes 3 and 4 use it to turn a half-sign or third-sign number back into a sign name.
            string[] Rs2en = { "None", "Ari", "Tau", "Gem", "Can", "Leo", "Vir", "Lib", "Sco", "Sag", "Cap", "Aqu", "Pis" };
            // Data.Signs shares names 1..9 with Rs2 but has All at index 0. The Dasha house,
            // planet and aspect steps build their Graph text from it.
            Data.Signs = new string[10] { "All", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket" };
            // The chart names are taken from resource language index 0, not the current UI
            // language. They are expanded from the AstroChartTypeNm template, the first segment is
            // dropped and at most 24 are kept. Every accumulation compares the row's Chart column
            // with Data.Names at MapSignCodeToIndex of the current chart type token, so these
            // names have to equal the text in the built table.
            ResourceManager ResMgr = GlobalState.SetLanguageByIndex(0);
            Data.Names = GlobalState.ExpandTemplateSegments(ResMgr.GetString("AstroChartTypeNm"), ref ResMgr).Skip(1).Take(24).ToArray();
            DataRow[] StrSubdir;
            // Each cached chart row with SubGroupNo above 0 is one saved chart, and charts are
            // processed in ascending SubGroupNo order. The row's SubDirDetail, PlanetDegree and
            // HelioDegree columns feed the calculations, and for dated research so do its date and
            // transit columns.
            StrSubdir = GlobalState.ReportCache.ChartRows.Select("SubGroupNo>0", "SubGroupNo ASC");
            // Indexed by Data.Rating 0..2, these prefixes start every Dasha Graph text, so the
            // chosen period level selects a different set of display rows.
            Data.PeriodPrefixes = new string[3] { "MD-", "AD-", "PD-" };
            // SubResAct holds per-planet enable flags and is filled only by a DashaPln option. The
            // LordPln and LordPlnAspects branches read it, so they rely on a DashaPln option
            // having been parsed earlier, either in the same option list or in an earlier pass.
            // The value is kept for the rest of the call.
            string[] SubResAct = null;
            // Data.Rating selects the Dasha level (0, 1 or 2) and is set only by an MDADPD option.
            // It starts at 0 and otherwise keeps whatever value the last such option gave, across
            // charts and rules.
            Data.Rating = 0;
            // One pass per saved chart; everything inside is recomputed from this chart's stored
            // fields.
            for (int SubDirIndex = 0; SubDirIndex < StrSubdir.Length; SubDirIndex++) {
                FilterConfig Filter = new FilterConfig();
                // SubDirDetail is a comma list read by position: 0 is the sex, 1 the date, 2 the
                // time, 6 and 7 the latitude and longitude, 8 the zone and 9 the time correction
                // code. The list needs at least ten fields for these positions to exist.
                string[] SubDirDetail = StrSubdir[SubDirIndex]["SubDirDetail"].ToString().Split(',');
                DallaRa.DtType DtChart = new DallaRa.DtType();
                DtChart.StrToDtType(SubDirDetail[1]);
                // Holds the computed table index in the house-lord and sign-based transit steps,
                // and is reused from one step to the next.
                int Filter_RAS_NX_GS2_GS3_Option_ValueForShow = 0;
                // Holds the computed lookup index in most Yoga and Dasha steps below; each step
                // overwrites it before use.
                byte CalcSex = 0;
                // Per-chart defaults. Label is rebuilt for every chart slot, and Count and Index
                // are overwritten for every rule row and gender pass.
                Filter.Label = "";
                string[] EachCalculationOption = null;
                Filter.Count = 1;
                Filter.Index = 2;
                // The gender range defaults to 0..2 and is declared per chart. A rule row whose
                // Sex field has no flag set therefore keeps the range left by the previous rule
                // row of the same chart.
                byte ConsiderGenderResult = 0;
                byte EndGenderCount = 2;
                // Row, Category and ChartCursor carry the loop positions. They are handed to State
                // and to each aggregator object so those can index the same ResearchVariableSet
                // cell.
                IndexState Row = new IndexState();
                // One pass per rule row of the saved table, in RuleNo order.
                for (Row.RowIndex = 0; Row.RowIndex < SubDirDt.Rows.Count; Row.RowIndex++) {
                    // Filter.Count is the number of subgroups. With DataBaseOption 0 it is the
                    // number of entries in SubGroupName (for example A,B,C gives 3), or 1 when the
                    // name is empty. Any other option takes the count of SqlCache.SubGroups.
                    // Transit and Dasha steps sum over subgroups 0..Count-1, while Yoga steps use
                    // Count itself as the index of their factor slot.
                    if (Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["DataBaseOption"]) == 0) {
                        if (SubDirDt.Rows[Row.RowIndex]["SubGroupName"].ToString().Length > 0) {
                            Filter.Count = SubDirDt.Rows[Row.RowIndex]["SubGroupName"].ToString().Split(',').Length;
                        } else {
                            Filter.Count = 1;
                        }
                    } else {
                        // Database-backed subgroups ignore SubGroupName entirely.
                        Filter.Count = GlobalState.SqlCache.SubGroups.Count;
                    }
                    // The Sex field is a comma list of at least five 0/1 flags, and the first set
                    // flag picks the gender range walked below. Flag 0 defers to the query
                    // settings: both genders gives 0..1, GenderOption 0, 1 or 2 gives 0..0, 1..1
                    // or 2..2, and any other value leaves the range unchanged. Flags 1 to 4 give
                    // 0..0, 1..1, 2..2 and 0..1. Each flag that is read must parse as a byte.
                    if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["Sex"].ToString().Split(',')[0]))) {
                        if (GlobalState.SqlCache.BothGenders) {
                            ConsiderGenderResult = 0; EndGenderCount = 1;
                        } else if (GlobalState.SqlCache.GenderOption == 0) {
                            ConsiderGenderResult = 0; EndGenderCount = 0;
                        } else if (GlobalState.SqlCache.GenderOption == 1) {
                            ConsiderGenderResult = 1; EndGenderCount = 1;
                        } else if (GlobalState.SqlCache.GenderOption == 2) {
                            ConsiderGenderResult = 2; EndGenderCount = 2;
                        }
                    } else if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["Sex"].ToString().Split(',')[1]))) {
                        ConsiderGenderResult = 0; EndGenderCount = 0;
                    } else if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["Sex"].ToString().Split(',')[2]))) {
                        ConsiderGenderResult = 1; EndGenderCount = 1;
                    } else if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["Sex"].ToString().Split(',')[3]))) {
                        ConsiderGenderResult = 2; EndGenderCount = 2;
                    } else if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["Sex"].ToString().Split(',')[4]))) {
                        ConsiderGenderResult = 0; EndGenderCount = 1;
                    }
                    // There are ten filter categories, one per entry of Rs. Category.Value is also
                    // the body index p used to build the filter label, and the second index into
                    // ResearchVariableSet.
                    CategoryIndexHolder Category = new CategoryIndexHolder();
                    for (Category.Value = 0; Category.Value < 10; Category.Value++) {
                        // The Filter field's entries 1..10 enable the categories; entry 0 is not
                        // read here.
                        if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["Filter"].ToString().Split(',')[Category.Value + 1]))) {
                            // The first set FilterOption flag sets the global
                            // ReportCache.FilterMode: flag 0 copies SqlCache.FilterMode, and flags
                            // 1 to 6 give modes 0 to 5. With no flag set, the mode keeps its
                            // previous value, which may come from an earlier category, rule or
                            // call.
                            if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["FilterOption"].ToString().Split(',')[0]))) {
                                // FilterMode lives on the shared ReportCache, so the mode chosen
                                // here is what the label switch reads for every slot of this
                                // category.
                                GlobalState.ReportCache.FilterMode = GlobalState.SqlCache.FilterMode;
                            } else if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["FilterOption"].ToString().Split(',')[1]))) {
                                GlobalState.ReportCache.FilterMode = 0;
                            } else if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["FilterOption"].ToString().Split(',')[2]))) {
                                GlobalState.ReportCache.FilterMode = 1;
                            } else if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["FilterOption"].ToString().Split(',')[3]))) {
                                GlobalState.ReportCache.FilterMode = 2;
                            } else if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["FilterOption"].ToString().Split(',')[4]))) {
                                GlobalState.ReportCache.FilterMode = 3;
                            } else if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["FilterOption"].ToString().Split(',')[5]))) {
                                GlobalState.ReportCache.FilterMode = 4;
                            } else if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["FilterOption"].ToString().Split(',')[6]))) {
                                GlobalState.ReportCache.FilterMode = 5;
                            }
                            // Six chart slots per category: slots 0..4 stand for chart types 0..4,
                            // and slot 5 stands for type 12.
                            ChartTypeCursor ChartCursor = new ChartTypeCursor();
                            for (ChartCursor.ChartIndex = 0; ChartCursor.ChartIndex < 6; ChartCursor.ChartIndex++) {
                                // A fresh State per slot collects the cursors, the filter, the
                                // shared Data, the period lords and the running Total, which the
                                // aggregator objects read and write.
                                LordHouseState State = new LordHouseState();
                                State.ElementIndex = ChartCursor;
                                State.CategoryIndex = Category;
                                State.RootIndex = Row;
                                State.Filter = Filter;
                                State.Source = Data;
                                // ChartType flag 0 means "use the current global chart type". The
                                // chart is then processed only on the first slot, which stops the
                                // same chart being scored once for every slot.
                                if (Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["ChartType"].ToString().Split(',')[0]))) {
                                    // Reads the query's chart type token and lets Asd update
                                    // ReportCache.ChartTypeToken by ref, recording in ChartChanged
                                    // whether it changed.
                                    byte CurrentChartType = GlobalState.SqlCache.ChartTypeToken;
                                    GlobalState.ReportCache.ChartChanged = Asd.UpdateIfChanged(CurrentChartType, ref GlobalState.ReportCache.ChartTypeToken);
                                    // The token update above still runs on the skipped slots
                                    // before the continue.
                                    if (ChartCursor.ChartIndex > 0) {
                                        continue;
                                    }
                                } else {
                                    // Otherwise ChartType entries 1..6 enable slots 0..5 one by
                                    // one, and a disabled slot is skipped before any chart work is
                                    // done.
                                    if (!Convert.ToBoolean(Convert.ToByte(SubDirDt.Rows[Row.RowIndex]["ChartType"].ToString().Split(',')[ChartCursor.ChartIndex + 1]))) {
                                        continue;
                                    }
                                    // Slot numbers map to chart types one for one except the last:
                                    // slot 3 gives 3, and slot 5 gives 12. The mapped type becomes
                                    // the global token that ShowChart and the Chart-column lookups
                                    // use.
                                    int ChartType = ChartCursor.ChartIndex;
                                    if (ChartCursor.ChartIndex == 5) {
                                        ChartType = 12;
                                    }
                                    // ReportCache.ChartTypeToken is global, so after the loop it
                                    // holds the chart type of the last slot processed.
                                    GlobalState.ReportCache.ChartTypeToken = Asd.MapIndexToSignCode(ChartType);
                                }
                                // The SetClass for this pass is rebuilt from the chart's stored
                                // fields for every enabled slot, so each slot starts from the same
                                // birth data.
                                DallaRa.SetClass TempSets = new DallaRa.SetClass();
                                DallaRa.DtType TmpDoB = new DallaRa.DtType();
                                // Date, time, latitude, longitude and zone each go through the
                                // string parser of their own DallaRa type.
                                TmpDoB.StrToDtType(SubDirDetail[1]);
                                TempSets.DOB = TmpDoB;
                                DallaRa.TmType TmpToB = new DallaRa.TmType();
                                TmpToB.StrToTmType(SubDirDetail[2]);
                                TempSets.TOB = TmpToB;
                                DallaRa.LatLongType TmpLat = new DallaRa.LatLongType();
                                TmpLat.StrToLatLongType(SubDirDetail[6]);
                                TempSets.Latitude = TmpLat;
                                DallaRa.LatLongType TmpLong = new DallaRa.LatLongType();
                                TmpLong.StrToLatLongType(SubDirDetail[7]);
                                TempSets.Longitude = TmpLong;
                                DallaRa.LatLongType TmpZone = new DallaRa.LatLongType();
                                TmpZone.StrToLatLongType(SubDirDetail[8]);
                                TempSets.Zone = TmpZone;
                                // The correction text is kept as it is. Its value is found by
                                // converting the text to a single character, looking up that
                                // character's list index, and mapping the index to a value.
                                // Convert.ToChar on a string requires exactly one character.
                                TempSets.TCorString = SubDirDetail[9];
                                TempSets.TCor = DallaRa.GlobalFunction.GetTCorValFromIndex(DallaRa.GlobalFunction
 .GetTCorListIndex(Convert.ToChar(TempSets.TCorString)));
                                // From here on, the global ActiveSet is this chart's SetClass, so
                                // DallaRa code that reads the global ActiveSet sees this chart.
                                // Its Sex comes from detail field 0 and is compared with the
                                // gender index further down.
                                DallaRa.GlobalFunction.ActiveSet = null;
                                DallaRa.GlobalFunction.ActiveSet = TempSets;
                                DallaRa.GlobalFunction.ActiveSet.Sex = Convert.ToByte(SubDirDetail[0]);
                                // SetAstroData prepares the astronomy object. Days turns the birth
                                // date and time into the day count used as the birth moment for
                                // the Dasha calculation.
                                DallaRa.Astronomy UTC = new DallaRa.Astronomy();
                                UTC.SetAstroData();
                                double Days = UTC.Days(DallaRa.GlobalFunction.ActiveSet.DOB, DallaRa.GlobalFunction
 .ActiveSet.TOB);
                                // Body longitudes come from the chart row's stored PlanetDegree
                                // and HelioDegree text, combined according to
                                // ReportCache.DegreeMode, rather than being recalculated from the
                                // birth data.
                                DallaRa.GlobalFunction.ActiveSet.PlanetDegree =
 Asd.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, StrSubdir[SubDirIndex]["PlanetDegree"].ToString(), StrSubdir[SubDirIndex]["HelioDegree"].ToString());
                                // Sign and nakshatra numbers are derived element by element from
                                // those longitudes and stored on ActiveSet; NakDeg below keeps the
                                // nakshatra array.
                                DallaRa.GlobalFunction.ActiveSet.Rasi = DallaRa.GlobalFunction.ActiveSet.PlanetDegree
 .Select<double, byte>(ToSignNumberAlt).ToArray();
                                DallaRa.GlobalFunction.ActiveSet.Nakshatra = DallaRa.GlobalFunction.ActiveSet.PlanetDegree
 .Select<double, byte>(ToNakshatraNumberAlt).ToArray();
                                // AyanDeg is a separate array built element by element from the
                                // same longitudes. Filter modes 3 and 4 read its position within
                                // the sign. AyDeg, element 2 (Mon in Rs2), feeds the Dasha
                                // calculation.
                                AyanDeg = DallaRa.GlobalFunction.ActiveSet.PlanetDegree.Select<double, double>(PassThroughDegree).ToArray();
                                // This value is replaced by ShowChart before it is read. All sign
                                // lookups below therefore use the signs of the chart type selected
                                // for this slot, while NakDeg and AyanDeg stay those of the stored
                                // longitudes.
                                RasiDeg = DallaRa.GlobalFunction.ActiveSet.Rasi;
                                byte[] NakDeg = DallaRa.GlobalFunction.ActiveSet.Nakshatra;
                                Byte[] dashaLords = new byte[5];
                                double AyDeg = AyanDeg[2];
                                // State.Signs holds the three period lords filled by the Dasha
                                // step; for other research types they stay 0.
                                State.Signs = new byte[3];
                                // These lord counts are local to this slot pass and start from
                                // zero each time.
                                int[] dashaLordCounts = new int[10];
                                int[][] dss = new int[10][];
                                int[][][] dsr = new int[10][][];
                                string tstr = "";
                                double daysTemp = 0;
                                double[] FpWithCoreAndSayan;
                                double[] databeeforehand;
                                // Dasha research measures periods at a target date. That date is
                                // the chart row's DateColumn value when that column is configured
                                // and the cell is not empty, and today otherwise; the time is
                                // always 12:00:00.
                                if (SubDirDt.Rows[Row.RowIndex]["ResearchType"].ToString() == "Dasha") {
                                    if (GlobalState.ReportCache.DateColumn != "") {
                                        if (StrSubdir[SubDirIndex][GlobalState.ReportCache.DateColumn].ToString().Length == 0) {
                                            TmpDoB = new DallaRa.DtType();
                                            // In a custom format the / stands for the current
                                            // culture's date separator, so the text handed to
                                            // StrToDtType follows the machine's culture.
                                            tstr = DateTime.Now.ToString("dd/MM/yyyy");
                                            TmpDoB.StrToDtType(tstr);
                                            TmpToB = new DallaRa.TmType();
                                            TmpToB.StrToTmType("12:00:00");
                                        } else {
                                            TmpDoB = new DallaRa.DtType();
                                            TmpDoB.StrToDtType(StrSubdir[SubDirIndex][GlobalState.ReportCache.DateColumn].ToString());
                                            TmpToB = new DallaRa.TmType();
                                            TmpToB.StrToTmType("12:00:00");
                                        }
                                    } else {
                                        // The same today-at-noon fallback as the empty-cell case.
                                        TmpDoB = new DallaRa.DtType();
                                        tstr = DateTime.Now.ToString("dd/MM/yyyy");
                                        TmpDoB.StrToDtType(tstr);
                                        TmpToB = new DallaRa.TmType();
                                        TmpToB.StrToTmType("12:00:00");
                                    }
                                    // Day count for the target moment; together with Days for the
                                    // birth moment, it fixes which periods are running.
                                    daysTemp = UTC.Days(TmpDoB, TmpToB);
                                    DallaRa.DashasResearch NewD = new DallaRa.DashasResearch();
                                    // dashaLords[1..3] receive the main, sub and sub-sub period lords,
                                    // which are kept in State.Signs[0..2].
                                    NewD.GetDasaDetailsForResearch(Convert.ToByte(4), AyDeg, Days, daysTemp, out dashaLords);
                                    State.Signs[0] = dashaLords[1];
                                    State.Signs[1] = dashaLords[2];
                                    State.Signs[2] = dashaLords[3];
                                    // Each array is filled with ten entries before counting.
                                    // dashaLordCounts and dss have ten entries, so lords read from
                                    // indexes 1..3 must be 0..9.
                                    dss = dss.Select<int[], int[]>(CreateTenSlots).ToArray();
                                    dsr = dsr.Select<int[][], int[][]>(BuildArrayTable).ToArray();
                                    // Lords 3, 5 and 7 would raise dashaLordCounts[3], dss[3][5]
                                    // and dsr[3][5][7] by one.
                                    dashaLordCounts[dashaLords[1]]++;
                                    dss[dashaLords[1]][dashaLords[2]]++;
                                    dsr[dashaLords[1]][dashaLords[2]][dashaLords[3]]++;
                                }
                                // Transit arrays default to zeros, so for non-transit research
                                // these thirteen slots stay 0.
                                databeeforehand = new double[13];
                                byte[] rte1 = new byte[13];
                                byte[] rte2 = new byte[13];
                                byte[] rte3 = new byte[13];
                                byte[] rte4 = new byte[13];
                                // Transit positions come from one of two sources. Without a
                                // DateColumn, or with an empty cell in it, positions are computed
                                // for today at noon with CalcPlnDegreeSayan. With a date in the
                                // cell, the stored PD_ and PDHelio_ columns for
                                // ReportCache.TransitSuffix are used instead.
                                if (SubDirDt.Rows[Row.RowIndex]["ResearchType"].ToString() == "Transit") {
                                    if (GlobalState.ReportCache.DateColumn != "") {
                                        if (StrSubdir[SubDirIndex][GlobalState.ReportCache.DateColumn].ToString().Length == 0) {
                                            TmpDoB = new DallaRa.DtType();
                                            tstr = DateTime.Now.ToString("dd/MM/yyyy");
                                            TmpDoB.StrToDtType(tstr);
                                            TmpToB = new DallaRa.TmType();
                                            TmpToB.StrToTmType("12:00:00");
                                            daysTemp = UTC.Days(TmpDoB, TmpToB);
                                            // The two CalcPlnDegreeSayan calls differ only in
                                            // their mode argument. Their results are joined with
                                            // commas into the two text inputs ParseDegreeValues
                                            // takes, so computed positions pass through the same
                                            // parsing as stored ones.
                                            FpWithCoreAndSayan = UTC.CalcPlnDegreeSayan(daysTemp, 3);
                                            string fp = string.Join(",", FpWithCoreAndSayan);
                                            FpWithCoreAndSayan = UTC.CalcPlnDegreeSayan(daysTemp, 2);
                                            string sy = string.Join(",", FpWithCoreAndSayan);
                                            databeeforehand = Asd.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, fp, sy);
                                        } else {
                                            // The transit columns are named PD_ and PDHelio_ plus
                                            // ReportCache.TransitSuffix, and both must exist in
                                            // ChartRows. The date in the cell only decides that
                                            // these stored columns are read.
                                            string fp = StrSubdir[SubDirIndex]["PD_" + GlobalState.ReportCache.TransitSuffix].ToString();
                                            string sy = StrSubdir[SubDirIndex]["PDHelio_" + GlobalState.ReportCache.TransitSuffix].ToString();
                                            databeeforehand = Asd.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, fp, sy);
                                        }
                                    } else {
                                        // The same today-at-noon computation as for an empty date
                                        // cell.
                                        TmpDoB = new DallaRa.DtType();
                                        tstr = DateTime.Now.ToString("dd/MM/yyyy");
                                        TmpDoB.StrToDtType(tstr);
                                        TmpToB = new DallaRa.TmType();
                                        TmpToB.StrToTmType("12:00:00");
                                        daysTemp = UTC.Days(TmpDoB, TmpToB);
                                        FpWithCoreAndSayan = UTC.CalcPlnDegreeSayan(daysTemp, 3);
                                        string fp = string.Join(",", FpWithCoreAndSayan);
                                        FpWithCoreAndSayan = UTC.CalcPlnDegreeSayan(daysTemp, 2);
                                        string sy = string.Join(",", FpWithCoreAndSayan);
                                        databeeforehand = Asd.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, fp, sy);
                                    }
                                    for (int body = 0; body < 13; body++) {
                                        // rte1 is the 0-based sign (longitude / 30), and rte2 is
                                        // the 0-based nakshatra (longitude × 3 / 40, one nakshatra
                                        // being 13°20′). For 95.5° that gives sign 3 and nakshatra
                                        // 7, so NakNumber is 8 and rte3 gets nLord((8 − 1) mod 9 +
                                        // 1) = nLord(8).
                                        rte1[body] = (byte)Math.Floor(databeeforehand[body] / 30);
                                        rte2[body] = (byte)Math.Floor(databeeforehand[body] * 3 / 40);
                                        byte NakNumber = (byte)(Math.Floor(databeeforehand[body] * 3 / 40) + 1);
                                        rte3[body] = DallaRa.Astronomy.nLord((int)CalculationHelpers.FloorRemainderFloat(NakNumber - 1, 9f) + 1);
                                        // Slots 0 and 10..12 are cleared on every turn of the
                                        // loop, so after it only bodies 1..9 carry a nakshatra
                                        // lord.
                                        rte3[0] = 0; rte3[10] = 0; rte3[11] = 0; rte3[12] = 0;
                                    }
                                    // The transit ascendant's 0-based sign, taken from body 0.
                                    sbyte AscRasi = Convert.ToSByte(Math.Truncate(databeeforehand[0] / 30));
                                    // rte4[u] is the lord of the u-th house counted from the
                                    // transit ascendant, which is sign ((AscRasi + u − 1) mod 12)
                                    // + 1. With AscRasi 3, house 1 is sign 4 and house 10 wraps to
                                    // sign 1. rte4[0] stays 0.
                                    for (int u = 1; u <= 12; u++) {
                                        rte4[u] = DallaRa.Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(AscRasi + u - 1, 12f) + 1f));
                                    }
                                }
                                // ShowChart yields the sign array for the chart type in
                                // ReportCache.ChartTypeToken. From here on, RasiDeg drives houses,
                                // lords, filter labels and most table indexes. The code treats its
                                // values as signs 1..12: RasiDeg2 holds them one lower, and the
                                // transit steps add the 1 back.
                                VargChart.ShowChart(GlobalState.ReportCache.ChartTypeToken, out RasiDeg, out RasiDeg3, out NxDeg, ref VarshData);
                                Byte[] HDiff = new Byte[13];
                                Byte[] HLord = new Byte[13];
                                // HDiff[i] is the house of body i counted from RasiDeg[0].
                                // HDiff[0] is fixed at 1 because index 0 is the ascendant itself.
                                HDiff[0] = 1;
                                for (int house = 1; house <= 12; house++) {
                                    HDiff[house] = (byte)CalculationHelpers.ModuloOneBased(RasiDeg[house] - RasiDeg[0], 12);
                                    // HLord[h] is the lord of house h, sign ((RasiDeg[0] + h − 2)
                                    // mod 12) + 1, so house 1 is RasiDeg[0] itself. With
                                    // RasiDeg[0] = 4, house 1 is sign 4 and house 10 wraps to sign
                                    // 1. HLord[0] stays 0.
                                    HLord[house] = DallaRa.Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(RasiDeg[0] + house - 2, 12f) + 1f));
                                }
                                // RasiDeg2 is RasiDeg with each value one lower, the 0-based sign
                                // used by the transit comparisons.
                                RasiDeg2 = RasiDeg.Select<byte, byte>(DecrementByte).ToArray();
                                // State.Sign becomes the third index into ResearchVariableSet.
                                // Filter.Label is the prefix that a display row's Filter column
                                // must start with, followed by a hyphen. Both depend on the filter
                                // mode and on p, the category's body index.
                                State.Sign = 0;
                                Filter.Label = "";
                                int p = Category.Value;
                                if (GlobalState.ReportCache.FilterMode == 0) {
                                    // Mode 0 uses the body's sign: body 1 in sign 5 gives Sign 5
                                    // and label Sun5.
                                    State.Sign = RasiDeg[p];
                                    Filter.Label = Rs[p] + State.Sign;
                                } else if (GlobalState.ReportCache.FilterMode == 1) {
                                    // Mode 1 uses the body's nakshatra from the stored longitudes:
                                    // body 1 in nakshatra 12 gives label Nx1-12.
                                    State.Sign = NakDeg[p];
                                    Filter.Label = "Nx" + p + "-" + State.Sign;
                                } else if (GlobalState.ReportCache.FilterMode == 2) {
                                    // Mode 2 adds three quarters of the sign number, floored, to
                                    // the nakshatra. Nakshatra 10 in sign 4 gives 10 + floor(12 /
                                    // 4) = 13, and label Case_Nx1-13 for body 1.
                                    State.Sign = (byte)(NakDeg[p] + Convert.ToInt32(Math.Floor((double)(RasiDeg[p] * 3 / 4f))));
                                    Filter.Label = "Case_Nx" + p + "-" + State.Sign;
                                } else if (GlobalState.ReportCache.FilterMode == 3) {
                                    // Mode 3 splits each sign into halves at 15°: the first half
                                    // gives Sign = 2 × sign − 1, the second gives 2 × sign. At
                                    // 100° in sign 4, 100 mod 30 = 10, so Sign = 7. Seven is odd,
                                    // so the half is 1, and Rs2en[floor(7 / 2 + 0.5)] = Rs2en[4] =
                                    // Can, giving label Rasi1Deg2-Can-1 for body 1.
                                    int qr = (CalculationHelpers.FloorRemainder(AyanDeg[p], 30) < 15) ? 1 : 2;
                                    int qr2 = (qr == 2) ? 0 : 1;
                                    State.Sign = (byte)(RasiDeg[p] * 2 - qr2);
                                    // qr is recomputed from the parity of Sign, so the label shows
                                    // 1 for the first half and 2 for the second.
                                    qr = ((State.Sign % 2) == 0) ? 2 : 1;
                                    // Halving and adding 0.5 before flooring maps Sign 7 and 8
                                    // both to Rs2en[4], so the label's sign name is the original
                                    // sign.
                                    string RasiStr = Rs2en[Convert.ToInt32(Math.Floor(State.Sign / 2d + 0.5))] + "-" + qr;
                                    Filter.Label = "Rasi" + p + "Deg2" + "-" + RasiStr;
                                } else if (GlobalState.ReportCache.FilterMode == 4) {
                                    // Mode 4 splits each sign into thirds at 10° and 20°, giving
                                    // Sign = 3 × sign − 2, − 1 or − 0. At 100° in sign 4, 100 mod
                                    // 30 = 10 falls in the second third, so Sign = 11. Then 11 mod
                                    // 3 = 2 and Rs2en[round(11 / 3 + 0.4)] = Rs2en[4] = Can,
                                    // giving label Rasi1Deg3-Can-2 for body 1.
                                    int a4 = (CalculationHelpers.FloorRemainder(AyanDeg[p], 30) < 10) ? 1 : ((CalculationHelpers.FloorRemainder(AyanDeg[p], 30) >= 10) && (CalculationHelpers.FloorRemainder(AyanDeg[p], 30) < 20)) ? 2 : 3;
                                    int a6 = (a4 == 3) ? 0 : ((a4 == 2) ? 1 : 2);
                                    State.Sign = (byte)(RasiDeg[p] * 3 - a6);
                                    // a4 is recomputed from Sign mod 3, with 0 meaning the third
                                    // part, so the label ends in -1, -2 or -3.
                                    a4 = (State.Sign % 3) == 0 ? 3 : (State.Sign % 3);
                                    // Adding 0.4 before rounding maps Sign 10, 11 and 12 all to 4:
                                    // 3.73, 4.07 and 4.4 each round to 4.
                                    string RasiStr = Rs2en[Convert.ToInt32(Math.Round(State.Sign / 3d + 0.4))] + "-" + a4;
                                    Filter.Label = "Rasi" + p + "Deg3" + "-" + RasiStr;
                                } else if (GlobalState.ReportCache.FilterMode == 5) {
                                    // Mode 5 keeps Sign 0 and labels every pass No Filter; any
                                    // other mode value leaves Sign 0 and an empty label.
                                    Filter.Label = "No Filter";
                                }
                                // Clears the running Total at the start of each slot pass; most
                                // steps below also reset it before or after their own use.
                                State.Total = 0f;
                                // CalculationOptions is a #-separated list of entries of the form
                                // Name:flags, where flags is a comma list whose entry 0 is in most
                                // options the master switch.
                                EachCalculationOption = SubDirDt.Rows[Row.RowIndex]["CalculationOptions"].ToString().Split('#');
                                // The gender index walks the range picked from the Sex field.
                                // Index 2 is processed for every chart, while 0 and 1 are
                                // processed only when they equal the chart's stored sex. For the
                                // range 0..1 and a chart of sex 1, only index 1 runs. The index is
                                // the fifth position into ResearchVariableSet.
                                Filter.Index = ConsiderGenderResult;
                                while (Filter.Index <= EndGenderCount) {
                                    if (Filter.Index == 2 || Filter.Index == DallaRa.GlobalFunction.ActiveSet.Sex) {
                                        // Every option entry is checked against each research type
                                        // branch below, and only the branch for the rule's
                                        // ResearchType acts on it.
                                        for (int l = 0; l < EachCalculationOption.Length; l++) {
                                            string[] StrOptions = EachCalculationOption[l].Split(':');
                                            // Each Yoga option adds to one display row per body or
                                            // pair and raises that row's TotalRec by 1. Unlike
                                            // Transit and Dasha, the value is a single product of
                                            // slot 0 and slot Filter.Count, not a sum over
                                            // subgroups.
                                            if (SubDirDt.Rows[Row.RowIndex]["ResearchType"].ToString() == "Yoga") {
                                                // PlnInSgn: flag 0 enables the option, and flags
                                                // 1..10 enable bodies 0..9. The body that defines
                                                // the filter category is skipped. The weight at slot
                                                // 0 for the body's sign is multiplied by the factor
                                                // at slot Filter.Count, position 0.
                                                if (StrOptions[0] == "PlnInSgn") {
                                                    string[] PlnSgn = StrOptions[1].Split(',');
                                                    if (Convert.ToBoolean(Convert.ToByte(PlnSgn[0]))) {
                                                        for (int PG = 0; PG < 10; PG++) {
                                                            if (Convert.ToBoolean(Convert.ToByte(PlnSgn[PG + 1])) && Category.Value != PG) {
                                                                // The value goes to the first row whose Filter
                                                                // starts with the label and a hyphen, whose Chart is
                                                                // this chart type's name, and whose Graph names this
                                                                // option and body. The break stops at that first
                                                                // match, so a duplicate row further down is never
                                                                // updated.
                                                                for (int displayRow = 0; displayRow < dt_tempdisplaytable.Rows.Count; displayRow++) {
                                                                    if (dt_tempdisplaytable.Rows[displayRow]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                        dt_tempdisplaytable.Rows[displayRow]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))] &&
                                                                        dt_tempdisplaytable.Rows[displayRow]["Graph"].ToString() == "PlnInSgn - " + Rs2[PG]) {
                                                                        dt_tempdisplaytable.Rows[displayRow]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[displayRow]["GrandTotal"]) + GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch.PlnInSign[0][PG][(int)RasiDeg[PG]] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch.PlnInSign[Filter.Count][PG][0];
                                                                        // TotalRec counts one record per addition, so Avg
                                                                        // becomes the mean contribution per pass that
                                                                        // reached this row.
                                                                        dt_tempdisplaytable.Rows[displayRow]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[displayRow]["TotalRec"]) + 1;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // PlnInHse works like PlnInSgn but is indexed by the
                                                // body's house, counted from RasiDeg[0] with
                                                // Astronomy.Mod, and the filter category's own body
                                                // is not skipped.
                                                if (StrOptions[0] == "PlnInHse") {
                                                    string[] PlnSgn = StrOptions[1].Split(',');
                                                    if (Convert.ToBoolean(Convert.ToByte(PlnSgn[0]))) {
                                                        for (int PH = 0; PH < 10; PH++) {
                                                            if (Convert.ToBoolean(Convert.ToByte(PlnSgn[PH + 1]))) {
                                                                CalcSex = (byte)DallaRa.Astronomy.Mod(RasiDeg[PH], RasiDeg[0], 12, true);
                                                                for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                    if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "PlnInHse - " + Rs2[PH] &&
                                                                        dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                        dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                        dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch.PlnInHse[0][PH][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch.PlnInHse[Filter.Count][PH][0];
                                                                        dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                        break;
                                                                    }
                                                                }
                                                                State.Total = 0f;
                                                            }
                                                        }
                                                    }
                                                }
                                                // PlnInNak is indexed by the body's nakshatra from
                                                // the stored longitudes, and the category's body is
                                                // skipped. The product is formed in State.Total
                                                // before the row search and cleared after it.
                                                if (StrOptions[0] == "PlnInNak") {
                                                    string[] PlnSgn = StrOptions[1].Split(',');
                                                    if (Convert.ToBoolean(Convert.ToByte(PlnSgn[0]))) {
                                                        for (int PN = 0; PN < 10; PN++) {
                                                            if (Convert.ToBoolean(Convert.ToByte(PlnSgn[PN + 1])) && Category.Value != PN) {
                                                                State.Total =
 GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch.PlnInNak[0][PN][(int)NakDeg[PN]] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch.PlnInNak[Filter.Count][PN][0];
                                                                for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                    if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "PlnInNak - " + Rs2[PN] &&
                                                                        dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                        dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                        dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                        dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                        break;
                                                                    }
                                                                }
                                                                State.Total = 0f;
                                                            }
                                                        }
                                                    }
                                                }
                                                // pairRanges gives, for first body a3 + 1, the
                                                // partners a5 + a3 + 2 with a5 running from 0 up to
                                                // the range end. For a3 = 0 (Sun) that is bodies
                                                // 2..8, Mon to Rah; for a3 = 6 (Sat) it is only body
                                                // 8, Rah. Each unordered pair among bodies 1..8 is
                                                // therefore visited once.
                                                string[] pairRanges = new string[7] { "0-7", "0-6", "0-5", "0-4", "0-3", "0-2", "0-1" };
                                                for (int a3 = 0; a3 < 7; a3++) {
                                                    if ((StrOptions[0]) == "PlnPlnHse") {
                                                        string[] PlnSgn = StrOptions[1].Split(',');
                                                        if (Convert.ToBoolean(Convert.ToByte(PlnSgn[0]))) {
                                                            // Flags 1..7 decide which first bodies, Sun to Sat,
                                                            // take part; partners are not filtered by any flag.
                                                            if (Convert.ToBoolean(Convert.ToByte(PlnSgn[a3 + 1]))) {
                                                                int a5 = Convert.ToInt32(pairRanges[a3].Split('-')[0]);
                                                                // The range end is parsed again from the text on
                                                                // each turn. For a3 = 2 (Mar) the end is 5, so a5
                                                                // runs 0..4 and the partners are bodies 4..8.
                                                                while (a5 < Convert.ToInt32(pairRanges[a3].Split('-')[1])) {
                                                                    // PlnPlnHse is indexed by the distance between the
                                                                    // two bodies' house numbers, and the Graph text
                                                                    // names both bodies, for example PlnPlnHse - Sun -
                                                                    // Mon.
                                                                    CalcSex = Convert.ToByte(CalculationHelpers.ModuloOneBased(HDiff[a5 + (a3 + 2)] - HDiff[a3 + 1], 12));
                                                                    State.Total = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch.PlnPlnHse[0][a3 + 1][a5 + (a3 + 2)][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch
 .PlnPlnHse[Filter.Count][a3 + 1][a5 + (a3 + 2)][0];
                                                                    for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                        if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "PlnPlnHse - " + Rs2[a3 + 1] + " - " + Rs2[a5 + (a3 + 2)] &&
                                                                            dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                            dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                            dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                            dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                            break;
                                                                        }
                                                                    }
                                                                    // Total is cleared and a5 advanced at the end of
                                                                    // each pair. a5 is advanced only here, so this
                                                                    // increment is what ends the loop.
                                                                    State.Total = 0f;
                                                                    a5++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if ((StrOptions[0]) == "PlnPlnSgn") {
                                                        string[] PlnSgn = StrOptions[1].Split(',');
                                                        if (Convert.ToBoolean(Convert.ToByte(PlnSgn[0]))) {
                                                            if (Convert.ToBoolean(Convert.ToByte(PlnSgn[a3 + 1]))) {
                                                                int a5 = Convert.ToInt32(pairRanges[a3].Split('-')[0]);
                                                                while (a5 < Convert.ToInt32(pairRanges[a3].Split('-')[1])) {
                                                                    // PlnPlnSgn does the same with the distance between
                                                                    // the two bodies' signs instead of their houses.
                                                                    CalcSex = Convert.ToByte(CalculationHelpers.ModuloOneBased(RasiDeg[a5 + (a3 + 2)] - RasiDeg[a3 + 1], 12));
                                                                    State.Total = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch.PlnPlnSgn[0][a3 + 1][a5 + (a3 + 2)][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch
 .PlnPlnSgn[Filter.Count][a3 + 1][a5 + (a3 + 2)][0];
                                                                    for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                        if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "PlnPlnSgn - " + Rs2[a3 + 1] + " - " + Rs2[a5 + (a3 + 2)] &&
                                                                            dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                            dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                            dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                            dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                            break;
                                                                        }
                                                                    }
                                                                    State.Total = 0f;
                                                                    a5++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // LrInSgn reads only the master flag. For each house
                                                // 1..12, the lord of that house's sign, counted from
                                                // RasiDeg[0], is found, and the table is indexed by
                                                // the lord's own sign. The Graph text is LrInSgn -
                                                // H1 to H12.
                                                if ((StrOptions[0]) == "LrInSgn") {
                                                    string[] PlnSgn = StrOptions[1].Split(',');
                                                    if (Convert.ToBoolean(Convert.ToByte(PlnSgn[0]))) {
                                                        for (int PH = 0; PH < 12; PH++) {
                                                            // For PH 0 the sign is RasiDeg[0] itself: with
                                                            // RasiDeg[0] = 4, ((4 + 0 − 1) mod 12) + 1 = 4, and
                                                            // PH 11 gives sign 3.
                                                            byte a5 = DallaRa.Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(RasiDeg[0] + PH - 1, 12f) + 1f));
                                                            CalcSex = RasiDeg[a5];
                                                            State.Total = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch.LordOfHouseInSgn[0][PH + 1][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch
 .LordOfHouseInSgn[Filter.Count][PH + 1][0];
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "LrInSgn - H" + (PH + 1) &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                            State.Total = 0f;
                                                        }
                                                    }
                                                }
                                                // LrInHse works like LrInSgn but is indexed by the
                                                // house the lord occupies (HDiff). The += starts
                                                // from zero: every Yoga step that writes State.Total
                                                // clears it afterwards, and it is cleared again at
                                                // the end of each house.
                                                if ((StrOptions[0]) == "LrInHse") {
                                                    string[] PlnSgn = StrOptions[1].Split(',');
                                                    if (Convert.ToBoolean(Convert.ToByte(PlnSgn[0]))) {
                                                        for (int PH = 0; PH < 12; PH++) {
                                                            byte a5b = DallaRa.Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(RasiDeg[0] + PH - 1, 12f) + 1f));
                                                            CalcSex = HDiff[a5b];
                                                            State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._YogaVariablesForResearch.LordOfHouseInHse[0][PH + 1][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._YogaVariablesForResearch.LordOfHouseInHse[Filter
 .Count][PH + 1][0];
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "LrInHse - H" + (PH + 1) &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                            State.Total = 0f;
                                                        }
                                                    }
                                                }
                                            }
                                            // Transit options compare the transit positions in
                                            // rte1..rte4 with this slot's chart. Each enabled
                                            // option sums, over subgroups 0..Filter.Count − 1, the
                                            // weight at the computed index times the factor at
                                            // index 0. It then adds that sum to the matching
                                            // display row.
                                            if (SubDirDt.Rows[Row.RowIndex]["ResearchType"].ToString() == "Transit") {
                                                int TpN = 0;
                                                // OverNatal options name the natal body being
                                                // crossed. The suffix maps Asc..Ket to 0..9, the Rs2
                                                // indexes, and an unlisted suffix leaves 0. Names
                                                // ending in HL go to the second branch, and the rest
                                                // go to the first.
                                                if (StrOptions[0].StartsWith("OverNatal")) {
                                                    // Flag 0 of the option's list switches it on; the
                                                    // name then decides between the HL and plain forms.
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0])) && !StrOptions[0].EndsWith("HL")) {
                                                        TpN = 0;
                                                        if (StrOptions[0] == "OverNatalAsc") TpN = 0;
                                                        else if (StrOptions[0] == "OverNatalSun") TpN = 1;
                                                        else if (StrOptions[0] == "OverNatalMon") TpN = 2;
                                                        else if (StrOptions[0] == "OverNatalMar") TpN = 3;
                                                        else if (StrOptions[0] == "OverNatalMer") TpN = 4;
                                                        else if (StrOptions[0] == "OverNatalJup") TpN = 5;
                                                        else if (StrOptions[0] == "OverNatalVen") TpN = 6;
                                                        else if (StrOptions[0] == "OverNatalSat") TpN = 7;
                                                        else if (StrOptions[0] == "OverNatalRah") TpN = 8;
                                                        else if (StrOptions[0] == "OverNatalKet") TpN = 9;
                                                        // For each transiting body 1..9, CalcSex is its
                                                        // transit sign counted from the natal body's sign,
                                                        // with both turned to 1..12 before Astronomy.Mod.
                                                        // The Graph text is, for example, Sun-Over-Mon.
                                                        for (int PH = 1; PH < 10; PH++) {
                                                            CalcSex = (byte)DallaRa.Astronomy.Mod((byte)(rte1[PH] + 1), (byte)(RasiDeg2[TpN] + 1), 12, true);
                                                            State.Total = 0f;
                                                            // Summed over all subgroups, each term multiplying
                                                            // the weight at CalcSex by that subgroup's factor at
                                                            // index 0; with Filter.Count 3, three products are
                                                            // added.
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._TransitVariablesForResearch.TrPlnOverPln[PN][PH][TpN][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch
 .TrPlnOverPln[PN][PH][TpN][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Rs2[PH] + "-Over-" + Rs2[TpN] &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    } else if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0])) && StrOptions[0].EndsWith("HL")) {
                                                        TpN = 0;
                                                        if (StrOptions[0] == "OverNatalAscHL") TpN = 0;
                                                        else if (StrOptions[0] == "OverNatalSunHL") TpN = 1;
                                                        else if (StrOptions[0] == "OverNatalMonHL") TpN = 2;
                                                        else if (StrOptions[0] == "OverNatalMarHL") TpN = 3;
                                                        else if (StrOptions[0] == "OverNatalMerHL") TpN = 4;
                                                        else if (StrOptions[0] == "OverNatalJupHL") TpN = 5;
                                                        else if (StrOptions[0] == "OverNatalVenHL") TpN = 6;
                                                        else if (StrOptions[0] == "OverNatalSatHL") TpN = 7;
                                                        else if (StrOptions[0] == "OverNatalRahHL") TpN = 8;
                                                        else if (StrOptions[0] == "OverNatalKetHL") TpN = 9;
                                                        // In the HL form, the transiting item is the lord of
                                                        // house 1..12 from the transit ascendant (rte4),
                                                        // located by its transit sign. The Graph text is,
                                                        // for example, HL3-Over-Sun.
                                                        for (int PH = 1; PH <= 12; PH++) {
                                                            Filter_RAS_NX_GS2_GS3_Option_ValueForShow = DallaRa.Astronomy.Mod((byte)(rte1[rte4[PH]] + 1), (byte)(RasiDeg2[TpN] + 1), 12, true);
                                                            State.Total = 0f;
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign]
 [ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrHLOverPln[PN][PH][TpN][Filter_RAS_NX_GS2_GS3_Option_ValueForShow] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex]
 [Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrHLOverPln[PN][PH][TpN][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "HL" + PH + "-Over-" + Rs2[TpN] &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // OverHouseLrd options name a natal house 1..12,
                                                // mapped to TpN 0..11. The natal reference sign is
                                                // that of HLord[TpN + 1], the lord of that house in
                                                // this chart, and the table is indexed with TpN + 1.
                                                // Graph text is, for example, Sun-Over-HL5. Names
                                                // ending in HL go to the second branch.
                                                if (StrOptions[0].StartsWith("OverHouseLrd")) {
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0])) && !StrOptions[0].EndsWith("HL")) {
                                                        TpN = 0;
                                                        if (StrOptions[0] == "OverHouseLrd1") TpN = 0;
                                                        else if (StrOptions[0] == "OverHouseLrd2") TpN = 1;
                                                        else if (StrOptions[0] == "OverHouseLrd3") TpN = 2;
                                                        else if (StrOptions[0] == "OverHouseLrd4") TpN = 3;
                                                        else if (StrOptions[0] == "OverHouseLrd5") TpN = 4;
                                                        else if (StrOptions[0] == "OverHouseLrd6") TpN = 5;
                                                        else if (StrOptions[0] == "OverHouseLrd7") TpN = 6;
                                                        else if (StrOptions[0] == "OverHouseLrd8") TpN = 7;
                                                        else if (StrOptions[0] == "OverHouseLrd9") TpN = 8;
                                                        else if (StrOptions[0] == "OverHouseLrd10") TpN = 9;
                                                        else if (StrOptions[0] == "OverHouseLrd11") TpN = 10;
                                                        else if (StrOptions[0] == "OverHouseLrd12") TpN = 11;
                                                        for (int PH = 1; PH < 10; PH++) {
                                                            // With TpN 4, HLord[5] is the lord of house 5, and
                                                            // RasiDeg2 of that lord plus 1 is the sign that the
                                                            // transit sign is counted from.
                                                            Filter_RAS_NX_GS2_GS3_Option_ValueForShow = DallaRa.Astronomy.Mod((byte)(rte1[PH] + 1), (byte)(RasiDeg2[HLord[TpN + 1]] + 1), 12, true);
                                                            State.Total = 0f;
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign]
 [ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrPlnOverHL[PN][PH][TpN + 1][Filter_RAS_NX_GS2_GS3_Option_ValueForShow] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex]
 [Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrPlnOverHL[PN][PH][TpN + 1][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Rs2[PH] + "-Over-HL" + (TpN + 1) &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    } else if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0])) && StrOptions[0].EndsWith("HL")) {
                                                        TpN = 0;
                                                        if (StrOptions[0] == "OverHouseLrd1HL") TpN = 0;
                                                        else if (StrOptions[0] == "OverHouseLrd2HL") TpN = 1;
                                                        else if (StrOptions[0] == "OverHouseLrd3HL") TpN = 2;
                                                        else if (StrOptions[0] == "OverHouseLrd4HL") TpN = 3;
                                                        else if (StrOptions[0] == "OverHouseLrd5HL") TpN = 4;
                                                        else if (StrOptions[0] == "OverHouseLrd6HL") TpN = 5;
                                                        else if (StrOptions[0] == "OverHouseLrd7HL") TpN = 6;
                                                        else if (StrOptions[0] == "OverHouseLrd8HL") TpN = 7;
                                                        else if (StrOptions[0] == "OverHouseLrd9HL") TpN = 8;
                                                        else if (StrOptions[0] == "OverHouseLrd10HL") TpN = 9;
                                                        else if (StrOptions[0] == "OverHouseLrd11HL") TpN = 10;
                                                        else if (StrOptions[0] == "OverHouseLrd12HL") TpN = 11;
                                                        // Both sides are house lords here: the transit house
                                                        // lord from rte4 is set against the natal house lord
                                                        // from HLord, with Graph text such as HL2-Over-HL5.
                                                        for (int PH = 1; PH <= 12; PH++) {
                                                            Filter_RAS_NX_GS2_GS3_Option_ValueForShow = DallaRa.Astronomy.Mod((byte)(rte1[rte4[PH]] + 1), (byte)(RasiDeg2[HLord[TpN + 1]] + 1), 12, true);
                                                            State.Total = 0f;
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign]
 [ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrHLOverHL[PN][PH][TpN + 1][Filter_RAS_NX_GS2_GS3_Option_ValueForShow] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex]
 [Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrHLOverHL[PN][PH][TpN + 1][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "HL" + PH + "-Over-HL" + (TpN + 1) &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // OverSgn is indexed by the transit sign 1..12 of
                                                // each body 1..9, which keeps index 0 free for the
                                                // factor; a body at 95.5° is in sign 3 + 1 = 4.
                                                if (StrOptions[0] == "OverSgn") {
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0]))) {
                                                        for (TpN = 1; TpN < 10; TpN++) {
                                                            Filter_RAS_NX_GS2_GS3_Option_ValueForShow = rte1[TpN] + 1;
                                                            State.Total = 0f;
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._TransitVariablesForResearch.TrPlnOverSgn[PN][TpN][Filter_RAS_NX_GS2_GS3_Option_ValueForShow] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrPlnOverSgn[PN][TpN][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Rs2[TpN] + "-OverSgn" &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // OverSgnLrd is indexed by the lord of the transit
                                                // sign rather than by the sign itself.
                                                if (StrOptions[0] == "OverSgnLrd") {
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0]))) {
                                                        for (TpN = 1; TpN < 10; TpN++) {
                                                            // RLord takes the 1-based sign, so rte1 is raised by
                                                            // one first.
                                                            Filter_RAS_NX_GS2_GS3_Option_ValueForShow = DallaRa.Astronomy.RLord((byte)(rte1[TpN] + 1));
                                                            State.Total = 0f;
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._TransitVariablesForResearch.TrPlnOverSgnLrd[PN][TpN][Filter_RAS_NX_GS2_GS3_Option_ValueForShow] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrPlnOverSgnLrd[PN][TpN][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Rs2[TpN] + "-OverSgnLrd" &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // OverNak is indexed by the transit nakshatra 1..27;
                                                // a body at 95.5° gives 7 + 1 = 8.
                                                if (StrOptions[0] == "OverNak") {
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0]))) {
                                                        for (TpN = 1; TpN < 10; TpN++) {
                                                            Filter_RAS_NX_GS2_GS3_Option_ValueForShow = rte2[TpN] + 1;
                                                            State.Total = 0f;
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._TransitVariablesForResearch.TrPlnOverNx[PN][TpN][Filter_RAS_NX_GS2_GS3_Option_ValueForShow] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrPlnOverNx[PN][TpN][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Rs2[TpN] + "-OverNak" &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // OverNakLrd is indexed by the transit nakshatra
                                                // lord in rte3, and its Graph text ends in
                                                // OverNakLord rather than the option name.
                                                if (StrOptions[0] == "OverNakLrd") {
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0]))) {
                                                        for (TpN = 1; TpN < 10; TpN++) {
                                                            // rte3 already holds the lord itself, so no offset
                                                            // is added. Bodies 1..9 have a value here because
                                                            // only 0 and 10..12 were cleared.
                                                            Filter_RAS_NX_GS2_GS3_Option_ValueForShow = rte3[TpN];
                                                            State.Total = 0f;
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._TransitVariablesForResearch.TrPlnOverNxLrd[PN][TpN][Filter_RAS_NX_GS2_GS3_Option_ValueForShow] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex]
 [Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrPlnOverNxLrd[PN][TpN][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Rs2[TpN] + "-OverNakLord" &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // The HL forms repeat the four sign and nakshatra
                                                // options for the lords of houses 1..12 from the
                                                // transit ascendant, looked up through rte4. Their
                                                // Graph text begins with HL and the house number.
                                                if (StrOptions[0] == "OverSgnHL") {
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0]))) {
                                                        for (TpN = 1; TpN <= 12; TpN++) {
                                                            // rte4[TpN] names the house lord, and rte1 of that
                                                            // lord gives its transit sign, raised by one.
                                                            Filter_RAS_NX_GS2_GS3_Option_ValueForShow = rte1[rte4[TpN]] + 1;
                                                            State.Total = 0f;
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._TransitVariablesForResearch.TrHLOverSgn[PN][TpN][Filter_RAS_NX_GS2_GS3_Option_ValueForShow] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex]
 [Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrHLOverSgn[PN][TpN][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "HL" + TpN + "-OverSgn" &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                if (StrOptions[0] == "OverSgnLrdHL") {
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0]))) {
                                                        for (TpN = 1; TpN <= 12; TpN++) {
                                                            Filter_RAS_NX_GS2_GS3_Option_ValueForShow = DallaRa.Astronomy.RLord(Convert.ToByte(rte1[rte4[TpN]] + 1));
                                                            State.Total = 0f;
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._TransitVariablesForResearch.TrHLOverSgnLrd[PN][TpN][Filter_RAS_NX_GS2_GS3_Option_ValueForShow] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex]
 [Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrHLOverSgnLrd[PN][TpN][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "HL" + TpN + "-OverSgnLrd" &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                if (StrOptions[0] == "OverNakHL") {
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0]))) {
                                                        for (TpN = 1; TpN <= 12; TpN++) {
                                                            // Adding 1 turns the 0-based nakshatra into 1..27.
                                                            Filter_RAS_NX_GS2_GS3_Option_ValueForShow = rte2[rte4[TpN]] + 1;
                                                            State.Total = 0f;
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._TransitVariablesForResearch.TrHLOverNx[PN][TpN][Filter_RAS_NX_GS2_GS3_Option_ValueForShow] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrHLOverNx[PN][TpN][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "HL" + TpN + "-OverNak" &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                if (StrOptions[0] == "OverNakLrdHL") {
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0]))) {
                                                        for (TpN = 1; TpN <= 12; TpN++) {
                                                            Filter_RAS_NX_GS2_GS3_Option_ValueForShow = rte3[rte4[TpN]];
                                                            State.Total = 0f;
                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._TransitVariablesForResearch.TrHLOverNxLrd[PN][TpN][Filter_RAS_NX_GS2_GS3_Option_ValueForShow] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._TransitVariablesForResearch.TrHLOverNxLrd[PN][TpN][0];
                                                            }
                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == "HL" + TpN + "-OverNakLord" &&
                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Dasha options use the period lords in State.Signs,
                                            // picked by Data.Rating. MDADPD sets the level from
                                            // its first set flag, and DashaPln stores the
                                            // per-planet enable list; both only set state for the
                                            // options that follow.
                                            if (SubDirDt.Rows[Row.RowIndex]["ResearchType"].ToString() == "Dasha") {
                                                if ((StrOptions[0]) == "MDADPD") {
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0]))) {
                                                        // The level picks both the lord State.Signs[Rating]
                                                        // and the prefix PeriodPrefixes[Rating]. With none
                                                        // of the three flags set, Rating keeps its earlier
                                                        // value.
                                                        Data.Rating = 0;
                                                    } else if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[1]))) {
                                                        Data.Rating = 1;
                                                    } else if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[2]))) {
                                                        Data.Rating = 2;
                                                    }
                                                } else if ((StrOptions[0]) == "DashaPln") {
                                                    // Each SubResAct entry is one comma-split item, so
                                                    // the later Split(',')[0] on an entry returns the
                                                    // entry itself.
                                                    SubResAct = StrOptions[1].Split(',');
                                                } else if ((StrOptions[0]) == "LordPln") {
                                                    // LordPln: flag 0 enables it, and flags 1..9 choose
                                                    // the sub-analyses below. Each sub-analysis covers
                                                    // the planets 0..9 enabled in SubResAct.
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0]))) {
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[1]))) {
                                                            for (int PH = 0; PH < 10; PH++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[PH].Split(',')[0]))) {
                                                                    // Slot 0 scores the lord of the chosen level against
                                                                    // the MD-, AD- or PD- All row, indexed by that lord.
                                                                    if (PH == 0) {
                                                                        CalcSex = State.Signs[Data.Rating];
                                                                        State.Total = 0f;
                                                                        for (int PN = 0; PN < Filter.Count; PN++) {
                                                                            State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.DashaLord[PN][Data.Rating][PH][0][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._DashaVariablesForResearch.DashaLord[PN][Data.Rating][PH][0][0];
                                                                        }
                                                                        for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                            if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Data.PeriodPrefixes[Data.Rating] + "All" &&
                                                                                dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                                dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                                dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                                dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                                break;
                                                                            }
                                                                        }
                                                                    } else {
                                                                        // At level 0, the main lord's row for planet PH is
                                                                        // indexed by the sub lord, giving Graph text such as
                                                                        // MD-AntarDasha-Sun.
                                                                        if (Data.Rating == 0 && State.Signs[0] == PH) {
                                                                            CalcSex = State.Signs[1];
                                                                            State.Total = 0f;
                                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.DashaLord[PN][Data.Rating][PH][0][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._DashaVariablesForResearch.DashaLord[PN][Data.Rating][PH][0][0];
                                                                            }
                                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Data.PeriodPrefixes[Data.Rating] + "AntarDasha-" + Rs2[PH] &&
                                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                                    break;
                                                                                }
                                                                            }
                                                                        }
                                                                        // At level 1, the row pair is the main lord PH and
                                                                        // the sub lord m + 1, and the index is the sub-sub
                                                                        // lord. Because the sub lord is fixed, at most one m
                                                                        // matches. The Graph text reads, for example,
                                                                        // AD-PD-Sun-Mon.
                                                                        if (Data.Rating == 1) {
                                                                            for (int m = 0; m < 9; m++) {
                                                                                if (State.Signs[0] == PH && State.Signs[1] == (m + 1)) {
                                                                                    CalcSex = State.Signs[2];
                                                                                    State.Total = 0f;
                                                                                    for (int PN = 0; PN < Filter.Count; PN++) {
                                                                                        State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.DashaLord[PN][Data.Rating][PH][m + 1][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._DashaVariablesForResearch.DashaLord[PN][Data.Rating][PH][m + 1][0];
                                                                                    }
                                                                                    for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                                        if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Data.PeriodPrefixes[Data.Rating] + "PD-" + Rs2[PH] + "-" + Rs2[m + 1] &&
                                                                                            dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                                            dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                                            dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                                            dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                                            break;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                        // At level 2, the sub lord PH is indexed by the
                                                                        // sub-sub lord, with Graph text such as PD-Antar
                                                                        // Pratyantar-Sun.
                                                                        if (Data.Rating == 2 && State.Signs[1] == PH) {
                                                                            CalcSex = State.Signs[2];
                                                                            State.Total = 0f;
                                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                                State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.DashaLord[PN][Data.Rating][PH][0][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._DashaVariablesForResearch.DashaLord[PN][Data.Rating][PH][0][0];
                                                                            }
                                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Data.PeriodPrefixes[Data.Rating] + "Antar Pratyantar-" + Rs2[PH] &&
                                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                                    break;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Flag 2 sends the houses ruled by the chosen lord,
                                                        // from Lord_of_House, to the aggregator once per
                                                        // enabled slot. The aggregator gets the slot and all
                                                        // cursors, and a null list is skipped.
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[2]))) {
                                                            IsLordHouseTableAggregator LordHouseAggregator = new IsLordHouseTableAggregator();
                                                            LordHouseAggregator.State = State;
                                                            LordHouseAggregator.ElementIndex = ChartCursor;
                                                            LordHouseAggregator.CategoryIndex = Category;
                                                            LordHouseAggregator.RootIndex = Row;
                                                            LordHouseAggregator.Filter = Filter;
                                                            LordHouseAggregator.Source = Data;
                                                            for (LordHouseAggregator.SlotIndex = 0; LordHouseAggregator.SlotIndex < 10; LordHouseAggregator.SlotIndex++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[LordHouseAggregator.SlotIndex].Split(',')[0]))) {
                                                                    // The house list depends only on the chosen lord, so
                                                                    // every enabled slot passes the same list to
                                                                    // Aggregate with a different SlotIndex.
                                                                    int[] DH = UTC.Lord_of_House((int)State.Signs[Data.Rating], RasiDeg, true);
                                                                    if (DH != null) ArrayHelpers.ForEachIndexed<int>(DH, LordHouseAggregator.Aggregate);
                                                                }
                                                            }
                                                        }
                                                        // Flag 3 looks at planets 1..7 that are enabled,
                                                        // differ from the chosen lord and share its sign. It
                                                        // passes the houses each of them rules to
                                                        // AccumulatePlanetLordsOfHouses.
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[3]))) {
                                                            LordOfHouseFilterClosure LordFilter = new LordOfHouseFilterClosure();
                                                            LordFilter.State = State;
                                                            LordFilter.DivisionIndex = ChartCursor;
                                                            LordFilter.SignIndex = Category;
                                                            LordFilter.RootIndex = Row;
                                                            LordFilter.PeriodInfo = Filter;
                                                            LordFilter.GraphState = Data;
                                                            for (LordFilter.SlotIndex = 1; LordFilter.SlotIndex < 8; LordFilter.SlotIndex++) {
                                                                // With the chosen lord 5 in sign 2, an enabled
                                                                // planet 3 also in sign 2 qualifies, while planet 5
                                                                // itself is excluded.
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[LordFilter.SlotIndex].Split(',')[0])) && State.Signs[Data.Rating] != LordFilter.SlotIndex && RasiDeg[State.Signs[Data.Rating]] == RasiDeg[LordFilter.SlotIndex]) {
                                                                    int[] DH = UTC.Lord_of_House(LordFilter.SlotIndex, RasiDeg, true);
                                                                    if (DH != null) ArrayHelpers.ForEachIndexed<int>(DH, LordFilter.AccumulatePlanetLordsOfHouses);
                                                                }
                                                            }
                                                        }
                                                        // Flag 4 is indexed by the house the chosen lord
                                                        // occupies. That index is the same for every PH,
                                                        // which only selects the table entry and the
                                                        // inHouses row.
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[4]))) {
                                                            for (int PH = 0; PH < 10; PH++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[PH].Split(',')[0]))) {
                                                                    CalcSex = (byte)UTC.GetHousePosition(State.Signs[Data.Rating], RasiDeg, true);
                                                                    State.Total = 0f;
                                                                    for (int PN = 0; PN < Filter.Count; PN++) {
                                                                        State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.DashaLordInHouses[PN][Data.Rating][PH][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._DashaVariablesForResearch.DashaLordInHouses[PN][Data.Rating][PH][0];
                                                                    }
                                                                    for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                        if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Data.PeriodPrefixes[Data.Rating] + "inHouses-" + Data.Signs[PH] &&
                                                                            dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                            dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                            dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                            dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Flag 5 collects the indexes among bodies 0..9 that
                                                        // share the chosen lord's sign and keeps those that
                                                        // State.IsDifferentLord accepts. It passes each to
                                                        // AccumulatePlanetDasha on a fresh closure per slot,
                                                        // and the closure reaches the slot through Outer.
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[5]))) {
                                                            LordInHouseClosure LordSlots = new LordInHouseClosure();
                                                            for (LordSlots.SlotIndex = 0; LordSlots.SlotIndex < 10; LordSlots.SlotIndex++) {
                                                                LordOfPlanetClosure PlanetDasha = new LordOfPlanetClosure();
                                                                PlanetDasha.Outer = LordSlots;
                                                                PlanetDasha.ResultCell = State;
                                                                PlanetDasha.DivisionIndex = ChartCursor;
                                                                PlanetDasha.CategoryIndex = Category;
                                                                PlanetDasha.ChartIndex = Row;
                                                                PlanetDasha.PeriodInfo = Filter;
                                                                PlanetDasha.Source = Data;
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[LordSlots.SlotIndex].Split(',')[0]))) {
                                                                    // Only the first ten signs are searched; when the
                                                                    // lord's index is below 10, its own index is among
                                                                    // the matches until State.IsDifferentLord filters
                                                                    // them.
                                                                    int[] SameSign = ArrayHelpers.IndexesOf<byte>(RasiDeg.Take(10), Convert.ToByte(RasiDeg[State.Signs[Data.Rating]]));
                                                                    PlanetDasha.Planets = SameSign.Where<int>(State.IsDifferentLord).ToArray();
                                                                    ArrayHelpers.ForEachIndexed<int>(PlanetDasha.Planets, PlanetDasha.AccumulatePlanetDasha);
                                                                }
                                                            }
                                                        }
                                                        // Flag 6 is indexed by Lord_of_Planet of the chosen
                                                        // lord's sign.
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[6]))) {
                                                            for (int PH = 0; PH < 10; PH++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[PH].Split(',')[0]))) {
                                                                    CalcSex = (byte)UTC.Lord_of_Planet(Convert.ToInt32(RasiDeg[State.Signs[Data.Rating]]));
                                                                    State.Total = 0f;
                                                                    for (int PN = 0; PN < Filter.Count; PN++) {
                                                                        State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.DashaLordInHouseofPlanet[PN][Data.Rating][PH][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._DashaVariablesForResearch.DashaLordInHouseofPlanet[PN][Data.Rating][PH][0];
                                                                    }
                                                                    for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                        if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Data.PeriodPrefixes[Data.Rating] + "inHouseofPlanet-" + Data.Signs[PH] &&
                                                                            dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                            dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                            dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                            dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Flag 7 is indexed by the planet that PlanetOrder
                                                        // gives for the chosen lord's nakshatra mod 9;
                                                        // nakshatra 10 gives PlanetOrder[1].
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[7]))) {
                                                            for (int PH = 0; PH < 10; PH++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[PH].Split(',')[0]))) {
                                                                    CalcSex = (byte)CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(NakDeg[State.Signs[Data.Rating]], 9f)];
                                                                    State.Total = 0f;
                                                                    for (int PN = 0; PN < Filter.Count; PN++) {
                                                                        State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign]
 [ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.DashaLordInNakofPlanet[PN][Data.Rating][PH][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex]
 [Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.DashaLordInNakofPlanet[PN][Data.Rating][PH][0];
                                                                    }
                                                                    for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                        if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Data.PeriodPrefixes[Data.Rating] + "inNakofPlanet-" + Data.Signs[PH] &&
                                                                            dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                            dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                            dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                            dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Flag 8 takes that same nakshatra-lord planet and
                                                        // is indexed by the house it occupies.
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[8]))) {
                                                            for (int PH = 0; PH < 10; PH++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[PH].Split(',')[0]))) {
                                                                    // This is recomputed for each PH but is the same for
                                                                    // all of them, because it depends only on the chosen
                                                                    // lord's nakshatra.
                                                                    int DN2 = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(NakDeg[State.Signs[Data.Rating]], 9f)];
                                                                    CalcSex = (byte)UTC.GetHousePosition((byte)DN2, RasiDeg, true);
                                                                    State.Total = 0f;
                                                                    for (int PN = 0; PN < Filter.Count; PN++) {
                                                                        State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[PN][Data.Rating][PH][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]
 ._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[PN][Data.Rating][PH][0];
                                                                    }
                                                                    for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                        if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Data.PeriodPrefixes[Data.Rating] + "inNakofPlanetinHouse-" + Data.Signs[PH] &&
                                                                            dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                            dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                            dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                            dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Flag 9 sends the houses ruled by that
                                                        // nakshatra-lord planet to the aspect-house
                                                        // aggregator, once per enabled slot.
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[9]))) {
                                                            AspectHouseClosure NakLordHouse = new AspectHouseClosure();
                                                            NakLordHouse.ResultSet = State;
                                                            NakLordHouse.DivisionIndex = ChartCursor;
                                                            NakLordHouse.CategoryIndex = Category;
                                                            NakLordHouse.RootIndex = Row;
                                                            NakLordHouse.Filter = Filter;
                                                            NakLordHouse.Source = Data;
                                                            for (NakLordHouse.SlotIndex = 0; NakLordHouse.SlotIndex < 10; NakLordHouse.SlotIndex++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[NakLordHouse.SlotIndex].Split(',')[0]))) {
                                                                    int DN = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(NakDeg[State.Signs[Data.Rating]], 9f)];
                                                                    int[] DH = UTC.Lord_of_House((int)(byte)DN, RasiDeg, true);
                                                                    if (DH != null) ArrayHelpers.ForEachIndexed<int>(DH, NakLordHouse.Aggregate);
                                                                }
                                                            }
                                                        }
                                                    }
                                                } else if ((StrOptions[0]) == "LordPlnAspects") {
                                                    // For LordPlnAspects, a planet's aspect offsets come
                                                    // from ReportCache.AspectRules at the planet's
                                                    // number minus 1, as a comma list in which empty
                                                    // entries are skipped.
                                                    if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[0]))) {
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[1]))) {
                                                            for (int PH = 0; PH < 10; PH++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[PH].Split(',')[0]))) {
                                                                    // Under flag 1, each offset gives an aspected house:
                                                                    // the lord's house minus 1 plus the offset, wrapped.
                                                                    // A lord in house 3 with offset 7 gives 3 − 1 + 7 =
                                                                    // 9.
                                                                    string[] SubResActAsp = GlobalState.ReportCache.AspectRules[State.Signs[Data.Rating] - 1].Split(',');
                                                                    // DN, the chosen lord's house, is found once per PH.
                                                                    int DN = UTC.GetHousePosition(State.Signs[Data.Rating], RasiDeg, true);
                                                                    for (int j1 = 0; j1 < SubResActAsp.Length; j1++) {
                                                                        if (SubResActAsp[j1].ToString() != "") {
                                                                            CalcSex = (byte)CalculationHelpers.WrapToTwelve(DN - 1 + Convert.ToInt32(SubResActAsp[j1]));
                                                                            State.Total = 0f;
                                                                            for (int PN = 0; PN < Filter.Count; PN++) {
                                                                                State.Total +=
 GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.AspectsHouse[PN][Data.Rating][PH][(int)CalcSex] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch
 .AspectsHouse[PN][Data.Rating][PH][0];
                                                                            }
                                                                            for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                                if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Data.PeriodPrefixes[Data.Rating] + "AspectsHouses-" + Data.Signs[PH] &&
                                                                                    dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                                    dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                                    dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                                    dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                                    break;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Flag 2 applies only to lords below 8: every body
                                                        // 1..9 sitting in an aspected sign passes the houses
                                                        // it rules to the aggregator.
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[2]))) {
                                                            AspectPlanetClosure AspectPlanet = new AspectPlanetClosure();
                                                            AspectPlanet.State = State;
                                                            AspectPlanet.ElementIndex = ChartCursor;
                                                            AspectPlanet.CategoryIndex = Category;
                                                            AspectPlanet.RootIndex = Row;
                                                            AspectPlanet.Filter = Filter;
                                                            AspectPlanet.Source = Data;
                                                            for (AspectPlanet.SlotIndex = 0; AspectPlanet.SlotIndex < 10; AspectPlanet.SlotIndex++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[AspectPlanet.SlotIndex].Split(',')[0]))) {
                                                                    string[] SubResActAsp = GlobalState.ReportCache.AspectRules[State.Signs[Data.Rating] - 1].Split(',');
                                                                    for (int j1 = 0; j1 < SubResActAsp.Length; j1++) {
                                                                        // Lords 8 and above are skipped by this check,
                                                                        // although their offset list is still read.
                                                                        if (SubResActAsp[j1].ToString() != "" && State.Signs[Data.Rating] < 8) {
                                                                            for (int b1 = 1; b1 <= 9; b1++) {
                                                                                // The aspected sign is the lord's sign plus the
                                                                                // offset less 1, wrapped 1..12, before being
                                                                                // compared with RasiDeg.
                                                                                if (RasiDeg[b1] == CalculationHelpers.WrapToTwelve(RasiDeg[State.Signs[Data.Rating]] + Convert.ToInt32(SubResActAsp[j1]) - 1)) {
                                                                                    // Lord_of_House for body b1 gives the houses it
                                                                                    // rules, and each is passed with its position to
                                                                                    // Aggregate.
                                                                                    int[] DH = UTC.Lord_of_House(b1, RasiDeg, true);
                                                                                    if (DH != null) ArrayHelpers.ForEachIndexed<int>(DH, AspectPlanet.Aggregate);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Flag 3 uses the same aspect test but adds a weight
                                                        // indexed by the aspected body b1, once for each
                                                        // body and offset that match.
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[3]))) {
                                                            for (int PH = 0; PH < 10; PH++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[PH].Split(',')[0]))) {
                                                                    string[] SubResActAsp = GlobalState.ReportCache.AspectRules[State.Signs[Data.Rating] - 1].Split(',');
                                                                    for (int j1 = 0; j1 < SubResActAsp.Length; j1++) {
                                                                        if (SubResActAsp[j1].ToString() != "" && State.Signs[Data.Rating] < 8) {
                                                                            for (int b1 = 1; b1 <= 9; b1++) {
                                                                                if (RasiDeg[b1] == CalculationHelpers.WrapToTwelve(RasiDeg[State.Signs[Data.Rating]] + Convert.ToInt32(SubResActAsp[j1]) - 1)) {
                                                                                    State.Total = 0f;
                                                                                    for (int PN = 0; PN < Filter.Count; PN++) {
                                                                                        State.Total +=
 GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.AspectsPlanet[PN][Data.Rating][PH][b1] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch
 .AspectsPlanet[PN][Data.Rating][PH][0];
                                                                                    }
                                                                                    for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                                        if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Data.PeriodPrefixes[Data.Rating] + "AspectsPlanet-" + Data.Signs[PH] &&
                                                                                            dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                                            dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                                            dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                                            dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                                            break;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Flag 4 reverses the direction: for aspecting
                                                        // planets 1..7, each offset that lands on the chosen
                                                        // lord's sign sends the houses that planet rules to
                                                        // the aggregator.
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[4]))) {
                                                            AspectedByLordHouseTableAggregator AspectedBy = new AspectedByLordHouseTableAggregator();
                                                            AspectedBy.State = State;
                                                            AspectedBy.ElementIndex = ChartCursor;
                                                            AspectedBy.CategoryIndex = Category;
                                                            AspectedBy.RootIndex = Row;
                                                            AspectedBy.Filter = Filter;
                                                            AspectedBy.Source = Data;
                                                            for (AspectedBy.SlotIndex = 0; AspectedBy.SlotIndex < 10; AspectedBy.SlotIndex++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[AspectedBy.SlotIndex].Split(',')[0]))) {
                                                                    for (int j1 = 1; j1 <= 7; j1++) {
                                                                        // AspectRules entry j1 − 1 holds the offsets for
                                                                        // aspecting planet j1.
                                                                        string[] SubResActAsp = GlobalState.ReportCache.AspectRules[j1 - 1].Split(',');
                                                                        for (int JP = 0; JP < SubResActAsp.Length; JP++) {
                                                                            // The test is whether the chosen lord's sign equals
                                                                            // the aspecting planet's sign plus the offset less
                                                                            // 1, wrapped. Planet j1 in sign 10 with offset 4
                                                                            // gives 13, which wraps to sign 1.
                                                                            if (SubResActAsp[JP].ToString() != "" && RasiDeg[State.Signs[Data.Rating]] == CalculationHelpers.WrapToTwelve(RasiDeg[j1] + Convert.ToInt32(SubResActAsp[JP]) - 1)) {
                                                                                int[] DH = UTC.Lord_of_House(j1, RasiDeg, true);
                                                                                if (DH != null) ArrayHelpers.ForEachIndexed<int>(DH, AspectedBy.Aggregate);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Flag 5 uses the same reverse test and adds a
                                                        // weight indexed by the aspecting planet j1 to the
                                                        // AspectedbyPlanet row.
                                                        if (Convert.ToBoolean(Convert.ToByte(StrOptions[1].Split(',')[5]))) {
                                                            for (int PH = 0; PH < 10; PH++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(SubResAct[PH].Split(',')[0]))) {
                                                                    for (int j1 = 1; j1 <= 7; j1++) {
                                                                        string[] SubResActAsp = GlobalState.ReportCache.AspectRules[j1 - 1].Split(',');
                                                                        for (int JP = 0; JP < SubResActAsp.Length; JP++) {
                                                                            if (SubResActAsp[JP].ToString() != "" && RasiDeg[State.Signs[Data.Rating]] == CalculationHelpers.WrapToTwelve(RasiDeg[j1] + Convert.ToInt32(SubResActAsp[JP]) - 1)) {
                                                                                State.Total = 0f;
                                                                                for (int PN = 0; PN < Filter.Count; PN++) {
                                                                                    State.Total += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value]
 [(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch.AspectedByPlanet[PN][Data.Rating][PH][j1] * GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[Row.RowIndex][Category.Value][(int)State.Sign][ChartCursor.ChartIndex][(int)Filter.Index]._DashaVariablesForResearch
 .AspectedByPlanet[PN][Data.Rating][PH][0];
                                                                                }
                                                                                for (int k = 0; k < dt_tempdisplaytable.Rows.Count; k++) {
                                                                                    if (dt_tempdisplaytable.Rows[k]["Graph"].ToString() == Data.PeriodPrefixes[Data.Rating] + "AspectedbyPlanet-" + Data.Signs[PH] &&
                                                                                        dt_tempdisplaytable.Rows[k]["Filter"].ToString().StartsWith(Filter.Label + "-") &&
                                                                                        dt_tempdisplaytable.Rows[k]["Chart"].ToString() == Data.Names[Convert.ToInt32(Asd.MapSignCodeToIndex(GlobalState.ReportCache.ChartTypeToken))]) {
                                                                                        dt_tempdisplaytable.Rows[k]["GrandTotal"] =
 Convert.ToSingle(dt_tempdisplaytable.Rows[k]["GrandTotal"]) + State.Total;
                                                                                        dt_tempdisplaytable.Rows[k]["TotalRec"] = Convert.ToInt32(dt_tempdisplaytable.Rows[k]["TotalRec"]) + 1;
                                                                                        break;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The gender index advances whether or not the pass matched,
                                    // so the loop always ends after the top of the range.
                                    Filter.Index++;
                                }
                            }
                        }
                    }
                }
            }
            // GrandTotal is rounded to two places first, and Avg is then taken from that rounded
            // value. A total of 7.456 over 3 records becomes 7.46, and 7.46 / 3 = 2.4867 rounds to
            // 2.49. A row with TotalRec 0 gets Avg 0 instead of a division.
            for (int row = 0; row < dt_tempdisplaytable.Rows.Count; row++) {
                dt_tempdisplaytable.Rows[row]["GrandTotal"] =
 Math.Round(Convert.ToDecimal(dt_tempdisplaytable.Rows[row]["GrandTotal"]), 2);
                dt_tempdisplaytable.Rows[row]["Avg"] =
 (Convert.ToInt32(dt_tempdisplaytable.Rows[row]["TotalRec"]) > 0) ? Convert.ToSingle(dt_tempdisplaytable.Rows[row]["GrandTotal"]) / Convert.ToInt32(dt_tempdisplaytable.Rows[row]["TotalRec"])
 : 0f;
                // The float quotient is rounded as a double and stored back into the float column.
                dt_tempdisplaytable.Rows[row]["Avg"] = Math.Round(Convert.ToDouble(dt_tempdisplaytable.Rows[row]["Avg"]), 2);
            }
            // The snapshot values are copied onto whatever ActiveSet now refers to. After any
            // chart pass, that is the last per-chart SetClass rather than the original instance.
            // Only the four copied groups are reset this way.
            if (TempActiveSet != null) {
                DallaRa.GlobalFunction.ActiveSet.CopyInputVars(ref TempActiveSet);
                DallaRa.GlobalFunction.ActiveSet.CopyCalculations(ref TempActiveSet);
                DallaRa.GlobalFunction.ActiveSet.CopyAstroOptions(ref TempActiveSet);
                DallaRa.GlobalFunction.ActiveSet.CopyHoraryData(ref TempActiveSet);
            } else {
                // With no set active before the call, the per-chart set is dropped so that none
                // remains active.
                DallaRa.GlobalFunction.ActiveSet = null;
            }
            // Commits the accumulated and rounded values before binding.
            dt_tempdisplaytable.AcceptChanges();
            // The grid height is the Gridheight field plus 10.
            this.datagrid1.Height = Gridheight + 10;
            // The old source is cleared first, and then the table's DefaultView is bound, so the
            // grid shows the recomputed rows.
            datagrid1.ItemsSource = null;
            datagrid1.ItemsSource = dt_tempdisplaytable.DefaultView;
            // The database name from the first rule row, or an empty string.
            return Chartwise_DataBase;
        }
    }
}

/*
 * Builds a month-by-month research table that scores two birth charts over 1200 months against the
 * stored formula rules of one rule name. Both charts are read first through GlobalState set
 * selection and the shared DallaRa.GlobalFunction.ActiveSet, and their degrees, signs, nakshatras
 * and sexes are kept in local arrays. A transit cache in GlobalState.SqlCache is filled once,
 * taking ResearchTransitTable rows where the dates match and computing the other months. Each
 * month then rebuilds the active set for each chart and rule, walks the rule's filter, chart-type
 * and sex slots, and adds Yoga, Transit or Dasha weights from
 * GlobalState.ReportCache.ResearchVariables into a running total that becomes that chart's
 * GrandTotal for the row.
 */
using DallaRa;
using System;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Horoscope
{
    public partial class Research_Control : UserControl
    {
        /// <summary>
        /// dtData is replaced by a new table with one row per month. MaxVal3 is the larger of the
        /// two charts' largest absolute monthly totals, and dtDOB1 and dtDOB2 return the two birth
        /// dates. The call also writes shared state: GlobalState.SqlCache.TransitData on the first
        /// call, ReportCache.FilterOption, ChartType and ChartAvailable for each slot, the selected
        /// set, and ActiveSet, which is left null on return.
        /// </summary>
        public void ComputeResultOnDataForPair_MonthlyGraph(ref DataTable dtData, string RuleName, byte SetNo1, byte SetNo2, out float MaxVal3, out DtType dtDOB1, out DtType dtDOB2)
        {
            // One state object carries the running Total, GroupCount, SexIndex, DashaLevel and
            // DashaLords through every loop. It is handed to the Dasha accumulator contexts as
            // their State, so those contexts work with the same values as the loops in this
            // method.
            ResearchState state = new ResearchState();
            DataColumn[] columns = new DataColumn[]
            {
                new DataColumn("SNo", typeof(int)),
                new DataColumn("Date", typeof(string)),
                new DataColumn("Sex1", typeof(byte)),
                new DataColumn("Sex2", typeof(byte)),
                new DataColumn("GrandTotal1", typeof(float)),
                new DataColumn("GrandTotal2", typeof(float)),
                new DataColumn("GrandTotal3", typeof(float)),
                new DataColumn("Percent1", typeof(float)),
                new DataColumn("Percent2", typeof(float)),
                new DataColumn("Percent3", typeof(float)),
                new DataColumn("Smooth1", typeof(float)),
                new DataColumn("Smooth2", typeof(float)),
                new DataColumn("Smooth3", typeof(float)),
                new DataColumn("AgeGraphVal1", typeof(float)),
                new DataColumn("AgeGraphVal2", typeof(float)),
                new DataColumn("AgeGraphVal3", typeof(float)),
                new DataColumn("SmoothAge1", typeof(float)),
                new DataColumn("SmoothAge2", typeof(float)),
                new DataColumn("SmoothAge3", typeof(float))
            };
            // The caller's table is not modified. The ref parameter is pointed at a fresh table,
            // so any rows it held before are not part of the result.
            dtData = new DataTable();
            dtData.Columns.AddRange(columns);
            // MonthCount fixes the number of table rows, the length of the transit cache and the
            // month range indexed in totals. 1200 months is 100 years counted from the start
            // month.
            state.MonthCount = 1200;
            int rowNumber = 1;
            double[] firstDegrees = new double[13];
            byte[] chartRasi = new byte[13];
            byte[] shiftedRasi = new byte[13];
            byte[] nakshatras = new byte[13];
            byte[] firstRasi = new byte[13];
            double[] secondDegrees = new double[13];
            byte[] secondRasi = new byte[13];
            byte[] newRasi = new byte[13];
            byte[] newVarshRasi = new byte[13];
            DallaRa.VarshPhal varshPhal = new DallaRa.VarshPhal();
            DallaRa.LeoChart leoChart = new DallaRa.LeoChart();
            string query = "";
            string planetDegreeText = "";
            string helioDegreeText = "";
            double days = 0.0;
            byte firstSex = 0;
            byte secondSex = 1;
            // The same database name is given to BuildResearchTable and to the rule query below,
            // so the rule rows are read from the database the builder was prepared with.
            string databaseName = "Research\\LeoResearch";
            ChartDataBuilder builder = new ChartDataBuilder();
            builder.BuildResearchTable(RuleName, databaseName, false, "");
            DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
            // Chart 1 is loaded from SetNo1 only when no active set exists. When one already
            // exists, chart 1 is read from it as it stands and SetNo1 is not selected. Because
            // this method clears ActiveSet before returning, a second call in a row takes this
            // branch.
            if (DallaRa.GlobalFunction.ActiveSet == null)
            {
                GlobalState.SelectSet(SetNo1);
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = new DallaRa.SetClass();
                DallaRa.GlobalFunction.ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
            }
            // SetAstroData is called before PlanetDegree and the day count are read, so that both
            // come from the set that was just made active.
            astronomy.SetAstroData();
            planetDegreeText = string.Join<double>(",", DallaRa.GlobalFunction.ActiveSet.PlanetDegree);
            // days is overwritten for chart 2 below, so chart 1's day count is kept in firstDays
            // for the Dasha branch.
            days = astronomy.Days(DallaRa.GlobalFunction.ActiveSet.DOB, DallaRa.GlobalFunction.ActiveSet.TOB);
            double firstDays = days;
            // The geoFlag 2 degrees are joined into text so that they can go through
            // ParseDegreeValues in the same form as the HelioDegree column of the transit rows.
            double[] helioDegrees = astronomy.CalcPlnDegreeSayan(days, 2);
            helioDegreeText = string.Join<double>(",", helioDegrees);
            firstSex = DallaRa.GlobalFunction.ActiveSet.Sex;
            // Every quote in RuleName is doubled so that the name stays a single SQL string
            // literal. For example, a'b becomes 'a''b'. A null name is queried as an empty string,
            // and the rows are ordered by RuleNo, which sets the order in which rules are scored.
            query = "Select * from ResearchFormula where RuleName='" + (RuleName ?? "").Replace("'", "''") + "' order by RuleNo";
            DataTable rules = DallaRa.DBModule.GetDataTable(query, databaseName, false);
            // DashaLevel starts at 0 and is not reset for each rule. A Dasha rule whose level
            // flags are all zero therefore keeps the level left by the rule before it.
            state.DashaLevel = 0;
            // The planet degrees are replaced by the values chosen through ReportCache.DegreeMode
            // from the planet and helio texts. Rasi and Nakshatra are then derived from these
            // parsed degrees, so the signs and nakshatras follow the degree mode and not the raw
            // degrees.
            DallaRa.GlobalFunction.ActiveSet.PlanetDegree = builder.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, planetDegreeText, helioDegreeText);
            DallaRa.GlobalFunction.ActiveSet.Rasi = DallaRa.GlobalFunction.ActiveSet.PlanetDegree.Select<double, byte>(ToSignNumberAlt2).ToArray();
            DallaRa.GlobalFunction.ActiveSet.Nakshatra = DallaRa.GlobalFunction.ActiveSet.PlanetDegree.Select<double, byte>(ToNakshatraNumberAlt2).ToArray();
            // firstDegrees is a new array made by ToArray. firstRasi and firstNakshatras hold the
            // arrays of this SetClass instance, and that instance stops being the active set when
            // chart 2 is loaded, so later work on the active set does not reach them.
            firstDegrees = DallaRa.GlobalFunction.ActiveSet.PlanetDegree.Select<double, double>(PassThroughDegreeAlt2).ToArray();
            firstRasi = DallaRa.GlobalFunction.ActiveSet.Rasi;
            byte[] firstNakshatras = DallaRa.GlobalFunction.ActiveSet.Nakshatra;
            // The birth date is rebuilt from the text form of DOB. Its Year and Month decide the
            // start month of the graph.
            dtDOB1 = default(DtType);
            dtDOB1.StrToDtType(DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr());
            // Chart 2 is always loaded from SetNo2 into a new SetClass, whatever was active
            // before.
            GlobalState.SelectSet(SetNo2);
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = new DallaRa.SetClass();
            DallaRa.GlobalFunction.ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
            astronomy.SetAstroData();
            planetDegreeText = string.Join<double>(",", DallaRa.GlobalFunction.ActiveSet.PlanetDegree);
            days = astronomy.Days(DallaRa.GlobalFunction.ActiveSet.DOB, DallaRa.GlobalFunction.ActiveSet.TOB);
            helioDegrees = astronomy.CalcPlnDegreeSayan(days, 2);
            helioDegreeText = string.Join<double>(",", helioDegrees);
            secondSex = DallaRa.GlobalFunction.ActiveSet.Sex;
            // The parsed degrees of chart 2 are kept only in secondDegrees, secondRasi and
            // secondNakshatras. They are not written to the active set, because each rule later
            // copies them in.
            secondDegrees = builder.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, planetDegreeText, helioDegreeText);
            secondRasi = secondDegrees.Select<double, byte>(ToSignNumberAlt3).ToArray();
            byte[] secondNakshatras = secondDegrees.Select<double, byte>(ToNakshatraNumberAlt3).ToArray();
            dtDOB2 = default(DtType);
            dtDOB2.StrToDtType(DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr());
            // dashaDetails is filled by GetDasaDetailsForResearch. Entries 1 to 3 are read as the
            // maha, antar and pratyantar lords.
            byte[] dashaDetails = new byte[5];
            double dashaBalance = 0.0;
            state.DashaLords = new byte[3];
            // These per-lord count arrays have 10 slots at each level, so a lord value above 9
            // would fall outside them.
            int[] mahaCounts = new int[10];
            int[][] antarCounts = new int[10][];
            int[][][] pratyantarCounts = new int[10][][];
            double[] transitDegrees = new double[13];
            byte[] transitRasi = new byte[13];
            byte[] transitNakshatra = new byte[13];
            byte[] transitNakLord = new byte[13];
            byte[] transitHouseLord = new byte[13];
            DtType date = default(DtType);
            TmType time = default(TmType);
            string dateText = "";
            double transitDays = 0.0;
            state.Total = 0f;
            // The graph starts on day 15 of the earlier birth month of the two charts. For
            // example, if chart 1 falls in year Y+1, month 3 and chart 2 in year Y, month 7, the
            // start is day 15 of month 7 in year Y. AddMonths never has to clamp day 15, so every
            // month's text keeps day 15.
            DateTime startDate = new DateTime(dtDOB1.Year, dtDOB1.Month, 15);
            if (dtDOB1.Year > dtDOB2.Year)
            {
                startDate = new DateTime(dtDOB2.Year, dtDOB2.Month, 15);
            }
            else
            {
                if (dtDOB1.Year == dtDOB2.Year && dtDOB1.Month > dtDOB2.Month)
                {
                    startDate = new DateTime(dtDOB2.Year, dtDOB2.Month, 15);
                }
            }
            // startRow ends up as the index of the transit row that matches the start date.
            int startRow = -1;
            // The transit cache is built only when TransitFileRead is false. Once the flag is set,
            // later calls reuse the cached array as it stands and read it by month offset from
            // their own start month.
            if (!GlobalState.SqlCache.TransitFileRead)
            {
                query = "Select * from ResearchTransitTable";
                DataTable transitTable = DallaRa.DBModule.GetDataTable(query, "LeoMaster", true);
                // The lookup matches TrDate as text, in the same dd/MM/yyyy form with day 15;
                // months that the table does not hold in this form are computed below.
                dateText = startDate.AddMonths(0).ToString("dd/MM/yyyy");
                // startRow is incremented before the test, so on a match it equals that row's
                // index. Without a match it ends at Count - 1, or stays at -1 for an empty table.
                // In both cases the per-month date check below rejects the rows that do not match.
                for (int i = 0; i < transitTable.Rows.Count; i++)
                {
                    startRow++;
                    if (transitTable.Rows[i]["TrDate"].ToString() == dateText)
                    {
                        break;
                    }
                }
                GlobalState.SqlCache.TransitData = new DallaRa.TransitData();
                // The cache holds exactly MonthCount entries, indexed by month offset from the
                // start month. The Transit branch later reads it with the month index.
                GlobalState.SqlCache.TransitData._TransitDataArr = new DallaRa.TransitDataArray[state.MonthCount];
                for (int j = 0; j < state.MonthCount; j++)
                {
                    GlobalState.SqlCache.TransitData._TransitDataArr[j] = new DallaRa.TransitDataArray();
                    // Row startRow + j is taken when it holds this month's date. A month that the
                    // table lacks (the start date not found, or the table ending before 1200
                    // months) is computed as CreateTransitTable computes a row: at 12:00:00 on
                    // its date, PlanetDegree with geoFlag 3 and HelioDegree with geoFlag 2.
                    dateText = startDate.AddMonths(j).ToString("dd/MM/yyyy");
                    // A row is used only when it is in range and its TrDate equals this month's
                    // text. For example, if the start date is found at row 40, month 3 uses row 43
                    // if that row holds the start date plus three months. Otherwise the month is
                    // computed.
                    if (startRow + j >= 0 && startRow + j < transitTable.Rows.Count && transitTable.Rows[startRow + j]["TrDate"].ToString() == dateText)
                    {
                        GlobalState.SqlCache.TransitData._TransitDataArr[j].TransitDate = transitTable.Rows[startRow + j]["TrDate"].ToString();
                        GlobalState.SqlCache.TransitData._TransitDataArr[j].TransitPlanetDegree = transitTable.Rows[startRow + j]["PlanetDegree"].ToString();
                        GlobalState.SqlCache.TransitData._TransitDataArr[j].TransitHelioDegree = transitTable.Rows[startRow + j]["HelioDegree"].ToString();
                    }
                    else
                    {
                        date = default(DtType);
                        date.StrToDtType(dateText);
                        time = default(TmType);
                        time.StrToTmType("12:00:00");
                        transitDays = astronomy.Days(date, time);
                        GlobalState.SqlCache.TransitData._TransitDataArr[j].TransitDate = dateText;
                        GlobalState.SqlCache.TransitData._TransitDataArr[j].TransitPlanetDegree = string.Join<double>(",", astronomy.CalcPlnDegreeSayan(transitDays, 3));
                        GlobalState.SqlCache.TransitData._TransitDataArr[j].TransitHelioDegree = string.Join<double>(",", astronomy.CalcPlnDegreeSayan(transitDays, 2));
                    }
                }
                // The flag is set only after all MonthCount entries exist, so later calls never
                // find a partly filled cache.
                GlobalState.SqlCache.TransitFileRead = true;
            }
            rowNumber = 1;
            // The start month is worked out again with the same rule as above. When the cache was
            // built in this call, row month m therefore lines up with cache entry m.
            startDate = new DateTime(dtDOB1.Year, dtDOB1.Month, 15);
            if (dtDOB1.Year > dtDOB2.Year)
            {
                startDate = new DateTime(dtDOB2.Year, dtDOB2.Month, 15);
            }
            else
            {
                if (dtDOB1.Year == dtDOB2.Year && dtDOB1.Month > dtDOB2.Month)
                {
                    startDate = new DateTime(dtDOB2.Year, dtDOB2.Month, 15);
                }
            }
            // GroupCount, SexIndex and the sex range are only starting values. The first rule
            // resets GroupCount, and the sex range 0 to 2 stays in use only if that rule sets no
            // sex flag.
            state.GroupCount = 1;
            state.SexIndex = 2;
            byte firstSexIndex = 0;
            byte lastSexIndex = 2;
            // There are three buffers, each indexed by month: 0 holds chart 1's absolute total, 1
            // holds chart 2's absolute total, and 2 holds the average written to GrandTotal3.
            // CreateFloatBuffer must therefore give each buffer at least MonthCount entries.
            float[][] totals = Enumerable.Range(0, 3).Select<int, float[]>(state.CreateFloatBuffer).ToArray();
            for (int month = 0; month < state.MonthCount; month++)
            {
                date = default(DtType);
                // Each month is scored at 12:00:00 on day 15, the same date and time the transit
                // cache uses for the months it computes.
                dateText = startDate.AddMonths(month).ToString("dd/MM/yyyy");
                date.StrToDtType(dateText);
                time = default(TmType);
                time.StrToTmType("12:00:00");
                DataRow row = dtData.NewRow();
                row["SNo"] = rowNumber++;
                row["Date"] = dateText;
                // Each pass scores one chart. state.Total collects the sum over every rule of that
                // chart before it is written to the row.
                for (int setNo = 1; setNo <= 2; setNo++)
                {
                    // ruleIndex.Index is the rule loop counter. The same holder is given to the
                    // Dasha contexts as their RuleIndex.
                    AmountState ruleIndex = new AmountState();
                    for (ruleIndex.Index = 0; ruleIndex.Index < rules.Rows.Count; ruleIndex.Index++)
                    {
                        DataRow rule = rules.Rows[ruleIndex.Index];
                        // The active set is rebuilt from the selected set's inputs for every rule,
                        // so whatever the previous rule left on it is discarded. The saved
                        // degrees, signs and sex of this chart are then copied onto it.
                        GlobalState.SelectSet(setNo);
                        DallaRa.GlobalFunction.ActiveSet = null;
                        DallaRa.GlobalFunction.ActiveSet = new DallaRa.SetClass();
                        DallaRa.GlobalFunction.ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                        if (setNo == 1)
                        {
                            // Each copy is a new array from ToArray, so writes made to the active
                            // set's arrays while this rule is scored cannot change the saved chart
                            // arrays. The nakshatras go into the local array, which all later
                            // nakshatra lookups read.
                            DallaRa.GlobalFunction.ActiveSet.PlanetDegree = firstDegrees.Select<double, double>(PassThroughDegreeAlt3).ToArray();
                            DallaRa.GlobalFunction.ActiveSet.Rasi = firstRasi.Select<byte, byte>(PassThroughByte).ToArray();
                            nakshatras = firstNakshatras.Select<byte, byte>(PassThroughByteAlt1).ToArray();
                            DallaRa.GlobalFunction.ActiveSet.Sex = firstSex;
                        }
                        else
                        {
                            DallaRa.GlobalFunction.ActiveSet.PlanetDegree = secondDegrees.Select<double, double>(PassThroughDegreeAlt5).ToArray();
                            DallaRa.GlobalFunction.ActiveSet.Rasi = secondRasi.Select<byte, byte>(PassThroughByteAlt2).ToArray();
                            DallaRa.GlobalFunction.ActiveSet.Sex = secondSex;
                            nakshatras = secondNakshatras.Select<byte, byte>(PassThroughByteAlt3).ToArray();
                        }
                        // With subgroup names stored on a rule and DataBaseOption 0, the group
                        // count is the number of comma-separated names. For example, "A,B,C" gives
                        // 3. Otherwise the global subgroup list decides. Yoga reads group row
                        // GroupCount as its weight, while Transit and Dasha sum groups 0 to
                        // GroupCount - 1.
                        if (rule["SubGroupName"].ToString().Length > 0 && Convert.ToByte(rule["DataBaseOption"]) == 0)
                        {
                            state.GroupCount = rule["SubGroupName"].ToString().Split(',').Length;
                        }
                        else
                        {
                            state.GroupCount = GlobalState.SqlCache.SubGroups.Count;
                        }
                        // The first set flag decides the sex range. Flag 0 defers to the global
                        // choice, flags 1 to 3 pick index 0, 1 or 2, and flag 4 picks 0 to 1. If
                        // no flag is set, or the global SetSex is outside 0 to 2, the range left
                        // by the previous rule is kept.
                        string[] sexFlags = rule["Sex"].ToString().Split(',');
                        if (Convert.ToBoolean(Convert.ToByte(sexFlags[0])))
                        {
                            if (GlobalState.SqlCache.SelectBothChartType)
                            {
                                firstSexIndex = 0;
                                lastSexIndex = 1;
                            }
                            else if (GlobalState.SqlCache.SetSex == 0)
                            {
                                firstSexIndex = 0;
                                lastSexIndex = 0;
                            }
                            else if (GlobalState.SqlCache.SetSex == 1)
                            {
                                firstSexIndex = 1;
                                lastSexIndex = 1;
                            }
                            else if (GlobalState.SqlCache.SetSex == 2)
                            {
                                firstSexIndex = 2;
                                lastSexIndex = 2;
                            }
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(sexFlags[1])))
                        {
                            firstSexIndex = 0;
                            lastSexIndex = 0;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(sexFlags[2])))
                        {
                            firstSexIndex = 1;
                            lastSexIndex = 1;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(sexFlags[3])))
                        {
                            firstSexIndex = 2;
                            lastSexIndex = 2;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(sexFlags[4])))
                        {
                            firstSexIndex = 0;
                            lastSexIndex = 1;
                        }
                        FilterIndexCounter filter = new FilterIndexCounter();
                        // There are ten filter slots. Entry 0 of the Filter list is not read here,
                        // so slot f uses entry f + 1 and unset slots are skipped.
                        for (filter.Value = 0; filter.Value < 10; filter.Value++)
                        {
                            if (!Convert.ToBoolean(Convert.ToByte(rule["Filter"].ToString().Split(',')[filter.Value + 1])))
                            {
                                continue;
                            }
                            // The first set FilterOption flag picks the filter option: entry 0
                            // takes the global value, and entries 1 to 6 give 0 to 5. With no flag
                            // set, ReportCache.FilterOption keeps its previous value, which may
                            // come from another rule or an earlier call.
                            string[] filterOptions = rule["FilterOption"].ToString().Split(',');
                            if (Convert.ToBoolean(Convert.ToByte(filterOptions[0])))
                            {
                                GlobalState.ReportCache.FilterOption = GlobalState.SqlCache.FilterOption;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(filterOptions[1])))
                            {
                                GlobalState.ReportCache.FilterOption = 0;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(filterOptions[2])))
                            {
                                GlobalState.ReportCache.FilterOption = 1;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(filterOptions[3])))
                            {
                                GlobalState.ReportCache.FilterOption = 2;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(filterOptions[4])))
                            {
                                GlobalState.ReportCache.FilterOption = 3;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(filterOptions[5])))
                            {
                                GlobalState.ReportCache.FilterOption = 4;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(filterOptions[6])))
                            {
                                GlobalState.ReportCache.FilterOption = 5;
                            }
                            ChartIndexCounter chartCounter = new ChartIndexCounter();
                            // There are six chart slots. A slot is scored only when its ChartType
                            // flag is set, or in global mode on slot 0.
                            for (chartCounter.Value = 0; chartCounter.Value < 6; chartCounter.Value++)
                            {
                                ChartValueHolder chartValue = new ChartValueHolder();
                                string[] chartTypes = rule["ChartType"].ToString().Split(',');
                                // In global mode the chart type is scored once, on the first
                                // chart slot; the other slots are skipped.
                                if (Convert.ToBoolean(Convert.ToByte(chartTypes[0])))
                                {
                                    byte chartType = GlobalState.SqlCache.ChartType;
                                    GlobalState.ReportCache.ChartAvailable = builder.UpdateIfChanged(chartType, ref GlobalState.ReportCache.ChartType);
                                    if (chartCounter.Value > 0)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (!Convert.ToBoolean(Convert.ToByte(chartTypes[chartCounter.Value + 1])))
                                    {
                                        continue;
                                    }
                                    // Slots 0 to 4 are mapped as they are, and slot 5 is mapped as
                                    // index 12. MapIndexToSignCode turns the index into
                                    // ReportCache.ChartType, which ShowChart then uses.
                                    int chartTypeIndex = chartCounter.Value;
                                    if (chartCounter.Value == 5)
                                    {
                                        chartTypeIndex = 12;
                                    }
                                    GlobalState.ReportCache.ChartType = builder.MapIndexToSignCode(chartTypeIndex);
                                }
                                // transitDays counts to noon of this month and is used by the
                                // Dasha lookup.
                                transitDays = astronomy.Days(date, time);
                                string researchType = rule["ResearchType"].ToString();
                                if (researchType == "Dasha")
                                {
                                    // The dasha runs from the current chart's own Moon degree
                                    // (entry 2 of its degrees), as in the single-chart graph.
                                    // dashaDetails[1..3] receive the maha, antar and pratyantar
                                    // lords that index the count arrays below, so each must lie in
                                    // 0..9.
                                    new DallaRa.DashasResearch().GetDasaDetailsForResearch((byte)4, setNo == 1 ? firstDegrees[2] : secondDegrees[2], setNo == 1 ? firstDays : days, transitDays, out dashaDetails);
                                    state.DashaLords[0] = dashaDetails[1];
                                    state.DashaLords[1] = dashaDetails[2];
                                    state.DashaLords[2] = dashaDetails[3];
                                    // The nested count buffers are projected before they are
                                    // indexed. The three lords then index them directly, so each
                                    // lord must lie in 0 to 9.
                                    antarCounts = antarCounts.Select<int[], int[]>(CreateBuffer10FromArrayAlt2).ToArray();
                                    pratyantarCounts = pratyantarCounts.Select<int[][], int[][]>(BuildRangeProjectionAlt2).ToArray();
                                    mahaCounts[dashaDetails[1]]++;
                                    antarCounts[dashaDetails[1]][dashaDetails[2]]++;
                                    pratyantarCounts[dashaDetails[1]][dashaDetails[2]][dashaDetails[3]]++;
                                }
                                if (researchType == "Transit")
                                {
                                    // The cached transit texts are read by month offset, so the
                                    // cache must hold at least MonthCount entries.
                                    string transitPlanetDegree = GlobalState.SqlCache.TransitData._TransitDataArr[month].TransitPlanetDegree;
                                    string transitHelioDegree = GlobalState.SqlCache.TransitData._TransitDataArr[month].TransitHelioDegree;
                                    transitDegrees = builder.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, transitPlanetDegree, transitHelioDegree);
                                    // Signs and nakshatras are kept 0-based here, and the code
                                    // below adds 1 where a 1-based value is needed. For example,
                                    // 100 degrees gives sign 3 and nakshatra 7, then nakshatra
                                    // number 8, and the floor remainder of 7 by 9 plus 1 gives 8
                                    // for nLord.
                                    for (int planet = 0; planet < 13; planet++)
                                    {
                                        transitRasi[planet] = (byte)Math.Floor(transitDegrees[planet] / 30.0);
                                        transitNakshatra[planet] = (byte)Math.Floor(transitDegrees[planet] * 3.0 / 40.0);
                                        byte nakshatraNumber = (byte)(Math.Floor(transitDegrees[planet] * 3.0 / 40.0) + 1.0);
                                        transitNakLord[planet] = DallaRa.Astronomy.nLord((int)CalculationHelpers.FloorRemainderFloat(nakshatraNumber - 1, 9f) + 1);
                                        // Entries 0 and 10 to 12 are set to 0 on every pass, so
                                        // after the loop they never hold a nakshatra lord.
                                        transitNakLord[0] = 0;
                                        transitNakLord[10] = 0;
                                        transitNakLord[11] = 0;
                                        transitNakLord[12] = 0;
                                    }
                                    // ascendantSign is the 0-based sign of transit entry 0. Each
                                    // house h takes the lord of the sign ((ascendantSign + h - 1)
                                    // mod 12) + 1. For example, ascendantSign 3 and house 1 give
                                    // sign 4.
                                    sbyte ascendantSign = Convert.ToSByte(Math.Truncate(transitDegrees[0] / 30.0));
                                    for (int house = 1; house <= 12; house++)
                                    {
                                        transitHouseLord[house] = DallaRa.Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(ascendantSign + house - 1, 12f) + 1f));
                                    }
                                }
                                // ShowChart draws the chart for the type this slot has just set.
                                // Its chartRasi output drives every house, lord and weight index
                                // below.
                                leoChart.ShowChart(GlobalState.ReportCache.ChartType, out chartRasi, out newRasi, out newVarshRasi, ref varshPhal);
                                byte[] houses = new byte[13];
                                byte[] houseLords = new byte[13];
                                // houses[h] is the sign difference of entry h from entry 0,
                                // wrapped by ModuloOneBased with 12. houseLords[h] is the lord of
                                // sign ((chartRasi[0] + h - 2) floor-remainder 12) + 1. For
                                // example, with chartRasi[0] = 12, house 12 gives (22 mod 12) + 1
                                // = 11.
                                houses[0] = 1;
                                for (int house = 1; house <= 12; house++)
                                {
                                    houses[house] = (byte)CalculationHelpers.ModuloOneBased(chartRasi[house] - chartRasi[0], 12);
                                    houseLords[house] = DallaRa.Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(chartRasi[0] + house - 2, 12f) + 1f));
                                }
                                // The transit distances below add 1 back to every shiftedRasi
                                // entry before calling Mod.
                                shiftedRasi = chartRasi.Select<byte, byte>(DecrementByteAlt3).ToArray();
                                chartValue.Value = 0;
                                // chartValue indexes the research variables. Filter option 0 takes
                                // the filter planet's sign and option 1 its nakshatra. Option 2
                                // adds the floor of sign*3/4 to the nakshatra, so sign 4 and
                                // nakshatra 10 give 10 + 3 = 13. Any other option leaves 0.
                                if (GlobalState.ReportCache.FilterOption == 0)
                                {
                                    chartValue.Value = chartRasi[filter.Value];
                                }
                                else if (GlobalState.ReportCache.FilterOption == 1)
                                {
                                    chartValue.Value = nakshatras[filter.Value];
                                }
                                else if (GlobalState.ReportCache.FilterOption == 2)
                                {
                                    chartValue.Value = (byte)(nakshatras[filter.Value] + Convert.ToInt32(Math.Floor((double)(chartRasi[filter.Value] * 3 / 4f))));
                                }
                                // A sex index is scored only when it equals the active set's sex
                                // or is 2, so index 2 applies to either sex.
                                for (state.SexIndex = firstSexIndex; state.SexIndex <= lastSexIndex; state.SexIndex++)
                                {
                                    if (state.SexIndex != DallaRa.GlobalFunction.ActiveSet.Sex && state.SexIndex != 2)
                                    {
                                        continue;
                                    }
                                    if (researchType == "Yoga")
                                    {
                                        // Each Yoga term is an entry from group row 0 multiplied
                                        // by entry 0 of the same item in row GroupCount. Planets 0
                                        // to 9 are scored by sign, by house from Astronomy.Mod
                                        // against entry 0, and by nakshatra.
                                        var yoga = GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[ruleIndex.Index][filter.Value][chartValue.Value][chartCounter.Value][state.SexIndex]._YogaVariablesForResearch;
                                        for (int planet = 0; planet < 10; planet++)
                                        {
                                            state.Total += yoga.PlnInSign[0][planet][chartRasi[planet]] * yoga.PlnInSign[state.GroupCount][planet][0];
                                            byte house = (byte)DallaRa.Astronomy.Mod(chartRasi[planet], chartRasi[0], (byte)12, true);
                                            state.Total += yoga.PlnInHse[0][planet][house] * yoga.PlnInHse[state.GroupCount][planet][0];
                                            state.Total += yoga.PlnInNak[0][planet][nakshatras[planet]] * yoga.PlnInNak[state.GroupCount][planet][0];
                                        }
                                        // Row first runs step from 0 up to 7 - first, pairing
                                        // planet first + 1 with every second from first + 2 to 8.
                                        // Row 0 gives the pairs (1,2) to (1,8), and row 6 gives
                                        // only (7,8), which makes 28 pairs in all.
                                        string[] pairRanges = new string[]
                                        {
                                            "0-7",
                                            "0-6",
                                            "0-5",
                                            "0-4",
                                            "0-3",
                                            "0-2",
                                            "0-1"
                                        };
                                        for (int first = 0; first < 7; first++)
                                        {
                                            for (int step = Convert.ToInt32(pairRanges[first].Split('-')[0]); step < Convert.ToInt32(pairRanges[first].Split('-')[1]); step++)
                                            {
                                                int second = step + (first + 2);
                                                // Each pair is scored twice, by the house distance
                                                // and by the sign distance from the lower planet to
                                                // the higher one, each wrapped by ModuloOneBased
                                                // with 12.
                                                byte distance = Convert.ToByte(CalculationHelpers.ModuloOneBased(houses[second] - houses[first + 1], 12));
                                                state.Total += yoga.PlnPlnHse[0][first + 1][second][distance] * yoga.PlnPlnHse[state.GroupCount][first + 1][second][0];
                                                distance = Convert.ToByte(CalculationHelpers.ModuloOneBased(chartRasi[second] - chartRasi[first + 1], 12));
                                                state.Total += yoga.PlnPlnSgn[0][first + 1][second][distance] * yoga.PlnPlnSgn[state.GroupCount][first + 1][second][0];
                                            }
                                        }
                                        for (int house = 0; house < 12; house++)
                                        {
                                            // House index house + 1 takes the lord of sign
                                            // ((chartRasi[0] + house - 1) floor-remainder 12) + 1.
                                            // For example, with chartRasi[0] = 11, house 1 gives
                                            // sign 12 and house 2 gives sign 1. The weight is then
                                            // chosen by the sign in which that lord sits.
                                            byte lord = DallaRa.Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(chartRasi[0] + house - 1, 12f) + 1f));
                                            byte sign = chartRasi[lord];
                                            state.Total += yoga.LordOfHouseInSgn[0][house + 1][sign] * yoga.LordOfHouseInSgn[state.GroupCount][house + 1][0];
                                        }
                                        for (int house = 0; house < 12; house++)
                                        {
                                            byte lord = DallaRa.Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(chartRasi[0] + house - 1, 12f) + 1f));
                                            // This loop works out the same lords and chooses the
                                            // weight by the lord's house from houses instead of
                                            // its sign.
                                            byte lordHouse = houses[lord];
                                            state.Total += yoga.LordOfHouseInHse[0][house + 1][lordHouse] * yoga.LordOfHouseInHse[state.GroupCount][house + 1][0];
                                        }
                                    }
                                    if (researchType == "Transit")
                                    {
                                        // Each Transit term multiplies entry [item] of a group row
                                        // by entry 0 of the same row, summed over groups 0 to
                                        // GroupCount - 1. Transit planets run from 1 to 9.
                                        // Distances come from Astronomy.Mod on the 1-based transit
                                        // sign and the 1-based natal sign.
                                        var transit = GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[ruleIndex.Index][filter.Value][chartValue.Value][chartCounter.Value][state.SexIndex]._TransitVariablesForResearch;
                                        for (int planet = 0; planet < 10; planet++)
                                        {
                                            for (int transitPlanet = 1; transitPlanet < 10; transitPlanet++)
                                            {
                                                byte distance = (byte)DallaRa.Astronomy.Mod((byte)(transitRasi[transitPlanet] + 1), (byte)(shiftedRasi[planet] + 1), (byte)12, true);
                                                for (int group = 0; group < state.GroupCount; group++)
                                                {
                                                    state.Total += transit.TrPlnOverPln[group][transitPlanet][planet][distance] * transit.TrPlnOverPln[group][transitPlanet][planet][0];
                                                }
                                            }
                                        }
                                        // The natal target here is the lord of each natal house,
                                        // taken from houseLords, instead of a natal planet.
                                        for (int house = 1; house <= 12; house++)
                                        {
                                            for (int transitPlanet = 1; transitPlanet < 10; transitPlanet++)
                                            {
                                                int distance = DallaRa.Astronomy.Mod((byte)(transitRasi[transitPlanet] + 1), (byte)(shiftedRasi[houseLords[house]] + 1), (byte)12, true);
                                                for (int group = 0; group < state.GroupCount; group++)
                                                {
                                                    state.Total += transit.TrPlnOverHL[group][transitPlanet][house][distance] * transit.TrPlnOverHL[group][transitPlanet][house][0];
                                                }
                                            }
                                        }
                                        // The transit side here is the lord of each transit house,
                                        // placed at its own transit sign, measured against natal
                                        // planets 1 to 9.
                                        for (int planet = 1; planet < 10; planet++)
                                        {
                                            for (int transitHouse = 1; transitHouse <= 12; transitHouse++)
                                            {
                                                int distance = DallaRa.Astronomy.Mod((byte)(transitRasi[transitHouseLord[transitHouse]] + 1), (byte)(shiftedRasi[planet] + 1), (byte)12, true);
                                                for (int group = 0; group < state.GroupCount; group++)
                                                {
                                                    state.Total += transit.TrHLOverPln[group][transitHouse][planet][distance] * transit.TrHLOverPln[group][transitHouse][planet][0];
                                                }
                                            }
                                        }
                                        // Transit house lords are measured against natal house
                                        // lords, for every pair of the 12 houses on both sides.
                                        for (int house = 1; house <= 12; house++)
                                        {
                                            for (int transitHouse = 1; transitHouse <= 12; transitHouse++)
                                            {
                                                int distance = DallaRa.Astronomy.Mod((byte)(transitRasi[transitHouseLord[transitHouse]] + 1), (byte)(shiftedRasi[houseLords[house]] + 1), (byte)12, true);
                                                for (int group = 0; group < state.GroupCount; group++)
                                                {
                                                    state.Total += transit.TrHLOverHL[group][transitHouse][house][distance] * transit.TrHLOverHL[group][transitHouse][house][0];
                                                }
                                            }
                                        }
                                        // This and the next three loops score each transit planet
                                        // alone, by its 1-based sign, that sign's lord, its
                                        // 1-based nakshatra and its nakshatra lord.
                                        for (int transitPlanet = 1; transitPlanet < 10; transitPlanet++)
                                        {
                                            int sign = transitRasi[transitPlanet] + 1;
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += transit.TrPlnOverSgn[group][transitPlanet][sign] * transit.TrPlnOverSgn[group][transitPlanet][0];
                                            }
                                        }
                                        for (int transitPlanet = 1; transitPlanet < 10; transitPlanet++)
                                        {
                                            int signLord = DallaRa.Astronomy.RLord((byte)(transitRasi[transitPlanet] + 1));
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += transit.TrPlnOverSgnLrd[group][transitPlanet][signLord] * transit.TrPlnOverSgnLrd[group][transitPlanet][0];
                                            }
                                        }
                                        for (int transitPlanet = 1; transitPlanet < 10; transitPlanet++)
                                        {
                                            int nakshatra = transitNakshatra[transitPlanet] + 1;
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += transit.TrPlnOverNx[group][transitPlanet][nakshatra] * transit.TrPlnOverNx[group][transitPlanet][0];
                                            }
                                        }
                                        for (int transitPlanet = 1; transitPlanet < 10; transitPlanet++)
                                        {
                                            int nakLord = transitNakLord[transitPlanet];
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += transit.TrPlnOverNxLrd[group][transitPlanet][nakLord] * transit.TrPlnOverNxLrd[group][transitPlanet][0];
                                            }
                                        }
                                        // The same four single-position scores are repeated for
                                        // the lord of each transit house, read at that lord's
                                        // transit position.
                                        for (int transitHouse = 1; transitHouse <= 12; transitHouse++)
                                        {
                                            int sign = transitRasi[transitHouseLord[transitHouse]] + 1;
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += transit.TrHLOverSgn[group][transitHouse][sign] * transit.TrHLOverSgn[group][transitHouse][0];
                                            }
                                        }
                                        for (int transitHouse = 1; transitHouse <= 12; transitHouse++)
                                        {
                                            int signLord = DallaRa.Astronomy.RLord(Convert.ToByte(transitRasi[transitHouseLord[transitHouse]] + 1));
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += transit.TrHLOverSgnLrd[group][transitHouse][signLord] * transit.TrHLOverSgnLrd[group][transitHouse][0];
                                            }
                                        }
                                        for (int transitHouse = 1; transitHouse <= 12; transitHouse++)
                                        {
                                            int nakshatra = transitNakshatra[transitHouseLord[transitHouse]] + 1;
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += transit.TrHLOverNx[group][transitHouse][nakshatra] * transit.TrHLOverNx[group][transitHouse][0];
                                            }
                                        }
                                        for (int transitHouse = 1; transitHouse <= 12; transitHouse++)
                                        {
                                            int nakLord = transitNakLord[transitHouseLord[transitHouse]];
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += transit.TrHLOverNxLrd[group][transitHouse][nakLord] * transit.TrHLOverNxLrd[group][transitHouse][0];
                                            }
                                        }
                                    }
                                    if (researchType == "Dasha")
                                    {
                                        // The level comes from the part after ':' in the first '#'
                                        // group of CalculationOptions. For example, "L:0,1,0#..."
                                        // selects level 1. With no flag set, the previous
                                        // DashaLevel is kept.
                                        string[] optionGroups = rule["CalculationOptions"].ToString().Split('#');
                                        string[] optionParts = optionGroups[0].Split(':');
                                        string[] levelFlags = optionParts[1].Split(',');
                                        if (Convert.ToBoolean(Convert.ToByte(levelFlags[0])))
                                        {
                                            state.DashaLevel = 0;
                                        }
                                        else if (Convert.ToBoolean(Convert.ToByte(levelFlags[1])))
                                        {
                                            state.DashaLevel = 1;
                                        }
                                        else if (Convert.ToBoolean(Convert.ToByte(levelFlags[2])))
                                        {
                                            state.DashaLevel = 2;
                                        }
                                        var dasha = GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[ruleIndex.Index][filter.Value][chartValue.Value][chartCounter.Value][state.SexIndex]._DashaVariablesForResearch;
                                        // Lord slot 0 is scored for the lord at the current level
                                        // in every case. At level 0 the maha lord's slot is scored
                                        // by the antar lord, and at level 2 the antar lord's slot
                                        // is scored by the pratyantar lord. At level 1, maha 3
                                        // with antar 5 and pratyantar 7 scores entry [3][5][7].
                                        for (int lord = 0; lord < 10; lord++)
                                        {
                                            if (lord == 0)
                                            {
                                                byte subLord = state.DashaLords[state.DashaLevel];
                                                for (int group = 0; group < state.GroupCount; group++)
                                                {
                                                    state.Total += dasha.DashaLord[group][state.DashaLevel][lord][0][subLord] * dasha.DashaLord[group][state.DashaLevel][lord][0][0];
                                                }
                                            }
                                            else
                                            {
                                                if (state.DashaLevel == 0 && state.DashaLords[0] == lord)
                                                {
                                                    byte subLord = state.DashaLords[1];
                                                    for (int group = 0; group < state.GroupCount; group++)
                                                    {
                                                        state.Total += dasha.DashaLord[group][state.DashaLevel][lord][0][subLord] * dasha.DashaLord[group][state.DashaLevel][lord][0][0];
                                                    }
                                                }
                                                if (state.DashaLevel == 1)
                                                {
                                                    for (int antar = 0; antar < 9; antar++)
                                                    {
                                                        if (state.DashaLords[0] == lord && state.DashaLords[1] == antar + 1)
                                                        {
                                                            byte subLord = state.DashaLords[2];
                                                            for (int group = 0; group < state.GroupCount; group++)
                                                            {
                                                                state.Total += dasha.DashaLord[group][state.DashaLevel][lord][antar + 1][subLord] * dasha.DashaLord[group][state.DashaLevel][lord][antar + 1][0];
                                                            }
                                                        }
                                                    }
                                                }
                                                if (state.DashaLevel == 2 && state.DashaLords[1] == lord)
                                                {
                                                    byte subLord = state.DashaLords[2];
                                                    for (int group = 0; group < state.GroupCount; group++)
                                                    {
                                                        state.Total += dasha.DashaLord[group][state.DashaLevel][lord][0][subLord] * dasha.DashaLord[group][state.DashaLevel][lord][0][0];
                                                    }
                                                }
                                            }
                                        }
                                        // The context receives the current chart value, chart,
                                        // filter and rule holders together with state. For each of
                                        // its ten Index values, the houses ruled by the
                                        // current-level lord are passed to its Accumulate. A null
                                        // house list is skipped.
                                        DashaHouseAccumulator houseAccumulator = new DashaHouseAccumulator();
                                        houseAccumulator.ChartValue = chartValue;
                                        houseAccumulator.ChartIndex = chartCounter;
                                        houseAccumulator.FilterIndex = filter;
                                        houseAccumulator.RuleIndex = ruleIndex;
                                        houseAccumulator.State = state;
                                        for (houseAccumulator.Index = 0; houseAccumulator.Index < 10; houseAccumulator.Index++)
                                        {
                                            int[] lordHouses = astronomy.Lord_of_House(state.DashaLords[state.DashaLevel], chartRasi, true);
                                            if (lordHouses != null)
                                            {
                                                ArrayHelpers.EnumerateArray<int>(lordHouses, houseAccumulator.Accumulate);
                                            }
                                        }
                                        // Planets 1 to 7 other than the current-level lord that
                                        // share its sign have their ruled houses passed to this
                                        // context's Accumulate.
                                        DashaSignLordContext signLordContext = new DashaSignLordContext();
                                        signLordContext.PhaseIndex = chartValue;
                                        signLordContext.SecondaryIndex = chartCounter;
                                        signLordContext.FilterIndex = filter;
                                        signLordContext.ModeIndex = ruleIndex;
                                        signLordContext.State = state;
                                        for (signLordContext.Index = 1; signLordContext.Index < 8; signLordContext.Index++)
                                        {
                                            if (state.DashaLords[state.DashaLevel] != signLordContext.Index && chartRasi[state.DashaLords[state.DashaLevel]] == chartRasi[signLordContext.Index])
                                            {
                                                int[] lordHouses = astronomy.Lord_of_House(signLordContext.Index, chartRasi, true);
                                                if (lordHouses != null)
                                                {
                                                    ArrayHelpers.EnumerateArray<int>(lordHouses, signLordContext.Accumulate);
                                                }
                                            }
                                        }
                                        for (int lord = 0; lord < 10; lord++)
                                        {
                                            // The house of the current-level lord does not depend
                                            // on the loop's lord index. Only the weight slot
                                            // changes with that index.
                                            byte lordHouse = (byte)astronomy.GetHousePosition(state.DashaLords[state.DashaLevel], chartRasi, true);
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += dasha.DashaLordInHouses[group][state.DashaLevel][lord][lordHouse] * dasha.DashaLordInHouses[group][state.DashaLevel][lord][0];
                                            }
                                        }
                                        DashaCycleCounter cycle = new DashaCycleCounter();
                                        for (cycle.Value = 0; cycle.Value < 10; cycle.Value++)
                                        {
                                            DashaHouseLordContext houseLordContext = new DashaHouseLordContext();
                                            houseLordContext.LordIndex = cycle;
                                            houseLordContext.ChartValue = chartValue;
                                            houseLordContext.SecondaryIndex = chartCounter;
                                            houseLordContext.FilterIndex = filter;
                                            houseLordContext.RuleIndex = ruleIndex;
                                            houseLordContext.State = state;
                                            // Houses lists the indexes among the first ten sign
                                            // entries that hold the current-level lord's sign,
                                            // filtered by state.IsNotByteAtIndex. A new context is
                                            // built for each of the ten cycle values.
                                            houseLordContext.Houses = ArrayHelpers.IndexesOf<byte>(chartRasi.Take(10), chartRasi[state.DashaLords[state.DashaLevel]]).Where<int>(state.IsNotByteAtIndex).ToArray();
                                            ArrayHelpers.EnumerateArray<int>(houseLordContext.Houses, houseLordContext.Accumulate);
                                        }
                                        for (int lord = 0; lord < 10; lord++)
                                        {
                                            // The weight is chosen by the planet that
                                            // Lord_of_Planet returns for the sign of the
                                            // current-level lord.
                                            byte signLord = (byte)astronomy.Lord_of_Planet(Convert.ToInt32(chartRasi[state.DashaLords[state.DashaLevel]]));
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += dasha.DashaLordInHouseofPlanet[group][state.DashaLevel][lord][signLord] * dasha.DashaLordInHouseofPlanet[group][state.DashaLevel][lord][0];
                                            }
                                        }
                                        for (int lord = 0; lord < 10; lord++)
                                        {
                                            // The nakshatra lord is PlanetOrder at the floor
                                            // remainder by 9 of the lord's nakshatra. For example,
                                            // nakshatra 13 gives PlanetOrder[4]. The next loop
                                            // scores that nakshatra lord's house instead.
                                            byte nakLord = (byte)CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(nakshatras[state.DashaLords[state.DashaLevel]], 9f)];
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += dasha.DashaLordInNakofPlanet[group][state.DashaLevel][lord][nakLord] * dasha.DashaLordInNakofPlanet[group][state.DashaLevel][lord][0];
                                            }
                                        }
                                        for (int lord = 0; lord < 10; lord++)
                                        {
                                            int nakLord = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(nakshatras[state.DashaLords[state.DashaLevel]], 9f)];
                                            byte nakLordHouse = (byte)astronomy.GetHousePosition((byte)nakLord, chartRasi, true);
                                            for (int group = 0; group < state.GroupCount; group++)
                                            {
                                                state.Total += dasha.DashaLordInNakofPlanetInHouse[group][state.DashaLevel][lord][nakLordHouse] * dasha.DashaLordInNakofPlanetInHouse[group][state.DashaLevel][lord][0];
                                            }
                                        }
                                        DashaNakLordContext nakLordContext = new DashaNakLordContext();
                                        nakLordContext.ChartValue = chartValue;
                                        nakLordContext.ChartIndex = chartCounter;
                                        nakLordContext.FilterIndex = filter;
                                        nakLordContext.RuleIndex = ruleIndex;
                                        nakLordContext.State = state;
                                        // For each of ten Index values, the houses ruled by the
                                        // nakshatra lord of the current-level lord are passed to
                                        // this context's Accumulate.
                                        for (nakLordContext.Index = 0; nakLordContext.Index < 10; nakLordContext.Index++)
                                        {
                                            int nakLord = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(nakshatras[state.DashaLords[state.DashaLevel]], 9f)];
                                            int[] lordHouses = astronomy.Lord_of_House((int)(byte)nakLord, chartRasi, true);
                                            if (lordHouses != null)
                                            {
                                                ArrayHelpers.EnumerateArray<int>(lordHouses, nakLordContext.Accumulate);
                                            }
                                        }
                                        for (int lord = 0; lord < 10; lord++)
                                        {
                                            // PlanetAspects is indexed by lord - 1, so the
                                            // current-level lord must be at least 1. Each
                                            // non-empty entry is a house offset, and the aspected
                                            // house is WrapToTwelve(lordHouse - 1 + offset). For
                                            // example, house 4 with offset 7 gives
                                            // WrapToTwelve(10).
                                            string[] aspects = GlobalState.ReportCache.PlanetAspects[state.DashaLords[state.DashaLevel] - 1].Split(',');
                                            int lordHouse = astronomy.GetHousePosition(state.DashaLords[state.DashaLevel], chartRasi, true);
                                            for (int aspect = 0; aspect < aspects.Length; aspect++)
                                            {
                                                if (aspects[aspect] != "")
                                                {
                                                    byte aspectedHouse = (byte)CalculationHelpers.WrapToTwelve(lordHouse - 1 + Convert.ToInt32(aspects[aspect]));
                                                    for (int group = 0; group < state.GroupCount; group++)
                                                    {
                                                        state.Total += dasha.AspectsHouse[group][state.DashaLevel][lord][aspectedHouse] * dasha.AspectsHouse[group][state.DashaLevel][lord][0];
                                                    }
                                                }
                                            }
                                        }
                                        AspectsSeriesAccumulator aspectsAccumulator = new AspectsSeriesAccumulator();
                                        aspectsAccumulator.PhaseIndex = chartValue;
                                        aspectsAccumulator.ChartIndex = chartCounter;
                                        aspectsAccumulator.TypeIndex = filter;
                                        aspectsAccumulator.RuleIndex = ruleIndex;
                                        aspectsAccumulator.SeriesTotal = state;
                                        // Only lords below 8 are handled here. Every planet from 1
                                        // to 9 whose sign equals the aspected sign has its ruled
                                        // houses passed to this context's Accumulate.
                                        for (aspectsAccumulator.SeriesIndex = 0; aspectsAccumulator.SeriesIndex < 10; aspectsAccumulator.SeriesIndex++)
                                        {
                                            string[] aspects = GlobalState.ReportCache.PlanetAspects[state.DashaLords[state.DashaLevel] - 1].Split(',');
                                            for (int aspect = 0; aspect < aspects.Length; aspect++)
                                            {
                                                if (aspects[aspect] != "" && state.DashaLords[state.DashaLevel] < 8)
                                                {
                                                    for (int planet = 1; planet <= 9; planet++)
                                                    {
                                                        if (chartRasi[planet] == CalculationHelpers.WrapToTwelve(chartRasi[state.DashaLords[state.DashaLevel]] + Convert.ToInt32(aspects[aspect]) - 1))
                                                        {
                                                            int[] lordHouses = astronomy.Lord_of_House(planet, chartRasi, true);
                                                            if (lordHouses != null)
                                                            {
                                                                ArrayHelpers.EnumerateArray<int>(lordHouses, aspectsAccumulator.Accumulate);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // The same aspected-sign test is applied as in the loop
                                        // above, but each matching planet adds its AspectsPlanet
                                        // weight directly.
                                        for (int lord = 0; lord < 10; lord++)
                                        {
                                            string[] aspects = GlobalState.ReportCache.PlanetAspects[state.DashaLords[state.DashaLevel] - 1].Split(',');
                                            for (int aspect = 0; aspect < aspects.Length; aspect++)
                                            {
                                                if (aspects[aspect] != "" && state.DashaLords[state.DashaLevel] < 8)
                                                {
                                                    for (int planet = 1; planet <= 9; planet++)
                                                    {
                                                        if (chartRasi[planet] == CalculationHelpers.WrapToTwelve(chartRasi[state.DashaLords[state.DashaLevel]] + Convert.ToInt32(aspects[aspect]) - 1))
                                                        {
                                                            for (int group = 0; group < state.GroupCount; group++)
                                                            {
                                                                state.Total += dasha.AspectsPlanet[group][state.DashaLevel][lord][planet] * dasha.AspectsPlanet[group][state.DashaLevel][lord][0];
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        AspectedBySeriesAccumulator aspectedByAccumulator = new AspectedBySeriesAccumulator();
                                        aspectedByAccumulator.ChartValue = chartValue;
                                        aspectedByAccumulator.ChartIndex = chartCounter;
                                        aspectedByAccumulator.FilterIndex = filter;
                                        aspectedByAccumulator.RuleIndex = ruleIndex;
                                        aspectedByAccumulator.State = state;
                                        // This is the reverse test: planets 1 to 7 whose aspect
                                        // offsets from their own sign land on the current-level
                                        // lord's sign. Their ruled houses go to this context's
                                        // Accumulate, and the next loop adds their
                                        // AspectedByPlanet weights.
                                        for (aspectedByAccumulator.Index = 0; aspectedByAccumulator.Index < 10; aspectedByAccumulator.Index++)
                                        {
                                            for (int planet = 1; planet <= 7; planet++)
                                            {
                                                string[] aspects = GlobalState.ReportCache.PlanetAspects[planet - 1].Split(',');
                                                for (int aspect = 0; aspect < aspects.Length; aspect++)
                                                {
                                                    if (aspects[aspect] != "" && chartRasi[state.DashaLords[state.DashaLevel]] == CalculationHelpers.WrapToTwelve(chartRasi[planet] + Convert.ToInt32(aspects[aspect]) - 1))
                                                    {
                                                        int[] lordHouses = astronomy.Lord_of_House(planet, chartRasi, true);
                                                        if (lordHouses != null)
                                                        {
                                                            ArrayHelpers.EnumerateArray<int>(lordHouses, aspectedByAccumulator.Accumulate);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        for (int lord = 0; lord < 10; lord++)
                                        {
                                            for (int planet = 1; planet <= 7; planet++)
                                            {
                                                string[] aspects = GlobalState.ReportCache.PlanetAspects[planet - 1].Split(',');
                                                for (int aspect = 0; aspect < aspects.Length; aspect++)
                                                {
                                                    if (aspects[aspect] != "" && chartRasi[state.DashaLords[state.DashaLevel]] == CalculationHelpers.WrapToTwelve(chartRasi[planet] + Convert.ToInt32(aspects[aspect]) - 1))
                                                    {
                                                        for (int group = 0; group < state.GroupCount; group++)
                                                        {
                                                            state.Total += dasha.AspectedByPlanet[group][state.DashaLevel][lord][planet] * dasha.AspectedByPlanet[group][state.DashaLevel][lord][0];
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
                    // The chart's total is stored as an absolute value for MaxVal3, and written
                    // signed and rounded to two decimals in its GrandTotal column. Chart 1 also
                    // writes GrandTotal3, and chart 2 replaces it with the average of both. For
                    // example, 10.256 and 5.5 give (10.26 + 5.50) / 2 = 7.88.
                    double grandTotal = state.Total;
                    totals[setNo - 1][month] = (float)Math.Abs(grandTotal);
                    row["GrandTotal" + setNo.ToString()] = Convert.ToSingle(string.Format("{0:f2}", grandTotal));
                    // The Sex column takes the sex that the last rule copied onto the active set
                    // for this chart.
                    row["Sex" + setNo.ToString()] = DallaRa.GlobalFunction.ActiveSet.Sex;
                    if (setNo == 1)
                    {
                        row["GrandTotal3"] = Convert.ToSingle(string.Format("{0:f2}", grandTotal));
                    }
                    else
                    {
                        row["GrandTotal3"] = (Convert.ToSingle(row["GrandTotal3"]) + Convert.ToSingle(string.Format("{0:f2}", grandTotal))) / 2f;
                    }
                    totals[2][month] = Convert.ToSingle(row["GrandTotal3"]);
                    // The total is reset after each chart, so chart 2 and every following month
                    // start again from zero.
                    state.Total = 0f;
                }
                dtData.Rows.Add(row);
            }
            // MaxVal3 compares only the per-chart absolute maxima, not the averages in buffer 2.
            // For example, maxima 12 and 15 give 15.
            float firstMax = totals[0].Max();
            float secondMax = totals[1].Max();
            MaxVal3 = firstMax;
            if (secondMax > firstMax)
            {
                MaxVal3 = secondMax;
            }
            // Clearing the active set means the next call loads chart 1 from its SetNo1 argument.
            DallaRa.GlobalFunction.ActiveSet = null;
        }
    }
}

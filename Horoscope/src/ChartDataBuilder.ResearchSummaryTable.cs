/*
 * Runs every rule stored under one rule name against a chart table and returns a summary table
 * with one row set per filter, chart type and sex pass. It reads the rules, resets
 * GlobalState.ReportCache, and fills it with source settings taken from SqlCache or from the first
 * rule row. It then builds ResultTableOne once with BuildChartTable. The passes nest as rules,
 * enabled planets, position values, chart types and sexes. Each pass selects matching rows into
 * ResearchRecords, groups them with ApplyFilterMode, fills the count arrays with the Build*
 * helpers, and hands the counts to AddResearchRows. When p is true, each rule's formula rows are
 * saved after that rule, and match probabilities are saved once at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using System.Windows.Forms;
using Horoscope;
public sealed partial class ChartDataBuilder
{
    /// <summary>
    /// The parameter b is the rule name matched against ResearchFormula.RuleName, and e is handed
    /// to GetDataTable with the query. The flag p turns saving on, and s is passed to SaveFormula
    /// and SetProbabilityVarsForMatch. The returned table holds only the summary columns; the wider
    /// formula rows are saved when p is true and are otherwise discarded.
    /// </summary>
    public DataTable BuildResearchTable2(string b, string e, bool p, string s)
    {
        // ReportCache is replaced with a new HoroscopeChart, so nothing from an earlier run
        // (records, counts, sub-groups, modes) reaches this one. Every later step reads and writes
        // this shared object rather than local variables.
        GlobalState.ReportCache = null;
        GlobalState.ReportCache = new HoroscopeChart();
        // HoroscopeChart makes no lists of its own: the subgroup lists that ApplyFilterMode fills
        // each pass are made here, as Fixedpagelayout.ResearchComboSelection makes SqlCache's.
        GlobalState.ReportCache.SubGroupFolderNos = new ArrayList();
        GlobalState.ReportCache.SubGroupFolderLists = new ArrayList();
        GlobalState.ReportCache.SubGroupNames = new ArrayList();
        GlobalState.ReportCache.SubGroupNumbers = new ArrayList();
        // Points at whichever count array the current pass reports: CategoryCounts by default, or
        // SampleCounts for a Match rule.
        int[] key = null;
        // Passed by ref to AddResearchRows on every pass, so its value carries across all passes
        // and rules of this call.
        long serialNo = 1;
        string sexLabel = "";
        // Indexed by the sex loop variable: 0, 1 and 2 give M, F and N in the sex label.
        string[] sexCodes = new string[3] { "M", "F", "N" };
        // Labels and column names are both indexed by planetIndex 0 to 9. They differ only at
        // index 0, so a house filter on planetIndex 0 is labelled "L" but queries column "Asc".
        string[] planetLabels = new string[10] { "L", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket" };
        string[] planetColumns = new string[10] { "Asc", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket" };
        System.Resources.ResourceManager resources = GlobalState.SetLanguageByIndex(0);
        GlobalState.ExpandTemplateSegments(resources.GetString("AstroChartTypeNm"), ref resources);
        GlobalState.ExpandTemplateSegments(resources.GetString("AstroPlanetNm3"), ref resources);
        // Single quotes in the rule name are doubled so the name stays one SQL string literal, and
        // a null name is searched as empty. Ordering by RuleNo makes ruleIndex follow RuleNo
        // order.
        string sqlFilter = "Select * from ResearchFormula where RuleName='" + (b ?? "").Replace("'", "''") + "' order by RuleNo";
        DataTable formulas = DallaRa.DBModule.GetDataTable(sqlFilter, e, false);
        DataTable resultTable = new DataTable();
        // An unknown rule name returns a table with no columns at all, not the summary schema.
        if (formulas.Rows.Count == 0)
        {
            return resultTable;
        }
        // The summary schema returned to the caller; AddResearchRows receives it by ref and adds
        // the rows.
        resultTable.Columns.AddRange(new DataColumn[] { new DataColumn("SNo", typeof(System.Int64)),
                new DataColumn("Filter",typeof(System.String)),
                new DataColumn("Chart",typeof(System.String)),
                new DataColumn("Sex",typeof(System.String)),
                new DataColumn("Graph",typeof(System.String)),
                new DataColumn("GraphValues",typeof(System.String)),
                new DataColumn("ResearchType",typeof(System.String)),
                new DataColumn("Chi",typeof(System.String)),
                new DataColumn("PV",typeof(System.String)),
                new DataColumn("Weight",typeof(System.String)),
                new DataColumn("Records",typeof(System.String))
        });
        // The per-rule formula rows, with RuleNo, option indexes and CalculationOptions, go here
        // for SaveFormula. The table is cleared after each save when p is true.
        DataTable formulaRows = new DataTable();
        if (formulas.Rows.Count == 0)
        {
            return formulaRows;
        }
        formulaRows.Columns.AddRange(new DataColumn[] { new DataColumn("SNo", typeof(System.Int64)),
                new DataColumn("Filter",typeof(System.String)),
                new DataColumn("Chart",typeof(System.String)),
                new DataColumn("Sex",typeof(System.String)),
                new DataColumn("Graph",typeof(System.String)),
                new DataColumn("GraphValues",typeof(System.String)),
                new DataColumn("ResearchType",typeof(System.String)),
                new DataColumn("RuleNo",typeof(System.Int32)),
                new DataColumn("CalcOpt",typeof(System.Int32)),
                new DataColumn("SexOpt",typeof(System.Int32)),
                new DataColumn("Weight",typeof(System.String)),
                new DataColumn("CalculationOptions",typeof(System.String)),
                new DataColumn("FilterIndex",typeof(System.Int32)),
                new DataColumn("FilterOption",typeof(System.Int32))
        });
        sqlFilter = "";
        // The range bounds live outside the rule loop. If no FilterOption flag is set for a
        // planet, the previous planet's range is reused; for the very first planet it is 1 to 1.
        byte rangeEnd = 1;
        byte rangeStart = 1;
        string filterLabel = "";
        // Default sex range 0 to 1. It is also kept when a rule sets no Sex flag, as the Sex
        // comment below describes.
        byte sexFrom = 0;
        byte sexTo = 1;
        byte sexOption = 0;
        // Only the first rule's value is read here; the rule loop overwrites it with each rule's
        // own value before it is used.
        string calculationOptions = formulas.Rows[0]["CalculationOptions"].ToString();
        // The source settings (database, paths, event and group columns, sub-groups, category
        // mode) come from the first rule row only and apply to every rule. With DataBaseOption
        // set, they follow the current SqlCache selection instead of the values stored with the
        // formula.
        if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[0]["DataBaseOption"])) == true)
        {
            GlobalState.ReportCache.DataBaseName = GlobalState.SqlCache.DataBaseName;
            GlobalState.ReportCache.PathName = GlobalState.SqlCache.PathName;
            GlobalState.ReportCache.PathArray = GlobalState.SqlCache.PathArray;
            GlobalState.ReportCache.EventColumnName = GlobalState.SqlCache.EventColumnName;
            GlobalState.ReportCache.EventName = GlobalState.SqlCache.EventName;
            GlobalState.ReportCache.GroupName = GlobalState.SqlCache.GroupName;
            GlobalState.ReportCache.ColumnName = GlobalState.SqlCache.ColumnName;
            GlobalState.ReportCache.SubGroupName = GlobalState.SqlCache.SubGroupName;
            GlobalState.ReportCache.CategoryMode = GlobalState.SqlCache.CategoryMode;
        }
        else
        {
            GlobalState.ReportCache.DataBaseName = formulas.Rows[0]["DatabaseName"].ToString();
            GlobalState.ReportCache.PathName = formulas.Rows[0]["PathName"].ToString();
            GlobalState.ReportCache.PathArray = formulas.Rows[0]["PathArray"].ToString();
            GlobalState.ReportCache.EventColumnName = formulas.Rows[0]["EventColumnName"].ToString();
            GlobalState.ReportCache.EventName = formulas.Rows[0]["EventName"].ToString();
            GlobalState.ReportCache.GroupName = formulas.Rows[0]["GroupName"].ToString();
            GlobalState.ReportCache.ColumnName = formulas.Rows[0]["GroupColumnName"].ToString();
            GlobalState.ReportCache.SubGroupName = formulas.Rows[0]["SubGroupName"].ToString();
            GlobalState.ReportCache.CategoryMode = Convert.ToByte(formulas.Rows[0]["GroupIndex"]);
        }
        // In the Degree list, element 0 means "use the current setting". Otherwise the remaining
        // flags are scanned, and the last one that is set wins. Its index is shifted down by one,
        // so "0,0,1,1" gives DegreeMode = 2.
        string[] degreeFlags = formulas.Rows[0]["Degree"].ToString().Split(',');
        if (Convert.ToBoolean(Convert.ToByte(degreeFlags[0])) == true)
        {
            GlobalState.ReportCache.DegreeMode = GlobalState.SqlCache.DegreeMode;
        }
        else
        {
            // If no flag after element 0 is set, DegreeMode keeps the value the new HoroscopeChart
            // was created with.
            for (byte degreeIndex = 0; degreeIndex < degreeFlags.Length - 1; degreeIndex++)
            {
                if (Convert.ToBoolean(Convert.ToByte(degreeFlags[degreeIndex + 1])) == true)
                {
                    GlobalState.ReportCache.DegreeMode = degreeIndex;
                }
            }
        }
        // The last comma-separated element of PathArray is parsed as the path count. For a
        // PathArray ending in ",3", pathCount is 3. A last element that is not a number throws
        // here.
        string[] pathParts = GlobalState.ReportCache.PathArray.Split(',');
        int pathCount = Convert.ToInt32(pathParts[pathParts.Length - 1]);
        // The sub-group count is taken here, before SubGroupName is overwritten inside the loop.
        // Every result row keeps this original count.
        byte subGroupCount = Convert.ToByte(GlobalState.ReportCache.SubGroupName.Split(',').Length);
        // Every Select below runs against this one table, so DegreeMode and the source settings
        // must be final before this call; later rules cannot change the table.
        GlobalState.ReportCache.ResultTableOne = BuildChartTable(pathCount, GlobalState.ReportCache.DataBaseName, GlobalState.ReportCache.DegreeMode);
        GlobalState.ReportCache.ResearchRecords = new DataTable();
        GlobalState.ReportCache.MatchRecords = new DataTable();
        // ResearchRecords and MatchRecords copy the column names and types of ResultTableOne.
        // The row copy below matches columns by name, so the schemas must stay identical.
        for (int i = 0; i < GlobalState.ReportCache.ResultTableOne.Columns.Count; i++)
        {
            GlobalState.ReportCache.ResearchRecords.Columns.Add(new DataColumn(GlobalState.ReportCache.ResultTableOne.Columns[i].ColumnName, GlobalState.ReportCache.ResultTableOne.Columns[i].DataType));
            GlobalState.ReportCache.MatchRecords.Columns.Add(new DataColumn(GlobalState.ReportCache.ResultTableOne.Columns[i].ColumnName, GlobalState.ReportCache.ResultTableOne.Columns[i].DataType));
        }
        // One FormulaTable sized to the number of rules, created before any rule runs.
        GlobalState.ReportCache.FormulaTable = new DallaRa.FormulaTable((byte)formulas.Rows.Count);
        for (byte ruleIndex = 0; ruleIndex < formulas.Rows.Count; ruleIndex++)
        {
            calculationOptions = formulas.Rows[ruleIndex]["CalculationOptions"].ToString();
            // Element 0 of the Filter list makes UseEqualHouses follow the current SqlCache
            // setting; when it is clear, the rule always runs with UseEqualHouses true.
            if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["Filter"].ToString().Split(',')[0])) == true)
            {
                if (GlobalState.SqlCache.UseEqualHouses == true)
                {
                    GlobalState.ReportCache.UseEqualHouses = true;
                }
                else
                {
                    GlobalState.ReportCache.UseEqualHouses = false;
                }
            }
            else
            {
                GlobalState.ReportCache.UseEqualHouses = true;
            }
            // Elements 1 to 10 of the Filter list switch on a position filter for planetIndex 0 to
            // 9. A planet whose flag is clear produces no passes at all.
            for (byte planetIndex = 0; planetIndex < 10; planetIndex++)
            {
                if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["Filter"].ToString().Split(',')[planetIndex + 1])) == true)
                {
                    // FilterOption element 0 takes the current SqlCache mode; elements 1 to 6 fix
                    // mode 0 to 5, and the first set flag wins. Mode 0 runs values 1 to 12, mode 1
                    // runs 1 to 27, modes 2 and 4 run 1 to 36, mode 3 runs 1 to 24, and mode 5
                    // runs only the value 0.
                    if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["FilterOption"].ToString().Split(',')[0])) == true)
                    {
                        // For a SqlCache mode outside 0 to 4, the mode is still copied at the end
                        // of this branch, but rangeStart and rangeEnd keep their previous values.
                        if (GlobalState.SqlCache.PositionFilterMode == 0)
                        {
                            rangeEnd = 12;
                            rangeStart = 1;
                        }
                        else if (GlobalState.SqlCache.PositionFilterMode == 1)
                        {
                            rangeEnd = 27;
                            rangeStart = 1;
                        }
                        else if (GlobalState.SqlCache.PositionFilterMode == 2)
                        {
                            rangeEnd = 36;
                            rangeStart = 1;
                        }
                        else if (GlobalState.SqlCache.PositionFilterMode == 3)
                        {
                            rangeEnd = 24;
                            rangeStart = 1;
                        }
                        else if (GlobalState.SqlCache.PositionFilterMode == 4)
                        {
                            rangeEnd = 36;
                            rangeStart = 1;
                        }
                        GlobalState.ReportCache.PositionFilterMode = GlobalState.SqlCache.PositionFilterMode;
                    }
                    else if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["FilterOption"].ToString().Split(',')[1])) == true)
                    {
                        GlobalState.ReportCache.PositionFilterMode = 0;
                        rangeEnd = 12;
                        rangeStart = 1;
                    }
                    else if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["FilterOption"].ToString().Split(',')[2])) == true)
                    {
                        GlobalState.ReportCache.PositionFilterMode = 1;
                        rangeEnd = 27;
                        rangeStart = 1;
                    }
                    else if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["FilterOption"].ToString().Split(',')[3])) == true)
                    {
                        GlobalState.ReportCache.PositionFilterMode = 2;
                        rangeEnd = 36;
                        rangeStart = 1;
                    }
                    else if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["FilterOption"].ToString().Split(',')[4])) == true)
                    {
                        GlobalState.ReportCache.PositionFilterMode = 3;
                        rangeEnd = 24;
                        rangeStart = 1;
                    }
                    else if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["FilterOption"].ToString().Split(',')[5])) == true)
                    {
                        GlobalState.ReportCache.PositionFilterMode = 4;
                        rangeEnd = 36;
                        rangeStart = 1;
                    }
                    else if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["FilterOption"].ToString().Split(',')[6])) == true)
                    {
                        // A range of 0 to 0 gives exactly one pass with filterValue 0. That skips
                        // the position condition below, so the pass covers all rows and is
                        // labelled "No Filter".
                        GlobalState.ReportCache.PositionFilterMode = 5;
                        rangeEnd = 0;
                        rangeStart = 0;
                    }
                    // The bounds are inclusive, so mode 0 makes twelve passes with filterValue 1
                    // to 12. Each pass then runs the chart-type and sex loops inside it.
                    for (byte filterValue = rangeStart; filterValue <= rangeEnd; filterValue++)
                    {
                        // In the Sex list, element 0 follows the current setting, and BothSexes
                        // there means a pass for each of M and F. Elements 1 to 4 select M, F, N,
                        // or M and F together. sexOption 3 marks the combined case. If no flag is
                        // set, the previous values are kept.
                        if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["Sex"].ToString().Split(',')[0])) == true)
                        {
                            if (GlobalState.SqlCache.BothSexes == true)
                            {
                                sexFrom = 0;
                                sexTo = 1;
                                sexOption = 3;
                            }
                            else if (GlobalState.SqlCache.SexOption == 0)
                            {
                                sexFrom = 0;
                                sexTo = 0;
                                sexOption = 0;
                            }
                            else if (GlobalState.SqlCache.SexOption == 1)
                            {
                                sexFrom = 1;
                                sexTo = 1;
                                sexOption = 1;
                            }
                            else if (GlobalState.SqlCache.SexOption == 2)
                            {
                                sexFrom = 2;
                                sexTo = 2;
                                sexOption = 2;
                            }
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["Sex"].ToString().Split(',')[1])) == true)
                        {
                            sexFrom = 0;
                            sexTo = 0;
                            sexOption = 0;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["Sex"].ToString().Split(',')[2])) == true)
                        {
                            sexFrom = 1;
                            sexTo = 1;
                            sexOption = 1;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["Sex"].ToString().Split(',')[3])) == true)
                        {
                            sexFrom = 2;
                            sexTo = 2;
                            sexOption = 2;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["Sex"].ToString().Split(',')[4])) == true)
                        {
                            sexFrom = 0;
                            sexTo = 1;
                            sexOption = 3;
                        }
                        // Chart types 0 to 5 are tried in turn. When ChartType element 0 is set,
                        // the current SqlCache level is taken instead, once per pass, at
                        // chartIndex 0.
                        for (byte chartIndex = 0; chartIndex < 6; chartIndex++)
                        {
                            if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["ChartType"].ToString().Split(',')[0])))
                            {
                                GlobalState.ReportCache.ShowAspects = UpdateIfChanged(GlobalState.SqlCache.ChartType, ref GlobalState.ReportCache.ChartType);
                                if (chartIndex > 0)
                                {
                                    continue;
                                }
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(formulas.Rows[ruleIndex]["ChartType"].ToString().Split(',')[chartIndex + 1])))
                            {
                                // Flags 1 to 5 give chart codes 0 to 4 directly, but the sixth
                                // flag (chartIndex 5) is sent to MapIndexToSignCode as code 12.
                                // Every set flag gives its own pass.
                                int chartCode = chartIndex;
                                if (chartIndex == 5) chartCode = 12;
                                GlobalState.ReportCache.ChartType = MapIndexToSignCode(chartCode);
                            }
                            else
                            {
                                continue;
                            }
                            // The bounds come from the Sex settings above, so sexOption 3 runs sex
                            // 0 and then 1, and any single choice runs once.
                            for (byte sex = sexFrom; sex <= sexTo; sex++)
                            {
                                // The filter and label are rebuilt from empty on each pass. When
                                // an event column is named, every pass keeps only rows whose event
                                // value is neither null nor empty.
                                sqlFilter = "";
                                filterLabel = "";
                                if (GlobalState.ReportCache.EventColumnName.Length > 0)
                                {
                                    sqlFilter = GlobalState.ReportCache.EventColumnName + " IS NOT NULL and " + GlobalState.ReportCache.EventColumnName + "<>'' ";
                                }
                                // filterValue is 0 only in the single mode 5 pass, which adds no
                                // position condition.
                                if (filterValue > 0)
                                {
                                    filterLabel = planetLabels[planetIndex];
                                    if (GlobalState.ReportCache.PositionFilterMode == 0)
                                    {
                                        if (sqlFilter.Length > 0)
                                        {
                                            sqlFilter += " and ";
                                        }
                                        // House mode tests the planet's own column; planetIndex 2
                                        // with filterValue 5 gives the label "Mon5" and the
                                        // condition "Mon in(5)".
                                        filterLabel = planetLabels[planetIndex] + filterValue;
                                        sqlFilter = sqlFilter + planetColumns[planetIndex] + " in(" + filterValue + ")";
                                    }
                                    else if (GlobalState.ReportCache.PositionFilterMode == 1)
                                    {
                                        if (sqlFilter.Length > 0)
                                        {
                                            sqlFilter += " and ";
                                        }
                                        // The column name carries the numeric planet index.
                                        // planetIndex 3 with filterValue 14 gives "Nx3 in(14)" and
                                        // the label "Nx3-14".
                                        filterLabel = "Nx" + planetIndex + "-" + filterValue;
                                        sqlFilter = sqlFilter + "Nx" + planetIndex + " in(" + filterValue + ")";
                                    }
                                    else if (GlobalState.ReportCache.PositionFilterMode == 2)
                                    {
                                        if (sqlFilter.Length > 0)
                                        {
                                            sqlFilter += " and ";
                                        }
                                        filterLabel = "Case_Nx" + planetIndex + "-" + filterValue;
                                        sqlFilter = sqlFilter + "Case_Nx" + planetIndex + " in(" + filterValue + ")";
                                    }
                                    else if (GlobalState.ReportCache.PositionFilterMode == 3)
                                    {
                                        if (sqlFilter.Length > 0)
                                        {
                                            sqlFilter += " and ";
                                        }
                                        // Each of the 24 values is split into a rasiNames index
                                        // and a part 1 or 2. Value 1 gives floor(1.0) = 1 with
                                        // part 1, value 2 gives floor(1.5) = 1 with part 2, value
                                        // 3 gives index 2 with part 1, and value 24 gives
                                        // floor(12.5) = 12 with part 2. The index therefore runs 1
                                        // to 12.
                                        byte part = filterValue % 2 == 0 ? (byte)2 : (byte)1;
                                        string rasiValue = rasiNames[Convert.ToInt32(Math.Floor(filterValue / (double)2 + 0.5))] + "-" + part.ToString();
                                        filterLabel = "Rasi" + planetIndex.ToString() + "Deg2-" + rasiValue;
                                        sqlFilter = sqlFilter + "Rasi" + planetIndex.ToString() + "Deg2='" + rasiValue + "'";
                                    }
                                    else if (GlobalState.ReportCache.PositionFilterMode == 4)
                                    {
                                        if (sqlFilter.Length > 0)
                                        {
                                            sqlFilter += " and ";
                                        }
                                        // Each of the 36 values is split into a rasiNames index
                                        // and a part 1 to 3. Value 1 gives Round(0.733) = 1 with
                                        // part 1, value 3 gives Round(1.4) = 1 with part 3, value
                                        // 4 gives Round(1.733) = 2 with part 1, and value 36 gives
                                        // Round(12.4) = 12 with part 3. Adding 0.4 keeps every
                                        // result off a .5 midpoint.
                                        byte part = filterValue % 3 == 0 ? (byte)3 : Convert.ToByte(filterValue % 3);
                                        string rasiValue = rasiNames[Convert.ToInt32(Math.Round(filterValue / 3d + 0.4))] + "-" + part.ToString();
                                        filterLabel = "Rasi" + planetIndex.ToString() + "Deg3-" + rasiValue;
                                        sqlFilter = sqlFilter + "Rasi" + planetIndex.ToString() + "Deg3='" + rasiValue + "'";
                                    }
                                    else if (GlobalState.ReportCache.PositionFilterMode == 5)
                                    {
                                        filterLabel = "";
                                    }
                                }
                                // This first Select runs before any sex condition is added, so the
                                // count in the filter label is the count for all sexes. For
                                // example, 42 matching rows give "Mon5-42".
                                DataRow[] rows = GlobalState.ReportCache.ResultTableOne.Select(sqlFilter);
                                if (filterLabel.Length > 0)
                                {
                                    filterLabel = filterLabel + "-" + rows.Length.ToString();
                                }
                                else
                                {
                                    filterLabel = "No Filter";
                                }
                                // Only M and F add a condition, namely that subdirdetail starts
                                // with "0," or "1,". An N pass (sex 2) keeps every row that passes
                                // the position and event filter.
                                if (sex < 2)
                                {
                                    if (sqlFilter.Length > 0)
                                    {
                                        sqlFilter += " and ";
                                    }
                                    sqlFilter = sqlFilter + " subdirdetail like '" + sex + ",%'";
                                }
                                // This second Select, sorted by SubDirName, is the row set
                                // actually researched. Its count goes into the sex label, for
                                // example "F-17".
                                rows = GlobalState.ReportCache.ResultTableOne.Select(sqlFilter, "SubDirName ASC");
                                // ResearchRecords is refilled from scratch on every pass, so it
                                // holds only the rows of the current filter, sex and chart type;
                                // UseHouseSystem is cleared so that a Match rule filters its pair
                                // rows anew below.
                                GlobalState.ReportCache.ResearchRecords.Clear();
                                GlobalState.ReportCache.UseHouseSystem = false;
                                sexLabel = sexCodes[sex] + "-" + rows.Length.ToString();
                                foreach (DataRow sourceRow in rows)
                                {
                                    DataRow newRow;
                                    newRow = GlobalState.ReportCache.ResearchRecords.NewRow();
                                    // Each value is copied into a new row, because a DataRow that
                                    // belongs to ResultTableOne cannot be added to another table.
                                    for (int nc = 0; nc < GlobalState.ReportCache.ResearchRecords.Columns.Count; nc++)
                                    {
                                        newRow[GlobalState.ReportCache.ResearchRecords.Columns[nc].ColumnName] = sourceRow[GlobalState.ReportCache.ResearchRecords.Columns[nc].ColumnName];
                                    }
                                    GlobalState.ReportCache.ResearchRecords.Rows.Add(newRow);
                                }
                                // Only names and numbers are emptied here; SubGroupFolderLists and
                                // SubGroupFolderNos are passed on as they are.
                                GlobalState.ReportCache.SubGroupNames.Clear();
                                GlobalState.ReportCache.SubGroupNumbers.Clear();
                                string[] pathArray, subGroups;
                                pathArray = GlobalState.ReportCache.PathArray.Split(',');
                                subGroups = GlobalState.ReportCache.SubGroupName.Split(',');
                                for (int kc = 0; kc < subGroups.Length; kc++)
                                {
                                    // Sub-groups are numbered from 1 in list order, and each call
                                    // gets the same path count, taken from the last element of
                                    // PathArray.
                                    ApplyFilterMode(subGroups[kc], kc + 1, Convert.ToInt32(pathArray[pathArray.Length - 1]), ref GlobalState.ReportCache.ResearchRecords, GlobalState.ReportCache.CategoryMode, GlobalState.ReportCache.DataBaseName, ref GlobalState.ReportCache.SubGroupFolderLists, ref GlobalState.ReportCache.SubGroupFolderNos, ref GlobalState.ReportCache.SubGroupNumbers, ref GlobalState.ReportCache.SubGroupNames, GlobalState.ReportCache.ColumnName);
                                }
                                // SubGroupName is rebuilt from the SubGroupNames produced above, so
                                // later passes split this rebuilt list and not the one stored with
                                // the formula.
                                GlobalState.ReportCache.SubGroupName = "";
                                if (GlobalState.ReportCache.SubGroupNames.Count > 0)
                                {
                                    foreach (string subGroup in GlobalState.ReportCache.SubGroupNames)
                                    {
                                        GlobalState.ReportCache.SubGroupName += subGroup + ",";
                                    }
                                }
                                if (GlobalState.ReportCache.SubGroupName.Length > 0)
                                {
                                    // Removes the trailing comma left by the loop above, so names
                                    // A and B become "A,B".
                                    GlobalState.ReportCache.SubGroupName = GlobalState.ReportCache.SubGroupName.Substring(0, GlobalState.ReportCache.SubGroupName.Length - 1);
                                }
                                // BuildChartStrengths runs for every research type. Transit and
                                // Dasha rules each add one more builder over the same
                                // ResearchRecords and sub-group count.
                                GlobalState.ReportCache.SubGroupNameCount = GlobalState.ReportCache.SubGroupNames.Count;
                                BuildChartStrengths(GlobalState.ReportCache.ResearchRecords.Rows.Count, GlobalState.ReportCache.SubGroupNameCount, GlobalState.ReportCache.ResearchRecords);
                                if (formulas.Rows[ruleIndex]["ResearchType"].ToString() == "Transit")
                                {
                                    BuildPlanetPositions(GlobalState.ReportCache.ResearchRecords.Rows.Count, GlobalState.ReportCache.SubGroupNameCount, GlobalState.ReportCache.ResearchRecords);
                                }
                                if (formulas.Rows[ruleIndex]["ResearchType"].ToString() == "Dasha")
                                {
                                    BuildChartData2(GlobalState.ReportCache.ResearchRecords.Rows.Count, GlobalState.ReportCache.SubGroupNameCount, GlobalState.ReportCache.ResearchRecords);
                                }
                                // For Transit and Dasha rules, the result row uses CategoryCounts. A
                                // Match rule replaces these values below with SampleCounts.
                                key = GlobalState.ReportCache.CategoryCounts;
                                string valueCsv = "";
                                // valueCsv ends with a comma after the last count; the comma is
                                // removed just before AddResearchRows.
                                ArrayHelpers.ForEach<int>(GlobalState.ReportCache.CategoryCounts, (value, index) =>
                                {
                                    valueCsv += value + ",";
                                }
                                );
                                if (formulas.Rows[ruleIndex]["ResearchType"].ToString() == "Match")
                                {
                                    // UseHouseSystem, cleared with ResearchRecords above, is set
                                    // to true here so that AppendPairFilter adds the pair
                                    // condition. The pair tables are therefore built on each
                                    // Match pass with this pass's filter.
                                    if (GlobalState.ReportCache.UseHouseSystem == false)
                                    {
                                        GlobalState.ReportCache.UseHouseSystem = true;
                                        // The pair filter extends this pass's full filter,
                                        // including the sex condition. The pair rows are sorted by
                                        // Pa_Pair and then handed to CopyMatchingPairRows.
                                        string pairFilter = AppendPairFilter(sqlFilter);
                                        DataRow[] pairRows = GlobalState.ReportCache.ResultTableOne.Select(pairFilter, "Pa_Pair ASC");
                                        CopyMatchingPairRows(pairRows);
                                        string[] subGroupNames;
                                        pathArray = GlobalState.ReportCache.PathArray.Split(',');
                                        // These names come from the SubGroupName rebuilt earlier
                                        // in this pass, not from the list stored with the formula.
                                        subGroupNames = GlobalState.ReportCache.SubGroupName.Split(',');
                                        // After the join above, MatchRecords and the SqlCache
                                        // TestMatchRecords receive the same ApplyFilterMode call
                                        // for each sub-group.
                                        if (subGroupNames.Length > 0)
                                        {
                                            for (int kc = 0; kc < subGroupNames.Length; kc++)
                                            {
                                                ApplyFilterMode(subGroupNames[kc], kc + 1, Convert.ToInt32(pathArray[pathArray.Length - 1]), ref GlobalState.ReportCache.MatchRecords, GlobalState.ReportCache.CategoryMode, GlobalState.ReportCache.DataBaseName, ref GlobalState.ReportCache.SubGroupFolderLists, ref GlobalState.ReportCache.SubGroupFolderNos, ref GlobalState.ReportCache.SubGroupNumbers, ref GlobalState.ReportCache.SubGroupNames, GlobalState.ReportCache.ColumnName);
                                                ApplyFilterMode(subGroupNames[kc], kc + 1, Convert.ToInt32(pathArray[pathArray.Length - 1]), ref GlobalState.SqlCache.TestMatchRecords, GlobalState.ReportCache.CategoryMode, GlobalState.ReportCache.DataBaseName, ref GlobalState.ReportCache.SubGroupFolderLists, ref GlobalState.ReportCache.SubGroupFolderNos, ref GlobalState.ReportCache.SubGroupNumbers, ref GlobalState.ReportCache.SubGroupNames, GlobalState.ReportCache.ColumnName);
                                            }
                                        }
                                        else
                                        {
                                            ApplyFilterMode("All", 1, Convert.ToInt32(pathArray[pathArray.Length - 1]), ref GlobalState.ReportCache.MatchRecords, GlobalState.ReportCache.CategoryMode, GlobalState.ReportCache.DataBaseName, ref GlobalState.ReportCache.SubGroupFolderLists, ref GlobalState.ReportCache.SubGroupFolderNos, ref GlobalState.ReportCache.SubGroupNumbers, ref GlobalState.ReportCache.SubGroupNames, GlobalState.ReportCache.ColumnName);
                                        }
                                    }
                                    // Runs on every Match pass, and its SampleCounts replace the
                                    // category counts as the values reported for this pass.
                                    BuildMatchTables(GlobalState.ReportCache.MatchRecords.Rows.Count, GlobalState.ReportCache.SubGroupNameCount, GlobalState.ReportCache.MatchRecords);
                                    key = GlobalState.ReportCache.SampleCounts;
                                    valueCsv = "";
                                    ArrayHelpers.ForEach<int>(GlobalState.ReportCache.SampleCounts, (value, index) =>
                                    {
                                        valueCsv += value + ",";
                                    }
                                    );
                                    // For Match rules, the count in the sex label is half the
                                    // number of rows in MatchRecords.
                                    sexLabel = sexCodes[sex] + "-" + (GlobalState.ReportCache.MatchRecords.Rows.Count / 2).ToString();
                                }
                                // Removes the trailing comma, so counts 3, 0 and 5 are reported as
                                // "3,0,5".
                                valueCsv = valueCsv.Substring(0, valueCsv.Length - 1);
                                // Every pass adds to resultTable and formulaRows by ref.
                                // subGroupCount is the count taken before the loops, even after
                                // SubGroupName has been rebuilt. The rule's CalculationOptions is
                                // passed both read directly from the row and as
                                // calculationOptions, which holds the same value for this rule.
                                AddResearchRows(key, formulas.Rows[ruleIndex]["CalculationOptions"].ToString(), formulas.Rows[ruleIndex]["ResearchType"].ToString(), formulas.Rows[ruleIndex]["FixedArray"].ToString(), planetIndex, ref resultTable, ref serialNo, filterLabel, valueCsv, sexLabel, ruleIndex, chartIndex, sex, filterValue, subGroupCount, ref formulaRows, sexOption, calculationOptions, formulas.Rows[ruleIndex]["PV"].ToString());
                            }
                        }
                    }
                }
            }
            // Saving after each rule and then clearing means each SaveFormula call gets only that
            // rule's rows. When p is false, formulaRows keeps growing and is never returned.
            if (p == true)
            {
                DallaRa.ResearchFormula researchFormula = new DallaRa.ResearchFormula();
                researchFormula.SaveFormula(formulaRows, s);
                formulaRows.Rows.Clear();
            }
        }
        // Match probabilities are saved once, after all rules have run. They use the final
        // MatchRecords and the length of SampleCounts.
        if (p == true)
        {
            DallaRa.ResearchFormula researchFormula = new DallaRa.ResearchFormula();
            researchFormula.SetProbabilityVarsForMatch(GlobalState.ReportCache.MatchRecords, GlobalState.ReportCache.SampleCounts.Length, s, GlobalState.ReportCache.EventColumnName);
        }
        // Only the summary table is returned. ReportCache keeps the last pass's records, counts
        // and sub-groups for later readers.
        return resultTable;
    }
}

using System;
using System.Collections;
using System.Linq;
using System.Data;
using System.IO;
using DallaRa;

public sealed partial class ChartDataBuilder
{
    private string sql = "ResearchFormula"; // the rule table that LoadRuleTable reads (as BuildResearchTable does)
    // The research screens' fixed sign and nakshatra abbreviations, "None" at 0 so that a 1-based
    // number indexes them (CalculationHelpers.BuildSignPairs, ChartDataBuilder.WeightedResearchTable's signNames): the
    // saved "Ari-1" values of BuildChartTable must match the filters that Fixedpagelayout.DirectoryDataFilter builds
    // from the same sign table. RuleLabels is the "Nx-27" list of GetListForMode.
    private string[] RuleLabels = { "None", "Asv", "Bha", "Kri", "Roh", "Mri", "Ard", "Pun", "Pus", "Asl", "Mag", "PPh", "UPh", "Has", "Chi", "Sva", "Vis", "Anu", "Jye", "Moo", "Pur", "Utt", "Sra", "Dha", "Sat", "PBh", "UBh", "Rev" };
    private string[] rasiNames = { "None", "Ari", "Tau", "Gem", "Can", "Leo", "Vir", "Lib", "Sco", "Sag", "Cap", "Aqu", "Pis" };
    // Fields that the pieces use and that no piece declares.
    internal System.Func<double, byte> degreeToNakshatraCacheFunc;
    internal System.Func<double, byte> degreeToNakshatraFunc;
    internal System.Func<double, byte> degreeToRasiCacheFunc;
    internal System.Func<double, byte> degreeToRasiFunc;
    internal System.Func<int, int[]> houseRangeFunc;
    internal System.Func<int, int[]> planetRangeFunc;
    internal static System.Func<int, int[]> rangeSelector;
    internal System.Func<byte, byte> signToSignFunc;
    internal static System.Func<int, int[]> tenIntRowFactory;

    public ArrayList ListDatabaseFiles()
    {
        var xDir = GlobalFunction.SetDBPath + "/Data";
        string[] xfilenames = Directory.GetFiles(xDir, "*.db");
        ArrayList filelist = new ArrayList();
        foreach (var item in xfilenames)
        {
            // Splitting on the backslash assumes Windows separators in the path that GetFiles
            // returns.
            string[] pathParts = item.Split('\\');
            // Keeps only the file name before its first dot and prefixes it with two backslashes,
            // so "chart.v2.db" becomes "\\chart".
            filelist.Add("\\\\" + pathParts[pathParts.Length - 1].Split('.')[0]);
        }
        filelist.Sort();
        return filelist;
    }
    /// <summary>
    /// 圖片名稱
    /// </summary>
    /// <param name="fPath">全域變數 DB全名</param>
    public void LoadColumnNames(string fPath)
    {
        ColumnClearer columnClearer = new ColumnClearer();
        columnClearer.DbName = fPath;
        DataTable columnTable = new DataTable();
        columnClearer.Query = "Select * from LeoPalmData";
        columnTable = DBModule.GetDataTable(columnClearer.Query, @"Data\" + columnClearer.DbName, false);
        // Bookkeeping columns are left out so that only data columns are handed to ClearColumn.
        var ff2 = from f in columnTable.Columns.Cast<DataColumn>()
                  where (f.ColumnName != "fsITEM")
                    && (f.ColumnName != "DirNo")
                    && (f.ColumnName != "SubDirName")
                    && (f.ColumnName != "SubDirDone")
                    && (f.ColumnName != "Pdf")
                  select f.ColumnName;
        // Materialized once so the query over the columns is not enumerated again.
        var ff3 = ff2.ToList();
        ArrayHelpers.ForEach(ff3, new Action<string, int>(columnClearer.ClearColumn));
    }

    /// <summary>
    /// 圖片名稱
    /// </summary>
    /// <param name="subPath">選取第n個</param>
    /// <param name="fPath">全域變數 DB全名</param>
    public ArrayList GetSubDirectories(int subPath, string fPath)
    {
        ArrayList ReturnValue = new ArrayList();
        string xSql = "Select SubDirName from LeoPalmData" + " where DirNo=" + subPath + " order by SubDirName";
        DataTable columnTable = DBModule.GetDataTable(xSql, @"Data\" + fPath, false);
        for (int xi1 = 0; xi1 < columnTable.Rows.Count; xi1++)
        {
            // Only entries that begin with a backslash are kept; rows in other formats are
            // dropped.
            if (columnTable.Rows[xi1]["SubDirName"].ToString().StartsWith("\\"))
            {
                ReturnValue.Add(columnTable.Rows[xi1]["SubDirName"]);
            }
        }
        // Sorted again in memory so the order follows ArrayList string comparison, not the
        // database collation.
        ReturnValue.Sort();
        return ReturnValue;
    }

    // Members that the callers name.

    /// <summary>
    /// Chart code of entry <paramref name="index"/> of the 24 chart names (AstroChartTypeNm less
    /// its first segment), as FrmShow's menu numbers them: entry i is FrmShow's sequence i + 1.
    /// </summary>
    public byte MapIndexToSignCode(int index)
    {
        return Horoscope.FrmShow.MapSignCode((byte)(index + 1));
    }

    /// <summary>The inverse of MapIndexToSignCode: the chart-name index (0..23) of a chart code.</summary>
    public int MapSignCodeToIndex(byte code)
    {
        for (int i = 0; i < 24; i++)
        {
            if (MapIndexToSignCode(i) == code)
                return i;
        }
        return 0;
    }

    public int IndexOf(byte code) => MapSignCodeToIndex(code);

    public int GetIndex(byte code) => MapSignCodeToIndex(code);

    /// <summary>Stores <paramref name="code"/> in <paramref name="token"/>; true when it differed.</summary>
    public bool UpdateIfChanged(byte code, ref byte token)
    {
        if (token == code)
            return false;
        token = code;
        return true;
    }

    /// <summary>
    /// The comma-separated degrees saved with a chart: mode 1 reads the heliocentric column, every
    /// other mode the geocentric one (PlanetDegree).
    /// </summary>
    public double[] ParseDegreeValues(byte mode, string planetDegree, string helioDegree)
    {
        string text = mode == 1 ? helioDegree : planetDegree;
        if (string.IsNullOrEmpty(text))
            return new double[0];
        return text.Split(',').Select(ParseDouble).ToArray();
    }

    /// <summary>The rule numbers of one rule set of the ResearchFormula table, in order.</summary>
    public ArrayList GetRuleNumbers(string ruleName, string dbName)
    {
        DataTable rules = DBModule.GetDataTable("Select RuleNo from ResearchFormula where RuleName=@p1 order by RuleNo", new string[] { "@p1" }, new object[] { ruleName ?? "" }, dbName, false);
        ArrayList list = new ArrayList();
        foreach (DataRow row in rules.Rows)
            list.Add(row["RuleNo"]);
        return list;
    }

    /// <summary>The rule-set names of the ResearchFormula table; with a research type, only its rules.</summary>
    private ArrayList GetRuleNames(string dbName, params string[] researchTypes)
    {
        string where = researchTypes.Length == 0 ? "" : " where ResearchType in (" + string.Join(",", researchTypes.Select((t, i) => "@p" + i)) + ")";
        DataTable names = DBModule.GetDataTable("Select distinct RuleName from ResearchFormula" + where + " order by RuleName", researchTypes.Select((t, i) => "@p" + i).ToArray(), researchTypes.Cast<object>().ToArray(), dbName, false);
        ArrayList list = new ArrayList();
        foreach (DataRow row in names.Rows)
            list.Add(row["RuleName"].ToString());
        return list;
    }

    public ArrayList GetAllRuleNames(string dbName) => GetRuleNames(dbName);

    /// <summary>
    /// The rule marked selected (IsSelected = 1, as ResearchCalcSaveControl marks the chosen rule
    /// when it closes); "" when none is.
    /// </summary>
    public string GetDefaultRuleName(string dbName)
    {
        object name = DBModule.GetExecuteScalar("Select RuleName from ResearchFormula where IsSelected=1", new string[0], new object[0], dbName, false);
        return name == null || name is DBNull ? "" : name.ToString();
    }

    public ArrayList GetYogaRuleNames(string dbName) => GetRuleNames(dbName, "Yoga");

    public ArrayList GetTransitDashaRuleNames(string dbName) => GetRuleNames(dbName, "Transit", "Dasha");

    public ArrayList GetMatchRuleNames(string dbName) => GetRuleNames(dbName, "Match");

    /// <summary>How many rules of the given research types a formula table holds (0 when it has none or no such column).</summary>
    private int CountRules(string dbName, string tableName, params string[] researchTypes)
    {
        string sqlText = "Select count(*) from [" + tableName.Replace("]", "]]") + "] where ResearchType in (" + string.Join(",", researchTypes.Select((t, i) => "@p" + i)) + ")";
        object count = DBModule.GetExecuteScalar(sqlText, researchTypes.Select((t, i) => "@p" + i).ToArray(), researchTypes.Cast<object>().ToArray(), dbName, false);
        return count == null || count is DBNull ? 0 : Convert.ToInt32(count);
    }

    public int CountYogaRules(string dbName, string tableName) => CountRules(dbName, tableName, "Yoga");

    public int CountTransitDashaRules(string dbName, string tableName) => CountRules(dbName, tableName, "Transit", "Dasha");

    public int CountMatchRules(string dbName, string tableName) => CountRules(dbName, tableName, "Match");

    public ArrayList GetDatabaseList() => ListDatabaseFiles();

    public string BuildFilterClause() => BuildFilterSql();

    /// <summary>
    /// The formula table of a rule: ChartDataBuilder.WeightedResearchTable and Research_Control.SavedTableGrandTotal read its weights
    /// (ResearchVariableSet._ResearchTypeVariables[...]) right after this call and nothing else sets
    /// it; DallaRa's ResearchFormula.ReadTable is the loader of such a table (the rule's formula
    /// rows decoded into the weights), read here from the given database.
    /// </summary>
    public void LoadFormulaSettings(string ruleName, string dbName)
    {
        var formula = new ResearchFormula();
        formula.SetDBConnection("Data Source=" + DBModule.GetDBFileName(dbName) + ";Version=3;");
        FormulaTable table = new FormulaTable(1);
        formula.ReadTable(ruleName, ref table);
        Horoscope.GlobalState.ReportCache.ResearchVariableSet = table;
    }

    /// <summary>
    /// The pair rows of a Match rule copied into the result tables by batch: FillPairRows (ChartDataBuilder.PositionTables) is
    /// that copy into SqlCache's MatchRecords and TestMatchRecords (the DB twin reads them under
    /// these names); the research runs of ChartDataBuilder.ResearchTable/ChartDataBuilder.ResearchSummaryTable, BuildMatchTables and the grand
    /// total read the pairs as ReportCache's MatchRecords, which is then the same table.
    /// </summary>
    public void CopyMatchingPairRows(DataRow[] pairRows)
    {
        FillPairRows(pairRows);
        Horoscope.GlobalState.ReportCache.MatchRecords = Horoscope.GlobalState.SqlCache.MatchRecords;
    }

    public void GetGroupsAndEvents(int dirNo, string dbName, out string[] groups, out string[] events, out string[] groupColumns, out string[] eventColumns)
    {
        LoadEventLabels(dirNo, dbName, out groups, out events, out groupColumns, out eventColumns);
    }

    private static int[] PlanetRange(int j) => CreateInts10A(j);

    private static int[] HouseRange(int j) => CreateInts10B(j);

    private static byte SignToSign(byte j) => ToByteValue(j);

    private static int[] MapRow(int[] j) => CreateInts10C(j);

    private static int[][] MapTable(int[][] j) => CreateTenRows(j);

    /// <summary>How a report takes its dates: Column reads them from the EventColumnName column.</summary>
    public enum ReportModeType { Row, Column }

    private sealed partial class DashaLordSetter
    {
        // The house context that the sibling setters (DashaLordInNakSetter, ...) hold as AspectedContext.
        public ChartDataBuilder.AspectedContext ttl;
    }

    /// <summary>
    /// BuildPositionTables (ChartDataBuilder.PositionTables) lists, for row PlanetIndex, the planets standing in
    /// the sign of each of its three positions (the indexes FindAllIndexof finds) and keeps those that differ
    /// from the position's own planet (RecordDasaLords[row][0..2]), as DiffersFromStored does in ChartDataBuilder.DashaWritersAndProjections.
    /// </summary>
    private sealed class HouseCounter
    {
        public int PlanetIndex;

        public bool DiffersFromFirst(int planet) => planet != Horoscope.GlobalState.ReportCache.RecordDasaLords[PlanetIndex][0];

        public bool DiffersFromSecond(int planet) => planet != Horoscope.GlobalState.ReportCache.RecordDasaLords[PlanetIndex][1];

        public bool DiffersFromThird(int planet) => planet != Horoscope.GlobalState.ReportCache.RecordDasaLords[PlanetIndex][2];
    }

    /// <summary>
    /// The set-1 member of ChartDataBuilder.ColumnAndDegreeHelpers's three row counters over NatalTensorOne: CountSubGroupHitsForRow
    /// (PlanetSubGroupCounter, set 0) and CountPlanetMatchesForRow (SubGroupPlanetCounter, set 2) count
    /// a 1-based value under the row's own category (RecordDasaLords[row][set]) and under category 0, for its
    /// subgroup and for every "All" entry; this one does the same for set 1.
    /// </summary>
    private sealed class SubGroupValueCounter
    {
        public int Row;

        public void CountSubGroupValue(int value, int index)
        {
            CountInSetOne(Horoscope.GlobalState.ChartData2.NatalTensorOne, this.Row, value);
        }
    }

    /// <summary>
    /// The set-1 member of the three row counters over NatalTensorNine: CountZeroSignSubGroupsForRow (set 0, the
    /// RowValuesFirst entries) and CountBlockSubGroupsForRow (set 2, RowValuesThird) skip an entry of 0
    /// and count the others (1-based); this one does the same for set 1 with the RowValuesSecond entry
    /// it is handed.
    /// </summary>
    private sealed class SubGroupBinCounter
    {
        public int Row;

        public void CountSubGroupBin(int value, int index)
        {
            if (value != 0)
            {
                CountInSetOne(Horoscope.GlobalState.ChartData2.NatalTensorNine, this.Row, value);
            }
        }
    }

    /// <summary>
    /// Counts the 1-based value of a row in set 1 of tally, under the row's own category (RecordDasaLords[row][1])
    /// and under category 0, for the row's subgroup and for every "All" entry.
    /// </summary>
    private static void CountInSetOne(double[][][][] tally, int row, int value)
    {
        for (int i = 0; i < Horoscope.GlobalState.ChartData2.SubGroupNumbers.Count; i++)
        {
            if (Convert.ToInt32(Horoscope.GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"]) == Convert.ToInt32(Horoscope.GlobalState.ChartData2.SubGroupNumbers[i]))
            {
                tally[Convert.ToInt32(Horoscope.GlobalState.ChartData2.SubGroupNumbers[i]) - 1][1][(int)Horoscope.GlobalState.ChartData2.RecordDasaLords[row][1]][value - 1] += 1.0;
                tally[Convert.ToInt32(Horoscope.GlobalState.ChartData2.SubGroupNumbers[i]) - 1][1][0][value - 1] += 1.0;
            }
            if (Horoscope.GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && Horoscope.GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(Horoscope.GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"])))
            {
                tally[Convert.ToInt32(Horoscope.GlobalState.ChartData2.SubGroupNumbers[i]) - 1][1][(int)Horoscope.GlobalState.ChartData2.RecordDasaLords[row][1]][value - 1] += 1.0;
                tally[Convert.ToInt32(Horoscope.GlobalState.ChartData2.SubGroupNumbers[i]) - 1][1][0][value - 1] += 1.0;
            }
        }
    }

    // The closure classes of ChartDataBuilder.PositionTables's accumulators: three passes over one array, one layer
    // each, handed on to the (value, row) tallies of ChartDataBuilder.ColumnAndDegreeHelpers of the same shape.
    private sealed class ConjunctionCounter
    {
        public Astronomy Calculator;

        public void CountFirstConjunction(double b, int a) => TallySignFirst(b, a);

        public void CountSecondConjunction(double b, int a) => TallySignSecond(b, a);

        public void CountThirdConjunction(double b, int a) => TallySignThird(b, a);
    }

    private sealed class LordOfHouseFinder
    {
        public Astronomy Calculator;

        public void FindLordZero(int b, int a) => TallyHouseFirst(b, a);

        public void FindLordOne(int b, int a) => TallyHouseSecond(b, a);

        public void FindLordTwo(int b, int a) => TallyHouseThird(b, a);
    }

    private sealed class DashaOffsetWriter
    {
        public int SignNumber;

        // No tally of this shape takes doubles: the body of the nearest sibling, NormalizeDegrees,
        // which copies the same three arrays (SignDegrees, AspectWeights, AspectFactors) into szd/sze/szf.
        public void CountSigns(double b, int a) { Horoscope.GlobalState.ReportCache.szd[a] = b; }

        public void WriteDashaLordOne(double b, int a) { Horoscope.GlobalState.ReportCache.sze[a] = b; }

        public void WriteDashaLordTwo(double b, int a) { Horoscope.GlobalState.ReportCache.szf[a] = b; }
    }

    private sealed class PlanetHouseTally
    {
        public ChartEntry State;
        public int SignIndex;

        public void CountLords(int b, int a)
        {
            if (SignIndex == 0)
                TallyNakshatraFirst(b, a);
            else if (SignIndex == 1)
                TallyNakshatraSecond(b, a);
            else
                TallyNakshatraThird(b, a);
        }
    }
}

public partial class ChartDataBuilder
{
    /// <summary>
    /// The result rows of one rule, for one filter, chart and sex (called from
    /// ChartDataBuilder.ResearchTable and ChartDataBuilder.ResearchSummaryTable, which hand in the two tables): resultTable
    /// takes the row that the research screen lists, formulaRows the row that SaveFormula stores
    /// for the rule; serialNo numbers both and moves on.
    /// </summary>
    private static void AddResearchRows(int[] key, string calcOptionsText, string researchType, string fixedArray, byte planetIndex, ref DataTable resultTable, ref long serialNo, string filterLabel, string valueCsv, string sexLabel, int ruleIndex, byte chartIndex, byte sex, byte filterValue, byte subGroupCount, ref DataTable formulaRows, byte sexOption, string calculationOptions, string pv)
    {
        resultTable.Rows.Add(serialNo, filterLabel, chartIndex.ToString(), sexLabel, calcOptionsText, valueCsv, researchType, "", pv, fixedArray, sexLabel);
        formulaRows.Rows.Add(serialNo, filterLabel, chartIndex.ToString(), sexLabel, calcOptionsText, valueCsv, researchType, ruleIndex + 1, planetIndex, sexOption, fixedArray, calculationOptions, planetIndex, filterValue);
        serialNo++;
    }
}

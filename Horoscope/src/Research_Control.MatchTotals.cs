/*
 * Scores pairs of birth charts against a rule stored in the Research\LeoResearch database and
 * shows one weighted total per pair in the gMatch grid. ComputeResultMatchGrandTotal reads the
 * rule's formula rows and walks the cached match rows two at a time. For each pair it rebuilds the
 * charts in the shared GlobalFunction.ActiveSet, derives sign, nakshatra and house arrays, and
 * adds weighted cells from ReportCache.ResearchVariableSet into one running sum. Per-subgroup
 * sums, negative and non-negative counts, and pair counts then go to
 * CalculationHelpers.ApplyProbabilityBands. ActiveSet is copied back at the end, but DegreeMode,
 * PositionFilterMode, ChartType and FullChart in ReportCache keep the values the last formula row
 * gave them. ComputeResultMatchTestTotal runs the same path over the test share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Controls;
using DallaRa;
namespace Horoscope {
    /// <summary>
    /// Interaction logic for Research_Control.xaml
    /// </summary>
    public partial class Research_Control : UserControl {
        /// <summary>
        /// Scores every chart pair of subgroups 1 and 2 against the stored rule, fills dtData with
        /// one row per pair, and shows it in gMatch. It returns, per subgroup, the smaller of the
        /// negative and non-negative counts. TotalRec returns how many pairs each subgroup has.
        /// GlobalFunction.ActiveSet is overwritten while the method runs and is restored at the
        /// end. With testShare the run's test share (SqlCache.TestMatchRecords) is scored instead.
        /// </summary>
        public int[] ComputeResultMatchGrandTotal(ref DataTable dtData, string RuleName, int RecFilterNo, out int[] TotalRec, bool testShare = false) {
            // Only the assignment further down is ever read, so this empty value has no effect on
            // the queries.
            string DBFile = "";
            // AspCnt is a class field, not a local. Every call replaces it with a fresh two-slot
            // array, and that same array object is what the method returns. A later call assigns a
            // new array rather than changing the one an earlier caller holds.
            AspCnt = new int[2];
            // SubGrpRec counts pairs whose total is below zero, slot 0 for subgroup 1 and slot 1
            // for subgroup 2.
            int[] SubGrpRec = new int[2];
            // GrandRec counts pairs whose total is zero or more, with the same slot layout as
            // SubGrpRec.
            int[] GrandRec = new int[2];
            // The out array is assigned before any work, so a caller gets two zero counts when no
            // rows qualify.
            TotalRec = new int[2];
            // Whatever table the caller passed in is dropped. The ref parameter ends up holding
            // the table returned by ApplyProbabilityBands, not this one.
            dtData = new DataTable();
            // Each dtData row describes one pair. The columns ending in 1 take the chart whose sex
            // field is 0, and the columns ending in 2 take the other chart. Percent is not filled
            // by this method.
            dtData.Columns.AddRange(new DataColumn[]{
                new DataColumn("SNo",typeof(int)), new DataColumn("Name1",typeof(string)),
                new DataColumn("Sex1",typeof(string)), new DataColumn("DOB1",typeof(string)),
                new DataColumn("TOB1",typeof(string)), new DataColumn("Name2",typeof(string)),
                new DataColumn("Sex2",typeof(string)), new DataColumn("DOB2",typeof(string)),
                new DataColumn("TOB2",typeof(string)), new DataColumn("SubGroupNo",typeof(int)),
                new DataColumn("Pa_Pair",typeof(int)), new DataColumn("GrandTotal",typeof(double)),
                new DataColumn("Probability",typeof(int)), new DataColumn("Percent",typeof(double)),
                new DataColumn("Place1",typeof(string)), new DataColumn("Place2", typeof(string))
            });
            // This relative path is used both by BuildResearchTable2 and by the ResearchFormula
            // query, so both read the same database file.
            DBFile = "Research\\LeoResearch";
            // Gr5 supplies the formula loading, the degree parsing, the chart-type mapping and the
            // UpdateIfChanged call used while scoring.
            ChartDataBuilder Gr5 = new ChartDataBuilder();
            // The research table is built before ResearchFormula is read from the same database
            // file; the rule's formula table (ResearchVariableSet) is loaded after it, as ComputeResultOnRecords does.
            Gr5.BuildResearchTable2(RuleName, DBFile, false, "");
            Gr5.LoadFormulaSettings(RuleName, DBFile);
            // All of these buffers have 13 slots: index 0 plus twelve more, so the house loops can
            // index 1 to 12 directly. ActualRes keeps the first chart's degrees for the position
            // filters.
            double[] ActualRes = new double[13];
            // Rasi1 is replaced by the out array of the first ShowChart call of each pair, so the
            // sign values used in scoring come from that call.
            byte[] Rasi1 = new byte[13];
            byte[] NR1 = new byte[13];
            byte[] Rasi2 = new byte[13];
            byte[] NV1 = new byte[13];
            byte[] AspSgn = new byte[13];
            byte[] AspBal = new byte[13];
            // SWAstro and LC are shared by both ShowChart calls of every pair. SWAstro is passed
            // by ref, so it carries whatever ShowChart leaves in it from one call to the next.
            VarshPhal SWAstro = new VarshPhal();
            DallaRa.LeoChart LC = new DallaRa.LeoChart();
            string str = "";
            // The snapshot stays null when no ActiveSet exists. In that case the restore step sets
            // ActiveSet back to null instead of copying.
            SetClass ActiveSetOld = null;
            if (GlobalFunction.ActiveSet != null) {
                // The four Copy calls fill the new snapshot from the current ActiveSet, because
                // each row of the loop replaces ActiveSet with a new SetClass.
                ActiveSetOld = new SetClass();
                ActiveSetOld.CopyInputVars(ref GlobalFunction.ActiveSet);
                ActiveSetOld.CopyCalculations(ref GlobalFunction.ActiveSet);
                ActiveSetOld.CopyAstroOptions(ref GlobalFunction.ActiveSet);
                ActiveSetOld.CopyHoraryData(ref GlobalFunction.ActiveSet);
            }
            //#Read ResearchFormula tbl and Store it In dtResearch DataTable
            str = "Select * from ResearchFormula where RuleName='" + (RuleName ?? "").Replace("'", "''") + "' order by RuleNo";
            // Rows come back in RuleNo order, and a row's position K is also the first index into
            // ResearchVariableSet._ResearchTypeVariables. The formula rows and the loaded variable
            // set therefore have to line up one to one. Single quotes in RuleName are doubled so
            // the name stays inside the SQL literal, and a null name becomes an empty one.
            DataTable dtResearch = DBModule.GetDataTable(str, DBFile, false);

            //#Select record/s with Subgroup #1 or Subgroup #2 (the run's pairs, or its test share)
            DataRow[] drMatch = (testShare ? GlobalState.SqlCache.TestMatchRecords : GlobalState.ReportCache.MatchRecords).Select("SubGroupNo>0", "Pa_Pair ASC");
            // PartialTotal is a float, so each pair is summed in single precision and only widened
            // to double when it is copied into GrandTotal.
            double GrandTotal = 0; float PartialTotal = 0;
            //#Store Minimum and Maximum Subgroup values respectively
            double[] subGroupAverages = new double[GlobalState.ReportCache.SubGroupNumbers.Count];
            double[] subGroupTotals = new double[GlobalState.ReportCache.SubGroupNumbers.Count];
            // MINMAX holds one small array per subgroup: slot 0 is raised to the highest total
            // seen and slot 1 is lowered to the lowest. Their starting values come from
            // CreateBuffer2Alt3.
            int[][] MINMAX = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select(val => CreateBuffer2Alt3(val)).ToArray();
            int I = 0, j = 1;
            string Pl1Info = "", Pl2Info = "", V5C = "", V5D = "";
            // The first output row is created before the loop. Each pass fills it, adds it, and
            // creates the next one.
            DataRow dr = dtData.NewRow();
            dr["SNo"] = j++;
            SetClass args;
            DtType t;
            TmType T;
            LatLongType l;
            LatLongType l1;
            LatLongType l2;
            string[] strval;
            byte[] NR2, NV2, RNoGenSub1, RNoVarSub2;
            int filter;
            // varshu1 and varshu2 are scratch values for the two charts. Each factor block below
            // overwrites them before it reads them.
            byte varshu1 = 0, varshu2 = 0;
            string[] PVars;
            byte DBPNo = 0;
            // charttype is the fourth index into the variable set, Variation holds the global
            // chart type when that path is taken, and j1 is a loop counter for the Degree flags.
            byte charttype = 0, Variation = 0; byte j1 = 0;
            // cCnt is how many subgroup layers of each Match table are summed for one matching
            // row.
            int cCnt = 1;
            int yoJ;
            // LoopStart and LoopEnd bound DBPNo, the last index into the variable set. DBPNo 2 is
            // scored for every pair, while 0 and 1 are scored only when they equal the chart sex.
            byte LoopStart = 0, LoopEnd = 2;
            // Despite the names, these arrays receive the Nakshatra arrays of the first and second
            // chart, not sign arrays.
            byte[] Rasi1_UnChanged = new byte[13];
            byte[] Rasi2_UnChanged = new byte[13];
            // N is the row index into drMatch. It advances only inside the inner two-row loop.
            int N = 0;
            // Each pass of this loop consumes two match rows and produces exactly one dtData row.
            while (N < drMatch.Length) {
                for (I = 0; I < 2; I++) {
                    // SubDirDetail is a comma list. Field 0 is the sex and fields 1 and 2 are the
                    // birth date and time. Fields 3 to 9 are joined into the Place text, with 6, 7
                    // and 8 parsed as latitude, longitude and zone and 9 as a time-correction
                    // code. Fewer than ten fields make the indexing throw.
                    str = drMatch[N]["SubDirDetail"].ToString();
                    strval = str.Split(',');
                    DtType dob = new DtType();
                    dob.StrToDtType(strval[1]);
                    // The side is chosen by the sex field: 0 fills the first set of columns and
                    // any other value fills the second. If both rows of a pair share a sex, the
                    // second row read overwrites the same columns and the other side stays empty
                    // for that pair.
                    if (Convert.ToInt32(strval[0]) == 0) {
                        dr["Name1"] = drMatch[N]["SubDirName"].ToString();
                        // The date is written as a four-digit year, two-digit month and two-digit
                        // day, separated by slashes, all zero-padded.
                        dr["DOB1"] = string.Format("{0:D4}/{1:D2}/{2:D2}", dob.Year, dob.Month, dob.Day);
                        dr["TOB1"] = strval[2];
                        dr["Sex1"] = Convert.ToByte(strval[0]) == 0 ? "Male" : "Female";
                        dr["Place1"] = strval[3] + "," + strval[4] + "," + strval[5] + "," + strval[6] + "," + strval[7] + "," + strval[8] + "," + strval[9];
                        // The first chart's degree strings are only stored here. They are parsed
                        // after both rows are read, once the formula row has chosen DegreeMode.
                        Pl1Info = drMatch[N]["PlanetDegree"].ToString();
                        V5C = drMatch[N]["HelioDegree"].ToString();
                    } else {
                        // Second chart, for any non-zero sex value. Its degree strings go into
                        // Pl2Info and V5D for parsing later.
                        dr["Name2"] = drMatch[N]["SubDirName"].ToString();
                        dr["DOB2"] = string.Format("{0:D4}/{1:D2}/{2:D2}", dob.Year, dob.Month, dob.Day);
                        dr["TOB2"] = strval[2];
                        dr["Sex2"] = Convert.ToByte(strval[0]) == 0 ? "Male" : "Female";
                        dr["Place2"] = strval[3] + "," + strval[4] + "," + strval[5] + "," + strval[6] + "," + strval[7] + "," + strval[8] + "," + strval[9];
                        Pl2Info = drMatch[N]["PlanetDegree"].ToString();
                        V5D = drMatch[N]["HelioDegree"].ToString();
                    }
                    // SubGroupNo and Pa_Pair are written for both rows, so the values of the
                    // pair's second row are the ones that stay in the output row.
                    dr["SubGroupNo"] = Convert.ToInt32(drMatch[N]["SubGroupNo"]);
                    dr["Pa_Pair"] = Convert.ToInt32(drMatch[N]["Pa_Pair"]);
                    byte whichsubgrp = Convert.ToByte(drMatch[N]["SubGroupNo"]);
                    // A new SetClass is built for every row and put into ActiveSet. After both
                    // rows, ActiveSet holds the second row's date, time, place and sex.
                    args = new SetClass();
                    t = new DtType();
                    t.StrToDtType(strval[1]);
                    args.DOB = t;
                    T = new TmType();
                    T.StrToTmType(strval[2]);
                    args.TOB = T;
                    l = new LatLongType();
                    l.StrToLatLongType(strval[6]);
                    args.Latitude = l;
                    l1 = new LatLongType();
                    l1.StrToLatLongType(strval[7]);
                    args.Longitude = l1;
                    l2 = new LatLongType();
                    l2.StrToLatLongType(strval[8]);
                    args.Zone = l2;
                    args.TCorString = strval[9];
                    // Convert.ToChar throws FormatException unless field 9 is exactly one
                    // character. The character is turned into a list index, and the index into the
                    // correction value.
                    args.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(args.TCorString)));
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = args;
                    // This sex value is what the DBPNo test reads later, so it is the sex of the
                    // second row read for the pair.
                    GlobalFunction.ActiveSet.Sex = Convert.ToByte(strval[0]);
                    // N moves once per row. After the inner loop it points past the pair, which is
                    // why the code after scoring reads drMatch[N - 1], the pair's second row.
                    N++;
                }

                // The scratch state is reset once per pair, not once per formula row. A formula
                // row that sets no sex, filter or chart-type flag keeps what an earlier row of the
                // same pair chose.
                varshu1 = 0;
                varshu2 = 0;
                GrandTotal = 0;
                PartialTotal = 0;
                PVars = null;
                filter = 0;
                charttype = 0;
                cCnt = 1;
                DBPNo = 2;
                LoopStart = 0;
                LoopEnd = 2;
                // Every formula row of the rule adds into the same PartialTotal, so a pair's total
                // is the sum over all rows.
                for (int K = 0; K < dtResearch.Rows.Count; K++) {
                    if (Convert.ToByte(dtResearch.Rows[K]["DataBaseOption"])==0) {
                        // For DataBaseOption 0, the subgroup count is the number of
                        // comma-separated names. For example, "A,B,C" gives 3, and an empty name
                        // gives 1.
                        cCnt= (dtResearch.Rows[K]["SubGroupName"].ToString().Length > 0) ? dtResearch.Rows[K]["SubGroupName"].ToString().Split(',').Length : 1;
                    } else {
                        // Any other DataBaseOption uses the subgroup count of SqlCache instead.
                        cCnt= GlobalState.SqlCache.SubGroupNumbers.Count;
                    }
                    // PVars is reused: it holds the Degree flags here and the CalculationOptions
                    // entries later.
                    PVars = dtResearch.Rows[K]["Degree"].ToString().Split(',');
                    // Flag 0 of Degree means the global DegreeMode is used. Otherwise every later
                    // flag that is set overwrites DegreeMode with its position, so the last set flag
                    // wins.
                    if (Convert.ToBoolean(Convert.ToByte(PVars[0]))) {
                        GlobalState.ReportCache.DegreeMode = GlobalState.SqlCache.DegreeMode;
                    } else {
                        // Example: Degree "0,0,1,0" skips the global path, finds flag 2 set at j1
                        // 1, and sets DegreeMode to 1.
                        for (j1 = 0; j1 < PVars.Length - 1; j1++) {
                            if (Convert.ToBoolean(Convert.ToByte(PVars[j1 + 1]))) { GlobalState.ReportCache.DegreeMode = j1; }
                        }
                    }
                    // Sex flag 0 defers to the SqlCache options: BothSexes gives the range 0 to 1,
                    // and SexOption 0, 1 or 2 selects that single slot. If none of those holds,
                    // the range is left as it was.
                    if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["Sex"].ToString().Split(',')[0]))) {
                        if (GlobalState.SqlCache.BothSexes) {
                            LoopStart = 0;
                            LoopEnd = 1;
                        } else if (GlobalState.SqlCache.SexOption == 0) {
                            LoopStart = 0;
                            LoopEnd = 0;
                        } else if (GlobalState.SqlCache.SexOption == 1) {
                            LoopStart = 1;
                            LoopEnd = 1;
                        } else if (GlobalState.SqlCache.SexOption == 2) {
                            LoopStart = 2;
                            LoopEnd = 2;
                        }
                    } else if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["Sex"].ToString().Split(',')[1]))) {
                        LoopStart = 0;
                        LoopEnd = 0;
                    } else if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["Sex"].ToString().Split(',')[2]))) {
                        LoopStart = 1;
                        LoopEnd = 1;
                    } else if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["Sex"].ToString().Split(',')[3]))) {
                        LoopStart = 2;
                        LoopEnd = 2;
                    } else if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["Sex"].ToString().Split(',')[4]))) {
                        LoopStart = 0;
                        LoopEnd = 1;
                    }
                    // Positions 1 to 10 of Filter each name a planet index from 0 to 9. Every set
                    // flag overwrites filter and reapplies FilterOption and ChartType, so the last
                    // set flag decides. With none set, filter stays 0 and PositionFilterMode keeps
                    // its earlier value.
                    for (byte i1 = 0; i1 < 10; i1++) {
                        if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["Filter"].ToString().Split(',')[i1 + 1]))) {
                            filter = i1;
                            // FilterOption flag 0 copies the global mode. Flags 1 to 6 select
                            // modes 0 to 5, and the first set flag wins.
                            if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["FilterOption"].ToString().Split(',')[0]))) {
                                GlobalState.ReportCache.PositionFilterMode = GlobalState.SqlCache.PositionFilterMode;
                            } else if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["FilterOption"].ToString().Split(',')[1]))) {
                                GlobalState.ReportCache.PositionFilterMode = 0;
                            } else if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["FilterOption"].ToString().Split(',')[2]))) {
                                GlobalState.ReportCache.PositionFilterMode = 1;
                            } else if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["FilterOption"].ToString().Split(',')[3]))) {
                                GlobalState.ReportCache.PositionFilterMode = 2;
                            } else if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["FilterOption"].ToString().Split(',')[4]))) {
                                GlobalState.ReportCache.PositionFilterMode = 3;
                            } else if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["FilterOption"].ToString().Split(',')[5]))) {
                                GlobalState.ReportCache.PositionFilterMode = 4;
                            } else if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["FilterOption"].ToString().Split(',')[6]))) {
                                GlobalState.ReportCache.PositionFilterMode = 5;
                            }
                            // If ChartType flag 0 is set, every j2 takes the global ChartType path
                            // and charttype ends at 5. Otherwise the last set flag among 1 to 6
                            // decides both charttype and ChartType.
                            for (byte j2 = 0; j2 < 6; j2++) {
                                // Split is redone on every pass, and flag 0 is checked first each
                                // time, so flag 0 overrides flags 1 to 6. UpdateIfChanged takes
                                // ReportCache.ChartType by ref, and its return value becomes
                                // FullChart.
                                if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["ChartType"].ToString().Split(',')[0]))) {
                                    charttype = j2;
                                    Variation = GlobalState.SqlCache.ChartType;
                                    GlobalState.ReportCache.FullChart = Gr5.UpdateIfChanged(Variation, ref GlobalState.ReportCache.ChartType);
                                } else if (Convert.ToBoolean(Convert.ToByte(dtResearch.Rows[K]["ChartType"].ToString().Split(',')[j2 + 1]))) {
                                    charttype = j2; yoJ = j2;
                                    // Index 5 is passed to MapIndexToSignCode as 12, while indexes
                                    // 0 to 4 are passed unchanged.
                                    if (j2 == 5) {
                                        yoJ = 12;
                                    }
                                    GlobalState.ReportCache.ChartType = Gr5.MapIndexToSignCode(yoJ);
                                }
                            }
                        }
                    }
                    // Degrees are parsed with the DegreeMode left by this formula row, so
                    // different rows can read the same stored degrees in different modes. Sign and
                    // nakshatra arrays are then derived from them and written onto ActiveSet.
                    GlobalFunction.ActiveSet.PlanetDegree = Gr5.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, Pl1Info, V5C);
                    GlobalFunction.ActiveSet.Rasi = GlobalFunction.ActiveSet.PlanetDegree.Select(val => ToSignNumberAlt5(val)).ToArray();
                    GlobalFunction.ActiveSet.Nakshatra = GlobalFunction.ActiveSet.PlanetDegree.Select(val => ToNakshatraNumberAlt5(val)).ToArray();
                    // ActualRes keeps the first chart's parsed degrees. Position filter modes 3
                    // and 4 read these to find the degree within the sign.
                    ActualRes = GlobalFunction.ActiveSet.PlanetDegree.Select(val => PassThroughDegreeAlt8(val)).ToArray();
                    Rasi1 = GlobalFunction.ActiveSet.Rasi;
                    // The first chart's nakshatras are copied to a local array before the second
                    // chart's values overwrite ActiveSet.
                    Rasi1_UnChanged = GlobalFunction.ActiveSet.Nakshatra.Select(val => PassThroughByteAlt4(val)).ToArray();
                    // ShowChart runs with the chart type this formula row chose, and its out array
                    // replaces Rasi1. Later sign lookups for chart 1 therefore use that array.
                    LC.ShowChart(GlobalState.ReportCache.ChartType, out Rasi1, out AspSgn, out AspBal, ref SWAstro);
                    // NR1 is derived from the post-ShowChart Rasi1 through DecrementByteAlt5.
                    // Varan and Vashya read its index 2.
                    NR1 = Rasi1.Select(val => DecrementByteAlt5(val)).ToArray();
                    // The second chart reuses the same ActiveSet and overwrites the first chart's
                    // arrays on it. From here on, chart 1 exists only in the local arrays.
                    GlobalFunction.ActiveSet.PlanetDegree = Gr5.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, Pl2Info, V5D);
                    GlobalFunction.ActiveSet.Rasi = GlobalFunction.ActiveSet.PlanetDegree.Select(val => ToSignNumberAlt6(val)).ToArray();
                    GlobalFunction.ActiveSet.Nakshatra = GlobalFunction.ActiveSet.PlanetDegree.Select(val => ToNakshatraNumberAlt6(val)).ToArray();
                    GlobalFunction.ActiveSet.PlanetDegree.Select(val => PassThroughDegreeAlt9(val)).ToArray();
                    Rasi2 = GlobalFunction.ActiveSet.Rasi;
                    Rasi2_UnChanged = GlobalFunction.ActiveSet.Nakshatra.Select(val => PassThroughByteAlt5(val)).ToArray();
                    // ShowChart again, with the same chart type, now for chart 2. Its out array
                    // replaces Rasi2.
                    LC.ShowChart(GlobalState.ReportCache.ChartType, out Rasi2, out AspSgn, out AspBal, ref SWAstro);
                    // NV1 is chart 2's counterpart of NR1, taken from the post-ShowChart Rasi2
                    // through DecrementByteAlt6.
                    NV1 = Rasi2.Select(val => DecrementByteAlt6(val)).ToArray();
                    NR2 = new byte[13];
                    NV2 = new byte[13];
                    // Index 0 of NR2 is fixed to 1. For indexes 1 to 12, NR2 is chart 1's sign at
                    // that index minus the sign at index 0, folded into a 1-to-12 range by
                    // ModuloOneBased. The InHouse options read these values.
                    NR2[0] = 1;
                    for (int house = 1; house <= 12; house++) {
                        NR2[house] = Convert.ToByte(CalculationHelpers.ModuloOneBased(Rasi1[house] - Rasi1[0], 12));
                        // NV2 is the lord given by RLord for the sign that lies house minus one
                        // steps after index 0's sign. For house 1 the argument reduces to Rasi1[0]
                        // itself when that lies between 1 and 12.
                        NV2[house] = Astronomy.RLord(Convert.ToByte((CalculationHelpers.FloorRemainderFloat(Rasi1[0] + house - 2, 12)) + 1));
                    }
                    RNoGenSub1 = new byte[13];
                    RNoVarSub2 = new byte[13];
                    // RNoGenSub1 is the same house array as NR2, but built from chart 2.
                    RNoGenSub1[0] = 1;
                    for (int l2x = 1; l2x <= 12; l2x++) {
                        RNoGenSub1[l2x] = Convert.ToByte(CalculationHelpers.ModuloOneBased(Rasi2[l2x] - Rasi2[0], 12));
                        RNoVarSub2[l2x] = Astronomy.RLord(Convert.ToByte((CalculationHelpers.FloorRemainderFloat(Rasi2[0] + l2x - 2, 12)) + 1));
                    }
                    // BD1 is the position index of planet filter in chart 1 only, and it becomes
                    // the third index into the variable set. The mode chosen by FilterOption
                    // decides how it is derived.
                    byte BD1 = 0;
                    if (GlobalState.ReportCache.PositionFilterMode == 0) {
                        BD1 = Rasi1[filter];
                    } else if (GlobalState.ReportCache.PositionFilterMode == 1) {
                        BD1 = Rasi1_UnChanged[filter];
                    } else if (GlobalState.ReportCache.PositionFilterMode == 2) {
                        // Mode 2 combines nakshatra and sign. For example, nakshatra 10 with sign
                        // 4 gives 10 + floor(12 / 4) = 13.
                        BD1 = Convert.ToByte(Rasi1_UnChanged[filter] + Convert.ToInt32(Math.Floor((Rasi1[filter] * 3.0f / 4))));
                    } else if (GlobalState.ReportCache.PositionFilterMode == 3) {
                        // Mode 3 splits each sign in two at 15 degrees. For sign 3, a planet at 20
                        // degrees within the sign gives 6, and one at 5 degrees gives 5.
                        int pD1 = CalculationHelpers.FloorRemainder(ActualRes[filter], 30d) < 15d ? 1 : 2;
                        int nD1 = (pD1 == 2) ? 0 : 1;
                        BD1 = Convert.ToByte(Rasi1[filter] * 2 - nD1);
                    } else if (GlobalState.ReportCache.PositionFilterMode == 4) {
                        // Under 10 degrees gives rasi*3-2, from 10 to 20 gives rasi*3-1, and
                        // over 20 degrees gives rasi*3. For sign 2: 4, 5 or 6 respectively.
                        int pD1 = CalculationHelpers.FloorRemainder(ActualRes[filter], 30d) < 10d ? 1 : ((CalculationHelpers.FloorRemainder(ActualRes[filter], 30d) > 10d && CalculationHelpers.FloorRemainder(ActualRes[filter], 30d) > 20d) ? 2 : 3);
                        int nD1 = (pD1 == 2) ? 0 : ((pD1 == 3) ? 1 : 2);
                        BD1 = Convert.ToByte(Rasi1[filter] * 3 - nD1);
                    }
                    // CalculationOptions is a '#'-separated list of Name:flags entries. In each
                    // entry, flag 0 enables it, and for the planet-based options flags 1 to 10
                    // select planets 0 to 9.
                    PVars = dtResearch.Rows[K]["CalculationOptions"].ToString().Split('#');
                    // VarAns1 is the direction, and VarAns2 is the table layer used for the
                    // weights. They are set once per formula row and carry over both the DBPNo
                    // passes and the later options in the list.
                    byte VarAns2 = 1, VarAns1 = 0;
                    DBPNo = LoopStart;
                    for (; DBPNo <= LoopEnd; ++DBPNo) {
                        // Example: with the range 0 to 2 and a second-row sex of 1, DBPNo 1 and
                        // DBPNo 2 are scored and DBPNo 0 is skipped. The same options therefore
                        // add twice, once from each slot's tables.
                        if (DBPNo == 2 || DBPNo == GlobalFunction.ActiveSet.Sex) {
                            for (int pi = 0; pi < PVars.Length; pi++) {
                                var aVar = PVars[pi].Split(':');
                                // Only formula rows of type Match add anything. Other rows still
                                // run these loops but contribute nothing here.
                                if (dtResearch.Rows[K]["ResearchType"].ToString() == "Match") {
                                    // Match_FromTo flag 0 sets the forward direction, and flag 1
                                    // sets the reverse one. With neither set, the direction stays.
                                    // Because entries are processed in order, only the options
                                    // listed after it see the change.
                                    if (aVar[0] == "Match_FromTo") {
                                        if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                            VarAns1 = 0;
                                            VarAns2 = 1;
                                        } else if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[1]))) {
                                            VarAns1 = 1;
                                            VarAns2 = 0;
                                        }
                                    } else {
                                        // Every factor table below is indexed as subgroup,
                                        // direction, row, column. A row is picked when its
                                        // diagonal cell in subgroup 0, under VarAns1, equals the
                                        // chart value. For each of the cCnt subgroups, the cell in
                                        // the other chart's column under VarAns2 is then
                                        // multiplied by column 0 of that row and added.
                                        if (aVar[0] == "Varan") {
                                            if (VarAns1 == 0) {
                                                // The two values always fall between 1 and 4. For
                                                // example, NV1[2] = 4 gives (4 + 1) % 4 + 1 = 2.
                                                varshu1 = Convert.ToByte(((int)NV1[2] + 1) % 4 + 1);
                                                varshu2 = Convert.ToByte(((int)NR1[2] + 1) % 4 + 1);
                                            } else {
                                                varshu1 = Convert.ToByte(((int)NR1[2] + 1) % 4 + 1);
                                                varshu2 = Convert.ToByte(((int)NV1[2] + 1) % 4 + 1);
                                            }
                                            // Both values are computed even when the option's
                                            // enable flag is off. Only the adding depends on the
                                            // flag.
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                for (int p1 = 0; p1 < 4; p1++) {
                                                    // Varan matches the diagonal against varshu2 and
                                                    // takes varshu1 as the column, the opposite of the
                                                    // other factor blocks.
                                                    if (GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Varan[0][VarAns1][p1 + 1][p1 + 1] == varshu2) {
                                                        for (int i1x = 0; i1x < cCnt; i1x++) {
                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Varan[i1x][VarAns2][p1 + 1][varshu1] *
                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Varan[i1x][VarAns2][p1 + 1][0];
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (aVar[0] == "Vashya") {
                                            // The twelve entries are indexed by the zero-based
                                            // NR1[2] and NV1[2], so those values must lie between
                                            // 0 and 11.
                                            byte[] vashyaBySign = new byte[] { 1, 1, 2, 3, 4, 2, 2, 5, 2, 3, 2, 3 };
                                            if (VarAns1 == 0) {
                                                varshu1 = vashyaBySign[NR1[2]];
                                                varshu2 = vashyaBySign[NV1[2]];
                                            } else {
                                                varshu1 = vashyaBySign[NV1[2]];
                                                varshu2 = vashyaBySign[NR1[2]];
                                            }
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                for (int p1 = 0; p1 < 5; p1++) {
                                                    // Vashya checks five rows, and it matches varshu1 on
                                                    // the diagonal while reading varshu2 as the column.
                                                    if (GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Vashya[0][VarAns1][p1 + 1][p1 + 1] == varshu1) {
                                                        for (byte i1x = 0; i1x < cCnt; i1x++) {
                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Vashya[i1x][VarAns2][p1 + 1][varshu2] *
                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Vashya[i1x][VarAns2][p1 + 1][0];
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (aVar[0] == "Tara") {
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                if (VarAns1 == 0) {
                                                    // Tara counts steps between the two nakshatras,
                                                    // modulo 9, in each direction. For example,
                                                    // nakshatras 10 and 3 give 9 - 2 = 7, so 8, and 2 -
                                                    // 9 = -7, so 3, taking the remainder as
                                                    // non-negative.
                                                    short value1 = (short)(Rasi1_UnChanged[2] - 1);
                                                    short value2 = (short)(Rasi2_UnChanged[2] - 1);
                                                    varshu1 = Convert.ToByte(CalculationHelpers.FloorRemainderFloat(value1 - value2, 9) + 1);
                                                    varshu2 = Convert.ToByte(CalculationHelpers.FloorRemainderFloat(value2 - value1, 9) + 1);
                                                } else {
                                                    short value1 = (short)(Rasi1_UnChanged[2] - 1);
                                                    short value2 = (short)(Rasi2_UnChanged[2] - 1);
                                                    varshu2 = Convert.ToByte(CalculationHelpers.FloorRemainderFloat(value1 - value2, 9) + 1);
                                                    varshu1 = Convert.ToByte(CalculationHelpers.FloorRemainderFloat(value2 - value1, 9) + 1);
                                                }
                                                // Rows 1 to 9 of the Tara table are compared with
                                                // varshu1, one for each count.
                                                for (int p1 = 0; p1 < 9; p1++) {
                                                    // The two Tara counts are swapped for the reverse
                                                    // direction, so varshu1 always belongs to the side
                                                    // being matched on the diagonal.
                                                    if (GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Tara[0][VarAns1][p1 + 1][p1 + 1] == varshu1) {
                                                        for (int i = 0; i < cCnt; i++) {
                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Tara[i][VarAns2][p1 + 1][varshu2] *
                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Tara[i][VarAns2][p1 + 1][0];
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (aVar[0] == "Yoni") {
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                // The table has 27 entries and is indexed by
                                                // nakshatra minus one. Adding 1 gives values from 1
                                                // to 14, one for each of the 14 rows checked below.
                                                byte[] A1YoniSub1 = new byte[] { 0, 1, 2, 3, 3, 4, 5, 2, 5, 6, 6, 7, 8, 9, 8, 9, 10, 10, 4, 11, 12, 11, 13, 0, 13, 7, 1 };
                                                if (VarAns1 == 0) {
                                                    varshu1 = Convert.ToByte(A1YoniSub1[Rasi1_UnChanged[2] - 1] + 1);
                                                    varshu2 = Convert.ToByte(A1YoniSub1[Rasi2_UnChanged[2] - 1] + 1);
                                                } else {
                                                    varshu1 = Convert.ToByte(A1YoniSub1[Rasi2_UnChanged[2] - 1] + 1);
                                                    varshu2 = Convert.ToByte(A1YoniSub1[Rasi1_UnChanged[2] - 1] + 1);
                                                }
                                                for (int p1 = 0; p1 < 14; p1++) {
                                                    if (GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Yoni[0][VarAns1][p1 + 1][p1 + 1] == varshu1) {
                                                        for (byte i1x = 0; i1x < cCnt; i1x++) {
                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Yoni[i1x][VarAns2][p1 + 1][varshu2] *
                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Yoni[i1x][VarAns2][p1 + 1][0];
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (aVar[0] == "Maitri") {
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                if (VarAns1 == 0) {
                                                    // Maitri uses the lord of each chart's sign at index
                                                    // 2, as returned by RLord, and checks seven rows.
                                                    varshu1 = Astronomy.RLord(Rasi1[2]);
                                                    varshu2 = Astronomy.RLord(Rasi2[2]);
                                                } else {
                                                    varshu1 = Astronomy.RLord(Rasi2[2]);
                                                    varshu2 = Astronomy.RLord(Rasi1[2]);
                                                }
                                                for (int p1 = 0; p1 < 7; p1++) {
                                                    if (GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Maitri[0][VarAns1][p1 + 1][p1 + 1] == varshu1) {
                                                        for (byte i1x = 0; i1x < cCnt; i1x++) {
                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Maitri[i1x][VarAns2][p1 + 1][varshu2] *
                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Maitri[i1x][VarAns2][p1 + 1][0];
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (aVar[0] == "Gana") {
                                            // The gana table has 27 entries, indexed by nakshatra
                                            // minus one, with values from 1 to 3 that match the
                                            // three rows checked.
                                            byte[] gana = new byte[] { 1, 2, 3, 2, 1, 2, 1, 1, 3, 3, 2, 2, 1, 3, 1, 3, 1, 3, 3, 2, 2, 1, 3, 3, 2, 2, 1 };
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                if (VarAns1 == 0) {
                                                    varshu1 = gana[Rasi1_UnChanged[2] - 1];
                                                    varshu2 = gana[Rasi2_UnChanged[2] - 1];
                                                } else {
                                                    varshu1 = gana[Rasi2_UnChanged[2] - 1];
                                                    varshu2 = gana[Rasi1_UnChanged[2] - 1];
                                                }
                                                for (int p1 = 0; p1 < 3; p1++) {
                                                    if (GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Gana[0][VarAns1][p1 + 1][p1 + 1] == varshu1) {
                                                        for (byte i1x = 0; i1x < cCnt; i1x++) {
                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Gana[i1x][VarAns2][p1 + 1][varshu2] *
                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Gana[i1x][VarAns2][p1 + 1][0];
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (aVar[0] == "Bhakoot") {
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                if (VarAns1 == 0) {
                                                    // Bhakoot uses the post-ShowChart sign numbers at
                                                    // index 2 directly. It checks twelve rows and reads
                                                    // the table named Match_Bhakut.
                                                    varshu1 = Rasi1[2];
                                                    varshu2 = Rasi2[2];
                                                } else {
                                                    varshu1 = Rasi2[2];
                                                    varshu2 = Rasi1[2];
                                                }
                                                for (int p1 = 0; p1 < 12; p1++) {
                                                    if (GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Bhakut[0][VarAns1][p1 + 1][p1 + 1] == varshu1) {
                                                        for (byte i1x = 0; i1x < cCnt; i1x++) {
                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Bhakut[i1x][VarAns2][p1 + 1][varshu2] *
                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Bhakut[i1x][VarAns2][p1 + 1][0];
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (aVar[0] == "Nadi") {
                                            // The nadi table has the same 27-entry layout, with
                                            // values from 1 to 3.
                                            byte[] nadi = new byte[] { 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3 };
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                if (VarAns1 == 0) {
                                                    varshu1 = nadi[Rasi1_UnChanged[2] - 1];
                                                    varshu2 = nadi[Rasi2_UnChanged[2] - 1];
                                                } else {
                                                    varshu1 = nadi[Rasi2_UnChanged[2] - 1];
                                                    varshu2 = nadi[Rasi1_UnChanged[2] - 1];
                                                }
                                                for (int p1 = 0; p1 < 3; p1++) {
                                                    if (GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Nadi[0][VarAns1][p1 + 1][p1 + 1] == varshu1) {
                                                        for (byte i1x = 0; i1x < cCnt; i1x++) {
                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Nadi[i1x][VarAns2][p1 + 1][varshu2] *
                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_Nadi[i1x][VarAns2][p1 + 1][0];
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // The Match_InHouse options score house positions through
                                        // the six-level Match_PlanetInHouse table. Its last index
                                        // is a house number from 1 to 12, and its slot 0 doubles
                                        // as the multiplier and the expected house.
                                        if (aVar[0].StartsWith("Match_InHouse")) {
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                int A2Start1 = 0, A2End1 = 0, A2Start2 = 0, A2End2 = 0;
                                                // The _All variant runs a single p1 0, p2 0 cell.
                                                // Each named variant fixes p1 to one planet index
                                                // and walks p2 over houses 1 to 12.
                                                if (aVar[0] == "Match_InHouse_All") {
                                                    A2Start1 = 0; A2End1 = 1; A2Start2 = 0; A2End2 = 1;
                                                } else if (aVar[0] == "Match_InHouse_Asc") {
                                                    A2Start1 = 0; A2End1 = 1; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InHouse_Sun") {
                                                    A2Start1 = 1; A2End1 = 2; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InHouse_Mon") {
                                                    A2Start1 = 2; A2End1 = 3; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InHouse_Mar") {
                                                    A2Start1 = 3; A2End1 = 4; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InHouse_Mer") {
                                                    A2Start1 = 4; A2End1 = 5; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InHouse_Jup") {
                                                    A2Start1 = 5; A2End1 = 6; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InHouse_Ven") {
                                                    A2Start1 = 6; A2End1 = 7; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InHouse_Sat") {
                                                    A2Start1 = 7; A2End1 = 8; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InHouse_Rah") {
                                                    A2Start1 = 8; A2End1 = 9; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InHouse_Ket") {
                                                    A2Start1 = 9; A2End1 = 10; A2Start2 = 1; A2End2 = 13;
                                                }
                                                for (int p1 = A2Start1; p1 < A2End1; p1++) {
                                                    for (int p2 = A2Start2; p2 < A2End2; p2++) {
                                                        // With _All, for each selected planet p3, the cell
                                                        // at the other chart's house for p3 is weighted by
                                                        // slot 0 and added, with no position test.
                                                        if (aVar[0] == "Match_InHouse_All") {
                                                            for (int p3 = 0; p3 < 10; p3++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[p3 + 1]))) {
                                                                    if (VarAns1 == 0) {
                                                                        // In the forward direction chart 2's houses
                                                                        // (RNoGenSub1) pick the column, and in reverse chart
                                                                        // 1's houses (NR2) do.
                                                                        PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInHouse[0][VarAns2][p1][p2][p3][RNoGenSub1[p3]] *
                                                                            GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInHouse[0][VarAns2][p1][p2][p3][0];
                                                                    } else {
                                                                        PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInHouse[0][VarAns2][p1][p2][p3][NR2[p3]] *
                                                                            GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInHouse[0][VarAns2][p1][p2][p3][0];
                                                                    }
                                                                }
                                                            }
                                                        } else {
                                                            if (VarAns1 == 0) {
                                                                // In the forward direction, scoring requires chart
                                                                // 1's planet p1 to be in house p2, and slot 0 of the
                                                                // VarAns1 table to equal p2, before chart 2's house
                                                                // picks the column.
                                                                if (NR2[p1] == p2) {
                                                                    for (int p3 = 0; p3 < 10; p3++) {
                                                                        if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[p3 + 1])) && p2 == GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInHouse[0][VarAns1][p1][p2][p3][0]) {
                                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInHouse[0][VarAns2][p1][p2][p3][RNoGenSub1[p3]] *
                                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInHouse[0][VarAns2][p1][p2][p3][0];
                                                                        }
                                                                    }
                                                                }
                                                            } else {
                                                                // Reverse direction: chart 2's planet p1 must be in
                                                                // house p2, and chart 1's house of each selected
                                                                // planet then picks the column.
                                                                if (RNoGenSub1[p1] == p2) {
                                                                    for (int p3 = 0; p3 < 10; p3++) {
                                                                        if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[p3 + 1])) && p2 == GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInHouse[0][VarAns1][p1][p2][p3][0]) {
                                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInHouse[0][VarAns2][p1][p2][p3][NR2[p3]] *
                                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInHouse[0][VarAns2][p1][p2][p3][0];
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Match_InSign mirrors Match_InHouse, but uses the
                                        // post-ShowChart sign arrays Rasi1 and Rasi2 as positions
                                        // from 1 to 12.
                                        if (aVar[0].StartsWith("Match_InSign")) {
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                int A2Start1 = 0, A2End1 = 0, A2Start2 = 0, A2End2 = 0;
                                                if (aVar[0] == "Match_InSign_All") {
                                                    A2Start1 = 0; A2End1 = 1; A2Start2 = 0; A2End2 = 1;
                                                } else if (aVar[0] == "Match_InSign_Asc") {
                                                    A2Start1 = 0; A2End1 = 1; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InSign_Sun") {
                                                    A2Start1 = 1; A2End1 = 2; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InSign_Mon") {
                                                    A2Start1 = 2; A2End1 = 3; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InSign_Mar") {
                                                    A2Start1 = 3; A2End1 = 4; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InSign_Mer") {
                                                    A2Start1 = 4; A2End1 = 5; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InSign_Jup") {
                                                    A2Start1 = 5; A2End1 = 6; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InSign_Ven") {
                                                    A2Start1 = 6; A2End1 = 7; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InSign_Sat") {
                                                    A2Start1 = 7; A2End1 = 8; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InSign_Rah") {
                                                    A2Start1 = 8; A2End1 = 9; A2Start2 = 1; A2End2 = 13;
                                                } else if (aVar[0] == "Match_InSign_Ket") {
                                                    A2Start1 = 9; A2End1 = 10; A2Start2 = 1; A2End2 = 13;
                                                }
                                                for (int p1 = A2Start1; p1 < A2End1; p1++) {
                                                    for (int p2 = A2Start2; p2 < A2End2; p2++) {
                                                        if (aVar[0] == "Match_InSign_All") {
                                                            for (int p3 = 0; p3 < 10; p3++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[p3 + 1]))) {
                                                                    if (VarAns1 == 0) {
                                                                        PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInSign[0][VarAns2][p1][p2][p3][Rasi2[p3]] *
                                                                            GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInSign[0][VarAns2][p1][p2][p3][0];
                                                                    } else {
                                                                        PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInSign[0][VarAns2][p1][p2][p3][Rasi1[p3]] *
                                                                            GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInSign[0][VarAns2][p1][p2][p3][0];
                                                                    }
                                                                }
                                                            }
                                                        } else {
                                                            if (VarAns1 == 0) {
                                                                // Here slot 0 is compared with Rasi1[p1]. That value
                                                                // equals p2 inside this branch, so the test matches
                                                                // the house version's.
                                                                if (Rasi1[p1] == p2) {
                                                                    for (int p3 = 0; p3 < 10; p3++) {
                                                                        if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[p3 + 1])) && Rasi1[p1] == GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInSign[0][VarAns1][p1][p2][p3][0]) {
                                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInSign[0][VarAns2][p1][p2][p3][Rasi2[p3]] *
                                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInSign[0][VarAns2][p1][p2][p3][0];
                                                                        }
                                                                    }
                                                                }
                                                            } else {
                                                                if (Rasi2[p1] == p2) {
                                                                    for (int p3 = 0; p3 < 10; p3++) {
                                                                        if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[p3 + 1])) && Rasi2[p1] == GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInSign[0][VarAns1][p1][p2][p3][0]) {
                                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInSign[0][VarAns2][p1][p2][p3][Rasi1[p3]] *
                                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInSign[0][VarAns2][p1][p2][p3][0];
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // StartsWith("Match_InNak") is also true for the
                                        // Match_InNak36 names. None of the comparisons below match
                                        // them, so the ranges stay 0 and this block adds nothing
                                        // for them; they are scored by the next block.
                                        if (aVar[0].StartsWith("Match_InNak")) {
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                int A2Start1 = 0, A2End1 = 0, A2Start2 = 0, A2End2 = 0;
                                                if (aVar[0] == "Match_InNak_All") {
                                                    A2Start1 = 0; A2End1 = 1; A2Start2 = 0; A2End2 = 1;
                                                } else if (aVar[0] == "Match_InNak_Asc") {
                                                    // The upper bound 28 walks nakshatras 1 to 27, read
                                                    // from the nakshatra arrays held in Rasi1_UnChanged
                                                    // and Rasi2_UnChanged.
                                                    A2Start1 = 0; A2End1 = 1; A2Start2 = 1; A2End2 = 28;
                                                } else if (aVar[0] == "Match_InNak_Sun") {
                                                    A2Start1 = 1; A2End1 = 2; A2Start2 = 1; A2End2 = 28;
                                                } else if (aVar[0] == "Match_InNak_Mon") {
                                                    A2Start1 = 2; A2End1 = 3; A2Start2 = 1; A2End2 = 28;
                                                } else if (aVar[0] == "Match_InNak_Mar") {
                                                    A2Start1 = 3; A2End1 = 4; A2Start2 = 1; A2End2 = 28;
                                                } else if (aVar[0] == "Match_InNak_Mer") {
                                                    A2Start1 = 4; A2End1 = 5; A2Start2 = 1; A2End2 = 28;
                                                } else if (aVar[0] == "Match_InNak_Jup") {
                                                    A2Start1 = 5; A2End1 = 6; A2Start2 = 1; A2End2 = 28;
                                                } else if (aVar[0] == "Match_InNak_Ven") {
                                                    A2Start1 = 6; A2End1 = 7; A2Start2 = 1; A2End2 = 28;
                                                } else if (aVar[0] == "Match_InNak_Sat") {
                                                    A2Start1 = 7; A2End1 = 8; A2Start2 = 1; A2End2 = 28;
                                                } else if (aVar[0] == "Match_InNak_Rah") {
                                                    A2Start1 = 8; A2End1 = 9; A2Start2 = 1; A2End2 = 28;
                                                } else if (aVar[0] == "Match_InNak_Ket") {
                                                    A2Start1 = 9; A2End1 = 10; A2Start2 = 1; A2End2 = 28;
                                                }
                                                for (int p1 = A2Start1; p1 < A2End1; p1++) {
                                                    for (int p2 = A2Start2; p2 < A2End2; p2++) {
                                                        if (aVar[0] == "Match_InNak_All") {
                                                            for (int p3 = 0; p3 < 10; p3++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[p3 + 1]))) {
                                                                    if (VarAns1 == 0) {
                                                                        PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak[0][VarAns2][p1][p2][p3][Rasi2_UnChanged[p3]] *
                                                                            GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak[0][VarAns2][p1][p2][p3][0];
                                                                    } else {
                                                                        PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak[0][VarAns2][p1][p2][p3][Rasi1_UnChanged[p3]] *
                                                                            GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak[0][VarAns2][p1][p2][p3][0];
                                                                    }
                                                                }
                                                            }
                                                        } else {
                                                            if (VarAns1 == 0) {
                                                                if (Rasi1_UnChanged[p1] == p2) {
                                                                    for (int p3 = 0; p3 < 10; p3++) {
                                                                        if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[p3 + 1])) && Rasi1_UnChanged[p1] == GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak[0][VarAns1][p1][p2][p3][0]) {
                                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak[0][VarAns2][p1][p2][p3][Rasi2_UnChanged[p3]] *
                                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak[0][VarAns2][p1][p2][p3][0];
                                                                        }
                                                                    }
                                                                }
                                                            } else {
                                                                if (Rasi2_UnChanged[p1] == p2) {
                                                                    for (int p3 = 0; p3 < 10; p3++) {
                                                                        if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[p3 + 1])) && Rasi2_UnChanged[p1] == GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak[0][VarAns1][p1][p2][p3][0]) {
                                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak[0][VarAns2][p1][p2][p3][Rasi1_UnChanged[p3]] *
                                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak[0][VarAns2][p1][p2][p3][0];
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Match_InNak36 uses 36 positions, each a nakshatra plus
                                        // floor(sign × 3 / 4). Nakshatra 1 with sign 1 gives 1,
                                        // nakshatra 27 with sign 12 gives 36, and nakshatra 10
                                        // with sign 4 gives 13.
                                        if (aVar[0].StartsWith("Match_InNak36")) {
                                            if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[0]))) {
                                                int A2Start1 = 0, A2End1 = 0, A2Start2 = 0, A2End2 = 0;
                                                if (aVar[0] == "Match_InNak36_All") {
                                                    A2Start1 = 0; A2End1 = 1; A2Start2 = 0; A2End2 = 1;
                                                } else if (aVar[0] == "Match_InNak36_Asc") {
                                                    A2Start1 = 0; A2End1 = 1; A2Start2 = 1; A2End2 = 37;
                                                } else if (aVar[0] == "Match_InNak36_Sun") {
                                                    A2Start1 = 1; A2End1 = 2; A2Start2 = 1; A2End2 = 37;
                                                } else if (aVar[0] == "Match_InNak36_Mon") {
                                                    A2Start1 = 2; A2End1 = 3; A2Start2 = 1; A2End2 = 37;
                                                } else if (aVar[0] == "Match_InNak36_Mar") {
                                                    A2Start1 = 3; A2End1 = 4; A2Start2 = 1; A2End2 = 37;
                                                } else if (aVar[0] == "Match_InNak36_Mer") {
                                                    A2Start1 = 4; A2End1 = 5; A2Start2 = 1; A2End2 = 37;
                                                } else if (aVar[0] == "Match_InNak36_Jup") {
                                                    A2Start1 = 5; A2End1 = 6; A2Start2 = 1; A2End2 = 37;
                                                } else if (aVar[0] == "Match_InNak36_Ven") {
                                                    A2Start1 = 6; A2End1 = 7; A2Start2 = 1; A2End2 = 37;
                                                } else if (aVar[0] == "Match_InNak36_Sat") {
                                                    A2Start1 = 7; A2End1 = 8; A2Start2 = 1; A2End2 = 37;
                                                } else if (aVar[0] == "Match_InNak36_Rah") {
                                                    A2Start1 = 8; A2End1 = 9; A2Start2 = 1; A2End2 = 37;
                                                } else if (aVar[0] == "Match_InNak36_Ket") {
                                                    A2Start1 = 9; A2End1 = 10; A2Start2 = 1; A2End2 = 37;
                                                }
                                                for (int p1 = A2Start1; p1 < A2End1; p1++) {
                                                    for (int p2 = A2Start2; p2 < A2End2; p2++) {
                                                        if (aVar[0] == "Match_InNak36_All") {
                                                            for (int p3 = 0; p3 < 10; p3++) {
                                                                if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[p3 + 1]))) {
                                                                    if (VarAns1 == 0) {
                                                                        // varshu2 is reused here as the column index: the
                                                                        // other chart's 36-position value for planet p3.
                                                                        varshu2 = Convert.ToByte(Rasi2_UnChanged[p3] + Convert.ToInt32(Math.Floor((Rasi2[p3] * 3 / 4.0f))));
                                                                    } else {
                                                                        varshu2 = Convert.ToByte(Rasi1_UnChanged[p3] + Convert.ToInt32(Math.Floor((Rasi1[p3] * 3 / 4.0f))));
                                                                    }
                                                                    PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak36[0][VarAns2][p1][p2][p3][varshu2] *
                                                                        GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak36[0][VarAns2][p1][p2][p3][0];
                                                                }
                                                            }
                                                        } else {
                                                            byte P3;
                                                            if (VarAns1 == 0) {
                                                                // P3 is planet p1's 36-position value on the chart
                                                                // being matched, which is chart 1 in the forward
                                                                // direction.
                                                                P3 = Convert.ToByte(Rasi1_UnChanged[p1] + Convert.ToInt32(Math.Floor((Rasi1[p1] * 3 / 4.0f))));
                                                            } else {
                                                                P3 = Convert.ToByte(Rasi2_UnChanged[p1] + Convert.ToInt32(Math.Floor((Rasi2[p1] * 3 / 4.0f))));
                                                            }
                                                            if (P3 == p2) {
                                                                for (int p3 = 0; p3 < 10; p3++) {
                                                                    if (Convert.ToBoolean(Convert.ToByte(aVar[1].Split(',')[p3 + 1]))) {
                                                                        byte P21;
                                                                        if (VarAns1 == 0) {
                                                                            P21 = Convert.ToByte(Rasi2_UnChanged[p3] + Convert.ToInt32(Math.Floor((Rasi2[p3] * 3 / 4.0f))));
                                                                        } else {
                                                                            P21 = Convert.ToByte(Rasi1_UnChanged[p3] + Convert.ToInt32(Math.Floor((Rasi1[p3] * 3 / 4.0f))));
                                                                        }
                                                                        // P3 already equals p2 in this branch, so comparing
                                                                        // slot 0 with P3 is the same test the other options
                                                                        // make with p2.
                                                                        if (P3 == GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak36[0][VarAns1][p1][p2][p3][0]) {
                                                                            PartialTotal += GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak36[0][VarAns2][p1][p2][p3][P21] *
                                                                                GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[K][filter][BD1][charttype][DBPNo]._MatchVariablesForResearch.Match_PlanetInNak36[0][VarAns2][p1][p2][p3][0];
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
                    }
                }

                // The single-precision sum becomes the pair's total. The per-pair classification
                // and statistics below read it.
                GrandTotal = PartialTotal;
                // The subgroup comes from drMatch[N - 1], the pair's second row. Subgroups other
                // than 1 and 2 skip these counts but still update subGroupTotals and MINMAX.
                if (Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) == 1 && GrandTotal < 0) {
                    SubGrpRec[0]++;
                } else if (Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) == 1 && GrandTotal >= 0) {
                    GrandRec[0]++;
                } else if (Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) == 2 && GrandTotal < 0) {
                    SubGrpRec[1]++;
                } else if (Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) == 2 && GrandTotal >= 0) {
                    GrandRec[1]++;
                }
                // Example: subgroup 1 with 3 negative and 5 non-negative pairs so far gives
                // AspCnt[0] = 3. When the counts are equal, the non-negative count is kept, which
                // is the same number.
                AspCnt[0] = GrandRec[0];
                AspCnt[1] = GrandRec[1];
                if (SubGrpRec[0] < GrandRec[0]) {
                    AspCnt[0] = SubGrpRec[0];
                }
                if (SubGrpRec[1] < GrandRec[1]) {
                    AspCnt[1] = SubGrpRec[1];
                }
                // TotalRec counts only subgroups 1 and 2.
                if (Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) == 1) {
                    TotalRec[0]++;
                } else if (Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) == 2) {
                    TotalRec[1]++;
                }
                // SubGroupNo minus one indexes subGroupTotals and MINMAX, so SubGroupNumbers.Count must be at least the
                // highest subgroup number present.
                subGroupTotals[Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) - 1] = subGroupTotals[Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) - 1] + GrandTotal;
                // Convert.ToInt32 rounds half to even, so a total of 2.5 is stored as 2 and 3.5 as
                // 4.
                if (MINMAX[Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) - 1][0] < GrandTotal) {
                    MINMAX[Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) - 1][0] = Convert.ToInt32(GrandTotal);
                }
                if (MINMAX[Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) - 1][1] > GrandTotal) {
                    MINMAX[Convert.ToInt32(drMatch[N - 1]["SubGroupNo"]) - 1][1] = Convert.ToInt32(GrandTotal);
                }
                // The total is rounded to two places by formatting and then parsing, both in the
                // current culture. For example, 3.456 is stored as 3.46.
                dr["GrandTotal"] = Convert.ToDouble(string.Format("{0:f2}", GrandTotal));
                // Probability is set to 0 on each row before the table goes to
                // ApplyProbabilityBands.
                dr["Probability"] = 0;
                // SNo was assigned when the row was created, so numbering follows pair order: 1,
                // 2, 3 and so on.
                dtData.Rows.Add(dr);
                GrandTotal = 0;
                PartialTotal = 0;
                // A fresh row is created after every pair. The one created after the last pair is
                // never added, so dtData holds exactly one row per pair.
                dr = dtData.NewRow();
                dr["SNo"] = j++;
            }
            // This uses the running per-subgroup sums. Its result subGroupAverages is what
            // ApplyProbabilityBands bands against.
            subGroupAverages = subGroupTotals.Select((val, index) => DivideBySam(val, index)).ToArray();
            // The test share is banded by its own pair counts (TotalRec), the main pairs by SampleCounts.
            int DColumn = testShare ? TotalRec[0] : GlobalState.ReportCache.SampleCounts[0];
            int CSubGrp = 0;
            // SampleCounts[1] is optional. Without it, the subgroup argument stays 0.
            if (testShare) { CSubGrp = TotalRec[1]; } else if (GlobalState.ReportCache.SampleCounts.Length > 1) { CSubGrp = GlobalState.ReportCache.SampleCounts[1]; }
            // The number of categories comes from CategoryCounts.Length, and AspCnt passes the
            // per-subgroup minimum counts. The table returned replaces dtData, so the caller's ref
            // variable receives it.
            dtData = CalculationHelpers.ApplyProbabilityBands(dtData, subGroupAverages, GlobalState.ReportCache.CategoryCounts.Length, DColumn, CSubGrp, AspCnt);
            // The snapshot is copied back in the opposite direction of the save. The target is
            // whatever object ActiveSet now holds, which after any pair is the last row's
            // SetClass, not the object that was there before the call.
            if (ActiveSetOld != null) {
                GlobalFunction.ActiveSet.CopyInputVars(ref ActiveSetOld);
                GlobalFunction.ActiveSet.CopyCalculations(ref ActiveSetOld);
                GlobalFunction.ActiveSet.CopyAstroOptions(ref ActiveSetOld);
                GlobalFunction.ActiveSet.CopyHoraryData(ref ActiveSetOld);
            } else {
                // With no snapshot, ActiveSet returns to null and the per-row SetClass objects are
                // dropped from it.
                GlobalFunction.ActiveSet = null;
            }
            // Clearing ItemsSource before assigning the new view makes the grid rebind to the new
            // table.
            gMatch.ItemsSource = null;
            gMatch.ItemsSource = dtData.DefaultView;
            // The returned array is the AspCnt field itself, holding the final minimum counts for
            // subgroups 1 and 2.
            return AspCnt;
        }

        /// <summary>
        /// The test-file twin of ComputeResultMatchGrandTotal (FrmShow's test-total view). As
        /// the DB pair of Research_Control.MatchSetAndColumnHelpers reads the main file's pairs from
        /// MatchRecords and the test file's from TestMatchRecords, this scores the test share that the
        /// same run numbers (SqlCache.TestMatchRecords) through the grand-total scoring.
        /// </summary>
        public int[] ComputeResultMatchTestTotal(ref DataTable dtData, string RuleName, int RecFilterNo, out int[] TotalRec)
            => ComputeResultMatchGrandTotal(ref dtData, RuleName, RecFilterNo, out TotalRec, true);

    }
}

/*
 * Scores a pair of charts against stored research rules and returns one table row for each
 * weighted match it finds. For each rule it reads the rule's settings from a DataTable and sets
 * the filter and chart-type options in GlobalState.ReportCache. It then derives 1-based signs and
 * mansion numbers for both charts, loading GlobalFunction.ActiveSet and calling LeoChart.ShowChart
 * once per chart. Each enabled calculation option picks values from the two charts, looks them up
 * in weight tables under GlobalState.ReportCache.ResearchVariableSet, and appends a row whose
 * product also goes into the GrandTotal output. GlobalState.SqlCache.ChartTypeToken is read at the
 * start and written back after the last rule.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using CityDB;
using DallaRa;
using Color = System.Drawing.Color;
using Item = System.Windows.Controls.ListViewItem;

namespace Horoscope
{
    public partial class Research_Control
    {
        /// <summary>
        /// Returns the scored rows for chart 1 (strPlnDeg1, strHelioDeg1) and chart 2 (strPlnDeg2,
        /// strHelioDeg2) under the rule set RuleName, and returns in GrandTotal the sum of the
        /// unrounded products behind each row's Total. The rule set's numbered entries are
        /// processed in list order. SNo keeps counting across them, so rows are numbered 1, 2, 3
        /// and on over the whole result. If an exception is thrown, the catch returns the rows
        /// added so far and the GrandTotal reached so far.
        /// </summary>
        public DataTable CalculationForMatchDetailsGraph(string strPlnDeg1, string strHelioDeg1, string strPlnDeg2, string strHelioDeg2, string RuleName, out float GrandTotal)
        {
            // GrandTotal is an out parameter, so it must be set before the try block for the catch
            // path to compile. It starts at zero, so a rule set that adds no rows returns 0.
            GrandTotal = 0;
            // The result table is created outside the try block, so the same instance is returned
            // whether the rule loop finishes or an exception is caught part way.
            var matchedArrayValues = new DataTable();
            {
                DataColumnCollection columns = matchedArrayValues.Columns;
                // Callers and the row code below depend on these column types. SNo is an Int32
                // counter starting at 1. Value and Total are Single and are filled from strings
                // formatted with two decimals. Filter, Chart and Graph hold the text labels built
                // for each row.
                columns.AddRange(new[] { new DataColumn("SNo", typeof(Int32)), 
                                         new DataColumn("Filter", typeof(string)),
                                         new DataColumn("Chart", typeof(string)),
                                         new DataColumn("Graph", typeof(string)),
                                         new DataColumn("Value", typeof(Single)),
                                         new DataColumn("Total",typeof(Single))});
            }

            // Every failure inside the rule processing (a short flag list, an index past an array
            // end, a missing table row) lands in the empty catch below. The method then returns
            // whatever was built up to that point.
            try
            {
                // Filter labels for FilterOption 0, indexed by filterIndex from 0 to 9. The label
                // is joined directly to the sign number, so entry 1 in sign 5 gives "Sun5".
                var astrArray = new[] {
                                        "L", 
                                        "Sun", 
                                        "Mon", 
                                        "Mar", 
                                        "Mer", 
                                        "Jup", 
                                        "Ven", 
                                        "Sat", 
                                        "Rah", 
                                        "Ket"};

                // The resource manager comes from GlobalState for language index 0. It is passed
                // by ref to ExpandTemplateSegments each time a name list is expanded from a
                // resource string.
                var resourcemanager = GlobalState.SetLanguageByIndex(0);


                // The chart-type names drop the first expanded segment and keep the next 24. Each
                // row's Chart column indexes this array with MapSignCodeToIndex(topMostCharttype),
                // so that index must fall between 0 and 23 or the row code throws.
                string[] astrChartTypeNm = GlobalState.ExpandTemplateSegments(resourcemanager.GetString("AstroChartTypeNm"), ref resourcemanager).Skip(1).Take(24).ToArray();
                // Mansion names used for the Match_InNak row labels. Entries 0 to 26 are read
                // there, so the expanded list needs at least 27 items.
                string[] astrNakshatraNm3 = GlobalState.ExpandTemplateSegments(resourcemanager.GetString("AstroNakshatraNm3"), ref resourcemanager);

                var astronomy = new Astronomy();

                // Two-slot scratch buffer reused by every option. Slot 0 holds the value from the
                // side chosen by f and is compared against table rows. Slot 1 holds the other
                // side's value and picks the column that is scored.
                var filterArrayList = new byte[2];
                var givenGraph = "";


                var retMessage = "";
                var vpObj = new VarshPhal();
                var lc = new DallaRa.LeoChart();
                // Thirteen-entry arrays for chart 1, indexed like vt_PlaceSign. vLagan holds each
                // entry's position counted from entry 0, and the Match_InHouse options compare it
                // with house numbers.
                var vLagan = new byte[13];
                var vPLord = new byte[13];
                // chart2Signs receives the sign placement for chart 2 from ShowChart and is 1-based like
                // vt_PlaceSign.
                var chart2Signs = new byte[13];
                var chartInfo1 = new byte[13];
                var chartInfo2 = new byte[13];

                // Row labels: entries 0 to 9 name the planets of the Match_In options, where the
                // flag loops stop at 10. Entries 1 to 7 label the seven Maitri rows.
                var planetNamesShort = new[] {
                                            "Asc", 
                                            "Sun", 
                                            "Mon", 
                                            "Mar", 
                                            "Mer", 
                                            "Jup", 
                                            "Ven", 
                                            "Sat", 
                                            "Rah", 
                                            "Ket", 
                                            "Ura", 
                                            "Nep", 
                                            "Plu"};

                // Index 0 is a placeholder, so a 1-based sign number indexes the array directly.
                // Bhakoot labels use entries 1 to 12. FilterOption 3 and 4 index it with a sign
                // number rebuilt from a half or third of a sign.
                var signNamesShort = new[] {
                                            "None", 
                                            "Ari", 
                                            "Tau", 
                                            "Gem", 
                                            "Can", 
                                            "Leo", 
                                            "Vir", 
                                            "Lib", 
                                            "Sco", 
                                            "Sag", 
                                            "Cap", 
                                            "Aqu", 
                                            "Pis"};

                // ChartDataBuilder supplies the rule list and rule tables, the degree parsing, and
                // the two mappings between chart-type indexes and chart-type codes used below.
                var chartBuilder = new ChartDataBuilder();
                // percentScore holds one row's product at a time. Each match adds to it, copies it
                // into Total and GrandTotal, then sets it back to 0, so no value carries from one
                // row to the next.
                float percentScore = 0f;
                // The value read here is written back to SqlCache.ChartTypeToken after the last
                // rule. When the loop completes, the method leaves that setting as it found it.
                byte savedChartType = GlobalState.SqlCache.ChartTypeToken;
                string researchPath = "Research\\LeoResearch";
                // Rule numbers for RuleName under researchPath. Each number loads its own settings
                // table in the loop below. An empty list yields an empty table and GrandTotal 0.
                ArrayList ruleNumbers = chartBuilder.GetRuleNumbers(RuleName, researchPath);

                int selCount = 1;
                // These settings are declared outside the rule loop. A rule whose flags select
                // nothing keeps the chart type, filter index, filter type and gender range left by
                // the previous rule, or these starting values for the first rule.
                byte topMostCharttype = 0;
                byte filterType = 0;
                byte filterIndex = 0;
                byte resType_Male_Start = 0;
                byte resType_Male_End = 2;
                // Running serial number for the SNo column, shared by every rule and every option,
                // so numbers never restart within one call.
                int slNo = 1;

                // Rules run in list order. SNo, GrandTotal and the settings declared above carry
                // from one rule to the next; f, m and the chart placements are rebuilt inside each
                // pass.
                for (int ruleI = 0; ruleI < ruleNumbers.Count; ruleI++)
                {
                    // Only the first row of the loaded table is read. Its fields hold comma- or
                    // hash-separated flag lists that drive every choice below, so an empty table
                    // throws on the first access and ends the method through the catch.
                    DataTable dt = chartBuilder.LoadRuleTable(RuleName, Convert.ToInt32(ruleNumbers[ruleI]), researchPath);

                    if (Convert.ToByte(dt.Rows[0]["DataBaseOption"]) == 0)
                    {
                        selCount = dt.Rows[0]["SubGroupName"].ToString().Length > 0 ? dt.Rows[0]["SubGroupName"].ToString().Split(',').Length : 1;       //selCount is SubGroup Count
                    }
                    else
                    {
                        selCount = GlobalState.SqlCache.DatabaseNames.Count;
                    }


                    // The Sex field is a comma list of 0/1 flags, tested in order, and the first
                    // set flag decides the range t runs over. Flag 0 defers to the global SqlCache
                    // options. Flags 1, 2 and 3 pick the single values 0, 1 and 2, and flag 4
                    // picks 0 to 1. Convert.ToBoolean on the parsed byte treats any non-zero value
                    // as set.
                    if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["Sex"].ToString().Split(',')[0])))
                    {
                        // With OptionDayWise on, both 0 and 1 are run. Otherwise ResultOption 0, 1
                        // or 2 picks that one value, and any other ResultOption leaves the range
                        // from before in place.
                        if (GlobalState.SqlCache.OptionDayWise)
                        {
                            resType_Male_Start = 0;
                            resType_Male_End = 1;
                        }
                        else if (GlobalState.SqlCache.ResultOption == 0)
                        {
                            resType_Male_Start = 0;
                            resType_Male_End = 0;
                        }
                        else if (GlobalState.SqlCache.ResultOption == 1)
                        {
                            resType_Male_Start = 1;
                            resType_Male_End = 1;
                        }
                        else if (GlobalState.SqlCache.ResultOption == 2)
                        {
                            resType_Male_Start = 2;
                            resType_Male_End = 2;
                        }
                    }
                    else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["Sex"].ToString().Split(',')[1])))
                    {
                        // Flags 1 to 4 are reached only when flag 0 is clear, and each fixes both
                        // ends of the range. When none of the five flags is set, the range from
                        // the previous rule, or 0 to 2 for the first rule, stays.
                        resType_Male_Start = 0;
                        resType_Male_End = 0;
                    }
                    else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["Sex"].ToString().Split(',')[2])))
                    {
                        resType_Male_Start = 1;
                        resType_Male_End = 1;
                    }
                    else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["Sex"].ToString().Split(',')[3])))
                    {
                        resType_Male_Start = 2;
                        resType_Male_End = 2;
                    }
                    else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["Sex"].ToString().Split(',')[4])))
                    {
                        resType_Male_Start = 0;
                        resType_Male_End = 1;
                    }

                    // Ten filter flags are read from positions 1 to 10 of the Filter list;
                    // position 0 is not read here. Each enabled filter rewrites filterIndex and
                    // reruns the option and chart-type steps. After the loop, filterIndex holds
                    // the highest enabled position.
                    for (int filterI = 0; filterI < 10; filterI++)
                    {
                        // Position filterI + 1 is read, so the Filter list needs at least eleven
                        // items. A shorter list throws and ends the method through the catch.
                        if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["Filter"].ToString().Split(',')[filterI + 1])))
                        {
                            // filterIndex picks which entry (0 to 9) of the chart arrays supplies
                            // the filter value. It is also the second index into the variable set
                            // for every option.
                            filterIndex = Convert.ToByte(filterI);


                            // FilterOption flags are tested in order and the first set one wins:
                            // flag 0 copies the SqlCache setting, and flags 1 to 6 select options
                            // 0 to 5. If none is set, ReportCache.FilterOption keeps whatever it
                            // held before.
                            if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["FilterOption"].ToString().Split(',')[0])))
                            {
                                // Flag 0 takes the global SqlCache setting, so the same rule can
                                // give different filter labels and bLagan values when that setting
                                // changes between calls.
                                GlobalState.ReportCache.FilterOption = GlobalState.SqlCache.FilterOption;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["FilterOption"].ToString().Split(',')[1])))
                            {
                                GlobalState.ReportCache.FilterOption = 0;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["FilterOption"].ToString().Split(',')[2])))
                            {
                                GlobalState.ReportCache.FilterOption = 1;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["FilterOption"].ToString().Split(',')[3])))
                            {
                                GlobalState.ReportCache.FilterOption = 2;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["FilterOption"].ToString().Split(',')[4])))
                            {
                                GlobalState.ReportCache.FilterOption = 3;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["FilterOption"].ToString().Split(',')[5])))
                            {
                                GlobalState.ReportCache.FilterOption = 4;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["FilterOption"].ToString().Split(',')[6])))
                            {
                                GlobalState.ReportCache.FilterOption = 5;
                            }

                            // Six chart-type passes. If ChartType flag 0 is set, every pass takes
                            // the SqlCache chart type with filterType 0. Otherwise each pass whose
                            // flag vsI + 1 is set overwrites filterType and the chart type, so the
                            // last set flag among 1 to 6 decides.
                            for (int vsI = 0; vsI < 6; vsI++)
                            {
                                // Flag 0 is tested first on every pass. When it is set, flags 1 to
                                // 6 are never consulted and filterType stays 0.
                                if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["ChartType"].ToString().Split(',')[0])))
                                {
                                    filterType = 0;
                                    topMostCharttype = GlobalState.SqlCache.ChartTypeToken;
                                    // ChartTypeFlag stores what UpdateIfChanged returns for the
                                    // new code and ReportCache.ChartTypeToken, which it receives
                                    // by ref. That token is the one later passed to both ShowChart
                                    // calls.
                                    GlobalState.ReportCache.ChartTypeFlag = chartBuilder.UpdateIfChanged(topMostCharttype, ref GlobalState.ReportCache.ChartTypeToken);
                                }
                                else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["ChartType"].ToString().Split(',')[vsI + 1])))
                                {
                                    filterType = Convert.ToByte(vsI);
                                    int hType = vsI;
                                    // The sixth flag (vsI 5) goes through index 12 rather than 5
                                    // before MapIndexToSignCode. filterType still becomes 5, so
                                    // the variable-set index and the chart code come from
                                    // different numbers for this flag.
                                    if (vsI == 5)
                                    {
                                        hType = 12;
                                    }
                                    // The Chart column later turns this code back into a name
                                    // index with MapSignCodeToIndex, so the code chosen here also
                                    // decides the chart name on every row.
                                    topMostCharttype = chartBuilder.MapIndexToSignCode(hType);
                                    GlobalState.ReportCache.ChartTypeFlag = chartBuilder.UpdateIfChanged(topMostCharttype, ref GlobalState.ReportCache.ChartTypeToken);
                                }
                            }
                        }
                    }

                    // Chart 1 degrees are parsed under the current GrahaMaanaMode from the two
                    // degree strings. The code treats entry k as the body named
                    // planetNamesShort[k], with entry 2 read by all the single-value options.
                    double[] planetDeg = chartBuilder.ParseDegreeValues(GlobalState.ReportCache.GrahaMaanaMode, strPlnDeg1, strHelioDeg1);



                    // ActiveSet is loaded with chart 1's degrees, signs and mansions just before
                    // the first ShowChart call, and reloaded with chart 2's just before the
                    // second. The two calls differ only in where their outputs go, so keep each
                    // load next to its call.
                    GlobalFunction.ActiveSet.PlanetDegree = planetDeg.Select(d => d).ToArray();
                    // Sign = degree / 30 + 1, truncated by the byte cast: 45.5 gives 1.52 + 1 =
                    // 2.52, so sign 2. Degrees from 0 up to but not including 360 give signs 1 to
                    // 12.
                    GlobalFunction.ActiveSet.Rasi = planetDeg.Select(d => (byte)(d / 30 + 1)).ToArray();
                    // Mansion = degree * 3 / 40 + 1, so each mansion spans 13.33 degrees: 45.5
                    // gives 3.41 + 1 = 4.41, so mansion 4. Degrees from 0 up to but not including
                    // 360 give mansions 1 to 27.
                    GlobalFunction.ActiveSet.Nakshatra = planetDeg.Select(d => (byte)(d * 3 / 40 + 1)).ToArray();



                    // vt_PlaceSign is an out argument of ShowChart, so the copy made from Rasi
                    // here is replaced by the call's output. After the call it holds chart 1's
                    // 1-based signs.
                    byte[] vt_PlaceSign = GlobalFunction.ActiveSet.Rasi.Select(r => r).ToArray();
                    // chartInfo1 and chartInfo2 are out targets here and again in the second call,
                    // so afterwards they hold the second call's output.
                    lc.ShowChart(GlobalState.ReportCache.ChartTypeToken, out vt_PlaceSign, out chartInfo1, out chartInfo2, ref vpObj);
                    // sign1 is the 0-based form of chart 1's signs, so 1 becomes 0 and 12 becomes
                    // 11. Varan and Vashya use it because their lookups index 0-based arrays or
                    // apply a modulo.
                    byte[] sign1 = vt_PlaceSign.Select(r => (byte)(r - 1)).ToArray();
                    // planetRNak repeats the mansion formula for chart 1. It keeps chart 1's
                    // mansions after ActiveSet is overwritten with chart 2 below.
                    byte[] planetRNak = planetDeg.Select(d => (byte)(d * 3 / 40 + 1)).ToArray();

                    // Chart 2 is parsed the same way from its own degree strings. From the next
                    // lines on, GlobalFunction.ActiveSet describes chart 2, not chart 1.
                    double[] planetDeg2 = chartBuilder.ParseDegreeValues(GlobalState.ReportCache.GrahaMaanaMode, strPlnDeg2, strHelioDeg2);


                    GlobalFunction.ActiveSet.PlanetDegree = planetDeg2.Select(d => d).ToArray();
                    GlobalFunction.ActiveSet.Rasi = planetDeg2.Select(d => (byte)(d / 30 + 1)).ToArray();
                    GlobalFunction.ActiveSet.Nakshatra = planetDeg2.Select(d => (byte)(d * 3 / 40 + 1)).ToArray();
                    // chart2Nakshatras holds the chart 2 mansions, computed with the same formula as
                    // planetRNak.
                    var chart2Nakshatras = planetDeg2.Select(d => (byte)(d * 3 / 40 + 1)).ToArray();

                    // The second call fills chart2Signs. ReportCache.ChartTypeToken has not
                    // changed since the first call, so both charts are built under the same chart
                    // type.
                    lc.ShowChart(GlobalState.ReportCache.ChartTypeToken, out chart2Signs, out chartInfo1, out chartInfo2, ref vpObj);
                    // day_PlaceSign is the 0-based version of chart2Signs, used for the chart 2 side of
                    // Varan and Vashya.
                    var day_PlaceSign = chart2Signs.Select(r => (byte)(r - 1)).ToArray();


                    var bLagan = vt_PlaceSign[filterIndex];


                    // vLagan[0] is fixed at 1. The loop covers entries 1 to 12 of vt_PlaceSign,
                    // each placed relative to entry 0.
                    vLagan[0] = 1;
                    for (byte signI = 1; signI <= 12; signI++)
                    {
                        // The difference from entry 0's sign goes through ModuloOneBased with 12.
                        // The result is what the Match_InHouse options compare with house numbers
                        // 1 to 12.
                        vLagan[signI] = (byte)CalculationHelpers.ModuloOneBased(vt_PlaceSign[signI] - vt_PlaceSign[0], 12);
                        vPLord[signI] = Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(vt_PlaceSign[0] + signI - 2, 12f) + 1f));
                    }


                    // Chart 2 counterpart of vLagan and vPLord. Match_InHouse reads fLagan as the
                    // column value when f is 0 and as the matched chart when f is 1.
                    byte[] fLagan = new byte[13];
                    byte[] fPLord = new byte[13];
                    fLagan[0] = 1;
                    for (byte signI = 1; signI <= 12; signI++)
                    {
                        // Same as for chart 1, but relative to chart2Signs[0].
                        fLagan[signI] = (byte)CalculationHelpers.ModuloOneBased(chart2Signs[signI] - chart2Signs[0], 12);
                        fPLord[signI] = Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(chart2Signs[0] + signI - 2, 12f) + 1f));
                    }

                    // givenGraph and bLagan are reset here. A FilterOption outside 0 to 5 then
                    // leaves an empty Filter label and uses variable-set index 0.
                    givenGraph = "";
                    bLagan = 0;
                    // FilterOption 0 keys on the 1-based sign of entry filterIndex: entry 1 in
                    // sign 5 gives bLagan 5 and label "Sun5".
                    if (GlobalState.ReportCache.FilterOption == 0)
                    {
                        bLagan = vt_PlaceSign[filterIndex];
                        givenGraph = astrArray[filterIndex] + bLagan;
                    }
                    else if (GlobalState.ReportCache.FilterOption == 1)
                    {
                        // FilterOption 1 keys on the mansion of entry filterIndex: entry 2 in
                        // mansion 12 gives bLagan 12 and label "Nx2-12".
                        bLagan = planetRNak[filterIndex];
                        givenGraph = "Nx" + filterIndex + "-" + bLagan;
                    }
                    else if (GlobalState.ReportCache.FilterOption == 2)
                    {
                        // FilterOption 2 adds floor(sign * 3 / 4) to the mansion. Entry 2 in sign
                        // 5 and mansion 12 gives floor(3.75) = 3, so bLagan 15 and label
                        // "Case_Nx2-15". Sign 12 adds 9, so mansion 27 reaches 36.
                        bLagan = (byte)(planetRNak[filterIndex] + Convert.ToInt32(Math.Floor(vt_PlaceSign[filterIndex] * 3 / 4f)));
                        givenGraph = "Case_Nx" + filterIndex + "-" + bLagan;
                    }
                    else if (GlobalState.ReportCache.FilterOption == 3)
                    {
                        // FilterOption 3 halves the sign at a remainder of 15 and numbers the
                        // halves in a row: bLagan = sign * 2 - 1 for the first half and sign * 2
                        // for the second, so sign 1 gives 1 and 2 and sign 12 gives 23 and 24.
                        int d2 = (CalculationHelpers.FloorRemainder(planetDeg[filterIndex], 30d) < 15) ? 1 : 2;
                        int nasq = (d2 == 2) ? 0 : 1;
                        bLagan = (byte)(vt_PlaceSign[filterIndex] * 2 - nasq);
                        d2 = bLagan % 2 == 0 ? 2 : 1;
                        // The name index floor(bLagan / 2 + 0.5) turns the half number back into
                        // its sign, and the parity gives the suffix. Sign 3 with remainder 20
                        // gives bLagan 6, which is even, and index floor(3.5) = 3, so "Gem-2".
                        // Remainder 5 gives bLagan 5, which is odd, and index floor(3.0) = 3, so
                        // "Gem-1".
                        var deg2 = signNamesShort[Convert.ToInt32(Math.Floor(bLagan / 2.0 + 0.5))] + "-" + d2;
                        givenGraph = "Rasi" + filterIndex + "Deg2-" + deg2;
                    }
                    else if (GlobalState.ReportCache.FilterOption == 4)
                    {
                        // FilterOption 4 works in thirds, split at remainders 10 and 20: bLagan =
                        // sign * 3 - 2, - 1 or - 0. Sign 2 with remainder 12 gives 6 - 1 = 5.
                        int d3 = (CalculationHelpers.FloorRemainder(planetDeg[filterIndex], 30d) < 10) ? 1 : ((CalculationHelpers.FloorRemainder(planetDeg[filterIndex], 30d) >= 10) && (CalculationHelpers.FloorRemainder(planetDeg[filterIndex], 30d) < 20)) ? 2 : 3;
                        int deg3p2 = (d3 == 3) ? 0 : (d3 == 2) ? 1 : 2;
                        bLagan = (byte)(vt_PlaceSign[filterIndex] * 3 - deg3p2);
                        d3 = bLagan % 3 == 0 ? 3 : bLagan % 3;
                        // The suffix is bLagan modulo 3, with 0 read as 3. The name index is
                        // Math.Round(bLagan / 3 + 0.4). bLagan 5 gives suffix 2 and Round(2.07) =
                        // 2, so "Tau-2". bLagan 6 gives suffix 3 and Round(2.4) = 2, so "Tau-3".
                        // bLagan 4 gives Round(1.73) = 2, so "Tau-1".
                        var deg3 = signNamesShort[Convert.ToInt32(Math.Round(bLagan / 3.0 + 0.4))] + "-" + d3;
                        givenGraph = "Rasi" + filterIndex + "Deg3-" + deg3;
                    }
                    else if (GlobalState.ReportCache.FilterOption == 5)
                    {
                        // FilterOption 5 only sets the label. bLagan stays 0, so the variable set
                        // is read at filter value 0.
                        givenGraph = "No Filter";
                    }


                    // CalculationOptions is a '#'-separated list of entries shaped "Name:flags",
                    // where flags is a comma list whose position 0 turns the entry on. Entries are
                    // handled in list order within each t pass.
                    string[] calcOption = dt.Rows[0]["CalculationOptions"].ToString().Split('#');

                    // f picks which chart's value is compared with table rows, and which gender
                    // label is shown. m picks the table half used for scoring. Both restart at f 0
                    // and m 1 for each rule and change only on a Match_FromTo entry, so that entry
                    // must come before the entries it should affect.
                    byte m = 1;
                    byte f = 0;
                    // Labels for the Graph text, indexed by f, not by t.
                    string[] genderName = { "Male", "Female" };


                    // t walks the range chosen from the Sex flags and is the last index into the
                    // variable set. Only t 2, or t equal to GlobalFunction.ActiveSet.Sex, runs the
                    // options. A range of 0 to 1 therefore runs one pass when Sex is 0 or 1.
                    for (byte t = resType_Male_Start; t <= resType_Male_End; t++)
                    {
                        if (t == 2 || t == GlobalFunction.ActiveSet.Sex)
                        {
                            for (var calI = 0; calI < calcOption.Length; calI++)
                            {
                                // CalVariable[0] is the option name and CalVariable[1] its flag
                                // list. An entry with a known name but no colon has no
                                // CalVariable[1], and the first flag read then throws into the
                                // catch.
                                string[] CalVariable = calcOption[calI].Split(':');


                                // Options are scored only for rules whose ResearchType is exactly
                                // "Match". Other rules still set the shared filter and chart-type
                                // state but add no rows.
                                if (dt.Rows[0]["ResearchType"].ToString() == "Match")
                                {
                                    // Match_FromTo flag 0 sets f 0 and m 1, and flag 1 sets f 1
                                    // and m 0. With neither set, the previous f and m stay for the
                                    // entries that follow.
                                    if (CalVariable[0] == "Match_FromTo")
                                    {
                                        if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                        {
                                            f = 0;
                                            m = 1;
                                        }
                                        else if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[1])))
                                        {
                                            f = 1;
                                            m = 0;
                                        }
                                    }
                                    else
                                    {
                                        if (CalVariable[0] == "Varan")
                                        {
                                            // Row labels for Varan rows 1 to 4. Matching and
                                            // scoring here set the pattern that every later
                                            // single-value option follows.
                                            string[] varaVipKshShoNm = { "Vip", "Ksh", "Vai", "Sho" };

                                            // Flag 0 of the entry switches the option on. The
                                            // single-value options read no further flags.
                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                // Weight tables come from the variable set, indexed
                                                // in turn by rule position, filter entry, filter
                                                // value bLagan, chart-type slot and gender t. The
                                                // set must have been built with entries for every
                                                // combination these loops reach.
                                                var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                // With f 0, slot 0 holds chart 1's value and slot 1
                                                // holds chart 2's. With f 1 they swap. Every
                                                // single-value option below fills its slots the same
                                                // way.
                                                if (f == 0)
                                                {
                                                    // Varan's value for entry 2 is ((0-based sign + 1) %
                                                    // 4) + 1, which lies from 1 to 4. For example,
                                                    // 0-based sign 4 gives 5 % 4 + 1 = 2, and 0-based
                                                    // sign 11 gives 12 % 4 + 1 = 1.
                                                    filterArrayList[0] = (byte)(((sign1[2] + 1) % 4) + 1);
                                                    filterArrayList[1] = (byte)(((day_PlaceSign[2] + 1) % 4) + 1);
                                                }
                                                else
                                                {
                                                    filterArrayList[0] = (byte)(((day_PlaceSign[2] + 1) % 4) + 1);
                                                    filterArrayList[1] = (byte)(((sign1[2] + 1) % 4) + 1);
                                                }

                                                // For each row k, the diagonal cell [0][f][k][k] is
                                                // compared with slot 0. A hit adds cell
                                                // [0][m][k][slot 1] times cell [0][m][k][0]. If the
                                                // diagonal repeats a value, more than one row can
                                                // hit, and each hit becomes its own result row.
                                                for (int varnaIndex = 0; varnaIndex < 4; varnaIndex++)
                                                {
                                                    if (matchVariables.Match_Varan[0][f][varnaIndex + 1][varnaIndex + 1] == filterArrayList[0])
                                                    {
                                                        retMessage = "Varan - " + genderName[f] + " - " + varaVipKshShoNm[varnaIndex];
                                                        // Worked example: with slot 1 = 3, cell [0][m][k][3]
                                                        // = 2 and cell [0][m][k][0] = 1.5, the row's Total
                                                        // is 3 and GrandTotal grows by 3.
                                                        percentScore += matchVariables.Match_Varan[0][m][varnaIndex + 1][filterArrayList[1]] * matchVariables.Match_Varan[0][m][varnaIndex + 1][0];
                                                        GrandTotal = GrandTotal + percentScore;
                                                        // Each hit becomes one row. SNo comes from the
                                                        // shared counter, Filter from givenGraph, Chart from
                                                        // the chart-type name, Graph from the option, gender
                                                        // and row label, Value from slot 1, and Total from
                                                        // the product.
                                                        DataRow dr = matchedArrayValues.NewRow();
                                                        dr["SNo"] = slNo++;
                                                        dr["Filter"] = givenGraph;
                                                        // MapSignCodeToIndex must return an index within the
                                                        // 24 names kept from the resource list. An index
                                                        // outside that range throws into the catch.
                                                        dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                        dr["Graph"] = retMessage;
                                                        // Value and Total pass through a two-decimal string
                                                        // before conversion to Single. The Total column is
                                                        // therefore rounded, while GrandTotal keeps the
                                                        // unrounded product.
                                                        dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", filterArrayList[1]));
                                                        dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                        matchedArrayValues.Rows.Add(dr);
                                                        percentScore = 0;
                                                    }
                                                }
                                            }
                                        }


                                        if (CalVariable[0] == "Vashya")
                                        {
                                            // Labels for Vashya rows 1 to 5. Matching and scoring
                                            // follow the Varan pattern.
                                            string[] varaVipKshShoNm = { "Cha", "Man", "Jal", "Van", "Kee" };

                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                // vaVa has one entry per 0-based sign, 12 in all.
                                                // sign1 and day_PlaceSign index it directly, and the
                                                // value read is used as a row key without change.
                                                byte[] vaVa = new byte[] { 1, 1, 2, 3, 4, 2, 2, 5, 2, 3, 2, 3 };
                                                if (f == 0)
                                                {
                                                    filterArrayList[0] = vaVa[sign1[2]];
                                                    filterArrayList[1] = vaVa[day_PlaceSign[2]];
                                                }
                                                else
                                                {
                                                    filterArrayList[0] = vaVa[day_PlaceSign[2]];
                                                    filterArrayList[1] = vaVa[sign1[2]];
                                                }
                                                var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                for (int vasI = 0; vasI < 5; vasI++)
                                                {
                                                    if (matchVariables.Match_Vashya[0][f][vasI + 1][vasI + 1] == filterArrayList[0])
                                                    {
                                                        retMessage = "Vashya - " + genderName[f] + " - " + varaVipKshShoNm[vasI];
                                                        percentScore += matchVariables.Match_Vashya[0][m][vasI + 1][filterArrayList[1]] * matchVariables.Match_Vashya[0][m][vasI + 1][0];
                                                        GrandTotal = GrandTotal + percentScore;
                                                        DataRow dr = matchedArrayValues.NewRow();
                                                        dr["SNo"] = slNo++;
                                                        dr["Filter"] = givenGraph;
                                                        dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                        dr["Graph"] = retMessage;
                                                        dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", filterArrayList[1]));
                                                        dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                        matchedArrayValues.Rows.Add(dr);
                                                        percentScore = 0;
                                                    }
                                                }
                                            }
                                        }



                                        if (CalVariable[0] == "Tara")
                                        {
                                            // Labels for the nine Tara rows; matching and scoring
                                            // follow the Varan pattern.
                                            string[] varaVipKshShoNm = { "Janm", "Samp", "Vipa", "Kshe", "Prat", "Saad", "Vadh", "Mitr", "Atim" };

                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                if (f == 0)
                                                {
                                                    // Both mansions are made 0-based. The two slots come
                                                    // from opposite differences of them, each passed to
                                                    // FloorRemainderFloat with 9 and then increased by
                                                    // 1. When f is 1 the slots swap, so slot 0 always
                                                    // holds the difference taken from the f side.
                                                    short[] taraz1 = { (short)(planetRNak[2] - 1), (short)(chart2Nakshatras[2] - 1) };
                                                    filterArrayList[0] = (byte)(CalculationHelpers.FloorRemainderFloat(taraz1[0] - taraz1[1], 9f) + 1f);
                                                    filterArrayList[1] = (byte)(CalculationHelpers.FloorRemainderFloat(taraz1[1] - taraz1[0], 9f) + 1f);
                                                }
                                                else
                                                {
                                                    short[] taraz1 = { (short)(planetRNak[2] - 1), (short)(chart2Nakshatras[2] - 1) };
                                                    filterArrayList[1] = (byte)(CalculationHelpers.FloorRemainderFloat(taraz1[0] - taraz1[1], 9f) + 1f);
                                                    filterArrayList[0] = (byte)(CalculationHelpers.FloorRemainderFloat(taraz1[1] - taraz1[0], 9f) + 1f);
                                                }
                                                var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;

                                                // Rows 1..9 are compared, one for each name in
                                                // the list.
                                                for (int taraIndex = 0; taraIndex < 9; taraIndex++)
                                                {
                                                    if (matchVariables.Match_Tara[0][f][taraIndex + 1][taraIndex + 1] == filterArrayList[0])
                                                    {
                                                        retMessage = "Tara - " + genderName[f] + " - " + varaVipKshShoNm[taraIndex];
                                                        percentScore += matchVariables.Match_Tara[0][m][taraIndex + 1][filterArrayList[1]] * matchVariables.Match_Tara[0][m][taraIndex + 1][0];
                                                        GrandTotal = GrandTotal + percentScore;
                                                        DataRow dr = matchedArrayValues.NewRow();
                                                        dr["SNo"] = slNo++;
                                                        dr["Filter"] = givenGraph;
                                                        dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                        dr["Graph"] = retMessage;
                                                        dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", filterArrayList[1]));
                                                        dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                        matchedArrayValues.Rows.Add(dr);
                                                        percentScore = 0;
                                                    }
                                                }
                                            }
                                        }



                                        if (CalVariable[0] == "Yoni")
                                        {
                                            string[] varaVipKshShoNm = { "Ash", "Gaj", "Mes", "Sar", "Shw", "Mar", "Moo", "Gau", "Mah", "Vya", "Mri", "Van", "Nak", "Sim" };

                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                // yoniArray has one entry per 0-based mansion, 27 in
                                                // all. Adding 1 to the entry read gives the 1-based
                                                // key compared with rows 1 to 14.
                                                byte[] yoniArray = new byte[] { 0, 1, 2, 3, 3, 4, 5, 2, 5, 6, 6, 7, 8, 9, 8, 9, 10, 10, 4, 11, 12, 11, 13, 0, 13, 7, 1 };  //Yoni Set

                                                if (f == 0)
                                                {
                                                    // Mansion minus one indexes the array, so mansion 1
                                                    // reads entry 0 and mansion 27 reads entry 26.
                                                    filterArrayList[0] = (byte)(yoniArray[(planetRNak[2] - 1)] + 1);
                                                    filterArrayList[1] = (byte)(yoniArray[(chart2Nakshatras[2] - 1)] + 1);
                                                }
                                                else
                                                {
                                                    filterArrayList[0] = (byte)(yoniArray[(chart2Nakshatras[2] - 1)] + 1);
                                                    filterArrayList[1] = (byte)(yoniArray[(planetRNak[2] - 1)] + 1);
                                                }
                                                var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;

                                                // Fourteen rows are checked, one for each label in
                                                // the Yoni name list.
                                                for (int yoni = 0; yoni < 14; yoni++)
                                                {
                                                    if (matchVariables.Match_Yoni[0][f][yoni + 1][yoni + 1] == filterArrayList[0])
                                                    {
                                                        retMessage = "Yoni - " + genderName[f] + " - " + varaVipKshShoNm[yoni];
                                                        percentScore += matchVariables.Match_Yoni[0][m][yoni + 1][filterArrayList[1]] * matchVariables.Match_Yoni[0][m][yoni + 1][0];
                                                        GrandTotal = GrandTotal + percentScore;
                                                        DataRow dr = matchedArrayValues.NewRow();
                                                        dr["SNo"] = slNo++;
                                                        dr["Filter"] = givenGraph;
                                                        dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                        dr["Graph"] = retMessage;
                                                        dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", filterArrayList[1]));
                                                        dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                        matchedArrayValues.Rows.Add(dr);
                                                        percentScore = 0;
                                                    }
                                                }
                                            }
                                        }




                                        if (CalVariable[0] == "Maitri")
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                if (f == 0)
                                                {
                                                    // Maitri compares the results of Astronomy.RLord for
                                                    // the 1-based sign of entry 2 in each chart. The
                                                    // returned values serve directly as the slot 0 key
                                                    // and the slot 1 column.
                                                    filterArrayList[0] = Astronomy.RLord(vt_PlaceSign[2]);
                                                    filterArrayList[1] = Astronomy.RLord(chart2Signs[2]);
                                                }
                                                else
                                                {
                                                    filterArrayList[0] = Astronomy.RLord(chart2Signs[2]);
                                                    filterArrayList[1] = Astronomy.RLord(vt_PlaceSign[2]);
                                                }
                                                var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;

                                                for (int maitri = 0; maitri < 7; maitri++)
                                                {
                                                    if (matchVariables.Match_Maitri[0][f][maitri + 1][maitri + 1] == filterArrayList[0])
                                                    {
                                                        // The seven Maitri rows are labelled with
                                                        // planetNamesShort entries 1 to 7, not with a
                                                        // separate list.
                                                        retMessage = "Maitri - " + genderName[f] + " - " + planetNamesShort[maitri + 1];
                                                        percentScore += matchVariables.Match_Maitri[0][m][maitri + 1][filterArrayList[1]] * matchVariables.Match_Maitri[0][m][maitri + 1][0];
                                                        GrandTotal = GrandTotal + percentScore;
                                                        DataRow dr = matchedArrayValues.NewRow();
                                                        dr["SNo"] = slNo++;
                                                        dr["Filter"] = givenGraph;
                                                        dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                        dr["Graph"] = retMessage;
                                                        dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", filterArrayList[1]));
                                                        dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                        matchedArrayValues.Rows.Add(dr);
                                                        percentScore = 0;
                                                    }
                                                }
                                            }
                                        }


                                        if (CalVariable[0] == "Gana")
                                        {
                                            string[] retMessageGana = { "Dev", "Man", "Rak" };

                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                // ganaArray is indexed by 0-based mansion like
                                                // yoniArray, but its values are used without adding
                                                // 1. They are compared with rows 1 to 3.
                                                byte[] ganaArray = new byte[] { 1, 2, 3, 2, 1, 2, 1, 1, 3, 3, 2, 2, 1, 3, 1, 3, 1, 3, 3, 2, 2, 1, 3, 3, 2, 2, 1 };          //Gana Set

                                                if (f == 0)
                                                {
                                                    filterArrayList[0] = ganaArray[(planetRNak[2] - 1)];
                                                    filterArrayList[1] = ganaArray[(chart2Nakshatras[2] - 1)];
                                                }
                                                else
                                                {
                                                    filterArrayList[0] = ganaArray[(chart2Nakshatras[2] - 1)];
                                                    filterArrayList[1] = ganaArray[(planetRNak[2] - 1)];
                                                }
                                                var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;

                                                for (int gana = 0; gana < 3; gana++)
                                                {
                                                    if (matchVariables.Match_Gana[0][f][gana + 1][gana + 1] == filterArrayList[0])
                                                    {
                                                        retMessage = "Gana - " + genderName[f] + " - " + retMessageGana[gana];
                                                        percentScore += matchVariables.Match_Gana[0][m][gana + 1][filterArrayList[1]] * matchVariables.Match_Gana[0][m][gana + 1][0];
                                                        GrandTotal = GrandTotal + percentScore;
                                                        DataRow dr = matchedArrayValues.NewRow();
                                                        dr["SNo"] = slNo++;
                                                        dr["Filter"] = givenGraph;
                                                        dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                        dr["Graph"] = retMessage;
                                                        dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", filterArrayList[1]));
                                                        dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                        matchedArrayValues.Rows.Add(dr);
                                                        percentScore = 0;
                                                    }
                                                }
                                            }
                                        }


                                        if (CalVariable[0] == "Bhakoot")
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                if (f == 0)
                                                {
                                                    // Bhakoot uses the 1-based signs directly, so rows 1
                                                    // to 12 match sign numbers and slot 1 picks a column
                                                    // from 1 to 12. Its table is Match_Bhakut, and its
                                                    // labels come from signNamesShort.
                                                    filterArrayList[0] = vt_PlaceSign[2];
                                                    filterArrayList[1] = chart2Signs[2];
                                                }
                                                else
                                                {
                                                    filterArrayList[0] = chart2Signs[2];
                                                    filterArrayList[1] = vt_PlaceSign[2];
                                                }
                                                var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;

                                                for (int bhakoot = 0; bhakoot < 12; bhakoot++)
                                                {
                                                    if (matchVariables.Match_Bhakut[0][f][bhakoot + 1][bhakoot + 1] == filterArrayList[0])
                                                    {
                                                        retMessage = "Bhakoot - " + genderName[f] + " - " + signNamesShort[bhakoot + 1];
                                                        percentScore += matchVariables.Match_Bhakut[0][m][bhakoot + 1][filterArrayList[1]] * matchVariables.Match_Bhakut[0][m][bhakoot + 1][0];
                                                        GrandTotal = GrandTotal + percentScore;
                                                        DataRow dr = matchedArrayValues.NewRow();
                                                        dr["SNo"] = slNo++;
                                                        dr["Filter"] = givenGraph;
                                                        dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                        dr["Graph"] = retMessage;
                                                        dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", filterArrayList[1]));
                                                        dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                        matchedArrayValues.Rows.Add(dr);
                                                        percentScore = 0;
                                                    }
                                                }
                                            }
                                        }




                                        if (CalVariable[0] == "Nadi")
                                        {
                                            string[] retMessageNadi = { "Ady", "Mad", "Ant" };
                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                // nadiArray is indexed by 0-based mansion, and its
                                                // values are used unchanged against rows 1 to 3.
                                                byte[] nadiArray = new byte[] { 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3 };            //Nadi Set

                                                if (f == 0)
                                                {
                                                    filterArrayList[0] = nadiArray[planetRNak[2] - 1];
                                                    filterArrayList[1] = nadiArray[chart2Nakshatras[2] - 1];
                                                }
                                                else
                                                {
                                                    filterArrayList[0] = nadiArray[chart2Nakshatras[2] - 1];
                                                    filterArrayList[1] = nadiArray[planetRNak[2] - 1];
                                                }
                                                var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;

                                                for (int nadi = 0; nadi < 3; nadi++)
                                                {
                                                    if (matchVariables.Match_Nadi[0][f][nadi + 1][nadi + 1] == filterArrayList[0])
                                                    {
                                                        retMessage = "Nadi - " + genderName[f] + " - " + retMessageNadi[nadi];
                                                        percentScore += matchVariables.Match_Nadi[0][m][nadi + 1][filterArrayList[1]] * matchVariables.Match_Nadi[0][m][nadi + 1][0];
                                                        GrandTotal = GrandTotal + percentScore;
                                                        DataRow dr = matchedArrayValues.NewRow();
                                                        dr["SNo"] = slNo++;
                                                        dr["Filter"] = givenGraph;
                                                        dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                        dr["Graph"] = retMessage;
                                                        dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", filterArrayList[1]));
                                                        dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                        matchedArrayValues.Rows.Add(dr);
                                                        percentScore = 0;

                                                    }
                                                }
                                            }
                                        }


                                        // Match_InHouse entries score planets by relative house.
                                        // Position 0 of the flag list switches the entry on, and
                                        // positions 1 to 10 switch on entries 0 to 9.
                                        if (CalVariable[0].StartsWith("Match_InHouse"))
                                        {
                                            // Positions 1 to 10 are read later, so a flag list
                                            // shorter than eleven items throws when an enabled
                                            // pass reaches the missing position.
                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                // House labels: index 0 is "All" for the _All pass,
                                                // and indexes 1 to 12 name houses H1 to H12.
                                                var raasiNmbr = new[] { "All", "H1", "H2", "H3", "H4", "H5", "H6", "H7", "H8", "H9", "H10", "H11", "H12" };

                                                int p = 0, h = 0, c2 = 0, c1 = 0;
                                                // The entry name sets the loop bounds. _All runs one
                                                // pass with planet 0 and house slot 0 and scores
                                                // every enabled entry. Each named variant fixes one
                                                // planet p and scans houses 1 to 12. A name with
                                                // this prefix that matches none of them leaves all
                                                // bounds at 0, so no loop runs.
                                                if (CalVariable[0] == "Match_InHouse_All")
                                                {
                                                    p = 0; h = 1; c2 = 0; c1 = 1;
                                                }
                                                else if (CalVariable[0] == "Match_InHouse_Asc")
                                                {
                                                    p = 0; h = 1; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InHouse_Sun")
                                                {
                                                    p = 1; h = 2; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InHouse_Mon")
                                                {
                                                    p = 2; h = 3; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InHouse_Mar")
                                                {
                                                    p = 3; h = 4; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InHouse_Mer")
                                                {
                                                    p = 4; h = 5; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InHouse_Jup")
                                                {
                                                    p = 5; h = 6; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InHouse_Ven")
                                                {
                                                    p = 6; h = 7; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InHouse_Sat")
                                                {
                                                    p = 7; h = 8; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InHouse_Rah")
                                                {
                                                    p = 8; h = 9; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InHouse_Ket")
                                                {
                                                    p = 9; h = 10; c2 = 1; c1 = 13;
                                                }

                                                percentScore = 0;

                                                // planetFl runs from p up to but not including h, so
                                                // a named variant has exactly one planet. houseFl
                                                // runs from c2 up to but not including c1.
                                                for (int planetFl = p; planetFl < h; planetFl++)
                                                {
                                                    for (int houseFl = c2; houseFl < c1; houseFl++)
                                                    {
                                                        if (CalVariable[0] == "Match_InHouse_All")
                                                        {
                                                            for (int planetSl = 0; planetSl < 10; planetSl++)
                                                            {
                                                                // Position planetSl + 1 enables entry planetSl:
                                                                // position 1 stands for Asc (entry 0) and position
                                                                // 10 for Ket (entry 9).
                                                                if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                {
                                                                    retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[houseFl] + "-" + planetNamesShort[planetSl];
                                                                    byte LSNo;
                                                                    // Under _All no house test is made. The column is
                                                                    // the opposite chart's relative house for the entry:
                                                                    // fLagan when f is 0, vLagan when f is 1.
                                                                    if (f == 0)
                                                                        LSNo = fLagan[planetSl];
                                                                    else
                                                                        LSNo = vLagan[planetSl];
                                                                    var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                    // The weight is cell [0] of the same row. With no
                                                                    // f-side check, every enabled entry adds a row, even
                                                                    // when the product is 0.
                                                                    percentScore += matchVariables.Match_PlanetInHouse[0][m][planetFl][houseFl][planetSl][LSNo] * matchVariables.Match_PlanetInHouse[0][m][planetFl][houseFl][planetSl][0];
                                                                    GrandTotal = GrandTotal + percentScore;
                                                                    DataRow dr = matchedArrayValues.NewRow();
                                                                    dr["SNo"] = slNo++;
                                                                    dr["Filter"] = givenGraph;
                                                                    dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                    dr["Graph"] = retMessage;
                                                                    // Value shows LSNo, the opposite chart's relative
                                                                    // house, not the score.
                                                                    dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", LSNo));
                                                                    dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                    matchedArrayValues.Rows.Add(dr);
                                                                    percentScore = 0;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (f == 0)
                                                            {
                                                                // With f 0, the fixed planet's chart 1 house must
                                                                // equal the current house, so at most one of the
                                                                // twelve passes goes on.
                                                                if (vLagan[planetFl] == houseFl)
                                                                {
                                                                    for (int planetSl = 0; planetSl < 10; planetSl++)
                                                                    {
                                                                        if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                        {
                                                                            retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[houseFl] + "-" + planetNamesShort[planetSl];
                                                                            var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                            // Cell [0] of the f-side row must equal the house
                                                                            // number for the entry to score. The m-side cell at
                                                                            // the same last index 0 then serves as the weight.
                                                                            if (houseFl == matchVariables.Match_PlanetInHouse[0][f][planetFl][houseFl][planetSl][0])
                                                                            {
                                                                                // Example: Sun (p 1) in chart 1 house 4, entry 2
                                                                                // enabled, f-side cell [0] equal to 4, and fLagan[2]
                                                                                // = 7. The row scores cell [0][m][1][4][2][7] times
                                                                                // cell [0][m][1][4][2][0].
                                                                                percentScore += matchVariables.Match_PlanetInHouse[0][m][planetFl][houseFl][planetSl][fLagan[planetSl]] * matchVariables.Match_PlanetInHouse[0][m][planetFl][houseFl][planetSl][0];
                                                                                GrandTotal = GrandTotal + percentScore;
                                                                                DataRow dr = matchedArrayValues.NewRow();
                                                                                dr["SNo"] = slNo++;
                                                                                dr["Filter"] = givenGraph;
                                                                                dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                                dr["Graph"] = retMessage;
                                                                                dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", fLagan[planetSl]));
                                                                                dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                                matchedArrayValues.Rows.Add(dr);
                                                                                percentScore = 0;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Mirror of the f 0 branch: chart 2's fLagan picks
                                                                // the pass, and chart 1's vLagan gives the column
                                                                // and Value.
                                                                if (fLagan[planetFl] == houseFl)
                                                                {
                                                                    for (int planetSl = 0; planetSl < 10; planetSl++)
                                                                    {
                                                                        if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                        {
                                                                            retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[houseFl] + "-" + planetNamesShort[planetSl];
                                                                            var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                            if (houseFl == matchVariables.Match_PlanetInHouse[0][f][planetFl][houseFl][planetSl][0])
                                                                            {
                                                                                percentScore += matchVariables.Match_PlanetInHouse[0][m][planetFl][houseFl][planetSl][vLagan[planetSl]] * matchVariables.Match_PlanetInHouse[0][m][planetFl][houseFl][planetSl][0];
                                                                                GrandTotal = GrandTotal + percentScore;
                                                                                DataRow dr = matchedArrayValues.NewRow();
                                                                                dr["SNo"] = slNo++;
                                                                                dr["Filter"] = givenGraph;
                                                                                dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                                dr["Graph"] = retMessage;
                                                                                dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", vLagan[planetSl]));
                                                                                dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                                matchedArrayValues.Rows.Add(dr);
                                                                                percentScore = 0;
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


                                        // This has the same structure as Match_InHouse, but with
                                        // 1-based signs (vt_PlaceSign/chart2Signs) in place of relative
                                        // houses.
                                        if (CalVariable[0].StartsWith("Match_InSign"))
                                        {
                                            // Position 0 switches the entry on. Positions 1 to 10
                                            // enable entries 0 to 9, and names outside the list
                                            // below leave all bounds at 0.
                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                int p = 0, s = 0, c2 = 0, c1 = 0;
                                                var raasiNmbr = new[] { "All", "Ari", "Tau", "Gem", "Can", "Leo", "Vir", "Lib", "Sco", "Sag", "Cap", "Aqu", "Pis" };
                                                // Named variants scan signs 1 to 12 for one fixed
                                                // planet. _All runs a single pass with sign slot 0.
                                                if (CalVariable[0] == "Match_InSign_All")
                                                {
                                                    p = 0; s = 1; c2 = 0; c1 = 1;
                                                }
                                                else if (CalVariable[0] == "Match_InSign_Asc")
                                                {
                                                    p = 0; s = 1; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InSign_Sun")
                                                {
                                                    p = 1; s = 2; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InSign_Mon")
                                                {
                                                    p = 2; s = 3; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InSign_Mar")
                                                {
                                                    p = 3; s = 4; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InSign_Mer")
                                                {
                                                    p = 4; s = 5; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InSign_Jup")
                                                {
                                                    p = 5; s = 6; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InSign_Ven")
                                                {
                                                    p = 6; s = 7; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InSign_Sat")
                                                {
                                                    p = 7; s = 8; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InSign_Rah")
                                                {
                                                    p = 8; s = 9; c2 = 1; c1 = 13;
                                                }
                                                else if (CalVariable[0] == "Match_InSign_Ket")
                                                {
                                                    p = 9; s = 10; c2 = 1; c1 = 13;
                                                }

                                                percentScore = 0;

                                                for (int planetFl = p; planetFl < s; planetFl++)
                                                {
                                                    for (int RaasiFl = c2; RaasiFl < c1; RaasiFl++)
                                                    {
                                                        if (CalVariable[0] == "Match_InSign_All")
                                                        {
                                                            for (int planetSl = 0; planetSl < 10; planetSl++)
                                                            {
                                                                if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                {
                                                                    retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[RaasiFl] + "-" + planetNamesShort[planetSl];
                                                                    byte sign;
                                                                    // Under _All the column is the opposite chart's
                                                                    // 1-based sign: chart2Signs when f is 0,
                                                                    // vt_PlaceSign when f is 1. The tables therefore
                                                                    // need columns up to 12.
                                                                    if (f == 0)
                                                                        sign = chart2Signs[planetSl];
                                                                    else
                                                                        sign = vt_PlaceSign[planetSl];
                                                                    var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                    percentScore += matchVariables.Match_PlanetInSign[0][m][planetFl][RaasiFl][planetSl][sign] * matchVariables.Match_PlanetInSign[0][m][planetFl][RaasiFl][planetSl][0];
                                                                    GrandTotal = GrandTotal + percentScore;
                                                                    DataRow dr = matchedArrayValues.NewRow();
                                                                    dr["SNo"] = slNo++;
                                                                    dr["Filter"] = givenGraph;
                                                                    dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                    dr["Graph"] = retMessage;
                                                                    dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", sign));
                                                                    dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                    matchedArrayValues.Rows.Add(dr);
                                                                    percentScore = 0;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (f == 0)
                                                            {
                                                                // The fixed planet's chart 1 sign must equal the
                                                                // pass's sign, and the f-side cell [0] must equal it
                                                                // too. Only then does chart 2's sign for each
                                                                // enabled entry pick the column.
                                                                if (vt_PlaceSign[planetFl] == RaasiFl)
                                                                {
                                                                    for (int planetSl = 0; planetSl < 10; planetSl++)
                                                                    {
                                                                        if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                        {
                                                                            retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[RaasiFl] + "-" + planetNamesShort[planetSl];
                                                                            var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                            if (RaasiFl == matchVariables.Match_PlanetInSign[0][f][planetFl][RaasiFl][planetSl][0])
                                                                            {
                                                                                percentScore += matchVariables.Match_PlanetInSign[0][m][planetFl][RaasiFl][planetSl][chart2Signs[planetSl]] * matchVariables.Match_PlanetInSign[0][m][planetFl][RaasiFl][planetSl][0];
                                                                                GrandTotal = GrandTotal + percentScore;
                                                                                DataRow dr = matchedArrayValues.NewRow();
                                                                                dr["SNo"] = slNo++;
                                                                                dr["Filter"] = givenGraph;
                                                                                dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                                dr["Graph"] = retMessage;
                                                                                dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", chart2Signs[planetSl]));
                                                                                dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                                matchedArrayValues.Rows.Add(dr);
                                                                                percentScore = 0;
                                                                            }
                                                                        }
                                                                    }

                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Mirror for f 1: chart 2's sign picks the pass, and
                                                                // chart 1's sign gives the column and Value.
                                                                if (chart2Signs[planetFl] == RaasiFl)
                                                                {
                                                                    for (int planetSl = 0; planetSl < 10; planetSl++)
                                                                    {
                                                                        if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                        {
                                                                            retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[RaasiFl] + "-" + planetNamesShort[planetSl];
                                                                            var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                            if (RaasiFl == matchVariables.Match_PlanetInSign[0][f][planetFl][RaasiFl][planetSl][0])
                                                                            {
                                                                                percentScore += matchVariables.Match_PlanetInSign[0][m][planetFl][RaasiFl][planetSl][vt_PlaceSign[planetSl]] * matchVariables.Match_PlanetInSign[0][m][planetFl][RaasiFl][planetSl][0];
                                                                                GrandTotal = GrandTotal + percentScore;
                                                                                DataRow dr = matchedArrayValues.NewRow();
                                                                                dr["SNo"] = slNo++;
                                                                                dr["Filter"] = givenGraph;
                                                                                dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                                dr["Graph"] = retMessage;
                                                                                dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", vt_PlaceSign[planetSl]));
                                                                                dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                                matchedArrayValues.Rows.Add(dr);
                                                                                percentScore = 0;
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


                                        // Entries named Match_InNak36 also start with
                                        // "Match_InNak", so they enter this block too. None of the
                                        // names below equals them, so p, s, c2 and c1 stay 0 and
                                        // no row is added here. Only percentScore is cleared
                                        // before the Match_InNak36 block handles them.
                                        if (CalVariable[0].StartsWith("Match_InNak"))
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                int p = 0, s = 0, c2 = 0, c1 = 0;

                                                // Index 0 is "All" and indexes 1 to 27 take mansion
                                                // names 0 to 26, so a 1-based mansion number indexes
                                                // this array directly.
                                                var raasiNmbr = new[] {"All", 
                                                astrNakshatraNm3[0], astrNakshatraNm3[1], astrNakshatraNm3[2], astrNakshatraNm3[3], astrNakshatraNm3[4], 
                                                astrNakshatraNm3[5], astrNakshatraNm3[6],  astrNakshatraNm3[7],  astrNakshatraNm3[8],  astrNakshatraNm3[9],
                                                astrNakshatraNm3[10],  astrNakshatraNm3[11],astrNakshatraNm3[12],  astrNakshatraNm3[13],astrNakshatraNm3[14],
                                                astrNakshatraNm3[15],  astrNakshatraNm3[16],astrNakshatraNm3[17],  astrNakshatraNm3[18],astrNakshatraNm3[19], 
                                                astrNakshatraNm3[20],  astrNakshatraNm3[21],astrNakshatraNm3[22],  astrNakshatraNm3[23],astrNakshatraNm3[24], 
                                                astrNakshatraNm3[25],  astrNakshatraNm3[26]
                                            };

                                                // Named variants scan mansions 1 to 27 (c1 is 28)
                                                // for one planet. _All runs a single pass with slot
                                                // 0.
                                                if (CalVariable[0] == "Match_InNak_All")
                                                {
                                                    p = 0; s = 1; c2 = 0; c1 = 1;
                                                }
                                                else if (CalVariable[0] == "Match_InNak_Asc")
                                                {
                                                    p = 0; s = 1; c2 = 1; c1 = 28;
                                                }
                                                else if (CalVariable[0] == "Match_InNak_Sun")
                                                {
                                                    p = 1; s = 2; c2 = 1; c1 = 28;
                                                }
                                                else if (CalVariable[0] == "Match_InNak_Mon")
                                                {
                                                    p = 2; s = 3; c2 = 1; c1 = 28;
                                                }
                                                else if (CalVariable[0] == "Match_InNak_Mar")
                                                {
                                                    p = 3; s = 4; c2 = 1; c1 = 28;
                                                }
                                                else if (CalVariable[0] == "Match_InNak_Mer")
                                                {
                                                    p = 4; s = 5; c2 = 1; c1 = 28;
                                                }
                                                else if (CalVariable[0] == "Match_InNak_Jup")
                                                {
                                                    p = 5; s = 6; c2 = 1; c1 = 28;
                                                }
                                                else if (CalVariable[0] == "Match_InNak_Ven")
                                                {
                                                    p = 6; s = 7; c2 = 1; c1 = 28;
                                                }
                                                else if (CalVariable[0] == "Match_InNak_Sat")
                                                {
                                                    p = 7; s = 8; c2 = 1; c1 = 28;
                                                }
                                                else if (CalVariable[0] == "Match_InNak_Rah")
                                                {
                                                    p = 8; s = 9; c2 = 1; c1 = 28;
                                                }
                                                else if (CalVariable[0] == "Match_InNak_Ket")
                                                {
                                                    p = 9; s = 10; c2 = 1; c1 = 28;
                                                }


                                                percentScore = 0;

                                                for (int planetFl = p; planetFl < s; planetFl++)
                                                {
                                                    for (int nakFl = c2; nakFl < c1; nakFl++)
                                                    {
                                                        if (CalVariable[0] == "Match_InNak_All")
                                                        {
                                                            for (int planetSl = 0; planetSl < 10; planetSl++)
                                                            {
                                                                if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                {
                                                                    retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[nakFl] + "-" + planetNamesShort[planetSl];
                                                                    byte raasiNo;
                                                                    // Under "_All" the mansion is read from the opposite
                                                                    // chart to f: chart2Nakshatras when f is 0, planetRNak otherwise.
                                                                    if (f == 0)
                                                                        raasiNo = chart2Nakshatras[planetSl];
                                                                    else
                                                                        raasiNo = planetRNak[planetSl];
                                                                    var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                    percentScore += matchVariables.Match_PlanetInNak[0][m][planetFl][nakFl][planetSl][raasiNo] * matchVariables.Match_PlanetInNak[0][m][planetFl][nakFl][planetSl][0];
                                                                    GrandTotal = GrandTotal + percentScore;
                                                                    DataRow dr = matchedArrayValues.NewRow();
                                                                    dr["SNo"] = slNo++;
                                                                    dr["Filter"] = givenGraph;
                                                                    dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                    dr["Graph"] = retMessage;
                                                                    dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", raasiNo));
                                                                    dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                    matchedArrayValues.Rows.Add(dr);
                                                                    percentScore = 0;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (f == 0)
                                                            {
                                                                // With f 0, the fixed planet's chart 1 mansion picks
                                                                // the pass, and the f-side cell [0] must equal that
                                                                // mansion. Chart 2's mansion for each enabled entry
                                                                // then gives the column.
                                                                if (planetRNak[planetFl] == nakFl)
                                                                {
                                                                    for (int planetSl = 0; planetSl < 10; planetSl++)
                                                                    {
                                                                        if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                        {
                                                                            retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[nakFl] + "-" + planetNamesShort[planetSl];
                                                                            var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                            if (nakFl == matchVariables.Match_PlanetInNak[0][f][planetFl][nakFl][planetSl][0])
                                                                            {
                                                                                percentScore += matchVariables.Match_PlanetInNak[0][m][planetFl][nakFl][planetSl][chart2Nakshatras[planetSl]] * matchVariables.Match_PlanetInNak[0][m][planetFl][nakFl][planetSl][0];
                                                                                GrandTotal = GrandTotal + percentScore;
                                                                                DataRow dr = matchedArrayValues.NewRow();
                                                                                dr["SNo"] = slNo++;
                                                                                dr["Filter"] = givenGraph;
                                                                                dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                                dr["Graph"] = retMessage;
                                                                                dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", chart2Nakshatras[planetSl]));
                                                                                dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                                matchedArrayValues.Rows.Add(dr);
                                                                                percentScore = 0;
                                                                            }
                                                                        }
                                                                    }

                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Mirror for f 1: chart 2's mansion picks the pass,
                                                                // and chart 1's mansion gives the column and Value.
                                                                if (chart2Nakshatras[planetFl] == nakFl)
                                                                {
                                                                    for (int planetSl = 0; planetSl < 10; planetSl++)
                                                                    {
                                                                        if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                        {
                                                                            retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[nakFl] + "-" + planetNamesShort[planetSl];
                                                                            var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                            if (nakFl == matchVariables.Match_PlanetInNak[0][f][planetFl][nakFl][planetSl][0])
                                                                            {
                                                                                percentScore += matchVariables.Match_PlanetInNak[0][m][planetFl][nakFl][planetSl][planetRNak[planetSl]] * matchVariables.Match_PlanetInNak[0][m][planetFl][nakFl][planetSl][0];
                                                                                GrandTotal = GrandTotal + percentScore;
                                                                                DataRow dr = matchedArrayValues.NewRow();
                                                                                dr["SNo"] = slNo++;
                                                                                dr["Filter"] = givenGraph;
                                                                                dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                                dr["Graph"] = retMessage;
                                                                                dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", planetRNak[planetSl]));
                                                                                dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                                matchedArrayValues.Rows.Add(dr);
                                                                                percentScore = 0;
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

                                        // Match_InNak36 uses a finer key: mansion plus floor(sign
                                        // * 3 / 4), the same formula as FilterOption 2. Keys are
                                        // scanned from 1 to 36 (c1 is 37).
                                        if (CalVariable[0].StartsWith("Match_InNak36"))
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[0])))
                                            {
                                                int p = 0, s = 0, c2 = 0, c1 = 0;

                                                // Labels come from BuildSignPairs, with index 0
                                                // overwritten by "All". The loop reads indexes 0 to
                                                // 36, so the array needs at least 37 entries.
                                                var raasiNmbr = CalculationHelpers.BuildSignPairs();
                                                raasiNmbr[0] = "All";

                                                if (CalVariable[0] == "Match_InNak36_All")
                                                {
                                                    p = 0; s = 1; c2 = 0; c1 = 1;
                                                }
                                                else if (CalVariable[0] == "Match_InNak36_Asc")
                                                {
                                                    p = 0; s = 1; c2 = 1; c1 = 37;
                                                }
                                                else if (CalVariable[0] == "Match_InNak36_Sun")
                                                {
                                                    p = 1; s = 2; c2 = 1; c1 = 37;
                                                }
                                                else if (CalVariable[0] == "Match_InNak36_Mon")
                                                {
                                                    p = 2; s = 3; c2 = 1; c1 = 37;
                                                }
                                                else if (CalVariable[0] == "Match_InNak36_Mar")
                                                {
                                                    p = 3; s = 4; c2 = 1; c1 = 37;
                                                }
                                                else if (CalVariable[0] == "Match_InNak36_Mer")
                                                {
                                                    p = 4; s = 5; c2 = 1; c1 = 37;
                                                }
                                                else if (CalVariable[0] == "Match_InNak36_Jup")
                                                {
                                                    p = 5; s = 6; c2 = 1; c1 = 37;
                                                }
                                                else if (CalVariable[0] == "Match_InNak36_Ven")
                                                {
                                                    p = 6; s = 7; c2 = 1; c1 = 37;
                                                }
                                                else if (CalVariable[0] == "Match_InNak36_Sat")
                                                {
                                                    p = 7; s = 8; c2 = 1; c1 = 37;
                                                }
                                                else if (CalVariable[0] == "Match_InNak36_Rah")
                                                {
                                                    p = 8; s = 9; c2 = 1; c1 = 37;
                                                }
                                                else if (CalVariable[0] == "Match_InNak36_Ket")
                                                {
                                                    p = 9; s = 10; c2 = 1; c1 = 37;
                                                }

                                                percentScore = 0;

                                                for (int planetFl = p; planetFl < s; planetFl++)
                                                {
                                                    for (int nakFl = c2; nakFl < c1; nakFl++)
                                                    {
                                                        if (CalVariable[0] == "Match_InNak36_All")
                                                        {
                                                            for (int planetSl = 0; planetSl < 10; planetSl++)
                                                            {
                                                                if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                {
                                                                    retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[nakFl] + "-" + planetNamesShort[planetSl];
                                                                    byte raasiNo;
                                                                    // Example: a chart 2 entry in mansion 10 and sign 4
                                                                    // gives 10 + floor(12 / 4) = 13, and mansion 27 in
                                                                    // sign 12 gives 27 + 9 = 36. Under _All this key is
                                                                    // used as the column without any match test.
                                                                    if (f == 0)
                                                                        raasiNo = (byte)(chart2Nakshatras[planetSl] + Convert.ToInt32(Math.Floor(chart2Signs[planetSl] * 3 / 4f)));
                                                                    else
                                                                        raasiNo = (byte)(planetRNak[planetSl] + Convert.ToInt32(Math.Floor(vt_PlaceSign[planetSl] * 3 / 4f)));
                                                                    var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                    percentScore += matchVariables.Match_PlanetInNak36[0][m][planetFl][nakFl][planetSl][raasiNo] * matchVariables.Match_PlanetInNak36[0][m][planetFl][nakFl][planetSl][0];
                                                                    GrandTotal = GrandTotal + percentScore;
                                                                    DataRow dr = matchedArrayValues.NewRow();
                                                                    dr["SNo"] = slNo++;
                                                                    dr["Filter"] = givenGraph;
                                                                    dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                    dr["Graph"] = retMessage;
                                                                    dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", raasiNo));
                                                                    dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                    matchedArrayValues.Rows.Add(dr);
                                                                    percentScore = 0;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (f == 0)
                                                            {
                                                                // Slot 0 is the fixed planet's chart 1 key. The pass
                                                                // goes on only when it equals the current key
                                                                // number.
                                                                filterArrayList[0] = (byte)(planetRNak[planetFl] + Convert.ToInt32(Math.Floor(vt_PlaceSign[planetFl] * 3 / 4f)));
                                                                if (filterArrayList[0] == nakFl)
                                                                {
                                                                    for (int planetSl = 0; planetSl < 10; planetSl++)
                                                                    {
                                                                        if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                        {
                                                                            retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[nakFl] + "-" + planetNamesShort[planetSl];
                                                                            var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                            if (nakFl == matchVariables.Match_PlanetInNak36[0][f][planetFl][nakFl][planetSl][0])
                                                                            {
                                                                                // Slot 1 is computed for each enabled entry from
                                                                                // chart 2. The column therefore changes with
                                                                                // planetSl, while slot 0 stays the fixed planet's
                                                                                // key.
                                                                                filterArrayList[1] = (byte)(chart2Nakshatras[planetSl] + Convert.ToInt32(Math.Floor(chart2Signs[planetSl] * 3 / 4f)));
                                                                                percentScore += matchVariables.Match_PlanetInNak36[0][m][planetFl][nakFl][planetSl][filterArrayList[1]] * matchVariables.Match_PlanetInNak36[0][m][planetFl][nakFl][planetSl][0];
                                                                                GrandTotal = GrandTotal + percentScore;
                                                                                DataRow dr = matchedArrayValues.NewRow();
                                                                                dr["SNo"] = slNo++;
                                                                                dr["Filter"] = givenGraph;
                                                                                dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                                dr["Graph"] = retMessage;
                                                                                dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", filterArrayList[1]));
                                                                                dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                                matchedArrayValues.Rows.Add(dr);
                                                                                percentScore = 0;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Mirror for f 1: chart 2 supplies the key that
                                                                // picks the pass, and chart 1 supplies the column.
                                                                filterArrayList[0] = (byte)(chart2Nakshatras[planetFl] + Convert.ToInt32(Math.Floor(chart2Signs[planetFl] * 3 / 4f)));
                                                                if (filterArrayList[0] == nakFl)
                                                                {
                                                                    for (int planetSl = 0; planetSl < 10; planetSl++)
                                                                    {
                                                                        if (Convert.ToBoolean(Convert.ToByte(CalVariable[1].Split(',')[planetSl + 1])))
                                                                        {
                                                                            retMessage = CalVariable[0] + " - " + genderName[f] + " - " + raasiNmbr[nakFl] + "-" + planetNamesShort[planetSl];
                                                                            var matchVariables = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[ruleI][filterIndex][bLagan][filterType][t]._MatchVariablesForResearch;
                                                                            if (nakFl == matchVariables.Match_PlanetInNak36[0][f][planetFl][nakFl][planetSl][0])
                                                                            {
                                                                                filterArrayList[1] = (byte)(planetRNak[planetSl] + Convert.ToInt32(Math.Floor(vt_PlaceSign[planetSl] * 3 / 4f)));
                                                                                percentScore += matchVariables.Match_PlanetInNak36[0][m][planetFl][nakFl][planetSl][filterArrayList[1]] * matchVariables.Match_PlanetInNak36[0][m][planetFl][nakFl][planetSl][0];
                                                                                GrandTotal = GrandTotal + percentScore;
                                                                                DataRow dr = matchedArrayValues.NewRow();
                                                                                dr["SNo"] = slNo++;
                                                                                dr["Filter"] = givenGraph;
                                                                                dr["Chart"] = astrChartTypeNm[chartBuilder.MapSignCodeToIndex(topMostCharttype)];
                                                                                dr["Graph"] = retMessage;
                                                                                dr["Value"] = Convert.ToSingle(String.Format("{0:f2}", filterArrayList[1]));
                                                                                dr["Total"] = Convert.ToSingle(String.Format("{0:f2}", percentScore));
                                                                                matchedArrayValues.Rows.Add(dr);
                                                                                percentScore = 0;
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
                }

                // Restores the chart type saved before the rule loop. This runs only when every
                // rule completes, because an exception jumps past it to the catch.
                GlobalState.SqlCache.ChartTypeToken = savedChartType;
            }
            catch (Exception)
            {
            }
            // The same table instance is returned on both paths. Rows appear in the order they
            // were added, which matches SNo.
            return matchedArrayValues;
        }
    }
}

/*
 * Builds per-subgroup frequency tables of planet-to-planet house and sign distances from a set of
 * stored charts, and shows a saved research rule's result table. ChartCalculation walks every row
 * of GlobalState.SqlCache.ChartTable and rebuilds each record's chart through LeoChart.ShowChart.
 * It stores each row's signs and house lords, then increments HouseCounts and SignCounts, and
 * clears CalculationPending only when all rows finish. The row-indexed ChartSigns and HouseLords
 * arrays and the subgroup lists in SqlCache must already be sized and filled before it runs.
 * DisplaySavedDataTable switches the visible panels, looks up the rule's database name and binds a
 * freshly built research table to the asum grid.
 */
using System;


using System.Linq;


using System.Windows;

using System.Windows.Controls;







using System.Data;

using DallaRa;



namespace Horoscope

{
    /// <summary>

    /// Interaction logic for Research_Control.xaml

    /// </summary>

    public partial class Research_Control : UserControl

    {

        /// <summary>
        /// Any exception stops processing at the current row and is reported in a message box, not
        /// rethrown. Counts from earlier rows stay in place and CalculationPending keeps its old
        /// value.
        /// </summary>
        public void ChartCalculation()

        {

            try

            {

                byte[] bt = new byte[13];

                byte[] bt_Direction = new byte[13];

                byte[] chartptr = new byte[13];

                VarshPhal vBh = new VarshPhal();

                DallaRa.LeoChart Bh = new DallaRa.LeoChart();

                int j = 0;



                {

                    // Counters are rebuilt from zero on every call, one block per subgroup, shaped
                    // [8 first items][13: slot 0 totals, 1–12 a specific house or sign][9 second
                    // items][12 distances]. A subgroup number n is stored at index n - 1, so every
                    // number in SubGroupNumbers must lie between 1 and SubGroupCount.
                    for (j = 0; j < GlobalState.SqlCache.SubGroupCount; j++)

                    {

                        GlobalState.SqlCache.HouseCounts[j] = new int[8][][][];

                        GlobalState.SqlCache.SignCounts[j] = new int[8][][][];

                        for (int sg = 0; sg < 8; sg++)

                        {

                            GlobalState.SqlCache.HouseCounts[j][sg] = new int[13][][];

                            GlobalState.SqlCache.SignCounts[j][sg] = new int[13][][];

                            for (int oh = 0; oh < 13; oh++)

                            {

                                GlobalState.SqlCache.HouseCounts[j][sg][oh] = new int[9][];

                                GlobalState.SqlCache.SignCounts[j][sg][oh] = new int[9][];

                                for (int ds = 0; ds < 9; ds++)

                                {

                                    GlobalState.SqlCache.HouseCounts[j][sg][oh][ds] = new int[12];

                                    GlobalState.SqlCache.SignCounts[j][sg][oh][ds] = new int[12];

                                }

                            }

                        }

                    }



                    string SubDir = "";



                    for (int i = 0; i < GlobalState.SqlCache.ChartTable.Rows.Count; i++)

                    {

                        // SubDirDetail is a comma-separated record: field 0 is the sex byte, 1 the
                        // date, 2 the time, 6–8 latitude, longitude and zone, and 9 a
                        // time-correction code. Fields 3–5 are not read here. A row with fewer
                        // than ten fields throws and ends the whole run.
                        SubDir = GlobalState.SqlCache.ChartTable.Rows[i]["SubDirDetail"].ToString();

                        string[] detailParts = SubDir.Split(',');

                        SetClass recordSet = new SetClass();

                        DtType dt = new DtType();

                        dt.StrToDtType(detailParts[1]);

                        recordSet.DOB = dt;

                        TmType tmp = new TmType();



                        // An empty time field falls back to noon before parsing.
                        if (detailParts[2] == "")
                        {

                            detailParts[2] = "12:00:00";

                        }



                        tmp.StrToTmType(detailParts[2]);

                        recordSet.TOB = tmp;

                        LatLongType ltp = new LatLongType();

                        ltp.StrToLatLongType(detailParts[6]);

                        recordSet.Latitude = ltp;

                        ltp.StrToLatLongType(detailParts[7]);

                        recordSet.Longitude = ltp;

                        ltp.StrToLatLongType(detailParts[8]);

                        recordSet.Zone = ltp;

                        recordSet.TCorString = detailParts[9];

                        // Convert.ToChar requires field 9 to be exactly one character; that
                        // character is mapped to a list index and then to the correction value.
                        recordSet.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(recordSet.TCorString)));

                        // The record is published through GlobalFunction.ActiveSet only up to the
                        // ShowChart call and is reset to null right after it.
                        GlobalFunction.ActiveSet = null;

                        GlobalFunction.ActiveSet = recordSet;

                        GlobalFunction.ActiveSet.Sex = Convert.ToByte(detailParts[0]);

                        ChartDataBuilder degreeParser = new ChartDataBuilder();

                        GlobalFunction.ActiveSet.PlanetDegree = degreeParser.ParseDegreeValues(GlobalState.SqlCache.DegreeType, GlobalState.SqlCache.ChartTable.Rows[i]["PlanetDegree"].ToString(), GlobalState.SqlCache.ChartTable.Rows[i]["HelioDegree"].ToString());

                        // Rasi and Nakshatra indexes are truncated quotients: a degree of 75 gives
                        // 75 / 30 = 2.5 → 2 and 75 / 13.333 ≈ 5.6 → 5.
                        GlobalFunction.ActiveSet.Rasi = GlobalFunction.ActiveSet.PlanetDegree.Select(k => (byte)(k / 30d)).ToArray();

                        GlobalFunction.ActiveSet.Nakshatra = GlobalFunction.ActiveSet.PlanetDegree.Select(k => (byte)(k / 13.33333333333)).ToArray();

                        bt = GlobalFunction.ActiveSet.Rasi;

                        byte[] Nak = GlobalFunction.ActiveSet.Nakshatra;



                        // ShowChart overwrites bt, bt_Direction and chartptr through its out
                        // parameters; bt then holds the signs that are copied into ChartSigns[i].
                        Bh.ShowChart(GlobalState.SqlCache.ChartType, out bt, out bt_Direction, out chartptr, ref vBh);

                        GlobalFunction.ActiveSet = null;



                        // A new array is stored, so the row's entry does not share the array
                        // returned by ShowChart.
                        GlobalState.SqlCache.ChartSigns[i] = bt.Select(k => k).ToArray();



                        int sum = 0;



                        byte[] gt_var = new byte[13];

                        GlobalState.SqlCache.HouseLords[i] = new byte[13];

                        // gt_var holds each item's house counted from item 0, whose own house is
                        // fixed at 1. For k = 1..12 the sign difference to item 0 is reduced into
                        // the twelve-house cycle.
                        gt_var[0] = 1;

                        for (int k = 1; k <= 12; k++)

                        {

                            gt_var[k] = (byte)CalculationHelpers.ModuloOneBased(GlobalState.SqlCache.ChartSigns[i][k] - GlobalState.SqlCache.ChartSigns[i][0], 12);

                            // House k's lord comes from the sign reached by stepping k - 1 signs
                            // on from item 0's sign, reduced by 12 and shifted up by one before
                            // RLord is called.
                            GlobalState.SqlCache.HouseLords[i][k] = Astronomy.RLord((byte)((CalculationHelpers.FloorRemainderFloat((float)(GlobalState.SqlCache.ChartSigns[i][0] + k - 1), 12)) + 1));

                        }



                        // Every pair l < m among items 1–8 is counted once; item 0 is left out of
                        // the house table. sum is the house distance from l to m minus one, so it
                        // indexes the 12-slot innermost array.
                        for (int l = 1; l < 8; l++)

                        {

                            for (int m = l + 1; m < 9; m++)

                            {

                                sum = (int)CalculationHelpers.ModuloOneBased(gt_var[m] - gt_var[l], 12) - 1;

                                for (int subGroupIndex = 0; subGroupIndex < GlobalState.SqlCache.SubGroupNumbers.Count; subGroupIndex++)

                                {

                                    // A row counts towards the subgroup whose number equals its
                                    // SubGroupNo. It is counted both in the slot for l's own house
                                    // and in slot 0, which totals over all houses of l.
                                    if (Convert.ToInt32(GlobalState.SqlCache.ChartTable.Rows[i]["SubGroupNo"]) == Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]))

                                    {

                                        GlobalState.SqlCache.HouseCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][gt_var[l]][m][sum] = GlobalState.SqlCache.HouseCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][gt_var[l]][m][sum] + 1;

                                        GlobalState.SqlCache.HouseCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][0][m][sum] = GlobalState.SqlCache.HouseCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][0][m][sum] + 1;

                                    }



                                    // An entry named "All" also collects every row whose
                                    // SubGroupNo appears anywhere in SubGroupNumbers, filed under
                                    // that entry's own number.
                                    if (GlobalState.SqlCache.SubGroupNames[subGroupIndex].ToString() == "All" && GlobalState.SqlCache.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.SqlCache.ChartTable.Rows[i]["SubGroupNo"])))

                                    {

                                        GlobalState.SqlCache.HouseCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][gt_var[l]][m][sum] = GlobalState.SqlCache.HouseCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][gt_var[l]][m][sum] + 1;

                                        GlobalState.SqlCache.HouseCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][0][m][sum] = GlobalState.SqlCache.HouseCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][0][m][sum] + 1;

                                    }

                                }

                            }

                        }

                        int sum27 = 0;

                        int tc = 0;

                        // The sign table pairs items 0–8, so unlike the house table it includes
                        // item 0. tc + 1 indexes the 13-slot dimension, which requires chart signs
                        // between 0 and 11. sum27 is the sign distance minus one.
                        for (int l = 0; l < 8; l++)

                        {

                            for (int m = l + 1; m < 9; m++)

                            {
                                tc = GlobalState.SqlCache.ChartSigns[i][l];

                                sum27 = (int)CalculationHelpers.ModuloOneBased(GlobalState.SqlCache.ChartSigns[i][m] - GlobalState.SqlCache.ChartSigns[i][l], 12) - 1;

                                for (int subGroupIndex = 0; subGroupIndex < GlobalState.SqlCache.SubGroupNumbers.Count; subGroupIndex++)

                                {

                                    // Same subgroup and "All" rules as the house table, with slot
                                    // 0 again summing over every sign of l.
                                    if (Convert.ToInt32(GlobalState.SqlCache.ChartTable.Rows[i]["SubGroupNo"]) == Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]))

                                    {

                                        GlobalState.SqlCache.SignCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][tc + 1][m][sum27] = GlobalState.SqlCache.SignCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][tc + 1][m][sum27] + 1;

                                        GlobalState.SqlCache.SignCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][0][m][sum27] = GlobalState.SqlCache.SignCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][0][m][sum27] + 1;

                                    }



                                    if (GlobalState.SqlCache.SubGroupNames[subGroupIndex].ToString() == "All" && GlobalState.SqlCache.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.SqlCache.ChartTable.Rows[i]["SubGroupNo"])))

                                    {

                                        GlobalState.SqlCache.SignCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][tc + 1][m][sum27] = GlobalState.SqlCache.SignCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][tc + 1][m][sum27] + 1;

                                        GlobalState.SqlCache.SignCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][0][m][sum27] = GlobalState.SqlCache.SignCounts[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[subGroupIndex]) - 1][l][0][m][sum27] + 1;

                                    }

                                }

                            }

                        }

                    }

                }



                // Reached only when every row has been processed without an exception.
                GlobalState.SqlCache.CalculationPending = false;

            }

            catch (Exception ex)

            {

                // The appended text labels the source of the error in the message box.
                MessageBox.Show(ex.Message + "GetChartArray()");

            }

        }



        /// <summary>
        /// Returns the DataBaseName of the first ResearchFormula row for the rule, or an empty
        /// string when the rule has no rows. The grid is filled in either case.
        /// </summary>
        public string DisplaySavedDataTable(string TableName)
        {

            // Only asul and asum are left visible; the other three panels are collapsed before the
            // grid is filled.
            asue.Visibility = System.Windows.Visibility.Collapsed;

            asuc.Visibility = System.Windows.Visibility.Collapsed;

            asul.Visibility = System.Windows.Visibility.Visible;

            asun.Visibility = System.Windows.Visibility.Collapsed;

            asum.Visibility = System.Windows.Visibility.Visible;



            // Single quotes in the rule name are doubled so the name stays inside the SQL string
            // literal; a null name is matched as empty.
            string tablename1 = "Select * from ResearchFormula where RuleName='" + (TableName ?? string.Empty).Replace("'", "''") + "' order by RuleNo";

            DataTable tablename = DallaRa.DBModule.GetDataTable(tablename1, "Research\\LeoResearch", false);

            string databasename = string.Empty;

            if (tablename.Rows.Count > 0)

            {

                databasename = tablename.Rows[0]["DataBaseName"].ToString();

            }

            ChartDataBuilder builder = new ChartDataBuilder();

            // The grid's rows come from BuildResearchTable, not from the ResearchFormula lookup
            // above, which only supplies the returned name.
            DataTable researchTable = builder.BuildResearchTable(TableName, "Research\\LeoResearch", false, "");

            asum.Height = Gridheight + 10;

            // Clearing ItemsSource first detaches the previous view before the new one is bound.
            asum.ItemsSource = null;

            asum.ItemsSource = researchTable.DefaultView;

            return databasename;

        }

    }

}

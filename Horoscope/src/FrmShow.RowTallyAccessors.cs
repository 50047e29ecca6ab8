/*
 * Keeps per-subgroup count tables for the FrmShow control, with the methods that fill them and
 * read them back. Each Tally method takes one record's position bytes and its row index into
 * GlobalState.SqlCache.Records. It finds every subgroup the record belongs to: its own SubGroupNo,
 * plus any subgroup named All when that number is listed. It then adds one to a column of that
 * subgroup's Tallies row, with the column chosen by the method and by Owner.optSub. The
 * row-returning methods map one subgroup's Tallies row through a per-element calculation object,
 * some pass it through ArrayHelpers, and they copy the result to a new array; the ForEach methods
 * hand each input value and its index to a callback bound to a group.
 */
using Horoscope;
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Shell;
using DallaRa;


namespace Horoscope {
    public partial class FrmShow : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        private sealed partial class Accessors
        {
            // Fields that the pieces use and that no piece declares.
            internal double[][] Tallies;
            /// <summary>
            /// Tallies holds one row of counts per subgroup, indexed by subgroup number minus one,
            /// so subgroup 3 is Tallies[2]. It must be built before any Tally call, with a row for
            /// every subgroup number and enough columns for every index a Tally method can compute.
            /// ColumnValues is a jagged float table kept beside it.
            /// </summary>
            internal float[][] ColumnValues;
            /// <summary>
            /// Maps every count in Tallies[group] through PercentRatioCalculator.Compute and copies
            /// the results into a new array of the same length and order, with no ArrayHelpers
            /// step. A group outside the bounds of Tallies throws IndexOutOfRangeException while
            /// the argument is being built, before any element is mapped.
            /// </summary>
            public double[] CopyRow(int item, int group)
            {
                FrmShow.Accessors.PercentRatioCalculator context;
                context = new FrmShow.Accessors.PercentRatioCalculator();
                // The context carries this instance and the chosen group into the per-element
                // method. Both fields are set before the delegate is built, so they are in place
                // when enumeration starts.
                context.Owner = this;
                context.Index = group;
                // Select is lazy, so ToArray is what runs Compute, once per element in row order.
                // The returned array is a new copy, and later tallies do not change it.
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute)));
            }
            /// <summary>
            /// Counts one record under column positions[0] for each subgroup it belongs to.
            /// Example: subgroups 1 and 2, where 2 is named All, and a record in subgroup 1 with
            /// positions[0] of 4. Tallies[0][4] gains one from the own-subgroup test, and
            /// Tallies[1][4] gains one from the All test.
            /// </summary>
            public void TallyFirstSignal(byte[] positions, int row)
            {
                // SubGroupNumbers and SubGroupNames are read at the same index i, so the two lists
                // must line up entry for entry, and SubGroupNames must be at least as long. With
                // no subgroups, the loop body never runs and nothing is counted.
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    // SubGroupNo is read from the DataRow and converted with Convert.ToInt32 on
                    // every pass. A DBNull value in that column throws InvalidCastException, and a
                    // row index past the table throws before anything is counted.
                    if ((System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])))
                    {
                        // Subgroup numbers are 1-based and Tallies rows are 0-based, hence the
                        // minus one. positions[0] is used as the column without any mapping, so it
                        // must be below the length of the row.
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[0]))] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[0]))] + 1);
                    }
                    // The All test stands as its own check on the same i. The string comparison is
                    // ordinal and case-sensitive, so only a name of exactly All qualifies. The
                    // Contains call keeps records whose SubGroupNo is not in the list out of the
                    // All row.
                    if (((GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]))))
                    {
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[0]))] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[0]))] + 1);
                    }
                }
            }
            /// <summary>
            /// Maps Tallies[group] through CapacityRatioCalculator.Compute, passes the sequence to
            /// ArrayHelpers.Prepare and then to ArrayHelpers.Reorder, and copies the result. The
            /// nesting fixes the order: Prepare sees the computed values first, and Reorder sees
            /// what Prepare returns.
            /// </summary>
            public double[] CollectRowSeries(int item, int group)
            {
                FrmShow.Accessors.CapacityRatioCalculator context;
                context = new FrmShow.Accessors.CapacityRatioCalculator();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Reorder<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute)))));
            }
            /// <summary>
            /// Counts a record only when its first position byte equals Owner.optSub. The count
            /// then goes to column positions[1] in each subgroup the record belongs to. Example:
            /// with optSub 3, positions {3, 7, …} adds one at column 7, while positions {2, 7, …}
            /// adds nothing anywhere.
            /// </summary>
            public void TallySecondSignal(byte[] positions, int row)
            {
                // The gate is checked once, before the subgroup loop. optSub is read at call time,
                // so changing the selection between records changes which records count.
                if ((positions[0] == Owner.optSub))
                {
                    for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                    {
                        // Here the own-subgroup test and the All test are joined with ||. Each
                        // index i therefore adds at most one to its row per call.
                        if ((
                                    (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                    || (
                                    (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                    && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                        {
                            // The column is positions[1] as it stands, so that byte must be within
                            // the row length of every subgroup it can reach.
                            this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[1]))] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[1]))] + 1);
                        }
                    }
                }
            }
            /// <summary>
            /// Maps Tallies[group] through SubRowContext.Evaluate and Prepare, then calls
            /// ArrayHelpers.ReorderFrom with a start of Owner.optSub - 1. The offset follows the
            /// current selection at call time; for example, optSub 4 passes 3.
            /// </summary>
            public double[] SelectRowForSub(int item, int group)
            {
                FrmShow.Accessors.SubRowContext context;
                context = new FrmShow.Accessors.SubRowContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.ReorderFrom<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))), (Owner.optSub - 1)));
            }
            /// <summary>
            /// Follows the same Prepare-then-Reorder path as CollectRowSeries, with
            /// PlainRowContext.Compute as the per-element step.
            /// </summary>
            public double[] SumRowPlain(int item, int group)
            {
                FrmShow.Accessors.PlainRowContext context;
                context = new FrmShow.Accessors.PlainRowContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Reorder<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute)))));
            }
            /// <summary>
            /// Maps through CountRatio.Evaluate and Prepare, then calls ReorderFrom with
            /// Owner.optsubsubsubPlanet as the start. That value is passed as is, whereas
            /// SelectRowForSub subtracts one from optSub before passing it.
            /// </summary>
            public double[] SelectRowForPlanet(int item, int group)
            {
                FrmShow.Accessors.CountRatio context;
                context = new FrmShow.Accessors.CountRatio();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.ReorderFrom<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))), Owner.optsubsubsubPlanet));
            }
            /// <summary>
            /// Uses the same subgroup matching as TallyFirstSignal, including its two separate
            /// tests, but the column is positions[2]. positions therefore needs at least three
            /// entries.
            /// </summary>
            public void TallyThirdSignal(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])))
                    {
                        // Own-subgroup hit: subgroup number minus one picks the row, and
                        // positions[2] picks the column.
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[2]))] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[2]))] + 1);
                    }
                    // The All row is counted under its own test, as in TallyFirstSignal, with the
                    // same ordinal name check and Contains guard.
                    if (((GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]))))
                    {
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[2]))] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[2]))] + 1);
                    }
                }
            }
            /// <summary>
            /// Maps through PhaseRatio.Evaluate, then Prepare and Reorder, and copies the result
            /// into a new array.
            /// </summary>
            public double[] CollectRowAlt(int item, int group)
            {
                FrmShow.Accessors.PhaseRatio context;
                context = new FrmShow.Accessors.PhaseRatio();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Reorder<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate)))));
            }
            /// <summary>
            /// Counts at column positions[2], but only when positions[1] equals Owner.optSub. The
            /// gate is tested before the loop, so a record that fails it touches no subgroup.
            /// Example: optSub 5 with positions {0, 5, 9} adds one at column 9 in each matching
            /// subgroup.
            /// </summary>
            public void TallyThirdIfSubMatch(byte[] positions, int row)
            {
                if ((positions[1] == Owner.optSub))
                {
                    for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                    {
                        // Inside the gate, matching works as in TallyFirstSignal: the own-subgroup
                        // test and the All test are separate ifs rather than one || condition.
                        if ((System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])))
                        {
                            this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[2]))] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[2]))] + 1);
                        }
                        if (((GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                    && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]))))
                        {
                            this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[2]))] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[2]))] + 1);
                        }
                    }
                }
            }
            /// <summary>
            /// Has the same shape as SelectRowForSub, with IndexRatioCalculator.Compute as the
            /// per-element step, and ReorderFrom starting at Owner.optSub - 1.
            /// </summary>
            public double[] SelectRowForSubAlt(int item, int group)
            {
                FrmShow.Accessors.IndexRatioCalculator context;
                context = new FrmShow.Accessors.IndexRatioCalculator();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.ReorderFrom<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute))), (Owner.optSub - 1)));
            }
            /// <summary>
            /// Maps through ChangeRatioCalculator.Compute and Prepare only. With no reorder step,
            /// the caller gets whatever order Prepare produces.
            /// </summary>
            public double[] ProjectRowValues(int item, int group)
            {
                FrmShow.Accessors.ChangeRatioCalculator context;
                context = new FrmShow.Accessors.ChangeRatioCalculator();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute))));
            }
            /// <summary>
            /// Follows the same Prepare-only path as ProjectRowValues, with RowIndexContext.Compute
            /// as the per-element step.
            /// </summary>
            public double[] ProjectRowValuesAlt(int item, int group)
            {
                FrmShow.Accessors.RowIndexContext context;
                context = new FrmShow.Accessors.RowIndexContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute))));
            }
            /// <summary>
            /// Counts one per matching subgroup at a column given by DallaRa.Astronomy.Mod. It
            /// passes the record's PlanetSigns entry at index Owner.optSub + 1 and positions[0],
            /// with 12 and false as the remaining arguments. For example, optSub 2 reads
            /// PlanetSigns[row][3]. Whatever Mod returns is used as the column without change, so
            /// it must fall inside every Tallies row it can reach.
            /// </summary>
            public void TallyModuloSign(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        // The column expression is written on both sides of the assignment, so a
                        // change to how the column is computed must be made in both places, or the
                        // read and the write will use different cells.
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][DallaRa.Astronomy.Mod(GlobalState.SqlCache.PlanetSigns[row][(Owner.optSub + 1)], positions[0], 12, false)] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][DallaRa.Astronomy.Mod(GlobalState.SqlCache.PlanetSigns[row][(Owner.optSub + 1)], positions[0], 12, false)] + 1);
                    }
                }
            }
            /// <summary>
            /// Maps through FourthRatioScorer.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowCopy(int item, int group)
            {
                FrmShow.Accessors.FourthRatioScorer context;
                context = new FrmShow.Accessors.FourthRatioScorer();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// For each matching subgroup, compares the record's sign at PlanetSigns[row][optSub +
            /// 1] with positions[1] through positions[7]. For every planet number that matches, it
            /// adds one to each house whose lord in HouseLords[row] is that planet. Example: if
            /// only planet 2 matches, and HouseLords[row][1] and HouseLords[row][8] are both 2,
            /// columns 0 and 7 each gain one.
            /// </summary>
            public void TallySignMatches(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        // Planet numbers run from 1 to 7, so positions must hold at least eight
                        // entries; entry 0 is never compared here. Each matching planet adds
                        // independently, so one record can add to many houses.
                        for (int planet = 1; (planet <= 7); planet = (planet + 1))
                        {
                            if ((GlobalState.SqlCache.PlanetSigns[row][(Owner.optSub + 1)] == positions[planet]))
                            {
                                // HouseLords is read 1-based, at indexes 1 to 12, while the
                                // Tallies column is the 0-based house number from 0 to 11. Rows
                                // therefore need at least twelve columns.
                                for (int house = 0; (house < 12); house = (house + 1))
                                {
                                    if ((GlobalState.SqlCache.HouseLords[row][(house + 1)] == planet))
                                    {
                                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][house] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][house] + 1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Maps through ProjectSignContext.Compute and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowSigns(int item, int group)
            {
                FrmShow.Accessors.ProjectSignContext context;
                context = new FrmShow.Accessors.ProjectSignContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute))));
            }
            /// <summary>
            /// Adds one at column positions[Owner.optSub + 1] for each subgroup the record belongs
            /// to. Example: optSub 0 uses positions[1], the entry the planet loops in this class
            /// compare as planet 1.
            /// </summary>
            public void TallySignAtSub(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        // The byte at positions[optSub + 1] becomes the column without mapping, so
                        // positions must be longer than optSub + 1.
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[(Owner.optSub + 1)]))] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[(Owner.optSub + 1)]))] + 1);
                    }
                }
            }
            /// <summary>
            /// Maps through ProjectLookupContext.Compute and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowLookup(int item, int group)
            {
                FrmShow.Accessors.ProjectLookupContext context;
                context = new FrmShow.Accessors.ProjectLookupContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute))));
            }
            /// <summary>
            /// Takes the position byte at positions[optSub + 1], adds one before passing it to
            /// DallaRa.Astronomy.RLord, and subtracts one from the result to get the column.
            /// Example: a position of 4 calls RLord(5); if that returns 3, the count goes to column
            /// 2.
            /// </summary>
            public void TallyRulerLord(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        // The byte cast wraps in the default unchecked context, so a position of
                        // 255 reaches RLord as 0. A result of 0 from RLord would give column -1.
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][(DallaRa.Astronomy.RLord(((byte)((positions[(Owner.optSub + 1)] + 1)))) - 1)] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][(DallaRa.Astronomy.RLord(((byte)((positions[(Owner.optSub + 1)] + 1)))) - 1)] + 1);
                    }
                }
            }
            /// <summary>
            /// Maps through ProjectRulerContext.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowRuler(int item, int group)
            {
                FrmShow.Accessors.ProjectRulerContext context;
                context = new FrmShow.Accessors.ProjectRulerContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// Counts the same way TallySignAtSub does, adding one at column positions[optSub + 1]
            /// in each subgroup the record belongs to.
            /// </summary>
            public void TallySignAtSubAlt(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[(Owner.optSub + 1)]))] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[(Owner.optSub + 1)]))] + 1);
                    }
                }
            }
            /// <summary>
            /// Maps through ProjectHouseContext.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowHouse(int item, int group)
            {
                FrmShow.Accessors.ProjectHouseContext context;
                context = new FrmShow.Accessors.ProjectHouseContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// For each matching subgroup, compares positions[1] through positions[9] with the
            /// record's sign at PlanetSigns[row][optSub + 1]. Each match adds one at column planet
            /// - 1, so columns 0 to 8 are used and several can rise for one record. Example: if
            /// positions[3] and positions[6] equal that sign, columns 2 and 5 each gain one.
            /// </summary>
            public void TallyNineSigns(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        // The loop reaches positions[9], so positions needs at least ten entries.
                        for (int planet = 1; (planet <= 9); planet = (planet + 1))
                        {
                            if ((positions[planet] == GlobalState.SqlCache.PlanetSigns[row][(Owner.optSub + 1)]))
                            {
                                this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][(planet - 1)] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][(planet - 1)] + 1);
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Maps through ProjectNineContext.Compute and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowNine(int item, int group)
            {
                FrmShow.Accessors.ProjectNineContext context;
                context = new FrmShow.Accessors.ProjectNineContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute))));
            }
            /// <summary>
            /// Maps through BucketRatio.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowFlags(int item, int group)
            {
                FrmShow.Accessors.BucketRatio context;
                context = new FrmShow.Accessors.BucketRatio();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// Maps through LevelRatioCalculator.Compute and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowTotals(int item, int group)
            {
                FrmShow.Accessors.LevelRatioCalculator context;
                context = new FrmShow.Accessors.LevelRatioCalculator();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute))));
            }
            /// <summary>
            /// Works like TallyModuloSign, except the sign is found through a house lord.
            /// HouseLords[row][optSub - 8] gives a planet number, and PlanetSigns[row] at that
            /// number gives the sign passed to Mod with positions[0]. The expression optSub - 9 + 1
            /// maps optSub 9 to house index 1, 10 to 2, and so on. This path needs optSub of at
            /// least 9; a smaller value reads index 0 or a negative index.
            /// </summary>
            public void TallyModuloHouse(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        // The house-lord value is cast to int and used directly as an index into
                        // the record's PlanetSigns entry. Lord numbers must therefore be valid
                        // indexes there.
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][DallaRa.Astronomy.Mod(GlobalState.SqlCache.PlanetSigns[row][((int)(GlobalState.SqlCache.HouseLords[row][(Owner.optSub - 9 + 1)]))], positions[0], 12, false)] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][DallaRa.Astronomy.Mod(GlobalState.SqlCache.PlanetSigns[row][((int)(GlobalState.SqlCache.HouseLords[row][(Owner.optSub - 9 + 1)]))], positions[0], 12, false)] + 1);
                    }
                }
            }
            /// <summary>
            /// Maps through BaseRatio.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowHouses(int item, int group)
            {
                FrmShow.Accessors.BaseRatio context;
                context = new FrmShow.Accessors.BaseRatio();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// Uses the same planet-to-house spread as TallySignMatches. The sign compared with
            /// positions[1..7] belongs to the lord of house optSub - 8 and is read as
            /// PlanetSigns[row][HouseLords[row][optSub - 8]].
            /// </summary>
            public void TallySignMatchesHouse(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        for (int planet = 1; (planet <= 7); planet = (planet + 1))
                        {
                            // The lord lookup sits inside the planet loop, so it is repeated for
                            // each of the seven planets and gives the same sign each time.
                            if ((GlobalState.SqlCache.PlanetSigns[row][((int)(GlobalState.SqlCache.HouseLords[row][(Owner.optSub - 9 + 1)]))] == positions[planet]))
                            {
                                for (int house = 0; (house < 12); house = (house + 1))
                                {
                                    if ((GlobalState.SqlCache.HouseLords[row][(house + 1)] == planet))
                                    {
                                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][house] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][house] + 1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Maps through ProjectSetContext.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowSet(int item, int group)
            {
                FrmShow.Accessors.ProjectSetContext context;
                context = new FrmShow.Accessors.ProjectSetContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// Adds one at column positions[lord], where lord is HouseLords[row][optSub - 8], so
            /// the planet named by the house table picks which position byte becomes the column.
            /// Example: optSub 10 reads the lord of house 2; if that is planet 4, the column is
            /// positions[4].
            /// </summary>
            public void TallyHouseSign(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[((int)(GlobalState.SqlCache.HouseLords[row][(Owner.optSub - 9 + 1)]))]))] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[((int)(GlobalState.SqlCache.HouseLords[row][(Owner.optSub - 9 + 1)]))]))] + 1);
                    }
                }
            }
            /// <summary>
            /// Maps through CycleRatio.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowCusp(int item, int group)
            {
                FrmShow.Accessors.CycleRatio context;
                context = new FrmShow.Accessors.CycleRatio();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// Combines the house-lord lookup of TallyHouseSign with the RLord step of
            /// TallyRulerLord. positions[lord] is raised by one, passed to RLord, and the result is
            /// lowered by one to give the column, with the same byte wrap at 255.
            /// </summary>
            public void TallyHouseRuler(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][(DallaRa.Astronomy.RLord(((byte)((positions[((int)(GlobalState.SqlCache.HouseLords[row][(Owner.optSub - 9 + 1)]))] + 1)))) - 1)] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][(DallaRa.Astronomy.RLord(((byte)((positions[((int)(GlobalState.SqlCache.HouseLords[row][(Owner.optSub - 9 + 1)]))] + 1)))) - 1)] + 1);
                    }
                }
            }
            /// <summary>
            /// Maps through MassRatio.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowPart(int item, int group)
            {
                FrmShow.Accessors.MassRatio context;
                context = new FrmShow.Accessors.MassRatio();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// Counts the same way TallyHouseSign does: column positions[HouseLords[row][optSub -
            /// 8]] in each subgroup the record belongs to.
            /// </summary>
            public void TallyHouseSignAlt(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[((int)(GlobalState.SqlCache.HouseLords[row][(Owner.optSub - 9 + 1)]))]))] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][((int)(positions[((int)(GlobalState.SqlCache.HouseLords[row][(Owner.optSub - 9 + 1)]))]))] + 1);
                    }
                }
            }
            /// <summary>
            /// Maps through DepthRatio.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowOrb(int item, int group)
            {
                FrmShow.Accessors.DepthRatio context;
                context = new FrmShow.Accessors.DepthRatio();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// Works like TallyNineSigns, but compares positions[1..9] with the sign of the planet
            /// that HouseLords[row][optSub - 8] names. A matching planet k adds one at column k -
            /// 1.
            /// </summary>
            public void TallyNineHouseSigns(byte[] positions, int row)
            {
                for (int i = 0; i < GlobalState.SqlCache.SubGroupNumbers.Count; i = i + 1)
                {
                    if ((
                                (System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i])) 
                                || (
                                (GlobalState.SqlCache.SubGroupNames[i].ToString() == "All") 
                                && GlobalState.SqlCache.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.SqlCache.Records.Rows[row]["SubGroupNo"])))))
                    {
                        for (int planet = 1; (planet <= 9); planet = (planet + 1))
                        {
                            if ((positions[planet] == GlobalState.SqlCache.PlanetSigns[row][((int)(GlobalState.SqlCache.HouseLords[row][(Owner.optSub - 9 + 1)]))]))
                            {
                                this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][(planet - 1)] = (this.Tallies[(System.Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[i]) - 1)][(planet - 1)] + 1);
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Maps through LevelRatio.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowSpan(int item, int group)
            {
                FrmShow.Accessors.LevelRatio context;
                context = new FrmShow.Accessors.LevelRatio();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// Maps through DeltaRatioCalculator.Compute and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowGap(int item, int group)
            {
                FrmShow.Accessors.DeltaRatioCalculator context;
                context = new FrmShow.Accessors.DeltaRatioCalculator();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute))));
            }
            /// <summary>
            /// Maps through BiasRatio.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowTerm(int item, int group)
            {
                FrmShow.Accessors.BiasRatio context;
                context = new FrmShow.Accessors.BiasRatio();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// Maps through FifthRatioScorer.Evaluate and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowLevel(int item, int group)
            {
                FrmShow.Accessors.FifthRatioScorer context;
                context = new FrmShow.Accessors.FifthRatioScorer();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate))));
            }
            /// <summary>
            /// Maps through ProjectDegreeContext.Compute and Prepare, with no reordering.
            /// </summary>
            public double[] ProjectRowDegree(int item, int group)
            {
                FrmShow.Accessors.ProjectDegreeContext context;
                context = new FrmShow.Accessors.ProjectDegreeContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(ArrayHelpers.Prepare(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute))));
            }
            /// <summary>
            /// Skips ArrayHelpers entirely: each element of Tallies[group] goes through
            /// ProjectRawContext.Compute, and the result keeps the row's length and order. Example:
            /// a five-column row yields five values, in column order.
            /// </summary>
            public double[] ProjectRowRaw(int item, int group)
            {
                FrmShow.Accessors.ProjectRawContext context;
                context = new FrmShow.Accessors.ProjectRawContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute)));
            }
            /// <summary>
            /// Follows the same direct path with ProjectRawAltContext.Compute; the output length
            /// and order match Tallies[group].
            /// </summary>
            public double[] ProjectRowRawAlt(int item, int group)
            {
                FrmShow.Accessors.ProjectRawAltContext context;
                context = new FrmShow.Accessors.ProjectRawAltContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute)));
            }
            /// <summary>
            /// Follows the direct path with GainPercent.Evaluate, one output per count.
            /// </summary>
            public double[] ProjectRowRawTwo(int item, int group)
            {
                FrmShow.Accessors.GainPercent context;
                context = new FrmShow.Accessors.GainPercent();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate)));
            }
            /// <summary>
            /// Follows the direct path with ProjectRawThreeContext.Compute.
            /// </summary>
            public double[] ProjectRowRawThree(int item, int group)
            {
                FrmShow.Accessors.ProjectRawThreeContext context;
                context = new FrmShow.Accessors.ProjectRawThreeContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute)));
            }
            /// <summary>
            /// Follows the direct path with ProjectRawFourContext.Evaluate.
            /// </summary>
            public double[] ProjectRowRawFour(int item, int group)
            {
                FrmShow.Accessors.ProjectRawFourContext context;
                context = new FrmShow.Accessors.ProjectRawFourContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate)));
            }
            /// <summary>
            /// Follows the direct path with ProjectRawFiveContext.Evaluate.
            /// </summary>
            public double[] ProjectRowRawFive(int item, int group)
            {
                FrmShow.Accessors.ProjectRawFiveContext context;
                context = new FrmShow.Accessors.ProjectRawFiveContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate)));
            }
            /// <summary>
            /// Follows the direct path with ProjectRawSixContext.Compute.
            /// </summary>
            public double[] ProjectRowRawSix(int item, int group)
            {
                FrmShow.Accessors.ProjectRawSixContext context;
                context = new FrmShow.Accessors.ProjectRawSixContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute)));
            }
            /// <summary>
            /// Follows the direct path, but the per-element method is PercentScorer.Percentage
            /// rather than Compute or Evaluate.
            /// </summary>
            public double[] ProjectRowRawSeven(int item, int group)
            {
                FrmShow.Accessors.PercentScorer context;
                context = new FrmShow.Accessors.PercentScorer();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Percentage)));
            }
            /// <summary>
            /// Walks values with ArrayHelpers.ForEachIndexed, handing each value and its index to
            /// FloatSignalContext.Store. The context's Index holds the group, so every call also
            /// knows which group it serves. Nothing is returned.
            /// </summary>
            public void ForEachFloatSignal(float[] values, int group)
            {
                FrmShow.Accessors.FloatSignalContext context;
                context = new FrmShow.Accessors.FloatSignalContext();
                context.Owner = this;
                context.Index = group;
                ArrayHelpers.ForEachIndexed<float>(values, new System.Action<float, int>(context.Store));
            }
            /// <summary>
            /// Follows the direct path with ProjectRawEightContext.Compute, one output per count.
            /// </summary>
            public double[] ProjectRowRawEight(int item, int group)
            {
                FrmShow.Accessors.ProjectRawEightContext context;
                context = new FrmShow.Accessors.ProjectRawEightContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute)));
            }
            /// <summary>
            /// Passes each int in values, with its index, to IntSignalContext.WriteValue, with the
            /// group held in the context's Index.
            /// </summary>
            public void ForEachIntSignal(int[] values, int group)
            {
                FrmShow.Accessors.IntSignalContext context;
                context = new FrmShow.Accessors.IntSignalContext();
                context.Owner = this;
                context.Index = group;
                ArrayHelpers.ForEachIndexed<int>(values, new System.Action<int, int>(context.WriteValue));
            }
            /// <summary>
            /// Passes each value and its index to IntSignalBContext.WriteScore, bound to the given
            /// group.
            /// </summary>
            public void ForEachIntSignalB(int[] values, int group)
            {
                FrmShow.Accessors.IntSignalBContext context;
                context = new FrmShow.Accessors.IntSignalBContext();
                context.Owner = this;
                context.Index = group;
                ArrayHelpers.ForEachIndexed<int>(values, new System.Action<int, int>(context.WriteScore));
            }
            /// <summary>
            /// Passes each value and its index to IntSignalCContext.Store, bound to the given
            /// group.
            /// </summary>
            public void ForEachIntSignalC(int[] values, int group)
            {
                FrmShow.Accessors.IntSignalCContext context;
                context = new FrmShow.Accessors.IntSignalCContext();
                context.Owner = this;
                context.Index = group;
                ArrayHelpers.ForEachIndexed<int>(values, new System.Action<int, int>(context.Store));
            }
            /// <summary>
            /// Passes each value and its index to ColumnValueStore.WriteValue, bound to the given
            /// group.
            /// </summary>
            public void ForEachIntSignalD(int[] values, int group)
            {
                FrmShow.Accessors.ColumnValueStore context;
                context = new FrmShow.Accessors.ColumnValueStore();
                context.Owner = this;
                context.Index = group;
                ArrayHelpers.ForEachIndexed<int>(values, new System.Action<int, int>(context.WriteValue));
            }
            /// <summary>
            /// Passes each value and its index to IntSignalEContext.WriteValue, bound to the given
            /// group.
            /// </summary>
            public void ForEachIntSignalE(int[] values, int group)
            {
                FrmShow.Accessors.IntSignalEContext context;
                context = new FrmShow.Accessors.IntSignalEContext();
                context.Owner = this;
                context.Index = group;
                ArrayHelpers.ForEachIndexed<int>(values, new System.Action<int, int>(context.WriteValue));
            }
            /// <summary>
            /// Passes each value and its index to IndexValueStore.WriteValue, bound to the given
            /// group.
            /// </summary>
            public void ForEachIntSignalF(int[] values, int group)
            {
                FrmShow.Accessors.IndexValueStore context;
                context = new FrmShow.Accessors.IndexValueStore();
                context.Owner = this;
                context.Index = group;
                ArrayHelpers.ForEachIndexed<int>(values, new System.Action<int, int>(context.WriteValue));
            }
            /// <summary>
            /// Passes each value and its index to IntSignalGContext.Store, bound to the given
            /// group.
            /// </summary>
            public void ForEachIntSignalG(int[] values, int group)
            {
                FrmShow.Accessors.IntSignalGContext context;
                context = new FrmShow.Accessors.IntSignalGContext();
                context.Owner = this;
                context.Index = group;
                ArrayHelpers.ForEachIndexed<int>(values, new System.Action<int, int>(context.Store));
            }
            /// <summary>
            /// Passes each value and its index to IntSignalHContext.Store, bound to the given
            /// group.
            /// </summary>
            public void ForEachIntSignalH(int[] values, int group)
            {
                FrmShow.Accessors.IntSignalHContext context;
                context = new FrmShow.Accessors.IntSignalHContext();
                context.Owner = this;
                context.Index = group;
                ArrayHelpers.ForEachIndexed<int>(values, new System.Action<int, int>(context.Store));
            }
            /// <summary>
            /// Follows the direct path with ProjectRawNineContext.Compute, with no ArrayHelpers
            /// step.
            /// </summary>
            public double[] ProjectRowRawNine(int item, int group)
            {
                FrmShow.Accessors.ProjectRawNineContext context;
                context = new FrmShow.Accessors.ProjectRawNineContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Compute)));
            }
            /// <summary>
            /// Follows the direct path with ProjectRawTenContext.Evaluate.
            /// </summary>
            public double[] ProjectRowRawTen(int item, int group)
            {
                FrmShow.Accessors.ProjectRawTenContext context;
                context = new FrmShow.Accessors.ProjectRawTenContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate)));
            }
            /// <summary>
            /// Follows the direct path with PercentShare.Evaluate.
            /// </summary>
            public double[] ProjectRowRawEleven(int item, int group)
            {
                FrmShow.Accessors.PercentShare context;
                context = new FrmShow.Accessors.PercentShare();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate)));
            }
            /// <summary>
            /// Follows the direct path with PercentTotalScorer.Percentage.
            /// </summary>
            public double[] ProjectRowRawTwelve(int item, int group)
            {
                FrmShow.Accessors.PercentTotalScorer context;
                context = new FrmShow.Accessors.PercentTotalScorer();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Percentage)));
            }
            /// <summary>
            /// Follows the direct path with ProjectRawThirteenContext.Evaluate.
            /// </summary>
            public double[] ProjectRowRawThirteen(int item, int group)
            {
                FrmShow.Accessors.ProjectRawThirteenContext context;
                context = new FrmShow.Accessors.ProjectRawThirteenContext();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate)));
            }
            /// <summary>
            /// Follows the direct path with PercentBucket.Evaluate, one output per count in
            /// Tallies[group].
            /// </summary>
            public double[] ProjectRowRawFourteen(int item, int group)
            {
                FrmShow.Accessors.PercentBucket context;
                context = new FrmShow.Accessors.PercentBucket();
                context.Owner = this;
                context.Index = group;
                return System.Linq.Enumerable.ToArray<double>(System.Linq.Enumerable.Select<double, double>(((System.Collections.Generic.IEnumerable<double>)this.Tallies[context.Index]), new System.Func<double, double>(context.Evaluate)));
            }
            internal sealed partial class RowIndexContext
            {
                /// <summary>
                /// The Accessors instance that built this context; ProjectRowValuesAlt sets it to
                /// itself before mapping.
                /// </summary>
                public FrmShow.Accessors Owner;
                /// <summary>
                /// The group passed to ProjectRowValuesAlt, which is also the index of the Tallies
                /// row being mapped.
                /// </summary>
                public int Index;
            }
        }
    }
}

/*
 * Provides the helpers FrmShow uses to build chart series. It offers zero-filled buffers sized by
 * Rescon.SetXMax, by ChartTable's row count or by a label list, integer-to-text formatters, and
 * per-row scaling that divides counts by a block size or a total, giving 0 when the divisor is not
 * positive. RowCounter and Accessors tally result rows into the jagged Buckets array, with one
 * bucket row per subgroup number and one column per value returned by DallaRa.Astronomy.Mod with
 * 12. All of them read shared state from GlobalState.ChartData, so its sample counts, subgroup
 * lists, filters and result, sign and index tables have to be loaded first. Tallying has to finish
 * before the scaled or selected rows are read back from Buckets.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using DallaRa;

namespace Horoscope
{
    public partial class FrmShow : UserControl
    {
        /// <summary>
        /// The first argument is ignored, and index must be a valid position in SampleCounts. A
        /// flag with no commas counts as one entry, so the result then equals the block size.
        /// </summary>
        private static int CountSignParts(int unused, int index)
        {
            // Number of sign parts for a block: the block size times the number of comma-separated
            // entries in the multiple-sign flag. For example, SampleCounts[index] = 10 with a flag
            // of "1,2,3" gives 30.
            return GlobalState.ChartData.SampleCounts[index] * DallaRa.GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Split(',').Length;
        }

        /// <summary>
        /// Returns a zero-filled array whose length is read from Rescon.SetXMax at call time. The
        /// int parameter is not read; it only gives the method the Func&lt;int, double[]&gt; shape.
        /// </summary>
        private double[] CreateXAxisBuffer(int unused)
        {
            return new double[Rescon.SetXMax];
        }

        /// <summary>
        /// Returns the raw block size for index without scaling. An index outside SampleCounts
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static int GetSampleValue(int unused, int index)
        {
            return GlobalState.ChartData.SampleCounts[index];
        }

        /// <summary>
        /// Computes the same product as CountSignParts: with SampleCounts[index] = 4 and a flag
        /// holding two comma-separated entries, the result is 8. Because it is static, it reads
        /// only GlobalState and never instance fields.
        /// </summary>
        private static int CountSignPartsScaled(int unused, int index)
        {
            return GlobalState.ChartData.SampleCounts[index] * DallaRa.GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Split(',').Length;
        }

        /// <summary>
        /// Each call allocates a new Rescon.SetXMax-long array, so a caller that fills one buffer
        /// does not affect another.
        /// </summary>
        private double[] CreateXAxisValues(int unused)
        {
            return new double[Rescon.SetXMax];
        }

        /// <summary>
        /// Same sizing as the other x-axis buffers; the argument only fits the Func&lt;int,
        /// double[]&gt; signature.
        /// </summary>
        private double[] CreateXAxisSlots(int unused)
        {
            return new double[Rescon.SetXMax];
        }

        /// <summary>
        /// A SetXMax of zero yields an empty array for each of these buffers, and a negative value
        /// makes the array creation throw OverflowException.
        /// </summary>
        private double[] CreateXAxisCells(int unused)
        {
            return new double[Rescon.SetXMax];
        }

        /// <summary>
        /// Returns the column's ColumnName unchanged; a null column throws NullReferenceException.
        /// </summary>
        private static string GetColumnName(DataColumn column)
        {
            return column.ColumnName;
        }

        /// <summary>
        /// Sizes the buffer by ChartTable.Rows.Count at the moment of the call, so rows added later
        /// are not covered, and an empty table gives an empty array.
        /// </summary>
        private double[] CreateRowBuffer(int unused)
        {
            return new double[ChartTable.Rows.Count];
        }

        /// <summary>
        /// Formats value as decimal text with int.ToString(), which uses the current culture; for
        /// example, 7 becomes "7".
        /// </summary>
        private static string FormatIndex(int value)
        {
            return value.ToString();
        }

        /// <summary>
        /// Same sizing rule as CreateRowBuffer, with a fresh array on every call.
        /// </summary>
        private double[] CreateRowValues(int unused)
        {
            return new double[ChartTable.Rows.Count];
        }

        /// <summary>
        /// Same conversion as FormatIndex; each of these formatters returns new text and keeps no
        /// state.
        /// </summary>
        private static string FormatKey(int value)
        {
            return value.ToString();
        }

        private static string FormatCode(int value)
        {
            return value.ToString();
        }

        /// <summary>
        /// Returns row index of ResultMatrix scaled by its own block size, which turns counts into
        /// averages per block. The row index also selects the SampleCounts entry, so both must have
        /// the same length.
        /// </summary>
        private double[] ScaleRow(int unused, int index)
        {
            // A new RowScaler per call keeps this call's Index apart from any other row being
            // scaled.
            RowScaler scaler = new RowScaler();
            scaler.Index = index;
            // Each value of ResultMatrix[index] goes through ScaleValue, the mapped sequence
            // through ArrayHelpers.Process, and ToArray materialises it. With ResultMatrix[index]
            // = [6, 3] and SampleCounts[index] = 3, the values become [2, 1] before Process.
            return ArrayHelpers.Process(ResultMatrix[scaler.Index].Select<double, double>(scaler.ScaleValue)).ToArray();
        }

        private static string FormatTag(int value)
        {
            return value.ToString();
        }

        private static string FormatLabel(int value)
        {
            return value.ToString();
        }

        /// <summary>
        /// Carries the row index for ScaleValue, so that method can be passed to Select as a
        /// one-argument delegate.
        /// </summary>
        private sealed class RowScaler
        {
            /// <summary>
            /// Must be set before ScaleValue runs; it indexes SampleCounts, so it has to lie within
            /// that array.
            /// </summary>
            public int Index;

            /// <summary>
            /// Divides a count by the block size of row Index. A size of zero or less yields 0
            /// instead of an infinite or undefined ratio. For example, a count of 6 with
            /// SampleCounts[Index] = 3 gives 2.
            /// </summary>
            public double ScaleValue(double value)
            {
                int[] blockPowers = GlobalState.ChartData.SampleCounts;
                if (blockPowers[Index] > 0)
                {
                    // The int divisor is promoted to double, so a count of 5 over a size of 2
                    // gives 2.5, not 2.
                    return value / blockPowers[Index];
                }
                return 0d;
            }
        }

        /// <summary>
        /// Counts result rows into Parent.Buckets for one sign slot, then turns bucket rows into
        /// ratios against its own Totals. The tally methods take (byte[], int) and the scaling
        /// methods take (int, int), so each can be invoked once per row.
        /// </summary>
        private sealed class RowCounter
        {
            /// <summary>
            /// Supplies the Buckets that receive the counts and, through Owner, the optSub column
            /// choice.
            /// </summary>
            public FrmShow.Accessors Parent;
            /// <summary>
            /// Position of the sign used as the second Mod argument. TallyBase and TallyLagged read
            /// it directly in signs; TallyShifted and TallyMixed read IndexTable column Slot + 1,
            /// which in turn picks the position.
            /// </summary>
            public byte Slot;
            /// <summary>
            /// Per-bucket-row divisors read by every ScaleContext. Nothing here writes it, so it
            /// has to be assigned before any ScaledRow call.
            /// </summary>
            public int[] Totals;

            /// <summary>
            /// Adds one to a bucket for each subgroup entry the row matches, pairing
            /// SignTable[row][optSub + 1] with signs[Slot]. The bucket row is the subgroup number
            /// minus one, so numbers start at 1. The column is whatever Astronomy.Mod returns for
            /// the two signs and 12, so each bucket row needs room for every returned value.
            /// </summary>
            public void TallyBase(byte[] signs, int row)
            {
                // SubgroupFilters is indexed by the same s whenever the first test fails, so it
                // needs at least as many entries as LimitedSubgroups. An empty LimitedSubgroups
                // leaves Buckets untouched.
                for (int s = 0; s < GlobalState.ChartData.LimitedSubgroups.Count; s++)
                {
                    // A row matches entry s when its SubGroupNo equals LimitedSubgroups[s], or
                    // when SubgroupFilters[s] is "All" and the row's SubGroupNo appears anywhere
                    // in LimitedSubgroups. With LimitedSubgroups = [2, 5], SubgroupFilters[0] =
                    // "All" and a row whose SubGroupNo is 5, entry 0 matches through the filter
                    // and entry 1 matches directly, so both Buckets[1] and Buckets[4] grow.
                    if (Convert.ToInt32(GlobalState.ChartData.ResultTable.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData.LimitedSubgroups[s]) || (GlobalState.ChartData.SubgroupFilters[s].ToString() == "All" && GlobalState.ChartData.LimitedSubgroups.Contains(Convert.ToInt32(GlobalState.ChartData.ResultTable.Rows[row]["SubGroupNo"]))))
                    {
                        Parent.Buckets[Convert.ToInt32(GlobalState.ChartData.LimitedSubgroups[s]) - 1][DallaRa.Astronomy.Mod(GlobalState.ChartData.SignTable[row][Parent.Owner.optSub + 1], signs[Slot], 12, false)]++;
                    }
                }
            }

            /// <summary>
            /// Same matching as TallyBase, but the second sign is found indirectly:
            /// IndexTable[row][Slot + 1] gives the position in signs. With Slot = 2 and
            /// IndexTable[row][3] = 4, signs[4] is used.
            /// </summary>
            public void TallyShifted(byte[] signs, int row)
            {
                for (int s = 0; s < GlobalState.ChartData.LimitedSubgroups.Count; s++)
                {
                    if (Convert.ToInt32(GlobalState.ChartData.ResultTable.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData.LimitedSubgroups[s]) || (GlobalState.ChartData.SubgroupFilters[s].ToString() == "All" && GlobalState.ChartData.LimitedSubgroups.Contains(Convert.ToInt32(GlobalState.ChartData.ResultTable.Rows[row]["SubGroupNo"]))))
                    {
                        Parent.Buckets[Convert.ToInt32(GlobalState.ChartData.LimitedSubgroups[s]) - 1][DallaRa.Astronomy.Mod(GlobalState.ChartData.SignTable[row][Parent.Owner.optSub + 1], signs[(int)GlobalState.ChartData.IndexTable[row][Slot + 1]], 12, false)]++;
                    }
                }
            }

            /// <summary>
            /// Same matching, but the first sign comes from SignTable[row] at the column stored in
            /// IndexTable[row][optSub - 8]. An optSub of 9 reads IndexTable column 1, and an optSub
            /// below 8 gives a negative column.
            /// </summary>
            public void TallyLagged(byte[] signs, int row)
            {
                for (int s = 0; s < GlobalState.ChartData.LimitedSubgroups.Count; s++)
                {
                    if (Convert.ToInt32(GlobalState.ChartData.ResultTable.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData.LimitedSubgroups[s]) || (GlobalState.ChartData.SubgroupFilters[s].ToString() == "All" && GlobalState.ChartData.LimitedSubgroups.Contains(Convert.ToInt32(GlobalState.ChartData.ResultTable.Rows[row]["SubGroupNo"]))))
                    {
                        Parent.Buckets[Convert.ToInt32(GlobalState.ChartData.LimitedSubgroups[s]) - 1][DallaRa.Astronomy.Mod(GlobalState.ChartData.SignTable[row][(int)GlobalState.ChartData.IndexTable[row][Parent.Owner.optSub - 9 + 1]], signs[Slot], 12, false)]++;
                    }
                }
            }

            /// <summary>
            /// Combines both indirections: the first sign goes through IndexTable[row][optSub - 8]
            /// and the second through IndexTable[row][Slot + 1], so both columns must exist in that
            /// row of IndexTable.
            /// </summary>
            public void TallyMixed(byte[] signs, int row)
            {
                for (int s = 0; s < GlobalState.ChartData.LimitedSubgroups.Count; s++)
                {
                    if (Convert.ToInt32(GlobalState.ChartData.ResultTable.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData.LimitedSubgroups[s]) || (GlobalState.ChartData.SubgroupFilters[s].ToString() == "All" && GlobalState.ChartData.LimitedSubgroups.Contains(Convert.ToInt32(GlobalState.ChartData.ResultTable.Rows[row]["SubGroupNo"]))))
                    {
                        Parent.Buckets[Convert.ToInt32(GlobalState.ChartData.LimitedSubgroups[s]) - 1][DallaRa.Astronomy.Mod(GlobalState.ChartData.SignTable[row][(int)GlobalState.ChartData.IndexTable[row][Parent.Owner.optSub - 9 + 1]], signs[(int)GlobalState.ChartData.IndexTable[row][Slot + 1]], 12, false)]++;
                    }
                }
            }

            /// <summary>
            /// Each ScaledRow method builds a fresh context holding the row index. Scaling reads
            /// RowOwner.Totals, not SampleCounts, so Totals needs an entry for every bucket row.
            /// </summary>
            public double[] ScaledRow1(int unused, int row)
            {
                ScaleContext3 context = new ScaleContext3();
                context.RowOwner = this;
                context.Counts = Parent;
                context.Index = row;
                // Row row of Parent.Buckets is divided element by element by Totals[row]. With
                // Buckets[row] = [4, 0, 2] and Totals[row] = 2, the mapped values are [2, 0, 1];
                // with Totals[row] = 0, they are all 0.
                return ArrayHelpers.Process(Parent.Buckets[context.Index].Select<double, double>(context.ScaleValue3)).ToArray();
            }

            /// <summary>
            /// Follows the same steps as ScaledRow1, with ScaleContext4 supplying the
            /// divide-or-zero rule.
            /// </summary>
            public double[] ScaledRow2(int unused, int row)
            {
                ScaleContext4 context = new ScaleContext4();
                context.RowOwner = this;
                context.Counts = Parent;
                context.Index = row;
                return ArrayHelpers.Process(Parent.Buckets[context.Index].Select<double, double>(context.ScaleValue4)).ToArray();
            }

            public double[] ScaledRow3(int unused, int row)
            {
                ScaleContext6 context = new ScaleContext6();
                context.RowOwner = this;
                context.Counts = Parent;
                context.Index = row;
                return ArrayHelpers.Process(Parent.Buckets[context.Index].Select<double, double>(context.ScaleValue6)).ToArray();
            }

            public double[] ScaledRow4(int unused, int row)
            {
                ScaleContext7 context = new ScaleContext7();
                context.RowOwner = this;
                context.Counts = Parent;
                context.Index = row;
                return ArrayHelpers.Process(Parent.Buckets[context.Index].Select<double, double>(context.ScaleValue7)).ToArray();
            }

            public double[] ScaledRow5(int unused, int row)
            {
                ScaleContext5 context = new ScaleContext5();
                context.RowOwner = this;
                context.Counts = Parent;
                context.Index = row;
                return ArrayHelpers.Process(Parent.Buckets[context.Index].Select<double, double>(context.ScaleValue5)).ToArray();
            }

            public double[] ScaledRow6(int unused, int row)
            {
                ScaleContext8 context = new ScaleContext8();
                context.RowOwner = this;
                context.Counts = Parent;
                context.Index = row;
                return ArrayHelpers.Process(Parent.Buckets[context.Index].Select<double, double>(context.ScaleValue8)).ToArray();
            }

            public double[] ScaledRow7(int unused, int row)
            {
                ScaleContext1 context = new ScaleContext1();
                context.RowOwner = this;
                context.Counts = Parent;
                context.Index = row;
                return ArrayHelpers.Process(Parent.Buckets[context.Index].Select<double, double>(context.ScaleValue1)).ToArray();
            }

            /// <summary>
            /// Last of the eight variants. They differ only in the context type they build, and
            /// each context divides by RowOwner.Totals at the given row.
            /// </summary>
            public double[] ScaledRow8(int unused, int row)
            {
                ScaleContext2 context = new ScaleContext2();
                context.RowOwner = this;
                context.Counts = Parent;
                context.Index = row;
                return ArrayHelpers.Process(Parent.Buckets[context.Index].Select<double, double>(context.ScaleValue2)).ToArray();
            }

            /// <summary>
            /// Holds the row index and the RowCounter whose Totals supply the divisor; the
            /// ScaledRow methods assign Counts alongside them.
            /// </summary>
            internal sealed class ScaleContext1
            {
                public FrmShow.RowCounter RowOwner;
                public FrmShow.Accessors Counts;
                public int Index;

                public double ScaleValue1(double value)
                {
                    // Totals is read again for every element, so the divisor reflects Totals as it
                    // stands while the sequence is enumerated.
                    if (RowOwner.Totals[Index] > 0)
                    {
                        // Counts stay doubles and the int total is promoted, so a count of 3 over
                        // a total of 4 gives 0.75.
                        return value / RowOwner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// ScaleContext1 through ScaleContext8 share the same fields and the same
            /// divide-by-Totals rule; only the type and method names differ.
            /// </summary>
            internal sealed class ScaleContext2
            {
                public FrmShow.RowCounter RowOwner;
                public FrmShow.Accessors Counts;
                public int Index;

                public double ScaleValue2(double value)
                {
                    if (RowOwner.Totals[Index] > 0)
                    {
                        return value / RowOwner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class ScaleContext3
            {
                public FrmShow.RowCounter RowOwner;
                public FrmShow.Accessors Counts;
                public int Index;

                public double ScaleValue3(double value)
                {
                    if (RowOwner.Totals[Index] > 0)
                    {
                        return value / RowOwner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class ScaleContext4
            {
                public FrmShow.RowCounter RowOwner;
                public FrmShow.Accessors Counts;
                public int Index;

                public double ScaleValue4(double value)
                {
                    if (RowOwner.Totals[Index] > 0)
                    {
                        return value / RowOwner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class ScaleContext5
            {
                public FrmShow.RowCounter RowOwner;
                public FrmShow.Accessors Counts;
                public int Index;

                public double ScaleValue5(double value)
                {
                    if (RowOwner.Totals[Index] > 0)
                    {
                        return value / RowOwner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class ScaleContext6
            {
                public FrmShow.RowCounter RowOwner;
                public FrmShow.Accessors Counts;
                public int Index;

                public double ScaleValue6(double value)
                {
                    if (RowOwner.Totals[Index] > 0)
                    {
                        return value / RowOwner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class ScaleContext7
            {
                public FrmShow.RowCounter RowOwner;
                public FrmShow.Accessors Counts;
                public int Index;

                public double ScaleValue7(double value)
                {
                    if (RowOwner.Totals[Index] > 0)
                    {
                        return value / RowOwner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class ScaleContext8
            {
                public FrmShow.RowCounter RowOwner;
                public FrmShow.Accessors Counts;
                public int Index;

                public double ScaleValue8(double value)
                {
                    if (RowOwner.Totals[Index] > 0)
                    {
                        return value / RowOwner.Totals[Index];
                    }
                    return 0d;
                }
            }
        }

        /// <summary>
        /// Groups a label list, the owning form and a table; CreateLabelBuffer sizes a zero-filled
        /// array to match Labels.
        /// </summary>
        private sealed class AshtakootState
        {
            public string[] Labels;
            public FrmShow Owner;
            public DataTable Table;

            /// <summary>
            /// Labels must be assigned first, and an empty Labels array gives an empty buffer.
            /// </summary>
            public double[] CreateLabelBuffer(int unused)
            {
                return new double[Labels.Length];
            }
        }

        /// <summary>
        /// Like RowScaler, it carries one index so NormalizeByColumn can be passed to Select as a
        /// single-argument delegate.
        /// </summary>
        private sealed class ColumnIndexer
        {
            public int Index;

            /// <summary>
            /// Same rule as RowScaler.ScaleValue: divide by SampleCounts[Index], or return 0 when
            /// the block size is not positive.
            /// </summary>
            public double NormalizeByColumn(double value)
            {
                int[] blockPowers = GlobalState.ChartData.SampleCounts;
                if (blockPowers[Index] > 0)
                {
                    // With a value of 9 and SampleCounts[Index] = 4, the result is 2.25. An Index
                    // outside SampleCounts throws IndexOutOfRangeException before the check.
                    return value / blockPowers[Index];
                }
                return 0d;
            }
        }

        /// <summary>
        /// Pairs two parallel int arrays so FormatPair can render a part-over-whole count for each
        /// index.
        /// </summary>
        private sealed class MatchDbTestTotalState
        {
            public int[] Whole;
            public int[] Part;

            /// <summary>
            /// Joins label, Part[index] and Whole[index] with a space and a slash: the label "Set"
            /// with Part[1] = 3 and Whole[1] = 10 gives "Set 3/10". Both arrays must be longer than
            /// index, and string concatenation treats a null label as empty.
            /// </summary>
            public string FormatPair(string label, int index)
            {
                return label + " " + Part[index] + "/" + Whole[index];
            }
        }

        private sealed partial class Accessors
        {
            /// <summary>
            /// Jagged count grid whose first index is a subgroup number minus one and whose second
            /// is the value Astronomy.Mod returns. TallySubGroup and RowCounter's tally methods
            /// increment it, and the GetCountRow methods read it.
            /// </summary>
            public double[][] Buckets;
            public int[] Totals;
            /// <summary>
            /// Form whose optSub and optSubSub choose the sign columns during tallying.
            /// </summary>
            public FrmShow Owner;

            /// <summary>
            /// Each GetCountRowNN maps row row of Buckets through a new selector object that holds
            /// this instance and the row index. The per-value result comes from that selector's
            /// Evaluate or Compute method.
            /// </summary>
            public double[] GetCountRow01(int unused, int row)
            {
                CountRowSelector01 selector = new CountRowSelector01();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            /// <summary>
            /// Uses the same subgroup match as RowCounter, but both signs come from the passed
            /// array: signs[optSubSub + 1] and signs[0], so signs needs at least optSubSub + 2
            /// entries. With optSubSub = 1, signs[2] is paired with signs[0].
            /// </summary>
            public void TallySubGroup(byte[] signs, int row)
            {
                for (int s = 0; s < GlobalState.ChartData.LimitedSubgroups.Count; s++)
                {
                    if (Convert.ToInt32(GlobalState.ChartData.ResultTable.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData.LimitedSubgroups[s]) || (GlobalState.ChartData.SubgroupFilters[s].ToString() == "All" && GlobalState.ChartData.LimitedSubgroups.Contains(Convert.ToInt32(GlobalState.ChartData.ResultTable.Rows[row]["SubGroupNo"]))))
                    {
                        Buckets[Convert.ToInt32(GlobalState.ChartData.LimitedSubgroups[s]) - 1][DallaRa.Astronomy.Mod(signs[Owner.optSubSub + 1], signs[0], 12, false)]++;
                    }
                }
            }

            /// <summary>
            /// Passes the selector's Compute method instead of Evaluate; otherwise it is built the
            /// same way as GetCountRow01.
            /// </summary>
            public double[] GetCountRow02(int unused, int row)
            {
                CountRowSelector02 selector = new CountRowSelector02();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            public double[] GetCountRow03(int unused, int row)
            {
                CountRowSelector03 selector = new CountRowSelector03();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow04(int unused, int row)
            {
                CountRowSelector04 selector = new CountRowSelector04();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow05(int unused, int row)
            {
                CountRowSelector05 selector = new CountRowSelector05();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            public double[] GetCountRow06(int unused, int row)
            {
                CountRowSelector06 selector = new CountRowSelector06();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow07(int unused, int row)
            {
                CountRowSelector07 selector = new CountRowSelector07();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            /// <summary>
            /// Builds a BalanceRatioCalculator rather than a CountRowSelector, with the same Owner
            /// and Index setup.
            /// </summary>
            public double[] GetCountRow08(int unused, int row)
            {
                BalanceRatioCalculator selector = new BalanceRatioCalculator();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            /// <summary>
            /// Likewise builds a CountRatioCalculator and maps the row through its Compute method.
            /// </summary>
            public double[] GetCountRow09(int unused, int row)
            {
                CountRatioCalculator selector = new CountRatioCalculator();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            public double[] GetCountRow10(int unused, int row)
            {
                CountRowSelector10 selector = new CountRowSelector10();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow11(int unused, int row)
            {
                CountRowSelector11 selector = new CountRowSelector11();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow12(int unused, int row)
            {
                CountRowSelector12 selector = new CountRowSelector12();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow13(int unused, int row)
            {
                CountRowSelector13 selector = new CountRowSelector13();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            public double[] GetCountRow14(int unused, int row)
            {
                CountRowSelector14 selector = new CountRowSelector14();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow15(int unused, int row)
            {
                CountRowSelector15 selector = new CountRowSelector15();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow16(int unused, int row)
            {
                CountRowSelector16 selector = new CountRowSelector16();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow17(int unused, int row)
            {
                CountRowSelector17 selector = new CountRowSelector17();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow18(int unused, int row)
            {
                CountRowSelector18 selector = new CountRowSelector18();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            public double[] GetCountRow19(int unused, int row)
            {
                CountRowSelector19 selector = new CountRowSelector19();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            public double[] GetCountRow20(int unused, int row)
            {
                CountRowSelector20 selector = new CountRowSelector20();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            public double[] GetCountRow21(int unused, int row)
            {
                CountRowSelector21 selector = new CountRowSelector21();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow22(int unused, int row)
            {
                CountRowSelector22 selector = new CountRowSelector22();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            public double[] GetCountRow23(int unused, int row)
            {
                CountRowSelector23 selector = new CountRowSelector23();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            public double[] GetCountRow24(int unused, int row)
            {
                CountRowSelector24 selector = new CountRowSelector24();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            public double[] GetCountRow25(int unused, int row)
            {
                CountRowSelector25 selector = new CountRowSelector25();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Evaluate)).ToArray();
            }

            public double[] GetCountRow26(int unused, int row)
            {
                CountRowSelector26 selector = new CountRowSelector26();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            public double[] GetCountRow27(int unused, int row)
            {
                CountRowSelector27 selector = new CountRowSelector27();
                selector.Owner = this;
                selector.Index = row;
                return ArrayHelpers.Process(Buckets[selector.Index].Select<double, double>(selector.Compute)).ToArray();
            }

            /// <summary>
            /// Unlike the other GetCountRow methods, the mapped sequence goes straight to ToArray
            /// without passing through ArrayHelpers.Process.
            /// </summary>
            public double[] GetCountRow28(int unused, int row)
            {
                CountRowSelector28 selector = new CountRowSelector28();
                selector.Owner = this;
                selector.Index = row;
                return Buckets[selector.Index].Select<double, double>(selector.Evaluate).ToArray();
            }
        }
    }
}

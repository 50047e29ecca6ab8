/*
 * Defines small context objects nested in FrmShow's Accessors class, each tied to one row through
 * a public Index field and, for most of them, to an Accessors instance through Owner. Most types
 * expose Compute, which turns a raw value into that row's share of Owner.Totals and returns 0 when
 * the total is not positive; PercentRatioCalculator scales that share to a percentage. The
 * ProjectRaw contexts divide by the static ChartData.SampleCounts entry for the row instead, and
 * all of them except ProjectRawEightContext multiply by 100. The Store contexts write a value into
 * the owner's ColumnValues table at row Index. Index must be set before any call, and Owner must
 * be set for every type that reads it.
 */
using Horoscope;
using System;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;

namespace Horoscope
{
    /// <summary>
    /// FrmShow.xaml 的交互逻辑
    /// </summary>
    public partial class FrmShow : UserControl
    {
        private sealed partial class Accessors
        {
            internal sealed partial class RowIndexContext
            {
                /// <summary>
                /// Returns value as a fraction of the owner's total for row Index. For example,
                /// value 3 with Owner.Totals[Index] equal to 12 yields 0.25. Index is not
                /// range-checked here, so a row outside Totals makes the lookup throw.
                /// </summary>
                public double Compute(double value)
                {
                    // The positive check guards the division: a zero total would otherwise give
                    // infinity or NaN. A negative total is treated the same as zero.
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    // Rows whose total is zero or below report 0 rather than a ratio.
                    return 0d;
                }
            }

            /// <summary>
            /// Binds one Accessors instance to one row index. Compute reads both fields on every
            /// call, so changing either field later changes every result that follows.
            /// </summary>
            internal sealed class ProjectSignContext
            {
                /// <summary>
                /// The Accessors whose Totals supply the divisor. If it is left null, Compute
                /// throws a NullReferenceException when it reads Totals.
                /// </summary>
                public Accessors Owner;
                /// <summary>
                /// Row position used for the Totals lookup. An out-of-range value shows up as an
                /// indexing exception from Totals, not as a 0 result.
                /// </summary>
                public int Index;

                /// <summary>
                /// Uses the same share-of-total rule as the other ratio contexts: value 5 against a
                /// total of 20 gives 0.25, and a total of 0 gives 0.
                /// </summary>
                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// Divides by Owner.Totals[Index] in the same way as ProjectSignContext, so the result
            /// depends only on value and that one total.
            /// </summary>
            internal sealed class CountRowSelector22
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class CountRatioCalculator
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class IndexRatioCalculator
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// Writes instead of computing: Store places a float into the owner's ColumnValues
            /// table at row Index.
            /// </summary>
            internal sealed class FloatSignalContext
            {
                public Accessors Owner;
                public int Index;

                /// <summary>
                /// column picks the cell within row Index. Both indices must be in range of the
                /// nested ColumnValues table, or the assignment throws before anything is written.
                /// </summary>
                public void Store(float value, int column)
                {
                    // Replaces any earlier value in that cell, so repeated calls with the same
                    // column keep only the last value.
                    Owner.ColumnValues[Index][column] = value;
                }
            }

            internal sealed class CountRowSelector18
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class CountRowSelector02
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class CountRowSelector26
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// Gives the same fraction as the other Totals-based contexts. For example, value 6
            /// over a row total of 24 gives 0.25.
            /// </summary>
            internal sealed class LevelRatioCalculator
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// Returns a percentage of the row total instead of the plain fraction that the other
            /// Totals-based contexts give.
            /// </summary>
            internal sealed class PercentRatioCalculator
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        // Divides first, then scales: value 3 with a total of 12 gives 0.25 * 100
                        // = 25.
                        return value / Owner.Totals[Index] * 100d;
                    }
                    return 0d;
                }
            }

            internal sealed class ProjectNineContext
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class PlainRowContext
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class CountRowSelector19
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class ProjectLookupContext
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class CountRowSelector27
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// The integer counterpart of FloatSignalContext. It writes into the same
            /// Owner.ColumnValues table, addressed by row Index and the given column.
            /// </summary>
            internal sealed class IntSignalHContext
            {
                public Accessors Owner;
                public int Index;

                /// <summary>
                /// For value 7 and column 2, the cell at ColumnValues[Index][2] is set to 7. The
                /// earlier content of that cell is lost.
                /// </summary>
                public void Store(int value, int column)
                {
                    Owner.ColumnValues[Index][column] = value;
                }
            }

            /// <summary>
            /// A value of 0 against a positive total also returns 0, so a 0 result cannot by itself
            /// tell an empty row apart from a zero value.
            /// </summary>
            internal sealed class DeltaRatioCalculator
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class CountRowSelector07
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class BalanceRatioCalculator
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// The result depends only on the static ChartData.SampleCounts entry for Index, not on
            /// Owner.Totals.
            /// </summary>
            internal sealed class ProjectRawNineContext
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    // SampleCounts is static shared state. Every context with the same Index
                    // divides by the same count, and a change to that entry affects all of them at
                    // once.
                    if (ChartData.SampleCounts[Index] > 0)
                    {
                        // Gives the percentage of samples: value 9 against a sample count of 36
                        // gives 9 / 36 * 100 = 25.
                        return value / ChartData.SampleCounts[Index] * 100d;
                    }
                    // A row with no samples returns 0 instead of dividing by zero.
                    return 0d;
                }
            }

            /// <summary>
            /// Follows the same percentage-of-samples rule as ProjectRawNineContext. Only Index
            /// selects the count that is used.
            /// </summary>
            internal sealed class ProjectRawAltContext
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (ChartData.SampleCounts[Index] > 0)
                    {
                        return value / ChartData.SampleCounts[Index] * 100d;
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// Also scales by 100, so it yields percentages rather than fractions. For example,
            /// value 1 over 4 samples gives 25.
            /// </summary>
            internal sealed class ProjectRawThreeContext
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (ChartData.SampleCounts[Index] > 0)
                    {
                        return value / ChartData.SampleCounts[Index] * 100d;
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// Another percentage-of-samples context: a negative or zero sample count for the row
            /// produces 0.
            /// </summary>
            internal sealed class ProjectRawSixContext
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (ChartData.SampleCounts[Index] > 0)
                    {
                        return value / ChartData.SampleCounts[Index] * 100d;
                    }
                    return 0d;
                }
            }

            internal sealed class CountRowSelector13
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class CountRowSelector24
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class CountRowSelector05
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// Returns value divided by the row total when that total is positive. For example,
            /// value 10 over 40 gives 0.25.
            /// </summary>
            internal sealed class ChangeRatioCalculator
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            internal sealed class CapacityRatioCalculator
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// Works like the numbered ProjectRaw contexts: it reads the shared SampleCounts entry
            /// for Index and multiplies the ratio by 100.
            /// </summary>
            internal sealed class ProjectRawContext
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (ChartData.SampleCounts[Index] > 0)
                    {
                        return value / ChartData.SampleCounts[Index] * 100d;
                    }
                    return 0d;
                }
            }

            internal sealed class CountRowSelector23
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// Another int writer that targets the same table as IntSignalHContext and
            /// IntSignalGContext. Two of these writers with the same Index and column overwrite
            /// each other's value.
            /// </summary>
            internal sealed class IntSignalCContext
            {
                public Accessors Owner;
                public int Index;

                public void Store(int value, int column)
                {
                    Owner.ColumnValues[Index][column] = value;
                }
            }

            internal sealed class ProjectDegreeContext
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// Shares the fraction-of-total rule. For example, value 2 over a row total of 8 gives
            /// 0.25.
            /// </summary>
            internal sealed class CountRowSelector20
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (Owner.Totals[Index] > 0)
                    {
                        return value / Owner.Totals[Index];
                    }
                    return 0d;
                }
            }

            /// <summary>
            /// Stores an int at ColumnValues[Index][column]. The column must exist in that row, or
            /// the assignment throws.
            /// </summary>
            internal sealed class IntSignalGContext
            {
                public Accessors Owner;
                public int Index;

                public void Store(int value, int column)
                {
                    Owner.ColumnValues[Index][column] = value;
                }
            }

            /// <summary>
            /// Unlike the other ProjectRaw contexts, it returns a fraction of the sample count, not
            /// a percentage.
            /// </summary>
            internal sealed class ProjectRawEightContext
            {
                public Accessors Owner;
                public int Index;

                public double Compute(double value)
                {
                    if (ChartData.SampleCounts[Index] > 0)
                    {
                        // Value 9 against 36 samples gives 0.25 here, where ProjectRawNineContext
                        // would give 25, so results from the two are on different scales.
                        return value / ChartData.SampleCounts[Index];
                    }
                    return 0d;
                }
            }
        }
    }

}

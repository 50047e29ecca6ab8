/*
 * Small helper objects, each holding a few indices, that turn a value into a percentage, write
 * research values, count matches or sum weights, all in the shared GlobalState.ChartData2 store.
 * The ratio classes divide a value by the sample count at their index and scale it to a
 * percentage. Each writer class appends a rounded value to a ResearchCell's comma-separated Output
 * text. It also stores the unrounded value at position slot + 1 of a per-variable float array, and
 * the cell's Source field for the planet at position 0. The counter classes increment subgroup
 * tensors or match arrays, and the aspect visitor sums weighted products into a LordState and may
 * add a report row.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Security.Principal;
using System.Data.SQLite;
using System.Management;

using System.Windows;
using System.Windows.Controls;

using System.Windows.Xps.Packaging;

using System.Printing;

using System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Annotations;
using DallaRa;
using Newtonsoft.Json;

using System.Xml.XPath;

using System.Runtime.CompilerServices;
using Horoscope;


public sealed partial class ChartDataBuilder
{
    private sealed partial class MatchState
    {
        internal sealed partial class HouseSampleRatioOne
        {
            /// <summary>
            /// Returns value as a percentage of SampleCounts at Index. For example, value 15 with a
            /// count of 60 gives 15 / 60 * 100 = 25.
            /// </summary>
            public double ComputePercentOne(double value)
            {
                HouseSampleRatioOne self = this;
                // A count of zero or less returns 0.0 rather than dividing. A double division by
                // zero would give Infinity, or NaN for 0 / 0.
                if (GlobalState.ChartData2.SampleCounts[self.Index] <= 0)
                {
                    return 0.0;
                }

                double percent;
                percent = value;
                percent /= GlobalState.ChartData2.SampleCounts[self.Index];
                percent *= 100.0;
                return percent;
            }
        }

        /// <summary>
        /// Holds the sample position in SampleIndex instead of Index and computes the same
        /// percentage as ComputePercentOne.
        /// </summary>
        internal sealed class HouseSampleRatioTwo
        {
            public MatchState Parent;
            public int SampleIndex;

            public HouseSampleRatioTwo()
            {
            }

            /// <summary>
            /// Value 3 with a sample count of 8 gives 3 / 8 * 100 = 37.5. A count of 0 or below
            /// gives 0.0.
            /// </summary>
            public double ComputePercentTwo(double value)
            {
                HouseSampleRatioTwo self = this;
                // Any count of zero or less, negative counts included, short-circuits to 0.0.
                if (GlobalState.ChartData2.SampleCounts[self.SampleIndex] <= 0)
                {
                    return 0.0;
                }

                double percent;
                percent = value;
                percent /= GlobalState.ChartData2.SampleCounts[self.SampleIndex];
                percent *= 100.0;
                return percent;
            }
        }

        /// <summary>
        /// Same percentage rule, read through SampleIndex. SampleIndex must be a valid position in
        /// SampleCounts or the lookup throws.
        /// </summary>
        internal sealed class HouseSampleRatioThree
        {
            public MatchState Parent;
            public int SampleIndex;

            /// <summary>
            /// Value 1 with a count of 4 gives 25. Value 0 with any positive count gives 0.
            /// </summary>
            public double ComputePercentThree(double value)
            {
                HouseSampleRatioThree self = this;
                if (GlobalState.ChartData2.SampleCounts[self.SampleIndex] <= 0)
                {
                    return 0.0;
                }

                double percent;
                percent = value;
                percent /= GlobalState.ChartData2.SampleCounts[self.SampleIndex];
                percent *= 100.0;
                return percent;
            }
        }

        /// <summary>
        /// Fourth copy of the sample-percentage helper. Its result for a given value and
        /// SampleIndex matches the other three.
        /// </summary>
        internal sealed class HouseSampleRatioFour
        {
            public MatchState Parent;
            public int SampleIndex;

            public HouseSampleRatioFour()
            {
            }

            /// <summary>
            /// Value 50 with a count of 200 gives 25. Values above the count give percentages above
            /// 100, because nothing clamps the result.
            /// </summary>
            public double ComputePercentFour(double value)
            {
                HouseSampleRatioFour self = this;
                if (GlobalState.ChartData2.SampleCounts[self.SampleIndex] <= 0)
                {
                    return 0.0;
                }

                double percent;
                percent = value;
                percent /= GlobalState.ChartData2.SampleCounts[self.SampleIndex];
                percent *= 100.0;
                return percent;
            }
        }
    }

    /// <summary>
    /// Tallies the research record at RowIndex into NatalTensorOne, one house column per call, for
    /// each subgroup entry that row belongs to.
    /// </summary>
    private sealed class PlanetSubGroupCounter
    {
        public int RowIndex;

        public PlanetSubGroupCounter()
        {
        }

        /// <summary>
        /// The house must be 1-based, from 1 up to the tensor's column count, because house - 1
        /// selects the column. House 0 would index -1 and throw.
        /// </summary>
        public void CountSubGroupHits(int house, int index)
        {
            PlanetSubGroupCounter self = this;
            // SubGroupNames is read with the same i, so it needs at least as many entries as
            // SubGroupNumbers.
            for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i += 1)
            {
                int subGroup;
                // Both sides go through Convert.ToInt32, so a numeric or numeric-text SubGroupNo
                // compares by value. A DBNull SubGroupNo throws InvalidCastException here.
                if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[self.RowIndex]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
                {
                    // Subgroup numbers in SubGroupNumbers are 1-based and NatalTensorOne is 0-based. Subgroup 3, for
                    // example, goes to NatalTensorOne[2]. A number of 0 or less would give a negative index
                    // and throw.
                    subGroup = Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1;
                    // Each hit is counted twice. It goes once under the row's own category from
                    // RecordDasaLords[RowIndex][0], and once under category 0, which collects every category.
                    // House is 1-based, so house 1 fills column 0.
                    GlobalState.ChartData2.NatalTensorOne[subGroup][0][(int)GlobalState.ChartData2.RecordDasaLords[self.RowIndex][0]][house - 1]++;
                    subGroup = Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1;
                    GlobalState.ChartData2.NatalTensorOne[subGroup][0][0][house - 1]++;
                }

                // This second test is independent of the first. An "All" entry in SubGroupNames counts any
                // row whose SubGroupNo appears anywhere in SubGroupNumbers, under the subgroup at i. A row can
                // therefore be counted twice in one pass: once for its own subgroup and once for
                // each "All" entry.
                if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[self.RowIndex]["SubGroupNo"])))
                {
                    // The "All" branch indexes by the "All" entry's own number. With
                    // SubGroupNumbers {1, 2, 5} and names {"A", "B", "All"}, a row with SubGroupNo
                    // 2 increments NatalTensorOne[1] in the first test and NatalTensorOne[4] in
                    // this one.
                    subGroup = Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1;
                    GlobalState.ChartData2.NatalTensorOne[subGroup][0][(int)GlobalState.ChartData2.RecordDasaLords[self.RowIndex][0]][house - 1]++;
                    subGroup = Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1;
                    GlobalState.ChartData2.NatalTensorOne[subGroup][0][0][house - 1]++;
                }
            }
        }
    }

    /// <summary>
    /// Writes one dasha-lord-in-house result for PlanetIndex into the ResearchCell's text and into
    /// DashaLordInHouseofPlanet, placed by GlobalState.ChartData2.ryp and HouseSource.HouseIndex.
    /// </summary>
    private sealed class DashaLordInHouseWriter
    {
        public AspectedContext HouseSource;
        public ResearchCell ValueRow;
        public int PlanetIndex;

        public DashaLordInHouseWriter()
        {
        }

        /// <summary>
        /// Output gets "0," for NaN and otherwise the value rounded to two places plus a comma, so
        /// 3.14159 adds "3.14,". The array below gets the unrounded value, NaN included.
        /// </summary>
        public void WriteDashaLordInHouse(double value, int slot)
        {
            DashaLordInHouseWriter self = this;
            if (value.ToString() == "NaN")
            {
                self.ValueRow.Output += "0,";
            }
            else
            {
                self.ValueRow.Output += Math.Round(value, 2) + ",";
            }

            // Slot is shifted by one, so slot 0 lands at position 1 and position 0 stays free for
            // the Source field written next.
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._DashaVariablesForResearch.DashaLordInHouseofPlanet[self.PlanetIndex][(int)GlobalState.ChartData2.ryp][self.HouseSource.HouseIndex][slot + 1] = Convert.ToSingle(value);

            // Position 0 takes field PlanetIndex of the comma-separated Source text. Source needs
            // more than PlanetIndex fields, and that field must parse as a float. For Source
            // "2,7,4" and PlanetIndex 1 it stores 7.
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._DashaVariablesForResearch.DashaLordInHouseofPlanet[self.PlanetIndex][(int)GlobalState.ChartData2.ryp][self.HouseSource.HouseIndex][0] = Convert.ToSingle(self.ValueRow.Source.Split(',')[self.PlanetIndex]);
        }
    }

    /// <summary>
    /// Same text-and-array write as the dasha writers, into TrHLOverSgnLrd, placed by PlanetIndex
    /// and SignSource.columnIndex with no ryp level.
    /// </summary>
    private sealed class TransitSignLordWriter
    {
        public RulerCounter SignSource;
        public ResearchCell ValueRow;
        public int PlanetIndex;

        public TransitSignLordWriter()
        {
        }

        /// <summary>
        /// Each call adds one field to Output, so calls made in slot order build the
        /// comma-separated row in that order.
        /// </summary>
        public void WriteTransitOverSignLord(double value, int slot)
        {
            TransitSignLordWriter self = this;
            if (value.ToString() == "NaN")
            {
                self.ValueRow.Output += "0,";
            }
            else
            {
                self.ValueRow.Output += Math.Round(value, 2) + ",";
            }

            // Slot 2 is stored at position 3. Position 0 is filled from Source on the next line.
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._TransitVariablesForResearch.TrHLOverSgnLrd[self.PlanetIndex][self.SignSource.columnIndex][slot + 1] = Convert.ToSingle(value);

            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._TransitVariablesForResearch.TrHLOverSgnLrd[self.PlanetIndex][self.SignSource.columnIndex][0] = Convert.ToSingle(self.ValueRow.Source.Split(',')[self.PlanetIndex]);
        }
    }

    /// <summary>
    /// Writes a transit-over-planet result into TrHLOverPln, placed by PlanetIndex,
    /// PlanetSource.Index and HouseSource.Value.
    /// </summary>
    private sealed class TransitPlanetWriter
    {
        public ModBucketCounter PlanetSource;
        public ModSource HouseSource;
        public ResearchCell ValueRow;
        public int PlanetIndex;

        public TransitPlanetWriter()
        {
        }

        /// <summary>
        /// NaN appears as "0," in Output, while the float array keeps NaN at slot + 1.
        /// </summary>
        public void WriteTransitOverPlanet(double value, int slot)
        {
            TransitPlanetWriter self = this;
            if (value.ToString() == "NaN")
            {
                self.ValueRow.Output += "0,";
            }
            else
            {
                self.ValueRow.Output += Math.Round(value, 2) + ",";
            }

            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._TransitVariablesForResearch.TrHLOverPln[self.PlanetIndex][self.PlanetSource.Index][self.HouseSource.Value][slot + 1] = Convert.ToSingle(value);

            // Position 0 is overwritten on every call with the same Source field, so its value
            // does not depend on slot.
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._TransitVariablesForResearch.TrHLOverPln[self.PlanetIndex][self.PlanetSource.Index][self.HouseSource.Value][0] = Convert.ToSingle(self.ValueRow.Source.Split(',')[self.PlanetIndex]);
        }
    }

    /// <summary>
    /// Writes a dasha-lord-in-nakshatra result into DashaLordInNakofLordofHouse, using the same ryp
    /// and HouseSource.HouseIndex placement as DashaLordInHouseWriter.
    /// </summary>
    private sealed class DashaNakWriter
    {
        public AspectedContext HouseSource;
        public ResearchCell ValueRow;
        public int PlanetIndex;

        public DashaNakWriter()
        {
        }

        /// <summary>
        /// Example: value 0.666 with slot 4 appends "0.67," and stores 0.666f at position 5.
        /// </summary>
        public void WriteDashaLordInNakOfLordOfHouse(double value, int slot)
        {
            DashaNakWriter self = this;
            if (value.ToString() == "NaN")
            {
                self.ValueRow.Output += "0,";
            }
            else
            {
                self.ValueRow.Output += Math.Round(value, 2) + ",";
            }

            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[self.PlanetIndex][(int)GlobalState.ChartData2.ryp][self.HouseSource.HouseIndex][slot + 1] = Convert.ToSingle(value);

            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[self.PlanetIndex][(int)GlobalState.ChartData2.ryp][self.HouseSource.HouseIndex][0] = Convert.ToSingle(self.ValueRow.Source.Split(',')[self.PlanetIndex]);
        }
    }

    /// <summary>
    /// TextValues must hold at least eight numeric strings, one per CountMatchOfSlot method.
    /// SeriesIndex picks the row in ser and in each sf array.
    /// </summary>
    private sealed class MatchAccumulator
    {
        public string[] TextValues;
        public int SeriesIndex;

        /// <summary>
        /// Parses text and adds it to ser[SeriesIndex][slot]. Non-numeric text throws
        /// FormatException, while a null string converts to 0 and adds nothing.
        /// </summary>
        public void AddToSeries(string text, int slot)
        {
            MatchAccumulator self = this;
            GlobalState.ChartData2.ser[self.SeriesIndex][slot] += Convert.ToSingle(text);
        }

        /// <summary>
        /// Counts a hit in sfb only when TextValues[0], parsed on each call, equals value exactly
        /// as a float. "2.5" matches 2.5f, but values that differ only by rounding do not.
        /// </summary>
        public void CountMatchOfSlot0First(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[0]) == value)
            {
                GlobalState.ChartData2.sfb[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// TextValues[1] is compared against value, and a match increments sfc.
        /// </summary>
        public void CountMatchOfSlot1First(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[1]) == value)
            {
                GlobalState.ChartData2.sfc[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// TextValues[2] pairs with sfh, not sfd. The slot-to-array order is b, c, h, d, f, e, g, i
        /// for slots 0 through 7.
        /// </summary>
        public void CountMatchOfSlot2First(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[2]) == value)
            {
                GlobalState.ChartData2.sfh[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// TextValues[3] pairs with sfd.
        /// </summary>
        public void CountMatchOfSlot3First(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[3]) == value)
            {
                GlobalState.ChartData2.sfd[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// TextValues[4] pairs with sff.
        /// </summary>
        public void CountMatchOfSlot4First(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[4]) == value)
            {
                GlobalState.ChartData2.sff[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// TextValues[5] pairs with sfe.
        /// </summary>
        public void CountMatchOfSlot5First(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[5]) == value)
            {
                GlobalState.ChartData2.sfe[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// TextValues[6] pairs with sfg.
        /// </summary>
        public void CountMatchOfSlot6First(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[6]) == value)
            {
                GlobalState.ChartData2.sfg[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// TextValues[7] pairs with sfi, so TextValues needs at least eight entries before this
        /// call.
        /// </summary>
        public void CountMatchOfSlot7First(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[7]) == value)
            {
                GlobalState.ChartData2.sfi[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// Same test and target as CountMatchOfSlot0First, so calling both for one value and slot
        /// increments sfb twice.
        /// </summary>
        public void CountMatchOfSlot0Second(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[0]) == value)
            {
                GlobalState.ChartData2.sfb[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// Same test and target as CountMatchOfSlot1First: a match adds to sfc.
        /// </summary>
        public void CountMatchOfSlot1Second(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[1]) == value)
            {
                GlobalState.ChartData2.sfc[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// Mirrors CountMatchOfSlot2First and increments sfh.
        /// </summary>
        public void CountMatchOfSlot2Second(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[2]) == value)
            {
                GlobalState.ChartData2.sfh[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// Mirrors CountMatchOfSlot3First and increments sfd.
        /// </summary>
        public void CountMatchOfSlot3Second(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[3]) == value)
            {
                GlobalState.ChartData2.sfd[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// Mirrors CountMatchOfSlot4First and increments sff.
        /// </summary>
        public void CountMatchOfSlot4Second(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[4]) == value)
            {
                GlobalState.ChartData2.sff[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// Mirrors CountMatchOfSlot5First and increments sfe.
        /// </summary>
        public void CountMatchOfSlot5Second(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[5]) == value)
            {
                GlobalState.ChartData2.sfe[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// Mirrors CountMatchOfSlot6First and increments sfg.
        /// </summary>
        public void CountMatchOfSlot6Second(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[6]) == value)
            {
                GlobalState.ChartData2.sfg[self.SeriesIndex][slot]++;
            }
        }

        /// <summary>
        /// Mirrors CountMatchOfSlot7First and increments sfi.
        /// </summary>
        public void CountMatchOfSlot7Second(float value, int slot)
        {
            MatchAccumulator self = this;
            if (Convert.ToSingle(self.TextValues[7]) == value)
            {
                GlobalState.ChartData2.sfi[self.SeriesIndex][slot]++;
            }
        }
    }

    /// <summary>
    /// Writes into Match_PlanetInNak, placed by PlanetIndex, PlanetSource.Code, LordSource.Value,
    /// SignSource.Value and NakSource.Value in that order.
    /// </summary>
    private sealed class MatchPlanetInNakWriter
    {
        public Quota NakSource;
        public Rank SignSource;
        public Ledge LordSource;
        public StringSlotFiller HouseSource;
        public FactorContext PlanetSource;
        public ResearchCell ValueRow;
        public int PlanetIndex;

        public MatchPlanetInNakWriter()
        {
        }

        /// <summary>
        /// Rounds only the Output text to two places. The array keeps the full value at slot + 1
        /// and the Source field at position 0.
        /// </summary>
        public void WriteMatchPlanetInNak(double value, int slot)
        {
            MatchPlanetInNakWriter self = this;
            if (value.ToString() == "NaN")
            {
                self.ValueRow.Output += "0,";
            }
            else
            {
                self.ValueRow.Output += Math.Round(value, 2) + ",";
            }

            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._MatchVariablesForResearch.Match_PlanetInNak[self.PlanetIndex][(int)self.PlanetSource.Code][self.LordSource.Value][self.SignSource.Value][self.NakSource.Value][slot + 1] = Convert.ToSingle(value);

            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._MatchVariablesForResearch.Match_PlanetInNak[self.PlanetIndex][(int)self.PlanetSource.Code][self.LordSource.Value][self.SignSource.Value][self.NakSource.Value][0] = Convert.ToSingle(self.ValueRow.Source.Split(',')[self.PlanetIndex]);
        }
    }

    /// <summary>
    /// Writes into Match_Vashya, placed by PlanetIndex, PlanetSource.Code and HouseSource.Value
    /// shifted up by one.
    /// </summary>
    private sealed class MatchVashyaWriter
    {
        public Region HouseSource;
        public FactorContext PlanetSource;
        public ResearchCell ValueRow;
        public int PlanetIndex;

        public MatchVashyaWriter()
        {
        }

        public void WriteMatchVashya(double value, int slot)
        {
            MatchVashyaWriter self = this;
            if (value.ToString() == "NaN")
            {
                self.ValueRow.Output += "0,";
            }
            else
            {
                self.ValueRow.Output += Math.Round(value, 2) + ",";
            }

            // HouseSource.Value + 1 means a Value of 0 writes at index 1, so that level needs at
            // least Value + 2 entries.
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._MatchVariablesForResearch.Match_Vashya[self.PlanetIndex][(int)self.PlanetSource.Code][self.HouseSource.Value + 1][slot + 1] = Convert.ToSingle(value);

            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._MatchVariablesForResearch.Match_Vashya[self.PlanetIndex][(int)self.PlanetSource.Code][self.HouseSource.Value + 1][0] = Convert.ToSingle(self.ValueRow.Source.Split(',')[self.PlanetIndex]);
        }
    }

    /// <summary>
    /// Sums aspect weights for one house over every lord and records the total in a report row.
    /// </summary>
    private sealed class AspectPlanetVisitor
    {
        public ChartRowState ChartRowSource;
        public ChartPosition ResearchSource;
        public ChartInfo FilterSource;
        public FilterCursor QueryKeySource;
        public ChartCursor ResearchKeySource;
        public LordState AccumulatorTarget;
        public ReportInfo ChartTable;
        public int HouseIndex;

        public AspectPlanetVisitor()
        {
        }

        /// <summary>
        /// For each lord from 0 to Count - 1, Weight adds the AspectedByLordofHouse entry at
        /// position house times the entry at position 0. Example: lord 0 with [0] = 1 and [house] =
        /// 3, and lord 1 with [0] = 0.5 and [house] = 4, give 3 + 2 = 5.
        /// </summary>
        public void AccumulateAspectedByLord(int house, int index)
        {
            AspectPlanetVisitor self = this;
            // Weight is reset here because it holds only this call's sum, while Scale and Ratio
            // keep running totals across calls.
            self.AccumulatorTarget.Weight = 0f;
            // The byte counter limits Count to at most 255 for this loop to finish.
            for (byte lord = 0; lord < self.AccumulatorTarget.Count; lord = (byte)(lord + 1))
            {
                self.AccumulatorTarget.Weight += GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ResearchKeySource.Value][self.QueryKeySource.Value][(int)self.ChartRowSource.Status][self.ResearchSource.Value][(int)self.AccumulatorTarget.Tone]._DashaVariablesForResearch.AspectedByLordofHouse[(int)lord][(int)self.AccumulatorTarget.Kind][self.HouseIndex][house] * GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ResearchKeySource.Value][self.QueryKeySource.Value][(int)self.ChartRowSource.Status][self.ResearchSource.Value][(int)self.AccumulatorTarget.Tone]._DashaVariablesForResearch.AspectedByLordofHouse[(int)lord][(int)self.AccumulatorTarget.Kind][self.HouseIndex][0];
            }

            // Scale and Ratio take the weight before the zero check, so they update whether or not
            // a row is written.
            self.AccumulatorTarget.Scale += self.AccumulatorTarget.Weight;
            self.AccumulatorTarget.Ratio += self.AccumulatorTarget.Weight;
            // Rows with a weight of exactly 0 are skipped only when ChartTable.Enabled is set.
            // Otherwise every call adds a row.
            if (self.ChartTable.Enabled && self.AccumulatorTarget.Weight == 0f)
            {
                return;
            }

            self.ChartRowSource.Row = self.ChartTable.Table.NewRow();
            // Pre-increment numbers rows from Total + 1, so the first row is 1 when Total starts
            // at 0.
            self.ChartRowSource.Row["SNo"] = ++self.AccumulatorTarget.Total;
            self.ChartRowSource.Row["Filter"] = self.AccumulatorTarget.Title;
            self.ChartRowSource.Row["Chart"] = self.AccumulatorTarget.Labels[(int)self.ChartTable.Owner.MapSignCodeToIndex(self.AccumulatorTarget.Mode)];
            self.ChartRowSource.Row["Graph"] = self.AccumulatorTarget.Tags[(int)self.AccumulatorTarget.Kind] + "AspectedbyLordofHouses-" + self.AccumulatorTarget.Names[self.HouseIndex];
            // House is formatted to two decimals and parsed back, so house 3 is stored as 3f.
            self.ChartRowSource.Row["Value"] = Convert.ToSingle(string.Format("{0:f2}", house));
            // Rounding goes through text: a weight of 5.4567 becomes "5.46", then 5.46f.
            self.ChartRowSource.Row["Total"] = Convert.ToSingle(string.Format("{0:f2}", self.AccumulatorTarget.Weight));
            self.ChartTable.Table.Rows.Add(self.ChartRowSource.Row);
        }
    }

    /// <summary>
    /// Writes into PlnInNak, placed by PlanetIndex and PlanetSource.Value, with the same NaN and
    /// rounding rules for Output.
    /// </summary>
    private sealed class YogaPlanetInNakWriter
    {
        public Stride PlanetSource;
        public ResearchCell ValueRow;
        public int PlanetIndex;

        public YogaPlanetInNakWriter()
        {
        }

        /// <summary>
        /// Example: value 12.005 with slot 0 stores 12.005f at position 1 and the Source field at
        /// position 0.
        /// </summary>
        public void WriteYogaPlanetInNak(double value, int slot)
        {
            YogaPlanetInNakWriter self = this;
            if (value.ToString() == "NaN")
            {
                self.ValueRow.Output += "0,";
            }
            else
            {
                self.ValueRow.Output += Math.Round(value, 2) + ",";
            }

            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._YogaVariablesForResearch.PlnInNak[self.PlanetIndex][self.PlanetSource.Value][slot + 1] = Convert.ToSingle(value);

            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._YogaVariablesForResearch.PlnInNak[self.PlanetIndex][self.PlanetSource.Value][0] = Convert.ToSingle(self.ValueRow.Source.Split(',')[self.PlanetIndex]);
        }
    }

    /// <summary>
    /// Writes into DashaLord, which has a fixed 0 index before the slot level, placed by ryp and
    /// HouseSource.HouseIndex.
    /// </summary>
    private sealed class DashaLordWriter2
    {
        public AspectedContext HouseSource;
        public ResearchCell ValueRow;
        public int PlanetIndex;

        public DashaLordWriter2()
        {
        }

        /// <summary>
        /// Output and array handling match the other writers: NaN becomes "0," in the text, and
        /// position 0 holds the Source field.
        /// </summary>
        public void WriteDashaLord(double value, int slot)
        {
            DashaLordWriter2 self = this;
            if (value.ToString() == "NaN")
            {
                self.ValueRow.Output += "0,";
            }
            else
            {
                self.ValueRow.Output += Math.Round(value, 2) + ",";
            }

            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._DashaVariablesForResearch.DashaLord[self.PlanetIndex][(int)GlobalState.ChartData2.ryp][self.HouseSource.HouseIndex][0][slot + 1] = Convert.ToSingle(value);

            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[self.ValueRow.ResearchTypeIndex][self.ValueRow.ChartIndex][(int)self.ValueRow.GroupIndex][(int)self.ValueRow.SubTypeIndex][(int)self.ValueRow.VariableIndex]._DashaVariablesForResearch.DashaLord[self.PlanetIndex][(int)GlobalState.ChartData2.ryp][self.HouseSource.HouseIndex][0][0] = Convert.ToSingle(self.ValueRow.Source.Split(',')[self.PlanetIndex]);
        }
    }

    private sealed partial class AspectedLordBundle
    {
        /// <summary>
        /// These fields have the same types as AspectPlanetVisitor's, in the same order, with
        /// ChartPosition and PeriodContext in the places of ResearchSource and ResearchKeySource.
        /// </summary>
        public ChartRowState ChartSource;
        public ChartPosition ChartPosition;
        public ChartInfo FilterSource;
        public FilterCursor QueryKeySource;
        public ChartCursor PeriodContext;
        public LordState AccumulatorTarget;
        public ReportInfo ChartTable;
        public int HouseIndex;

        public AspectedLordBundle()
        {
        }
    }
}

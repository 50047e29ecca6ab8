/*
 * Turns per-record chart data into research statistics through small nested classes. Each class
 * holds its context in public fields and has a method that takes a value and an index, or a byte
 * array and a row number, so a caller can run it once per element. Counter classes tally
 * ResearchRecords rows into per-sub-group buckets, either in Results.Counts or in the natal
 * tensors of GlobalState.ChartData2. Setter classes append a rounded value to the comma list in
 * Results.Output and store it, with a slot-0 figure parsed from Results.Source, in the
 * research-variable tensor. Row builders sum weighted tensor entries, add the sum to running
 * totals and emit a DataTable row. Fields must be assigned before the first call, and Output,
 * Counts and the running totals grow across calls without being reset here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Horoscope;

public sealed partial class ChartDataBuilder
{
    private sealed partial class AspectedLordBundle
    {
        /// <summary>
        /// Computes one weighted total for column value of the DashaLordIsLordofHouses table and
        /// reports it as a table row. The cell comes from PeriodContext, QueryKeySource,
        /// ChartSource.Status, ChartPosition and AccumulatorTarget.Tone, and the slice from
        /// AccumulatorTarget.Kind and HouseIndex. value must be a valid index into the last
        /// dimension.
        /// </summary>
        public void AddDashaLordRow(int value, int index)
        {
            // Weight holds only this call's sum, so it is cleared first; otherwise the previous
            // call's total would be carried into this one.
            this.AccumulatorTarget.Weight = 0f;
            // For each of the first Count outer entries, adds the entry at column value times the
            // entry at column 0 of the same slice. Example: Count 2, column value holding 0.5 and
            // 1.0, and column 0 holding 4 and 2, gives 0.5*4 + 1.0*2 = 4. With Count 0 the loop
            // does not run and Weight stays 0.
            for (byte i = 0; i < this.AccumulatorTarget.Count; i++)
            {
                this.AccumulatorTarget.Weight += GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.PeriodContext.Value][(int)this.QueryKeySource.Value][(int)this.ChartSource.Status][(int)this.ChartPosition.Value][(int)this.AccumulatorTarget.Tone]._DashaVariablesForResearch.DashaLordIsLordofHouses[(int)i][(int)this.AccumulatorTarget.Kind][this.HouseIndex][value] * GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.PeriodContext.Value][(int)this.QueryKeySource.Value][(int)this.ChartSource.Status][(int)this.ChartPosition.Value][(int)this.AccumulatorTarget.Tone]._DashaVariablesForResearch.DashaLordIsLordofHouses[(int)i][(int)this.AccumulatorTarget.Kind][this.HouseIndex][0];
            }
            // Scale and Ratio are running totals across calls and receive the same sum. When the
            // row is skipped below, the sum is 0, so the skip never changes them.
            this.AccumulatorTarget.Scale += this.AccumulatorTarget.Weight;
            this.AccumulatorTarget.Ratio += this.AccumulatorTarget.Weight;
            // Zero-weight results produce no row only when the table's Enabled flag is set; when
            // it is clear, every call adds a row, zero ones included. Total advances only for rows
            // that are built, so SNo numbering has no gaps.
            if (this.ChartTable.Enabled && this.AccumulatorTarget.Weight == 0f)
            {
                return;
            }
            this.ChartSource.Row = this.ChartTable.Table.NewRow();
            // Post-increment: the row gets the current Total and Total moves on, e.g. Total 7
            // gives SNo 7 and leaves 8 for the next row.
            this.ChartSource.Row["SNo"] = this.AccumulatorTarget.Total++;
            this.ChartSource.Row["Filter"] = this.AccumulatorTarget.Title;
            // Mode is turned into an index into Labels by the owner's MapSignCodeToIndex, and that
            // index must lie inside Labels.
            this.ChartSource.Row["Chart"] = this.AccumulatorTarget.Labels[this.ChartTable.Owner.MapSignCodeToIndex(this.AccumulatorTarget.Mode)];
            // Joins Tags[Kind], the fixed text isLordofHouses- and Names[HouseIndex] with no
            // separators, e.g. Sun and 5 give SunisLordofHouses-5.
            this.ChartSource.Row["Graph"] = string.Concat(new object[]
            {
                this.AccumulatorTarget.Tags[this.AccumulatorTarget.Kind], 
                "isLordofHouses-", 
                this.AccumulatorTarget.Names[this.HouseIndex]
            });
            // value is an int, so the two-decimal format adds only .00 and the stored number
            // equals value.
            this.ChartSource.Row["Value"] = Convert.ToSingle(string.Format("{0:f2}", value));
            // Rounds the float sum to two decimals by formatting and parsing it again, e.g. 4.126
            // becomes 4.13. Scale and Ratio keep the unrounded sum.
            this.ChartSource.Row["Total"] = Convert.ToSingle(string.Format("{0:f2}", this.AccumulatorTarget.Weight));
            // If a column assignment above throws, the row never reaches the table, but Total has
            // already advanced.
            this.ChartTable.Table.Rows.Add(this.ChartSource.Row);
        }
    }

    /// <summary>
    /// Tallies, per sub-group bucket, a transit sign taken relative to a reference sign picked from
    /// the signs array. MatchContext and SignIndex decide which entries are read, and Results
    /// supplies the Counts buckets.
    /// </summary>
    private sealed class SubGroupSignCounter2
    {
        /// <summary>
        /// MatchContext.Value + 1 selects the entry of RecordHouseLords[row] whose value indexes
        /// the signs array.
        /// </summary>
        public ChartDataBuilder.Anchor MatchContext;
        public ChartDataBuilder.ResearchCell Results;
        /// <summary>
        /// Column of TransitSigns[row] that is counted. TransitPlanetHouseLordSetter reads it as
        /// well, as its second tensor index.
        /// </summary>
        public int SignIndex;
        /// <summary>
        /// row indexes ResearchRecords, TransitSigns and RecordHouseLords in step, so all three
        /// must hold the same record at that position. Counts[n - 1] must exist for every sub-group
        /// number n in SubGroupNumbers, and the Mod result must fall inside that bucket row.
        /// </summary>
        public void CountSignMatches(byte[] signs, int row)
        {
            // A row can land in several buckets in one call. With SubGroupNumbers [1, 2, 3], the
            // last one named All, and a row of sub-group 2, entry 1 adds to Counts[1] and the All
            // entry adds to Counts[2].
            for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
            {
                // A row counts for entry i when its SubGroupNo equals SubGroupNumbers[i], or when SubGroupNames[i] is
                // "All" and the row's sub-group is anywhere in SubGroupNumbers. Because the two tests are
                // joined with ||, a row is counted at most once per i.
                if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) || GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"])))
                {
                    // Sub-group numbers are 1-based, so SubGroupNumbers[i] - 1 selects the bucket. The sign is
                    // taken relative to the row's reference sign through Mod with base 12.
                    this.Results.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][DallaRa.Astronomy.Mod(GlobalState.ChartData2.TransitSigns[row][this.SignIndex], signs[(int)GlobalState.ChartData2.RecordHouseLords[row][this.MatchContext.Value + 1]], 12, false)]++;
                }
            }
        }
    }

    /// <summary>
    /// Counts one planet value per record into NatalTensorOne, under the row's sub-group and the
    /// lord taken from RecordDasaLords[RowIndex][2].
    /// </summary>
    private sealed class SubGroupPlanetCounter
    {
        public int RowIndex;
        /// <summary>
        /// value is 1-based and lands in slot value - 1, so a value of 0 would index -1 and throw.
        /// The second tensor index is fixed at 2, matching the RecordDasaLords column that is used.
        /// </summary>
        public void CountPlanetMatches(int value, int index)
        {
            for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
            {
                // The exact match and the All match are separate ifs here, not one || test as in
                // the Counts counters. When both hold for the same entry i, the row is added
                // twice, e.g. SubGroupNumbers[i] 3 named All and a row of sub-group 3 adds 2.
                if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[this.RowIndex]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
                {
                    GlobalState.ChartData2.NatalTensorOne[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][(int)GlobalState.ChartData2.RecordDasaLords[this.RowIndex][2]][value - 1] += 1.0;
                    // Lord slot 0 receives every increment that the lord slot above gets, so it
                    // collects the count over all lords. A lord value of 0 makes both lines hit
                    // slot 0.
                    GlobalState.ChartData2.NatalTensorOne[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][0][value - 1] += 1.0;
                }
                // Runs even when the exact test above already counted the row for this i.
                if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[this.RowIndex]["SubGroupNo"])))
                {
                    GlobalState.ChartData2.NatalTensorOne[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][(int)GlobalState.ChartData2.RecordDasaLords[this.RowIndex][2]][value - 1] += 1.0;
                    GlobalState.ChartData2.NatalTensorOne[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][0][value - 1] += 1.0;
                }
            }
        }
    }

    /// <summary>
    /// Records one yoga value for a planet pair and sign, both in the Output text and in the
    /// PlnPlnSgn slice picked by ValueIndex, ValueContext and SignContext.
    /// </summary>
    private sealed class PlanetSignValueSetter
    {
        public ChartDataBuilder.Marker SignContext;
        public ChartDataBuilder.Mark2 ValueContext;
        public ChartDataBuilder.ResearchCell Results;
        public int ValueIndex;
        /// <summary>
        /// Each call writes column index + 1, so index 0 lands in column 1, and column 0 is
        /// rewritten on every call with the same figure from Source. The five Results indices
        /// select the research-variable cell and must be set before the call.
        /// </summary>
        public void SetPlanetSignValue(double value, int index)
        {
            // NaN is written to Output as 0 so the comma list stays numeric. The tensor line below
            // still stores the raw value, so a NaN input leaves float NaN there.
            if (value.ToString() == "NaN")
            {
                this.Results.Output += "0,";
            }
            else
            {
                ChartDataBuilder.ResearchCell cell = this.Results;
                // Only the Output text is rounded to two places, e.g. 3.14159 appends 3.14 and a
                // comma; the tensor keeps the full value as a float.
                cell.Output = cell.Output + Math.Round(value, 2) + ",";
            }
            // The third index is SignContext.Value + ValueContext.Value + 2, so ValueContext.Value
            // 0 and SignContext.Value 1 address PlnPlnSgn[ValueIndex][1][3][index + 1].
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._YogaVariablesForResearch.PlnPlnSgn[this.ValueIndex][this.ValueContext.Value + 1][this.SignContext.Value + (this.ValueContext.Value + 2)][index + 1] = Convert.ToSingle(value);
            // Slot 0 gets the ValueIndex-th comma field of Source, e.g. Source "3,5,2" with
            // ValueIndex 1 stores 5. A non-numeric field throws FormatException and a ValueIndex
            // past the last field throws IndexOutOfRangeException, in both cases after Output and
            // column index + 1 were already written.
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._YogaVariablesForResearch.PlnPlnSgn[this.ValueIndex][this.ValueContext.Value + 1][this.SignContext.Value + (this.ValueContext.Value + 2)][0] = Convert.ToSingle(this.Results.Source.Split(new char[]
            {
                ','
            })[this.ValueIndex]);
        }
    }

    /// <summary>
    /// Collects strings into Slots, each shifted one position to the right.
    /// </summary>
    private sealed class StringSlotFiller
    {
        public ChartDataBuilder.FactorContext FactorContext;
        public ChartDataBuilder.ResearchCell Results;
        public string[] Slots;
        /// <summary>
        /// Stores text at index + 1 and leaves Slots[0] for the caller, so Slots needs a length of
        /// at least index + 2.
        /// </summary>
        public void FillSlot(string text, int index)
        {
            this.Slots[index + 1] = text;
        }
    }

    private sealed class MatchGanaValueSetter
    {
        public ChartDataBuilder.PlanetContext PlanetContext;
        public ChartDataBuilder.FactorContext FactorContext;
        public ChartDataBuilder.ResearchCell Results;
        public int GanaIndex;
        /// <summary>
        /// Follows the setter pattern, writing Match_Gana at
        /// [GanaIndex][FactorContext.Code][PlanetContext.Value + 1]. GanaIndex also picks the
        /// Source field that goes to column 0.
        /// </summary>
        public void SetMatchGanaValue(double value, int index)
        {
            if (value.ToString() == "NaN")
            {
                this.Results.Output += "0,";
            }
            else
            {
                ChartDataBuilder.ResearchCell cell = this.Results;
                cell.Output = cell.Output + Math.Round(value, 2) + ",";
            }
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._MatchVariablesForResearch.Match_Gana[this.GanaIndex][(int)this.FactorContext.Code][this.PlanetContext.Value + 1][index + 1] = Convert.ToSingle(value);
            // With GanaIndex 2 and Source "1,4,6", column 0 becomes 6.
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._MatchVariablesForResearch.Match_Gana[this.GanaIndex][(int)this.FactorContext.Code][this.PlanetContext.Value + 1][0] = Convert.ToSingle(this.Results.Source.Split(new char[]
            {
                ','
            })[this.GanaIndex]);
        }
    }

    /// <summary>
    /// Row builder for the AspectsLordofHouse table. Its fields carry the cell path, the running
    /// LordState totals and the target DataTable.
    /// </summary>
    private sealed class AspectHouseVisitor
    {
        public ChartDataBuilder.ChartRowState Output;
        public ChartDataBuilder.ChartPosition ChartPosition;
        public ChartDataBuilder.ChartInfo HouseContext;
        public ChartDataBuilder.FilterCursor SubjectIndex;
        public ChartDataBuilder.ChartCursor PeriodContext;
        public ChartDataBuilder.LordState LordState;
        public ChartDataBuilder.ReportInfo TableContext;
        public int HouseIndex;
        /// <summary>
        /// Follows the same flow as AddDashaLordRow but reads AspectsLordofHouse and labels the row
        /// AspectsLordofHouses-. value selects the column that is multiplied by column 0.
        /// </summary>
        public void AddAspectLordRow(int value, int index)
        {
            this.LordState.Weight = 0f;
            for (byte i = 0; i < this.LordState.Count; i++)
            {
                // Column 0 of AspectsLordofHouse is what AspectsLordSetter fills from its Source
                // field, so when both address the same cell the setter's figure acts as the weight
                // here. Example: for one i, a column value of 2 and a column 0 of 0.5 add 1.
                this.LordState.Weight += GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.PeriodContext.Value][(int)this.SubjectIndex.Value][(int)this.Output.Status][(int)this.ChartPosition.Value][(int)this.LordState.Tone]._DashaVariablesForResearch.AspectsLordofHouse[(int)i][(int)this.LordState.Kind][this.HouseIndex][value] * GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.PeriodContext.Value][(int)this.SubjectIndex.Value][(int)this.Output.Status][(int)this.ChartPosition.Value][(int)this.LordState.Tone]._DashaVariablesForResearch.AspectsLordofHouse[(int)i][(int)this.LordState.Kind][this.HouseIndex][0];
            }
            this.LordState.Scale += this.LordState.Weight;
            this.LordState.Ratio += this.LordState.Weight;
            // Zero-weight rows are dropped only when Enabled is set.
            if (this.TableContext.Enabled && this.LordState.Weight == 0f)
            {
                return;
            }
            this.Output.Row = this.TableContext.Table.NewRow();
            this.Output.Row["SNo"] = this.LordState.Total++;
            this.Output.Row["Filter"] = this.LordState.Title;
            // The Labels index comes from the owner's mapping of Mode, the same lookup the other
            // row builders use.
            this.Output.Row["Chart"] = this.LordState.Labels[this.TableContext.Owner.MapSignCodeToIndex(this.LordState.Mode)];
            this.Output.Row["Graph"] = string.Concat(new object[]
            {
                this.LordState.Tags[this.LordState.Kind], 
                "AspectsLordofHouses-", 
                this.LordState.Names[this.HouseIndex]
            });
            this.Output.Row["Value"] = Convert.ToSingle(string.Format("{0:f2}", value));
            this.Output.Row["Total"] = Convert.ToSingle(string.Format("{0:f2}", this.LordState.Weight));
            this.TableContext.Table.Rows.Add(this.Output.Row);
        }
    }

    private sealed class PlanetHouseValueSetter
    {
        public ChartDataBuilder.LordSlot LordSlot;
        public ChartDataBuilder.SignSlot2 SignSlot;
        public ChartDataBuilder.ResearchCell Results;
        public int ValueIndex;
        /// <summary>
        /// Writes PlnPlnHse with the index arithmetic of SetPlanetSignValue, with SignSlot in the
        /// role of ValueContext and LordSlot in the role of SignContext. SignSlot.Value 1 and
        /// LordSlot.Value 2 address [ValueIndex][2][5].
        /// </summary>
        public void SetPlanetHouseValue(double value, int index)
        {
            if (value.ToString() == "NaN")
            {
                // NaN becomes 0 in the Output text only.
                this.Results.Output += "0,";
            }
            else
            {
                ChartDataBuilder.ResearchCell cell = this.Results;
                cell.Output = cell.Output + Math.Round(value, 2) + ",";
            }
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._YogaVariablesForResearch.PlnPlnHse[this.ValueIndex][this.SignSlot.Value + 1][this.LordSlot.Value + (this.SignSlot.Value + 2)][index + 1] = Convert.ToSingle(value);
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._YogaVariablesForResearch.PlnPlnHse[this.ValueIndex][this.SignSlot.Value + 1][this.LordSlot.Value + (this.SignSlot.Value + 2)][0] = Convert.ToSingle(this.Results.Source.Split(new char[]
            {
                ','
            })[this.ValueIndex]);
        }
    }

    private sealed class PlanetInHouseSource
    {
        public ChartDataBuilder.ResearchCell Results;
        public int ByteIndex;
        /// <summary>
        /// Counts record row per sub-group bucket, with the bucket column given by Mod of
        /// values[ByteIndex] against values[0], base 12. The reference sign comes from the same
        /// array instead of through RecordHouseLords, and row is used only to look up the
        /// sub-group.
        /// </summary>
        public void CountModByte(byte[] values, int row)
        {
            for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
            {
                // Exact or All match as in the other Counts counters, so an All entry collects the
                // rows of every listed sub-group.
                if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) || GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"])))
                {
                    // values needs at least ByteIndex + 1 elements, and ByteIndex 0 passes
                    // values[0] as both arguments.
                    this.Results.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][DallaRa.Astronomy.Mod(values[this.ByteIndex], values[0], 12, false)]++;
                }
            }
        }
    }

    private sealed class TransitOverSignSetter
    {
        public ChartDataBuilder.SubGroupByteCounter TransitSlot;
        public ChartDataBuilder.ResearchCell Results;
        public int ValueIndex;
        /// <summary>
        /// Stores into TrPlnOverSgn[ValueIndex][TransitSlot.Index], a three-level path where
        /// TransitSlot.Index is used without the + 1 shift that other setters add to their context
        /// value.
        /// </summary>
        public void SetTransitOverSign(double value, int index)
        {
            if (value.ToString() == "NaN")
            {
                this.Results.Output += "0,";
            }
            else
            {
                ChartDataBuilder.ResearchCell cell = this.Results;
                cell.Output = cell.Output + Math.Round(value, 2) + ",";
            }
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._TransitVariablesForResearch.TrPlnOverSgn[this.ValueIndex][this.TransitSlot.Index][index + 1] = Convert.ToSingle(value);
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._TransitVariablesForResearch.TrPlnOverSgn[this.ValueIndex][this.TransitSlot.Index][0] = Convert.ToSingle(this.Results.Source.Split(new char[]
            {
                ','
            })[this.ValueIndex]);
        }
    }

    private sealed class RepeatStateD
    {
        public ChartDataBuilder.EntryList2 SplitState;
        public int SignIndex;
        /// <summary>
        /// For record row, counts how often the sign of the lord named by
        /// RecordDasaLords[row][SignIndex] matches an offset position from RecordSigns[row][i], for
        /// i from 1 to 7. Matches go into NatalTensorThirteen by sub-group, SignIndex, lord and i -
        /// 1.
        /// </summary>
        public void ScanSignSubGroups(int value, int row)
        {
            // A value of 0 means there is nothing to scan for this element, so the call does
            // nothing.
            if (value != 0)
            {
                // Runs over seven entries of AspectOffsets, each a comma list of offsets. i is 1-based, and
                // i - 1 is the slot that gets counted.
                for (int i = 1; i <= 7; i++)
                {
                    // Entries is replaced for each i and, being held in the shared SplitState,
                    // still holds the last list after the call.
                    this.SplitState.Entries = GlobalState.ChartData2.AspectOffsets[i - 1].Split(new char[]
                    {
                        ','
                    });
                    // Each offset is tested on its own, so two offsets giving the same sign, or a
                    // repeated offset, add more than once for the same i.
                    for (int j = 0; j < this.SplitState.Entries.Length; j++)
                    {
                        // An entry equal to the empty string, as a trailing or doubled comma
                        // gives, is skipped before conversion; any other non-numeric entry makes
                        // Convert.ToInt32 throw. Example: RecordSigns[row][i] 3 and offset 7 give
                        // WrapToTwelve(10) - 1, which is compared with the lord's sign.
                        if (this.SplitState.Entries[j].ToString() != "" && GlobalState.ChartData2.RecordSigns[row][(int)GlobalState.ChartData2.RecordDasaLords[row][this.SignIndex]] == CalculationHelpers.WrapToTwelve(GlobalState.ChartData2.RecordSigns[row][i] + Convert.ToInt32(this.SplitState.Entries[j])) - 1)
                        {
                            // Same sub-group loop as SubGroupPlanetCounter, with exact and All
                            // matches tested separately, so both can add for the same k.
                            for (int k = 0; k < GlobalState.ChartData2.SubGroupNumbers.Count; k++)
                            {
                                if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[k]))
                                {
                                    // SignIndex chooses both the tensor's second index and the
                                    // RecordDasaLords column, and i - 1 maps the 1-based i to
                                    // slots 0 to 6.
                                    GlobalState.ChartData2.NatalTensorThirteen[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[k]) - 1][this.SignIndex][(int)GlobalState.ChartData2.RecordDasaLords[row][this.SignIndex]][i - 1] += 1.0;
                                    // Lord slot 0 repeats every lord increment as a running total.
                                    GlobalState.ChartData2.NatalTensorThirteen[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[k]) - 1][this.SignIndex][0][i - 1] += 1.0;
                                }
                                if (GlobalState.ChartData2.SubGroupNames[k].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"])))
                                {
                                    GlobalState.ChartData2.NatalTensorThirteen[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[k]) - 1][this.SignIndex][(int)GlobalState.ChartData2.RecordDasaLords[row][this.SignIndex]][i - 1] += 1.0;
                                    GlobalState.ChartData2.NatalTensorThirteen[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[k]) - 1][this.SignIndex][0][i - 1] += 1.0;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private sealed class TransitNxLordSetter
    {
        public ChartDataBuilder.SubGroupCounter TransitContext;
        public ChartDataBuilder.ResearchCell Results;
        public int ValueIndex;
        /// <summary>
        /// Writes TrPlnOverNxLrd[ValueIndex][TransitContext.Index][index + 1], the same three-level
        /// shape as SetTransitOverSign.
        /// </summary>
        public void SetTransitNxLord(double value, int index)
        {
            if (value.ToString() == "NaN")
            {
                this.Results.Output += "0,";
            }
            else
            {
                ChartDataBuilder.ResearchCell cell = this.Results;
                cell.Output = cell.Output + Math.Round(value, 2) + ",";
            }
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._TransitVariablesForResearch.TrPlnOverNxLrd[this.ValueIndex][this.TransitContext.Index][index + 1] = Convert.ToSingle(value);
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._TransitVariablesForResearch.TrPlnOverNxLrd[this.ValueIndex][this.TransitContext.Index][0] = Convert.ToSingle(this.Results.Source.Split(new char[]
            {
                ','
            })[this.ValueIndex]);
        }
    }

    private sealed class SubGroupBlockCounter
    {
        public int RowIndex;
        /// <summary>
        /// Counts the sbj entry at index for RowIndex into NatalTensorNine, under the row's
        /// sub-group and the lord from RecordDasaLords[RowIndex][2]. The sbj entry is 1-based, so
        /// entry 5 lands in slot 4.
        /// </summary>
        public void CountBlockSubGroups(int value, int index)
        {
            // A zero sbj entry is skipped, which also keeps the - 1 below from producing -1.
            if (GlobalState.ChartData2.sbj[this.RowIndex][index] != 0)
            {
                for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
                {
                    if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[this.RowIndex]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
                    {
                        GlobalState.ChartData2.NatalTensorNine[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][(int)GlobalState.ChartData2.RecordDasaLords[this.RowIndex][2]][GlobalState.ChartData2.sbj[this.RowIndex][index] - 1] += 1.0;
                        GlobalState.ChartData2.NatalTensorNine[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][0][GlobalState.ChartData2.sbj[this.RowIndex][index] - 1] += 1.0;
                    }
                    // Independent of the exact match above, so an All entry whose number equals
                    // the row's own sub-group adds twice.
                    if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[this.RowIndex]["SubGroupNo"])))
                    {
                        GlobalState.ChartData2.NatalTensorNine[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][(int)GlobalState.ChartData2.RecordDasaLords[this.RowIndex][2]][GlobalState.ChartData2.sbj[this.RowIndex][index] - 1] += 1.0;
                        GlobalState.ChartData2.NatalTensorNine[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][0][GlobalState.ChartData2.sbj[this.RowIndex][index] - 1] += 1.0;
                    }
                }
            }
        }
    }

    private sealed class TransitHouseLordSetter
    {
        public ChartDataBuilder.AspectContext AspectContext;
        public ChartDataBuilder.LordContext LordContext;
        public ChartDataBuilder.ResearchCell Results;
        public int ValueIndex;
        /// <summary>
        /// Four-level path TrHLOverHL[ValueIndex][AspectContext.Index][LordContext.Value + 1],
        /// where only LordContext is shifted by 1.
        /// </summary>
        public void SetTransitHouseLord(double value, int index)
        {
            if (value.ToString() == "NaN")
            {
                this.Results.Output += "0,";
            }
            else
            {
                ChartDataBuilder.ResearchCell cell = this.Results;
                cell.Output = cell.Output + Math.Round(value, 2) + ",";
            }
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._TransitVariablesForResearch.TrHLOverHL[this.ValueIndex][this.AspectContext.Index][this.LordContext.Value + 1][index + 1] = Convert.ToSingle(value);
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._TransitVariablesForResearch.TrHLOverHL[this.ValueIndex][this.AspectContext.Index][this.LordContext.Value + 1][0] = Convert.ToSingle(this.Results.Source.Split(new char[]
            {
                ','
            })[this.ValueIndex]);
        }
    }

    private sealed class NxTable
    {
        public ChartDataBuilder.ResearchCell Results;
        public int SeedIndex;
        /// <summary>
        /// Counts record row into Counts under the byte that values holds at the position named by
        /// TransitHouseLords[row][SeedIndex]. The sub-group test matches SubGroupSignCounter2.
        /// </summary>
        public void CountSeedSubGroups(byte[] values, int row)
        {
            for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
            {
                if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) || GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"])))
                {
                    // values is indexed by the row's TransitHouseLords entry, and the byte found there is used
                    // as the count slot. It must lie inside the Counts row.
                    this.Results.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][(int)values[(int)GlobalState.ChartData2.TransitHouseLords[row][this.SeedIndex]]]++;
                }
            }
        }
    }

    private sealed class ColumnSet
    {
        public string[] Suffixes;
        public string Suffix;
        /// <summary>
        /// Predicate for columns whose name ends with an underscore plus Suffix, compared
        /// case-sensitively. Suffix A matches Total_A but neither TotalA nor Total_a, and a null
        /// Suffix tests only for a trailing underscore.
        /// </summary>
        public bool IsSuffixColumn(System.Data.DataColumn column)
        {
            return column.ColumnName.EndsWith("_" + this.Suffix);
        }
    }

    private sealed class AspectedByPlanetSetter
    {
        public ChartDataBuilder.AspectedContext AspectedContext;
        public ChartDataBuilder.ResearchCell Results;
        public int ValueIndex;
        /// <summary>
        /// Writes AspectedByPlanet[ValueIndex][ryp][AspectedContext.HouseIndex]. ryp is read from
        /// GlobalState.ChartData2 at call time, so its current value decides the second index.
        /// </summary>
        public void SetAspectedByPlanet(double value, int index)
        {
            if (value.ToString() == "NaN")
            {
                this.Results.Output += "0,";
            }
            else
            {
                ChartDataBuilder.ResearchCell cell = this.Results;
                cell.Output = cell.Output + Math.Round(value, 2) + ",";
            }
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._DashaVariablesForResearch.AspectedByPlanet[this.ValueIndex][(int)GlobalState.ChartData2.ryp][this.AspectedContext.HouseIndex][index + 1] = Convert.ToSingle(value);
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._DashaVariablesForResearch.AspectedByPlanet[this.ValueIndex][(int)GlobalState.ChartData2.ryp][this.AspectedContext.HouseIndex][0] = Convert.ToSingle(this.Results.Source.Split(new char[]
            {
                ','
            })[this.ValueIndex]);
        }
    }

    private sealed class LordAstroCounter
    {
        public ChartDataBuilder.ResearchCell Results;
        public int ByteIndex;
        /// <summary>
        /// Buckets record row by RLord of values[ByteIndex] + 1, minus 1, which passes a 1-based
        /// argument and turns the result into a 0-based column. The (byte) cast wraps 255 + 1 to 0.
        /// </summary>
        public void CountLordAstro(byte[] values, int row)
        {
            for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
            {
                if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) || GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"])))
                {
                    this.Results.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][DallaRa.Astronomy.RLord((byte)(values[this.ByteIndex] + 1)) - 1]++;
                }
            }
        }
    }

    private sealed partial class DashaLordSetter
    {
        public ChartDataBuilder.ResearchCell Results;
        public int ValueIndex;
        /// <summary>
        /// Follows the setter pattern, but DashaLord has one more level, and the fixed 0 after
        /// ttl.HouseIndex means only that sub-slice is written. ryp and ttl.HouseIndex must be set
        /// before the call.
        /// </summary>
        public void SetDashaLord(double value, int index)
        {
            if (value.ToString() == "NaN")
            {
                this.Results.Output += "0,";
            }
            else
            {
                ChartDataBuilder.ResearchCell cell = this.Results;
                cell.Output = cell.Output + Math.Round(value, 2) + ",";
            }
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._DashaVariablesForResearch.DashaLord[this.ValueIndex][(int)GlobalState.ChartData2.ryp][this.ttl.HouseIndex][0][index + 1] = Convert.ToSingle(value);
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._DashaVariablesForResearch.DashaLord[this.ValueIndex][(int)GlobalState.ChartData2.ryp][this.ttl.HouseIndex][0][0] = Convert.ToSingle(this.Results.Source.Split(new char[]
            {
                ','
            })[this.ValueIndex]);
        }
    }

    /// <summary>
    /// Builds a comma-terminated list of numbers in Text.
    /// </summary>
    private sealed class ResultRecorder
    {
        public string Text;

        /// <summary>
        /// Appends value and a comma, so calls with 3 and then 5 on an empty Text give "3,5,". A
        /// null Text behaves as empty, because string concatenation treats null as empty.
        /// </summary>
        public void AppendValue(int value, int index)
        {
            this.Text = this.Text + value.ToString() + ",";
        }

        /// <summary>
        /// Appends value, not index, so for the same call it produces the same text as AppendValue.
        /// </summary>
        public void AppendIndex(int value, int index)
        {
            this.Text = this.Text + value.ToString() + ",";
        }
    }

    private sealed class SubGroupZeroSignCounter
    {
        public int RowIndex;
        /// <summary>
        /// Mirrors CountBlockSubGroups but reads sbd, uses second index 0 and takes the lord from
        /// RecordDasaLords[RowIndex][0]. The two counters therefore fill different slices of
        /// NatalTensorNine.
        /// </summary>
        public void CountZeroSignSubGroups(int value, int index)
        {
            // A zero sbd entry means no entry and is skipped, which also avoids slot -1.
            if (GlobalState.ChartData2.sbd[this.RowIndex][index] != 0)
            {
                for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
                {
                    if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[this.RowIndex]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
                    {
                        GlobalState.ChartData2.NatalTensorNine[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][0][(int)GlobalState.ChartData2.RecordDasaLords[this.RowIndex][0]][GlobalState.ChartData2.sbd[this.RowIndex][index] - 1] += 1.0;
                        GlobalState.ChartData2.NatalTensorNine[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][0][0][GlobalState.ChartData2.sbd[this.RowIndex][index] - 1] += 1.0;
                    }
                    if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[this.RowIndex]["SubGroupNo"])))
                    {
                        GlobalState.ChartData2.NatalTensorNine[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][0][(int)GlobalState.ChartData2.RecordDasaLords[this.RowIndex][0]][GlobalState.ChartData2.sbd[this.RowIndex][index] - 1] += 1.0;
                        GlobalState.ChartData2.NatalTensorNine[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][0][0][GlobalState.ChartData2.sbd[this.RowIndex][index] - 1] += 1.0;
                    }
                }
            }
        }
    }

    private sealed class DashaLordInNakSetter
    {
        public ChartDataBuilder.AspectedContext AspectedContext;
        public ChartDataBuilder.ResearchCell Results;
        public int ValueIndex;
        /// <summary>
        /// Writes DashaLordInNakofPlanet along the same path as SetAspectedByPlanet,
        /// [ValueIndex][ryp][AspectedContext.HouseIndex], with values in column index + 1 and the
        /// Source figure in column 0.
        /// </summary>
        public void SetDashaLordInNak(double value, int index)
        {
            if (value.ToString() == "NaN")
            {
                this.Results.Output += "0,";
            }
            else
            {
                ChartDataBuilder.ResearchCell cell = this.Results;
                cell.Output = cell.Output + Math.Round(value, 2) + ",";
            }
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._DashaVariablesForResearch.DashaLordInNakofPlanet[this.ValueIndex][(int)GlobalState.ChartData2.ryp][this.AspectedContext.HouseIndex][index + 1] = Convert.ToSingle(value);
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._DashaVariablesForResearch.DashaLordInNakofPlanet[this.ValueIndex][(int)GlobalState.ChartData2.ryp][this.AspectedContext.HouseIndex][0] = Convert.ToSingle(this.Results.Source.Split(new char[]
            {
                ','
            })[this.ValueIndex]);
        }
    }

    private sealed class AspectsLordSetter
    {
        public ChartDataBuilder.AspectedContext AspectedContext;
        public ChartDataBuilder.ResearchCell Results;
        public int ValueIndex;
        /// <summary>
        /// Writes AspectsLordofHouse at [ValueIndex][ryp][AspectedContext.HouseIndex]. A NaN shows
        /// as 0 in Output but is stored as NaN, and a stored NaN in any column carries into the
        /// weighted sums that read it.
        /// </summary>
        public void SetAspectsLordOfHouse(double value, int index)
        {
            if (value.ToString() == "NaN")
            {
                this.Results.Output += "0,";
            }
            else
            {
                ChartDataBuilder.ResearchCell cell = this.Results;
                cell.Output = cell.Output + Math.Round(value, 2) + ",";
            }
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._DashaVariablesForResearch.AspectsLordofHouse[this.ValueIndex][(int)GlobalState.ChartData2.ryp][this.AspectedContext.HouseIndex][index + 1] = Convert.ToSingle(value);
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._DashaVariablesForResearch.AspectsLordofHouse[this.ValueIndex][(int)GlobalState.ChartData2.ryp][this.AspectedContext.HouseIndex][0] = Convert.ToSingle(this.Results.Source.Split(new char[]
            {
                ','
            })[this.ValueIndex]);
        }
    }

    private sealed class TransitPlanetHouseLordSetter
    {
        public ChartDataBuilder.SubGroupSignCounter2 SignCounter;
        public ChartDataBuilder.Anchor MatchContext;
        public ChartDataBuilder.ResearchCell Results;
        public int ValueIndex;
        /// <summary>
        /// Writes TrPlnOverHL, taking the second index from SignCounter.SignIndex and the third
        /// from MatchContext.Value + 1, the pair SubGroupSignCounter2 uses for its lookups.
        /// SignCounter must be assigned before the call.
        /// </summary>
        public void SetTransitPlanetHouseLord(double value, int index)
        {
            if (value.ToString() == "NaN")
            {
                this.Results.Output += "0,";
            }
            else
            {
                ChartDataBuilder.ResearchCell cell = this.Results;
                cell.Output = cell.Output + Math.Round(value, 2) + ",";
            }
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._TransitVariablesForResearch.TrPlnOverHL[this.ValueIndex][this.SignCounter.SignIndex][this.MatchContext.Value + 1][index + 1] = Convert.ToSingle(value);
            GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Results.ResearchTypeIndex][(int)this.Results.ChartIndex][(int)this.Results.GroupIndex][(int)this.Results.SubTypeIndex][(int)this.Results.VariableIndex]._TransitVariablesForResearch.TrPlnOverHL[this.ValueIndex][this.SignCounter.SignIndex][this.MatchContext.Value + 1][0] = Convert.ToSingle(this.Results.Source.Split(new char[]
            {
                ','
            })[this.ValueIndex]);
        }
    }

    private sealed class DashaLordInNakLordRows
    {
        public ChartDataBuilder.ChartRowState Output;
        public ChartDataBuilder.ChartPosition ChartPosition;
        public ChartDataBuilder.ChartInfo HouseContext;
        public ChartDataBuilder.FilterCursor SubjectIndex;
        public ChartDataBuilder.ChartCursor PeriodContext;
        public ChartDataBuilder.LordState LordState;
        public ChartDataBuilder.ReportInfo TableContext;
        public int HouseIndex;
        /// <summary>
        /// Row builder over DashaLordInNakofLordofHouse, labelled inNakoflordofHouse-. Any other
        /// builder given the same LordState shares its Scale, Ratio and Total.
        /// </summary>
        public void AddDashaLordInNakLordRow(int value, int index)
        {
            this.LordState.Weight = 0f;
            for (byte i = 0; i < this.LordState.Count; i++)
            {
                // For each i below Count, adds column value times column 0 of the same slice.
                this.LordState.Weight += GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.PeriodContext.Value][(int)this.SubjectIndex.Value][(int)this.Output.Status][(int)this.ChartPosition.Value][(int)this.LordState.Tone]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[(int)i][(int)this.LordState.Kind][this.HouseIndex][value] * GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.PeriodContext.Value][(int)this.SubjectIndex.Value][(int)this.Output.Status][(int)this.ChartPosition.Value][(int)this.LordState.Tone]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[(int)i][(int)this.LordState.Kind][this.HouseIndex][0];
            }
            this.LordState.Scale += this.LordState.Weight;
            this.LordState.Ratio += this.LordState.Weight;
            // Zero-weight rows are dropped only when Enabled is set.
            if (this.TableContext.Enabled && this.LordState.Weight == 0f)
            {
                return;
            }
            this.Output.Row = this.TableContext.Table.NewRow();
            this.Output.Row["SNo"] = this.LordState.Total++;
            this.Output.Row["Filter"] = this.LordState.Title;
            this.Output.Row["Chart"] = this.LordState.Labels[this.TableContext.Owner.MapSignCodeToIndex(this.LordState.Mode)];
            this.Output.Row["Graph"] = string.Concat(new object[]
            {
                this.LordState.Tags[this.LordState.Kind], 
                "inNakoflordofHouse-", 
                this.LordState.Names[this.HouseIndex]
            });
            this.Output.Row["Value"] = Convert.ToSingle(string.Format("{0:f2}", value));
            this.Output.Row["Total"] = Convert.ToSingle(string.Format("{0:f2}", this.LordState.Weight));
            this.TableContext.Table.Rows.Add(this.Output.Row);
        }
    }

    private sealed partial class RowHolder
    {
        public ChartDataBuilder.HouseCounter2 HouseCounter;
        public ChartDataBuilder.ResearchCell Record;
        public int Index;
    }
}

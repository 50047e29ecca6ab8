/*
 * These nested classes read the dasha-lord research variables of the chart data and add them into
 * running totals for research results. Each accumulator chooses one variable set from the
 * five-level _ResearchTypeVariables array, using small holder objects that several instances share
 * by reference. It then adds the product of one entry and entry 0 of the same row to a Total kept
 * on a shared state object. Accumulate methods never reset that Total, so the caller owns
 * resetting it. The four Aggregate methods reset their total, sum over the first dimension up to
 * Filter.Count, and fold the result into the first matching DataTable row by raising GrandTotal
 * and TotalRec. The remaining classes wrap single values, expose fields under alias names, or
 * divide a sum by a per-index count.
 */
using System;
using System.Windows.Controls;

namespace Horoscope
{
    public partial class Research_Control : UserControl
    {
        private sealed partial class AspectHouseClosure
        {
            /// <summary>
            /// Builds one sum for the nak-of-lord-of-house variable at position index, then adds it
            /// to the matching results row. The five indexes into _ResearchTypeVariables come from
            /// ChartIndex, CategoryIndex, ResultSet.Sign, DivisionIndex.Position and Filter.Index.
            /// The slot argument plays no part in the result.
            /// </summary>
            public void Aggregate(int index, int slot)
            {
                // Clearing the total first makes each call contribute only its own sum. Without
                // it, the sum from the previous call would be added to GrandTotal a second time.
                ResultSet.Total = 0f;
                // p walks the first dimension of the variable array from 0 to Filter.Count - 1.
                // Because p is a byte, this relies on Filter.Count staying at or below 255.
                for (byte p = 0; p < Filter.Count; p++)
                {
                    // The lookup does not depend on p, so every pass reads the same variable set,
                    // and only the first-dimension index changes.
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ChartIndex.Value][CategoryIndex.Value][ResultSet.Sign][DivisionIndex.Position][Filter.Index]._DashaVariablesForResearch;
                    // Multiplies entry index by entry 0 of the same row. For example, with values
                    // 3 and 2 the total grows by 6, and a zero in entry 0 adds nothing for that p.
                    ResultSet.Total += variables.DashaLordInNakofLordofHouse[p][(int)Chart.Rating][Lord][index] * variables.DashaLordInNakofLordofHouse[p][(int)Chart.Rating][Lord][0];
                }
                // Linear search over the results table. Only the first row that satisfies all
                // three tests is updated.
                for (int s = 0; s < Chart.Table.Rows.Count; s++)
                {
                    var row = Chart.Table.Rows[s];
                    // A row matches when Graph equals the label for the current rating plus
                    // "inNakoflordofHouse-" plus the sign text for Lord, Filter starts with the
                    // filter name followed by a hyphen, and Chart names the current chart type.
                    // The trailing hyphen keeps a filter named "Age" from matching a row whose
                    // Filter begins with "Ages-".
                    if (row["Graph"].ToString() == Chart.Labels[(int)Chart.Rating] + "inNakoflordofHouse-" + Chart.Signs[Lord]
                        && row["Filter"].ToString().StartsWith(Filter.Name + "-")
                        && row["Chart"].ToString() == Chart.Names[(int)Chart.Period.GetIndex(GlobalState.ChartData2.ChartTypeToken)])
                    {
                        // The cells hold boxed objects, so they are converted to float and int
                        // before adding. TotalRec counts how many sums went into GrandTotal, so a
                        // caller can later average them.
                        row["GrandTotal"] = Convert.ToSingle(row["GrandTotal"]) + ResultSet.Total;
                        row["TotalRec"] = Convert.ToInt32(row["TotalRec"]) + 1;
                        // Returning after the first match leaves later duplicate rows unchanged.
                        // If no row matches, the sum is left in ResultSet.Total and nothing is
                        // recorded in the table.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the selection for summing the with-lord-of-houses variable over every
        /// first-dimension entry. The index order is ModeIndex, FilterCounter, PhaseIndex,
        /// SecondaryIndex, then State.Mode.
        /// </summary>
        private sealed class DashaSignLordContext
        {
            // The other pieces read these fields under these names.
            public FilterIndexCounter FilterIndex { get { return FilterCounter; } set { FilterCounter = value; } }
            /// <summary>
            /// Index and Slot are one field, so setting either one moves the lord slot used as the
            /// third array index.
            /// </summary>
            public int Index { get { return Slot; } set { Slot = value; } }
            public ChartValueHolder PhaseIndex;
            public ChartIndexCounter SecondaryIndex;
            public FilterIndexCounter FilterCounter;
            public AmountState ModeIndex;
            public ResearchState State;
            public int Slot;

            /// <summary>
            /// Adds, for each p below State.Count, entry index times entry 0 of the row chosen by
            /// p, State.Level and Slot. State.Total is not cleared here, so repeated calls keep
            /// growing it.
            /// </summary>
            public void Accumulate(int index, int slot)
            {
                for (byte p = 0; p < State.Count; p++)
                {
                    // PhaseIndex.Value and State.Mode are cast to int because they are used as
                    // array positions.
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ModeIndex.Value][FilterCounter.Value][(int)PhaseIndex.Value][SecondaryIndex.Value][(int)State.Mode]._DashaVariablesForResearch;
                    State.Total += variables.DashaLordIsWithLordofHouses[p][(int)State.Level][Slot][index] * variables.DashaLordIsWithLordofHouses[p][(int)State.Level][Slot][0];
                }
            }
        }

        /// <summary>
        /// Adds one term of the nak-of-lord-of-house variable to LordSlot.Total. It reads the first
        /// dimension from LordSlot.Gender instead of looping over it.
        /// </summary>
        private sealed class NakofLordHouseAccumulator
        {
            /// <summary>
            /// The shared context supplies the sign used as the third index of the variable-set
            /// lookup.
            /// </summary>
            public HouseLordContext Context;
            public ChartTypeIndex ChartType;
            public FilterIndex TertiaryIndex;
            public PrimaryIndexHolder PrimaryIndex;
            public HouseIndexHolder HouseIndex;
            public LordSlotState LordSlot;
            public int SlotIndex;

            public void Accumulate(int index, int slot)
            {
                // The index order is PrimaryIndex, TertiaryIndex, Context.Sign, ChartType, then
                // HouseIndex. Other collectors that share these holders read the same variable
                // set.
                var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[PrimaryIndex.Value][TertiaryIndex.Value][Context.Sign][ChartType.Value][HouseIndex.Value]._DashaVariablesForResearch;
                // Entry 0 of the row weights entry index. For example, 5 times 0.5 adds 2.5, and
                // Gender and Level choose the row together with SlotIndex.
                LordSlot.Total += variables.DashaLordInNakofLordofHouse[(int)LordSlot.Gender][(int)LordSlot.Level][SlotIndex][index] * variables.DashaLordInNakofLordofHouse[(int)LordSlot.Gender][(int)LordSlot.Level][SlotIndex][0];
            }
        }

        /// <summary>
        /// Shared selection state for the house-lord collectors: the current sign, the per-level
        /// dasha lords, and the holders for the other indexes.
        /// </summary>
        private sealed class HouseLordContext
        {
            // The other pieces read these fields under these names.
            public byte[] DashaLords { get { return Signs; } set { Signs = value; } }
            /// <summary>
            /// The setter casts to byte, so only values 0 to 255 are stored unchanged.
            /// </summary>
            public int OptionValue { get { return Sign; } set { Sign = (byte)value; } }
            public PrimaryIndexHolder Rule { get { return Primary; } set { Primary = value; } }
            /// <summary>
            /// Sex is another name for the House holder, and both refer to one HouseIndexHolder
            /// instance.
            /// </summary>
            public HouseIndexHolder Sex { get { return House; } set { House = value; } }
            public LordSlotState State { get { return Slot; } set { Slot = value; } }
            public ChartTypeIndex Subgroup;
            public FilterIndex Filter;
            public PrimaryIndexHolder Primary;
            public HouseIndexHolder House;
            public LordSlotState Slot;
            public byte[] Signs;
            public byte Sign;

            /// <summary>
            /// Returns true when value is not the lord stored for the current level. For example,
            /// with Signs = {4, 7} and level 1, passing 7 gives false and passing 4 gives true.
            /// </summary>
            public bool DiffersAt(int value)
            {
                return value != Signs[(int)Slot.Level];
            }
        }

        /// <summary>
        /// Carries the state shared by the accumulators that add into Total: level, gender and
        /// index bytes, plus per-index record counts. Several accumulators holding the same
        /// instance add into one sum, and nothing here resets it.
        /// </summary>
        private sealed class HouseDivisor
        {
            // The other pieces read these fields under these names.
            public int DashaLevel { get { return Level; } set { Level = (byte)value; } }
            /// <summary>
            /// Rating is a read-only view of Level, and DashaLevel writes the same byte. Setting
            /// DashaLevel therefore changes what Rating returns.
            /// </summary>
            public int Rating { get { return Level; } }
            public int FilterIndex { get { return Index; } }
            public int SexIndex { get { return Gender; } set { Gender = (byte)value; } }
            /// <summary>
            /// SubGroupIndex and the read-only FilterIndex both expose Index, which is also the
            /// fifth position of the variable-set lookup.
            /// </summary>
            public int SubGroupIndex { get { return Index; } set { Index = (byte)value; } }
            public int[] TotalRecords { get { return Counts; } set { Counts = value; } }
            public float Total;
            public byte Level;
            public byte Gender;
            public byte Index;
            public int[] Counts;

            /// <summary>
            /// Divides in double arithmetic by the count at index. For example, 12.0 with a count
            /// of 4 gives 3.0. A zero count yields infinity, or NaN when value is also 0, and no
            /// exception is thrown.
            /// </summary>
            public double Divide(double value, int index)
            {
                return value / Counts[index];
            }
        }

        /// <summary>
        /// Builds the aspects-lord-of-house sum and records it in the results table, in the same
        /// way as AspectHouseClosure. The indexes are Root, Category, State.Sign, Cursor.Position
        /// and Filter.Index, and the row comes from Source.Rating and Slot.
        /// </summary>
        private sealed class AspectPlanetClosure
        {
            // The other pieces read these fields under these names.
            public CategoryIndexHolder CategoryIndex { get { return Category; } set { Category = value; } }
            public ChartTypeCursor ElementIndex { get { return Cursor; } set { Cursor = value; } }
            public IndexState RootIndex { get { return Root; } set { Root = value; } }
            public int SlotIndex { get { return Slot; } set { Slot = value; } }
            public LordHouseState State;
            public ChartTypeCursor Cursor;
            public CategoryIndexHolder Category;
            public IndexState Root;
            public FilterConfig Filter;
            public ChartData Source;
            public int Slot;

            /// <summary>
            /// Clears State.Total, adds the product of entry index and entry 0 for p from 0 to
            /// Filter.Count - 1, then updates only the first matching row.
            /// </summary>
            public void Aggregate(int index, int slot)
            {
                State.Total = 0f;
                for (byte p = 0; p < Filter.Count; p++)
                {
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Root.Value][Category.Value][State.Sign][Cursor.Position][Filter.Index]._DashaVariablesForResearch;
                    State.Total += variables.AspectsLordofHouse[p][(int)Source.Rating][Slot][index] * variables.AspectsLordofHouse[p][(int)Source.Rating][Slot][0];
                }
                for (int s = 0; s < Source.Table.Rows.Count; s++)
                {
                    var row = Source.Table.Rows[s];
                    // The graph key uses the text "AspectsLordofHouses-" plus the sign text for
                    // Slot. The filter and chart tests match those in the nak-of-lord-of-house
                    // aggregation.
                    if (row["Graph"].ToString() == Source.Labels[(int)Source.Rating] + "AspectsLordofHouses-" + Source.Signs[Slot]
                        && row["Filter"].ToString().StartsWith(Filter.Name + "-")
                        && row["Chart"].ToString() == Source.Names[(int)Source.Period.GetIndex(GlobalState.ChartData2.ChartTypeToken)])
                    {
                        // Adds the sum to GrandTotal and counts one more record in TotalRec. Later
                        // matching rows are skipped by the return.
                        row["GrandTotal"] = Convert.ToSingle(row["GrandTotal"]) + State.Total;
                        row["TotalRec"] = Convert.ToInt32(row["TotalRec"]) + 1;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one term of the is-lord-of-houses variable to the shared Divisor.Total. Gender and
        /// Level come from the divisor, and Slot picks the lord.
        /// </summary>
        private sealed class LordHouseCallback
        {
            // The other pieces read these fields under these names.
            public int PlanetIndex { get { return Slot; } set { Slot = value; } }
            public FilterIndexState StyleIndex { get { return FilterState; } set { FilterState = value; } }
            public FilterIterationState SubsetIndex { get { return Iteration; } set { Iteration = value; } }
            public ChartRowCursor ViewIndex { get { return Row; } set { Row = value; } }
            public HouseSignComparer SignComparer;
            public FilterIterationState Iteration;
            public FilterIndexState FilterState;
            public ChartRowCursor Row;
            public HouseDivisor Divisor;
            public int Slot;

            public void Accumulate(int index, int slot)
            {
                // The index order is Row.Position, FilterState.Value, SignComparer.Sign,
                // Iteration.Step, then Divisor.Index. This matches the other accumulators built on
                // HouseDivisor.
                var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Row.Position][FilterState.Value][SignComparer.Sign][Iteration.Step][Divisor.Index]._DashaVariablesForResearch;
                Divisor.Total += variables.DashaLordIsLordofHouses[Divisor.Gender][Divisor.Level][Slot][index] * variables.DashaLordIsLordofHouses[Divisor.Gender][Divisor.Level][Slot][0];
            }
        }

        /// <summary>
        /// Adds one aspects-lord-of-house term to Planet.Total. It takes the first dimension from
        /// the global ActiveSet.Sex at the moment of each call.
        /// </summary>
        private sealed class AspectLordState
        {
            public GenderSelector Selector;
            public ChartTypeLoop ChartType;
            public BranchIndexHolder Branch;
            public AgeState Age;
            public PlanetState Planet;
            public int Slot;

            public void Accumulate(int index, int slot)
            {
                // The index order is Age, Branch, Selector, ChartType, then Planet.Index.
                var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Age.Value][Branch.Value][Selector.Value][ChartType.Value][Planet.Index]._DashaVariablesForResearch;
                // Because the sex index is read from global state on every call, changing
                // ActiveSet.Sex between calls moves later terms to another row.
                Planet.Total += variables.AspectsLordofHouse[(int)DallaRa.GlobalFunction.ActiveSet.Sex][Planet.Level][Slot][index] * variables.AspectsLordofHouse[(int)DallaRa.GlobalFunction.ActiveSet.Sex][Planet.Level][Slot][0];
            }
        }

        /// <summary>
        /// Adds one aspected-by-lord-of-house term to the shared Divisor.Total. The indexes match
        /// LordHouseCallback, so both can feed the same divisor total.
        /// </summary>
        private sealed class AspectedByLordHouseAccumulator
        {
            // The other pieces read these fields under these names.
            public int PlanetIndex { get { return Slot; } set { Slot = value; } }
            public FilterIndexState StyleIndex { get { return FilterState; } set { FilterState = value; } }
            public FilterIterationState SubsetIndex { get { return Iteration; } set { Iteration = value; } }
            public ChartRowCursor ViewIndex { get { return Row; } set { Row = value; } }
            public HouseSignComparer SignComparer;
            public FilterIterationState Iteration;
            public FilterIndexState FilterState;
            public ChartRowCursor Row;
            public HouseDivisor Divisor;
            public int Slot;

            public void Accumulate(int index, int slot)
            {
                var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Row.Position][FilterState.Value][SignComparer.Sign][Iteration.Step][Divisor.Index]._DashaVariablesForResearch;
                Divisor.Total += variables.AspectedByLordofHouse[Divisor.Gender][Divisor.Level][Slot][index] * variables.AspectedByLordofHouse[Divisor.Gender][Divisor.Level][Slot][0];
            }
        }

        /// <summary>
        /// Adds one aspected-by-lord-of-house term to LordSlot.Total. Context supplies the sign,
        /// and LordSlot supplies the gender and level of the row.
        /// </summary>
        private sealed class AspectSignCollector
        {
            // The other pieces read these fields under these names.
            public int Index { get { return SlotIndex; } set { SlotIndex = value; } }
            public LordSlotState State { get { return LordSlot; } set { LordSlot = value; } }
            public HouseLordContext Context;
            public ChartTypeIndex ChartType;
            public FilterIndex Filter;
            public PrimaryIndexHolder PrimaryIndex;
            public HouseIndexHolder HouseIndex;
            public LordSlotState LordSlot;
            public int SlotIndex;

            public void Accumulate(int index, int slot)
            {
                var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[PrimaryIndex.Value][Filter.Value][Context.Sign][ChartType.Value][HouseIndex.Value]._DashaVariablesForResearch;
                LordSlot.Total += variables.AspectedByLordofHouse[(int)LordSlot.Gender][(int)LordSlot.Level][SlotIndex][index] * variables.AspectedByLordofHouse[(int)LordSlot.Gender][(int)LordSlot.Level][SlotIndex][0];
            }
        }

        /// <summary>
        /// Adds the with-planet term for one slot. AspectIndex picks the row, and the planet number
        /// stored for the slot picks the entry.
        /// </summary>
        private sealed class PlanetAspectCollector
        {
            // The other pieces read these fields under these names.
            public HouseIndexHolder Sex { get { return HouseIndex; } set { HouseIndex = value; } }
            public AspectIndexHolder AspectIndex;
            public HouseLordContext Context;
            public ChartTypeIndex Subgroup;
            public FilterIndex TertiaryIndex;
            public PrimaryIndexHolder PrimaryIndex;
            public HouseIndexHolder HouseIndex;
            public LordSlotState LordSlot;
            public int[] Indices;

            public void Accumulate(int index, int slot)
            {
                // A zero planet number is skipped. Otherwise it would pick entry 0 and add entry 0
                // times itself.
                if (Indices[slot] != 0)
                {
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[PrimaryIndex.Value][TertiaryIndex.Value][Context.Sign][Subgroup.Value][HouseIndex.Value]._DashaVariablesForResearch;
                    // For example, Indices[slot] = 3 with entry 3 = 2 and entry 0 = 4 adds 8 to
                    // LordSlot.Total.
                    LordSlot.Total += variables.DashaLordWithPlanet[(int)LordSlot.Gender][(int)LordSlot.Level][AspectIndex.Value][Indices[slot]] * variables.DashaLordWithPlanet[(int)LordSlot.Gender][(int)LordSlot.Level][AspectIndex.Value][0];
                }
            }
        }

        /// <summary>
        /// Sums the aspected-by-lord-of-house variable over the first dimension and records the sum
        /// in the first matching results row. The State.Total it writes is on the shared
        /// LordHouseState.
        /// </summary>
        private sealed class AspectedByLordHouseTableAggregator
        {
            public LordHouseState State;
            public ChartTypeCursor ElementIndex;
            public CategoryIndexHolder CategoryIndex;
            public IndexState RootIndex;
            public FilterConfig Filter;
            public ChartData Source;
            public int SlotIndex;

            public void Aggregate(int index, int slot)
            {
                // The reset is needed because State is shared, and it may still hold the sum from
                // an earlier aggregation.
                State.Total = 0f;
                for (byte p = 0; p < Filter.Count; p++)
                {
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[RootIndex.Value][CategoryIndex.Value][State.Sign][ElementIndex.Position][Filter.Index]._DashaVariablesForResearch;
                    State.Total += variables.AspectedByLordofHouse[p][(int)Source.Rating][SlotIndex][index] * variables.AspectedByLordofHouse[p][(int)Source.Rating][SlotIndex][0];
                }
                for (int s = 0; s < Source.Table.Rows.Count; s++)
                {
                    var row = Source.Table.Rows[s];
                    // The graph key is "AspectedbyLordofHouses-" plus the sign text for SlotIndex.
                    // A row with any other graph name is not updated.
                    if (row["Graph"].ToString() == Source.Labels[(int)Source.Rating] + "AspectedbyLordofHouses-" + Source.Signs[SlotIndex]
                        && row["Filter"].ToString().StartsWith(Filter.Name + "-")
                        && row["Chart"].ToString() == Source.Names[(int)Source.Period.GetIndex(GlobalState.ChartData2.ChartTypeToken)])
                    {
                        // GrandTotal holds the running sum and TotalRec the number of sums added.
                        // If no row matches, only State.Total keeps the result.
                        row["GrandTotal"] = Convert.ToSingle(row["GrandTotal"]) + State.Total;
                        row["TotalRec"] = Convert.ToInt32(row["TotalRec"]) + 1;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the with-planet term for the planet stored at the given slot. Column picks the row,
        /// and the first dimension comes from the global ActiveSet.Sex.
        /// </summary>
        private sealed class LordOfPlanetState
        {
            public ColumnIndexHolder Column;
            public GenderSelector Gender;
            public ChartTypeLoop QuaternaryIndex;
            public BranchIndexHolder Branch;
            public AgeState Age;
            public PlanetState State;
            public int[] Planets;

            public void Accumulate(int index, int slot)
            {
                // Slots holding 0 are skipped, because entry 0 is the weight and would otherwise
                // be squared into the total.
                if (Planets[slot] != 0)
                {
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Age.Value][Branch.Value][Gender.Value][QuaternaryIndex.Value][State.Index]._DashaVariablesForResearch;
                    State.Total += variables.DashaLordWithPlanet[(int)DallaRa.GlobalFunction.ActiveSet.Sex][State.Level][Column.Value][Planets[slot]] * variables.DashaLordWithPlanet[(int)DallaRa.GlobalFunction.ActiveSet.Sex][State.Level][Column.Value][0];
                }
            }
        }

        /// <summary>
        /// Shared by the table aggregators: the sign used as the third index, the per-rating lords,
        /// and the Total they reset and fill.
        /// </summary>
        private sealed class LordHouseState
        {
            public ChartTypeCursor ElementIndex;
            public CategoryIndexHolder CategoryIndex;
            public IndexState RootIndex;
            public FilterConfig Filter;
            public ChartData Source;
            public byte[] Signs;
            public byte Sign;
            public float Total;

            /// <summary>
            /// True when value differs from the lord stored at Source.Rating. For example, Signs =
            /// {2, 9} with rating 1 gives false only for 9.
            /// </summary>
            public bool IsDifferentLord(int value)
            {
                return value != Signs[(int)Source.Rating];
            }
        }

        /// <summary>
        /// Holds one value, and DiffersFromValue returns true for any other value. For example,
        /// with Value 5, passing 5 gives false.
        /// </summary>
        private sealed class PlanetFilter
        {
            public int Value;

            public bool DiffersFromValue(int value)
            {
                return value != Value;
            }
        }

        /// <summary>
        /// Adds one aspects-lord-of-house term to the shared Divisor.Total, using the same index
        /// order as the other HouseDivisor accumulators.
        /// </summary>
        private sealed class AspectsHouseAccumulator
        {
            public HouseSignComparer SignComparer;
            public FilterIterationState SubsetIndex;
            public FilterIndexState StyleIndex;
            public ChartRowCursor ViewIndex;
            public HouseDivisor Divisor;
            public int SlotIndex;

            public void Accumulate(int index, int slot)
            {
                var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ViewIndex.Position][StyleIndex.Value][SignComparer.Sign][SubsetIndex.Step][Divisor.Index]._DashaVariablesForResearch;
                Divisor.Total += variables.AspectsLordofHouse[Divisor.Gender][Divisor.Level][SlotIndex][index] * variables.AspectsLordofHouse[Divisor.Gender][Divisor.Level][SlotIndex][0];
            }
        }

        /// <summary>
        /// Sums the nak-of-lord-of-house variable over every first-dimension entry below
        /// State.Count, adding to State.Total without resetting it.
        /// </summary>
        private sealed class DashaNakLordContext
        {
            // The other pieces read these fields under these names.
            public ChartIndexCounter ChartIndex { get { return Chart; } set { Chart = value; } }
            public FilterIndexCounter FilterIndex { get { return FilterCounter; } set { FilterCounter = value; } }
            /// <summary>
            /// Index is Slot, the lord position used as the third array index.
            /// </summary>
            public int Index { get { return Slot; } set { Slot = value; } }
            public AmountState RuleIndex { get { return Amount; } set { Amount = value; } }
            public ChartValueHolder ChartValue;
            public ChartIndexCounter Chart;
            public FilterIndexCounter FilterCounter;
            public AmountState Amount;
            public ResearchState State;
            public int Slot;

            public void Accumulate(int index, int slot)
            {
                for (byte p = 0; p < State.Count; p++)
                {
                    // The index order is Amount, FilterCounter, ChartValue, Chart, then
                    // State.Mode, and the lookup does not change with p.
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Amount.Value][FilterCounter.Value][(int)ChartValue.Value][Chart.Value][(int)State.Mode]._DashaVariablesForResearch;
                    State.Total += variables.DashaLordInNakofLordofHouse[p][(int)State.Level][Slot][index] * variables.DashaLordInNakofLordofHouse[p][(int)State.Level][Slot][0];
                }
            }
        }

        /// <summary>
        /// Divides a sum by the count stored at an index. A zero count produces infinity or NaN in
        /// double arithmetic rather than an exception.
        /// </summary>
        private sealed class ArrayRatioCalculator
        {
            public int[] Counts;

            public double Divide(double value, int index)
            {
                return value / Counts[index];
            }
        }

        /// <summary>
        /// Adds one aspected-by-lord-of-house term to Planet.Total. The first dimension comes from
        /// the global ActiveSet.Sex.
        /// </summary>
        private sealed class AspectLordListState
        {
            public GenderSelector Selector;
            public ChartTypeLoop ChartType;
            public BranchIndexHolder Branch;
            public AgeState Age;
            public PlanetState Planet;
            public int Slot;

            public void Accumulate(int index, int slot)
            {
                var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Age.Value][Branch.Value][Selector.Value][ChartType.Value][Planet.Index]._DashaVariablesForResearch;
                Planet.Total += variables.AspectedByLordofHouse[(int)DallaRa.GlobalFunction.ActiveSet.Sex][Planet.Level][Slot][index] * variables.AspectedByLordofHouse[(int)DallaRa.GlobalFunction.ActiveSet.Sex][Planet.Level][Slot][0];
            }
        }

        /// <summary>
        /// Adds one aspects-lord-of-house term to LordSlot.Total. The variable set is chosen by
        /// Primary, Filter, Context.Sign, ChartType and House.
        /// </summary>
        private sealed class AspectHouseCollector
        {
            // The other pieces read these fields under these names.
            public int Index { get { return SlotIndex; } set { SlotIndex = value; } }
            /// <summary>
            /// Rule and Sex write straight through to Primary and House. Replacing either holder
            /// here does not change the holders of other collectors.
            /// </summary>
            public PrimaryIndexHolder Rule { get { return Primary; } set { Primary = value; } }
            public HouseIndexHolder Sex { get { return House; } set { House = value; } }
            public HouseLordContext Context;
            public ChartTypeIndex ChartType;
            public FilterIndex Filter;
            public PrimaryIndexHolder Primary;
            public HouseIndexHolder House;
            public LordSlotState LordSlot;
            public int SlotIndex;

            public void Accumulate(int index, int slot)
            {
                var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Primary.Value][Filter.Value][Context.Sign][ChartType.Value][House.Value]._DashaVariablesForResearch;
                LordSlot.Total += variables.AspectsLordofHouse[(int)LordSlot.Gender][(int)LordSlot.Level][SlotIndex][index] * variables.AspectsLordofHouse[(int)LordSlot.Gender][(int)LordSlot.Level][SlotIndex][0];
            }
        }

        /// <summary>
        /// Adds one is-lord-of-houses term to LordSlot.Total, using the same selection as
        /// AspectHouseCollector.
        /// </summary>
        private sealed class HouseLordCollector
        {
            // The other pieces read these fields under these names.
            public int Index { get { return SlotIndex; } set { SlotIndex = value; } }
            public PrimaryIndexHolder Rule { get { return Primary; } set { Primary = value; } }
            public HouseIndexHolder Sex { get { return House; } set { House = value; } }
            /// <summary>
            /// State is the LordSlot field, so the total read through State is the one this
            /// collector adds into.
            /// </summary>
            public LordSlotState State { get { return LordSlot; } set { LordSlot = value; } }
            public HouseLordContext Context;
            public ChartTypeIndex ChartType;
            public FilterIndex Filter;
            public PrimaryIndexHolder Primary;
            public HouseIndexHolder House;
            public LordSlotState LordSlot;
            public int SlotIndex;

            public void Accumulate(int index, int slot)
            {
                var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Primary.Value][Filter.Value][Context.Sign][ChartType.Value][House.Value]._DashaVariablesForResearch;
                LordSlot.Total += variables.DashaLordIsLordofHouses[(int)LordSlot.Gender][(int)LordSlot.Level][SlotIndex][index] * variables.DashaLordIsLordofHouses[(int)LordSlot.Gender][(int)LordSlot.Level][SlotIndex][0];
            }
        }

        /// <summary>
        /// Holds the current sign for the HouseDivisor accumulators, which read Sign as the third
        /// lookup index.
        /// </summary>
        private sealed class HouseSignComparer
        {
            // The other pieces read these fields under these names.
            public byte[] DashaLords { get { return Signs; } set { Signs = value; } }
            /// <summary>
            /// PlacementIndex writes Sign through a byte cast, so values are kept only in the 0 to
            /// 255 range.
            /// </summary>
            public int PlacementIndex { get { return Sign; } set { Sign = (byte)value; } }
            public ChartRowCursor ViewIndex { get { return Row; } set { Row = value; } }
            public FilterIterationState SubsetIndex;
            public FilterIndexState StyleIndex;
            public ChartRowCursor Row;
            public HouseDivisor Divisor;
            public byte[] Signs;
            public byte Sign;

            /// <summary>
            /// True when value differs from the lord stored for Divisor.Level. The level is shared
            /// with the divisor, so changing it there changes this test too.
            /// </summary>
            public bool IsDifferentSign(int value)
            {
                return value != Signs[Divisor.Level];
            }
        }

        /// <summary>
        /// Adds one nak-of-lord-of-house term to State.Total. The first dimension comes from the
        /// global ActiveSet.Sex, and the third from SlotIndex.
        /// </summary>
        private sealed class NakshatraLordState
        {
            public GenderSelector Selector;
            public ChartTypeLoop ChartType;
            public BranchIndexHolder Branch;
            public AgeState RegionIndex;
            public PlanetState State;
            public int SlotIndex;

            public void Accumulate(int index, int slot)
            {
                var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[RegionIndex.Value][Branch.Value][Selector.Value][ChartType.Value][State.Index]._DashaVariablesForResearch;
                State.Total += variables.DashaLordInNakofLordofHouse[(int)DallaRa.GlobalFunction.ActiveSet.Sex][State.Level][SlotIndex][index] * variables.DashaLordInNakofLordofHouse[(int)DallaRa.GlobalFunction.ActiveSet.Sex][State.Level][SlotIndex][0];
            }
        }

        /// <summary>
        /// Sums the with-planet variable over the first dimension for the planet stored at a slot.
        /// LordIndex picks the row.
        /// </summary>
        private sealed class DashaHouseLordContext
        {
            // The other pieces read these fields under these names.
            public FilterIndexCounter FilterIndex { get { return FilterCounter; } set { FilterCounter = value; } }
            /// <summary>
            /// Houses and Planets are the same array, so writes through either name are seen by
            /// Accumulate.
            /// </summary>
            public int[] Houses { get { return Planets; } set { Planets = value; } }
            public AmountState RuleIndex { get { return Amount; } set { Amount = value; } }
            public DashaCycleCounter LordIndex;
            public ChartValueHolder ChartValue;
            public ChartIndexCounter SecondaryIndex;
            public FilterIndexCounter FilterCounter;
            public AmountState Amount;
            public ResearchState State;
            public int[] Planets;

            public void Accumulate(int index, int slot)
            {
                // The zero check comes before the loop, so a zero slot adds nothing for any p.
                if (Planets[slot] != 0)
                {
                    for (byte p = 0; p < State.Count; p++)
                    {
                        var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Amount.Value][FilterCounter.Value][(int)ChartValue.Value][SecondaryIndex.Value][(int)State.Mode]._DashaVariablesForResearch;
                        // For each p the term is entry Planets[slot] times entry 0. For example,
                        // two passes with (3 x 2) and (1 x 2) add 8.
                        State.Total += variables.DashaLordWithPlanet[p][(int)State.Level][LordIndex.Value][Planets[slot]] * variables.DashaLordWithPlanet[p][(int)State.Level][LordIndex.Value][0];
                    }
                }
            }
        }

        /// <summary>
        /// Sums the aspects-lord-of-house variable over every first-dimension entry below
        /// SeriesTotal.Count. SeriesIndex picks the lord row.
        /// </summary>
        private sealed class AspectsSeriesAccumulator
        {
            // The other pieces read these fields under these names.
            public ChartIndexCounter ChartIndex { get { return Chart; } set { Chart = value; } }
            public AmountState RuleIndex { get { return Amount; } set { Amount = value; } }
            public ChartValueHolder PhaseIndex;
            public ChartIndexCounter Chart;
            public FilterIndexCounter TypeIndex;
            public AmountState Amount;
            public ResearchState SeriesTotal;
            public int SeriesIndex;

            public void Accumulate(int index, int slot)
            {
                for (byte p = 0; p < SeriesTotal.Count; p++)
                {
                    // The index order is Amount, TypeIndex, PhaseIndex, Chart, then
                    // SeriesTotal.Mode.
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Amount.Value][TypeIndex.Value][(int)PhaseIndex.Value][Chart.Value][(int)SeriesTotal.Mode]._DashaVariablesForResearch;
                    SeriesTotal.Total += variables.AspectsLordofHouse[p][(int)SeriesTotal.Level][SeriesIndex][index] * variables.AspectsLordofHouse[p][(int)SeriesTotal.Level][SeriesIndex][0];
                }
            }
        }

        /// <summary>
        /// Adds one is-lord-of-houses term to Planet.Total. The first dimension comes from the
        /// global ActiveSet.Sex.
        /// </summary>
        private sealed class LordOfHouseState
        {
            public GenderSelector Selector;
            public ChartTypeLoop QuaternaryIndex;
            public BranchIndexHolder BranchIndex;
            public AgeState Age;
            public PlanetState Planet;
            public int Slot;

            public void Accumulate(int index, int slot)
            {
                var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Age.Value][BranchIndex.Value][Selector.Value][QuaternaryIndex.Value][Planet.Index]._DashaVariablesForResearch;
                Planet.Total += variables.DashaLordIsLordofHouses[(int)DallaRa.GlobalFunction.ActiveSet.Sex][Planet.Level][Slot][index] * variables.DashaLordIsLordofHouses[(int)DallaRa.GlobalFunction.ActiveSet.Sex][Planet.Level][Slot][0];
            }
        }

        /// <summary>
        /// Builds the is-lord-of-houses sum and records it in the first matching results row, in
        /// the same way as the other Aggregate methods.
        /// </summary>
        private sealed class IsLordHouseTableAggregator
        {
            // The other pieces read these fields under these names.
            public IndexState RootIndex { get { return Root; } set { Root = value; } }
            public int SlotIndex { get { return Slot; } set { Slot = value; } }
            public LordHouseState State;
            public ChartTypeCursor ElementIndex;
            public CategoryIndexHolder CategoryIndex;
            public IndexState Root;
            public FilterConfig Filter;
            public ChartData Source;
            public int Slot;

            public void Aggregate(int index, int slot)
            {
                // State is shared, so it is cleared before summing to keep earlier results out of
                // this row's GrandTotal.
                State.Total = 0f;
                for (byte p = 0; p < Filter.Count; p++)
                {
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Root.Value][CategoryIndex.Value][State.Sign][ElementIndex.Position][Filter.Index]._DashaVariablesForResearch;
                    State.Total += variables.DashaLordIsLordofHouses[p][(int)Source.Rating][Slot][index] * variables.DashaLordIsLordofHouses[p][(int)Source.Rating][Slot][0];
                }
                for (int s = 0; s < Source.Table.Rows.Count; s++)
                {
                    var row = Source.Table.Rows[s];
                    // The graph key is "isLordofHouses-" plus the sign text for Slot.
                    if (row["Graph"].ToString() == Source.Labels[(int)Source.Rating] + "isLordofHouses-" + Source.Signs[Slot]
                        && row["Filter"].ToString().StartsWith(Filter.Name + "-")
                        && row["Chart"].ToString() == Source.Names[(int)Source.Period.GetIndex(GlobalState.ChartData2.ChartTypeToken)])
                    {
                        // Adds to GrandTotal and increments TotalRec together, so the two stay in
                        // step for later averaging.
                        row["GrandTotal"] = Convert.ToSingle(row["GrandTotal"]) + State.Total;
                        row["TotalRec"] = Convert.ToInt32(row["TotalRec"]) + 1;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Copies one cell of a research table row into the lookup entry for that same row number.
        /// </summary>
        private sealed class RowLoopState
        {
            public ResearchTable Research;
            public int Row;

            public void LoadLookup(string column)
            {
                // The same Row value indexes both Lookups and Table.Rows. The cell is stored as
                // text under its column name.
                GlobalState.ChartData.Lookups[Row].Add(column, Research.Table.Rows[Row][column].ToString());
            }
        }

        /// <summary>
        /// Level, per-level signs, running Total and variable-set Index for the accumulators that
        /// take their sex index from global state.
        /// </summary>
        private sealed class PlanetState
        {
            // The other pieces read these fields under these names.
            public int Rating { get { return Level; } set { Level = (byte)value; } }
            public byte Level;
            public byte[] Signs;
            public float Total;
            public byte Index;

            /// <summary>
            /// True when value differs from the sign stored for the current Level.
            /// </summary>
            public bool DiffersFromSign(int value)
            {
                return value != Signs[Level];
            }
        }

        /// <summary>
        /// Sums the is-lord-of-houses variable over every first-dimension entry below State.Count
        /// into State.Total, without clearing it first.
        /// </summary>
        private sealed class DashaHouseAccumulator
        {
            // The other pieces read these fields under these names.
            public ChartIndexCounter ChartIndex { get { return Chart; } set { Chart = value; } }
            public FilterIndexCounter FilterIndex { get { return FilterCounter; } set { FilterCounter = value; } }
            public int Index { get { return Slot; } set { Slot = value; } }
            public AmountState RuleIndex { get { return Amount; } set { Amount = value; } }
            public ChartValueHolder ChartValue;
            public ChartIndexCounter Chart;
            public FilterIndexCounter FilterCounter;
            public AmountState Amount;
            public ResearchState State;
            public int Slot;

            public void Accumulate(int index, int slot)
            {
                for (byte p = 0; p < State.Count; p++)
                {
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Amount.Value][FilterCounter.Value][(int)ChartValue.Value][Chart.Value][(int)State.Mode]._DashaVariablesForResearch;
                    State.Total += variables.DashaLordIsLordofHouses[p][(int)State.Level][Slot][index] * variables.DashaLordIsLordofHouses[p][(int)State.Level][Slot][0];
                }
            }
        }

        /// <summary>
        /// Sums the aspected-by-lord-of-house variable over every first-dimension entry below
        /// State.Count into State.Total, without clearing it first.
        /// </summary>
        private sealed class AspectedBySeriesAccumulator
        {
            // The other pieces read these fields under these names.
            public ChartIndexCounter ChartIndex { get { return Chart; } set { Chart = value; } }
            public FilterIndexCounter FilterIndex { get { return FilterCounter; } set { FilterCounter = value; } }
            public int Index { get { return Slot; } set { Slot = value; } }
            public AmountState RuleIndex { get { return Amount; } set { Amount = value; } }
            public ChartValueHolder ChartValue;
            public ChartIndexCounter Chart;
            public FilterIndexCounter FilterCounter;
            public AmountState Amount;
            public ResearchState State;
            public int Slot;

            public void Accumulate(int index, int slot)
            {
                for (byte p = 0; p < State.Count; p++)
                {
                    // The index order is Amount, FilterCounter, ChartValue, Chart, then
                    // State.Mode, and the lookup does not depend on p.
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Amount.Value][FilterCounter.Value][(int)ChartValue.Value][Chart.Value][(int)State.Mode]._DashaVariablesForResearch;
                    State.Total += variables.AspectedByLordofHouse[p][(int)State.Level][Slot][index] * variables.AspectedByLordofHouse[p][(int)State.Level][Slot][0];
                }
            }
        }

        /// <summary>
        /// Adds the with-planet term for the planet at a slot into the shared Divisor.Total.
        /// HouseFilter.Value picks the row.
        /// </summary>
        private sealed class HouseFilterContext
        {
            // The other pieces read these fields under these names.
            public HouseLordFilter LordFilter { get { return HouseFilter; } set { HouseFilter = value; } }
            public FilterIndexState StyleIndex { get { return FilterState; } set { FilterState = value; } }
            public FilterIterationState SubsetIndex { get { return Iteration; } set { Iteration = value; } }
            public ChartRowCursor ViewIndex { get { return Row; } set { Row = value; } }
            public HouseLordFilter HouseFilter;
            public HouseSignComparer SignComparer;
            public FilterIterationState Iteration;
            public FilterIndexState FilterState;
            public ChartRowCursor Row;
            public HouseDivisor Divisor;
            public int[] Planets;

            public void Accumulate(int index, int slot)
            {
                // Zero planet numbers are skipped so that entry 0, the weight, is never paired
                // with itself.
                if (Planets[slot] != 0)
                {
                    var variables = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Row.Position][FilterState.Value][SignComparer.Sign][Iteration.Step][Divisor.Index]._DashaVariablesForResearch;
                    Divisor.Total += variables.DashaLordWithPlanet[Divisor.Gender][Divisor.Level][HouseFilter.Value][Planets[slot]] * variables.DashaLordWithPlanet[Divisor.Gender][Divisor.Level][HouseFilter.Value][0];
                }
            }
        }

        /// <summary>
        /// A single byte that others hold by reference, so a change is seen by every object sharing
        /// the instance.
        /// </summary>
        private sealed class GenderSelector
        {
            public byte Value;
        }

        /// <summary>
        /// PlanetIndex and SlotIndex both read and write Value, so setting one also changes the
        /// other.
        /// </summary>
        private sealed class LordInHouseClosure
        {
            // The other pieces read these fields under these names.
            public int PlanetIndex { get { return Value; } set { Value = value; } }
            public int SlotIndex { get { return Value; } set { Value = value; } }
            public int Value;
        }

        private sealed class CategoryIndexHolder
        {
            public int Value;
        }

        private sealed class ChartIndexCounter
        {
            public int Value;
        }

        /// <summary>
        /// PrimaryIndexHolder, FilterIndex and ChartTypeLoop each expose their one int under the
        /// name Index as well as Value.
        /// </summary>
        private sealed class PrimaryIndexHolder
        {
            // The other pieces read these fields under these names.
            public int Index { get { return Value; } set { Value = value; } }
            public int Value;
        }

        private sealed class FilterIndex
        {
            // The other pieces read these fields under these names.
            public int Index { get { return Value; } set { Value = value; } }
            public int Value;
        }

        /// <summary>
        /// Name is the filter prefix matched before a hyphen, Count is the bound for the
        /// first-dimension loop, and Index is the fifth lookup position.
        /// </summary>
        private sealed class FilterConfig
        {
            // The other pieces read these fields under these names.
            public string Label { get { return Name; } set { Name = value; } }
            public string Name;
            public int Count;
            public byte Index;
        }

        private sealed class HouseLordFilter
        {
            public int Value;
        }

        private sealed class ChartTypeLoop
        {
            // The other pieces read these fields under these names.
            public int Index { get { return Value; } set { Value = value; } }
            public int Value;
        }

        /// <summary>
        /// Stores a byte. Index reads and writes it directly, while SexOption accepts an int and
        /// keeps only its low byte.
        /// </summary>
        private sealed class HouseIndexHolder
        {
            // The other pieces read these fields under these names.
            public byte Index { get { return Value; } set { Value = value; } }
            public int SexOption { get { return Value; } set { Value = (byte)value; } }
            public byte Value;
        }
    }
}

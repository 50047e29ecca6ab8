/*
 * Static helpers turn a longitude in degrees into 1-based sign numbers (30-degree segments) and
 * nakshatra numbers (40/3-degree segments), make zero-filled buffers and filter data columns, with
 * shapes that fit LINQ Select and Where. Nested state classes hold index objects that pick one
 * entry in GlobalState.ChartData2.ResearchVariableSet. Their callbacks add the product cells[n] *
 * cells[0] into a shared total. Two of them rebuild that total over every gender slot, then add it
 * to the first matching DataRow of the chart table and raise the row's record count. Each callback
 * reads its holder fields directly, so all of them must be assigned before it runs.
 */
using DallaRa;
using Microsoft.Win32;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Research_Control.xaml
    /// </summary>
    public partial class Research_Control : UserControl
    {
        /// <summary>
        /// Lowers a byte by one but stops at zero: 5 gives 4, and 0 stays 0. Without the test, the
        /// cast of -1 would give 255, or throw in a checked context. On a byte, &lt;= 0 can only be
        /// true at 0.
        /// </summary>
        private static byte DecrementByte(byte value) => value <= 0 ? value : (byte)(value - 1);

        /// <summary>
        /// Ignores its argument and returns a new zero-filled 10-element array. The int parameter
        /// lets it serve as a Select projection over an index range, giving one separate array per
        /// element.
        /// </summary>
        private static int[] CreateBuffer10(int index) => new int[10];

        /// <summary>
        /// True when the third character of the name is an underscore and the name does not start
        /// with "PD_". "AB_x" passes, while "PD_x" and "ABCx" do not. The [2] index is read first,
        /// so a name shorter than three characters throws IndexOutOfRangeException instead of
        /// returning false.
        /// </summary>
        private static bool IsNotPdColumn(DataColumn column) => column.ColumnName[2] == '_' && !column.ColumnName.StartsWith("PD_");

        /// <summary>
        /// Column-to-name selector shaped as a Func&lt;DataColumn, string&gt;.
        /// </summary>
        private static string GetColumnName2(DataColumn column) => column.ColumnName;

        /// <summary>
        /// Two-element version of CreateBuffer10: the index is ignored and every call returns its
        /// own zeroed array.
        /// </summary>
        private static int[] CreateBuffer2(int index) => new int[2];

        /// <summary>
        /// Maps degrees to a 1-based 30-degree segment: 45 gives floor(1.5)+1 = 2, 0 gives 1, 359.9
        /// gives 12, and exactly 360 gives 13. Convert.ToByte throws OverflowException below 0, so
        /// any degree under -30 fails, while -10 gives 0.
        /// </summary>
        private static byte ToSignNumber2(double degree) => Convert.ToByte(Math.Floor(degree / 30d) + 1d);

        /// <summary>
        /// Cuts the circle into segments of 40/3 degrees, so 0 up to just under 360 maps to 1
        /// through 27. For example, 100 degrees gives floor(7.5)+1 = 8, and 13.3 gives 1 while
        /// 13.34 gives 2. Exactly 360 gives 28.
        /// </summary>
        private static byte ToNakshatraNumber2(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        /// <summary>
        /// Identity projection: the degree comes back unchanged.
        /// </summary>
        private static double PassThroughDegree2(double degree) => degree;

        /// <summary>
        /// Ignores the array passed in and returns a new zeroed 10-element array, so projecting an
        /// int[][] through it yields fresh rows, not copies.
        /// </summary>
        private static int[] CreateBuffer10FromArray(int[] values) => new int[10];

        /// <summary>
        /// Builds a 10 by 10 jagged array of zeros. The argument's contents and length play no part
        /// in the result.
        /// </summary>
        private static int[][] BuildRangeProjection(int[][] values) => Enumerable.Range(0, 10).Select(CreateBuffer10FromIndex).ToArray();

        /// <summary>
        /// Same clamp-at-zero decrement as DecrementByte.
        /// </summary>
        private static byte DecrementByteAlt1(byte value) => value <= 0 ? value : (byte)(value - 1);

        /// <summary>
        /// Divides a value by the CategoryCounts entry at the same position, which fits Select's
        /// (element, index) overload. For example, element 6.0 at position 2 with CategoryCounts[2]
        /// = 3 gives 2.0. The dividend is a double, so a zero count yields Infinity or NaN rather
        /// than an exception.
        /// </summary>
        private static double DivideBySal(double value, int index) => value / GlobalState.ChartData2.CategoryCounts[index];

        /// <summary>
        /// Index-ignoring 10-element factory that BuildRangeProjection projects over 0..9.
        /// </summary>
        private static int[] CreateBuffer10FromIndex(int index) => new int[10];

        private static byte ToSignNumberAlt1(double degree) => Convert.ToByte(Math.Floor(degree / 30d) + 1d);

        private static byte ToNakshatraNumberAlt1(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        private static double PassThroughDegreeAlt1(double degree) => degree;

        private static int[] CreateBuffer10FromArrayAlt1(int[] values) => new int[10];

        /// <summary>
        /// Same 10 by 10 zero grid as BuildRangeProjection, built through the Alt1 factory.
        /// </summary>
        private static int[][] BuildRangeProjectionAlt1(int[][] values) => Enumerable.Range(0, 10).Select(CreateBuffer10FromIndexAlt1).ToArray();

        private static byte DecrementByteAlt2(byte value) => value <= 0 ? value : (byte)(value - 1);

        private static int[] CreateBuffer10FromIndexAlt1(int index) => new int[10];

        private static byte ToSignNumberAlt2(double degree) => Convert.ToByte(Math.Floor(degree / 30d) + 1d);

        private static byte ToNakshatraNumberAlt2(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        private static double PassThroughDegreeAlt2(double degree) => degree;

        private static byte ToSignNumberAlt3(double degree) => Convert.ToByte(Math.Floor(degree / 30d) + 1d);

        private static byte ToNakshatraNumberAlt3(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        private static double PassThroughDegreeAlt3(double degree) => degree;

        private static double PassThroughDegreeAlt4(double degree) => degree;

        /// <summary>
        /// Identity projection for bytes.
        /// </summary>
        private static byte PassThroughByte(byte value) => value;

        private static byte PassThroughByteAlt1(byte value) => value;

        private static double PassThroughDegreeAlt5(double degree) => degree;

        private static byte PassThroughByteAlt2(byte value) => value;

        private static double PassThroughDegreeAlt6(double degree) => degree;

        private static byte PassThroughByteAlt3(byte value) => value;

        private static int[] CreateBuffer10FromArrayAlt2(int[] values) => new int[10];

        private static int[][] BuildRangeProjectionAlt2(int[][] values) => Enumerable.Range(0, 10).Select(CreateBuffer10FromIndexAlt2).ToArray();

        private static byte DecrementByteAlt3(byte value) => value <= 0 ? value : (byte)(value - 1);

        private static int[] CreateBuffer10FromIndexAlt2(int index) => new int[10];

        /// <summary>
        /// Same rule as IsNotPdColumn, with the same exception for names shorter than three
        /// characters.
        /// </summary>
        private static bool IsNotPdColumnAlt1(DataColumn column) => column.ColumnName[2] == '_' && !column.ColumnName.StartsWith("PD_");

        private static string GetColumnNameAlt1(DataColumn column) => column.ColumnName;

        private static byte ToSignNumberAlt4(double degree) => Convert.ToByte(Math.Floor(degree / 30d) + 1d);

        private static byte ToNakshatraNumberAlt4(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        private static double PassThroughDegreeAlt7(double degree) => degree;

        private static int[] CreateBuffer10FromArrayAlt3(int[] values) => new int[10];

        private static int[][] BuildRangeProjectionAlt3(int[][] values) => Enumerable.Range(0, 10).Select(CreateBuffer10FromIndexAlt3).ToArray();

        private static byte DecrementByteAlt4(byte value) => value <= 0 ? value : (byte)(value - 1);

        /// <summary>
        /// Identity projection for ints.
        /// </summary>
        private static int PassThroughInt(int value) => value;

        private static int[] CreateBuffer10FromIndexAlt3(int index) => new int[10];

        private static bool IsNotPdColumnAlt2(DataColumn column) => column.ColumnName[2] == '_' && !column.ColumnName.StartsWith("PD_");

        private static string GetColumnNameAlt2(DataColumn column) => column.ColumnName;

        private static int[] CreateBuffer2Alt1(int index) => new int[2];

        private static bool IsNotPdColumnAlt3(DataColumn column) => column.ColumnName[2] == '_' && !column.ColumnName.StartsWith("PD_");

        private static string GetColumnNameAlt3(DataColumn column) => column.ColumnName;

        private static int[] CreateBuffer2Alt2(int index) => new int[2];

        private static int[] CreateBuffer2Alt3(int index) => new int[2];

        private static byte ToSignNumberAlt5(double degree) => Convert.ToByte(Math.Floor(degree / 30d) + 1d);

        private static byte ToNakshatraNumberAlt5(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        private static double PassThroughDegreeAlt8(double degree) => degree;

        private static byte PassThroughByteAlt4(byte value) => value;

        private static byte DecrementByteAlt5(byte value) => value <= 0 ? value : (byte)(value - 1);

        private static byte ToSignNumberAlt6(double degree) => Convert.ToByte(Math.Floor(degree / 30d) + 1d);

        private static byte ToNakshatraNumberAlt6(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        private static double PassThroughDegreeAlt9(double degree) => degree;

        private static byte PassThroughByteAlt5(byte value) => value;

        private static byte DecrementByteAlt6(byte value) => value <= 0 ? value : (byte)(value - 1);

        /// <summary>
        /// Same per-position division as DivideBySal but against SampleCounts. A zero entry gives
        /// Infinity or NaN.
        /// </summary>
        private static double DivideBySam(double value, int index) => value / GlobalState.ChartData2.SampleCounts[index];

        private static int[] CreateBuffer2Alt4(int index) => new int[2];

        private static byte ToSignNumberAlt7(double degree) => Convert.ToByte(Math.Floor(degree / 30d) + 1d);

        private static byte ToNakshatraNumberAlt7(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        private static double PassThroughDegreeAlt10(double degree) => degree;

        private static byte PassThroughByteAlt6(byte value) => value;

        private static byte DecrementByteAlt7(byte value) => value <= 0 ? value : (byte)(value - 1);

        private static byte ToSignNumberAlt8(double degree) => Convert.ToByte(Math.Floor(degree / 30d) + 1d);

        private static byte ToNakshatraNumberAlt8(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        private static double PassThroughDegreeAlt11(double degree) => degree;

        private static byte PassThroughByteAlt7(byte value) => value;

        private static byte DecrementByteAlt8(byte value) => value <= 0 ? value : (byte)(value - 1);

        private static int PassThroughIntAlt1(int value) => value;

        private static double PassThroughDegreeAlt12(double degree) => degree;

        private static byte ToSignNumberAlt9(double degree) => Convert.ToByte(Math.Floor(degree / 30d) + 1d);

        private static byte ToNakshatraNumberAlt9(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        /// <summary>
        /// Same 40/3-degree formula: 359 degrees gives floor(26.925)+1 = 27.
        /// </summary>
        private static byte ToNakshatraNumberAlt10(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        private static byte PassThroughByteAlt8(byte value) => value;

        private static byte DecrementByteAlt9(byte value) => value <= 0 ? value : (byte)(value - 1);

        private static double PassThroughDegreeAlt13(double degree) => degree;

        private static byte ToSignNumberAlt10(double degree) => Convert.ToByte(Math.Floor(degree / 30d) + 1d);

        private static byte ToNakshatraNumberAlt11(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        private static byte ToNakshatraNumberAlt12(double degree) => Convert.ToByte(Math.Floor(degree * 3d / 40d) + 1d);

        private static byte DecrementByteAlt10(byte value) => value <= 0 ? value : (byte)(value - 1);

        /// <summary>
        /// Holds the indices that pick one research variable set, plus the chart whose table
        /// receives results. AccumulatePlanetDasha sums one lord's entries over every gender slot
        /// and adds that sum once to the matching table row.
        /// </summary>
        private sealed class LordOfPlanetClosure
        {
            // The other pieces read these fields under these names.
            public LordInHouseClosure Outer { get { return LordInHouse; } set { LordInHouse = value; } }
            /// <summary>
            /// Each alias reads and writes the plain field beside it, so Planets and Lords are one
            /// storage slot.
            /// </summary>
            public int[] Planets { get { return Lords; } set { Lords = value; } }
            public ChartData Source { get { return Chart; } set { Chart = value; } }
            public LordInHouseClosure LordInHouse;
            public LordHouseState ResultCell;
            public ChartTypeCursor DivisionIndex;
            public CategoryIndexHolder CategoryIndex;
            public IndexState ChartIndex;
            public FilterConfig PeriodInfo;
            public ChartData Chart;
            public int[] Lords;

            public void AccumulatePlanetDasha(int value, int index)
            {
                // A zero entry in Lords means nothing is summed and no row is touched.
                // ResultCell.Total then keeps whatever the previous call left there.
                if (Lords[index] == 0)
                {
                    return;
                }

                // ResultCell is shared across calls. Without this reset, sums from earlier calls
                // would be added into this row.
                ResultCell.Total = 0f;
                // Loops gender slots 0 to PeriodInfo.Count-1; with Count 2, both slices are
                // summed. With Count 0, Total stays 0 but a matching row still gets its TotalRec
                // raised.
                for (byte gender = 0; gender < PeriodInfo.Count; gender++)
                {
                    // The five outer indices come from the holder objects. The inner three pick
                    // gender, the chart's Rating and the planet, giving an array whose slot 0 acts
                    // as a multiplier.
                    var cells = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ChartIndex.Index][CategoryIndex.Value][(int)ResultCell.Sign][DivisionIndex.Index][(int)PeriodInfo.Index]._DashaVariablesForResearch.DashaLordWithPlanet[gender][(int)Chart.Rating][LordInHouse.PlanetIndex];
                    // If cells[3] is 2 and cells[0] is 5 for lord 3, Total grows by 10 for this
                    // gender.
                    ResultCell.Total += cells[Lords[index]] * cells[0];
                }

                // Linear scan for the first matching row. Later matches are ignored, and when no
                // row matches the sum is dropped.
                for (int rowIndex = 0; rowIndex < Chart.Table.Rows.Count; rowIndex++)
                {
                    DataRow row = Chart.Table.Rows[rowIndex];
                    // Graph must equal the rating's graph name plus "withPlanet-" plus the
                    // planet's sign label. Filter must start with the period name and a hyphen, so
                    // "Name-x" matches but "Name" alone does not. Chart is looked up by the chart
                    // type token's position in Period.
                    if (row["Graph"].ToString() == Chart.GraphNames[(int)Chart.Rating] + "withPlanet-" + Chart.Signs[LordInHouse.PlanetIndex]
                        && row["Filter"].ToString().StartsWith(PeriodInfo.Name + "-")
                        && row["Chart"].ToString() == Chart.Names[(int)Chart.Period.IndexOf(GlobalState.ChartData2.ChartTypeToken)])
                    {
                        // GrandTotal and TotalRec must already hold numbers. A DBNull value makes
                        // Convert throw InvalidCastException.
                        row["GrandTotal"] = Convert.ToSingle(row["GrandTotal"]) + ResultCell.Total;
                        row["TotalRec"] = Convert.ToInt32(row["TotalRec"]) + 1;
                        // Returning here means one call updates exactly one row and counts as one
                        // record.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the indices for one lookup path. AccumulateLordWithLordsOfHouses adds into
        /// Planet.Total without clearing it, so the caller must reset that total before a new
        /// accumulation.
        /// </summary>
        private sealed class PlanetAspectState
        {
            public GenderSelector Gender;
            public ChartTypeLoop ChartType;
            public BranchIndexHolder Branch;
            public AgeState Age;
            public PlanetState Planet;
            public int Lord;

            public void AccumulateLordWithLordsOfHouses(int house, int index)
            {
                // Gender comes from the active set's Sex and rating from Planet, so each call
                // reads exactly one array rather than looping over genders.
                var cells = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Age.Value][Branch.Value][(int)Gender.Value][ChartType.Index][(int)Planet.Index]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[(int)DallaRa.GlobalFunction.ActiveSet.Sex][(int)Planet.Rating][Lord];
                // Adds the house slot times slot 0, growing the total across calls.
                Planet.Total += cells[house] * cells[0];
            }
        }

        /// <summary>
        /// Wraps a string array filled by position through WriteValueAt.
        /// </summary>
        private sealed class NakshatraHolder
        {
            public string[] Values;

            public void WriteValueAt(string value, int index)
            {
                // Writes one slot past the given index, so index 0 fills Values[1] and slot 0 is
                // never written here. The array needs one more element than the number of values
                // written.
                Values[index + 1] = value;
            }
        }

        /// <summary>
        /// Holds lookup indices plus a HouseDivisor whose Total collects the sums from
        /// AccumulateRowLordOfHouses.
        /// </summary>
        private sealed class LordSignCallback
        {
            // The other pieces read these fields under these names.
            public int PlanetIndex { get { return Lord; } set { Lord = value; } }
            /// <summary>
            /// Aliases read and write the plain fields directly, so a value set under either name
            /// is the same value.
            /// </summary>
            public HouseSignComparer SignComparer { get { return HouseSign; } set { HouseSign = value; } }
            public FilterIndexState StyleIndex { get { return FilterState; } set { FilterState = value; } }
            public FilterIterationState SubsetIndex { get { return Iteration; } set { Iteration = value; } }
            public ChartRowCursor ViewIndex { get { return Row; } set { Row = value; } }
            public HouseSignComparer HouseSign;
            public FilterIterationState Iteration;
            public FilterIndexState FilterState;
            public ChartRowCursor Row;
            public HouseDivisor Divisor;
            public int Lord;

            public void AccumulateRowLordOfHouses(int house, int index)
            {
                // The outer indices come from Row, FilterState, HouseSign, Iteration and Divisor.
                // Gender and rating also come from Divisor, and Lord picks the array.
                var cells = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Row.Index][FilterState.Index][(int)HouseSign.Sign][Iteration.Step][(int)Divisor.FilterIndex]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[(int)Divisor.Gender][(int)Divisor.Rating][Lord];
                // Nothing clears Divisor.Total here, so it keeps growing until the caller resets
                // it.
                Divisor.Total += cells[house] * cells[0];
            }
        }

        /// <summary>
        /// Bundles counters, a position and a byte array of lords behind aliased accessors. Level
        /// is read-only and exposes DashaLevel.
        /// </summary>
        private sealed class ResearchState
        {
            // The other pieces read these fields under these names.
            public float Total { get { return Amount; } set { Amount = value; } }
            public byte[] DashaLords { get { return Values; } set { Values = value; } }
            public int GroupCount { get { return Size; } set { Size = value; } }
            public int MonthCount { get { return Counter; } set { Counter = value; } }
            public int Level { get { return DashaLevel; } }
            public int DashaLevel;
            public byte SexIndex;
            public byte Count;
            public int Mode;
            public int Size;
            public byte Position;
            public byte[] Values;
            public float Amount;
            public int Counter;
            public byte Current;

            /// <summary>
            /// Allocates a zeroed float array whose length is Size at the moment of the call. A
            /// negative Size throws.
            /// </summary>
            public float[] CreateFloatBuffer(int index) => new float[Size];

            /// <summary>
            /// True when value differs from Values[Position]. With Values {4, 7} and Position 1,
            /// passing 7 gives false and passing 4 gives true.
            /// </summary>
            public bool IsNotByteAtIndex(int value) => value != Values[Position];
        }

        /// <summary>
        /// Holds the lookup indices for the house-lords table and a LordSlotState whose Total
        /// receives the sums.
        /// </summary>
        private sealed class SignLordCollector
        {
            // The other pieces read these fields under these names.
            public HouseLordContext Context { get { return HouseLord; } set { HouseLord = value; } }
            public int Index { get { return Lord; } set { Lord = value; } }
            public PrimaryIndexHolder Rule { get { return Primary; } set { Primary = value; } }
            public HouseIndexHolder Sex { get { return House; } set { House = value; } }
            public LordSlotState State { get { return Slot; } set { Slot = value; } }
            public HouseLordContext HouseLord;
            public ChartTypeIndex LordSet;
            public FilterIndex PeriodSet;
            public PrimaryIndexHolder Primary;
            public HouseIndexHolder House;
            public LordSlotState Slot;
            public int Lord;

            public void AccumulateHouseLordsWithHouses(int house, int index)
            {
                // The index order is Primary, PeriodSet, HouseLord's sign, LordSet, then House.
                // Gender and level come from Slot, and Lord picks the array.
                var cells = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Primary.Index][PeriodSet.Index][(int)HouseLord.Sign][LordSet.Index][(int)House.Index]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[(int)Slot.Gender][(int)Slot.Level][Lord];
                // Accumulates into Slot.Total without clearing it.
                Slot.Total += cells[house] * cells[0];
            }
        }

        /// <summary>
        /// Same flow as LordOfPlanetClosure, but it reads DashaLordIsWithLordofHouses and labels
        /// the row "isWithLordofHouses-" plus Signs[Lord]. Every call rebuilds the total and posts
        /// it to a row.
        /// </summary>
        private sealed class LordOfHouseFilterClosure
        {
            // The other pieces read these fields under these names.
            public IndexState RootIndex { get { return ChartIndex; } set { ChartIndex = value; } }
            public int SlotIndex { get { return Lord; } set { Lord = value; } }
            public LordHouseState State { get { return ResultCell; } set { ResultCell = value; } }
            public LordHouseState ResultCell;
            public ChartTypeCursor DivisionIndex;
            public CategoryIndexHolder SignIndex;
            public IndexState ChartIndex;
            public FilterConfig PeriodInfo;
            public ChartData GraphState;
            public int Lord;

            /// <summary>
            /// house picks the slot multiplied with slot 0. Total is rebuilt over all
            /// PeriodInfo.Count genders, then added once to the first matching row.
            /// </summary>
            public void AccumulatePlanetLordsOfHouses(int house, int index)
            {
                ResultCell.Total = 0f;
                for (byte gender = 0; gender < PeriodInfo.Count; gender++)
                {
                    var cells = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ChartIndex.Index][SignIndex.Value][(int)ResultCell.Sign][DivisionIndex.Index][(int)PeriodInfo.Index]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[gender][(int)GraphState.Rating][Lord];
                    ResultCell.Total += cells[house] * cells[0];
                }

                for (int rowIndex = 0; rowIndex < GraphState.Table.Rows.Count; rowIndex++)
                {
                    DataRow row = GraphState.Table.Rows[rowIndex];
                    // The row label uses Signs[Lord], while LordOfPlanetClosure uses the planet
                    // index from its LordInHouse closure.
                    if (row["Graph"].ToString() == GraphState.GraphNames[(int)GraphState.Rating] + "isWithLordofHouses-" + GraphState.Signs[Lord]
                        && row["Filter"].ToString().StartsWith(PeriodInfo.Name + "-")
                        && row["Chart"].ToString() == GraphState.Names[(int)GraphState.Period.IndexOf(GlobalState.ChartData2.ChartTypeToken)])
                    {
                        row["GrandTotal"] = Convert.ToSingle(row["GrandTotal"]) + ResultCell.Total;
                        // TotalRec rises once per matched call, even when the summed total is
                        // zero.
                        row["TotalRec"] = Convert.ToInt32(row["TotalRec"]) + 1;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the indices for DashaLordInNakofLordofHouse lookups and a HouseDivisor whose Total
        /// receives the sums.
        /// </summary>
        private sealed class HouseLordAspectCallback
        {
            // The other pieces read these fields under these names.
            public HouseSignComparer SignComparer { get { return HouseSign; } set { HouseSign = value; } }
            public FilterIndexState StyleIndex { get { return FilterState; } set { FilterState = value; } }
            public FilterIterationState SubsetIndex { get { return Iteration; } set { Iteration = value; } }
            public ChartRowCursor ViewIndex { get { return Row; } set { Row = value; } }
            public HouseSignComparer HouseSign;
            public FilterIterationState Iteration;
            public FilterIndexState FilterState;
            public ChartRowCursor Row;
            public HouseDivisor ResultRow;
            public int PlanetIndex;

            public void AccumulateNakOfLordsOfHouse(int house, int index)
            {
                // Gender, rating and the fifth outer index come from ResultRow, and PlanetIndex
                // picks the array.
                var cells = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[Row.Index][FilterState.Index][(int)HouseSign.Sign][Iteration.Step][(int)ResultRow.FilterIndex]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[(int)ResultRow.Gender][(int)ResultRow.Rating][PlanetIndex];
                // Total grows across calls; nothing here clears it.
                ResultRow.Total += cells[house] * cells[0];
            }
        }

        private sealed partial class AspectHouseClosure
        {
            // The other pieces read these fields under these names.
            public IndexState RootIndex { get { return ChartIndex; } set { ChartIndex = value; } }
            /// <summary>
            /// These aliases read and write ChartIndex, Lord and Chart directly.
            /// </summary>
            public int SlotIndex { get { return Lord; } set { Lord = value; } }
            public ChartData Source { get { return Chart; } set { Chart = value; } }
            public LordHouseState ResultSet;
            public ChartTypeCursor DivisionIndex;
            public CategoryIndexHolder CategoryIndex;
            public IndexState ChartIndex;
            public FilterConfig Filter;
            public ChartData Chart;
            public int Lord;
        }
    }
}

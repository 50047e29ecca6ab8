/*
 * Helpers for FrmShow that turn a zero-based index into label text, make new zero-filled double
 * arrays, and copy rows or cells out of the GlobalState.ChartData arrays. Some arrays have a fixed
 * length. Others take their length from Rescon.SetXMax or from GlobalState.ChartData.sba at the
 * moment of the call. The readers also depend on shared mutable state: the instance fields optSub
 * and optsubsubsubPlanet and the static ryp and SampleCounts values. Their results therefore
 * follow whatever that state holds when they run, and an out-of-range value throws there. Several
 * helpers with only a letter suffix between their names behave identically.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DallaRa;

namespace Horoscope
{
	public partial class FrmShow : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Turns a zero-based index into one-based text after the label: label "Sun" with index 0
		/// gives "Sun (1)". A null label prints as empty, giving " (1)".
		/// </summary>
		private static string FormatLabelWithIndex(string label, int index)
		{
			return $"{label} ({index + 1})";
		}

		/// <summary>
		/// Gives the same text as FormatLabelWithIndex and FormatLabelWithOrdinal: label "House"
		/// with index 4 gives "House (5)".
		/// </summary>
		private static string FormatIndexedLabel(string label, int index)
		{
			return $"{label} ({index + 1})";
		}

		/// <summary>
		/// Interpolation formats the integer with the current culture: 42 gives "42", and a
		/// negative value keeps its sign.
		/// </summary>
		private static string IntToText(int value)
		{
			return $"{value}";
		}

		private static string FormatIntegerText(int value)
		{
			return $"{value}";
		}

		private static string FormatLabelWithOrdinal(string label, int index)
		{
			return $"{label} ({index + 1})";
		}

		/// <summary>
		/// Returns a new array of 12 zeros on every call, whatever the index, so two callers never
		/// share the same storage.
		/// </summary>
		private static double[] CreateBuffer12A(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer13(int index)
		{
			return new double[13];
		}

		private static double[] CreateBuffer27A(int index)
		{
			return new double[27];
		}

		private static double[] CreateBuffer10(int index)
		{
			return new double[10];
		}

		/// <summary>
		/// The 108-element buffer is made the same way, and the index argument does not change its
		/// length.
		/// </summary>
		private static double[] CreateBuffer108(int index)
		{
			return new double[108];
		}

		/// <summary>
		/// Builds "&lt; " followed by an integer bound. SetXMax is used as an int, so (index + 1) *
		/// 360 is divided with truncation. With SetXMax 12, index 0 gives "&lt; 30" and index 11
		/// gives "&lt; 360". With SetXMax 7, index 0 gives "&lt; 51". A SetXMax of 0 throws
		/// DivideByZeroException. The value argument plays no part in the text.
		/// </summary>
		private string FormatSectorLabel(double value, int index)
		{
			return "< " + (index + 1) * 360 / Rescon.SetXMax;
		}

		private static double[] CreateBuffer12B(int index)
		{
			return new double[12];
		}

		/// <summary>
		/// The int widens to double exactly, so 5 becomes 5.0. IndexToValue2 through IndexToValue15
		/// do the same.
		/// </summary>
		private static double IndexToValue1(int index)
		{
			return index;
		}

		private static double[] CreateBuffer12C(int index)
		{
			return new double[12];
		}

		private static double IndexToValue2(int index)
		{
			return index;
		}

		private static double[] CreateBuffer12D(int index)
		{
			return new double[12];
		}

		private static double IndexToValue3(int index)
		{
			return index;
		}

		/// <summary>
		/// Take keeps at most the first SetXMax values, in order. With SetXMax 12, 20 values give
		/// 12 and 8 values give all 8. A SetXMax of zero or less gives an empty array, and a null
		/// input throws ArgumentNullException.
		/// </summary>
		private double[] TakeSectorValuesA(double[] values)
		{
			return values.Take(Rescon.SetXMax).ToArray();
		}

		private static double[] CreateBuffer12E(int index)
		{
			return new double[12];
		}

		private static double IndexToValue4(int index)
		{
			return index;
		}

		private static double[] CreateBuffer12F(int index)
		{
			return new double[12];
		}

		private static double IndexToValue5(int index)
		{
			return index;
		}

		/// <summary>
		/// Trims like TakeSectorValuesA, with the bound read from Rescon.SetXMax at the time of the
		/// call.
		/// </summary>
		private double[] TakeSectorValuesB(double[] values)
		{
			return values.Take(Rescon.SetXMax).ToArray();
		}

		private static double[] CreateBuffer12G(int index)
		{
			return new double[12];
		}

		private static double IndexToValue6(int index)
		{
			return index;
		}

		private static double[] CreateBuffer12H(int index)
		{
			return new double[12];
		}

		private static double IndexToValue7(int index)
		{
			return index;
		}

		private double[] TakeSectorValuesC(double[] values)
		{
			return values.Take(Rescon.SetXMax).ToArray();
		}

		private static double IndexToValue8(int index)
		{
			return index;
		}

		private static double IndexToValue9(int index)
		{
			return index;
		}

		private static double IndexToValue10(int index)
		{
			return index;
		}

		private static double IndexToValue11(int index)
		{
			return index;
		}

		/// <summary>
		/// The length follows Rescon.SetXMax as it stands when the call runs, so arrays made before
		/// and after it changes can differ in length. A negative SetXMax throws OverflowException.
		/// </summary>
		private double[] CreateSectorBufferA(int index)
		{
			return new double[Rescon.SetXMax];
		}

		private static double IndexToValue12(int index)
		{
			return index;
		}

		private static double IndexToValue13(int index)
		{
			return index;
		}

		private double[] CreateSectorBufferB(int index)
		{
			return new double[Rescon.SetXMax];
		}

		private static double IndexToValue14(int index)
		{
			return index;
		}

		private double[] CreateSectorBufferC(int index)
		{
			return new double[Rescon.SetXMax];
		}

		private static double IndexToValue15(int index)
		{
			return index;
		}

		private static double[] CreateBuffer12I(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer12J(int index)
		{
			return new double[12];
		}

		/// <summary>
		/// Nine zeros per call, independent of the index, like the other fixed-length factories.
		/// </summary>
		private static double[] CreateBuffer9A(int index)
		{
			return new double[9];
		}

		private static double[] CreateBuffer12K(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer12L(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer9B(int index)
		{
			return new double[9];
		}

		private static double[] CreateBuffer9C(int index)
		{
			return new double[9];
		}

		/// <summary>
		/// The length tracks GlobalState.ChartData.sba, so this buffer lines up with sba element
		/// for element. If sba is null, reading its Length throws NullReferenceException.
		/// </summary>
		private static double[] CreateBasisBufferA(int index)
		{
			return new double[GlobalState.ChartData.sba.Length];
		}

		private static double[] RowTailsFromSbx(int index)
		{
			// Skip(1) drops the first element of each TransitDegrees row, so the result is one shorter than
			// the row. An empty row yields an empty array rather than an error.
			return ArrayHelpers.AsSequence<double>(GlobalState.ChartData.TransitDegrees[index].Skip(1)).ToArray();
		}

		/// <summary>
		/// ToArray copies whatever ArrayHelpers.AsSequence yields into a separate array, so writing
		/// to the result does not change values.
		/// </summary>
		private static double[] ToFilteredArrayA(double[] values)
		{
			return ArrayHelpers.AsSequence<double>(values).ToArray();
		}

		private static double[] CreateBasisBufferB(int index)
		{
			return new double[GlobalState.ChartData.sba.Length];
		}

		private double[] SelectSubTail(int index)
		{
			// The row is chosen by optSub, but the shift passed on is optSub - 1. optSub must be a
			// valid index into TransitTensorOne[index], and the two uses must stay one apart. Skip(1) drops the
			// first element of the row before the call.
			return ArrayHelpers.Rotate<double>(GlobalState.ChartData.TransitTensorOne[index][optSub].Skip(1), optSub - 1).ToArray();
		}

		/// <summary>
		/// Hands back the same array reference typed as a sequence, with no copy, so a caller that
		/// casts it back can still change the rows.
		/// </summary>
		private static IEnumerable<double[]> AsSequenceOfRows(double[][] rows)
		{
			return rows;
		}

		private static IEnumerable<double> AsSequenceOfValues(double[] values)
		{
			return values;
		}

		private static double[] CreateBasisBufferC(int index)
		{
			return new double[GlobalState.ChartData.sba.Length];
		}

		/// <summary>
		/// Reads TransitSpeeds instead of TransitDegrees but drops the first element the same way.
		/// The index must be a valid row of TransitSpeeds.
		/// </summary>
		private static double[] RowTailsFromSby(int index)
		{
			return ArrayHelpers.AsSequence<double>(GlobalState.ChartData.TransitSpeeds[index].Skip(1)).ToArray();
		}

		private static double[] ToFilteredArrayB(double[] values)
		{
			return ArrayHelpers.AsSequence<double>(values).ToArray();
		}

		private static double[] CreateBasisBufferD(int index)
		{
			return new double[GlobalState.ChartData.sba.Length];
		}

		/// <summary>
		/// The rotation amount is the instance field optsubsubsubPlanet at the time of the call,
		/// while ShiftBySubIndex passes optSub - 1. ToArray makes the result a new array.
		/// </summary>
		private double[] ShiftByPlanet(double[] values)
		{
			return ArrayHelpers.Rotate<double>(values, optsubsubsubPlanet).ToArray();
		}

		private static IEnumerable<double[][]> AsSequenceOfMatrices(double[][][] matrices)
		{
			return matrices;
		}

		private static IEnumerable<double[]> AsSequenceOfRowsB(double[][] rows)
		{
			return rows;
		}

		private static IEnumerable<double> AsSequenceOfValuesB(double[] values)
		{
			return values;
		}

		private static double[] CreateBasisBufferE(int index)
		{
			return new double[GlobalState.ChartData.sba.Length];
		}

		/// <summary>
		/// Same trimming as RowTailsFromSbx and RowTailsFromSby, applied to a TransitLatitudes row.
		/// </summary>
		private static double[] RowTailsFromSbz(int index)
		{
			return ArrayHelpers.AsSequence<double>(GlobalState.ChartData.TransitLatitudes[index].Skip(1)).ToArray();
		}

		private static double[] ToFilteredArrayC(double[] values)
		{
			return ArrayHelpers.AsSequence<double>(values).ToArray();
		}

		private static double[] CreateBasisBufferF(int index)
		{
			return new double[GlobalState.ChartData.sba.Length];
		}

		/// <summary>
		/// Passes optSub - 1, the same shift SelectSubTail uses, so the two stay in step whenever
		/// optSub changes.
		/// </summary>
		private double[] ShiftBySubIndex(double[] values)
		{
			return ArrayHelpers.Rotate<double>(values, optSub - 1).ToArray();
		}

		private static IEnumerable<double[]> AsSequenceOfRowsC(double[][] rows)
		{
			return rows;
		}

		private static IEnumerable<double> AsSequenceOfValuesC(double[] values)
		{
			return values;
		}

		private static double[] CreateBuffer12M(int index)
		{
			return new double[12];
		}

		private double[] PickNatalTensorOneRow(int index)
		{
			// This reads the cell at [index][ryp][optSub] of NatalTensorOne. ryp is cast to int before
			// indexing, so it must land inside the second dimension.
			return ArrayHelpers.AsSequence(GlobalState.ChartData.NatalTensorOne[index][(int)GlobalState.ChartData.ryp][optSub]).ToArray();
		}

		/// <summary>
		/// Unlike PickNatalTensorOneRow, this calls ToArray straight on the cell, so the copy does
		/// not pass through ArrayHelpers.AsSequence. The same [index][ryp][optSub] bounds apply,
		/// and a fractional ryp is truncated by the cast.
		/// </summary>
		private double[] PickNatalTensorTwoRow(int index)
		{
			return GlobalState.ChartData.NatalTensorTwo[index][(int)GlobalState.ChartData.ryp][optSub].ToArray();
		}

		/// <summary>
		/// The ViaSequence form routes the cell through ArrayHelpers.AsSequence before copying, so
		/// its output follows that helper. PickNatalTensorThreeRow copies the cell as it stands.
		/// Both read ryp and optSub at call time.
		/// </summary>
		private double[] PickNatalTensorThreeRowViaSequence(int index)
		{
			return ArrayHelpers.AsSequence(GlobalState.ChartData.NatalTensorThree[index][(int)GlobalState.ChartData.ryp][optSub]).ToArray();
		}

		private double[] PickNatalTensorThreeRow(int index)
		{
			return GlobalState.ChartData.NatalTensorThree[index][(int)GlobalState.ChartData.ryp][optSub].ToArray();
		}

		private double[] PickNatalTensorNineRowViaSequence(int index)
		{
			return ArrayHelpers.AsSequence(GlobalState.ChartData.NatalTensorNine[index][(int)GlobalState.ChartData.ryp][optSub]).ToArray();
		}

		private double[] PickNatalTensorNineRow(int index)
		{
			return GlobalState.ChartData.NatalTensorNine[index][(int)GlobalState.ChartData.ryp][optSub].ToArray();
		}

		private double[] PickNatalTensorElevenRowViaSequence(int index)
		{
			return ArrayHelpers.AsSequence(GlobalState.ChartData.NatalTensorEleven[index][(int)GlobalState.ChartData.ryp][optSub]).ToArray();
		}

		private double[] PickNatalTensorElevenRow(int index)
		{
			return GlobalState.ChartData.NatalTensorEleven[index][(int)GlobalState.ChartData.ryp][optSub].ToArray();
		}

		/// <summary>
		/// NatalTensorFour is read only in the AsSequence form. Its indexing rules match the other
		/// tensor readers.
		/// </summary>
		private double[] PickNatalTensorFourRow(int index)
		{
			return ArrayHelpers.AsSequence(GlobalState.ChartData.NatalTensorFour[index][(int)GlobalState.ChartData.ryp][optSub]).ToArray();
		}

		private double[] PickNatalTensorSevenRowViaSequence(int index)
		{
			return ArrayHelpers.AsSequence(GlobalState.ChartData.NatalTensorSeven[index][(int)GlobalState.ChartData.ryp][optSub]).ToArray();
		}

		private double[] PickNatalTensorSevenRow(int index)
		{
			return GlobalState.ChartData.NatalTensorSeven[index][(int)GlobalState.ChartData.ryp][optSub].ToArray();
		}

		private double[] PickNatalTensorTwelveRowViaSequence(int index)
		{
			return ArrayHelpers.AsSequence(GlobalState.ChartData.NatalTensorTwelve[index][(int)GlobalState.ChartData.ryp][optSub]).ToArray();
		}

		private double[] PickNatalTensorTwelveRow(int index)
		{
			return GlobalState.ChartData.NatalTensorTwelve[index][(int)GlobalState.ChartData.ryp][optSub].ToArray();
		}

		private double[] PickNatalTensorSixRowViaSequence(int index)
		{
			return ArrayHelpers.AsSequence(GlobalState.ChartData.NatalTensorSix[index][(int)GlobalState.ChartData.ryp][optSub]).ToArray();
		}

		private double[] PickNatalTensorSixRow(int index)
		{
			return GlobalState.ChartData.NatalTensorSix[index][(int)GlobalState.ChartData.ryp][optSub].ToArray();
		}

		private static double[] CreateBasisBufferG(int index)
		{
			return new double[GlobalState.ChartData.sba.Length];
		}

		/// <summary>
		/// Reads NatalTensorThirteen with the shared ryp and optSub, so changing either between two
		/// calls makes them read different cells.
		/// </summary>
		private double[] PickNatalTensorThirteenRowViaSequence(int index)
		{
			return ArrayHelpers.AsSequence(GlobalState.ChartData.NatalTensorThirteen[index][(int)GlobalState.ChartData.ryp][optSub]).ToArray();
		}

		private double[] PickNatalTensorThirteenRow(int index)
		{
			return GlobalState.ChartData.NatalTensorThirteen[index][(int)GlobalState.ChartData.ryp][optSub].ToArray();
		}

		private static double[] CreateBuffer12N(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer12O(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer12P(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer12Q(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer12R(int index)
		{
			return new double[12];
		}

		/// <summary>
		/// Seven zeros per call, whatever the index.
		/// </summary>
		private static double[] CreateBuffer7A(int index)
		{
			return new double[7];
		}

		private static double[] CreateBuffer27B(int index)
		{
			return new double[27];
		}

		private static double[] CreateBuffer9D(int index)
		{
			return new double[9];
		}

		private static double[] CreateBuffer12S(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer12T(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer12U(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer12V(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer12W(int index)
		{
			return new double[12];
		}

		private static double[] CreateBuffer7B(int index)
		{
			return new double[7];
		}

		private static double[] CreateBuffer27C(int index)
		{
			return new double[27];
		}

		private static double[] CreateBuffer9E(int index)
		{
			return new double[9];
		}

		private double[] CreateSectorBufferD(int index)
		{
			return new double[Rescon.SetXMax];
		}

		private double[] CreateSectorBufferE(int index)
		{
			return new double[Rescon.SetXMax];
		}

		/// <summary>
		/// Gives the one-based position as text: index 0 gives "1" and index 9 gives "10".
		/// </summary>
		private static string FormatOneBasedIndex(int index)
		{
			return (index + 1).ToString();
		}

		private double[] CreateSectorBufferF(int index)
		{
			return new double[Rescon.SetXMax];
		}

		private double[] CreateSectorBufferG(int index)
		{
			return new double[Rescon.SetXMax];
		}

		private double[] CreateSectorBufferH(int index)
		{
			return new double[Rescon.SetXMax];
		}

		private double[] CreateSectorBufferI(int index)
		{
			return new double[Rescon.SetXMax];
		}

		/// <summary>
		/// The item argument is ignored. This signature fits Select((item, index) =&gt; ...), so
		/// only the position picks the entry of SampleCounts. An index past the end of SampleCounts throws.
		/// </summary>
		private static int LookupSamAtA(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index];
		}

		private static int CountFlagSegmentsA(int item, int index)
		{
			// Each entry of SampleCounts is scaled by the number of comma-separated entries in the flag.
			// Split keeps empty entries, so a trailing comma adds one to the count: "1,2," counts
			// as 3. With SampleCounts[index] 4 and flag "1,2,3" the result is 12.
			return GlobalState.ChartData.SampleCounts[index] * DallaRa.GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Split(new char[] { ',' }).Length;
		}

		private double[] CreateSectorBufferJ(int index)
		{
			return new double[Rescon.SetXMax];
		}

		/// <summary>
		/// Same lookup as LookupSamAtA: the item is ignored and the position alone picks the
		/// SampleCounts entry.
		/// </summary>
		private static int LookupSamAtB(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index];
		}

		/// <summary>
		/// The flag is split again on each call, so a change to it shows up in the next result. An
		/// empty flag splits into one empty entry, so the product is just SampleCounts[index]. A
		/// null flag throws NullReferenceException.
		/// </summary>
		private static int CountFlagSegmentsB(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index] * DallaRa.GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Split(new char[] { ',' }).Length;
		}

		private double[] CreateSectorBufferK(int index)
		{
			return new double[Rescon.SetXMax];
		}

		private static int LookupSamAtC(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index];
		}

		/// <summary>
		/// If SampleCounts[index] is 0, the product is 0 whatever the flag holds. A very large
		/// count multiplied by the segment count wraps around in an unchecked context.
		/// </summary>
		private static int CountFlagSegmentsC(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index] * DallaRa.GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Split(new char[] { ',' }).Length;
		}

		private static int LookupSamAtD(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index];
		}

		private static int CountFlagSegmentsD(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index] * DallaRa.GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Split(new char[] { ',' }).Length;
		}

		/// <summary>
		/// A fresh SetXMax-length array on each call, so repeated calls never share buffers.
		/// </summary>
		private double[] CreateSectorBufferL(int index)
		{
			return new double[Rescon.SetXMax];
		}

		private static int LookupSamAtE(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index];
		}

		private static int CountFlagSegmentsE(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index] * DallaRa.GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Split(new char[] { ',' }).Length;
		}

		private double[] CreateSectorBufferM(int index)
		{
			return new double[Rescon.SetXMax];
		}

		private static int LookupSamAtF(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index];
		}

		private static int CountFlagSegmentsF(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index] * DallaRa.GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Split(new char[] { ',' }).Length;
		}

		/// <summary>
		/// Like the other lookups, this reads SampleCounts at the position only. A negative index,
		/// or one past the end, throws IndexOutOfRangeException.
		/// </summary>
		private static int LookupSamAtG(int item, int index)
		{
			return GlobalState.ChartData.SampleCounts[index];
		}
	}
}

/*
 * Holds small helpers and callback carrier classes for building chart research data, all reading
 * and writing the shared arrays under GlobalState.ChartData2. The static helpers turn a degree
 * value into a 1-based sign or division number, shift bytes by one, and allocate zeroed buffers.
 * Each nested class has public fields that the caller must fill before handing its one method on
 * as a per-element callback. Writer classes append a value to a ResearchCell's comma-separated
 * Output and store it in a nested research-variable array. Counter and tallier classes add
 * per-chart-row counts into per-subgroup tallies, and the series getters on AspectedContext later
 * read those tallies back for one subgroup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Horoscope;
using DallaRa;

public sealed partial class ChartDataBuilder
{
	private static string PassText(string b)
	{
		string text = b;
		return text;
	}

	private static string PassTextAlt(string b)
	{
		string text = b;
		return text;
	}

	/// <summary>
	/// Returns a new zero-filled two-element float array on every call; the argument b is not read.
	/// </summary>
	private static float[] CreateFloatPair(int b)
	{
		return new float[2];
	}

	/// <summary>
	/// Same as CreateFloatPair: a new zero-filled float[2] on each call.
	/// </summary>
	private static float[] CreateFloatPairAlt(int b)
	{
		return new float[2];
	}

	private static double PassDouble(double b)
	{
		double num = b;
		return num;
	}

	/// <summary>
	/// Maps a degree value to a 1-based sign number in 30-degree steps: 45.0 gives floor(1.5)+1 =
	/// 2, and 359.9 gives 11+1 = 12, so [0, 360) yields 1..12. 360 gives 13, and a result outside
	/// 0..255 makes Convert.ToByte throw OverflowException.
	/// </summary>
	private static byte ToZodiacSign(double b)
	{
		double num = b;
		return Convert.ToByte(Math.Floor(num / 30.0) + 1.0);
	}

	/// <summary>
	/// Splits the circle into spans of 40/3 degrees (27 spans over 360) and returns the 1-based
	/// span number. For example 100.0 gives 300/40 = 7.5, floor 7, plus 1 = 8, and 359.9 gives 27.
	/// </summary>
	private static byte ToNakshatraIndex(double b)
	{
		double num = b;
		return Convert.ToByte(Math.Floor(num * 3.0 / 40.0) + 1.0);
	}

	/// <summary>
	/// Uses exactly the same formula as ToNakshatraIndex, so both return the same number for any
	/// input.
	/// </summary>
	private static byte ToNakshatraSlot(double b)
	{
		double num = b;
		return Convert.ToByte(Math.Floor(num * 3.0 / 40.0) + 1.0);
	}

	private static byte PassByte(byte b)
	{
		byte result = b;
		return result;
	}

	/// <summary>
	/// Returns a fresh int[10] of zeros; the passed array b is not read or changed.
	/// </summary>
	private static int[] CreateIntBuffer(int[] b)
	{
		return new int[10];
	}

	/// <summary>
	/// Builds ten independent int[10] rows, so writing to one row never touches another; the
	/// argument b is not read.
	/// </summary>
	private static int[][] BuildRowArrays(int[][] b)
	{
		IEnumerable<int> source = Enumerable.Range(0, 10);
		// The row-factory delegate is made once and kept in the static rangeSelector field, so
		// later calls reuse it instead of allocating a new delegate.
		if (rangeSelector == null)
		{
			Func<int, int[]> func = CreateIntRow;
			rangeSelector = func;
		}
		return Enumerable.ToArray(Enumerable.Select(source, rangeSelector));
	}

	/// <summary>
	/// Lowers a byte by one but stops at zero: 5 gives 4, and 0 stays 0 instead of wrapping to 255.
	/// </summary>
	private static byte DecrementByte(byte b)
	{
		if (b <= 0)
		{
			return b;
		}
		byte result = (byte)(b - 1);
		return result;
	}

	private static int[] CreateIntRow(int b)
	{
		return new int[10];
	}

	/// <summary>
	/// Carries the context for writing one yoga value. lordInfo, resultRow and lordIndex must be
	/// set before WriteYogaValue is called.
	/// </summary>
	private sealed class YogaValueWriter
	{
		public LordInfo lordInfo;

		public ResearchCell resultRow;

		public int lordIndex;

		/// <summary>
		/// Appends b to resultRow.Output as CSV text and stores it in
		/// LordOfHouseInSgn[lordIndex][lordInfo.Value + 1] at position e + 1. Position 0 of that
		/// same array then gets field lordIndex of the comma-split resultRow.Source. If Source has
		/// fewer fields than lordIndex + 1, the Split index throws.
		/// </summary>
		public void WriteYogaValue(double b, int e)
		{
			// A NaN value is written to Output as 0, but the array store below still receives
			// Convert.ToSingle(NaN), which is NaN.
			if (b.ToString() == "NaN")
			{
				resultRow.Output += "0,";
			}
			else
			{
				// Rounded to two decimals before being appended, so 3.14159 is written as "3.14,".
				resultRow.Output = resultRow.Output + Math.Round(b, 2) + ",";
			}
			// The series index e is stored at e + 1, which keeps slot 0 of each row free for the
			// Source field written just after.
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[resultRow.ResearchTypeIndex][resultRow.ChartIndex][resultRow.GroupIndex][resultRow.SubTypeIndex][resultRow.VariableIndex]._YogaVariablesForResearch.LordOfHouseInSgn[lordIndex][lordInfo.Value + 1][e + 1] = Convert.ToSingle(b);
			float[] values = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[resultRow.ResearchTypeIndex][resultRow.ChartIndex][resultRow.GroupIndex][resultRow.SubTypeIndex][resultRow.VariableIndex]._YogaVariablesForResearch.LordOfHouseInSgn[lordIndex][lordInfo.Value + 1];
			int num = 0;
			string obj = resultRow.Source;
			char[] separator = new char[1];
			separator[0] = ',';
			// Example: Source "4,9,2" with lordIndex 1 puts 9 into slot 0. Convert.ToSingle parses
			// with the current culture.
			values[num] = Convert.ToSingle(obj.Split(separator)[lordIndex]);
		}
	}

	/// <summary>
	/// Takes one chart row and one lord slot, and adds aspect counts to LordAspectTally through
	/// SubGroupTallier. tokenHolder and slotIndex must be set first; tokenHolder.Names and Indices
	/// are overwritten on each call.
	/// </summary>
	private sealed class LordMatchRecorder
	{
		public PlanetTable tokenHolder;

		public int slotIndex;

		/// <summary>
		/// Cached once in a static field and shared by every instance, so the increment delegate is
		/// only allocated on first use.
		/// </summary>
		private static Func<byte, byte> byteIncrementer;

		/// <summary>
		/// b acts only as an on/off flag, and nothing is tallied when it is 0; e is the chart row.
		/// For each offset token of the row's lord in this slot, every code 1..9 whose sign matches
		/// the lord's sign moved by that offset is resolved through Lord_of_House, and each
		/// returned index is tallied.
		/// </summary>
		public void MatchPlanetLords(int b, int e)
		{
			Action<int, int> action = null;
			SubGroupTallier tallier = new SubGroupTallier();
			tallier.owner = this;
			tallier.tokenHolder = tokenHolder;
			tallier.rowIndex = e;
			if (b != 0)
			{
				PlanetTable table = tokenHolder;
				// RecordDasaLords holds 1-based codes, so 1 is subtracted to index AspectOffsets.
				string obj = GlobalState.ChartData2.AspectOffsets[GlobalState.ChartData2.RecordDasaLords[tallier.rowIndex][slotIndex] - 1];
				char[] separator = new char[1];
				separator[0] = ',';
				// Each comma-separated entry of the AspectOffsets string becomes one offset token;
				// empty entries are skipped below.
				table.Names = obj.Split(separator);
				for (int num = 0; num < tokenHolder.Names.Length; num++)
				{
					// Only lord codes below 8 are processed, so codes 8 and above add nothing even
					// when they have offset tokens.
					if (tokenHolder.Names[num].ToString() != "" && GlobalState.ChartData2.RecordDasaLords[tallier.rowIndex][slotIndex] < 8)
					{
						for (int num3 = 1; num3 <= 9; num3++)
						{
							// WrapToTwelve's result is lowered by one before being compared,
							// because the compared ChartSigns entry is checked against that
							// shifted value and not against WrapToTwelve's raw output.
							if (GlobalState.ChartData2.ChartSigns[tallier.rowIndex][num3] == CalculationHelpers.WrapToTwelve(GlobalState.ChartData2.ChartSigns[tallier.rowIndex][GlobalState.ChartData2.RecordDasaLords[tallier.rowIndex][slotIndex]] + Convert.ToInt32(tokenHolder.Names[num])) - 1)
							{
								byte[] array2 = GlobalState.ChartData2.ChartSigns[tallier.rowIndex];
								if (byteIncrementer == null)
								{
									byteIncrementer = IncrementByte;
								}
								// Select builds a new array with every sign raised by one, which
								// is what Lord_of_House receives; ChartSigns itself is left
								// unchanged.
								byte[] array = Enumerable.ToArray(Enumerable.Select(array2, byteIncrementer));
								tokenHolder.Indices = tokenHolder.Body.Lord_of_House(num3, array, true);
								if (tokenHolder.Indices != null)
								{
									int[] array3 = tokenHolder.Indices;
									// The callback delegate is created on the first match and
									// reused for the rest of this call. All matches share the same
									// tallier and row.
									if (action == null)
									{
										action = tallier.TallySubGroupValue;
									}
									ArrayHelpers.ForEachIndexed(array3, action);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds one to a byte; used through byteIncrementer to build the shifted sign copy passed
		/// to Lord_of_House.
		/// </summary>
		private static byte IncrementByte(byte b)
		{
			byte result = b;
			return (byte)(result + 1);
		}

		/// <summary>
		/// Holds the row and the owning recorder so that TallySubGroupValue can run as a
		/// two-argument callback for ArrayHelpers.ForEachIndexed.
		/// </summary>
		internal sealed class SubGroupTallier
		{
			public LordMatchRecorder owner;

			public PlanetTable tokenHolder;

			public int rowIndex;

			/// <summary>
			/// b is used as a 1-based position, since b - 1 picks the tally column. The subgroup
			/// index is the SubGroupNumbers value minus 1, so subgroup numbers start at 1.
			/// </summary>
			public void TallySubGroupValue(int b, int e)
			{
				for (int p = 0; p < GlobalState.ChartData2.SubGroupNumbers.Count; p++)
				{
					if (Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[rowIndex]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[p]))
					{
						// Example: a row in subgroup 3 with lord code 5 and b = 4 adds 1 at
						// [2][slot][5][3], and the next line adds 1 at [2][slot][0][3]. Index 0 of
						// the lord dimension holds the total over all lords.
						GlobalState.ChartData2.LordAspectTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[p]) - 1][owner.slotIndex][GlobalState.ChartData2.RecordDasaLords[rowIndex][owner.slotIndex]][b - 1] += 1.0;
						GlobalState.ChartData2.LordAspectTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[p]) - 1][owner.slotIndex][0][b - 1] += 1.0;
					}
					// This test is separate from the one above. A row whose subgroup appears
					// anywhere in SubGroupNumbers is also counted under the entry named "All".
					if (GlobalState.ChartData2.SubGroupNames[p].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[rowIndex]["SubGroupNo"])))
					{
						GlobalState.ChartData2.LordAspectTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[p]) - 1][owner.slotIndex][GlobalState.ChartData2.RecordDasaLords[rowIndex][owner.slotIndex]][b - 1] += 1.0;
						GlobalState.ChartData2.LordAspectTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[p]) - 1][owner.slotIndex][0][b - 1] += 1.0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same write pattern as YogaValueWriter, but the target is
	/// TrPlnOverSgnLrd[signIndex][transitInfo.ByteIndex], with no +1 on ByteIndex. Slot 0 gets
	/// field signIndex of Source.
	/// </summary>
	private sealed class TransitValueWriter
	{
		public LordAstroCounter transitInfo;

		public ResearchCell resultRow;

		public int signIndex;

		public void WriteTransitValue(double b, int e)
		{
			if (b.ToString() == "NaN")
			{
				resultRow.Output += "0,";
			}
			else
			{
				resultRow.Output = resultRow.Output + Math.Round(b, 2) + ",";
			}
			// Value for series index e goes to e + 1, leaving slot 0 for the Source field.
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[resultRow.ResearchTypeIndex][resultRow.ChartIndex][resultRow.GroupIndex][resultRow.SubTypeIndex][resultRow.VariableIndex]._TransitVariablesForResearch.TrPlnOverSgnLrd[signIndex][transitInfo.ByteIndex][e + 1] = Convert.ToSingle(b);
			float[] values = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[resultRow.ResearchTypeIndex][resultRow.ChartIndex][resultRow.GroupIndex][resultRow.SubTypeIndex][resultRow.VariableIndex]._TransitVariablesForResearch.TrPlnOverSgnLrd[signIndex][transitInfo.ByteIndex];
			int num = 0;
			string obj = resultRow.Source;
			char[] separator = new char[1];
			separator[0] = ',';
			values[num] = Convert.ToSingle(obj.Split(separator)[signIndex]);
		}
	}

	/// <summary>
	/// Same write pattern as YogaValueWriter, into Match_PlanetInSign, indexed by planetIndex,
	/// planetInfo.Code cast to int, and the Value of tldInfo, tuaInfo and ufsInfo in that order.
	/// Slot 0 gets field planetIndex of Source.
	/// </summary>
	private sealed class MatchPlanetSignWriter
	{
		public Notch ufsInfo;

		public Token tuaInfo;

		public Range2 tldInfo;

		public FactorContext planetInfo;

		public ResearchCell resultRow;

		public int planetIndex;

		public void WriteMatchPlanetSign(double b, int e)
		{
			if (b.ToString() == "NaN")
			{
				resultRow.Output += "0,";
			}
			else
			{
				resultRow.Output = resultRow.Output + Math.Round(b, 2) + ",";
			}
			// The index order here must match the order used when the array was allocated;
			// swapping tuaInfo and ufsInfo would write into a different cell.
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[resultRow.ResearchTypeIndex][resultRow.ChartIndex][resultRow.GroupIndex][resultRow.SubTypeIndex][resultRow.VariableIndex]._MatchVariablesForResearch.Match_PlanetInSign[planetIndex][(int)planetInfo.Code][tldInfo.Value][tuaInfo.Value][ufsInfo.Value][e + 1] = Convert.ToSingle(b);
			float[] values = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[resultRow.ResearchTypeIndex][resultRow.ChartIndex][resultRow.GroupIndex][resultRow.SubTypeIndex][resultRow.VariableIndex]._MatchVariablesForResearch.Match_PlanetInSign[planetIndex][(int)planetInfo.Code][tldInfo.Value][tuaInfo.Value][ufsInfo.Value];
			int num = 0;
			string obj = resultRow.Source;
			char[] separator = new char[1];
			separator[0] = ',';
			values[num] = Convert.ToSingle(obj.Split(separator)[planetIndex]);
		}
	}

	/// <summary>
	/// Counts, per subgroup, the byte value found at a column of each chart row. counter and
	/// columnIndex must be set before the callback runs.
	/// </summary>
	private sealed class SourceTable
	{
		public ResearchCell counter;

		public int columnIndex;

		/// <summary>
		/// b is the byte data for chart row e. The bucket is b at position
		/// SlotIndexes[e][columnIndex], so b's values must lie within the length of a Counts row.
		/// </summary>
		public void CountByteInSubGroup(byte[] b, int e)
		{
			for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
			{
				if (Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
				{
					// The "All" branch below is an else-if, so for a given entry i it only counts
					// when the row's own subgroup did not match entry i.
					counter.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][b[GlobalState.ChartData2.SlotIndexes[e][columnIndex]]]++;
				}
				else if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"])))
				{
					counter.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][b[GlobalState.ChartData2.SlotIndexes[e][columnIndex]]]++;
				}
			}
		}
	}

	/// <summary>
	/// Same write pattern as YogaValueWriter, into
	/// Match_Bhakut[bhakutIndex][planetInfo.Code][tyrInfo.Value + 1]. Slot 0 gets field bhakutIndex
	/// of Source.
	/// </summary>
	private sealed class MatchBhakutWriter
	{
		public Sequence tyrInfo;

		public FactorContext planetInfo;

		public ResearchCell resultRow;

		public int bhakutIndex;

		public void WriteMatchBhakut(double b, int e)
		{
			if (b.ToString() == "NaN")
			{
				resultRow.Output += "0,";
			}
			else
			{
				resultRow.Output = resultRow.Output + Math.Round(b, 2) + ",";
			}
			// tyrInfo.Value is shifted up by one here, unlike the Value fields in
			// MatchPlanetSignWriter, so index 0 of that dimension is never written by this method.
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[resultRow.ResearchTypeIndex][resultRow.ChartIndex][resultRow.GroupIndex][resultRow.SubTypeIndex][resultRow.VariableIndex]._MatchVariablesForResearch.Match_Bhakut[bhakutIndex][(int)planetInfo.Code][tyrInfo.Value + 1][e + 1] = Convert.ToSingle(b);
			float[] values = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[resultRow.ResearchTypeIndex][resultRow.ChartIndex][resultRow.GroupIndex][resultRow.SubTypeIndex][resultRow.VariableIndex]._MatchVariablesForResearch.Match_Bhakut[bhakutIndex][(int)planetInfo.Code][tyrInfo.Value + 1];
			int num = 0;
			string obj = resultRow.Source;
			char[] separator = new char[1];
			separator[0] = ',';
			values[num] = Convert.ToSingle(obj.Split(separator)[bhakutIndex]);
		}
	}

	/// <summary>
	/// Like SourceTable, but it counts the ruler returned by Astronomy.RLord for the selected byte
	/// instead of the byte itself.
	/// </summary>
	private sealed class RulerCounter
	{
		public ResearchCell counter;

		public int columnIndex;

		public void CountRulerInSubGroup(byte[] b, int e)
		{
			for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
			{
				if (Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
				{
					// The stored byte is raised by one before RLord, and RLord's result is lowered
					// by one to index Counts. For example, a stored 0 passes 1, and a returned 7
					// adds to bucket 6.
					counter.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][DallaRa.Astronomy.RLord((byte)(b[GlobalState.ChartData2.SlotIndexes[e][columnIndex]] + 1)) - 1]++;
				}
				else if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"])))
				{
					counter.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][DallaRa.Astronomy.RLord((byte)(b[GlobalState.ChartData2.SlotIndexes[e][columnIndex]] + 1)) - 1]++;
				}
			}
		}
	}

	/// <summary>
	/// Produces the plotted series for one subgroup from DashaTally, using dashaInfo.HouseIndex and
	/// offset.
	/// </summary>
	private sealed class DashaLordSeries
	{
		public AspectedContext dashaInfo;

		public ResearchCell resultRow;

		public int offset;

		/// <summary>
		/// b is the subgroup index. The row used is DashaTally[b][HouseIndex][offset + 1]; its
		/// first element is dropped, and the rest is passed to ArrayHelpers.Rotate with offset.
		/// </summary>
		public double[] GetSeries(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.Rotate(Enumerable.Skip(GlobalState.ChartData2.DashaTally[b][dashaInfo.HouseIndex][offset + 1], 1), offset));
		}
	}

	private sealed class MatchNak36Writer
	{
		public Extent tllInfo;

		public Shift thtInfo;

		public Ordinal tsrInfo;

		public FactorContext planetInfo;

		public ResearchCell resultRow;

		public int nak36Index;

		/// <summary>
		/// Same pattern as WriteYogaValue. The value is written under nak36Index, and slot 0 of
		/// the same array takes field nak36Index of Source.
		/// </summary>
		public void WriteMatchNak36(double b, int e)
		{
			if (b.ToString() == "NaN")
			{
				resultRow.Output += "0,";
			}
			else
			{
				resultRow.Output = resultRow.Output + Math.Round(b, 2) + ",";
			}
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[resultRow.ResearchTypeIndex][resultRow.ChartIndex][resultRow.GroupIndex][resultRow.SubTypeIndex][resultRow.VariableIndex]._MatchVariablesForResearch.Match_PlanetInNak36[nak36Index][(int)planetInfo.Code][tsrInfo.Value][thtInfo.Value][tllInfo.Value][e + 1] = Convert.ToSingle(b);
			float[] values = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[resultRow.ResearchTypeIndex][resultRow.ChartIndex][resultRow.GroupIndex][resultRow.SubTypeIndex][resultRow.VariableIndex]._MatchVariablesForResearch.Match_PlanetInNak36[nak36Index][(int)planetInfo.Code][tsrInfo.Value][thtInfo.Value][tllInfo.Value];
			int num = 0;
			string obj = resultRow.Source;
			char[] separator = new char[1];
			separator[0] = ',';
			values[num] = Convert.ToSingle(obj.Split(separator)[nak36Index]);
		}
	}

	/// <summary>
	/// Adds one report row per lord-house value. valueBucket keeps running state across calls
	/// (Weight, Scale, Ratio, Total), so the calls must share one instance in order.
	/// </summary>
	private sealed class DashaLordWriter
	{
		public ChartRowState ugeInfo;

		public ChartPosition tnwInfo;

		public ChartInfo chartInfo;

		public FilterCursor tqkInfo;

		public ChartCursor ualInfo;

		public LordState valueBucket;

		public ReportInfo reportInfo;

		public int lordIndex;

		/// <summary>
		/// Weight is reset and then rebuilt as the sum over b2 in 0..Count-1 of entry b times entry
		/// 0 of DashaLordIsWithLordofHouses[b2][Kind][lordIndex]. Example: entries b of 2 and 3
		/// with entries 0 of 0.5 and 1 give 1 + 3 = 4.
		/// </summary>
		public void WriteDashaLordRow(int b, int e)
		{
			valueBucket.Weight = 0f;
			for (byte b2 = 0; b2 < valueBucket.Count; b2 = (byte)(b2 + 1))
			{
				valueBucket.Weight += (float)(GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ualInfo.Value][tqkInfo.Value][(int)ugeInfo.Status][tnwInfo.Value][(int)valueBucket.Tone]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[b2][(int)valueBucket.Kind][lordIndex][b] * GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ualInfo.Value][tqkInfo.Value][(int)ugeInfo.Status][tnwInfo.Value][(int)valueBucket.Tone]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[b2][(int)valueBucket.Kind][lordIndex][0]);
			}
			// Scale and Ratio both accumulate Weight and are never reset here, so they hold totals
			// over every call so far.
			valueBucket.Scale += valueBucket.Weight;
			valueBucket.Ratio += valueBucket.Weight;
			// A row is added whenever reporting is not enabled. When it is enabled, rows whose
			// Weight is exactly 0 are left out.
			if (!reportInfo.Enabled || valueBucket.Weight != 0f)
			{
				ugeInfo.Row = reportInfo.Table.NewRow();
				// SNo takes Total before it is incremented, so consecutive rows get consecutive
				// numbers starting from Total's value.
				ugeInfo.Row["SNo"] = valueBucket.Total++;
				ugeInfo.Row["Filter"] = valueBucket.Title;
				ugeInfo.Row["Chart"] = valueBucket.Labels[reportInfo.Owner.MapSignCodeToIndex(valueBucket.Mode)];
				ugeInfo.Row["Graph"] = valueBucket.Tags[(int)valueBucket.Kind] + "isWithLordofHouses-" + valueBucket.Names[lordIndex];
				// Formatting with f2 and parsing back rounds to two decimals; b is an int, so 3
				// becomes "3.00" and then 3. Weight 1.23456 becomes 1.23 on the next line.
				ugeInfo.Row["Value"] = Convert.ToSingle(string.Format("{0:f2}", b));
				ugeInfo.Row["Total"] = Convert.ToSingle(string.Format("{0:f2}", valueBucket.Weight));
				reportInfo.Table.Rows.Add(ugeInfo.Row);
			}
		}
	}

	/// <summary>
	/// Adds house-position counts to HousePositionTally for lord slots 0, 1 and 2, one method per
	/// slot. housePosition holds only the last computed position.
	/// </summary>
	private sealed class HousePositionTallier
	{
		public DallaRa.Astronomy astronomy;

		public int housePosition;

		/// <summary>
		/// b is cast to a byte and placed with the row's ChartSigns. The 1-based house position
		/// from GetHousePosition is lowered by one to index the tally, and slot 0 is used both for
		/// the second index and for reading RecordDasaLords[e].
		/// </summary>
		public void TallyHousePositionOne(int b, int e)
		{
			housePosition = astronomy.GetHousePosition((byte)b, GlobalState.ChartData2.ChartSigns[e], true);
			for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
			{
				if (Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
				{
					// Example: subgroup 2, lord code 4, house 7 adds 1 at [1][0][4][6], and the
					// next line adds 1 at [1][0][0][6], the all-lords total.
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][0][GlobalState.ChartData2.RecordDasaLords[e][0]][housePosition - 1] += 1.0;
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][0][0][housePosition - 1] += 1.0;
				}
				if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"])))
				{
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][0][GlobalState.ChartData2.RecordDasaLords[e][0]][housePosition - 1] += 1.0;
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][0][0][housePosition - 1] += 1.0;
				}
			}
		}

		/// <summary>
		/// Same as TallyHousePositionOne, but for slot 1 in both the tally's second index and
		/// RecordDasaLords[e].
		/// </summary>
		public void TallyHousePositionTwo(int b, int e)
		{
			housePosition = astronomy.GetHousePosition((byte)b, GlobalState.ChartData2.ChartSigns[e], true);
			for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
			{
				if (Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
				{
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][1][GlobalState.ChartData2.RecordDasaLords[e][1]][housePosition - 1] += 1.0;
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][1][0][housePosition - 1] += 1.0;
				}
				if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"])))
				{
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][1][GlobalState.ChartData2.RecordDasaLords[e][1]][housePosition - 1] += 1.0;
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][1][0][housePosition - 1] += 1.0;
				}
			}
		}

		/// <summary>
		/// Same as TallyHousePositionOne, but for slot 2 in both the tally's second index and
		/// RecordDasaLords[e].
		/// </summary>
		public void TallyHousePositionThree(int b, int e)
		{
			housePosition = astronomy.GetHousePosition((byte)b, GlobalState.ChartData2.ChartSigns[e], true);
			for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
			{
				if (Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
				{
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][GlobalState.ChartData2.RecordDasaLords[e][2]][housePosition - 1] += 1.0;
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][0][housePosition - 1] += 1.0;
				}
				if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"])))
				{
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][GlobalState.ChartData2.RecordDasaLords[e][2]][housePosition - 1] += 1.0;
					GlobalState.ChartData2.HousePositionTally[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][2][0][housePosition - 1] += 1.0;
				}
			}
		}
	}

	/// <summary>
	/// Counts, per subgroup, the byte at a fixed column of each chart row's data.
	/// </summary>
	private sealed class SubGroupSignCounter
	{
		public ResearchCell counter;

		public int columnIndex;

		/// <summary>
		/// Unlike SourceTable, the bucket is b[columnIndex] directly, without going through
		/// SlotIndexes. The "All" branch is an else-if here as well.
		/// </summary>
		public void CountSignInSubGroup(byte[] b, int e)
		{
			for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
			{
				if (Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
				{
					counter.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][b[columnIndex]]++;
				}
				else if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"])))
				{
					counter.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][b[columnIndex]]++;
				}
			}
		}
	}

	private sealed partial class AspectedContext
	{
		public ResearchCell counter;

		/// <summary>
		/// Used as a filter value in the counting methods and as the third index when the series
		/// getters read the tallies. That third index is filled with a lord code, or 0 for the
		/// all-lords total.
		/// </summary>
		public int HouseIndex;

		/// <summary>
		/// Counts only rows whose b[0] equals HouseIndex, with the bucket taken from b[1]. Other
		/// rows return at once without touching counter.
		/// </summary>
		public void CountMatchingRows(byte[] b, int e)
		{
			if (b[0] != HouseIndex)
			{
				return;
			}
			for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
			{
				if (Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
				{
					counter.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][b[1]]++;
				}
				else if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"])))
				{
					counter.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][b[1]]++;
				}
			}
		}

		/// <summary>
		/// Drops the first element of SignTally[b][HouseIndex] and passes the rest to
		/// ArrayHelpers.Rotate with HouseIndex - 1, so HouseIndex 1 passes a shift of 0.
		/// </summary>
		public double[] GetSeriesFromSign(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.Rotate(Enumerable.Skip(GlobalState.ChartData2.SignTally[b][HouseIndex], 1), HouseIndex - 1));
		}

		/// <summary>
		/// Filters on b[1] instead of b[0] and buckets by b[2]. The subgroup test and the "All"
		/// test are separate ifs here, not else-if as in CountMatchingRows.
		/// </summary>
		public void TallyBytePair(byte[] b, int e)
		{
			if (b[1] == HouseIndex)
			{
				for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++)
				{
					if (Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]))
					{
						counter.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][b[2]] += 1.0;
					}
					if (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"])))
					{
						counter.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][b[2]] += 1.0;
					}
				}
			}
		}

		/// <summary>
		/// Same as GetSeriesFromSign, but reads SignTallyAlt.
		/// </summary>
		public double[] GetSeriesFromSignAlt(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.Rotate(Enumerable.Skip(GlobalState.ChartData2.SignTallyAlt[b][HouseIndex], 1), HouseIndex - 1));
		}

		/// <summary>
		/// b is the 0-based subgroup index (subgroup number minus 1, as the tallies store it).
		/// GlobalState.ChartData2.SelectedSlot must be set before the call, because it picks the
		/// lord slot.
		/// </summary>
		public double[] GetSeriesAlpha(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.ResearchTallyA[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}

		public double[] GetSeriesBeta(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.ResearchTallyB[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}

		public double[] GetSeriesGamma(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.ResearchTallyC[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}

		public double[] GetSeriesDelta(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.ResearchTallyG[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}

		public double[] GetSeriesEpsilon(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.ResearchTallyH[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}

		public double[] GetSeriesZeta(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.ResearchTallyI[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}

		/// <summary>
		/// Reads the counts written by the HousePositionTallier methods. With HouseIndex 0 it
		/// returns the all-lords total for SelectedSlot.
		/// </summary>
		public double[] GetSeriesEta(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.HousePositionTally[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}

		public double[] GetSeriesTheta(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.ResearchTallyD[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}

		public double[] GetSeriesIota(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.ResearchTallyF[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}

		/// <summary>
		/// Reads the counts that SubGroupTallier adds to LordAspectTally, indexed the same way as
		/// GetSeriesEta.
		/// </summary>
		public double[] GetSeriesKappa(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.LordAspectTally[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}

		public double[] GetSeriesLambda(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.ResearchTallyJ[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}

		public double[] GetSeriesMu(int b)
		{
			return Enumerable.ToArray(ArrayHelpers.TakeValues(GlobalState.ChartData2.ResearchTallyE[b][GlobalState.ChartData2.SelectedSlot][HouseIndex]));
		}
	}
}

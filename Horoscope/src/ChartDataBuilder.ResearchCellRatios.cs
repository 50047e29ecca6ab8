/*
 * Turns raw tallies into per-sign averages and percentages, and writes research results into the
 * shared result arrays held by GlobalState.ChartData2. Each ratio and percent class nested in
 * ResearchCell reads one entry of its cell's SignCounts, chosen by its Index, as the divisor, so
 * that table must be filled before any Compute call. The three writer classes take a computed
 * value and a position, append the rounded value to the cell's Output text, and store it in a
 * result array addressed by the cell's five index fields. TallySubGroups walks one chart record's
 * aspect offsets and adds hits into GlobalState.ChartData2.AspectCounts per subgroup. The
 * remaining small classes only hold one or a few values.
 */
using Horoscope;
public sealed partial class ChartDataBuilder
{
	private sealed partial class ResearchCell
	{
		// Fields that the pieces use and that no piece declares.
		internal string Output;
		/// <summary>
		/// Output grows by one comma-terminated value per writer call, in call order, so it ends
		/// with a trailing comma. Source is a comma-separated line: each writer splits it and
		/// stores the field at its Column, parsed as a float, in slot zero of its target row. For
		/// example, Source "12,7,9" with Column 1 puts 7 there.
		/// </summary>
		internal string Source;
		/// <summary>
		/// These five indices, in this order, select the entry of
		/// ResearchVariableSet._ResearchTypeVariables that all three writers fill.
		/// </summary>
		internal int ResearchTypeIndex;
		internal int ChartIndex;
		internal int GroupIndex;
		internal int SubTypeIndex;
		internal int VariableIndex;
		/// <summary>
		/// SignCounts is the divisor table for every Compute method below. An entry of zero or less
		/// makes those methods return 0.0 instead of dividing.
		/// </summary>
		internal int[] SignCounts;
		internal double[][] Counts;
		internal double[] Weights;
		internal sealed partial class CountHolder
		{
			/// <summary>
			/// Owner supplies the SignCounts table and Index picks the entry. Both must be set
			/// before Compute, because a null Owner or an Index outside SignCounts throws.
			/// </summary>
			internal ChartDataBuilder.ResearchCell Owner;
			internal int Index;
			/// <summary>
			/// Divides the tally b by the count at Index, giving an average per counted item; b =
			/// 15 with a count of 4 gives 3.75. A count that is not positive returns 0.0, so an
			/// empty sign reads as zero rather than as infinity or NaN.
			/// </summary>
			public double Compute(double b)
			{
				if (this.Owner.SignCounts[this.Index] > 0)
				{
					return b / this.Owner.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		/// <summary>
		/// Same division as CountHolder, then scaled by 100 to give a percentage; b = 3 with a
		/// count of 12 gives 25.0.
		/// </summary>
		internal sealed class PercentOfCount
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					// Because b is a double, the division is done in floating point even though
					// the count is an int. So 1 over 3 gives 33.333… here, and rounding happens
					// only when a writer formats the value.
					return b / this.Source.SignCounts[this.Index] * 100.0;
				}
				return 0.0;
			}
		}
		/// <summary>
		/// Plain ratio with no scaling: b over the count at Index, or 0.0 when that count is not
		/// positive. Every RatioOf class below computes exactly this, and every PercentOf class
		/// computes the same value times 100.
		/// </summary>
		internal sealed class RatioOfTally
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class PercentOfTally
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index] * 100.0;
				}
				return 0.0;
			}
		}
		/// <summary>
		/// The only difference between this and a percent class is the missing factor of 100.
		/// Switching a column between ratio and percentage therefore means using the other class,
		/// not editing this one.
		/// </summary>
		internal sealed class RatioOfTotal
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfSlot
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfBucket
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfCell
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfLot
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		/// <summary>
		/// The zero guard runs before the scaling, so a sign with no counted items yields 0.0, not
		/// a scaled NaN.
		/// </summary>
		internal sealed class PercentOfLot
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index] * 100.0;
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfUnit
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfEntry
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class PercentOfEntry
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index] * 100.0;
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfRecord
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfItem
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class PercentOfItem
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index] * 100.0;
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfGroup
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class PercentOfGroup
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index] * 100.0;
				}
				return 0.0;
			}
		}
		internal sealed class PercentOfSet
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index] * 100.0;
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfSet
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfPool
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfBatch
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class PercentOfBatch
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index] * 100.0;
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfHolder
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfSample
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfSeries
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfWindow
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
		internal sealed class RatioOfFrame
		{
			public ChartDataBuilder.ResearchCell Source;
			public int Index;
			public double Compute(double b)
			{
				if (this.Source.SignCounts[this.Index] > 0)
				{
					return b / this.Source.SignCounts[this.Index];
				}
				return 0.0;
			}
		}
	}
	/// <summary>
	/// Records one dasha result. Column, the global DashaLevel, Lord.HouseIndex and Phase.offset +
	/// 1 choose the row inside DashaLord, and the e passed to WriteDashaValue picks the position in
	/// that row.
	/// </summary>
	private sealed class DashaValueWriter
	{
		public ChartDataBuilder.DashaLordSeries Phase;
		public ChartDataBuilder.AspectedContext Lord;
		public ChartDataBuilder.ResearchCell Cell;
		public int Column;
		/// <summary>
		/// The NaN test compares the text of b. A NaN therefore writes "0," into Output, while the
		/// NaN itself, converted to float, still goes into the array. Other values are rounded to
		/// two places using Math.Round's default to-even rule for exact midpoints, so 3.14159
		/// appends "3.14,".
		/// </summary>
		public void WriteDashaValue(double b, int e)
		{
			if (b.ToString() == "NaN")
			{
				this.Cell.Output += "0,";
			}
			else
			{
				this.Cell.Output = this.Cell.Output + System.Math.Round(b, 2) + ",";
			}
			// Positions are shifted by one (e + 1) because position zero of the same row holds the
			// Source field written next. So e = 0 lands at position 1, and the highest e must stay
			// one below the row length.
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Cell.ResearchTypeIndex][this.Cell.ChartIndex][(int)this.Cell.GroupIndex][(int)this.Cell.SubTypeIndex][(int)this.Cell.VariableIndex]._DashaVariablesForResearch.DashaLord[this.Column][(int)GlobalState.ChartData2.DashaLevel][this.Lord.HouseIndex][this.Phase.offset + 1][e + 1] = System.Convert.ToSingle(b);
			// Splits Source again on each call and writes the same field to slot zero each time. A
			// Source with fewer than Column + 1 fields throws IndexOutOfRangeException, and a
			// field that is not a number makes Convert.ToSingle throw FormatException.
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Cell.ResearchTypeIndex][this.Cell.ChartIndex][(int)this.Cell.GroupIndex][(int)this.Cell.SubTypeIndex][(int)this.Cell.VariableIndex]._DashaVariablesForResearch.DashaLord[this.Column][(int)GlobalState.ChartData2.DashaLevel][this.Lord.HouseIndex][this.Phase.offset + 1][0] = System.Convert.ToSingle(this.Cell.Source.Split(new char[] { ',' })[this.Column]);
		}
	}
	/// <summary>
	/// Follows the same steps as DashaValueWriter but fills Match_Yoni, indexed by Column, then
	/// Sign.Code, then Planet.Value + 1. A Planet.Value of 0 therefore lands on row 1, and the
	/// value itself goes to position e + 1.
	/// </summary>
	private sealed class YoniMatchWriter
	{
		public ChartDataBuilder.Cycle Planet;
		public ChartDataBuilder.FactorContext Sign;
		public ChartDataBuilder.ResearchCell Cell;
		public int Column;
		public void WriteYoniValue(double b, int e)
		{
			if (b.ToString() == "NaN")
			{
				this.Cell.Output += "0,";
			}
			else
			{
				this.Cell.Output = this.Cell.Output + System.Math.Round(b, 2) + ",";
			}
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Cell.ResearchTypeIndex][this.Cell.ChartIndex][(int)this.Cell.GroupIndex][(int)this.Cell.SubTypeIndex][(int)this.Cell.VariableIndex]._MatchVariablesForResearch.Match_Yoni[this.Column][(int)this.Sign.Code][this.Planet.Value + 1][e + 1] = System.Convert.ToSingle(b);
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Cell.ResearchTypeIndex][this.Cell.ChartIndex][(int)this.Cell.GroupIndex][(int)this.Cell.SubTypeIndex][(int)this.Cell.VariableIndex]._MatchVariablesForResearch.Match_Yoni[this.Column][(int)this.Sign.Code][this.Planet.Value + 1][0] = System.Convert.ToSingle(this.Cell.Source.Split(new char[] { ',' })[this.Column]);
		}
	}
	/// <summary>
	/// Holds the record whose aspect offsets are being walked and the Group column; Items is
	/// overwritten by each call, so after a call it holds the last split list.
	/// </summary>
	private sealed class RepeatStateB
	{
		public ChartDataBuilder.RepeatContextB Record;
		public int Group;
		/// <summary>
		/// Does nothing when b is 0. Group selects both the column of RecordDasaLords for record e
		/// and the second index of AspectCounts, so the lord and its tallies always share one
		/// group.
		/// </summary>
		public void TallySubGroups(int b, int e)
		{
			if (b != 0)
			{
				// PlanetAspects holds comma-separated sign offsets for each planet, indexed from
				// zero, while RecordDasaLords holds one-based planet numbers.
				this.Record.Items = GlobalState.ChartData2.PlanetAspects[GlobalState.ChartData2.RecordDasaLords[e][this.Group] - 1].Split(new char[]
				{
					','
				});
				for (int i = 0; i < this.Record.Items.Length; i++)
				{
					// Empty pieces, such as the one after a trailing comma in "3,7,", are skipped.
					// The test on RecordDasaLords[e][0] does not change inside the loop, so when
					// it fails none of this record's offsets is counted.
					if (this.Record.Items[i].ToString() != "" && GlobalState.ChartData2.RecordDasaLords[e][0] < 8)
					{
						// j covers planet positions 1 through 9 of PlanetSigns[e]. A hit is any
						// planet whose sign equals the lord's sign plus the offset, passed through
						// WrapToTwelve and then reduced by one.
						for (int j = 1; j <= 9; j++)
						{
							// j is not compared with the lord's own position, and several planets
							// in the target sign each count. So one offset can add several hits,
							// and the lord can count itself.
							if (GlobalState.ChartData2.PlanetSigns[e][j] == CalculationHelpers.WrapToTwelve(GlobalState.ChartData2.PlanetSigns[e][(int)GlobalState.ChartData2.RecordDasaLords[e][this.Group]] + System.Convert.ToInt32(this.Record.Items[i])) - 1)
							{
								// For each subgroup entry k, two independent tests decide whether
								// to add. Each test that passes adds to the per-lord row and to
								// row zero, so row zero accumulates the sum over all lords for
								// each planet.
								for (int k = 0; k < GlobalState.ChartData2.SubGroupNumbers.Count; k++)
								{
									if (System.Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"]) == System.Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[k]))
									{
										// Subgroup numbers are one-based, hence the - 1. For
										// example, subgroup 3, Group 1, lord 5 and planet j = 2
										// add 1 to AspectCounts[2][1][5][1] and to
										// AspectCounts[2][1][0][1].
										GlobalState.ChartData2.AspectCounts[System.Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[k]) - 1][this.Group][(int)GlobalState.ChartData2.RecordDasaLords[e][this.Group]][j - 1] += 1.0;
										GlobalState.ChartData2.AspectCounts[System.Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[k]) - 1][this.Group][0][j - 1] += 1.0;
									}
									// An entry labelled "All" counts every record whose SubGroupNo
									// appears among the listed numbers, filed under that entry's
									// own number. When that number also equals the record's
									// SubGroupNo, the first test has already added, so the same
									// hit is added twice for that entry.
									if (GlobalState.ChartData2.SubGroupLabels[k].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(System.Convert.ToInt32(GlobalState.ChartData2.ChartTable.Rows[e]["SubGroupNo"])))
									{
										GlobalState.ChartData2.AspectCounts[System.Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[k]) - 1][this.Group][(int)GlobalState.ChartData2.RecordDasaLords[e][this.Group]][j - 1] += 1.0;
										GlobalState.ChartData2.AspectCounts[System.Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[k]) - 1][this.Group][0][j - 1] += 1.0;
									}
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Same steps as YoniMatchWriter, but the target is Match_Maitri and the planet row comes from
	/// a Turn rather than a Cycle. The Output text and slot zero are handled identically.
	/// </summary>
	private sealed class MaitriMatchWriter
	{
		public ChartDataBuilder.Turn Planet;
		public ChartDataBuilder.FactorContext Sign;
		public ChartDataBuilder.ResearchCell Cell;
		public int Column;
		public void WriteMaitriValue(double b, int e)
		{
			if (b.ToString() == "NaN")
			{
				this.Cell.Output += "0,";
			}
			else
			{
				this.Cell.Output = this.Cell.Output + System.Math.Round(b, 2) + ",";
			}
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Cell.ResearchTypeIndex][this.Cell.ChartIndex][(int)this.Cell.GroupIndex][(int)this.Cell.SubTypeIndex][(int)this.Cell.VariableIndex]._MatchVariablesForResearch.Match_Maitri[this.Column][(int)this.Sign.Code][this.Planet.Value + 1][e + 1] = System.Convert.ToSingle(b);
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Cell.ResearchTypeIndex][this.Cell.ChartIndex][(int)this.Cell.GroupIndex][(int)this.Cell.SubTypeIndex][(int)this.Cell.VariableIndex]._MatchVariablesForResearch.Match_Maitri[this.Column][(int)this.Sign.Code][this.Planet.Value + 1][0] = System.Convert.ToSingle(this.Cell.Source.Split(new char[] { ',' })[this.Column]);
		}
	}
	/// <summary>
	/// Each of these one-field classes wraps a single int in a reference type. Every holder of the
	/// same instance therefore reads and writes one shared value rather than a copy.
	/// </summary>
	private sealed class Offset
	{
		public int Value;
	}
	private sealed class HouseIndexTable
	{
		public int Value;
	}
	private sealed class Stride
	{
		public int Value;
	}
	private sealed class Shift
	{
		public int Value;
	}
	private sealed class Rank
	{
		public int Value;
	}
	private sealed class ModuloByteCounter
	{
		public int Index;
	}
	private sealed class SubGroupByteCounter
	{
		public int Index;
	}
	private sealed class HouseCounter2
	{
	}
	private sealed class FactorContext
	{
		/// <summary>
		/// Code is cast to int by the match writers and used as the second index of Match_Yoni and
		/// Match_Maitri. Its range therefore has to fit those arrays.
		/// </summary>
		public byte Code;
	}
	private sealed class ChartEntry
	{
		public DallaRa.Astronomy Body;
		public int[] Houses;
		public string[] Labels;
	}
	private sealed class LordContext
	{
		public int Value;
	}
	private sealed class Quota
	{
		public int Value;
	}
	private sealed class Region
	{
		public int Value;
	}
	private sealed class Marker
	{
		public int Value;
	}
	private sealed class Ordinal
	{
		public int Value;
	}
	private sealed class PlanetContext
	{
		public int Value;
	}
	private sealed class Cycle
	{
		public int Value;
	}
	private sealed class LordSlot
	{
		public int Value;
	}
	private sealed class LordState
	{
		public string[] Names;
		public string[] Labels;
		public float Weight;
		public string Title;
		public byte Kind;
		public int Count;
		public float Scale;
		public byte Mode;
		public byte Tone;
		public string[] Tags;
		public int Total;
		public float Ratio;
	}
	private sealed class Depth
	{
		public int Value;
	}
	private sealed class RepeatContextB
	{
		public string[] Items;
	}
	private sealed class SignSlot2
	{
		public int Value;
	}
	/// <summary>
	/// Pairs a DataRow with a status byte, so both travel together as one reference.
	/// </summary>
	private sealed class ChartRowState
	{
		public byte Status;
		public System.Data.DataRow Row;
	}
	private sealed class Level
	{
		public int Value;
	}
	private sealed class RulerSource
	{
		public int Value;
	}
	private sealed class Turn
	{
		public int Value;
	}
	private sealed class Bucket
	{
		public int Value;
	}
	private sealed class Range2
	{
		public int Value;
	}
	private sealed class Extent
	{
		public int Value;
	}
	private sealed class ChartPosition
	{
		public int Value;
	}
	private sealed class PlanetTable
	{
		public DallaRa.Astronomy Body;
		public string[] Names;
		public int[] Indices;
	}
	/// <summary>
	/// Ties a DataTable to the builder that owns it, with a flag alongside.
	/// </summary>
	private sealed class ReportInfo
	{
		public System.Data.DataTable Table;
		public ChartDataBuilder Owner;
		public bool Enabled;
	}
	private sealed class FilterCursor
	{
		public int Value;
	}
	private sealed class Anchor
	{
		public int Value;
	}
	private sealed class SignSlot
	{
		public int Value;
	}
	private sealed class LordInfo
	{
		public int Value;
	}
	private sealed class ModSource
	{
		public int Value;
	}
	private sealed class Token
	{
		public int Value;
	}
	private sealed class Axis
	{
		public int Value;
	}
	private sealed class Ledger
	{
		public int Value;
	}
	private sealed class Sequence
	{
		public int Value;
	}
	private sealed class Bound
	{
		public int Value;
	}
	private sealed class EntryList2
	{
		/// <summary>
		/// Entries holds a string array by reference. Replacing the array swaps it for every holder
		/// of this object, while changing an element in place alters the shared array.
		/// </summary>
		public string[] Entries;
	}
	private sealed class Mark2
	{
		public int Value;
	}
	private sealed class ChartCursor
	{
		public int Value;
	}
	private sealed class Notch
	{
		public int Value;
	}
	private sealed class Ledge
	{
		public int Value;
	}
}

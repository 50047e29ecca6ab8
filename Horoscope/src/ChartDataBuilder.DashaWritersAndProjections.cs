/*
 * Builds small helper objects that ChartDataBuilder code fills in and then calls with one value,
 * chart row or list entry at a time while it assembles research results. The writers append a
 * value, rounded to two places, to a target cell's comma-separated Output. They also store it as a
 * float at position index + 1 of one row in GlobalState.ChartData2.ResearchVariableSet, then set
 * position 0 from the cell's Source list. The counters add one to a per-subgroup tally for each
 * record row whose subgroup is selected. HouseLordVisitor reads rows of that layout back,
 * weighting each entry by position 0 to build report lines. MatchState maps a sample's values
 * through per-value helpers, some of which turn counts into percentages of the sample size.
 */
using DallaRa;
using System;
using System.Collections;
using System.Linq;
using Horoscope;

public sealed partial class ChartDataBuilder {
	private sealed partial class AspectedContext {
		/// <summary>
		/// Reads the NatalTensorThirteen entry for the given chart, the current
		/// GlobalState.ChartData2.ryp and this context's HouseIndex. ToArray returns a new array,
		/// so a caller can change the result without touching the tensor.
		/// </summary>
		public double[] GetHouseValues(int chartIndex) {
			return ArrayHelpers.AsSequence(GlobalState.ChartData2.NatalTensorThirteen[chartIndex][(int)GlobalState.ChartData2.ryp][this.HouseIndex]).ToArray<double>();
		}
	}

	/// <summary>
	/// Stores dasha-lord values in DashaLord[LordIndex][ryp][HouseReader.HouseIndex][0] of the
	/// target cell's research variables. HouseReader, Target and LordIndex must all be set before
	/// WriteValue is called.
	/// </summary>
	private sealed class DashaLordValueWriter {
		public AspectedContext HouseReader;

		public ResearchCell Target;

		public int LordIndex;

		/// <summary>
		/// A NaN value goes into Output as "0," but is still stored as float NaN in the array, so
		/// the text and the array differ in that case. Any other value is rounded to two places
		/// before it is appended; 3.14159 is appended as "3.14,".
		/// </summary>
		public void WriteValue(double value, int index) {
			if (value.ToString() == "NaN") {
				this.Target.Output += "0,";
			} else {
				this.Target.Output = this.Target.Output + Math.Round(value, 2).ToString() + ",";
			}
			// Slot 0 of the row holds the source figure, so the value for index 0 lands in slot 1,
			// and the row needs at least index + 2 slots.
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._DashaVariablesForResearch.DashaLord[this.LordIndex][(int)GlobalState.ChartData2.ryp][this.HouseReader.HouseIndex][0][index + 1] = Convert.ToSingle(value);
			float[] row = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._DashaVariablesForResearch.DashaLord[this.LordIndex][(int)GlobalState.ChartData2.ryp][this.HouseReader.HouseIndex][0];
			// Slot 0 takes the LordIndex-th comma-separated field of Target.Source; with Source
			// "4,9,2" and LordIndex 1 it becomes 9. It is rewritten on every call, with the same
			// result while Source is unchanged. A field that is not a number makes
			// Convert.ToSingle throw after slot index + 1 has already been written.
			row[0] = Convert.ToSingle(this.Target.Source.Split(new char[] { ',' })[this.LordIndex]);
		}
	}

	/// <summary>
	/// Its WriteValue takes the same steps as DashaLordValueWriter's against the same DashaLord
	/// row. A format change made to one of them leaves the other writing the old form.
	/// </summary>
	private sealed class DashaLordRowWriter {
		public AspectedContext HouseReader;

		public ResearchCell Target;

		public int LordIndex;

		public void WriteValue(double value, int index) {
			if (value.ToString() == "NaN") {
				this.Target.Output += "0,";
			} else {
				this.Target.Output = this.Target.Output + Math.Round(value, 2).ToString() + ",";
			}
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._DashaVariablesForResearch.DashaLord[this.LordIndex][(int)GlobalState.ChartData2.ryp][this.HouseReader.HouseIndex][0][index + 1] = Convert.ToSingle(value);
			float[] row = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._DashaVariablesForResearch.DashaLord[this.LordIndex][(int)GlobalState.ChartData2.ryp][this.HouseReader.HouseIndex][0];
			row[0] = Convert.ToSingle(this.Target.Source.Split(new char[] { ',' })[this.LordIndex]);
		}
	}

	/// <summary>
	/// Groups the cursors and state for one chart; only Context and Bytes are read here.
	/// </summary>
	private sealed class ChartInfo {
		public FilterCursor LordSource;

		public ChartCursor PlanetSource;

		public LordState Context;

		public ReportInfo HouseSource;

		public byte[] Bytes;

		/// <summary>
		/// Compares against the byte at position Context.Kind. For Bytes {3,5,8} and Kind 1,
		/// DiffersFromStored(5) is false and DiffersFromStored(8) is true.
		/// </summary>
		public bool DiffersFromStored(int value) {
			return value != (int)this.Bytes[(int)this.Context.Kind];
		}
	}

	private sealed class ColumnClearer {
		public string Query;

		public string DbName;

		/// <summary>
		/// The UPDATE has no WHERE clause, so the named column is set to an empty string in every
		/// row of LeoPalmData. The index argument plays no part.
		/// </summary>
		public void ClearColumn(string columnName, int index) {
			// A null name becomes empty, and each ] is doubled so the name stays inside its
			// bracket quoting; a column named a]b is written as [a]]b]. The built text stays in
			// Query after the call.
			this.Query = "Update LeoPalmData set [" + (columnName ?? string.Empty).Replace("]", "]]") + "]=''";
			// The database path is DbName prefixed with the Data folder; a DbName of "charts"
			// gives "Data\charts".
			DBModule.GetExecuteNonQuery(this.Query, "Data\\" + this.DbName, false);
		}
	}

	/// <summary>
	/// Stores values in TrHLOverSgn of the transit variables, in the row chosen by Index and
	/// Source.columnIndex. Otherwise it takes the same steps as the dasha writers.
	/// </summary>
	private sealed class TransitHouseSignWriter {
		public SourceTable Source;

		public ResearchCell Target;

		public int Index;

		public void WriteValue(double value, int index) {
			if (value.ToString() == "NaN") {
				this.Target.Output += "0,";
			} else {
				this.Target.Output = this.Target.Output + Math.Round(value, 2).ToString() + ",";
			}
			// Index picks both the outer table entry and the Target.Source field copied into slot
			// 0.
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._TransitVariablesForResearch.TrHLOverSgn[this.Index][this.Source.columnIndex][index + 1] = Convert.ToSingle(value);
			float[] row = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._TransitVariablesForResearch.TrHLOverSgn[this.Index][this.Source.columnIndex];
			row[0] = Convert.ToSingle(this.Target.Source.Split(new char[] { ',' })[this.Index]);
		}
	}

	/// <summary>
	/// Counts chart rows per selected subgroup and per value of the byte at values[Index].
	/// </summary>
	private sealed class SubGroupCounter {
		public ResearchCell Target;

		public int Index;

		public void Count(byte[] values, int row) {
			// A row is counted once for every matching entry in SubGroupNumbers. If SubGroupNumbers has duplicate subgroup
			// numbers, the same chart is counted again for each duplicate.
			for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++) {
				// A row matches when its SubGroupNo equals SubGroupNumbers[i], or when SubGroupNames[i] is "All" and the
				// row's subgroup appears anywhere in SubGroupNumbers. Rows whose subgroup is not in SubGroupNumbers are
				// never counted.
				if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) || (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"])))) {
					// Both indexes are one-based in the data, so subgroup 2 with values[Index] = 5
					// adds to Counts[1][4]. A value of 0 gives column -1 and throws
					// IndexOutOfRangeException.
					this.Target.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][values[this.Index] - 1]++;
				}
			}
		}
	}

	/// <summary>
	/// Stores values in Match_Varan, in the row chosen by Index, PlanetSource.Code and Ruler.Value
	/// + 1.
	/// </summary>
	private sealed class MatchVaranWriter {
		public RulerSource Ruler;

		public FactorContext PlanetSource;

		public ResearchCell Target;

		public int Index;

		public void WriteValue(double value, int index) {
			if (value.ToString() == "NaN") {
				this.Target.Output += "0,";
			} else {
				this.Target.Output = this.Target.Output + Math.Round(value, 2).ToString() + ",";
			}
			// Ruler.Value is shifted up by one, so Ruler.Value 0 uses the second entry at that
			// level, and this class never writes entry 0 there.
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._MatchVariablesForResearch.Match_Varan[this.Index][(int)this.PlanetSource.Code][this.Ruler.Value + 1][index + 1] = Convert.ToSingle(value);
			float[] row = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._MatchVariablesForResearch.Match_Varan[this.Index][(int)this.PlanetSource.Code][this.Ruler.Value + 1];
			row[0] = Convert.ToSingle(this.Target.Source.Split(new char[] { ',' })[this.Index]);
		}
	}

	/// <summary>
	/// Stores values in TrHLOverNx, in the row chosen by Index and NxSource.SeedIndex.
	/// </summary>
	private sealed class TransitNxValueWriter {
		public NxTable NxSource;

		public ResearchCell Target;

		public int Index;

		public void WriteValue(double value, int index) {
			if (value.ToString() == "NaN") {
				this.Target.Output += "0,";
			} else {
				this.Target.Output = this.Target.Output + Math.Round(value, 2).ToString() + ",";
			}
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._TransitVariablesForResearch.TrHLOverNx[this.Index][this.NxSource.SeedIndex][index + 1] = Convert.ToSingle(value);
			float[] row = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._TransitVariablesForResearch.TrHLOverNx[this.Index][this.NxSource.SeedIndex];
			row[0] = Convert.ToSingle(this.Target.Source.Split(new char[] { ',' })[this.Index]);
		}
	}

	/// <summary>
	/// Uses the same subgroup membership test as SubGroupCounter, but the column comes from
	/// Astronomy.Mod rather than straight from values.
	/// </summary>
	private sealed class ModBucketCounter {
		public ModSource Source;

		public ResearchCell Target;

		public int Index;

		public void Count(byte[] values, int row) {
			for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++) {
				if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) || (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"])))) {
					// The first operand is the transit sign of the house lord
					// TransitHouseLords[row][Index], the second is values[Source.Value], and 12 is
					// the third argument. The result is used as a column with no minus one, so it
					// must fall inside the second dimension of Counts.
					this.Target.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][(int)Astronomy.Mod(GlobalState.ChartData2.TransitSigns[row][(int)GlobalState.ChartData2.TransitHouseLords[row][this.Index]], values[this.Source.Value], 12, false)]++;
				}
			}
		}
	}

	/// <summary>
	/// Counts like ModBucketCounter, except that the second Astronomy.Mod operand is the value at
	/// the house lord read from RecordHouseLords.
	/// </summary>
	private sealed class AspectContext {
		public LordContext Source;

		public ResearchCell Target;

		public int Index;

		public void Count(byte[] values, int row) {
			for (int i = 0; i < GlobalState.ChartData2.SubGroupNumbers.Count; i++) {
				if (Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) || (GlobalState.ChartData2.SubGroupNames[i].ToString() == "All" && GlobalState.ChartData2.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ChartData2.ResearchRecords.Rows[row]["SubGroupNo"])))) {
					// The second sign comes indirectly through RecordHouseLords[row][Source.Value + 1], so RecordHouseLords
					// must have an entry past Source.Value for every row.
					this.Target.Counts[Convert.ToInt32(GlobalState.ChartData2.SubGroupNumbers[i]) - 1][(int)Astronomy.Mod(GlobalState.ChartData2.TransitSigns[row][(int)GlobalState.ChartData2.TransitHouseLords[row][this.Index]], values[(int)GlobalState.ChartData2.RecordHouseLords[row][this.Source.Value + 1]], 12, false)]++;
				}
			}
		}
	}

	/// <summary>
	/// Stores values in DashaLordIsLordofHouses[Index][ryp][HouseReader.HouseIndex]. Unlike
	/// DashaLord, this path has no trailing [0] level, so the row is the house entry itself.
	/// </summary>
	private sealed class DashaLordOfHouseWriter {
		public AspectedContext HouseReader;

		public ResearchCell Target;

		public int Index;

		public void WriteValue(double value, int index) {
			if (value.ToString() == "NaN") {
				this.Target.Output += "0,";
			} else {
				this.Target.Output = this.Target.Output + Math.Round(value, 2).ToString() + ",";
			}
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._DashaVariablesForResearch.DashaLordIsLordofHouses[this.Index][(int)GlobalState.ChartData2.ryp][this.HouseReader.HouseIndex][index + 1] = Convert.ToSingle(value);
			float[] row = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._DashaVariablesForResearch.DashaLordIsLordofHouses[this.Index][(int)GlobalState.ChartData2.ryp][this.HouseReader.HouseIndex];
			row[0] = Convert.ToSingle(this.Target.Source.Split(new char[] { ',' })[this.Index]);
		}
	}

	/// <summary>
	/// Entries must be created before any Add call, since each method adds to it directly.
	/// </summary>
	private sealed class EntryList {
		public ArrayList Entries;

		/// <summary>
		/// Adds the name once, whatever count is, including zero.
		/// </summary>
		public void AddEntry(string name, int count) {
			this.Entries.Add(name);
		}

		/// <summary>
		/// Adds two numbered entries when count is positive and none otherwise: "Mars" with count 3
		/// gives "Mars-1" and "Mars-2", with no more for a larger count. A null name throws on
		/// ToString.
		/// </summary>
		public void AddPairs(string name, int count) {
			if (count > 0) {
				this.Entries.Add(name.ToString() + "-1");
				this.Entries.Add(name.ToString() + "-2");
			}
		}

		/// <summary>
		/// Like AddPairs, but with three suffixes; "Sun" with count 1 gives "Sun-1", "Sun-2" and
		/// "Sun-3".
		/// </summary>
		public void AddTriples(string name, int count) {
			if (count > 0) {
				this.Entries.Add(name.ToString() + "-1");
				this.Entries.Add(name.ToString() + "-2");
				this.Entries.Add(name.ToString() + "-3");
			}
		}
	}

	/// <summary>
	/// The row is picked by five indexes (Index, PlanetSource.Code, LordSource.Value,
	/// SignSource.Value and HouseSource.Value), and each must be set and in range before WriteValue
	/// runs.
	/// </summary>
	private sealed class MatchPlanetInHouseWriter {
		public HouseIndexTable HouseSource;

		public Ledger SignSource;

		public Bound LordSource;

		public FactorContext PlanetSource;

		public ResearchCell Target;

		public int Index;

		public void WriteValue(double value, int index) {
			if (value.ToString() == "NaN") {
				this.Target.Output += "0,";
			} else {
				this.Target.Output = this.Target.Output + Math.Round(value, 2).ToString() + ",";
			}
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._MatchVariablesForResearch.Match_PlanetInHouse[this.Index][(int)this.PlanetSource.Code][this.LordSource.Value][this.SignSource.Value][this.HouseSource.Value][index + 1] = Convert.ToSingle(value);
			float[] row = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._MatchVariablesForResearch.Match_PlanetInHouse[this.Index][(int)this.PlanetSource.Code][this.LordSource.Value][this.SignSource.Value][this.HouseSource.Value];
			row[0] = Convert.ToSingle(this.Target.Source.Split(new char[] { ',' })[this.Index]);
		}
	}

	/// <summary>
	/// Stores values in TrPlnOverNx, in the row chosen by Index and Source.columnIndex.
	/// </summary>
	private sealed class TransitPlanetNxWriter {
		public SubGroupSignCounter Source;

		public ResearchCell Target;

		public int Index;

		public void WriteValue(double value, int index) {
			if (value.ToString() == "NaN") {
				this.Target.Output += "0,";
			} else {
				this.Target.Output = this.Target.Output + Math.Round(value, 2).ToString() + ",";
			}
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._TransitVariablesForResearch.TrPlnOverNx[this.Index][this.Source.columnIndex][index + 1] = Convert.ToSingle(value);
			float[] row = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._TransitVariablesForResearch.TrPlnOverNx[this.Index][this.Source.columnIndex];
			row[0] = Convert.ToSingle(this.Target.Source.Split(new char[] { ',' })[this.Index]);
		}
	}

	/// <summary>
	/// Stores values in TrPlnOverPln, in the row chosen by Index, SignSource.Index and
	/// PlanetSource.Value.
	/// </summary>
	private sealed class TransitPlanetPlanetWriter {
		public ModuloByteCounter SignSource;

		public Offset PlanetSource;

		public ResearchCell Target;

		public int Index;

		public void WriteValue(double value, int index) {
			if (value.ToString() == "NaN") {
				this.Target.Output += "0,";
			} else {
				this.Target.Output = this.Target.Output + Math.Round(value, 2).ToString() + ",";
			}
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._TransitVariablesForResearch.TrPlnOverPln[this.Index][this.SignSource.Index][this.PlanetSource.Value][index + 1] = Convert.ToSingle(value);
			float[] row = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._TransitVariablesForResearch.TrPlnOverPln[this.Index][this.SignSource.Index][this.PlanetSource.Value];
			row[0] = Convert.ToSingle(this.Target.Source.Split(new char[] { ',' })[this.Index]);
		}
	}

	/// <summary>
	/// Turns stored DashaLordWithPlanet rows into report lines. For each nonzero entry of Values it
	/// builds a weight, adds it to running totals and may add a row to Table.Table.
	/// </summary>
	private sealed class HouseLordVisitor {
		public Depth LordSourceTable;

		public ChartRowState RowSource;

		public ChartPosition HouseSourceTable;

		public ChartInfo SignCheck;

		public FilterCursor SourceA;

		public ChartCursor SourceB;

		public LordState Context;

		public ReportInfo Table;

		public int[] Values;

		/// <summary>
		/// Only Values[index] is read. A zero entry is skipped entirely, leaving Weight, Scale,
		/// Ratio, Total and the table unchanged.
		/// </summary>
		public void Accumulate(int value, int index) {
			if (this.Values[index] != 0) {
				// Weight is reset for each accepted entry, so it holds only this entry's sum when
				// the row is built, while Scale and Ratio keep growing across calls.
				this.Context.Weight = 0f;
				// For each i below Context.Count, the slot named by Values[index] is multiplied by
				// slot 0 of the same row. With Count 2 and products 0.5 × 2 and 0.25 × 4, Weight
				// is 2.
				for (byte i = 0; i < this.Context.Count; i += 1) {
					this.Context.Weight += GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[this.SourceB.Value][this.SourceA.Value][(int)this.RowSource.Status][this.HouseSourceTable.Value][(int)this.Context.Tone]._DashaVariablesForResearch.DashaLordWithPlanet[(int)i][(int)this.Context.Kind][this.LordSourceTable.Value][this.Values[index]] * GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[this.SourceB.Value][this.SourceA.Value][(int)this.RowSource.Status][this.HouseSourceTable.Value][(int)this.Context.Tone]._DashaVariablesForResearch.DashaLordWithPlanet[(int)i][(int)this.Context.Kind][this.LordSourceTable.Value][0];
				}
				this.Context.Scale += this.Context.Weight;
				this.Context.Ratio += this.Context.Weight;
				// When Table.Enabled is true, zero-weight entries get no row; when it is false,
				// every accepted entry gets one.
				if (!this.Table.Enabled || this.Context.Weight != 0f) {
					this.RowSource.Row = this.Table.Table.NewRow();
					// Total is post-incremented, so SNo numbers continue from its current value
					// across every call that shares this Context.
					this.RowSource.Row["SNo"] = this.Context.Total++;
					this.RowSource.Row["Filter"] = this.Context.Title;
					this.RowSource.Row["Chart"] = this.Context.Labels[(int)this.Table.Owner.MapSignCodeToIndex(this.Context.Mode)];
					this.RowSource.Row["Graph"] = this.Context.Tags[(int)this.Context.Kind] + "withPlanet-" + this.Context.Names[(int)this.LordSourceTable.Value];
					// Both figures go through a two-decimal string and back, so Total is rounded
					// to two places (2.347 becomes 2.35), while Value, an int, keeps its value.
					this.RowSource.Row["Value"] = Convert.ToSingle(string.Format("{0:f2}", this.Values[index]));
					this.RowSource.Row["Total"] = Convert.ToSingle(string.Format("{0:f2}", this.Context.Weight));
					this.Table.Table.Rows.Add(this.RowSource.Row);
				}
			}
		}
	}

	/// <summary>
	/// Stores values in AspectsHouse[Index][ryp][HouseReader.HouseIndex], taking the same steps as
	/// the other writers.
	/// </summary>
	private sealed class AspectHouseWriter {
		public AspectedContext HouseReader;

		public ResearchCell Target;

		public int Index;

		public void WriteValue(double value, int index) {
			if (value.ToString() == "NaN") {
				this.Target.Output += "0,";
			} else {
				this.Target.Output = this.Target.Output + Math.Round(value, 2).ToString() + ",";
			}
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._DashaVariablesForResearch.AspectsHouse[this.Index][(int)GlobalState.ChartData2.ryp][this.HouseReader.HouseIndex][index + 1] = Convert.ToSingle(value);
			float[] row = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._DashaVariablesForResearch.AspectsHouse[this.Index][(int)GlobalState.ChartData2.ryp][this.HouseReader.HouseIndex];
			row[0] = Convert.ToSingle(this.Target.Source.Split(new char[] { ',' })[this.Index]);
		}
	}

	/// <summary>
	/// Both methods append the value and a comma. Starting from null or empty, appending 3 then 5
	/// leaves "3,5," with the trailing comma kept.
	/// </summary>
	private sealed class CsvBuilder {
		public string Csv;

		public void AppendValue(int value, int index) {
			this.Csv = this.Csv + value.ToString() + ",";
		}

		public void AppendIndex(int value, int index) {
			this.Csv = this.Csv + value.ToString() + ",";
		}
	}

	/// <summary>
	/// Stores values in PlnInHse of the yoga variables, in the row chosen by Index and
	/// PlanetSource.ByteIndex.
	/// </summary>
	private sealed class PlanetInHouseWriter {
		public PlanetInHouseSource PlanetSource;

		public ResearchCell Target;

		public int Index;

		public void WriteValue(double value, int index) {
			if (value.ToString() == "NaN") {
				this.Target.Output += "0,";
			} else {
				this.Target.Output = this.Target.Output + Math.Round(value, 2).ToString() + ",";
			}
			GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._YogaVariablesForResearch.PlnInHse[this.Index][this.PlanetSource.ByteIndex][index + 1] = Convert.ToSingle(value);
			float[] row = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[(int)this.Target.ResearchTypeIndex][this.Target.ChartIndex][(int)this.Target.GroupIndex][(int)this.Target.SubTypeIndex][(int)this.Target.VariableIndex]._YogaVariablesForResearch.PlnInHse[this.Index][this.PlanetSource.ByteIndex];
			row[0] = Convert.ToSingle(this.Target.Source.Split(new char[] { ',' })[this.Index]);
		}
	}

	private sealed partial class MatchState {
		/// <summary>
		/// Per-sample values, indexed by sample first; each projection reads one whole row.
		/// </summary>
		public double[][] Values;

		/// <summary>
		/// Size of every array the New methods return. Each call gives a fresh zero-filled array,
		/// so callers never share a buffer.
		/// </summary>
		public int Length;

		public float[] NewFloatRow(int index) {
			return new float[this.Length];
		}

		public double[] NewDoubleRow(int index) {
			return new double[this.Length];
		}

		/// <summary>
		/// Maps every value of Values[sampleIndex] through
		/// HouseSampleRatioThree.ComputePercentThree into a new array of the same length; the
		/// helper carries this MatchState and the sample index.
		/// </summary>
		public double[] ProjectRowFirst(int index, int sampleIndex) {
			HouseSampleRatioThree ratio = new HouseSampleRatioThree();
			ratio.Parent = this;
			ratio.SampleIndex = sampleIndex;
			return this.Values[ratio.SampleIndex].Select(new Func<double, double>(ratio.ComputePercentThree)).ToArray<double>();
		}

		public float[] NewFloatBuffer(int index) {
			return new float[this.Length];
		}

		public double[] NewDoubleBuffer(int index) {
			return new double[this.Length];
		}

		/// <summary>
		/// Same projection pattern, through HouseSampleRatioOne.ComputePercentOne.
		/// </summary>
		public double[] ProjectRowSecond(int index, int sampleIndex) {
			HouseSampleRatioOne ratio = new HouseSampleRatioOne();
			ratio.Owner = this;
			ratio.Index = sampleIndex;
			return this.Values[ratio.Index].Select(new Func<double, double>(ratio.ComputePercentOne)).ToArray<double>();
		}

		public float[] NewFloatVector(int index) {
			return new float[this.Length];
		}

		public double[] NewDoubleVector(int index) {
			return new double[this.Length];
		}

		public double[] NewDoubleArray(int index) {
			return new double[this.Length];
		}

		public float[] NewFloatArray(int index) {
			return new float[this.Length];
		}

		public double[] NewDoubleList(int index) {
			return new double[this.Length];
		}

		/// <summary>
		/// Turns each value into a percentage of GlobalState.ChartData2.SampleCounts[sampleIndex]
		/// via SamplePercentC. In a sample of 8, a value of 1 gives 12.5; a sample count of 0 gives
		/// all zeros.
		/// </summary>
		public double[] ProjectRowThird(int index, int sampleIndex) {
			SamplePercentC percent = new SamplePercentC();
			percent.Owner = this;
			percent.Index = sampleIndex;
			return this.Values[percent.Index].Select(new Func<double, double>(percent.ToPercent)).ToArray<double>();
		}

		public float[] NewFloatList(int index) {
			return new float[this.Length];
		}

		public double[] NewDoubleSeries(int index) {
			return new double[this.Length];
		}

		/// <summary>
		/// Same percentage projection as ProjectRowThird, through SamplePercentA.
		/// </summary>
		public double[] ProjectRowFourth(int index, int sampleIndex) {
			SamplePercentA percent = new SamplePercentA();
			percent.Owner = this;
			percent.Index = sampleIndex;
			return this.Values[percent.Index].Select(new Func<double, double>(percent.ToPercent)).ToArray<double>();
		}

		public float[] NewFloatSeries(int index) {
			return new float[this.Length];
		}

		public double[] NewDoubleCollection(int index) {
			return new double[this.Length];
		}

		/// <summary>
		/// Same projection pattern, through HouseSampleRatioFour.ComputePercentFour.
		/// </summary>
		public double[] ProjectRowFifth(int index, int sampleIndex) {
			HouseSampleRatioFour ratio = new HouseSampleRatioFour();
			ratio.Parent = this;
			ratio.SampleIndex = sampleIndex;
			return this.Values[ratio.SampleIndex].Select(new Func<double, double>(ratio.ComputePercentFour)).ToArray<double>();
		}

		public float[] NewFloatCollection(int index) {
			return new float[this.Length];
		}

		public double[] NewDoubleSet(int index) {
			return new double[this.Length];
		}

		/// <summary>
		/// Same percentage projection, through SamplePercentB.
		/// </summary>
		public double[] ProjectRowSixth(int index, int sampleIndex) {
			SamplePercentB percent = new SamplePercentB();
			percent.Owner = this;
			percent.Index = sampleIndex;
			return this.Values[percent.Index].Select(new Func<double, double>(percent.ToPercent)).ToArray<double>();
		}

		public float[] NewFloatSet(int index) {
			return new float[this.Length];
		}

		public double[] NewDoubleBlock(int index) {
			return new double[this.Length];
		}

		/// <summary>
		/// Same projection pattern, through HouseSampleRatioTwo.ComputePercentTwo.
		/// </summary>
		public double[] ProjectRowSeventh(int index, int sampleIndex) {
			HouseSampleRatioTwo ratio = new HouseSampleRatioTwo();
			ratio.Parent = this;
			ratio.SampleIndex = sampleIndex;
			return this.Values[ratio.SampleIndex].Select(new Func<double, double>(ratio.ComputePercentTwo)).ToArray<double>();
		}

		/// <summary>
		/// Holds the sample index for a per-value percentage; ToPercent reads Index and
		/// GlobalState, not Owner.
		/// </summary>
		internal sealed class SamplePercentA {
			public MatchState Owner;

			public int Index;

			public double ToPercent(double value) {
				// A zero or negative sample count returns 0.0 instead of the infinity or NaN that
				// double division by zero would give.
				if (GlobalState.ChartData2.SampleCounts[this.Index] <= 0) {
					return 0.0;
				}
				// The count is taken as a percentage of SampleCounts for this sample. For example, 15
				// charts out of a sample of 60 gives 25.0.
				return value / (double)GlobalState.ChartData2.SampleCounts[this.Index] * 100.0;
			}
		}

		/// <summary>
		/// Performs the same calculation and zero-count guard as SamplePercentA.
		/// </summary>
		internal sealed class SamplePercentB {
			public MatchState Owner;

			public int Index;

			public double ToPercent(double value) {
				if (GlobalState.ChartData2.SampleCounts[this.Index] <= 0) {
					return 0.0;
				}
				return value / (double)GlobalState.ChartData2.SampleCounts[this.Index] * 100.0;
			}
		}

		/// <summary>
		/// Performs the same calculation and zero-count guard as SamplePercentA.
		/// </summary>
		internal sealed class SamplePercentC {
			public MatchState Owner;

			public int Index;

			public double ToPercent(double value) {
				if (GlobalState.ChartData2.SampleCounts[this.Index] <= 0) {
					return 0.0;
				}
				return value / (double)GlobalState.ChartData2.SampleCounts[this.Index] * 100.0;
			}
		}

		internal sealed partial class HouseSampleRatioOne {
			/// <summary>
			/// ProjectRowSecond sets Owner and Index before it maps any value through
			/// ComputePercentOne.
			/// </summary>
			public MatchState Owner;

			public int Index;
		}
	}
}

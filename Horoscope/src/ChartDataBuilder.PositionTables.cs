/*
 * Builds count and percentage tables from the per-record chart data in GlobalState.ReportCache,
 * and builds SQL filter text and paired-record splits from GlobalState.SqlCache. Each table method
 * checks its own Show* flag, returns at once if it is set, and sets it only after its work, so
 * each runs once until a caller clears that flag. BuildPositionTables fills the per-record arrays
 * (SignDegrees, HouseMatrix*, HouseIndexList, HouseOffsets, AspectMatrix* and others) that the
 * later table methods read, so it has to run before them. BuildFilterSql and AppendPairFilter
 * return WHERE text for the caller, and FillPairRows refills MatchRecords and TestMatchRecords
 * from the rows it is given.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using DallaRa;
using Horoscope;

public sealed partial class ChartDataBuilder
{
	/// <summary>
	/// Builds per-subgroup percentage tables of the three chart positions held in
	/// RecordDasaLords[m][0..2]: single positions, the pairs (0,1) and (1,2), and the triple. The
	/// ShowSigns flag makes this run only once per cache, so the tables must be reset together with
	/// the flag before a rebuild.
	/// </summary>
	public void BuildPositionTables()
	{
		if (GlobalState.ReportCache.ShowSigns)
		{
			return;
		}
		Astronomy astronomy = new Astronomy();
		// Subgroup slots are zero-based here, while SubGroupNumbers holds one-based subgroup numbers,
		// which is why the tally below subtracts 1.
		for (int i = 0; i < GlobalState.ReportCache.SubGroupNameCount; i++)
		{
			// Fresh arrays replace any earlier tables, so every tally below starts from zero for
			// each subgroup slot.
			GlobalState.ReportCache.TransitDegrees[i] = new double[10];
			GlobalState.ReportCache.TransitSpeeds[i] = new double[10];
			GlobalState.ReportCache.TransitLatitudes[i] = new double[10];
			GlobalState.ReportCache.TransitTensorOne[i] = new double[10][];
			GlobalState.ReportCache.TransitTensorTwo[i] = new double[10][];
			GlobalState.ReportCache.TransitTensorThree[i] = new double[10][][];
			GlobalState.ReportCache.NatalMatrix[i] = new double[10];
		}
		// Every inner dimension has 10 slots, so every RecordDasaLords value used as an index below must
		// fall in 0..9.
		for (int j = 0; j < GlobalState.ReportCache.SubGroupNameCount; j++)
		{
			for (int k = 0; k < 10; k++)
			{
				GlobalState.ReportCache.TransitTensorOne[j][k] = new double[10];
				GlobalState.ReportCache.TransitTensorTwo[j][k] = new double[10];
				GlobalState.ReportCache.TransitTensorThree[j][k] = new double[10][];
				for (int l = 0; l < 10; l++)
				{
					GlobalState.ReportCache.TransitTensorThree[j][k][l] = new double[10];
				}
			}
		}
		// Records with gender byte 1 are counted into SolarYear and those with byte 0 into
		// SolarMonth; any other byte value is counted in neither.
		GlobalState.ReportCache.SolarYear = GlobalState.ReportCache.RecordGenders.Where((byte x) => x == 1).ToArray().Length;
		GlobalState.ReportCache.SolarMonth = GlobalState.ReportCache.RecordGenders.Where((byte x) => x == 0).ToArray().Length;
		HouseCounter houseCounter = new HouseCounter();
		// One pass per result row. RecordSigns, RecordDasaLords, RecordNakshatras and
		// RecordNakshatraLords are indexed by the same m, so each needs at least Rows.Count
		// entries.
		for (int m = 0; m < GlobalState.ReportCache.ResearchRecords.Rows.Count; m++)
		{
			// PlanetIndex is set to the current record before the Where filters below call
			// houseCounter's DiffersFrom methods for this record.
			houseCounter.PlanetIndex = m;
			// ToArray gives a new array of the record's sign bytes, and this copy, not
			// RecordSigns[m], is what the Astronomy calls receive.
			byte[] array3 = GlobalState.ReportCache.RecordSigns[m].Select((byte x) => x).ToArray();
			GlobalState.ReportCache.SignDegrees[m] = astronomy.GetHousePosition(GlobalState.ReportCache.RecordDasaLords[m][0], array3, true);
			GlobalState.ReportCache.HouseMatrixOne[m] = astronomy.Lord_of_House(GlobalState.ReportCache.RecordDasaLords[m][0], array3, true);
			// The sign byte found at the first position is converted to int and raised by 1 before
			// Lord_of_Planet receives it; the same pattern repeats for the second and third
			// positions.
			GlobalState.ReportCache.HouseIndexList[m] = astronomy.Lord_of_Planet(Convert.ToInt32(GlobalState.ReportCache.RecordSigns[m][GlobalState.ReportCache.RecordDasaLords[m][0]]) + 1);
			// The search covers only the first 10 sign bytes and looks for the first position's
			// sign; the indexes found are then kept only where houseCounter.DiffersFromFirst
			// returns true.
			GlobalState.ReportCache.HouseMatrixTwo[m] = ArrayHelpers.FindAllIndexof<byte>(GlobalState.ReportCache.RecordSigns[m].Take(10), Convert.ToByte(GlobalState.ReportCache.RecordSigns[m][GlobalState.ReportCache.RecordDasaLords[m][0]])).Where(new Func<int, bool>(houseCounter.DiffersFromFirst)).ToArray();
			// The nakshatra value at the first position goes through FloorRemainderFloat with 9,
			// and the result, cast to int, selects the PlanetOrder entry, so PlanetOrder must have
			// an entry for every value that call can return.
			GlobalState.ReportCache.HouseOffsets[m] = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(GlobalState.ReportCache.RecordNakshatras[m][GlobalState.ReportCache.RecordDasaLords[m][0]], 9f)];
			GlobalState.ReportCache.HouseRulers[m] = astronomy.Lord_of_Planet(Convert.ToInt32(GlobalState.ReportCache.RecordSigns[m][GlobalState.ReportCache.RecordDasaLords[m][1]]) + 1);
			GlobalState.ReportCache.HouseMatrixThree[m] = ArrayHelpers.FindAllIndexof<byte>(GlobalState.ReportCache.RecordSigns[m].Take(10), Convert.ToByte(GlobalState.ReportCache.RecordSigns[m][GlobalState.ReportCache.RecordDasaLords[m][1]])).Where(new Func<int, bool>(houseCounter.DiffersFromSecond)).ToArray();
			GlobalState.ReportCache.HouseSignList[m] = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(GlobalState.ReportCache.RecordNakshatras[m][GlobalState.ReportCache.RecordDasaLords[m][1]], 9f)];
			GlobalState.ReportCache.AspectOrbs[m] = astronomy.Lord_of_Planet(Convert.ToInt32(GlobalState.ReportCache.RecordSigns[m][GlobalState.ReportCache.RecordDasaLords[m][2]]) + 1);
			GlobalState.ReportCache.HouseMatrixFour[m] = ArrayHelpers.FindAllIndexof<byte>(GlobalState.ReportCache.RecordSigns[m].Take(10), Convert.ToByte(GlobalState.ReportCache.RecordSigns[m][GlobalState.ReportCache.RecordDasaLords[m][2]])).Where(new Func<int, bool>(houseCounter.DiffersFromThird)).ToArray();
			GlobalState.ReportCache.AspectIndexes[m] = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(GlobalState.ReportCache.RecordNakshatras[m][GlobalState.ReportCache.RecordDasaLords[m][2]], 9f)];
			// These three arrays hold what FindAllIndexof returns when each of the three positions
			// is searched for in the record's nakshatra lord bytes.
			GlobalState.ReportCache.AspectMatrixOne[m] = ArrayHelpers.FindAllIndexof<byte>(GlobalState.ReportCache.RecordNakshatraLords[m], GlobalState.ReportCache.RecordDasaLords[m][0]);
			GlobalState.ReportCache.AspectMatrixTwo[m] = ArrayHelpers.FindAllIndexof<byte>(GlobalState.ReportCache.RecordNakshatraLords[m], GlobalState.ReportCache.RecordDasaLords[m][1]);
			GlobalState.ReportCache.AspectMatrixThree[m] = ArrayHelpers.FindAllIndexof<byte>(GlobalState.ReportCache.RecordNakshatraLords[m], GlobalState.ReportCache.RecordDasaLords[m][2]);
			GlobalState.ReportCache.AspectWeights[m] = astronomy.GetHousePosition(GlobalState.ReportCache.RecordDasaLords[m][1], array3, true);
			GlobalState.ReportCache.AspectMatrixFive[m] = astronomy.Lord_of_House(GlobalState.ReportCache.RecordDasaLords[m][1], array3, true);
			GlobalState.ReportCache.AspectFactors[m] = astronomy.GetHousePosition(GlobalState.ReportCache.RecordDasaLords[m][2], array3, true);
			GlobalState.ReportCache.AspectMatrixSix[m] = astronomy.Lord_of_House(GlobalState.ReportCache.RecordDasaLords[m][2], array3, true);
			// The three positions are kept as ints because they index the 10-slot tables and
			// SecondaryTable in the tally below.
			int num = GlobalState.ReportCache.RecordDasaLords[m][0];
			int num2 = GlobalState.ReportCache.RecordDasaLords[m][1];
			int num3 = GlobalState.ReportCache.RecordDasaLords[m][2];
			// SubGroupNames is read with the same index j, so it must have at least as many
			// entries as SubGroupNumbers.
			for (int j = 0; j < GlobalState.ReportCache.SubGroupNumbers.Count; j++)
			{
				// A record adds to its own subgroup's slot. Each position adds 1 / SecondaryTable
				// of that position, a pair adds both weights and the triple adds all three. With
				// SecondaryTable values 4 and 5 for the first two positions, the pair cell gains
				// 0.25 + 0.2 = 0.45. SecondaryTable entries must be nonzero, as a zero would add
				// infinity.
				if (Convert.ToInt32(GlobalState.ReportCache.ResearchRecords.Rows[m]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]))
				{
					GlobalState.ReportCache.TransitDegrees[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num] = GlobalState.ReportCache.TransitDegrees[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num] + 1 / (double)CalculationHelpers.SecondaryTable[num];
					GlobalState.ReportCache.TransitSpeeds[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num2] = GlobalState.ReportCache.TransitSpeeds[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num2] + 1 / (double)CalculationHelpers.SecondaryTable[num2];
					GlobalState.ReportCache.TransitLatitudes[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num3] = GlobalState.ReportCache.TransitLatitudes[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num3] + 1 / (double)CalculationHelpers.SecondaryTable[num3];
					GlobalState.ReportCache.TransitTensorOne[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num][num2] = GlobalState.ReportCache.TransitTensorOne[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num][num2] + 1 / (double)CalculationHelpers.SecondaryTable[num] + 1 / (double)CalculationHelpers.SecondaryTable[num2];
					GlobalState.ReportCache.TransitTensorTwo[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num2][num3] = GlobalState.ReportCache.TransitTensorTwo[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num2][num3] + 1 / (double)CalculationHelpers.SecondaryTable[num2] + 1 / (double)CalculationHelpers.SecondaryTable[num3];
					GlobalState.ReportCache.TransitTensorThree[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num][num2][num3] = GlobalState.ReportCache.TransitTensorThree[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num][num2][num3] + 1 / (double)CalculationHelpers.SecondaryTable[num] + 1 / (double)CalculationHelpers.SecondaryTable[num2] + 1 / (double)CalculationHelpers.SecondaryTable[num3];
				}
				// For the entry named "All", any record whose subgroup is among SubGroupNumbers
				// adds the same weights to the slot of that entry's own number minus 1, so that
				// slot gathers records from every listed subgroup.
				if (GlobalState.ReportCache.SubGroupNames[j].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ReportCache.ResearchRecords.Rows[m]["SubGroupNo"])))
				{
					GlobalState.ReportCache.TransitDegrees[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num] = GlobalState.ReportCache.TransitDegrees[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num] + 1 / (double)CalculationHelpers.SecondaryTable[num];
					GlobalState.ReportCache.TransitSpeeds[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num2] = GlobalState.ReportCache.TransitSpeeds[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num2] + 1 / (double)CalculationHelpers.SecondaryTable[num2];
					GlobalState.ReportCache.TransitLatitudes[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num3] = GlobalState.ReportCache.TransitLatitudes[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num3] + 1 / (double)CalculationHelpers.SecondaryTable[num3];
					GlobalState.ReportCache.TransitTensorOne[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num][num2] = GlobalState.ReportCache.TransitTensorOne[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num][num2] + 1 / (double)CalculationHelpers.SecondaryTable[num] + 1 / (double)CalculationHelpers.SecondaryTable[num2];
					GlobalState.ReportCache.TransitTensorTwo[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num2][num3] = GlobalState.ReportCache.TransitTensorTwo[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num2][num3] + 1 / (double)CalculationHelpers.SecondaryTable[num2] + 1 / (double)CalculationHelpers.SecondaryTable[num3];
					GlobalState.ReportCache.TransitTensorThree[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num][num2][num3] = GlobalState.ReportCache.TransitTensorThree[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[j]) - 1][num][num2][num3] + 1 / (double)CalculationHelpers.SecondaryTable[num] + 1 / (double)CalculationHelpers.SecondaryTable[num2] + 1 / (double)CalculationHelpers.SecondaryTable[num3];
				}
			}
		}
		// One running total per subgroup for each of the six tables, used as the divisor in the
		// next loop.
		double[] array2 = new double[GlobalState.ReportCache.SubGroupNameCount];
		double[] array4 = new double[GlobalState.ReportCache.SubGroupNameCount];
		double[] array5 = new double[GlobalState.ReportCache.SubGroupNameCount];
		double[] array6 = new double[GlobalState.ReportCache.SubGroupNameCount];
		double[] array7 = new double[GlobalState.ReportCache.SubGroupNameCount];
		double[] array8 = new double[GlobalState.ReportCache.SubGroupNameCount];
		for (int m = 0; m < GlobalState.ReportCache.SubGroupNameCount; m++)
		{
			for (int j = 0; j < 10; j++)
			{
				array2[m] += GlobalState.ReportCache.TransitDegrees[m][j];
				array4[m] += GlobalState.ReportCache.TransitSpeeds[m][j];
				array5[m] += GlobalState.ReportCache.TransitLatitudes[m][j];
				for (int l = 0; l < 10; l++)
				{
					array6[m] += GlobalState.ReportCache.TransitTensorOne[m][j][l];
					array7[m] += GlobalState.ReportCache.TransitTensorTwo[m][j][l];
					for (int k = 0; k < 10; k++)
					{
						array8[m] += GlobalState.ReportCache.TransitTensorThree[m][j][l][k];
					}
				}
			}
		}
		// Each cell becomes a percentage of its table's total for that subgroup: cells 0.45 and
		// 1.35 with total 1.8 become 25 and 75. Every table tests the first-position total, so a
		// subgroup whose first-position total is 0 gets zeros in all six tables.
		for (int m = 0; m < GlobalState.ReportCache.SubGroupNameCount; m++)
		{
			for (int j = 0; j < 10; j++)
			{
				GlobalState.ReportCache.TransitDegrees[m][j] = ((array2[m] == 0.0) ? 0.0 : (GlobalState.ReportCache.TransitDegrees[m][j] * 100.0 / array2[m]));
				GlobalState.ReportCache.TransitSpeeds[m][j] = ((array2[m] == 0.0) ? 0.0 : (GlobalState.ReportCache.TransitSpeeds[m][j] * 100.0 / array4[m]));
				GlobalState.ReportCache.TransitLatitudes[m][j] = ((array2[m] == 0.0) ? 0.0 : (GlobalState.ReportCache.TransitLatitudes[m][j] * 100.0 / array5[m]));
				for (int l = 0; l < 10; l++)
				{
					GlobalState.ReportCache.TransitTensorOne[m][j][l] = ((array2[m] == 0.0) ? 0.0 : (GlobalState.ReportCache.TransitTensorOne[m][j][l] * 100.0 / array6[m]));
					GlobalState.ReportCache.TransitTensorTwo[m][j][l] = ((array2[m] == 0.0) ? 0.0 : (GlobalState.ReportCache.TransitTensorTwo[m][j][l] * 100.0 / array7[m]));
					for (int k = 0; k < 10; k++)
					{
						GlobalState.ReportCache.TransitTensorThree[m][j][l][k] = ((array2[m] == 0.0) ? 0.0 : (GlobalState.ReportCache.TransitTensorThree[m][j][l][k] * 100.0 / array8[m]));
					}
				}
			}
		}
		// The flag is set last, so an exception part way through leaves it false and the next call
		// rebuilds every table from scratch.
		GlobalState.ReportCache.ShowSigns = true;
	}

	/// <summary>
	/// Adds 1 to syu, syv and sza at [j][value] for j from 0 to 8, taking the values from each
	/// record's HouseMatrixOne, AspectMatrixFive and AspectMatrixSix row. Each row needs at least 9
	/// entries, each value must be a valid index into the matching inner array, and counts add to
	/// whatever those arrays already hold, so they must be zeroed before ShowChiron is cleared.
	/// </summary>
	public void SortHouseLists()
	{
		if (GlobalState.ReportCache.ShowChiron)
		{
			return;
		}
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseMatrixOne, delegate(int[] dispositor, int row)
		{
			for (int j = 0; j < 9; j++)
			{
				GlobalState.ReportCache.syu[j][dispositor[j]] = GlobalState.ReportCache.syu[j][dispositor[j]] + 1;
			}
		});
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.AspectMatrixFive, delegate(int[] dispositor, int row)
		{
			for (int j = 0; j < 9; j++)
			{
				GlobalState.ReportCache.syv[j][dispositor[j]] = GlobalState.ReportCache.syv[j][dispositor[j]] + 1;
			}
		});
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.AspectMatrixSix, delegate(int[] dispositor, int row)
		{
			for (int j = 0; j < 9; j++)
			{
				GlobalState.ReportCache.sza[j][dispositor[j]] = GlobalState.ReportCache.sza[j][dispositor[j]] + 1;
			}
		});
		GlobalState.ReportCache.ShowChiron = true;
	}

	/// <summary>
	/// The same ConjunctionCounter, with one Astronomy instance, receives every SignDegrees entry
	/// three times, once for each of its Count methods, in first, second, third order.
	/// </summary>
	public void AccumulatePlanetDegrees()
	{
		if (GlobalState.ReportCache.ShowFortune)
		{
			return;
		}
		ConjunctionCounter conjunctionCounter = new ConjunctionCounter();
		conjunctionCounter.Calculator = new Astronomy();
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.SignDegrees, new Action<double, int>(conjunctionCounter.CountFirstConjunction));
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.SignDegrees, new Action<double, int>(conjunctionCounter.CountSecondConjunction));
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.SignDegrees, new Action<double, int>(conjunctionCounter.CountThirdConjunction));
		GlobalState.ReportCache.ShowFortune = true;
	}

	/// <summary>
	/// Copies SignDegrees, AspectWeights and AspectFactors unchanged into szd, sze and szf at the
	/// same index, so each target array must be at least as long as its source.
	/// </summary>
	public void NormalizeDegrees()
	{
		if (GlobalState.ReportCache.ShowLilith)
		{
			return;
		}
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.SignDegrees, delegate(double lagna, int i)
		{
			GlobalState.ReportCache.szd[i] = lagna;
		});
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.AspectWeights, delegate(double lagna, int i)
		{
			GlobalState.ReportCache.sze[i] = lagna;
		});
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.AspectFactors, delegate(double lagna, int i)
		{
			GlobalState.ReportCache.szf[i] = lagna;
		});
		GlobalState.ReportCache.ShowLilith = true;
	}

	/// <summary>
	/// Unlike syu, these tables are indexed [found index][record]: for record i, each index in its
	/// HouseMatrixTwo row adds 1 to syw[index][i], and likewise into syx and syy. A record with an
	/// empty row adds nothing.
	/// </summary>
	public void SortSignLists()
	{
		if (GlobalState.ReportCache.ShowAscendant)
		{
			return;
		}
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseMatrixTwo, delegate(int[] trial, int i)
		{
			for (int j = 0; j < trial.Length; j++)
			{
				GlobalState.ReportCache.syw[trial[j]][i] = GlobalState.ReportCache.syw[trial[j]][i] + 1;
			}
		});
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseMatrixThree, delegate(int[] trial, int i)
		{
			for (int j = 0; j < trial.Length; j++)
			{
				GlobalState.ReportCache.syx[trial[j]][i] = GlobalState.ReportCache.syx[trial[j]][i] + 1;
			}
		});
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseMatrixFour, delegate(int[] trial, int i)
		{
			for (int j = 0; j < trial.Length; j++)
			{
				GlobalState.ReportCache.syy[trial[j]][i] = GlobalState.ReportCache.syy[trial[j]][i] + 1;
			}
		});
		GlobalState.ReportCache.ShowAscendant = true;
	}

	/// <summary>
	/// All three lord lists add into the same szj row, and szk[i] counts how many lords record i
	/// received. Starting from zero, lords 4, 4 and 7 for record 0 leave szj[0][4] = 2, szj[0][7] =
	/// 1 and szk[0] = 3.
	/// </summary>
	public void SortPlanetLists()
	{
		if (GlobalState.ReportCache.ShowMidheaven)
		{
			return;
		}
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseIndexList, delegate(int lord, int i1)
		{
			GlobalState.ReportCache.szj[i1][lord]++;
			GlobalState.ReportCache.szk[i1]++;
		});
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseRulers, delegate(int lord, int i2)
		{
			GlobalState.ReportCache.szj[i2][lord]++;
			GlobalState.ReportCache.szk[i2]++;
		});
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.AspectOrbs, delegate(int lord, int i3)
		{
			GlobalState.ReportCache.szj[i3][lord]++;
			GlobalState.ReportCache.szk[i3]++;
		});
		GlobalState.ReportCache.ShowMidheaven = true;
	}

	/// <summary>
	/// The PlanetOrder picks of the three positions all add into szh[record][value]; no per-record
	/// total is kept here.
	/// </summary>
	public void SortPairLists()
	{
		if (GlobalState.ReportCache.ShowDescendant)
		{
			return;
		}
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseOffsets, delegate(int lord, int i1)
		{
			GlobalState.ReportCache.szh[i1][lord]++;
		});
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseSignList, delegate(int lord, int i2)
		{
			GlobalState.ReportCache.szh[i2][lord]++;
		});
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.AspectIndexes, delegate(int lord, int i3)
		{
			GlobalState.ReportCache.szh[i3][lord]++;
		});
		GlobalState.ReportCache.ShowDescendant = true;
	}

	/// <summary>
	/// One HousePositionTallier with its own Astronomy instance receives the picks of the first,
	/// second and third positions in that order, each list through its own Tally method.
	/// </summary>
	public void AccumulatePairDegrees()
	{
		if (GlobalState.ReportCache.ShowVertex)
		{
			return;
		}
		HousePositionTallier tallier = new HousePositionTallier();
		tallier.astronomy = new Astronomy();
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseOffsets, new Action<int, int>(tallier.TallyHousePositionOne));
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseSignList, new Action<int, int>(tallier.TallyHousePositionTwo));
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.AspectIndexes, new Action<int, int>(tallier.TallyHousePositionThree));
		GlobalState.ReportCache.ShowVertex = true;
	}

	/// <summary>
	/// Same pattern as AccumulatePairDegrees, but the three lists go to LordOfHouseFinder's
	/// FindLord methods and the flag is ShowPartOfSpirit.
	/// </summary>
	public void AccumulatePairDegreesB()
	{
		if (GlobalState.ReportCache.ShowPartOfSpirit)
		{
			return;
		}
		LordOfHouseFinder finder = new LordOfHouseFinder();
		finder.Calculator = new Astronomy();
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseOffsets, new Action<int, int>(finder.FindLordZero));
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseSignList, new Action<int, int>(finder.FindLordOne));
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.AspectIndexes, new Action<int, int>(finder.FindLordTwo));
		GlobalState.ReportCache.ShowPartOfSpirit = true;
	}

	public void AccumulateHouseDegrees()
	{
		if (GlobalState.ReportCache.ShowIC)
		{
			return;
		}
		DashaOffsetWriter writer = new DashaOffsetWriter();
		new Astronomy();
		// SignNumber is reset before the three passes and the same writer serves all of them, so
		// whatever it holds after CountSigns is still there for the two WriteDashaLord passes.
		writer.SignNumber = 0;
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.SignDegrees, new Action<double, int>(writer.CountSigns));
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.AspectWeights, new Action<double, int>(writer.WriteDashaLordOne));
		ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.AspectFactors, new Action<double, int>(writer.WriteDashaLordTwo));
		GlobalState.ReportCache.ShowIC = true;
	}

	/// <summary>
	/// The action is bound once to recorder and reused, so each of the three passes over
	/// HouseIndexList reads recorder.slotIndex as 0, 1 and then 2 through the shared recorder
	/// object.
	/// </summary>
	public void RepeatPlanetSortA()
	{
		if (GlobalState.ReportCache.ShowSun)
		{
			return;
		}
		PlanetTable planetTable = new PlanetTable();
		planetTable.Body = new Astronomy();
		Action<int, int> action = null;
		LordMatchRecorder recorder = new LordMatchRecorder();
		recorder.tokenHolder = planetTable;
		for (recorder.slotIndex = 0; recorder.slotIndex < 3; recorder.slotIndex++)
		{
			if (action == null)
			{
				action = recorder.MatchPlanetLords;
			}
			ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseIndexList, action);
		}
		GlobalState.ReportCache.ShowSun = true;
	}

	/// <summary>
	/// Same three-pass pattern as RepeatPlanetSortA, with state.Group stepping 0 to 2 and
	/// TallySubGroups as the action.
	/// </summary>
	public void RepeatPlanetSortB()
	{
		if (GlobalState.ReportCache.ShowMoon)
		{
			return;
		}
		RepeatContextB context = new RepeatContextB();
		Action<int, int> action = null;
		RepeatStateB state = new RepeatStateB();
		state.Record = context;
		for (state.Group = 0; state.Group < 3; state.Group++)
		{
			if (action == null)
			{
				action = state.TallySubGroups;
			}
			ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseIndexList, action);
		}
		GlobalState.ReportCache.ShowMoon = true;
	}

	/// <summary>
	/// Same three-pass pattern, with tally.SignIndex stepping 0 to 2 and CountLords bound to the
	/// shared tally object.
	/// </summary>
	public void RepeatPlanetSortC()
	{
		if (GlobalState.ReportCache.ShowMercury)
		{
			return;
		}
		ChartEntry chartEntry = new ChartEntry();
		chartEntry.Body = new Astronomy();
		Action<int, int> action = null;
		PlanetHouseTally tally = new PlanetHouseTally();
		tally.State = chartEntry;
		for (tally.SignIndex = 0; tally.SignIndex < 3; tally.SignIndex++)
		{
			if (action == null)
			{
				action = tally.CountLords;
			}
			ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseIndexList, action);
		}
		GlobalState.ReportCache.ShowMercury = true;
	}

	/// <summary>
	/// Same three-pass pattern, with state.SignIndex stepping 0 to 2 and ScanSignSubGroups as the
	/// action.
	/// </summary>
	public void RepeatPlanetSortD()
	{
		if (GlobalState.ReportCache.ShowVenus)
		{
			return;
		}
		EntryList2 entryList = new EntryList2();
		Action<int, int> action = null;
		RepeatStateD state = new RepeatStateD();
		state.SplitState = entryList;
		for (state.SignIndex = 0; state.SignIndex < 3; state.SignIndex++)
		{
			if (action == null)
			{
				action = state.ScanSignSubGroups;
			}
			ArrayHelpers.ForEachWithIndex(GlobalState.ReportCache.HouseIndexList, action);
		}
		GlobalState.ReportCache.ShowVenus = true;
	}

	/// <summary>
	/// Builds the WHERE clause text from the filter settings and, alongside it, writes a
	/// '#'-separated summary of those settings to LagnaRashiFilter. It returns an empty string when no
	/// filter applies.
	/// </summary>
	public string BuildFilterSql()
	{
		string result = default(string);
		// Column names in position order. PositionFilterPlanet indexes this array directly when
		// PositionFilterMode is 0, so it must be in 0..9.
		string[] array = new string[10]
		{
			"Asc",
			"Sun",
			"Mon",
			"Mar",
			"Mer",
			"Jup",
			"Ven",
			"Sat",
			"Rah",
			"Ket"
		};
		result = "";
		// EventColumnName is placed into the SQL text as given; the condition keeps only rows
		// whose event column is non-null and not empty.
		if (GlobalState.SqlCache.EventColumnName.Length > 0)
		{
			result = "(" + GlobalState.SqlCache.EventColumnName + " IS NOT NULL and " + GlobalState.SqlCache.EventColumnName + "<>'' )";
		}
		// The value test here also decides whether the " and " joiner is added. After that, each
		// mode appends its own condition to the text.
		if (GlobalState.SqlCache.PositionFilterOn && GlobalState.SqlCache.PositionFilterValue.Length > 0)
		{
			if (result.Length > 0)
			{
				result += " and ";
			}
			// PositionFilterMode selects the column family. Values outside 0..4 add " and " with no
			// condition after it.
			if (GlobalState.SqlCache.PositionFilterMode == 0)
			{
				// With PositionFilterPlanet 1 and value "3,4" this appends "Sun in(3,4)".
				result = result + array[GlobalState.SqlCache.PositionFilterPlanet] + " in(" + FormatInList(GlobalState.SqlCache.PositionFilterValue) + ")";
			}
			else if (GlobalState.SqlCache.PositionFilterMode == 1)
			{
				// Modes 1 and 2 put the planet number into the column name, so planet 3 in mode 1
				// gives "Nx3 in(...)".
				result = result + "Nx" + GlobalState.SqlCache.PositionFilterPlanet + " in(" + FormatInList(GlobalState.SqlCache.PositionFilterValue) + ")";
			}
			else if (GlobalState.SqlCache.PositionFilterMode == 2)
			{
				result = result + "Case_Nx" + GlobalState.SqlCache.PositionFilterPlanet + " in(" + FormatInList(GlobalState.SqlCache.PositionFilterValue) + ")";
			}
			else if (GlobalState.SqlCache.PositionFilterMode == 3)
			{
				// Modes 3 and 4 compare the whole value as one quoted string, with its quotes
				// doubled, and do not split it on commas.
				result = result + "Rasi" + GlobalState.SqlCache.PositionFilterPlanet + "Deg2='" + GlobalState.SqlCache.PositionFilterValue.Replace("'", "''") + "'";
			}
			else if (GlobalState.SqlCache.PositionFilterMode == 4)
			{
				result = result + "Rasi" + GlobalState.SqlCache.PositionFilterPlanet + "Deg3='" + GlobalState.SqlCache.PositionFilterValue.Replace("'", "''") + "'";
			}
		}
		// A SexOption of 0 or 1 filters on the leading digit of subdirdetail. Any other value,
		// including 2 ("Both"), adds no condition.
		if (GlobalState.SqlCache.SexOption == 0)
		{
			if (result.Length > 0)
			{
				result += " and ";
			}
			result += "subdirdetail like '0,%'";
		}
		else if (GlobalState.SqlCache.SexOption == 1)
		{
			if (result.Length > 0)
			{
				result += " and ";
			}
			result += "subdirdetail like '1,%'";
		}
		// The summary is rebuilt from empty on each call. For example, with BothSexes on, the
		// position filter on for planet 2 in mode 0, ColorIndexFour 5 and SexOption 1, it ends as
		// "Auto:1#Lagna:2,0,5#Female:1".
		GlobalState.SqlCache.LagnaRashiFilter = "";
		// The Auto and Lagna parts are written only when a position value is set; unlike the WHERE
		// text, the Auto part does not look at PositionFilterOn.
		if (GlobalState.SqlCache.PositionFilterValue.Length > 0)
		{
			if (GlobalState.SqlCache.BothSexes)
			{
				GlobalState.SqlCache.LagnaRashiFilter += "Auto:1";
			}
			if (GlobalState.SqlCache.PositionFilterOn)
			{
				if (GlobalState.SqlCache.LagnaRashiFilter.Length > 0)
				{
					GlobalState.SqlCache.LagnaRashiFilter += "#";
				}
				GlobalState.SqlCache.LagnaRashiFilter = GlobalState.SqlCache.LagnaRashiFilter + "Lagna:" + GlobalState.SqlCache.PositionFilterPlanet + "," + GlobalState.SqlCache.PositionFilterMode + "," + GlobalState.SqlCache.ColorIndexFour;
			}
		}
		if (GlobalState.SqlCache.SexOption == 0)
		{
			if (GlobalState.SqlCache.LagnaRashiFilter.Length > 0)
			{
				GlobalState.SqlCache.LagnaRashiFilter += "#";
			}
			GlobalState.SqlCache.LagnaRashiFilter += "Male:0";
		}
		if (GlobalState.SqlCache.SexOption == 1)
		{
			if (GlobalState.SqlCache.LagnaRashiFilter.Length > 0)
			{
				GlobalState.SqlCache.LagnaRashiFilter += "#";
			}
			GlobalState.SqlCache.LagnaRashiFilter += "Female:1";
		}
		if (GlobalState.SqlCache.SexOption == 2)
		{
			if (GlobalState.SqlCache.LagnaRashiFilter.Length > 0)
			{
				GlobalState.SqlCache.LagnaRashiFilter += "#";
			}
			GlobalState.SqlCache.LagnaRashiFilter += "Both:2";
		}
		// When ResultTableOne lacks Pa_Pair, the house-system flag is turned off and the message
		// is shown, so later calls skip this branch until the flag is set again.
		if (GlobalState.SqlCache.UseHouseSystem)
		{
			if (GlobalState.SqlCache.ResultTableOne.Columns.Contains("Pa_Pair"))
			{
				if (result.Length > 0)
				{
					result += " and ";
				}
				result += " (Pa_Pair is NOT NULL or Pa_Pair<>'')";
			}
			else
			{
				GlobalState.SqlCache.UseHouseSystem = false;
				MessageBox.Show("This database doesn't have Paired Values.");
			}
		}
		return result;
	}

	/// <summary>
	/// Rewrites a comma-separated list for an SQL in(...) list. Each trimmed item that parses as a
	/// decimal (optional sign and point, invariant culture) is kept bare. Any item wrapped in
	/// single quotes is unwrapped with doubled quotes collapsed, then, like every other item,
	/// quoted again with inner quotes doubled. " 5, 'a''b', x" becomes "5,'a''b','x'", and "'5'"
	/// stays '5' because the numeric test is skipped for unwrapped items.
	/// </summary>
	private static string FormatInList(string values)
	{
		string[] parts = values.Split(',');
		for (int i = 0; i < parts.Length; i++)
		{
			string item = parts[i].Trim();
			decimal number;
			if (item.Length > 1 && item[0] == '\'' && item[item.Length - 1] == '\'')
			{
				item = item.Substring(1, item.Length - 2).Replace("''", "'");
			}
			else if (decimal.TryParse(item, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
			{
				parts[i] = item;
				continue;
			}
			parts[i] = "'" + item.Replace("'", "''") + "'";
		}
		return string.Join(",", parts);
	}

	/// <summary>
	/// Splits pairs that have exactly two records between two tables, in alternating batches:
	/// SignCount pairs go to MatchRecords, then AspectCount pairs go to TestMatchRecords. For
	/// example, with SignCount 2 and AspectCount 1, the pairs go Three, Three, Four, Three, Three,
	/// Four. If AspectCount is 0, every pair goes to both tables.
	/// </summary>
	public void FillPairRows(DataRow[] paired)
	{
		string strQuery = default(string);
		int num = 0;
		int num2 = 0;
		// num3 is the current batch: 1 means MatchRecords and 2 means TestMatchRecords. num and
		// num2 count the pairs in each batch.
		int num3 = 1;
		GlobalState.SqlCache.MatchRecords.Clear();
		GlobalState.SqlCache.TestMatchRecords.Clear();
		// Lists each Pa_Pair value that occurs exactly twice in LeoPalmData, in Pa_Pair order,
		// from the named database under the Data folder.
		strQuery = "select count(Pa_Pair), Pa_Pair from LeoPalmData GROUP By Pa_Pair HAVING count(Pa_Pair)=2 ORDER by Pa_Pair";
		DataTable dataTable = DallaRa.DBModule.GetDataTable(strQuery, "Data\\" + GlobalState.SqlCache.DataBaseName, false);
		for (int i = 0; i < dataTable.Rows.Count; i++)
		{
			// In batch 1, pair number SignCount + 1 resets the count and switches to batch 2
			// before being placed, so it falls into the batch 2 step below. With SignCount 0,
			// every pair moves straight to batch 2.
			if (num3 == 1)
			{
				num++;
				if (GlobalState.SqlCache.SignCount > 0)
				{
					if (num == GlobalState.SqlCache.SignCount + 1)
					{
						num = 0;
						num3 = 2;
					}
				}
				else
				{
					num3 = 2;
				}
			}
			if (num3 == 2)
			{
				// Pair number AspectCount + 1 in batch 2 switches back to batch 1 and sets num to
				// 1, so that pair counts as the first of the next Three batch and goes to
				// MatchRecords below.
				num2++;
				if (GlobalState.SqlCache.AspectCount > 0)
				{
					if (num2 == GlobalState.SqlCache.AspectCount + 1)
					{
						num2 = 0;
						num++;
						num3 = 1;
					}
					else
					{
						// Every row of paired whose Pa_Pair matches is copied, column by column,
						// using TestMatchRecords' own column names, so those rows must have each
						// of those columns. Pa_Pair in both tables must convert to int.
						for (int j = 0; j < paired.Length; j++)
						{
							if (Convert.ToInt32(dataTable.Rows[i]["Pa_Pair"]) == Convert.ToInt32(paired[j]["Pa_Pair"]))
							{
								DataRow dataRow = GlobalState.SqlCache.TestMatchRecords.NewRow();
								for (int k = 0; k < GlobalState.SqlCache.TestMatchRecords.Columns.Count; k++)
								{
									dataRow[GlobalState.SqlCache.TestMatchRecords.Columns[k].ColumnName] = paired[j][GlobalState.SqlCache.TestMatchRecords.Columns[k].ColumnName];
								}
								GlobalState.SqlCache.TestMatchRecords.Rows.Add(dataRow);
							}
						}
						// A pair in a Four batch must not also reach the MatchRecords copy
						// below.
						continue;
					}
				}
				else
				{
					// With AspectCount 0, batch 2 hands every pair straight back to batch 1, so
					// each pair reaches the MatchRecords copy.
					num3 = 1;
				}
			}
			for (int l = 0; l < paired.Length; l++)
			{
				if (Convert.ToInt32(dataTable.Rows[i]["Pa_Pair"]) == Convert.ToInt32(paired[l]["Pa_Pair"]))
				{
					DataRow dataRow = GlobalState.SqlCache.MatchRecords.NewRow();
					// Columns are copied by name from ResultTableOne, so MatchRecords and
					// TestMatchRecords must contain every column that ResultTableOne has.
					for (int m = 0; m < GlobalState.SqlCache.ResultTableOne.Columns.Count; m++)
					{
						dataRow[GlobalState.SqlCache.ResultTableOne.Columns[m].ColumnName] = paired[l][GlobalState.SqlCache.ResultTableOne.Columns[m].ColumnName];
					}
					GlobalState.SqlCache.MatchRecords.Rows.Add(dataRow);
					// When AspectCount is 0 no Four batch exists, so each MatchRecords copy is
					// also added to TestMatchRecords.
					if (GlobalState.SqlCache.AspectCount == 0)
					{
						dataRow = GlobalState.SqlCache.TestMatchRecords.NewRow();
						for (int n = 0; n < GlobalState.SqlCache.ResultTableOne.Columns.Count; n++)
						{
							dataRow[GlobalState.SqlCache.ResultTableOne.Columns[n].ColumnName] = paired[l][GlobalState.SqlCache.ResultTableOne.Columns[n].ColumnName];
						}
						GlobalState.SqlCache.TestMatchRecords.Rows.Add(dataRow);
					}
				}
			}
		}
	}

	/// <summary>
	/// Appends the same pair condition as BuildFilterSql, with an added Pa_Pair &gt; 0 test, but it
	/// reads the flag and column list from ReportCache instead of SqlCache. For "x=1" it returns
	/// "x=1 and  ((Pa_Pair is NOT NULL or Pa_Pair&lt;&gt;'') and Pa_Pair&gt;0)"; when Pa_Pair is
	/// absent it clears ReportCache.UseHouseSystem, shows the message and returns the input
	/// unchanged.
	/// </summary>
	public string AppendPairFilter(string sqlwhr)
	{
		if (GlobalState.ReportCache.UseHouseSystem)
		{
			if (GlobalState.ReportCache.ResultTableOne.Columns.Contains("Pa_Pair"))
			{
				if (sqlwhr.Length > 0)
				{
					sqlwhr += " and ";
				}
				sqlwhr += " ((Pa_Pair is NOT NULL or Pa_Pair<>'') and Pa_Pair>0)";
			}
			else
			{
				GlobalState.ReportCache.UseHouseSystem = false;
				MessageBox.Show("This database doesn't have Paired Values.");
			}
		}
		return sqlwhr;
	}
}

/*
 * Builds eight square comparison tables for pairs split into two groups, then turns each table
 * into banded scores. For each factor, ComputeKootaScores counts pairs by the first member's
 * category, the second member's category and the group in sfl. It turns those counts into
 * per-group shares (through the state projections, or for Tara as percentages of SampleCounts) and
 * stores group 0 minus group 1 in each cell. RankMatrix sorts every cell of such a table and
 * overwrites it with a score from 1.0 to 3.5. The other methods copy field sets between
 * GlobalState.SqlCache and GlobalState.ReportCache in set orders, and AllocateJaggedArrays sizes
 * per-chart arrays in ReportCache.
 */
using System;
using System.Linq;
using Horoscope;

public sealed partial class ChartDataBuilder {

	// This is the Compatibility matching result analysis
	public void ComputeKootaScores() {

		// shares[0] and shares[1] are the two groups being compared. SubGroupNumbers.Count must therefore be
		// at least 2, and sfl[i] must give the group of pair i.
		double[][] shares = null;
		// Column indexes into each pair record: index 0 holds the first member's category, which
		// selects the matrix row, and index 1 holds the second member's category, which selects
		// the column.
		int second = 1;
		int first = 0;
		int row, i, col;

		// One state object serves all eight blocks; each block sets state.Length and then
		// allocates fresh state.Values, so counts from one factor never reach the next.
		ChartDataBuilder.MatchState state = new ChartDataBuilder.MatchState();

		// *** Varna start ***
		state.Length = 4;
		// The Varna matrix is 4 by 4; row r-1 is the first member's category and each column is
		// the second member's category.
		float[][] varna = Enumerable.Range(0, state.Length).Select(x => state.NewFloatRow(x)).ToArray();
		for (row = 1; row <= state.Length; row++)
		{
			// Values is rebuilt for every row so that Values[group][category] counts only pairs
			// whose first category equals row-1; reusing it would add earlier rows' counts into
			// later ones.
			state.Values = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select(x => state.NewDoubleRow(x)).ToArray();
			for (i = 0; i < GlobalState.ReportCache.ses.Length; i++)
			{
				// The row is 1-based, so the comparison uses row-1; ses entries must therefore lie
				// in 0..3, and sfl entries must be valid group indexes below
				// SubGroupNumbers.Count.
				if (GlobalState.ReportCache.ses[i][first] == row - 1)
					state.Values[GlobalState.ReportCache.sfl[i]][GlobalState.ReportCache.ses[i][second]]++;
			}
			// Each group's counts for this row become shares through the state projection; the
			// matrix cell keeps group 0's share minus group 1's share.
			shares = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select((x, n) => state.ProjectRowFirst(x, n)).ToArray();
			for (col = 0; col < state.Length; col++)
				varna[row - 1][col] = Convert.ToSingle(shares[0][col] - shares[1][col]);
		}
		// RankMatrix overwrites the raw differences in place with band scores.
		varna = RankMatrix(varna, "Varan");

		// *** Vashya start ***
		state.Length = 5;
		// Vashya follows the Varna scheme over 5 categories, reading seu instead of ses.
		float[][] vashya = Enumerable.Range(0, state.Length).Select(x => state.NewFloatBuffer(x)).ToArray();
		for (row = 1; row <= state.Length; row++)
		{
			state.Values = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select(x => state.NewDoubleBuffer(x)).ToArray();
			for (i = 0; i < GlobalState.ReportCache.seu.Length; i++)
			{
				if (GlobalState.ReportCache.seu[i][first] == row - 1)
					state.Values[GlobalState.ReportCache.sfl[i]][GlobalState.ReportCache.seu[i][second]]++;
			}
			shares = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select((x, n) => state.ProjectRowSecond(x, n)).ToArray();
			for (col = 0; col < state.Length; col++)
				vashya[row - 1][col] = Convert.ToSingle(shares[0][col] - shares[1][col]);
		}
		vashya = RankMatrix(vashya, "Vashya");

		// *** Tara start ***
		state.Length = 9;
		// Tara does not filter by row: every pair is counted once into
		// taraCounts[group][from][to], and the 9 by 9 table is filled from those totals
		// afterwards.
		float[][] tara = Enumerable.Range(0, state.Length).Select(x => state.NewFloatVector(x)).ToArray();
		state.Values = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select(x => state.NewDoubleVector(x)).ToArray();
		double[][][] taraCounts = new double[GlobalState.ReportCache.SubGroupNumbers.Count][][];
		for (i = 0; i < GlobalState.ReportCache.SubGroupNumbers.Count; i++)
			taraCounts[i] = Enumerable.Range(0, 9).Select(x => state.NewDoubleArray(x)).ToArray();

		byte fromTara, toTara;
		for (i = 0; i < GlobalState.ReportCache.sev.Length; i++)
		{
			// The sign-calculation flag selects which value of each member's sep entry is used;
			// its remainder by 9 gives an index 0..8, e.g. 20 gives 2. sep[i][0] is the first
			// member and sep[i][1] the second.
			fromTara = (byte)CalculationHelpers.FloorRemainderFloat(GlobalState.ReportCache.sep[i][0][(int)DallaRa.GlobalFunction.ResearchMatch_SignCalculationFlag], 9f);
			toTara = (byte)CalculationHelpers.FloorRemainderFloat(GlobalState.ReportCache.sep[i][1][(int)DallaRa.GlobalFunction.ResearchMatch_SignCalculationFlag], 9f);
			taraCounts[GlobalState.ReportCache.sfl[i]][fromTara][toTara]++;
		}
		// Worked example: 5 matching pairs in a group of 50 against 3 in a group of 60 gives 10 -
		// 5 = 5 for that cell.
		for (row = 0; row < state.Length; row++)
		{
			// Each count becomes a percentage of its own group's size before subtracting, so
			// groups of different sizes can be compared. A zero SampleCounts entry would give an infinite
			// or NaN difference.
			for (col = 0; col < state.Length; col++)
				tara[row][col] = Convert.ToSingle(taraCounts[0][row][col] / GlobalState.ReportCache.SampleCounts[0] * 100d - taraCounts[1][row][col] / GlobalState.ReportCache.SampleCounts[1] * 100d);
		}
		tara = RankMatrix(tara, "Tara");

		// *** Yoni start ***
		state.Length = 14;
		// Yoni uses the same scheme over 14 categories, reading sew.
		float[][] yoni = Enumerable.Range(0, state.Length).Select(x => state.NewFloatArray(x)).ToArray();
		for (row = 1; row <= state.Length; row++)
		{
			state.Values = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select(x => state.NewDoubleList(x)).ToArray();
			for (i = 0; i < GlobalState.ReportCache.sew.Length; i++)
			{
				if (GlobalState.ReportCache.sew[i][first] == row - 1)
					state.Values[GlobalState.ReportCache.sfl[i]][GlobalState.ReportCache.sew[i][second]]++;
			}
			shares = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select((x, n) => state.ProjectRowThird(x, n)).ToArray();
			for (col = 0; col < state.Length; col++)
				yoni[row - 1][col] = Convert.ToSingle(shares[0][col] - shares[1][col]);
		}
		yoni = RankMatrix(yoni, "Yoni");

		// *** Maitri start ***
		state.Length = 7;
		// Maitri covers 7 categories, but unlike the other blocks its sey values are 1-based.
		float[][] maitri = Enumerable.Range(0, state.Length).Select(x => state.NewFloatList(x)).ToArray();
		for (row = 1; row <= state.Length; row++)
		{
			state.Values = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select(x => state.NewDoubleSeries(x)).ToArray();
			for (i = 0; i < GlobalState.ReportCache.sey.Length; i++)
			{
				// The row is compared directly and the column is taken as second-1, so sey values
				// must be in 1..7; a 0 would index -1.
				if (GlobalState.ReportCache.sey[i][first] == row)
					state.Values[GlobalState.ReportCache.sfl[i]][GlobalState.ReportCache.sey[i][second] - 1]++;
			}
			shares = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select((x, n) => state.ProjectRowFourth(x, n)).ToArray();
			for (col = 0; col < state.Length; col++)
				maitri[row - 1][col] = Convert.ToSingle(shares[0][col] - shares[1][col]);
		}
		maitri = RankMatrix(maitri, "Maitri");

		// *** Gana start ***
		state.Length = 3;
		// Gana uses the same 0-based scheme over 3 categories, reading sex.
		float[][] gana = Enumerable.Range(0, state.Length).Select(x => state.NewFloatSeries(x)).ToArray();
		for (row = 1; row <= state.Length; row++)
		{
			state.Values = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select(x => state.NewDoubleCollection(x)).ToArray();
			for (i = 0; i < GlobalState.ReportCache.sex.Length; i++)
			{
				if (GlobalState.ReportCache.sex[i][first] == row - 1)
					state.Values[GlobalState.ReportCache.sfl[i]][GlobalState.ReportCache.sex[i][second]]++;
			}
			shares = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select((x, n) => state.ProjectRowFifth(x, n)).ToArray();
			for (col = 0; col < state.Length; col++)
				gana[row - 1][col] = Convert.ToSingle(shares[0][col] - shares[1][col]);
		}
		gana = RankMatrix(gana, "Gana");

		// *** Bhakoot start ***
		state.Length = 12;
		// Bhakoot has 12 rows, but its columns hold the offset between the two members rather than
		// the second member's own category.
		float[][] bhakoot = Enumerable.Range(0, state.Length).Select(x => state.NewFloatCollection(x)).ToArray();
		for (row = 1; row <= state.Length; row++)
		{
			state.Values = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select(x => state.NewDoubleSet(x)).ToArray();
			for (i = 0; i < GlobalState.ReportCache.sez.Length; i++)
			{
				// The column is (second - first) taken by FloorRemainderFloat modulo 12, e.g.
				// first 2 and second 7 give column 5.
				if (GlobalState.ReportCache.sez[i][first] == row - 1)
					state.Values[GlobalState.ReportCache.sfl[i]][Convert.ToByte(CalculationHelpers.FloorRemainderFloat(GlobalState.ReportCache.sez[i][second] - GlobalState.ReportCache.sez[i][first], 12f))]++;
			}
			shares = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select((x, n) => state.ProjectRowSixth(x, n)).ToArray();
			for (col = 0; col < state.Length; col++)
				bhakoot[row - 1][col] = Convert.ToSingle(shares[0][col] - shares[1][col]);
		}
		bhakoot = RankMatrix(bhakoot, "Bhakoot");

		// *** Nadi start ***
		state.Length = 3;
		// Nadi uses the same 0-based scheme over 3 categories, reading sfa.
		float[][] nadi = Enumerable.Range(0, state.Length).Select(x => state.NewFloatSet(x)).ToArray();
		for (row = 1; row <= state.Length; row++)
		{
			state.Values = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select(x => state.NewDoubleBlock(x)).ToArray();
			for (i = 0; i < GlobalState.ReportCache.sfa.Length; i++)
			{
				if (GlobalState.ReportCache.sfa[i][first] == row - 1)
					state.Values[GlobalState.ReportCache.sfl[i]][GlobalState.ReportCache.sfa[i][second]]++;
			}
			shares = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select((x, n) => state.ProjectRowSeventh(x, n)).ToArray();
			for (col = 0; col < state.Length; col++)
				nadi[row - 1][col] = Convert.ToSingle(shares[0][col] - shares[1][col]);
		}
		nadi = RankMatrix(nadi, "Nadi");
	}

	/// <summary>
	/// Flattens the matrix, sorts the values ascending while tracking where each one came from,
	/// then writes a band score back to each original cell. Lower differences receive lower scores.
	/// </summary>
	public float[][] RankMatrix(float[][] matrix, string name) {

		// Matching Result Analysis

		// merged and sorted matrix
		int rows = matrix.Length;
		// Both dimensions come from matrix.Length, so the input must be square.
		int cols = matrix.Length;
		float[] values = new float[rows * cols];
		int[] order = new int[rows * cols];
		int i = 0;
		for (int j = 1; j <= matrix.Length; j++)
			for (int k = 1; k <= matrix.Length; k++)
			{
				// Row-major flat index: in a 4 by 4 matrix, row 2 column 3 (1-based) gives 2 + 1*4
				// = 6. When the loops finish, i holds the last index, n*n-1.
				i = k - 1 + (j - 1) * cols;
				order[i] = i;
				values[i] = matrix[j - 1][k - 1];
			}


		// Exchange sort over the flat arrays: order is swapped together with values, so afterwards
		// order[j] is the original flat index of the j-th smallest value. Equal values are never
		// swapped because the test is strict. A 14 by 14 table means 196 values and roughly 19,000
		// comparisons.
		int ax;
		float ax2;
		// bubble-sort merged matrix
		for (int j = 0; j <= i - 1; j++)
			for (int k = j + 1; k <= i; k++)
			{
				if (values[j] > values[k])
				{
					ax = order[j];
					order[j] = order[k];
					order[k] = ax;

					ax2 = values[j];
					values[j] = values[k];
					values[k] = ax2;
				}
			}


		// rank the sorted values in equal intervals and write the ranks back into the matrix

		int count = 1;
		// count is the current band, 1 to 6; the written score 0.5 + count/2 therefore ranges from
		// 1.0 to 3.5 in steps of 0.5.
		int j2 = 0;
		int k2 = 0;
		for (int j = 0; j <= i; j++)
		{
			// Recovers row and column from the flat index, e.g. index 6 with 4 columns gives row
			// 1, column 2.
			j2 = System.Convert.ToInt32(System.Math.Floor(order[j] / System.Convert.ToSingle(cols)));
			k2 = order[j] - j2 * cols;

			matrix[j2][k2] = (float)(0.5f + count / 2.0f);
			// The threshold uses integer division. For a 3 by 3 matrix (i = 8) the sorted
			// positions score 1.0, 1.0, 1.5, 1.5, 2.0, 2.5, 2.5, 3.0, 3.5. At count 6 the
			// threshold equals i+1, which no j reaches, so count never exceeds 6.
			if (j >= (i + 1) * count / 6)
				count++;
		}

		// The input array itself is returned with its values overwritten, so the caller's
		// differences are gone.
		return matrix;
	}

	/// <summary>
	/// CopyDateAndArrayFields runs before CopyFlagFields. ReverseQToROrder runs the same two calls in the opposite order, and
	/// that order is the only difference between them.
	/// </summary>
	public void TransferQToR() {
		GlobalState.SqlCache.CopyDateAndArrayFields(ref GlobalState.ReportCache);
		GlobalState.SqlCache.CopyFlagFields(ref GlobalState.ReportCache);
	}

	/// <summary>
	/// Same two calls in the same order as TransferQToR, but invoked on ReportCache with SqlCache
	/// passed by reference.
	/// </summary>
	public void TransferRToQ() {
		GlobalState.ReportCache.CopyDateAndArrayFields(ref GlobalState.SqlCache);
		GlobalState.ReportCache.CopyFlagFields(ref GlobalState.SqlCache);
	}

	/// <summary>
	/// Text fields are copied before byte fields; ApplyQToRSecondary makes the same pair of calls
	/// invoked on SqlCache.
	/// </summary>
	public void ApplyRToQSecondary() {
		GlobalState.ReportCache.CopyTextFields(ref GlobalState.SqlCache);
		GlobalState.ReportCache.CopyByteFields(ref GlobalState.SqlCache);
	}

	public void ApplyQToRSecondary() {
		GlobalState.SqlCache.CopyTextFields(ref GlobalState.ReportCache);
		GlobalState.SqlCache.CopyByteFields(ref GlobalState.ReportCache);
	}

	/// <summary>
	/// This is the same pair as TransferRToQ but with CopyFlagFields run first. Swap the two calls only if
	/// their order has no effect.
	/// </summary>
	public void ReverseRToQOrder() {
		GlobalState.ReportCache.CopyFlagFields(ref GlobalState.SqlCache);
		GlobalState.ReportCache.CopyDateAndArrayFields(ref GlobalState.SqlCache);
	}

	/// <summary>
	/// Flag fields first, then date and array fields, invoked on SqlCache with ReportCache by
	/// reference; ReverseRToQOrder is its counterpart on ReportCache.
	/// </summary>
	public void ReverseQToROrder() {
		GlobalState.SqlCache.CopyFlagFields(ref GlobalState.ReportCache);
		GlobalState.SqlCache.CopyDateAndArrayFields(ref GlobalState.ReportCache);
	}

	/// <summary>
	/// Only the double and int field copy runs here, with no flag or date copy before or after it.
	/// </summary>
	public void ApplyQToRSingle() {
		GlobalState.SqlCache.CopyDoubleAndIntFields(ref GlobalState.ReportCache);
	}

	/// <summary>
	/// Only CopyDateAndArrayFields is applied here, so the CopyFlagFields part of TransferRToQ is not carried over.
	/// </summary>
	public void ApplyRToQSingle() {
		GlobalState.ReportCache.CopyDateAndArrayFields(ref GlobalState.SqlCache);
	}

	/// <summary>
	/// Flag fields are copied before calculation fields; no date or array fields are copied.
	/// </summary>
	public void TransferQToRPartial() {
		GlobalState.SqlCache.CopyFlagFields(ref GlobalState.ReportCache);
		GlobalState.SqlCache.CopyCalculationFields(ref GlobalState.ReportCache);
	}

	/// <summary>
	/// A single combined copy of int fields and flags from the SqlCache side.
	/// </summary>
	public void TransferQToRExtended() {
		GlobalState.SqlCache.CopyIntFieldsAndFlags(ref GlobalState.ReportCache);
	}

	private void AllocateJaggedArrays() {
		// The loop runs up to SubGroupNameCount, so each top-level array must already have at least SubGroupNameCount entries.
		for (int chart = 0; chart < GlobalState.ReportCache.SubGroupNameCount; chart++)
		{
			// Each chart gets 3 groups in every tensor and matrix. New arrays replace whatever the
			// entry held before, so calling this again discards earlier data.
			GlobalState.ReportCache.NatalTensorOne[chart] = new double[3][][];
			GlobalState.ReportCache.NatalTensorTwo[chart] = new double[3][][];
			GlobalState.ReportCache.NatalTensorThree[chart] = new double[3][][];
			GlobalState.ReportCache.NatalTensorFour[chart] = new double[3][][];
			GlobalState.ReportCache.NatalTensorFive[chart] = new double[3][][];
			GlobalState.ReportCache.NatalTensorSeven[chart] = new double[3][][];
			GlobalState.ReportCache.NatalTensorEight[chart] = new double[3][][];
			GlobalState.ReportCache.NatalTensorSix[chart] = new double[3][][];
			GlobalState.ReportCache.ProgressedMatrixOne[chart] = new double[3][];
			GlobalState.ReportCache.ProgressedMatrixTwo[chart] = new double[3][];
			GlobalState.ReportCache.ProgressedMatrixThree[chart] = new double[3][];
			GlobalState.ReportCache.ProgressedMatrixFour[chart] = new double[3][];
			GlobalState.ReportCache.ProgressedMatrixFive[chart] = new double[3][];
			GlobalState.ReportCache.ProgressedMatrixSeven[chart] = new double[3][];
			GlobalState.ReportCache.ProgressedMatrixEight[chart] = new double[3][];
			GlobalState.ReportCache.ProgressedMatrixSix[chart] = new double[3][];
			GlobalState.ReportCache.NatalTensorNine[chart] = new double[3][][];
			GlobalState.ReportCache.NatalTensorTen[chart] = new double[3][][];
			GlobalState.ReportCache.NatalTensorEleven[chart] = new double[3][][];
			GlobalState.ReportCache.NatalTensorTwelve[chart] = new double[3][][];
			GlobalState.ReportCache.NatalTensorThirteen[chart] = new double[3][][];
			GlobalState.ReportCache.ProgressedMatrixNine[chart] = new double[3][];
			GlobalState.ReportCache.ProgressedMatrixTen[chart] = new double[3][];
			GlobalState.ReportCache.ProgressedMatrixEleven[chart] = new double[3][];
			GlobalState.ReportCache.ProgressedMatrixTwelve[chart] = new double[3][];
			GlobalState.ReportCache.ProgressedMatrixThirteen[chart] = new double[3][];
			for (int group = 0; group < 3; group++)
			{
				// Each group has 10 slots; the ProgressedMatrix arrays end at this level as 10
				// zero-filled doubles.
				GlobalState.ReportCache.NatalTensorOne[chart][group] = new double[10][];
				GlobalState.ReportCache.NatalTensorTwo[chart][group] = new double[10][];
				GlobalState.ReportCache.NatalTensorThree[chart][group] = new double[10][];
				GlobalState.ReportCache.NatalTensorFour[chart][group] = new double[10][];
				GlobalState.ReportCache.NatalTensorFive[chart][group] = new double[10][];
				GlobalState.ReportCache.NatalTensorSeven[chart][group] = new double[10][];
				GlobalState.ReportCache.NatalTensorEight[chart][group] = new double[10][];
				GlobalState.ReportCache.NatalTensorSix[chart][group] = new double[10][];
				GlobalState.ReportCache.ProgressedMatrixOne[chart][group] = new double[10];
				GlobalState.ReportCache.ProgressedMatrixTwo[chart][group] = new double[10];
				GlobalState.ReportCache.ProgressedMatrixThree[chart][group] = new double[10];
				GlobalState.ReportCache.ProgressedMatrixFour[chart][group] = new double[10];
				GlobalState.ReportCache.ProgressedMatrixFive[chart][group] = new double[10];
				GlobalState.ReportCache.ProgressedMatrixSeven[chart][group] = new double[10];
				GlobalState.ReportCache.ProgressedMatrixEight[chart][group] = new double[10];
				GlobalState.ReportCache.ProgressedMatrixSix[chart][group] = new double[10];
				GlobalState.ReportCache.NatalTensorNine[chart][group] = new double[10][];
				GlobalState.ReportCache.NatalTensorTen[chart][group] = new double[10][];
				GlobalState.ReportCache.NatalTensorEleven[chart][group] = new double[10][];
				GlobalState.ReportCache.NatalTensorTwelve[chart][group] = new double[10][];
				GlobalState.ReportCache.NatalTensorThirteen[chart][group] = new double[10][];
				GlobalState.ReportCache.ProgressedMatrixNine[chart][group] = new double[10];
				GlobalState.ReportCache.ProgressedMatrixTen[chart][group] = new double[10];
				GlobalState.ReportCache.ProgressedMatrixEleven[chart][group] = new double[10];
				GlobalState.ReportCache.ProgressedMatrixTwelve[chart][group] = new double[10];
				GlobalState.ReportCache.ProgressedMatrixThirteen[chart][group] = new double[10];
				for (int slot = 0; slot < 10; slot++)
				{
					// Slots of NatalTensorOne through NatalTensorEight hold 12 values each.
					GlobalState.ReportCache.NatalTensorOne[chart][group][slot] = new double[12];
					GlobalState.ReportCache.NatalTensorTwo[chart][group][slot] = new double[12];
					GlobalState.ReportCache.NatalTensorThree[chart][group][slot] = new double[12];
					GlobalState.ReportCache.NatalTensorFour[chart][group][slot] = new double[12];
					GlobalState.ReportCache.NatalTensorFive[chart][group][slot] = new double[12];
					GlobalState.ReportCache.NatalTensorSeven[chart][group][slot] = new double[12];
					GlobalState.ReportCache.NatalTensorEight[chart][group][slot] = new double[12];
					GlobalState.ReportCache.NatalTensorSix[chart][group][slot] = new double[12];
					// NatalTensorNine through NatalTensorThirteen use 9 values per slot instead of
					// 12, so code reading them must not assume the 12-wide layout.
					GlobalState.ReportCache.NatalTensorNine[chart][group][slot] = new double[9];
					GlobalState.ReportCache.NatalTensorTen[chart][group][slot] = new double[9];
					GlobalState.ReportCache.NatalTensorEleven[chart][group][slot] = new double[9];
					GlobalState.ReportCache.NatalTensorTwelve[chart][group][slot] = new double[9];
					GlobalState.ReportCache.NatalTensorThirteen[chart][group][slot] = new double[9];
				}
			}
		}
	}
}

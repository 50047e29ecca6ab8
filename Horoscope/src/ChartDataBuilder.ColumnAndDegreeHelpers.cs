/*
 * Provides the small helpers that ChartDataBuilder passes around as delegates: tests and
 * projections on DataColumn names, conversions from a degree to 1-based sector numbers, factories
 * that return new zeroed arrays, and per-row routines that add counts into
 * GlobalState.ReportCache. The tally routines read the row's SubGroupNo from ChartTable and its
 * category values from RecordDasaLords[a]. They then increment SignTallies, HouseTallies or
 * NakshatraTallies, so those jagged arrays, SubGroupNumbers and SubGroupNames must all be filled
 * and sized before any tally runs. The counting routines build a fresh counter that holds the row
 * index and hand its method to ArrayHelpers.ForEachWithIndex.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Horoscope;
using DallaRa;

public sealed partial class ChartDataBuilder
{
    /// <summary>
    /// Returns true for degree columns: names starting with "PD_" or "PDHelio_", or exactly
    /// "PlanetDegree" or "HelioDegree". "PDHelio_Sun" needs its own test because it does not start
    /// with "PD_". A name like "PDX" fails every test. All the matches here and below are
    /// case-sensitive, so "pd_Sun" is not a degree column.
    /// </summary>
    private static bool IsDegreeColumn(DataColumn j)
    {
        if (j.ColumnName.StartsWith("PD_") || j.ColumnName.StartsWith("PDHelio_") || (j.ColumnName == "PlanetDegree" || j.ColumnName == "HelioDegree"))
            return true;
        return false;
    }

    /// <summary>
    /// Returns ColumnName unchanged. GetColumnName2 through GetColumnName9 have the same body and
    /// exist only as separate methods.
    /// </summary>
    private static string GetColumnName(DataColumn j)
    {
        return j.ColumnName;
    }

    /// <summary>
    /// Returns true when the third character is '_' but the name is not a "PD_", "PDHelio_" or
    /// "Pa_" column. For example, "Ev_Date" gives true, "PD_Sun" gives false and "Name" gives false
    /// ('m' at index 2). "PD_" and "Pa_" also carry '_' at index 2, which is why they are excluded
    /// by name. Indexing [2] requires at least three characters; a shorter name throws
    /// IndexOutOfRangeException before the prefix tests run.
    /// </summary>
    private static bool IsPrefixedChartColumn(DataColumn j)
    {
        if (j.ColumnName[2] != '_' || j.ColumnName.StartsWith("PD_") || (j.ColumnName.StartsWith("PDHelio_") || j.ColumnName.StartsWith("Pa_")))
            return false;
        return true;
    }

    private static string StripColumnPrefix(DataColumn j)
    {
        // Returns everything after the first '_': "Ev_Date" becomes "Date" and "Ev_A_B" becomes
        // "A_B". With no '_', IndexOf returns -1, so the +1 makes the start index 0 and the whole
        // name comes back.
        return j.ColumnName.Substring(j.ColumnName.IndexOf('_') + 1);
    }

    private static string GetColumnName2(DataColumn j)
    {
        return j.ColumnName;
    }

    /// <summary>
    /// Runs the same test as IsPrefixedChartColumn, including the three-character requirement. The
    /// two are separate methods, so editing one leaves the other unchanged.
    /// </summary>
    private static bool IsPrefixedChartColumn2(DataColumn j)
    {
        if (j.ColumnName[2] != '_' || j.ColumnName.StartsWith("PD_") || (j.ColumnName.StartsWith("PDHelio_") || j.ColumnName.StartsWith("Pa_")))
            return false;
        return true;
    }

    private static string StripColumnPrefix2(DataColumn j)
    {
        // Behaves like StripColumnPrefix: the text after the first '_', or the whole name if there
        // is none.
        return j.ColumnName.Substring(j.ColumnName.IndexOf('_') + 1);
    }

    private static string GetColumnName3(DataColumn j)
    {
        return j.ColumnName;
    }

    /// <summary>
    /// Returns true unless the name starts with "Ev_", "PD_", "PDHelio_" or "Pa_". It never indexes
    /// into the name, so unlike the prefixed-column tests it accepts names of any length, including
    /// an empty one. For example, "Name" gives true and "Pa_Moon" gives false.
    /// </summary>
    private static bool IsPlainColumn(DataColumn j)
    {
        if (j.ColumnName.StartsWith("Ev_") || j.ColumnName.StartsWith("PD_") || (j.ColumnName.StartsWith("PDHelio_") || j.ColumnName.StartsWith("Pa_")))
            return false;
        return true;
    }

    private static string GetColumnName4(DataColumn j)
    {
        return j.ColumnName;
    }

    /// <summary>
    /// Matches names that end in "Pair", such as "SunMoonPair". A name that only contains "Pair"
    /// earlier, like "PairCount", does not match.
    /// </summary>
    private static bool IsPairColumn(DataColumn j)
    {
        return j.ColumnName.EndsWith("Pair");
    }

    private static string GetColumnName5(DataColumn j)
    {
        return j.ColumnName;
    }

    private static string GetColumnName6(DataColumn j)
    {
        return j.ColumnName;
    }

    private static string GetColumnName7(DataColumn j)
    {
        return j.ColumnName;
    }

    private static string GetColumnName8(DataColumn j)
    {
        return j.ColumnName;
    }

    /// <summary>
    /// Checks only the third character of a raw name string, so "Ev_Date" and "PD_Sun" both pass.
    /// Strings shorter than three characters throw IndexOutOfRangeException.
    /// </summary>
    private static bool HasPrefixMarker(string j)
    {
        return j[2] == '_';
    }

    /// <summary>
    /// A "PDHelio_" name passes this check because it does not start with "PD_".
    /// </summary>
    private static bool IsNotPdName(string j)
    {
        return !j.StartsWith("PD_");
    }

    private static bool IsNotEventName(string j)
    {
        return !j.StartsWith("Ev_");
    }

    /// <summary>
    /// Applies the same index-2 test as HasPrefixMarker, with the same three-character requirement.
    /// </summary>
    private static bool HasPrefixMarker2(string j)
    {
        return j[2] == '_';
    }

    private static bool IsNotPdName2(string j)
    {
        return !j.StartsWith("PD_");
    }

    private static bool IsNotPaName(string j)
    {
        return !j.StartsWith("Pa_");
    }

    private static string GetColumnName9(DataColumn j)
    {
        return j.ColumnName;
    }

    /// <summary>
    /// Multiplying by 3/10 counts whole spans of 10/3 degrees (3°20'). For j = 45: 45 × 3 / 10 =
    /// 13.5, which floors to 13. That value goes to CalculationHelpers.FloorRemainder with divisor
    /// 4. Convert.ToByte rounds the result and throws OverflowException outside 0–255.
    /// </summary>
    private static byte PadaIndex(double j)
    {
        return Convert.ToByte(CalculationHelpers.FloorRemainder(Math.Floor(j * 3.0 / 10.0), 4.0));
    }

    /// <summary>
    /// Counts the same 10/3-degree spans as PadaIndex but reduces them with divisor 108. 108 spans
    /// make up 360 degrees (360 × 3 / 10 = 108), so this divisor matches one full circle.
    /// </summary>
    private static byte PadaIndex108(double j)
    {
        return Convert.ToByte(CalculationHelpers.FloorRemainder(Math.Floor(j * 3.0 / 10.0), 108.0));
    }

    /// <summary>
    /// The int argument is ignored, which lets the method serve as a Select projection over an
    /// index range. Every call returns a separate zeroed array, so rows built this way never share
    /// storage. The other CreateInts and CreateFloats factories follow the same pattern with the
    /// lengths they name.
    /// </summary>
    private static int[] CreateInts10A(int j)
    {
        return new int[10];
    }

    private static int[] CreateInts10B(int j)
    {
        return new int[10];
    }

    /// <summary>
    /// Numbers 30-degree sectors from 1. For example, 0 to 29.99 gives 1, 45 gives 2 and 359.9
    /// gives 12, so inputs are expected in [0, 360). Exactly 360 gives 13. A value from -30 up to
    /// just below 0 gives 0, and anything below -30 floors to a negative number, which makes
    /// Convert.ToByte throw OverflowException.
    /// </summary>
    private static byte SignOfDegree(double j)
    {
        return Convert.ToByte(Math.Floor(j / 30.0) + 1.0);
    }

    /// <summary>
    /// Numbers sectors of 40/3 degrees (13°20') from 1, giving 27 sectors over [0, 360). For
    /// example, 0 gives 1, 20 gives 2 (60 / 40 = 1.5, floored to 1, plus 1) and 359.9 gives 27.
    /// Exactly 360 gives 28.
    /// </summary>
    private static byte NakshatraOfDegree(double j)
    {
        return Convert.ToByte(Math.Floor(j * 3.0 / 40.0) + 1.0);
    }

    // ChartDataBuilder.StrengthsAndPositions hands these to Select under the names below (one delegate per use).
    private static byte DegreeToRasi(double j) => SignOfDegree(j);

    private static byte DegreeToRasiCache(double j) => SignOfDegree(j);

    private static byte DegreeToNakshatra(double j) => NakshatraOfDegree(j);

    private static byte DegreeToNakshatraCache(double j) => NakshatraOfDegree(j);

    /// <summary>
    /// Subtracts one from a positive byte but leaves 0 as 0 rather than wrapping it to 255. For
    /// example, 5 becomes 4, 1 becomes 0 and 0 stays 0.
    /// </summary>
    private static byte DecrementIfPositive(byte j)
    {
        if ((int) j <= 0)
            return j;
        byte num = (byte) ((int) j - 1);
        return num;
    }

    private static int[] CreateInts10C(int[] j)
    {
        return new int[10];
    }

    private static int[][] CreateTenRows(int[][] j)
    {
        // The delegate is built once and kept in tenIntRowFactory, and the argument is not used. Select calls
        // it once per index, so each of the ten rows is its own zeroed array and a write to one
        // row never shows in another.
        if (tenIntRowFactory == null)
            tenIntRowFactory = new Func<int, int[]>(CreateInts10D);
        return Enumerable.Range(0, 10).Select<int, int[]>(tenIntRowFactory).ToArray<int[]>();
    }

    private static int[] CreateInts10D(int j)
    {
        return new int[10];
    }

    /// <summary>
    /// These factories also ignore their argument and return a new zeroed int array of 2, 3, 4, 5
    /// or 6 elements, matching the digit in each name.
    /// </summary>
    private static int[] CreateInts2A(int j)
    {
        return new int[2];
    }

    private static int[] CreateInts4A(int j)
    {
        return new int[4];
    }

    private static int[] CreateInts5A(int j)
    {
        return new int[5];
    }

    private static int[] CreateInts4B(int j)
    {
        return new int[4];
    }

    private static int[] CreateInts6A(int j)
    {
        return new int[6];
    }

    private static int[] CreateInts3A(int j)
    {
        return new int[3];
    }

    private static int[] CreateInts3B(int j)
    {
        return new int[3];
    }

    private static int[] CreateInts2B(int j)
    {
        return new int[2];
    }

    private static int[] CreateInts6B(int j)
    {
        return new int[6];
    }

    private static int[] CreateInts6C(int j)
    {
        return new int[6];
    }

    private static int[] CreateInts6D(int j)
    {
        return new int[6];
    }

    private static int[] CreateInts6E(int j)
    {
        return new int[6];
    }

    private static int[] CreateInts6F(int j)
    {
        return new int[6];
    }

    private static int[] CreateInts6G(int j)
    {
        return new int[6];
    }

    private static int[] CreateInts6H(int j)
    {
        return new int[6];
    }

    private static int[] CreateInts6I(int j)
    {
        return new int[6];
    }

    private static float[] CreateFloats9(int j)
    {
        return new float[9];
    }

    private static float[] CreateFloats2(int j)
    {
        return new float[2];
    }

    /// <summary>
    /// Identity projections: each returns its argument unchanged.
    /// </summary>
    private static float SameFloat(float j)
    {
        return j;
    }

    private static double SameDouble(double j)
    {
        return j;
    }

    /// <summary>
    /// Adds one through Convert.ToByte, so 255 + 1 throws OverflowException instead of wrapping.
    /// NextByte2 behaves the same way.
    /// </summary>
    private static byte NextByte(byte j)
    {
        return Convert.ToByte((int) j + 1);
    }

    private static byte NextByte2(byte j)
    {
        return Convert.ToByte((int) j + 1);
    }

    /// <summary>
    /// Converting a byte to a byte returns the same value, so this is an identity projection, as is
    /// ToByteValue2.
    /// </summary>
    private static byte ToByteValue(byte j)
    {
        return Convert.ToByte(j);
    }

    private static byte ToByteValue2(byte j)
    {
        return Convert.ToByte(j);
    }

    /// <summary>
    /// IsZero and IsOne compare the byte's integer value with 0 and 1 exactly.
    /// </summary>
    private static bool IsZero(byte j)
    {
        return (int) j == 0;
    }

    private static bool IsOne(byte j)
    {
        return (int) j == 1;
    }

    /// <summary>
    /// Unlike NextByte, this uses a plain cast, so in the default unchecked context 255 becomes 0
    /// instead of throwing.
    /// </summary>
    private static byte IncrementByte(byte j)
    {
        return (byte) ((int) j + 1);
    }

    /// <summary>
    /// Creates a new counter for each call and stores the row index in it, so no counter state
    /// carries over between rows. The counter's CountSubGroupHits is then run through
    /// ArrayHelpers.ForEachWithIndex over b. A null b skips the walk, and nothing is counted for
    /// that row.
    /// </summary>
    private static void CountSubGroupHitsForRow(int[] b, int a)
    {
        PlanetSubGroupCounter counter = new PlanetSubGroupCounter();
        counter.RowIndex = a;
        if (b != null)
            ArrayHelpers.ForEachWithIndex<int>(b, new Action<int, int>(counter.CountSubGroupHits));
    }

    /// <summary>
    /// Follows the same per-row pattern with SubGroupValueCounter.Row and CountSubGroupValue; a
    /// null b counts nothing.
    /// </summary>
    private static void CountSubGroupValueForRow(int[] b, int a)
    {
        SubGroupValueCounter counter = new SubGroupValueCounter();
        counter.Row = a;
        if (b != null)
            ArrayHelpers.ForEachWithIndex<int>(b, new Action<int, int>(counter.CountSubGroupValue));
    }

    /// <summary>
    /// Follows the same per-row pattern with SubGroupPlanetCounter and CountPlanetMatches; a null b
    /// counts nothing.
    /// </summary>
    private static void CountPlanetMatchesForRow(int[] b, int a)
    {
        SubGroupPlanetCounter counter = new SubGroupPlanetCounter();
        counter.RowIndex = a;
        if (b != null)
            ArrayHelpers.ForEachWithIndex<int>(b, new Action<int, int>(counter.CountPlanetMatches));
    }

    /// <summary>
    /// Adds one sign hit for row a to layer 0 of SignTallies. The first index is the subgroup
    /// number minus 1, the third is the category RecordDasaLords[a][0], and the fourth is the sign
    /// b minus 1. Each hit is written twice: once under the category and once under category slot
    /// 0. (int) truncates b, so 5.0 lands at index 4. There is no zero guard, unlike the house and
    /// nakshatra tallies, so b below 1 gives a negative index and throws. A DBNull SubGroupNo makes
    /// Convert.ToInt32 throw InvalidCastException.
    /// </summary>
    private static void TallySignFirst(double b, int a)
    {
        for (int index = 0; index < GlobalState.ReportCache.SubGroupNumbers.Count; ++index)
        {
            // This branch counts the row under its own subgroup. Example: SubGroupNumbers = [1,
            // 3], SubGroupNames[1] = "All", the row has SubGroupNo 1, category 4 and b = 5.0. At
            // index 0 the numbers match, so SignTallies[0][0][4][4] and SignTallies[0][0][0][4]
            // each gain 1.
            if (Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]))
            {
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][(int) GlobalState.ReportCache.RecordDasaLords[a][0]][(int) b - 1] += 1.0;
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][0][(int) b - 1] += 1.0;
            }
            // This branch also counts the row under the subgroup named "All", provided the row's
            // own subgroup number is listed. In the example, index 1 is "All" and 1 is in the
            // list, so SignTallies[2][0][4][4] and SignTallies[2][0][0][4] also gain 1. A row
            // whose SubGroupNo is not listed is counted nowhere.
            if (GlobalState.ReportCache.SubGroupNames[index].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains((object) Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"])))
            {
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][(int) GlobalState.ReportCache.RecordDasaLords[a][0]][(int) b - 1] += 1.0;
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][0][(int) b - 1] += 1.0;
            }
        }
    }

    private static void TallySignSecond(double b, int a)
    {
        // This follows TallySignFirst but writes layer 1, with the category taken from
        // RecordDasaLords[a][1].
        for (int index = 0; index < GlobalState.ReportCache.SubGroupNumbers.Count; ++index)
        {
            if (Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]))
            {
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][(int) GlobalState.ReportCache.RecordDasaLords[a][1]][(int) b - 1] += 1.0;
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][0][(int) b - 1] += 1.0;
            }
            if (GlobalState.ReportCache.SubGroupNames[index].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains((object) Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"])))
            {
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][(int) GlobalState.ReportCache.RecordDasaLords[a][1]][(int) b - 1] += 1.0;
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][0][(int) b - 1] += 1.0;
            }
        }
    }

    private static void TallySignThird(double b, int a)
    {
        // This follows TallySignFirst but writes layer 2, with the category taken from
        // RecordDasaLords[a][2].
        for (int index = 0; index < GlobalState.ReportCache.SubGroupNumbers.Count; ++index)
        {
            if (Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]))
            {
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][(int) GlobalState.ReportCache.RecordDasaLords[a][2]][(int) b - 1] += 1.0;
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][0][(int) b - 1] += 1.0;
            }
            if (GlobalState.ReportCache.SubGroupNames[index].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains((object) Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"])))
            {
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][(int) GlobalState.ReportCache.RecordDasaLords[a][2]][(int) b - 1] += 1.0;
                GlobalState.ReportCache.SignTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][0][(int) b - 1] += 1.0;
            }
        }
    }

    /// <summary>
    /// The array passed in is not read. The values come from RowValuesFirst[a], which must already
    /// exist and not be null, because this routine has no null check.
    /// </summary>
    private static void CountZeroSignSubGroupsForRow(int[] b, int a)
    {
        SubGroupZeroSignCounter counter = new SubGroupZeroSignCounter();
        counter.RowIndex = a;
        ArrayHelpers.ForEachWithIndex<int>(GlobalState.ReportCache.RowValuesFirst[counter.RowIndex], new Action<int, int>(counter.CountZeroSignSubGroups));
    }

    /// <summary>
    /// The values come from RowValuesSecond[a] rather than b, and there is likewise no null check.
    /// </summary>
    private static void CountSubGroupBinsForRow(int[] b, int a)
    {
        SubGroupBinCounter counter = new SubGroupBinCounter();
        counter.Row = a;
        ArrayHelpers.ForEachWithIndex<int>(GlobalState.ReportCache.RowValuesSecond[counter.Row], new Action<int, int>(counter.CountSubGroupBin));
    }

    /// <summary>
    /// The values come from RowValuesThird[a] rather than b, and there is likewise no null check.
    /// </summary>
    private static void CountBlockSubGroupsForRow(int[] b, int a)
    {
        SubGroupBlockCounter counter = new SubGroupBlockCounter();
        counter.RowIndex = a;
        ArrayHelpers.ForEachWithIndex<int>(GlobalState.ReportCache.RowValuesThird[counter.RowIndex], new Action<int, int>(counter.CountBlockSubGroups));
    }

    /// <summary>
    /// Follows the same two-branch scheme as TallySignFirst, writing into HouseTallies layer 0 and
    /// keyed by RecordDasaLords[a][0]. The house number b is 1-based, so house 7 increments index
    /// 6.
    /// </summary>
    private static void TallyHouseFirst(int b, int a)
    {
        // A house of 0 means there is nothing to count. Returning here also avoids the index -1
        // that b - 1 would otherwise produce.
        if (b == 0)
            return;
        for (int index = 0; index < GlobalState.ReportCache.SubGroupNumbers.Count; ++index)
        {
            if (Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]))
            {
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][(int) GlobalState.ReportCache.RecordDasaLords[a][0]][b - 1] += 1.0;
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][0][b - 1] += 1.0;
            }
            if (GlobalState.ReportCache.SubGroupNames[index].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains((object) Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"])))
            {
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][(int) GlobalState.ReportCache.RecordDasaLords[a][0]][b - 1] += 1.0;
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][0][b - 1] += 1.0;
            }
        }
    }

    private static void TallyHouseSecond(int b, int a)
    {
        // House 0 is skipped, and the tally goes to layer 1, keyed by RecordDasaLords[a][1].
        if (b == 0)
            return;
        for (int index = 0; index < GlobalState.ReportCache.SubGroupNumbers.Count; ++index)
        {
            if (Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]))
            {
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][(int) GlobalState.ReportCache.RecordDasaLords[a][1]][b - 1] += 1.0;
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][0][b - 1] += 1.0;
            }
            if (GlobalState.ReportCache.SubGroupNames[index].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains((object) Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"])))
            {
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][(int) GlobalState.ReportCache.RecordDasaLords[a][1]][b - 1] += 1.0;
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][0][b - 1] += 1.0;
            }
        }
    }

    private static void TallyHouseThird(int b, int a)
    {
        // House 0 is skipped, and the tally goes to layer 2, keyed by RecordDasaLords[a][2].
        if (b == 0)
            return;
        for (int index = 0; index < GlobalState.ReportCache.SubGroupNumbers.Count; ++index)
        {
            if (Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]))
            {
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][(int) GlobalState.ReportCache.RecordDasaLords[a][2]][b - 1] += 1.0;
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][0][b - 1] += 1.0;
            }
            if (GlobalState.ReportCache.SubGroupNames[index].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains((object) Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"])))
            {
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][(int) GlobalState.ReportCache.RecordDasaLords[a][2]][b - 1] += 1.0;
                GlobalState.ReportCache.HouseTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][0][b - 1] += 1.0;
            }
        }
    }

    /// <summary>
    /// Follows the same scheme for NakshatraTallies layer 0. b is 1-based, as NakshatraOfDegree
    /// produces, so nakshatra 27 writes to index 26. A value of 0 returns before any write.
    /// </summary>
    private static void TallyNakshatraFirst(int b, int a)
    {
        if (b == 0)
            return;
        for (int index = 0; index < GlobalState.ReportCache.SubGroupNumbers.Count; ++index)
        {
            if (Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]))
            {
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][(int) GlobalState.ReportCache.RecordDasaLords[a][0]][b - 1] += 1.0;
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][0][b - 1] += 1.0;
            }
            if (GlobalState.ReportCache.SubGroupNames[index].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains((object) Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"])))
            {
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][(int) GlobalState.ReportCache.RecordDasaLords[a][0]][b - 1] += 1.0;
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][0][0][b - 1] += 1.0;
            }
        }
    }

    private static void TallyNakshatraSecond(int b, int a)
    {
        // Nakshatra 0 is skipped, and the tally goes to layer 1, keyed by RecordDasaLords[a][1].
        if (b == 0)
            return;
        for (int index = 0; index < GlobalState.ReportCache.SubGroupNumbers.Count; ++index)
        {
            if (Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]))
            {
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][(int) GlobalState.ReportCache.RecordDasaLords[a][1]][b - 1] += 1.0;
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][0][b - 1] += 1.0;
            }
            if (GlobalState.ReportCache.SubGroupNames[index].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains((object) Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"])))
            {
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][(int) GlobalState.ReportCache.RecordDasaLords[a][1]][b - 1] += 1.0;
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][1][0][b - 1] += 1.0;
            }
        }
    }

    private static void TallyNakshatraThird(int b, int a)
    {
        // Nakshatra 0 is skipped, and the tally goes to layer 2, keyed by RecordDasaLords[a][2].
        if (b == 0)
            return;
        for (int index = 0; index < GlobalState.ReportCache.SubGroupNumbers.Count; ++index)
        {
            if (Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]))
            {
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][(int) GlobalState.ReportCache.RecordDasaLords[a][2]][b - 1] += 1.0;
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][0][b - 1] += 1.0;
            }
            if (GlobalState.ReportCache.SubGroupNames[index].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains((object) Convert.ToInt32(GlobalState.ReportCache.ChartTable.Rows[a]["SubGroupNo"])))
            {
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][(int) GlobalState.ReportCache.RecordDasaLords[a][2]][b - 1] += 1.0;
                GlobalState.ReportCache.NakshatraTallies[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[index]) - 1][2][0][b - 1] += 1.0;
            }
        }
    }

    private static double ParseDouble(string j)
    {
        return Convert.ToDouble(j);
    }

    private static double ParseDouble2(string j)
    {
        return Convert.ToDouble(j);
    }

    private static double ParseDouble3(string j)
    {
        return Convert.ToDouble(j);
    }

    private static double ParseDouble4(string j)
    {
        return Convert.ToDouble(j);
    }

    private static double ParseDouble5(string j)
    {
        return Convert.ToDouble(j);
    }

    private static double ParseDouble6(string j)
    {
        return Convert.ToDouble(j);
    }

    private static double ParseDouble7(string j)
    {
        return Convert.ToDouble(j);
    }

    /// <summary>
    /// Each double factory ignores its argument and returns a new zeroed array of the fixed length
    /// in its name, so arrays built through Select share no storage.
    /// </summary>
    private static double[] CreateDoubles12A(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles12B(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles27A(int j)
    {
        return new double[27];
    }

    private static double[] CreateDoubles12C(int j)
    {
        return new double[12];
    }

    private static double IntToDouble(int j)
    {
        return (double) j;
    }

    /// <summary>
    /// Copies at most the first twelve elements into a new array. A shorter input gives a shorter
    /// result rather than being padded.
    /// </summary>
    private static double[] TakeFirstTwelve(double[] j)
    {
        return ((IEnumerable<double>) j).Take<double>(12).ToArray<double>();
    }

    private static double[] CreateDoubles12D(int j)
    {
        return new double[12];
    }

    private static double IntToDouble2(int j)
    {
        return (double) j;
    }

    private static double[] CreateDoubles12E(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles12F(int j)
    {
        return new double[12];
    }

    private static double[] CreatePlanetDoublesA(int j)
    {
        // The length is read from SubGroupNumbers at each call, so arrays built before and after
        // SubGroupNumbers changes can differ in size.
        return new double[GlobalState.ReportCache.SubGroupNumbers.Count];
    }

    /// <summary>
    /// Skip(1) drops element 0 of FirstSeries[j], and the remainder is copied into a new array.
    /// Changing the result does not alter FirstSeries.
    /// </summary>
    private static double[] SkipFirstOfFirstSeries(int j)
    {
        return ArrayHelpers.AsSequence<double>(((IEnumerable<double>) GlobalState.ReportCache.FirstSeries[j]).Skip<double>(1)).ToArray<double>();
    }

    private static double[] CreatePlanetDoublesB(int j)
    {
        return new double[GlobalState.ReportCache.SubGroupNumbers.Count];
    }

    private static double[] CreatePlanetDoublesC(int j)
    {
        return new double[GlobalState.ReportCache.SubGroupNumbers.Count];
    }

    /// <summary>
    /// Drops element 0 of SecondSeries[j] in the same way.
    /// </summary>
    private static double[] SkipFirstOfSecondSeries(int j)
    {
        return ArrayHelpers.AsSequence<double>(((IEnumerable<double>) GlobalState.ReportCache.SecondSeries[j]).Skip<double>(1)).ToArray<double>();
    }

    private static double[] CreatePlanetDoublesD(int j)
    {
        return new double[GlobalState.ReportCache.SubGroupNumbers.Count];
    }

    private static double[] CreatePlanetDoublesE(int j)
    {
        return new double[GlobalState.ReportCache.SubGroupNumbers.Count];
    }

    /// <summary>
    /// Drops element 0 of ThirdSeries[j] in the same way.
    /// </summary>
    private static double[] SkipFirstOfThirdSeries(int j)
    {
        return ArrayHelpers.AsSequence<double>(((IEnumerable<double>) GlobalState.ReportCache.ThirdSeries[j]).Skip<double>(1)).ToArray<double>();
    }

    private static double[] CreatePlanetDoublesF(int j)
    {
        return new double[GlobalState.ReportCache.SubGroupNumbers.Count];
    }

    /// <summary>
    /// From here to the end, each factory returns a new zeroed double array of the length in its
    /// name, or of SubGroupNumbers.Count for CreatePlanetDoublesG. The argument is never read.
    /// </summary>
    private static double[] CreateDoubles12G(int j)
    {
        return new double[12];
    }

    private static double[] CreatePlanetDoublesG(int j)
    {
        return new double[GlobalState.ReportCache.SubGroupNumbers.Count];
    }

    private static double[] CreateDoubles12H(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles12I(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles12J(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles12K(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles12L(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles12M(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles7A(int j)
    {
        return new double[7];
    }

    private static double[] CreateDoubles7B(int j)
    {
        return new double[7];
    }

    private static double[] CreateDoubles27B(int j)
    {
        return new double[27];
    }

    private static double[] CreateDoubles27C(int j)
    {
        return new double[27];
    }

    private static double[] CreateDoubles9A(int j)
    {
        return new double[9];
    }

    private static double[] CreateDoubles9B(int j)
    {
        return new double[9];
    }

    private static double[] CreateDoubles4A(int j)
    {
        return new double[4];
    }

    private static double[] CreateDoubles5A(int j)
    {
        return new double[5];
    }

    private static double[] CreateDoubles9C(int j)
    {
        return new double[9];
    }

    private static double[] CreateDoubles14A(int j)
    {
        return new double[14];
    }

    private static double[] CreateDoubles7C(int j)
    {
        return new double[7];
    }

    private static double[] CreateDoubles3A(int j)
    {
        return new double[3];
    }

    private static double[] CreateDoubles12N(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles3B(int j)
    {
        return new double[3];
    }

    private static double[] CreateDoubles12O(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles12P(int j)
    {
        return new double[12];
    }

    private static double[] CreateDoubles27D(int j)
    {
        return new double[27];
    }

    private static double[] CreateDoubles36A(int j)
    {
        return new double[36];
    }
}

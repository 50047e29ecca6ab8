/*
 * Prepares chart data from database rows: it loads rule rows by name and number, supplies fixed
 * model names and per-mode label lists, counts rows into yearly age buckets per group, and turns
 * count arrays into smoothed percentages. CountAgeDistribution fills a 100-by-3 array of counts
 * indexed by age and group. The two smoothing methods take such counts with a total and a window
 * half-width and return percentages of that total. The label lists read the class's rasiNames and
 * RuleLabels, and the rule query takes its table name from the sql field.
 */
using System;
using System.Collections;
using System.Linq;
using System.Data;
using DallaRa;

public sealed partial class ChartDataBuilder
{
    public DataTable LoadRuleTable(string Sqls, int RNo, string gType)
    {
        // The table name comes from the sql field, not from Sqls. Single quotes in the rule name
        // are doubled so it stays one string literal, a null name becomes an empty string, and RNo
        // is appended as a number.
        string sqlS = "Select * from [" + sql + "] where RuleName='" + (Sqls ?? "").Replace("'", "''") + "' and RuleNo=" + RNo;
        DataTable sqlTab1 = DBModule.GetDataTable(sqlS, gType, false);
        return sqlTab1;
    }

    /// <summary>
    /// A new list is built on every call, so a caller may change it without affecting later calls.
    /// </summary>
    public ArrayList GetModelNames()
    {
        ArrayList list = new ArrayList();
        list.Add("Rasi");
        list.Add("Nx-27");
        list.Add("Nx-36");
        list.Add("D-2");
        list.Add("D-3");
        return list;
    }

    /// <summary>
    /// Any i outside 0 to 4 returns an empty list. Modes 3 and 4 add rasiNames[0] first, then pass
    /// each name with its index to AddPairs or AddTriples.
    /// </summary>
    public ArrayList GetListForMode(int i)
    {
        EntryList entryList = new EntryList();
        entryList.Entries = new ArrayList();
        if (i == 0)
        {
            entryList.Entries.AddRange(rasiNames.Select(PassText).ToList());
        }
        else if (i == 1)
        {
            entryList.Entries.AddRange(RuleLabels.Select(PassTextAlt).ToList());
        }
        else if (i == 2)
        {
            string[] a = CalculationHelpers.BuildSignPairs();
            ArrayHelpers.ForEachWithIndex(a, entryList.AddEntry);
        }
        else if (i == 3)
        {
            entryList.Entries.Add(rasiNames[0]);
            ArrayHelpers.ForEachWithIndex(rasiNames, entryList.AddPairs);
        }
        else if (i == 4)
        {
            entryList.Entries.Add(rasiNames[0]);
            ArrayHelpers.ForEachWithIndex(rasiNames, entryList.AddTriples);
        }
        return entryList.Entries;
    }
    public float[][] CountAgeDistribution(DataTable dswork, string field, bool combineSubGroup)
    {
        // The array is created before the try so the catch can return whatever counts were made
        // before an exception.
        float[][] freqEvents = Enumerable.Range(0, 100).Select(i => new float[3]).ToArray();
        try
        {
            string sebGroup; int igroup; DateTime dobe;
            string[] dobeStr;
            DallaRa.DtType dobeTyp = new DallaRa.DtType();
            DallaRa.DtType nowDt = new DallaRa.DtType();

            int age;
            string todayStr = DateTime.Now.ToString("dd/MM/yyyy");
            for (int row = 0; row < dswork.Rows.Count; row++)
            {
                // SubDirDetail is comma-separated: element 0 holds the group number and element 1
                // the date of birth.
                dobeStr = dswork.Rows[row]["SubDirDetail"].ToString().Split(",".ToCharArray());
                dobeTyp.StrToDtType(dobeStr[1]);
                dobe = new DateTime(dobeTyp.Year, dobeTyp.Month, dobeTyp.Day);
                // With combineSubGroup the group comes from SubGroupNo and is treated as 1-based,
                // otherwise from the first field as 0-based. Convert.ToByte throws below 0 or
                // above 255, which ends counting through the catch.
                if (combineSubGroup)
                    igroup = Convert.ToByte(dswork.Rows[row]["SubGroupNo"]);
                else
                    igroup = Convert.ToByte(dobeStr[0]);
                // An empty field measures age at today's date; otherwise the reference date is
                // read from that column of the row.
                if (field != "")
                {
                    nowDt.StrToDtType(dswork.Rows[row][field].ToString());
                }
                else
                {
                    nowDt.StrToDtType(todayStr);
                }

                // A reference date with any zero part is replaced by the date of birth, so that
                // row counts at age 0.
                if (nowDt.Year == 0 || nowDt.Month == 0 || nowDt.Day == 0)
                {

                    DateTime n = new DateTime(dobeTyp.Year, dobeTyp.Month, dobeTyp.Day);
                    nowDt.Year = n.Year;
                    nowDt.Month = n.Month;
                    nowDt.Day = n.Day;
                }
                DateTime now = new DateTime(nowDt.Year, nowDt.Month, nowDt.Day);
                // Whole days are divided by 365 and floored: 3650 days gives 10, and 36500 or more
                // lands in row 99 below.
                age = (int)Math.Floor(now.Subtract(dobe).Days / 365.0);
                if (combineSubGroup)
                {
                    // Rows with SubGroupNo 0 are skipped, and group 1 goes to column 0.
                    if (igroup > 0)
                    {
                        // Ages of 100 or more go to row 99, and negative ages (reference before
                        // birth) go to row 0.
                        if (age >= 100)
                        {
                            freqEvents[99][igroup - 1]++;
                        }
                        else if (age < 0)
                        {
                            freqEvents[0][igroup - 1]++;
                        }
                        else
                        {
                            freqEvents[age][igroup - 1]++;
                        }
                    }
                }
                else
                {
                    // Here igroup indexes the columns directly, so a group of 3 or more is out of
                    // range and throws, returning only the counts made so far.
                    if (age >= 100)
                    {
                        freqEvents[99][igroup]++;
                    }
                    else if (age < 0)
                    {
                        freqEvents[0][igroup]++;
                    }
                    else
                    {
                        freqEvents[age][igroup]++;
                    }
                }
            }
            return freqEvents;
        }
        catch (Exception)
        {
            // Nothing is rethrown, so a caller cannot tell partial counts from complete ones.
            return freqEvents;
        }
    }
    /// <summary>
    /// Centered moving average over 2k+1 slots, scaled to a percentage of total. Slots outside the
    /// array count as zero, but the divisor stays 2k+1, which lowers the edges. For data {2,4,6},
    /// k=1 and total 10, index 0 gives 6/3*100/10 = 20 and index 1 gives 12/3*100/10 = 40. With k=0
    /// the result is plain percentages.
    /// </summary>
    public float[] SmoothPercentages(float[] data, int total, int k)
    {
        float[] newArr = new float[data.Length];
        int range = k;
        float sum = 0;
        for (int i = 0; i < data.Length; i++)
        {
            sum = 0;
            for (int j = i - range; j <= i + range; j++)
            {
                if (j >= 0 && j < data.Length)
                {
                    sum += data[j];
                }
            }
            // The division is on a float, so a zero total yields Infinity or NaN rather than an
            // exception.
            newArr[i] = ((float)sum / (2 * range + 1)) * 100 / total;
        }
        return newArr;
    }
    /// <summary>
    /// Uses the same averaging as SmoothPercentages, applied separately to columns 0 and 1 of each
    /// row. Any later columns are ignored, and each input row needs at least two entries.
    /// </summary>
    public float[][] SmoothPairedPercentages(float[][] data, int total, int k)
    {
        float[][] newArr = Enumerable.Range(0, data.Length).Select(i => new float[2]).ToArray();
        int range = k;
        float sum = 0;
        for (int i = 0; i < data.Length; i++)
        {
            for (int z = 0; z < 2; z++)
            {
                sum = 0;
                for (int j = i - range; j <= i + range; j++)
                {
                    if (j >= 0 && j < data.Length)
                    {
                        sum += data[j][z];
                    }
                }
                newArr[i][z] = ((float)sum / (2 * range + 1)) * 100 / total;
            }
        }
        return newArr;
    }
}

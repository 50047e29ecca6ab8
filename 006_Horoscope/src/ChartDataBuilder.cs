using System;
using System.Collections;
using System.Linq;
using System.Data;
using System.IO;
using DallaRa;

public sealed partial class ChartDataBuilder
{
    private string sql;
    private string[] RuleLabels;
    private string[] rasiNames;
    // Fields that the pieces use and that no piece declares.
    internal System.Func<double, byte> degreeToNakshatraCacheFunc;
    internal System.Func<double, byte> degreeToNakshatraFunc;
    internal System.Func<double, byte> degreeToRasiCacheFunc;
    internal System.Func<double, byte> degreeToRasiFunc;
    internal System.Func<int, int[]> houseRangeFunc;
    internal System.Func<int, int[]> planetRangeFunc;
    internal System.Func<int, int[]> rangeSelector;
    internal System.Func<byte, byte> signToSignFunc;
    internal System.Func<int, int[]> srt;

    public ArrayList ListDatabaseFiles()
    {
        var xDir = GlobalFunction.SetDBPath + "/Data";
        string[] xfilenames = Directory.GetFiles(xDir, "*.db");
        ArrayList filelist = new ArrayList();
        foreach (var item in xfilenames)
        {
            // Splitting on the backslash assumes Windows separators in the path that GetFiles
            // returns.
            string[] xff1 = item.Split('\\');
            // Keeps only the file name before its first dot and prefixes it with two backslashes,
            // so "chart.v2.db" becomes "\\chart".
            filelist.Add("\\\\" + xff1[xff1.Length - 1].Split('.')[0]);
        }
        filelist.Sort();
        return filelist;
    }
    /// <summary>
    /// 圖片名稱
    /// </summary>
    /// <param name="fPath">全域變數 DB全名</param>
    public void LoadColumnNames(string fPath)
    {
        ColumnClearer columnClearer = new ColumnClearer();
        columnClearer.DbName = fPath;
        DataTable xxDT = new DataTable();
        columnClearer.Query = "Select * from LeoPalmData";
        xxDT = DBModule.GetDataTable(columnClearer.Query, @"Data\" + columnClearer.DbName, false);
        // Bookkeeping columns are left out so that only data columns are handed to ClearColumn.
        var ff2 = from f in xxDT.Columns.Cast<DataColumn>()
                  where (f.ColumnName != "fsITEM")
                    && (f.ColumnName != "DirNo")
                    && (f.ColumnName != "SubDirName")
                    && (f.ColumnName != "SubDirDone")
                    && (f.ColumnName != "Pdf")
                  select f.ColumnName;
        // Materialized once so the query over the columns is not enumerated again.
        var ff3 = ff2.ToList();
        ArrayHelpers.ForEach(ff3, new Action<string, int>(columnClearer.ClearColumn));
    }

    /// <summary>
    /// 圖片名稱
    /// </summary>
    /// <param name="subPath">選取第n個</param>
    /// <param name="fPath">全域變數 DB全名</param>
    public ArrayList GetSubDirectories(int subPath, string fPath)
    {
        ArrayList ReturnValue = new ArrayList();
        string xSql = "Select SubDirName from LeoPalmData" + " where DirNo=" + subPath + " order by SubDirName";
        DataTable xxDT = DBModule.GetDataTable(xSql, @"Data\" + fPath, false);
        for (int xi1 = 0; xi1 < xxDT.Rows.Count; xi1++)
        {
            // Only entries that begin with a backslash are kept; rows in other formats are
            // dropped.
            if (xxDT.Rows[xi1]["SubDirName"].ToString().StartsWith("\\"))
            {
                ReturnValue.Add(xxDT.Rows[xi1]["SubDirName"]);
            }
        }
        // Sorted again in memory so the order follows ArrayList string comparison, not the
        // database collation.
        ReturnValue.Sort();
        return ReturnValue;
    }
}

/*
 * Reshapes and filters record tables for chart reports, reading column names and option lists from
 * the LeoPalmData table through DBModule. ApplyFilterMode marks rows of a caller's DataTable with
 * a subgroup number by gender code, directory tree or field value, and records each choice in
 * shared ArrayLists. Each AssignSubGroup method clears that subgroup number before re-marking, so
 * one table can be re-filtered in place for successive subgroups. BuildChartData copies the chosen
 * rows into GlobalState.ReportCache, counts records per category, derives per-record signs,
 * nakshatra indexes and house lords, allocates zeroed counters and then calls BuildGroupCounters.
 * It reads CategoryValues, CategoryMode and, in mode 1, SubGroupFolderLists from the cache, so
 * these must be set before it runs.
 */
using DallaRa;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Horoscope;
/// <summary>
/// ROUTINES  FOR DATABASE MANUPULATIONS
/// </summary>
public sealed partial class ChartDataBuilder {
  #region Columns related functions
  /// <summary>
  /// Each source row becomes one base row plus one extra row for each comma-separated segment of s
  /// that has data. The report's columns are the source's string columns, then its int columns,
  /// then the columns ending with event_key in sorted order. A segment's values are written by
  /// position into those event_key columns.
  /// </summary>
  public DataTable BuildGroupedTable(DataTable dt, string s, string event_key) {
    DataTable report = new DataTable();
    List<string> cols;

    //
    // Create first five columns of the DataTable from Native data
    //
    cols = (from DataColumn t in dt.Columns where (t.DataType == typeof(string)) select t.ColumnName).ToList();
    for (int r = 0; r < cols.Count; r++) {
      report.Columns.Add(new DataColumn(dt.Columns[cols[r]].ColumnName, dt.Columns[cols[r]].DataType));
    }

    //
    // Create Whole number data related columns
    //
    cols = (from DataColumn t in dt.Columns where (t.DataType == typeof(int)) select t.ColumnName).ToList();
    for (int r = 0; r < cols.Count; r++) {
      report.Columns.Add(new DataColumn(dt.Columns[cols[r]].ColumnName, dt.Columns[cols[r]].DataType));
    }

    //
    // Create columns ending with the event key
    //
    cols = (from DataColumn t in dt.Columns where t.ColumnName.EndsWith(event_key) select t.ColumnName).ToList();
    // Sorting here and at cat_name[k].Sort() pairs the k-th segment column with the k-th event_key
    // column, so both lists must sort into matching order.
    cols.Sort();
    for (int r = 0; r < cols.Count; r++) {
      report.Columns.Add(new DataColumn(dt.Columns[cols[r]].ColumnName, dt.Columns[cols[r]].DataType));
    }

    //
    // Generate cluster of column Names for event list
    // For eg. "Male,Female","Tithi" - Cluster will be two segments
    // [0] --- "Male,Female"  [1] --- "Tithi"
    // Then Extact column names of each segment
    //
    string[] chars = (s).Split(',');
    // A segment that matches no column gets an empty list and therefore never yields an extra row.
    List<string>[] cat_name = new List<string>[chars.Length];
    for (int k = 0; k < chars.Length; k++) {
      cat_name[k] = (from DataColumn t in dt.Columns where t.ColumnName.EndsWith(chars[k]) select t.ColumnName).ToList();
      cat_name[k].Sort();
    }

    //
    // Get All Columns of New Table
    //
    List<string> cat_str = (from DataColumn t in report.Columns select t.ColumnName).ToList();

    //
    // Construct DataTable - Two sections
    // SECTION 1: Copy data First from Source Table to New Table
    // Section 2: Insert data Columns as rows based on event criteria
    //
    for (int d = 0; d < dt.Rows.Count; d++) {
      // The base row copies every report column from the source; all of them exist in dt because
      // the report's columns were taken from dt.
      DataRow row = report.NewRow();
      for (int i = 0; i < cat_str.Count; i++) {
        row[cat_str[i]] = dt.Rows[d][cat_str[i]];
      }
      report.Rows.Add(row);

      ///------- Now Add Data of Every Event criteria
      bool r_status = false;
      for (int i = 0; i < cat_name.Length; i++) {
        // r_status is reset for each segment, so each segment decides separately whether it adds a
        // row.
        r_status = false;
        //
        // Create New Row and Copy dataset for matched criteria
        //
        row = report.NewRow();
        for (int k = 0; k < cat_name[i].Count; k++) {
          // Values whose text is zero or one character long count as empty, so "" or "0" is
          // skipped while "12" is copied. The second sorted segment column lands in the second
          // sorted event_key column.
          if (dt.Rows[d][cat_name[i][k]].ToString().Length > 1) {
            r_status = true;
            row[cols[k]] = dt.Rows[d][cat_name[i][k]];
          }
        }

        //
        // Add new row
        //
        if (r_status) {
          // Report columns the segment left at length one or less are filled from the source row.
          // This keeps the record's string and int fields on the extra row, and event_key columns
          // the segment did not set take the source's own values.
          for (int k = 0; k < cat_str.Count; k++) {
            if (row[cat_str[k]].ToString().Length <= 1) {
              row[cat_str[k]] = dt.Rows[d][cat_str[k]];
            }
          }
          // Extra rows follow their base row, in the order the segments appear in s.
          report.Rows.Add(row);
        }
      }
    }
    //
    // Return the new Table - As the time being you can not update
    // original table.
    //
    return report;
  }

  /// <summary>
  /// Fills two code/name pairs for selection lists from the column names of LeoPalmData. col_code
  /// holds GlobalState.SqlCache.DefaultColumnCodes, then each column ending in _PlanetDegree that
  /// starts with neither MASTER nor EVENT. ccol_code holds "No Event", then each column starting
  /// with EVENT.
  /// </summary>
  public void LoadEventLabels(int num_mod, string dataFileName, out string[] col_name, out string[] ccol_name,
                              out string[] col_code, out string[] ccol_code) {
    //
    // Planets, Tastes
    //
    string[] table_col1 = GetColumnNames(dataFileName, "LeoPalmData", "Columns");
    string[] c_col1 = (from t in table_col1 where t.EndsWith("_PlanetDegree") select t).Where
                    (t => !t.StartsWith("MASTER")).Where(t => !t.StartsWith("EVENT")).ToArray();

    //
    // Events
    //
    string[] c_col3 = GetColumnNames(dataFileName, "LeoPalmData", "Columns");
    string[] c_col4 = (from t in c_col3 where t.StartsWith("EVENT") select t).ToArray();

    //
    // Allocate Array data store - Filling with planet and taste first
    //
    col_name = new string[c_col1.Length + GlobalState.SqlCache.DefaultColumnCodes.Length];
    ccol_name = new string[c_col4.Length + 1];

    col_code = new string[c_col1.Length + GlobalState.SqlCache.DefaultColumnCodes.Length];
    ccol_code = new string[c_col4.Length + 1];
    for (int i = 0; i < GlobalState.SqlCache.DefaultColumnCodes.Length; i++) {
      col_code[i] = GlobalState.SqlCache.DefaultColumnCodes[i];
      col_name[i] = GlobalState.SqlCache.DefaultColumnCodes[i];
    }

    for (int i = 0; i < c_col1.Length; i++) {
      col_code[i + GlobalState.SqlCache.DefaultColumnCodes.Length] = c_col1[i];
      // The name drops everything up to and including the first underscore, so a code
      // "X_PlanetDegree" is named "PlanetDegree"; default codes serve unchanged as their own
      // names.
      col_name[i + GlobalState.SqlCache.DefaultColumnCodes.Length] = c_col1[i].Substring(c_col1[i].IndexOf('_') + 1);
    }

    //
    // First Add "No Event"
    //
    ccol_code[0] = "No Event";
    ccol_name[0] = "No Event";
    for (int i = 0; i < c_col4.Length; i++) {
      ccol_code[i + 1] = c_col4[i];
      // An EVENT column without an underscore gets IndexOf -1, so its name is the whole code.
      ccol_name[i + 1] = c_col4[i].Substring(c_col4[i].IndexOf('_') + 1);
    }
  }

  /// <summary>
  /// Returns selector options by num_mod. Above 2 it returns the distinct non-empty values of
  /// fieldName, at 2 the subdirectory names under dir_no, and at 1 the cached category options. Any
  /// other value gives the single option "Full". The first two kinds of list end with "All".
  /// </summary>
  public string[] GetSubDirectoryOptions(int dir_no, string dataDir, int num_mod, string fieldName) {
    string[] tmp_val = null;

    if (num_mod > 2) {
      //
      // Read All- Subdirectory List - With Costructed Order
      //
      DataTable db = new DataTable();
      // With dir_no > 0 the search covers dir_no and its direct subdirectories (subDirNo > 0);
      // otherwise it covers the whole table.
      if (dir_no > 0) {
        DataTable tmp_val1 = new DataTable();
        string dt_que = "Select DirNo,SubDirName,SubDirNo from LeoPalmData where DirNo=" +
                                        dir_no + " and subDirNo>0 order by SubDirName";
        tmp_val1 = DBModule.GetDataTable(dt_que, "Data\\" + dataDir, false);
        // Builds the DirNo list for the IN clause: dir_no 5 with subdirectories 7 and 9 gives
        // "5,7,9" once the trailing comma is trimmed, and with no subdirectories it is just "5".
        string xval_test = dir_no + ",";
        if (tmp_val1.Rows.Count > 0) {
          for (int i = 0; i < tmp_val1.Rows.Count; i++) {
            xval_test = xval_test + tmp_val1.Rows[i]["SubDirNo"].ToString() + ",";
          }
        }
        xval_test = xval_test.Substring(0, xval_test.Length - 1);

        //
        // Extracting list of subscribed directory
        //
        dt_que = "Select Distinct " + fieldName + " from LeoPalmData  where DirNo in(" +
                                         xval_test + ") and subdirdetail<>'' and " + fieldName + " IS NOT NULL and " + fieldName +
                                         " <>'' order by " + fieldName + "";
        db = DBModule.GetDataTable(dt_que, "Data\\" + dataDir, false);
      } else {
        string dt_que = "Select Distinct " + fieldName + " from LeoPalmData  where subdirdetail<>'' and " +
                                         fieldName + " IS NOT NULL and " +
                                         fieldName + " <>'' order by " + fieldName + "";
        db = DBModule.GetDataTable(dt_que, "Data\\" + dataDir, false);
      }

      // When the query returns no rows, tmp_val stays null, so callers get null rather than an
      // array holding only "All".
      if (db.Rows.Count > 0) {
        tmp_val = new string[db.Rows.Count + 1];
        for (int i = 0; i < db.Rows.Count; i++) {
          tmp_val[i] = db.Rows[i][fieldName].ToString();
        }
        tmp_val[db.Rows.Count] = "All";
      }
    } else if (num_mod == 2) {
      ArrayList cat_ind = new ArrayList();

      //
      // Read Nodal Number
      //
      string sqry = "Select * from LeoPalmData where DirNo=" + dir_no + " order by SubDirName";
      DataTable db = DBModule.GetDataTable(sqry, "Data\\" + dataDir, false);

      for (int i = 0; i < db.Rows.Count; i++) {
        // Only names beginning with a backslash are kept, and every backslash is removed, so
        // "\Group" becomes "Group".
        if (db.Rows[i]["SubDirName"].ToString().StartsWith(@"\")) {
          cat_ind.Add(db.Rows[i]["SubDirName"].ToString().Replace(@"\", ""));
        }
      }

      // Unlike the branch above, this always returns at least { "All" }.
      tmp_val = new string[cat_ind.Count + 1];
      for (int i = 0; i < cat_ind.Count; i++) {
        tmp_val[i] = cat_ind[i].ToString();
      }
      tmp_val[cat_ind.Count] = "All";
    } else if (num_mod == 1) {
      // The cached array itself is returned, not a copy, so changing the result changes
      // GlobalState.SqlCache.CategoryOptions.
      tmp_val = GlobalState.SqlCache.CategoryOptions;
    } else {
      tmp_val = new string[] { "Full" };
    }

    return tmp_val;
  }

  /// <summary>
  /// Reads one row with LIMIT 1 from the database under Data\dataDir and returns the result's
  /// column names. Only opt1 "Columns" is handled; any other value returns null.
  /// </summary>
  public static string[] GetColumnNames(string dataDir, string tableName, string opt1) {
    switch (opt1) {
      case "Columns":
        string strCon = "select * from " + tableName + " LIMIT 1";
        DataTable dt = DBModule.GetDataTable(strCon, "Data\\" + dataDir, false);
        return (from DataColumn dtc in dt.Columns select dtc.ColumnName).ToArray();
    }
    return null;
  }

  /// <summary>
  /// Marks rows of pub with subgroup xct according to sel_type and returns a row count. Type 0
  /// filters by gender code (Male 0, Female 1, anything else 2), 1 by directory, 2 by the value of
  /// fName, and 3 puts every row into subgroup 1. Any other sel_type changes nothing and returns 0.
  /// </summary>
  public int ApplyFilterMode(string cat_val, int xct, int num_mod, ref DataTable pub, byte sel_type,
    string rptCommName, ref ArrayList index_array, ref ArrayList top_array, ref ArrayList edc, ref ArrayList ezc, string fName) {
    int ret_filter = 0;
    switch (sel_type) {
      case 0:
        if (cat_val == "Male")
          ret_filter = AssignSubGroupByGroupCode(0, xct, ref pub);
        else if (cat_val == "Female")
          ret_filter = AssignSubGroupByGroupCode(1, xct, ref pub);
        else
          ret_filter = AssignSubGroupByGroupCode(2, xct, ref pub);
        break;

      case 1: // Nodal Network cat_name
        ret_filter = AssignSubGroupByDirectory(cat_val, xct, num_mod, ref pub, rptCommName, ref index_array, ref top_array);
        break;

      case 2: // All other cat_name
        ret_filter = AssignSubGroupByValue(cat_val, xct, ref pub, fName);
        break;

      case 3:
        ret_filter = AssignSubGroupToAll(ref pub);
        break;
    }

    // The choice is recorded in edc and ezc after counting, even when no row matched.
    RecordFilterChoice(xct, ret_filter, cat_val, ref edc, ref ezc);
    return ret_filter;
  }

  /// <summary>
  /// Clears subgroup xct from every row, gives xct to rows whose first SubDirDetail field equals
  /// gnd, and returns the number of rows matching the gender filter. Within each row, clearing runs
  /// before matching, so a row already in xct that still matches keeps it.
  /// </summary>
  public int AssignSubGroupByGroupCode(int gnd, int xct, ref DataTable pub) {
    //
    // Child Directory
    //
    string filt_cond = "SubDirDetail like '" + gnd + ",%'";
    // Code 2 means all: the empty filter makes Select return every row, while the loop marks only
    // rows whose code is literally 2.
    if (gnd == 2)
      filt_cond = "";

    for (int i = 0; i < pub.Rows.Count; i++) {
      if (Convert.ToInt32(pub.Rows[i]["SubGroupNo"]) == xct) {
        pub.Rows[i]["SubGroupNo"] = 0;
        // Calling AcceptChanges after each edit commits it, so pub is left without pending
        // Modified rows.
        pub.AcceptChanges();
      }

      string[] strArr = pub.Rows[i]["SubDirDetail"].ToString().Split(',');
      // The first SubDirDetail field must parse as an int; an empty or non-numeric value makes
      // Convert.ToInt32 throw.
      if (Convert.ToInt32(strArr[0]) == gnd) {
        pub.Rows[i]["SubGroupNo"] = xct;
        pub.AcceptChanges();
      }
    }

    // The count comes from the SubDirDetail text, not from SubGroupNo, so it includes rows with
    // that code that sit in other subgroups.
    DataRow[] filter_row = pub.Select(filt_cond);
    return filter_row.Length;
  }

  /// <summary>
  /// Resolves cat_val to directory number xval under directory num_mod, gathers xval and its direct
  /// subdirectories, marks pub rows in those directories with xct, and stores xval and the list in
  /// slot xct - 1 of top_array and index_array. An empty cat_val returns the row count without
  /// touching pub.
  /// </summary>
  public int AssignSubGroupByDirectory(string cat_val, int xct, int num_mod, ref DataTable pub, string rptCommName, ref ArrayList index_array, ref ArrayList top_array) {
    if (cat_val == "")
      return pub.Rows.Count;

    //
    // Parent Directory
    //
    string sqry = "Select SubDirNo from LeoPalmData where SubDirName like '\\" + cat_val.Replace("'", "''") + "' and dirno=" +
                                                 num_mod;
    int xval = Convert.ToInt32(DBModule.GetExecuteScalar(sqry, "Data\\" + rptCommName, false));

    //
    // Child Directory
    //
    sqry = "Select DirNo,SubDirName,SubDirNo from LeoPalmData where DirNo=" + xval + " and subDirNo>0 order by SubDirName";
    DataTable db1 = DBModule.GetDataTable(sqry, "Data\\" + rptCommName, false);

    // Same list as in GetSubDirectoryOptions: xval 3 with children 4 and 6 gives "3,4,6".
    string xval_test = xval + ",";
    if (db1.Rows.Count > 0) {
      for (int i = 0; i < db1.Rows.Count; i++) {
        xval_test = xval_test + db1.Rows[i]["SubDirNo"].ToString() + ",";
      }
    }
    xval_test = xval_test.Substring(0, xval_test.Length - 1);

    //
    // Extracting list of subscribed directory
    //
    sqry = "DirNo in(" + xval_test + ") and subdirdetail<> '' and subdirdetail is not null";
    if (cat_val == "All")
      sqry = "";

    string[] checkList = xval_test.Split(',');
    // The arrays grow by one only when xct exceeds their count, so subgroups are expected in order
    // 1, 2, 3 and so on; a repeated xct reuses its slot below.
    if (top_array.Count < xct) {
      top_array.Add(xval);
      index_array.Add(xval_test);
    }

    for (int i = 0; i < pub.Rows.Count; i++) {
      if (Convert.ToInt32(pub.Rows[i]["SubGroupNo"]) == xct) {
        pub.Rows[i]["SubGroupNo"] = 0;
        pub.AcceptChanges();
      }

      for (int j = 0; j < checkList.Length; j++) {
        if (Convert.ToInt32(pub.Rows[i]["DirNo"]) == Convert.ToInt32(checkList[j])) {
          pub.Rows[i]["SubGroupNo"] = xct;
          pub.AcceptChanges();
        }
      }
      // Although it sits in the row loop, this refresh acts at most once, when the slot holds an
      // earlier directory; with an empty pub it never runs.
      if (Convert.ToInt32(top_array[xct - 1]) != xval) {
        top_array[xct - 1] = xval;
        index_array[xct - 1] = xval_test;
      }
    }
    // "All" selects every row; otherwise the count covers rows in the gathered directories with
    // non-empty SubDirDetail.
    DataRow[] filter_row = pub.Select(sqry);
    return filter_row.Length;
  }

  /// <summary>
  /// Clears subgroup xct, assigns it to rows whose fName text equals cat_val exactly, and returns
  /// how many rows hold that value, or all rows for "All".
  /// </summary>
  public int AssignSubGroupByValue(string cat_val, int xct, ref DataTable pub, string fName) {
    string sqry = fName + " in ('" + cat_val.Replace("'", "''") + "') and " + fName + " <>'' ";

    if (cat_val == "All") {
      sqry = "";
    }

    for (int i = 0; i < pub.Rows.Count; i++) {
      if (Convert.ToInt32(pub.Rows[i]["SubGroupNo"]) == xct) {
        pub.Rows[i]["SubGroupNo"] = 0;
        pub.AcceptChanges();
      }
      if (pub.Rows[i][fName].ToString() == cat_val) {
        pub.Rows[i]["SubGroupNo"] = xct;
        pub.AcceptChanges();
      }
    }

    DataRow[] filter_row = pub.Select(sqry);
    return filter_row.Length;
  }

  /// <summary>
  /// Keeps edc and eqo as lists of distinct entries in first-seen order: cat_val joins eqo and xct
  /// joins edc only when not already present.
  /// </summary>
  public void RecordFilterChoice(int xct, int ret_filter, string cat_val,
      ref ArrayList edc, ref ArrayList eqo) {
    //
    // Counting no of categories for each segment
    //
    int cat_wgt = 0;
    if (!eqo.Contains(cat_val.ToString()))
      {
      eqo.Add(cat_val.ToString());
      if (cat_val.ToString() != "All")
        cat_wgt = cat_wgt + ret_filter;
    }

    if (!edc.Contains(xct))
      edc.Add(xct);
  }

  /// <summary>
  /// Puts every row into subgroup 1 whatever subgroup the caller is building, and returns the total
  /// row count through an empty Select filter.
  /// </summary>
  public int AssignSubGroupToAll(ref DataTable pub) {
    //
    // Assign all records to Grand
    //
    string sqry = "";

    for (int i = 0; i < pub.Rows.Count; i++) {
      pub.Rows[i]["SubGroupNo"] = 1;
      pub.AcceptChanges();
    }

    DataRow[] filter_row = pub.Select(sqry);
    return filter_row.Length;
  }

  /// <summary>
  /// Replaces GlobalState.ReportCache.FilteredTable with a new table that has dtable's column names
  /// and types and a row-by-row copy of its values. No key or constraint is set on the new table.
  /// </summary>
  private void CacheFirstTable(DataTable dtable) {
    //
    // Create DataTable to store segment or partition of data
    //
    GlobalState.ReportCache.FilteredTable = new DataTable();

    //
    // Create Columns
    //
    for (int i = 0; i < dtable.Columns.Count; i++) {
      GlobalState.ReportCache.FilteredTable.Columns.Add(new DataColumn(dtable.Columns[i].ColumnName, dtable.Columns[i].DataType));
    }

    //
    // Copy data of each column- row by row in the new seg
    //
    for (int i = 0; i < dtable.Rows.Count; i++) {
      DataRow dtrow = GlobalState.ReportCache.FilteredTable.NewRow();
      for (int k = 0; k < GlobalState.ReportCache.FilteredTable.Columns.Count; k++) {
        dtrow[GlobalState.ReportCache.FilteredTable.Columns[k].ColumnName] =
                                              dtable.Rows[i][GlobalState.ReportCache.FilteredTable.Columns[k].ColumnName];
      }
      GlobalState.ReportCache.FilteredTable.Rows.Add(dtrow);
    }
  }

  /// <summary>
  /// Same copy as CacheFirstTable, but into GlobalState.ReportCache.SecondaryTable.
  /// </summary>
  private void CacheSecondTable(DataTable dtable) {
    //
    // Create DataTable to store segment or partition of data
    //
    GlobalState.ReportCache.SecondaryTable = new DataTable();

    //
    // Create Columns
    //
    for (int i = 0; i < dtable.Columns.Count; i++) {
      GlobalState.ReportCache.SecondaryTable.Columns.Add(new DataColumn(dtable.Columns[i].ColumnName, dtable.Columns[i].DataType));
    }

    //
    // Copy data of each column- row by row in the new seg
    //
    for (int i = 0; i < dtable.Rows.Count; i++) {
      DataRow dtrow = GlobalState.ReportCache.SecondaryTable.NewRow();
      for (int k = 0; k < GlobalState.ReportCache.SecondaryTable.Columns.Count; k++) {
        dtrow[GlobalState.ReportCache.SecondaryTable.Columns[k].ColumnName] =
                                              dtable.Rows[i][GlobalState.ReportCache.SecondaryTable.Columns[k].ColumnName];
      }
      GlobalState.ReportCache.SecondaryTable.Rows.Add(dtrow);
    }
  }

  /// <summary>
  /// Caches filterData as FilteredTable, resets the per-record arrays for segCount records and the
  /// counters for rowCount rows, fills CategoryCounts and the per-record data, then calls
  /// BuildGroupCounters. segCount must not exceed filterData's row count, because rows 0 to
  /// segCount - 1 are read.
  /// </summary>
  public void BuildChartData(int segCount, int rowCount, DataTable filterData) {
    const int TIC = 8;
    const int TOC = 13;

    //
    // Extract Core Data
    //
    CacheFirstTable(filterData);

    //
    // Refresh All Container
    //
    GlobalState.ReportCache.RecordNames = new string[segCount];
    GlobalState.ReportCache.RecordGenders = new byte[segCount];
    GlobalState.ReportCache.RecordDates = new DateTime[segCount];
    GlobalState.ReportCache.RecordPlaces = new string[segCount];
    GlobalState.ReportCache.RecordDegrees = new double[segCount][];
    GlobalState.ReportCache.RecordSigns = new byte[segCount][];
    GlobalState.ReportCache.RecordNakshatras = new byte[segCount][];
    GlobalState.ReportCache.RecordHouseLords = new byte[segCount][];
    // Each counter is jagged, rowCount × TIC × TOC × 9 × 12, which gives each row 8 × 13 × 9 × 12
    // = 11,232 ints per array; all start at zero.
    GlobalState.ReportCache.PrimaryCounters = new int[rowCount][][][][];
    GlobalState.ReportCache.SecondaryCounters = new int[rowCount][][][][];

    for (int i = 0; i < rowCount; i++) {
      GlobalState.ReportCache.PrimaryCounters[i] = new int[TIC][][][];
      GlobalState.ReportCache.SecondaryCounters[i] = new int[TIC][][][];

      for (int t = 0; t < TIC; t++) {
        GlobalState.ReportCache.PrimaryCounters[i][t] = new int[TOC][][];
        GlobalState.ReportCache.SecondaryCounters[i][t] = new int[TOC][][];

        for (int k = 0; k < TOC; k++) {
          GlobalState.ReportCache.PrimaryCounters[i][t][k] = new int[9][];
          GlobalState.ReportCache.SecondaryCounters[i][t][k] = new int[9][];

          for (int w = 0; w < 9; w++) {
            GlobalState.ReportCache.PrimaryCounters[i][t][k][w] = new int[12];
            GlobalState.ReportCache.SecondaryCounters[i][t][k][w] = new int[12];
          }
        }
      }
    }

    ///////////////////////////////////////////////////////////////
    ///
    ////// ------ Construct Counting Data End ------
    ///
    ///////////////////////////////////////////////////////////////

    //
    // Converts the extracted filter data or segmented
    // data in original
    //
    GlobalState.ReportCache.CategoryCounts = new int[GlobalState.ReportCache.CategoryValues.Count];

    for (int i = 0; i < segCount; i++) {
      // SubDirDetail is comma-separated: field 0 is the gender code and fields 3 to 5 make up the
      // place, so at least six fields are required.
      string[] str_arr = GlobalState.ReportCache.FilteredTable.Rows[i]["SubDirDetail"].ToString().Split(',');
      GlobalState.ReportCache.RecordNames[i] = GlobalState.ReportCache.FilteredTable.Rows[i]["SubDirName"].ToString();
      GlobalState.ReportCache.RecordGenders[i] = Convert.ToByte(str_arr[0]);

      for (int gm = 0; gm < GlobalState.ReportCache.CategoryValues.Count; gm++) {
        // CategoryMode sets how a record counts: 0 by gender code, 1 by directory list, 2 by the
        // CategoryFieldName value, and 3 into slot 0. An "All" value counts every record in modes
        // 0 and 2.
        if (GlobalState.ReportCache.CategoryMode == 0) {
          //
          // Count Male/Female and General if cat_name is Gender
          //
          if (GlobalState.ReportCache.CategoryValues[gm].ToString() == "Male" && GlobalState.ReportCache.RecordGenders[i] == 0) {
            GlobalState.ReportCache.CategoryCounts[gm] += 1;
          }
          else if (GlobalState.ReportCache.CategoryValues[gm].ToString() == "Female" && GlobalState.ReportCache.RecordGenders[i] == 1) {
            GlobalState.ReportCache.CategoryCounts[gm] += 1;
          }
          else if (GlobalState.ReportCache.CategoryValues[gm].ToString() == "All") {
            GlobalState.ReportCache.CategoryCounts[gm] += 1;
          }
        }
        else if (GlobalState.ReportCache.CategoryMode == 1) {
          //
          // Count records of each selected directory if cat_name = Sub(Directory)
          // for Report Format
          //
          string[] tmp_val4 = GlobalState.ReportCache.SubGroupFolderLists[gm].ToString().Split(',');
          for (int k = 0; k < tmp_val4.Length; k++) {
            if (GlobalState.ReportCache.CategoryValues[gm].ToString() != "") {
              if (Convert.ToInt32(tmp_val4[k]) == Convert.ToInt32(GlobalState.ReportCache.FilteredTable.Rows[i]["DirNo"])) {
                GlobalState.ReportCache.CategoryCounts[gm] += 1;
              }
              else if (GlobalState.ReportCache.CategoryValues[gm].ToString() == "All") {
                GlobalState.ReportCache.CategoryCounts[gm] += 1;
              }
            }
          }
        }
        else if (GlobalState.ReportCache.CategoryMode == 2) {
          //
          // Count other expect above if string is not blank
          //
          if (GlobalState.ReportCache.CategoryValues[gm].ToString() == GlobalState.ReportCache.FilteredTable.Rows[i][GlobalState.ReportCache.CategoryFieldName].ToString()) {
            GlobalState.ReportCache.CategoryCounts[gm] += 1;
          }
          else if (GlobalState.ReportCache.CategoryValues[gm].ToString() == "All") {
            GlobalState.ReportCache.CategoryCounts[gm] += 1;
          }
        }

        // This check sits inside the gm loop, so in mode 3 slot 0 grows by CategoryValues.Count
        // for each record.
        if (GlobalState.ReportCache.CategoryMode == 3) {
          GlobalState.ReportCache.CategoryCounts[0]++;
        }
      }

      //
      // Extraction of calculative data from core data
      //
      GlobalState.ReportCache.RecordPlaces[i] = str_arr[3] + ", " + str_arr[4] + ", " + str_arr[5];
      // ParseDegreeValues must return at least 13 degrees, because indexes 0 to 12 are read below.
      GlobalState.ReportCache.RecordDegrees[i] = ParseDegreeValues(GlobalState.ReportCache.DegreeMode,
                     GlobalState.ReportCache.FilteredTable.Rows[i]["PlanetDegree"].ToString(),
                     GlobalState.ReportCache.FilteredTable.Rows[i]["HelioDegree"].ToString());

      GlobalState.ReportCache.RecordNakshatras[i] = new byte[13];
      GlobalState.ReportCache.RecordSigns[i] = new byte[13];
      for (int k = 0; k < 13; k++) {
        // The sign index is floor(degree / 30) and the nakshatra index is floor(degree × 3 / 40),
        // spans of 40/3 degrees. For example, 100° gives sign 3 and nakshatra floor(7.5) = 7, and
        // degrees from 0 up to 360 give 0–11 and 0–26.
        GlobalState.ReportCache.RecordSigns[i][k] = (byte)Math.Floor(GlobalState.ReportCache.RecordDegrees[i][k] / 30d);
        GlobalState.ReportCache.RecordNakshatras[i][k] = (byte)Math.Floor((GlobalState.ReportCache.RecordDegrees[i][k] * 3.0 / 40.0));
      }

      GlobalState.ReportCache.RecordHouseLords[i] = new byte[13];
      // vlo is the sign index of degree entry 0. Each house gd from 1 to 12 passes vlo + gd - 1
      // and 12 to FloorRemainderFloat, adds one, and looks up Astronomy.RLord; index 0 of
      // RecordHouseLords stays 0.
      sbyte vlo = Convert.ToSByte(Math.Truncate((GlobalState.ReportCache.RecordDegrees[i][0] / 30.0)));
      for (sbyte gd = 1; gd <= 12; gd++) {
        GlobalState.ReportCache.RecordHouseLords[i][gd] = Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(vlo + gd - 1, 12f) + 1f));
      }
    }

    // BuildGroupCounters runs last, after FilteredTable, the record arrays and both counter arrays
    // are in place.
    BuildGroupCounters();
  }
  #endregion Columns related functions
}

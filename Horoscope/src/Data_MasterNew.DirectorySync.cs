/*
 * Copies birth-record directories and entries from a source database into a target one and applies
 * a stored change log to the target. One database is the file the caller names and the other is
 * the data file under the install folder's DataBase\Data. SynchronizeDirectories walks each source
 * directory's '@'-separated path, creating any directories the target lacks. It then inserts
 * missing entries and overwrites those whose target ModifyDate is older. SynchronizeLog reads
 * LeoPalmDataLog rows from the source and renames or deletes matching target rows. Both write what
 * they changed into the shared birthTable, drive the same progress bar and label, and finish by
 * restoring CurrentDirNo and reloading the directory list.
 */
using System;
using System.Windows.Controls;
using System.Data;
using DallaRa;
using System.Windows;
using System.IO;
using System.Globalization;

namespace Horoscope
{
    public partial class Data_MasterNew : UserControl
    {
        /// <summary>
        /// Copies directory rows and their entries from the source database into the target.
        /// dir_flag picks the direction: false reads the caller's file and writes the
        /// install-folder database, true does the reverse. This method issues only inserts and
        /// updates. Each overwrite is logged to birthTable, which is not cleared here, so rows from
        /// an earlier call stay in the grid. Any exception, including a malformed date part, ends
        /// the whole run at the message box, and writes already made are kept.
        /// </summary>
        private void SynchronizeDirectories(string FileName, bool dir_flag)
        {

            #region Variable Decleration
            string dbPath = "";
            string text = "";
            string query = "";
            int dirNo = 0;
            #endregion
            try
            {
                // birthTable is created on first use and is then reused across calls, not reset.
                if (birthTable == null)
                {
                    EnsureSyncTable();
                }


                if (dir_flag == false)
                {
                    // dbPath is the source connection and text is the target. The file name
                    // arrives without an extension, and .db is appended.
                    dbPath = "Data Source =" + FileName + ".db";
                    text = "Data Source =" + GlobalState.InstallFolder + "\\DataBase\\Data\\" + dataFileName + ".db";
                }
                else
                {
                    text = "Data Source =" + FileName + ".db";
                    dbPath = "Data Source =" + GlobalState.InstallFolder + "\\DataBase\\Data\\" + dataFileName + ".db";
                }

                // The pattern of a backslash followed by % matches names that start with a
                // backslash, which is how directory rows are told apart from entry rows.
                query = "Select * from LeoPalmData where subdirname  like '\\%' order by DirNo,SubDirName";
                // When the text box names a directory other than the whole data file, only that
                // directory's subdirectories are copied. Example: a box holding \Clients becomes
                // Clients once the backslash is blanked and the text trimmed. If dataFileName is
                // also Clients, the whole file is synced.
                if (dataFileName.Trim() != tb_Dir.Text.Replace('\\', ' ').Trim())
                {
                    query = "Select subdirno from LeoPalmData where subdirname like '" + EscapeSqlText(tb_Dir.Text) + "'";
                    // This is the chosen directory's number in the source. The next query keeps
                    // rows whose DirNo equals it, so only directories one level below it are
                    // selected.
                    dirNo = Convert.ToInt32(DBModule.GetExecuteScalar(query, dbPath, 0));
                    query = "Select * from LeoPalmData where dirno=" + dirNo + " and subdirname  like '\\%' order by DirNo,SubDirName";
                }

                DataTable dt = DBModule.GetDataTable(query, dbPath);
                query = "Select * from LeoPalmData";
                // dt1 is a snapshot of every target row, taken once before any writes. Rows saved
                // later in this run are not in it, so lookups against it see only what existed at
                // the start.
                DataTable dt1 = DBModule.GetDataTable(query, text);
                int pb1 = dt.Rows.Count;
                // Progress is spread over startPB..EndPB. Type 5 uses the full bar. Otherwise the
                // false direction fills the first half and the true direction the second half, so
                // one call in each direction fills the bar once.
                int startPB = 0, EndPB = 50;

                if (cb_type.SelectedIndex == 5)
                {
                    startPB = 0; EndPB = 100;
                }
                else
                {
                    if (dir_flag == false)
                    { startPB = 0; EndPB = 50; }
                    else
                    { startPB = 50; EndPB = 100; }
                }
                processedCount = 0;
                // CurrentDirNo is saved here and put back before the list is reloaded at the end.
                int dirNo_value = CurrentDirNo;
                // New directory numbers continue from the target's highest SubDirNo. ifnull makes
                // an empty table start at 1, and the check below forces 1 if the scalar comes back
                // as 0.
                query = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
                int subDirNo = Convert.ToInt32(DBModule.GetExecuteScalar(query, text, 0));
                if (subDirNo == 0) { subDirNo = 1; }
                int parentSubDirNo = 0; int chk_recNo = 0;
                string buf = "";
                byte[] bufImg = new byte[1];
                // Each source directory is rebuilt in the target by walking its path from the
                // root, which is parent 0.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // This is reset for every row because each path is walked from the top.
                    parentSubDirNo = 0;
                    string path = BuildLocalSubDirPath(dbPath, dt.Rows[i]["SubDirName"].ToString(), Convert.ToInt32(dt.Rows[i]["DirNo"]), Convert.ToInt32(dt.Rows[i]["SubDirNo"]));
                    // Path parts are separated by '@', and only parts beginning with a backslash
                    // are treated as directory names. Example: for parts \A and \B, \A is found or
                    // created under DirNo 0, then \B under \A's number.
                    string[] Directory = path.Split('@');
                    for (int j = 0; j < Directory.Length; j++)
                    {
                        if (Directory[j].ToString().StartsWith("\\"))
                        {
                            query = "Select count(*) from LeoPalmData where DirNo=" + parentSubDirNo + " and SubDirName like '" + EscapeSqlText(Directory[j].ToString()) + "'";
                            chk_recNo = Convert.ToInt32(DBModule.GetExecuteScalar(query, text, 0));
                            // For a missing directory, the code inserts it with the next free
                            // number and makes it the parent for the next part. It then advances
                            // the counter so that numbers stay unique within this run.
                            if (chk_recNo == 0)
                            {
                                buf = "";
                                // The new directory row takes the source row's ModifyDate, with an
                                // empty detail and buffer.
                                SaveBirthDetails(text, parentSubDirNo, Directory[j].ToString(), subDirNo, "", buf, new byte[1], dt.Rows[i]["Modifydate"].ToString());
                                parentSubDirNo = subDirNo;
                                subDirNo++;
                            }
                            else
                            {
                                // For an existing directory, the walk descends into it by reading
                                // its SubDirNo in the target.
                                query = "Select SubDirNo from LeoPalmData where DirNo=" + parentSubDirNo + " and SubDirName like '" + EscapeSqlText(Directory[j].ToString()) + "'";
                                parentSubDirNo = Convert.ToInt32(DBModule.GetExecuteScalar(query, text, 0));
                            }
                            // mem
                            if (Directory[j].ToString() == dt.Rows[i]["subDirname"].ToString())
                            {
                                DataTable dt_mem = new DataTable();
                                // These are this directory's entry rows in the source: rows whose
                                // DirNo is the directory's source SubDirNo and whose name does not
                                // start with a backslash.
                                dt_mem = DBModule.GetDataTable("select * from leopalmdata where dirno=" + dt.Rows[i]["subDirNo"] + " and  subdirname not  like '\\%'", dbPath);
                                #region
                                if (dt_mem.Rows.Count > 0)
                                {
                                    for (int k = 0; k < dt_mem.Rows.Count; k++)
                                    {
                                        // The match is on the target parent number and the entry
                                        // name. DataTable.Select filters need single quotes
                                        // doubled, just as SQL literals do.
                                        DataRow[] result1 = dt1.Select("DirNo=" + parentSubDirNo + " and SubDirName like '" + EscapeSqlText(dt_mem.Rows[k]["SubDirName"].ToString()) + "'");

                                        // A new entry is saved with SubDirNo 0, the same value the
                                        // file pass below filters entries by. BufferImg is copied
                                        // only when it holds a byte array; DBNull or any other
                                        // value leaves the 1-byte placeholder.
                                        if (result1 == null || result1.Length == 0)
                                        {
                                            buf = dt_mem.Rows[k]["Buffer"].ToString();
                                            bufImg = new byte[1];
                                            if (dt_mem.Rows[k]["BufferImg"].GetType().Name == "Byte[]")
                                            {
                                                bufImg = (byte[])dt_mem.Rows[k]["BufferImg"];
                                            }
                                            SaveBirthDetails(text, parentSubDirNo, dt_mem.Rows[k]["SubdirName"].ToString(), 0, dt_mem.Rows[k]["SubDirDetail"].ToString(), buf, bufImg, dt_mem.Rows[k]["Modifydate"].ToString());
                                        }
                                        else
                                        {

                                            // For an existing entry, both ModifyDate texts must
                                            // split into a 10-character date and an 8-character
                                            // time, read as day/month/year and hour:minute:second.
                                            // If either text fails the length check, the entry is
                                            // left unchanged. Parts of the right length that are
                                            // not numbers, or that form no real date, throw and
                                            // stop the run.
                                            string[] fs = result1[0]["ModifyDate"].ToString().Split(' ');
                                            if (fs.Length >= 2)
                                            {
                                                if (fs[0].Length == 10 && fs[1].Length == 8)
                                                {
                                                    string[] fsDate = fs[0].Split('/');
                                                    string[] fsTime = fs[1].Split(':');

                                                    // fsDate holds day, month and year in that order, so
                                                    // the constructor takes them reversed.
                                                    DateTime upd = new DateTime(Convert.ToInt32(fsDate[2]), Convert.ToInt32(fsDate[1]), Convert.ToInt32(fsDate[0]), Convert.ToInt32(fsTime[0]), Convert.ToInt32(fsTime[1]), Convert.ToInt32(fsTime[2]));

                                                    fs = dt_mem.Rows[k]["ModifyDate"].ToString().Split(' ');
                                                    if (fs.Length >= 2)
                                                    {
                                                        if (fs[0].Length == 10 && fs[1].Length == 8)
                                                        {
                                                            fsDate = fs[0].Split('/');
                                                            fsTime = fs[1].Split(':');

                                                            DateTime up = new DateTime(Convert.ToInt32(fsDate[2]), Convert.ToInt32(fsDate[1]), Convert.ToInt32(fsDate[0]), Convert.ToInt32(fsTime[0]), Convert.ToInt32(fsTime[1]), Convert.ToInt32(fsTime[2]));


                                                            // Only a target row strictly older than the source
                                                            // is overwritten; equal or newer target rows are
                                                            // kept.
                                                            if (upd.CompareTo(up) < 0)
                                                            {
                                                                buf = dt_mem.Rows[k]["Buffer"].ToString();
                                                                bufImg = new byte[1];
                                                                if (dt_mem.Rows[k]["BufferImg"].GetType().Name == "Byte[]")
                                                                {
                                                                    bufImg = (byte[])dt_mem.Rows[k]["BufferImg"];
                                                                }
                                                                // The new modifydate is written from the DateTime
                                                                // value as day/month/year hour:minute:second text.
                                                                // Quotes in names, details and buffer are
                                                                // doubled so that they stay inside the SQL literals.
                                                                query = "Update LeoPalmData Set SubDirDetail='" + EscapeSqlText(dt_mem.Rows[k]["SubDirDetail"].ToString()) + "',modifydate='" + up.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "',Buffer='" + EscapeSqlText(buf) + "' where DirNo=" + parentSubDirNo + " and SubDirName like '" + EscapeSqlText(dt_mem.Rows[k]["SubDirName"].ToString()) + "'";
                                                                // The image is written by a separate call, not
                                                                // inside the UPDATE text.
                                                                DBModule.GetExecuteNonQuery(query, text, 0);
                                                                SavePhotoByDirNo(parentSubDirNo, dt_mem.Rows[k]["SubDirName"].ToString(), bufImg);
                                                                // Each overwrite is logged with Remark set to
                                                                // Update. The names DirNo and SubDirNo still reach
                                                                // the Dirno and SubDirno columns because DataRow
                                                                // column lookup falls back to a case-insensitive
                                                                // match.
                                                                DataRow dr_log = birthTable.NewRow();
                                                                dr_log["DirNo"] = parentSubDirNo;
                                                                dr_log["SubDirName"] = dt_mem.Rows[k]["SubDirName"].ToString();
                                                                dr_log["SubDirNo"] = 0;
                                                                dr_log["SubDirDetail"] = dt_mem.Rows[k]["SubDirDetail"].ToString();
                                                                dr_log["Remark"] = "Update";
                                                                birthTable.Rows.Add(dr_log);
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion

                            }

                        }
                    }
                    // processedCount counts the source directory rows handled, whether or not
                    // anything was written.
                    processedCount++;
                    // Example: with 4 directories in the 50..100 half, the second row (i = 1)
                    // gives 50 + 2/4 * 50 = 75. pb1 is at least 1 inside the loop, so the divisor
                    // is never zero here.
                    int total = (int)(startPB + (double)(i + 1) / pb1 * (EndPB - startPB));

                    SetProgressValue(total);
                    lb_cmbcount.Content = ' ' + total.ToString() + " %";
                }

                // The file pass by default takes the entries at the root, those with DirNo 0 and
                // SubDirNo 0.
                query = "Select * from LeoPalmData where dirno=0 and subdirno=0 and subdirname not like '\\%'";
                int dirNo_old = 0;
                // With a chosen directory, source entries are read under its source number. Target
                // lookups and inserts, however, use CurrentDirNo, so the two numbers need not
                // match.
                if (dataFileName.Trim() != tb_Dir.Text.Replace('\\', ' ').Trim())
                {
                    query = "Select subdirno from LeoPalmData where subdirname like '" + EscapeSqlText(tb_Dir.Text) + "'";
                    dirNo_old = Convert.ToInt32(DBModule.GetExecuteScalar(query, dbPath, 0));
                    query = "Select * from LeoPalmData where dirno=" + dirNo_old + " and subdirno=0 and subdirname not like '\\%'";
                    dirNo_old = CurrentDirNo;
                }
                dt = new DataTable();
                dt = DBModule.GetDataTable(query, dbPath);
                //File Sync
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The same insert-or-overwrite rule as the directory pass applies, matched
                    // against the start-of-run snapshot dt1.
                    DataRow[] result1 = dt1.Select("DirNo=" + dirNo_old + " and subdirno=0 and SubDirName like '" + EscapeSqlText(dt.Rows[i]["SubDirName"].ToString()) + "'");

                    if (result1 == null || result1.Length == 0)
                    {
                        buf = dt.Rows[i]["Buffer"].ToString();
                        bufImg = new byte[1];
                        if (dt.Rows[i]["BufferImg"].GetType().Name == "Byte[]")
                        {
                            bufImg = (byte[])dt.Rows[i]["BufferImg"];
                        }
                        // Missing entries are inserted under dirNo_old with SubDirNo 0.
                        SaveBirthDetails(text, dirNo_old, dt.Rows[i]["SubdirName"].ToString(), 0, dt.Rows[i]["SubDirDetail"].ToString(), buf, bufImg, dt.Rows[i]["ModifyDate"].ToString());
                    }
                    else
                    {
                        // As in the directory pass, a date with the wrong lengths leaves the
                        // target row alone, and only an older target row is overwritten.
                        string[] fs = result1[0]["ModifyDate"].ToString().Split(' ');
                        if (fs.Length >= 2)
                        {
                            if (fs[0].Length == 10 && fs[1].Length == 8)
                            {
                                string[] fsDate = fs[0].Split('/');
                                string[] fsTime = fs[1].Split(':');

                                DateTime upd = new DateTime(Convert.ToInt32(fsDate[2]), Convert.ToInt32(fsDate[1]), Convert.ToInt32(fsDate[0]), Convert.ToInt32(fsTime[0]), Convert.ToInt32(fsTime[1]), Convert.ToInt32(fsTime[2]));

                                fs = dt.Rows[i]["ModifyDate"].ToString().Split(' ');
                                if (fs.Length >= 2)
                                {
                                    if (fs[0].Length == 10 && fs[1].Length == 8)
                                    {
                                        fsDate = fs[0].Split('/');
                                        fsTime = fs[1].Split(':');
                                        DateTime up = new DateTime(Convert.ToInt32(fsDate[2]), Convert.ToInt32(fsDate[1]), Convert.ToInt32(fsDate[0]), Convert.ToInt32(fsTime[0]), Convert.ToInt32(fsTime[1]), Convert.ToInt32(fsTime[2]));


                                        if (upd.CompareTo(up) < 0)
                                        {
                                            buf = dt.Rows[i]["Buffer"].ToString();
                                            bufImg = new byte[1];
                                            if (dt.Rows[i]["BufferImg"].GetType().Name == "Byte[]")
                                            {
                                                bufImg = (byte[])dt.Rows[i]["BufferImg"];
                                            }
                                            // Here the WHERE clause also requires SubDirNo 0, so a
                                            // directory row with the same name is not touched.
                                            query = "Update LeoPalmData Set SubDirDetail='" + EscapeSqlText(dt.Rows[i]["SubDirDetail"].ToString()) + "',modifydate='" + up.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "',Buffer='" + EscapeSqlText(buf) + "' where DirNo=" + dirNo_old + " and subdirno=0 and SubDirName like '" + EscapeSqlText(dt.Rows[i]["SubDirName"].ToString()) + "'";
                                            DBModule.GetExecuteNonQuery(query, text, 0);
                                            SavePhotoByDirNo(dirNo_old, dt.Rows[i]["SubDirName"].ToString(), bufImg);
                                            DataRow dr_log = birthTable.NewRow();
                                            dr_log["DirNo"] = dirNo_old;
                                            dr_log["SubDirName"] = dt.Rows[i]["SubDirName"].ToString();
                                            dr_log["SubDirNo"] = 0;
                                            dr_log["SubDirDetail"] = dt.Rows[i]["SubDirDetail"].ToString();
                                            dr_log["Remark"] = "Update";
                                            birthTable.Rows.Add(dr_log);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The bar is set to the end of this call's range even when the loops had no rows.
                SetProgressValue(EndPB);
                // Type 15 shows the count of directory rows handled instead of a percentage.
                if (cb_type.SelectedIndex == 15)
                {
                    lb_cmbcount.Content = "Total Record- " + processedCount.ToString();
                }
                else
                {
                    lb_cmbcount.Content = ' ' + EndPB.ToString() + " %";
                }

                // The result grid and its action panel appear only when birthTable has rows,
                // including rows left from an earlier call.
                if (birthTable.Rows.Count > 0)
                {
                    actionPanel.Visibility = Visibility.Visible;
                    GridData.ItemsSource = birthTable.DefaultView;
                }


                // Restoring CurrentDirNo before the reload makes the list show the directory that
                // was current when the sync began.
                CurrentDirNo = dirNo_value;
                LoadSubDirectories(dataFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " Synchronization()");
            }
        }

        /// <summary>
        /// Builds the five-column in-memory log that both sync methods write and the grid shows. It
        /// does nothing when the table already exists.
        /// </summary>
        private void EnsureSyncTable()
        {
            if (birthTable == null)
            {
                birthTable = new DataTable();
                birthTable.Columns.Add("Dirno", typeof(int));
                birthTable.Columns.Add("SubDirName", typeof(string));
                birthTable.Columns.Add("SubDirno", typeof(int));
                birthTable.Columns.Add("SubDirDetail", typeof(string));
                birthTable.Columns.Add("Remark", typeof(string));
            }

        }

        /// <summary>
        /// Replays the change log stored in the source database against the target. It handles
        /// Rename and Move actions on directory rows, and deletes entries whose logged ModifyDate
        /// is newer than the target's. Directions follow the same dir_flag rule as
        /// SynchronizeDirectories. Unlike that method, it empties birthTable first, creates no
        /// directories and does not show the grid; exceptions end at the same message box.
        /// </summary>
        private void SynchronizeLog(string FileName, bool dir_flag)
        {

            #region Variable Decleration
            string dbPath = "", text = "";
            DataTable dt1 = new DataTable();
            DataTable dt = new DataTable();
            string query = "";
            string[] strarr;
            #endregion
            try
            {

                if (birthTable == null)
                {
                    EnsureSyncTable();
                }
                else
                {
                    // The table is cleared so the log holds only this run's actions.
                    birthTable.Rows.Clear();
                }

                if (dir_flag == false)
                {
                    dbPath = "Data Source =" + FileName + ".db";
                    text = "Data Source =" + GlobalState.InstallFolder + "\\DataBase\\Data\\" + dataFileName + ".db";
                }
                else
                {
                    dbPath = "Data Source =" + GlobalState.InstallFolder + "\\DataBase\\Data\\" + dataFileName + ".db";
                    text = "Data Source =" + FileName + ".db";
                }
                // The log table is created empty in the source if it is missing, so the queries
                // below return no rows instead of failing.
                EnsureLogTable(dbPath);

                query = "Select * from LeoPalmDatalog where subdirname  like '\\%' order by DirNo,SubDirName";
                // dt1 holds the source's logged directory actions, and dt is a snapshot of every
                // target row, used for entry lookups.
                dt1 = DBModule.GetDataTable(query, dbPath);
                query = "Select * from LeoPalmData";
                dt = DBModule.GetDataTable(query, text);

                int pb1 = dt1.Rows.Count;
                int startPB = 0, EndPB = 50;

                if (cb_type.SelectedIndex == 5)
                {
                    startPB = 0; EndPB = 100;
                }
                else
                {
                    if (dir_flag == false)
                    { startPB = 0; EndPB = 50; }
                    else
                    { startPB = 50; EndPB = 100; }
                }
                processedCount = 0;
                int dirNo_value = CurrentDirNo;
                query = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
                int subDirNo = Convert.ToInt32(DBModule.GetExecuteScalar(query, text, 0));
                if (subDirNo == 0) { subDirNo = 1; }
                int parentSubDirNo = 0; int chk_recNo;

                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    // Each logged directory's path is walked from the target root, and only
                    // directories that already exist are followed.
                    parentSubDirNo = 0;
                    string path = BuildLocalSubDirPath(dbPath, dt1.Rows[i]["SubDirName"].ToString(), Convert.ToInt32(dt1.Rows[i]["DirNo"]), Convert.ToInt32(dt1.Rows[i]["SubDirNo"]));
                    strarr = path.Split('@');
                    for (int j = 0; j < strarr.Length; j++)
                    {
                        if (strarr[j].ToString().StartsWith("\\"))
                        {
                            query = "Select count(*) from LeoPalmData where DirNo=" + parentSubDirNo + " and SubDirName like '" + EscapeSqlText(strarr[j].ToString()) + "'";
                            chk_recNo = Convert.ToInt32(DBModule.GetExecuteScalar(query, text, 0));
                            // A part missing in the target leaves parentSubDirNo at the last
                            // matched directory, and the walk goes on with the next part.
                            if (chk_recNo != 0)
                            {
                                query = "Select SubDirNo from LeoPalmData where DirNo=" + parentSubDirNo + " and SubDirName like '" + EscapeSqlText(strarr[j].ToString()) + "'";
                                parentSubDirNo = Convert.ToInt32(DBModule.GetExecuteScalar(query, text, 0));
                                #region Rename
                                // A rename applies when the walk reaches the logged directory
                                // itself, and the new name is taken from the log row's Remark. The
                                // WHERE clause matches on SubDirNo, the directory's own number,
                                // not on its parent.
                                if (dt1.Rows[i]["action"].ToString() == "Rename" && strarr[j].ToString() == dt1.Rows[i]["subDirname"].ToString())
                                {
                                    query = "update LeoPalmData set subdirname='" + EscapeSqlText(dt1.Rows[i]["remark"].ToString()) + "' where SubDirNo=" + parentSubDirNo + " and SubDirName like '" + EscapeSqlText(strarr[j].ToString()) + "'";
                                    DBModule.GetExecuteNonQuery(query, text, 0);
                                    // The rename is logged under the old name.
                                    DataRow dr_log = birthTable.NewRow();
                                    dr_log["DirNo"] = parentSubDirNo;
                                    dr_log["SubDirName"] = strarr[j].ToString();
                                    dr_log["SubDirNo"] = 0;
                                    dr_log["SubDirDetail"] = "";
                                    dr_log["Remark"] = "Rename Dir Log ";
                                    birthTable.Rows.Add(dr_log);
                                }
                                #endregion

                                #region Move
                                // A move removes the directory from its old place in the target,
                                // deleting its entries first and then the directory row.
                                if (dt1.Rows[i]["action"].ToString() == "Move")
                                {

                                    if (strarr[j].ToString() == dt1.Rows[i]["subDirname"].ToString())
                                    {
                                        DataTable dt_mem = new DataTable();
                                        // Entries are listed from the source's LeoPalmData under
                                        // the log row's SubDirNo. Each is deleted from the target
                                        // only when the snapshot shows a row with the same name
                                        // under the target directory.
                                        dt_mem = DBModule.GetDataTable("select * from leopalmdata where dirno=" + dt1.Rows[i]["subDirNo"] + " and  subdirname not  like '\\%'", dbPath);

                                        if (dt_mem.Rows.Count > 0)
                                        {
                                            for (int k = 0; k < dt_mem.Rows.Count; k++)
                                            {
                                                DataRow[] result1 = dt.Select("DirNo=" + parentSubDirNo + " and SubDirName like '" + EscapeSqlText(dt_mem.Rows[k]["SubDirName"].ToString()) + "'");
                                                if (result1 != null && result1.Length > 0)
                                                {
                                                    query = "delete from  LeoPalmData where DirNo=" + parentSubDirNo + " and SubDirName like '" + EscapeSqlText(dt_mem.Rows[k]["SubDirName"].ToString()) + "'";
                                                    DBModule.GetExecuteNonQuery(query, text, 0);
                                                    DataRow dr_log = birthTable.NewRow();
                                                    dr_log["DirNo"] = parentSubDirNo;
                                                    dr_log["SubDirName"] = dt_mem.Rows[k]["SubDirName"].ToString();
                                                    dr_log["SubDirNo"] = dt_mem.Rows[k]["SubDirNo"].ToString();
                                                    dr_log["SubDirDetail"] = dt_mem.Rows[k]["SubDirDetail"].ToString();
                                                    dr_log["Remark"] = "Move/Delete Log ";
                                                    birthTable.Rows.Add(dr_log);
                                                }
                                            }
                                        }


                                        // The directory row itself is deleted by its own number
                                        // and name, whether or not it had entries.
                                        query = "delete from  LeoPalmData where SubDirNo=" + parentSubDirNo + " and SubDirName like '" + EscapeSqlText(dt1.Rows[i]["subDirname"].ToString()) + "'";
                                        DBModule.GetExecuteNonQuery(query, text, 0);
                                        DataRow dr_log1 = birthTable.NewRow();
                                        dr_log1["DirNo"] = parentSubDirNo;
                                        dr_log1["SubDirName"] = dt1.Rows[i]["subDirname"].ToString();
                                        dr_log1["SubDirNo"] = dt1.Rows[i]["SubDirNo"].ToString();
                                        dr_log1["SubDirDetail"] = dt1.Rows[i]["SubDirDetail"].ToString();
                                        dr_log1["Remark"] = "Move/Delete Log ";
                                        birthTable.Rows.Add(dr_log1);

                                    }
                                }
                                #endregion
                            }
                        }
                    }
                    processedCount++;

                    // This uses the same progress formula as the directory pass, with a LogFile
                    // prefix on the label.
                    int total = (int)(startPB + (double)(i + 1) / pb1 * (EndPB - startPB));


                    SetProgressValue(total);
                    lb_cmbcount.Content = "LogFile:- " + total.ToString() + " %";

                }
                //FileLog           

                query = "Select * from LeoPalmDatalog where subdirname not like '\\%'";
                // In the file log, each logged entry is matched to target rows by exact
                // SubDirDetail and a LIKE on the name, in any directory.
                dt1 = new DataTable();
                dt1 = DBModule.GetDataTable(query, dbPath);
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    DataRow[] result1 = dt.Select("SubDirDetail='" + EscapeSqlText(dt1.Rows[i]["SubDirDetail"].ToString()) + "'  and SubDirName like '" + EscapeSqlText(dt1.Rows[i]["SubDirName"].ToString()) + "'");

                    if (result1 != null && result1.Length > 0)
                    {
                        // A target row is deleted only when its ModifyDate is older than the
                        // logged one. Dates whose parts are not 10 and 8 characters long skip the
                        // entry.
                        string[] fs = result1[0]["ModifyDate"].ToString().Split(' ');
                        if (fs.Length >= 2)
                        {
                            if (fs[0].Length == 10 && fs[1].Length == 8)
                            {
                                string[] fsDate = fs[0].Split('/');
                                string[] fsTime = fs[1].Split(':');

                                DateTime upd = new DateTime(Convert.ToInt32(fsDate[2]), Convert.ToInt32(fsDate[1]), Convert.ToInt32(fsDate[0]), Convert.ToInt32(fsTime[0]), Convert.ToInt32(fsTime[1]), Convert.ToInt32(fsTime[2]));

                                fs = dt1.Rows[i]["ModifyDate"].ToString().Split(' ');
                                if (fs.Length >= 2)
                                {
                                    if (fs[0].Length == 10 && fs[1].Length == 8)
                                    {
                                        fsDate = fs[0].Split('/');
                                        fsTime = fs[1].Split(':');
                                        DateTime up = new DateTime(Convert.ToInt32(fsDate[2]), Convert.ToInt32(fsDate[1]), Convert.ToInt32(fsDate[0]), Convert.ToInt32(fsTime[0]), Convert.ToInt32(fsTime[1]), Convert.ToInt32(fsTime[2]));


                                        if (upd.CompareTo(up) < 0)
                                        {
                                            // The DELETE has no DirNo condition, so every target
                                            // row with this detail and name is removed, not just
                                            // the one found in the snapshot.
                                            query = "delete from LeoPalmData where subdirdetail='" + EscapeSqlText(dt1.Rows[i]["SubDirDetail"].ToString()) + "' and SubDirName like '" + EscapeSqlText(dt1.Rows[i]["SubDirName"].ToString()) + "'";
                                            DBModule.GetExecuteNonQuery(query, text, 0);
                                            DataRow dr_log = birthTable.NewRow();
                                            dr_log["DirNo"] = parentSubDirNo;
                                            dr_log["SubDirName"] = dt1.Rows[i]["subDirname"].ToString();
                                            dr_log["SubDirNo"] = dt1.Rows[i]["SubDirNo"].ToString();
                                            dr_log["SubDirDetail"] = dt1.Rows[i]["SubDirDetail"].ToString();
                                            dr_log["Remark"] = "Move/Delete Log ";
                                            birthTable.Rows.Add(dr_log);

                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                // CurrentDirNo is restored and the list reloaded, as at the end of
                // SynchronizeDirectories.
                CurrentDirNo = dirNo_value;
                LoadSubDirectories(dataFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " Synchronization()");
            }
        }

        /// <summary>
        /// Creates LeoPalmDataLog in the given database when the schema listing shows no table of
        /// that name. The table holds the columns the sync reads, plus Remark and Action.
        /// </summary>
        private void EnsureLogTable(String conString)
        {
            DataTable dt = DBModule.GetDataTableSchema("Tables", conString);
            // DataTable.Select compares strings case-insensitively by default, so a table name
            // with different casing still counts as present.
            DataRow[] results = dt.Select("Table_Name ='LeoPalmDataLog' ");
            if (results.Length < 1)
            {
                DBModule.GetExecuteNonQuery("CREATE TABLE LeoPalmDataLog(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT,Remark TEXT,Action TEXT)", conString, 0);
            }
        }

        private static string EscapeSqlText(string value)
        {
            // Doubles single quotes for both SQL literals and DataTable.Select filters, and turns
            // null into an empty string. Example: it's becomes it''s.
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}

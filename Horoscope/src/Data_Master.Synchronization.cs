/*
 * Copies directory-tree records from another source into the local LeoPalmData table of the
 * database named by the dbFileName field: a local .db file's LeoPalmData table, its LeoPalmDatalog
 * table, or a table read through the online database service. All three methods turn each source
 * row into an '@'-separated path, walk it from the root (DirNo 0), reuse or create each directory
 * level, then insert or refresh the final record. An existing record is overwritten only when the
 * source ModifyDate is later than the stored one. They share the processedCount and currentDirNo
 * fields and the progress bar and label, and end by reloading the subdirectory view.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    public sealed partial class Data_Master : UserControl
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a single-quoted SQL literal, for
        /// example it's becomes it''s; a null value throws a NullReferenceException.
        /// </summary>
        private static string SqlText(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Merges the LeoPalmData table of the .db file at filepath (given without its extension)
        /// into the local database; only the text fields are copied, and new leaf records get the
        /// one-byte placeholder image.
        /// </summary>
        private void SynchronizeLocal(string filepath)
        {
            try
            {
                // The source connection string appends ".db" to filepath, while every write below
                // goes to "Data\\" plus dbFileName.
                string astrodb = "Data Source =" + filepath + ".db";
                string query = "Select * from LeoPalmData order by DirNo,SubDirName";
                DataTable fdt = DallaRa.DBModule.GetDataTable(query, astrodb);
                // The DataTable filter keeps only rows with DirNo zero or more and orders them by
                // DirNo, then SubDirName, so negative DirNo rows are never synchronized.
                DataRow[] dr = fdt.Select("DirNo>=0", "DirNo Asc,SubDirName Asc");
                int n;
                // The progress bar runs from omax to max: up to 50 by default, or up to 100 when
                // the total-record option is checked.
                int omax = 0, max = 50;

                if (Convert.ToBoolean(rbtnTotalRecord.IsChecked))
                {
                    omax = 0;
                    max = 100;
                }

                // processedCount is a shared field reset here and shown in the label when the
                // total-record option is on.
                processedCount = 0;
                // The current directory number is kept so it can be put back before the
                // subdirectory list is reloaded at the end.
                int savedDirNo = currentDirNo;

                // The next free SubDirNo is one more than the largest in the local table, or 1
                // when the table is empty; it grows by one for each directory created.
                query = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
                int SubDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));
                int tempSubDirNo;

                int iDirNo = 0, id;
                string dirName;
                string strBuffer = "";
                byte[] byteImage = new byte[1];
                string[] sMDate;

                for (n = 0; n < dr.Length; n++)
                {
                    // Each source row is resolved from the root level, so iDirNo always starts at
                    // 0.
                    iDirNo = 0;

                    dirName = ResolveDirPath(astrodb, dr[n]["SubDirName"].ToString(), Convert.ToInt32(dr[n]["DirNo"]), Convert.ToInt32(dr[n]["SubDirNo"]));
                    // Segments of the resolved path are handled in order; each directory segment
                    // moves iDirNo one level down, and the last non-directory segment is stored
                    // under that level.
                    string[] splName = dirName.Split(new char[] { '@' });
                    for (int nameIndex = 0; nameIndex < splName.Length; nameIndex++)
                    {
                        // A segment starting with a backslash is a directory level, looked up by
                        // its name and parent DirNo.
                        if (splName[nameIndex].ToString().StartsWith("\\"))
                        {
                            query = "Select count(*) from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                            id = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));

                            // Missing directory: it is inserted with the next free SubDirNo, which
                            // then becomes the parent for the following segment.
                            if (id == 0)
                            {
                                strBuffer = "";

                                InsertRecord(iDirNo, splName[nameIndex].ToString(), SubDirNo, "", strBuffer, new byte[1]);
                                iDirNo = SubDirNo;
                                SubDirNo = SubDirNo + 1;
                            }
                            else
                            {
                                // Existing directory: its stored SubDirNo becomes the parent for
                                // the following segment.
                                query = "Select SubDirNo from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                                iDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));
                            }
                        }
                        else
                        {

                            // A segment without a leading backslash is a record, matched by parent
                            // and name the same way.
                            query = "Select count(*) from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                            id = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));

                            if (id == 0)
                            {
                                strBuffer = dr[n]["Buffer"].ToString();

                                // A new record gets SubDirNo 0, the source detail and buffer, and
                                // the placeholder image held in byteImage.
                                InsertRecord(iDirNo, splName[nameIndex].ToString(), 0, dr[n]["SubDirDetail"].ToString(), strBuffer, byteImage);
                            }
                            else
                            {
                                // The stored ModifyDate is read back as text and parsed as
                                // day/month/year followed by hour:minute:second.
                                query = "Select ModifyDate from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                                dirName = DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false).ToString();
                                sMDate = dirName.Split(new char[] { ' ' });
                                // A value without a time part is treated as midday.
                                if (sMDate.Length < 2)
                                {
                                    sMDate = new string[2];
                                    sMDate[0] = dirName.Split(new char[] { ' ' })[0];
                                    sMDate[1] = "12:00:00";
                                }
                                // Date parts are taken by position: index 2 is the year, index 1
                                // the month, index 0 the day; any other layout or non-numeric part
                                // throws and stops the whole run.
                                DateTime dt1 = new DateTime(Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[2]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[1]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[1]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[2]));

                                sMDate = dr[n]["ModifyDate"].ToString().Split(new char[] { ' ' });
                                if (sMDate.Length < 2)
                                {
                                    sMDate = new string[2];
                                    sMDate[0] = dr[n]["ModifyDate"].ToString().Split(new char[] { ' ' })[0];
                                    sMDate[1] = "12:00:00";
                                }
                                // A source date shorter than ten characters, such as an empty
                                // value, is replaced by a fixed default date before parsing.
                                if (sMDate[0].Length < 10)
                                {
                                    sMDate[0] = "01/01/2016";
                                }

                                DateTime dt2 = new DateTime(Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[2]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[1]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[1]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[2]));
                                // Only a strictly newer source date updates the record; equal or
                                // older dates leave it untouched.
                                if (dt1.CompareTo(dt2) < 0)
                                {
                                    strBuffer = dr[n]["Buffer"].ToString();

                                    // The update rewrites SubDirDetail and Buffer only; ModifyDate
                                    // and the image column are not changed here.
                                    query = "Update LeoPalmData Set SubDirDetail='" + SqlText(dr[n]["SubDirDetail"].ToString()) + "',Buffer='" + SqlText(strBuffer) + "' where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                                    DallaRa.DBModule.GetExecuteNonQuery(query, "Data\\" + dbFileName, false);
                                }
                            }
                        }
                    }

                    processedCount++;
                    // Progress is linear in rows done: with 200 rows and the default range, after
                    // row index 99 the value is 0 + 100/200 × 50 = 25.
                    tempSubDirNo = (int)(omax + (double)(n + 1) / (double)dr.Length * (max - omax));
                    SetProgressValue(tempSubDirNo);
                    ProgressLabel.Content = " " + tempSubDirNo + " %";
                }
                // After the loop the bar is set to the top of its range, which also covers an
                // empty source where the loop never runs.
                SetProgressValue(max);
                // With the total-record option the label shows the row count instead of a
                // percentage.
                if (Convert.ToBoolean(rbtnTotalRecord.IsChecked))
                {
                    ProgressLabel.Content = "Total Record- " + processedCount.ToString();
                }
                else
                {
                    ProgressLabel.Content = " " + max + " %";
                }

                // The saved directory number is restored and the view reloaded; if an exception
                // occurs earlier, both steps are skipped.
                currentDirNo = savedDirNo;
                LoadSubDirectories(dbFileName);
            }
            catch (Exception ex)
            {
                // Any failure ends the run at that row; rows already written stay in the local
                // database.
                MessageBox.Show(ex.Message + " Synchronization()");
            }
        }

        /// <summary>
        /// Same walk as SynchronizeLocal, but it reads LeoPalmDatalog from the .db file and, when
        /// the source is newer, also saves the row's image; a row whose Remark is "Delete" removes
        /// the matching local record.
        /// </summary>
        private void SynchronizeLog(string filepath)
        {
            try
            {
                string astrodb = "Data Source =" + filepath + ".db";
                // Rows come from the log table of the source file, while lookups and writes still
                // target the local LeoPalmData table.
                string query = "Select * from LeoPalmDatalog order by DirNo,SubDirName";
                DataTable fdt = DallaRa.DBModule.GetDataTable(query, astrodb);
                DataRow[] dr = fdt.Select("DirNo>=0", "DirNo Asc,SubDirName Asc");
                int n;
                int omax = 0, max = 50;

                if (Convert.ToBoolean(rbtnTotalRecord.IsChecked))
                {
                    omax = 0;
                    max = 100;
                }

                processedCount = 0;
                int savedDirNo = currentDirNo;

                query = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
                int SubDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));
                int tempSubDirNo;

                int iDirNo = 0, id;
                string dirName;
                string strBuffer = "";
                byte[] byteImage = new byte[1];
                string[] sMDate;

                for (n = 0; n < dr.Length; n++)
                {
                    // Each log row is resolved from the root level, starting again at DirNo 0.
                    iDirNo = 0;

                    dirName = ResolveDirPath(astrodb, dr[n]["SubDirName"].ToString(), Convert.ToInt32(dr[n]["DirNo"]), Convert.ToInt32(dr[n]["SubDirNo"]));
                    string[] splName = dirName.Split(new char[] { '@' });
                    for (int nameIndex = 0; nameIndex < splName.Length; nameIndex++)
                    {
                        if (splName[nameIndex].ToString().StartsWith("\\"))
                        {
                            query = "Select count(*) from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                            id = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));

                            if (id == 0)
                            {
                                strBuffer = "";

                                // A directory created from a log row receives the next free
                                // SubDirNo, which becomes the parent for the next segment.
                                InsertRecord(iDirNo, splName[nameIndex].ToString(), SubDirNo, "", strBuffer, new byte[1]);
                                iDirNo = SubDirNo;
                                SubDirNo = SubDirNo + 1;
                            }
                            else
                            {
                                query = "Select SubDirNo from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                                iDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));
                            }
                        }
                        else
                        {

                            query = "Select count(*) from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                            id = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));

                            if (id == 0)
                            {
                                strBuffer = dr[n]["Buffer"].ToString();

                                // New records from the log always get the one-byte placeholder
                                // image; the log's BufferImg is used only on update.
                                InsertRecord(iDirNo, splName[nameIndex].ToString(), 0, dr[n]["SubDirDetail"].ToString(), strBuffer, new byte[1]);
                            }
                            else
                            {
                                query = "Select ModifyDate from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                                dirName = DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false).ToString();
                                sMDate = dirName.Split(new char[] { ' ' });
                                if (sMDate.Length < 2)
                                {
                                    sMDate = new string[2];
                                    sMDate[0] = dirName.Split(new char[] { ' ' })[0];
                                    sMDate[1] = "12:00:00";
                                }
                                DateTime dt1 = new DateTime(Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[2]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[1]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[1]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[2]));

                                sMDate = dr[n]["ModifyDate"].ToString().Split(new char[] { ' ' });
                                if (sMDate.Length < 2)
                                {
                                    sMDate = new string[2];
                                    sMDate[0] = dr[n]["ModifyDate"].ToString().Split(new char[] { ' ' })[0];
                                    sMDate[1] = "12:00:00";
                                }
                                if (sMDate[0].Length < 10)
                                {
                                    sMDate[0] = "01/01/2016";
                                }

                                // The delete runs only for records that already exist locally;
                                // processing then continues to the date comparison for the same
                                // segment.
                                if (dr[n]["Remark"].ToString() == "Delete")
                                {
                                    query = "delete from LeoPalmData  where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                                    DallaRa.DBModule.GetExecuteNonQuery(query, "Data\\" + dbFileName, false);
                                }

                                DateTime dt2 = new DateTime(Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[2]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[1]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[1]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[2]));
                                // A newer log entry rewrites the detail and buffer, then stores
                                // the image through SavePhoto2.
                                if (dt1.CompareTo(dt2) < 0)
                                {
                                    strBuffer = dr[n]["Buffer"].ToString();
                                    // A BufferImg value that is not a byte array, such as DBNull,
                                    // is replaced by the one-byte placeholder image.
                                    byteImage = dr[n]["BufferImg"] as byte[] ?? new byte[1];

                                    query = "Update LeoPalmData Set SubDirDetail='" + SqlText(dr[n]["SubDirDetail"].ToString()) + "',Buffer='" + SqlText(strBuffer) + "' where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                                    DallaRa.DBModule.GetExecuteNonQuery(query, "Data\\" + dbFileName, false);

                                    // SavePhoto2 receives the source row's SubDirName as read, not
                                    // the path segment used in the update above.
                                    SavePhoto2(iDirNo, dr[n]["SubDirName"].ToString(), byteImage);
                                }
                            }
                        }
                    }

                    processedCount++;
                    // The same linear progress formula as the local copy, over the log rows.
                    tempSubDirNo = (int)(omax + (double)(n + 1) / (double)dr.Length * (max - omax));
                    SetProgressValue(tempSubDirNo);
                    ProgressLabel.Content = " " + tempSubDirNo + " %";
                }
                SetProgressValue(max);
                if (Convert.ToBoolean(rbtnTotalRecord.IsChecked))
                {
                    ProgressLabel.Content = "Total Record- " + processedCount.ToString();
                }
                else
                {
                    ProgressLabel.Content = " " + max + " %";
                }

                currentDirNo = savedDirNo;
                LoadSubDirectories(dbFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " Synchronization()");
            }
        }

        /// <summary>
        /// Same walk again, with rows read through the online database service from the table named
        /// by filepath; new and newer records both carry the row's image, and the bar always ends
        /// at 80 with no total-record label.
        /// </summary>
        private void SynchronizeOnline(string filepath)
        {
            try
            {
                // The table name is wrapped in square brackets, so filepath is used as a table
                // name rather than a file path.
                string query = "Select * from [" + filepath + "] order by DirNo,SubDirName";
                DataTable fdt = DallaRa.OnlineDBService.GetDataTable(query, DallaRa.OnlineDBService.DBServerName);
                DataRow[] dr = fdt.Select("DirNo>=0", "DirNo Asc,SubDirName Asc");
                int n;
                // The online range is fixed at 0 to 80 and does not depend on the total-record
                // option.
                int omax = 0, max = 80;

                processedCount = 0;
                int savedDirNo = currentDirNo;
                query = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
                int SubDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));
                int iDirNo = 0, id = 0;
                string dirName;
                string strBuffer = "";
                byte[] byteImage = new byte[1];
                string[] sMDate;

                for (n = 0; n < dr.Length; n++)
                {
                    iDirNo = 0;

                    // The online path resolver is called with an empty first argument, as there is
                    // no local connection string for this source.
                    dirName = ResolveOnlineDirPath("", dr[n]["SubDirName"].ToString(), Convert.ToInt32(dr[n]["DirNo"]), Convert.ToInt32(dr[n]["SubDirNo"]));
                    string[] splName = dirName.Split(new char[] { '@' });
                    for (int nameIndex = 0; nameIndex < splName.Length; nameIndex++)
                    {
                        if (splName[nameIndex].ToString().StartsWith("\\"))
                        {
                            query = "Select count(*) from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                            id = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));

                            if (id == 0)
                            {
                                strBuffer = "";

                                // Missing directory levels are created exactly as in the local
                                // copy, taking the next free SubDirNo.
                                InsertRecord(iDirNo, splName[nameIndex].ToString(), SubDirNo, "", strBuffer, new byte[1]);

                                iDirNo = SubDirNo;
                                SubDirNo = SubDirNo + 1;
                            }
                            else
                            {
                                query = "Select SubDirNo from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                                iDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));
                            }
                        }
                        else
                        {
                            query = "Select count(*) from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                            id = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false));

                            if (id == 0)
                            {
                                // A DataRow cell holding DBNull is not null, so the branch still
                                // runs and ToString turns DBNull into an empty string.
                                if (dr[n]["Buffer"] != null)
                                {
                                    strBuffer = dr[n]["Buffer"].ToString();
                                }

                                // The row's BufferImg is used when it holds a byte array;
                                // otherwise the one-byte placeholder is stored.
                                byteImage = dr[n]["BufferImg"] as byte[] ?? new byte[1];
                                InsertRecord(iDirNo, splName[nameIndex].ToString(), 0, dr[n]["SubDirDetail"].ToString(), strBuffer, byteImage);
                            }
                            else
                            {
                                query = "Select ModifyDate from LeoPalmData where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                                dirName = DallaRa.DBModule.GetExecuteScalar(query, "Data\\" + dbFileName, false).ToString();
                                sMDate = dirName.Split(new char[] { ' ' });
                                if (sMDate.Length < 2)
                                {
                                    sMDate = new string[2];
                                    sMDate[0] = dirName.Split(new char[] { ' ' })[0];
                                    sMDate[1] = "12:00:00";
                                }
                                // The stored date must be in day/month/year hour:minute:second
                                // order; a missing time part was set to midday above.
                                DateTime dt1 = new DateTime(Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[2]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[1]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[1]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[2]));


                                sMDate = dr[n]["ModifyDate"].ToString().Split(new char[] { ' ' });
                                if (sMDate.Length < 2)
                                {
                                    sMDate = new string[2];
                                    sMDate[0] = dr[n]["ModifyDate"].ToString().Split(new char[] { ' ' })[0];
                                    sMDate[1] = "12:00:00";
                                }
                                if (sMDate[0].Length < 10)
                                {
                                    // A short or empty online date falls back to the fixed
                                    // default, which a stored record later than it never loses to.
                                    sMDate[0] = "01/01/2016";
                                }
                                DateTime dt2 = new DateTime(Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[2]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[1]), Convert.ToInt32(sMDate[0].Split(new char[] { '/' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[0]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[1]), Convert.ToInt32(sMDate[1].Split(new char[] { ':' })[2]));
                                // Only a strictly newer online row changes the stored record.
                                if (dt1.CompareTo(dt2) < 0)
                                {
                                    if (dr[n]["Buffer"] != null)
                                    {
                                        strBuffer = dr[n]["Buffer"].ToString();
                                    }
                                    // A row without a picture saves the one-byte placeholder image.
                                    byteImage = dr[n]["BufferImg"] as byte[] ?? new byte[1];

                                    query = "Update LeoPalmData Set SubDirDetail='" + SqlText(dr[n]["SubDirDetail"].ToString()) + "',Buffer='" + SqlText(strBuffer) + "' where DirNo=" + iDirNo + " and SubDirName like '" + SqlText(splName[nameIndex].ToString()) + "'";
                                    DallaRa.DBModule.GetExecuteNonQuery(query, "Data\\" + dbFileName, false);

                                    // The image is written separately after the text fields, using
                                    // the source row's SubDirName.
                                    SavePhoto2(iDirNo, dr[n]["SubDirName"].ToString(), byteImage);
                                }
                            }
                        }
                    }

                    processedCount++;
                    // With the 0 to 80 range and 40 rows, after row index 9 the value is 10/40 ×
                    // 80 = 20.
                    int tempSubDirNo = (int)(omax + (double)(n + 1) / (double)dr.Length * (max - omax));
                    SetProgressValue(tempSubDirNo);
                    ProgressLabel.Content = " " + tempSubDirNo + " %";
                }
                SetProgressValue(max);

                // As in the other methods, the directory number is restored and the list reloaded
                // only when the loop completes without an exception.
                currentDirNo = savedDirNo;
                LoadSubDirectories(dbFileName);
            }
            catch (Exception ex)
            {
                // The message names the online synchronization so its failures can be told apart
                // from the file-based ones.
                MessageBox.Show(ex.Message + " OnlineSynchronization()");
            }
        }
    }
}

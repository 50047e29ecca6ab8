/*
 * Copies the records of the local LeoPalmData table into another store: either a local SQLite
 * file, merged by path, or an online table, written as one batched insert. Records form a tree.
 * Each folder row has its own SubDirNo, each row points to its parent through DirNo with 0 as the
 * root, and folder names start with a backslash. The Resolve…DirPath methods climb that parent
 * chain to build an '@'-joined path, which SynchronizeLocalDatabase splits and walks down in the
 * target to find or create each level. Both sync methods share processedCount and dbFileName,
 * report progress through SetProgressValue and ProgressLabel, and end by reloading the listing
 * with LoadSubDirectories.
 */
using DallaRa;
using System.Data;
using Microsoft.Win32;
using System;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using System.Management;
using System.Windows.Media.Animation;
using System.Drawing.Imaging;
using System.Collections.Generic;

namespace Horoscope
{
    public sealed partial class Data_Master : UserControl
    {
        /// <summary>
        /// Sets the progress bar's Value through Dispatcher.Invoke at Background priority, so it
        /// can be called off the UI thread; the call waits until the dispatcher has run it. The
        /// delegate is rebuilt into the progressUpdater field on every call.
        /// </summary>
        void SetProgressValue(int Value)
        {
            progressUpdater = new ProcessState(progressBar.SetValue);
            object[] Par = new object[] { ProgressBar.ValueProperty, (double)Value };
            Dispatcher.Invoke(progressUpdater, System.Windows.Threading.DispatcherPriority.Background, Par);
        }

        /// <summary>
        /// Builds a row's '@'-joined path by climbing from its parent number DirNO. Each step finds
        /// the folder row whose SubDirNo is DirNO, puts that folder's name in front, and moves to
        /// the folder's own DirNo until 0 is reached. For example, row "File1" with DirNo 5, where
        /// folder 5 is "\Sub" under folder 2 and folder 2 is "\Top" under 0, gives
        /// "\Top@\Sub@File1". It reads the database named by strPath.
        /// </summary>
        private String ResolveDirPath(string strPath, string FolderName, int DirNO, int Indx)
        {

            bool CheckDir = true;
            string FPath = FolderName;
            string rFolder = "";
            while (DirNO != 0)
            {
                rFolder = "";
                // The LIKE pattern accepts only names starting with a backslash, so only folder
                // rows can act as parents. If no such row exists, the climb stops and the path
                // built so far is returned, so a broken chain yields a shorter path rather than an
                // error.
                string strSqrFolder = "select subdirname from leopalmdata where SubDirNo=" + DirNO + " and subdirname like '\\%'";
                if (DBModule.GetExecuteScalar(strSqrFolder, strPath, 0) == null)
                {
                    CheckDir = false;
                }
                else
                {
                    rFolder = Convert.ToString(DBModule.GetExecuteScalar(strSqrFolder, strPath, 0));
                    FPath = rFolder + "@" + FPath;
                    // Matching on the folder's name as well as SubDirNo takes the parent from that
                    // same folder row; quotes are doubled so names containing ' stay valid SQL.
                    string strSqrDirNo = "select dirno from leopalmdata where SubDirNo=" + DirNO + " and subdirname='" + rFolder.Replace("'", "''") + "'";
                    // Convert.ToInt32 turns a null result into 0, which also ends the climb.
                    DirNO = Convert.ToInt32(DBModule.GetExecuteScalar(strSqrDirNo, strPath, 0));
                    if (DirNO == 0)
                    {
                        CheckDir = false;
                    }
                }

                if (!CheckDir)
                {
                    break;
                }
            }
            return FPath;

        }
        /// <summary>
        /// Same climb as ResolveDirPath, but over the online table named by the aber field on
        /// OnlineDBService.DBServerName.
        /// </summary>
        private String ResolveOnlineDirPath(string strPath, string FolderName, int DirNO, int Indx)
        {

            bool CheckDir = true;
            string FPath = FolderName;
            string rFolder = "";
            while (DirNO != 0)
            {
                rFolder = "";
                if (OnlineDBService.GetExecuteScalar("select subdirname from [" + aber + "] where SubDirNo=" + DirNO + " and subdirname like '\\%'", OnlineDBService.DBServerName) == null)
                {
                    CheckDir = false;
                }
                else
                {
                    rFolder = Convert.ToString(OnlineDBService.GetExecuteScalar("select subdirname from [" + aber + "] where SubDirNo=" + DirNO + " and subdirname like '\\%'", OnlineDBService.DBServerName));
                    FPath = rFolder + "@" + FPath;
                    string strSqrDirNo = "select dirno from [" + aber + "] where SubDirNo=" + DirNO + " and subdirname='" + rFolder.Replace("'", "''") + "'";
                    DirNO = Convert.ToInt32(OnlineDBService.GetExecuteScalar(strSqrDirNo, OnlineDBService.DBServerName));
                    if (DirNO == 0)
                    {
                        CheckDir = false;
                    }
                }

                if (!CheckDir)
                {
                    break;
                }
            }
            return FPath;

        }
        /// <summary>
        /// Same climb over the local Data\ dbFileName database; SynchronizeLocalDatabase uses it to
        /// get each source row's full path.
        /// </summary>
        private String ResolveLocalDirPath(string FolderName, int DirNO, int Indx)
        {
        
            bool CheckDir=true;
            string FPath = FolderName;
            string rFolder = "";
            while (DirNO != 0)
            {
                rFolder = "";
                if (DBModule.GetExecuteScalar("select subdirname from leopalmdata where SubDirNo=" + DirNO + " and subdirname like '\\%'", @"Data\" + dbFileName, false) == null)
                {
                    CheckDir = false;
                }
                else
                {
                    rFolder = Convert.ToString(DBModule.GetExecuteScalar("select subdirname from leopalmdata where SubDirNo=" + DirNO + " and subdirname like '\\%'", @"Data\" + dbFileName, false));
                    FPath = rFolder + "@" + FPath;
                    string strSqrDirNo = "select dirno from leopalmdata where SubDirNo=" + DirNO + " and subdirname='" + rFolder.Replace("'", "''") + "'";
                    DirNO = Convert.ToInt32(DBModule.GetExecuteScalar(strSqrDirNo, @"Data\" + dbFileName, false));
                    if (DirNO == 0)
                    {
                        CheckDir = false;
                    }
                }

                if (!CheckDir)
                {
                    break;
                }
            }
            return FPath;

        }
        /// <summary>
        /// Merges every local row with DirNo &gt;= 0 into the SQLite file strFile + ".db", matching
        /// rows by path rather than by number. Folder numbers in the target can differ from the
        /// local ones, so each row is located by walking its resolved path down from the target
        /// root.
        /// </summary>
        private void SynchronizeLocalDatabase(String strFile)
        {
            try
            {
                string DBPath = "Data Source =" + strFile + ".db";
                string strCmd = "Select * from LeoPalmData order by DirNo,SubDirName";
                DataTable OldDT = DBModule.GetDataTable(strCmd, @"Data\" + dbFileName, false);
                // Sorting by DirNo, then SubDirName, fixes the order in which rows are processed
                // and progress is reported.
                DataRow[] RowCol = OldDT.Select("DirNo>=0", "DirNo Asc,SubDirName Asc");
                int Len = RowCol.Length;
                // Progress for this phase runs from 50 to 100 percent.
                double PorcentOnline = 50;
                int PercentValue = 100;
                processedCount = 0;
                int OldDirNo = currentDirNo;
              
           
               
                // New folder numbers come from one past the highest SubDirNo in the target file
                // and go up by one for each folder inserted. On an empty table Max() is null, so
                // it is taken as 0 and numbering starts at 1.
                strCmd = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
                int SubDirNOMax = Convert.ToInt32(DBModule.GetExecuteScalar(strCmd, DBPath, 0));
                int DirNo = 0;
                string SDRImgBufferPath = "";
                byte[] btPicBuffer = new byte[1];
                for (int DgvIndex = 0; DgvIndex < Len; DgvIndex++)
                {
                    // Each row's walk starts again at the target root, DirNo 0.
                    DirNo = 0;
                    string SDRDirName = ResolveLocalDirPath(RowCol[DgvIndex]["SubDirName"].ToString(), Convert.ToInt32(RowCol[DgvIndex]["DirNo"]), Convert.ToInt32(RowCol[DgvIndex]["SubDirNo"]));
                    // A row's path splits into folder names that start with a backslash, followed
                    // by the row's own name; a folder row's path contains folders only.
                    string[] sData = SDRDirName.Split('@');
                    for (int i = 0; i < sData.Length; i++)
                    {
                        // Folder segment: descend into the matching target folder, creating it
                        // when it is absent.
                        if (sData[i].ToString().StartsWith(@"\"))
                        {
                            strCmd = "Select count(*) from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" + sData[i].ToString().Replace("'", "''") + "'";
                            int SubDircount = Convert.ToInt32(DBModule.GetExecuteScalar(strCmd, DBPath, 0));
                            if (SubDircount == 0)
                            {
                                SDRImgBufferPath = "";

                                // The new folder takes SubDirNOMax as its number and becomes the
                                // parent for the next segment; the counter then goes up so the
                                // next inserted folder gets a fresh number. With SubDirNOMax 8, a
                                // missing "\Top" followed by a missing "\Sub" are inserted as 8
                                // under 0 and 9 under 8.
                                InsertRecordToFile(DBPath, DirNo, sData[i].ToString(), SubDirNOMax, "", SDRImgBufferPath, btPicBuffer);
                                DirNo = SubDirNOMax;
                                SubDirNOMax = SubDirNOMax + 1;

                            }

                            else
                            {
                                // When a folder of that name already exists under the current
                                // parent, its SubDirNo becomes the parent for the next segment.
                                strCmd = "Select SubDirNo from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" + sData[i].ToString().Replace("'", "''") + "'";
                                 DirNo = Convert.ToInt32(DBModule.GetExecuteScalar(strCmd, DBPath, 0));

                            }
                          
                        }
                        else
                        {
                            // Non-folder segment: this is the row itself, looked up under the
                            // folder reached so far.
                            strCmd = "Select count(*) from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" + sData[i].ToString().Replace("'", "''") + "'";
                            int Subfilecount = Convert.ToInt32(DBModule.GetExecuteScalar(strCmd, DBPath, 0));



                            if (Subfilecount == 0)
                            {

                                SDRImgBufferPath = RowCol[DgvIndex]["Buffer"].ToString();

                                // A new item row is inserted with SubDirNo 0 and the source row's
                                // SubDirDetail and Buffer text.
                                InsertRecordToFile(DBPath, DirNo, sData[i].ToString(), 0, RowCol[DgvIndex]["SubDirDetail"].ToString(), SDRImgBufferPath, btPicBuffer);
                            }
                            else
                            {
                                // The item already exists, so its ModifyDate in the target is
                                // compared with the source row's.
                                strCmd = "Select ModifyDate from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" + sData[i].ToString().Replace("'", "''") + "'";
                                strCmd = DBModule.GetExecuteScalar(strCmd, DBPath, 0).ToString();
                                // Dates are read as "dd/MM/yyyy HH:mm:ss". A missing time becomes
                                // 12:00:00, and a date part shorter than ten characters in either
                                // row becomes 01/01/2016, so such rows compare as older than
                                // well-formed ones.
                                string[] strFileDateTime = strCmd.Split(' ');
                                if (strFileDateTime.Length < 2)
                                {
                                    strFileDateTime = new String[2];
                                    strFileDateTime[0] = strCmd.Split(' ')[0];
                                    strFileDateTime[1] = "12:00:00";
                                }
                                if (strFileDateTime[0].Length < 10)
                                {
                                    strFileDateTime[0] = "01/01/2016";
                                }
                                DateTime dtETF = new DateTime(Convert.ToInt32(strFileDateTime[0].Split('/')[2]), Convert.ToInt32(strFileDateTime[0].Split('/')[1]), Convert.ToInt32(strFileDateTime[0].Split('/')[0]), Convert.ToInt32(strFileDateTime[1].Split(':')[0]), Convert.ToInt32(strFileDateTime[1].Split(':')[1]), Convert.ToInt32(strFileDateTime[1].Split(':')[2]));
                                strFileDateTime = RowCol[DgvIndex]["ModifyDate"].ToString().Split(' ');
                                if (strFileDateTime.Length < 2)
                                {
                                    strFileDateTime = new String[2];
                                    strFileDateTime[0] = RowCol[DgvIndex]["ModifyDate"].ToString().Split(' ')[0];
                                    strFileDateTime[1] = "12:00:00";
                                }
                                if (strFileDateTime[0].Length < 10)
                                {
                                    strFileDateTime[0] = "01/01/2016";
                                }
                                DateTime dtTFW = new DateTime(Convert.ToInt32(strFileDateTime[0].Split('/')[2]), Convert.ToInt32(strFileDateTime[0].Split('/')[1]), Convert.ToInt32(strFileDateTime[0].Split('/')[0]), Convert.ToInt32(strFileDateTime[1].Split(':')[0]), Convert.ToInt32(strFileDateTime[1].Split(':')[1]), Convert.ToInt32(strFileDateTime[1].Split(':')[2]));

                                // SubDirDetail and Buffer are overwritten only when the target
                                // copy is strictly older; equal dates or a newer target leave the
                                // row unchanged. This statement does not update ModifyDate itself.
                                if (dtETF.CompareTo(dtTFW) < 0)
                                {
                                    SDRImgBufferPath = RowCol[DgvIndex]["Buffer"].ToString();

                                    strCmd = "Update LeoPalmData Set SubDirDetail='" + RowCol[DgvIndex]["SubDirDetail"].ToString().Replace("'", "''") + "',Buffer='" + SDRImgBufferPath.Replace("'", "''") + "' where DirNo=" + DirNo + " and SubDirName like '" + sData[i].ToString().Replace("'", "''") + "'";
                                    DBModule.GetExecuteNonQuery(strCmd, DBPath, 0);
                                }

                            }

                        }
                      
                    }
                    processedCount++;
                    // Maps the row count onto 50..100. With 4 rows, the first gives 50 + 0.25 × 50
                    // = 62 after truncation. The last row reaches 100, which the check skips,
                    // leaving the final update to the code after the loop. Len is never 0 inside
                    // the loop, so the division is always defined.
                    int SqrPercent =  (int) (PorcentOnline + ((double)(DgvIndex + 1) / (double)Len) * ((double)PercentValue - PorcentOnline));
                    if (SqrPercent < 100)
                    {
                        SetProgressValue(SqrPercent);
                        ProgressLabel.Content = " " + SqrPercent + " %";
                    }
                }
                // Runs even when no rows were read, so an empty source still ends at 100 percent.
                SetProgressValue(PercentValue);
                ProgressLabel.Content = "Total Record- " + processedCount.ToString();
                // currentDirNo is put back to its value from the start before the listing is
                // reloaded.
                currentDirNo = OldDirNo;
                LoadSubDirectories(dbFileName);
            }
            catch (Exception ex)
            {
                // Any exception ends the merge at the current row and is shown in a message box;
                // rows already handled are not revisited.
                MessageBox.Show(ex.Message + " " + "Synchronization()");
            }
        }
        /// <summary>
        /// Copies every local LeoPalmData row into the online table named strFile as one batch,
        /// keeping the local DirNo and SubDirNo values so parent links stay as they are locally.
        /// Unlike SynchronizeLocalDatabase, it does no path matching and no lookup of rows already
        /// in the target.
        /// </summary>
        private void ReverseSynchronizeOnline(String strFile)
        {
            try
            {

               
                string strCmd = "Select * from LeoPalmData";
                DataTable OldDT = DBModule.GetDataTable(strCmd, @"Data\" + dbFileName, false);
                int Len = OldDT.Rows.Count;
                // This phase's progress spans 80 to 90 percent; 100 is set only after the batch
                // has been executed.
                int PorcentOnline = 80;
                int PercentValue = 90;
                processedCount = 0;
            
                string Folderpath = "";
                byte[] btPicBuffer = new byte[1];
                List<OnlineTransation> transList = new List<OnlineTransation>();
                string Smd;
                OnlineTransation ot;
                for (int i = 0; i < Len; i++)
                {
                    string[] pars = new string[7];
                    object[] vals = new object[7];
                    

                    // The table name goes into the SQL inside brackets, while all values are
                    // passed as parameters @p1..@p7 in column order.
                    Smd = "insert into [" + strFile + "](DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,Modifydate) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";

                    // A null Buffer becomes an empty string and a null BufferImg becomes a
                    // one-byte array, so every parameter has a value.
                    if (OldDT.Rows[i]["Buffer"] != DBNull.Value)
                    {
                        Folderpath = OldDT.Rows[i]["Buffer"].ToString();

                    }
                    else
                        Folderpath = "";
                    if (OldDT.Rows[i]["BufferImg"] != DBNull.Value)
                    {
                        btPicBuffer = (Byte[])OldDT.Rows[i]["BufferImg"];
                    }
                    else
                        btPicBuffer = new byte[1];
                  
                    pars[0] = "@p1";
                    pars[1] = "@p2";
                    pars[2] = "@p3";
                    pars[3] = "@p4";
                    pars[4] = "@p5";
                    pars[5] = "@p6";
                    pars[6] = "@p7";

                    vals[0] = Convert.ToInt32(OldDT.Rows[i]["DirNo"]);
                    vals[1] = Convert.ToString(OldDT.Rows[i]["SubDirName"]);
                    vals[2] = Convert.ToInt32(OldDT.Rows[i]["SubDirNo"]);
                    vals[3] = Convert.ToString(OldDT.Rows[i]["SubDirDetail"]);
                    vals[4] = Folderpath;
                    vals[5] = btPicBuffer;
                    vals[6] = Convert.ToString(OldDT.Rows[i]["Modifydate"]);

                    ot = new OnlineTransation(Smd, pars, vals);
                    transList.Add(ot);
                    processedCount++;
                    // With 5 rows, progress reads 82, 84, 86, 88, 90.
                    int SqrPercent = (int)(PorcentOnline + ((double)(i + 1) / (double)Len) * ((double)PercentValue - PorcentOnline));
                    if (SqrPercent < 100)
                    {
                        SetProgressValue(SqrPercent);
                        ProgressLabel.Content = " " + SqrPercent + " %";

                    }

                }
                  // Inserts are collected first and sent in one GetExecuteTransaction call after
                  // the loop, so nothing is written online until every row has been read. If this
                  // call throws, progress stays at 90 or below and the catch reports the error.
                  OnlineDBService.GetExecuteTransaction(transList, OnlineDBService.DBServerName);
                SetProgressValue(100);
                ProgressLabel.Content = "Total Record- " + processedCount.ToString();
                LoadSubDirectories(dbFileName);
               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + "OnlineSynchronizationReverse()");
            }
        }
    }
}

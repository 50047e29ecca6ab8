/*
 * Copies records between a remote table and the local LeoPalmData store, in both directions, and
 * drives a progress bar while doing so. The pull walks each remote row's parent chain into an
 * '@'-joined path and recreates that path locally. Each missing folder gets a fresh SubDirNo, and
 * an existing record is overwritten only when its local ModifyDate is older than the remote one.
 * The push queues one parameterised insert per local row and sends them all in a single
 * transaction call. The pull moves the shared progress bar from 0 to 80, and the push moves it
 * from 80 to 90 and then to 100.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Security.Cryptography;
using DallaRa;
using System.Windows.Threading;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Data_MasterNew.xaml
    /// </summary>
    public partial class Data_MasterNew : System.Windows.Controls.UserControl
    {        
        /// <summary>
        /// Matches DependencyObject.SetValue, so the progress bar's SetValue can be wrapped and
        /// invoked through the Dispatcher.
        /// </summary>
        delegate void DependencyPropertyHandler(DependencyProperty property, object value);

        /// <summary>
        /// Pulls rows from the remote table named by strTableName into the local data file,
        /// creating folders and records that are missing and refreshing records that are stale.
        /// </summary>
        private void OnlineSynchronization2(string strTableName)
        {
            // Any exception shows its message tagged with the method name and abandons the
            // remaining rows.
            try
            {
                string StrQuery = "Select * from [" + strTableName + "] order by DirNo,SubDirName";
                DataTable dt = OnlineDBService.GetDataTable(StrQuery, OnlineDBService.DBServerName);
                // Only rows with a non-negative DirNo are copied, in DirNo then SubDirName order.
                DataRow[] rows = dt.Select("DirNo>=0", "DirNo Asc,SubDirName Asc");
                // Also the denominator of the progress fraction, so the bar reaches progTo exactly
                // on the last row.
                int minRealRecordControl = rows.Length;
                int progFrom = 0, progTo = 80;
                this.processedCount = 0;
                // The folder number current before the sync is put back before the folder list is
                // reloaded.
                int savedDirNo = CurrentDirNo;

                int StrSubDirNo, i;

                // Next unused local SubDirNo; an empty table yields NULL from Max, so numbering
                // starts at 1.
                object maxNoValue = DBModule.GetExecuteScalar("Select Max(SubDirNo)+1 from LeoPalmData", "Data\\" + dataFileName, false);
                int strMaxNo = (maxNoValue == null || maxNoValue == System.DBNull.Value) ? 1 : Convert.ToInt32(maxNoValue);
                StrSubDirNo = 0;
                int ProcessValidate;
                string RImage = "";
                byte[] buffer1 = new byte[1];
                for (i = 0; i < minRealRecordControl; i++)
                {
                    // Each remote row's path is resolved from the root, folder number 0.
                    StrSubDirNo = 0;
                    string back_path = BuildOnlineSubDirPath("", rows[i]["SubDirName"].ToString(), Convert.ToInt32(rows[i]["DirNo"]), Convert.ToInt32(rows[i]["SubDirNo"]));
                    // For example "\Clients@\Family@Ravi" splits into two folder segments and then
                    // the record name.
                    string[] path_splitter = back_path.Split(new char[] { '@' });
                    for (int j = 0; j < path_splitter.Length; j++)
                    {
                        // Segments beginning with a backslash are folders; StrSubDirNo carries the
                        // parent found or created for the next segment.
                        if (path_splitter[j].ToString().StartsWith("\\"))
                        {
                            StrQuery = "Select count(*) from LeoPalmData where DirNo=" + StrSubDirNo + " and SubDirName like '" + EscapeSqlText(path_splitter[j].ToString()) + "'";
                            ProcessValidate = Convert.ToInt32(DBModule.GetExecuteScalar(StrQuery, "Data\\" + dataFileName, false));
                            if (ProcessValidate == 0)
                            {
                                RImage = "";
                                // A missing folder is saved under the current parent with the next
                                // free number, which then becomes the parent for the following
                                // segment.
                                SaveBirthDetails(StrSubDirNo, path_splitter[j].ToString(), strMaxNo, "", RImage, new byte[1]);
                                StrSubDirNo = strMaxNo;
                                strMaxNo = strMaxNo + 1;
                            }
                            else
                            {
                                // An existing folder's own SubDirNo becomes the parent for the
                                // following segment.
                                StrQuery = "Select SubDirNo from LeoPalmData where DirNo=" + StrSubDirNo + " and SubDirName like '" + EscapeSqlText(path_splitter[j].ToString()) + "'";
                                StrSubDirNo = Convert.ToInt32(DBModule.GetExecuteScalar(StrQuery, "Data\\" + dataFileName, false));
                            }
                        }
                        else
                        {
                            // A segment without a leading backslash is a record looked up under
                            // the folder reached so far.
                            StrQuery = "Select count(*) from LeoPalmData where DirNo=" + StrSubDirNo + " and SubDirName like '" + EscapeSqlText(path_splitter[j].ToString()) + "'";
                            ProcessValidate = Convert.ToInt32(DBModule.GetExecuteScalar(StrQuery, "Data\\" + dataFileName, false));
                            if (ProcessValidate == 0)
                            {
                                if (rows[i]["Buffer"] != null) RImage = rows[i]["Buffer"].ToString();
                                // A row with no image gets a one-byte array, as in the push.
                                buffer1 = rows[i]["BufferImg"] != System.DBNull.Value ? (byte[])rows[i]["BufferImg"] : new byte[1];
                                // A new record is saved with SubDirNo 0 and the remote detail text
                                // and image.
                                SaveBirthDetails(StrSubDirNo, path_splitter[j].ToString(), 0, rows[i]["SubDirDetail"].ToString(), RImage, buffer1);
                            }
                            else
                            {
                                // The local ModifyDate, d1, is compared with the remote row's
                                // ModifyDate, d2.
                                StrQuery = "Select ModifyDate from LeoPalmData where DirNo=" + StrSubDirNo + " and SubDirName like '" + EscapeSqlText(path_splitter[j].ToString()) + "'";
                                StrQuery = DBModule.GetExecuteScalar(StrQuery, "Data\\" + dataFileName, false).ToString();
                                DateTime d1;
                                DateTime d2;
                                String[] ArrDateTimSplit = StrQuery.Split(' ');
                                if (ArrDateTimSplit.Length < 2)
                                {
                                    ArrDateTimSplit = new string[2];
                                    ArrDateTimSplit[0] = StrQuery.Split(' ')[0];
                                    ArrDateTimSplit[1] = "12:00:00";
                                }
                                if (ArrDateTimSplit[0].Length < 10)
                                {
                                    ArrDateTimSplit[0] = "01/01/2016";
                                }
                                // Both dates are parsed as day/month/year with a 24-hour h:m:s
                                // time. "05/03/2021 14:07:09" becomes 5 March 2021, 14:07:09. A
                                // date with no time part gets noon, and a date part shorter than
                                // ten characters, such as a missing one, counts as 01/01/2016.
                                d1 = new DateTime(Convert.ToInt32(ArrDateTimSplit[0].Split('/')[2]), Convert.ToInt32(ArrDateTimSplit[0].Split('/')[1]),
                                    Convert.ToInt32(ArrDateTimSplit[0].Split('/')[0]), Convert.ToInt32(ArrDateTimSplit[1].Split(':')[0]),
                                    Convert.ToInt32(ArrDateTimSplit[1].Split(':')[1]), Convert.ToInt32(ArrDateTimSplit[1].Split(':')[2]));
                                StrQuery = rows[i]["ModifyDate"].ToString();
                                ArrDateTimSplit = StrQuery.Split(' ');
                                if (ArrDateTimSplit.Length < 2)
                                {
                                    ArrDateTimSplit = new string[2];
                                    ArrDateTimSplit[0] = rows[i]["ModifyDate"].ToString().Split(' ')[0];
                                    ArrDateTimSplit[1] = "12:00:00";
                                }
                                if (ArrDateTimSplit[0].Length < 10)
                                {
                                    ArrDateTimSplit[0] = "01/01/2016";
                                }
                                d2 = new DateTime(Convert.ToInt32(ArrDateTimSplit[0].Split('/')[2]), Convert.ToInt32(ArrDateTimSplit[0].Split('/')[1]),
                                    Convert.ToInt32(ArrDateTimSplit[0].Split('/')[0]), Convert.ToInt32(ArrDateTimSplit[1].Split(':')[0]),
                                    Convert.ToInt32(ArrDateTimSplit[1].Split(':')[1]), Convert.ToInt32(ArrDateTimSplit[1].Split(':')[2]));
                                // The local record is overwritten only when its date is strictly
                                // earlier than the remote one; equal or newer local data is kept.
                                if (d1.CompareTo(d2) < 0)
                                {
                                    if (rows[i]["Buffer"] != null) RImage = rows[i]["Buffer"].ToString();
                                    // If the image column is null, buffer1 becomes a one-byte array.
                                    buffer1 = rows[i]["BufferImg"] != System.DBNull.Value ? (byte[])rows[i]["BufferImg"] : new byte[1];
                                    StrQuery = "Update LeoPalmData Set SubDirDetail='" + EscapeSqlText(rows[i]["SubDirDetail"].ToString()) + "',Buffer='" + EscapeSqlText(RImage) + "' where DirNo=" + StrSubDirNo + " and SubDirName like '" + EscapeSqlText(path_splitter[j].ToString()) + "'";
                                    DBModule.GetExecuteNonQuery(StrQuery, "Data\\" + dataFileName, false);
                                    // The photo is stored against the resolved folder number and
                                    // the remote row's SubDirName.
                                    SavePhotoByDirNo(StrSubDirNo, rows[i]["SubDirName"].ToString(), buffer1); 
                                }
                            }
                        }
                    }
                    processedCount = processedCount + 1;
                    // Scales the row count into the 0 to 80 band; with 4 rows, after the first row
                    // (1/4)*80 gives 20.
                    int amt = (int)(progFrom + ((1 + i) / (double)minRealRecordControl) * (progTo - progFrom));
                    SetProgressValue(amt);
                    Progresslabel.Content = " " + amt + " %";                  
                }
                // Sets the end of this band even when no rows were processed and the loop never
                // ran.
                SetProgressValue(progTo);
                CurrentDirNo = savedDirNo;
                LoadSubDirectories(dataFileName);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " OnlineSynchronization()"); }
        }

        /// <summary>
        /// Can be called from any thread: the value is passed through the Dispatcher so progressBar
        /// is set on its own thread at Background priority.
        /// </summary>
        private void SetProgressValue(int amt)
        {
            double d = (double)amt;
            // The handler is kept in the formState field, which this method overwrites on each
            // call.
            formState = new DependencyPropertyHandler(this.progressBar.SetValue);
            // RangeBase.ValueProperty is a double, so the integer percentage is boxed as a double
            // first.
            this.Dispatcher.Invoke(formState, DispatcherPriority.Background,
                                  new object[] { RangeBase.ValueProperty, d });
        }

        /// <summary>
        /// Walks up the parent chain in the database named by BackString and prefixes each folder
        /// name to name, separated by '@'.
        /// </summary>
        private string BuildLocalSubDirPath(string BackString, string name, int SubDirNo, int SubId)
        {
            bool Validate = true;
            string FrontString = name;
            // Stops when it reaches folder 0, when no backslash-named folder has the current
            // number, or when a folder's parent is 0.
            while (Validate && SubDirNo != 0)
            {
                string UpdateString = "";
                UpdateString = "select subdirname from leopalmdata where SubDirNo=" + SubDirNo + " and subdirname like '\\%'";
                if (DBModule.GetExecuteScalar(UpdateString, BackString, 0) == null) { Validate = false; }
                else
                {
                    // Runs the same name query a second time to read the value whose presence was
                    // just checked.
                    UpdateString = Convert.ToString(DBModule.GetExecuteScalar(UpdateString, BackString, 0));
                    FrontString = UpdateString + "@" + FrontString;
                    // The folder's DirNo is its parent, which the next pass of the loop looks up.
                    UpdateString = "select dirno from leopalmdata where SubDirNo=" + SubDirNo + " and subdirname='" + EscapeSqlText(UpdateString) + "'";
                    SubDirNo = Convert.ToInt32(DBModule.GetExecuteScalar(UpdateString, BackString, 0));
                    if (SubDirNo == 0) { Validate = false; }
                }

            }
            return FrontString;
        }
        /// <summary>
        /// Same walk as BuildLocalSubDirPath but against the remote table OnlineTableName; the pull
        /// splits its result on '@'. For a record in folder 5 "\Family", whose parent 2 "\Clients"
        /// has DirNo 0, it returns "\Clients@\Family@name".
        /// </summary>
        private string BuildOnlineSubDirPath(string BackString, string name, int SubDirNo, int SubId)
        {
            bool Validate = true;
            string FrontString = name;
            string UpdateString = "";
            while (Validate && SubDirNo != 0)
            {
                UpdateString = "";
                UpdateString = "select subdirname from [" + OnlineTableName + "] where SubDirNo=" + SubDirNo + " and subdirname like '\\%'";
                if (OnlineDBService.GetExecuteScalar(UpdateString, OnlineDBService.DBServerName) == null) { Validate = false; }
                else
                {
                    UpdateString = Convert.ToString(OnlineDBService.GetExecuteScalar(UpdateString, OnlineDBService.DBServerName));
                    FrontString = UpdateString + "@" + FrontString;
                    UpdateString = "select dirno from [" + OnlineTableName + "] where SubDirNo=" + SubDirNo + " and subdirname='" + EscapeSqlText(UpdateString) + "'";
                    SubDirNo = Convert.ToInt32(OnlineDBService.GetExecuteScalar(UpdateString, OnlineDBService.DBServerName));
                    if (SubDirNo == 0) { Validate = false; }
                }

            }
            return FrontString;
        }

        /// <summary>
        /// Same upward walk over the local data file, but it starts from BackString instead of a
        /// record name, so the result is the chain of folder names ending in BackString.
        /// </summary>
        private string BuildLocalDirPath(string BackString, int SubDirNo, int SubId)
        {
            bool Validate = true;
            string FrontString = BackString;
            string UpdateString = "";
            while (Validate && SubDirNo != 0)
            {
                UpdateString = "";
                UpdateString = "select subdirname from leopalmdata where SubDirNo=" + SubDirNo + " and subdirname like '\\%'";
                if (DBModule.GetExecuteScalar(UpdateString, "Data\\" + dataFileName, false) == null) { Validate = false; }
                else
                {
                    UpdateString = Convert.ToString(DBModule.GetExecuteScalar(UpdateString, "Data\\" + dataFileName, false));
                    FrontString = UpdateString + "@" + FrontString;
                    UpdateString = "select dirno from leopalmdata where SubDirNo=" + SubDirNo + " and subdirname='" + EscapeSqlText(UpdateString) + "'";
                    SubDirNo = Convert.ToInt32(DBModule.GetExecuteScalar(UpdateString, "Data\\" + dataFileName, false));
                    if (SubDirNo == 0) { Validate = false; }
                }

            }
            return FrontString;
        }

        /// <summary>
        /// Copies every local LeoPalmData row into the remote table strTableName as a batch of
        /// inserts, moving the bar from 80 to 90 and then to 100.
        /// </summary>
        private void PushLocalToOnline(string strTableName)
        {
            DataTable dt; string strSql;
            int minRealRecordControl;
            int progFrom = 80, progTo = 90;
            // A failure while reading the local table is reported and ends the method before
            // anything is sent.
            try
            {
                // Every local row is read, folders and records alike, with no filter.
                strSql = "Select * from LeoPalmData";
                dt = DBModule.GetDataTable(strSql, "Data\\" + dataFileName, false);
                minRealRecordControl = dt.Rows.Count;
                this.processedCount = 0;
            }
            catch (Exception excc) { MessageBox.Show(excc.Message + " OnlineSynchronizationReverse()"); return; }
            try
            {

                List<OnlineTransation> lst = new List<OnlineTransation>();
                string s1 = "";
                byte[] buffer1 = new byte[1];
                string strQuery;
                OnlineTransation Trans;

                for (int i = 0; i < minRealRecordControl; i++)
                {
                    // Names line up position by position with vls and with the placeholders in the
                    // insert text.
                    string[] cols = new string[7] { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6", "@p7" };
                    object[] vls = new object[7];
                    strQuery = "insert into [" + strTableName + "](DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,Modifydate) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
                    if (dt.Rows[i]["Buffer"] != System.DBNull.Value) s1 = dt.Rows[i]["Buffer"].ToString();
                    else s1 = "";
                    // A row with no image is sent as a one-byte array.
                    if (dt.Rows[i]["BufferImg"] != System.DBNull.Value) buffer1 = (byte[])dt.Rows[i]["BufferImg"];
                    else buffer1 = new byte[1];
                    vls[0] = Convert.ToInt32(dt.Rows[i]["DirNo"]);
                    vls[1] = Convert.ToString(dt.Rows[i]["SubDirName"]);
                    vls[2] = Convert.ToInt32(dt.Rows[i]["SubDirNo"]);
                    vls[3] = Convert.ToString(dt.Rows[i]["SubDirDetail"]);
                    vls[4] = s1;
                    vls[5] = buffer1;
                    // ModifyDate travels as text, the same form the pull later splits on spaces,
                    // slashes and colons.
                    vls[6] = Convert.ToString(dt.Rows[i]["Modifydate"]);
                    Trans = new OnlineTransation(strQuery, cols, vls);
                    lst.Add(Trans);
                    processedCount = processedCount + 1;
                    // Scales into the 80 to 90 band; with 10 rows, after the fifth row 80 + 0.5*10
                    // gives 85.
                    int jkl = (int)(progFrom + ((1 + i) / (double)minRealRecordControl) * (progTo - progFrom));
                    if (jkl < 100) { SetProgressValue(jkl); Progresslabel.Content = " " + jkl + " %"; }
                }
                // Inserts are only queued in the loop; all of them go to the remote server here in
                // one call after every row has been read.
                OnlineDBService.GetExecuteTransaction(lst, OnlineDBService.DBServerName);
                SetProgressValue(100);
                // The label ends with the number of rows queued, replacing the percentage.
                Progresslabel.Content = "Total Record- " + processedCount.ToString();
                LoadSubDirectories(dataFileName);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " OnlineSynchronizationReverse()"); }
        }
    }
}

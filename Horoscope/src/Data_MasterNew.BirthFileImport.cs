/*
 * Imports a text file of birth records into the LeoPalmData table in two passes. The first pass
 * rewrites each line so that its folder path and its record are split at the first '-'. It then
 * builds an in-memory DataTable of folder rows, whose names carry a leading backslash, and record
 * rows, each pointing at its parent folder through DirNo. The second pass walks that table sorted
 * by DirNo, maps each folder's in-memory UID to a database SubDirNo, inserts new records, and
 * updates existing records whose stored ModifyDate is older. The progress bar runs from 0 to 25
 * percent while parsing and from 25 to 100 percent while saving, and the subfolder list is
 * reloaded at the end.
 */
using DallaRa;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Media;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Horoscope
{
    public partial class Data_MasterNew : UserControl
    {
        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' literal, both in the
        /// DataTable.Select filters and in the SQL strings below. For example, O'Neil becomes
        /// O''Neil, and null becomes an empty string.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Reads every line of dbname into the shared birthFileLines list before any parsing, and
        /// the normalizing step then overwrites those entries in place. All writes go to the
        /// database file "Data\\" + dataFileName, and top-level folders are placed under
        /// CurrentDirNo.
        /// </summary>
        private void ImportBirthFile(String dbname)       
        {
            birthFileReader = new StreamReader(File.OpenRead(dbname));
            int LastKundliId = 0;
            string dat1 = "";
            birthFileLines.Clear();
            while(!(birthFileReader.EndOfStream==true))
            {
                birthFileLines.Add(birthFileReader.ReadLine());
            }
            birthFileReader.Close();
            PendingEntries = new List<String>();
            
            // j numbers folder rows, so the first folder created gets UID 1.
            int i=0, j=0;


            string[] p;
            string[] q;

            // lastdirno holds the UID of the deepest folder resolved so far for the current line.
            // dirno numbers record rows.
            int lastdirno = 0, dirno = 0;
            Hashtable ids = new Hashtable();
            lookupTable = new Hashtable();
            ArrayList mydam = new ArrayList();


            // This table holds the in-memory tree. DirNo is the parent's UID (0 for the top
            // level), UID identifies the row, and folder names start with a backslash. The other
            // columns come from fields p[1] to p[14] of the line.
            DataTable folderTable = new DataTable();
            DataColumnCollection LivingColumn = folderTable.Columns;
            LivingColumn.AddRange(new DataColumn[] {
                new DataColumn("DirNo", typeof(int)),
                new DataColumn("Name", typeof(string)),
                new DataColumn("Details", typeof(string)),
                new DataColumn("UID", typeof(int)),
                new DataColumn("CreationDate", typeof(string)),
                new DataColumn("Phone", typeof(string)),
                new DataColumn("Img", typeof(string)),
                new DataColumn("Email", typeof(string)) });

            DataRow newrow;



            string[] x;
            string[] y;
            string head, tail, valiq;
            int IndexOfLastIndex = 0;
            
            // orighashcount1 and progressEnd bound the current progress phase, so the first pass
            // fills 0 to 25 percent.
            int orighashcount=0, orighashcount1=0, count1 = 0, progressEnd = 25;
            count1 = birthFileLines.Count;
            orighashcount = 0;
            orighashcount1 = 0;
            SetProgressValue(orighashcount);
            lbl_progress.Content = " " + orighashcount + " %";
            string str = "";
            for (int k = 0; k < birthFileLines.Count; k++)
            {//File Line by Line
                str = Convert.ToString(birthFileLines[k]);
                str.LastIndexOf(",");
                // This normalizes lines that have no "/-". IndexOfLastIndex is the last '-' at or
                // before the first ',' that follows the first '-'. For "A-B-Ram,x", the first '-'
                // is at 1, the comma at 7 and the last '-' before it at 3, so head "A-B" becomes
                // "A,B" and the line becomes "A,B-Ram,x". A line with no '-' or no comma after it
                // makes these index calls throw.
                if (birthFileLines[k].IndexOf("/-") < 0)
                {
                    IndexOfLastIndex = birthFileLines[k].LastIndexOf('-', birthFileLines[k].IndexOf(',', birthFileLines[k].IndexOf('-')));
                    head = birthFileLines[k].Substring(0, IndexOfLastIndex);
                    if (head.LastIndexOf(",") > head.LastIndexOf('-') && head.LastIndexOf('-') > 0)
                    {
                        IndexOfLastIndex = head.LastIndexOf('-');
                        head = birthFileLines[k].Substring(0, IndexOfLastIndex);
                    }
                    head = head.Replace('-', ',');
                    tail = birthFileLines[k].Substring(IndexOfLastIndex);
                    birthFileLines[k] = head + tail;


                }
                else
                {
                    // For lines with "/-", the text is cut at "/-" and then at the last '-' before
                    // it. tail is taken from that same position in the full line, so the record
                    // part keeps its leading '-'.
                    head = birthFileLines[k].Substring(0, birthFileLines[k].IndexOf("/-"));
                    IndexOfLastIndex = head.LastIndexOf('-');
                    head = head.Substring(0, head.LastIndexOf('-'));

                    head = head.Replace('-', ',');

                    tail = birthFileLines[k].Substring(IndexOfLastIndex);

                    birthFileLines[k] = head + tail;


                }


                // Everything before the first '-' is the folder path q. From the '-' onward is the
                // record p: p[0] is '-' plus the name, p[1] to p[10] are details, p[11] is the
                // phone, p[12] the creation date, p[13] the image and p[14] the email. p needs at
                // least 15 fields.
                q = birthFileLines[k].Substring(0, birthFileLines[k].IndexOf('-')).Split(',');
                p = birthFileLines[k].Substring(birthFileLines[k].IndexOf('-')).Split(',');
                // Resetting to 0 makes each line's path resolve again from the top level.
                lastdirno = Convert.ToInt32(0);
                int subcount = 0;
                // Looks up the first path segment among the top-level folders. The backslash
                // prefix keeps folder rows apart from record rows that have the same name.
                dr = folderTable.Select("DirNo=" + lastdirno + " and Name='" + '\\' + EscapeQuotes(q[0]) + "'");
                if (dr.Length == 0)
                {
                    // If the creation date is empty at the top level, no folder is added and the
                    // whole line is skipped, including its record and its progress update.
                    if (p[12] != "")
                    {
                        y = p[12].Split(' ');
                        x = y[0].Split('/');
                        // Dates are read as day/month/year, and a year shorter than four digits
                        // gets 2000 added. For example, "5/3/21 7:4:9" becomes "05/03/2021
                        // 07:04:09". A date with no time part gets 00:00:00, but a time that is
                        // present must have three parts.
                        if (x[2].Length < 4)
                            x[2] = Convert.ToString(Convert.ToInt32(x[2]) + 2000);
                        dat1 = String.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(x[0]), Convert.ToInt32(x[1]), Convert.ToInt32(x[2]));
                        if (y.Length > 1)
                        {
                            x = y[1].Split(':');
                        }
                        else
                        {
                            x = new string[3] { "00", "00", "00" };
                        }
                        dat1 = dat1 + " " + String.Format("{0:D2}:{1:D2}:{2:D2}", Convert.ToInt32(x[0]), Convert.ToInt32(x[1]), Convert.ToInt32(x[2]));

                        j++;
                        newrow = folderTable.NewRow();
                        newrow["DirNo"] = (int)(lastdirno);
                        newrow["Name"] = "\\" + q[0];
                        newrow["Details"] = "";
                        newrow["UID"] = (int)(j);
                        newrow["CreationDate"] = dat1;
                        newrow["Phone"] = p[11];
                        newrow["Img"] = p[13];
                        newrow["Email"] = p[14];
                        folderTable.Rows.Add(newrow);

                        // Later segments nest under this new folder. Because j only grows, a
                        // folder's UID is always larger than its parent's, and the second pass
                        // relies on that.
                        lastdirno = j;

                    }
                    else
                        continue;
                }
                else
                    lastdirno = Convert.ToInt32(dr[0].ItemArray[3]);
                
                 // The remaining path segments are resolved one level deeper each time, reusing a
                 // folder that already exists under the current parent or creating a new one.
                 for (subcount = 1; subcount < q.Length; subcount++)
                 {
                  dr = folderTable.Select("DirNo=" + lastdirno + " and Name='" + '\\' + EscapeQuotes(q[subcount]) + "'");
                if (dr.Length == 0)
                {
                    // Unlike the top level, an empty date here does not skip the line. No folder
                    // is added and lastdirno stays unchanged, so later segments and the record
                    // attach to the last folder that was resolved.
                    if (p[12] != "")
                    {
                        y = p[12].Split(' ');
                        x = y[0].Split('/');
                        if (x[2].Length < 4)
                            x[2] = Convert.ToString(Convert.ToInt32(x[2]) + 2000);
                        dat1 = String.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(x[0]), Convert.ToInt32(x[1]), Convert.ToInt32(x[2]));

                        if (y.Length > 1)
                        {
                            x = y[1].Split(':');
                        }
                        else
                        {
                            x = new string[3] { "00", "00", "00" };
                        }
                        dat1 = dat1 + " " + String.Format("{0:D2}:{1:D2}:{2:D2}", Convert.ToInt32(x[0]), Convert.ToInt32(x[1]), Convert.ToInt32(x[2]));

                        j++;
                        newrow = folderTable.NewRow();
                        newrow["DirNo"] = (int)(lastdirno);
                        newrow["Name"] = "\\" + q[subcount];
                        newrow["Details"] = "";
                        newrow["UID"] = (int)(j);
                        newrow["CreationDate"] = dat1;
                        newrow["Phone"] = p[11];
                        newrow["Img"] = p[13];
                        newrow["Email"] = p[14];
                        folderTable.Rows.Add(newrow);

                        lastdirno = j;

                    }
                }
                else
                    lastdirno = Convert.ToInt32(dr[0].ItemArray[3]);
            }
       
        // An entry whose name already exists under the same folder in the table is added again
        // with "-1" appended, or the next number not yet taken in that folder.
        dr = folderTable.Select("DirNo=" + lastdirno + " and Name='" + EscapeQuotes(p[0].Substring(1)) + "'");
            if (dr.Length == 0)
        {
            if (p[12] != "")
            {
                          y = p[12].Split(' ');
                        x = y[0].Split('/');
                if (x[2].Length < 4)
                    x[2] = Convert.ToString(Convert.ToInt32(x[2]) + 2000);
                dat1 = String.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(x[0]), Convert.ToInt32(x[1]), Convert.ToInt32(x[2]));

                if (y.Length > 1)
                {
                    x = y[1].Split(':');
                }
                else
                {
                    x = new string[3] { "00", "00", "00" };
                }
                dat1 = dat1 + " " + String.Format("{0:D2}:{1:D2}:{2:D2}", Convert.ToInt32(x[0]), Convert.ToInt32(x[1]), Convert.ToInt32(x[2]));

                // Record UIDs come from dirno, a counter separate from j, so a record's UID can
                // equal a folder's UID. Only folder UIDs are looked up as parents later.
                dirno++;
                newrow = folderTable.NewRow();
                newrow["DirNo"] = (int)(lastdirno);
                newrow["Name"] = p[0].Substring(1);
                // Details keeps fields 1 to 10 joined with commas, plus a trailing comma.
                newrow["Details"] = p[1] + "," + p[2] + "," + p[3] + "," + p[4] + "," + p[5] + "," + p[6] + "," + p[7] + "," + p[8] + "," + p[9] + "," + p[10] + ",";
                newrow["UID"] = (int)(dirno);
                newrow["CreationDate"] = dat1;
                newrow["Phone"] = p[11];
                newrow["Img"] = p[13];
                newrow["Email"] = p[14];
                folderTable.Rows.Add(newrow);
            }
            else
                continue;
        }        
            else
             {
                // A duplicate with an empty creation date is dropped rather than renamed.
                if (p[12] == "")
                    continue;
                           y = p[12].Split(' ');
                        x=y[0].Split('/');
                        if(x[2].Length<4)
                            x[2]=Convert.ToString(Convert.ToInt32(x[2])+2000);
                dat1 = String.Format("{0:D2}/{1:D2}/{2:D4}",Convert.ToInt32(x[0]),Convert.ToInt32(x[1]),Convert.ToInt32(x[2]));
                
                 if (y.Length > 1)
                {
                    x = y[1].Split(':');
                }
                else
                {
                    x = new string[3] { "00", "00", "00" };
                }
                dat1 = dat1+" "+String.Format("{0:D2}:{1:D2}:{2:D2}", Convert.ToInt32(x[0]), Convert.ToInt32(x[1]), Convert.ToInt32(x[2]));
             
                dirno++;
                newrow=folderTable.NewRow();
                newrow["DirNo"]=(int)(lastdirno);
                // For example, if Ram and Ram-1 already sit in this folder, the loop stops at 2
                // and the new row is named Ram-2.
                int copyNo = 1;
                while (folderTable.Select("DirNo=" + lastdirno + " and Name='" + EscapeQuotes(p[0].Substring(1) + "-" + copyNo) + "'").Length > 0)
                    copyNo++;
                newrow["Name"]=p[0].Substring(1)+"-"+copyNo;
                newrow["Details"]=p[1]+","+p[2]+","+p[3]+","+p[4]+","+p[5]+","+p[6]+","+p[7]+","+p[8]+","+p[9]+","+p[10]+",";
                newrow["UID"]=(int)(dirno);
                newrow["CreationDate"]=dat1;
                newrow["Phone"]=p[11];
                newrow["Img"]=p[13];
                newrow["Email"]=p[14];
                folderTable.Rows.Add(newrow);
            }
        orighashcount=(int)(orighashcount1 + ((double)(k + 1) / (double)count1) * (progressEnd-orighashcount1));
        if(orighashcount<progressEnd)
        {
            SetProgressValue(orighashcount);
            lbl_progress.Content=" "+orighashcount+" %";
        }
     }//birthFileLines.count
        
            SetProgressValue(progressEnd);
            // Sorting by DirNo in ascending order processes each folder before any row whose DirNo
            // is that folder's UID, because the folder's own DirNo is a smaller UID. This way
            // hsparents already holds the parent when a child row is reached.
            dr = folderTable.Select("DirNo>=0", "DirNo Asc,Name Asc");
            processedCount = 0;
            int save = CurrentDirNo;

            string sql1 = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
            // newid is the next free SubDirNo in the database (1 if the table is empty). It is
            // read once here and incremented for each folder inserted.
            int newid = Convert.ToInt32(DBModule.GetExecuteScalar(sql1, "Data\\" + dataFileName, false));

            int targetDirNo = 0;
            string  meaning = "";

            // Maps a folder's in-memory UID to its SubDirNo in the database, whether the folder
            // was newly inserted or already existed.
            Hashtable hsparents = new Hashtable();

            byte[] Img = new byte[1] { 0 };
            //Start Dir and subdir Insertion here


               orighashcount1 = progressEnd;
               // The second phase fills the progress bar from 25 to 100 percent.
               progressEnd=100;
            count1 = dr.Length;

            for (i = 0; i < dr.Length; i++)
            {//start horo row by  row importing in Database

             processedCount = processedCount + 1;
                if (dr[i]["Name"].ToString().StartsWith("\\"))
                {   // Dir or Subdir Insertion
                    // A row whose parent UID is not in hsparents, which is the case for DirNo 0 at
                    // the top level, goes under CurrentDirNo.
                    targetDirNo = CurrentDirNo;
                    if (hsparents.Contains(dr[i]["DirNo"]))
                        targetDirNo = Convert.ToInt32(hsparents[dr[i]["DirNo"]]);


                    // A folder with the same name under the same database parent is reused instead
                    // of inserted again.
                    sql1 = "Select count(*) from LeoPalmData where DirNo=" + targetDirNo + " and SubDirName like '" + EscapeQuotes(dr[i]["Name"].ToString()) + "'";
                    LastKundliId = Convert.ToInt32(DBModule.GetExecuteScalar(sql1, "Data\\" + dataFileName, false));

                    if (LastKundliId == Convert.ToInt32(0))
                    {//start if of dir insertion

                        // Hashtable.Add throws on a repeated key. Each folder UID occurs once in
                        // folderTable, so each is added once.
                        hsparents.Add(dr[i]["UID"], newid);
                        meaning = "";

                        // The folder is saved with its new SubDirNo, an empty meaning string and a
                        // one-byte zero image.
                        SaveBirthDetails(targetDirNo, dr[i]["Name"].ToString(), newid, dr[i]["Details"].ToString(), meaning, new byte[1] { 0 });
                        newid++;
                    }//End if of dir insertion
                    else
                    {//start else of dir insertion
                        sql1 = "Select SubDirNo from LeoPalmData where DirNo=" + targetDirNo + " and SubDirName like '" + EscapeQuotes(dr[i]["Name"].ToString()) + "'";
                        LastKundliId = Convert.ToInt32(DBModule.GetExecuteScalar(sql1, "Data\\" + dataFileName, false));
                        hsparents.Add(dr[i]["UID"], LastKundliId);

                    }//end else of dir insertion

                }//Dir Insertion
                else
                {   //Horoscope Row Insertion

                        targetDirNo = CurrentDirNo;
                        if (hsparents.Contains(dr[i]["DirNo"]))
                            targetDirNo = Convert.ToInt32(hsparents[dr[i]["DirNo"]]);

                        sql1 = "Select count(*) from LeoPalmData where DirNo=" + targetDirNo + " and SubDirName like '" + EscapeQuotes(dr[i]["Name"].ToString()) + "'";
                        LastKundliId = Convert.ToInt32(DBModule.GetExecuteScalar(sql1, "Data\\" + dataFileName, false));

                        if (LastKundliId == Convert.ToInt32(0))
                        {//New Row
                            // The phone and email travel in a ConfigRecord's Artist and Album and
                            // are stored as its serialized string. This also replaces the shared
                            // GlobalState.DataServerInfoValue.
                            GlobalState.DataServerInfoValue = new ConfigRecord();
                            GlobalState.DataServerInfoValue.Artist = dr[i]["Phone"].ToString();
                            GlobalState.DataServerInfoValue.Album = dr[i]["Email"].ToString();
                            meaning = GlobalState.DataServerInfoValue.Serialize();
                         
                            Img = new byte[1] { 0 };

                            // The image text is a list of decimal byte values separated by '@'. It
                            // is used only when the text is longer than 100 characters and splits
                            // into more than 100 parts. Empty parts are read as 0, and a value
                            // outside 0 to 255 throws. Otherwise a single zero byte is saved.
                            if (dr[i]["Img"].ToString().Length > 100)
                            {
                                string[] imgs = dr[i]["Img"].ToString().Split('@');
                                if (imgs.Length > 100)
                                {
                                    Img = new byte[imgs.Length];
                                    for (int imgcount = 0; imgcount < imgs.Length; imgcount++)
                                    {
                                        if (imgs[imgcount] == "")
                                            imgs[imgcount] = "0";
                                        Img[imgcount] = Convert.ToByte(imgs[imgcount]);
                                    }
                                }
                            }

                            // New records are saved with SubDirNo 0, under the database folder
                            // resolved above.
                            SaveBirthDetails(targetDirNo, dr[i]["Name"].ToString(), 0, dr[i]["Details"].ToString(), meaning, Img);
                            
                        }//End if of New Row
                        else
                        {  //Same id Row?        
                            targetDirNo = CurrentDirNo;
                            if (hsparents.Contains(dr[i]["DirNo"]))
                                targetDirNo = Convert.ToInt32(hsparents[dr[i]["DirNo"]]);

                            // For a record that already exists, its stored ModifyDate is compared
                            // with the imported CreationDate.
                            sql1 = "Select ModifyDate from LeoPalmData where DirNo=" + targetDirNo + " and SubDirName like '" + EscapeQuotes(dr[i]["Name"].ToString()) + "'";
                            sql1 = DBModule.GetExecuteScalar(sql1, "Data\\" + dataFileName, false).ToString();
                            string[] n1 = sql1.Split(' ');


                            // Both dates are split as day/month/year hour:minute:second. A stored
                            // value with no time part makes n1[1] throw. A year of 0 or less
                            // becomes 1 so that the DateTime constructor accepts it.
                            string[] n = n1[0].Split('/');
                            string[] n2 = n1[1].Split(':');
                            if (Convert.ToInt32(n[2]) <= 0)
                                n[2] = "01";
                            DateTime db1 = new DateTime(Convert.ToInt32(n[2]), Convert.ToInt32(n[1]), Convert.ToInt32(n[0]), Convert.ToInt32(n2[0]), Convert.ToInt32(n2[1]), Convert.ToInt32(n2[2]));

                            valiq = dr[i]["CreationDate"].ToString();
                            n = valiq.Split(' ');
                            n2 = n[1].Split(':');
                            n = n[0].Split('/');
                            if (Convert.ToInt32(n[2]) <= 0)
                                n[2] = "01";

                            DateTime db2 = new DateTime(Convert.ToInt32(n[2]), Convert.ToInt32(n[1]), Convert.ToInt32(n[0]), Convert.ToInt32(n2[0]), Convert.ToInt32(n2[1]), Convert.ToInt32(n2[2]));

                            // The row is updated only when the stored date is earlier than the
                            // imported one. An equal or later stored date leaves it untouched.
                            if (db1.CompareTo(db2) < 0)
                            {
                            GlobalState.DataServerInfoValue = new ConfigRecord();
                            GlobalState.DataServerInfoValue.Artist = dr[i]["Phone"].ToString();
                            GlobalState.DataServerInfoValue.Album = dr[i]["Email"].ToString();
                            meaning = GlobalState.DataServerInfoValue.Serialize();
                             
                                Img = new byte[1] { 0 };
                                if (dr[i]["Img"].ToString().Length > 100)
                                {
                                    string[] imgs = dr[i]["Img"].ToString().Split('@');
                                    if (imgs.Length > 100)
                                    {
                                        Img = new byte[imgs.Length];
                                        for (int imgcount = 0; imgcount < imgs.Length; imgcount++)
                                        {
                                            if (imgs[imgcount] == "")
                                                imgs[imgcount] = "0";
                                            Img[imgcount] = Convert.ToByte(imgs[imgcount]);
                                        }
                                    }
                                }

                                // Only SubDirDetail and Buffer are rewritten here. The image is
                                // saved separately through SavePhotoByDirNo, keyed by parent
                                // folder and name.
                                sql1 = "Update LeoPalmData Set SubDirDetail='" + EscapeQuotes(dr[i]["Details"].ToString()) + "',Buffer='" + EscapeQuotes(meaning) + "' where DirNo=" + targetDirNo + " and SubDirName like '" + EscapeQuotes(dr[i]["Name"].ToString()) + "'";
                                DBModule.GetExecuteNonQuery(sql1, "Data\\" + dataFileName, false);

                                SavePhotoByDirNo(targetDirNo, dr[i]["Name"].ToString(), Img);

                            }
                        }//end else of same id

                    }//End Horoscope Row
                        
                    // For example, with 40 rows, after row 20 the value is 25 + 20/40 × 75 = 62.
                    orighashcount = (int)(orighashcount1 + ((double)(i + 1) / (double)count1) * (progressEnd - orighashcount1));
                
                    if (orighashcount < progressEnd)
                    {
                        SetProgressValue(orighashcount);
                        lbl_progress.Content = " " + orighashcount + " %";
                    }
                    
                }

            SetProgressValue(progressEnd);
            // processedCount counts every table row handled in the second pass, folders included.
            lbl_progress.Content = "Total Record - " + processedCount;

            //Reset variable and global variable
            CurrentDirNo = save;

            // Reloads the folder list from dataFileName so the imported folders appear.
            LoadSubDirectories(dataFileName);

            MessageBox.Show("Done........");
        }

        private void ImportFileStub(string fileName)
        {
        }
     }
}

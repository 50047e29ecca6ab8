/*
 * Imports a text file, one record per line, into the LeoPalmData table of the SQLite file
 * Data\dbFileName. The first pass reshapes each line into a directory path and comma-separated
 * fields. It builds an in-memory DataTable in which directory rows (names prefixed with a
 * backslash) and record rows point to their parent's UID through DirNo. The second pass walks
 * those rows in DirNo order and maps each table UID to a database SubDirNo. It inserts missing
 * directories and records, and rewrites a stored record only when its ModifyDate is older than the
 * imported creation date. The progress bar runs 0–25% for the first pass and 25–100% for the
 * second.
 */
using System;
using System.IO;
using System.Windows;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Data.SQLite;


using DallaRa;


using System.Drawing.Imaging;
using System.Management;
using Microsoft.Win32;



namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Data_Master.xaml
    /// </summary>
    public sealed partial class Data_Master : UserControl
    {

        private void ImportFile(string filename)
        {
            int count;

            // The whole file is read into the shared recordLines list before any parsing; clearing
            // it first keeps lines from an earlier import out.
            DataFileReader = new StreamReader(File.OpenRead(filename));
            recordLines.Clear();
            while (!DataFileReader.EndOfStream)
            {
                recordLines.Add(DataFileReader.ReadLine());
            }
            DataFileReader.Close();

            FileNames = new List<string>();
            SettingsMap = new Hashtable();

            int dirUid = 0;
            int recordUid = 0;
            int parentNo = 0;

            DataTable table = new DataTable();
            table.Columns.AddRange(new DataColumn[]
            {
                new DataColumn("DirNo", typeof(int)),
                new DataColumn("Name", typeof(string)),
                new DataColumn("Details", typeof(string)),
                new DataColumn("UID", typeof(int)),
                new DataColumn("CreationDate", typeof(string)),
                new DataColumn("Phone", typeof(string)),
                new DataColumn("Img", typeof(string)),
                new DataColumn("Email", typeof(string))
            });

            int pos;
            int startPercent = 0;
            int totalCount = recordLines.Count;
            int endPercent = 25;
            int percent = 0;

            SetProgressValue(percent);
            ProgressLabel.Content = " " + percent + " %";

            for (int i = 0; i < recordLines.Count; i++)
            {
                string head;
                string tail;
                // Without "/-", the path ends at the last '-' before the first comma that follows
                // the first '-'. For "A-B-Ravi,x,…", pos is 3, head "A-B" becomes "A,B" and the
                // line becomes "A,B-Ravi,x,…".
                if (recordLines[i].IndexOf("/-") < 0)
                {
                    pos = recordLines[i].LastIndexOf('-', recordLines[i].IndexOf(',', recordLines[i].IndexOf('-')));
                    head = recordLines[i].Substring(0, pos);
                    // If the head still holds a comma after its last '-', the cut moves back to
                    // that '-' so the path part holds only dash-separated names.
                    if (head.LastIndexOf(",") > head.LastIndexOf('-') && head.LastIndexOf('-') > 0)
                    {
                        pos = head.LastIndexOf('-');
                        head = recordLines[i].Substring(0, pos);
                    }
                    head = head.Replace('-', ',');
                    tail = recordLines[i].Substring(pos);
                    recordLines[i] = head + tail;
                }
                else
                {
                    // With "/-" present, the path ends at the last '-' before "/-", and the tail
                    // keeps everything from that dash, "/-" included.
                    head = recordLines[i].Substring(0, recordLines[i].IndexOf("/-"));
                    pos = head.LastIndexOf('-');
                    head = head.Substring(0, head.LastIndexOf('-'));
                    head = head.Replace('-', ',');
                    tail = recordLines[i].Substring(pos);
                    recordLines[i] = head + tail;
                }

                // After reshaping, the first '-' splits path from fields, so fields[0] is '-' plus
                // the record name. Fields up to index 14 are read below, so shorter lines throw.
                string[] dirs = recordLines[i].Substring(0, recordLines[i].IndexOf('-')).Split(',');
                string[] fields = recordLines[i].Substring(recordLines[i].IndexOf('-')).Split(',');
                parentNo = 0;

                // A blank creation date skips the line before any directory row is made and
                // without a progress update.
                if (fields[12] == "")
                    continue;

                // Walks the path from the root, reusing or creating each directory row; parentNo
                // carries the UID of the last level down to the record.
                for (int j = 0; j < dirs.Length; j++)
                {
                    MatchingRows = table.Select("DirNo=" + parentNo + " and Name='\\" + EscapeQuotes(dirs[j]) + "'");
                    if (MatchingRows.Length == 0)
                    {
                        // A new directory row takes the date, phone, image and email of the line
                        // that first creates it.
                        string dirDate = FormatCreationDate(fields[12]);
                        dirUid++;
                        DataRow dirRow = table.NewRow();
                        dirRow["DirNo"] = parentNo;
                        dirRow["Name"] = "\\" + dirs[j];
                        dirRow["Details"] = "";
                        dirRow["UID"] = dirUid;
                        dirRow["CreationDate"] = dirDate;
                        dirRow["Phone"] = fields[11];
                        dirRow["Img"] = fields[13];
                        dirRow["Email"] = fields[14];
                        table.Rows.Add(dirRow);
                        parentNo = dirUid;
                    }
                    else
                    {
                        // ItemArray[3] is the UID column.
                        parentNo = Convert.ToInt32(MatchingRows[0].ItemArray[3]);
                    }
                }

                // Duplicate names under the same parent get "-1", "-2", … appended until unique; a
                // second "Ravi" becomes "Ravi-1".
                MatchingRows = table.Select("DirNo=" + parentNo + " and Name='" + EscapeQuotes(fields[0].Substring(1)) + "'");
                string recordName = fields[0].Substring(1);
                for (int n = 1; MatchingRows.Length > 0; n++)
                {
                    recordName = fields[0].Substring(1) + "-" + n;
                    MatchingRows = table.Select("DirNo=" + parentNo + " and Name='" + EscapeQuotes(recordName) + "'");
                }

                string recordDate = FormatCreationDate(fields[12]);
                recordUid++;
                DataRow record = table.NewRow();
                record["DirNo"] = parentNo;
                record["Name"] = recordName;
                // Details holds fields 1 to 10 joined by commas, plus a trailing comma.
                record["Details"] = string.Join(",", fields, 1, 10) + ",";
                record["UID"] = recordUid;
                record["CreationDate"] = recordDate;
                record["Phone"] = fields[11];
                record["Img"] = fields[13];
                record["Email"] = fields[14];
                table.Rows.Add(record);

                percent = (int)(startPercent + (double)(i + 1) / totalCount * (endPercent - startPercent));
                if (percent < endPercent)
                {
                    SetProgressValue(percent);
                    ProgressLabel.Content = " " + percent + " %";
                }
            }
            SetProgressValue(endPercent);

            // A directory with UID U always has DirNo below U, while its children have DirNo U, so
            // this order writes every parent before its children and dirMap holds the parent's
            // SubDirNo in time.
            MatchingRows = table.Select("DirNo>=0", "DirNo Asc,Name Asc");
            processedCount = 0;
            int savedDirNo = currentDirNo;
            string sql = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
            // New directories get SubDirNo values counting up from one past the largest already
            // stored.
            int nextSubDirNo = Convert.ToInt32(DBModule.GetExecuteScalar(sql, "Data\\" + dbFileName, false));
            Hashtable dirMap = new Hashtable();

            startPercent = endPercent;
            endPercent = 100;
            totalCount = MatchingRows.Length;

            for (int k = 0; k < MatchingRows.Length; k++)
            {
                processedCount++;
                DataRow row = MatchingRows[k];
                string name = row["Name"].ToString();

                // Rows with DirNo 0 have no entry in dirMap and land under currentDirNo, the
                // import target.
                int dirNo = currentDirNo;
                if (dirMap.Contains(row["DirNo"]))
                    dirNo = Convert.ToInt32(dirMap[row["DirNo"]]);

                sql = "Select count(*) from LeoPalmData where DirNo=" + dirNo + " and SubDirName like '" + EscapeQuotes(name) + "'";
                count = Convert.ToInt32(DBModule.GetExecuteScalar(sql, "Data\\" + dbFileName, false));

                if (name.StartsWith("\\"))
                {
                    if (count == 0)
                    {
                        dirMap.Add(row["UID"], nextSubDirNo);
                        // A directory is stored with empty buffer and a one-byte photo
                        // placeholder.
                        InsertRecord(dirNo, name, nextSubDirNo, row["Details"].ToString(), "", new byte[1]);
                        nextSubDirNo++;
                    }
                    else
                    {
                        sql = "Select SubDirNo from LeoPalmData where DirNo=" + dirNo + " and SubDirName like '" + EscapeQuotes(name) + "'";
                        // count is reused here to hold the existing directory's SubDirNo.
                        count = Convert.ToInt32(DBModule.GetExecuteScalar(sql, "Data\\" + dbFileName, false));
                        dirMap.Add(row["UID"], count);
                    }
                }
                else if (count == 0)
                {
                    string buffer = BuildBuffer(row);
                    byte[] photo = ParsePhoto(row["Img"].ToString());
                    InsertRecord(dirNo, name, 0, row["Details"].ToString(), buffer, photo);
                }
                else
                {
                    sql = "Select ModifyDate from LeoPalmData where DirNo=" + dirNo + " and SubDirName like '" + EscapeQuotes(name) + "'";
                    DateTime modifyDate = ParseDateTime(DBModule.GetExecuteScalar(sql, "Data\\" + dbFileName, false).ToString());
                    DateTime creationDate = ParseDateTime(row["CreationDate"].ToString());

                    // The stored record is replaced only when its ModifyDate is earlier than the
                    // imported creation date; equal or newer rows stay as they are.
                    if (modifyDate.CompareTo(creationDate) < 0)
                    {
                        string buffer = BuildBuffer(row);
                        byte[] photo = ParsePhoto(row["Img"].ToString());

                        sql = "Update LeoPalmData Set SubDirDetail='" + EscapeQuotes(row["Details"].ToString())
                            + "',Buffer='" + EscapeQuotes(buffer)
                            + "' where DirNo=" + dirNo
                            + " and SubDirName like '" + EscapeQuotes(name) + "'";
                        DBModule.GetExecuteNonQuery(sql, "Data\\" + dbFileName, false);
                        SavePhoto2(dirNo, name, photo);
                    }
                }

                percent = (int)(startPercent + (double)(k + 1) / totalCount * (endPercent - startPercent));
                if (percent < endPercent)
                {
                    SetProgressValue(percent);
                    ProgressLabel.Content = " " + percent + " %";
                }
            }

            SetProgressValue(endPercent);
            ProgressLabel.Content = "Total Record - " + processedCount;
            // currentDirNo is put back to its value from before the write pass before the
            // directory list is reloaded.
            currentDirNo = savedDirNo;
            LoadSubDirectories(dbFileName);
            MessageBox.Show("Done........");
        }

        private void ResetSource(string source)
        {
        }

        private static string EscapeQuotes(string value)
        {
            // Doubles single quotes for SQL and DataTable filter literals, so "O'Neil" becomes
            // "O''Neil"; null gives an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        private static string BuildBuffer(DataRow row)
        {
            // The shared GlobalState value is reset first so nothing from the previous row leaks
            // into this buffer. Phone goes into Artist and Email into Album before serializing.
            GlobalState.DataServerInfoValue = default(ConfigRecord);
            GlobalState.DataServerInfoValue.Artist = row["Phone"].ToString();
            GlobalState.DataServerInfoValue.Album = row["Email"].ToString();
            return GlobalState.DataServerInfoValue.Serialize();
        }

        private static byte[] ParsePhoto(string img)
        {
            // The image is a list of decimal byte values separated by '@'. Only text longer than
            // 100 characters with more than 100 values is decoded; anything else yields a one-byte
            // placeholder. Empty entries become 0, and a value above 255 throws.
            byte[] photo = new byte[1];
            if (img.Length > 100)
            {
                string[] values = img.Split('@');
                if (values.Length > 100)
                {
                    photo = new byte[values.Length];
                    for (int i = 0; i < values.Length; i++)
                    {
                        if (values[i] == "")
                            values[i] = "0";
                        photo[i] = Convert.ToByte(values[i]);
                    }
                }
            }
            return photo;
        }

        private static string FormatCreationDate(string text)
        {
            string[] parts = text.Split(' ');
            string[] date = parts[0].Split('/');
            // Years under four characters get 2000 added, and every part is zero-padded, so
            // "5/3/21 7:4:9" becomes "05/03/2021 07:04:09". A missing time part becomes
            // "00:00:00".
            if (date[2].Length < 4)
                date[2] = Convert.ToString(Convert.ToInt32(date[2]) + 2000);
            string result = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(date[0]), Convert.ToInt32(date[1]), Convert.ToInt32(date[2]));

            string[] time;
            if (parts.Length > 1)
                time = parts[1].Split(':');
            else
                time = new string[] { "00", "00", "00" };

            return result + " " + string.Format("{0:D2}:{1:D2}:{2:D2}", Convert.ToInt32(time[0]), Convert.ToInt32(time[1]), Convert.ToInt32(time[2]));
        }

        private static DateTime ParseDateTime(string text)
        {
            string[] parts = text.Split(' ');
            string[] date = parts[0].Split('/');
            // Unlike FormatCreationDate, this requires a time part. The first date part is read as
            // the day and the second as the month.
            string[] time = parts[1].Split(':');
            int year = Convert.ToInt32(date[2]);
            // Year 0 or below is raised to 1, the smallest year DateTime accepts.
            if (year <= 0)
                year = 1;
            return new DateTime(year, Convert.ToInt32(date[1]), Convert.ToInt32(date[0]),
                Convert.ToInt32(time[0]), Convert.ToInt32(time[1]), Convert.ToInt32(time[2]));
        }
    }
}

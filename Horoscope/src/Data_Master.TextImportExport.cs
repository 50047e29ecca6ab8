/*
 * Imports a text file of folder-path-plus-record lines into the LeoPalmData table, exports the
 * current folder back to that line format, and dumps the whole table to CSV. Import runs two
 * passes over the shared recordLines list. The first pass normalises each line so that the folder
 * path before the first '-' is comma separated. The second pass builds an in-memory DataTable of
 * folder rows (names prefixed with a backslash, numbered by a running UID) and record rows, which
 * are then inserted through InsertRecord with folder numbers shifted past those already stored.
 * Folders are told apart from records by that leading backslash and by a non-zero SubDirNo, which
 * CountRecordsInDirectory relies on to size the export progress bar. Progress goes through
 * SetProgressValue and ProgressLabel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls; 


namespace Horoscope
{
    public sealed partial class Data_Master : UserControl
    { 
        /// <summary>
        /// Reads every line, rebuilds the folder tree and records in a working DataTable, and then
        /// writes them to the database file. Parsing fills the bar from 0 to 25% and inserting
        /// fills it from 25 to 100%. Any exception, including one raised by a malformed line, ends
        /// the whole import with a message box.
        /// </summary>
        void ImportTextToDatabase(string filePath)
        {
            try
            {
                // The whole file is loaded into recordLines before any parsing, so both passes
                // below can rewrite and revisit lines by index.
                DataFileReader=new StreamReader(File.OpenRead(filePath));

                // recordLines is a field shared with the export methods, so leftovers from an
                // earlier run are cleared first.
                recordLines.Clear();
                while (!DataFileReader.EndOfStream)
                    recordLines.Add(DataFileReader.ReadLine());

                DataFileReader.Close();

                this.FileNames = new List<string>();
                string creationDate="",dirPath; 
                // lastUid numbers folder rows and recordNo numbers record rows, each counting on
                // its own from 1, so the two UID ranges overlap. Only folder UIDs are later used
                // as parent numbers.
                int lastUid=0,dirNo,recordNo=0,percent=0,
                    totalCount=recordLines.Count, 
                    maxProgress = 25, 
                    progressValue = 0,
                    index=0;
                DataTable table =new DataTable();
                DataColumn[]columns;
                string[] pathParts,fields,parts=null;
                string head,tail;
                int dashPos=0,
                    baseProgress=0; 

                this.SetProgressValue(progressValue);
                this.ProgressLabel.Content = " " + progressValue + " %";
                
                 // DirNo holds the UID of the parent folder row, with 0 meaning top level. UID is
                 // the fourth column, which the ItemArray[3] lookups below depend on.
                 columns=new DataColumn[] {
                     new DataColumn("DirNo", typeof(int)), 
                     new DataColumn("Name", typeof(string)),
                     new DataColumn("Details", typeof(string)),
                     new DataColumn("UID", typeof(int)),
                     new DataColumn("CreationDate", typeof(string)),
                     new DataColumn("Phone", typeof(string)),
                     new DataColumn("Img", typeof(string)),
                     new DataColumn("Email", typeof(string))
                 };

                 table.Columns.AddRange(columns); 
                  
                // First pass: each line is rewritten so that the folder path and the record part
                // meet at a single '-', with the path's own '-' separators turned into commas.
                for (index = 0; index < recordLines.Count; index++ )
                    if (recordLines[index].IndexOf("/-") < 0)
                    {
                        // The cut is the last '-' before the first ',' that follows the first '-'.
                        // For "A-B-Smith,1,2" the first '-' is at 1, the next ',' at 9 and the
                        // last '-' before it at 3. So head is "A-B" and the line becomes
                        // "A,B-Smith,1,2". A line already in exported form, such as
                        // "A,B-Smith,...", comes out unchanged.
                        dashPos = recordLines[index].LastIndexOf('-', recordLines[index].IndexOf(',', recordLines[index].IndexOf('-')));
                        head = recordLines[index].Substring(0, dashPos);

                        if (head.LastIndexOf(",") > head.LastIndexOf('-') && head.LastIndexOf('-') > 0)
                        {
                            dashPos = head.LastIndexOf('-');
                            head = recordLines[index].Substring(0, dashPos);
                        };

                        head = head.Replace('-', ',');
                        tail = recordLines[index].Substring(dashPos);

                        recordLines[index] = head + tail;
                    }
                    else
                    {
                        // When "/-" occurs, the cut is instead the last '-' before the first "/-".
                        // "A-B-X/-Y,..." becomes "A,B-X/-Y,...", so the '-' of "/-" stays inside
                        // the record part.
                        head = recordLines[index].Substring(0, recordLines[index].IndexOf("/-"));
                        dashPos = head.LastIndexOf('-');
                        head = head.Substring(0, head.LastIndexOf('-'));

                        head = head.Replace('-', ',');
                        tail = recordLines[index].Substring(dashPos);

                        recordLines[index] = head + tail;
                    }  
                
                // Second pass: for each normalised line, find or create the chain of folder rows
                // named by the path, then add the record under the innermost one. dirNo walks down
                // that chain and holds the UID of the folder matched or created last.
                for (index = 0; index < recordLines.Count; index++)
                {
                    dirPath = recordLines[index].Substring(0, recordLines[index].IndexOf('-'));

                    pathParts = dirPath.Split(new char[] { ',' });
                    // fields[0] keeps its leading '-', hence the Substring(1) on record names
                    // below. Fields 1 to 10 are details, 11 goes to Phone, 12 is the creation
                    // date-time, 13 the image text and 14 goes to Email, matching what
                    // ExportToTextFile writes. A line with fewer than 15 fields throws and ends
                    // the import.
                    fields = recordLines[index].Substring(recordLines[index].IndexOf('-')).Split(new char []{ ',' }); 

                    dirNo = 0;

                    // Folder names carry a leading backslash so that folder rows can be told apart
                    // from records. Single quotes are doubled because the name sits inside a
                    // DataTable filter literal.
                    MatchingRows = table.Select("DirNo=" + dirNo + " and Name='\\" + pathParts[0].Replace("'", "''") + "'");

                    // An empty path skips this block, leaving dirNo at 0 so the record goes at top
                    // level.
                    if (dirPath.Length > 0)
                    { 
                        // A missing top-level folder is created only when the line has a creation
                        // date. Without a date, the whole line, record included, is skipped.
                        if (MatchingRows.Length == 0)
                            if (fields[12] != "")
                            {
                                // The date is split on '/' and the time on ':'. "5/7/21 9:3:4"
                                // gives year 21, which becomes 2021, and the result is "05/07/2021
                                // 09:03:04". A value with no time part or with fewer than three
                                // pieces throws.
                                parts = fields[12].Split(new char[] { ' ' })[0].Split(new char[] { '/' });
                                 
                                if (parts[2].Length < 4)
                                       parts [2] = Convert.ToString(Convert.ToInt32(parts[2]) + 2000);
                                     
                                creationDate = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));

                                parts = fields[12].Split(new char[] { ' ' })[1].Split(new char[] { ':' });

                                creationDate += " " + string.Format("{0:D2}:{1:D2}:{2:D2}", Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));

                                // The new folder's UID becomes dirNo, the parent number for the
                                // next path part.
                                lastUid++;

                                DataRow row = table.NewRow();

                                row["DirNo"] = dirNo;
                                row["Name"] = "\\" + pathParts[0];
                                row["Details"] = ""; 
                                row["UID"] = lastUid;
                                row["CreationDate"] = creationDate;
                                row["Phone"] = fields[11];
                                // Img keeps the raw '@'-separated byte text until the insert loop
                                // decodes it.
                                row["Img"] = fields[13];
                                row["Email"] = fields[14];

                                table.Rows.Add(row);

                                dirNo = lastUid;
                            }
                            else
                                continue;
                        else
                            dirNo = Convert.ToInt32(MatchingRows[0].ItemArray[3]);
                    }
                     
                    // Unlike the top level, a missing nested folder on a line with no date does
                    // not skip the line. No folder is created, dirNo stays at the last folder
                    // found, and later parts are looked up under it.
                    for (int i = 1; i < pathParts.Length; i++)
                    { 
                        MatchingRows = table.Select("DirNo=" + dirNo + " and Name='\\" + pathParts[i].Replace("'", "''") + "'");

                        if (MatchingRows.Length == 0)
                        {
                            if (fields[12] != "")
                            {
                                // Same date conversion as for top-level folders.
                                parts = fields[12].Split(new char[] { ' ' })[0].Split(new char[] { '/' });

                                if (parts[2].Length < 4)
                                    parts[2] = Convert.ToString(Convert.ToInt32(parts[2]) + 2000);

                                creationDate = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));

                                parts = fields[12].Split(new char[] { ' ' })[1].Split(new char[] { ':' });

                                creationDate += " " + string.Format("{0:D2}:{1:D2}:{2:D2}", Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));

                                lastUid++;

                                DataRow row = table.NewRow();

                                row["DirNo"] = dirNo;
                                row["Name"] = "\\" + pathParts[i];
                                row["Details"] = ""; 
                                row["UID"] = lastUid;
                                row["CreationDate"] = creationDate;
                                row["Phone"] = fields[11];
                                row["Img"] = fields[13];
                                row["Email"] = fields[14];  

                                table.Rows.Add(row);

                                dirNo = lastUid;
                            }
                        }
                       else
                            dirNo = Convert.ToInt32(MatchingRows[0].ItemArray[3]); 
                    }

                    // A record whose name is not yet used in its folder is added under that name.
                    MatchingRows = table.Select("DirNo=" + dirNo + " and Name='" + fields[0].Substring(1).Replace("'", "''") + "'");

                    if (MatchingRows.Length == 0)
                        if (fields[12] != "")
                        {
                            parts = fields[12].Split(new char[] { ' ' })[0].Split(new char[] { '/' });

                            if (parts[2].Length < 4)
                                parts[2] = Convert.ToString(Convert.ToInt32(parts[2])+2000);

                            creationDate = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));

                            parts = fields[12].Split(new char[] { ' ' })[1].Split(new char[] { ':' });

                            creationDate += " " + string.Format("{0:D2}:{1:D2}:{2:D2}", Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));

                            // recordNo is the record's UID only within this working table. The
                            // insert loop passes 0 as SubDirNo for records.
                            recordNo++;

                            DataRow row = table.NewRow();

                            row["DirNo"] = dirNo;
                            row["Name"] = fields[0].Substring(1);
                            row["Details"] = fields[1] + "," + fields[2] + "," + fields[3] + "," + fields[4] + "," + fields[5] + "," + fields[6] + "," + fields[7] + "," + fields[8] + "," + fields[9] + "," + fields[10] + ",";
                            row["UID"] = recordNo;
                            row["CreationDate"] = creationDate;
                            row["Phone"] = fields[11];
                            row["Img"] = fields[13];
                            row["Email"] = fields[14];
                              

                            table.Rows.Add(row);
                        }
                        else
                            continue;
                    else
                        if (fields[12] != "")
                        {
                            parts = fields[12].Split(new char[] { ' ' })[0].Split(new char[] { '/' });

                            if (parts[2].Length < 4)
                                parts[2] = Convert.ToString(Convert.ToInt32(parts[2]) + 2000);

                            creationDate = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));

                            parts = fields[12].Split(new char[] { ' ' })[1].Split(new char[] { ':' });

                            creationDate += " " + string.Format("{0:D2}:{1:D2}:{2:D2}", Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));

                            recordNo++;

                            DataRow row = table.NewRow();

                            row["DirNo"] = dirNo;
                            // A repeated name in the same folder gets the smallest free numeric
                            // suffix. If "Name" and "Name-1" already exist, this row is stored as
                            // "Name-2".
                            int copyNo = 1;
                            while (table.Select("DirNo=" + dirNo + " and Name='" + (fields[0].Substring(1) + "-" + copyNo).Replace("'", "''") + "'").Length > 0)
                                copyNo++;
                            row["Name"] = fields[0].Substring(1) + "-" + copyNo;
                            row["Details"] = fields[1] + "," + fields[2] + "," + fields[3] + "," + fields[4] + "," + fields[5] + "," + fields[6] + "," + fields[7] + "," + fields[8] + "," + fields[9] + "," + fields[10] + ",";
                            row["UID"] = recordNo;
                            row["CreationDate"] = creationDate;
                            row["Phone"] = fields[11];
                            row["Img"] = fields[13];
                            row["Email"] = fields[14];
                              
 
                            table.Rows.Add(row);
                        }
                        else
                            continue;

                    // Phase one maps lines onto 0 to 25%. With 200 lines, index 99 gives
                    // (100/200)*25 = 12.5, which truncates to 12. Lines skipped by continue do not
                    // move the bar.
                    percent = (int)(baseProgress + ((index + 1) / (double)totalCount) * (maxProgress - baseProgress));
                    if (percent < maxProgress)
                        { SetProgressValue(percent);
                        this.ProgressLabel.Content = " " + percent + " %";}
                };

                this.SetProgressValue(maxProgress);

                // DirNo>=0 matches every row, since parents are 0 or a UID counted from 1. Each
                // folder's own DirNo is smaller than its UID, and its children carry that UID as
                // DirNo. Sorting by DirNo therefore puts every folder row ahead of the rows inside
                // it.
                MatchingRows = table.Select("DirNo>=0", "DirNo Asc,Name Asc");

                // The table is created only for a new database file. An existing file receives the
                // imported rows in addition to its current ones, with their folder numbers moved
                // past the highest sub-folder number already stored.
                int dirOffset = 0;
                if (!File.Exists(CalculationHelpers.Label + "\\Data\\" + this.dbFileName + ".db"))
                {
                    // The export methods later read SubDirName, SubDirNo, SubDirDetail, Buffer,
                    // BufferImg and ModifyDate from this table.
                    string createQuery="Create Table [LeoPalmData](DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT)";
                    DallaRa.DBModule.GetExecuteNonQuery(createQuery, "Data\\" + this.dbFileName, false); 
                }
                else
                {
                    // max over an empty table comes back as DBNull, which leaves the offset at 0.
                    object maxSubDir = DallaRa.DBModule.GetExecuteScalar("select max(SubDirNo) from LeoPalmData", "Data\\" + this.dbFileName, false);
                    if (maxSubDir != null && maxSubDir != DBNull.Value)
                        dirOffset = Convert.ToInt32(maxSubDir);
                }

                string attributes="";  
                byte[] imageBytes=new byte[1];
                int rowIndex, byteIndex;   

                // processedCount grows for folder rows as well as records, so the final "Total
                // Record" figure counts both.
                processedCount = 0;

                // Phase two maps rows onto 25 to 100%.
                baseProgress=maxProgress;
                maxProgress = 100;

                totalCount = MatchingRows.Length;

                for (rowIndex = 0; rowIndex < MatchingRows.Length; rowIndex++)
                { 
                   
                    processedCount++;
                    // Top-level rows keep parent 0 and all others shift by the offset. With 40 as
                    // the stored maximum, folder UID 3 is inserted as SubDirNo 43, and its
                    // children's DirNo 3 becomes 43, so the links survive the shift.
                    int rowDirNo = Convert.ToInt32(MatchingRows[rowIndex]["DirNo"]);
                    if (rowDirNo != 0)
                        rowDirNo += dirOffset;

                   // Folder rows carry their offset UID as SubDirNo and no detail, buffer or image.
                   // Record rows pass 0 instead, and CountRecordsInDirectory counts records by
                   // exactly that 0.
                   if (MatchingRows[rowIndex]["Name"].ToString().StartsWith("\\")) 
                       InsertRecord(rowDirNo, MatchingRows[rowIndex]["Name"].ToString(), Convert.ToInt32(MatchingRows[rowIndex]["UID"]) + dirOffset, "", "",new byte []{0});
                    else
                    {
                        // The shared GlobalState value is reset for each record so that nothing
                        // from a previous row reaches this one's serialized attributes. Phone goes
                        // into Artist and Email into Album, the pair ExportToTextFile reads back
                        // from Buffer.
                        GlobalState.DataServerInfoValue = default(ConfigRecord);
                        GlobalState.DataServerInfoValue.Artist = MatchingRows[rowIndex]["Phone"].ToString();
                        GlobalState.DataServerInfoValue.Album = MatchingRows[rowIndex]["Email"].ToString();
                        attributes =GlobalState.DataServerInfoValue.Serialize();
                        imageBytes = new byte[1];
                       
                        // Image text in the export's "byte@byte@...@" form is decoded only when it
                        // is over 100 characters and splits into more than 100 pieces. Otherwise a
                        // one-byte array is stored.
                        if (MatchingRows[rowIndex]["Img"].ToString().Length > 100)
                        { 
                            string[] byteStrings=  MatchingRows[rowIndex]["Img"].ToString().Split(new char []{'@'});
                            if(byteStrings.Length>100)
                            {
                                // The last piece is dropped because the trailing '@' leaves it
                                // empty. "255@0@" splits into "255", "0" and "", giving two bytes.
                                imageBytes=new byte[byteStrings.Length-1];
                            
                                for(byteIndex=0;byteIndex<byteStrings.Length-1;byteIndex++)
                                    imageBytes[byteIndex]=Convert.ToByte(byteStrings[byteIndex]);
                            }
                        } 

                        InsertRecord(rowDirNo, MatchingRows[rowIndex]["Name"].ToString(), 0, MatchingRows[rowIndex]["Details"].ToString(), attributes, imageBytes);
                    }

                    // With 400 rows, rowIndex 199 gives 25 + (200/400)*75 = 62.5, which truncates
                    // to 62.
                    percent = (int)(baseProgress + ((rowIndex + 1) / (double)totalCount) * (maxProgress - baseProgress));
                    if (percent < maxProgress)
                    {
                        SetProgressValue(percent);
                        this.ProgressLabel.Content = " " + percent + " %";
                    }
                };

                SetProgressValue(maxProgress);
                this.ProgressLabel.Content = "Total Record- " + processedCount; 
                
                FillRootFiles4();

                MessageBox.Show(CalculationHelpers.Label + " \\Data\\" + this.dbFileName + ".db file is created........");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " CreateTextToBinaryFile()");
            }
        }

        /// <summary>
        /// Writes the current folder's entries as lines in the format the import reads. Records are
        /// written here; each sub-folder is handed to ReadDirectoryData with the path built so far.
        /// The target file is taken from abfr.Text.
        /// </summary>
        void ExportToTextFile(string filePath)
        { 
            string parentPath;
            ArrayList subDirNames;
            Hashtable dirNoByName;
             
            // The name only has to contain ".txt" somewhere.
            if (!this.abfr.Text.Contains(".txt"))
            {
                MessageBox.Show("please correct the File Name");
                return;
            }

            // Creating and then closing the stream creates or empties the file, so the append
            // writer below starts from an empty file.
            this.DataFileStream = new FileStream(this.abfr.Text, FileMode.Create); 
            this.DataFileStream.Close();

           this.DataFileWriter = File.AppendText(this.abfr.Text); 

            try
            {  
               // recordLines serves here as a buffer for the pieces of one output line.
               this.recordLines.Clear();

                int percent=0,maxProgress=100,subDirNo;
                string[] pathParts; 
                parentPath = "";

                subDirNames = new ArrayList();
                dirNoByName = new Hashtable();

                DataRow[] dirRows,
                            matchRows;
                byte[] imageBytes;
                long byteIndex;

                // The first path component is dropped and the rest are joined by commas.
                // "\Root\A\B" becomes "A,B", and a top-level folder gives an empty parent path.
                pathParts = this.CurrentDirectory.Substring(1).Split(new char []{'\\'});

                for (int i = 1; i < pathParts.Length; i++)
                    parentPath += pathParts[i] + ",";

                if (parentPath.Length > 0)
                    parentPath = parentPath.Substring(0, parentPath.Length - 1);

                this.processedCount = 0;

                // recordTotal counts records in the current folder's whole subtree, folders
                // excluded, and serves as the progress denominator.
                this.recordTotal = this.CountRecordsInDirectory(this.currentDirNo);

                percent= (int)((this.processedCount / this.recordTotal) * 100);
                this.SetProgressValue(percent);

                string query= "Select * from LeoPalmData order by DirNo,SubDirName";

                DataTable table = new DataTable();

                table = DallaRa.DBModule.GetDataTable(query,"Data\\"+ this.dbFileName,false); 

                 // These are the current folder's direct children, so every value stored in
                 // dirNoByName below is currentDirNo.
                 dirRows = table.Select("DirNo="+this.currentDirNo, "DirNo Asc");


                string path, line;

                // A repeated name gets an "N" prefix written into the DataRow itself, which
                // renames the row inside table too, so the Select below finds it under the new
                // name. A name still repeated after the prefix makes Hashtable.Add throw, which
                // ends the export in the catch block.
                for (int rowIndex=0;rowIndex<dirRows.Length;rowIndex++)
                    if (!subDirNames.Contains(dirRows[rowIndex]["SubDirName"]))
                    {   subDirNames.Add(dirRows[rowIndex]["SubDirName"]);
                    dirNoByName.Add(dirRows[rowIndex]["SubDirName"], dirRows[rowIndex]["DirNo"]);
                    }
                    else
                    {
                        dirRows[rowIndex]["SubDirName"] = "N" + dirRows[rowIndex]["SubDirName"]; 
                        subDirNames.Add(dirRows[rowIndex]["SubDirName"]);
                        dirNoByName.Add(dirRows[rowIndex]["SubDirName"],dirRows[rowIndex]["DirNo"]);
                    }
                     

                // Entries are written in the default comparer's name order, not in table order.
                subDirNames.Sort(); 

                // Each row in dirRows added exactly one name above, so this loop visits every
                // sorted name once.
                for (int o = 0; o < dirRows.Length; o++)
                {
                    path = parentPath;
                 
                    this.recordLines.Clear();


                    matchRows = table.Select("DirNo=" + dirNoByName[subDirNames[o]]+" and SubDirName='"+subDirNames[o].ToString().Replace("'", "''")+"'");
                    
                    if (subDirNames[o].ToString().StartsWith("\\"))
                    {
                         subDirNo= Convert.ToInt32(matchRows[0]["SubDirNo"]);

                        if (parentPath!="")
                            path+=",";

                      // Substring(1) removes the folder's leading backslash before the name joins
                      // the comma-separated path.
                      path+= matchRows[0]["SubDirName"].ToString().Substring(1);

                        this.ReadDirectoryData(subDirNo, path,ref table );
                    }
                    else
                    {
                        this.processedCount++;

                        GlobalState.DataServerInfoValue = default(ConfigRecord);
                        GlobalState.DataServerInfoValue.Parse(matchRows[0]["Buffer"].ToString()); 

                        // Imported details already end with ',', so they get no extra comma;
                        // details without one get it added. With path "A,B", name "Name" and
                        // details "d1,...,d10," the line starts "A,B-Name,d1,...,d10,".
                        if (!matchRows[0]["SubDirDetail"].ToString().EndsWith(",", StringComparison.Ordinal))
                            line = "-" + matchRows[0]["SubDirName"].ToString() + "," + matchRows[0]["SubDirDetail"] + "," ;
                        else
                            line = "-" + matchRows[0]["SubDirName"].ToString() + "," + matchRows[0]["SubDirDetail"] ;

                        line = path + line;

                        // The queued pieces are Artist, ModifyDate, image bytes and Album, each
                        // followed by ','. The import reads them back as fields 11 to 14.
                        this.recordLines.Add(GlobalState.DataServerInfoValue.Artist);
                        this.recordLines.Add(",");
                        this.recordLines.Add(matchRows[0]["ModifyDate"].ToString());
                        this.recordLines.Add(",");

              
                        // Image bytes are written only when abea is set and the image is over 100
                        // bytes; otherwise field 13 is empty. Each byte is written in decimal
                        // followed by '@', so bytes 255 and 0 give "255@0@".
                        if (abea)
                        {
                            // A DBNull column turns into "" through ToString, so an empty image is
                            // treated as a single zero byte.
                            if(matchRows[0]["BufferImg"].ToString()=="" || matchRows[0]["BufferImg"]==null)
                                imageBytes =new byte []{0};
                            else
                                imageBytes = (byte[])matchRows[0]["BufferImg"];

                            if (imageBytes.Length > 100)
                            {
                                for (byteIndex = 0; byteIndex < imageBytes.Length; byteIndex++)
                                {
                                    this.recordLines.Add(imageBytes[byteIndex].ToString());
                                    this.recordLines.Add("@");
                                }
                            }
                        }

                        this.recordLines.Add(",");
                        this.recordLines.Add(GlobalState.DataServerInfoValue.Album);
                        this.recordLines.Add(",");
                        this.DataFileWriter.Write(line );
                        
                        
                        // Every piece but the last is written as is and the last with WriteLine,
                        // so each record ends in a single line break. The last piece is always the
                        // closing ','.
                        for (int lineIndex=0; lineIndex<recordLines.Count -1 ;lineIndex++ )
                           this.DataFileWriter.Write(this.recordLines[lineIndex]);

                        this.DataFileWriter.WriteLine(this.recordLines[recordLines.Count - 1]);
                        this.recordLines.Clear();

                        percent = (int)((this.processedCount / this.recordTotal) * 100);
                        this.SetProgressValue(percent);
                        this.ProgressLabel.Content=percent.ToString()+" %";
                    }

                    percent= (int)((this.processedCount / this.recordTotal) * 100);
                    this.SetProgressValue(percent);   
                }
                   
                this.SetProgressValue(maxProgress);
                this.ProgressLabel.Content = "Total Record- " + this.processedCount;

                this.DataFileWriter.Close();  

                MessageBox.Show(this.abfr.Text + " is created...");

            }
            catch (Exception ex)
            {
                this.DataFileWriter.Close();
                MessageBox.Show(ex.Message + " CreateTxtFile()");
            } 
        }

         

        /// <summary>
        /// Writes the entire LeoPalmData table to abfr.Text as CSV, not only the current folder.
        /// The subtree count and the first progress value are set, but the bar is not moved during
        /// the write.
        /// </summary>
        void ExportToCsvFile(string filePath)
        {
            if (!this.abfr.Text.Contains(".csv"))
            {
                MessageBox.Show("please correct the File Name");
                return;
            } 

            try
            {
                this.recordLines.Clear(); 

                this.processedCount = 0;

                this.recordTotal = this.CountRecordsInDirectory(this.currentDirNo);

                int percent = (int)((this.processedCount / this.recordTotal) * 100);
                this.SetProgressValue(percent);

                string query= "Select * from LeoPalmData order by DirNo,SubDirName";

                DataTable table = new DataTable();

                table = DallaRa.DBModule.GetDataTable(query,"Data\\"+ this.dbFileName,false);              

                WriteDataTable (table,this.abfr.Text); 

                MessageBox.Show(this.abfr.Text + " is created...");

            }
            catch (Exception ex)
            {
                if (this.DataFileWriter != null)
                    this.DataFileWriter.Close();
                MessageBox.Show(ex.Message + " CreateTxtFile()");
            } 
        }

        /// <summary>
        /// The header row is the column names. A value containing a comma is wrapped in double
        /// quotes, and DBNull gives an empty field. Commas go between fields but not after the last
        /// one.
        /// </summary>
        void WriteDataTable(DataTable data1, string SaveAs)
        {
            StreamWriter sw = new StreamWriter(SaveAs, false);
            //headers  
            for (int i = 0; i < data1.Columns.Count; i++)
            {
                sw.Write(data1.Columns[i]);
                if (i < data1.Columns.Count - 1)
                {
                    sw.Write(",");
                }
            }
            sw.Write(sw.NewLine);

            foreach (DataRow dr in data1.Rows)
            {
                for (int i = 0; i < data1.Columns.Count; i++)
                {
                    if (!Convert.IsDBNull(dr[i]))
                    {
                        string value = dr[i].ToString();
                        if (value.Contains(","))
                        {
                            value = String.Format("\"{0}\"", value);
                            sw.Write(value);
                        }
                        else
                        {
                            sw.Write(dr[i].ToString());
                        }
                    }
                    if (i < data1.Columns.Count - 1)
                    {
                        sw.Write(",");
                    }
                }
                sw.Write(sw.NewLine);
            }
            sw.Close();
        }

        /// <summary>
        /// Counts records in dirNo and every folder below it. Rows with SubDirNo 0 are records and
        /// are counted directly; each other row is a folder whose SubDirNo is counted recursively.
        /// Three records plus a sub-folder holding two records and an empty sub-folder give 5. Each
        /// level runs two queries against the file.
        /// </summary>
        int CountRecordsInDirectory(int dirNo)
        {
            int total= 0;

             string query="select count(*) from LeoPalmData where DirNo="+dirNo+ " and SubDirNo=0";
            
             total+= Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query,"Data\\"+ this.dbFileName,false));

             query = "select SubDirNo  from LeoPalmData where DirNo=" + dirNo + " and SubDirNo!=0";

              DataTable table = new DataTable();

                table = DallaRa.DBModule.GetDataTable(query,"Data\\"+ this.dbFileName,false);  

                int count=table.Rows.Count;

                if(count>0)
                for (int i = 0; i < count; i++)
                { 
                    int subDirNo = Convert.ToInt32(table.Rows[i]["SubDirNo"]);

                    if (subDirNo != 0)
                       total += this.CountRecordsInDirectory(subDirNo);
                }
                    
           

            return total;
        }
    }
}

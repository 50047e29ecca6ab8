/*
 * Converts between a line-based text format of folders and records and the LeoPalmData table in a
 * .db file under the data folder, and writes that table out as CSV. ImportTextFile parses every
 * line into an in-memory table of folder and record rows, then saves those rows through
 * SaveBirthDetails. ExportToTxt writes the current folder's records back in the same layout, so
 * the phone, date, image and email land at the field positions the import reads, and it hands
 * sub-folders to WriteDirectoryRecords. CountRecords totals records below a folder to size the
 * export progress. The methods share the textFileLines buffer, the matchedFolderRows result, the
 * processedCount and TotalWork counters, the abmg progress label and the OutputWriter stream.
 * ApplyThemeColors paints the control with the current colour scheme.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using DallaRa;
namespace Horoscope
{
	public partial class Data_MasterNew : UserControl
	{
		/// <summary>
		/// Runs in two phases: parsing moves the progress bar from 0 to 25 % and saving moves it
		/// from 25 to 100 %. Lines whose creation-date field (index 12) is empty are skipped. Any
		/// exception stops the import and is shown in a message box.
		/// </summary>
		private void ImportTextFile(string path)
		{
			try
			{
				textFileReader = new StreamReader(File.OpenRead(path));
				// The shared buffer is cleared first so lines from an earlier import or export are
				// not parsed again.
				textFileLines.Clear();
				while (!textFileReader.EndOfStream)
				{
					textFileLines.Add(textFileReader.ReadLine());
				}
				textFileReader.Close();
				PendingEntries = new List<string>();
				int dirUid = 0, recordUid = 0, dirNo = 0;
				// Staging table: a folder row has a Name starting with a backslash and a DirNo
				// equal to its parent's UID, with 0 meaning the root. A record row has the plain
				// name and the UID of the folder holding it.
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
				// Pads a "d/m/y h:m:s" value to fixed widths and turns a short year into 2000 plus
				// that year, so "3/7/21 9:5:2" becomes "03/07/2021 09:05:02".
				Func<string, string> formatCreationDate = value =>
				{
					string[] dateAndTime = value.Split(' ');
					string[] parts = dateAndTime[0].Split('/');
					if (parts[2].Length < 4)
						parts[2] = Convert.ToString(Convert.ToInt32(parts[2]) + 2000);
					string result = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));
					parts = dateAndTime[1].Split(':');
					return result + " " + string.Format("{0:D2}:{1:D2}:{2:D2}", Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));
				};
				// Phone, creation date, image and email are read from fixed positions 11 to 14 of
				// the split fields, and folder rows copy them from the line that created the
				// folder.
				Action<int, string, string, int, string[]> addRow = (rowDirNo, name, details, uid, values) =>
				{
					string creationDate = formatCreationDate(values[12]);
					DataRow row = table.NewRow();
					row["DirNo"] = rowDirNo;
					row["Name"] = name;
					row["Details"] = details;
					row["UID"] = uid;
					row["CreationDate"] = creationDate;
					row["Phone"] = values[11];
					row["Img"] = values[13];
					row["Email"] = values[14];
					table.Rows.Add(row);
				};
				// The first phase maps line progress onto 0 to 25 %: with 200 lines, after line
				// index 49 the bar shows (int)(50 / 200.0 * 25) = 6.
				int adj = 0, progressStart = 0, stepCount = textFileLines.Count, progressEnd = 25;
				SetProgressValue(adj);
				abmg.Content = " " + adj + " %";
				for (int lineIndex = 0; lineIndex < textFileLines.Count; lineIndex++)
				{
					string head;
					int dashPos;
					// A line holding "/-" has a date inside its folder-and-name part, so its split
					// dash is sought before that marker. Otherwise the split is the last dash before
					// the first comma that follows a dash, so dashes in the fields stay in them.
					if (textFileLines[lineIndex].IndexOf("/-") < 0)
					{
						// For "Family-Friends-John,..." the first dash is at 6 and the first comma
						// after it is at 19, so the last dash up to 19 is at 14 and the head
						// becomes "Family-Friends".
						dashPos = textFileLines[lineIndex].LastIndexOf('-', textFileLines[lineIndex].IndexOf(',', textFileLines[lineIndex].IndexOf('-')));
						head = textFileLines[lineIndex].Substring(0, dashPos);
						// If the chosen head still has a comma after its last dash, the split
						// moves back to that dash.
						if (head.LastIndexOf(",") > head.LastIndexOf('-') && head.LastIndexOf('-') > 0)
						{
							dashPos = head.LastIndexOf('-');
							head = textFileLines[lineIndex].Substring(0, dashPos);
						}
					}
					else
					{
						head = textFileLines[lineIndex].Substring(0, textFileLines[lineIndex].IndexOf("/-"));
						dashPos = head.LastIndexOf('-');
						head = head.Substring(0, dashPos);
					}
					// Turning the head's dashes into commas makes the split dash the first dash in
					// the rebuilt line, which the next two lines rely on when they search for it.
					head = head.Replace('-', ',');
					textFileLines[lineIndex] = head + textFileLines[lineIndex].Substring(dashPos);
					string folderPath = textFileLines[lineIndex].Substring(0, textFileLines[lineIndex].IndexOf('-'));
					string[] folders = folderPath.Split(',');
					// Because the split starts at the dash, fields[0] is "-" plus the record name,
					// and the real fields begin at index 1.
					string[] fields = textFileLines[lineIndex].Substring(textFileLines[lineIndex].IndexOf('-')).Split(',');
					// Each line starts its folder walk from the root, DirNo 0.
					dirNo = 0;
					// Single quotes are doubled so a name such as O'Neil stays a valid
					// DataTable.Select string literal.
					matchedFolderRows = table.Select("DirNo=" + dirNo + " and Name='\\" + folders[0].Replace("'", "''") + "'");
					// An empty folder part puts the record at the root, and because splitting an
					// empty string gives one element, the deeper-level loop does not run either.
					if (folderPath.Length > 0)
					{
						if (matchedFolderRows.Length == 0)
						{
							// A dated-less line creates no folder at all, and the same check drops
							// its record further down.
							if (fields[12] == "")
								continue;
							// Folder UIDs and record UIDs are counted separately, and only folder
							// UIDs become sub-folder numbers when saved.
							dirUid++;
							addRow(dirNo, "\\" + folders[0], "", dirUid, fields);
							dirNo = dirUid;
						}
						else
						{
							dirNo = Convert.ToInt32(matchedFolderRows[0].ItemArray[3]);
						}
					}
					// Each lookup is limited to the current parent, so two folders with the same
					// name under different parents stay separate rows.
					for (int level = 1; level < folders.Length; level++)
					{
						matchedFolderRows = table.Select("DirNo=" + dirNo + " and Name='\\" + folders[level].Replace("'", "''") + "'");
						if (matchedFolderRows.Length == 0)
						{
							// When the date is empty, no folder is made and dirNo stays at the
							// parent, but that line's record is then skipped at the date check
							// below.
							if (fields[12] != "")
							{
								dirUid++;
								addRow(dirNo, "\\" + folders[level], "", dirUid, fields);
								dirNo = dirUid;
							}
						}
						else
						{
							dirNo = Convert.ToInt32(matchedFolderRows[0].ItemArray[3]);
						}
					}
					string recordName = fields[0].Substring(1);
					// A name clash in the same folder gets "-1" added to it, or the next number
					// not yet taken in that folder.
					matchedFolderRows = table.Select("DirNo=" + dirNo + " and Name='" + recordName.Replace("'", "''") + "'");
					// The clash lookup is done before this check, but a line without a creation
					// date adds nothing.
					if (fields[12] == "")
						continue;
					// If "John" already exists in the folder it tries "John-1", then "John-2", and
					// so on until the Select finds no row.
					for (int n = 1; matchedFolderRows.Length > 0; n++)
					{
						recordName = fields[0].Substring(1) + "-" + n;
						matchedFolderRows = table.Select("DirNo=" + dirNo + " and Name='" + recordName.Replace("'", "''") + "'");
					}
					recordUid++;
					// Details are fields 1 to 10 joined again with commas plus a trailing comma,
					// which the text export keeps as they are.
					addRow(dirNo, recordName, string.Join(",", fields, 1, 10) + ",", recordUid, fields);
					adj = (int)(progressStart + (lineIndex + 1) / (double)stepCount * (progressEnd - progressStart));
					if (adj < progressEnd)
					{
						SetProgressValue(adj);
						abmg.Content = " " + adj + " %";
					}
				}
				SetProgressValue(progressEnd);
				// All rows are taken, since DirNo is never negative here, and sorted by parent
				// then name; this reuses the shared matchedFolderRows field.
				matchedFolderRows = table.Select("DirNo>=0", "DirNo Asc,Name Asc");
				// The table is created only when the database file does not exist yet. A new
				// import into an existing file adds to the rows already there, with its folder
				// numbers moved past the highest sub-folder number already stored.
				int dirOffset = 0;
				if (!File.Exists(CalculationHelpers.Label + "\\Data\\" + dataFileName + ".db"))
				{
					string createQuery = "Create Table [LeoPalmData](DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT)";
					DBModule.GetExecuteNonQuery(createQuery, "Data\\" + dataFileName, false);
				}
				else
				{
					// max() yields null or DBNull on an empty table, and the offset then stays 0.
					// With an existing maximum of 7, an imported folder with UID 2 under parent 1
					// is saved with DirNo 8 and SubDirNo 9.
					object maxSubDir = DBModule.GetExecuteScalar("select max(SubDirNo) from LeoPalmData", "Data\\" + dataFileName, false);
					if (maxSubDir != null && maxSubDir != DBNull.Value)
						dirOffset = Convert.ToInt32(maxSubDir);
				}
				string recordInfo = "";
				byte[] image = new byte[1];
				// The counter includes folder rows as well as records, so the final label shows
				// every row saved.
				processedCount = 0;
				progressStart = progressEnd;
				progressEnd = 100;
				stepCount = matchedFolderRows.Length;
				for (int rowIndex = 0; rowIndex < matchedFolderRows.Length; rowIndex++)
				{
					processedCount++;
					int rowDirNo = Convert.ToInt32(matchedFolderRows[rowIndex]["DirNo"]);
					// Root-level rows keep DirNo 0 so they join the existing root rather than a
					// shifted one.
					if (rowDirNo != 0)
						rowDirNo += dirOffset;
					if (matchedFolderRows[rowIndex]["Name"].ToString().StartsWith("\\"))
					{
						// Folder rows are saved with their offset UID as the sub-folder number and no
						// details, info or image. Record rows are saved with a sub-folder number
						// of 0, which CountRecords uses to tell records from folders.
						SaveBirthDetails(rowDirNo, matchedFolderRows[rowIndex]["Name"].ToString(), Convert.ToInt32(matchedFolderRows[rowIndex]["UID"]) + dirOffset, "", "", new byte[1]);
					}
					else
					{
						// The shared record is reset first so values from the previous row cannot
						// carry over; Artist holds the phone and Album holds the email.
						GlobalState.DataServerInfoValue = default(ConfigRecord);
						GlobalState.DataServerInfoValue.Artist = matchedFolderRows[rowIndex]["Phone"].ToString();
						GlobalState.DataServerInfoValue.Album = matchedFolderRows[rowIndex]["Email"].ToString();
						recordInfo = GlobalState.DataServerInfoValue.Serialize();
						image = new byte[1];
						// An image is stored as decimal byte values, each followed by "@", so the
						// last split part is the empty text after the final "@" and is dropped.
						// Strings of 100 characters or fewer, or with 100 parts or fewer, keep the
						// one-byte placeholder.
						if (matchedFolderRows[rowIndex]["Img"].ToString().Length > 100)
						{
							string[] imageParts = matchedFolderRows[rowIndex]["Img"].ToString().Split('@');
							if (imageParts.Length > 100)
							{
								image = new byte[imageParts.Length - 1];
								for (int byteIndex = 0; byteIndex < imageParts.Length - 1; byteIndex++)
								{
									image[byteIndex] = Convert.ToByte(imageParts[byteIndex]);
								}
							}
						}
						SaveBirthDetails(rowDirNo, matchedFolderRows[rowIndex]["Name"].ToString(), 0, matchedFolderRows[rowIndex]["Details"].ToString(), recordInfo, image);
					}
					adj = (int)(progressStart + (rowIndex + 1) / (double)stepCount * (progressEnd - progressStart));
					if (adj < progressEnd)
					{
						SetProgressValue(adj);
						abmg.Content = " " + adj + " %";
					}
				}
				SetProgressValue(progressEnd);
				abmg.Content = "Total Record- " + processedCount;
				FillRootFiles5();
				MessageBox.Show(CalculationHelpers.Label + " \\Data\\" + dataFileName + ".db file is created........");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " CreateTextToBinaryFile()");
			}
		}
		/// <summary>
		/// Writes the records and sub-folders directly under CurrentDirNo to the file named in
		/// abma, one line per record. The path written before each record is built from
		/// SelectedPath, and the lines for sub-folders are written by WriteDirectoryRecords.
		/// </summary>
		private void ExportToTxt(string fileName)
		{
            string prefix;
            string path;
            string line;
            int subDirNo;
            ArrayList names;
            Hashtable dirs;
            DataRow[] dirRows;
            // The check only looks for ".txt" anywhere in the name.
            if (abma.Text.Contains(".txt") == false)
            {
                MessageBox.Show("please correct the File Name");
                return;
            }
            // FileMode.Create makes an empty file, or empties an existing one, so the append
            // writer opened next starts from nothing.
            TxtFileStream = new FileStream(abma.Text, FileMode.Create);
            TxtFileStream.Close();
            OutputWriter = File.AppendText(abma.Text);
            try
            {
                textFileLines.Clear();
                prefix = "";
                names = new ArrayList();
                dirs = new Hashtable();
                // The first path element is dropped and the rest are joined with commas, so
                // "\Root\Family\Friends" gives the prefix "Family,Friends".
                string[] pathParts = SelectedPath.Substring(1).Split('\\');
                for (int t = 1; t < pathParts.Length; t++)
                    prefix += pathParts[t] + ",";
                if (prefix.Length > 0)
                    prefix = prefix.Substring(0, prefix.Length - 1);
                processedCount = 0;
                TotalWork = CountRecords(CurrentDirNo);
                int percent = (int)(processedCount / TotalWork * 100);
                SetProgressValue(percent);
                string query = "Select * from LeoPalmData order by DirNo,SubDirName";
                DataTable table = new DataTable();
                table = DBModule.GetDataTable(query, "Data\\" + dataFileName, false);
                // Only the direct children of the current folder are taken here, and deeper levels
                // are reached through WriteDirectoryRecords.
                dirRows = table.Select("DirNo=" + CurrentDirNo + "", "DirNo Asc");
                for (int index = 0; index < dirRows.Length; index++)
                {
                    if (!(names.Contains(dirRows[index]["SubDirName"])))
                    {
                        names.Add(dirRows[index]["SubDirName"]);
                        dirs.Add(dirRows[index]["SubDirName"], dirRows[index]["DirNo"]);
                    }
                    else
                    {
                        // A repeated name gets an "N" in front, written into the in-memory row
                        // itself, so the later Select by the new name still finds this row and the
                        // Hashtable key stays unique.
                        dirRows[index]["SubDirName"] = "N" + dirRows[index]["SubDirName"];
                        names.Add(dirRows[index]["SubDirName"]);
                        dirs.Add(dirRows[index]["SubDirName"], dirRows[index]["DirNo"]);
                    }
                }
                // Sorting the names sets the order of the output, and each name is mapped back to
                // its parent number through dirs.
                names.Sort();
                for (int i = 0; i < dirRows.Length; i++)
                {
                    path = prefix;
                    textFileLines.Clear();
                    DataRow[] rows = table.Select("DirNo=" + dirs[names[i]] + " and SubDirName='" + names[i].ToString().Replace("'", "''") + "'");
                    if ((names[i].ToString()).StartsWith("\\"))
                    {
                        subDirNo = Convert.ToInt32(rows[0]["SubDirNo"]);
                        if (prefix != "")
                            path += ",";
                        // The backslash is stripped from the folder name and it is appended to the
                        // path with a comma, matching the comma-separated folder part the import
                        // reads.
                        path += rows[0]["SubDirName"].ToString().Substring(1);
                        WriteDirectoryRecords(subDirNo, path, ref table);
                    }
                    else
                    {
                        processedCount++;
                        byte[] image;
                        GlobalState.DataServerInfoValue = default(ConfigRecord);
                        GlobalState.DataServerInfoValue.Parse(rows[0]["Buffer"].ToString());
                        string detail = rows[0]["SubDirDetail"].ToString();
                        // Adds the trailing comma when a detail lacks one, so the phone always
                        // starts a new field.
                        if (!detail.EndsWith(",", StringComparison.Ordinal))
                            line = "-" + rows[0]["SubDirName"].ToString() + "," + detail + ",";
                        else
                            line = "-" + rows[0]["SubDirName"].ToString() + "," + detail;
                        line = path + line;
                        // Parts after the details are phone, date, image and email, each closed by
                        // a comma. With ten detail values, these land at fields 11 to 14 when the
                        // import splits the line.
                        textFileLines.Add(GlobalState.DataServerInfoValue.Artist);
                        textFileLines.Add(",");
                        textFileLines.Add(rows[0]["ModifyDate"].ToString());
                        textFileLines.Add(",");
                        if (IncludeImages == true)
                        {
                            // DBNull.ToString() returns an empty string, so a null image column
                            // falls back to the one-byte placeholder.
                            if ((rows[0]["BufferImg"].ToString() == "") || (rows[0]["BufferImg"] == null))
                                image = new byte[1];
                            else
                                image = (byte[])rows[0]["BufferImg"];
                            // Only images over 100 bytes are written, each byte followed by "@",
                            // which matches the size checks on import.
                            if (image.Length > 100)
                            {
                                for (long r = 0; r < image.Length; r++)
                                {
                                    textFileLines.Add(image[r].ToString());
                                    textFileLines.Add("@");
                                }
                            }
                        }
                        textFileLines.Add(",");
                        textFileLines.Add(GlobalState.DataServerInfoValue.Album);
                        textFileLines.Add(",");
                        OutputWriter.Write(line);
                        // All parts except the last are written without a break, and the last one
                        // ends the line. This relies on textFileLines holding at least one item at this
                        // point.
                        for (int part = 0; part < textFileLines.Count - 1; part++)
                            OutputWriter.Write(textFileLines[part]);
                        OutputWriter.WriteLine(textFileLines[textFileLines.Count - 1]);
                        textFileLines.Clear();
                        percent = (int)(processedCount / TotalWork * 100);
                        SetProgressValue(percent);
                        abmg.Content = percent.ToString() + " %";
                    }
                    percent = (int)(processedCount / TotalWork * 100);
                    SetProgressValue(percent);
                }
                SetProgressValue(100);
                abmg.Content = "Total Record- " + processedCount.ToString();
                OutputWriter.Close();
                MessageBox.Show(abma.Text + " is created...");
            }
            catch (Exception ex)
            {
                // Closes the writer so the partly written file is released before the error is
                // shown.
                OutputWriter.Close();
                MessageBox.Show(ex.Message + " CreateTxtFile()");
            }
		}
		/// <summary>
		/// Unlike the text export, this writes every row of LeoPalmData, whatever the current
		/// folder. TotalWork is computed, but here it only sets the starting progress value.
		/// </summary>
		private void ExportToCsv(string fileName)
		{
            if (abma.Text.Contains(".csv") == false)
            {
                MessageBox.Show("please correct the File Name");
                return;
            }
            try
            {
                textFileLines.Clear();
                processedCount = 0;
                TotalWork = CountRecords(CurrentDirNo);
                int percent = (int)(processedCount / TotalWork * 100);
                SetProgressValue(percent);
                string query = "Select * from LeoPalmData order by DirNo,SubDirName";
                DataTable table = new DataTable();
                table = DBModule.GetDataTable(query, "Data\\" + dataFileName, false);
                WriteTableToCsv(table, abma.Text);
                MessageBox.Show(abma.Text + " is created...");
                return;
            }
            catch (Exception ex)
            {
                if (OutputWriter != null)
                    OutputWriter.Close();
                MessageBox.Show(ex.Message + " CreateTxtFile()");
            }
		}
		/// <summary>
		/// Writes a header of column names and then one line per row, separated by commas and
		/// overwriting any existing file at filePath.
		/// </summary>
		private void WriteTableToCsv(DataTable table, string filePath)
		{
			StreamWriter myWriter = new StreamWriter(filePath, false);
			int columnIndex;
			for (columnIndex = 0; columnIndex < table.Columns.Count; columnIndex++)
			{
				myWriter.Write(table.Columns[columnIndex]);
				if (columnIndex < table.Columns.Count - 1)
				{
					myWriter.Write(",");
				}
			}
			myWriter.Write(myWriter.NewLine);
			foreach (DataRow row in table.Rows)
			{
				for (int cellIndex = 0; cellIndex < table.Columns.Count; cellIndex++)
				{
					// A null cell writes nothing, but its separating comma is still written so the
					// columns stay aligned.
					if (!Convert.IsDBNull(row[cellIndex]))
					{
						string fld = row[cellIndex].ToString();
						// A value that contains a comma is wrapped in double quotes so it reads
						// back as one field.
						if (fld.Contains(","))
						{
							fld = string.Format("\"{0}\"", fld);
							myWriter.Write(fld);
						}
						else
						{
							myWriter.Write(row[cellIndex].ToString());
						}
					}
					if (cellIndex < table.Columns.Count - 1)
						myWriter.Write(",");
				}
				myWriter.Write(myWriter.NewLine);
			}
			myWriter.Close();
		}
		/// <summary>
		/// Counts the rows with SubDirNo 0 directly in dirNo, then adds the count from each
		/// sub-folder by recursion. A root holding 3 records and one folder, SubDirNo 4, holding 2
		/// records gives 3 + 2 = 5.
		/// </summary>
		private int CountRecords(int dirNo)
		{
			int count = 0;
			string query;
			query = "select count(*) from LeoPalmData where DirNo=" + dirNo + " and SubDirNo=0";
			count += Convert.ToInt32(DBModule.GetExecuteScalar(query, "Data\\" + dataFileName, false));
			query = "select SubDirNo  from LeoPalmData where DirNo=" + dirNo + " and SubDirNo!=0";
			DataTable subDirs = new DataTable();
			subDirs = DBModule.GetDataTable(query, "Data\\" + dataFileName, false);
			int subDirCount = subDirs.Rows.Count;
			if (subDirCount > 0)
			{
				int subDirNo;
				for (int index = 0; index < subDirCount; index++)
				{
					subDirNo = Convert.ToInt32(subDirs.Rows[index]["SubDirNo"]);
					if (subDirNo != 0)
						count += CountRecords(subDirNo);
				}
			}
			return count;
		}
		/// <summary>
		/// Sets backgrounds and foregrounds from GlobalState.FontScheme, with one new brush per
		/// assignment, and any exception is shown in a message box.
		/// </summary>
		private void ApplyThemeColors()
		{
			try
			{
				this.Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);
				ablk.Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);
				abls.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
				DetailLabelOne.Foreground = new SolidColorBrush(GlobalState.FontScheme.EntryForeground);
				abmd.Foreground = new SolidColorBrush(GlobalState.FontScheme.EntryForeground);
				ablt.Foreground = new SolidColorBrush(GlobalState.FontScheme.EntryForeground);
				ablw.Foreground = new SolidColorBrush(GlobalState.FontScheme.EntryForeground);
				ablk.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
				abll.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
				ably.Background = new SolidColorBrush(GlobalState.FontScheme.CaptionBackground);
				ablx.Background = new SolidColorBrush(GlobalState.FontScheme.CaptionBackground);
				ablu.Background = new SolidColorBrush(GlobalState.FontScheme.CaptionBackground);
				ably.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
				ablx.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
				ablu.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
				abmb.Background = new SolidColorBrush(GlobalState.FontScheme.TextLabelBackground);
				abmg.Background = new SolidColorBrush(GlobalState.FontScheme.TextLabelBackground);
				abma.Background = new SolidColorBrush(GlobalState.FontScheme.EntryBackground);
				abma.Foreground = new SolidColorBrush(GlobalState.FontScheme.EntryForeground);
				// The grid reuses the control's own background brush rather than a new one.
				GridData.Background = this.Background;
				GridData.Foreground = new SolidColorBrush(GlobalState.FontScheme.EntryForeground);
				ButtonStop.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
				abmi.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
				// This later assignment wins, so abmb keeps the command-button background rather
				// than the text-label one set above.
				abmb.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
				ButtonStop.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
				abmi.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
				abmb.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                ablp.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                ablo.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                ablr.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                ablm.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                ablq.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                abln.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                ablp.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                ablo.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                ablr.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                ablm.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                ablq.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                abln.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            }
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}

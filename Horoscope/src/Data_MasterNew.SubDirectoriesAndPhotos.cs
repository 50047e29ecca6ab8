/*
 * Builds and fills parts of a data-management control: it gives its controls one font, lists
 * sub-directory rows of a database's LeoPalmData table or the .db files in the Data folder into
 * Search_Box, and switches the import panel between text, csv and db modes. WriteDirectoryRecords
 * walks the directory rows recursively and writes one comma-separated line per record to
 * OutputWriter. It uses sqr_SqlCommandAry, processedCount and TotalWork as shared state, so
 * OutputWriter must be open and TotalWork set before it runs. The SavePhoto methods write an image
 * into the BufferImg column, either locally or through OnlineDBService.
 */
using DallaRa;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Horoscope
{
    public partial class Data_MasterNew : UserControl
    {
        // Methods
        private void ApplyFont()
        {
            try
            {
                // One FontFamily instance is shared by every control listed below. Any exception
                // is shown with a method tag appended so the message box says which routine
                // failed.
                FontFamily family = new FontFamily("LeoPalmEng01");
                this.TitleBook.FontFamily = family;
                this.DetailLabelOne.FontFamily = family;
                this.Label1.FontFamily = family;
                this.OutputFile.FontFamily = family;
                this.DBName_Box.FontFamily = family;
                this.NewDBName_Box.FontFamily = family;
                this.Search_Box.FontFamily = family;
                this.DBNames_Box.FontFamily = family;
                this.GridData.FontFamily = family;
                this.OpenFile_Btn.FontFamily = family;
                this.FilePersentage.FontFamily = family;
                this.OutFileName_Box.FontFamily = family;
                this.ButtonStop.FontFamily = family;
                this.ExportBooks_Btn.FontFamily = family;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + " DataMasterFont()");
            }
        }
        
        /// <summary>
        /// DBName only picks the file under Data; the rows are filtered by CurrentDirNo. Only names
        /// starting with a backslash are kept, and WriteDirectoryRecords treats those as nested
        /// directories. The ArrayList is then re-sorted with its default comparer, which may order
        /// names differently from the database's ORDER BY.
        /// </summary>
        private void LoadSubDirectories(string DBName)
        {
            try
            {
                this.DirectoryList.Clear();
                string Str = "Select SubDirName from LeoPalmData where DirNo=" + this.CurrentDirNo + " order by SubDirName";
                DataTable table = DBModule.GetDataTable(Str, @"Data\" + DBName, false);
                for (int index = 0; index < table.Rows.Count; index++)
                {
                    if (table.Rows[index]["SubDirName"].ToString().StartsWith(@"\"))
                    {
                        this.DirectoryList.Add(table.Rows[index]["SubDirName"]);
                    }
                }
                this.DirectoryList.Sort();
                this.DataImport = true;
                // Clearing ItemsSource first forces a rebind, because assigning the same ArrayList
                // instance again would not refresh the list. DataImport stays true while the
                // source is swapped and the first item is selected.
                this.Search_Box.ItemsSource = null;
                this.Search_Box.ItemsSource = this.DirectoryList;
                // With no matching rows, nothing is selected and SelectedIndex stays at -1.
                if (this.Search_Box.Items.Count > 0)
                {
                    this.Search_Box.SelectedIndex = 0;
                }
                // Gives exportPath the same double-backslash form that FillRootFiles5 builds, for
                // example "\\Stars" for DBName "Stars".
                this.exportPath = @"\\" + DBName;
                this.DataImport = false;
                this.isBusy = false;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + " FileRead()");
            }
        }
        
        /// <summary>
        /// Same filtering and rebinding as LoadSubDirectories, but reads the file named by
        /// dataFileName. It leaves exportPath and isBusy unchanged.
        /// </summary>
        private void LoadSubDirectoriesByDirNo()
        {
            try
            {
                this.DirectoryList.Clear();
                string Str = "Select DirNo,SubDirName from LeoPalmData where DirNo=" + this.CurrentDirNo + " order by SubDirName";
                DataTable table = DBModule.GetDataTable(Str, @"Data\" + this.dataFileName, false);
                for (int index = 0; index < table.Rows.Count; index++)
                {
                    if (table.Rows[index]["SubDirName"].ToString().StartsWith(@"\"))
                    {
                        this.DirectoryList.Add(table.Rows[index]["SubDirName"]);
                    }
                }
                this.DirectoryList.Sort();
                this.DataImport = true;
                this.Search_Box.ItemsSource = null;
                this.Search_Box.ItemsSource = this.DirectoryList;
                if (this.Search_Box.Items.Count > 0)
                {
                    this.Search_Box.SelectedIndex = 0;
                }
                this.DataImport = false;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + " FileReadOnDirNo()");
            }
        }
        
        /// <summary>
        /// Lists the .db files in the Data folder under CalculationHelpers.Label. If that folder is
        /// missing, Directory.GetFiles throws and the catch shows the message.
        /// </summary>
        private void FillRootFiles5()
        {
            try
            {
                string path = CalculationHelpers.Label + @"\Data";
                string[] strArray = Directory.GetFiles(path, "*.db");
                this.archivedFiles.Clear();
                for (int index = 0; index < strArray.Length; index++)
                {
                    // Keeps the last path segment up to its first dot and prefixes two
                    // backslashes. For example "C:\App\Data\Stars.db" becomes "Stars.db", then
                    // "Stars", then "\\Stars"; a file named "a.b.db" yields "\\a".
                    this.archivedFiles.Add(@"\\" + strArray[index].Split(new char[] { '\\' })[strArray[index].Split(new char[] { '\\' }).Length - 1].Split(new char[] { '.' })[0]);
                }
                this.archivedFiles.Sort();
                this.DataImport = true;
                this.Search_Box.ItemsSource = null;
                this.Search_Box.ItemsSource = this.archivedFiles;
                this.DataImport = false;
                // Unlike the sub-directory loaders, this sets isBusy to true, puts "All" in
                // NewDBName_Box and clears SelectedPath.
                this.isBusy = true;
                this.NewDBName_Box.Text = "All";
                this.SelectedPath = "";
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + " FillRootFiles()");
            }
        }
        
        private void OnTxtOutputClick(object sender, RoutedEventArgs e)
        {
            this.ButtonStop.Visibility = Visibility.Visible;
            this.ImportSection.Visibility = Visibility.Visible;
            this.OutFileName_Box.Text = "";
            this.OpenFile_Btn.IsEnabled = true;
            // The shared file dialog is limited to .txt files, and OpenFile_Btn is enabled so a
            // file can be picked.
            this.fileDialog.Filter = "db Files (*.txt)|*.txt";
            // Prefills a path from the database name. For example, Label "C:\App" and name "Stars"
            // give "C:\App\Data\Stars.txt".
            this.OutFileName_Box.Text = CalculationHelpers.Label + @"\Data\" + this.NewDBName_Box.Text + ".txt";
            this.DetailLabelOne.Content = "Output File";
            this.OutputFile.Content = "Input File";
        }
        
        private void OnStopHide(object sender, RoutedEventArgs e)
        {
            this.ButtonStop.Visibility = Visibility.Visible;
        }
        
        /// <summary>
        /// OpenFile_Btn is not touched here, so it keeps whatever enabled state the previously
        /// clicked mode left.
        /// </summary>
        private void OnDbOutputClick(object sender, RoutedEventArgs e)
        {
            this.ButtonStop.Visibility = Visibility.Visible;
            this.ImportSection.Visibility = Visibility.Visible;
            this.OutFileName_Box.Text = "";
            this.fileDialog.Filter = "db Files (*.db)|*.db";
            this.DetailLabelOne.Content = "Output File";
            this.OutputFile.Content = "Input File";
        }
        
        private void OnDbInputClick(object sender, RoutedEventArgs e)
        {
            this.ButtonStop.Visibility = Visibility.Visible;
            this.ImportSection.Visibility = Visibility.Visible;
            this.fileDialog.Filter = "db Files (*.db)|*.db";
            this.OutFileName_Box.Text = "";
            this.DetailLabelOne.Content = "Output File";
            this.OutputFile.Content = "Input File";
        }
        
        /// <summary>
        /// In the input modes the two labels are swapped compared with the output modes, and
        /// OpenFile_Btn is disabled so only the prefilled path is used.
        /// </summary>
        private void OnTxtInputClick(object sender, RoutedEventArgs e)
        {
            this.ButtonStop.Visibility = Visibility.Visible;
            this.ImportSection.Visibility = Visibility.Visible;
            this.OutFileName_Box.Text = "";
            this.OpenFile_Btn.IsEnabled = false;
            this.OutFileName_Box.Text = CalculationHelpers.Label + @"\Data\" + this.NewDBName_Box.Text + ".txt";
            this.DetailLabelOne.Content = "Input File";
            this.OutputFile.Content = "Output File";
        }
        
        /// <summary>
        /// Same as the text input mode, but the prefilled file has a .csv extension.
        /// </summary>
        private void OnCsvInputClick(object sender, RoutedEventArgs e)
        {
            this.ButtonStop.Visibility = Visibility.Visible;
            this.ImportSection.Visibility = Visibility.Visible;
            this.OutFileName_Box.Text = "";
            this.OpenFile_Btn.IsEnabled = false;
            this.OutFileName_Box.Text = CalculationHelpers.Label + @"\Data\" + this.NewDBName_Box.Text + ".csv";
            this.DetailLabelOne.Content = "Input File";
            this.OutputFile.Content = "Output File";
        }
        
        private void OnTxtLabelsClick(object sender, RoutedEventArgs e)
        {
            this.ButtonStop.Visibility = Visibility.Visible;
            this.ImportSection.Visibility = Visibility.Visible;
            this.OutFileName_Box.Text = "";
            this.OpenFile_Btn.IsEnabled = false;
            this.OutFileName_Box.Text = CalculationHelpers.Label + @"\Data\" + this.NewDBName_Box.Text + ".txt";
            this.DetailLabelOne.Content = "Input File";
            this.OutputFile.Content = "Output File";
        }
        
        private void NoOpLong(long value)
        {
        }
        
        /// <summary>
        /// Writes every record under directory Number, recursing into sub-directories; Path is the
        /// comma-joined chain of directory names so far. Rows of the in-memory table are edited in
        /// place. Each call has its own catch, so a failure in a child shows a message and the
        /// parent loop carries on.
        /// </summary>
        private void WriteDirectoryRecords(int Number, string Path, ref DataTable last)
        {
            try
            {
                string book = "";
                string str2 = "";
                ArrayList list = new ArrayList();
                Hashtable hashtable = new Hashtable();
                DataRow[] rowArray1 = last.Select("DirNo=" + Number, "DirNo Asc");
                int num1 = 0;
                // A repeated SubDirName is renamed with an "N" prefix in the row itself, so the
                // later Select can still find each row by a unique name. If that prefixed name
                // already exists, Hashtable.Add throws and this call stops in the catch.
                for (int num3 = 0; num3 < rowArray1.Length; num3++)
                {
                    if (!list.Contains(rowArray1[num3]["SubDirName"]))
                    {
                        list.Add(rowArray1[num3]["SubDirName"]);
                        hashtable.Add(rowArray1[num3]["SubDirName"], rowArray1[num3]["DirNo"]);
                    }
                    else
                    {
                        rowArray1[num3]["SubDirName"] = "N" + rowArray1[num3]["SubDirName"];
                        list.Add(rowArray1[num3]["SubDirName"]);
                        hashtable.Add(rowArray1[num3]["SubDirName"], rowArray1[num3]["DirNo"]);
                    }
                }
                // Records and sub-directories are then visited in sorted name order. The hashtable
                // gives each name's DirNo, so reassigning Number during recursion does not affect
                // the lookup of later siblings.
                list.Sort();
                for (int num5 = 0; num5 < rowArray1.Length; num5++)
                {
                    // book is reset to Path on every pass so sibling directory names do not pile
                    // up.
                    book = Path;
                    // Single quotes are doubled so names containing them are valid inside the
                    // DataTable filter expression.
                    object[] objArray1 = new object[] { "DirNo=", hashtable[list[num5]], " and SubDirName='", list[num5].ToString().Replace("'", "''"), "'" };
                    DataRow[] rowArray2 = last.Select(string.Concat(objArray1));
                    if (rowArray2.Length != 0)
                    {
                        // A name with a leading backslash is a directory: its name without the
                        // backslash is appended to the path, and its SubDirNo is recursed into.
                        // For example, Path "Root" and "\Leo" give "Root,Leo".
                        if (list[num5].ToString().StartsWith(@"\"))
                        {
                            Number = Convert.ToInt32(rowArray2[0]["SubDirNo"]);
                            book = book + ",";
                            book = book + rowArray2[0]["SubDirName"].ToString().Substring(1);
                            this.WriteDirectoryRecords(Number, book, ref last);
                        }
                        else
                        {
                            // A plain row is one record. Its Buffer is handed to
                            // GlobalState.IdGenerator before RowId and CheckData are read back
                            // from it.
                            this.processedCount++;
                            GlobalState.IdGenerator.SetBuffer(rowArray2[0]["Buffer"].ToString());
                            // Makes the detail end with exactly one added comma. For example, book
                            // "Root,Leo", name "Ann" and detail "12,5" give "Root,Leo-Ann,12,5,".
                            if (!rowArray2[0]["SubDirDetail"].ToString().EndsWith(",", StringComparison.Ordinal))
                            {
                                str2 = "-" + rowArray2[0]["SubDirName"].ToString() + "," + rowArray2[0]["SubDirDetail"].ToString() + ",";
                            }
                            else
                            {
                                str2 = "-" + rowArray2[0]["SubDirName"].ToString() + "," + rowArray2[0]["SubDirDetail"].ToString();
                            }
                            str2 = book + str2;
                            // The line continues as RowId, ModifyDate, optional image data and
                            // CheckData, each followed by a comma.
                            this.sqr_SqlCommandAry.Add(GlobalState.IdGenerator.RowId);
                            this.sqr_SqlCommandAry.Add(",");
                            this.sqr_SqlCommandAry.Add(rowArray2[0]["ModifyDate"].ToString());
                            this.sqr_SqlCommandAry.Add(",");
                            if (this.IncludeImages)
                            {
                                byte[] bufferImg;
                                // A missing or empty image becomes a one-byte array, which fails
                                // the size test below, so nothing is written between the
                                // surrounding commas.
                                if ((rowArray2[0]["BufferImg"].ToString() == "") || (rowArray2[0]["BufferImg"] == null))
                                {
                                    bufferImg = new byte[1];
                                }
                                else
                                {
                                    bufferImg = (byte[])rowArray2[0]["BufferImg"];
                                }
                                // Only images longer than 100 bytes are written, as decimal byte
                                // values each followed by "@", for example "255@216@".
                                if (bufferImg.Length > 100)
                                {
                                    long num2;
                                    for (num2 = 0L; num2 < bufferImg.Length; num2++)
                                    {
                                        this.sqr_SqlCommandAry.Add(bufferImg[num2].ToString());
                                        this.sqr_SqlCommandAry.Add("@");
                                    }
                                }
                            }
                            this.sqr_SqlCommandAry.Add(",");
                            this.sqr_SqlCommandAry.Add(GlobalState.IdGenerator.CheckData);
                            this.sqr_SqlCommandAry.Add(",");
                            this.OutputWriter.Write(str2);
                            // Every piece except the last is written with Write, and the last with
                            // WriteLine, so each record ends in its trailing comma followed by a
                            // newline.
                            for (int index = 0; index < (this.sqr_SqlCommandAry.Count - 1); index++)
                            {
                                this.OutputWriter.Write(this.sqr_SqlCommandAry[index]);
                            }
                            this.OutputWriter.WriteLine(this.sqr_SqlCommandAry[this.sqr_SqlCommandAry.Count - 1]);
                            // Clearing the list after each record keeps the next line from
                            // repeating this record's fields.
                            this.sqr_SqlCommandAry.Clear();
                            num1 = (int)((this.processedCount / this.TotalWork) * 100.0);
                            this.SetProgressValue(num1);
                            this.FilePersentage.Content = num1.ToString() + " %";
                        }
                        // Progress is also refreshed after a sub-directory returns, since the
                        // recursion may have advanced processedCount.
                        num1 = (int)((this.processedCount / this.TotalWork) * 100.0);
                        this.SetProgressValue(num1);
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + " ReadDirectorydata()");
            }
        }
        
        /// <summary>
        /// Updates BufferImg in the dataFileName database through parameters. Because it matches
        /// with LIKE, any % or _ characters in fBookName act as wildcards, and several rows can be
        /// updated.
        /// </summary>
        private void SavePhotoByDirNo(int fDirNo, string fBookName, byte[] Photo)
        {
            string[] VName = new string[3];
            object[] objs = new object[3];
            try
            {
                string Str = "Update LeoPalmData set BufferImg=@Photograph where DirNo=@p1 and SubDirName like @p2";
                VName[0] = "@Photograph";
                VName[1] = "@p1";
                VName[2] = "@p2";
                objs[0] = Photo;
                objs[1] = fDirNo;
                objs[2] = fBookName;
                DBModule.GetExecuteNonQuery(Str, VName, objs, @"Data\" + this.dataFileName, false);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + " SavePhoto()");
            }
        }
        
        /// <summary>
        /// DBName is passed to DBModule as given, without the Data prefix, and uses the overload
        /// without the boolean argument.
        /// </summary>
        private void SavePhotoLocal(string DBName, int DirNumber, string SubDirName, byte[] Photo)
        {
            string[] VName = new string[3];
            object[] parameterValue = new object[3];
            try
            {
                string Str = "Update LeoPalmData set BufferImg=@Photograph where DirNo=@p1 and SubDirName like @p2";
                VName[0] = "@Photograph";
                VName[1] = "@p1";
                VName[2] = "@p2";
                parameterValue[0] = Photo;
                parameterValue[1] = DirNumber;
                parameterValue[2] = SubDirName;
                DBModule.GetExecuteNonQuery(Str, VName, parameterValue, DBName);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + " SavePhoto()");
            }
        }
        
        private void SavePhotoOnline(string DBName, int DirNumber, string SubDirName, byte[] Photo)
        {
            string[] VName = new string[3];
            object[] parameterValue = new object[3];
            try
            {
                // The table name is wrapped in brackets with any "]" doubled. For example "Leo]x"
                // becomes "[Leo]]x]", and a null name becomes "[]".
                string Str = "Update [" + (this.OnlineLeolatsTable ?? "").Replace("]", "]]") + "] set BufferImg=@Photograph where DirNo=@p1 and SubDirName like @p2";
                VName[0] = "@Photograph";
                VName[1] = "@p1";
                VName[2] = "@p2";
                parameterValue[0] = Photo;
                parameterValue[1] = DirNumber;
                parameterValue[2] = SubDirName;
                // The update goes to the server named by OnlineDBService.DBServerName instead of a
                // local file.
                OnlineDBService.GetExecuteNonQuery(Str, VName, parameterValue, OnlineDBService.DBServerName);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + " SavePhoto()");
            }
        }
    }
}

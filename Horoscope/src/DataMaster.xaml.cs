/*
 * Styles this control from the shared theme colors and one named font, fills the abfo list with
 * either the database files in the Data folder or the backslash-prefixed subdirectory entries of
 * one directory, and switches the options panel between export, import and view modes.
 * ReadDirectoryData walks a LeoPalmData table from one directory number downward and writes each
 * non-directory row as one comma-separated text line through DataFileWriter. It relies on shared
 * fields set elsewhere: recordLines, processedCount, recordTotal and abea. The SavePhoto methods
 * write an image blob back to the local database file or to a named online table.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Microsoft.Win32;
using DallaRa;
using System.Collections;
using System.Data;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Data_Master.xaml
    /// </summary>
    public sealed partial class Data_Master : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Each control gets a fresh SolidColorBrush built from the current
        /// GlobalState.ThemeColors, so calling this again after a theme change restyles the
        /// control. Any exception stops the remaining assignments and is shown in a message box
        /// with no method name added.
        /// </summary>
        private void ApplyColorTheme()
        {
            try
            {
                this.Background = new SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
                abes.Background = new SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);

                abfa.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                abft.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                abfu.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                OptionsGroup.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                abes.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                abet.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);


                // CategoryTextBox and the abfo list share the caption colors.
                CategoryTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CaptionBackground);
                abfo.Background = new SolidColorBrush(GlobalState.ThemeColors.CaptionBackground);
                CategoryTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                abfo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);

                abfs.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                ProgressLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);

                // The radio options and entry fields all take the entry colors.
                abfr.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                abfe.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                RadioOptionSeven.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                abfi.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                abfg.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                RadioOptionNine.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                ImportRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                abff.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                abfd.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                OnlineSyncRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                OfflineRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);

                abfr.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                abfe.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                RadioOptionSeven.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                abfi.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                abfg.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                RadioOptionNine.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                ImportRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                abff.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                abfd.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                OnlineSyncRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                OfflineRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);

                abfy.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                CloseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                // abfs background was already set to TextLabelBackground above. This later assignment of CommandButtonBackground is
                // the one that stays.
                abfs.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

                abfy.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                CloseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                abfs.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);

                // These six controls get command button colors here but are not given the font in
                // ApplyFontFamily.
                abex.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                abew.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                abez.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                abeu.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                abey.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                abev.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

                abex.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                abew.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                abez.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                abeu.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                abey.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                abev.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds one FontFamily by name and shares that single instance across every listed
        /// control; abes, abet and abex to abev are not in the list and keep their own font.
        /// </summary>
        private void ApplyFontFamily()
        {
            try
            {
                FontFamily fFamily = new FontFamily("LeoPalmEng01");
                abfa.FontFamily = fFamily;
                abft.FontFamily = fFamily;
                abfu.FontFamily = fFamily;
                OptionsGroup.FontFamily = fFamily;
                CategoryTextBox.FontFamily = fFamily;
                abfo.FontFamily = fFamily;
                abfs.FontFamily = fFamily;
                ProgressLabel.FontFamily = fFamily;
                abfr.FontFamily = fFamily;
                abfe.FontFamily = fFamily;
                abff.FontFamily = fFamily;
                abfg.FontFamily = fFamily;
                abfd.FontFamily = fFamily;
                OnlineSyncRadio.FontFamily = fFamily;
                OfflineRadio.FontFamily = fFamily;
                RadioOptionSeven.FontFamily = fFamily;
                abfi.FontFamily = fFamily;
                RadioOptionNine.FontFamily = fFamily;
                ImportRadio.FontFamily = fFamily;
                abfy.FontFamily = fFamily;
                CloseButton.FontFamily = fFamily;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " DataMasterFont()");
            }
        }

        /// <summary>
        /// Lists the subdirectory entries of directory currentDirNo from the given database file in
        /// Data, selects the first one, and records that file as the export target. The list ends
        /// up empty if the query returns no matching rows.
        /// </summary>
        private void LoadSubDirectories(string pFileName)
        {
            try
            {
                SubDirectoryList.Clear();
                // currentDirNo is joined into the SQL text as it stands, not passed as a
                // parameter.
                string QryStr = "Select SubDirName from LeoPalmData where DirNo=" + currentDirNo + " order by SubDirName";
                DataTable objTable = DBModule.GetDataTable(QryStr, @"Data\" + pFileName, false);

                for (int i = 0; i < objTable.Rows.Count; i++)
                {
                    // Only names starting with a backslash are kept, because that prefix marks a
                    // directory entry; ReadDirectoryData uses the same test to decide whether to
                    // recurse.
                    if (objTable.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
                        SubDirectoryList.Add(objTable.Rows[i]["SubDirName"]);
                }

                // Sorted again with ArrayList's default comparison, which may order names
                // differently from the SQL ORDER BY.
                SubDirectoryList.Sort();

                // The flag stays raised while ItemsSource is reset and the first item is selected,
                // so any selection events those steps cause happen while it is set.
                SelectionSuppressed = true;
                abfo.ItemsSource = null;
                abfo.ItemsSource = SubDirectoryList;

                if (abfo.Items.Count > 0) abfo.SelectedIndex = 0;

                // The verbatim literal is two backslashes, so a file named "Main" gives "\\Main",
                // the same form FillRootFiles4 uses for its list items.
                ExportFileName = @"\\" + pFileName;
                SelectionSuppressed = false;
                // False means abfo now shows subdirectory entries rather than database file names.
                IsFileMode = false;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " FileRead()");
            }
        }

        /// <summary>
        /// Works like LoadSubDirectories but reads from dbFileName and leaves ExportFileName and
        /// IsFileMode unchanged, so it refreshes the listing within the file already chosen.
        /// </summary>
        private void LoadSubDirectoriesByDirNo()
        {
            try
            {
                SubDirectoryList.Clear();
                string QryStr = "Select DirNo,SubDirName from LeoPalmData where DirNo=" + currentDirNo + " order by SubDirName";
                DataTable objTable = DBModule.GetDataTable(QryStr, @"Data\" + dbFileName, false);

                for (int i = 0; i < objTable.Rows.Count; i++)
                {
                    if (objTable.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
                        SubDirectoryList.Add(objTable.Rows[i]["SubDirName"]);
                }

                SubDirectoryList.Sort();

                SelectionSuppressed = true;
                abfo.ItemsSource = null;
                abfo.ItemsSource = SubDirectoryList;

                if (abfo.Items.Count > 0) abfo.SelectedIndex = 0;

                SelectionSuppressed = false;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " FileReadOnDirNo()");
            }
        }

        /// <summary>
        /// Lists every .db file in the Data folder under CalculationHelpers.Label as a file-mode
        /// entry and resets the category to "All" with no current directory. If the folder does not
        /// exist, Directory.GetFiles throws and the message box reports it.
        /// </summary>
        private void FillRootFiles4()
        {
            try
            {
                string lPath = CalculationHelpers.Label + "\\Data";
                string[] filePaths = Directory.GetFiles(lPath, "*.db");
                databaseNames.Clear();
                for (int i = 0; i < filePaths.Length; i++)
                {
                    // The path is split on backslashes to take the bare file name, and then cut at
                    // its first dot: "C:\App\Data\Main.db" becomes "\\Main", and "a.b.db" becomes
                    // "\\a".
                    string[] query = filePaths[i].Split('\\');
                    databaseNames.Add(@"\\" + query[query.Length - 1].Split('.')[0]);
                }
                databaseNames.Sort();

                SelectionSuppressed = true;
                abfo.ItemsSource = null;
                abfo.ItemsSource = databaseNames;
                SelectionSuppressed = false;
                // No item is selected here, unlike the subdirectory loaders.
                IsFileMode = true;

                CategoryTextBox.Text = "All";
                CurrentDirectory = "";
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " FillRootFiles()");
            }
        }

        /// <summary>
        /// Prepares the text export: enables abfs and proposes a .txt file named after the current
        /// category in the Data folder, for example "All.txt" right after FillRootFiles4.
        /// </summary>
        private void OnExportTxtClick(object sender, RoutedEventArgs e)
        {
            abfy.Visibility = Visibility.Visible;
            OptionsPanel.Visibility = Visibility.Visible;
            abfr.Text = "";
            abfs.IsEnabled = true;
            // The filter caption says "db Files" but the pattern only matches .txt files.
            importFileDialog.Filter = "db Files (*.txt)|*.txt";
            abfr.Text = CalculationHelpers.Label + @"\Data\" + CategoryTextBox.Text + ".txt";
            abft.Content = "Output File";
            abfu.Content = "Input File";
        }

        /// <summary>
        /// Clears the path and sets a .db filter, but leaves abfs enabled or disabled as it was.
        /// </summary>
        private void OnExportDbClick(object sender, RoutedEventArgs e)
        {
            abfy.Visibility = Visibility.Visible;
            OptionsPanel.Visibility = Visibility.Visible;
            abfr.Text = "";
            importFileDialog.Filter = "db Files (*.db)|*.db";
            abft.Content = "Output File";
            abfu.Content = "Input File";
        }

        /// <summary>
        /// Same setup as the .db export handler, in a different order; here too abfs keeps its
        /// current enabled state.
        /// </summary>
        private void OnImportDbClick(object sender, RoutedEventArgs e)
        {
            abfy.Visibility = Visibility.Visible;
            OptionsPanel.Visibility = Visibility.Visible;
            importFileDialog.Filter = "db Files (*.db)|*.db";
            abfr.Text = "";
            abft.Content = "Output File";
            abfu.Content = "Input File";
        }

        /// <summary>
        /// Fills in the same default .txt path as the text export but disables abfs, and leaves the
        /// file dialog filter as it was.
        /// </summary>
        private void OnViewModeClick(object sender, RoutedEventArgs e)
        {
            abfy.Visibility = Visibility.Visible;
            OptionsPanel.Visibility = Visibility.Visible;
            abfr.Text = "";
            abfs.IsEnabled = false;
            abfr.Text = CalculationHelpers.Label + @"\Data\" + CategoryTextBox.Text + ".txt";
            abfu.Content = "Input File";
            abft.Content = "Output File";
        }

        private void ClearProgress(long x)
        {
        }

        /// <summary>
        /// Depth-first export of directory DirNo: entries whose names start with a backslash are
        /// recursed into, and every other row becomes one output line prefixed with the
        /// comma-joined directory path DirSpec. DataMaster is changed in place when duplicate names
        /// are renamed. Any exception ends this call with a message box, and the callers above it
        /// keep going.
        /// </summary>
        private void ReadDirectoryData(int DirNo, string DirSpec,ref DataTable DataMaster)
        {
            try
            {
                string SubDirSpec = "";
                string FilesDirPath = "";
                ArrayList SubDirNoList = new ArrayList();

                Hashtable hash2 = new Hashtable();
                // Gathers all rows of this directory, so names can be checked for duplicates
                // before anything is written.
                DataRow[] DR = DataMaster.Select("DirNo=" + DirNo, "DirNo Asc");

                for (int i = 0; i < DR.Length; i++)
                {
                    // A repeated name gets an "N" prefix both in the row and in the key, since
                    // Hashtable.Add throws on a duplicate key. A renamed entry no longer starts
                    // with a backslash, so it is written as a record, not entered as a directory.
                    if (!SubDirNoList.Contains(DR[i]["SubDirName"]))
                    {
                        SubDirNoList.Add(DR[i]["SubDirName"]);
                        hash2.Add(DR[i]["SubDirName"], DR[i]["DirNo"]);
                    }
                    else
                    {
                        DR[i]["SubDirName"] = "N" + DR[i]["SubDirName"];
                        SubDirNoList.Add(DR[i]["SubDirName"]);
                        hash2.Add(DR[i]["SubDirName"], DR[i]["DirNo"]);
                    }
                }

                // Names are visited in sorted order, so sibling records and subdirectories come
                // out alphabetically.
                SubDirNoList.Sort();
                for (int i = 0; i < SubDirNoList.Count; i++)
                {
                    SubDirSpec = DirSpec;
                    // Single quotes are doubled for the DataTable filter syntax, so a name like
                    // O'Neil matches as a literal. Only the first matching row is used.
                    DataRow[] dra = DataMaster.Select("DirNo=" + hash2[SubDirNoList[i]] + " and SubDirName='" + SubDirNoList[i].ToString().Replace("'", "''") + "'");

                    if (dra.Length > 0)
                    {
                        if (SubDirNoList[i].ToString().StartsWith("\\"))
                        {
                            // Overwriting the DirNo parameter does not disturb later iterations,
                            // because each select takes its number from hash2.
                            DirNo = Convert.ToInt32(dra[0]["SubDirNo"]);
                            SubDirSpec = SubDirSpec + ",";
                            // The leading backslash is dropped when the name is appended: DirSpec
                            // "A" and entry "\B" give the child path "A,B".
                            SubDirSpec = SubDirSpec + dra[0]["SubDirName"].ToString().Substring(1);
                            ReadDirectoryData(DirNo, SubDirSpec,ref DataMaster);
                        }
                        else
                        {
                            processedCount += 1;
                            // Parse fills Artist and Album from the stored Buffer text, and both are
                            // written into this record's line.
                            GlobalState.IdGenerator.Parse(dra[0]["Buffer"].ToString());

                            // A trailing comma is added only when SubDirDetail lacks one, so entry
                            // "Rec1" with detail "x,y" gives "-Rec1,x,y,", and with directory path
                            // "A,B" the line starts "A,B-Rec1,x,y,".
                            if (!dra[0]["SubDirDetail"].ToString().EndsWith(","))
                                FilesDirPath = "-" + dra[0]["SubDirName"].ToString() + "," + dra[0]["SubDirDetail"].ToString() + ",";
                            else
                                FilesDirPath = "-" + dra[0]["SubDirName"].ToString() + "," + dra[0]["SubDirDetail"].ToString();

                            FilesDirPath = SubDirSpec + FilesDirPath;
                            recordLines.Add(GlobalState.IdGenerator.Artist);
                            recordLines.Add(",");
                            recordLines.Add(dra[0]["ModifyDate"].ToString());
                            recordLines.Add(",");

                            // When abea is set, the image bytes go between ModifyDate and Album as
                            // decimal numbers, each followed by "@", so bytes 255 and 0 are
                            // written as "255@0@".
                            if (abea == true)
                            {
                                byte[] DBImg;
                                // A DBNull value reads as an empty string here, so rows without an
                                // image get a one-byte placeholder.
                                if (dra[0]["BufferImg"].ToString() == "" || dra[0]["BufferImg"] == null)
                                    DBImg = new byte[1];
                                else
                                    DBImg = (byte[])dra[0]["BufferImg"];

                                // Arrays of 100 bytes or fewer, including that placeholder, add
                                // nothing, which leaves two adjacent commas in the line.
                                if (DBImg.Length > 100)
                                {
                                    for (long ix = 0; ix < DBImg.Length; ix++)
                                    {
                                        recordLines.Add(DBImg[ix].ToString());
                                        recordLines.Add("@");
                                    }
                                }
                            }

                            recordLines.Add(",");
                            recordLines.Add(GlobalState.IdGenerator.Album);
                            recordLines.Add(",");

                            DataFileWriter.Write(FilesDirPath);
                            // Every piece but the last is written as is and the last ends the
                            // line, so each record becomes exactly one text line. The list is
                            // never empty here, as at least six pieces were added above.
                            for (int j = 0; j < recordLines.Count - 1; j++)
                            {
                                DataFileWriter.Write(recordLines[j]);
                            }
                            DataFileWriter.WriteLine(recordLines[recordLines.Count - 1]);
                            // recordLines is reused for the next record, so it must be emptied after
                            // every line.
                            recordLines.Clear();

                            // Progress is processedCount as a percentage of recordTotal. It is shown both
                            // on the bar and as text in ProgressLabel.
                            int x = (int)(processedCount / recordTotal * 100);
                            SetProgressValue(x);
                            ProgressLabel.Content = x.ToString() + " %";
                        }

                        // Runs after directory entries too, so the bar also moves after a
                        // recursive call returns; the text label only changes when a record is
                        // written.
                        int y = (int)(processedCount / recordTotal * 100);
                        SetProgressValue(y);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " ReadDirectorydata()");
            }
        }

        /// <summary>
        /// Writes the image to every row of directory pDirNo whose SubDirName matches pSubDirs in
        /// the Data copy of dbFileName. Because the match uses LIKE, any % or _ in pSubDirs acts as
        /// a wildcard and can update several rows.
        /// </summary>
        private void SavePhoto2(int pDirNo,string pSubDirs,byte[] Photo)
        {
            string UpdateQry = "";
            string[] paramName = new string[3];
            object[] prmValue = new object[3];

            try
            {
                // The image and both keys are passed as parameters, not joined into the SQL text.
                UpdateQry = "Update LeoPalmData set BufferImg=@Photograph where DirNo=@p1 and SubDirName like @p2";

                paramName = new string[3] { "@Photograph", "@p1", "@p2" };
                prmValue = new object[3] { Photo, pDirNo, pSubDirs };

                DBModule.GetExecuteNonQuery(UpdateQry, paramName, prmValue, "Data\\" + dbFileName, false);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " SavePhoto()");
            }
        }

        /// <summary>
        /// Same parameterised update as SavePhoto2, but aimed at the database given by sKey through
        /// the four-argument overload. Its errors are also labelled "SavePhoto()".
        /// </summary>
        private void SavePhotoToLocalDb(string sKey, int pDirNo, string pSubDirs, byte[] Photo)
        {
            string UpdateQry = "";
            string[] paramName = new string[3];
            object[] prmValue = new object[3];

            try
            {
                UpdateQry = "Update LeoPalmData set BufferImg=@Photograph where DirNo=@p1 and SubDirName like @p2";

                paramName = new string[3] { "@Photograph", "@p1", "@p2" };
                prmValue = new object[3] { Photo, pDirNo, pSubDirs };

                DBModule.GetExecuteNonQuery(UpdateQry, paramName, prmValue, sKey);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " SavePhoto()");
            }
        }

        /// <summary>
        /// Runs the same update against the online server, on the table named by aber instead of
        /// LeoPalmData.
        /// </summary>
        private void SavePhotoToOnlineDb(string sKey, int pDirNo, string pSubDirs, byte[] Photo)
        {
            string UpdateQry = "";
            string[] paramName = new string[3];
            object[] prmValue = new object[3];

            try
            {
                // The table name is bracket-quoted with any "]" doubled, so "a]b" becomes
                // "[a]]b]"; a null aber gives the empty name "[]".
                UpdateQry = "Update [" + (aber ?? "").Replace("]", "]]") + "] set BufferImg=@Photograph where DirNo=@p1 and SubDirName like @p2";

                paramName = new string[3] { "@Photograph", "@p1", "@p2" };
                prmValue = new object[3] { Photo, pDirNo, pSubDirs };

                OnlineDBService.GetExecuteNonQuery(UpdateQry, paramName, prmValue, OnlineDBService.DBServerName);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " SavePhoto()");
            }
        }
    }
}

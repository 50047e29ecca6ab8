/*
 * A WPF control for working with .db data files in the Data folder, whose records live in a
 * LeoPalmData table keyed by DirNo and SubDirNo. The Start button confirms and then runs one
 * operation, picked by the first checked radio button: import, text or CSV export, local or online
 * synchronisation, backup, or copying the file elsewhere. Each operation acts on dbFileName, which
 * is set when a data file is chosen in the combo box. The combo box and Up button move through the
 * folder tree kept inside that file, tracked by currentDirNo, dirNoPath and CurrentDirectory.
 * Operations that change files then rebuild the file tree, and the main window stays disabled
 * while the long synchronous steps run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using CityDB;
using DallaRa;
using Microsoft.Win32;
using Collection = System.Collections;
using WinForms = System.Windows.Forms;

namespace Horoscope
{
    public sealed partial class Data_Master : UserControl
    {
        // Fields that the pieces read and set and that none of them declared.
        private TreeViewItem clipboardNode;
        private TreeViewItem selectedNode;

        // Fields that the pieces read and set and that none of them declared.
        private List<string> recordLines = new List<string>();
        private List<string> databaseNames = new List<string>();
        private string accessQuery;
        private int clipboardMode;
        private bool isGroupNodeSelected;
        private DataTable clipboardRows;
        private System.Data.OleDb.OleDbConnection accessConnection;
        private CityDB.Country countryDb;
        private System.Data.OleDb.OleDbDataAdapter accessAdapter;
        private int clipboardSourceDirNo;
        private int recordTotal;
        private Microsoft.Win32.OpenFileDialog importFileDialog;
        private string aber;
        private string accessConnectionString;
        private bool abea;
        private ProcessState progressUpdater;
        private string abct;
        internal static string abeq;
        /// <summary>The machine's serial number (abeq, GetSerialNumber), as DriveManager's sign-in reads and sets it.</summary>
        public static string mach_id { get => abeq; set => abeq = value; }

        public string PrimaryText;
        public string SecondaryText;
        public string TertiaryText;
        public string QuaternaryText;
        public byte RecordFlag;
        ArrayList DirectoryNames;
        Hashtable DirectoryMap;
        Hashtable DirectoryIndex;
        ArrayList SubDirectoryList;
        Hashtable DetailMap;
        ArrayList ItemList;
        ArrayList DetailList;
        string selectedDirectory;
        int directoryCount = 0;
        string FilterText;
        List<byte> ImageBuffer;
        /// <summary>
        /// While true, OnComboSelectionChanged returns at once and ignores selection changes.
        /// </summary>
        bool SelectionSuppressed;
        byte imageFlag = Convert.ToByte(0);
        Hashtable ColumnMap;
        Hashtable NameMap;
        /// <summary>
        /// SubDirNo of the folder now shown in the combo box; 0 means the root of the data file.
        /// OnUpClick treats 0 as "already at the top".
        /// </summary>
        int currentDirNo = 0;
        DataRow[] MatchingRows;
        DataTable resultTable;
        ArrayList resultList;
        Hashtable LookupTable;
        ArrayList lookupList;
        Hashtable ResultMap;
        ArrayList exportList;
        FileStream DataFileStream;
        StreamReader DataFileReader;
        StreamWriter DataFileWriter;
        string ExportFileName;
        Hashtable SettingsMap;
        private BackgroundWorker progressWorker = new BackgroundWorker();
        /// <summary>
        /// Base name of the chosen data file, without folder or ".db". Backup, export, local
        /// inserts and the online table name are all built from it.
        /// </summary>
        private string dbFileName;
        private List<string> FileNames;
        OpenFileDialog openFileDialog;
        /// <summary>
        /// Comma-joined SubDirNo trail of the folders opened so far, e.g. ",5,9".
        /// OnComboSelectionChanged appends to it and OnUpClick removes the last entry, so it stays
        /// in step with CurrentDirectory.
        /// </summary>
        string dirNoPath = string.Empty;
        /// <summary>
        /// Backslash path of folder names matching dirNoPath, e.g. "\leo\Sub1\Sub2". The first
        /// segment is the data file name.
        /// </summary>
        string CurrentDirectory;
        int processedCount;
        /// <summary>
        /// When true, the combo box lists data files and a selection opens one at its root. When
        /// false, it lists subfolders and a selection goes one level down.
        /// </summary>
        private bool IsFileMode = false;
        bool isRefreshing = false;
        string SearchText;
        List<string> importedFiles;
        private string SelectedItemText = "";
        /// <summary>
        /// Set just before ExportToTextFile is called: true for the offline option, false for the
        /// online-sync option.
        /// </summary>
        bool exportAll = false;
        double versionNumber = 0.0;
        ProcessState processState;
        OleDbConnection oleDbConnection;
        OleDbCommand oleDbCommand;
        OleDbDataAdapter oleDbAdapter;
        string connectionText;
        string queryText;
        private CityDB.Country country;
        ContextMenu fileContextMenu;
        ContextMenu folderContextMenu;
        TreeViewItem parentTreeItem;
        TreeViewItem selectedTreeItem;
        bool isLoaded = false;
        public static string UserName = "User1";
        public static string Password = "12345";
        /// <summary>
        /// Filled from GetSerialNo() at the start of online synchronisation and combined with
        /// dbFileName to name the server table.
        /// </summary>
        public static string VersionNo = "";
        /// <summary>
        /// Server table name from OnlineDBService.CreateTableName. It is set only in the online
        /// branch of RunSelectedOperation, and InsertRecordOnline writes into whatever it holds.
        /// </summary>
        string onlineTableName;

        /// <summary>
        /// Builds the XAML content and wires the progress worker. The worker only starts when the
        /// backup or export-file option runs.
        /// </summary>
        public Data_Master()
        {
            InitializeComponent();
            // The simulated progress of the backup and export runs on this worker: its three
            // handlers below, and ReportProgress needs WorkerReportsProgress.
            progressWorker.WorkerReportsProgress = true;
            progressWorker.DoWork += RunProgressWork;
            progressWorker.ProgressChanged += OnProgressChanged;
            progressWorker.RunWorkerCompleted += OnWorkCompleted;
        }

        /// <summary>
        /// Adds one row to LeoPalmData in the current data file (Data\ plus dbFileName). Any
        /// failure is shown in a message box and not passed to the caller.
        /// </summary>
        public void InsertRecord(int dirNo, string subDirName, int subDirNo, string subDirDetail, string buffer, byte[] bufferImage)
        {
            try
            {
                // Names and values are matched by position: @p1 takes dirNo and so on, so both
                // arrays must keep the same order as the column list in the query.
                string[] paramNames = {
                    "@p1",
                    "@p2",
                    "@p3",
                    "@p4",
                    "@p5",
                    "@p6",
                    "@p7",
                };

                // The modify date is stored as text in day/month/year 24-hour form, e.g.
                // "07/03/2024 14:05:09", not as a date value.
                object[] paramValues = {
                    dirNo,
                    subDirName,
                    subDirNo,
                    subDirDetail,
                    buffer,
                    bufferImage,
                    System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")
                };

                string query = "insert into [LeoPalmData](DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,Modifydate) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
                DBModule.GetExecuteNonQuery(query, paramNames, paramValues, "Data\\" + dbFileName, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Same insert as InsertRecord, but into the data file at dbPath. It calls the DBModule
        /// overload without the extra flag and has no try/catch, so errors reach the caller.
        /// </summary>
        public void InsertRecordToFile(string dbPath, int dirNo, string subDirName, int subDirNo, string subDirDetail, string buffer, byte[] bufferImage)
        {
            string query = "insert into [LeoPalmData](DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,Modifydate) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";

            string[] paramNames = {
                    "@p1",
                    "@p2",
                    "@p3",
                    "@p4",
                    "@p5",
                    "@p6",
                    "@p7",
                };

            object[] paramValues = {
                    dirNo,
                    subDirName,
                    subDirNo,
                    subDirDetail,
                    buffer,
                    bufferImage,
                    System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")
                };

            DBModule.GetExecuteNonQuery(query, paramNames, paramValues, dbPath);
        }

        /// <summary>
        /// Inserts the same seven values into the server table named by onlineTableName. The dbPath
        /// argument is not used; the connection is OnlineDBService.DBServerName.
        /// </summary>
        public void InsertRecordOnline(string dbPath, int dirNo, string subDirName, int subDirNo, string subDirDetail, string buffer, byte[] bufferImage)
        {
            string[] paramNames =
            {
                "@p1",
                "@p2",
                "@p3",
                "@p4",
                "@p5",
                "@p6",
                "@p7",
            };

            object[] paramValues =
            {
                dirNo,
                subDirName,
                subDirNo,
                subDirDetail,
                buffer,
                bufferImage,
                DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")
            };


            // The table name is joined into the SQL text, while the values still go through
            // parameters.
            string query = "insert into [" + onlineTableName + "](DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,Modifydate) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
            OnlineDBService.GetExecuteNonQuery(query, paramNames, paramValues, OnlineDBService.DBServerName);
        }

        /// <summary>
        /// Runs on the worker thread and only fakes progress: every 200 ms it adds 10 to 19
        /// (Random.Next's upper bound is exclusive) until the total reaches 100. That takes 6 to 10
        /// steps, about 1.2 to 2 seconds. The last value reported can go past 100, e.g. 95 plus 15
        /// gives 110.
        /// </summary>
        private void RunProgressWork(object sender, DoWorkEventArgs e)
        {
            int progress = 0;
            Random random = new Random();
            while (progress < 100)
            {
                System.Threading.Thread.Sleep(200);
                progress = progress + random.Next(10, 20);
                this.progressWorker.ReportProgress(progress);
            }
        }


        /// <summary>
        /// Raised on the UI thread by BackgroundWorker, so the progress bar can be set directly.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBar.Value = Convert.ToDouble(e.ProgressPercentage);
        }


        /// <summary>
        /// Shows the Back button again once the simulated run ends.
        /// </summary>
        private void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.BackButton.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clears every child of the parent Grid, which removes this control itself. The cast
        /// throws if the control is hosted in anything other than a Grid.
        /// </summary>
        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }

        /// <summary>
        /// ShowDialog's result is not checked; the text box takes whatever FileName holds
        /// afterwards.
        /// </summary>
        private void OnBrowseClick(object sender, RoutedEventArgs e)
        {
            openFileDialog.ShowDialog();
            FilePathTextBox.Text = openFileDialog.FileName;
        }

        private void OnStartClick(object sender, RoutedEventArgs e)
        {
            RunSelectedOperation();
        }
     

        /// <summary>
        /// Runs the operation chosen by the radio buttons. They are tested in a fixed order and the
        /// first checked one wins. Any exception, including one from a helper, ends in the catch
        /// below.
        /// </summary>
        private void RunSelectedOperation()
        {
            try
            {
                // With "All" in the category box, only text import may go on; every other option
                // needs a specific file or folder there.
                if (CategoryTextBox.Text != "All" || (bool)ImportTextRadio.IsChecked)
                {
                    if (WinForms.MessageBox.Show("Are you sure to start the process?", "Question", WinForms.MessageBoxButtons.YesNo, WinForms.MessageBoxIcon.Question, WinForms.MessageBoxDefaultButton.Button1) == WinForms.DialogResult.Yes)
                    {
                        progressBar.Value = 0;

                        ProgressPanel.Visibility = Visibility.Visible;
                        BackButton.Visibility = Visibility.Hidden;

                        // This branch and the next return early, so the code that shows the Back
                        // button at the end is skipped and the button stays hidden.
                        if ((bool)RadioOptionSeven.IsChecked)
                        {
                            ImportCategoryData();
                            return;
                        }
                        else if ((bool)SerialImportRadio.IsChecked)
                        {
                            ImportSerialData();
                            return;
                        }
                        else if ((bool)OnlineSyncRadio.IsChecked)
                        {
                            // The window is disabled so the user cannot click while the export
                            // runs synchronously on the UI thread. If the export throws, the catch
                            // below enables it again.
                            Application.Current.MainWindow.IsEnabled = false;
                            exportAll = false;
                            ExportToTextFile(CategoryTextBox.Text);
                            Application.Current.MainWindow.IsEnabled = true;
                        }
                        else if ((bool)ImportRadio.IsChecked)
                        {
                            ProgressPanel.Visibility = Visibility.Collapsed;
                            Application.Current.MainWindow.IsEnabled = false;
                            exportAll = false;
                            ExportToCsvFile(CategoryTextBox.Text);
                            Application.Current.MainWindow.IsEnabled = true;
                        }
                        else if ((bool)SyncLocalRadio.IsChecked)
                        {
                            if (FilePathTextBox.Text != "")
                            {
                                Application.Current.MainWindow.IsEnabled = false;
                                // The chosen path minus its last extension is passed on, e.g.
                                // "C:\x\leo.db" becomes "C:\x\leo". A path with no dot makes
                                // Substring throw, and the catch reports it.
                                SynchronizeLocal(FilePathTextBox.Text.Substring(0, FilePathTextBox.Text.LastIndexOf('.')));
                                Application.Current.MainWindow.IsEnabled = true;
                                MessageBox.Show("Done........");
                                // The root item is emptied and refilled so files created or
                                // changed by the synchronisation appear.
                                DataFilesTreeItem.Items.Clear();
                                FillRootFiles4();
                                PopulateDatabases();
                            }
                            else
                            {
                                MessageBox.Show("Please select the File for Syncronization.....");
                            }

                            BackButton.Visibility = Visibility.Visible;

                        }
                        else if ((bool)SyncLocalDatabaseRadio.IsChecked)
                        {
                            if (FilePathTextBox.Text != "")
                            {
                                Application.Current.MainWindow.IsEnabled = false;
                                SynchronizeLocal(FilePathTextBox.Text.Substring(0, FilePathTextBox.Text.LastIndexOf('.')));
                                // Runs SynchronizeLocal first and SynchronizeLocalDatabase second,
                                // both on the same path without its extension.
                                SynchronizeLocalDatabase(FilePathTextBox.Text.Substring(0, FilePathTextBox.Text.LastIndexOf('.')));
                                Application.Current.MainWindow.IsEnabled = true;
                                MessageBox.Show("Done........");
                                DataFilesTreeItem.Items.Clear();
                                FillRootFiles4();
                                PopulateDatabases();
                            }
                            else
                            {
                                MessageBox.Show("Please select the File for Syncronization.....");
                            }

                            BackButton.Visibility = Visibility.Visible;

                        }
                        else if ((bool)RadioOptionNine.IsChecked)
                        {
                            // Online synchronisation. It needs a connection and a completed login.
                            // It makes sure the server table and its details record exist, then
                            // pushes and pulls the data, and finally closes the connection.
                            if (OnlineDBService.GetConnectionStatus())
                            {
                                OnlineDBService.GetConnection(OnlineDBService.DBServerName);

                                // VersionNo must be set before the login form and CreateTableName
                                // run.
                                VersionNo = GetSerialNo();

                                LoginForm lc = new LoginForm();
                                lc.ShowDialog();
                                if (lc.LoginCancelled == true)
                                {
                                    return;
                                }

                                else
                                {
                                    onlineTableName = OnlineDBService.CreateTableName(dbFileName, VersionNo);
                                    // Four cases. No table and no record: create both, but only if
                                    // the server allows another table. No table but a record
                                    // exists: create the table and update the record. Table but no
                                    // record: create the record. Both exist: update the record.
                                    if (!OnlineDBService.IsTableExistInSchema(onlineTableName))
                                    {
                                        if (!OnlineDBService.IsTableExistInRecords(onlineTableName))
                                        {
                                            if (OnlineDBService.AllowToCreateNewTable())
                                            {
                                                CreateRecordTable(onlineTableName);
                                                OnlineDBService.CreatTableDetails(VersionNo, dbFileName);
                                            }
                                            else
                                            {
                                                MessageBox.Show("Your cannot synchronise more data files on server");
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            CreateRecordTable(onlineTableName);
                                            OnlineDBService.UpdateTableDetails(VersionNo, dbFileName);
                                        }

                                    }
                                    else
                                    {
                                        if (!OnlineDBService.IsTableExistInRecords(onlineTableName))
                                        {
                                            OnlineDBService.CreatTableDetails(VersionNo, dbFileName);
                                        }
                                        else
                                        {
                                            OnlineDBService.UpdateTableDetails(VersionNo, dbFileName);
                                        }
                                    }
                                    // SynchronizeOnline runs before ReverseSynchronizeOnline on
                                    // the same table, and the window stays disabled throughout.
                                    Application.Current.MainWindow.IsEnabled = false;
                                    SynchronizeOnline(onlineTableName);
                                    ReverseSynchronizeOnline(onlineTableName);
                                    Application.Current.MainWindow.IsEnabled = true;
                                    MessageBox.Show("Done........");
                                    DataFilesTreeItem.Items.Clear();
                                    FillRootFiles4();
                                    PopulateDatabases();
                                    OnlineDBService.CloseConnection(OnlineDBService.DBServerName);
                                }

                                
                            }
                            else
                            {
                                MessageBox.Show("You are not connected with internet", "Internet connection");
                                return;
                            }
                        }
                        else if ((bool)ImportTextRadio.IsChecked && (bool)ImportTextRadio.IsChecked == true)
                        {
                            // Text import. With a specific folder named, the file is imported into
                            // it. With "All", a whole new data file is built from the text file.
                            if (FilePathTextBox.Text != "")
                            {
                                if (CategoryTextBox.Text != "All")
                                {
                                    Application.Current.MainWindow.IsEnabled = false;
                                    ImportFile(FilePathTextBox.Text);
                                    Application.Current.MainWindow.IsEnabled = true;
                                }
                                else
                                {
                                    // Looks for a .db file with the same base name as the text
                                    // file, in the Data folder.
                                    string p = CalculationHelpers.Label + "\\Data\\" + Path.GetFileName(FilePathTextBox.Text).Split('.')[0] + ".db";
                                    if (!File.Exists(p))
                                    {
                                        string[] vs = FilePathTextBox.Text.Split('\\');
                                        dbFileName = vs[vs.Length - 1].Split('.')[0];
                                        ImportTextToDatabase(FilePathTextBox.Text);
                                    }
                                    else
                                    {
                                        // Cancel is the default button. Yes reuses the same name
                                        // and overwrites, No picks a new name, and Cancel does
                                        // nothing.
                                        WinForms.DialogResult res = WinForms.MessageBox.Show("File with the same name already exists.Overwrite it?", "Warning!!", WinForms.MessageBoxButtons.YesNoCancel, WinForms.MessageBoxIcon.Question, WinForms.MessageBoxDefaultButton.Button3);
                                        if (res == WinForms.DialogResult.Yes)
                                        {
                                            string[] vs = FilePathTextBox.Text.Split('\\');
                                            dbFileName = vs[vs.Length - 1].Split('.')[0];
                                            ImportTextToDatabase(FilePathTextBox.Text);
                                        }
                                        else if (res == WinForms.DialogResult.No)
                                        {
                                            string dataFolder = CalculationHelpers.Label + "//Data";
                                            // Collects existing .db files whose names start with
                                            // the chosen file name up to its first dot, so earlier
                                            // numbered copies are found too.
                                            string[] files = Directory.GetFiles(dataFolder, Path.GetFileName(FilePathTextBox.Text).Split('.')[0] + "*.db");
                                            // This branch runs only when that .db file exists, so
                                            // the search finds at least one name and names.Count -
                                            // 1 is a valid index.
                                            string[] parts = null;
                                            ArrayList names = new ArrayList();
                                            for (int i = 0; i < files.Length; i++)
                                            {
                                                parts = files[i].Split('\\');
                                                names.Add(parts[parts.Length - 1]);
                                            }
                                            names.Sort();
                                            // Takes the name that sorts last, drops its extension
                                            // and adds "1". If only "leo.db" matched, the new file
                                            // is "leo1".
                                            dbFileName = names[names.Count - 1].ToString().Substring(0, names[names.Count - 1].ToString().LastIndexOf('.')) + "1";
                                            ImportTextToDatabase(FilePathTextBox.Text);
                                        }
                                    }

                                }
                            }
                            else
                            {
                                MessageBox.Show("Please select txt file first for this process.....");
                            }
                        }
                        else if ((bool)OfflineRadio.IsChecked)
                        {
                            Application.Current.MainWindow.IsEnabled = false;
                            exportAll = true;
                            ExportToTextFile(CategoryTextBox.Text);
                            Application.Current.MainWindow.IsEnabled = true;
                        }
                        else if ((bool)BackupRadio.IsChecked)
                        {
                            // RunWorkerAsync throws if a previous run is still busy, and the catch
                            // then reports it. The file copy itself runs synchronously on this
                            // thread.
                            progressWorker.RunWorkerAsync();
                            ProgressPanel.Visibility = Visibility.Collapsed;
                            BackupDatabase();
                        }
                        else if ((bool)ExportDbRadio.IsChecked)
                        {
                            progressWorker.RunWorkerAsync();
                            ProgressPanel.Visibility = Visibility.Collapsed;
                            ExportDatabaseFile();
                        }
                        else { MessageBox.Show("Please Select Option for Process"); }
                    }

                    // Reached after every branch that does not return, and also when the user
                    // answers No to the confirmation.
                    BackButton.Visibility = Visibility.Visible;
                }
                else
                {
                    MessageBox.Show("Please Select File from the combo.....");
                }
                return;
            }
            catch (Exception ex)
            {
                // Re-enables the main window in case an exception left it disabled partway through
                // an operation.
                Application.Current.MainWindow.IsEnabled = true;
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Goes one folder up by cutting the last entry off CurrentDirectory and dirNoPath, e.g.
        /// ",5,9" becomes ",5" and currentDirNo becomes 5. At the root it relists the data files
        /// instead.
        /// </summary>
        private void OnUpClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (currentDirNo > 0)
                {
                    CurrentDirectory = CurrentDirectory.Substring(0, CurrentDirectory.LastIndexOf("\\"));
                    dirNoPath = dirNoPath.Substring(0, dirNoPath.LastIndexOf(","));
                    string[] sd = dirNoPath.Split(',');
                    currentDirNo = Convert.ToInt32(sd[sd.Length - 1]);
                    LoadSubDirectoriesByDirNo();
                    // The category box gets the last path segment with its leading backslash, e.g.
                    // "\leo\Sub1" gives "\Sub1".
                    CategoryTextBox.Text = CurrentDirectory.Substring(CurrentDirectory.LastIndexOf("\\"));
                }
                else
                {
                    FillRootFiles4();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnUp_Click()");
            }

        }


        /// <summary>
        /// Handles a choice in the combo box: either opening a data file or entering a subfolder,
        /// depending on IsFileMode.
        /// </summary>
        private void OnComboSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionSuppressed == true)
                return;
            try
            {
                if (IsFileMode)
                {
                    // Combo entries may carry backslashes and spaces, so they are removed to get
                    // the bare file name.
                    dbFileName = FileComboBox.SelectedItem.ToString().Replace("\\", "").Trim();
                    LoadSubDirectories(dbFileName);
                    CurrentDirectory = "\\" + dbFileName;
                    CategoryTextBox.Text = CurrentDirectory;

                    SelectedItemText = CurrentDirectory;
                    currentDirNo = 0;
                }
                else
                {
                    SelectedItemText = FileComboBox.SelectedItem.ToString();
                    // Only entries that start with a backslash are folder names; other selections
                    // change nothing but SelectedItemText.
                    if (SelectedItemText.StartsWith("\\"))
                    {
                        // Finds the child folder's SubDirNo by name under the current DirNo.
                        // Single quotes are doubled so names with apostrophes stay inside the SQL
                        // literal.
                        string sh = "Select SubDirNo from LeoPalmData where DirNo=" + Convert.ToString(currentDirNo) + " and SubDirName like " + "'" + SelectedItemText.Replace("'", "''") + "'";
                        currentDirNo = Convert.ToInt32(DBModule.GetExecuteScalar(sh, "Data\\" + dbFileName, false));
                        LoadSubDirectoriesByDirNo();
                        CurrentDirectory += SelectedItemText;
                        // The new number is appended after the folder has loaded, keeping
                        // dirNoPath's last entry equal to currentDirNo for OnUpClick.
                        dirNoPath = dirNoPath + "," + Convert.ToString(currentDirNo);
                        CategoryTextBox.Text = SelectedItemText;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " combDetail_SelectedIndexChanged()");
            }

        }

        /// <summary>
        /// Copies the current data file to a "BKP_" copy beside it. File.Copy does not overwrite,
        /// so an existing backup makes it throw, and RunSelectedOperation's catch shows the error.
        /// </summary>
        private void BackupDatabase()
        {
            File.Copy(CalculationHelpers.Label + "\\Data\\" + dbFileName + ".db", CalculationHelpers.Label + "\\Data\\BKP_" + dbFileName + ".db");
            MessageBox.Show("Backup of this file is created at the location :-" + CalculationHelpers.Label + "\\Data\\BKP_" + dbFileName + ".db");
            DataFilesTreeItem.Items.Clear();
            FillRootFiles4();
            PopulateDatabases();
        }

        /// <summary>
        /// Copies the current data file to the path in FilePathTextBox. Like the backup, it throws
        /// if that file already exists, and then rebuilds the file tree.
        /// </summary>
        private void ExportDatabaseFile()
        {
            File.Copy(CalculationHelpers.Label + "\\Data\\" + dbFileName + ".db", FilePathTextBox.Text);
            MessageBox.Show("Backup of this file is created at the location :-" + FilePathTextBox.Text);
            DataFilesTreeItem.Items.Clear();
            FillRootFiles4();
            PopulateDatabases();
        }
    }
}

/*
 * Runs maintenance operations on local ".db" data files and on an online copy of them. The
 * operation is chosen by the index of OperationCombo: text and CSV export, import of text files,
 * backups, several kinds of synchronization, repair, and online synchronization.
 * RunSelectedOperation dispatches each run after a confirmation and reports any exception in a
 * message box. The SaveBirthDetails overloads and OnlineSaveBirthDetails insert one row with the
 * same seven columns into a local or an online table. The field dataFileName names the current
 * database, and several steps build the path Label\Data\<name>.db from it. After a backup or sync,
 * the tree is rebuilt with FillRootFiles5 and LoadDatabaseList.
 */
using System;
using System.Threading;
using System.Linq;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;
using Microsoft.Win32;
using CityDB;
using Microsoft.Win32.SafeHandles;

using System.Net.Security;
using System.Net.Sockets;

using DallaRa;
using System.Security.Cryptography.X509Certificates;

using System.Net.Mime;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Data_MasterNew.xaml
    /// </summary>
    public partial class Data_MasterNew : UserControl
    {
        // Fields that the pieces read and set and that none of them declared.
        private string accessQuery;
        private string accessConnectionString;
        private DataRow[] dr;
        private DataRow[] matchedFolderRows;
        private List<string> textFileLines = new List<string>();
        private List<string> birthFileLines = new List<string>();
        private ArrayList sqr_SqlCommandAry = new ArrayList();
        private TreeViewItem clipboardNode;
        private TreeViewItem selectedNode;
        /// <summary>The pending tree operation: 0 none, 1 cut, 2 copy.</summary>
        private int clipboardMode;
        private bool isGroupNodeSelected;
        private int clipboardSourceDirNo;
        private DataTable clipboardRows;
        private OleDbConnection accessConnection;
        private CityDB.Country countryDb;
        private OleDbDataAdapter accessAdapter;
        private bool DataImport;
        private StreamReader textFileReader;
        private StreamReader birthFileReader;
        private string OnlineTableName;
        private string OnlineLeolatsTable;
        private string abjn;

        public string bkpEmail;
        public string bkpNotes;
        public string bkpPhone;
        public string bkpRemark;
        #region Class Level Variable/property
        public byte LanguageCode = 0;
        Hashtable TableIndex = new Hashtable();
        Hashtable NameIndex = new Hashtable();
        ArrayList DirectoryList = new ArrayList();
        ArrayList ImageList = new ArrayList();
        string lastDbName = "";
        List<byte> bufferBytes = new List<byte>();
        Hashtable codeTable = new Hashtable();
        /// <summary>
        /// Directory number being browsed. OnUpClick treats 0 as the root: it moves up only while
        /// this is above zero, and otherwise reloads the root listing.
        /// </summary>
        int CurrentDirNo = 0;
        ArrayList tempNames = new ArrayList();
        Hashtable fieldMap = new Hashtable();
        ArrayList pendingFiles = new ArrayList();
        Hashtable keyMap = new Hashtable();
        ArrayList archivedFiles = new ArrayList();
        FileStream TxtFileStream;
        StreamWriter OutputWriter;
        string exportPath = "";
        Hashtable lookupTable = new Hashtable();
        BackgroundWorker syncWorker = null;
        /// <summary>
        /// Base name of the current database, with no folder or extension. The backups copy
        /// Label\Data\&lt;name&gt;.db, and the first SaveBirthDetails overload writes to
        /// Data\&lt;name&gt;. Operation 25 builds the online table name from it.
        /// </summary>
        string dataFileName = "";
        List<string> PendingEntries = new List<string>();
        OpenFileDialog fileDialog;
        /// <summary>
        /// Comma-separated trail of directory numbers whose last element is the current directory.
        /// OnUpClick drops the last element to go up: "0,5,12" becomes "0,5" and CurrentDirNo
        /// becomes 5.
        /// </summary>
        string lastRecordInfo = "";
        /// <summary>
        /// Backslash-separated path kept in step with lastRecordInfo. Each step up removes its last
        /// segment.
        /// </summary>
        string SelectedPath = "";
        int processedCount;
        bool isBusy = false;
        bool isSyncing = false;
        string currentSubDirName;
        string selectedItemText;
        /// <summary>
        /// Set just before each export: false for operations 0 and 2, true for operation 1.
        /// </summary>
        bool IncludeImages = false;
        public static string UserName = "User1";
        public static string Password = "12345";
        public static string SSNo = "";
        double TotalWork = 0;
        /// <summary>
        /// Must hold a table with DirNo, SubDirName, SubDirNo, SubDirDetail and Remark columns
        /// before the second SaveBirthDetails overload runs, because that overload calls NewRow on
        /// it.
        /// </summary>
        DataTable birthTable;
        DependencyPropertyHandler formState;
        OleDbCommand oleCommand;
        /// <summary>
        /// Set in operation 25 from CreateTableName(dataFileName, serial). OnlineSaveBirthDetails
        /// reads it as the target table.
        /// </summary>
        string onlineTableName;
        #endregion

        public Data_MasterNew()
        {
            InitializeComponent();
            // The simulated progress of the backup runs on this worker: its three handlers below,
            // and ReportProgress needs WorkerReportsProgress.
            syncWorker = new BackgroundWorker { WorkerReportsProgress = true };
            syncWorker.DoWork += RunProgressWork;
            syncWorker.ProgressChanged += OnProgressChanged;
            syncWorker.RunWorkerCompleted += OnWorkCompleted;
        }

        /// <summary>
        /// Inserts one record into LeoPalmData of the file Data\&lt;dataFileName&gt; and stamps it
        /// with the current local time. Errors are shown in a message box and not rethrown, so the
        /// caller cannot tell whether the insert succeeded.
        /// </summary>
        public void SaveBirthDetails(int tDirNo, string tName, int tSubDirNo, string tDetails, string tBuffer, byte[] tImg)
        {

            try
            {
                // Parameter names pair by position with the values in v1, and both follow the
                // column list: @p1 is DirNo and @p7 is Modifydate.
                string[] p1 = { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6", "@p7" };
                // The invariant culture keeps the "/" and ":" separators fixed on any machine
                // locale, with the day before the month.
                object[] v1 = { tDirNo, tName, tSubDirNo, tDetails, tBuffer, tImg, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) };
                string q1 = @"insert into [LeoPalmData](DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,Modifydate) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
                DBModule.GetExecuteNonQuery(q1, p1, v1, "Data\\" + dataFileName, false);
            }
            catch (System.Exception p1)
            {
                MessageBox.Show(p1.Message);
            }

        }

        /// <summary>
        /// Writes with a caller-supplied connection string and Modifydate and has no catch, so
        /// failures reach the caller. The database insert runs first, so a failed insert adds no
        /// in-memory row.
        /// </summary>
        public void SaveBirthDetails(string constr, int tDirNo, string tName, int tSubDirNo, string tDetails, string tBuffer, byte[] tImg, String Modifydate)
        {
            string[] p1 = { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6", "@p7" };
            object[] v1 = { tDirNo, tName, tSubDirNo, tDetails, tBuffer, tImg, Modifydate };
            string q1 = @"insert into [LeoPalmData](DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,Modifydate) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
            DallaRa.DBModule.GetExecuteNonQuery(q1, p1, v1, constr);
            // Mirrors the new record into birthTable marked "New". Buffer, BufferImg and
            // Modifydate are not copied into this row.
            DataRow dr = birthTable.NewRow();
            dr["DirNo"] = tDirNo;
            dr["SubDirName"] = tName;
            dr["SubDirNo"] = tSubDirNo;
            dr["SubDirDetail"] = tDetails;
            dr["Remark"] = "New";
            birthTable.Rows.Add(dr);
            return;
        }

        /// <summary>
        /// Same seven columns and timestamp format as the local insert, but sent through
        /// OnlineDBService to the table named by onlineTableName.
        /// </summary>
        public void OnlineSaveBirthDetails(string constr, int tDirNo, string tName, int tSubDirNo, string tDetails, string tBuffer, byte[] tImg)
        {
            string[] p1 = { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6", "@p7" };
            object[] v1 = { tDirNo, tName, tSubDirNo, tDetails, tBuffer, tImg, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) };
            // A null table name becomes empty. Each "]" is doubled so the name stays one bracketed
            // identifier.
            string q1 = @"insert into [" + (onlineTableName ?? "").Replace("]", "]]") + "](DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,Modifydate) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
            OnlineDBService.GetExecuteNonQuery(q1, p1, v1, OnlineDBService.DBServerName);
        }
        /// <summary>
        /// Random.Next(10, 20) yields 10 to 19, so progress grows by that much every 200 ms and
        /// reaches 100 in six to ten steps. The last value reported can pass 100: for example, 95 +
        /// 18 = 113.
        /// </summary>
        private void RunProgressWork(object sender, DoWorkEventArgs e)
        {
            int p = 0;
            Random random = new Random();
            while (p < 100)
            {
                Thread.Sleep(200);
                p = p + random.Next(10, 20);
                syncWorker.ReportProgress(p);
            }
        }

        /// <summary>
        /// BackgroundWorker raises ProgressChanged on the thread that started it, so the UI thread
        /// can set progressBar here.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Shows the stop button again, which RunSelectedOperation hid when the run began.
        /// </summary>
        private void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ButtonStop.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Removes every child of the parent Grid, this control included. The cast throws if the
        /// parent is not a Grid.
        /// </summary>
        private void ClearParentGrid(object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }

        /// <summary>
        /// The dialog result is not checked, so after Cancel the box takes whatever FileName
        /// already holds.
        /// </summary>
        private void BrowseFile(object sender, RoutedEventArgs e)
        {
            Nullable<bool> result = fileDialog.ShowDialog();
            FilePathText.Text = fileDialog.FileName;
        }

        private void OnStartClick(object sender, RoutedEventArgs e)
        {
            RunSelectedOperation();
        }

        /// <summary>
        /// Asks for confirmation, resets and shows the progress panel, hides the stop button, then
        /// branches on OperationCombo.SelectedIndex. Indices not listed fall to a prompt.
        /// </summary>
        private void RunSelectedOperation()
        {
            string[] pathParts = null;
            string path;
            System.Windows.Forms.DialogResult answer;
            try
            {
                // Stops only when the name is "All" and no combo item is selected. Either a
                // specific name or a selection lets the run proceed.
                if (FileNameText.Text != "All" || FileCombo.SelectedIndex >= 0)
                {
                    if (System.Windows.Forms.MessageBox.Show("Are you sure to start the process?", "Question", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                    {
                        progressBar.Value = 0;
                        ProgressPanel.Visibility = Visibility.Visible;
                        ButtonStop.Visibility = Visibility.Hidden;
                        // Index 0 exports text without images, 1 exports text with images, and 2
                        // exports CSV.
                        if (OperationCombo.SelectedIndex == 0)
                        {
                            // The main window is disabled around each synchronous task so the user
                            // cannot start a second one. If the task throws, the catch below sets
                            // IsEnabled back to true.
                            Application.Current.MainWindow.IsEnabled = false;
                            IncludeImages = false;
                            ExportToTxt(FileNameText.Text);
                            Application.Current.MainWindow.IsEnabled = true;
                        }
                        else if (OperationCombo.SelectedIndex == 1)
                        {
                            Application.Current.MainWindow.IsEnabled = false;
                            IncludeImages = true;
                            ExportToTxt(FileNameText.Text);
                            Application.Current.MainWindow.IsEnabled = true;
                        }
                        else if (OperationCombo.SelectedIndex == 2)
                        {
                            // CSV export hides the progress panel at once instead of showing
                            // progress.
                            ProgressPanel.Visibility = Visibility.Collapsed;
                            Application.Current.MainWindow.IsEnabled = false;
                            IncludeImages = false;
                            ExportToCsv(FileNameText.Text);
                            Application.Current.MainWindow.IsEnabled = true;
                        }
                        else if (OperationCombo.SelectedIndex == 3)
                        {
                            // Operation 3 imports from the chosen file. With a specific name it
                            // goes to ImportBirthFile; with "All" it builds a new .db from a text
                            // file.
                            if (FilePathText.Text != "")
                            {
                                if (FileNameText.Text != "All")
                                {
                                    Application.Current.MainWindow.IsEnabled = false;
                                    ImportBirthFile(FilePathText.Text);
                                    Application.Current.MainWindow.IsEnabled = true;
                                }
                                else
                                {
                                    // The ".db" path is the text file's name up to its first dot,
                                    // in the Data folder, where the import writes it.
                                    path = CalculationHelpers.Label + "\\Data\\" + Path.GetFileName(FilePathText.Text).Split('.')[0] + ".db";
                                    if (File.Exists(path))
                                    {
                                        // Button3, Cancel, is the default. Cancel leaves the
                                        // existing file untouched and imports nothing.
                                        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("File with the same name already exists.Overwrite it?", "Warning!!", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button3);
                                        answer = result;
                                        if (answer == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            // Yes reuses the existing name, and the import writes
                                            // over that .db. For C:\in\stars.v2.txt the name is
                                            // "stars", cut at the first dot.
                                            pathParts = FilePathText.Text.Split('\\');
                                            dataFileName = pathParts[pathParts.Length - 1].Split('.')[0];
                                            ImportTextFile(FilePathText.Text);
                                        }
                                        else if (answer == System.Windows.Forms.DialogResult.No)
                                        {
                                            String dataDir = CalculationHelpers.Label + "//Data";
                                            // The search pattern is built from the text file's
                                            // name up to its first dot, and matches .db files
                                            // in the Data folder that start with it.
                                            string[] dbFiles = Directory.GetFiles(dataDir, Path.GetFileName(FilePathText.Text).Split('.')[0] + "*.db");
                                            string[] parts = null;
                                            ArrayList fileNames = new ArrayList();
                                            for (int i = 0; i < dbFiles.Length; i++)
                                            {
                                                parts = dbFiles[i].Split('\\');
                                                fileNames.Add(parts[parts.Length - 1]);
                                            }
                                            // The last name after sorting loses its extension and
                                            // gets "1" appended. If only stars.db exists, the new
                                            // database is named "stars1".
                                            fileNames.Sort();
                                            dataFileName = fileNames[fileNames.Count - 1].ToString().Substring(0, fileNames[fileNames.Count - 1].ToString().LastIndexOf('.')) + '1';
                                            ImportTextFile(FilePathText.Text);
                                        }
                                    }
                                    else
                                    {
                                        pathParts = FilePathText.Text.Split('\\');
                                        dataFileName = pathParts[pathParts.Length - 1].Split('.')[0];
                                        ImportTextFile(FilePathText.Text);
                                    }
                                }
                            }
                            else
                            {
                                System.Windows.MessageBox.Show("Please select txt file first for this process.....");
                            }
                        }
                        else if (OperationCombo.SelectedIndex == 4)
                        {
                            // The worker only animates the bar. The copy in BackupDatabase runs
                            // here on the UI thread, and the panel is collapsed right away.
                            syncWorker.RunWorkerAsync();    // Worker which processes in background
                            ProgressPanel.Visibility = Visibility.Collapsed;
                            BackupDatabase();
                        }
                        else if (OperationCombo.SelectedIndex == 5)
                        {
                            if (FilePathText.Text != "")
                            {
                                Application.Current.MainWindow.IsEnabled = false;
                                // Operation 5 passes FilePathText up to its last dot, then runs
                                // SynchronizeLog before SynchronizeDirectories, both with false.
                                SynchronizeLog(FilePathText.Text.Substring(0, FilePathText.Text.LastIndexOf('.')), false);
                                SynchronizeDirectories(FilePathText.Text.Substring(0, FilePathText.Text.LastIndexOf('.')), false);
                                Application.Current.MainWindow.IsEnabled = true;
                                System.Windows.MessageBox.Show("Done........");
                                RootItem.Items.Clear();
                                FillRootFiles5();
                                LoadDatabaseList();
                            }
                            else
                            {
                                System.Windows.MessageBox.Show("Please select the File for Syncronization.....");
                            }
                            ButtonStop.Visibility = Visibility.Visible;
                        }
                        else if (OperationCombo.SelectedIndex == 6)
                        {
                            if (FilePathText.Text != "")
                            {
                                Application.Current.MainWindow.IsEnabled = false;
                                // Operation 6 runs SynchronizeDirectories twice on the same path,
                                // first with false and then with true.
                                SynchronizeDirectories(FilePathText.Text.Substring(0, FilePathText.Text.LastIndexOf('.')), false);
                                SynchronizeDirectories(FilePathText.Text.Substring(0, FilePathText.Text.LastIndexOf('.')), true);
                                Application.Current.MainWindow.IsEnabled = true;
                                System.Windows.MessageBox.Show("Done........");
                                RootItem.Items.Clear();
                                FillRootFiles5();
                                LoadDatabaseList();
                            }
                            else
                            {
                                System.Windows.MessageBox.Show("Please select the File for Syncronization.....");
                            }
                            ButtonStop.Visibility = Visibility.Visible;
                        }
                        else if (OperationCombo.SelectedIndex == 7)
                        {
                            // Operations 7 and 8 return at once, so the stop button stays hidden
                            // after them.
                            ImportByCategory();
                            return;
                        }
                        else if (OperationCombo.SelectedIndex == 8)
                        {
                            ImportBySerialNumber();
                            return;
                        }
                        else if (OperationCombo.SelectedIndex == 9)
                        {
                            if (FilePathText.Text != "")
                            {
                                // Repair does not disable the main window, unlike the sync
                                // operations.
                                Synchronize(FilePathText.Text.Substring(0, FilePathText.Text.LastIndexOf('.')));
                                System.Windows.MessageBox.Show("Done........");
                                RootItem.Items.Clear();
                                FillRootFiles5();
                                LoadDatabaseList();
                            }
                            else
                            {
                                System.Windows.MessageBox.Show("Please select the File for Repairing.....");
                            }
                            ButtonStop.Visibility = Visibility.Visible;
                        }
                        else if (OperationCombo.SelectedIndex == 25)
                        {
                            // Operation 25 needs a connection first, then the serial number and a
                            // login. Cancelling the login stops the run before any table is
                            // touched.
                            if (OnlineDBService.GetConnectionStatus() == false)
                            {
                                System.Windows.MessageBox.Show("You are not connected with internet", "Internet connection");
                                return;
                            }
                            OnlineDBService.GetConnection(OnlineDBService.DBServerName);

                            Data_Master.abeq = GetSerialNumber();
                            LoginForm loginForm = new LoginForm();
                            loginForm.ShowDialog();

                            if (loginForm.LoginCancelled == true)
                            {
                                return;
                            }
                            onlineTableName = OnlineDBService.CreateTableName(dataFileName, Data_Master.abeq);
                            // The schema check and the records check give four cases. Not in the
                            // schema and not in the records creates both, and only if
                            // AllowToCreateNewTable permits. Only in the records creates the table
                            // and updates the details. Only in the schema creates the details. In
                            // both, it updates the details.
                            if (OnlineDBService.IsTableExistInSchema(onlineTableName) == false)
                            {
                                if (OnlineDBService.IsTableExistInRecords(onlineTableName) == false)
                                {
                                    if (OnlineDBService.AllowToCreateNewTable() == true)
                                    {
                                        CreateDataTable(onlineTableName);
                                        OnlineDBService.CreatTableDetails(Data_Master.abeq, dataFileName);
                                    }
                                    else
                                    {
                                        System.Windows.MessageBox.Show("Your cannot synchronise more data files on server");
                                        return;
                                    }
                                }
                                else
                                {
                                    CreateDataTable(onlineTableName);
                                    OnlineDBService.UpdateTableDetails(Data_Master.abeq, dataFileName);
                                }
                            }
                            else
                            {

                                if (OnlineDBService.IsTableExistInRecords(onlineTableName) == false)
                                {
                                    OnlineDBService.CreatTableDetails(Data_Master.abeq, dataFileName);
                                }
                                else
                                {
                                    OnlineDBService.UpdateTableDetails(Data_Master.abeq, dataFileName);
                                }
                            }
                            Application.Current.MainWindow.IsEnabled = false;
                            // Pulls online changes first, then pushes local rows to the same
                            // table.
                            OnlineSynchronization2(onlineTableName);
                            PushLocalToOnline(onlineTableName);
                            Application.Current.MainWindow.IsEnabled = true;
                            System.Windows.MessageBox.Show("Done........");
                            RootItem.Items.Clear();
                            FillRootFiles5();
                            LoadDatabaseList();
                            OnlineDBService.CloseConnection(OnlineDBService.DBServerName);
                        }
                        else if (OperationCombo.SelectedIndex == 28)
                        {
                            // Operation 28 runs like operation 4, but copies to the path typed in
                            // FilePathText.
                            syncWorker.RunWorkerAsync();    // Worker which processes in background
                            ProgressPanel.Visibility = Visibility.Collapsed;
                            BackupToChosenFile();
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("Please Select Option for Process");
                        }
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Please Select File from the combo.....");
                    return;
                }
                // Reached by every branch that does not return early. The completion handler shows
                // the same button again once the worker finishes.
                ButtonStop.Visibility = Visibility.Visible;
            }
            catch (System.Exception excep)
            {
                // An exception can skip the lines that re-enable the window, so it is re-enabled
                // here before the message.
                Application.Current.MainWindow.IsEnabled = true;
                System.Windows.MessageBox.Show(excep.Message);
            }

        }

        /// <summary>
        /// Goes one level up by trimming SelectedPath and lastRecordInfo together, then reloads the
        /// directory now given by CurrentDirNo.
        /// </summary>
        private void OnUpClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CurrentDirNo > 0)
                {
                    SelectedPath = SelectedPath.Substring(0, SelectedPath.LastIndexOf("\\"));
                    lastRecordInfo = lastRecordInfo.Substring(0, lastRecordInfo.LastIndexOf(","));
                    string[] parts = lastRecordInfo.Split(',');
                    CurrentDirNo = Convert.ToInt32(parts[parts.Length - 1]);
                    LoadSubDirectoriesByDirNo();
                    // The substring starts at the backslash, so the name keeps it: "Root\A\B"
                    // moves up to "Root\A" and shows "\A".
                    FileNameText.Text = SelectedPath.Substring(SelectedPath.LastIndexOf("\\"));
                }
                else
                {
                    FillRootFiles5();
                }
            }
            catch (System.Exception excep)
            {
                MessageBox.Show(excep.Message + " btnUp_Click()");
            }
        }

        /// <summary>
        /// Copies the current database to BKP_&lt;name&gt;.db beside it. File.Copy does not
        /// overwrite, so an existing backup throws an IOException, which RunSelectedOperation
        /// reports.
        /// </summary>
        private void BackupDatabase()
        {
            File.Copy(CalculationHelpers.Label + "\\Data\\" + dataFileName + ".db", CalculationHelpers.Label + "\\Data\\BKP_" + dataFileName + ".db");
            System.Windows.MessageBox.Show(@"Backup of this file is created at the location :-" + CalculationHelpers.Label + @"\Data\BKP_" + dataFileName + ".db");
            RootItem.Items.Clear();
            FillRootFiles5();
            LoadDatabaseList();
        }

        /// <summary>
        /// Copies the current database to the path in FilePathText. The same no-overwrite rule of
        /// File.Copy applies.
        /// </summary>
        private void BackupToChosenFile()
        {
            string sourcePath = CalculationHelpers.Label + @"\Data\" + dataFileName + ".db";
            File.Copy(sourcePath, FilePathText.Text);
            System.Windows.MessageBox.Show("Backup of this file is created at the location :-" + FilePathText.Text);
            RootItem.Items.Clear();
            FillRootFiles5();
            LoadDatabaseList();
        }
    }
}

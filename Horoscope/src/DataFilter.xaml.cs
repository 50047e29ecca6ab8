/*
 * Lets the user browse records of birth date, time and place kept in SQLite database files under a
 * Data folder. In each file's LeoPalmData table, rows whose SubDirName starts with a backslash are
 * groups with their own SubDirNo, and other rows are records inside the group named by DirNo. The
 * combo box first lists the files and then the child groups of the current group, and each step
 * updates the current group id and three parallel path trails. Show walks the whole subtree of the
 * current group into dataTable, renumbers it by name into myDT2 and binds a projection of it to
 * the grid. Selecting a row shows its group path, the parent buttons step through its ancestors,
 * Edit and Delete write back to the file, and OK copies the chosen record and path into
 * GlobalFunction.ActiveSet before removing the control from its BirthDetails host. LoadForm's font
 * pass reads rm and font, so SetTheme should run first or that pass ends in its error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.IO;
using System.Drawing;
using System.Collections;

using System.Windows.Media.Animation;
using System.Resources;

using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for DataFilter.xaml
    /// </summary>
    public sealed partial class DataFilter : UserControl
    {
        /// <summary>
        /// Builds only the XAML tree. The lists, hashtables and tables are created in LoadForm, so
        /// every handler that uses them depends on LoadForm having run first.
        /// </summary>
        public DataFilter()
        {
            InitializeComponent();
        }

        /// <summary>The record list area, shown again when the group tree (GroupHost) closes (Data_Tree's name).</summary>
        public Viewbox ListHost
        {
            get { return GroupPanelViewbox; }
        }
        
        /// <summary>
        /// Public entry for a language change: stores the index and reapplies captions, fonts and
        /// colours at once through SetLanguage.
        /// </summary>
        public void SetTheme(byte language)
        {
            lang = language;
            SetLanguage();
        }

        /// <summary>
        /// Loads the resources and font scheme into rm and font, which frmNameListFont reads, then
        /// picks sizes. dataGridFontSize is 11 in both branches, so only buttonHeight, which
        /// frmNameListFont uses as the action buttons' font size, depends on the language.
        /// </summary>
        private void SetLanguage()
        {
            rm = GlobalState.SetLanguageByIndex(lang);
            font = GlobalState.BuildControlFontScheme();

            // Language indices 0 and 11 get a smaller button font.
            if ((lang == 0) || (lang == 11))
            {
                buttonHeight = 11;
                dataGridFontSize = 11;
            }
            else
            {
                buttonHeight = 15;
                dataGridFontSize = 11;
            }
            frmNameListFont();
            frmNameListColor();
        }

        /// <summary>
        /// Running SrNo counter for FillDataGrid. It is reset to 0 on each fill, so the SrNo values
        /// in myDT2 run from 1 to n in name order.
        /// </summary>
        private int allNameSrNo;
        /// <summary>
        /// Maps a group's SubDirNo to its parent DirNo, only for groups found below the starting
        /// group by FillDataOnDirNo. The starting group itself has no entry, which is where the
        /// parent buttons switch over to the path trails.
        /// </summary>
        private Hashtable dirNumber;
        /// <summary>
        /// Maps a group id to its name without the leading backslash, for the starting group and
        /// every group below it. Every parent stored in dirNumber therefore also has a name here.
        /// </summary>
        private Hashtable dirNumberNameList;
        /// <summary>
        /// Ids of the starting group and of each group found under it, in walk order; btnShow sorts
        /// it after a load.
        /// </summary>
        private ArrayList dirNumberList;
        
        /// <summary>
        /// Name trail: comma-separated, beginning with the file name and then one group name per
        /// level without backslashes, such as MyFile,Kids. Its entries line up by index with those
        /// of TempDirName.
        /// </summary>
        private string freqName;
        /// <summary>
        /// Combo items while at the root level: one entry per .db file, prefixed with two
        /// backslashes and sorted.
        /// </summary>
        private ArrayList dbFileList;
        /// <summary>
        /// Id trail: comma-separated group ids, beginning with 0 for the file root, such as 0,7.
        /// The parent buttons and btnOK_Click search it as a list of separate ids.
        /// </summary>
        private string TempDirName;

        // Path of the active group
        private string PathForStar;

        /// <summary>
        /// Id of the current group, where 0 is the file root. The combo child lists, the Show walk
        /// and the SubDirNo lookup for a picked child all query on it.
        /// </summary>
        private int DirectFileNo;
        /// <summary>
        /// Child group names of the current group, each keeping its leading backslash, used as
        /// combo items below the root.
        /// </summary>
        private ArrayList freqNumbList;

        /// <summary>
        /// True while the combo lists database files. In that state the combo handler opens the
        /// picked file; otherwise it steps into the picked child group.
        /// </summary>
        private bool RootDir;

        /// <summary>
        /// Current database file name without folder or extension; every query passes Data\ plus
        /// this name to DBModule.
        /// </summary>
        private string filName;
        /// <summary>
        /// Last shown path segment with its leading backslash, such as \Kids; FillDataGrid drops
        /// the first character to name the starting group.
        /// </summary>
        private string DirTextHold;
        /// <summary>
        /// Records gathered by the subtree walk, in walk order, without a SrNo column.
        /// </summary>
        private DataTable dataTable;
        /// <summary>
        /// Shown records sorted by name, with SrNo added at position 0, so Name is at ItemArray[1],
        /// DirNo at ItemArray[7] and DirName at ItemArray[8]. Later handlers find rows here by
        /// SrNo.
        /// </summary>
        private DataTable myDT2;

        /// <summary>
        /// Set by navigation so btnShow reloads from the file. It is cleared after a load, and
        /// while it is clear btnShow only re-sorts the bound view.
        /// </summary>
        private bool DataFlg;
        /// <summary>
        /// Raised around each ItemsSource swap of the combo, so combDetail_SelectedIndexChanged
        /// ignores the selection change that the swap causes.
        /// </summary>
        private bool FillCombo;
        /// <summary>
        /// Set by FillSubDirsFromFile and FileRead once the combo shows the current group's
        /// children. While it is false, navigation and Show refill that list first.
        /// </summary>
        private bool StartProgramApp;

        /// <summary>
        /// Stack of group ids visited by ParentUp, with a trailing comma. Every navigation and
        /// reload clears it.
        /// </summary>
        private string SearchString;

        /// <summary>
        /// Read by LoadForm: when this is true and a group is active, LoadForm leaves the combo and
        /// path state as they are.
        /// </summary>
        public bool callQuickEntry;

        private byte lang;
        private int buttonHeight;
        private int dataGridFontSize;
        private ThemePalette font; 
        private ResourceManager rm;

        /// <summary>
        /// Group id currently named in SelectedNameTextBox. Row selection sets it, and the parent
        /// buttons move it.
        /// </summary>
        private int selectedDirNo;

        public bool dataSelected;

        /// <summary>
        /// Snapshot of myDT2 taken when edit mode starts. It holds the original names and group ids
        /// that the update statements match on.
        /// </summary>
        private DataTable myDT2Clone;

        // Data Entred by Edit button
        private bool drgEdit;

        /// <summary>
        /// Last grid cell picked outside edit mode. OK and Save make it the current cell again
        /// before reading the row, and the selection handler falls back to it when the current cell
        /// is invalid.
        /// </summary>
        private DataGridCellInfo oldcell;

        /// <summary>
        /// Raised while a handler rebuilds the grid through btnShow_Click, so
        /// dataGrid1_SelectionChanged returns at once.
        /// </summary>
        private bool DrgDgtDataAccess;

        /// <summary>
        /// SrNo of the chosen row, set by selection, OK and Save; Delete removes the record it
        /// names.
        /// </summary>
        private int selectindex;
        /// <summary>
        /// Being static, it is shared by every instance of this control and holds the last chosen
        /// row view.
        /// </summary>
        static private DataRowView selectedRow;

        /// <summary>
        /// Accumulator for FileMonthParRdet; it must be empty before each top-level call.
        /// </summary>
        private string ParentReset;

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, so O'Neil
        /// becomes O''Neil. A null value gives an empty string. The characters '%' and '_' are left
        /// as they are.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Creates all working collections and both tables, then either lists the database files or
        /// restores the group path stored in GlobalFunction.ActiveSet. It ends by clearing the grid
        /// and reapplying colours and fonts.
        /// </summary>
        public void LoadForm()
        {
            try
            {
                dbFileList = new ArrayList();
                freqNumbList = new ArrayList();
                dirNumber = new Hashtable();
                dirNumberNameList = new Hashtable();
                dirNumberList = new ArrayList();
                dataTable = new DataTable();
                // Sixteen columns, where DirNo and Sex are the only integer ones. EntryDate holds
                // year-first text, so sorting the text orders it by time.
                dataTable.Columns.AddRange(new DataColumn[]{new DataColumn("Name",typeof(string)),                                                              
                                                           new DataColumn ("DOB",typeof(string)),
                                                           new DataColumn ("TOB",typeof(string)),
                                                           new DataColumn ("Place",typeof(string)),                                                           
                                                           new DataColumn("Country",typeof(string)),                                                                
                                                           new DataColumn ("EntryDate",typeof(string)),
                                                           new DataColumn ("DirNo",typeof(int)),
                                                           new DataColumn ("DirName",typeof(string)),
                                                           new DataColumn ("Buffer",typeof(string)),
                                                           new DataColumn("EntryTime",typeof(string)),
                                                           new DataColumn("Sex",typeof(int)),                                                              
                                                           new DataColumn("State",typeof(string)),                                                           
                                                           new DataColumn ("Lat",typeof(string)),
                                                           new DataColumn ("Long",typeof(string)),
                                                           new DataColumn("Zone",typeof(string)),
                                                           new DataColumn ("TCor",typeof(string))});

                // Because SrNo comes first, every later column sits one position further than in
                // dataTable. btnOK_Click, CheckForExistingName and the selection handler read
                // DirNo and DirName at those shifted positions.
                myDT2 = new DataTable();
                myDT2.Columns.AddRange(new DataColumn[]{new DataColumn("SrNo",typeof(int)),
                                                        new DataColumn("Name",typeof(string)),
                                                        new DataColumn ("DOB",typeof(string)),
                                                        new DataColumn ("TOB",typeof(string)),
                                                        new DataColumn ("Place",typeof(string)),
                                                        new DataColumn("Country",typeof(string)),                                                                
                                                        new DataColumn ("EntryDate",typeof(string)),
                                                        new DataColumn ("DirNo",typeof(int)),
                                                        new DataColumn ("DirName",typeof(string)),
                                                        new DataColumn ("Buffer",typeof(string)),
                                                        new DataColumn("EntryTime",typeof(string)),
                                                        new DataColumn("Sex",typeof(int)),                                                              
                                                        new DataColumn("State",typeof(string)),
                                                        new DataColumn ("Lat",typeof(string)),
                                                        new DataColumn ("Long",typeof(string)),
                                                        new DataColumn("Zone",typeof(string)),
                                                        new DataColumn ("TCor",typeof(string))});

                // Returning from a quick entry with an active group keeps the current combo
                // contents; otherwise the list of database files is rebuilt.
                if (!callQuickEntry || GlobalFunction.ActiveSet.GroupName == "")
                    File_Read();

                if (!callQuickEntry && GlobalFunction.ActiveSet.GroupName != "")
                {
                    // Restores the id trail that btnOK_Click saved, such as 0,3,9.
                    TempDirName = GlobalFunction.ActiveSet.GroupPathArray;
                    PathForStar = GlobalFunction.ActiveSet.GroupName.Substring(1);

                    // The stored GroupId is the chosen record's own group, and it becomes the
                    // current group.
                    DirectFileNo = GlobalFunction.ActiveSet.GroupId;
                    
                    // GroupName is stored with two leading characters before the file name, so
                    // both Substring(1) calls strip them. The first comma-separated part is the
                    // file name.
                    freqName = PathForStar.Substring(1).Replace('\\', ',');

                    // Example: GroupName \\MyFile\Kids gives freqName MyFile,Kids, filName MyFile,
                    // and \Kids in the path box.
                    string[] Temp = freqName.Split(new char[] { ',' });
                    filName = Temp[0];

                    // for path
                    PathTextBox.Text = "\\" + Temp[Temp.Length - 1];
                    DirTextHold = PathTextBox.Text;

                    // RootDir stays true from File_Read and the combo is emptied. Because
                    // StartProgramApp is false, the next Show calls FileRead, which lists the
                    // group's children and clears RootDir.
                    StartProgramApp = false;
                    FillCombo = true;
                    FileComboBox.ItemsSource = null;
                    FillCombo = false;
                    DataFlg = true;

                    callQuickEntry = false;
                }
                // Whichever branch ran, the grid stays empty until Show is pressed.
                RecordsGrid.ItemsSource = null;
                SelectedNameTextBox.Text = "";
                frmNameListColor();
                frmNameListFont();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FrmNameList_Load()");
            }
        }

        /// <summary>
        /// Paints the control from GlobalState.FontScheme: ThemeColor14 and 15 for the action
        /// buttons, 02 and 03 for the file combo and path box, and 09 and 10 for the search area
        /// and grid.
        /// </summary>
        private void frmNameListColor()
        {
            try
            {
                this.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

                // Button 
                OkButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                OptionButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                DeleteButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                EditButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                GroupButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                CancelButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                
                DeleteButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                OkButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                OptionButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                EditButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                GroupButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                CancelButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

                // DataFile
                FileComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                PathTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                PathTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
                FileComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);

                // for search
                SelectedNameTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                RecordsGrid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                ParentUpButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                ParentDownButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                ParentUpButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                ParentDownButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                SelectedNameTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                RecordsGrid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);

                // Because this comes after the ThemeColor09 assignment, the grid ends up with the
                // control's own ThemeColor01 background.
                RecordsGrid.Background = this.Background;
                RecordsGrid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " frmNameListColor()");
            }
        }

        /// <summary>
        /// Sets the four action-button captions from resource strings, each taken from one segment
        /// of the expanded template. Data controls get TextFamily25 at dataGridFontSize and action
        /// buttons get TextFamily24 at buttonHeight. The Edit and Group captions are not set here.
        /// Any failure, such as rm not loaded yet, goes to the catch and skips the remaining
        /// assignments.
        /// </summary>
        private void frmNameListFont()
        {
            try
            {
                CancelButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Cancel"), ref rm)[0];
                OptionButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("GlobalOptionStr"), ref rm)[2];
                OkButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("OK"), ref rm)[0];
                DeleteButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Delete"), ref rm)[0];

                SelectedNameTextBox.FontFamily = font.TextFamily25; //TableData Font Family
                PathTextBox.FontFamily = font.TextFamily25; //TableData Font Family
                RecordsGrid.FontFamily = font.TextFamily25; //TableData Font Family
                FileComboBox.FontFamily = font.TextFamily25; //TableData Font Family
                EditButton.FontFamily = font.TextFamily25; //TableData Font Family
                GroupButton.FontFamily = font.TextFamily25; //TableData Font Family

                
                SelectedNameTextBox.FontSize = dataGridFontSize;
                PathTextBox.FontSize = dataGridFontSize;
                RecordsGrid.FontSize = dataGridFontSize;
                FileComboBox.FontSize = dataGridFontSize;
                EditButton.FontSize = dataGridFontSize;
                GroupButton.FontSize = dataGridFontSize;

                OkButton.FontFamily = font.TextFamily24; //ok Btn
                OptionButton.FontFamily = font.TextFamily24; // Button
                DeleteButton.FontFamily = font.TextFamily24;
                CancelButton.FontFamily = font.TextFamily24;

                OkButton.FontSize = buttonHeight;
                OptionButton.FontSize = buttonHeight;
                DeleteButton.FontSize = buttonHeight;
                CancelButton.FontSize = buttonHeight;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " frmNameListFont()");
            }
        }

        /// <summary>
        /// Lists every .db file in the Data folder under GlobalFunction.SetDBPath as the combo's
        /// items, and resets the navigation state to the root level.
        /// </summary>
        private void File_Read()
        {
            string TempPath;
            string[] TempArray;
            try
            {
                string str = GlobalFunction.SetDBPath;

                CalculationHelpers.Label = str;
                // The base path passes through CalculationHelpers.Label before the Data folder is
                // appended.
                TempPath = CalculationHelpers.Label + "//Data";
                
                TempArray = Directory.GetFiles(TempPath, "*.db");

                dbFileList.Clear();

                for (int X = 0; X < TempArray.Length; X++)
                {
                    // Example: a path ending in \Data\MyFile.db splits to MyFile.db, then MyFile,
                    // and is stored as \\MyFile. A name such as My.File.db keeps only My.
                    string[] Temp = TempArray[X].Split(new char[] { '\\' });
                    // Keeps only the file name without its extension and adds a "\\" prefix. The
                    // combo handler strips every backslash again to get the bare file name.
                    dbFileList.Add("\\\\" + Temp[Temp.Length - 1].Split(new char[] { '.' })[0]);
                }
                dbFileList.Sort(); 

                FillCombo = true;
                FileComboBox.ItemsSource = null;
                FileComboBox.ItemsSource = (IEnumerable)dbFileList;
                FillCombo = false;
                // Root state: RootDir is true and the path box shows All, which btnShow treats as
                // nothing to load. Both trails are reset, and DirectFileNo is left as it was.
                RootDir = true;
                PathTextBox.Text = "All";
                PathForStar = "";
                TempDirName = "0";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FillRootFiles()");
            }
        }

        // TO Close
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes the panel by removing this control from the contentGrid of the BirthDetails
            // ancestor found by ArrayHelpers.FindAncestor; nothing is written back.
            BirthDetails b = ArrayHelpers.FindAncestor<BirthDetails>(this);
            b.contentGrid.Children.Remove(this);
        }
        
        /// <summary>
        /// Handles a combo pick. At the root it opens a file; below it, it steps into the picked
        /// child group and extends the trails.
        /// </summary>
        private void combDetail_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set while ItemsSource is being swapped, so the reset selection doesn't count as a
            // user pick.
            if (FillCombo) return;
            
            try
            {
                // Any navigation drops the loaded grid and the parent-walk stack. DataFlg, set
                // below, then makes the next Show reload.
                RecordsGrid.ItemsSource = null;

                SelectedNameTextBox.Text = "";

                ParentUpButton.IsEnabled = true;
                ParentDownButton.IsEnabled = false;
                
                SearchString = "";
                // At the root, the combo lists files: picking one opens that file at group 0.
                // Otherwise the combo lists child groups of the current group.
                if (RootDir)
                {
                    // Example: item \\MyFile becomes MyFile, the path trail \MyFile and the name
                    // trail MyFile, while TempDirName keeps the 0 set by File_Read.
                    filName = FileComboBox.SelectedItem.ToString().Replace("\\", "").Trim();
                    // Queries the picked file with DirectFileNo as it stands at this point, fills
                    // the combo with those child groups and switches RootDir off, so the next pick
                    // steps into a group.
                    FillSubDirsFromFile(filName);
                    
                    PathForStar = "\\" + filName;
                    PathTextBox.Text = PathForStar;
                    DirTextHold = PathForStar;
                    freqName = PathForStar.Substring(1);
                    DirectFileNo = 0;
                    DataFlg = true;
                }
                else
                {
                    // When StartProgramApp is false, the combo does not yet show this group's
                    // children (for example after LoadForm restored a group), so they are loaded
                    // first.
                    if (StartProgramApp == false)
                        FillSubDirsFromFile(filName);

                    // Example: with trails \MyFile, 0 and MyFile, picking \Kids whose SubDirNo is
                    // 7 gives \MyFile\Kids, 0,7 and MyFile,Kids, and the path box shows \Kids.
                    DirTextHold = FileComboBox.SelectedItem.ToString();
                    if (DirTextHold.StartsWith(@"\"))
                    {
                        // Looks up the numeric id of the picked child group under the current
                        // group, so it can become the new current group. The name comes straight
                        // from the combo item, so it keeps its leading backslash, as stored.
                        string ss = "Select SubDirNo from LeoPalmData where DirNo=" + DirectFileNo + " and SubDirName like '" + SqlText(DirTextHold) + "'";
                        // Throws if no row matches; the catch then reports it and leaves the path
                        // state unchanged.
                        DirectFileNo = System.Convert.ToInt32(DBModule.GetExecuteScalar(ss, @"Data\" + filName, false));
                        // Fills the combo with the new group's children; FillCombo keeps that swap
                        // from re-entering this handler.
                        FileMonthRead();

                        // PathForStar, TempDirName and freqName are three parallel trails
                        // (backslash names, comma ids, comma names) that must always grow and
                        // shrink together. For example, "\Family\Kids", "0,3,7" and "Family,Kids"
                        // after two steps down.
                        PathForStar = PathForStar + DirTextHold;
                        TempDirName = TempDirName + "," + DirectFileNo.ToString();
                        PathTextBox.Text = DirTextHold;
                        freqName = freqName + "," + DirTextHold.Substring(1);
                    }
                    DataFlg = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " combDetail_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Lists the child groups of DirectFileNo in the given file as combo items and marks the
        /// combo as showing children, with StartProgramApp true and RootDir false. A group with no
        /// child groups leaves the combo empty.
        /// </summary>
        public void FillSubDirsFromFile(string sCat)
        {
            try
            {
                StartProgramApp = true;
                freqNumbList.Clear();

                string ss = "Select SubDirName from LeoPalmData where DirNo=" + DirectFileNo + " order by SubDirName";
                DataTable dt1 = DBModule.GetDataTable(ss, @"Data\" + sCat, false);
                for (int X = 0; X < dt1.Rows.Count; X++)
                {
                    // Rows whose SubDirName starts with a backslash are groups; all other rows are
                    // chart records.
                    if ((dt1.Rows[X]["SubDirName"].ToString().StartsWith(@"\")))
                        freqNumbList.Add(dt1.Rows[X]["SubDirName"]);
                }
                freqNumbList.Sort(); 

                FillCombo = true;

                FileComboBox.ItemsSource = null;
                FileComboBox.ItemsSource = (IEnumerable)freqNumbList;
                FillCombo = false;
                RootDir = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FileRead()");
            }
        }

        /// <summary>
        /// Runs the same query as FillSubDirsFromFile, but against filName, and it leaves
        /// StartProgramApp and RootDir untouched. Callers use it after changing DirectFileNo inside
        /// an open file.
        /// </summary>
        private void FileMonthRead()
        {
            try
            {
                freqNumbList.Clear();

                string ss = "Select SubDirName from LeoPalmData where DirNo=" + DirectFileNo + " order by SubDirName";
                DataTable dt1 = DBModule.GetDataTable(ss, @"Data\" + filName, false);

                for (int X = 0; X < dt1.Rows.Count; X++)
                {
                    if ((dt1.Rows[X]["SubDirName"].ToString().StartsWith(@"\")))
                        freqNumbList.Add(dt1.Rows[X]["SubDirName"]);
                }
                freqNumbList.Sort(); 

                FillCombo = true;

                FileComboBox.ItemsSource = null;

                FileComboBox.ItemsSource = (IEnumerable)freqNumbList;
                FillCombo = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FileReadOnDir()");
            }
        }

        /// <summary>
        /// Steps the shown group one level back down the path that ParentUp climbed, by popping the
        /// id stack.
        /// </summary>
        private void btnParentDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Removes the trailing comma, then takes the last pushed id as the one to show.
                SearchString = SearchString.Substring(0, SearchString.Length - 1);
                string[] TempSrh = SearchString.Split(new char[] { ',' });
                selectedDirNo = Convert.ToInt32(TempSrh[TempSrh.Length - 1]);

                if (dirNumberNameList.ContainsKey(selectedDirNo))
                {
                    SelectedNameTextBox.Text = dirNumberNameList[selectedDirNo].ToString();
                }
                else
                {
                    // The popped id is not a loaded group, so it is looked up on the id trail and
                    // the name at the same index of the name trail is shown. When a later trail
                    // entry exists, selectedDirNo moves on to it. If the id is not on the trail, x
                    // stays 0 and the file name is shown.
                    string[] TempDirNo = TempDirName.Split(new char[] { ',' });
                    string[] TempDIr = freqName.Split(new char[] { ',' });

                    int x = 0;
                    for (int i = 0; i < TempDirNo.Length; i++)
                    {
                        if (Convert.ToInt32(TempDirNo[i]) == selectedDirNo)
                        {
                            if (i < TempDirNo.Length - 1)
                            {
                                selectedDirNo = Convert.ToInt32(TempDirNo[i + 1]);
                                x = i;
                            }
                            break;
                        }
                    }
                    SelectedNameTextBox.Text = TempDIr[x];
                }

                if (TempSrh.Length == 1)
                {
                    SearchString = "";
                    ParentDownButton.IsEnabled = false;
                }
                else
                {
                    SearchString = "";
                    for (int i = 0; i < TempSrh.Length - 1; i++)
                    {
                        SearchString = SearchString + TempSrh[i] + ",";
                    }
                }
                ParentUpButton.IsEnabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnParentDown_Click()");
            }
        }

        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RecordsGrid.ItemsSource = null;
                SelectedNameTextBox.Text = "";
                ParentUpButton.IsEnabled = true;
                ParentDownButton.IsEnabled = false;

                SearchString = "";

                // Group id 0 is the file's root. Going up from there returns to the list of
                // database files.
                if (DirectFileNo > 0)
                {
                    // Reloads the child list first when the combo holds something else, as it does
                    // right after LoadForm restores a group.
                    if (StartProgramApp == false)
                        FillSubDirsFromFile(filName);
                    
                    // Drops the last segment of all three trails at once, so they stay in step.
                    // For example, "0,3,7" becomes "0,3" and the current group becomes 3.
                    PathForStar = PathForStar.Substring(0, PathForStar.LastIndexOf(@"\"));
                    TempDirName = TempDirName.Substring(0, TempDirName.LastIndexOf(","));
                    freqName = freqName.Substring(0, freqName.LastIndexOf(","));

                    string[] Temp = TempDirName.Split(new char[] { ',' });
                    DirectFileNo = Convert.ToInt32(Temp[Temp.Length - 1]);
                    FileMonthRead();

                    DataFlg = true;
                    // Example: \MyFile\Kids\Twins becomes \MyFile\Kids and the box shows \Kids.
                    // Going up again gives \MyFile, trail 0 and DirectFileNo 0, and the box shows
                    // \MyFile.
                    PathTextBox.Text = PathForStar.Substring(PathForStar.LastIndexOf(@"\"));
                    DirTextHold = PathTextBox.Text;
                }
                else
                {
                    // At the file root this returns to the file list; filName keeps the last file
                    // until another one is picked.
                    File_Read();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnUp_Click()");
            }
        }

        /// <summary>
        /// With DataFlg set, it reloads the whole subtree and binds it; otherwise it only re-sorts
        /// the bound view by name. The path box text All marks the file list, where there is
        /// nothing to show.
        /// </summary>
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PathTextBox.Text != "All")
                {
                    if (DataFlg == true)
                    {
                        // Fills the combo with the current group's children if that has not
                        // happened since the last restore.
                        if (!StartProgramApp)
                            FileRead(filName);

                        FillDataGrid();

                        // SetGridData returns the row count of myDT2, or 0 when the walk found no
                        // records, in which case the view is not sorted.
                        int xx = SetGridData();
                        DataFlg = false;
                        ParentUpButton.IsEnabled = true;
                        ParentDownButton.IsEnabled = false;
                        SearchString = "";

                        if (xx == 0)
                            return;
                    }
                   
                    // ItemsSource is the DefaultView that SetGridData binds, so this cast holds
                    // once a load has bound the grid.
                    DataView dvdatagrid = (DataView)RecordsGrid.ItemsSource;
                    dvdatagrid.Sort = "Name Asc";

                    dirNumberList.Sort();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnShow_Click()");
            }
        }

        /// <summary>
        /// Rebuilds dataTable from the current group's subtree, then copies the result in name
        /// order into myDT2 with fresh SrNo numbers.
        /// </summary>
        private void FillDataGrid()
        {
            try
            {
                dataTable.Clear();
                dirNumberNameList.Clear();
                dirNumber.Clear();
                dirNumberList.Clear();

                allNameSrNo = 0;
                // Example: current group \Kids with id 7 seeds the name map with 7 mapped to Kids,
                // and the id list with 7, before the walk starts.
                string sCat = DirTextHold.Substring(1);

                dirNumberNameList.Add(DirectFileNo, sCat);
                dirNumberList.Add(DirectFileNo);

                FillDataOnDirNo(DirectFileNo, sCat);

                // Filters on DirNo >= the starting group, and sorts by name so SrNo numbers follow
                // alphabetical order. SrNo is the key that later grid events use to find the full
                // row in myDT2.
                DataRow[] a = dataTable.Select("DirNo>=" + DirectFileNo, "Name Asc");

                myDT2.Clear();

                // Example: rows named Bea, Al and Cy get SrNo 1 for Al, 2 for Bea and 3 for Cy.
                for (int i = 0; i < a.Length; i++)
                {
                    allNameSrNo = allNameSrNo + 1;
                    DataRow MyRow2 = myDT2.NewRow();
                    MyRow2["SrNo"] = allNameSrNo;
                    // Copies by position, so the column order of dataTable and myDT2 (offset by
                    // SrNo) must stay the same.
                    MyRow2["Name"] = a[i].ItemArray[0];
                    MyRow2["DOB"] = a[i].ItemArray[1];
                    MyRow2["TOB"] = a[i].ItemArray[2];
                    MyRow2["Place"] = a[i].ItemArray[3];
                    MyRow2["Country"] = a[i].ItemArray[4];
                    MyRow2["EntryDate"] = a[i].ItemArray[5];
                    MyRow2["DirNo"] = a[i].ItemArray[6];
                    MyRow2["DirName"] = a[i].ItemArray[7];
                    MyRow2["Buffer"] = a[i].ItemArray[8];
                    MyRow2["EntryTime"] = a[i].ItemArray[9];
                    MyRow2["Sex"] = a[i].ItemArray[10];
                    MyRow2["State"] = a[i].ItemArray[11];
                    MyRow2["Lat"] = a[i].ItemArray[12];
                    MyRow2["Long"] = a[i].ItemArray[13];
                    MyRow2["Zone"] = a[i].ItemArray[14];
                    MyRow2["TCor"] = a[i].ItemArray[15];
                    myDT2.Rows.Add(MyRow2);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FillDataGrid()");
            }
        }

        /// <summary>
        /// Walks the group tree depth-first from DirectFileType. It records each group's parent in
        /// dirNumber and its name in dirNumberNameList, and adds each record to dataTable. A
        /// duplicate SubDirNo makes Hashtable.Add throw, and that ends the walk for this level.
        /// </summary>
        private void FillDataOnDirNo(int DirectFileType, string sCat)
        {
            string mySqlQry = "";
            DataTable myDT;
            try
            {
                mySqlQry = "Select DirNo ,SubDirName,SubDirNo ,SubDirDetail ,ModifyDate,buffer from LeoPalmData where DirNo="
                            + DirectFileType;

                // Reads from filName; the sCat parameter is only the group name written into each
                // record's DirName.
                myDT = DBModule.GetDataTable(mySqlQry, @"Data\" + filName, false);
                
                for (int i = 0; i < myDT.Rows.Count; i++)
                {
                    string FirstName, Details, TempText;
                    if ((myDT.Rows[i]["SubDirName"].ToString().StartsWith(@"\")))
                    {
                        FirstName = myDT.Rows[i]["SubDirName"].ToString();
                        int subDirNo = Convert.ToInt32(myDT.Rows[i]["SubDirNo"]);
                        dirNumber.Add(subDirNo, DirectFileType);
                        dirNumberList.Add(subDirNo);
                        Details = FirstName.Substring(1);
                        dirNumberNameList.Add(subDirNo, Details);
                        
                        // Recurses before the rest of this level, so a child group's records land
                        // in dataTable ahead of the later rows of its parent.
                        FillDataOnDirNo(subDirNo, Details);
                    }
                    else 
                    {
                        FirstName = myDT.Rows[i]["SubDirName"].ToString();
                        Details = myDT.Rows[i]["SubDirDetail"].ToString();

                        // SubDirDetail is a comma list: 0 sex, 1 date d/m/y (with a leading "-"
                        // for negative years), 2 time, 3 country, 4 state, 5 place, 6 lat, 7 long,
                        // 8 zone, 9 correction.
                        string[] FreqInfo1 = (Details).Split(new char[] { ',' });

                        string[] FreqInfo2 = FreqInfo1[1].Split(new char[] { '/' });

                        bool fl = false;
                        // A negative year is shown as "yyyy-MM-dd" instead of "yyyy/MM/dd".
                        // btnSave and the edit handler read that separator back to tell the two
                        // apart. For example, "5/3/-100" is shown as "0100-03-05".
                        if (FreqInfo2[2].StartsWith("-"))
                        {
                            FreqInfo2[2] = FreqInfo2[2].Substring(1);
                            fl = true;
                        }
                        // Example: 5/3/1990 gives 1990/03/05, and 5/3/90 gives 0090/03/05, since
                        // the parts are padded to four and two digits.
                        if (fl)
                            TempText = string.Format("{0:D4}-{1:D2}-{2:D2}", Convert.ToInt32(FreqInfo2[2]), Convert.ToInt32(FreqInfo2[1]), Convert.ToInt32(FreqInfo2[0]));
                        else
                            TempText = string.Format("{0:D4}/{1:D2}/{2:D2}", Convert.ToInt32(FreqInfo2[2]), Convert.ToInt32(FreqInfo2[1]), Convert.ToInt32(FreqInfo2[0]));
                        
                        string[] str = (myDT.Rows[i]["ModifyDate"]).ToString().Split(new char[] { ' ' });
                        // ModifyDate is read as day/month/year with either '-' or '/'. A date
                        // without a time part is given 12:00:00.
                        string[] tempModify = (str[0].ToString().Replace('-', '/')).Split(new char[] { '/' });
                        string[] tempTimeModify = new string[3];
                        if (str.Length < 2)
                            tempTimeModify = "12:00:00".Split(new char[] { ':' });
                        else
                            tempTimeModify = str[1].Split(new char[] { ':' });
                        // Example: ModifyDate 05-03-2020 14:30:00 gives 5 March 2020 at 14:30:00,
                        // and 05/03/2020 alone gets noon. Parts out of range make the DateTime
                        // constructor throw, which ends this level through the catch.
                        DateTime ModiDate = new DateTime(Convert.ToInt32(tempModify[2]), Convert.ToInt32(tempModify[1]), Convert.ToInt32(tempModify[0]), Convert.ToInt32(tempTimeModify[0]), Convert.ToInt32(tempTimeModify[1]), Convert.ToInt32(tempTimeModify[2]));

                        DataRow MyRow2 = dataTable.NewRow();
                        MyRow2["DirNo"] = DirectFileType;
                        MyRow2["DirName"] = sCat;
                        MyRow2["Name"] = FirstName;
                        MyRow2["DOB"] = TempText;
                        MyRow2["TOB"] = FreqInfo1[2];
                        MyRow2["Place"] = FreqInfo1[5];
                        MyRow2["Country"] = FreqInfo1[3];
                        MyRow2["Buffer"] = myDT.Rows[i]["Buffer"];
                        // In a .NET custom format the '/' stands for the current culture's date
                        // separator, so the stored text follows it; HH keeps the time in 24-hour
                        // form.
                        MyRow2["EntryDate"] = ModiDate.ToString("yyyy/MM/dd HH:mm:ss");

                        if (str.Length < 2)
                            MyRow2["EntryTime"] = "12:00:00";
                        else
                            MyRow2["EntryTime"] = str[1];

                        // Field positions follow the SubDirDetail order described above. A detail
                        // with fewer than ten fields throws when the missing field is read and
                        // ends this level through the catch.
                        MyRow2["Sex"] = FreqInfo1[0];
                        MyRow2["State"] = FreqInfo1[4];
                        MyRow2["Lat"] = FreqInfo1[6];
                        MyRow2["Long"] = FreqInfo1[7];
                        MyRow2["Zone"] = FreqInfo1[8];
                        MyRow2["TCor"] = FreqInfo1[9];
                        dataTable.Rows.Add(MyRow2);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FillDataOnDirNo()");
            }
        }

        /// <summary>
        /// Binds a seven-column view of myDT2 and returns myDT2's row count. When dataTable is
        /// empty, it shows a message, leaves the grid as it was and returns 0.
        /// </summary>
        private int SetGridData()
        {
            int temp = 0;
            try
            {
                if (dataTable.Rows.Count > 0)
                {
                    RecordsGrid.ItemsSource = null;

                    DataView dataView2 = new DataView(myDT2);
                    DataTable Name = new DataTable();

                    // The grid view is a distinct projection, so its Rows[i] line up with
                    // myDT2.Rows[i] only while every row stays distinct. The edit loop relies on
                    // that index match.
                    Name = dataView2.ToTable(true, "SrNo", "Name", "DOB", "TOB", "Place", "Country", "EntryDate");

                    // The grid's column positions follow this projection (0 SrNo, 1 Name, 2 DOB, 3
                    // TOB), and the save and edit handlers read those positions.
                    RecordsGrid.ItemsSource = (IEnumerable)Name.DefaultView;

                    temp = myDT2.Rows.Count;
                }
                else
                {
                    MessageBox.Show("There is no data in this category !");
                    temp = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " SetGridData()");
            }
            return temp;
        }

        /// <summary>
        /// Returns true when another row of the same group in myDT2 already has myString as its
        /// name. Example: SrNo 4 in group 7 renamed to Ann matches if any other row of group 7 is
        /// named Ann. myDT2 keeps the names as loaded, so the comparison is with unedited names. An
        /// unknown SrNo or an error gives false.
        /// </summary>
        private bool CheckForExistingName(int index, string myString)
        {
            DataRow[] drw = null;
            int dirno = 0;
            bool flg = false;
            try
            {
                drw = myDT2.Select("SrNo=" + index);
                if (drw.Length > 0)
                {
                    // ItemArray[7] is DirNo, since myDT2 has SrNo at position 0. A name is a
                    // duplicate only of another row within the same group.
                    dirno = Convert.ToInt32(drw[0].ItemArray[7]);
                    drw = myDT2.Select("DirNo=" + dirno + " and SrNo<>" + index + " and Name='" + SqlText(myString) + "'");

                    if (drw.Length > 0) flg = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " CheckForExistingName()");
            }
            return flg;
        }

        /// <summary>
        /// Does the same as FillSubDirsFromFile: it lists the child groups of DirectFileNo in the
        /// given file and sets StartProgramApp and RootDir. The save, edit and delete handlers call
        /// it before reloading the grid.
        /// </summary>
        private void FileRead(string sCat)
        {
            try
            {
                StartProgramApp = true;
                freqNumbList.Clear();

                string ss = "Select SubDirName from LeoPalmData where DirNo=" + DirectFileNo + " order by SubDirName";
                DataTable dt1 = DBModule.GetDataTable(ss, @"Data\" + sCat, false);
                for (int X = 0; X < dt1.Rows.Count; X++)
                {
                    if ((dt1.Rows[X]["SubDirName"].ToString().StartsWith(@"\")))
                        freqNumbList.Add(dt1.Rows[X]["SubDirName"]);
                }
                freqNumbList.Sort(); 

                FillCombo = true;

                FileComboBox.ItemsSource = null;
                FileComboBox.ItemsSource = (IEnumerable)freqNumbList;
                FillCombo = false;
                RootDir = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FileRead()");
            }
        }

        /// <summary>
        /// Copies the chosen record's name, group and path trails into GlobalFunction.ActiveSet,
        /// notifies the host and closes the panel.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Looked up before the try, so the panel can still be removed when reading the
            // selection fails.
            BirthDetails g = ArrayHelpers.FindAncestor<BirthDetails>(this);
            
            try
            {
                if (RecordsGrid.ItemsSource != null)
                {
                    dataSelected = true;

                    // Puts back the cell saved by the last selection, so the row read is the one
                    // last picked outside edit mode.
                    RecordsGrid.CurrentCell = oldcell;
                    DataGridCellInfo dataGridview = RecordsGrid.CurrentCell;
                    DataRowView drv = (DataRowView)dataGridview.Item;
                    selectedRow = drv;

                    // Column 0 of the projection is SrNo, the key into myDT2.
                    selectindex = Convert.ToInt32(selectedRow.Row[0]);

                    int x = 0;
                    string tempF1 = "";
                    string tempF2 = "";

                    DataRow[] oldrow = myDT2.Select("SrNo=" + selectindex);

                    if (oldrow.Length > 0)
                    {
                        x = Convert.ToInt32(oldrow[0].ItemArray[7]);
                        // If the record's group is not already on the id trail, the trail is
                        // extended by walking dirNumber parents until it meets an id that is on
                        // it. The new segments are prepended on each step.
                        if (!TempDirName.Split(',').Contains(x.ToString()))
                        {
                            tempF1 = @"\" + oldrow[0].ItemArray[8].ToString();
                            tempF2 = "," + x.ToString();
                        }

                        // Example: trail 0,3, and a record in group 9 whose parent is 5 and
                        // grandparent is 3. The walk builds ,5,9 and \Name5\Name9, then meets 3 on
                        // the trail and appends them, giving 0,3,5,9. Contains compares whole ids,
                        // so 3 does not match 13.
                        while (dirNumber.ContainsKey(x))
                        {
                            x = Convert.ToInt32(dirNumber[x]);

                            if (TempDirName.Split(',').Contains(x.ToString()))
                            {
                                PathForStar = PathForStar + tempF1;
                                TempDirName = TempDirName + tempF2;
                                break;
                            }
                            tempF1 = @"\" + dirNumberNameList[x].ToString() + tempF1;
                            tempF2 = "," + x.ToString() + tempF2;
                        }

                        GlobalFunction.ActiveSet.Name = oldrow[0].ItemArray[1].ToString();                    
                        // GroupId is the record's own group, while GroupName and GroupPathArray
                        // receive the trails extended to reach it. freqName is not extended here;
                        // LoadForm rebuilds it from GroupName.
                        GlobalFunction.ActiveSet.GroupId = Convert.ToInt32(oldrow[0].ItemArray[7]);
                        // Stored with a leading backslash; LoadForm strips it back off with
                        // Substring(1).
                        GlobalFunction.ActiveSet.GroupName = @"\" + PathForStar;
                        GlobalFunction.ActiveSet.GroupPathArray = TempDirName;
                    }
                    // Reached only when the grid had a source, after ActiveSet has been updated.
                    g.OnChangeName();
                }
            }
            catch (Exception ex)
            {
               MessageBox.Show(ex.Message + " btnOK_Click()");
            }

            // Runs even after an error, so the panel always closes on OK.
            g.contentGrid.Children.Remove(this);
        }

        /// <summary>
        /// Writes the current row's name, birth date and birth time back to the file, keeping the
        /// other stored SubDirDetail fields, and stamps ModifyDate with the current date and time.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            DataRow[] drw = null;
            DataGridCellInfo dataGridview;

            try
            {
                RecordsGrid.CurrentCell = oldcell;
                dataGridview = RecordsGrid.CurrentCell;

                DataRowView drv = (DataRowView)dataGridview.Item;
                selectedRow = drv;

                selectindex = Convert.ToInt32(selectedRow.Row[0]);          

                drw = myDT2.Select("SrNo=" + selectindex);

                DtType DilDate = new DtType();
                TmType DilTime = new TmType();

                string DateFullExp = "";

                DateTime DateNow = System.DateTime.Now;
                DilDate.Day = DateNow.Day;

                DateTime DateNow1 = System.DateTime.Now;
                DilDate.Month = DateNow1.Month;

                DateTime DateNow2 = System.DateTime.Now;
                DilDate.Year = DateNow2.Year;

                DilTime.Hour = System.DateTime.Now.Hour;
                DilTime.Minute = System.DateTime.Now.Minute;
                DilTime.Second = System.DateTime.Now.Second;

                // The timestamp text comes from DtType.DateToStr and TmType.TimeToStrFull and is
                // written into ModifyDate unchanged.
                DateFullExp = DilDate.DateToStr() + " " + DilTime.TimeToStrFull();

                if (drw.Length > 0)
                {
                    // Finds the stored detail by the row's original group and name from myDT2,
                    // since the grid row may already hold an edited name.
                    string mySqlQry = "Select SubDirDetail from LeoPalmData where DirNo=" + drw[0]["DirNo"] + " and SubDirName like '" + SqlText(drw[0]["Name"]) + "'";
                    string tempName = DBModule.GetExecuteScalar(mySqlQry, @"Data\" + filName, false).ToString();
                    string[] FreqInfo1 = (tempName).Split(new char[] { ',' });

                    string[] FreqInfo2 = null;
                    bool pp = false;
                    // Keeps the stored sign convention: a grid date with '-' separators is split
                    // on '-', rebuilt as d/m/y with a "-" prefix, and written back in stored
                    // order.
                    if (FreqInfo1[1].StartsWith("-"))
                    {
                        FreqInfo2 = selectedRow.Row[2].ToString().Split(new char[] { '-' });
                        pp = true;
                    }
                    else
                        FreqInfo2 = selectedRow.Row[2].ToString().Split(new char[] { '/' });

                    if (pp)
                        FreqInfo1[1] = string.Format("-{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(FreqInfo2[2]), Convert.ToInt32(FreqInfo2[1]), Convert.ToInt32(FreqInfo2[0]));
                    else
                        FreqInfo1[1] = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(FreqInfo2[2]), Convert.ToInt32(FreqInfo2[1]), Convert.ToInt32(FreqInfo2[0]));

                    // Grid column 3 is TOB and replaces detail field 2; sex, place, coordinates,
                    // zone and correction stay as stored.
                    FreqInfo1[2] = selectedRow.Row[3].ToString();
                    tempName = "";
                    for (int X = 0; X < FreqInfo1.Length; X++)
                    {
                        // Rejoining adds a trailing comma, so a stored value that had no trailing
                        // comma gains an empty last field.
                        tempName = tempName + FreqInfo1[X] + ",";
                    }
                    // Rows are matched by DirNo and their old name, with LIKE. Two records with
                    // the same name in one group are both updated, and '%' or '_' in a name act as
                    // wildcards.
                    mySqlQry = "Update LeoPalmData set SubDirName='" + SqlText(selectedRow.Row[1]) + "',SubDirDetail='" + SqlText(tempName) + "',Modifydate='" + DateFullExp + "' where DirNo=" + drw[0]["DirNo"] + " and SubDirName like '" + SqlText(drw[0]["Name"]) + "'";

                    DBModule.GetExecuteNonQuery(mySqlQry, @"Data\" + filName, false);
                }

                // Refreshes the combo's child list and sets StartProgramApp, so the Show call
                // below does not call FileRead again.
                FileRead(filName);

                EditButton.Content = "EditOff";

                RecordsGrid.IsReadOnly = true;
                // Blocks the selection handler while the grid is rebuilt, so it doesn't read rows
                // that are being replaced.
                DrgDgtDataAccess = true;
                btnShow_Click(null, null);
                DrgDgtDataAccess = false;
                drgEdit = false;
                DataFlg = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + " btnSave_Click()");
            }
        }
        
        /// <summary>
        /// Outside edit mode, a selection picks the record and shows its group path. In edit mode,
        /// it checks the edited name against the names in its group.
        /// </summary>
        private void dataGrid1_SelectionChanged(object sender, SelectionChangedEventArgs ex)
        {
            if (DrgDgtDataAccess)
                return;
            try
            {
                DataGridCellInfo TempVar = RecordsGrid.CurrentCell;
                // An invalid current cell is replaced by the last good one before anything is read
                // from it.
                if (!TempVar.IsValid)
                {
                    RecordsGrid.CurrentCell = oldcell;
                }

                // In edit mode, the selection change only checks the edited row's name against the
                // other names of its group in myDT2.
                if (drgEdit)
                {
                    DataGridCellInfo dt2 = RecordsGrid.CurrentCell;
                    if (dt2.Item != null)
                    {
                        int tempindex = Convert.ToInt32(((DataRowView)dt2.Item).Row["SrNo"]);

                        DataGridCellInfo dt1 = RecordsGrid.CurrentCell;
                        // dt1.Item is a DataRowView, so the name is read from its row.
                        if (CheckForExistingName(tempindex, ((DataRowView)dt1.Item).Row["Name"].ToString()))
                        {
                            dt2 = RecordsGrid.CurrentCell;
                            // The warning appears only while one of the first two displayed
                            // columns is current.
                            if (dt2.Column.DisplayIndex <= 1)
                                MessageBox.Show("Name already exist..\r\nRecover old name.");
                        }
                    }
                }
                else
                {
                    SelectedNameTextBox.Text = "";
                    // Outside edit mode, the picked row becomes the chosen one; its view, cell and
                    // SrNo are kept for OK, Save and Delete.
                    selectedRow = (DataRowView)RecordsGrid.CurrentCell.Item;
                    oldcell = RecordsGrid.CurrentCell;

                    selectindex = Convert.ToInt32(selectedRow.Row[0]);

                    DataRow[] drw = myDT2.Select("SrNo=" + selectindex);
                    if (drw.Length > 0)
                    {
                        // Shows the group's DirName first; the lookup below replaces it with the
                        // full path.
                        SelectedNameTextBox.Text = drw[0].ItemArray[8].ToString();
                        selectedDirNo = Convert.ToInt32(drw[0].ItemArray[7]);

                        // FileMonthParRdet only climbs for ids above 0, and it rebuilds the
                        // file-relative path of the group from the database.
                        if (selectedDirNo >= 0)
                        {
                            ParentReset = "";
                            // Example: a record in group 9 (\Twins) under 7 (\Kids) under the root
                            // gives MyFile\\Kids\Twins, with a double backslash because each
                            // stored name keeps its own.
                            SelectedNameTextBox.Text = FileMonthParRdet(selectedDirNo);
                        }
                        ParentUpButton.IsEnabled = true;
                        ParentDownButton.IsEnabled = false;
                    } 
                }
            }
            catch (Exception exs)
            {
                MessageBox.Show(exs.Message + " dataGrid1_CurrentCellChanged()");
            }
        }

        /// <summary>
        /// Recursively prepends each ancestor's SubDirName, which keeps its leading backslash, into
        /// ParentReset until it reaches the root. The caller must clear ParentReset first.
        /// </summary>
        private string FileMonthParRdet(int subdirno)
        {
            if ((subdirno > 0))
            {
                string mySqlQry = "select dirno,subdirname from leopalmdata where subdirno=" + subdirno;
                DataTable dataTable = new DataTable();
                dataTable = DBModule.GetDataTable(mySqlQry, @"Data\" + filName, false);
                if (dataTable.Rows.Count > 0)
                {
                    // Each level prepends its own stored name, backslash included, so the result
                    // reads from the top group down.
                    ParentReset = dataTable.Rows[0]["subdirname"].ToString() + ParentReset;

                    FileMonthParRdet(Convert.ToInt32(dataTable.Rows[0]["dirno"]));
                }
            }

            // Every call returns a string, but only the outermost result is used. Ids of 0 or
            // below add nothing, so a record at the file root gives MyFile\.
            return filName + @"\" + ParentReset;
        }

        // to move combo box Forwards         
        private void btnParentUp_Click(object sender, RoutedEventArgs e)
        {
            string[] TempSrh;
            try
            {
                // Needs a picked row, which is what fills SelectedNameTextBox.
                if (SelectedNameTextBox.Text != "")
                {
                    // SearchString is a stack of the ids visited by ParentUp, separated by commas
                    // with a trailing comma. ParentDown pops from it.
                    SearchString = SearchString + selectedDirNo.ToString() + ",";

                    if (dirNumber.ContainsKey(selectedDirNo))
                    {
                        // Every parent in dirNumber also has an entry in dirNumberNameList, so
                        // this lookup finds a name.
                        selectedDirNo = Convert.ToInt32(dirNumber[selectedDirNo]);
                        SelectedNameTextBox.Text = dirNumberNameList[selectedDirNo].ToString();
                    }
                    else
                    {
                        // Ancestors above the loaded subtree are not in dirNumber, so the walk
                        // falls back to the id trail and name trail, which share the same indices.
                        TempSrh = TempDirName.Split(new char[] { ',' });

                        string[] TempDIr = freqName.Split(new char[] { ',' });

                        int x = 0;
                        // Example: with trails 0,3,7 and MyFile,A,B and selectedDirNo 7, a press
                        // moves to 3 and shows A. The next press moves to 0, shows MyFile and
                        // disables this button.
                        for (int i = 0; i < TempSrh.Length; i++)
                        {
                            if (Convert.ToInt32(TempSrh[i]) == selectedDirNo)
                            {
                                if (i > 0)
                                {
                                    selectedDirNo = Convert.ToInt32(TempSrh[i - 1]);
                                    x = i - 1;
                                }
                                else
                                {
                                    // The first trail entry is the file root, so stepping past it
                                    // lands on id 0 with the file name shown.
                                    selectedDirNo = 0;
                                }
                                break;
                            }
                        }

                        SelectedNameTextBox.Text = TempDIr[x];
                    }
                    if (selectedDirNo == 0) ParentUpButton.IsEnabled = false;
                    ParentDownButton.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnParentUp_Click()");
            }
        }

        /// <summary>
        /// Toggles edit mode. Turning it on snapshots myDT2 and makes the grid editable. Turning it
        /// off compares the grid with the snapshot, asks before writing each changed row, and
        /// reloads the grid if anything was written.
        /// </summary>
        private void btnNameList_Click(object sender, RoutedEventArgs e)
        {
            if (RecordsGrid.ItemsSource == null)
                return;

            bool makeChanges = false;

            try
            {
                if (drgEdit)
                {
                    EditButton.Content = "EditOff";
                    drgEdit = false;
                    RecordsGrid.IsReadOnly = true;

                    // The grid's table is the projection from SetGridData, so its columns are 0
                    // SrNo, 1 Name, 2 DOB and 3 TOB.
                    DataTable editedTable = ((DataView)RecordsGrid.ItemsSource).Table;

                    DtType DilDate = new DtType();
                    TmType DilTime = new TmType();

                    string DateFullExp = "";

                    DateTime DateNow = System.DateTime.Now;
                    DilDate.Day = DateNow.Day;

                    DateTime DateNow1 = System.DateTime.Now;
                    DilDate.Month = DateNow1.Month;

                    DateTime DateNow2 = System.DateTime.Now;
                    DilDate.Year = DateNow2.Year;

                    DilTime.Hour = System.DateTime.Now.Hour;
                    DilTime.Minute = System.DateTime.Now.Minute;
                    DilTime.Second = System.DateTime.Now.Second;

                    DateFullExp = DilDate.DateToStr() + " " + DilTime.TimeToStrFull();

                    // Compares name, date and time by row index against the snapshot taken when
                    // editing began.
                    for (int i = 0; i < myDT2.Rows.Count; i++)
                    {
                        if (editedTable.Rows[i][1].ToString() != myDT2Clone.Rows[i][1].ToString()
                            || editedTable.Rows[i][2].ToString() != myDT2Clone.Rows[i][2].ToString()
                            || editedTable.Rows[i][3].ToString() != myDT2Clone.Rows[i][3].ToString())
                        {
                            if (System.Windows.Forms.MessageBox.Show("Do you want to update changes", "Confirmation", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button3) == System.Windows.Forms.DialogResult.Yes)
                            {
                                int srNo = Convert.ToInt32(editedTable.Rows[i][0]);
                                // The snapshot still holds the row's original DirNo and name,
                                // which the SELECT and UPDATE match on.
                                DataRow[] drw = myDT2Clone.Select("SrNo=" + srNo);

                                string mySqlQry = "Select SubDirDetail from LeoPalmData where DirNo=" + drw[0]["DirNo"] + " and SubDirName like '" + SqlText(drw[0]["Name"]) + "'";
                                string tempName = DBModule.GetExecuteScalar(mySqlQry, @"Data\" + filName, false).ToString();
                                string[] FreqInfo1 = (tempName).Split(new char[] { ',' });

                                string[] FreqInfo2 = null;
                                bool pp = false;
                                if (FreqInfo1[1].StartsWith("-"))
                                {
                                    FreqInfo2 = editedTable.Rows[i][2].ToString().Split(new char[] { '-' });
                                    pp = true;
                                }
                                else
                                    FreqInfo2 = editedTable.Rows[i][2].ToString().Split(new char[] { '/' });

                                if (pp)
                                    FreqInfo1[1] = string.Format("-{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(FreqInfo2[2]), Convert.ToInt32(FreqInfo2[1]), Convert.ToInt32(FreqInfo2[0]));
                                else
                                    FreqInfo1[1] = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(FreqInfo2[2]), Convert.ToInt32(FreqInfo2[1]), Convert.ToInt32(FreqInfo2[0]));

                                // Date and time are rewritten as in btnSave_Click, so 1990/03/05
                                // becomes 05/03/1990, and the detail is rejoined with a trailing
                                // comma after each field.
                                FreqInfo1[2] = editedTable.Rows[i][3].ToString();
                                tempName = "";
                                for (int X = 0; X < FreqInfo1.Length; X++)
                                {
                                    tempName = tempName + FreqInfo1[X] + ",";
                                }
                                mySqlQry = "Update LeoPalmData set SubDirName='" + SqlText(editedTable.Rows[i][1]) + "',SubDirDetail='" + SqlText(tempName) + "',Modifydate='" + DateFullExp + "' where DirNo=" + drw[0]["DirNo"] + " and SubDirName like '" + SqlText(drw[0]["Name"]) + "'";

                                DBModule.GetExecuteNonQuery(mySqlQry, @"Data\" + filName, false);
                                makeChanges = true;
                            }
                            else
                            {
                                // Declining any single change closes the whole panel, and the
                                // remaining rows go unchecked.
                                btnCancel_Click(sender, e);
                            }
                        }
                    }
                }
                else
                {
                    // The snapshot is the baseline for change detection and also supplies the
                    // original names used to find the rows to update.
                    myDT2Clone = new DataTable();
                    myDT2Clone = myDT2.Copy();

                    EditButton.Content = "Edit On";
                    RecordsGrid.IsReadOnly = false;
                    drgEdit = true;
                }
                if (makeChanges)
                {
                    FileRead(filName);
                    EditButton.Content = "EditOff";
                    RecordsGrid.IsReadOnly = true;
                    makeChanges = false;

                    // DataFlg forces a full reload from the file, and the guard keeps the
                    // selection handler out while the grid is rebound.
                    DrgDgtDataAccess = true;
                    DataFlg = true;
                    btnShow_Click(null, null);
                    DrgDgtDataAccess = false;
                    drgEdit = false;
                    DataFlg = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnEdit_Click()");
            }
        }

        /// <summary>
        /// After confirmation, deletes the record last chosen through selectindex, then refreshes
        /// the combo and reloads the grid.
        /// </summary>
        private void btnSetQuery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (System.Windows.Forms.MessageBox.Show("Delete this Record??", "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    // selectindex comes from the last selection, OK or Save. If no row in myDT2
                    // has it, reading row[0] throws and the catch reports it.
                    DataRow[] row = myDT2.Select("SrNo=" + selectindex);

                    // Deletes every row in the group with exactly that name, so duplicates go
                    // too.
                    string strSqlQry = "delete from LeoPalmData where DirNo=" + row[0]["DirNo"] + " and SubDirName = '" + SqlText(row[0]["Name"]) + "'";

                    DBModule.GetExecuteNonQuery(strSqlQry, @"Data\" + filName, false);

                    FileRead(filName);

                    DrgDgtDataAccess = true;
                    // Forces btnShow to reload from the database instead of only re-sorting.
                    DataFlg = true;

                    btnShow_Click(null, null);

                    DrgDgtDataAccess = false;
                    drgEdit = false;
                    DataFlg = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnDelete_Click()");
            }
        }

        /// <summary>
        /// Swaps the record list for a new GroupManager on the current file. The list is collapsed,
        /// and the manager is given the file name and language, loads its path and refreshes before
        /// it becomes GroupHost's child.
        /// </summary>
        private void btnGroup_Click(object sender, RoutedEventArgs e)
        {
            GroupPanelViewbox.Visibility = Visibility.Collapsed;
            GroupHost.Visibility = Visibility.Visible;
            GroupHost.Child = null;

            GroupManager groupManager = new GroupManager();
            groupManager.databaseName = filName;
            groupManager.ApplyDisplayMode(lang);
            groupManager.LoadActivePath();
            groupManager.RefreshView();
            GroupHost.Child = groupManager;
        }
    }
}

/*
 * A WPF panel that browses the folder tree stored in the LeoPalmData table of .db files under the
 * configured data path and lists the person records below the chosen folder whose birthday falls
 * between two picked dates. Navigation keeps three comma- or backslash-joined strings in step
 * (folder numbers in strParameter, names in strDL, the path in PriSelDir) along with the current
 * folder number. btnShow_Click rebuilds listTable by a recursive scan, copies the matches into
 * dttb with serial numbers, binds a reduced copy to the grid and applies the sort from three
 * combos. A grid selection remembers the chosen row, which Save, Edit, Delete and OK then act on;
 * the first three write to the database and refresh through btnShow_Click. OK stores the record
 * and its folder path in GlobalFunction.ActiveSet, which LoadForm reads back on the next open, and
 * the IsGridOn and IsDateChanged flags stop handlers from reacting to changes made in code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

using Brush = System.Windows.Media.Brush;
using Image = System.Windows.Controls.Image;
using MessageBox = System.Windows.MessageBox;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDayFinder.xaml
    /// </summary>
    public sealed partial class BirthDayFinder : UserControl
    {
        public BirthDayFinder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Running serial counter for FillDataGrid. It is reset to 0 on each rebuild, so the first
        /// copied row gets SrNo 1.
        /// </summary>
        private int intRowIndex;
        /// <summary>
        /// Maps a child folder number to its parent folder number. FillDataOnDirNo fills it during
        /// the scan, and the Up walk and OK read it to climb toward the scan root.
        /// </summary>
        private Hashtable hashFooldrID;
        /// <summary>
        /// Maps a folder number to its name without the leading backslash. FillDataGrid seeds it
        /// with the current folder, so the scan root is present even though it has no parent entry
        /// in hashFooldrID.
        /// </summary>
        private Hashtable hashTSet;
        /// <summary>
        /// Folder numbers met during the scan, starting with the current folder.
        /// </summary>
        private ArrayList arrayRecID;
        /// <summary>
        /// Comma-joined folder names along the current path, beginning with the database name, for
        /// example "Clients,Family".
        /// </summary>
        private string strDL;
        /// <summary>
        /// Database entries shown in nameCombo while no database is open, each held as two
        /// backslashes plus the file name.
        /// </summary>
        private ArrayList arrayLocN;
        /// <summary>
        /// Comma-joined folder numbers along the current path. FillRootFiles sets it to "0", and
        /// each step into a subfolder appends one number.
        /// </summary>
        private string strParameter;
        /// <summary>
        /// Backslash-joined path of the current location, starting with a backslash and the
        /// database name, or empty at the database list.
        /// </summary>
        private string PriSelDir;
        private string strRootPath;
        /// <summary>
        /// Number of the folder currently open; 0 is the database root and is the value every query
        /// filters DirNo by.
        /// </summary>
        private int intCurDirNo;
        /// <summary>
        /// Items for nameCombo while inside a database. ReadFile and FillDirlistInFolder put
        /// subfolder entries here, while RefreshFileList puts person names here.
        /// </summary>
        private ArrayList arrDlist;
        /// <summary>
        /// True while nameCombo lists databases, so the next pick opens a database instead of a
        /// folder. ReadFile and RefreshFileList clear it.
        /// </summary>
        private bool blnFirstTime;
        /// <summary>
        /// Database file name without extension; every query targets "Data\\" plus this name.
        /// </summary>
        private string strDbName;
        /// <summary>
        /// Display name of the current folder with a leading backslash. FillDataGrid strips the
        /// first character to get the plain name.
        /// </summary>
        private string strSelectedName;
        /// <summary>
        /// Raw matches gathered by FillDataOnDirNo, 17 columns. FillDataGrid reads them by
        /// position.
        /// </summary>
        private DataTable listTable;
        /// <summary>
        /// The same columns as listTable with SrNo added in front, so every position is one higher;
        /// for example DirNo is ItemArray[7] and DirName is ItemArray[8]. All lookups by SrNo read
        /// this table.
        /// </summary>
        private DataTable dttb;
        /// <summary>
        /// Set when the folder or a date changes, telling btnShow_Click to rescan before sorting;
        /// cleared once a scan has run.
        /// </summary>
        private bool IsSearchedName;
        /// <summary>
        /// Re-entrancy guard: while true, the combo selection handlers return at once, so items
        /// replaced in code are not taken as user picks.
        /// </summary>
        private bool IsGridOn;
        /// <summary>
        /// True once the combo has been filled for the open database; when false, the next
        /// navigation or search refills it first.
        /// </summary>
        private bool isDirListFilled;
        /// <summary>
        /// Comma-terminated stack of folder numbers pushed by the parent-up button and popped by
        /// the parent-down button.
        /// </summary>
        private string strHistory;
        public bool isLoaded;
        /// <summary>
        /// Sort column captions copied into all three sort combos by LoadForm.
        /// </summary>
        private string[] arrSrot1;
        public byte languageId;
        /// <summary>
        /// Button font size applied by frmNameListFont.
        /// </summary>
        private int intButtonFontSize;
        /// <summary>
        /// Font size for text controls, grid, combos and pickers, applied by frmNameListFont.
        /// </summary>
        private int intTextFontSize;
        private ThemePalette langDictMain;
        private ResourceManager rmMain;
        /// <summary>
        /// While true, both date-changed handlers return without searching. It is set around
        /// end-date changes made in code.
        /// </summary>
        private bool IsDateChanged;
        /// <summary>
        /// Order clauses for sort levels one, two and three, each "column direction". btnShow_Click
        /// joins them into strSortOrder with commas.
        /// </summary>
        private string strOrder;
        private string strOrder1;
        private string strOrder2;
        private string strSortOrder;
        /// <summary>
        /// Direction toggles and their texts are paired per level: blnDesc with Desc1 for level
        /// one, BlnDesc with Desc for level two, and BlnDesc1 with Desc2 for level three. Until a
        /// toggle is clicked the text is null, so a clause is the column name and a space, which
        /// DataView sorts ascending.
        /// </summary>
        private bool BlnDesc1;
        private bool BlnDesc;
        private bool blnDesc;
        private string Desc1;
        private string Desc;
        private string Desc2;
        /// <summary>
        /// Folder number currently shown in nameBox. It is set from the selected record's folder
        /// and moved by the parent-up and parent-down buttons.
        /// </summary>
        private int SandSrNoInt;
        /// <summary>
        /// Set to true by OK when a record list was present.
        /// </summary>
        public bool isDirty;
        /// <summary>
        /// Copy of dttb taken when editing is switched on. The switch-off pass compares the grid
        /// against it row by row.
        /// </summary>
        private DataTable StartUpFilesTemp;
        /// <summary>
        /// True while the grid is editable. It changes how SelectionChanged reacts and what the
        /// edit button does next.
        /// </summary>
        private bool IsGridEdit;
        /// <summary>
        /// Last grid cell chosen outside edit mode. Save and OK restore it as the current cell
        /// before reading the row.
        /// </summary>
        private DataGridCellInfo objDCell;
        /// <summary>
        /// Set while Save, Edit or Delete refresh the grid so SelectionChanged ignores the rebind.
        /// </summary>
        private bool isGridRefreshing;
        /// <summary>
        /// SrNo of the row last chosen; Delete uses it without re-reading the grid.
        /// </summary>
        private int SrNoInt;
        /// <summary>
        /// Static, so this row view is shared by every instance of the panel.
        /// </summary>
        private static DataRowView currentRecord;
        /// <summary>
        /// Accumulator that StringBuilderFun prepends folder names to; callers clear it first.
        /// </summary>
        private string strDivision;
        /// <summary>
        /// When false, radExact_Checked returns at once. The load handler uses this to check the
        /// Day radio without searching.
        /// </summary>
        private bool IsDateCheckedManually;
        /// <summary>
        /// Day count the range mode adds to the start date; the Month radio itself uses AddMonths
        /// instead.
        /// </summary>
        private int DaysRange;
        /// <summary>
        /// Static copies of the chosen row's SrNo and column display index, written on each
        /// selection.
        /// </summary>
        private static int rowint = 0;
        private static int colint = 0;

        /// <summary>
        /// Stores the language and reapplies captions, fonts and colors. rmMain and langDictMain
        /// are only set through here, so captions and fonts stay unset until this runs.
        /// </summary>
        public void ApplyLanguage(byte pAppLang)
        {
            languageId = pAppLang;
            UICultureSetForAllControls();
        }
        private void UICultureSetForAllControls()
        {
            rmMain = GlobalState.SetLanguageByIndex(languageId);
            langDictMain = GlobalState.BuildControlFontScheme();
            // Fonts run before colors; frmNameListFont reads rmMain and langDictMain, which the
            // two lines above have just set.
            frmNameListFont();
            frmNameListColor();
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal. LIKE wildcards
        /// are passed through unchanged.
        /// </summary>
        private static string EscapeSql(object value)
        {
            // Example: O'Neil becomes O''Neil. A null value gives an empty string through
            // Convert.ToString.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Resets the panel: both pickers go to today, the two tables get their fixed column
        /// layouts, the sort combos are refilled, and either the database list is shown or the last
        /// OK folder is restored. It is called by the Loaded handler.
        /// </summary>
        public void LoadForm()
        {
            try
            {
                // Blocks the date-changed handlers while both pickers are set to today.
                IsDateChanged = true;
                // The time of day is dropped by rebuilding the dates from year, month and day, so
                // range comparisons start at midnight.
                DateTime rtpTo = DateTime.Now;
                startDate.SelectedDate = new DateTime(Convert.ToInt32(rtpTo.Year), Convert.ToInt32(rtpTo.Month), Convert.ToInt32(rtpTo.Day));
                endDate.SelectedDate = new DateTime(Convert.ToInt32(rtpTo.Year), Convert.ToInt32(rtpTo.Month), Convert.ToInt32(rtpTo.Day));
                IsDateChanged = false;
                // Fresh lists and maps here discard any state from a previous open of the panel.
                arrayLocN = new ArrayList();
                arrDlist = new ArrayList();

                hashFooldrID = new Hashtable();
                hashTSet = new Hashtable();
                arrayRecID = new ArrayList();
                listTable = null;
                listTable = new DataTable();
                DataColumnCollection cols = listTable.Columns;
                // Column order matters: FillDataGrid copies by ItemArray position, where 0 is
                // Name, 6 DirNo, 7 DirName, 15 DB and 16 TCor.
                cols.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)),   new DataColumn("DOB", typeof(string)), new DataColumn("TOB", typeof(string)),  new DataColumn("Place", typeof(string)),   new DataColumn("Country", typeof(string)), new DataColumn("EntryDate", typeof(string)),new DataColumn("DirNo", typeof(int)) ,new DataColumn("DirName", typeof(string)),new DataColumn("Buffer", typeof(string)),new DataColumn("EntryTime", typeof(string)),   new DataColumn("Sex", typeof(int)), new DataColumn("State", typeof(string)), new DataColumn("Lat", typeof(string)), new DataColumn("Long", typeof(string)), new DataColumn("Zone", typeof(string)), new DataColumn("DB", typeof(string)), new DataColumn("TCor", typeof(string)) });

                dttb = null;
                dttb = new DataTable();
                DataColumnCollection cols1 = dttb.Columns;
                // SrNo is column 0 here, so dttb positions run one higher than listTable's.
                // CheckForExistingName, the selection handler and OK rely on DirNo at 7 and
                // DirName at 8.
                cols1.AddRange(new DataColumn[] { new DataColumn("SrNo", typeof(int)), new DataColumn("Name", typeof(string)), new DataColumn("DOB", typeof(string)), new DataColumn("TOB", typeof(string)), new DataColumn("Place", typeof(string)), new DataColumn("Country", typeof(string)), new DataColumn("EntryDate", typeof(string)), new DataColumn("DirNo", typeof(int)), new DataColumn("DirName", typeof(string)), new DataColumn("Buffer", typeof(string)), new DataColumn("EntryTime", typeof(string)), new DataColumn("Sex", typeof(int)), new DataColumn("State", typeof(string)), new DataColumn("Lat", typeof(string)), new DataColumn("Long", typeof(string)), new DataColumn("Zone", typeof(string)), new DataColumn("DB", typeof(string)), new DataColumn("TCor", typeof(string)) });
                // Guards the sort handlers while the three combos are cleared, filled and set to
                // index 0 below.
                IsGridOn = true;
                sortCombo1.Items.Clear();
                sortCombo2.Items.Clear();
                sortCombo3.Items.Clear();
                // arrSrot1 must be set before LoadForm, or this throws and the load stops in the
                // catch.
                for (int i = 0; i < arrSrot1.Length; i++)
                {
                    sortCombo1.Items.Add(arrSrot1[i]);
                    sortCombo2.Items.Add(arrSrot1[i]);
                    sortCombo3.Items.Add(arrSrot1[i]);
                }
                // Index 0 in each combo is the no-sort entry, so a fresh load starts unsorted.
                sortCombo1.SelectedIndex = 0;
                sortCombo2.SelectedIndex = 0;
                sortCombo3.SelectedIndex = 0;
                IsGridOn = false;
                // Shows the database list on first load, or when the active set has no group.
                if (!isLoaded || (GlobalFunction.ActiveSet != null && GlobalFunction.ActiveSet.GroupName == ""))
                {
                    FillRootFiles();
                }
                // Restores the folder last chosen through OK. GroupName holds a doubled leading
                // backslash, which the two Substring(1) calls strip.
                if (!isLoaded && GlobalFunction.ActiveSet != null && GlobalFunction.ActiveSet.GroupName != "")
                {
                    // Example: a stored GroupName of "\\Clients\Family\Kids" gives PriSelDir
                    // "\Clients\Family\Kids", strDL "Clients,Family,Kids", strDbName "Clients" and
                    // a path box of "\Kids".
                    strParameter = GlobalFunction.ActiveSet.GroupPathArray;
                    PriSelDir = GlobalFunction.ActiveSet.GroupName.Substring(1);
                    intCurDirNo = GlobalFunction.ActiveSet.GroupId;
                    strDL = PriSelDir.Substring(1).Replace('\\', ',');
                    string[] arrNames = strDL.Split(',');
                    strDbName = arrNames[0];
                    pathBox.Text = "\\" + arrNames[arrNames.Length - 1];
                    strSelectedName = pathBox.Text;
                    // The combo is emptied and marked unfilled, so the next navigation or search
                    // reloads it from the restored database.
                    isDirListFilled = false;
                    // IsGridOn blocks the combo handlers while items are replaced in code.
                    IsGridOn = true;
                    nameCombo.ItemsSource = null;
                    IsGridOn = false;
                    IsSearchedName = true;
                    isLoaded = false;
                }
                // The grid starts empty until Show is clicked or a date handler triggers a search.
                recordGrid.ItemsSource = null;
                nameBox.Text = "";
                frmNameListColor();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FrmNameList_Load()");
            }
        }

        /// <summary>
        /// The Day radio is set with manual handling off, so the first load does not run a search.
        /// </summary>
        private void BirthDayFinder_Load(object sender, RoutedEventArgs e)
        {
            LoadForm();
            IsDateCheckedManually = false;
            exactRadio.IsChecked = true;
            // From here on, clicking Day resets the end date and searches.
            IsDateCheckedManually = true;
        }

        /// <summary>
        /// Applies theme colors from GlobalState.FontScheme to the panel and its controls; errors
        /// are shown, not thrown.
        /// </summary>
        private void frmNameListColor()
        {
            try
            {
                this.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                okButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                showButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                deleteButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                sortButton1.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                sortButton2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                sortButton3.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                editButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                saveButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                emailButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                cancelButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                helpButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                closeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                deleteButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                okButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                showButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                sortButton1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                sortButton2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                sortButton3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                editButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                saveButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                emailButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                cancelButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                helpButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                closeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                nameCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                pathBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                pathBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
                nameCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
                sortCombo1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                sortCombo2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                nameBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                sortCombo3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                parentUpButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                parentDownButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                parentUpButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                parentDownButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                nameBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                recordGrid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                recordGrid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                sortCombo1.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                sortCombo2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                sortCombo3.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                exactRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                weekRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                monthRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                customRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                startLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                endLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                selectionLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                // The grid's background ends up as the panel background, replacing the value set a
                // few lines above.
                recordGrid.Background = this.Background;
                recordGrid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " frmNameListColor()");
            }
        }

        /// <summary>
        /// Sets button captions from the resource manager and the font families and sizes from
        /// langDictMain and the two size fields. rmMain must already be set, or the first line
        /// throws into the catch.
        /// </summary>
        private void frmNameListFont()
        {
            try
            {
                // ExpandTemplateSegments splits a resource string into segments; most captions
                // take segment 0, but Show takes segment 2 of GlobalOptionStr.
                saveButton.Content = GlobalState.ExpandTemplateSegments(rmMain.GetString("Save"), ref rmMain)[0];
                deleteButton.Content = GlobalState.ExpandTemplateSegments(rmMain.GetString("Delete"), ref rmMain)[0];
                closeButton.Content = GlobalState.ExpandTemplateSegments(rmMain.GetString("Cancel"), ref rmMain)[0];
                showButton.Content = GlobalState.ExpandTemplateSegments(rmMain.GetString("GlobalOptionStr"), ref rmMain)[2];
                okButton.Content = GlobalState.ExpandTemplateSegments(rmMain.GetString("OK"), ref rmMain)[0];
                pathBox.FontFamily = langDictMain.TextFamily25;
                nameBox.FontFamily = langDictMain.TextFamily25;
                recordGrid.FontFamily = langDictMain.TextFamily25;
                nameCombo.FontFamily = langDictMain.TextFamily25;
                sortCombo1.FontFamily = langDictMain.TextFamily25;
                sortCombo2.FontFamily = langDictMain.TextFamily25;
                sortCombo3.FontFamily = langDictMain.TextFamily25;
                editButton.FontFamily = langDictMain.TextFamily25;
                selectionLabel.FontFamily = langDictMain.TextFamily25;
                exactRadio.FontFamily = langDictMain.TextFamily25;
                weekRadio.FontFamily = langDictMain.TextFamily25;
                monthRadio.FontFamily = langDictMain.TextFamily25;
                customRadio.FontFamily = langDictMain.TextFamily25;
                startLabel.FontFamily = langDictMain.TextFamily25;
                endLabel.FontFamily = langDictMain.TextFamily25;
                startDate.FontFamily = langDictMain.TextFamily25;
                endDate.FontFamily = langDictMain.TextFamily25;

                pathBox.FontSize = intTextFontSize;
                nameBox.FontSize = intTextFontSize;
                recordGrid.FontSize = intTextFontSize;
                nameCombo.FontSize = intTextFontSize;
                sortCombo1.FontSize = intTextFontSize;
                sortCombo2.FontSize = intTextFontSize;
                sortCombo3.FontSize = intTextFontSize;
                editButton.FontSize = intTextFontSize;
                selectionLabel.FontSize = intTextFontSize;
                exactRadio.FontSize = intTextFontSize;
                weekRadio.FontSize = intTextFontSize;
                monthRadio.FontSize = intTextFontSize;
                customRadio.FontSize = intTextFontSize;
                startLabel.FontSize = intTextFontSize;
                endLabel.FontSize = intTextFontSize;
                startDate.FontSize = intTextFontSize;
                endDate.FontSize = intTextFontSize;
                // Buttons use family 24 and the button size; the text controls above use family 25
                // and the text size.
                okButton.FontFamily = langDictMain.TextFamily24;
                showButton.FontFamily = langDictMain.TextFamily24;
                deleteButton.FontFamily = langDictMain.TextFamily24;
                saveButton.FontFamily = langDictMain.TextFamily24;
                helpButton.FontFamily = langDictMain.TextFamily24;
                cancelButton.FontFamily = langDictMain.TextFamily24;
                emailButton.FontFamily = langDictMain.TextFamily24;
                closeButton.FontFamily = langDictMain.TextFamily24;
                okButton.FontSize = intButtonFontSize;
                showButton.FontSize = intButtonFontSize;
                deleteButton.FontSize = intButtonFontSize;
                saveButton.FontSize = intButtonFontSize;
                closeButton.FontSize = intButtonFontSize;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " frmNameListFont()");
            }
        }

        /// <summary>
        /// Lists every .db file in the Data folder under the configured path as a database entry in
        /// nameCombo and resets the path state to the "All" level. A missing folder throws from
        /// Directory.GetFiles and is shown in the catch.
        /// </summary>
        private void FillRootFiles()
        {
            try
            {
                string strvalue = GlobalFunction.SetDBPath;
                // The configured path is also stored in CalculationHelpers.Label, and the search
                // path is built from that field.
                CalculationHelpers.Label = strvalue;
                var strPath = CalculationHelpers.Label + "//Data";
                var theFiles = Directory.GetFiles(strPath, "*.db");
                arrayLocN.Clear();
                foreach (var item in theFiles)
                {
                    // The file name is the part after the last backslash; Split('.')[0] keeps the
                    // text before the first dot, so "a.b.db" gives "a".
                    var arrstr = item.Split('\\');
                    // Each database file becomes "\\name" without extension. The doubled backslash
                    // is removed again in cmbDlist_SelectedIndexChanged.
                    arrayLocN.Add("\\\\" + arrstr[arrstr.Length - 1].Split('.')[0]);
                }

                arrayLocN.Sort();
                IsGridOn = true;
                // ItemsSource is cleared before the list is reassigned. An ArrayList sends no
                // change notices, so this forces the combo to show the new contents.
                nameCombo.ItemsSource = null;
                nameCombo.ItemsSource = arrayLocN;
                IsGridOn = false;
                // The next combo selection is treated as a database choice, not a folder.
                blnFirstTime = true;
                // "All" is the marker btnShow_Click checks to skip searching, and strParameter "0"
                // is the root the folder path grows from.
                pathBox.Text = "All";
                PriSelDir = "";
                strParameter = "0";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FillRootFiles()");
            }
        }

        /// <summary>
        /// Removes this panel from the contentGrid of the nearest BirthDetails ancestor.
        /// </summary>
        private void BtnBack_Click(object PanelCloseConfirm, RoutedEventArgs e)
        {
            BirthDetails main = ArrayHelpers.FindAncestor<BirthDetails>(this);
            main.contentGrid.Children.Remove(this);
        }

        /// <summary>
        /// Handles a user pick in nameCombo: a database pick opens that database, a folder pick
        /// steps one level down, and any other pick only marks the list for a new search.
        /// </summary>
        private void cmbDlist_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsGridOn)
            {
                return;
            }
            try
            {
                // Any navigation clears the shown records and the Up/Down walk, because they
                // belong to the old folder.
                recordGrid.ItemsSource = null;
                nameBox.Text = "";
                parentUpButton.IsEnabled = true;
                parentDownButton.IsEnabled = false;
                strHistory = "";
                // In database mode the pick opens the database root, folder 0. Otherwise a
                // backslash-prefixed pick moves into that subfolder.
                if (blnFirstTime)
                {
                    // Strips every backslash, so the entry "\\Clients" yields the database name
                    // "Clients".
                    strDbName = nameCombo.SelectedItem.ToString().Replace("\\", "").Trim();
                    // ReadFile fills the combo with the subfolders of the folder in intCurDirNo
                    // and clears blnFirstTime, so the next pick is handled in the else branch.
                    ReadFile(strDbName);
                    PriSelDir = "\\" + strDbName;
                    pathBox.Text = PriSelDir;
                    strSelectedName = PriSelDir;
                    // At the database root strDL holds only the database name, which later folder
                    // names are appended to.
                    strDL = PriSelDir.Substring(1);
                    intCurDirNo = 0;
                    IsSearchedName = true;
                }
                else
                {
                    if (!isDirListFilled)
                    {
                        ReadFile(strDbName);
                    }
                    // After RefreshFileList the combo holds person names, which do not start with
                    // a backslash; picking one leaves the path unchanged.
                    strSelectedName = nameCombo.SelectedItem.ToString();
                    if (strSelectedName.StartsWith("\\"))
                    {
                        // Looks up the picked subfolder's own number within the current folder.
                        // The name is passed through EscapeSql, but LIKE wildcards in it still
                        // match.
                        string path = "Select SubDirNo from LeoPalmData where DirNo=" + intCurDirNo + " and SubDirName like '" + EscapeSql(strSelectedName) + "'";
                        intCurDirNo = Convert.ToInt32(DBModule.GetExecuteScalar(path, "Data\\" + strDbName, false));
                        // FillDirlistInFolder reloads the combo with the children of the new
                        // current folder.
                        FillDirlistInFolder();
                        PriSelDir += strSelectedName;
                        // strParameter (folder numbers), strDL (names) and PriSelDir (path) grow
                        // together one level at a time. The Up handler trims all three together.
                        strParameter = strParameter + "," + intCurDirNo.ToString();
                        // Example: at "\Clients" with strParameter "0", picking "\Family" numbered
                        // 5 gives PriSelDir "\Clients\Family", strParameter "0,5" and strDL
                        // "Clients,Family".
                        pathBox.Text = strSelectedName;
                        strDL = strDL + "," + strSelectedName.Substring(1);
                    }
                    IsSearchedName = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " combDetail_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Loads the subfolder entries of the current folder from the named database into
        /// nameCombo. It marks the list as filled and ends database mode, so later picks navigate
        /// folders.
        /// </summary>
        public void ReadFile(string RootFile)
        {
            try
            {
                isDirListFilled = true;
                arrDlist.Clear();
                // Rows whose SubDirName begins with a backslash are folders; the rest are person
                // records. Only folders are kept here.
                string path = "Select SubDirName from LeoPalmData where DirNo=" + intCurDirNo + " order by SubDirName";
                DataTable tt = DBModule.GetDataTable(path, "Data\\" + RootFile, false);
                for (int intInt = 0; intInt < tt.Rows.Count; intInt++)
                {
                    if (tt.Rows[intInt]["SubDirName"].ToString().StartsWith("\\"))
                    {
                        arrDlist.Add(tt.Rows[intInt]["SubDirName"]);
                    }
                }
                // The list is sorted again in memory, so the combo order follows ArrayList's
                // comparer, not the database's ordering.
                arrDlist.Sort();
                IsGridOn = true;
                nameCombo.ItemsSource = null;
                nameCombo.ItemsSource = arrDlist;
                // Holds two backslashes plus the database name.
                strRootPath = "\\\\" + RootFile;
                IsGridOn = false;
                blnFirstTime = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FileRead()");
            }
        }

        /// <summary>
        /// Same listing as ReadFile but for strDbName, leaving isDirListFilled, blnFirstTime and
        /// strRootPath unchanged. The navigation handlers call it after intCurDirNo has moved.
        /// </summary>
        private void FillDirlistInFolder()
        {
            try
            {
                arrDlist.Clear();
                string path = "Select SubDirName from LeoPalmData where DirNo=" + intCurDirNo + " order by SubDirName";
                DataTable table = DBModule.GetDataTable(path, "Data\\" + strDbName, false);
                for (int intInt = 0; intInt < table.Rows.Count; intInt++)
                {
                    if (table.Rows[intInt]["SubDirName"].ToString().StartsWith("\\"))
                    {
                        arrDlist.Add(table.Rows[intInt]["SubDirName"]);
                    }
                }
                arrDlist.Sort();
                IsGridOn = true;
                nameCombo.ItemsSource = null;
                nameCombo.ItemsSource = arrDlist;
                IsGridOn = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FileReadOnDir()");
            }
        }

        /// <summary>
        /// Moves the current location up one folder, or back to the database list from a database
        /// root.
        /// </summary>
        private void btnNameUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                recordGrid.ItemsSource = null;
                nameBox.Text = "";
                parentUpButton.IsEnabled = true;
                parentDownButton.IsEnabled = false;
                strHistory = "";
                // At folder 0 Up goes back to the database list. Otherwise the last level is cut
                // from each path string and the parent folder is reloaded.
                if (intCurDirNo > 0)
                {
                    if (!isDirListFilled)
                    {
                        ReadFile(strDbName);
                    }
                    // Example: PriSelDir "\Clients\Family", strParameter "0,5" and strDL
                    // "Clients,Family" become "\Clients", "0" and "Clients", and the last number,
                    // 0, becomes the current folder.
                    PriSelDir = PriSelDir.Substring(0, PriSelDir.LastIndexOf("\\"));
                    strParameter = strParameter.Substring(0, strParameter.LastIndexOf(","));
                    strDL = strDL.Substring(0, strDL.LastIndexOf(","));
                    var vl = strParameter.Split(',');
                    intCurDirNo = Convert.ToInt32(vl[vl.Length - 1]);
                    FillDirlistInFolder();
                    IsSearchedName = true;
                    // The path box shows only the last segment with its backslash, for example
                    // "\Clients".
                    pathBox.Text = PriSelDir.Substring(PriSelDir.LastIndexOf("\\"));
                    strSelectedName = pathBox.Text;
                }
                else FillRootFiles();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnUp_Click()");
            }
        }

        /// <summary>
        /// Rebuilds sort combos two and three from combo one, then removes the column chosen in
        /// combo one from both. This keeps the three levels distinct and clears the lower clauses.
        /// </summary>
        private void cmbSortOnFirst_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsGridOn) { return; }
            try
            {
                IsGridOn = true;
                // IsGridOn is already true, so setting SelectedIndex on the lower combos here does
                // not run their handlers.
                sortCombo2.Items.Clear();
                foreach (string item in sortCombo1.Items)
                {
                    sortCombo2.Items.Add(item);
                }
                sortCombo2.SelectedIndex = 0;
                sortCombo3.Items.Clear();
                foreach (string item in sortCombo1.Items)
                {
                    sortCombo3.Items.Add(item);
                }
                sortCombo3.SelectedIndex = 0;
                strOrder1 = "";
                strOrder2 = "";
                // Index 0 is the "no sort" entry. A chosen column is removed from the lower combos
                // so it cannot be picked twice.
                if (sortCombo1.SelectedIndex > 0)
                {
                    strOrder = sortCombo1.SelectedItem.ToString() + " " + Desc1;
                    // The lower combos were just copied from combo one, so the same index names
                    // the same column. Example: picking index 2 removes entry 2 from both.
                    sortCombo2.Items.RemoveAt(sortCombo1.SelectedIndex);
                    sortCombo3.Items.RemoveAt(sortCombo1.SelectedIndex);
                }
                IsGridOn = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " cmbsort1_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Rebuilds combo three from combo two minus combo two's choice and records the level-two
        /// clause. A level-two pick is undone while level one shows "Null".
        /// </summary>
        private void cmbSortOnSecond_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsGridOn) { return; }
            try
            {
                IsGridOn = true;
                sortCombo3.Items.Clear();
                foreach (string item in sortCombo2.Items)
                {
                    sortCombo3.Items.Add(item);
                }
                sortCombo3.SelectedIndex = 0;
                strOrder2 = "";
                if (sortCombo2.SelectedIndex > 0)
                {
                    if (sortCombo1.Text == "Null")
                    {
                        sortCombo2.SelectedIndex = 0;
                    }
                    else
                    {
                        strOrder1 = sortCombo2.SelectedItem.ToString() + " " + Desc;
                        // strSortOrder is built here as well, but btnShow_Click recomputes it from
                        // the three clauses before sorting.
                        strSortOrder = strOrder + "," + strOrder1;
                        // Combo three was just copied from combo two, so the indexes line up.
                        sortCombo3.Items.RemoveAt(sortCombo2.SelectedIndex);
                    }
                }
                IsGridOn = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " cmbsort2_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Records the level-three clause, or resets combo three to index 0 while level two shows
        /// "Null".
        /// </summary>
        private void cmbSortOnThird_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsGridOn) { return; }
            try
            {
                IsGridOn = true;
                if (sortCombo3.SelectedIndex > 0)
                {
                    if (sortCombo2.Text == "Null")
                    {
                        sortCombo3.SelectedIndex = 0;
                    }
                    else
                    {
                        strOrder2 = sortCombo3.SelectedItem.ToString() + " " + Desc2;
                    }
                }
                IsGridOn = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " cmbsort3_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Each toggle switches the direction text used for its sort level and rebuilds that
        /// level's order clause.
        /// </summary>
        private void btnDecF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The flag starts false, so the first click switches this level to descending.
                if (!blnDesc)
                {
                    sortButton1.Content = "]";
                    Desc1 = "Desc";
                }
                else
                {
                    sortButton1.Content = "\\";
                    Desc1 = "Asc";
                }
                blnDesc = !blnDesc;
                // With no column chosen only the direction text changes; the combo handler uses it
                // when a column is picked. Nothing is re-sorted until Show is clicked.
                if (sortCombo1.SelectedIndex > 0)
                {
                    strOrder = sortCombo1.SelectedItem.ToString() + " " + Desc1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnDecF_Click()");
            }
        }

        private void btnDecS_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!BlnDesc)
                {
                    sortButton2.Content = "]";
                    Desc = "Desc";
                }
                else
                {
                    sortButton2.Content = "\\";
                    Desc = "Asc";
                }
                BlnDesc = !BlnDesc;
                if (sortCombo2.SelectedIndex > 0)
                {
                    strOrder1 = sortCombo2.SelectedItem.ToString() + " " + Desc;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnDecS_Click()");
            }

        }

        private void btnDecT_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!BlnDesc1)
                {
                    sortButton3.Content = "]";
                    Desc2 = "Desc";
                }
                else
                {
                    sortButton3.Content = "\\";
                    Desc2 = "Asc";
                }
                BlnDesc1 = !BlnDesc1;
                if (sortCombo3.SelectedIndex > 0)
                {
                    strOrder2 = sortCombo3.SelectedItem.ToString() + " " + Desc2;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnDecT_Click()");
            }

        }

        /// <summary>
        /// Steps nameBox back down one level of the Up walk, popping the folder number that
        /// parent-up pushed.
        /// </summary>
        private void btnParentDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // strHistory is a comma-terminated stack of folder numbers pushed by parentUp.
                // This pops the last one.
                strHistory = strHistory.Substring(0, strHistory.Length - 1);
                string[] intArray2;
                intArray2 = strHistory.Split(',');
                SandSrNoInt = Convert.ToInt32(intArray2[intArray2.Length - 1]);
                // A folder from the scan has its name in hashTSet. Other numbers come from the
                // path lists, where the name sits at the same position in strDL as the number in
                // strParameter.
                if (hashTSet.ContainsKey(SandSrNoInt))
                {
                    nameBox.Text = hashTSet[SandSrNoInt].ToString();
                }
                else
                {
                    string[] splittext = strParameter.Split(',');
                    string[] infor = strDL.Split(',');
                    // If the number is not in strParameter, ID stays 0 and the database name is
                    // shown.
                    int ID = 0;
                    for (int intInt = 0; intInt < splittext.Length; intInt++)
                    {
                        if (Convert.ToInt32(splittext[intInt]) == SandSrNoInt)
                        {
                            if (intInt < splittext.Length - 1)
                            {
                                SandSrNoInt = Convert.ToInt32(splittext[intInt + 1]);
                                ID = intInt;
                            }
                            break;
                        }
                    }
                    // Example: strParameter "0,5,9" and strDL "Clients,Family,Kids" with 5 popped
                    // show "Family".
                    nameBox.Text = infor[ID];
                }

                // Example: a stack of "5,9," is trimmed to "5,9", pops 9 and is rebuilt as "5,". A
                // single entry empties the stack and disables Down.
                if (intArray2.Length == 1)
                {
                    strHistory = "";
                    parentDownButton.IsEnabled = false;
                }
                else
                {
                    strHistory = "";
                    for (int intInt = 0; intInt < intArray2.Length - 1; intInt++)
                    {
                        strHistory = strHistory + intArray2[intInt] + ",";
                    }
                }
                parentUpButton.IsEnabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnParentDown_Click()");
            }
        }

        /// <summary>
        /// Moves nameBox one folder up from the folder in SandSrNoInt, starting from the selected
        /// record's folder, and pushes the folder it left so Down can return.
        /// </summary>
        private void btnParentUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (nameBox.Text != "")
                {
                    // Pushes the current folder, then moves to its parent using the scan map or,
                    // above the scan root, the path lists.
                    strHistory = strHistory + SandSrNoInt + ",";
                    // Scanned folders find their parent in hashFooldrID. That parent is either
                    // another scanned folder or the scan root, and FillDataGrid put both into
                    // hashTSet.
                    if (hashFooldrID.ContainsKey(SandSrNoInt))
                    {
                        SandSrNoInt = Convert.ToInt32(hashFooldrID[SandSrNoInt]);
                        nameBox.Text = hashTSet[SandSrNoInt].ToString();
                    }
                    else
                    {
                        // The scan root and folders above it have no entry in hashFooldrID, so the
                        // parent is the previous number in strParameter. Example: with "0,5" and
                        // strDL "Clients,Family", folder 5 moves to 0 and shows "Clients".
                        string[] splittext = strParameter.Split(',');
                        string[] infor = strDL.Split(',');
                        int ID = 0;
                        for (int intInt = 0; intInt < splittext.Length; intInt++)
                        {
                            if (Convert.ToInt32(splittext[intInt]) == SandSrNoInt)
                            {
                                if (intInt > 0)
                                {
                                    SandSrNoInt = Convert.ToInt32(splittext[intInt - 1]);
                                    ID = intInt - 1;
                                }
                                else
                                {
                                    SandSrNoInt = 0;
                                }
                                break;
                            }
                        }
                        nameBox.Text = infor[ID];
                    }

                    // Reaching folder 0 means the root, so Up is disabled.
                    if (SandSrNoInt == 0)
                    {
                        parentUpButton.IsEnabled = false;
                    }

                    parentDownButton.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnParentUp_Click()");
            }
        }

        /// <summary>
        /// Runs a search when the folder or dates changed, then applies the chosen sort to the
        /// bound view. The date and radio handlers call this directly with null arguments.
        /// </summary>
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // "All" means no database is chosen, so there is nothing to search.
                if (pathBox.Text != "All")
                {
                    // Data is reloaded only after a folder or date change. A plain click only
                    // reapplies the sort.
                    if (IsSearchedName)
                    {
                        // An unfilled list is refilled with person names from the current folder
                        // before scanning.
                        if (!isDirListFilled)
                        {
                            RefreshFileList(strDbName);
                        }
                        FillDataGrid();
                        int count = SetGridData();
                        // After a new search the Up/Down walk starts over from the selected
                        // record.
                        IsSearchedName = false;
                        parentUpButton.IsEnabled = true;
                        parentDownButton.IsEnabled = false;
                        strHistory = "";
                        if (count == 0)
                        {
                            return;
                        }
                    }
                    // Example: strOrder "Name Asc" and strOrder1 "DOB Desc" give "Name Asc,DOB
                    // Desc". The third clause is added only when a second exists.
                    if (sortCombo1.Text != "Null")
                    {
                        strSortOrder = strOrder;
                        if (strOrder1 != "")
                        {
                            strSortOrder = strSortOrder + "," + strOrder1;
                            if (strOrder2 != "")
                            {
                                strSortOrder = strSortOrder + "," + strOrder2;
                            }
                        }
                        if (recordGrid.ItemsSource != null)
                        {
                            // The bound source is the DefaultView that SetGridData set, so the
                            // cast holds whenever a list is shown.
                            DataView dview = (DataView)recordGrid.ItemsSource;
                            dview.Sort = strSortOrder;
                        }
                    }
                    else if (recordGrid.ItemsSource != null)
                    {
                        DataView dview = (DataView)recordGrid.ItemsSource;
                        // With no sort chosen, rows are shown in birthday (MM/dd) order.
                        dview.Sort = "DB Asc";
                    }
                    arrayRecID.Sort();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnShow_Click()");
            }
        }

        /// <summary>
        /// Rebuilds listTable, dttb and the folder maps from the current folder down. It must run
        /// before SetGridData, which reads dttb.
        /// </summary>
        private void FillDataGrid()
        {
            try
            {
                listTable.Clear();
                hashTSet.Clear();
                hashFooldrID.Clear();
                arrayRecID.Clear();
                intRowIndex = 0;
                // Example: "\Family" gives "Family".
                string strName = strSelectedName.Substring(1);
                hashTSet.Add(intCurDirNo, strName);
                arrayRecID.Add(intCurDirNo);
                // The recursive scan fills listTable, hashTSet, hashFooldrID and arrayRecID for
                // the whole subtree.
                FillDataOnDirNo(intCurDirNo, strName);
                // Only rows at or below the current folder number are copied. Rows come out in DB
                // (MM/dd) order, so SrNo follows calendar order of birthdays.
                DataRow[] result = listTable.Select("DirNo>=" + intCurDirNo, "DB Asc");
                dttb.Clear();
                for (int intInt = 0; intInt < result.Length; intInt++)
                {
                    intRowIndex = intRowIndex + 1;
                    DataRow dr = dttb.NewRow();
                    // SrNo is the 1-based position in this ordering. It is the key every later
                    // lookup in dttb uses.
                    dr["SrNo"] = intRowIndex;
                    // Values are copied by ItemArray position, so this mapping depends on the
                    // column order in listTable as built in LoadForm.
                    dr["Name"] = result[intInt].ItemArray[0];
                    dr["DB"] = result[intInt].ItemArray[15];
                    dr["DOB"] = result[intInt].ItemArray[1];
                    dr["TOB"] = result[intInt].ItemArray[2];
                    dr["Place"] = result[intInt].ItemArray[3];
                    dr["Country"] = result[intInt].ItemArray[4];
                    dr["EntryDate"] = result[intInt].ItemArray[5];
                    dr["DirNo"] = result[intInt].ItemArray[6];
                    dr["DirName"] = result[intInt].ItemArray[7];
                    dr["Buffer"] = result[intInt].ItemArray[8];
                    dr["EntryTime"] = result[intInt].ItemArray[9];
                    dr["Sex"] = result[intInt].ItemArray[10];
                    dr["State"] = result[intInt].ItemArray[11];
                    dr["Lat"] = result[intInt].ItemArray[12];
                    dr["Long"] = result[intInt].ItemArray[13];
                    dr["Zone"] = result[intInt].ItemArray[14];
                    dr["TCor"] = result[intInt].ItemArray[16];
                    dttb.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FillDataGrid()");
            }
        }

        /// <summary>
        /// Recursively collects person records under DirNo and all its subfolders into listTable.
        /// Only records whose birthday lies in the picked date range are kept.
        /// </summary>
        private void FillDataOnDirNo(int DirNo, string DirName)
        {
            try
            {
                int SubDirNo = 0;
                string DirDetail = "";
                string DirName1 = "";
                string strDOB = "";
                string SubName = "";
                string path = "";
                // Reads every row under DirNo, folders and people alike. ModifyDate and Buffer are
                // only used for person rows.
                path = "Select DirNo ,SubDirName,SubDirNo ,SubDirDetail ,buffer,ModifyDate from LeoPalmData where DirNo=" + DirNo;
                DataTable folderstable = new DataTable();
                folderstable = DBModule.GetDataTable(path, "Data\\" + strDbName, false);
                int mth = 0;
                int day = 0;
                for (int intInt = 0; intInt < folderstable.Rows.Count; intInt++)
                {
                    mth = 0;
                    day = 0;
                    // A SubDirName starting with a backslash is a folder. Folders recurse with
                    // their own number as DirNo, and every other row is a person record.
                    if (folderstable.Rows[intInt]["SubDirName"].ToString().StartsWith("\\"))
                    {
                        DirName1 = folderstable.Rows[intInt]["SubDirName"].ToString();
                        SubDirNo = Convert.ToInt32(folderstable.Rows[intInt]["SubDirNo"]);
                        // This records each child folder's parent for the Up, Down and OK walks. A
                        // folder number seen twice throws from Hashtable.Add and ends the scan.
                        hashFooldrID.Add(SubDirNo, DirNo);
                        arrayRecID.Add(SubDirNo);
                        // Each folder level stores its own plain name, which becomes DirName on
                        // the person rows found inside it.
                        SubName = DirName1.Substring(1);
                        hashTSet.Add(SubDirNo, SubName);
                        // The recursion goes as deep as the folder nesting. Each level has its own
                        // try, so a failure in one folder shows a message and the parent carries
                        // on with its remaining rows.
                        FillDataOnDirNo(SubDirNo, SubName);
                    }
                    else
                    {
                        DirName1 = folderstable.Rows[intInt]["SubDirName"].ToString();
                        DirDetail = folderstable.Rows[intInt]["SubDirDetail"].ToString();
                        string[] infor = DirDetail.Split(',');
                        // SubDirDetail is split on commas. Field 0 is Sex, field 1 is DOB as
                        // day/month/year, field 2 is TOB, then Country, State, Place, Lat, Long,
                        // Zone and TCor. Fewer than ten fields throws and aborts the folder.
                        string[] DOB1 = infor[1].Split('/');
                        bool abc = false;
                        // A leading '-' on the year part marks a negative-year date. The sign is
                        // stripped before parsing, and the '-' separator in the output keeps the
                        // form recognisable later.
                        if (DOB1[2].StartsWith("-")) { DOB1[2] = DOB1[2].Substring(1); abc = true; }
                        if (abc)
                        {
                            // The date is reordered to year-first with zero padding, for example
                            // 5/3/1980 becomes 1980/03/05. This keeps string sorting on DOB
                            // chronological.
                            strDOB = string.Format((IFormatProvider)null, "{0:D4}-{1:D2}-{2:D2}", Convert.ToInt32(DOB1[2]), Convert.ToInt32(DOB1[1]), Convert.ToInt32(DOB1[0]));
                        }
                        else
                        {
                            // Non-negative dates use '/' separators, which the birthday check
                            // below splits on.
                            strDOB = string.Format((IFormatProvider)null, "{0:D4}/{1:D2}/{2:D2}", Convert.ToInt32(DOB1[2]), Convert.ToInt32(DOB1[1]), Convert.ToInt32(DOB1[0]));
                        }
                        // The time part is optional; a ModifyDate with no space gives a
                        // one-element array, and the 12:00:00 default below is used.
                        string datetimestr1 = folderstable.Rows[intInt]["ModifyDate"].ToString();
                        string[] resultdatetimestr1 = datetimestr1.Split(' ');
                        // A date part written as y-m-d or y/m/d becomes d/m/y in entryDate. For
                        // example y-m-d with time hh:mm:ss gives "d/m/y hh:mm:ss".
                        string datestr = resultdatetimestr1[0].ToString().Replace('-', '/');
                        string[] datestr1 = datestr.Split('/');
                        string[] timestr = { "12", "00", "00" };
                        if (resultdatetimestr1.Length > 1)
                        {
                            timestr = resultdatetimestr1[1].Split(':');
                        }
                        // The ModifyDate date part is reversed and '-' becomes '/'. If there is no
                        // time part, the time defaults to 12:00:00.
                        string entryDate = datestr1[2] + "/" + datestr1[1] + "/" + datestr1[0] + " " + timestr[0] + ":" + timestr[1] + ":" + timestr[2];
                        DataRow dr = listTable.NewRow();
                        // The row is filled before the range check, but it joins listTable only if
                        // the check below passes.
                        dr["DirNo"] = DirNo;
                        dr["DirName"] = DirName;
                        dr["Name"] = DirName1;
                        dr["DOB"] = strDOB;
                        dr["TOB"] = infor[2];
                        dr["Place"] = infor[5];
                        dr["Country"] = infor[3];
                        dr["Buffer"] = folderstable.Rows[intInt]["Buffer"];
                        dr["EntryDate"] = entryDate;
                        if (resultdatetimestr1.Length > 1)
                        {
                            dr["EntryTime"] = resultdatetimestr1[1];
                        }
                        else
                        {
                            dr["EntryTime"] = "12:00:00";
                        }
                        // Sex is an int column, so field 0 must convert to a number or the
                        // assignment throws into the catch.
                        dr["Sex"] = infor[0];
                        dr["State"] = infor[4];
                        dr["Lat"] = infor[6];
                        dr["Long"] = infor[7];
                        dr["Zone"] = infor[8];
                        dr["TCor"] = infor[9];
                        // Rows whose DOB holds a '-' (the negative-year form built above) are
                        // never added, so they never appear in any birthday range.
                        if (strDOB.Contains('-') == false)
                        {
                            // strDOB is year/month/day here, so part 2 is the day and part 1 the
                            // month.
                            day = Convert.ToInt32(strDOB.Split('/')[2]);
                            mth = Convert.ToInt32(strDOB.Split('/')[1]);
                            // Month and day are clamped to valid ranges so DaysInMonth and the
                            // DateTime constructor get legal arguments.
                            if (mth < 1) { mth = 1; } else if (mth > 12) { mth = 12; }
                            if (day < 1) { day = 1; } else if (day > 31) { day = 31; }
                            // The year comes from the start picker only, so month lengths are
                            // taken from that year.
                            int c = DateTime.DaysInMonth(startDate.SelectedDate.Value.Year, mth);
                            // This compares the unclamped day with the month length in the start
                            // year. A 29 February birth is dropped in a non-leap start year
                            // because new DateTime would otherwise throw.
                            if (Convert.ToInt32(strDOB.Split('/')[2]) <= c)
                            {
                                // The birthday is placed in the start picker's year. Example: a
                                // birth on 15 March with a start in year Y gives 15 March Y.
                                DateTime DOB_bith = new DateTime(startDate.SelectedDate.Value.Year, mth, day);
                                // Both picker values are rebuilt from year, month and day, so only
                                // calendar days are compared.
                                DateTime dtp1 = new DateTime(startDate.SelectedDate.Value.Year, startDate.SelectedDate.Value.Month, startDate.SelectedDate.Value.Day);
                                DateTime dtp2 = new DateTime(endDate.SelectedDate.Value.Year, endDate.SelectedDate.Value.Month, endDate.SelectedDate.Value.Day);
                                // MM/dd text sorts in calendar order, which is why the default
                                // sort and the SrNo order use this column.
                                dr["DB"] = DOB_bith.ToString("MM/dd");
                                // When the range wraps past year end, the end moves one year on so
                                // the span stays ordered. Example: start 2024-12-28 and end
                                // 2024-01-04 make the end 2025-01-04. A birthday before the start
                                // date is then tried in the following year.
                                if (dtp1 > dtp2)
                                {
                                    dtp2 = dtp2.AddYears(1);
                                }
                                if (DOB_bith < dtp1)
                                {
                                    DOB_bith = DOB_bith.AddYears(1);
                                }
                                // Both ends are inclusive. A record is kept only when its
                                // birthday, moved into the start date's year or the next, falls
                                // between the two picked dates.
                                if (DOB_bith >= dtp1 && DOB_bith <= dtp2)
                                {
                                    listTable.Rows.Add(dr);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FillDataOnDirNo()");
            }
        }

        /// <summary>
        /// Binds the matches to the grid and returns how many rows dttb holds, or 0 with an empty
        /// grid. It must run after FillDataGrid.
        /// </summary>
        private int SetGridData()
        {
            int count = 0;
            try
            {
                if (listTable.Rows.Count > 0)
                {
                    recordGrid.ItemsSource = null;
                    // Distinct rows are taken over these columns. Because SrNo is unique, no rows
                    // are merged.
                    DataView view1 = new DataView(dttb);
                    DataTable selected = new DataTable();
                    // The distinct copy shows only the visible columns. Edits made in the grid
                    // change this copy, not dttb, which is why edit and save read values back from
                    // the grid rows.
                    selected = view1.ToTable(true, "SrNo", "Name", "DB", "DOB", "TOB", "Place", "Country", "EntryDate");
                    recordGrid.ItemsSource = selected.DefaultView;
                    // Returns 0 when nothing matched. btnShow_Click then skips sorting.
                    count = dttb.Rows.Count;
                }
                else
                {
                    recordGrid.ItemsSource = null;
                    count = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " SetGridData()");
            }
            return count;
        }

        /// <summary>
        /// Returns true when another row in the same folder of dttb already has this name. It
        /// returns false when the SrNo is not found or the lookup fails.
        /// </summary>
        private bool CheckForExistingName(int SrNo, string Name)
        {
            DataRow[] result;
            int DirNo1;
            bool BlnChk = false;
            try
            {
                // Looks up the row's folder (ItemArray[7] is DirNo). It reports a clash when another
                // row with that name already exists in the same folder.
                result = dttb.Select("SrNo=" + SrNo);
                if (result.Length > 0)
                {
                    DirNo1 = Convert.ToInt32(result[0].ItemArray[7]);
                    // Example: with SrNo 4 in folder 9 renamed to "Asha", this matches any other
                    // folder-9 row named "Asha".
                    result = dttb.Select("DirNo=" + DirNo1 + " and SrNo<>" + SrNo + " and Name='" + EscapeSql(Name) + "'");
                    if (result.Length > 0) { BlnChk = true; }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " CheckForExistingName()");
            }
            return BlnChk;
        }

        private void RefreshFileList(string RootFile)
        {
            try
            {
                // Unlike ReadFile, this keeps only non-folder rows, the person names, in the
                // combo.
                isDirListFilled = true;
                arrDlist.Clear();
                string path = "Select SubDirName from LeoPalmData where DirNo=" + intCurDirNo + " order by SubDirName";
                DataTable tt = DBModule.GetDataTable(path, "Data\\" + RootFile, false);
                for (int intInt = 0; intInt < tt.Rows.Count; intInt++)
                {
                    if (!tt.Rows[intInt]["SubDirName"].ToString().StartsWith("\\"))
                    {
                        arrDlist.Add(tt.Rows[intInt]["SubDirName"]);
                    }
                }
                arrDlist.Sort();
                IsGridOn = true;
                nameCombo.ItemsSource = null;
                nameCombo.ItemsSource = arrDlist;
                // Holds two backslashes plus the database name, as in ReadFile.
                strRootPath = "\\\\" + RootFile;
                IsGridOn = false;
                blnFirstTime = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FileRead()");
            }
        }

        private void dataGrid1_CurrentCellChanged(object sender, EventArgs e)
        {
        }

        private void dataGrid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set during the refresh after save, edit or delete, so rebinding the grid does not
            // rerun the selection logic.
            if (isGridRefreshing)
            {
                return;
            }
            try
            {
                var a = recordGrid.CurrentCell;
                if (!a.IsValid)
                {
                    // An invalid current cell, such as after a refresh, is put back to the last
                    // remembered cell.
                    recordGrid.CurrentCell = objDCell;
                }
                // In edit mode a selection change checks the current row's name for a clash in its
                // folder. The warning shows only when the current column is one of the first two
                // display positions.
                if (IsGridEdit)
                {
                    var aa = recordGrid.CurrentCell;
                    {
                        if (aa.Item != null)
                        {
                            var SrNo = Convert.ToInt32(((DataRowView)aa.Item).Row["SrNo"]);
                            var bb = recordGrid.CurrentCell;
                            {
                                if (CheckForExistingName(SrNo, ((DataRowView)bb.Item).Row["Name"].ToString()))
                                {
                                    var cc = recordGrid.CurrentCell;
                                    {
                                        if (cc.Column.DisplayIndex > 1) { isGridRefreshing = false; }
                                        else
                                        {
                                            MessageBox.Show("Name already exist..\r\nRecover old name.");
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
                else
                {
                    nameBox.Text = "";
                    // The chosen row's SrNo, column and cell are stored so Save, OK and Delete can
                    // act on this row after focus moves.
                    currentRecord = (DataRowView)recordGrid.CurrentCell.Item;
                    currentRecord.Row[0].ToString();
                    // Column 0 of the grid row is SrNo, matching dttb's first column.
                    rowint = Convert.ToInt32(currentRecord.Row[0]);
                    colint = recordGrid.CurrentCell.Column.DisplayIndex;
                    objDCell = recordGrid.CurrentCell;
                    SrNoInt = Convert.ToInt32(currentRecord.Row[0]);
                    DataRow[] result;
                    result = dttb.Select("SrNo=" + SrNoInt);
                    if (result.Length > 0)
                    {
                        // In dttb ItemArray[8] is DirName and ItemArray[7] is DirNo.
                        nameBox.Text = result[0].ItemArray[8].ToString();
                        SandSrNoInt = Convert.ToInt32(result[0].ItemArray[7]);
                        // nameBox is first filled with the folder name, then replaced with the
                        // full database-relative path when the folder number is not negative.
                        if (SandSrNoInt >= 0)
                        { strDivision = ""; nameBox.Text = StringBuilderFun(SandSrNoInt); }
                        parentUpButton.IsEnabled = true;
                        parentDownButton.IsEnabled = false;
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " dataGrid1_CurrentCellChanged()");
            }
        }

        /// <summary>
        /// Walks parent links from folder z up to the root, prepending each folder name into
        /// strDivision. strDivision must be cleared before the first call. Folder 0 ends the walk.
        /// </summary>
        private string StringBuilderFun(int z)
        {
            // Stops at 0 or below; a folder whose row is missing also ends the walk.
            if (z > 0)
            {
                // A folder's own row is the one whose SubDirNo equals its number, and that row's
                // DirNo is its parent.
                var path1 = "select dirno,subdirname from leopalmdata where subdirno=" + z;
                var tt = new DataTable();
                tt = DBModule.GetDataTable(path1, "Data\\" + strDbName, false);
                if (tt.Rows.Count > 0)
                {
                    strDivision = tt.Rows[0]["subdirname"].ToString() + strDivision;
                    // The recursive call's return value is ignored; only strDivision is carried
                    // upward.
                    StringBuilderFun(Convert.ToInt32(tt.Rows[0]["dirno"]));
                }
            }
            // Each level returns the whole path, but only the outer call's result is used.
            return strDbName + "\\" + strDivision;
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// A user change of the end date forces a rescan.
        /// </summary>
        private void dtpTill_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsDateChanged)
            {
                return;
            }
            IsSearchedName = true;
            btnShow_Click(null, null);
        }

        private void dtpStBDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsDateChanged || startDate.SelectedDate == null)
            {
                return;
            }
            // The start date sets the end date from the range mode: Day 0, Week 7, Month 30 days
            // and Custom 0. Then it searches.
            if (exactRadio.IsChecked.Value)
            {
                DaysRange = 0;
            }
            else if (weekRadio.IsChecked.Value)
            {
                DaysRange = 7;
            }
            else if (monthRadio.IsChecked.Value)
            {
                DaysRange = 30;
            }
            else
            {
                DaysRange = 0;
            }
            // The guard stops the end picker's handler from running a second search when the end
            // date is set below.
            IsDateChanged = true;
            DateTime dttp = startDate.SelectedDate.Value;
            dttp = dttp.AddDays(DaysRange);
            endDate.SelectedDate = new DateTime(dttp.Year, dttp.Month, dttp.Day);
            IsDateChanged = false;
            IsSearchedName = true;
            btnShow_Click(null, null);
        }

        private void radExact_Checked(object sender, RoutedEventArgs e)
        {
            // Day sets the end to the start date and locks the end picker.
            if (!IsDateCheckedManually) { return; }
            DaysRange = 0;
            DateTime dttp = startDate.SelectedDate.Value;
            dttp = dttp.AddDays(DaysRange);
            endDate.SelectedDate = new DateTime(dttp.Year, dttp.Month, dttp.Day);
            endDate.IsEnabled = false;
            btnShow_Click(null, null);
        }

        /// <summary>
        /// Week sets the end seven days after the start, locks the end picker and searches.
        /// </summary>
        private void radWeek_Checked(object sender, RoutedEventArgs e)
        {
            DaysRange = 7;
            DateTime dttp = startDate.SelectedDate.Value;
            dttp = dttp.AddDays(DaysRange);
            endDate.SelectedDate = new DateTime(dttp.Year, dttp.Month, dttp.Day);
            endDate.IsEnabled = false;
            btnShow_Click(null, null);
        }

        private void radMonth_Checked(object sender, RoutedEventArgs e)
        {
            DaysRange = 30;
            DateTime dttp = startDate.SelectedDate.Value;
            // Month uses AddMonths here but 30 days when the start date changes. From 31 January
            // this gives 29 February in a leap year and 2 March via the start picker.
            dttp = dttp.AddMonths(1);
            endDate.SelectedDate = new DateTime(dttp.Year, dttp.Month, dttp.Day);
            endDate.IsEnabled = false;
            btnShow_Click(null, null);
        }

        /// <summary>
        /// Custom only unlocks the end picker; the search runs when either picker changes next.
        /// </summary>
        private void radCustom_Checked(object sender, RoutedEventArgs e)
        {
            DaysRange = 0;
            endDate.IsEnabled = true;
        }

        /// <summary>
        /// Writes the remembered row's name, DOB and TOB from the grid back to its database record,
        /// stamps ModifyDate with the current time, and then leaves edit mode.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clicking Save may move the grid's current cell, so the cell remembered at
                // selection is restored first.
                recordGrid.CurrentCell = objDCell;
                currentRecord = (DataRowView)recordGrid.CurrentCell.Item;
                SrNoInt = Convert.ToInt32(currentRecord.Row[0]);
                DataRow[] result = dttb.Select("SrNo=" + SrNoInt);
                DtType dat = new DtType();
                TmType tim = new TmType();
                string SetDate = "";
                // The stamp is built from the current time using DtType and TmType formatting.
                dat.Day = DateTime.Now.Day;
                dat.Month = DateTime.Now.Month;
                dat.Year = DateTime.Now.Year;
                tim.Hour = DateTime.Now.Hour;
                tim.Minute = DateTime.Now.Minute;
                tim.Second = DateTime.Now.Second;
                SetDate = dat.DateToStr() + " " + tim.TimeToStrFull();
                if (result.Length > 0)
                {
                    string path;
                    string[] post;
                    string[] sResult2 = null;
                    bool SaveNow;
                    // The record is matched by folder number and current name with LIKE, so '%' or
                    // '_' in a name can match other records in that folder.
                    path = "Select SubDirDetail from LeoPalmData where DirNo=" + result[0]["DirNo"] + " and SubDirName like '" + EscapeSql(result[0]["Name"]) + "'";
                    post = DBModule.GetExecuteScalar(path, "Data\\" + strDbName, false).ToString().Split(',');
                    SaveNow = false;
                    // A stored DOB starting with '-' is negative-year; in that case the grid DOB
                    // is split on '-', and otherwise on '/'.
                    if (post[1].StartsWith("-"))
                    {
                        sResult2 = currentRecord.Row["DOB"].ToString().Split('-');
                        SaveNow = true;
                    }
                    else
                    {
                        sResult2 = currentRecord.Row["DOB"].ToString().Split('/');
                    }
                    if (SaveNow)
                    {
                        post[1] = string.Format("-{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(sResult2[2]), Convert.ToInt32(sResult2[1]), Convert.ToInt32(sResult2[0]));
                    }
                    else
                    {
                        // Example: grid DOB "2000/03/05" splits to 2000, 03, 05 and is written as
                        // "05/03/2000", day first as FillDataOnDirNo reads it.
                        post[1] = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(sResult2[2]), Convert.ToInt32(sResult2[1]), Convert.ToInt32(sResult2[0]));
                    }
                    // Field 2 of the detail string is TOB, as in FillDataOnDirNo.
                    post[2] = currentRecord.Row["TOB"].ToString();
                    string rr = "";
                    for (int i = 0; i < post.Length; i++)
                    {
                        rr = rr + post[i] + ",";
                    }
                    // Only name, DOB and TOB are taken from the grid. The other detail fields are
                    // written back as read from the database.
                    path = "Update LeoPalmData set SubDirName='" + EscapeSql(currentRecord.Row[1]) + "',SubDirDetail='" + EscapeSql(rr) + "',Modifydate='" + SetDate + "' where DirNo=" + result[0]["DirNo"] + " and SubDirName like '" + EscapeSql(result[0]["Name"]) + "'";
                    DBModule.GetExecuteNonQuery(path, "Data\\" + strDbName, false);
                }
                // The combo is refilled with the folder's person names, so a renamed record
                // appears there under its new name.
                RefreshFileList(strDbName);
                editButton.Content = "EditOff";
                recordGrid.IsReadOnly = true;
                // Refreshes the grid without letting SelectionChanged react to the rebind.
                isGridRefreshing = true;
                btnShow_Click(null, null);
                isGridRefreshing = false;
                IsGridEdit = false;
                IsSearchedName = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + " btnSave_Click()");
            }
        }

        /// <summary>
        /// Toggles grid editing. Switching on snapshots dttb; switching off writes each row whose
        /// Name, DOB or TOB differs from the snapshot, after a confirmation per row.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            if (recordGrid.ItemsSource == null) { return; }
            bool blnUpdate = false;
            try
            {
                if (IsGridEdit)
                {
                    editButton.Content = "EditOff";
                    IsGridEdit = false;
                    recordGrid.IsReadOnly = true;
                    DataTable dt = new DataTable();
                    // The grid's table is the reduced copy from SetGridData, which holds the
                    // edits; dttb itself is unchanged.
                    dt = ((DataView)recordGrid.ItemsSource).Table;
                    DtType dat = new DtType();
                    TmType tim = new TmType();
                    string SetDate = "";
                    dat.Day = DateTime.Now.Day;
                    dat.Month = DateTime.Now.Month;
                    dat.Year = DateTime.Now.Year;
                    tim.Hour = DateTime.Now.Hour;
                    tim.Minute = DateTime.Now.Minute;
                    tim.Second = DateTime.Now.Second;
                    // Every row updated in this pass gets the same ModifyDate stamp.
                    SetDate = dat.DateToStr() + " " + tim.TimeToStrFull();
                    for (int intInt = 0; intInt < dttb.Rows.Count; intInt++)
                    {
                        // Compares grid rows with the snapshot taken when editing started, matched
                        // by index. This relies on both tables still having the same row order and
                        // count.
                        if (dt.Rows[intInt]["Name"].ToString() != StartUpFilesTemp.Rows[intInt]["Name"].ToString() || dt.Rows[intInt]["DOB"].ToString() != StartUpFilesTemp.Rows[intInt]["DOB"].ToString() || dt.Rows[intInt]["TOB"].ToString() != StartUpFilesTemp.Rows[intInt]["TOB"].ToString())
                        {
                            string path;
                            string[] post;
                            string[] sResult2 = null;
                            bool SaveNow;
                            int srNo;
                            DataRow[] ssResult;

                            // Each changed row is confirmed on its own. Answering No closes the
                            // whole panel.
                            if (System.Windows.Forms.MessageBox.Show("Do you want to update changes", "Confirmation", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button3) == System.Windows.Forms.DialogResult.Yes)
                            {
                                // Column 0 of the grid table is SrNo, used to find the snapshot
                                // row with the old name and folder.
                                srNo = Convert.ToInt32(dt.Rows[intInt][0]);
                                ssResult = StartUpFilesTemp.Select("SrNo=" + srNo);
                                // The stored record is found by the old name from the snapshot,
                                // because the grid may already hold the new name.
                                path = "Select SubDirDetail from LeoPalmData where DirNo=" + ssResult[0]["DirNo"] + " and SubDirName like '" + EscapeSql(ssResult[0]["Name"]) + "'";
                                post = DBModule.GetExecuteScalar(path, "Data\\" + strDbName, false).ToString().Split(',');
                                SaveNow = false;
                                // The sign of the stored DOB decides how the edited DOB string is
                                // split. A '-' stored date expects '-' separators in the grid and
                                // '/' otherwise.
                                if (post[1].StartsWith("-"))
                                {
                                    sResult2 = dt.Rows[intInt]["DOB"].ToString().Split('-');
                                    SaveNow = true;
                                }
                                else
                                {
                                    sResult2 = dt.Rows[intInt]["DOB"].ToString().Split('/');
                                }
                                if (SaveNow)
                                {
                                    // Writes the date back as day/month/year, the order
                                    // FillDataOnDirNo reads it in.
                                    post[1] = string.Format("-{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(sResult2[2]), Convert.ToInt32(sResult2[1]), Convert.ToInt32(sResult2[0]));
                                }
                                else
                                {
                                    post[1] = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(sResult2[2]), Convert.ToInt32(sResult2[1]), Convert.ToInt32(sResult2[0]));
                                }

                                // Field 2 of the detail string is replaced with the edited TOB.
                                post[2] = dt.Rows[intInt]["TOB"].ToString();
                                string rr = "";
                                for (int i = 0; i < post.Length; i++)
                                {
                                    // Every field gets a trailing comma, so the stored detail
                                    // gains one extra empty field on each save.
                                    rr = rr + post[i] + ",";
                                }
                                path = "Update LeoPalmData set SubDirName='" + EscapeSql(dt.Rows[intInt]["Name"]) + "',SubDirDetail='" + EscapeSql(rr) + "',Modifydate='" + SetDate + "' where DirNo=" + ssResult[0]["DirNo"] + " and SubDirName like '" + EscapeSql(ssResult[0]["Name"]) + "'";
                                DBModule.GetExecuteNonQuery(path, "Data\\" + strDbName, false);

                                blnUpdate = true;
                            }
                            else
                            {
                                BtnBack_Click(sender, e);
                            }
                        }
                    }
                }
                else
                {
                    // Turning editing on snapshots dttb. A later toggle compares against this
                    // copy.
                    StartUpFilesTemp = new DataTable();
                    StartUpFilesTemp = dttb.Copy();
                    editButton.Content = "Edit On";
                    recordGrid.IsReadOnly = false;
                    IsGridEdit = true;
                }

                // The grid is refreshed once after all confirmed updates, with SelectionChanged
                // held off.
                if (blnUpdate)
                {
                    RefreshFileList(strDbName);
                    editButton.Content = "EditOff";
                    recordGrid.IsReadOnly = true;
                    blnUpdate = false;
                    isGridRefreshing = true;
                    btnShow_Click(null, null);
                    isGridRefreshing = false;
                    IsGridEdit = false;
                    IsSearchedName = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnEdit_Click()");
            }
        }

        /// <summary>
        /// Deletes the remembered record from the database after a Yes, then refreshes the name
        /// list and the grid. The default button is No.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (System.Windows.Forms.MessageBox.Show("Delete this Record??", "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    DataRow[] result1;

                    // Uses the SrNo remembered from the last selection. If nothing was selected,
                    // result1 is empty and indexing throws into the catch.
                    result1 = dttb.Select("SrNo=" + SrNoInt);
                    // Deletes by folder number and name. Every row in that folder with exactly
                    // that name is removed.
                    string path = "delete from LeoPalmData where DirNo=" + result1[0]["DirNo"] + " and SubDirName = '" + EscapeSql(result1[0]["Name"]) + "'";
                    DBModule.GetExecuteNonQuery(path, "Data\\" + strDbName, false);
                    // The name list is refilled so the deleted record no longer appears in the
                    // combo.
                    RefreshFileList(strDbName);
                    isGridRefreshing = true;
                    btnShow_Click(null, null);
                    isGridRefreshing = false;
                    IsGridEdit = false;
                    IsSearchedName = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnDelete_Click()");
            }
        }

        private void btnEmail_Click(object sender, RoutedEventArgs e)
        {
            // The composer gets this panel's language before it is shown.
            Email_Composer composer = new Email_Composer();
            composer.SetLanguage(languageId);
            // The composer replaces the whole panel content inside the outer Viewbox.
            composerHost.Child = composer;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Publishes the remembered record and its folder path to GlobalFunction.ActiveSet,
        /// notifies the hosting BirthDetails and removes the panel. With no list shown it only
        /// removes the panel.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            BirthDetails main = ArrayHelpers.FindAncestor<BirthDetails>(this);
            try
            {
                if (recordGrid.ItemsSource != null)
                {
                    isDirty = true;
                    recordGrid.CurrentCell = objDCell;
                    // With no current row the panel closes without changing ActiveSet.
                    currentRecord = (DataRowView)recordGrid.CurrentCell.Item;
                    if (currentRecord == null)
                    {
                        main.contentGrid.Children.Remove(this);
                        return;
                    }
                    SrNoInt = Convert.ToInt32(currentRecord.Row[0]);
                    int DirNo = 0;
                    string strNames = "";
                    string strIds = "";
                    DataRow[] result = dttb.Select("SrNo=" + SrNoInt);
                    if (result.Length > 0)
                    {
                        DirNo = Convert.ToInt32(result[0].ItemArray[7]);
                        // Builds the path segments from the record's folder up to the first folder
                        // already in strParameter, then appends them to PriSelDir and
                        // strParameter.
                        if (!strParameter.Split(',').Contains(DirNo.ToString()))
                        {
                            strNames = "\\" + result[0].ItemArray[8].ToString();
                            strIds = "," + DirNo.ToString();
                        }
                        // A record in the scan root has no parent entry, so nothing is appended
                        // and the path stays as it is.
                        while (hashFooldrID.ContainsKey(DirNo))
                        {
                            DirNo = Convert.ToInt32(hashFooldrID[DirNo]);
                            if (strParameter.Split(',').Contains(DirNo.ToString()))
                            {
                                PriSelDir += strNames;
                                strParameter += strIds;
                                break;
                            }
                            strNames = "\\" + hashTSet[DirNo].ToString() + strNames;
                            strIds = "," + DirNo.ToString() + strIds;
                        }
                        // In dttb ItemArray[1] is Name and ItemArray[7] is the record's folder
                        // number.
                        GlobalFunction.ActiveSet.Name = result[0].ItemArray[1].ToString();
                        GlobalFunction.ActiveSet.GroupId = Convert.ToInt32(result[0].ItemArray[7]);
                        // The group data stored here is read back by LoadForm on the next open to
                        // restore the folder.
                        GlobalFunction.ActiveSet.GroupName = "\\" + PriSelDir;
                        GlobalFunction.ActiveSet.GroupPathArray = strParameter;
                    }
                    // OnChangeName on the host is called only after ActiveSet has been updated.
                    main.OnChangeName();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnOK_Click()");
            }
            // The panel is removed even when an exception was shown.
            main.contentGrid.Children.Remove(this);
        }
    }
}

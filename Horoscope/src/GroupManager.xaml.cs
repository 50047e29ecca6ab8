/*
 * Lists and edits a tree of folders and chart records. They are stored either in local SQLite
 * files under a Data folder or, when GlobalState.LoginAttempts is not 0, in a per-user SQL Server
 * table that is changed through service requests. Every row has a parent number DirNo and an own
 * number SubDirNo: folders carry a SubDirNo above 0, records carry 0, and database-file entries
 * are tagged -1. The breadcrumb path is kept in two parallel strings of names and numbers, and
 * _dirno picks the folder that RefreshView paints into contentGrid as Group_Dir and Group_Name
 * rows. Right-click menus copy the chosen row's numbers, name and file into shared fields, which
 * the delete, rename and paste methods read later; a cut or copy waits in _mode until
 * OnPaste_Click.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using DallaRa;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for GroupManager.xaml
    /// </summary>
    public sealed partial class GroupManager : UserControl
    {
        /// <summary>
        /// Builds only the XAML controls. OnPaint and both list builders read objClsColorThemes,
        /// which only OnApplyTheme assigns, so ApplyDisplayMode has to be called before
        /// LoadActivePath, LoadRootPath or RefreshView.
        /// </summary>
        public GroupManager()
        {
            InitializeComponent();
        }

        #region[Private Variables]
        /// <summary>
        /// Holds only the breadcrumb that OnPaint made most recently. Each breadcrumb's click
        /// handler reads its own ClickablePath from the sender instead of this field.
        /// </summary>
        private ClickablePath objClickablePath;

        /// <summary>
        /// Parent folder number of the item marked by Cut. OnDelete also reads it, and there -1
        /// means a database-file entry whose .db file is removed.
        /// </summary>
        private int _tagFrom = 0;
        /// <summary>
        /// Parent folder number of the item marked by Copy, and the parent of the item being
        /// renamed. Copy and rename both use the _to fields, not the _from fields.
        /// </summary>
        private int _tagTo = 0;
        /// <summary>
        /// Own folder number of a folder marked by Cut. During a record delete it holds the
        /// record's parent number instead, because OnGroupDelete passes it on as the DirNo.
        /// </summary>
        private int _tagSubDirFrom = 0;
        /// <summary>
        /// Own folder number of a folder marked by Copy or being renamed. It is 0 for a record,
        /// because records all have SubDirNo 0.
        /// </summary>
        private int _tagSubDirTo = 0;
        /// <summary>
        /// Folder that receives a paste. OnPaste_Click copies it from _dirno when the paste button
        /// is pressed, and the cut and copy routines read it as their target.
        /// </summary>
        private int _pasteTo = 0;
        /// <summary>
        /// Name of the item marked by Cut. A leading "\" marks a folder and sends the cut through
        /// CutItem; any other name is a record and goes through CutDirectory.
        /// </summary>
        private string _from = "";
        /// <summary>
        /// Name of the item marked by Copy, and the old name while a rename runs. The leading "\"
        /// test on this value chooses between the folder and record copy paths.
        /// </summary>
        private string _to = "";
        private int _mode = 0; // Cut = 1, Copy = 2
        /// <summary>
        /// Name of the database file, with no folder and no .db, that holds the item marked last.
        /// Local deletes, renames and copy sources all open this file.
        /// </summary>
        private string _fromFile;
        /// <summary>
        /// File that receives a paste. OnPaste_Click sets it to databaseName. The cut routines
        /// compare it with _fromFile to choose between a move in place and a copy followed by a
        /// delete.
        /// </summary>
        private string _toFile;
        /// <summary>
        /// File of the row whose menu was opened last. Each menu action copies it into _fromFile.
        /// </summary>
        private string _file = "";
        /// <summary>
        /// Theme index that OnApplyTheme passes to GlobalState.SetLanguageByIndex.
        /// </summary>
        public byte displayMode = 0;
        /// <summary>
        /// Font size that OnApplyFonts gives to every action button.
        /// </summary>
        private int mintFontSize_Btn;
        /// <summary>
        /// Font size that OnApplyFonts gives to countText.
        /// </summary>
        private int mintFontSize_TxtCount;

        /// <summary>
        /// Font scheme built by GlobalState.BuildControlFontScheme. Its TextFamily25 is applied to
        /// the buttons, the breadcrumbs and every list row.
        /// </summary>
        private ThemePalette objClsColorThemes;
        /// <summary>
        /// Resource set returned for the current display mode by GlobalState.SetLanguageByIndex.
        /// </summary>
        private ResourceManager objRes;
        /// <summary>
        /// Menu labels. Entry i of each menu gets Tag i, and the handlers read Tag 0 as cut, 1 as
        /// copy, 2 as delete and 3 as rename.
        /// </summary>
        private string[] arrDirAction;
        /// <summary>
        /// Record row built last by a list loader. Each row is also added to contentGrid, and the
        /// selection handlers look rows up there.
        /// </summary>
        private Group_Name objGroupName;
        /// <summary>
        /// Folder or file row built last by a list loader. It is added to contentGrid like the
        /// record rows.
        /// </summary>
        private Group_Dir objGroupDir;
        /// <summary>
        /// File being shown, with no folder and no .db. Local queries open it as Data\ plus this
        /// name. OnReadDblClickDir switches it when a database entry is opened.
        /// </summary>
        public string databaseName = "";
        public int lastIndex = 0;
        /// <summary>
        /// Base names of the .db files that OnLoadDatabases lists, in sorted order.
        /// </summary>
        private ArrayList arrryNameDB;
        /// <summary>
        /// Breadcrumb folder numbers joined by ",". It stays part for part in step with
        /// txtGroupManagerDirC.
        /// </summary>
        private string txtGroupManagerDirZodC;
        /// <summary>
        /// Breadcrumb names joined by "\". Its parts pair with the numbers in
        /// txtGroupManagerDirZodC.
        /// </summary>
        private string txtGroupManagerDirC;
        /// <summary>
        /// Name of the selected record. It is empty while a folder is selected, and record menu
        /// actions use it as the record name.
        /// </summary>
        private string txtZodC;
        /// <summary>
        /// Folder number being listed, or -1 at the database list. Menu handlers set it to the
        /// clicked row's DirNo, which equals the listed folder, and OnPaste_Click takes its target
        /// from it.
        /// </summary>
        private int _dirno = 0;
        /// <summary>
        /// Copy of _dirno, updated on each navigation.
        /// </summary>
        private int IndexDir;
        /// <summary>
        /// Own number of the row whose menu was opened last. It is the folder's SubDirNo, -1 for a
        /// database entry, or 0 for a record.
        /// </summary>
        private int lastindexno;
        /// <summary>
        /// Name of the selected folder. A menu sets it from DisplayName, which keeps the stored
        /// leading "\". A plain click sets DataName, which has every backslash removed.
        /// </summary>
        private string txtDirNames;
        private ArrayList arrryDirList;
        /// <summary>
        /// Service client that sends every remote change request through PostApiRequest.
        /// </summary>
        private CalculationHelpers objRemoteAccess;
        #endregion

        #region[User Defined Functions]
        /// <summary>
        /// Apply display mode
        /// </summary>
        public void ApplyDisplayMode(byte intThemeId)
        {
            // The mode is stored first because OnApplyTheme reads displayMode to pick the language
            // resources.
            displayMode = intThemeId;
            OnApplyTheme();
        }
        /// <summary>
        /// Apply Themes
        /// </summary>
        private void OnApplyTheme()
        {
            // OnApplyFonts reads objClsColorThemes, so it has to run after the assignment on the
            // next line.
            objRes = GlobalState.SetLanguageByIndex(displayMode);
            objClsColorThemes = GlobalState.BuildControlFontScheme();
            OnApplyFonts();
            OnApplyColors();
        }

        /// <summary>
        /// Action buttons get ThemeColor14 as background and ThemeColor15 as text. countText stays
        /// gray and highlightPanel stays yellow whatever the theme is.
        /// </summary>
        private void OnApplyColors()
        {
            // Background
            this.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

            okButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            okButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            searchButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            searchButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            infoButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            infoButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            closeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            closeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            countText.Foreground = new SolidColorBrush(Colors.Gray);
            pasteButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            pasteButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            createButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            createButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            highlightPanel.Background = new SolidColorBrush(Colors.Yellow);
        }

        /// <summary>
        /// Every button and countText get the scheme's TextFamily25. The buttons share one size,
        /// and countText has its own.
        /// </summary>
        private void OnApplyFonts()
        {
            okButton.FontFamily = objClsColorThemes.TextFamily25;
            okButton.FontSize = mintFontSize_Btn;
            searchButton.FontFamily = objClsColorThemes.TextFamily25;
            searchButton.FontSize = mintFontSize_Btn;
            infoButton.FontFamily = objClsColorThemes.TextFamily25;
            infoButton.FontSize = mintFontSize_Btn;
            closeButton.FontFamily = objClsColorThemes.TextFamily25;
            closeButton.FontSize = mintFontSize_Btn;
            countText.FontFamily = objClsColorThemes.TextFamily25;
            countText.FontSize = mintFontSize_TxtCount;
            pasteButton.FontFamily = objClsColorThemes.TextFamily25;
            pasteButton.FontSize = mintFontSize_Btn;
            createButton.FontFamily = objClsColorThemes.TextFamily25;
            createButton.FontSize = mintFontSize_Btn;
        }

        /// <summary>
        /// Rebuilds the breadcrumbs from the saved active group and shows that folder.
        /// </summary>
        public void LoadActivePath()
        {
            // GroupId is the folder saved by OnSaveReport_Click or OnInfo_Click, so the view
            // reopens at the place stored there.
            _dirno = DallaRa.GlobalFunction.ActiveSet.GroupId;

            IndexDir = _dirno;
            txtGroupManagerDirZodC = "";
            txtGroupManagerDirC = "";
            // In local mode the path is rooted at a "*" entry with code -1, which stands for the
            // list of database files. In remote mode there is no such level.
            if (GlobalState.LoginAttempts == 0)
            {
                txtGroupManagerDirC = "*\\";
                txtGroupManagerDirZodC = "-1,";
            }
            // Substring(2) drops the two leading characters. OnSaveReport_Click stores GroupName
            // as "\" plus a path that starts with "\", which is exactly two characters. A
            // GroupName shorter than 2 throws here.
            txtGroupManagerDirC = txtGroupManagerDirC + DallaRa.GlobalFunction.ActiveSet.GroupName.Substring(2);
            // GroupPathArray was saved without its "-1," prefix, so appending it after "-1,"
            // rebuilds the full code list. Example: a saved "0,7" becomes "-1,0,7". In remote mode
            // nothing was stripped and nothing is added.
            txtGroupManagerDirZodC = txtGroupManagerDirZodC + DallaRa.GlobalFunction.ActiveSet.GroupPathArray;
            // The two path strings run in parallel. Names are joined by "\" and folder numbers by
            // ",". Example: "*\Clients\Family" with "-1,0,7" paints three breadcrumbs with the
            // tags -1, 0 and 7. Both strings must keep the same number of parts, or arrDirCodes[i]
            // goes out of range.
            string[] arrDirNames = txtGroupManagerDirC.Split(new char[] { '\\' });
            string[] arrDirCodes = txtGroupManagerDirZodC.Split(new char[] { ',' });
            // pathPanel is not cleared here. The breadcrumbs are appended to whatever it already
            // holds.
            for (int i = 0; i <= arrDirNames.Length - 1; i++)
            {
                // The root entry is painted as " *" with a leading space, the same label
                // OnPathSelected uses.
                if (arrDirNames[i] == "*")
                {
                    OnPaint(" " + arrDirNames[i], Convert.ToInt32(arrDirCodes[i]));
                }
                else
                {
                    OnPaint(arrDirNames[i], Convert.ToInt32(arrDirCodes[i]));
                }
            }

            // Lists the folder stored in _dirno, which is the saved GroupId.
            RefreshView();
        }

        /// <summary>
        /// Sets the breadcrumbs to the root of databaseName. This does not refresh the content
        /// grid.
        /// </summary>
        public void LoadRootPath()
        {
            // Folder 0 is the root of databaseName.
            _dirno = 0;
            IndexDir = _dirno;
            txtGroupManagerDirZodC = "";
            txtGroupManagerDirC = "";
            if (GlobalState.LoginAttempts == 0)
            {
                txtGroupManagerDirC = "*\\";
                txtGroupManagerDirZodC = "-1,";
            }
            // Example in local mode: databaseName "Clients" gives the names "*\Clients" and the
            // codes "-1,0". In remote mode the result is only "Clients" and "0".
            txtGroupManagerDirC = txtGroupManagerDirC + databaseName;
            txtGroupManagerDirZodC = txtGroupManagerDirZodC + "0";
            string[] arrDirNames = txtGroupManagerDirC.Split(new char[] { '\\' });
            string[] arrDirCodes = txtGroupManagerDirZodC.Split(new char[] { ',' });
            // As in LoadActivePath, the breadcrumbs are appended to pathPanel without clearing it
            // first.
            for (int i = 0; i <= arrDirNames.Length - 1; i++)
            {
                if (arrDirNames[i] == "*")
                {
                    OnPaint(" " + arrDirNames[i], Convert.ToInt32(arrDirCodes[i]));
                }
                else
                {
                    OnPaint(arrDirNames[i], Convert.ToInt32(arrDirCodes[i]));
                }
            }
        }
        /// <summary>
        /// Paste Popup Menus
        /// </summary>
        private void OnCreatePasteMenu(ref ContextMenu menu)
        {
            // The row keeps one ContextMenu and this runs on every right click, so the old entries
            // are cleared before the menu is rebuilt.
            menu.Items.Clear();
            // One entry is made per label in arrDirAction. Its Tag is the index that works uses to
            // choose the action.
            for (int i = 0; i <= arrDirAction.Length - 1; i++)
            {
                MenuItem optionItem = new MenuItem();
                optionItem.Header = arrDirAction[i];
                optionItem.Tag = i;
                // The entry for the mode already in effect, cut (1) or copy (2), is greyed to show
                // the pending action.
                if (_mode == 1 && i == 0 || _mode == 2 && i == 1)
                {
                    // Both branches use the same background. Only the text colour marks the
                    // pending mode.
                    optionItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    optionItem.Foreground = new SolidColorBrush(Colors.Gray);
                }
                else
                {
                    optionItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    optionItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                }
                // Folder menu entries are handled by works, which takes the folder name from
                // txtDirNames.
                optionItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(works);
                menu.Items.Add(optionItem);
                // The menu font is set inside the loop, so an empty arrDirAction leaves the font
                // unchanged.
                menu.FontFamily = GlobalState.FontScheme.TextFamily25;
                menu.FontSize = 14;
            }
        }
        /// <summary>
        /// Group Popup Menus
        /// </summary>
        private void OnCreateCopyCutRenameMenu(ref ContextMenu menu)
        {
            // Builds the record menu. Labels and colouring are the same as in the folder menu, but
            // clicks go to the handler defined below.
            menu.Items.Clear();
            for (int i = 0; i <= arrDirAction.Length - 1; i++)
            {
                MenuItem optionItem = new MenuItem();
                optionItem.Header = arrDirAction[i];
                optionItem.Tag = i;
                if (_mode == 1 && i == 0 || _mode == 2 && i == 1)
                {
                    optionItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    optionItem.Foreground = new SolidColorBrush(Colors.Gray);
                }
                else
                {
                    optionItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    optionItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                }
                // Menu handler for records. It uses txtZodC, the record name with no leading "\",
                // while works uses the folder name.
                optionItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler((_s, _e) =>
                {
                    int intAction = Convert.ToInt32(((MenuItem)_s).Tag);
                    if (intAction == 0)
                    {
                        // Choosing Cut while a cut is already pending is ignored, so the first
                        // source stays until paste. Choosing Copy sets mode 2 instead, and the
                        // next paste copies.
                        if (_mode != 1)
                        {
                            _mode = 1;
                            // For a record, _tagFrom is its parent folder. OnCutLocal sends names
                            // without a leading "\" to CutDirectory together with this number.
                            _tagFrom = _dirno;
                            // lastindexno is 0 for a record, since record rows carry SubDirNo 0.
                            _tagSubDirFrom = lastindexno;
                            _from = txtZodC;
                            _fromFile = _file;
                            pasteButton.IsEnabled = true;
                        }
                    }
                    else if (intAction == 1)
                    {
                        if (_mode != 2)
                        {
                            // Copy stores its source in the _to fields, which OnCopyLocal and
                            // OnCopyRemote read.
                            _mode = 2;
                            _tagTo = _dirno;
                            _tagSubDirTo = lastindexno;
                            _to = txtZodC;
                            // Cut and copy share _fromFile, so the file of whichever was marked
                            // last is used as the source.
                            _fromFile = _file;
                            pasteButton.IsEnabled = true;
                        }
                    }
                    else if (intAction == 2)
                    {
                        pasteButton.IsEnabled = false;
                        // The pending cut fields are saved here and restored after the delete, so
                        // a cut marked earlier can still be pasted.
                        int intPrevSubDirFrom = _tagSubDirFrom;
                        string strPrevFrom = _from;
                        string strPrevFromFile = _fromFile;

                        // For a record, _tagSubDirFrom carries the parent folder number.
                        // OnGroupDelete passes it as the DirNo.
                        _tagSubDirFrom = _dirno;
                        _from = txtZodC;
                        _fromFile = _file;
                        // Runs before the confirmation prompt, so the log table is created even
                        // when the user cancels.
                        OnCheckLogTable();
                        if (MessageBox.Show("Data will be delete permanently", "Confirm", MessageBoxButton.OKCancel, MessageBoxImage.Stop) == MessageBoxResult.OK)
                        {
                            OnGroupDelete();
                        }
                        _tagSubDirFrom = intPrevSubDirFrom;
                        _from = strPrevFrom;
                        _fromFile = strPrevFromFile;
                    }
                    else if (intAction == 3)
                    {
                        // The copy fields are saved because the rename borrows them to carry the
                        // target. They are restored afterwards so a pending copy survives.
                        int intPrevTagTo = _tagTo;
                        int intPrevSubDirTo = _tagSubDirTo;
                        string strPrevTo = _to;
                        string strPrevFromFile = _fromFile;
                        _tagTo = _dirno;
                        _tagSubDirTo = lastindexno;
                        _to = txtZodC;
                        _fromFile = _file;

                        // The third string passed to the dialog is the current record name.
                        DialogOutcome objResult = InputDialog.Show(new string[] { "Rename the 'Data'", "Rename Data", _to });
                        if (objResult.Result == MessageBoxResult.OK)
                        {
                            // Backslashes are removed so that a record name never starts with "\"
                            // and is never taken for a folder.
                            string strNewName = objResult.Message.Replace("\\", "");
                            OnAssignParametersRename(strNewName);
                        }
                        // Restoring the fields puts back any copy that was marked before the
                        // rename.
                        _tagTo = intPrevTagTo;
                        _tagSubDirTo = intPrevSubDirTo;
                        _to = strPrevTo;
                        _fromFile = strPrevFromFile;
                    }
                });
                menu.Items.Add(optionItem);
                menu.FontFamily = GlobalState.FontScheme.TextFamily25;
                menu.FontSize = 14;
            }
        }

        /// <summary>
        /// Builds a menu with only the delete label, Tag 2, for database-file entries. It reads
        /// arrDirAction[2], so the label array needs at least three entries.
        /// </summary>
        private void OnCreateCutCopyDeletePasteRenameMenu(ref ContextMenu menu)
        {
            menu.Items.Clear();
            MenuItem optionItem = new MenuItem();
            optionItem.Header = arrDirAction[2];
            optionItem.Tag = 2;
            optionItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            optionItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            // works turns this delete into OnDelete with _tagFrom set to the entry's DirNo of -1,
            // which removes the .db file.
            optionItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(works);
            menu.Items.Add(optionItem);
            menu.FontFamily = GlobalState.FontScheme.TextFamily25;
            menu.FontSize = 14;
        }
        /// <summary>
        /// works
        /// </summary>
        private void works(object sender, MouseButtonEventArgs e)
        {
            // Handles the folder menu. Tags 0 and 1 only mark a cut or copy and change no data
            // until paste. Tags 2 and 3 delete or rename at once.
            int intAction = Convert.ToInt32(((MenuItem)sender).Tag);
            if (intAction == 0)
            {
                if (_mode != 1)
                {
                    _mode = 1;
                    _tagFrom = _dirno;
                    _tagSubDirFrom = lastindexno;
                    // _from takes txtDirNames. Coming from a menu, that value keeps its leading
                    // "\", and this routes the later cut to CutItem.
                    _from = txtDirNames;
                    _fromFile = _file;
                    pasteButton.IsEnabled = true;
                }
            }
            else if (intAction == 1)
            {
                if (_mode != 2)
                {
                    _mode = 2;
                    _tagTo = _dirno;
                    _tagSubDirTo = lastindexno;
                    _to = txtDirNames;
                    _fromFile = _file;
                    pasteButton.IsEnabled = true;
                }
            }
            else if (intAction == 2)
            {
                // The pending cut source is saved so that it survives this delete.
                int intPrevTagFrom = _tagFrom;
                int intPrevSubDirFrom = _tagSubDirFrom;
                string strPrevFromFile = _fromFile;

                // _tagFrom takes the listed folder, which is -1 at the database list. OnDelete
                // treats -1 as a request to delete the whole file.
                _tagFrom = _dirno;
                // lastindexno is the folder's own number. OnDelete passes it to OnDeleteDirectory
                // as the root of the tree.
                _tagSubDirFrom = lastindexno;
                _fromFile = _file;
                OnCheckLogTable();
                if (MessageBox.Show("Directory will be delete permanently", "Confirm", MessageBoxButton.OKCancel, MessageBoxImage.Stop) == MessageBoxResult.OK)
                {
                    OnDelete();
                }
                _tagFrom = intPrevTagFrom;
                _tagSubDirFrom = intPrevSubDirFrom;
                _fromFile = strPrevFromFile;
            }
            else if (intAction == 3)
            {
                int intPrevTagTo = _tagTo;
                int intPrevSubDirTo = _tagSubDirTo;
                string strPrevTo = _to;
                string strPrevFromFile = _fromFile;
                // Rename targets the folder's parent and own number, and these two values locate
                // its row.
                _tagTo = _dirno;
                _tagSubDirTo = lastindexno;
                _to = txtDirNames;
                _fromFile = _file;

                DialogOutcome objResult = InputDialog.Show(new string[] { "Rename the 'Group'", "Rename Group", _to });
                if (objResult.Result == MessageBoxResult.OK)
                {
                    // The leading "\" marks the new name as a folder name. OnGroupRename and
                    // OnGroupDetailsRename check for it to choose the folder path.
                    string strNewName = "\\" + objResult.Message.Replace("\\", "");
                    OnAssignParametersRename(strNewName);
                }
                _tagTo = intPrevTagTo;
                _tagSubDirTo = intPrevSubDirTo;
                _to = strPrevTo;
                _fromFile = strPrevFromFile;
            }
        }
        /// <summary>
        /// Create a list of items
        /// </summary>
        public void RefreshView()
        {
            // LoginAttempts 0 reads the local .db file. Any other value queries the remote table
            // for the current user.
            if (GlobalState.LoginAttempts == 0)
            {
                OnWritingParentDirectory();
            }
            else
            {
                OnRefreshRemote();
            }
        }

        private void OnWritingParentDirectory()
        {
            // intRow is the last grid row used. Folders take rows from 0 upward, and records
            // continue after them.
            int intRow = -1;
            // Rows with SubDirNo > 0 are folders, whose own number is SubDirNo. Rows with SubDirNo
            // 0 are chart records. Folders are listed first and records after, each sorted by
            // name.
            string strQuery = "Select * from LeoPalmData where DirNo=" + _dirno + " and SubDirNo>0 order by SubDirName";
            DataTable dtDirs = DallaRa.DBModule.GetDataTable(strQuery, @"Data\" + databaseName, false);

            // The whole table is loaded once, so CountRecords can walk nested folders in memory
            // rather than querying each folder.
            strQuery = "Select * from LeoPalmData order by SubDirName";
            DataTable dtAll = DallaRa.DBModule.GetDataTable(strQuery, @"Data\" + databaseName, false);

            // Clearing the children and the row definitions together keeps the row indexes
            // starting at 0.
            this.contentGrid.Children.Clear();
            this.contentGrid.RowDefinitions.Clear();
            this.contentGrid.ColumnDefinitions.Clear();

            string strDirName = "";
            // The total shown in countText covers every row under the listed folder, at every
            // depth.
            int intTotal = CountRecords(_dirno, dtAll);
            int intCount = 0;
            for (int i = 0; i <= dtDirs.Rows.Count - 1; i++)
            {
                RowDefinition rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(30);
                this.contentGrid.RowDefinitions.Add(rowDefinition);
                intRow = intRow + 1;

                // The count on each folder row covers everything nested under that folder.
                intCount = CountRecords(Convert.ToInt32(dtDirs.Rows[i]["SubDirNo"]), dtAll);

                // Stored folder names start with "\". It is removed for the label and DataName,
                // but DisplayName keeps the stored form.
                strDirName = dtDirs.Rows[i]["SubDirName"].ToString().Replace("\\", "");
                objGroupDir = new Group_Dir();
                // Tag holds the folder's own number. OnReadDblClickDir opens that number, and
                // OnGroupPopup copies it into lastindexno.
                objGroupDir.Tag = Convert.ToInt32(dtDirs.Rows[i]["SubDirNo"]);
                objGroupDir.ImgDir.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + @"\Database\images\Folder.png"));
                objGroupDir.TxtDir.Text = strDirName;
                objGroupDir.TxtDir.FontFamily = objClsColorThemes.TextFamily25;
                objGroupDir.TxtDir.FontSize = 10;
                // A single click highlights the row, a double click opens the folder, and a right
                // click on its menu button builds the folder menu.
                objGroupDir.MouseLeftButtonUp += new MouseButtonEventHandler(OnReadSingleClickDir);
                objGroupDir.MouseDoubleClick += new MouseButtonEventHandler(OnReadDblClickDir);
                objGroupDir.BtnSubMenu.MouseRightButtonUp += new MouseButtonEventHandler(OnGroupPopup);
                objGroupDir.TxtCount.Foreground = new SolidColorBrush(Colors.Gray);
                objGroupDir.DataName = strDirName;
                objGroupDir.DisplayName = dtDirs.Rows[i]["SubDirName"].ToString();
                // DirNo is the listed folder, which is the parent of this row.
                objGroupDir.DirNo = _dirno;
                objGroupDir.SubDirNo = Convert.ToInt32(dtDirs.Rows[i]["SubDirNo"]);
                objGroupDir.FileName = databaseName;
                objGroupDir.TxtCount.Text = intCount + " Record";

                objGroupDir.TxtCount.FontFamily = objClsColorThemes.TextFamily25;
                objGroupDir.TxtCount.FontSize = 10;

                Grid.SetRow(objGroupDir, intRow);
                Grid.SetColumn(objGroupDir, 0);
                this.contentGrid.Children.Add(objGroupDir);
            }

            // Data
            strQuery = "Select * from LeoPalmData where DirNo=" + _dirno + " and SubDirNo=0 order by SubDirName";
            dtDirs = DallaRa.DBModule.GetDataTable(strQuery, @"Data\" + databaseName, false);

            string strDetail = "";
            for (int i = 0; i <= dtDirs.Rows.Count - 1; i++)
            {
                RowDefinition rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(30);
                this.contentGrid.RowDefinitions.Add(rowDefinition);
                intRow = intRow + 1;
                // SubDirDetail is comma-separated and must have at least 6 fields. Fields 1, 2, 5
                // and 3 are shown in that order. Fewer fields throw IndexOutOfRangeException.
                string[] arrDetail = dtDirs.Rows[i]["SubDirDetail"].ToString().Split(',');

                // Example: with the fields a,b,c,d,e,f the label reads "b, c, f, d".
                strDetail = arrDetail[1] + ", "
                     + arrDetail[2] + ", "
                     + arrDetail[5] + ", "
                     + arrDetail[3];
                objGroupName = new Group_Name();
                // For records, Tag holds the parent folder number, not an own number.
                objGroupName.Tag = Convert.ToInt32(dtDirs.Rows[i]["DirNo"]);
                objGroupName.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                objGroupName.ImgGroup.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + @"\Database\images\Horo.png"));

                objGroupName.NameLabel.Text = dtDirs.Rows[i]["SubDirName"].ToString();
                objGroupName.NameLabel.FontFamily = objClsColorThemes.TextFamily25;
                objGroupName.NameLabel.FontSize = 10;

                objGroupName.DataName = dtDirs.Rows[i]["SubDirName"].ToString();
                objGroupName.DisplayName = dtDirs.Rows[i]["SubDirName"].ToString();
                objGroupName.DirNo = Convert.ToInt32(dtDirs.Rows[i]["DirNo"]);
                objGroupName.SubDirNo = Convert.ToInt32(dtDirs.Rows[i]["SubDirNo"]);
                objGroupName.FileName = databaseName;

                objGroupName.DetailLabel.Text = strDetail;
                objGroupName.DetailLabel.Foreground = new SolidColorBrush(Colors.Gray);
                // Record rows get a click highlight and a menu only. A double click does not open
                // anything.
                objGroupName.MouseLeftButtonUp += new MouseButtonEventHandler(OnReadSingleClickName);

                objGroupName.BtnSubMenu.MouseRightButtonUp += new MouseButtonEventHandler(OnGroupDirection);
                objGroupName.DetailLabel.FontFamily = objClsColorThemes.TextFamily25;
                objGroupName.DetailLabel.FontSize = 10;

                Grid.SetRow(objGroupName, intRow);
                Grid.SetColumn(objGroupName, 0);
                this.contentGrid.Children.Add(objGroupName);
            }
            countText.Text = intTotal.ToString();
        }

        /// <summary>
        /// The record menu selects this record. It stores its parent, name and file for the menu
        /// actions and highlights only this record.
        /// </summary>
        private void OnGroupDirection(object sender, MouseButtonEventArgs e)
        {
            // FindAncestor climbs from the clicked button grid to the Group_Name row that holds
            // it.
            Group_Name objItem = ArrayHelpers.FindAncestor<Group_Name>((Grid)sender);
            lastindexno = Convert.ToInt32(objItem.SubDirNo);
            _dirno = Convert.ToInt32(objItem.DirNo);
            // Record menu actions read the record name from txtZodC.
            txtZodC = objItem.DataName;
            _file = objItem.FileName;
            txtDirNames = objItem.DisplayName;

            ContextMenu menu = objItem.NameMenu;
            OnCreateCopyCutRenameMenu(ref menu);
            // Rows are matched by name, so two records with the same name are highlighted
            // together. Every child that is not a record is treated as a Group_Dir.
            for (int i = 0; i <= contentGrid.Children.Count - 1; i++)
            {
                if (contentGrid.Children[i].GetType() == typeof(Group_Name))
                {
                    if (((Group_Name)(contentGrid.Children[i])).DataName == txtZodC)
                    {
                        ((Group_Name)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    }
                    else
                    {
                        ((Group_Name)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                    }
                }
                else
                {
                    ((Group_Dir)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                }
            }
        }

        /// <summary>
        /// The folder menu makes _dirno the parent shown, lastindexno the folder's own number, and
        /// clears any selected record.
        /// </summary>
        private void OnGroupPopup(object sender, MouseButtonEventArgs e)
        {
            // Tag is the folder's own number, or -1 for a database entry.
            Group_Dir objItem = ArrayHelpers.FindAncestor<Group_Dir>((Grid)sender);
            lastindexno = Convert.ToInt32(objItem.Tag);
            _dirno = Convert.ToInt32(objItem.DirNo);
            txtDirNames = objItem.DisplayName;
            txtZodC = "";
            _file = objItem.FileName;

            ContextMenu menu = objItem.DirMenu;
            // Rebuilds the folder's own DirMenu with every action label.
            OnCreatePasteMenu(ref menu);
            string strDataName = objItem.DataName;
            for (int i = 0; i <= contentGrid.Children.Count - 1; i++)
            {
                if (contentGrid.Children[i].GetType() == typeof(Group_Dir))
                {
                    // Rows are matched by DataName, the name with its backslashes removed, and
                    // every record is unhighlighted.
                    if (((Group_Dir)(contentGrid.Children[i])).DataName == strDataName)
                    {
                        ((Group_Dir)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    }
                    else
                    {
                        ((Group_Dir)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                    }
                }
                else
                {
                    ((Group_Name)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                }
            }
        }

        /// <summary>
        /// Takes the same selection steps as OnGroupPopup but is used for database-file entries,
        /// and it fills the menu with only the delete entry. These entries have DirNo -1, so _dirno
        /// becomes -1 and a later delete removes the file.
        /// </summary>
        private void OnGroupPopupBegin(object sender, MouseButtonEventArgs e)
        {
            Group_Dir objItem = ArrayHelpers.FindAncestor<Group_Dir>((Grid)sender);
            lastindexno = Convert.ToInt32(objItem.Tag);
            _dirno = Convert.ToInt32(objItem.DirNo);
            txtDirNames = objItem.DisplayName;
            txtZodC = "";
            _file = objItem.FileName;

            ContextMenu menu = objItem.DirMenu;
            OnCreateCutCopyDeletePasteRenameMenu(ref menu);
            string strDataName = objItem.DataName;
            for (int i = 0; i <= contentGrid.Children.Count - 1; i++)
            {
                if (contentGrid.Children[i].GetType() == typeof(Group_Dir))
                {
                    if (((Group_Dir)(contentGrid.Children[i])).DataName == strDataName)
                    {
                        ((Group_Dir)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    }
                    else
                    {
                        ((Group_Dir)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                    }
                }
                else
                {
                    ((Group_Name)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                }
            }
        }

        /// <summary>
        /// A plain click on a record sets only txtZodC and repaints the highlights. The folder
        /// numbers and the file stay as the last menu left them.
        /// </summary>
        private void OnReadSingleClickName(object sender, MouseButtonEventArgs e)
        {
            txtZodC = ((Group_Name)sender).DataName;
            for (int i = 0; i <= contentGrid.Children.Count - 1; i++)
            {
                if (contentGrid.Children[i].GetType() == typeof(Group_Name))
                {
                    if (((Group_Name)(contentGrid.Children[i])).DataName == txtZodC)
                    {
                        ((Group_Name)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    }
                    else
                    {
                        ((Group_Name)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                    }
                }
                else
                {
                    ((Group_Dir)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                }
            }
        }

        /// <summary>
        /// A plain click on a folder or file entry sets txtDirNames to the name without
        /// backslashes. Clearing txtZodC makes the save buttons treat the selection as a folder.
        /// </summary>
        private void OnReadSingleClickDir(object sender, MouseButtonEventArgs e)
        {
            txtDirNames = ((Group_Dir)sender).DataName;
            txtZodC = "";
            for (int i = 0; i <= contentGrid.Children.Count - 1; i++)
            {
                if (contentGrid.Children[i].GetType() == typeof(Group_Dir))
                {
                    if (((Group_Dir)(contentGrid.Children[i])).DataName == txtDirNames)
                    {
                        ((Group_Dir)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    }
                    else
                    {
                        ((Group_Dir)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                    }
                }
                else
                {
                    ((Group_Name)(contentGrid.Children[i])).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                }
            }
        }

        /// <summary>
        /// A tag of -1 marks a database-file entry. Opening one switches databaseName to that file
        /// and restarts the path as "*" / "-1". Folder number 0 is the file's root.
        /// </summary>
        private void OnReadDblClickDir(object sender, MouseButtonEventArgs e)
        {
            // Tag is the own folder number, or -1 for a database entry.
            _dirno = Convert.ToInt32(((Group_Dir)sender).Tag);
            txtDirNames = ((Group_Dir)sender).DataName;
            txtZodC = "";
            if (_dirno == -1)
            {
                databaseName = txtDirNames;
                // These two lines assign rather than append, so the path restarts. Below it grows
                // to "*\name" and "-1,0".
                txtGroupManagerDirC = "*";
                txtGroupManagerDirZodC = _dirno.ToString();
                _dirno = 0;
            }
            IndexDir = _dirno;
            // Example: names "*\Clients" and codes "-1,0". Opening folder 7 named "Family" gives
            // "*\Clients\Family" and "-1,0,7".
            txtGroupManagerDirC = txtGroupManagerDirC + @"\" + txtDirNames;
            txtGroupManagerDirZodC = txtGroupManagerDirZodC + "," + _dirno.ToString();
            // Only the new breadcrumb is added, and the existing ones stay in pathPanel.
            OnPaint(txtDirNames, _dirno);
            RefreshView();
        }

        private void OnRefreshRemote()
        {
            // The wait cursor covers all three queries and is reset at the end of the method.
            Mouse.OverrideCursor = Cursors.Wait;
            int intRow = -1;
            string strQuery = "Select * from UsersData where UserMobile=@user and DirNo=" + _dirno + " and SubDirNo>0 order by SubDirName";
            // The three adapters share one connection. SqlDataAdapter.Fill opens a closed
            // connection for each call and closes it again.
            SqlConnection objConnection = new SqlConnection(GlobalState.DatabaseConnectionString);
            SqlDataAdapter objAdapter = new SqlDataAdapter(strQuery, objConnection);
            // The user is passed as a parameter, with null turned into an empty string. The folder
            // number is an int, so concatenating it cannot change the query text.
            objAdapter.SelectCommand.Parameters.AddWithValue("@user", GlobalState.CurrentUserName ?? "");
            DataTable dtDirs = new DataTable();
            objAdapter.Fill(dtDirs);

            // Rows with DirNo -1 are left out of the totals.
            strQuery = "Select * from UsersData where UserMobile=@user and DirNo > -1 order by SubDirName";
            objAdapter = new SqlDataAdapter(strQuery, objConnection);
            objAdapter.SelectCommand.Parameters.AddWithValue("@user", GlobalState.CurrentUserName ?? "");
            DataTable dtAll = new DataTable();
            objAdapter.Fill(dtAll);

            contentGrid.Children.Clear();
            contentGrid.RowDefinitions.Clear();
            contentGrid.ColumnDefinitions.Clear();

            string strDirName = "";
            // As in the local list, the total and the folder counts are worked out in memory from
            // dtAll.
            int intTotal = CountRecords(_dirno, dtAll);
            int intCount = 0;
            for (int i = 0; i <= dtDirs.Rows.Count - 1; i++)
            {
                RowDefinition rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(30);
                contentGrid.RowDefinitions.Add(rowDefinition);
                intRow = intRow + 1;
                intCount = CountRecords(Convert.ToInt32(dtDirs.Rows[i]["SubDirNo"]), dtAll);

                strDirName = dtDirs.Rows[i]["SubDirName"].ToString().Replace("\\", "");
                objGroupDir = new Group_Dir();
                objGroupDir.Tag = Convert.ToInt32(dtDirs.Rows[i]["SubDirNo"]);
                objGroupDir.ImgDir.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + @"\Database\images\Folder.png"));
                objGroupDir.TxtDir.Text = strDirName;
                objGroupDir.TxtDir.FontFamily = objClsColorThemes.TextFamily25;
                objGroupDir.TxtDir.FontSize = 10;
                objGroupDir.MouseLeftButtonUp += new MouseButtonEventHandler(OnReadSingleClickDir);
                objGroupDir.MouseDoubleClick += new MouseButtonEventHandler(OnReadDblClickDir);
                objGroupDir.BtnSubMenu.MouseRightButtonUp += new MouseButtonEventHandler(OnGroupPopup);
                objGroupDir.TxtCount.Foreground = new SolidColorBrush(Colors.Gray);
                objGroupDir.DataName = strDirName;
                objGroupDir.DisplayName = dtDirs.Rows[i]["SubDirName"].ToString();
                objGroupDir.DirNo = _dirno;
                objGroupDir.SubDirNo = Convert.ToInt32(dtDirs.Rows[i]["SubDirNo"]);
                // FileName is the current databaseName, which the remote requests send as file.
                objGroupDir.FileName = databaseName;
                objGroupDir.TxtCount.Text = intCount + " Record";
                objGroupDir.TxtCount.FontFamily = objClsColorThemes.TextFamily25;
                objGroupDir.TxtCount.FontSize = 10;

                Grid.SetRow(objGroupDir, intRow);
                Grid.SetColumn(objGroupDir, 0);
                contentGrid.Children.Add(objGroupDir);
            }
            strQuery = "Select * from UsersData where UserMobile=@user and DirNo=" + _dirno + " and SubDirNo=0 order by SubDirName";
            objAdapter = new SqlDataAdapter(strQuery, objConnection);
            objAdapter.SelectCommand.Parameters.AddWithValue("@user", GlobalState.CurrentUserName ?? "");
            dtDirs = new DataTable();
            objAdapter.Fill(dtDirs);
            string strDetail = "";
            for (int i = 0; i <= dtDirs.Rows.Count - 1; i++)
            {
                RowDefinition rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(30);
                contentGrid.RowDefinitions.Add(rowDefinition);
                intRow = intRow + 1;
                // Each record needs the same six comma-separated detail fields as in the local
                // list.
                string[] arrDetail = dtDirs.Rows[i]["SubDirDetail"].ToString().Split(',');
                strDetail = arrDetail[1] + ", "
                     + arrDetail[2] + ", "
                     + arrDetail[5] + ", "
                     + arrDetail[3];
                objGroupName = new Group_Name();
                objGroupName.Tag = Convert.ToInt32(dtDirs.Rows[i]["DirNo"]);
                objGroupName.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                objGroupName.ImgGroup.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + @"\Database\images\Horo.png"));
                objGroupName.NameLabel.Text = dtDirs.Rows[i]["SubDirName"].ToString();
                objGroupName.NameLabel.FontFamily = objClsColorThemes.TextFamily25;
                objGroupName.NameLabel.FontSize = 10;

                objGroupName.DataName = dtDirs.Rows[i]["SubDirName"].ToString();
                objGroupName.DisplayName = dtDirs.Rows[i]["SubDirName"].ToString();
                objGroupName.DirNo = Convert.ToInt32(dtDirs.Rows[i]["DirNo"]);
                objGroupName.SubDirNo = Convert.ToInt32(dtDirs.Rows[i]["SubDirNo"]);
                objGroupName.FileName = databaseName;

                objGroupName.DetailLabel.Text = strDetail;
                objGroupName.DetailLabel.Foreground = new SolidColorBrush(Colors.Gray);
                objGroupName.DetailLabel.FontFamily = objClsColorThemes.TextFamily25;
                objGroupName.DetailLabel.FontSize = 10;
                objGroupName.MouseLeftButtonUp += new MouseButtonEventHandler(OnReadSingleClickName);

                objGroupName.BtnSubMenu.MouseRightButtonUp += new MouseButtonEventHandler(OnGroupDirection);
                Grid.SetRow(objGroupName, intRow);
                Grid.SetColumn(objGroupName, 0);
                contentGrid.Children.Add(objGroupName);
            }
            // countText shows the nested total for the listed folder.
            countText.Text = intTotal.ToString();
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Moves to the breadcrumb whose number is in _dirno. It cuts both path strings and the
        /// breadcrumb panel back to end at that breadcrumb, then lists it.
        /// </summary>
        private void OnPathSelected()
        {
            // -1 is the database-list level. The breadcrumbs are rebuilt with only the " *" root,
            // and the file list is shown in place of a folder.
            if (_dirno == -1)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                pathPanel.Children.Clear();
                OnPaint(" *", -1);
                OnLoadDatabases();
                Mouse.OverrideCursor = null;
                return;
            }
            // Cuts the breadcrumb path back to the clicked folder number. Example: with codes
            // "-1,0,7,9", clicking 7 keeps "-1,0,7" and removes breadcrumb 9.
            string[] arrDirNames = txtGroupManagerDirC.Split(new char[] { '\\' });
            string[] arrDirCodes = txtGroupManagerDirZodC.Split(new char[] { ',' });
            IndexDir = _dirno;
            txtGroupManagerDirC = "";
            txtGroupManagerDirZodC = "";
            int index = 0;
            // If _dirno is not in the code list, the loop runs to the end, nothing is removed, and
            // the strings are rebuilt whole.
            for (; index < arrDirCodes.Length; index++)
            {
                txtGroupManagerDirC = txtGroupManagerDirC + arrDirNames[index] + "\\";
                txtGroupManagerDirZodC = txtGroupManagerDirZodC + arrDirCodes[index] + ",";
                // Matching stops at the first match. -1 never reaches this point, because that
                // case returned earlier.
                if (Convert.ToInt32(arrDirCodes[index]) == _dirno)
                {
                    break;
                }
            }
            // Every code after the matched one is collected, and OnRemovePathItems removes those
            // breadcrumbs.
            ArrayList arrRemoved = new ArrayList();
            for (int i = index + 1; i < arrDirCodes.Length; i++)
            {
                arrRemoved.Add(Convert.ToInt32(arrDirCodes[i]));
            }
            // This trims the trailing separator added in the loop. A result of 2 characters or
            // fewer is kept as it is.
            if (txtGroupManagerDirC.Length > 2)
            {
                txtGroupManagerDirC = txtGroupManagerDirC.Substring(0, txtGroupManagerDirC.Length - 1);
                txtGroupManagerDirZodC = txtGroupManagerDirZodC.Substring(0, txtGroupManagerDirZodC.Length - 1);
            }
            OnRemovePathItems(arrRemoved);
            RefreshView();
        }

        private void OnParent_Click(object sender, RoutedEventArgs e)
        {
            // The second-last code is the parent. Example: "-1,0,7" moves to 0. A single code
            // means the top level, so nothing happens.
            string[] arrDirCodes = txtGroupManagerDirZodC.Split(new char[] { ',' });
            if (arrDirCodes.Length > 1)
            {
                // A parent code of -1 makes OnPathSelected show the database list.
                _dirno = Convert.ToInt32(arrDirCodes[arrDirCodes.Length - 2]);
                OnPathSelected();
            }
        }

        private void OnWhoNameSearch_Click(object sender, RoutedEventArgs e)
        {
            // Shows the group panel of the FrmNameSearch host again, then hides and detaches this
            // control.
            FrmNameSearch objNameSearch = ArrayHelpers.FindAncestor<FrmNameSearch>(this);
            objNameSearch.groupPanelViewbox.Visibility = Visibility.Visible;
            objNameSearch.groupManagerHost.Visibility = Visibility.Collapsed;
            objNameSearch.groupManagerHost.Child = null;
        }

        private void OnSaveReport_Click(object sender, RoutedEventArgs e)
        {
            // BirthDetails is looked up outside the try, and the cleanup after the catch uses it.
            BirthDetails objBirthDetails = ArrayHelpers.FindAncestor<BirthDetails>(this);
            try
            {
                string strDirNames = "";
                string strDirPath = "";
                // In local mode the path begins with "-1," and "*". Both are stripped before
                // saving. Example: "-1,0,7" becomes "0,7", and "*\Clients" becomes "\Clients",
                // which is stored as "\\Clients". In remote mode, "\" is added instead so that
                // GroupName has the same shape in both cases.
                if (txtGroupManagerDirZodC.Contains("-1"))
                {
                    strDirPath = txtGroupManagerDirZodC.Substring(3, txtGroupManagerDirZodC.Length - 3);
                    strDirNames = txtGroupManagerDirC.Substring(1, txtGroupManagerDirC.Length - 1);
                }
                else
                {
                    strDirPath = txtGroupManagerDirZodC;
                    strDirNames = @"\" + txtGroupManagerDirC;
                }
                // _dirno is saved as GroupId, so LoadActivePath later reopens this folder.
                DallaRa.GlobalFunction.ActiveSet.GroupId = _dirno;
                DallaRa.GlobalFunction.ActiveSet.GroupName = @"\" + strDirNames;
                DallaRa.GlobalFunction.ActiveSet.GroupPathArray = strDirPath;
                // A non-empty txtZodC means a record was selected, not only a folder. The record's
                // name then becomes the active chart name.
                if (txtZodC.Length > 0)
                {
                    // Only the record branch sets ActiveSet.Name. The folder branch leaves the
                    // stored name as it was.
                    DallaRa.GlobalFunction.ActiveSet.Name = txtZodC;
                    objBirthDetails.OnChangeName();
                }
                else
                {
                    objBirthDetails.OnChangeDirPath();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnOK_Click()");
            }
            // The search form is removed even when the update above failed.
            FrmNameSearch objNameSearch = ArrayHelpers.FindAncestor<FrmNameSearch>(this);
            // Removing the FrmNameSearch host from the BirthDetails grid closes this view.
            objBirthDetails.contentGrid.Children.Remove(objNameSearch);
        }

        private void OnClose_Click(object sender, RoutedEventArgs e)
        {
            // Returns the login screen to its main panel, and hides and detaches the content host.
            LoginScreen objLoginScreen = ArrayHelpers.FindAncestor<LoginScreen>(this);
            objLoginScreen.LoginPanel.Visibility = Visibility.Collapsed;
            objLoginScreen.MainPanel.Visibility = Visibility.Visible;
            objLoginScreen.ContentHost.Visibility = Visibility.Collapsed;
            objLoginScreen.ContentHost.Child = null;
        }

        private void OnInfo_Click(object sender, RoutedEventArgs e)
        {
            // Shows the alternate view of BirthDetails. The cloud save button appears when
            // LoginAttempts is 1, and the cloud open button otherwise.
            BirthDetails objBirthDetails = ArrayHelpers.FindAncestor<BirthDetails>(this);
            objBirthDetails.AlternateViewbox.Visibility = Visibility.Visible;
            if (GlobalState.LoginAttempts == 1)
            {
                objBirthDetails.cloudSaveButton.Visibility = Visibility.Visible;
                objBirthDetails.cloudOpenButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                objBirthDetails.cloudSaveButton.Visibility = Visibility.Collapsed;
                objBirthDetails.cloudOpenButton.Visibility = Visibility.Visible;
            }
            // This applies the same path conversion as OnSaveReport_Click. Substring(3) and
            // Substring(1) here are equivalent to the two-argument forms used there.
            try
            {
                string strDirNames = "";
                string strDirPath = "";
                if (txtGroupManagerDirZodC.Contains("-1"))
                {
                    strDirPath = txtGroupManagerDirZodC.Substring(3);
                    strDirNames = txtGroupManagerDirC.Substring(1);
                }
                else
                {
                    strDirPath = txtGroupManagerDirZodC;
                    strDirNames = @"\" + txtGroupManagerDirC;
                }
                DallaRa.GlobalFunction.ActiveSet.GroupId = _dirno;
                DallaRa.GlobalFunction.ActiveSet.GroupName = @"\" + strDirNames;
                DallaRa.GlobalFunction.ActiveSet.GroupPathArray = strDirPath;
                if (txtZodC.Length > 0)
                {
                    DallaRa.GlobalFunction.ActiveSet.Name = txtZodC;
                    objBirthDetails.OnChangeName();
                }
                else
                {
                    objBirthDetails.OnChangeDirPath();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " btnOK_Click()");
            }
            // The LoginScreen ancestor is removed from the BirthDetails grid once the path has
            // been saved.
            LoginScreen objLoginScreen = ArrayHelpers.FindAncestor<LoginScreen>(this);
            objBirthDetails.contentGrid.Children.Remove(objLoginScreen);
        }

        /// <summary>
        /// Empty handler. Setup is done by ApplyDisplayMode and the path loaders.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Lists the *.db files in the Data folder as entries tagged -1. A file whose name before
        /// the first "." is one character or shorter is left out. Each count covers every row under
        /// root 0 of that file.
        /// </summary>
        private void OnLoadDatabases()
        {
            // The folder is CalculationHelpers.Label followed by Data.
            string strFolder = CalculationHelpers.Label + "//Data";
            string[] arrFiles = Directory.GetFiles(strFolder, "*.db");
            arrryNameDB.Clear();
            for (int i = 0; i < arrFiles.Length; i++)
            {
                // The name is the last "\" part of the path, cut at its first ".". Example:
                // "...\Data\Clients.db" gives "Clients".
                string[] arrParts = arrFiles[i].Split(new char[] { '\\' });
                if (arrParts[arrParts.Length - 1].Split(new char[] { '.' })[0].Length > 1)
                {
                    arrryNameDB.Add(arrParts[arrParts.Length - 1].Split(new char[] { '.' })[0]);
                }
            }
            // The names are sorted so that the entries appear in alphabetical order.
            arrryNameDB.Sort();
            contentGrid.Children.Clear();
            contentGrid.RowDefinitions.Clear();
            contentGrid.ColumnDefinitions.Clear();
            int intRow = -1;
            int intTotal = 0;
            int intCount = 0;
            for (int i = 0; i < arrryNameDB.Count; i++)
            {
                // Each file is read whole to count the rows under its root 0. The counts are added
                // up for countText.
                string strQuery = "Select * from LeoPalmData order by SubDirName";
                DataTable dtAll = DallaRa.DBModule.GetDataTable(strQuery, @"Data\" + arrryNameDB[i].ToString(), false);
                intCount = CountRecords(0, dtAll);
                RowDefinition rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(30);
                contentGrid.RowDefinitions.Add(rowDefinition);
                intRow++;
                objGroupDir = new Group_Dir();
                objGroupDir.Name = arrryNameDB[i].ToString();
                // -1 here is what makes OnReadDblClickDir open the file, and OnDelete delete the
                // whole file, when this entry is chosen.
                objGroupDir.Tag = -1;
                objGroupDir.ImgDir.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + @"\Database\images\Database.png"));
                objGroupDir.TxtDir.Text = arrryNameDB[i].ToString();
                objGroupDir.TxtDir.FontFamily = objClsColorThemes.TextFamily25;
                objGroupDir.TxtDir.FontSize = 10;
                objGroupDir.DataName = arrryNameDB[i].ToString();
                objGroupDir.MouseLeftButtonUp += new MouseButtonEventHandler(OnReadSingleClickDir);
                objGroupDir.MouseDoubleClick += new MouseButtonEventHandler(OnReadDblClickDir);
                // Database entries get the single Delete menu from OnGroupPopupBegin, not the cut,
                // copy and paste menu.
                objGroupDir.BtnSubMenu.MouseRightButtonUp += new MouseButtonEventHandler(OnGroupPopupBegin);
                objGroupDir.TxtCount.Foreground = new SolidColorBrush(Colors.Gray);
                objGroupDir.TxtCount.Text = intCount + " Record";
                objGroupDir.TxtCount.FontFamily = objClsColorThemes.TextFamily25;
                objGroupDir.TxtCount.FontSize = 10;
                objGroupDir.DisplayName = arrryNameDB[i].ToString();
                objGroupDir.FileName = arrryNameDB[i].ToString();
                // OnGroupPopupBegin copies this DirNo of -1 into _dirno.
                objGroupDir.DirNo = -1;
                objGroupDir.SubDirNo = 0;
                Grid.SetRow(objGroupDir, intRow);
                Grid.SetColumn(objGroupDir, 0);
                contentGrid.Children.Add(objGroupDir);
                intTotal += intCount;
            }
            countText.Text = intTotal.ToString();
        }

        /// <summary>
        /// Appends one breadcrumb to pathPanel. Its click handler sets _dirno from that
        /// breadcrumb's tagid and calls OnPathSelected, so each breadcrumb goes to its own number.
        /// </summary>
        private void OnPaint(string strName, int intTagId)
        {
            objClickablePath = new ClickablePath();
            // Backslashes are removed from the label and from strName. tagid keeps the folder
            // number unchanged.
            objClickablePath.PathText.Text = strName.Replace("\\", "");
            objClickablePath.PathText.FontFamily = objClsColorThemes.TextFamily25;
            objClickablePath.PathText.FontSize = 12;
            objClickablePath.SeparatorText.FontFamily = objClsColorThemes.TextFamily25;
            objClickablePath.SeparatorText.FontSize = 12;
            objClickablePath.strName = strName.Replace("\\", "");
            objClickablePath.tagid = intTagId;
            objClickablePath.MouseLeftButtonUp += new MouseButtonEventHandler((_s, _e) =>
            {
                _dirno = Convert.ToInt32(((ClickablePath)_s).tagid);
                OnPathSelected();
            });
            pathPanel.Children.Add(objClickablePath);
        }

        /// <summary>
        /// Removes, in the order of arrTags, the first ClickablePath whose tagid matches each tag.
        /// It stops once every tag has been removed. Breadcrumbs without a match are left where
        /// they are.
        /// </summary>
        private void OnRemovePathItems(ArrayList arrTags)
        {
            int intRemoved = 0;
            // The outer loop is limited to the starting number of children, so it cannot run
            // longer than the panel is.
            for (int intCount = pathPanel.Children.Count, i = 0; i < intCount; i++)
            {
                if (intRemoved >= arrTags.Count)
                {
                    break;
                }
                // Each pass searches from the first child for the next tag, and removes and counts
                // the first match.
                for (int j = 0; j < pathPanel.Children.Count; j++)
                {
                    if (pathPanel.Children[j].GetType() == typeof(ClickablePath) && ((ClickablePath)pathPanel.Children[j]).tagid == Convert.ToInt32(arrTags[intRemoved]))
                    {
                        pathPanel.Children.Remove((ClickablePath)pathPanel.Children[j]);
                        intRemoved++;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when intSubDirNo is intDirNo itself or one of its ancestors in _fromFile,
        /// by walking DirNo links upward. Example: target 11 sits under 8, which sits under 5.
        /// Moving folder 5 checks 11, then 8, then 5, which matches. The walk stops at 0 or below,
        /// or when a folder row is missing.
        /// </summary>
        private bool IsSameOrBelow(int intDirNo, int intSubDirNo)
        {
            int intCurrent = intDirNo;
            while (intCurrent > 0)
            {
                if (intCurrent == intSubDirNo)
                {
                    return true;
                }
                object objParent = DallaRa.DBModule.GetExecuteScalar("Select DirNo from LeoPalmData where SubDirNo=@p1", new string[] { "@p1" }, new object[] { intCurrent }, @"Data\" + _fromFile, false);
                if (objParent == null || objParent == DBNull.Value)
                {
                    return false;
                }
                intCurrent = Convert.ToInt32(objParent);
            }
            return false;
        }

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted SQL literal. Example:
        /// O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Creates LeoPalmDataLog in _fromFile when the file lacks it. The delete, cut and rename
        /// paths insert into it and would fail without it.
        /// </summary>
        private void OnCheckLogTable()
        {
            // List all tables:
            DataTable dtTables = DallaRa.DBModule.GetDataTableSchema("Tables", @"Data//" + _fromFile, false);
            // Schema rows are filtered by Table_Name with DataTable.Select, and no match means the
            // log table is absent.
            if (dtTables.Select("Table_Name ='" + "LeoPalmDataLog" + "' ").Length < 1)
            {
                DallaRa.DBModule.GetExecuteNonQuery("CREATE TABLE " + "LeoPalmDataLog" + "(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT,Remark TEXT,Action Text)", @"Data//" + _fromFile, false);
            }
        }

        /// <summary>
        /// LoginAttempts chooses between the local and the remote cut.
        /// </summary>
        private void OnCutPaste()
        {
            if (GlobalState.LoginAttempts == 0)
            {
                OnCutLocal();
            }
            else
            {
                OnCutRemote();
            }
        }

        /// <summary>
        /// Names with a leading "\" are folders and go to CutItem with their own number. Other
        /// names are records and go to CutDirectory with their parent number.
        /// </summary>
        private void OnCutLocal()
        {
            // The log table is checked in the source file, where the move or delete writes its log
            // rows.
            OnCheckLogTable();
            if (_from.StartsWith("\\"))
            {
                CutItem(_tagSubDirFrom, _pasteTo, _from);
            }
            else
            {
                CutDirectory(_tagFrom, _pasteTo, _from);
            }
        }

        /// <summary>
        /// Moves rows named strName out of folder intFromDirNo. OnCutLocal sends names that do not
        /// start with "\" here, so these are records. In the same file, the move is a DirNo update
        /// after a log row. Across files it is a copy into _toFile followed by a delete from
        /// _fromFile.
        /// </summary>
        internal void CutDirectory(int intFromDirNo, int intToDirNo, string strName)
        {
            // Timestamps are stored as text in dd/MM/yyyy HH:mm:ss format, using the local clock.
            string strModifyDate = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            string strQuery;
            if (_fromFile == _toFile)
            {
                // The log row has to be written before the update. After the update, the row no
                // longer matches the old DirNo.
                strQuery = "Insert into LeoPalmDataLog(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate,Action,Remark) select DirNo,SubDirName,SubDirNo,SubDirDetail,'" + strModifyDate + "','Cut','" + _pasteTo + "' from LeoPalmData where DirNo=" + intFromDirNo + " and SubDirName like '" + SqlText(strName) + "'";
                DallaRa.DBModule.GetExecuteNonQuery(strQuery, @"Data\" + _fromFile, false);
                // Every row of that name in the source folder moves, so records that share a name
                // move together.
                strQuery = "Update LeoPalmData set DirNo=" + intToDirNo + ", ModifyDate='" + strModifyDate + "' where dirno=" + intFromDirNo + " and subdirname='" + SqlText(strName) + "'";
                DallaRa.DBModule.GetExecuteNonQuery(strQuery, @"Data\" + _fromFile, false);
                return;
            }
            // _pasteTo and _from are passed here, and these are the same values OnCutLocal handed
            // in as intToDirNo and strName.
            OnCopyItem(intFromDirNo, _pasteTo, _from);
            // SubDirNo 0 limits the delete to record rows of that name in the source folder.
            OnDeleteItem(intFromDirNo, 0, _from);
        }

        /// <summary>
        /// Handles names that start with "\", which are folders matched by their SubDirNo. In the
        /// same file, only the folder row's DirNo changes, and its contents follow because they
        /// point at its SubDirNo. Across files, the whole tree is copied and then deleted.
        /// </summary>
        internal void CutItem(int intSubDirNo, int intToDirNo, string strName)
        {
            string strModifyDate = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            string strQuery;
            if (_fromFile == _toFile)
            {
                // The loop check runs only within one file. Across files the copy is written to a
                // different table.
                if (IsSameOrBelow(intToDirNo, intSubDirNo))
                {
                    MessageBox.Show("A group cannot be moved into itself.");
                    return;
                }
                strQuery = "Insert into LeoPalmDataLog(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate,Action,Remark) select DirNo,SubDirName,SubDirNo,SubDirDetail,'" + strModifyDate + "','Cut','" + _pasteTo + "' from LeoPalmData where SubDirNo=" + intSubDirNo + " and SubDirName like '" + SqlText(strName) + "'";
                DallaRa.DBModule.GetExecuteNonQuery(strQuery, @"Data\" + _fromFile, false);
                strQuery = "Update LeoPalmData set DirNo=" + intToDirNo + ", ModifyDate='" + strModifyDate + "' where SubDirNo=" + intSubDirNo + " and subdirname='" + SqlText(strName) + "'";
                DallaRa.DBModule.GetExecuteNonQuery(strQuery, @"Data\" + _fromFile, false);
                return;
            }
            // _tagSubDirFrom and _from are the same values OnCutLocal passed in as intSubDirNo and
            // strName.
            OnCopyDirectory(_tagSubDirFrom, _pasteTo, _from);
            // The copy reads the source tree first, and only after it does the source tree get
            // removed from _fromFile.
            OnDeleteDirectory(_tagSubDirFrom);
        }

        /// <summary>
        /// Deletes one row, after logging it, from _fromFile. A negative intDirNo does nothing. For
        /// a folder name, which starts with "\", the delete is skipped while any row still has
        /// DirNo equal to intSubDirNo.
        /// </summary>
        private void OnDeleteItem(int intDirNo, int intSubDirNo, string strName)
        {
            string strQuery = "";
            DataTable dtRows = new DataTable();
            bool boolDelete = true;
            if (intDirNo > -1)
            {
                if (strName.StartsWith("\\"))
                {
                    // Any row whose DirNo is intSubDirNo is a child of the folder, and its
                    // presence blocks the delete.
                    strQuery = "Select * from LeoPalmData where DirNo=" + intSubDirNo;
                    dtRows = DallaRa.DBModule.GetDataTable(strQuery, @"Data\" + _fromFile, false);
                    if (dtRows.Rows.Count > 0)
                    {
                        boolDelete = false;
                    }
                    else
                    {
                        boolDelete = true;
                    }
                }
                if (boolDelete)
                {
                    string strModifyDate = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                    strQuery = "Insert into LeoPalmDataLog(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate,Action) select DirNo,SubDirName,SubDirNo,SubDirDetail,'" + strModifyDate + "','Delete' from LeoPalmData where DirNo=" + intDirNo + " and SubDirName like '" + SqlText(strName) + "' and SubDirNo=" + intSubDirNo;
                    DallaRa.DBModule.GetExecuteNonQuery(strQuery, @"Data\" + _fromFile, false);
                    // This delete is parameterised, while the log insert above matches with LIKE,
                    // so a name containing % or _ can log a different set of rows than it deletes.
                    strQuery = "Delete from LeoPalmData where DirNo=@p1 and subdirno=@p2 and subdirname=@p3";
                    string[] strPar = new string[3];
                    // The parameter names @p1 to @p3 line up with obj[0] to obj[2].
                    for (int i = 0; i < strPar.Length; i++)
                    {
                        strPar[i] = "@p" + (i + 1);
                    }
                    object[] obj = new object[strPar.Length];
                    obj[0] = intDirNo;
                    obj[1] = intSubDirNo;
                    obj[2] = strName;
                    DallaRa.DBModule.GetExecuteNonQuery(strQuery, strPar, obj, @"Data\" + _fromFile, false);
                }
            }
        }

        /// <summary>
        /// Deletes a folder and everything beneath it in _fromFile, and returns the folder's parent
        /// number. Step one walks the tree breadth first: hashDirs is a queue keyed 0, 1, 2 and so
        /// on, and intVisited is the read position. Example: deleting folder 5, which holds folders
        /// 8 and 9, where 8 holds 11, gives the queue {0:5, 1:8, 2:9, 3:11}. Step two deletes every
        /// row whose DirNo is in the queue, which covers records and folder rows alike. Step three
        /// logs and removes the folder's own row, whose SubDirNo is 5.
        /// </summary>
        private int OnDeleteDirectory(int intSubDirNo)
        {
            string strQuery = "";
            DataTable dtRows = new DataTable();
            int intParentDirNo = 0;
            Hashtable hashDirs = new Hashtable();
            int intAdded = 0;
            int intVisited = 0;
            // A negative number, such as the -1 of a database entry, deletes nothing and returns
            // 0.
            if (intSubDirNo > -1)
            {
                int intDirNo = intSubDirNo;
                hashDirs.Add(intAdded, intDirNo);
                intAdded++;
                // The loop ends when nothing new was added since the last read, that is when
                // intAdded equals intVisited. A folder with no subfolders therefore runs the loop
                // exactly once.
                do
                {
                    intVisited++;
                    // Only folder rows, with SubDirNo above 0, extend the queue. Records are
                    // removed later through their DirNo.
                    strQuery = "Select * from LeoPalmData where DirNo=" + intDirNo + " and SubDirNo>0";
                    dtRows = DallaRa.DBModule.GetDataTable(strQuery, @"Data\" + _fromFile, false);
                    if (dtRows.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtRows.Rows.Count; i++)
                        {
                            hashDirs.Add(intAdded, Convert.ToInt32(dtRows.Rows[i]["SubDirNo"]));
                            intAdded++;
                        }
                    }
                    // This only moves forward while unread entries remain, so hashDirs is never
                    // read past its end.
                    if (intVisited < intAdded)
                    {
                        intDirNo = Convert.ToInt32(hashDirs[intVisited]);
                    }
                } while (intAdded != intVisited);
                string strModifyDate = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                // hashDirs keys run from 0 to Count-1 with no gaps, so reading by i reaches each
                // queued folder once.
                for (int i = 0; i < hashDirs.Count; i++)
                {
                    strQuery = "Delete from LeoPalmData where DirNo=" + Convert.ToInt32(hashDirs[i]);
                    DallaRa.DBModule.GetExecuteNonQuery(strQuery, @"Data\" + _fromFile, false);
                }
                // The log insert and the parent lookup have to run before the delete on the next
                // lines. Once that delete runs, no row has this SubDirNo, the log gets nothing,
                // and the scalar comes back empty.
                strQuery = "Insert into LeoPalmDataLog(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate,Action) select DirNo,SubDirName,SubDirNo,SubDirDetail,'" + strModifyDate + "','Delete' from LeoPalmData where SubDirNo=" + intSubDirNo;
                DallaRa.DBModule.GetExecuteNonQuery(strQuery, @"Data\" + _fromFile, false);
                strQuery = "Select DirNo from LeoPalmData where SubDirNo=" + intSubDirNo;
                intParentDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(strQuery, @"Data\" + _fromFile, false));
                strQuery = "Delete from LeoPalmData where SubDirNo=" + intSubDirNo;
                DallaRa.DBModule.GetExecuteNonQuery(strQuery, @"Data\" + _fromFile, false);
            }
            return intParentDirNo;
        }

        private void OnCutRemote()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            string strParameters = "";
            if (_from.StartsWith("\\"))
            {
                // A folder sends its own number as copydirno, and a record sends its parent
                // number. file is databaseName, the file being shown.
                strParameters = "username=" + GlobalState.CurrentUserName + "&copydirno=" + _tagSubDirFrom + "&pasteindir=" + _pasteTo + "&name=" + _from + "&file=" + databaseName;
            }
            else
            {
                strParameters = "username=" + GlobalState.CurrentUserName + "&copydirno=" + _tagFrom + "&pasteindir=" + _pasteTo + "&name=" + _from + "&file=" + databaseName;
            }
            // The service answers with a JSON array whose first object carries Status and Message.
            // The view refreshes only when the response is not empty. The wait cursor is cleared
            // in either case.
            string strResponse = objRemoteAccess.PostApiRequest("CutPaste_Data_FromRoot0", strParameters);
            if (strResponse.Length > 0)
            {
                object objJsonData = JsonConvert.DeserializeObject(strResponse);
                JArray arrRawData = (JArray)objJsonData;
                int intStatus = (int)((JObject)arrRawData[0]).GetValue("Status");
                string strMessage = (string)((JObject)arrRawData[0]).GetValue("Message");
                RefreshView();
                MessageBox.Show("Done");
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// LoginAttempts chooses between the local and the remote copy.
        /// </summary>
        private void OnCopyPaste()
        {
            if (GlobalState.LoginAttempts == 0)
            {
                OnCopyLocal();
            }
            else
            {
                OnCopyRemote();
            }
        }

        private void OnCopyLocal()
        {
            // Copy reads the _to fields set by the Copy entry. Folders are found by own number and
            // records by parent number.
            if (_to.StartsWith("\\"))
            {
                OnCopyDirectory(_tagSubDirTo, _pasteTo, _to);
            }
            else
            {
                OnCopyItem(_tagTo, _pasteTo, _to);
            }
        }

        /// <summary>
        /// Copies one record, a row with SubDirNo 0, into intToDirNo of _toFile. An exact duplicate
        /// with the same name and detail is not inserted a second time. The same name with
        /// different detail is stored as "name_dd/MM/yyyy HH:mm:ss".
        /// </summary>
        private void OnCopyItem(int intFromDirNo, int intToDirNo, string strName)
        {
            string strModifyDate = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            // The detail comes from the first matching row in the source folder of _fromFile.
            string strQuery = "Select SubDirDetail from LeoPalmData where dirno=" + intFromDirNo + " and subdirname='" + SqlText(strName) + "'";
            // ToString() throws when no row matches, because the scalar is then null.
            string strDetail = DallaRa.DBModule.GetExecuteScalar(strQuery, @"Data\" + _fromFile, false).ToString();
            // The first check looks in the target folder of _toFile by name only.
            strQuery = "Select count(*) from LeoPalmData where dirno=" + intToDirNo + " and subdirname='" + SqlText(strName) + "'";
            int intCount = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(strQuery, @"Data\" + _toFile, false));
            if (intCount == 0)
            {
                strQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate) values(@p1,@p2,@p3,@p4,@p5)";
                string[] strPar = new string[5];
                for (int i = 0; i < strPar.Length; i++)
                {
                    strPar[i] = "@p" + (i + 1);
                }
                object[] obj = new object[strPar.Length];
                obj[0] = intToDirNo;
                obj[1] = strName;
                obj[2] = 0;
                obj[3] = strDetail;
                obj[4] = strModifyDate;
                DallaRa.DBModule.GetExecuteNonQuery(strQuery, strPar, obj, @"Data\" + _toFile, false);
                return;
            }
            // The second check adds the detail. A match means an identical copy already exists,
            // and nothing is inserted.
            strQuery = "Select count(*) from LeoPalmData where dirno=" + intToDirNo + " and subdirname='" + SqlText(strName) + "' and SubDirDetail='" + SqlText(strDetail) + "'";
            intCount = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(strQuery, @"Data\" + _toFile, false));
            if (intCount == 0)
            {
                strQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate) values(@p1,@p2,@p3,@p4,@p5)";
                string[] strPar = new string[5];
                for (int i = 0; i < strPar.Length; i++)
                {
                    strPar[i] = "@p" + (i + 1);
                }
                object[] obj = new object[strPar.Length];
                obj[0] = intToDirNo;
                // Example: a record "ChartA" that clashes becomes "ChartA_" followed by the
                // timestamp in dd/MM/yyyy HH:mm:ss form.
                obj[1] = strName + "_" + strModifyDate;
                obj[2] = 0;
                obj[3] = strDetail;
                obj[4] = strModifyDate;
                DallaRa.DBModule.GetExecuteNonQuery(strQuery, strPar, obj, @"Data\" + _toFile, false);
            }
        }

        /// <summary>
        /// Copies the folder intSubDirNo from _fromFile into folder intToDirNo in _toFile. New
        /// folder numbers start at Max(SubDirNo)+1 in the target file. Example: the target's
        /// highest number is 12, and folder 5 holds folders 8 and 9. Then 5 maps to 13, 8 maps to
        /// 14 and 9 maps to 15. hashSourceDirs[i] and hashTargetDirs[i] always hold one old-to-new
        /// pair at the same index.
        /// </summary>
        private void OnCopyDirectory(int intSubDirNo, int intToDirNo, string strName)
        {
            string strModifyDate = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            Hashtable hashSourceDirs = new Hashtable();
            Hashtable hashTargetDirs = new Hashtable();
            Hashtable hashParentDirs = new Hashtable();
            // The source folder row is looked up by its own number, and its DirNo and SubDirNo
            // start the mapping.
            string strQuery = "Select * from LeoPalmData where subdirno=" + intSubDirNo;
            DataTable dtRows = new DataTable();
            dtRows = DallaRa.DBModule.GetDataTable(strQuery, @"Data\" + _fromFile, false);
            // Numbers are taken from the target file, because the new rows are written there.
            strQuery = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
            int intNextSubDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(strQuery, @"Data\" + _toFile, false));
            int intIndex = 0;
            int intDirNo = 0;
            // The name is checked against the target folder in _toFile, and the result chooses
            // between a fresh copy and a merge.
            strQuery = "Select count(*) from LeoPalmData where DirNo=" + intToDirNo + " and SubDirName='" + SqlText(strName) + "'";
            int intCount = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(strQuery, @"Data\" + _toFile, false));
            string[] strPar;
            object[] obj;
            // No folder of this name exists at the target, so the whole tree is copied with fresh
            // numbers.
            if (intCount == 0)
            {
                // This needs the source folder row to exist. With zero rows, Rows[0] throws.
                hashParentDirs.Add(intIndex, Convert.ToInt32(dtRows.Rows[0]["DirNo"]));
                hashSourceDirs.Add(intIndex, Convert.ToInt32(dtRows.Rows[0]["SubDirNo"]));
                hashTargetDirs.Add(intIndex, intNextSubDirNo);
                intIndex++;
                intNextSubDirNo++;
                // hashSourceDirs grows while this loop runs, so the count is read again on every
                // pass. That makes the loop a breadth-first walk of all nested folders.
                for (int i = 0; i < hashSourceDirs.Count; i++)
                {
                    intDirNo = Convert.ToInt32(hashSourceDirs[i]);
                    strQuery = "Select * from LeoPalmData where DirNo=" + intDirNo + " and SubDirNo>0";
                    dtRows = new DataTable();
                    dtRows = DallaRa.DBModule.GetDataTable(strQuery, @"Data\" + _fromFile, false);
                    for (int j = 0; j < dtRows.Rows.Count; j++)
                    {
                        hashParentDirs.Add(intIndex, Convert.ToInt32(dtRows.Rows[j]["DirNo"]));
                        hashSourceDirs.Add(intIndex, Convert.ToInt32(dtRows.Rows[j]["SubDirNo"]));
                        hashTargetDirs.Add(intIndex, intNextSubDirNo);
                        intIndex++;
                        intNextSubDirNo++;
                    }
                }
                // The new folder row takes strName, an empty detail and the new root number, under
                // intToDirNo.
                strQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate) values(@p1,@p2,@p3,@p4,@p5)";
                strPar = new string[5];
                for (int i = 0; i < strPar.Length; i++)
                {
                    strPar[i] = "@p" + (i + 1);
                }
                obj = new object[strPar.Length];
                obj[0] = intToDirNo;
                obj[1] = strName;
                obj[2] = Convert.ToInt32(hashTargetDirs[0]);
                obj[3] = "";
                obj[4] = strModifyDate;
                DallaRa.DBModule.GetExecuteNonQuery(strQuery, strPar, obj, @"Data\" + _toFile, false);
                // Copies every row of each source folder into its mapped target folder. A
                // subfolder row gets the new number of that subfolder from the mapping. A record
                // row keeps SubDirNo 0.
                for (int i = 0; i < hashSourceDirs.Count; i++)
                {
                    intDirNo = Convert.ToInt32(hashSourceDirs[i]);
                    // intToDirNo is reused here as the mapped target for each source folder in
                    // turn.
                    intToDirNo = Convert.ToInt32(hashTargetDirs[i]);
                    strQuery = "Select * from LeoPalmData where DirNo=" + intDirNo;
                    dtRows = new DataTable();
                    dtRows = DallaRa.DBModule.GetDataTable(strQuery, @"Data\" + _fromFile, false);
                    for (int j = 0; j < dtRows.Rows.Count; j++)
                    {
                        if (Convert.ToInt32(dtRows.Rows[j]["SubDirNo"]) > 0)
                        {
                            // A linear search pairs the subfolder's old number with its new one.
                            for (int k = 0; k < hashSourceDirs.Count; k++)
                            {
                                if (Convert.ToInt32(dtRows.Rows[j]["SubDirNo"]) == Convert.ToInt32(hashSourceDirs[k]))
                                {
                                    // All numbers are assigned by now, so intNextSubDirNo is
                                    // reused as the SubDirNo to write.
                                    intNextSubDirNo = Convert.ToInt32(hashTargetDirs[k]);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            intNextSubDirNo = 0;
                        }
                        strQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate) values(@p1,@p2,@p3,@p4,@p5)";
                        strPar = new string[5];
                        for (int p = 0; p < strPar.Length; p++)
                        {
                            strPar[p] = "@p" + (p + 1);
                        }
                        obj = new object[strPar.Length];
                        obj[0] = intToDirNo;
                        obj[1] = dtRows.Rows[j]["SubDirName"];
                        obj[2] = intNextSubDirNo;
                        obj[3] = dtRows.Rows[j]["SubDirDetail"];
                        obj[4] = strModifyDate;
                        DallaRa.DBModule.GetExecuteNonQuery(strQuery, strPar, obj, @"Data\" + _toFile, false);
                    }
                }
                return;
            }
            // A folder of the same name already exists at the target, so the copy merges into it.
            // That folder's existing SubDirNo becomes the target of the root mapping.
            strQuery = "Select SubDirNo from LeoPalmData where DirNo=" + intToDirNo + " and SubDirName='" + SqlText(strName) + "'";
            intToDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(strQuery, @"Data\" + _toFile, false));
            // dtRows still holds the source folder row from the first query, because this branch
            // has not reassigned it.
            hashSourceDirs.Add(intIndex, Convert.ToInt32(dtRows.Rows[0]["SubDirNo"]));
            hashTargetDirs.Add(intIndex, intToDirNo);
            intIndex++;
            // Walks every nested source folder breadth first, like the fresh copy above, and the
            // loop grows as entries are added.
            for (int i = 0; i < hashSourceDirs.Count; i++)
            {
                intDirNo = Convert.ToInt32(hashSourceDirs[i]);
                strQuery = "Select * from LeoPalmData where DirNo=" + intDirNo + " and SubDirNo>0";
                dtRows = new DataTable();
                dtRows = DallaRa.DBModule.GetDataTable(strQuery, @"Data\" + _fromFile, false);
                for (int j = 0; j < dtRows.Rows.Count; j++)
                {
                    // A subfolder whose name already exists in the mapped target reuses that
                    // folder's number. Any other subfolder takes the next free number.
                    strQuery = "Select count(*) from LeoPalmData where DirNo=" + intToDirNo + " and SubDirName='" + SqlText(dtRows.Rows[j]["SubDirName"].ToString()) + "'";
                    intCount = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(strQuery, @"Data\" + _toFile, false));
                    if (intCount == 0)
                    {
                        hashSourceDirs.Add(intIndex, Convert.ToInt32(dtRows.Rows[j]["SubDirNo"]));
                        // intNextSubDirNo still holds the Max+1 value read at the start, because
                        // this branch does not advance it before this loop.
                        hashTargetDirs.Add(intIndex, intNextSubDirNo);
                        intIndex++;
                        intNextSubDirNo++;
                    }
                    else
                    {
                        strQuery = "Select SubDirNo from LeoPalmData where DirNo=" + intToDirNo + " and SubDirName='" + SqlText(dtRows.Rows[j]["SubDirName"].ToString()) + "'";
                        int intExistingSubDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(strQuery, @"Data\" + _toFile, false));
                        hashSourceDirs.Add(intIndex, Convert.ToInt32(dtRows.Rows[j]["SubDirNo"]));
                        hashTargetDirs.Add(intIndex, intExistingSubDirNo);
                        intIndex++;
                    }
                }
            }
            // The second pass copies rows folder by folder, using the finished mapping.
            for (int i = 0; i < hashSourceDirs.Count; i++)
            {
                intDirNo = Convert.ToInt32(hashSourceDirs[i]);
                intToDirNo = Convert.ToInt32(hashTargetDirs[i]);
                strQuery = "Select * from LeoPalmData where DirNo=" + intDirNo;
                dtRows = new DataTable();
                dtRows = DallaRa.DBModule.GetDataTable(strQuery, @"Data\" + _fromFile, false);
                for (int j = 0; j < dtRows.Rows.Count; j++)
                {
                    // Subfolder rows get their mapped number, and records get 0.
                    if (Convert.ToInt32(dtRows.Rows[j]["SubDirNo"]) > 0)
                    {
                        for (int k = 0; k < hashSourceDirs.Count; k++)
                        {
                            if (Convert.ToInt32(dtRows.Rows[j]["SubDirNo"]) == Convert.ToInt32(hashSourceDirs[k]))
                            {
                                intNextSubDirNo = Convert.ToInt32(hashTargetDirs[k]);
                                break;
                            }
                        }
                    }
                    else
                    {
                        intNextSubDirNo = 0;
                    }
                    // When a name clashes inside a merge, rows with the same detail are skipped. A
                    // record with different detail is added as name + "_" + timestamp, so nothing
                    // at the target is overwritten.
                    strQuery = "Select count(*) from LeoPalmData where DirNo=" + intToDirNo + " and SubDirName='" + SqlText(dtRows.Rows[j]["SubDirName"].ToString()) + "'";
                    intCount = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(strQuery, @"Data\" + _toFile, false));
                    if (intCount == 0)
                    {
                        strQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate) values(@p1,@p2,@p3,@p4,@p5)";
                        strPar = new string[5];
                        for (int p = 0; p < strPar.Length; p++)
                        {
                            strPar[p] = "@p" + (p + 1);
                        }
                        obj = new object[strPar.Length];
                        obj[0] = intToDirNo;
                        obj[1] = dtRows.Rows[j]["SubDirName"];
                        obj[2] = intNextSubDirNo;
                        obj[3] = dtRows.Rows[j]["SubDirDetail"];
                        obj[4] = strModifyDate;
                        DallaRa.DBModule.GetExecuteNonQuery(strQuery, strPar, obj, @"Data\" + _toFile, false);
                    }
                    else
                    {
                        strQuery = "Select count(*) from LeoPalmData where DirNo=" + intToDirNo + " and SubDirName='" + SqlText(dtRows.Rows[j]["SubDirName"].ToString()) + "' and SubDirDetail='" + SqlText(dtRows.Rows[j]["SubDirDetail"].ToString()) + "'";
                        intCount = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(strQuery, @"Data\" + _toFile, false));
                        if (intCount == 0)
                        {
                            strQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate) values(@p1,@p2,@p3,@p4,@p5)";
                            strPar = new string[5];
                            for (int p = 0; p < strPar.Length; p++)
                            {
                                strPar[p] = "@p" + (p + 1);
                            }
                            obj = new object[strPar.Length];
                            obj[0] = intToDirNo;
                            obj[1] = dtRows.Rows[j]["SubDirName"].ToString() + "_" + strModifyDate;
                            obj[2] = intNextSubDirNo;
                            obj[3] = dtRows.Rows[j]["SubDirDetail"];
                            obj[4] = strModifyDate;
                            DallaRa.DBModule.GetExecuteNonQuery(strQuery, strPar, obj, @"Data\" + _toFile, false);
                        }
                    }
                }
            }
        }

        private void OnCopyRemote()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            string strParameters = "";
            if (_to.StartsWith("\\"))
            {
                // A folder copy sends its own number and a record copy sends its parent number,
                // both taken from the _to fields.
                strParameters = "username=" + GlobalState.CurrentUserName + "&copydirno=" + _tagSubDirTo + "&pasteindir=" + _pasteTo + "&name=" + _to + "&file=" + databaseName;
            }
            else
            {
                strParameters = "username=" + GlobalState.CurrentUserName + "&copydirno=" + _tagTo + "&pasteindir=" + _pasteTo + "&name=" + _to + "&file=" + databaseName;
            }
            string strResponse = objRemoteAccess.PostApiRequest("CopyPaste_Data_FromRoot0", strParameters);
            if (strResponse.Length > 0)
            {
                object objJsonData = JsonConvert.DeserializeObject(strResponse);
                JArray arrRawData = (JArray)objJsonData;
                int intStatus = (int)((JObject)arrRawData[0]).GetValue("Status");
                string strMessage = (string)((JObject)arrRawData[0]).GetValue("Message");
                RefreshView();
                MessageBox.Show("Done");
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// The paste target is always the folder now shown in databaseName. After one paste, the
        /// mode resets to 0 and the paste button turns off, so each cut or copy is pasted once.
        /// </summary>
        private void OnPaste_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // The target is the folder being listed, and the target file is the one being shown.
            _pasteTo = _dirno;
            _toFile = databaseName;
            if (_mode == 1)
            {
                OnCutPaste();
                pasteButton.IsEnabled = false;
                _mode = 0;
            }
            else if (_mode == 2)
            {
                OnCopyPaste();
                pasteButton.IsEnabled = false;
                _mode = 0;
            }
            // The refresh also runs when _mode is 0, so pressing paste with nothing pending only
            // reloads the list.
            RefreshView();
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Counts the rows under intDirNo at every depth: its own rows plus the rows of each nested
        /// folder, found breadth first. Folder rows are counted as well as records. Example: folder
        /// 0 holds records A and B and folder 7, and folder 7 holds record C. The rows are A, B,
        /// folder 7 and C, so the count is 4.
        /// </summary>
        internal int CountRecords(int intDirNo, DataTable dtAll)
        {
            int intCount = 0;
            // The first pass fills the queue with the direct subfolders of intDirNo.
            DataRow[] rows = dtAll.Select("DirNo=" + intDirNo + " and SubDirNo>0", "SubDirName ASC");
            Hashtable hashSubDirs = new Hashtable();
            int intIndex = 0;
            if (rows.Length > 0)
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    hashSubDirs.Add(intIndex, Convert.ToInt32(rows[i]["SubDirNo"]));
                    intIndex++;
                }
            }
            // Rows whose DirNo is the folder include both records and subfolder rows, and all of
            // them are counted.
            rows = dtAll.Select("DirNo=" + intDirNo, "SubDirName ASC");
            intCount = rows.Length;
            if (hashSubDirs.Count > 0)
            {
                int intVisited = 0;
                // This is a do-loop and needs at least one entry, which the check on
                // hashSubDirs.Count above guarantees.
                do
                {
                    intDirNo = Convert.ToInt32(hashSubDirs[intVisited]);
                    rows = dtAll.Select("DirNo=" + intDirNo + " and SubDirNo>0", "SubDirName ASC");
                    if (rows.Length > 0)
                    {
                        for (int i = 0; i < rows.Length; i++)
                        {
                            hashSubDirs.Add(intIndex, Convert.ToInt32(rows[i]["SubDirNo"]));
                            intIndex++;
                        }
                    }
                    rows = dtAll.Select("DirNo=" + intDirNo, "SubDirName ASC");
                    intCount += rows.Length;
                    intVisited++;
                } while (intVisited < hashSubDirs.Count);
            }
            return intCount;
        }

        /// <summary>
        /// In local mode, _tagFrom equal to -1 means a database-file entry was chosen, and the .db
        /// file itself is deleted. Any other value deletes the folder tree numbered by
        /// _tagSubDirFrom. Remote mode passes the call to the account service.
        /// </summary>
        private void OnDelete()
        {
            if (GlobalState.LoginAttempts == 0)
            {
                if (_tagFrom == -1)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    // The path is CalculationHelpers.Label, then \Data\, the file name and .db. A
                    // missing file changes nothing apart from the cursor.
                    string strPath = CalculationHelpers.Label + @"\Data\" + _fromFile + ".db";
                    if (File.Exists(strPath))
                    {
                        File.Delete(strPath);
                        // The files are listed again so that the deleted one disappears.
                        OnLoadDatabases();
                    }
                    Mouse.OverrideCursor = null;
                    return;
                }
                // lastindexno was copied into _tagSubDirFrom by the menu, so the tree under that
                // folder is removed.
                OnDeleteDirectory(_tagSubDirFrom);
                RefreshView();
                return;
            }
            OnGroupDirectionDelete();
        }

        /// <summary>
        /// Remote folder delete. It sends the folder's own number as dirno together with the
        /// current file, and the view refreshes only when the reply is not empty.
        /// </summary>
        private void OnGroupDirectionDelete()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            string strParameters = "username=" + GlobalState.CurrentUserName + "&dirno=" + _tagSubDirFrom + "&file=" + databaseName;
            string strResponse = objRemoteAccess.PostApiRequest("DeleteDirOnDirSelection_FromRoot0", strParameters);
            if (strResponse.Length > 0)
            {
                object objJsonData = JsonConvert.DeserializeObject(strResponse);
                JArray arrRawData = (JArray)objJsonData;
                int intStatus = (int)((JObject)arrRawData[0]).GetValue("Status");
                string strMessage = (string)((JObject)arrRawData[0]).GetValue("Message");
                RefreshView();
                MessageBox.Show("Done");
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Record delete. _tagSubDirFrom holds the parent number here, and SubDirNo 0 limits the
        /// local delete to records.
        /// </summary>
        private void OnGroupDelete()
        {
            if (GlobalState.LoginAttempts == 0)
            {
                OnDeleteItem(_tagSubDirFrom, 0, _from);
                RefreshView();
            }
            else
            {
                OnGroupDetailsDelete();
            }
        }

        /// <summary>
        /// Delete on Selection
        /// </summary>
        private void OnGroupDetailsDelete()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // Sends the parent number as dirno, subdirno 0 and the record name.
            string strParameters = "username=" + GlobalState.CurrentUserName + "&dirno=" + _tagSubDirFrom + "&subdirno=0&subdirname=" + _from + "&file=" + databaseName;
            string strResponse = objRemoteAccess.PostApiRequest("DeleteUserDataOnSelection_FromRoot0", strParameters);
            if (strResponse.Length > 0)
            {
                object objJsonData = JsonConvert.DeserializeObject(strResponse);
                JArray arrRawData = (JArray)objJsonData;
                int intStatus = (int)((JObject)arrRawData[0]).GetValue("Status");
                string strMessage = (string)((JObject)arrRawData[0]).GetValue("Message");
                RefreshView();
                MessageBox.Show("Done");
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// LoginAttempts 0 is the local SQLite mode, handled by OnCreateGroupRemote. Any other
        /// value posts to the account service.
        /// </summary>
        private void OnCreateGroup_Click(object sender, RoutedEventArgs e)
        {
            if (GlobalState.LoginAttempts == 0)
            {
                OnCreateGroupRemote();
            }
            else
            {
                OnCreateGroupDetails();
            }
        }

        private void OnCreateGroupRemote()
        {
            // At the database-list level (-1), the new name creates a new .db file with empty data
            // and log tables. Inside a file, it adds a folder row instead.
            if (_dirno == -1)
            {
                DialogOutcome x = InputDialog.Show(new string[] { "Enter the name of the 'Group' that you want to Create.",
             "Create Group"});

                if (x.Result == MessageBoxResult.OK)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    string name = x.Message;

                    // The new file goes under InstallFolder\DataBase\Data, and both tables are
                    // then created through the Data\ name.
                    string strDbPath = GlobalState.InstallFolder + @"\DataBase\Data\" + name.Replace(@"\", "") + ".db";

                    DallaRa.DBModule.CreateSqLiteDB(strDbPath);
                    // The log table has the same columns plus Remark and Action, matching what
                    // OnCheckLogTable creates.
                    string strQuery = "CREATE TABLE " + "LeoPalmData" + "(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT)";
                    string strDatabase = @"Data\" + name.Replace(@"\", "");
                    DallaRa.DBModule.GetExecuteNonQuery(strQuery, strDatabase, false);
                    strQuery = "CREATE TABLE " + "LeoPalmDataLog" + "(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT,Remark TEXT,Action Text)";
                    strDatabase = @"Data\" + name.Replace(@"\", "");
                    DallaRa.DBModule.GetExecuteNonQuery(strQuery, strDatabase, false);
                    // The database list is reloaded so that the new file appears.
                    OnLoadDatabases();
                    Mouse.OverrideCursor = null;
                }
            }
            else
            {
                DialogOutcome x = InputDialog.Show(new string[]{ "Enter the name of the 'Group' that you want to Create.",
                 "Create Group"});

                if (x.Result == MessageBoxResult.OK)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    DateTime dtNow = DateTime.Now;
                    string strModifyDate = dtNow.ToString("dd/MM/yyyy HH:mm:ss");

                    string strGroupName = x.Message.Replace(@"\", "");
                    // Folder names are stored with one leading "\" and no other backslashes.
                    // Example: "Clients" is stored as "\Clients".
                    strGroupName = @"\" + strGroupName;

                    // The duplicate check uses the exact stored name, with its leading "\", within
                    // the listed folder only.
                    string _query = "Select count(*) from LeoPalmData"
                               + " where dirno=" + _dirno + " and SubDirName='" + SqlText(strGroupName) + "'";
                    int intExisting = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(_query, @"Data\" + databaseName, false));
                    if (intExisting == 0)
                    {
                        // The next folder number is file-wide, Max+1 or 1 for an empty table, so
                        // folder numbers are unique across the whole file.
                        _query = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
                        int intNextSubDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(_query, @"Data\" + databaseName, false));

                        _query = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate) values(@p1,@p2,@p3,@p4,@p5)";
                        string[] strPar = new string[5];
                        for (int i = 0; i <= strPar.Length - 1; i++)
                        {
                            strPar[i] = "@p" + (i + 1);
                        }
                        object[] obj = new object[strPar.Length];
                        // The parent is the listed folder, and folder rows carry an empty detail.
                        obj[0] = _dirno;
                        obj[1] = strGroupName;
                        obj[2] = intNextSubDirNo;
                        obj[3] = "";
                        obj[4] = strModifyDate;
                        DallaRa.DBModule.GetExecuteNonQuery(_query, strPar, obj, @"Data\" + databaseName, false);
                    }
                    else
                    {
                        MessageBox.Show("Group name already exists.");
                    }
                    // The list is refreshed whether the folder was added or the name already
                    // existed.
                    RefreshView();
                    Mouse.OverrideCursor = null;
                }
            }
        }

        /// <summary>
        /// Create a group on selection
        /// </summary>
        private void OnCreateGroupDetails()
        {
            string Detail;

            DialogOutcome x = InputDialog.Show(new string[]{ "Enter the name of the 'Group' that you want to Create.",
                 "Create Group"});

            if (x.Result == MessageBoxResult.OK)
            {
                string strGroupName = x.Message.Replace(@"\", "");
                strGroupName = @"\" + strGroupName;
                Detail = "";
                Mouse.OverrideCursor = Cursors.Wait;

                // Sends the listed folder as dirno, a fixed subdirno of 1, the name with its
                // leading "\" and an empty detail.
                string strParameters = "username=" + GlobalState.CurrentUserName + "&dirno=" + _dirno + "&subdirno=1&subdirname=" + strGroupName + "&subdirdetail=" + Detail + "&file=" + databaseName;
                string strResponse = objRemoteAccess.PostApiRequest("SaveUserDataOnDir_FromRoot0", strParameters);
                if (strResponse.Length > 0)
                {
                    object objJsonData = JsonConvert.DeserializeObject(strResponse);
                    JArray arrRawData = (JArray)objJsonData;
                    int intStatus = (int)((JObject)arrRawData[0]).GetValue("Status");
                    string strMessage = (string)((JObject)arrRawData[0]).GetValue("Message");
                    RefreshView();
                    MessageBox.Show("Done");
                }
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// LoginAttempts chooses between the local and the remote rename. The leading "\" on
        /// strNewName later tells folder from record.
        /// </summary>
        private void OnAssignParametersRename(string strNewName)
        {
            if (GlobalState.LoginAttempts == 0)
            {
                OnGroupRename(strNewName);
            }
            else
            {
                OnGroupDetailsRename(strNewName);
            }
        }

        /// <summary>
        /// A name starting with "\" renames a folder row, matched by DirNo and SubDirNo. Any other
        /// name renames a record, matched additionally by its old name in _to, because records all
        /// share SubDirNo 0.
        /// </summary>
        private void OnGroupRename(string strNewName)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            OnCheckLogTable();
            string strModifyDate = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            if (strNewName.StartsWith(@"\"))
            {
                // The log row is written before the update so that it records the old name, with
                // the new name kept in Remark.
                string strLog = "Insert into " + "LeoPalmDataLog" + "(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate,Action,Remark) select DirNo,SubDirName,SubDirNo,SubDirDetail,'" + strModifyDate + "','Rename','" + SqlText(strNewName) + "' from " + "LeoPalmData" + " where DirNo=" + _tagTo + " and SubDirNo=" + _tagSubDirTo;
                DallaRa.DBModule.GetExecuteNonQuery(strLog, @"Data\" + _fromFile, false);

                // A folder is found by DirNo and its own SubDirNo, which is unique within the
                // file, so its old name is not needed.
                string _query = "Update " + "LeoPalmData" + " set SubDirName=@p1, ModifyDate=@p4 where DirNo=@p2 and SubDirNo=@p3";
                string[] strPar = new string[4];
                for (int i = 0; i <= strPar.Length - 1; i++)
                {
                    strPar[i] = "@p" + (i + 1);
                }
                object[] obj = new object[strPar.Length];
                obj[0] = strNewName;
                obj[1] = _tagTo;
                obj[2] = _tagSubDirTo;
                obj[3] = strModifyDate;
                DallaRa.DBModule.GetExecuteNonQuery(_query, strPar, obj, @"Data\" + _fromFile, false);
            }
            else
            {
                // Records all have SubDirNo 0, so the old name in _to picks out the row. The
                // update below uses the same match.
                string strLog = "Insert into " + "LeoPalmDataLog" + "(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate,Action,Remark) select DirNo,SubDirName,SubDirNo,SubDirDetail,'" + strModifyDate + "','Rename','" + SqlText(strNewName) + "' from " + "LeoPalmData" + " where DirNo=" + _tagTo + " and SubDirNo=" + _tagSubDirTo + " and SubDirName='" + SqlText(_to) + "'";
                DallaRa.DBModule.GetExecuteNonQuery(strLog, @"Data\" + _fromFile, false);

                string _query = "Update " + "LeoPalmData" + " set SubDirName=@p1, ModifyDate=@p4 where DirNo=@p2 and SubDirNo=@p3 and SubDirName=@p5";
                string[] strPar = new string[5];
                for (int i = 0; i <= strPar.Length - 1; i++)
                {
                    strPar[i] = "@p" + (i + 1);
                }
                object[] obj = new object[strPar.Length];
                obj[0] = strNewName;
                obj[1] = _tagTo;
                obj[2] = _tagSubDirTo;
                obj[3] = strModifyDate;
                // _to holds the old record name that the record menu stored.
                obj[4] = _to;
                DallaRa.DBModule.GetExecuteNonQuery(_query, strPar, obj, @"Data\" + _fromFile, false);
            }
            RefreshView();
            Mouse.OverrideCursor = null;
        }

        private void OnGroupDetailsRename(string strNewName)
        {
            // A leading "\" selects the folder rename call. Otherwise the old record name is sent
            // as oldname.
            if (strNewName.StartsWith(@"\"))
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // A folder rename sends the parent and own numbers, and the new name keeps its
                // leading "\".
                string strParameters = "username=" + GlobalState.CurrentUserName + "&dirno=" + _tagTo + "&subdirno=" + _tagSubDirTo + "&subdirname=" + strNewName + "&file=" + databaseName;
                string strResponse = objRemoteAccess.PostApiRequest("UpdateDirNameOnDirSelection_FromRoot0", strParameters);

                if (strResponse.Length > 0)
                {
                    object objJsonData = JsonConvert.DeserializeObject(strResponse);
                    JArray arrRawData = (JArray)objJsonData;
                    int intStatus = (int)((JObject)arrRawData[0]).GetValue("Status");
                    string strMessage = (string)((JObject)arrRawData[0]).GetValue("Message");
                    RefreshView();
                    MessageBox.Show("Done");
                }
                Mouse.OverrideCursor = null;
            }
            else
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // A record rename sends the parent number and the old name. No subdirno is sent.
                string strParameters = "username=" + GlobalState.CurrentUserName + "&dirno=" + _tagTo + "&oldname=" + _to + "&subdirname=" + strNewName + "&file=" + databaseName;
                string strResponse = objRemoteAccess.PostApiRequest("RenameDataOnSelection_FromRoot0", strParameters);

                if (strResponse.Length > 0)
                {
                    object objJsonData = JsonConvert.DeserializeObject(strResponse);
                    JArray arrRawData = (JArray)objJsonData;
                    int intStatus = (int)((JObject)arrRawData[0]).GetValue("Status");
                    string strMessage = (string)((JObject)arrRawData[0]).GetValue("Message");
                    RefreshView();
                    MessageBox.Show("Done");
                }
                Mouse.OverrideCursor = null;
            }
        }
        #endregion
    }
}

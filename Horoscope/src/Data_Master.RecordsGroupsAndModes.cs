/*
 * Manages a tree of records and groups kept in the LeoPalmData table of the open database, and a
 * panel for picking a backup or transfer mode. On load it sets the data root, builds the tree and
 * its menus, and creates an import dialog. The copy, add, rename and delete actions each run SQL
 * against "Data\\" + dbFileName, then clear the affected parent node and refill it with
 * LoadSubDirectories, setting isRefreshing only around the clear. A group is told apart from a
 * record by a leading backslash on its SubDirName. Most mode handlers show the options panel and
 * fill the path box and its two labels for the chosen source.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DallaRa;
namespace Horoscope
{
    public sealed partial class Data_Master : UserControl
    {
        private delegate void ProcessState(DependencyProperty p0, object p1);

        #region "Layout"

        /// <summary>
        /// CalculationHelpers.Label is set before anything else because the mode handlers below
        /// build their default paths from it. The import dialog starts out filtered to *.db, and
        /// MdbRadio_Click later switches that filter to *.mdb.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            CalculationHelpers.Label = DallaRa.GlobalFunction.SetDBPath;
            FillRootFiles4();
            BuildFileContextMenu();
            BuildFolderContextMenu();
            PopulateDatabases();
            ApplyColorTheme();
            ApplyFontFamily();
            importFileDialog = new Microsoft.Win32.OpenFileDialog();
            importFileDialog.Filter = "db Files (*.db)|*.db";
        }
        #endregion

        #region "Treeview Controls"
        /// <summary>
        /// Copies the selected node's rows into clipboardRows and keeps the node and currentDirNo
        /// as the copy source. Group names are stored with a leading backslash, so a group is
        /// matched on SubDirNo and a record on DirNo. Single quotes are doubled before the name
        /// goes into the SQL text. For example, a group shown as Stars is looked up as \Stars under
        /// SubDirNo = currentDirNo.
        /// </summary>
        private void ShowRecords(object sender, RoutedEventArgs e)
        {
            try
            {
                string sqlBL = "";

                FilterText = dbFileName;

                clipboardNode = this.selectedNode;
                clipboardSourceDirNo = currentDirNo;
                if (isGroupNodeSelected == true)
                {
                    SearchText = "\\" + GetItemName(clipboardNode.Header);
                    sqlBL = "Select * from LeoPalmData where SubDirNo=" + currentDirNo + " and SubDirName like '" + SearchText.Replace("'", "''") + "'";
                }
                else
                {
                    SearchText = GetItemName(clipboardNode.Header);
                    sqlBL = "Select * from LeoPalmData where DirNo=" + currentDirNo + " and SubDirName like '" + SearchText.Replace("'", "''") + "'";
                }
                clipboardRows = new DataTable();
                clipboardRows = DBModule.GetDataTable(sqlBL, "Data\\" + dbFileName, false);
                // Only a name with the backslash prefix, meaning a group, also has its subtree
                // copied, starting from the node's Tag.
                if (SearchText.StartsWith("\\"))
                {
                    CopyDirectoryTree(Convert.ToInt32(clipboardNode.Tag));
                }
                // clipboardMode = 2 is set only after the query and copy succeed; an exception leaves the
                // previous value.
                clipboardMode = 2;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        private void AddGroup(object sender, RoutedEventArgs e)
        {
            try
            {
                string sqlCMD = "";
                // The third entry is empty here. RenameGroup puts the current name in that slot.
                string[] inArrStr = { "Enter Group Name", "New Group", "" };
                var msgCopy = InputDialog.fwe(inArrStr);

                if (msgCopy.Result == MessageBoxResult.OK)
                {
                    string parentCopy = msgCopy.Message;
                    if (parentCopy.Length > 0)
                    {
                        // This prefix is what makes the new row a group. Moon is stored as \Moon,
                        // and \Moon is kept as it is.
                        if (!parentCopy.StartsWith("\\"))
                        {
                            parentCopy = "\\" + parentCopy;
                        }
                        TreeViewItem tree_itemLocal;
                        // When the selection is the "All" root or a group node (isGroupNodeSelected), the new
                        // group goes under it. Otherwise the selection is a record, so its parent
                        // group receives the new entry.
                        if (GetItemName(((TreeViewItem)abes.SelectedItem).Header) == "All" || isGroupNodeSelected == true)
                        {
                            tree_itemLocal = (TreeViewItem)abes.SelectedItem;
                        }
                        else
                        {
                            tree_itemLocal = (TreeViewItem)((TreeViewItem)abes.SelectedItem).Parent;
                        }
                        // The new SubDirNo is one above the largest in the whole table, not just
                        // this directory. On an empty table Max returns NULL, which IfNull turns
                        // into 0 so the first group gets 1.
                        sqlCMD = "Select IfNull(Max(SubDirNo),0)+1 from LeoPalmData";
                        int p = Convert.ToInt32(DBModule.GetExecuteScalar(sqlCMD, "Data\\" + dbFileName, false));
                        // The row is inserted with DirNo = currentDirNo, a fresh SubDirNo, empty
                        // text fields and a one-byte image buffer. After that, currentDirNo is set
                        // from the Tag of the node being refilled.
                        InsertRecord(currentDirNo, parentCopy, p, "", "", new byte[1]);
                        isRefreshing = true;
                        tree_itemLocal.Items.Clear();
                        isRefreshing = false;
                        currentDirNo = Convert.ToInt32(tree_itemLocal.Tag);

                        LoadSubDirectories(dbFileName, ref tree_itemLocal);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        private void RenameGroup(object sender, RoutedEventArgs e)
        {
            string parentCopy2 = "";
            try
            {
                string sqlCMD = string.Empty;
                string caption = string.Empty;
                string sNew = "";
                if (isGroupNodeSelected == true)
                {
                    caption = "Rename Group";
                    parentCopy2 = GetItemName(((TreeViewItem)abes.SelectedItem).Header);
                    sNew = "\\" + parentCopy2;
                }
                else
                {
                    caption = "Rename Data";
                    parentCopy2 = GetItemName(((TreeViewItem)abes.SelectedItem).Header);
                    sNew = parentCopy2;
                }
                string[] inArrStr = { caption, "TreeView", parentCopy2 };
                var msgCopy = InputDialog.fwe(inArrStr);
                if (msgCopy.Result == MessageBoxResult.OK)
                {
                    parentCopy2 = msgCopy.Message;
                    if (parentCopy2.Length > 0)
                    {
                        if (isGroupNodeSelected == true)
                        {
                            if (!(parentCopy2.StartsWith("\\")))
                            {
                                parentCopy2 = "\\" + parentCopy2;
                            }
                        }

                        TreeViewItem refreshItem = (TreeViewItem)abes.SelectedItem;
                        // The old name (sNew) must carry the same backslash prefix used when
                        // storing, or the exact match finds no row. The lookup is scoped to the
                        // parent's DirNo, so equal names under other parents are left alone.
                        sqlCMD = "Update LeoPalmData Set SubDirName=@p1 where DirNo=@p2 and SubDirName = @p3";
                        // This query is parameterized, so quotes in names need no doubling here,
                        // unlike the string-built SQL in ShowRecords and DeleteRecord.
                        DBModule.GetExecuteNonQuery(sqlCMD, new string[] { "@p1", "@p2", "@p3" }, new object[] { parentCopy2, Convert.ToInt32(((TreeViewItem)((TreeViewItem)abes.SelectedItem).Parent).Tag), sNew }, "Data\\" + dbFileName, false);

                        refreshItem = (TreeViewItem)((TreeViewItem)abes.SelectedItem).Parent;
                        currentDirNo = Convert.ToInt32(((TreeViewItem)((TreeViewItem)abes.SelectedItem).Parent).Tag);
                        isRefreshing = true;
                        refreshItem.Items.Clear();
                        isRefreshing = false;
                        LoadSubDirectories(dbFileName, ref refreshItem);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Deletes the selected row after a Yes/No prompt whose default button is No.
        /// </summary>
        private void DeleteRecord(object sender, RoutedEventArgs e)
        {
            TreeViewItem item;
            int cnt;
            string lookupStr;
            try
            {
                if (System.Windows.Forms.MessageBox.Show("Sure to Delete this record.", "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    item = selectedNode;
                    cnt = item.Items.Count;
                    // Only children currently loaded into the tree are counted. Rows that are in
                    // the table but not loaded do not block the delete.
                    if (cnt > 0)
                    {
                        System.Windows.MessageBox.Show("Please empty the directory first.");
                        return;
                    }
                    else
                    {
                        string str = GetItemName(selectedNode.Header);
                        if (isGroupNodeSelected == true)
                        {
                            lookupStr = "\\" + GetItemName(selectedNode.Header);

                        }
                        else
                            lookupStr = str;

                        // Matches on the parent's Tag and the exact stored name, so every row with
                        // that name under that parent is deleted.
                        string sql = "Delete from LeoPalmData where DirNo=" + Convert.ToInt32(((TreeViewItem)selectedNode.Parent).Tag) + " and SubDirName = '" + lookupStr.Replace("'", "''") + "'";
                        DBModule.GetExecuteNonQuery(sql, "Data\\" + dbFileName, false);
                        isRefreshing = true;
                        item = (TreeViewItem)item.Parent;
                        item.Items.Clear();
                        isRefreshing = false;
                        currentDirNo = Convert.ToInt32(item.Tag);
                        LoadSubDirectories(dbFileName, ref item);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Depth-first search that compares Tags as strings. The matching node is expanded and
        /// scrolled into view, and each non-matching node visited is collapsed. The return ends
        /// only the current call, so sibling subtrees are still walked after a match. Children
        /// whose Tag is null are skipped, but the starting item's Tag must not be null.
        /// </summary>
        private void ExpandToTag(TreeViewItem item, string tag)
        {
            if (item.Tag.ToString() == tag.ToString())
            {
                item.IsExpanded = true;
                item.BringIntoView();
                return;
            }
            item.IsExpanded = false;
            if (item.HasItems)
            {
                foreach (object child in item.Items)
                {
                    TreeViewItem childItem = (TreeViewItem)child;
                    if (childItem.Tag == null)
                    {
                        continue;
                    }
                    ExpandToTag(childItem, tag);
                }
            }
        }
        #endregion
        #region "Functions"
        private string GetSerialNo()
        {
            // Any surrounding whitespace on the serial returned for the license codes is trimmed
            // off.
            string SNNo = OnlineDBService.GetSoftwareSerialNo(GlobalState.LicenseCodes).Trim();
            return SNNo;
        }
        /// <summary>
        /// OnlineDBService.CreateTable gets the table name and the fixed column list defined here.
        /// </summary>
        private void CreateRecordTable(string tableName)
        {
            string destfilePath;
            String CreateNotesTable = "DirNo int, SubDirName varchar(MAX), SubDirNo int, SubDirDetail varchar(MAX), Buffer varchar(MAX), BufferImg image, ModifyDate varchar(MAX)";
            GetTableSchema(dbFileName);
            destfilePath = CreateNotesTable;
            OnlineDBService.CreateTable(tableName, destfilePath);
        }
        /// <summary>
        /// Reads the CREATE statement of LeoPalmData from sqlite_master in the open database file.
        /// If that table does not exist, Rows[0] throws.
        /// </summary>
        private string GetTableSchema(string sourceDB)
        {
            string SourceFilePath;
            string storeString = "select sql from sqlite_master where name='LeoPalmData'";
            DataTable dt;
            SourceFilePath = storeString;
            dt = DBModule.GetDataTable(SourceFilePath, "Data\\" + dbFileName, false);
            string sqlNotes = dt.Rows[0]["sql"].ToString().Trim();
            return sqlNotes;
        }
        /// <summary>
        /// Returns the first line of Sync.txt, read as UTF-16, from the install's DataBase folder.
        /// It returns an empty string when the file is missing or reading fails, and null when the
        /// file has no lines.
        /// </summary>
        string ReadSyncFile()
        {
            string DORO_SYNC;
            StreamReader sr = default(StreamReader);
            try
            {
                string strPath = "";
                DORO_SYNC = GlobalState.InstallFolder + "\\DataBase\\Sync.txt";
                if (File.Exists(DORO_SYNC))
                {
                    sr = new StreamReader(DORO_SYNC, System.Text.Encoding.Unicode);
                    strPath = sr.ReadLine();
                }
                else
                {
                    strPath = "";
                }
                return strPath;
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Proposes a backup file next to the data. For dbFileName Main the path is
        /// Label\Data\BKP_Main.db.
        /// </summary>
        private void SelectBackupMode(object sender, RoutedEventArgs e)
        {
            abfy.Visibility = Visibility.Visible;
            OptionsPanel.Visibility = Visibility.Visible;
            abfr.Text = "";
            abfr.Text = CalculationHelpers.Label + "\\Data\\BKP_" + dbFileName + ".db";
            abft.Content = "Input File";
            abfu.Content = "Output File";
        }

        /// <summary>
        /// Builds the target path from the Dropbox folder recorded in the user's local app data.
        /// The handler stops before showing the panel if info.json is missing.
        /// </summary>
        private void SelectDropboxSource(object sender, RoutedEventArgs e)
        {
            string filepath = "Dropbox\\info.json";
            //Joins the current user folder with the Json file path
            string dropBoxUserFolder = System.IO.Path.Combine(Environment.GetEnvironmentVariable("LocalAppData"), filepath);
            //checks it drop box folder exists.
            if (!System.IO.File.Exists(dropBoxUserFolder))
            {
                System.Windows.MessageBox.Show("Dropbox could not be found!");
                return;
            }

            abfy.Visibility = Visibility.Visible;
            OptionsPanel.Visibility = Visibility.Visible;

            abfr.Text = "";
            string jsonText = System.IO.File.ReadAllText(dropBoxUserFolder);
            // The text is split on double quotes. For {"personal": {"path": "D:\\Box" the pieces
            // are {, personal, : {, path, : and D:\\Box, so index 5 is the path, and its
            // JSON-doubled backslashes are then collapsed. With fewer than six pieces the index
            // throws, and this handler has no catch.
            string normalPath = jsonText.Split('"')[5].Replace("\\\\", "\\");//simply extracts the path from the JSON
            abfr.Text = normalPath + "\\" + dbFileName + ".db";
            abft.Content = "Input File";
            abfu.Content = "Output File";
        }

        /// <summary>
        /// Locks the path box and abfs to a fixed server label. None of the other mode handlers
        /// here sets IsEnabled back to true.
        /// </summary>
        private void SelectJalvaNoMode(object sender, RoutedEventArgs e)
        {
            abfy.Visibility = Visibility.Visible;
            OptionsPanel.Visibility = Visibility.Visible;
            abfr.IsEnabled = false;
            abfr.Text = "Orion Data Server";
            abfs.IsEnabled = false;
            abft.Content = "Input File";
            abfu.Content = "Output File";
        }

        private void OnlineSyncRadio_Click(object sender, RoutedEventArgs e)
        {
            abfy.Visibility = Visibility.Visible;
            OptionsPanel.Visibility = Visibility.Visible;
            abfr.Text = "";
            abfs.IsEnabled = false;
            // The file name is taken from CategoryTextBox. For a category Leo the path becomes
            // Label\Data\Leo.txt.
            abfr.Text = CalculationHelpers.Label + "\\Data\\" + CategoryTextBox.Text + ".txt";
            abft.Content = "Input File";
            abfu.Content = "Output File";
        }

        /// <summary>
        /// The input and output label texts are the reverse of the other modes, and the path box is
        /// cleared without a default. The dialog filter change stays in effect for later imports.
        /// </summary>
        private void MdbRadio_Click(object sender, RoutedEventArgs e)
        {
            abfy.Visibility = Visibility.Visible;
            OptionsPanel.Visibility = Visibility.Visible;
            abfr.Text = "";
            importFileDialog.Filter = "db Files (*.mdb)|*.mdb";
            abft.Content = "OutPut File";
            abfu.Content = "Input File";
        }

        private void ImportRadio_Click(object sender, RoutedEventArgs e)
        {
            abfy.Visibility = Visibility.Visible;
            OptionsPanel.Visibility = Visibility.Visible;
            abfr.Text = "";
            abfs.IsEnabled = false;
            // Same rule as the online sync mode, but with a .csv extension.
            abfr.Text = CalculationHelpers.Label + "\\Data\\" + CategoryTextBox.Text + ".csv";
            abft.Content = "Input File";
            abfu.Content = "Output File";
        }
        #endregion

        /// <summary>
        /// Shows only abfy. OptionsPanel, the path box and the labels keep whatever an earlier mode
        /// set.
        /// </summary>
        private void DropBoxPath_Radio_Checked(object sender, RoutedEventArgs e)
        {
            abfy.Visibility = Visibility.Visible;
        }
    }
}

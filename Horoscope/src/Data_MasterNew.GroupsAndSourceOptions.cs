/*
 * Keeps a tree of groups and entries in step with the LeoPalmData table, and sets up the import
 * and export panel for the chosen source type. Group rows store their name with a leading
 * backslash; entry rows store it bare. LoadSelectedNode captures a selection into clipboardRows
 * and the related fields, and SaveDirectoryEntries later writes those rows into the target group.
 * After each change, the affected node's items are cleared while isSyncing is true, CurrentDirNo
 * is set to a node's Tag, and PopulateChildrenFrom rebuilds the node. The remaining handlers only
 * set paths, file filters, labels and visibility on the panel's controls.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DallaRa;

namespace Horoscope
{
    public partial class Data_MasterNew : UserControl
    {
        /// <summary>
        /// Pastes the entries held in clipboardRows into the target directory. clipboardMode 0 means nothing is
        /// pending. clipboardMode 1 also deletes the source rows afterwards, so the paste acts as a move.
        /// Any other value (LoadSelectedNode sets 2) leaves the source rows in place.
        /// </summary>
        private void SaveDirectoryEntries()
        {
            // ti is the node whose children are rebuilt once the rows are written.
            TreeViewItem ti;
            if (clipboardMode == 0)
                return;

            // With isGroupNodeSelected, the selected node is the target group. Otherwise the selected node is an
            // entry, and its parent group receives the paste.
            if (isGroupNodeSelected == true)
            {
                ti = selectedNode;
            }
            else
            {
                ti = (TreeViewItem)selectedNode.Parent;
            }
            // bool1 is set when any row in the target directory already has currentSubDirName,
            // which LoadSelectedNode stored with the backslash for a group, so a group only
            // clashes with a group of the same name.
            bool bool1 = false;
            DataTable dt = new DataTable();
            dt = LoadDirectoryTable(ti);
            for (int i = 0; i < dt.Rows.Count; i++)
                if (dt.Rows[i]["SubDirName"].ToString() == currentSubDirName)
                    bool1 = true;
            if (bool1 == false)
            {
            string sqlcmd;
            Hashtable fg = new Hashtable();
            // ifnull makes an empty table give 1. If the largest SubDirNo is 7, mx1 starts at 8,
            // and pasted groups get 8, 9 and so on in row order.
            sqlcmd = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
            int mx1 = Convert.ToInt32(DBModule.GetExecuteScalar(sqlcmd, "Data\\" + dataFileName));
            int ii1 = 0;

            // fg maps each copied group's old SubDirNo to its new one. Rows are taken with each
            // group before its contents, and a row whose DirNo is in fg is reattached under the new
            // group. A row whose parent has no mapping falls back to CurrentDirNo.
            DataRow[] drarr = clipboardRows.Select();
            byte[] bytedata;
            for (int i = 0; i < drarr.Length; i++)
            {
                // The image bytes come in one of three forms: DBNull becomes a two-byte array,
                // empty text becomes a one-byte array, and anything else is cast to byte[].
                if (System.DBNull.Value == drarr[i]["BufferImg"])
                {
                    bytedata = new byte[2];
                }
                else
                {
                    if (drarr[i]["BufferImg"].ToString() == "")
                    {
                        bytedata = new byte[1];
                    }
                    else
                    {
                        bytedata = (byte[])drarr[i]["BufferImg"];
                    }
                }
                // A backslash prefix marks a group row. It gets a fresh SubDirNo, and its mapping
                // is recorded before its own parent is looked up.
                if (drarr[i]["SubDirName"].ToString().StartsWith("\\"))
                {
                    // Hashtable.Add throws if the same old SubDirNo appears twice in clipboardRows.
                    fg.Add(drarr[i]["SubDirNo"], mx1);
                    // Example: a group with old SubDirNo 3 and DirNo 1, and mx1 = 8, gives fg
                    // {3→8}. Old number 1 is not in fg, so the group lands under CurrentDirNo, and
                    // an entry with DirNo 3 then lands under 8.
                    ii1 = CurrentDirNo;
                    if (fg.Contains(drarr[i]["DirNo"]))
                    {
                        ii1 = Convert.ToInt32(fg[drarr[i]["DirNo"]]);
                    }
                   SaveBirthDetails(ii1, drarr[i]["SubDirName"].ToString(), mx1, drarr[i]["SubDirDetail"].ToString(), drarr[i]["Buffer"].ToString(), bytedata);

                    // mx1 only advances after a group, so each group in one paste gets a distinct
                    // number.
                    mx1 = mx1 + 1;
                }
                else
                {
                    ii1 = CurrentDirNo;
                    if (fg.Contains(drarr[i]["DirNo"]))
                    {
                        ii1 = Convert.ToInt32(fg[drarr[i]["DirNo"]]);
                    }
                    // Entries are saved with SubDirNo 0. Only group rows carry a number of their
                    // own.
                    SaveBirthDetails(ii1, drarr[i]["SubDirName"].ToString(), 0, drarr[i]["SubDirDetail"].ToString(), drarr[i]["Buffer"].ToString(), bytedata);
                }
            }

            // Every row in clipboardRows is deleted by its old DirNo and name from lastDbName, the
            // file it was loaded from. The copies just written carry a new DirNo, either
            // CurrentDirNo or a mapped fg number, so this match does not remove them.
            if (clipboardMode == 1)
            {
                for (int i = 0; i < clipboardRows.Rows.Count; i++)
                {
                    sqlcmd = "Delete from LeoPalmData where DirNo=@p1 and SubDirName = @p2";
                    DBModule.GetExecuteNonQuery(sqlcmd, new string[] { "@p1", "@p2" }, new object[] { Convert.ToInt32(clipboardRows.Rows[i]["DirNo"]), clipboardRows.Rows[i]["SubDirName"].ToString() }, "Data\\" + lastDbName);
                }
            }

            isSyncing = true;
            // targetNode keeps the target node, because ti is reused below for the source's parent.
            TreeViewItem targetNode = ti;
            ti.Items.Clear();
            isSyncing = false;
            // PopulateChildrenFrom takes the node by ref, and the rebuild reads from dataFileName,
            // the file that was just written.
            PopulateChildrenFrom(dataFileName, ref ti);
            // After a move, the source's parent (clipboardNode.Parent) is rebuilt from lastDbName with
            // CurrentDirNo set to the clipboardSourceDirNo captured at load time. CurrentDirNo is then set back to
            // the target node.
            if (clipboardMode == 1)
            {
                isSyncing = true;
                CurrentDirNo = clipboardSourceDirNo;
                ti = (TreeViewItem)clipboardNode.Parent;
                ti.Items.Clear();
                isSyncing = false;
                PopulateChildrenFrom(lastDbName, ref ti);
                // Only a move resets clipboardMode. A copy stays at 2, so the same rows can be
                // pasted again.
                clipboardMode = 0;
            }
            // CurrentDirNo finishes on the target's number, so later actions work on the target
            // group.
            CurrentDirNo = Convert.ToInt32(targetNode.Tag);
            }
            else
            {
                // Nothing is written when the name clashes.
                MessageBox.Show("Name already exists in this directory...");
            }
        }
        /// <summary>
        /// Captures the selected entry for a later paste. It records the source file, node and
        /// directory number, and loads the matching rows into clipboardRows.
        /// </summary>
        private void LoadSelectedNode(object sender, RoutedEventArgs e)
        {
            try
            {
            
            string sqlcmd="";
            // lastDbName and clipboardSourceDirNo keep the source file and directory. A later move
            // deletes from that file and refreshes that directory even if dataFileName or
            // CurrentDirNo have changed since.
            lastDbName = dataFileName;
            clipboardNode = selectedNode;
            clipboardSourceDirNo = CurrentDirNo;
            if (isGroupNodeSelected == true)
            {
                currentSubDirName = "\\" + GetHeaderText(clipboardNode.Header);
                // The group row is matched by SubDirNo = CurrentDirNo and by its backslashed name.
                // These values are built into the text with single quotes doubled, so the @p1 and
                // @p2 values passed below go unused for this query.
                sqlcmd = "Select * from LeoPalmData where SubDirNo=" + CurrentDirNo + " and SubDirName like '" + currentSubDirName.Replace("'", "''") + "'";
            }
            else
            {
                currentSubDirName = GetHeaderText(clipboardNode.Header);
                // An entry is matched exactly by its parent DirNo and name, through @p1 and @p2.
                sqlcmd = "Select * from LeoPalmData where DirNo=@p1 and SubDirName = @p2";
            }
            clipboardRows = new DataTable();
            clipboardRows = DBModule.GetDataTable(sqlcmd, new string[] { "@p1", "@p2" }, new object[] { CurrentDirNo, currentSubDirName }, "Data\\" + dataFileName);
            // Only a group selection calls CopyRowsRecursive, passing the group node's Tag as a
            // number.
            if (currentSubDirName.StartsWith("\\"))
                CopyRowsRecursive(Convert.ToInt32(clipboardNode.Tag));
            // Mode 2 marks a pending copy. SaveDirectoryEntries leaves the source rows in place
            // unless the mode is 1.
            clipboardMode = 2;
            }
            catch (Exception ex)
            {
                // On failure, clipboardMode keeps its earlier value, but lastDbName,
                // clipboardNode, clipboardSourceDirNo and possibly currentSubDirName have already
                // been overwritten.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Deletes the selected entry or empty group after a Yes/No confirmation. The row is
        /// matched by the parent node's Tag as DirNo and by the stored name, and the parent is then
        /// rebuilt.
        /// </summary>
        private void DeleteSelectedEntry(object sender, RoutedEventArgs e)
        {
            TreeViewItem item;
            int cnt;
            string method1;
            try
            {
                // Button2 makes No the default, so pressing Enter cancels.
                System.Windows.Forms.DialogResult res = System.Windows.Forms.MessageBox.Show("Sure to Delete this record.", "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                if (res == System.Windows.Forms.DialogResult.Yes)
                {
                    item = selectedNode;
                    cnt = item.Items.Count;
                    // Emptiness is judged by the node's Items count in the tree, not by a database
                    // query.
                    if (cnt > 0)
                    {
                        MessageBox.Show("Please empty the directory first.");
                        return;
                    }
                    method1 = GetHeaderText(selectedNode.Header);
                    if (isGroupNodeSelected == true)
                    {
                        // Groups are stored with the backslash prefix, so the name used in the
                        // match needs it too.
                        method1 = "\\" + GetHeaderText(selectedNode.Header);
                    }
                    string sqlcmd;
                    sqlcmd = "Delete from LeoPalmData where DirNo=@p1 and SubDirName = @p2";
                    DBModule.GetExecuteNonQuery(sqlcmd, new string[] { "@p1", "@p2" }, new object[] { Convert.ToInt32(((TreeViewItem)selectedNode.Parent).Tag), method1 }, "Data\\" + dataFileName);
                    isSyncing = true;
                    item = (TreeViewItem)item.Parent;
                    item.Items.Clear();
                    isSyncing = false;
                    // CurrentDirNo is set to the parent's number before the rebuild. A move uses
                    // the same order when it refreshes the source parent.
                    CurrentDirNo = Convert.ToInt32(item.Tag);
                    PopulateChildrenFrom(dataFileName, ref item);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Expands a node whose Tag text equals encpw and collapses it otherwise. The recursion
        /// passes the same encpw down, so the search goes on through the children.
        /// </summary>
        private void ExpandToTag(TreeViewItem tag, string encpw)
        {
            // Tags are compared by their string form. Example: a Tag of 5 matches encpw "5".
            if (tag.Tag.ToString() == encpw.ToString())
            {
                tag.IsExpanded = true;
                tag.BringIntoView();
                // Returning here stops the descent into the match's children. Nodes visited before
                // the match have already been collapsed.
                return;
            }
            else
            {
                tag.IsExpanded = false;
                if (tag.HasItems)
                {
                    foreach (object oo1 in tag.Items)
                    {
                        TreeViewItem i1 = (TreeViewItem)oo1;
                        // Children with a null Tag are skipped, since their Tag.ToString() at the
                        // top of the call would throw.
                        if (i1.Tag != null)
                        {
                            ExpandToTag(i1, encpw);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Prompts for a name and stores a new group row with the next free SubDirNo under
        /// CurrentDirNo. It then rebuilds the chosen parent node.
        /// </summary>
        private void AddGroup(object sender, RoutedEventArgs e)
        {
            string[] args;
            try
            {
                string str = string.Empty;
                TreeViewItem parentItem;
                args = new string[] { "Enter Group Name", "New Group", "" };
                DialogOutcome outcome = InputDialog.Prompt(args);
                if (outcome.Result != System.Windows.MessageBoxResult.OK)
                    return;

                str = outcome.Message;

                // An empty name does nothing. The backslash is added only if the user left it off.
                if (str.Length > 0)
                {
                    if (!str.StartsWith("\\"))
                        str = "\\" + str;
                    // When the root "All" or a group is selected, that node is refreshed. When an
                    // entry is selected, its parent is refreshed.
                    if (GetHeaderText(((TreeViewItem)treeView1.SelectedItem).Header) == "All")
                    {
                        parentItem = (TreeViewItem)treeView1.SelectedItem;
                    }
                    else if (isGroupNodeSelected == true)
                    {
                        parentItem = (TreeViewItem)treeView1.SelectedItem;
                    }
                    else
                    {
                        parentItem = (TreeViewItem)((TreeViewItem)treeView1.SelectedItem).Parent;
                    }
                    string sqlcmd = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
                    // Numbering works as in a paste: a largest SubDirNo of 12 gives the new group
                    // 13, and an empty table gives 1.
                    int mx = Convert.ToInt32(DBModule.GetExecuteScalar(sqlcmd, "Data\\" + dataFileName));
                    // A new group has empty detail and buffer text and a one-byte image array, the
                    // same form a paste writes for empty image text.
                    SaveBirthDetails(CurrentDirNo, str, mx, "", "", new byte[1]);
                    isSyncing = true;
                    parentItem.Items.Clear();
                    isSyncing = false;
                    // CurrentDirNo is moved to the refreshed node's Tag only after the insert,
                    // which used the earlier CurrentDirNo.
                    CurrentDirNo = Convert.ToInt32(parentItem.Tag);
                    PopulateChildrenFrom(dataFileName, ref parentItem);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
      
        /// <summary>
        /// Renames the selected group or entry in the database and rebuilds its parent node.
        /// </summary>
        private void RenameGroup(object sender, RoutedEventArgs e)
        {
            try
            {
                string headerText = string.Empty;
                string newName = string.Empty;
                string promptTitle;
                if (isGroupNodeSelected == true)
                    promptTitle = "Rename Group";
                else
                    promptTitle = "Rename Data";
                headerText = GetHeaderText(((TreeViewItem)treeView1.SelectedItem).Header);
                string itemname = headerText;
                if (isGroupNodeSelected == true)
                {
                    // itemname is the stored form of the current name, so groups get the backslash
                    // and the WHERE clause can match exactly.
                    itemname = "\\" + headerText;
                }
                DialogOutcome outcome = InputDialog.Prompt(new string[] { promptTitle, "TreeView", headerText });
                if (outcome.Result == System.Windows.MessageBoxResult.OK)
                {
                    newName = outcome.Message;
                    if (newName.Length > 0)
                    {
                        // A new group name gets the backslash if it lacks one. Entry names are
                        // stored as typed.
                        if (isGroupNodeSelected == true && !newName.StartsWith("\\"))
                            newName = "\\" + newName;
                        TreeViewItem refreshItem = (TreeViewItem)treeView1.SelectedItem;
                        // The names go in as parameters, and the old name is matched exactly.
                        string sqlcmd = "Update LeoPalmData Set SubDirName=@p1 where DirNo=@p2 and SubDirName = @p3";
                        DBModule.GetExecuteNonQuery(sqlcmd, new string[] { "@p1", "@p2", "@p3" }, new object[] { newName, Convert.ToInt32(((TreeViewItem)((TreeViewItem)treeView1.SelectedItem).Parent).Tag), itemname }, "Data\\" + dataFileName);
                        // refreshItem is replaced by the selected node's parent, whose Tag also
                        // provides the DirNo used in the update above.
                        refreshItem = (TreeViewItem)((TreeViewItem)treeView1.SelectedItem).Parent;
                        CurrentDirNo = Convert.ToInt32(((TreeViewItem)((TreeViewItem)treeView1.SelectedItem).Parent).Tag);
                        isSyncing = true;
                      
                        refreshItem.Items.Clear();
                        isSyncing = false;
                        PopulateChildrenFrom(dataFileName, ref refreshItem);
                      
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        private string GetSerialNumber()
        {
            // Returns the serial number that the online service gives for
            // GlobalState.LicenseCodes, with surrounding whitespace trimmed.
            string ipadd = DallaRa.OnlineDBService.GetSoftwareSerialNo(GlobalState.LicenseCodes).Trim();
            return ipadd;
        }
        private void CreateDataTable(string tableName)
        {
            string sqlcmd;
            // GetTableSql runs first. If the data file has no LeoPalmData table, its Rows[0] read
            // throws and no table is created.
            GetTableSql(dataFileName);
            // The column list is the seven columns that the LeoPalmData code here reads and
            // writes.
            sqlcmd = "DirNo int, SubDirName varchar(MAX), SubDirNo int, SubDirDetail varchar(MAX), Buffer varchar(MAX), BufferImg image, ModifyDate varchar(MAX)";
             DallaRa.OnlineDBService.CreateTable(tableName, sqlcmd);
        }
        private string GetTableSql(string tableName)
        {
            // Reads the stored CREATE statement for LeoPalmData from the SQLite catalog of
            // dataFileName.
            string sqlcmd = "select sql from sqlite_master where name='LeoPalmData'";
            DataTable dt = new DataTable();
            dt = DallaRa.DBModule.GetDataTable(sqlcmd, "Data\\" + dataFileName);
            string i2 = dt.Rows[0]["sql"].ToString().Trim();
            return i2;
        }
        private string ReadSyncFolderPath()
        {
            try
            {
                string laststmpstr = "";
                string syncfile = GlobalState.InstallFolder + "\\DataBase\\Sync.txt";
                if (File.Exists(syncfile))
                {
                    // Encoding.Unicode reads the file as UTF-16 little-endian. Only the first line
                    // is returned.
                    using (StreamReader syncReader = new StreamReader(syncfile, Encoding.Unicode))
                    {
                        // ReadLine returns null for an empty file, so the result can be null as
                        // well as "".
                        laststmpstr = syncReader.ReadLine();
                    }
                }
                else
                {
                    laststmpstr = "";
                }
                return laststmpstr;
            }
            catch (Exception)
            {
                // Any read error gives "", the same result as a missing file.
                return "";
            }
        }
        private void ShowLocalBackupOptions(object sender, RoutedEventArgs e)
        {
            ButtonStop.Visibility = Visibility.Visible;
            select_ctrl.Visibility = Visibility.Visible;
            txtsrc.Text = "";
            // The source path is BKP_<dataFileName>.db in the Data folder under
            // CalculationHelpers.Label.
            txtsrc.Text = CalculationHelpers.Label + "\\Data\\BKP_"+dataFileName+".db";
            DetailLabelOne.Content = "Input File";
            dstlbl.Content = "Output File";
        }
        private void ShowDropboxOptions(object sender, RoutedEventArgs e)
        {
            string infopath = @"Dropbox\info.json";
            
            // The JSON file is looked up under the LocalAppData environment folder.
            var jsonPath = Path.Combine(Environment.GetEnvironmentVariable("LocalAppData"), infopath);
            
            if (!System.IO.File.Exists(jsonPath))
            {
                MessageBox.Show("Dropbox could not be found!");
                return;
            }
            ButtonStop.Visibility = Visibility.Visible;
            select_ctrl.Visibility = Visibility.Visible;
            txtsrc.Text = "";
            var json = File.ReadAllText(jsonPath);

            // The text is split on double quotes, and the sixth piece has doubled backslashes
            // turned into single ones. With fewer than six pieces the indexing throws, and nothing
            // here catches it.
            var path = json.Split('"')[5].Replace(@"\\", @"\");
            txtsrc.Text = path + "\\" + dataFileName + ".db";
            DetailLabelOne.Content = "Input File";
            dstlbl.Content = "Output File";
        }

        private void ShowFutureServerOptions(object sender, RoutedEventArgs e)
        {
            ButtonStop.Visibility = Visibility.Visible;
            select_ctrl.Visibility = Visibility.Visible;
            // This handler is the only code here that changes txtsrc.IsEnabled. It also disables
            // the browse button.
            txtsrc.IsEnabled = false;
            txtsrc.Text = "Vantage Server";
            buttonOpenFileDialog.IsEnabled = false;
            DetailLabelOne.Content = "Input File";
            dstlbl.Content = "Output File";
        }

        private void ShowRunButton(object sender, RoutedEventArgs e)
        {
            ButtonStop.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Collapses actionPanel, then sets the panel up for indices 0 to 9. Any other index, such
        /// as -1, only collapses the panel.
        /// </summary>
        private void SourceTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            actionPanel.Visibility = Visibility.Collapsed;
            if (cmbmethod.SelectedIndex == 0)
            {
                ButtonStop.Visibility = Visibility.Visible;
                select_ctrl.Visibility = Visibility.Visible;
                txtsrc.Text = "";
                buttonOpenFileDialog.IsEnabled = false;
                // Indices 0, 1, 2 and 9 build the path from txtpath.Text with .txt, .txt, .csv and
                // .db, and disable browsing. Example: txtpath "charts" at index 2 gives
                // Label\Data\charts.csv.
                txtsrc.Text = CalculationHelpers.Label + "\\Data\\" + txtpath.Text+".txt";
                DetailLabelOne.Content = "Input File";
                dstlbl.Content = "Output File";
            }
            else if (cmbmethod.SelectedIndex == 1)
            {
                ButtonStop.Visibility = Visibility.Visible;
                select_ctrl.Visibility = Visibility.Visible;
                txtsrc.Text = "";
                buttonOpenFileDialog.IsEnabled = false;
                txtsrc.Text = CalculationHelpers.Label + "\\Data\\" + txtpath.Text + ".txt";
                DetailLabelOne.Content = "Input File";
                dstlbl.Content = "Output File";
            }
            else if (cmbmethod.SelectedIndex == 2)
            {
                ButtonStop.Visibility = Visibility.Visible;
                select_ctrl.Visibility = Visibility.Visible;
                txtsrc.Text = "";
                buttonOpenFileDialog.IsEnabled = false;
                txtsrc.Text = CalculationHelpers.Label + "\\Data\\" + txtpath.Text + ".csv";
                DetailLabelOne.Content = "Input File";
                dstlbl.Content = "Output File";
            }
            else if (cmbmethod.SelectedIndex == 3)
            {
                ButtonStop.Visibility = Visibility.Visible;
                select_ctrl.Visibility = Visibility.Visible;
                txtsrc.Text = "";
                buttonOpenFileDialog.IsEnabled = true;
                // Indices 3 and 5 to 8 swap the two labels, so txtsrc is shown as the output file
                // and the other field as the input.
                fileDialog.Filter = "db Files (*.txt)|*.txt";
                txtsrc.Text = CalculationHelpers.Label + "\\Data\\" + txtpath.Text + ".txt";
                DetailLabelOne.Content = "Output File";
                dstlbl.Content = "Input File";
            }
            else if (cmbmethod.SelectedIndex == 4)
            {
                ButtonStop.Visibility = Visibility.Visible;
                select_ctrl.Visibility = Visibility.Visible;
                txtsrc.Text = "";
                buttonOpenFileDialog.IsEnabled = true;
                
                // Index 4 sets no filter, so the file dialog keeps whatever filter an earlier
                // index set.
                txtsrc.Text = CalculationHelpers.Label + "\\Data\\BKP_" + dataFileName + ".db";
                DetailLabelOne.Content = "Input File";
                dstlbl.Content = "Output File";
            }
            else if (cmbmethod.SelectedIndex == 5)
            {
                ButtonStop.Visibility = Visibility.Visible;
                select_ctrl.Visibility = Visibility.Visible;
                buttonOpenFileDialog.IsEnabled = true;
                txtsrc.Text = "";
                // Indices 5 and 6 apply the same settings, as do 7 and 8 with the .mdb filter.
                // These leave txtsrc empty for the user to browse.
                fileDialog.Filter = "db Files (*.db)|*.db";
                DetailLabelOne.Content = "Output File";
                dstlbl.Content = "Input File";
            }
            else if (cmbmethod.SelectedIndex == 6)
            {
                ButtonStop.Visibility = Visibility.Visible;
                select_ctrl.Visibility = Visibility.Visible;
                fileDialog.Filter = "db Files (*.db)|*.db";
                txtsrc.Text = "";
                buttonOpenFileDialog.IsEnabled = true;
                DetailLabelOne.Content = "Output File";
                dstlbl.Content = "Input File";
            }
            else if (cmbmethod.SelectedIndex == 7)
            {
                 ButtonStop.Visibility = Visibility.Visible;
                select_ctrl.Visibility = Visibility.Visible;
                buttonOpenFileDialog.IsEnabled = true;
                txtsrc.Text = "";
                fileDialog.Filter = "db Files (*.mdb)|*.mdb";
                DetailLabelOne.Content = "OutPut File";
                dstlbl.Content = "Input File";
            }
            else if (cmbmethod.SelectedIndex == 8)
            {
                 ButtonStop.Visibility = Visibility.Visible;
                 buttonOpenFileDialog.IsEnabled = true;
                select_ctrl.Visibility = Visibility.Visible;
                txtsrc.Text = "";
                fileDialog.Filter = "db Files (*.mdb)|*.mdb";
                DetailLabelOne.Content = "OutPut File";
                dstlbl.Content = "Input File";
            }
            else if (cmbmethod.SelectedIndex == 9)
            {
                ButtonStop.Visibility = Visibility.Visible;
                select_ctrl.Visibility = Visibility.Visible;
                txtsrc.Text = "";
                buttonOpenFileDialog.IsEnabled = false;
                txtsrc.Text = CalculationHelpers.Label + "\\Data\\"+txtpath.Text + ".db";
                DetailLabelOne.Content = "Input File";
                dstlbl.Content = "Output File";
            }
        }
        
    }
}

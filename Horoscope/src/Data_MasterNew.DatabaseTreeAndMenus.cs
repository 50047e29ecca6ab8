/*
 * Lists the database files found in the Data folder as top-level tree items, fills each item's
 * children from the LeoPalmData table one level at a time as it is clicked, and builds the two
 * shared context menus whose commands cut, copy and paste rows. A row whose SubDirName starts with
 * a backslash is a folder, and its SubDirNo is the DirNo of the rows inside it; any other row is
 * an entry. The click handlers keep selectedNode, isGroupNodeSelected, dataFileName and
 * CurrentDirNo current, and the menu commands read them, so a command acts on whatever was clicked
 * last. BeginCut fills clipboardRows and sets clipboardMode; ExecutePaste then moves or copies
 * those rows under CurrentDirNo and rebuilds the affected tree levels.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;
using System.IO;
using System.Windows.Media.Imaging;
using System.Data;
using System.Globalization;

namespace Horoscope
{
    /// <summary>
    /// Interaction Logic
    /// </summary>
    public partial class Data_MasterNew : UserControl
    {
        /// <summary>
        /// Each path is cut down to the file name before its first dot, the names are sorted, and
        /// each gets a top-level item in abll. These items have a plain string header and no Tag,
        /// so a click on one lists that file's root level, DirNo 0.
        /// </summary>
        private void LoadDatabaseList()
        {

            var dir = CalculationHelpers.Label + "\\Data";
            var files = Directory.GetFiles(dir, "*.db");

            ArrayList listy = new ArrayList();

            foreach (var it in files)
            {
                // Takes the text after the last backslash, then the part before the first dot, so
                // "...\Data\Family.db" gives "Family" and "my.old.db" gives "my".
                listy.Add(it.Split('\\')[it.Split('\\').Length - 1].Split('.')[0]);  
            }
            listy.Sort();

            for (int m = 0; m < listy.Count; m++)
            {
                TreeViewItem item1 = new TreeViewItem();

                item1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);

                item1.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnItemLeftButtonDown);

                item1.Header = listy[m].ToString();
                abll.Items.Add(item1);
            }
        }

        /// <summary>
        /// Handles database and folder items. The first click on an item with no children loads one
        /// level under it and expands it. Later clicks, and clicks on the "All" item, only update
        /// CurrentDirNo and, when no cut or copy is pending, clipboardSourceDirNo. It is also
        /// called with a null event argument from OnContextMenuItemClick, so it must not read e.
        /// </summary>
        void OnItemLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            isGroupNodeSelected = true;
            // While isSyncing is set, only isGroupNodeSelected changes; the selection, file name
            // and directory number stay as they were.
            if (isSyncing)
                return;
            TreeViewItem sel = (TreeViewItem)sender;
            selectedNode = sel;
            TreeViewItem ti = sel;
            ti.IsSelected = true;

            // Every item in one database resolves to the same top-level header, so all the levels
            // below it query the same file.
            this.dataFileName = BuildItemPath((TreeViewItem)sender);
            if (GetHeaderText(ti.Header) != "All")
            {
                // Loading happens only when the item has no children. A folder with no rows stays
                // empty, so it is queried again on each click.
                if (ti.Items.Count == 0)
                {
                    if (((TreeViewItem)sender).Tag == null)
                    {
                        // A null Tag marks a database item, whose root level is DirNo 0.
                        CurrentDirNo = 0;
                        PopulateChildrenFrom(dataFileName, ref ti);
                    }
                    else
                    {
                        // A folder item's Tag holds its own SubDirNo, which the level below it
                        // uses as its DirNo.
                        CurrentDirNo = Convert.ToInt32(((TreeViewItem)sender).Tag);
                        PopulateChildren(ref ti);
                    }
                    ((TreeViewItem)sender).IsExpanded = true;

                    return;
                }
            }
            if (((TreeViewItem)sender).Tag == null)
            {
                CurrentDirNo = 0;
                // clipboardMode of 0 means no cut or copy is pending, so the paste target source clipboardSourceDirNo
                // follows the selection.
                if (clipboardMode == 0)
                {
                    clipboardSourceDirNo = CurrentDirNo;
                    return;
                }
            }
            else
            {
                CurrentDirNo = Convert.ToInt32(((TreeViewItem)sender).Tag);
                if (clipboardMode == 0)
                {
                    clipboardSourceDirNo = CurrentDirNo;
                    return;
                }
            }
        }

        /// <summary>
        /// Handles entry items. The entry's level is taken from its parent's Tag. A database item's
        /// Tag is null, and Convert.ToInt32 turns null into 0, so an entry at the root gets level
        /// 0. abjn receives the entry's label text.
        /// </summary>
        void OnFileItemLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            isGroupNodeSelected = false;
            if (isSyncing)
                return;
            TreeViewItem sel = (TreeViewItem)sender;
            selectedNode = sel;

            this.dataFileName = BuildItemPath(sel);
            CurrentDirNo = Convert.ToInt32(((TreeViewItem)((TreeViewItem)sender).Parent).Tag);
            if (clipboardMode == 0)
            {
                clipboardSourceDirNo = CurrentDirNo;
            }
            abjn = GetHeaderText(((TreeViewItem)sender).Header);
        }

        /// <summary>
        /// Climbs the Parent chain until it reaches the item whose parent's header is "All" and
        /// returns that item's header. For example, entry "Entry1" in folder "\Friends" of database
        /// "Family" goes Entry1, Friends, Family; Family's parent is "All", so the result is
        /// "Family".
        /// </summary>
        private string BuildItemPath(TreeViewItem item)
        {
            string path = "";
            if (GetHeaderText(((TreeViewItem)item.Parent).Header) == "All")
            {
                path = GetHeaderText(item.Header);
            }
            else
            {
                path = BuildItemPath((TreeViewItem)item.Parent);
            }
            return path;
        }

        /// <summary>
        /// Takes the same walk as BuildItemPath but returns the top-level item itself rather than
        /// its header text.
        /// </summary>
        private TreeViewItem FindTopLevelItem(TreeViewItem item)
        {
            TreeViewItem top = null;
            if (GetHeaderText(((TreeViewItem)item.Parent).Header) == "All")
            {
                top = item;
            }
            else
            {
                top = FindTopLevelItem((TreeViewItem)item.Parent);
            }
            return top;
        }

        /// <summary>
        /// Adds one child item to pty for each row whose DirNo equals CurrentDirNo in file
        /// Data\fNa. The names are sorted first, and each name is then matched back to its row
        /// through DataTable.Select to get SubDirNo and BufferImg. Folders get menu ablh, a folder
        /// icon and their SubDirNo as Tag. Entries get menu ablg, a thumbnail or the default icon,
        /// and CurrentDirNo as Tag.
        /// </summary>
        void PopulateChildrenFrom(string fNa, ref TreeViewItem pty)
        {
            var strP = "";
            DirectoryList.Clear();
            // CurrentDirNo is built into the SQL text as an integer, so it must hold the level
            // being opened before this call.
            DataTable lst = DBModule.GetDataTable("Select SubDirName,SubDirNo,BufferImg from LeoPalmData where DirNo=" + CurrentDirNo + " order by SubDirName", "Data\\" + fNa, false);

            for (int D = 0; D <= lst.Rows.Count - 1; D++)
            {
                DirectoryList.Add(lst.Rows[D]["SubDirName"]);
            }
            // DirectoryList gets one name per row, so indexing it up to the row count stays within
            // range.
            DirectoryList.Sort();
            if (lst.Rows.Count > 0)
            {
                for (int D = 0; D <= lst.Rows.Count - 1; D++)
                {
                    strP = DirectoryList[D].ToString();
                    // Only names without an apostrophe get an item here, which keeps the unescaped
                    // quotes in the Select filters below balanced.
                    if (!DirectoryList[D].ToString().Contains("'"))
                    {
                        // Select can match more than one row; taking [0] means rows with the same
                        // name all get the first match's SubDirNo and image.
                        var pn = Convert.ToInt32(lst.Select("SubDirName='" + DirectoryList[D].ToString() + "'")[0].ItemArray[1]);

                        // A leading backslash marks a folder, and the label drops it, so
                        // "\Friends" is shown as "Friends".
                        if (strP.Trim().StartsWith("\\"))
                        {
                            TreeViewItem item1 = new TreeViewItem();
                            item1.ContextMenu = ablh;
                            item1.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnItemLeftButtonDown);

                            StackPanel itemPanel = new StackPanel();
                            Label itemLabel = new Label();

                            itemLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                            itemLabel.Content = strP.Trim().Substring(1);
                            Image img = new Image();

                            img.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + "\\Database\\images\\folder.jpg"));

                            itemPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;

                            itemPanel.Children.Add(img);
                            itemPanel.Children.Add(itemLabel);

                            item1.Header = itemPanel;
                            // OnItemLeftButtonDown reads this Tag back as CurrentDirNo, so
                            // clicking the folder lists the rows whose DirNo equals this SubDirNo.
                            item1.Tag = pn;
                            pty.Items.Add(item1);
                        }
                        else
                        {
                            TreeViewItem item1 = new TreeViewItem();
                            item1.ContextMenu = ablg;
                            item1.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnFileItemLeftButtonDown);

                            StackPanel itemPanel = new StackPanel();
                            Label itemLabel = new Label();
                            itemLabel.Content = strP.Trim();
                            itemLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                            Image img = new Image();
                            byte[] x;
                            // Only arrays longer than 100 bytes are decoded as images. A NULL
                            // column becomes two bytes and an empty one becomes one byte, and both
                            // fall through to ImgMan.jpg.
                            if (DBNull.Value == lst.Select("SubDirName='" + DirectoryList[D].ToString() + "'")[0].ItemArray[2])
                            {
                                x = new byte[2];
                            }
                            else if (lst.Select("SubDirName='" + DirectoryList[D].ToString() + "'")[0].ItemArray[2].ToString() == "")
                            {
                                x = new byte[1];
                            }
                            else
                            {
                                x = (byte[])lst.Select("SubDirName='" + DirectoryList[D].ToString() + "'")[0].ItemArray[2];

                            }
                            if (x.Length > 100)
                            {
                                // The bitmap is converted inside the using block, while the stream
                                // it was read from is still open.
                                using (var ms = new MemoryStream(x))
                                {
                                    System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(ms);

                                    img.Source = ArrayHelpers.BitmapToImageSource(bmp);
                                    img.Height = 25;
                                    img.Width = 25;
                                }
                            }
                            else
                            {
                                img.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + "\\Database\\images\\ImgMan.jpg"));
                            }
                            //first element of itemPanel is image

                            itemPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                            itemPanel.Children.Add(img);
                            itemPanel.Children.Add(itemLabel);
                            item1.Header = itemPanel;
                            // An entry's Tag is the DirNo of the level that holds it, not a number
                            // of its own.
                            item1.Tag = CurrentDirNo;
                            pty.Items.Add(item1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does the same work as PopulateChildrenFrom but reads from the current dataFileName. It
        /// escapes apostrophes in the Select filters instead of skipping those names, so every row
        /// gets an item.
        /// </summary>
        void PopulateChildren(ref TreeViewItem pty)
        {
            var strP = "";
            DirectoryList.Clear();
            DataTable lst = DBModule.GetDataTable("Select SubDirName,SubDirNo,BufferImg from LeoPalmData where DirNo=" + CurrentDirNo + " order by SubDirName", "Data\\" + dataFileName, false);

            for (int D = 0; D <= lst.Rows.Count - 1; D++)
            {
                DirectoryList.Add(lst.Rows[D]["SubDirName"]);
            }
            DirectoryList.Sort();
            if (lst.Rows.Count > 0)
            {
                for (int D = 0; D <= lst.Rows.Count - 1; D++)
                {
                    long pn;
                    strP = DirectoryList[D].ToString();
                    // Doubling each apostrophe keeps the filter literal valid; "\Sun's" becomes
                    // SubDirName='\Sun''s'.
                    pn = Convert.ToInt32(lst.Select("SubDirName='" + DirectoryList[D].ToString().Replace("'", "''") + "'")[0].ItemArray[1]);
                    if (strP.Trim().StartsWith("\\"))
                    {
                        TreeViewItem item1 = new TreeViewItem();
                        item1.ContextMenu = ablh;
                        item1.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnItemLeftButtonDown);

                        StackPanel itemPanel = new StackPanel();
                        Label itemLabel = new Label();

                        itemLabel.Content = strP.Trim().Substring(1);
                        itemLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                        Image img = new Image();
                        img.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + "\\Database\\images\\folder.jpg"));
                        itemPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                        itemPanel.Children.Add(img);
                        itemPanel.Children.Add(itemLabel);
                        item1.Header = itemPanel;
                        item1.Tag = pn;
                        pty.Items.Add(item1);
                    }
                    else
                    {
                        TreeViewItem item1 = new TreeViewItem();
                        item1.ContextMenu = ablg;
                        StackPanel itemPanel = new StackPanel();
                        Label itemLabel = new Label();
                        itemLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);

                        itemLabel.Content = strP.Trim();
                        item1.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnFileItemLeftButtonDown);

                        Image img = new Image();
                        byte[] x;
                        if (DBNull.Value == lst.Select("SubDirName='" + DirectoryList[D].ToString().Replace("'", "''") + "'")[0].ItemArray[2])
                        {
                            x = new byte[2];
                        }
                        else if (lst.Select("SubDirName='" + DirectoryList[D].ToString().Replace("'", "''") + "'")[0].ItemArray[2].ToString() == "")
                        {
                            x = new byte[1];
                        }
                        else
                        {
                            x = (byte[])lst.Select("SubDirName='" + DirectoryList[D].ToString().Replace("'", "''") + "'")[0].ItemArray[2];

                        }
                        if (x.Length > 100)
                        {
                            using (var ms = new MemoryStream(x))
                            {
                                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(ms);

                                img.Source = ArrayHelpers.BitmapToImageSource(bmp);
                                img.Height = 25;
                                img.Width = 25;
                            }
                        }
                        else
                        {
                            img.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + "\\Database\\images\\ImgMan.jpg"));
                        }
                        itemPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                        itemPanel.Children.Add(img);
                        itemPanel.Children.Add(itemLabel);
                        item1.Header = itemPanel;
                        item1.Tag = CurrentDirNo;
                        pty.Items.Add(item1);
                    }

                }
            }
        }

        /// <summary>
        /// Fills ablg, the menu attached to entry items, with Cut, Copy, Paste and Delete.
        /// OnContextMenuItemClick switches on each Tag, not on the Header text. Each call appends
        /// four more items, so it belongs where the control is set up once.
        /// </summary>
        private void BuildFileContextMenu()
        {
            MenuItem mnEdit_cut = new MenuItem();
            mnEdit_cut.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnContextMenuItemClick);

            mnEdit_cut.Header = "Cut";
            mnEdit_cut.Tag = "Cut";
            mnEdit_cut.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            mnEdit_cut.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            ablg.Items.Add(mnEdit_cut);

            MenuItem mnEdit_copy = new MenuItem();
            mnEdit_copy.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnContextMenuItemClick);

            mnEdit_copy.Header = "Copy";
            mnEdit_copy.Tag = "Copy";
            mnEdit_copy.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            mnEdit_copy.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            ablg.Items.Add(mnEdit_copy);

            MenuItem mnEdit_paste = new MenuItem();
            mnEdit_paste.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnContextMenuItemClick);

            mnEdit_paste.Header = "Paste";
            mnEdit_paste.Tag = "Paste";
            mnEdit_paste.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            mnEdit_paste.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            ablg.Items.Add(mnEdit_paste);

            MenuItem mnEdit_delete = new MenuItem();
            mnEdit_delete.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnContextMenuItemClick);

            mnEdit_delete.Header = "Delete";
            mnEdit_delete.Tag = "Delete";
            mnEdit_delete.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            mnEdit_delete.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            ablg.Items.Add(mnEdit_delete);
        }

        /// <summary>
        /// Fills ablh, the menu attached to folder items, with New and Rename plus the four
        /// commands entries have, and dispatches them by Tag in the same way.
        /// </summary>
        private void BuildFolderContextMenu()
        {
            MenuItem mnEdit_New = new MenuItem();
            mnEdit_New.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnContextMenuItemClick);

            mnEdit_New.Header = "New";
            mnEdit_New.Tag = "New";
            mnEdit_New.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            mnEdit_New.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            ablh.Items.Add(mnEdit_New);

            MenuItem mnEdit_Rename = new MenuItem();
            mnEdit_Rename.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnContextMenuItemClick);

            mnEdit_Rename.Header = "Rename";
            mnEdit_Rename.Tag = "Rename";
            mnEdit_Rename.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            mnEdit_Rename.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            ablh.Items.Add(mnEdit_Rename);

            MenuItem mnEdit_cut = new MenuItem();
            mnEdit_cut.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnContextMenuItemClick);

            mnEdit_cut.Header = "Cut";
            mnEdit_cut.Tag = "Cut";
            mnEdit_cut.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            mnEdit_cut.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            ablh.Items.Add(mnEdit_cut);

            MenuItem mnEdit_copy = new MenuItem();
            mnEdit_copy.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnContextMenuItemClick);

            mnEdit_copy.Header = "Copy";
            mnEdit_copy.Tag = "Copy";
            mnEdit_copy.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            mnEdit_copy.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            ablh.Items.Add(mnEdit_copy);

            MenuItem mnEdit_paste = new MenuItem();
            mnEdit_paste.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnContextMenuItemClick);

            mnEdit_paste.Header = "Paste";
            mnEdit_paste.Tag = "Paste";
            mnEdit_paste.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            mnEdit_paste.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            ablh.Items.Add(mnEdit_paste);

            MenuItem mnEdit_delete = new MenuItem();
            mnEdit_delete.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnContextMenuItemClick);

            mnEdit_delete.Header = "Delete";
            mnEdit_delete.Tag = "Delete";
            mnEdit_delete.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            mnEdit_delete.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            ablh.Items.Add(mnEdit_delete);
        }

        /// <summary>
        /// The command is chosen by the clicked menu item's Tag. Whether the right-clicked item is
        /// selected as a folder or as an entry depends on which menu it carries, ablh or ablg.
        /// </summary>
        void OnContextMenuItemClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            string title = ((MenuItem)sender).Tag.ToString();
            // The menu is shared by all items, so PlacementTarget is the item that was
            // right-clicked. The handlers act on selectedNode, so that item is made current first.
            TreeViewItem tvi = (TreeViewItem)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
            // If the right-clicked item is already selectedNode, the selection and CurrentDirNo
            // are kept as they are.
            if (tvi != null && tvi != selectedNode)
            {
                if (tvi.ContextMenu == ablh)
                    OnItemLeftButtonDown(tvi, null);
                else
                    OnFileItemLeftButtonDown(tvi, null);
            }

            // Handlers are called with null arguments; a Tag that has no case does nothing.
            switch (title)
            {
                case "New":
                    AddGroup(null, null);
                    break;
                case "Rename":
                    RenameGroup(null, null);
                    break;
                case "Cut":
                    BeginCut(null, null);
                    break;
                case "Copy":
                    LoadSelectedNode(null, null);
                    break;
                case "Paste":
                    ExecutePaste(null, null);
                    break;
                case "Delete":
                    DeleteSelectedEntry(null, null);
                    break;

            }
        }

        /// <summary>
        /// Moves the cut rows under the target level, which is the selected folder or the parent of
        /// the selected entry; CurrentDirNo already holds that level's number. The move is refused
        /// if a cut folder is the target, or if the target already has a row with the same name.
        /// After the update, the target and the source level are both rebuilt, and clipboardMode
        /// goes back to 0.
        /// </summary>
        void MoveItems()
        {
            TreeViewItem ti;
            if (isGroupNodeSelected)
            {
                ti = selectedNode;
            }
            else
            {
                ti = (TreeViewItem)selectedNode.Parent;
            }
            bool Ok = false;

            DataTable lst = new DataTable();

            lst = LoadDirectoryTable(ti);
            int i;
            for (i = 0; i <= clipboardRows.Rows.Count - 1; i++)
            {
                // clipboardRows also holds every descendant of a cut folder, so a target inside it
                // is refused too. For example, if "\A" (SubDirNo 5) contains "\B" (SubDirNo 9),
                // pasting into B with CurrentDirNo 9 matches B's row.
                if (clipboardRows.Rows[i]["SubDirName"].ToString().StartsWith("\\") && Convert.ToInt32(clipboardRows.Rows[i]["SubDirNo"]) == CurrentDirNo)
                {
                    System.Windows.MessageBox.Show("A folder cannot be moved into itself...");
                    return;
                }
            }
            for (i = 0; i <= lst.Rows.Count - 1; i++)
            {
                // Names are compared exactly. A folder's currentSubDirName carries the leading
                // backslash, as the stored name does.
                if (lst.Rows[i]["SubDirName"].ToString() == currentSubDirName)
                {
                    Ok = true;
                }
            }
            TreeViewItem tp;
            if ((Ok == false))
            {
                // For a cut folder, clipboardSourceDirNo was set from the folder's own number when
                // it was selected, so the level that holds it is read from its parent's Tag
                // instead; a database parent with a null Tag gives 0.
                if (currentSubDirName.StartsWith("\\"))
                    clipboardSourceDirNo = Convert.ToInt32(((TreeViewItem)clipboardNode.Parent).Tag);
                // The move is a single update: only the cut row's DirNo changes. Its descendants
                // follow because they still point at its SubDirNo. The name is matched exactly.
                string query = "Update LeoPalmData set DirNo=@p1 where DirNo=@p2 and SubDirName = @p3";

                DBModule.GetExecuteNonQuery(query, new string[] { "@p1", "@p2", "@p3" }, new object[] { CurrentDirNo, clipboardSourceDirNo, currentSubDirName }, "Data\\" + dataFileName, false);
            }
            else
            {
                System.Windows.MessageBox.Show("Name already exists in this directory...");
                return;
            }
            // PopulateChildrenFrom lists rows under CurrentDirNo, so the target is rebuilt first
            // with its own number, and CurrentDirNo is switched to the source level before that
            // level is rebuilt. It is restored to the target's Tag afterwards.
            isSyncing = true;
            tp = ti;
            ti.Items.Clear();
            isSyncing = false;
            PopulateChildrenFrom(dataFileName, ref ti);
            isSyncing = true;
            CurrentDirNo = clipboardSourceDirNo;
            ti = (TreeViewItem)clipboardNode.Parent;
            ti.Items.Clear();
            isSyncing = false;
            PopulateChildrenFrom(dataFileName, ref ti);
            CurrentDirNo = Convert.ToInt32(tp.Tag);

            clipboardMode = 0;
        }

        /// <summary>
        /// Returns every column of the rows directly under the given item. A null Tag turns into 0,
        /// the root level.
        /// </summary>
        private DataTable LoadDirectoryTable(TreeViewItem tpp)
        {
            var query = "select * from LeoPalmdata where DirNo=" + Convert.ToInt32(tpp.Tag);
            return DBModule.GetDataTable(query, "Data\\" + dataFileName, false);
        }

        /// <summary>
        /// Folder and entry headers are StackPanels holding an image and a label, and the text
        /// comes from the Label that ArrayHelpers.GetVisualChild returns. Database items have plain
        /// string headers, which are returned as they are.
        /// </summary>
        private string GetHeaderText(object v)
        {
            string str = "";
            if (v.GetType() == typeof(StackPanel))
            {
                StackPanel itemPanel = new StackPanel();
                itemPanel = (StackPanel)v;
                Label itemLabel = ArrayHelpers.GetVisualChild<Label>(itemPanel);
                str = itemLabel.Content.ToString();
            }
            else
            {
                str = v.ToString();
            }
            return str;
        }

        /// <summary>
        /// Walks depth-first from level pdd and appends a copy of each row to clipboardRows,
        /// stamping ModifyDate with the current time. clipboardRows must already have these
        /// columns, which the select * in BeginCut provides. For example, if "\A" holds "\B" and B
        /// holds entry X, the calls run A, then B, then X.
        /// </summary>
        private void CopyRowsRecursive(int pdd)
        {
            var query = "Select * from LeoPalmData where DirNo=" + pdd;
            DataTable lst = new DataTable();
            lst = DBModule.GetDataTable(query, "Data\\" + dataFileName, false);
            for (int i = 0; i <= lst.Rows.Count - 1; i++)
            {
                DataRow pm = clipboardRows.NewRow();
                pm["DirNo"] = lst.Rows[i]["DirNo"];
                pm["SubDirName"] = lst.Rows[i]["SubDirName"];
                pm["SubDirNo"] = lst.Rows[i]["SubDirNo"];
                pm["SubDirDetail"] = lst.Rows[i]["SubDirDetail"];
                pm["Buffer"] = lst.Rows[i]["Buffer"];
                pm["BufferImg"] = lst.Rows[i]["BufferImg"];
                pm["ModifyDate"] = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                clipboardRows.Rows.Add(pm);
                // The folder row is added before the recursion, so clipboardRows holds each folder ahead
                // of its contents, the order both pastes take.
                if (lst.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
                {
                    CopyRowsRecursive(System.Convert.ToInt32(lst.Rows[i]["SubDirNo"]));
                }
            }
        }

        /// <summary>
        /// Records what is being cut: the database, the node, its source level and its stored name.
        /// It then loads that row, plus all its descendants if it is a folder, into clipboardRows.
        /// </summary>
        void BeginCut(object sender, RoutedEventArgs e)
        {
            try
            {
                string query;

                lastDbName = dataFileName;
                clipboardNode = selectedNode;
                clipboardSourceDirNo = CurrentDirNo;
                if (isGroupNodeSelected)
                {
                    // A selected folder's CurrentDirNo is its own SubDirNo, so its row is found by
                    // SubDirNo and by its name with the backslash restored.
                    currentSubDirName = "\\" + GetHeaderText(clipboardNode.Header);

                    query = "Select * from LeoPalmData where SubDirNo=" + CurrentDirNo + " and SubDirName like '" + currentSubDirName.Replace("'", "''") + "'";
                }
                else
                {
                    currentSubDirName = GetHeaderText(clipboardNode.Header);
                    // An entry's row is found by the level it sits in and its exact name.
                    query = "Select * from LeoPalmData where DirNo=@p1 and SubDirName = @p2";
                }

                clipboardRows = new DataTable();
                clipboardRows = DBModule.GetDataTable(query, new string[] { "@p1", "@p2" }, new object[] { CurrentDirNo, currentSubDirName }, "Data\\" + dataFileName, false);

                // For a folder, the node's Tag is its SubDirNo, the same value as CurrentDirNo, so
                // its contents are collected recursively.
                if (currentSubDirName.StartsWith("\\"))
                {
                    CopyRowsRecursive(Convert.ToInt32(clipboardNode.Tag));
                }
                // While clipboardMode is non-zero, the click handlers stop updating
                // clipboardSourceDirNo, so the recorded source survives later clicks.
                clipboardMode = 1;
            }
            catch (Exception ts)
            {
                // If any step throws, the message is shown. Fields set before the failure keep
                // their new values, but clipboardMode is not set to 1.
                MessageBox.Show(ts.Message);
            }
        }

        /// <summary>
        /// Inside one database file, mode 1 moves the rows and mode 2 copies them; mode 0 does
        /// nothing. Any exception ends in a message box.
        /// </summary>
        void ExecutePaste(object sender, RoutedEventArgs e)
        {
            try
            {
                // A paste into another database file is handled wholesale by SaveDirectoryEntries,
                // whatever the value of clipboardMode.
                if (lastDbName == dataFileName)
                {
                    if (clipboardMode == 1)
                    {
                        MoveItems();
                    }
                    else if (clipboardMode == 2)
                    {
                        PasteItems();
                    }
                }
                else
                {
                    SaveDirectoryEntries();
                }
            }
            catch (Exception thn)
            {
                MessageBox.Show(thn.Message);
            }
        }

        /// <summary>
        /// Copies the clipboard rows under the target level with new folder numbers. The copy is
        /// refused if the target already has a row of the same name. clipboardMode is left as it
        /// is, so the same rows can be pasted again.
        /// </summary>
        void PasteItems()
        {
            TreeViewItem ti;
            if (isGroupNodeSelected)
            {
                ti = selectedNode;
            }
            else
            {
                ti = (TreeViewItem)selectedNode.Parent;
            }

            bool Ok = false;

            DataTable lst = LoadDirectoryTable(ti);
            int i;
            for (i = 0; i <= lst.Rows.Count - 1; i++)
            {
                if (lst.Rows[i]["SubDirName"].ToString() == currentSubDirName)
                {
                    Ok = true;
                }
            }
            string mm = "";
            Hashtable hash = new Hashtable();
            if (Ok == false)
            {
                // New folder numbers start just above the largest SubDirNo in the whole table, so
                // they cannot collide with any existing folder.
                mm = "Select Max(SubDirNo)+1 from LeoPalmData";
                var nn = Convert.ToInt32(DBModule.GetExecuteScalar(mm, "Data\\" + dataFileName, false));
                int od = 0;
                // clipboardRows holds each parent folder's row before its children, so its new SubDirNo is
                // already in the hash when the children are written.
                DataRow[] rows = clipboardRows.Select();

                // Worked example: with a maximum SubDirNo of 20, nn is 21 and the target is 3.
                // "\A" (5, DirNo 0) maps 5 to 21 and is saved under 3; "\B" (9, DirNo 5) maps 9 to
                // 22 and is saved under 21; entry X (DirNo 9) is saved under 22.
                for (int i10 = 0; i10 < rows.Length; i10++)
                {
                    if (rows[i10]["SubDirName"].ToString().StartsWith("\\"))
                    {
                        // Maps the folder's old SubDirNo to its newly allocated number, so rows
                        // whose DirNo pointed to the old folder are written under the new one. A
                        // duplicate old SubDirNo in clipboardRows makes Hashtable.Add throw, and the paste
                        // ends in the catch message.
                        hash.Add(rows[i10]["SubDirNo"], nn);
                        // A row whose DirNo is not in the hash is the top of the copied tree, so
                        // it goes directly under the target.
                        od = CurrentDirNo;

                        if (hash.Contains(rows[i10]["DirNo"]))
                        {
                            od = Convert.ToInt32(hash[rows[i10]["DirNo"]]);
                        }

                        // A missing folder thumbnail becomes a one-byte array, as for entries.
                        if (rows[i10]["BufferImg"] == null || rows[i10]["BufferImg"].ToString() == "")
                            rows[i10]["BufferImg"] = new byte[1];
                        SaveBirthDetails(od, rows[i10]["SubDirName"].ToString(), nn, rows[i10]["SubDirDetail"].ToString(), rows[i10]["Buffer"].ToString(), (byte[])rows[i10]["BufferImg"]);
                        nn = nn + 1;
                    }
                    else
                    {
                        od = CurrentDirNo;
                        if (hash.Contains(rows[i10]["DirNo"]))
                        {
                            od = Convert.ToInt32(hash[rows[i10]["DirNo"]]);
                        }
                        if (rows[i10]["BufferImg"] == null || rows[i10]["BufferImg"].ToString() == "")
                            rows[i10]["BufferImg"] = new byte[1];
                        // Entries are saved with SubDirNo 0; only folders receive a number.
                        SaveBirthDetails(od, rows[i10]["SubDirName"].ToString(), 0, rows[i10]["SubDirDetail"].ToString(), rows[i10]["Buffer"].ToString(), (byte[])rows[i10]["BufferImg"]);
                    }


                }
            }
            else
            {
                System.Windows.MessageBox.Show("Name already exists in this directory...");
                return;
            }
            // A copy leaves the source unchanged, so only the target level is rebuilt, and
            // CurrentDirNo is then set back to the target's Tag.
            isSyncing = true;
            TreeViewItem tp = ti;
            ti.Items.Clear();
            isSyncing = false;
            PopulateChildrenFrom(dataFileName, ref ti);
            CurrentDirNo = Convert.ToInt32(tp.Tag);
        }
    }
}

/*
 * Builds a lazily loaded tree over the .db files in the Data folder and lets the user cut, copy
 * and paste entries within one database or between two. Each database holds LeoPalmData rows:
 * DirNo names the containing folder, SubDirNo is a folder's own number, and a SubDirName starting
 * with a backslash marks a folder rather than a file. Click handlers store the selection in shared
 * fields (selectedNode, dbFileName, currentDirNo, isGroupNodeSelected), and the loaders and
 * context-menu commands read those fields afterwards. The context-menu handler replays a click on
 * its target first, so those fields describe that item. A Cut snapshots the source rows into
 * clipboardRows and records the source database, node and folder number; CommitPendingAction later
 * turns the pending action into an UPDATE of DirNo, an insert with renumbered folders, or a
 * cross-database insert plus delete.
 */
using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Data_Master.xaml
    /// </summary>
    public sealed partial class Data_Master : UserControl
    {
        /// <summary>
        /// Adds one top-level tree item per .db file, named by the file name up to its first dot
        /// and sorted by that name. These items have a plain string header and no Tag, which
        /// OnFolderMouseDown reads as a database root whose rows sit under DirNo 0.
        /// </summary>
        private void PopulateDatabases()
        {
            string[] parts;
            string Dir_Path, fileName;
            Dir_Path = CalculationHelpers.Label + "\\Data";
            // Directory.GetFiles throws if the Data folder does not exist; the "*.db" pattern
            // selects files by extension.
            string[] files = System.IO.Directory.GetFiles(Dir_Path, "*.db");
            ArrayList names = new ArrayList();
            for (int y = 0; y < files.Length; y++)
            {
                fileName = files[y];
                parts = fileName.Split('\\');
                // For a path ending in "\Data\Clients.db", the last backslash part is "Clients.db"
                // and the part before the first dot is "Clients"; a file named "a.b.db" would be
                // listed as "a".
                names.Add(parts[parts.Length - 1].Split('.')[0]);
            }
            // Sorting uses ArrayList's default comparer on the strings, so the tree order does not
            // depend on the order in which the file system lists the files.
            names.Sort();

            for (int i = 0; i < names.Count; i++)
            {
                TreeViewItem dbItem = new TreeViewItem();
                dbItem.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                dbItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnFolderMouseDown);
                dbItem.Header = names[i].ToString();
                abet.Items.Add(dbItem);
            }
        }

        /// <summary>
        /// Handles a click on a database or folder item. The first click on an item with no
        /// children loads them and expands the item: database roots through LoadSubDirectories with
        /// DirNo 0, folders through LoadChildItems with the folder's Tag. Later clicks only update
        /// currentDirNo and, when no action is pending, clipboardSourceDirNo.
        /// OnContextMenuItemClick also calls this with a null event argument, which the body never
        /// reads.
        /// </summary>
        private void OnFolderMouseDown(object sender, MouseButtonEventArgs e)
        {
            // This is set before the refresh check, so even a suppressed click marks a folder as
            // selected for RenameItem and the paste methods.
            isGroupNodeSelected = true;
            if (isRefreshing)
                return;
            TreeViewItem Trv_Selected_Item = (TreeViewItem)sender;
            selectedNode = Trv_Selected_Item;
            Trv_Selected_Item.IsSelected = true;
            // dbFileName becomes the name of the database root above this item, at any depth.
            dbFileName = GetItemPath(Trv_Selected_Item);

            // The "All" item is never loaded here; an item that already has children goes straight
            // to the number bookkeeping below.
            if (GetItemName(Trv_Selected_Item.Header) != "All")
            {
                // An empty folder still has Count 0 on every click, so its query is rerun each
                // time.
                if (Trv_Selected_Item.Items.Count == 0)
                {
                    // Database roots have a null Tag; folder items carry their SubDirNo.
                    if (((TreeViewItem)sender).Tag == null)
                    {
                        currentDirNo = 0;
                        LoadSubDirectories(dbFileName, ref Trv_Selected_Item);
                    }
                    else
                    {
                        currentDirNo = Convert.ToInt32(((TreeViewItem)sender).Tag);
                        LoadChildItems(ref Trv_Selected_Item);
                    }

                    ((TreeViewItem)sender).IsExpanded = true;
                    // This return skips the clipboardSourceDirNo update below, so the click that
                    // first loads a folder leaves the pending source number unchanged.
                    return;
                }
            }
            if (((TreeViewItem)sender).Tag == null)
            {
                currentDirNo = 0;
                // The directory number is only recorded as the cut/copy source while no Cut is
                // pending (clipboardMode is 0), so a later click cannot overwrite the source of a pending
                // Cut.
                if (clipboardMode == 0)
                    clipboardSourceDirNo = currentDirNo;
            }
            else
            {
                currentDirNo = Convert.ToInt32(((TreeViewItem)sender).Tag);
                if (clipboardMode == 0)
                    clipboardSourceDirNo = currentDirNo;
            }
        }

        /// <summary>
        /// Handles a click on a file item and records its containing folder as currentDirNo.
        /// PreviewMouseLeftButtonDown tunnels from the outermost element inward, so the handlers of
        /// the ancestor items run first, and the values this handler sets are the ones left at the
        /// end.
        /// </summary>
        private void OnFileMouseDown(object sender, MouseButtonEventArgs e)
        {
            isGroupNodeSelected = false;
            if (isRefreshing)
                return;
            TreeViewItem Trv_Selected_Item = (TreeViewItem)sender;
            selectedNode = Trv_Selected_Item;
            dbFileName = GetItemPath(Trv_Selected_Item);
            // The parent item carries the folder number. For a file directly under a database
            // root, the parent Tag is null and Convert.ToInt32(null) yields 0, the root's DirNo.
            currentDirNo = Convert.ToInt32(((TreeViewItem)((TreeViewItem)sender).Parent).Tag);
            if (clipboardMode == 0)
                clipboardSourceDirNo = currentDirNo;
            // abct receives the displayed name, read from the header's label.
            abct = GetItemName(((TreeViewItem)sender).Header);
        }

        /// <summary>
        /// Walks up the parents until it reaches the item directly below the "All" item, and
        /// returns that item's name, which is the database name. For a file two folders deep in
        /// "Clients", it recurses three times and returns "Clients". Every ancestor up to that
        /// point must be a TreeViewItem for the casts to succeed.
        /// </summary>
        private string GetItemPath(TreeViewItem item)
        {
            if (GetItemName(((TreeViewItem)item.Parent).Header) == "All")
                return GetItemName(item.Header);
            else
                return GetItemPath((TreeViewItem)item.Parent);
        }

        /// <summary>
        /// Performs the same walk as GetItemPath but returns the database root item itself instead
        /// of its name.
        /// </summary>
        private TreeViewItem GetTopLevelItem(TreeViewItem item)
        {
            TreeViewItem res = null;
            if (GetItemName(((TreeViewItem)item.Parent).Header) == "All")
            {
                res = item;
            }
            else
            {
                res = GetTopLevelItem((TreeViewItem)item.Parent);
            }
            return res;
        }

        /// <summary>
        /// Rebuilds the children of a_Trv_File from the rows whose DirNo equals currentDirNo in
        /// database FilePath, so currentDirNo must already hold that item's folder number. Folder
        /// rows get the folder menu, OnFolderMouseDown and their own SubDirNo as Tag. File rows get
        /// the file menu, OnFileMouseDown, a thumbnail and the containing folder number as Tag.
        /// </summary>
        private void LoadSubDirectories(string FilePath, ref TreeViewItem a_Trv_File)
        {
            string itemName;
            int subDirNo = 0;
            // SubDirectoryList is a shared field; it is emptied here and refilled with this
            // query's names.
            SubDirectoryList.Clear();
            string sQL = "Select SubDirName,SubDirNo,BufferImg from LeoPalmData where DirNo=" + currentDirNo + " order by SubDirName";
            DataTable dataTable = DallaRa.DBModule.GetDataTable(sQL, "Data\\" + FilePath, false);
            for (int i = 0; i < dataTable.Rows.Count; i++)
                SubDirectoryList.Add(dataTable.Rows[i]["SubDirName"]);
            // Rows are walked by index into this sorted name list, and each row's data is looked
            // up again by name, so the display order follows this sort rather than the SQL ORDER
            // BY.
            SubDirectoryList.Sort();
            if (dataTable.Rows.Count > 0)
            {
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    itemName = SubDirectoryList[i].ToString();
                    // Names containing an apostrophe are left out here because they go unescaped
                    // into the DataTable.Select filter below, where the quote would end the string
                    // literal; LoadChildItems doubles the quote instead.
                    if (!SubDirectoryList[i].ToString().Contains("'"))
                    {
                        // Column 1 of the first row with this name is its SubDirNo; rows in one
                        // folder that share a name all resolve to that first row.
                        subDirNo = Convert.ToInt32(dataTable.Select("SubDirName='" + SubDirectoryList[i].ToString() + "'")[0].ItemArray[1]);
                        // A leading backslash, after trimming, marks a folder; the label drops
                        // that one character, so "\Clients" shows as "Clients".
                        if (itemName.Trim().StartsWith("\\"))
                        {
                            TreeViewItem childItem = new TreeViewItem();
                            childItem.ContextMenu = abem;
                            childItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnFolderMouseDown);
                            StackPanel panel = new StackPanel();
                            Label label = new Label();
                            label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                            label.Content = itemName.Trim().Substring(1);
                            Image img = new Image();
                            img.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + "\\Database\\images\\folder.jpg"));
                            panel.Orientation = Orientation.Horizontal;
                            panel.Children.Add(img);
                            panel.Children.Add(label);
                            childItem.Header = panel;
                            // Tag holds the folder's own number, which is the DirNo of its
                            // children and the value OnFolderMouseDown reads back.
                            childItem.Tag = subDirNo;
                            a_Trv_File.Items.Add(childItem);
                        }
                        else
                        {
                            TreeViewItem childItem = new TreeViewItem();
                            childItem.ContextMenu = abel;
                            childItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnFileMouseDown);
                            StackPanel panel = new StackPanel();
                            Label label = new Label();
                            label.Content = itemName.Trim();
                            label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                            Image img = new Image();
                            byte[] imageBytes;
                            // The image column is turned into a byte array: DBNull gives 2 bytes,
                            // an empty string gives 1 byte, and anything else is cast to byte[].
                            // Both placeholders fall under the 100-byte threshold below, so they
                            // show the default icon.
                            if (DBNull.Value == dataTable.Select("SubDirName='" + SubDirectoryList[i].ToString() + "'")[0].ItemArray[2])
                            { imageBytes = new byte[2]; }
                            else if (dataTable.Select("SubDirName='" + SubDirectoryList[i].ToString() + "'")[0].ItemArray[2].ToString() == "")
                            { imageBytes = new byte[1]; }
                            else
                                imageBytes = (byte[])dataTable.Select("SubDirName='" + SubDirectoryList[i].ToString() + "'")[0].ItemArray[2];

                            // Arrays longer than 100 bytes are decoded with System.Drawing and
                            // shown at 25 by 25; shorter ones, including the placeholders, get
                            // ImgMan.jpg from the install folder.
                            if (imageBytes.Length > 100)
                            {
                                using (MemoryStream stream = new MemoryStream(imageBytes))
                                {
                                    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream);
                                    img.Source = ArrayHelpers.BitmapToImageSource(bitmap);
                                    img.Height = 25;
                                    img.Width = 25;
                                }
                            }
                            else
                                img.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + "\\Database\\images\\ImgMan.jpg"));
                            panel.Orientation = Orientation.Horizontal;
                            panel.Children.Add(img);
                            panel.Children.Add(label);

                            childItem.Header = panel;
                            // A file's Tag is the folder it sits in, not a number of its own.
                            childItem.Tag = currentDirNo;
                            a_Trv_File.Items.Add(childItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same rebuild as LoadSubDirectories, with three differences: the database is
        /// always dbFileName, subDirNo is held as a long, and names with apostrophes are kept by
        /// doubling the quote in the filter instead of being skipped.
        /// </summary>
        private void LoadChildItems(ref TreeViewItem a_Trv_File)
        {
            string itemName;
            long subDirNo = 0;
            SubDirectoryList.Clear();
            string sQL = "Select SubDirName,SubDirNo,BufferImg from LeoPalmData where DirNo=" + currentDirNo + " order by SubDirName";
            DataTable dataTable = DallaRa.DBModule.GetDataTable(sQL, "Data\\" + dbFileName, false);
            for (int i = 0; i < dataTable.Rows.Count; i++)
                SubDirectoryList.Add(dataTable.Rows[i]["SubDirName"]);
            SubDirectoryList.Sort();
            if (dataTable.Rows.Count > 0)
            {
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    itemName = SubDirectoryList[i].ToString();
                    // Doubling the apostrophe keeps it inside the quoted literal, so a name "A'B"
                    // is matched by the filter SubDirName='A''B'.
                    subDirNo = Convert.ToInt32(dataTable.Select("SubDirName='" + SubDirectoryList[i].ToString().Replace("'", "''") + "'")[0].ItemArray[1]);
                    if (itemName.Trim().StartsWith("\\"))
                    {
                        TreeViewItem childItem = new TreeViewItem();
                        childItem.ContextMenu = abem;
                        childItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnFolderMouseDown);
                        StackPanel panel = new StackPanel();
                        Label label = new Label();
                        label.Content = itemName.Trim().Substring(1);
                        label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                        Image img = new Image();
                        img.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + "\\Database\\images\\folder.jpg"));
                        panel.Orientation = Orientation.Horizontal;
                        panel.Children.Add(img);
                        panel.Children.Add(label);
                        childItem.Header = panel;
                        // The Tag here is a boxed long; readers convert it with Convert.ToInt32,
                        // which accepts either integer type.
                        childItem.Tag = subDirNo;
                        a_Trv_File.Items.Add(childItem);
                    }
                    else
                    {
                        TreeViewItem childItem = new TreeViewItem();
                        childItem.ContextMenu = abel;
                        StackPanel panel = new StackPanel();
                        Label label = new Label();
                        label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                        label.Content = itemName.Trim();
                        childItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnFileMouseDown);
                        Image img = new Image();
                        byte[] imageBytes;
                        if (DBNull.Value == dataTable.Select("SubDirName='" + SubDirectoryList[i].ToString().Replace("'", "''") + "'")[0].ItemArray[2])
                        { imageBytes = new byte[2]; }
                        else if (dataTable.Select("SubDirName='" + SubDirectoryList[i].ToString().Replace("'", "''") + "'")[0].ItemArray[2].ToString() == "")
                        { imageBytes = new byte[1]; }
                        else
                            imageBytes = (byte[])dataTable.Select("SubDirName='" + SubDirectoryList[i].ToString().Replace("'", "''") + "'")[0].ItemArray[2];

                        if (imageBytes.Length > 100)
                        {
                            using (MemoryStream stream = new MemoryStream(imageBytes))
                            {
                                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream);
                                img.Source = ArrayHelpers.BitmapToImageSource(bitmap);
                                img.Height = 25;
                                img.Width = 25;
                            }
                        }
                        else
                            img.Source = new BitmapImage(new Uri(GlobalState.InstallFolder + "\\Database\\images\\ImgMan.jpg"));

                        panel.Orientation = Orientation.Horizontal;
                        panel.Children.Add(img);
                        panel.Children.Add(label);
                        childItem.Header = panel;
                        childItem.Tag = currentDirNo;
                        a_Trv_File.Items.Add(childItem);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the file context menu with Cut, Copy, Paste and Delete. Each item's Tag holds the
        /// same word as its header, and OnContextMenuItemClick switches on that Tag.
        /// </summary>
        private void BuildFileContextMenu()
        {
            MenuItem menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnContextMenuItemClick);
            menuItem.Header = "Cut";
            menuItem.Tag = "Cut";
            menuItem.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            menuItem.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            abel.Items.Add(menuItem);

            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnContextMenuItemClick);
            menuItem.Header = "Copy";
            menuItem.Tag = "Copy";
            menuItem.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            menuItem.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            abel.Items.Add(menuItem);

            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnContextMenuItemClick);
            menuItem.Header = "Paste";
            menuItem.Tag = "Paste";
            menuItem.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            menuItem.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            abel.Items.Add(menuItem);

            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnContextMenuItemClick);
            menuItem.Header = "Delete";
            menuItem.Tag = "Delete";
            menuItem.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            menuItem.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            abel.Items.Add(menuItem);
        }

        /// <summary>
        /// Fills the folder context menu with New and Rename ahead of the four file commands, all
        /// routed through OnContextMenuItemClick by their Tag.
        /// </summary>
        private void BuildFolderContextMenu()
        {
            MenuItem menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnContextMenuItemClick);
            menuItem.Header = "New";
            menuItem.Tag = "New";
            menuItem.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            menuItem.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            abem.Items.Add(menuItem);

            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnContextMenuItemClick);
            menuItem.Header = "Rename";
            menuItem.Tag = "Rename";
            menuItem.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            menuItem.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            abem.Items.Add(menuItem);

            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnContextMenuItemClick);
            menuItem.Header = "Cut";
            menuItem.Tag = "Cut";
            menuItem.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            menuItem.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            abem.Items.Add(menuItem);

            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnContextMenuItemClick);
            menuItem.Header = "Copy";
            menuItem.Tag = "Copy";
            menuItem.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            menuItem.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            abem.Items.Add(menuItem);

            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnContextMenuItemClick);
            menuItem.Header = "Paste";
            menuItem.Tag = "Paste";
            menuItem.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            menuItem.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            abem.Items.Add(menuItem);

            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnContextMenuItemClick);
            menuItem.Header = "Delete";
            menuItem.Tag = "Delete";
            menuItem.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            menuItem.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            abem.Items.Add(menuItem);
        }

        /// <summary>
        /// Runs a context-menu command for the tree item the menu was opened on. It first replays a
        /// click on that item so that selectedNode, dbFileName, currentDirNo and
        /// isGroupNodeSelected describe it, then dispatches on the menu item's Tag.
        /// </summary>
        private void OnContextMenuItemClick(object sender, MouseButtonEventArgs e)
        {
            string tag = ((MenuItem)sender).Tag.ToString();

            // PlacementTarget is the element the ContextMenu was opened on; in this code, abem and
            // abel are attached only to tree items.
            TreeViewItem target = (TreeViewItem)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
            // The attached menu tells the kinds apart: folder items carry abem and file items
            // carry abel. Replaying the folder click also loads and expands the folder's children
            // if it has none yet.
            if (target.ContextMenu == abem)
                OnFolderMouseDown(target, null);
            else
                OnFileMouseDown(target, null);
            string action = tag;

            // Cut goes to SelectItem, which sets clipboardMode to 1, and Paste goes to
            // CommitPendingAction; the other commands call their handlers with a null sender and
            // null arguments.
            switch (action)
            {
                case "New":
                    AddGroup(null, null);
                    break;
                case "Rename":
                    RenameGroup(null, null);
                    break;
                case "Cut":
                    SelectItem(null, null);
                    break;
                case "Copy":
                    ShowRecords(null, null);
                    break;
                case "Paste":
                    CommitPendingAction(null, null);
                    break;
                case "Delete":
                    DeleteRecord(null, null);
                    break;
            }
        }

        /// <summary>
        /// Completes a Cut within one database by moving the row: it rewrites the cut row's DirNo
        /// to the target folder. A folder's children point at its unchanged SubDirNo, so the whole
        /// subtree moves with this single UPDATE. Afterwards, the target and the source parent are
        /// both reloaded and the pending action is cleared.
        /// </summary>
        private void RenameItem()
        {
            // The target folder is the selected folder, or the parent of a selected file.
            TreeViewItem parentItem = selectedNode;
            if (!isGroupNodeSelected)
                parentItem = (TreeViewItem)selectedNode.Parent;
            // Pasting a cut folder into itself (the target number equals the folder's own Tag)
            // returns without changes and leaves the Cut pending.
            if (SearchText.StartsWith("\\") && currentDirNo == Convert.ToInt32(this.clipboardNode.Tag))
                return;
            bool nameExists = false;
            DataTable ChildFiles = new DataTable();
            // The name check compares SearchText, which keeps the leading backslash for folders,
            // with the stored names of the target's direct children; a match stops the move with a
            // message.
            ChildFiles = GetDirectoryRows(parentItem);
            for (int i = 0; i < ChildFiles.Rows.Count; i++)
            {
                if (ChildFiles.Rows[i]["SubDirName"].ToString() == SearchText)
                {
                    nameExists = true;
                }
            }
            if (!nameExists)
            {
                if (SearchText.StartsWith("\\"))
                {
                    // SelectItem stored a folder's own number as clipboardSourceDirNo, but the row
                    // to move is filed under its parent, so the parent item's Tag is used instead;
                    // a null Tag on a database root becomes 0.
                    clipboardSourceDirNo = Convert.ToInt32(((TreeViewItem)this.clipboardNode.Parent).Tag);
                }
                // For example, cutting file "Notes" from folder 7 and pasting it into folder 12
                // runs "Update ... set DirNo=12 where DirNo=7 and SubDirName like 'Notes'". LIKE
                // treats % and _ in a name as wildcards.
                string sQL = "Update LeoPalmData set DirNo=" + currentDirNo + " where DirNo=" + clipboardSourceDirNo + " and SubDirName like '" + SearchText.Replace("'", "''") + "'";
                DallaRa.DBModule.GetExecuteNonQuery(sQL, "Data\\" + dbFileName, false);
            }
            else
            {
                MessageBox.Show("Name already exists in this directory...");
                return;
            }

            // isRefreshing is true only while Items is cleared, so any click handler that fires in
            // that window returns early; the flag is lowered again before the reload.
            isRefreshing = true;
            TreeViewItem selectedItem = parentItem;
            parentItem.Items.Clear();
            isRefreshing = false;
            LoadSubDirectories(dbFileName, ref parentItem);
            isRefreshing = true;
            // LoadSubDirectories reads currentDirNo, so it is pointed at the source folder to
            // rebuild the cut item's old parent, and is then restored from the target item's Tag.
            currentDirNo = clipboardSourceDirNo;
            parentItem = (TreeViewItem)this.clipboardNode.Parent;
            parentItem.Items.Clear();
            isRefreshing = false;
            LoadSubDirectories(dbFileName, ref parentItem);
            currentDirNo = Convert.ToInt32(selectedItem.Tag);
            // Clearing the mode ends the Cut, so later clicks update clipboardSourceDirNo again.
            clipboardMode = 0;
        }

        /// <summary>
        /// Returns every row whose DirNo is the item's Tag in the current database; a database
        /// root's null Tag gives DirNo 0.
        /// </summary>
        private DataTable GetDirectoryRows(TreeViewItem item)
        {
            string sQL = "select * from LeoPalmdata where DirNo=" + Convert.ToInt32(item.Tag);
            return DallaRa.DBModule.GetDataTable(sQL, "Data\\" + dbFileName, false);
        }

        /// <summary>
        /// Folder and file items have a StackPanel header holding an image and a label, while
        /// database roots use a plain string; both cases yield the visible name.
        /// </summary>
        private string GetItemName(object header)
        {
            if (header.GetType() == typeof(StackPanel))
            {
                StackPanel panel = new StackPanel();
                panel = (StackPanel)header;
                Label label = ArrayHelpers.GetVisualChild<Label>(panel);
                return label.Content.ToString();
            }
            else
                return header.ToString();
        }

        /// <summary>
        /// Adds every row below dirNo, at any depth, into clipboardRows. Each folder row is added before
        /// recursion, so a folder lands in the table ahead of its contents. Both pastes take the
        /// rows in this order.
        /// </summary>
        private void CopyDirectoryTree(int dirNo)
        {
            // Reads the direct children of dirNo from dbFileName. clipboardRows must already have
            // the columns filled below, which the SELECT * in SelectItem gives it.
            string sQL = "Select * from LeoPalmData where DirNo=" + dirNo;
            DataTable dataTable = new DataTable();
            dataTable = DallaRa.DBModule.GetDataTable(sQL, "Data\\" + dbFileName, false);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow DR = clipboardRows.NewRow();
                DR["DirNo"] = dataTable.Rows[i]["DirNo"];
                DR["SubDirName"] = dataTable.Rows[i]["SubDirName"];
                DR["SubDirNo"] = dataTable.Rows[i]["SubDirNo"];
                DR["SubDirDetail"] = dataTable.Rows[i]["SubDirDetail"];
                DR["Buffer"] = dataTable.Rows[i]["Buffer"];
                DR["BufferImg"] = dataTable.Rows[i]["BufferImg"];
                // ModifyDate is not copied; it is replaced with the current local time in
                // dd/MM/yyyy HH:mm:ss form.
                DR["ModifyDate"] = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                clipboardRows.Rows.Add(DR);
                // Only folder rows recurse, and each uses its SubDirNo as the next DirNo.
                if (dataTable.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
                {
                    CopyDirectoryTree(Convert.ToInt32(dataTable.Rows[i]["SubDirNo"]));
                }
            }
        }

        /// <summary>
        /// Records the clicked item as the pending source and loads its row into clipboardRows. A folder
        /// also pulls its whole subtree into clipboardRows.
        /// </summary>
        private void SelectItem(object sender, RoutedEventArgs e)
        {
            try
            {
                string sQL;
                // FilterText keeps the source database, so CommitPendingAction can tell a
                // same-database paste from a cross-database one.
                FilterText = dbFileName;
                clipboardNode = selectedNode;
                // This holds the folder's own number after a folder click and the containing
                // folder after a file click; RenameItem and PasteItems replace it with the
                // parent's Tag for folders.
                clipboardSourceDirNo = currentDirNo;
                if (isGroupNodeSelected == true)
                {
                    SearchText = "\\" + GetItemName(clipboardNode.Header);
                    // After a folder click, currentDirNo is the folder's own number, so its row is
                    // found by SubDirNo. For example, folder "\Clients" with number 5 is selected
                    // by SubDirNo=5 and SubDirName like '\Clients'.
                    sQL = "Select * from LeoPalmData where SubDirNo=" + currentDirNo + " and SubDirName like '" + SearchText.Replace("'", "''") + "'";
                }
                else
                {
                    SearchText = GetItemName(clipboardNode.Header);
                    // A file's row is found by the folder it sits in plus its name.
                    sQL = "Select * from LeoPalmData where DirNo=" + currentDirNo + " and SubDirName like '" + SearchText.Replace("'", "''") + "'";
                }
                // This replaces any earlier clipboard contents, so only the latest Cut is pending.
                clipboardRows = new DataTable();
                clipboardRows = DallaRa.DBModule.GetDataTable(sQL, "Data\\" + dbFileName, false);
                if (SearchText.StartsWith("\\"))
                {
                    // The folder's Tag is its SubDirNo, so its whole subtree is appended after its
                    // own row.
                    CopyDirectoryTree(Convert.ToInt32(clipboardNode.Tag));
                }
                // Mode 1 marks a pending Cut; CommitPendingAction treats mode 2 as a pending copy.
                clipboardMode = 1;
            }
            catch (Exception mf)
            {
                // On failure, the message is shown and clipboardMode keeps its earlier value.
                MessageBox.Show(mf.Message);
            }
        }

        /// <summary>
        /// Completes the pending action at the current selection. When the target is in the source
        /// database, mode 1 moves rows through RenameItem and mode 2 inserts copies through
        /// PasteDirectories; when it is in a different database, PasteItems handles both modes. Any
        /// exception is reported in a message box.
        /// </summary>
        private void CommitPendingAction(object sender, RoutedEventArgs e)
        {
            try
            {
                // When both are the same database and clipboardMode is 0, nothing happens.
                if (FilterText == dbFileName)
                {
                    if (clipboardMode == 1)
                        RenameItem();
                    else if (clipboardMode == 2)
                        PasteDirectories();
                }
                else
                {
                    // PasteItems returns at once when no action is pending.
                    PasteItems();
                }
            }
            catch (Exception mf)
            {
                MessageBox.Show(mf.Message);
            }
        }

        /// <summary>
        /// Inserts the rows in clipboardRows as new records under the target, giving each copied folder a
        /// fresh SubDirNo.
        /// </summary>
        private void PasteDirectories()
        {
            // The target is the selected folder, or the folder that holds a selected file.
            TreeViewItem targetItem;
            if (isGroupNodeSelected)
                targetItem = selectedNode;
            else
                targetItem = (TreeViewItem)selectedNode.Parent;
            // Only the top-level name is checked against the target's children; deeper rows of the
            // copied subtree are not compared.
            bool nameExists = false;
            DataTable ChildFiles = new DataTable();
            ChildFiles = GetDirectoryRows(targetItem);
            for (int i = 0; i < ChildFiles.Rows.Count; i++)
            {
                if (ChildFiles.Rows[i]["SubDirName"].ToString() == SearchText)
                {
                    nameExists = true;
                }
            }
            string sQL = "";
            Hashtable dirMap = new Hashtable();

            if (!nameExists)
            {
                // FreshDirNo starts one past the highest SubDirNo in the database, or at 1 when
                // the table is empty; each copied folder takes the next number.
                sQL = "Select IfNull(Max(SubDirNo),0)+1 from LeoPalmData";
                int FreshDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(sQL, "Data\\" + dbFileName, false));
                int PrevDirNo = 0;
                DataRow[] copiedRows = clipboardRows.Select();
                // Rows are walked in clipboardRows order, which puts each folder before its
                // contents, so dirMap already holds a parent's new number when its children
                // arrive. For example, with highest SubDirNo 20, copying "\A" (5) into folder 3
                // inserts it as 21 under 3, its file "x" (DirNo 5) under 21, and its subfolder
                // "\B" (9) as 22 under 21.
                foreach (DataRow dr in copiedRows)
                {
                    if (dr["SubDirName"].ToString().StartsWith("\\"))
                    {
                        // dirMap maps each copied folder's old SubDirNo to its new one;
                        // Hashtable.Add throws on a repeated old number, and CommitPendingAction
                        // reports the exception.
                        dirMap.Add(dr["SubDirNo"], FreshDirNo);
                        // A row whose DirNo is not a copied folder is the top-level item, so it
                        // goes under the target folder.
                        PrevDirNo = currentDirNo;
                        if (dirMap.Contains(dr["DirNo"]))
                            PrevDirNo = Convert.ToInt32(dirMap[dr["DirNo"]]);
                        // DBNull also prints as "", so null, DBNull and empty values all become a
                        // 1-byte array, written back into the clipboardRows row itself.
                        if (dr["BufferImg"] == null || dr["BufferImg"].ToString() == "")
                        {
                            dr["BufferImg"] = new byte[1];
                        }
                        InsertRecord(PrevDirNo, dr["SubDirName"].ToString(), FreshDirNo, dr["SubDirDetail"].ToString(), dr["Buffer"].ToString(), (byte[])dr["BufferImg"]);
                        FreshDirNo = FreshDirNo + 1;
                    }
                    else
                    {
                        PrevDirNo = currentDirNo;
                        if (dirMap.Contains(dr["DirNo"]))
                            PrevDirNo = Convert.ToInt32(dirMap[dr["DirNo"]]);
                        if (dr["BufferImg"] == null || dr["BufferImg"].ToString() == "")
                        {
                            dr["BufferImg"] = new byte[1];
                        }
                        // Files are inserted with SubDirNo 0.
                        InsertRecord(PrevDirNo, dr["SubDirName"].ToString(), 0, dr["SubDirDetail"].ToString(), dr["Buffer"].ToString(), (byte[])dr["BufferImg"]);
                    }
                }
            }
            else
            {
                MessageBox.Show("Name already exists in this directory...");
                return;
            }
            // clipboardMode stays 2, so the same copy can be pasted again elsewhere; the name
            // check blocks a second paste into the same folder.
            isRefreshing = true;
            TreeViewItem SelectedDirPointer = targetItem;
            targetItem.Items.Clear();
            isRefreshing = false;

            LoadSubDirectories(dbFileName, ref targetItem);
            currentDirNo = Convert.ToInt32(SelectedDirPointer.Tag);
        }

        /// <summary>
        /// Copies the rows in clipboardRows into dbFileName. For a Cut, it then deletes the originals from
        /// the source database FilterText. It does nothing when no action is pending.
        /// </summary>
        private void PasteItems()
        {
            // With no pending action, nothing is inserted or refreshed.
            if (clipboardMode == 0)
                return;
            TreeViewItem targetItem;
            if (isGroupNodeSelected)
                targetItem = selectedNode;
            else
                targetItem = (TreeViewItem)selectedNode.Parent;
            bool nameExists = false;
            DataTable ChildFiles = new DataTable();
            ChildFiles = GetDirectoryRows(targetItem);
            for (int i = 0; i < ChildFiles.Rows.Count; i++)
            {
                if (ChildFiles.Rows[i]["SubDirName"].ToString() == SearchText)
                    nameExists = true;
            }
            string sQL = "";
            Hashtable dirMap = new Hashtable();
            if (!nameExists)
            {
                // The fresh numbers come from the target database dbFileName, so copied folders
                // get numbers that are free there, whatever numbers they had in the source.
                sQL = "Select IfNull(Max(SubDirNo),0)+1 from LeoPalmData";
                int FreshDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(sQL, "Data\\" + dbFileName, false));
                int PrevDirNo = 0;
                byte[] a;
                DataRow[] copiedRows = clipboardRows.Select();
                for (int i = 0; i < copiedRows.Length; i++)
                {
                    // Unlike PasteDirectories, this maps DBNull to a 2-byte array and an empty
                    // string to a 1-byte array, and leaves the clipboard row unchanged.
                    if ((DBNull.Value == copiedRows[i]["BufferImg"]))
                    { a = new byte[2]; }
                    else if (copiedRows[i]["BufferImg"].ToString() == "")
                    { a = new byte[1]; }
                    else
                        a = (byte[])copiedRows[i]["BufferImg"];
                    if (copiedRows[i]["SubDirName"].ToString().StartsWith("\\"))
                    {
                        // Folders are renumbered as in PasteDirectories: dirMap carries old folder
                        // numbers to new ones, and rows whose parent was not copied go under
                        // currentDirNo.
                        dirMap.Add(copiedRows[i]["SubDirNo"], FreshDirNo);
                        PrevDirNo = currentDirNo;
                        if (dirMap.Contains(copiedRows[i]["DirNo"]))
                            PrevDirNo = Convert.ToInt32(dirMap[copiedRows[i]["DirNo"]]);
                        InsertRecord(PrevDirNo, copiedRows[i]["SubDirName"].ToString(), FreshDirNo, copiedRows[i]["SubDirDetail"].ToString(), copiedRows[i]["Buffer"].ToString(), a);
                        FreshDirNo = FreshDirNo + 1;
                    }
                    else
                    {
                        PrevDirNo = currentDirNo;
                        if (dirMap.Contains(copiedRows[i]["DirNo"]))
                            PrevDirNo = Convert.ToInt32(dirMap[copiedRows[i]["DirNo"]]);
                        InsertRecord(PrevDirNo, copiedRows[i]["SubDirName"].ToString(), 0, copiedRows[i]["SubDirDetail"].ToString(), copiedRows[i]["Buffer"].ToString(), a);
                    }
                }
                // For a Cut, the originals are deleted from the source database FilterText only
                // after every insert has run, so an insert that throws leaves the source rows in
                // place.
                if (clipboardMode == 1)
                {
                    for (int i = 0; i < clipboardRows.Rows.Count; i++)
                    {
                        // Each row is deleted by its old DirNo and name, which covers the cut item
                        // and every descendant that CopyDirectoryTree collected.
                        sQL = "Delete from LeoPalmData where DirNo=" + clipboardRows.Rows[i]["DirNo"] + " and SubDirName like '" + clipboardRows.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "'";
                        DallaRa.DBModule.GetExecuteNonQuery(sQL, "Data\\" + FilterText, false);
                    }
                }
            }
            else
            {
                MessageBox.Show("Name already exists in this directory...");
                return;
            }
            isRefreshing = true;
            TreeViewItem SelectedDirPointer = targetItem;
            targetItem.Items.Clear();
            isRefreshing = false;
            LoadSubDirectories(dbFileName, ref targetItem);
            if (clipboardMode == 1)
            {
                isRefreshing = true;
                // As in RenameItem, a cut folder's source folder is its parent item's Tag, not its
                // own number.
                if (SearchText.StartsWith("\\"))
                    clipboardSourceDirNo = Convert.ToInt32(((TreeViewItem)clipboardNode.Parent).Tag);
                currentDirNo = clipboardSourceDirNo;
                targetItem = (TreeViewItem)clipboardNode.Parent;
                targetItem.Items.Clear();
                isRefreshing = false;
                // The source parent is rebuilt from FilterText, the database the rows were deleted
                // from.
                LoadSubDirectories(FilterText, ref targetItem);
                // Only a Cut is cleared here; a pending copy stays available for further pastes.
                clipboardMode = 0;
            }
            // currentDirNo is restored from the target item's Tag after both reloads.
            currentDirNo = Convert.ToInt32(SelectedDirPointer.Tag);
        }
    }
}

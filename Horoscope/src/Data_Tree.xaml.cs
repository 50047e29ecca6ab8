/*
 * Shows the data databases in the data folder as a tree of groups and records. The user can cut,
 * copy, paste, rename, delete and create entries there, and a chosen record goes back to the
 * BirthDetails host. In each database's LeoPalmData table, a row whose SubDirName starts with a
 * backslash is a group, and its SubDirNo is its id. Every row's DirNo names its parent group, with
 * 0 meaning the database's top level. Nodes are filled lazily through LoadChildren or
 * LoadGroupChildren, which read the parent id from currentDirNo, so handlers set that field before
 * each reload and raise isRefreshing while clearing nodes. Cut and Copy fill clipboardTable and
 * clipboardMode; Paste consumes them, and rows are written to LeoPalmDataLog before they are
 * moved, deleted or renamed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DallaRa;

using CityDB;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Data_Tree.xaml
    /// </summary>
    public sealed partial class Data_Tree : UserControl
    {
        public Data_Tree()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The shared data that this screen reads as ChartData: the theme colours and the install
        /// folder, handed through from GlobalState.
        /// </summary>
        private static class ChartData
        {
            public static ref ThemePalette ChartPalette => ref GlobalState.ThemeColors;
            public static string InstallFolder => GlobalState.InstallFolder;
        }

        public string PPDB;
        public string PPDC;
        public string PPName;
        public string Notes;
        public byte[] ImageBuffer;
        public byte Marker;
        public bool IsReady;

        /// <summary>
        /// Scratch list of the SubDirName values read while filling one node; LoadChildren and
        /// LoadGroupChildren clear and refill it on each call.
        /// </summary>
        readonly ArrayList sortedNames;
        /// <summary>
        /// Header text of the record last clicked; the detail query looks the record up by it.
        /// </summary>
        private string selectedName;
        /// <summary>
        /// DirNo of the item being cut or copied. The click handlers copy currentDirNo into it only
        /// while clipboardMode is 0, so a pending cut or copy keeps pointing at its source.
        /// </summary>
        private int sourceDirNo;
        /// <summary>
        /// Database the clipboard rows came from. Paste compares it with currentDatabase to choose
        /// between a same-database move or copy and a cross-database paste.
        /// </summary>
        private string sourceDatabase;
        /// <summary>
        /// 0 means nothing is pending, 1 a cut and 2 a copy. A completed move, within or across
        /// databases, resets it to 0. A copy leaves it at 2, so the same rows can be pasted again.
        /// </summary>
        private byte clipboardMode;
        /// <summary>
        /// Group id of the node being worked on: a group's own Tag when a group is selected, or the
        /// parent's Tag when a record is. LoadChildren and LoadGroupChildren read it as the parent
        /// whose rows they list.
        /// </summary>
        private int currentDirNo;
        /// <summary>
        /// Rows gathered by Cut or Copy: the top item first, then its contents depth first.
        /// Clicking a record also overwrites this table with that record's rows.
        /// </summary>
        private DataTable clipboardTable;

        /// <summary>
        /// Name of the database above the selected node, without the .db extension. Every query
        /// path is built as Data plus this name.
        /// </summary>
        private string currentDatabase;
        /// <summary>
        /// Raised while a node's Items are cleared. Both click handlers return early while it is
        /// set, after only recording isGroupSelected.
        /// </summary>
        private bool isRefreshing;
        /// <summary>
        /// SubDirName of the cut or copied item, with a leading backslash for a group. Paste
        /// compares it with the names already under the target.
        /// </summary>
        private string clipboardName;
        /// <summary>
        /// Tree node that was cut or copied. Its Tag and its parent are used to refresh the source
        /// and to stop a group moving into itself.
        /// </summary>
        TreeViewItem sourceItem;
        /// <summary>
        /// Node last clicked or right-clicked; the menu actions work on it.
        /// </summary>
        TreeViewItem selectedItem;
        /// <summary>
        /// Shared context menus: record nodes carry recordMenu and group nodes carry groupMenu. The
        /// menu dispatcher tells node kinds apart by which menu a node carries.
        /// </summary>
        ContextMenu recordMenu;
        ContextMenu groupMenu;
        /// <summary>
        /// True after a database or group node is clicked, false after a record. It decides whether
        /// names get the backslash prefix and whether a paste target is the node itself or its
        /// parent.
        /// </summary>
        private bool isGroupSelected;

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted literal. This quoting works
        /// both for the SQL text sent to DBModule and for DataTable.Select filters. Null is
        /// returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// DataPath is set first because LoadDatabases reads it. Both context menus are filled
        /// before any node that will carry them is created.
        /// </summary>
        private void Data_Tree_Loaded(object sender, RoutedEventArgs e)
        {
            DegreeFormatter.DataPath = DallaRa.GlobalFunction.SetDBPath;
            BuildRecordMenu();
            BuildGroupMenu();
            LoadDatabases();
            ApplyColors();
            ApplyFonts();
        }

        /// <summary>
        /// Paints the control, tree, root node and the three buttons from the shared palette. Nodes
        /// built later set the tree foreground on themselves as they are created.
        /// </summary>
        private void ApplyColors()
        {
            Background = new SolidColorBrush(ChartData.ChartPalette.TreeBackground);
            groupTree.Background = new SolidColorBrush(ChartData.ChartPalette.TreeBackground);
            groupTree.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            rootItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);

            okButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            cancelButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            closeButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);

            okButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            cancelButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            closeButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
        }

        private void ApplyFonts()
        {
            var ff = new System.Windows.Media.FontFamily("LeoPalmEng01");
            groupTree.FontFamily = ff;
            rootItem.FontFamily = ff;
            detailText.FontFamily = ff;

            okButton.FontFamily = ff;
            cancelButton.FontFamily = ff;
            closeButton.FontFamily = ff;
        }

        public void InsertRecord(int sDirNo, string sSubDirName, int sSubDirNo, string sSubDirDetail, string sBuffer, byte[] sBufferImg)
        {
            var query = @"insert into [LeoPalmData](DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,Modifydate) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
            var names = new string[]{"@p1","@p2","@p3","@p4","@p5","@p6","@p7"};
            var values = new object[]{sDirNo,sSubDirName,sSubDirNo,sSubDirDetail,sBuffer,sBufferImg,DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")};
            DBModule.GetExecuteNonQuery(query, names, values, "Data\\" + currentDatabase);
        }

        /// <summary>
        /// Lists every .db file under DataPath\Data as a child of rootItem, named by the file name
        /// up to its first dot: 'main.db' shows as 'main' and 'a.b.db' as 'a'. Old children are
        /// dropped and the names are sorted first.
        /// </summary>
        private void LoadDatabases()
        {
            var folder = DegreeFormatter.DataPath + "\\Data";
            var files = Directory.GetFiles(folder, "*.db");
            ArrayList databases = new ArrayList();
            for (int i = 0; i < files.Length; i++)
            {
                var parts = files[i].Split('\\');
                databases.Add(parts[parts.Length - 1].Split('.')[0]);
            }
            databases.Sort();
            rootItem.Items.Clear();
            for (int i = 0; i < databases.Count; i++)
            {
                TreeViewItem item = new TreeViewItem();
                item.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
                item.PreviewMouseLeftButtonDown += GroupItem_PreviewMouseLeftButtonDown;
                item.Header = databases[i].ToString();
                // Tag 0 stands for the database's top level, since rows directly under it have
                // DirNo 0. Database nodes get no context menu, so menu actions start from groups
                // or records.
                item.Tag = 0;
                rootItem.Items.Add(item);
            }
        }

        /// <summary>
        /// Selects a database or group node. The first click on a node without children loads them
        /// and expands the node. Later clicks only update currentDirNo, and also sourceDirNo when
        /// nothing is cut or copied. A node whose query returns no rows stays empty and is queried
        /// again on every click.
        /// </summary>
        private void GroupItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Set before the isRefreshing check, so the selection kind is recorded even during a
            // reload.
            isGroupSelected = true;
            if (isRefreshing) return;
            TreeViewItem item = (TreeViewItem)sender;
            selectedItem = item;
            item.IsSelected = true;
            currentDatabase = GetDatabaseName(item);
            // The root 'All' node is never filled here; only database and group nodes load lazily.
            if (GetHeaderText(item.Header) != "All")
            {
                if (item.Items.Count == 0)
                {
                    // A null Tag is read as the top level, 0. Database nodes carry Tag 0 and
                    // groups their SubDirNo, so both take the LoadGroupChildren path. Either path
                    // lists the rows whose DirNo equals currentDirNo.
                    if (((TreeViewItem)sender).Tag == null)
                    {
                        currentDirNo = 0;
                        LoadChildren(currentDatabase, ref item);
                    }
                    else
                    {
                        currentDirNo = Convert.ToInt32(((TreeViewItem)sender).Tag);
                        LoadGroupChildren(ref item);
                    }
                    ((TreeViewItem)sender).IsExpanded = true;
                    return;
                }
            }
            // Node already filled: only the ids are tracked. sourceDirNo is left alone while
            // clipboardMode is non-zero, so a pending cut or copy keeps its origin.
            if (((TreeViewItem)sender).Tag == null)
            {
                currentDirNo = 0;
                if (clipboardMode == 0)
                {
                    sourceDirNo = currentDirNo;
                }
            }
            else
            {
                currentDirNo = Convert.ToInt32(((TreeViewItem)sender).Tag);
                if (clipboardMode == 0)
                {
                    sourceDirNo = currentDirNo;
                }
            }
        }

        /// <summary>
        /// Shows the clicked record's details and picture. The parent node's Tag is the record's
        /// DirNo, so currentDirNo becomes the containing group.
        /// </summary>
        private void RecordItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isGroupSelected = false;
            if (isRefreshing) return;

            TreeViewItem item = (TreeViewItem)sender;
            selectedItem = item;
            currentDatabase = GetDatabaseName(item);
            currentDirNo = Convert.ToInt32(((TreeViewItem)((TreeViewItem)sender).Parent).Tag);
            if (clipboardMode == 0) sourceDirNo = currentDirNo;

            selectedName = GetHeaderText(((TreeViewItem)sender).Header);
            DataRow[] rows;
            // The name is matched with LIKE, so % and _ in a name act as pattern characters.
            string query = "Select * from LeoPalmData where DirNo=" + currentDirNo + " and SubDirName like '" + EscapeSql(selectedName) + "'";
            // This replaces clipboardTable, which Cut and Copy also fill.
            clipboardTable = new DataTable();
            clipboardTable = DBModule.GetDataTable(query, "Data\\" + currentDatabase);

            // Images are sorted by size. DBNull becomes two bytes and an empty value one byte.
            // Only arrays over 100 bytes are decoded further down, so both short cases fall back
            // to the default picture.
            byte[] image = new byte[1];
            string[] details = null;
            rows = clipboardTable.Select("", "DirNo Asc");
            // If several rows match, the last one supplies the detail text and the picture.
            for (int i = 0; i < rows.Length; i++)
            {
                var detail = clipboardTable.Rows[i]["SubDirDetail"].ToString();
                // SubDirDetail is a comma list read by position: 0 sex (0 is Male, anything else
                // Female), 1 date of birth, 2 time of birth, 3 country code, 5 city, 6 latitude, 7
                // longitude. Index 4 is not read here.
                details = detail.Split(',');

                if (DBNull.Value == clipboardTable.Rows[i]["BufferImg"])
                {
                    image = new byte[2];
                }
                else if (clipboardTable.Rows[i]["BufferImg"].ToString() == "")
                {
                    image = new byte[1];
                }
                else
                {
                    image = (byte[])clipboardTable.Rows[i]["BufferImg"];
                }
            }
            CityDB.Country country = new CityDB.Country(15026574);
            // Needs at least one matching row, since details stays null otherwise. The country
            // code at index 3 gives both the zone and the country name shown below.
            var zone = country.GetZoneOnCountryCode(details[3]);
            LatLongType latLong = new LatLongType();
            // The text is cleared and rebuilt as alternating bold labels and plain values, all in
            // the tree foreground colour.
            detailText.TextAlignment = TextAlignment.Center;
            detailText.Text = "";
            Run run = new Run();
            run.Text = selectedName + "\r\n";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            run.FontWeight = FontWeights.Bold;
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = "Sex : ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            run.FontWeight = FontWeights.Bold;
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = (Convert.ToInt32(details[0]) == 0 ? "Male" : "Female") + ", ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = "DOB : ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            run.FontWeight = FontWeights.Bold;
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = details[1] + ", ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = "TOB : ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            run.FontWeight = FontWeights.Bold;
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = details[2] + "\r\n";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = "Country : ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            run.FontWeight = FontWeights.Bold;
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = country.GetCountryOnCountryCode(details[3]) + ", ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = "City : ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            run.FontWeight = FontWeights.Bold;
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = details[5] + "\r\n";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = "Latitude : ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            run.FontWeight = FontWeights.Bold;
            detailText.Inlines.Add(run);
            // One LatLongType is parsed twice, once per coordinate, and formatted with
            // LatLongToStr2 each time.
            latLong.StrToLatLongType(details[6]);
            run = new Run();
            run.Text = latLong.LatLongToStr2() + ", ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = "Longitude : ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            run.FontWeight = FontWeights.Bold;
            detailText.Inlines.Add(run);
            latLong.StrToLatLongType(details[7]);
            run = new Run();
            run.Text = latLong.LatLongToStr2() + ", ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = "Zone : ";
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            run.FontWeight = FontWeights.Bold;
            detailText.Inlines.Add(run);
            run = new Run();
            run.Text = zone;
            run.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
            detailText.Inlines.Add(run);

            ImageBrush brush = new ImageBrush();
            // A stored picture of a few thousand bytes is decoded through System.Drawing and
            // converted by PageFinder.ToBitmapSource. A missing picture (two bytes) shows
            // ImgMan.jpg from the install folder instead.
            if (image.Length > 100)
            {
                using (MemoryStream ms = new MemoryStream(image))
                {
                    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(ms);
                    brush.ImageSource = PageFinder.ToBitmapSource(bitmap);
                }
            }
            else
            {
                brush.ImageSource = new BitmapImage(new Uri(ChartData.InstallFolder + "\\Database\\images\\ImgMan.jpg"));
            }
            imageBorder.Background = brush;
        }

        /// <summary>
        /// Walks up the parents until one has the header 'All'. The node just below it is the
        /// database, and its header is the name returned. For a record under group G in database D
        /// the walk goes record, G, D and returns 'D'.
        /// </summary>
        private string GetDatabaseName(TreeViewItem item)
        {
            return GetHeaderText(((TreeViewItem)item.Parent).Header) == "All" ? GetHeaderText(item.Header) : GetDatabaseName((TreeViewItem)item.Parent);
        }

        /// <summary>
        /// Adds one node per row whose DirNo equals currentDirNo in the given database, in name
        /// order. currentDirNo is not a parameter, so callers must set it first. Groups become
        /// folder nodes tagged with their SubDirNo and wired to the group handler and groupMenu.
        /// Other rows become record nodes wired to the record handler and recordMenu. The method
        /// only appends, so callers clear parent.Items first.
        /// </summary>
        private void LoadChildren(string database, ref TreeViewItem parent)
        {
            TreeViewItem item;
            string name;
            var groupNo = 0;
            this.sortedNames.Clear();
            var query = "Select SubDirName,SubDirNo,BufferImg from LeoPalmData where DirNo=" + this.currentDirNo + " order by SubDirName";
            DataTable table = DBModule.GetDataTable(query, "Data\\" + database);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                this.sortedNames.Add(table.Rows[i]["SubDirName"]);
            }
            // Sorted again in memory with the default comparer. The table's row count is used as
            // the list length, since both hold the same rows.
            this.sortedNames.Sort();

            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    name = this.sortedNames[i].ToString();
                    // Names containing an apostrophe are skipped and never listed by this method.
                    // The Select filter below embeds the name without escaping.
                    if (!this.sortedNames[i].ToString().Contains("'"))
                    {
                        // The row is found again by name. If one group holds duplicate names, the
                        // first match supplies the id and the image for each.
                        groupNo = Convert.ToInt32(table.Select("SubDirName='" + this.sortedNames[i] + "'")[0].ItemArray[1]);
                        // After trimming, a leading backslash marks a group. The label drops that
                        // backslash, so '\Family' shows as 'Family'.
                        if (name.Trim().StartsWith("\\"))
                        {
                            item = new TreeViewItem();
                            item.ContextMenu = this.groupMenu;
                            item.PreviewMouseLeftButtonDown += GroupItem_PreviewMouseLeftButtonDown;
                            var panel = new StackPanel();
                            var label = new Label();
                            label.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
                            label.Content = name.Trim().Substring(1);
                            Image icon = new Image();
                            icon.Source = new BitmapImage(new Uri(ChartData.InstallFolder + "\\Database\\images\\folder.jpg"));
                            panel.Orientation = Orientation.Horizontal;
                            panel.Children.Add(icon);
                            panel.Children.Add(label);
                            item.Header = panel;
                            item.Tag = groupNo;
                            parent.Items.Add(item);
                        }
                        else
                        {
                            item = new TreeViewItem();
                            item.ContextMenu = this.recordMenu;
                            item.PreviewMouseLeftButtonDown += RecordItem_PreviewMouseLeftButtonDown;
                            var panel = new StackPanel();
                            var label = new Label();
                            label.Content = name.Trim();
                            label.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
                            Image photo = new Image();
                            byte[] image;
                            // Same size rule as the detail picture: DBNull gives two bytes and an
                            // empty value one byte. Only arrays over 100 bytes are decoded, as a
                            // 25 by 25 thumbnail.
                            if (DBNull.Value == table.Select("SubDirName='" + this.sortedNames[i] + "'")[0].ItemArray[2])
                            {
                                image = new byte[2];
                            }
                            else if (table.Select("SubDirName='" + this.sortedNames[i] + "'")[0].ItemArray[2].ToString() == "")
                            {
                                image = new byte[1];
                            }
                            else
                            {
                                image = (byte[])table.Select("SubDirName='" + this.sortedNames[i] + "'")[0].ItemArray[2];
                            }

                            if (image.Length > 100)
                            {
                                using (MemoryStream ms = new MemoryStream(image))
                                {
                                    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(ms);
                                    photo.Source = PageFinder.ToBitmapSource(bitmap);
                                    photo.Height = 25;
                                    photo.Width = 25;
                                }
                            }
                            else
                            {
                                photo.Source = new BitmapImage(new Uri(ChartData.InstallFolder + "\\Database\\images\\ImgMan.jpg"));
                            }
                            panel.Orientation = Orientation.Horizontal;
                            panel.Children.Add(photo);
                            panel.Children.Add(label);
                            item.Header = panel;
                            // A record's Tag is its parent group's id. The record handler, Delete
                            // and Ok read it back.
                            item.Tag = this.currentDirNo;
                            parent.Items.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds nodes the same way as LoadChildren, but reads currentDatabase and escapes
        /// apostrophes in the Select filters, so names with a quote are listed here. The first load
        /// of a database or group node uses this method; reloads after edits go through
        /// LoadChildren.
        /// </summary>
        private void LoadGroupChildren(ref TreeViewItem sender)
        {
            string name;
            long groupNo = 0;
            sortedNames.Clear();
            string query = "Select SubDirName,SubDirNo,BufferImg from LeoPalmData where DirNo=" + currentDirNo + " order by SubDirName";
            DataTable table = DBModule.GetDataTable(query, "Data\\" + currentDatabase);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                sortedNames.Add(table.Rows[i]["SubDirName"]);
            }
            sortedNames.Sort();
            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    name = sortedNames[i].ToString();
                    // Id of the row's own SubDirNo: a group node's Tag, or ignored for records.
                    groupNo = Convert.ToInt32(table.Select("SubDirName='" + EscapeSql(sortedNames[i].ToString()) + "'")[0].ItemArray[1]);
                    if (name.Trim().StartsWith("\\"))
                    {
                        TreeViewItem item = new TreeViewItem();
                        item.ContextMenu = groupMenu;
                        item.PreviewMouseLeftButtonDown += GroupItem_PreviewMouseLeftButtonDown;
                        StackPanel panel = new StackPanel();
                        Label label = new Label();
                        label.Content = name.Trim().Substring(1);
                        label.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
                        Image icon = new Image();
                        icon.Source = new BitmapImage(new Uri(ChartData.InstallFolder + "\\Database\\images\\folder.jpg"));
                        panel.Orientation = Orientation.Horizontal;
                        panel.Children.Add(icon);
                        panel.Children.Add(label);
                        item.Header = panel;
                        item.Tag = groupNo;
                        sender.Items.Add(item);
                    }
                    else
                    {
                        TreeViewItem item = new TreeViewItem();
                        item.ContextMenu = recordMenu;
                        StackPanel panel = new StackPanel();
                        Label label = new Label();
                        label.Foreground = new SolidColorBrush(ChartData.ChartPalette.TreeForeground);
                        label.Content = name.Trim();
                        item.PreviewMouseLeftButtonDown += RecordItem_PreviewMouseLeftButtonDown;
                        Image photo = new Image();
                        byte[] image;
                        if (DBNull.Value == table.Select("SubDirName='" + EscapeSql(sortedNames[i].ToString()) + "'")[0].ItemArray[2])
                        {
                            image = new byte[2];
                        }
                        else if (table.Select("SubDirName='" + EscapeSql(sortedNames[i].ToString()) + "'")[0].ItemArray[2].ToString() == "")
                        {
                            image = new byte[1];
                        }
                        else
                        {
                            image = (byte[])table.Select("SubDirName='" + EscapeSql(sortedNames[i].ToString()) + "'")[0].ItemArray[2];
                        }
                        if (image.Length > 100)
                        {
                            using (MemoryStream ms = new MemoryStream(image))
                            {
                                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(ms);
                                photo.Source = PageFinder.ToBitmapSource(bitmap);
                                photo.Height = 25;
                                photo.Width = 25;
                            }
                        }
                        else
                        {
                            photo.Source = new BitmapImage(new Uri(ChartData.InstallFolder + "\\Database\\images\\ImgMan.jpg"));
                        }

                        panel.Orientation = Orientation.Horizontal;
                        panel.Children.Add(photo);
                        panel.Children.Add(label);
                        item.Header = panel;
                        item.Tag = currentDirNo;
                        sender.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Record menu with Cut, Copy, Paste and Delete. Each item's Tag is the key the dispatcher
        /// switches on, so Tags must match its case labels.
        /// </summary>
        private void BuildRecordMenu()
        {
            MenuItem menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += MenuItem_PreviewMouseLeftButtonDown;
            menuItem.Header = "Cut";
            menuItem.Tag = "Cut";
            menuItem.Background = new SolidColorBrush(ChartData.ChartPalette.MenuBackground);
            menuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.MenuForeground);
            recordMenu.Items.Add(menuItem);
            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += MenuItem_PreviewMouseLeftButtonDown;
            menuItem.Header = "Copy";
            menuItem.Tag = "Copy";
            menuItem.Background = new SolidColorBrush(ChartData.ChartPalette.MenuBackground);
            menuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.MenuForeground);
            recordMenu.Items.Add(menuItem);
            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += MenuItem_PreviewMouseLeftButtonDown;
            menuItem.Header = "Paste";
            menuItem.Tag = "Paste";
            menuItem.Background = new SolidColorBrush(ChartData.ChartPalette.MenuBackground);
            menuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.MenuForeground);
            recordMenu.Items.Add(menuItem);
            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += MenuItem_PreviewMouseLeftButtonDown;
            menuItem.Header = "Delete";
            menuItem.Tag = "Delete";
            menuItem.Background = new SolidColorBrush(ChartData.ChartPalette.MenuBackground);
            menuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.MenuForeground);
            recordMenu.Items.Add(menuItem);
        }

        /// <summary>
        /// Group menu: New and Rename come before the same four actions, all dispatched by Tag.
        /// </summary>
        private void BuildGroupMenu()
        {
            MenuItem menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += MenuItem_PreviewMouseLeftButtonDown;
            menuItem.Header = "New";
            menuItem.Tag = "New";
            menuItem.Background = new SolidColorBrush(ChartData.ChartPalette.MenuBackground);
            menuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.MenuForeground);
            groupMenu.Items.Add(menuItem);
            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += MenuItem_PreviewMouseLeftButtonDown;
            menuItem.Header = "Rename";
            menuItem.Tag = "Rename";
            menuItem.Background = new SolidColorBrush(ChartData.ChartPalette.MenuBackground);
            menuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.MenuForeground);
            groupMenu.Items.Add(menuItem);
            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += MenuItem_PreviewMouseLeftButtonDown;
            menuItem.Header = "Cut";
            menuItem.Tag = "Cut";
            menuItem.Background = new SolidColorBrush(ChartData.ChartPalette.MenuBackground);
            menuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.MenuForeground);
            groupMenu.Items.Add(menuItem);
            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += MenuItem_PreviewMouseLeftButtonDown;
            menuItem.Header = "Copy";
            menuItem.Tag = "Copy";
            menuItem.Background = new SolidColorBrush(ChartData.ChartPalette.MenuBackground);
            menuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.MenuForeground);
            groupMenu.Items.Add(menuItem);
            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += MenuItem_PreviewMouseLeftButtonDown;
            menuItem.Header = "Paste";
            menuItem.Tag = "Paste";
            menuItem.Background = new SolidColorBrush(ChartData.ChartPalette.MenuBackground);
            menuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.MenuForeground);
            groupMenu.Items.Add(menuItem);
            menuItem = new MenuItem();
            menuItem.PreviewMouseLeftButtonDown += MenuItem_PreviewMouseLeftButtonDown;
            menuItem.Header = "Delete";
            menuItem.Tag = "Delete";
            menuItem.Background = new SolidColorBrush(ChartData.ChartPalette.MenuBackground);
            menuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.MenuForeground);
            groupMenu.Items.Add(menuItem);
        }

        /// <summary>
        /// Both context menus route here by Tag. The log table is created first, because Cut/Paste,
        /// Delete and Rename write log rows before changing data. The right-clicked item is made
        /// current first, since the actions work on selectedItem.
        /// </summary>
        private void MenuItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string sObject = ((MenuItem)sender).Tag.ToString();
            // PlacementTarget is the node that was right-clicked, which may differ from
            // selectedItem. The matching click handler is therefore replayed with null event args
            // to update the selection fields first.
            TreeViewItem tvi = (TreeViewItem)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
            if (tvi != null && tvi != selectedItem)
            {
                // The menu a node carries tells whether it is a group or a record.
                if (tvi.ContextMenu == groupMenu)
                    GroupItem_PreviewMouseLeftButtonDown(tvi, null);
                else
                    RecordItem_PreviewMouseLeftButtonDown(tvi, null);
            }

            EnsureLogTable();

            switch (sObject)
            {
                case "New":
                    NewGroup_Click(null, null);
                    break;
                case "Rename":
                    Rename_Click(null, null);
                    break;
                case "Cut":
                    Cut_Click(null, null);
                    break;
                case "Copy":
                    Copy_Click(null, null);
                    break;
                case "Paste":
                    Paste_Click(null, null);
                    break;
                case "Delete":
                    Delete_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Moves the cut item into the target group in the same database by changing its DirNo. A
        /// moved group's contents follow it, because they still point at its unchanged SubDirNo.
        /// The target is the selected group, or the selected record's parent.
        /// </summary>
        private void MoveWithinDatabase()
        {
            var query = "";
            TreeViewItem target;
            if (isGroupSelected)
                target = selectedItem;
            else
                target = (TreeViewItem)selectedItem.Parent;

            bool exists = false;
            DataTable children = new DataTable();
            children = GetChildRows(target);
            // Compares clipboardName with each child's SubDirName exactly, case included. Any
            // match cancels the paste.
            for (int i = 0; i < children.Rows.Count; i++)
            {
                if (children.Rows[i]["SubDirName"].ToString() == clipboardName)
                {
                    exists = true;
                }
            }

            // Walks from the target up to the root and refuses if any node on the way has the cut
            // group's id. This blocks moving a group into itself or into one of its own subgroups.
            if (clipboardName.StartsWith("\\"))
            {
                for (TreeViewItem node = target; node != null && node != rootItem; node = node.Parent as TreeViewItem)
                {
                    if (Convert.ToInt32(node.Tag) == Convert.ToInt32(this.sourceItem.Tag))
                    {
                        MessageBox.Show("A group cannot be moved into itself...");
                        return;
                    }
                }
            }

            var remark = "";
            if (!exists)
            {
                // For a cut group, sourceDirNo held the group's own id. It is replaced by the
                // parent node's Tag, which is the DirNo the group's row actually has.
                if (clipboardName.StartsWith("\\")) sourceDirNo = Convert.ToInt32(((TreeViewItem)this.sourceItem.Parent).Tag);
                // The remark packs name, old parent and new parent joined by $$$. For example,
                // '\Family$$$0$$$12' is a group moved from the top level into group 12.
                remark = clipboardName + "$$$" + sourceDirNo + "$$$" + currentDirNo;
                // The row is copied into LeoPalmDataLog before the update, so the log keeps the
                // old DirNo.
                query = "Insert into LeoPalmDataLog(DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,ModifyDate,Remark,Action) select DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,'" + GetTimestamp() + "','" + EscapeSql(remark) + "','Move' from LeoPalmData where DirNo=" + sourceDirNo + " and SubDirName like '" + EscapeSql(clipboardName) + "'";
                DBModule.GetExecuteNonQuery(query, "Data\\" + currentDatabase);
                query = "Update LeoPalmData set DirNo=" + currentDirNo + " where DirNo=" + sourceDirNo + " and SubDirName like '" + EscapeSql(clipboardName) + "'";
                DBModule.GetExecuteNonQuery(query, "Data\\" + currentDatabase);
            }
            else
            {
                MessageBox.Show("Name already exists in this directory...");
                return;
            }
            // Items are cleared under isRefreshing so the click handlers do nothing meanwhile. The
            // flag is lowered again before reloading.
            isRefreshing = true;

            var targetItem = target;
            target.Items.Clear();
            isRefreshing = false;
            // The target reloads using currentDirNo, which still holds the target's id.
            // currentDirNo is then switched to sourceDirNo, because LoadChildren reads it, and the
            // source's parent node reloads. Finally currentDirNo returns to the target's Tag.
            LoadChildren(currentDatabase, ref target);
            isRefreshing = true;
            currentDirNo = sourceDirNo;
            target = (TreeViewItem)this.sourceItem.Parent;
            target.Items.Clear();
            isRefreshing = false;
            LoadChildren(this.currentDatabase, ref target);
            this.currentDirNo = Convert.ToInt32(targetItem.Tag);
            // Ends the cut: a further Paste does nothing until the next Cut or Copy.
            clipboardMode = 0;
        }

        /// <summary>
        /// Returns every row in currentDatabase whose DirNo is the node's Tag: the direct children
        /// of that group, or of a database's top level.
        /// </summary>
        private DataTable GetChildRows(TreeViewItem sender)
        {
            string query = "select * from LeoPalmdata where DirNo=" + Convert.ToInt32(sender.Tag);
            return DBModule.GetDataTable(query, "Data\\" + this.currentDatabase);
        }

        /// <summary>
        /// Group and record headers are StackPanels holding a picture and a Label, so the label
        /// text is returned. Database and root headers are plain strings. Group labels lack the
        /// leading backslash, so callers add it back.
        /// </summary>
        private string GetHeaderText(object sender)
        {
            return sender.GetType() == typeof(StackPanel) ? PageFinder.FindChild<Label>((StackPanel)sender).Content.ToString() : sender.ToString();
        }

        /// <summary>
        /// Appends to clipboardTable every row below group sDirNo, depth first. Each nested group's
        /// own row is added before its contents. ModifyDate is reset to now on the copied rows.
        /// </summary>
        private void AddGroupRows(int sDirNo)
        {
            string query = "Select * from LeoPalmData where DirNo=" + sDirNo;
            DataTable rows = new DataTable();
            rows = DBModule.GetDataTable(query, "Data\\" + currentDatabase);
            for (int i = 0; i < rows.Rows.Count; i++)
            {
                DataRow row = this.clipboardTable.NewRow();
                row["DirNo"] = rows.Rows[i]["DirNo"];
                row["SubDirName"] = rows.Rows[i]["SubDirName"];
                row["SubDirNo"] = rows.Rows[i]["SubDirNo"];
                row["SubDirDetail"] = rows.Rows[i]["SubDirDetail"];
                row["Buffer"] = rows.Rows[i]["Buffer"];
                row["BufferImg"] = rows.Rows[i]["BufferImg"];
                row["ModifyDate"] = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

                this.clipboardTable.Rows.Add(row);
                if (rows.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
                {
                    // Recursion follows each nested group's SubDirNo. Clipboard rows keep their
                    // original DirNo and SubDirNo, and the paste methods remap them later.
                    AddGroupRows(Convert.ToInt32(rows.Rows[i]["SubDirNo"]));
                }
            }
        }

        /// <summary>
        /// Records what is cut without touching the database; rows change only on Paste. For a
        /// group, currentDirNo is the group's own id, so its row is found by SubDirNo. For a
        /// record, currentDirNo is the parent, so the row is found by DirNo.
        /// </summary>
        private void Cut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var query = "";
                sourceDatabase = currentDatabase;
                sourceItem = selectedItem;
                sourceDirNo = this.currentDirNo;
                if (isGroupSelected)
                {
                    // The label omits the backslash, so it is added back to match the stored group
                    // name.
                    clipboardName = "\\" + GetHeaderText(sourceItem.Header);
                    query = "Select * from LeoPalmData where SubDirNo=" + currentDirNo + " and SubDirName like '" + EscapeSql(clipboardName) + "'";
                }
                else
                {
                    clipboardName = GetHeaderText(sourceItem.Header);
                    query = "Select * from LeoPalmData where DirNo=" + currentDirNo + " and SubDirName like '" + EscapeSql(clipboardName) + "'";
                }
                this.clipboardTable = new DataTable();
                this.clipboardTable = DBModule.GetDataTable(query, "Data\\" + this.currentDatabase);
                // A cut group also brings every row beneath it, starting from sourceItem.Tag, its
                // SubDirNo.
                if (clipboardName.StartsWith("\\")) AddGroupRows(Convert.ToInt32(this.sourceItem.Tag));
                clipboardMode = 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same database: a cut moves rows and a copy duplicates them. Any other database goes to
        /// PasteToOtherDatabase, which handles both modes. With nothing pending in the same
        /// database, nothing happens. Errors appear in a message box.
        /// </summary>
        private void Paste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sourceDatabase == currentDatabase)
                {
                    if (clipboardMode == 1) MoveWithinDatabase();
                    else if (clipboardMode == 2) CopyWithinDatabase();
                }
                else
                {
                    PasteToOtherDatabase();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Duplicates the clipboard rows under the target group with fresh group ids, leaving the
        /// originals in place.
        /// </summary>
        private void CopyWithinDatabase()
        {
            TreeViewItem target;
            if (isGroupSelected)
                target = selectedItem;
            else
                target = (TreeViewItem)selectedItem.Parent;

            bool exists = false;
            DataTable children = new DataTable();
            children = GetChildRows(target);
            for (int i = 0; i < children.Rows.Count; i++)
            {
                if (children.Rows[i]["SubDirName"].ToString() == clipboardName)
                {
                    exists = true;
                }
            }

            var query = "";
            if (!exists)
            {
                // New group ids start one above the largest SubDirNo in the database and rise by
                // one per copied group.
                query = "Select Max(SubDirNo)+1 from LeoPalmData";
                var nextGroupNo = Convert.ToInt32(DBModule.GetExecuteScalar(query, "Data\\" + currentDatabase));
                var dirNo = 0;
                var groupMap = new Hashtable();
                // Rows are processed in clipboard order, each group before its contents. A row's
                // DirNo is remapped only if its old parent group was already inserted in this loop.
                // Otherwise it is placed directly in the target group, which is how the top copied
                // item lands there.
                var rows = clipboardTable.Select();
                for (int i = 0; i < rows.Length; i++)
                {
                    if (rows[i]["SubDirName"].ToString().StartsWith("\\"))
                    {
                        // Example: target 3, next id 20, clipboard \A (DirNo 0, SubDirNo 7), x
                        // (DirNo 7), \B (DirNo 7, SubDirNo 9), y (DirNo 9). \A maps 7 to 20 and
                        // goes under 3; x goes under 20. \B maps 9 to 21 and goes under 20; y goes
                        // under 21.
                        groupMap.Add(rows[i]["SubDirNo"], nextGroupNo);
                        dirNo = currentDirNo;
                        if (groupMap.Contains(rows[i]["DirNo"])) dirNo = Convert.ToInt32(groupMap[rows[i]["DirNo"]]);
                        // Copied group rows are written with a one-byte image, so their stored
                        // pictures are not carried over.
                        InsertRecord(dirNo, rows[i]["SubDirName"].ToString(), nextGroupNo, rows[i]["SubDirDetail"].ToString(), rows[i]["Buffer"].ToString(), new byte[1]);
                        nextGroupNo++;
                    }
                    else
                    {
                        dirNo = currentDirNo;
                        if (groupMap.Contains(rows[i]["DirNo"])) dirNo = Convert.ToInt32(groupMap[rows[i]["DirNo"]]);
                        // DBNull also gives an empty string, so a missing image becomes a one-byte
                        // array. The fix-up is written into the clipboard row itself. Copied
                        // records get SubDirNo 0.
                        if (rows[i]["BufferImg"] == null || rows[i]["BufferImg"].ToString() == "") rows[i]["BufferImg"] = new byte[1];
                        InsertRecord(dirNo, rows[i]["SubDirName"].ToString(), 0, rows[i]["SubDirDetail"].ToString(), rows[i]["Buffer"].ToString(), (byte[])rows[i]["BufferImg"]);
                    }
                }
            }
            else
            {
                MessageBox.Show("Name already exists in this directory...");
                return;
            }
            // Only the target reloads, since the source is unchanged. clipboardMode stays 2, so
            // the rows can be pasted again.
            isRefreshing = true;

            var targetItem = target;
            target.Items.Clear();
            isRefreshing = false;
            LoadChildren(currentDatabase, ref target);
            currentDirNo = Convert.ToInt32(targetItem.Tag);
        }

        /// <summary>
        /// Inserts the clipboard rows into currentDatabase under the target group, remapping group
        /// ids as CopyWithinDatabase does. For a cut it then logs and deletes the originals in
        /// sourceDatabase. Returns at once when no cut or copy is pending.
        /// </summary>
        private void PasteToOtherDatabase()
        {
            if (clipboardMode == 0) return;
            TreeViewItem target;
            if (isGroupSelected)
                target = selectedItem;
            else
                target = (TreeViewItem)selectedItem.Parent;

            bool exists = false;
            DataTable children = new DataTable();
            children = GetChildRows(target);
            for (int i = 0; i < children.Rows.Count; i++)
            {
                if (children.Rows[i]["SubDirName"].ToString() == clipboardName)
                {
                    exists = true;
                }
            }

            var query = "";
            if (!exists)
            {
                // ifnull makes an empty target table start at id 1.
                query = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
                var nextGroupNo = Convert.ToInt32(DBModule.GetExecuteScalar(query, "Data\\" + currentDatabase));
                var dirNo = 0;
                byte[] image;
                var groupMap = new Hashtable();
                var rows = clipboardTable.Select();
                for (int i = 0; i < rows.Length; i++)
                {
                    // Same image rule as the record view: DBNull gives two bytes and an empty
                    // value one byte. Records keep their stored picture otherwise; group rows are
                    // written with one byte.
                    if (DBNull.Value == rows[i]["BufferImg"])
                    {
                        image = new byte[2];
                    }
                    else if (rows[i]["BufferImg"].ToString() == "")
                    {
                        image = new byte[1];
                    }
                    else
                    {
                        image = (byte[])rows[i]["BufferImg"];
                    }

                    if (rows[i]["SubDirName"].ToString().StartsWith("\\"))
                    {
                        groupMap.Add(rows[i]["SubDirNo"], nextGroupNo);
                        dirNo = currentDirNo;
                        if (groupMap.Contains(rows[i]["DirNo"])) dirNo = Convert.ToInt32(groupMap[rows[i]["DirNo"]]);
                        InsertRecord(dirNo, rows[i]["SubDirName"].ToString(), nextGroupNo, rows[i]["SubDirDetail"].ToString(), rows[i]["Buffer"].ToString(), new byte[1]);
                        nextGroupNo++;
                    }
                    else
                    {
                        dirNo = currentDirNo;
                        if (groupMap.Contains(rows[i]["DirNo"])) dirNo = Convert.ToInt32(groupMap[rows[i]["DirNo"]]);
                        InsertRecord(dirNo, rows[i]["SubDirName"].ToString(), 0, rows[i]["SubDirDetail"].ToString(), rows[i]["Buffer"].ToString(), image);
                    }
                }
                // For a cut, each clipboard row is logged with the remark 'Move to' plus the
                // target database, then deleted. Both steps run in the source database file and
                // match on the row's original DirNo and name.
                if (this.clipboardMode == 1)
                {
                    var remark = "";
                    string sql;
                    for (int i = 0; i < clipboardTable.Rows.Count; i++)
                    {
                        remark = "Move to " + currentDatabase;
                        sql = "Insert into LeoPalmDataLog(DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,ModifyDate,Remark,Action) select DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,'"
                            + GetTimestamp() + "','" + EscapeSql(remark) + "','Move' from LeoPalmData where DirNo=" + clipboardTable.Rows[i]["DirNo"] + " and SubDirName like '" + EscapeSql(clipboardTable.Rows[i]["SubDirName"].ToString()) + "'";
                        DBModule.GetExecuteNonQuery(sql, "Data\\" + sourceDatabase);

                        sql = "Delete from LeoPalmData where DirNo=" + clipboardTable.Rows[i]["DirNo"] + " and SubDirName like '" + EscapeSql(clipboardTable.Rows[i]["SubDirName"].ToString()) + "'";
                        DBModule.GetExecuteNonQuery(sql, "Data\\" + sourceDatabase);

                    }
                }
            }
            else
            {
                MessageBox.Show("Name already exists in this directory...");
                return;
            }
            // The target reloads from currentDatabase. For a cut, the source's parent node then
            // reloads from sourceDatabase with currentDirNo set to sourceDirNo, since LoadChildren
            // reads that field, and the cut is marked done.
            isRefreshing = true;

            var targetItem = target;
            target.Items.Clear();
            isRefreshing = false;
            LoadChildren(currentDatabase, ref target);
            if (clipboardMode == 1)
            {
                this.isRefreshing = true;
                this.currentDirNo = sourceDirNo;
                target = (TreeViewItem)this.sourceItem.Parent;
                target.Items.Clear();
                this.isRefreshing = false;
                LoadChildren(this.sourceDatabase, ref target);
                this.clipboardMode = 0;
            }
            // Leaves currentDirNo on the target group.
            currentDirNo = Convert.ToInt32(targetItem.Tag);
        }

        /// <summary>
        /// Gathers rows the same way as Cut_Click. Mode 2 makes Paste duplicate instead of move,
        /// and the source rows are never deleted.
        /// </summary>
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string query;
                sourceDatabase = currentDatabase;
                sourceItem = selectedItem;
                this.sourceDirNo = this.currentDirNo;
                if (isGroupSelected)
                {
                    clipboardName = "\\" + GetHeaderText(sourceItem.Header);
                    query = "Select * from LeoPalmData where SubDirNo=" + currentDirNo + " and SubDirName like '" + EscapeSql(clipboardName) + "'";
                }
                else
                {
                    clipboardName = GetHeaderText(sourceItem.Header);
                    query = "Select * from LeoPalmData where DirNo=" + currentDirNo + " and SubDirName like '" + EscapeSql(clipboardName) + "'";
                }
                this.clipboardTable = new DataTable();
                this.clipboardTable = DBModule.GetDataTable(query, "Data\\" + currentDatabase);
                if (clipboardName.StartsWith("\\")) AddGroupRows(Convert.ToInt32(this.sourceItem.Tag));
                clipboardMode = 2;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the selected group or record after a Yes/No question whose default button is No.
        /// Errors are shown in a message box.
        /// </summary>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (System.Windows.Forms.MessageBox.Show("Sure to Delete this record.", "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    TreeViewItem item = selectedItem;
                    int childCount = item.Items.Count;
                    // Items.Count counts only nodes already loaded into the tree. Selecting a
                    // group loads its children, so a group showing any children is refused.
                    if (childCount > 0)
                    {
                        MessageBox.Show("Please empty the directory first.");
                        return;
                    }
                    string name = GetHeaderText(selectedItem.Header);
                    // Groups are stored with the leading backslash that their label omits.
                    if (isGroupSelected) name = "\\" + GetHeaderText(selectedItem.Header);
                    // The row is logged first, with its own name as remark, then deleted. Both
                    // statements match on the parent's Tag and the exact name with '='.
                    string query = "Insert into LeoPalmDataLog(DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,ModifyDate,Remark,Action) select DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,'"
                        + GetTimestamp() + "','" + EscapeSql(name) + "','Delete' from LeoPalmData where DirNo=" + Convert.ToInt32(((TreeViewItem)selectedItem.Parent).Tag) + " and SubDirName = '" + EscapeSql(name) + "'";
                    DBModule.GetExecuteNonQuery(query, "Data\\" + currentDatabase);
                    query = "Delete from LeoPalmData where DirNo=" + Convert.ToInt32(((TreeViewItem)selectedItem.Parent).Tag) + " and SubDirName = '" + EscapeSql(name) + "'";
                    DBModule.GetExecuteNonQuery(query, "Data\\" + currentDatabase);

                    // The parent node is cleared and reloaded with currentDirNo set to its Tag,
                    // since LoadChildren lists the rows under currentDirNo.
                    isRefreshing = true;
                    item = ((TreeViewItem)item.Parent);
                    item.Items.Clear();
                    isRefreshing = false;
                    currentDirNo = Convert.ToInt32(item.Tag);
                    LoadChildren(currentDatabase, ref item);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds the ModifyDate text for log rows from the current local date and time, using
        /// DtType.DateToStr and TmType.TimeToStrFull joined by a space. InsertRecord stamps data
        /// rows with its own format string instead.
        /// </summary>
        private string GetTimestamp()
        {
            DtType date = default(DtType);
            TmType time = default(TmType);
            string timestamp = "";
            date.Day = DateTime.Now.Day;
            date.Month = DateTime.Now.Month;
            date.Year = DateTime.Now.Year;
            time.Hour = DateTime.Now.Hour;
            time.Minute = DateTime.Now.Minute;
            time.Second = DateTime.Now.Second;
            timestamp = date.DateToStr() + " " + time.TimeToStrFull();
            return timestamp;
        }

        /// <summary>
        /// Asks for a name and adds an empty group row with the next free SubDirNo, 1 in an empty
        /// table. The dialog arguments are prompt, title and default text. Cancel or an empty name
        /// adds nothing.
        /// </summary>
        private void NewGroup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string name = string.Empty;
                string[] prompt = { "Enter Group Name", "New Group", "" };
                DialogOutcome result = InputDialog.ShowWithArgs(prompt);
                if (result.Result == System.Windows.MessageBoxResult.OK)
                {
                    name = result.Message;
                    if (name.Length > 0)
                    {
                        // Groups are stored with a leading backslash: typing 'Family' stores
                        // '\Family'.
                        if (!name.StartsWith("\\")) name = "\\" + name;
                        TreeViewItem target;
                        // The node to refresh is the selected group, or the root when the root is
                        // selected. When a record is selected, it is the record's parent.
                        if (GetHeaderText(((TreeViewItem)this.groupTree.SelectedItem).Header) == "All" || isGroupSelected)
                        {
                            target = (TreeViewItem)this.groupTree.SelectedItem;
                        }
                        else
                        {
                            target = (TreeViewItem)((TreeViewItem)this.groupTree.SelectedItem).Parent;
                        }
                        string query = "Select ifnull(Max(SubDirNo),0)+1 from LeoPalmData";
                        var groupNo = Convert.ToInt32(DBModule.GetExecuteScalar(query, "Data\\" + currentDatabase));
                        // currentDirNo is the parent id here: a selected group's own id, or a
                        // selected record's parent.
                        InsertRecord(currentDirNo, name, groupNo, "", "", new byte[1]);
                        isRefreshing = true;
                        target.Items.Clear();
                        isRefreshing = false;
                        currentDirNo = Convert.ToInt32(target.Tag);
                        LoadChildren(currentDatabase, ref target);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Creates LeoPalmDataLog in currentDatabase when the schema's table list lacks that name.
        /// The new table has the LeoPalmData columns plus Remark and Action.
        /// </summary>
        private void EnsureLogTable()
        {
            DataTable tables;
            tables = DBModule.GetDataTableSchema("Tables", "Data//" + currentDatabase);
            if (tables.Select("Table_Name ='LeoPalmDataLog' ").Length < 1)
            {
                DBModule.GetExecuteNonQuery("CREATE TABLE LeoPalmDataLog(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT,Remark TEXT,Action TEXT)", "Data//" + currentDatabase);
            }
        }

        /// <summary>
        /// Renames the selected group or record in place after logging its row with the new name as
        /// remark. The dialog starts from the current label text. Cancel or an empty result changes
        /// nothing.
        /// </summary>
        private void Rename_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string newName = string.Empty;
                string oldName = string.Empty;

                string title;
                if (isGroupSelected)
                {
                    title = "Rename Group";
                    newName = GetHeaderText(((TreeViewItem)this.groupTree.SelectedItem).Header);
                    // The label omits the backslash, so the stored group name is rebuilt to find
                    // the row.
                    oldName = "\\" + newName;
                }
                else
                {
                    title = "Rename Data";
                    newName = GetHeaderText(((TreeViewItem)this.groupTree.SelectedItem).Header);
                    oldName = newName;
                }

                string[] prompt = { title, "TreeView", newName };
                DialogOutcome result = InputDialog.ShowWithArgs(prompt);
                if (result.Result == System.Windows.MessageBoxResult.OK)
                {
                    newName = result.Message;
                    if (newName.Length > 0)
                    {
                        if (isGroupSelected == true)
                        {
                            // A new group name gains the leading backslash if the user left it
                            // out.
                            if (!newName.StartsWith("\\")) newName = "\\" + newName;
                        }

                        TreeViewItem refreshItem = (TreeViewItem)this.groupTree.SelectedItem;
                        var remark = newName;
                        // Log and update both match on the parent's Tag and the old name with
                        // LIKE. The log runs first, so it keeps the old name.
                        var query = "Insert into LeoPalmDataLog(DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,ModifyDate,Remark,action) select DirNo,subdirname,SubDirNo,SubDirDetail,Buffer,BufferImg,'" + GetTimestamp() + "','"
                            + EscapeSql(remark) + "','Rename' from LeoPalmData where DirNo=" + Convert.ToInt32(((TreeViewItem)((TreeViewItem)this.groupTree.SelectedItem).Parent).Tag) + " and SubDirName like '" + EscapeSql(oldName) + "'";
                        DBModule.GetExecuteNonQuery(query, "Data\\" + currentDatabase);

                        query = "Update LeoPalmData Set SubDirName='" + EscapeSql(newName) + "' where DirNo=" + Convert.ToInt32(((TreeViewItem)((TreeViewItem)this.groupTree.SelectedItem).Parent).Tag) + " and SubDirName like '" + EscapeSql(oldName) + "'";
                        DBModule.GetExecuteNonQuery(query, "Data\\" + currentDatabase);

                        // The parent reloads with currentDirNo set to its Tag, so the renamed
                        // entry reappears in sorted order.
                        refreshItem = ((TreeViewItem)this.groupTree.SelectedItem).Parent as TreeViewItem;
                        currentDirNo = Convert.ToInt32(((TreeViewItem)((TreeViewItem)this.groupTree.SelectedItem).Parent).Tag);
                        isRefreshing = true;
                        refreshItem.Items.Clear();
                        isRefreshing = false;
                        LoadChildren(currentDatabase, ref refreshItem);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Removes this tree from its DataFilter host and switches the host from the group view
        /// back to the list view; the DataFilter itself stays open.
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            var filter = PageFinder.FindAncestor<Horoscope.DataFilter>(this);
            filter.MainGrid.Children.Remove(this);
            filter.GroupHost.Visibility = Visibility.Collapsed;
            filter.ListHost.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Closes the whole DataFilter by removing it from the enclosing BirthDetails, without
        /// passing back a selection.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DataFilter filter = PageFinder.FindAncestor<DataFilter>(this);
            BirthDetails details = PageFinder.FindAncestor<BirthDetails>(filter);
            details.contentGrid.Children.Remove(filter);
        }

        /// <summary>
        /// Builds a backslash path from sender's ancestors, stopping at the node below 'All', so
        /// the database name comes first. A record under group G in database D gives '\D\G'; a
        /// record directly under D gives '\D'.
        /// </summary>
        private string GetGroupPath(TreeViewItem sender, string value)
        {
            if (GetHeaderText(((TreeViewItem)sender.Parent).Header) != "All")
            {
                value = "\\" + GetHeaderText(((TreeViewItem)sender.Parent).Header) + value;
                value = GetGroupPath((TreeViewItem)sender.Parent, value);

            }
            return value;
        }

        /// <summary>
        /// Same walk, collecting ancestor Tags, each followed by a comma. A record under group 12
        /// gives '0,12,', with the database node adding the 0.
        /// </summary>
        private string GetGroupIdPath(TreeViewItem sender, string value)
        {
            if (GetHeaderText(((TreeViewItem)sender.Parent).Header) != "All")
            {
                value = ((TreeViewItem)sender.Parent).Tag + "," + value;
                value = GetGroupIdPath((TreeViewItem)sender.Parent, value);
            }
            return value;
        }

        /// <summary>
        /// Passes a selected record back to BirthDetails and closes the DataFilter. With a group or
        /// nothing selected, it only closes.
        /// </summary>
        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            var groupPath = "";
            var groupIds = "";
            BirthDetails details = PageFinder.FindAncestor<BirthDetails>(this);
            if (selectedItem != null)
            {
                if (!isGroupSelected)
                {
                    groupPath = GetGroupPath(selectedItem, groupPath);
                    groupIds = GetGroupIdPath(selectedItem, groupIds);
                    // For a record the path holds at least the database part, such as '\D'.
                    if (groupPath.Length > 0)
                    {
                        // One more backslash goes in front, so '\D\G' becomes '\\D\G'.
                        groupPath = "\\" + groupPath;
                        DallaRa.GlobalFunction.ActiveSet.Name = GetHeaderText(selectedItem.Header);
                        // GroupId is the record's Tag: the id of its parent group, or 0 at a
                        // database's top level.
                        DallaRa.GlobalFunction.ActiveSet.GroupId = Convert.ToInt32(selectedItem.Tag);
                        DallaRa.GlobalFunction.ActiveSet.GroupName = groupPath;
                        // The trailing comma is cut, so '0,12,' becomes '0,12'.
                        DallaRa.GlobalFunction.ActiveSet.GroupPathArray = groupIds.Substring(0, groupIds.Length - 1);
                    }
                    // OnChangeName runs for any selected record, after ActiveSet has been filled.
                    details.OnChangeName();
                }
            }

            DataFilter filter = PageFinder.FindAncestor<DataFilter>(this);
            details.contentGrid.Children.Remove(filter);
        }
    }
}

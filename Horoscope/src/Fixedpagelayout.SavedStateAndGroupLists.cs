/*
 * Restores the window's saved selection state from the first row of the StatisticsData table and
 * rebuilds the group, sub-group, chart-type and filter combos from it and from database queries.
 * GoBack, LoadSavedState and OnGroupSelectionChanged share DirNo, CurrentPath, SubDirNoList and
 * DataFileName, which together track the position in the directory tree stored in LeoPalmData.
 * Most settings live on GlobalState.ServiceClient, which LoadSavedState fills before
 * ApplySettingsToView pushes them into the controls. SuppressEvents is raised around combo changes
 * made in code, because OnGroupSelectionChanged and OnSubGroupSelectionChanged return at once
 * while it is set.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Data;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using System.IO.Compression;
using System.Windows.Xps.Packaging;
using System.Xml.Serialization;
using System.Resources;
using System.Security.Principal;
using System.Security.Permissions;
using System.Reflection;
using DallaRa;
using Microsoft.Win32;
using System.Windows.Threading;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Moves one level up the path. For CurrentPath "\\db\A\B" and SubDirNoList "0,4,9", the
        /// last segment and the last number are dropped, giving "\\db\A", "0,4" and DirNo 4. At
        /// DirNo 0 the database file list is reloaded instead.
        /// </summary>
        public void GoBack()
        {
            // Any exception below is shown in a message box with the current method's name from
            // the stack trace, so a failed step never leaves this method.
            try
            {
                if (DirNo > 0)
                {
                    // When no data file is open, its name is taken from the path box. For
                    // "\\Data1\Sub", Substring(1) gives "\Data1\Sub", and splitting on '\' gives
                    // "", "Data1", "Sub", so index 1 is "Data1".
                    if (DataFileName == "")
                    {
                        DataFileName = LayoutControls.PathTextBox.Text.Substring(1).Split('\\')[1];
                        ReadFile(DataFileName);
                        DirNo = 0;
                        LoadSubDirectories();
                    }
                    // With no backslash in CurrentPath, LastIndexOf returns -1 and Substring
                    // throws, and the catch below reports it.
                    CurrentPath = CurrentPath.Substring(0, CurrentPath.LastIndexOf("\\"));
                    SubDirNoList = SubDirNoList.Substring(0, SubDirNoList.LastIndexOf(","));
                    string[] dirNos = SubDirNoList.Split(',');
                    // The new last entry of the comma list is the directory number of the parent
                    // level.
                    DirNo = Convert.ToInt32(dirNos[dirNos.Length-1]);
                    LoadSubDirectories();
                    // The path box is refreshed with the caret at the end and scrolled there, so
                    // the deepest segment stays visible.
                    LayoutControls.PathTextBox.Text = CurrentPath;
                    LayoutControls.PathTextBox.CaretIndex = LayoutControls.PathTextBox.Text.Length;
                    LayoutControls.PathTextBox.ScrollToEnd();
                    LayoutControls.PathTextBox.Focus();
                    LayoutControls.PathTextBox.SelectionStart = LayoutControls.PathTextBox.Text.Length;
                }
                else
                {
                    // DirNo 0 is the top of the tree, so there is no parent directory to go to.
                    LoadDatabaseFiles2();
                }
                // Runs on both branches, so the column lists always match the new position.
                LoadColumnLists();
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name); }
        }

        /// <summary>
        /// Does nothing when StatisticsData has no rows. Otherwise only row 0 is used, and each
        /// column read below must exist in it, or the row indexer throws.
        /// </summary>
        private void LoadSavedState()
        {
            string str;
            str = "select * from StatisticsData";
            DataTable dt = new DataTable();
            // GetDataTable's result replaces the empty table created above.
            dt = DallaRa.DBModule.GetDataTable(str, "LeoStatistics", false);
            if (dt.Rows.Count > 0)
            {
                GlobalState.ServiceClient.DataBaseName = dt.Rows[0]["DataBaseName"].ToString();
                // DataBaseName is passed by ref, so it may change during the call. On a false
                // result the saved selections are dropped, and defaults rooted at the top of that
                // database are used.
                if (!TryResolveDbName(ref GlobalState.ServiceClient.DataBaseName))
                {
                    GlobalState.ServiceClient.ColumnName = "All";
                    GlobalState.ServiceClient.GroupName = "All";
                    GlobalState.ServiceClient.SubGroupName = "";
                    GlobalState.ServiceClient.EventName = "";
                    GlobalState.ServiceClient.EventColumnName = "";
                    // The same "\\name" form that GoBack parses. PathArray "0" makes DirNo 0
                    // below, the top level.
                    GlobalState.ServiceClient.PathName = "\\\\" + GlobalState.ServiceClient.DataBaseName;
                    GlobalState.ServiceClient.PathArray = "0";
                    GlobalState.ServiceClient.LagnaRashiFilter = dt.Rows[0]["LagnaRashiFilter"].ToString();
                }
                else
                {
                    GlobalState.ServiceClient.ColumnName = dt.Rows[0]["ColumnName"].ToString();
                    GlobalState.ServiceClient.GroupName = dt.Rows[0]["GroupName"].ToString();
                    GlobalState.ServiceClient.SubGroupName = dt.Rows[0]["SubGroupName"].ToString();
                    GlobalState.ServiceClient.EventName = dt.Rows[0]["EventName"].ToString();
                    GlobalState.ServiceClient.EventColumnName = dt.Rows[0]["EventColumnName"].ToString();
                    GlobalState.ServiceClient.LagnaRashiFilter = dt.Rows[0]["LagnaRashiFilter"].ToString();
                    GlobalState.ServiceClient.PathName = dt.Rows[0]["PathName"].ToString();
                    GlobalState.ServiceClient.PathArray = dt.Rows[0]["PathArray"].ToString();
                }

                // Records the database now in use as LastDataBaseName.
                GlobalState.ServiceClient.LastDataBaseName = GlobalState.ServiceClient.DataBaseName;

                // SubGroupColors holds '#'-separated "r,g,b" entries, for example
                // "255,0,0#0,128,0" gives two colours. A part over 255 or not a number makes
                // Convert.ToByte throw, and nothing here catches it.
                string[] rgb = dt.Rows[0]["SubGroupColors"].ToString().Split('#');
                GlobalState.ServiceClient.SubGroupColors = new Color[rgb.Length];
                for (int i = 0; i < rgb.Length; i++)
                {
                    string[] channels;
                    channels = rgb[i].Split(',');
                    // Each entry needs three comma parts. Fewer makes the channel index throw.
                    GlobalState.ServiceClient.SubGroupColors[i] = Color.FromRgb(Convert.ToByte(channels[0]),
                        Convert.ToByte(channels[1]), Convert.ToByte(channels[2]));
                }
                // ApplyColorBrushes2 reads indexes 0 to 11, so the saved string must hold at least
                // twelve entries.
                ApplyColorBrushes2();
                DataFileName = GlobalState.ServiceClient.DataBaseName;
                CurrentPath = GlobalState.ServiceClient.PathName;
                SubDirNoList = GlobalState.ServiceClient.PathArray;
                string[] dirNos = SubDirNoList.Split(',');
                // The last number of PathArray is the current directory, for example "0,4,9" gives
                // DirNo 9.
                DirNo = Convert.ToInt32(dirNos[dirNos.Length - 1]);
                if (DirNo >0)
                {
                    IsDirectoryMode = false;
                }

                // Directories are loaded before the path box and column lists are refreshed, and
                // the filter and view settings are applied after them.
                LoadSubDirectories();
                IsDirectoryMode = false;
                LayoutControls.PathTextBox.Text = CurrentPath;
                LayoutControls.PathTextBox.CaretIndex = LayoutControls.PathTextBox.Text.Length;
                LayoutControls.PathTextBox.ScrollToEnd();
                LayoutControls.PathTextBox.Focus();
                LayoutControls.PathTextBox.SelectionStart = LayoutControls.PathTextBox.Text.Length;
                LoadColumnLists();
                // An empty saved group is treated as "All", with the first group item selected.
                if (GlobalState.ServiceClient.GroupName == "")
                {
                    GlobalState.ServiceClient.GroupName = "All";
                    GlobalState.ServiceClient.SubGroupName = "All";
                    LayoutControls.AspectCombo.SelectedIndex = 0;
                }
                // The row filter is applied first. The stored settings are then pushed into the
                // controls, the rows are filled from HouseTable, chartDataTable is copied to the
                // snapshot, and the chart data is rebuilt.
                ApplyRowFilter();
                ApplySettingsToView();
                FillPalmRowsSimple(GlobalState.ServiceClient.HouseTable);
                CopyRowsToSnapshot(chartDataTable);
                RebuildChartData();
            }
        }

        /// <summary>
        /// Colours the twelve group links from SubGroupColors. The array must hold at least 12 entries,
        /// or IndexOutOfRangeException is thrown.
        /// </summary>
        public void ApplyColorBrushes2()
        {
            // Each link gets a new brush made from the colour at call time, so a later change to
            // SubGroupColors shows only after this method runs again.
            LayoutControls.AspectFirstLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[0]);
            LayoutControls.AspectSecondLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[1]); ;
            LayoutControls.AspectThirdLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[2]); ;
            LayoutControls.AspectFourthLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[3]); ;
            LayoutControls.AspectFifthLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[4]); ;
            LayoutControls.AspectSixthLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[5]); ;
            LayoutControls.AspectSeventhLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[6]); ;
            LayoutControls.AspectEighthLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[7]); ;
            LayoutControls.AspectNinthLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[8]); ;
            LayoutControls.AspectTenthLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[9]); ;
            LayoutControls.AspectEleventhLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[10]); ;
            LayoutControls.AspectTwelfthLink.Background = new SolidColorBrush(GlobalState.ServiceClient.SubGroupColors[11]); ;
        }

        /// <summary>
        /// colorindex must be a valid index into SubGroupColors. Both the colour read here and
        /// ResearchColorControl's MainColorIndex use it.
        /// </summary>
        public void EditColor2(int colorindex)
        {
            ResearchColorControl rcc = new ResearchColorControl();
            rcc.MainColorIndex = colorindex;
            // The dialog opens with the current colour of that slot.
            rcc.setthecolour(GlobalState.ServiceClient.SubGroupColors[colorindex]);
            rcc.ShowDialog();
            // ShowDialog blocks until the dialog closes. All twelve links are then repainted from
            // SubGroupColors.
            ApplyColorBrushes2();
        }

        /// <summary>
        /// Runs only when the user confirms. The wait cursor covers the column-name load and every
        /// reload that follows, and is cleared at the end.
        /// </summary>
        public void ComputePlanetDegrees2()
        {
            // Cancel returns without any change.
            if (MessageBox.Show("Planet Degree computation will take few minutes.", "Alert", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The builder is created on first use and reused after that. LoadGroupList and
                // LoadSubGroupList follow the same rule.
                if (calculator == null)
                {
                    calculator = new ChartDataBuilder();
                }
                // Column names are loaded for chartKey before the directories, column lists, row
                // filter and view settings are refreshed in that order.
                calculator.LoadColumnNames(chartKey);
                LoadSubDirectories();
                Mouse.OverrideCursor = Cursors.Wait;
                LoadColumnLists();
                ApplyRowFilter();
                ApplySettingsToView();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Binds the lagna combo to columnItems, selecting the first entry, and binds the style
        /// combo to genderItems.
        /// </summary>
        private void BindLagnaAndGenderLists()
        {
            // Selection changes made here should not run the selection handlers, which return
            // while SuppressEvents is true.
            SuppressEvents = true;
            // ItemsSource is cleared first so WPF rebuilds the items even when the same collection
            // instance is assigned again.
            LayoutControls.LagnaCombo.ItemsSource = null;
            LayoutControls.LagnaCombo.ItemsSource = columnItems;
            LayoutControls.LagnaCombo.SelectedIndex = 0;
            LayoutControls.StyleCombo.ItemsSource = null;
            LayoutControls.StyleCombo.ItemsSource = genderItems;
            SuppressEvents = false;
        }

        /// <summary>
        /// Fills the chart-type combo from the "AstroChartTypeNm" resource of the language at index
        /// 0.
        /// </summary>
        public void LoadAstroChartTypes()
        {
            ResourceManager generalmessage = GlobalState.SetLanguageByIndex(0);

            // The first expanded segment is skipped and at most 24 are kept. Take returns fewer if
            // fewer are present.
            string[] chartcase = GlobalState.ExpandTemplateSegments(generalmessage.GetString("AstroChartTypeNm"), ref generalmessage).Skip(1).Take(24).ToArray();
            SuppressEvents = true;
            LayoutControls.ChartTypeCombo.ItemsSource = null;
            LayoutControls.ChartTypeCombo.ItemsSource = chartcase;
            LayoutControls.ChartTypeCombo.SelectedIndex = 0;
            SuppressEvents = false;
        }

        /// <summary>
        /// Fills the group combo from the builder's model names and then fills the sub-group combo
        /// for group 0.
        /// </summary>
        public void LoadGroupList()
        {
            if (calculator==null)
            {
                calculator = new ChartDataBuilder();
            }
            ArrayList groups = calculator.GetModelNames();
            // This combo is guarded by isUpdating rather than SuppressEvents while its items are
            // replaced.
            isUpdating = true;
            LayoutControls.MoonSecondCombo.ItemsSource = null;
            LayoutControls.MoonSecondCombo.ItemsSource = groups;
            LayoutControls.MoonSecondCombo.SelectedIndex = 0;
            isUpdating = false;
            // The sub-group list always starts from group index 0, matching the selection made
            // just above.
            LoadSubGroupList(0);
        }

        /// <summary>
        /// Lists the sub-groups for groupindex, selects the first one, then calls
        /// ApplyZodiacSelection.
        /// </summary>
        public void LoadSubGroupList(int groupindex)
        {
            if (calculator == null)
            {
                calculator = new ChartDataBuilder();
            }
            // groupindex is passed straight to GetListForMode, so it must be an index that the
            // builder accepts.
            ArrayList subGroups = calculator.GetListForMode(groupindex);
            SuppressEvents = true;
            LayoutControls.MoonThirdCombo.ItemsSource = null;
            LayoutControls.MoonThirdCombo.ItemsSource = subGroups;
            LayoutControls.MoonThirdCombo.SelectedIndex = 0;
            SuppressEvents = false;
            // Runs after SuppressEvents is cleared, so it sees the new sub-group selection.
            ApplyZodiacSelection();
        }

        public void ApplySettingsToView()
        {
            // While cached rows exist, the controls are left exactly as they are.
            if (hasCachedRows)
            {
                return;
            }
            // LagnaRashiFilter holds "Key:value" pairs separated by '#', for example
            // "Auto:1#Lagna:3,0,2#Male:". Keys that are not recognised are ignored.
            string[] selectindex = GlobalState.ServiceClient.LagnaRashiFilter.Split('#');
            // query is reset here. OnGroupSelectionChanged sets it again when it builds a
            // directory query.
            query = "";

            foreach (string str in selectindex)
            {
                // An entry without ':' yields one part. Its key is still compared, but a matching
                // "Auto" or "Lagna" key would then throw on index 1.
                string[] checkcombov = str.Split(':');
                if (checkcombov[0] == "Auto")
                {
                    // Only "1" checks the box. Any other value unchecks it.
                    LayoutControls.MoonCheck.IsChecked = checkcombov[1] == "1"?true:false;
                }
                if (checkcombov[0] == "Lagna")
                {
                    GlobalState.ServiceClient.ShowAspects = true;
                    SuppressEvents = true;
                    // "Lagna:3,0,2" selects lagna 3, second 0 and third 2. "Lagna:3,5" selects
                    // lagna 3, second 0 and third 5. A single number such as "Lagna:3" makes index
                    // 1 throw.
                    LayoutControls.LagnaCombo.SelectedIndex = Convert.ToInt32(checkcombov[1].Split(',')[0]);
                    // More than two numbers means the second combo's index is stored too.
                    if (checkcombov[1].Split(',').Length > 2)
                    {
                        LayoutControls.MoonSecondCombo.SelectedIndex = Convert.ToInt32(checkcombov[1].Split(',')[1]);
                        LayoutControls.MoonThirdCombo.SelectedIndex = Convert.ToInt32(checkcombov[1].Split(',')[2]);
                    }
                    else
                    {
                        LayoutControls.MoonSecondCombo.SelectedIndex = 0;
                        LayoutControls.MoonThirdCombo.SelectedIndex = Convert.ToInt32(checkcombov[1].Split(',')[1]);
                    }
                    SuppressEvents = false;
                }
                // Male, Female and Both select style 0, 1 and 2. The label shows the count from
                // RefreshSelectionCount for that index.
                if (checkcombov[0] == "Male")
                {
                    LayoutControls.StyleCombo.SelectedIndex = 0;
                    LayoutControls.StyleLabel.Content = RefreshSelectionCount(0);
                }
                if (checkcombov[0] == "Female")
                {
                    LayoutControls.StyleCombo.SelectedIndex = 1;
                    LayoutControls.StyleLabel.Content = RefreshSelectionCount(1);
                }
                if (checkcombov[0] == "Both")
                {
                    LayoutControls.StyleCombo.SelectedIndex = 2;
                    LayoutControls.StyleLabel.Content = RefreshSelectionCount(2);
                }

            }
            // Copies the last count written to StyleLabel. With no gender entry, StyleLabel keeps
            // its previous content.
            LayoutControls.MoonCountLabel.Content = LayoutControls.StyleLabel.Content;
            // Set without SuppressEvents, so OnGroupSelectionChanged, which reads this combo, is
            // not blocked by the flag.
            LayoutControls.AspectCombo.SelectedItem = GlobalState.ServiceClient.GroupName;
            SuppressEvents = true;
            // OnSubGroupSelectionChanged reads this combo and returns at once while the flag is
            // set. It also ends by calling this method.
            LayoutControls.HouseThirdCombo.SelectedItem = GlobalState.ServiceClient.EventName;
            SuppressEvents = false;
            if (GlobalState.ServiceClient.SubGroupName.Length > 0)
            {
                // SubGroupName is a comma list of sub-group names. ColumnWidths gets one slot per
                // name.
                string[] s1 = GlobalState.ServiceClient.SubGroupName.Split(',');
                // The new array starts at zero in every slot.
                GlobalState.ServiceClient.ColumnWidths = new int[s1.Length];
                if (s1.Length > 0)
                {
                    // The names fill the combos from AspectSecondCombo onward, in order. For
                    // "A,B", Second gets A and Third gets B. More than twelve names select
                    // nothing.
                    if (s1.Length == 1)
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                    else if (s1.Length == 2)
                    {
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                        LayoutControls.AspectThirdCombo.SelectedItem = s1[1];
                    }
                    else if (s1.Length == 3)
                    {
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                        LayoutControls.AspectThirdCombo.SelectedItem = s1[1];
                        LayoutControls.AspectFourthCombo.SelectedItem = s1[2];
                    }
                    else if (s1.Length == 4)
                    {
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                        LayoutControls.AspectThirdCombo.SelectedItem = s1[1];
                        LayoutControls.AspectFourthCombo.SelectedItem = s1[2];
                        LayoutControls.AspectFifthCombo.SelectedItem = s1[3];
                    }
                    else if (s1.Length == 5)
                    {
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                        LayoutControls.AspectThirdCombo.SelectedItem = s1[1];
                        LayoutControls.AspectFourthCombo.SelectedItem = s1[2];
                        LayoutControls.AspectFifthCombo.SelectedItem = s1[3];
                        LayoutControls.AspectSixthCombo.SelectedItem = s1[4];
                    }
                    else if (s1.Length == 6)
                    {
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                        LayoutControls.AspectThirdCombo.SelectedItem = s1[1];
                        LayoutControls.AspectFourthCombo.SelectedItem = s1[2];
                        LayoutControls.AspectFifthCombo.SelectedItem = s1[3];
                        LayoutControls.AspectSixthCombo.SelectedItem = s1[4];
                        LayoutControls.AspectSeventhCombo.SelectedItem = s1[5];
                    }
                    else if (s1.Length == 7)
                    {
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                        LayoutControls.AspectThirdCombo.SelectedItem = s1[1];
                        LayoutControls.AspectFourthCombo.SelectedItem = s1[2];
                        LayoutControls.AspectFifthCombo.SelectedItem = s1[3];
                        LayoutControls.AspectSixthCombo.SelectedItem = s1[4];
                        LayoutControls.AspectSeventhCombo.SelectedItem = s1[5];
                        LayoutControls.AspectEighthCombo.SelectedItem = s1[6];
                    }
                    else if (s1.Length == 8)
                    {
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                        LayoutControls.AspectThirdCombo.SelectedItem = s1[1];
                        LayoutControls.AspectFourthCombo.SelectedItem = s1[2];
                        LayoutControls.AspectFifthCombo.SelectedItem = s1[3];
                        LayoutControls.AspectSixthCombo.SelectedItem = s1[4];
                        LayoutControls.AspectSeventhCombo.SelectedItem = s1[5];
                        LayoutControls.AspectEighthCombo.SelectedItem = s1[6];
                        LayoutControls.AspectNinthCombo.SelectedItem = s1[7];
                    }
                    else if (s1.Length == 9)
                    {
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                        LayoutControls.AspectThirdCombo.SelectedItem = s1[1];
                        LayoutControls.AspectFourthCombo.SelectedItem = s1[2];
                        LayoutControls.AspectFifthCombo.SelectedItem = s1[3];
                        LayoutControls.AspectSixthCombo.SelectedItem = s1[4];
                        LayoutControls.AspectSeventhCombo.SelectedItem = s1[5];
                        LayoutControls.AspectEighthCombo.SelectedItem = s1[6];
                        LayoutControls.AspectNinthCombo.SelectedItem = s1[7];
                        LayoutControls.AspectTenthCombo.SelectedItem = s1[8];
                    }
                    else if (s1.Length == 10)
                    {
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                        LayoutControls.AspectThirdCombo.SelectedItem = s1[1];
                        LayoutControls.AspectFourthCombo.SelectedItem = s1[2];
                        LayoutControls.AspectFifthCombo.SelectedItem = s1[3];
                        LayoutControls.AspectSixthCombo.SelectedItem = s1[4];
                        LayoutControls.AspectSeventhCombo.SelectedItem = s1[5];
                        LayoutControls.AspectEighthCombo.SelectedItem = s1[6];
                        LayoutControls.AspectNinthCombo.SelectedItem = s1[7];
                        LayoutControls.AspectTenthCombo.SelectedItem = s1[8];
                        LayoutControls.AspectEleventhCombo.SelectedItem = s1[9];
                    }
                    else if (s1.Length == 11)
                    {
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                        LayoutControls.AspectThirdCombo.SelectedItem = s1[1];
                        LayoutControls.AspectFourthCombo.SelectedItem = s1[2];
                        LayoutControls.AspectFifthCombo.SelectedItem = s1[3];
                        LayoutControls.AspectSixthCombo.SelectedItem = s1[4];
                        LayoutControls.AspectSeventhCombo.SelectedItem = s1[5];
                        LayoutControls.AspectEighthCombo.SelectedItem = s1[6];
                        LayoutControls.AspectNinthCombo.SelectedItem = s1[7];
                        LayoutControls.AspectTenthCombo.SelectedItem = s1[8];
                        LayoutControls.AspectEleventhCombo.SelectedItem = s1[9];
                        LayoutControls.AspectTwelfthCombo.SelectedItem = s1[10];
                    }
                    else if (s1.Length == 12)
                    {
                        LayoutControls.AspectSecondCombo.SelectedItem = s1[0];
                        LayoutControls.AspectThirdCombo.SelectedItem = s1[1];
                        LayoutControls.AspectFourthCombo.SelectedItem = s1[2];
                        LayoutControls.AspectFifthCombo.SelectedItem = s1[3];
                        LayoutControls.AspectSixthCombo.SelectedItem = s1[4];
                        LayoutControls.AspectSeventhCombo.SelectedItem = s1[5];
                        LayoutControls.AspectEighthCombo.SelectedItem = s1[6];
                        LayoutControls.AspectNinthCombo.SelectedItem = s1[7];
                        LayoutControls.AspectTenthCombo.SelectedItem = s1[8];
                        LayoutControls.AspectEleventhCombo.SelectedItem = s1[9];
                        LayoutControls.AspectTwelfthCombo.SelectedItem = s1[10];
                        LayoutControls.AspectThirteenthCombo.SelectedItem = s1[11];
                    }
                }
            }
            else if (GlobalState.ServiceClient.CategoryMode == 3)
            {
                GlobalState.ServiceClient.ColumnWidths = new int[1];
                // HouseTable is passed by ref, so the builder may replace the table held on
                // ServiceClient.
                int bb = calculator.AssignSubGroupToAll(ref GlobalState.ServiceClient.HouseTable);
                LayoutControls.TotalCountLabel.Content = bb;
                GlobalState.ServiceClient.ColumnWidths[0] = bb;
            }
        }

        /// <summary>
        /// Returns the row count from ApplyRowFilter after recalculating charts 1 to n, one for
        /// each sub-group name in SubGroupName.
        /// </summary>
        public int RefreshSelectionCount(int SelectedChartType)
        {
            // The filter runs before the charts are recalculated, and its count is the value
            // returned. For "A,B,C", charts 1, 2 and 3 are recalculated.
            int count = ApplyRowFilter();
            if (GlobalState.ServiceClient.SubGroupName.Length > 0)
            {
                string[] subGroupNames = GlobalState.ServiceClient.SubGroupName.Split(',');
                for (int i = 0; i < subGroupNames.Length; i++)
                {
                    RecalculateChart(i + 1);
                }
            }
            return count;
        }

        public void OnGroupSelectionChanged()
        {
            // Exits during code-driven changes and while nothing is selected.
            if (SuppressEvents || LayoutControls.AspectCombo.SelectedItem == null)
            {
                return;
            }
            GlobalState.ServiceClient.GroupName = LayoutControls.AspectCombo.SelectedItem.ToString();
            // ColumnNameList is read with the same index as the combo, so it must line up with
            // the combo items.
            GlobalState.ServiceClient.ColumnName = GlobalState.ServiceClient.ColumnNameList[LayoutControls.AspectCombo.SelectedIndex];
            // These are the twelve odd-numbered labels from Third to TwentyFifth. All are reset to
            // "0" before the new mode fills its options.
            Label lbl = LayoutControls.AspectThirdLabel;
            Label lbl2 = LayoutControls.AspectFifthLabel;
            Label lbl3 = LayoutControls.AspectSeventhLabel;
            Label lbl4 = LayoutControls.AspectNinthLabel;
            Label lbl5 = LayoutControls.AspectEleventhLabel;
            Label lbl6 = LayoutControls.AspectThirteenthLabel;
            Label lbl7 = LayoutControls.AspectFifteenthLabel;
            Label lbl8 = LayoutControls.AspectSeventeenthLabel;
            Label lbl9 = LayoutControls.AspectNineteenthLabel;
            Label lbl10 = LayoutControls.AspectTwentyFirstLabel;
            Label lbl11 = LayoutControls.AspectTwentyThirdLabel;
            Label lbl12 = LayoutControls.AspectTwentyFifthLabel;
            string str = "0";
            string str2 = "0";
            lbl12.Content =str;
            lbl11.Content = lbl10.Content = lbl9.Content =lbl8.Content = lbl7.Content = lbl6.Content = lbl5.Content = lbl4.Content = lbl3.Content = lbl2.Content = lbl.Content = str2;

            // Any custom rules are discarded on every group change.
            GlobalState.ServiceClient.CustomRules = new ArrayList();
            // The group combo index selects a mode. Index 0 is full (CategoryMode 3), 1 uses three
            // fixed options (CategoryMode 0), 2 uses subfolders (CategoryMode 1), and 3 or higher uses
            // the distinct values of a column (CategoryMode 2).
            if (LayoutControls.AspectCombo.SelectedIndex>2)
            {
                GlobalState.ServiceClient.CategoryMode = 2;
                DataTable dt = new DataTable();
                // QuoteColumn brackets the name, so a name with spaces or ']' can be used in the
                // SQL below.
                string column = QuoteColumn(GlobalState.ServiceClient.ColumnName);
                // Below the top level, the search is limited to the current directory and its
                // direct subdirectories.
                if (DirNo > 0)
                {
                    query = "Select DirNo,SubDirName,SubDirNo from LeoPalmData where DirNo=" + DirNo + " and subDirNo>0 order by SubDirName";
                    dt = DallaRa.DBModule.GetDataTable(query, "Data\\" + DataFileName, false);
                    // Builds the IN list. For DirNo 4 with children 7 and 9, it becomes "4,7,9,"
                    // before the last comma is cut. The list always holds at least DirNo, so it is
                    // never empty.
                    string pp = DirNo + ",";
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            pp = pp + dt.Rows[i]["SubDirNo"].ToString() + ",";
                        }
                    }
                    // Removes the trailing comma left by the loop.
                    pp = pp.Substring(0, pp.Length - 1);
                    // Takes the distinct non-empty values of the column, only from rows that have
                    // a subdirdetail, in sorted order.
                    query = "Select Distinct " + column + " from LeoPalmData  where DirNo in (" + pp + ") and subdirdetail<>'' and " + column +
                       " IS NOT NULL and " + column + " <>'' order by " + column;
                    dt = DallaRa.DBModule.GetDataTable(query, "Data\\" + DataFileName, false);
                }
                else
                {
                    // At the top level the same distinct query runs over the whole table.
                    dt = DallaRa.DBModule.GetDataTable("Select Distinct " + column + " from LeoPalmData  where subdirdetail<>'' and " 
                        + column + " IS NOT NULL and " + column +" <>'' order by " + column, "Data\\" + DataFileName,false);
                }
                // With no values found, ApplyLayoutMode is not called, and the previous options
                // stay in place.
                if (dt.Rows.Count > 0)
                {
                    // One slot more than the rows, for a trailing "All". Values "X" and "Y" give
                    // "X", "Y", "All", and a count of 3.
                    string[] Lotsoptions = new string[dt.Rows.Count + 1];
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The result column is read by the unquoted name, since that is the
                        // column's name in the DataTable.
                        Lotsoptions[i] = dt.Rows[i][GlobalState.ServiceClient.ColumnName].ToString();
                    }
                    Lotsoptions[dt.Rows.Count] = "All";
                    ApplyLayoutMode(Lotsoptions.Length, Lotsoptions);
                }
            }
            else
            {
                if (LayoutControls.AspectCombo.SelectedIndex==2)
                {
                    // Subfolder mode starts with empty house and aspect row lists.
                    GlobalState.ServiceClient.HouseRows = new ArrayList();
                    GlobalState.ServiceClient.AspectRows = new ArrayList();
                    GlobalState.ServiceClient.CategoryMode = 1;
                    ArrayList ll = new ArrayList();
                    // Reads every row of the current directory, sorted by SubDirName.
                    query = "Select * from LeoPalmData where DirNo=" + DirNo + " order by SubDirName";
                    DataTable dt = DallaRa.DBModule.GetDataTable(query, "Data\\" + DataFileName, false);
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        // Only names starting with '\' count as subfolders. Every backslash is
                        // then removed, so "\Cases" becomes "Cases".
                        if (dt.Rows[j]["SubDirName"].ToString().StartsWith("\\"))
                            ll.Add(dt.Rows[j]["SubDirName"].ToString().Replace("\\",""));
                    }
                    // The subfolder names are followed by a final "All" entry, as in the column
                    // mode.
                    string[] Dasaoptions = new string[ll.Count + 1];
                    for (int i = 0; i < ll.Count; i++)
                    {
                        Dasaoptions[i] = ll[i].ToString();
                    }
                    Dasaoptions[ll.Count] = "All";
                    ApplyLayoutMode(Dasaoptions.Length, Dasaoptions);
                }
                else
                {
                    if (LayoutControls.AspectCombo.SelectedIndex == 1)
                    {
                        GlobalState.ServiceClient.CategoryMode = 0;
                        // The count is fixed at 3 for the cached layout options.
                        ApplyLayoutMode(3, GlobalState.SqlCache.LayoutOptions);
                    }
                    else
                    {
                        GlobalState.ServiceClient.CategoryMode = 3;

                        // Full mode passes a count of 0 with a single "Full" option.
                        ApplyLayoutMode(0, new string[] { "Full" });

                        if (calculator == null)
                        {
                            calculator = new ChartDataBuilder();
                        }
                        // Every row gets the one sub-group, and the total is recorded as the only
                        // choice, numbered 1 and named "Full".
                        int total = calculator.AssignSubGroupToAll(ref GlobalState.ServiceClient.HouseTable);
                        GlobalState.ServiceClient.SubGroupNameList = new ArrayList();
                        GlobalState.ServiceClient.SubGroupNumbers = new ArrayList();
                        // Clearing SubGroupName makes ApplySettingsToView take its full-mode
                        // branch.
                        GlobalState.ServiceClient.SubGroupName = "";
                        calculator.RecordFilterChoice(1, total, "Full", ref GlobalState.ServiceClient.SubGroupNameList, ref GlobalState.ServiceClient.SubGroupNumbers);
                        LayoutControls.TotalCountLabel.Content = total;
                        // An existing array is kept and only slot 0 is overwritten. Any other
                        // slots keep their earlier values.
                        if (GlobalState.ServiceClient.ColumnWidths==null)
                        {
                            GlobalState.ServiceClient.ColumnWidths = new int[1];
                        }
                        GlobalState.ServiceClient.ColumnWidths[0] = total;
                    }
                }
            }
        }

        public void OnSubGroupSelectionChanged()
        {
            if (SuppressEvents || LayoutControls.HouseThirdCombo.SelectedItem == null)
            {
                return;
            }
            // Index 0 means no event, which removes the event filter.
            if (LayoutControls.HouseThirdCombo.SelectedIndex==0)
            {
                GlobalState.ServiceClient.EventName = "";
                GlobalState.ServiceClient.EventColumnName = "";
            }
            else
            {
                // EventColumnList is read with the combo's index, so the two must line up item for
                // item.
                GlobalState.ServiceClient.EventName = LayoutControls.HouseThirdCombo.SelectedItem.ToString();
                GlobalState.ServiceClient.EventColumnName = GlobalState.ServiceClient.EventColumnList[LayoutControls.HouseThirdCombo.SelectedIndex];
                SuppressEvents = true;
                // The group combo is set to index 0 quietly and then handled directly.
                // OnGroupSelectionChanged therefore takes its full-mode path, CategoryMode 3.
                LayoutControls.AspectCombo.SelectedIndex = 0;
                SuppressEvents = false;
                // Called after SuppressEvents is cleared, because it returns at once while the
                // flag is set.
                OnGroupSelectionChanged();
            }
            
            string filter = "";
            // With an event column set, the filter keeps rows whose column is neither null nor
            // empty.
            if (GlobalState.ServiceClient.EventColumnName.Length>0)
            {
                filter = "(" + GlobalState.ServiceClient.EventColumnName + " IS NOT NULL and " + GlobalState.ServiceClient.EventColumnName + "<>'' )";
            }
            // An empty filter string makes Select return every row of YogaTable.
            DataRow[] dr = GlobalState.ServiceClient.YogaTable.Select(filter);
            LayoutControls.HouseFourthLabel.Content = dr.Length;

            // The row filter is applied before the view is refreshed from the updated settings.
            ApplyRowFilter();
            ApplySettingsToView();
        }

        /// <summary>
        /// Wraps a column name in brackets and doubles any ']' inside it, so "a]b" becomes
        /// "[a]]b]". A null name gives "[]".
        /// </summary>
        private static string QuoteColumn(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }
    }
}

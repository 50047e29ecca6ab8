/*
 * Sets up the main window and its colour schemes. On load it checks a flag and then loads options,
 * login data, tabs and the selected scheme from the database. It shows or hides ribbon controls by
 * the byte codes in InstalledPackageTypes and picks the window title. It can build a 3 by 5 grid
 * of charts with splitters, fill a scheme gallery from the colormaster table on first use, and
 * save a chosen scheme back to the database before recolouring charts, splitters, tabs and the
 * ribbon. Smaller helpers derive a database password into DallaRa, read the date from an HTTP
 * response header, and drop per-tab entries from acoz and acpa when a chart tab closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Data;
using System.Windows.Threading;
using System.Linq;
using Horoscope;
using DallaRa;
using static System.Math;
using Microsoft.Windows.Controls.Ribbon;

namespace Horoscope
{ 
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Builds the result one position of keywords at a time. Even positions take the next
        /// character of acor, odd positions divisible by 3 take the next character of
        /// LastErrorText, and the rest copy the keyword character. For positions 0 to 5 the picks
        /// are acor[0], keywords[1], acor[1], LastErrorText[0], acor[2], keywords[5].
        /// </summary>
        private string BuildDbPassword(string keywords)
        {
            string S = "";

            try
            {
                int I2 = 0, I3 = 0;
                // A null keywords throws here and is caught, so an empty string is stored and
                // returned. If any exception stops the loop, the characters gathered so far are
                // still stored and returned.
                for (int I0 = 0; I0 < keywords.Length; I0++)
                {
                    if (I0 % 2 == 0)
                    {
                        // I2 runs 0 through 12, then 13 is cut back to 1, so after the first pass
                        // the cycle is 1 to 12 and acor[0] is used only once.
                        if (I2 > 12)
                            I2 -= 12;
                        S += acor[I2++];
                    }
                    else if (I0 % 3 == 0)
                    {
                        // Same wrap for I3: 0 through 8 on the first pass, then 1 to 8 over and
                        // over.
                        if (I3 > 8)
                            I3 -= 8;
                        S += GlobalState.LastErrorText[I3++];
                    }
                    else
                        S += keywords[I0];
                }
            }
            catch (Exception)
            {
            }

            // The value is handed to the DallaRa module before it is returned, so later DallaRa
            // database calls can use it.
            DallaRa.GlobalFunction.SetDBPassword = S;
            return S;
        }

        /// <summary>
        /// Takes the time from the Date header of an HTTP response, parsed with the invariant
        /// culture in the fixed GMT header format. AssumeUniversal without AdjustToUniversal makes
        /// ParseExact hand back local time.
        /// </summary>
        public static DateTime FetchOnlineDate()
        {
            // Fallback value, returned unchanged when the request, the header or the parse fails.
            DateTime networkDateTime = new DateTime(2021, 1, 1);
            try
            {
                HttpWebRequest webreq = (HttpWebRequest)WebRequest.Create("http://www.microsoft.com");
                WebResponse resp = webreq.GetResponse();
                string dt = resp.Headers["date"];
                networkDateTime = DateTime.ParseExact(dt, "ddd, dd MMM yyyy HH:mm:ss 'GMT'",
                System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat,
                DateTimeStyles.AssumeUniversal);
            }
            catch (Exception)
            {
            }
            return networkDateTime;
        }

        /// <summary>
        /// Closes a chart tab and removes its entries from acoz and acpa. The key is the text after
        /// the first underscore in the tab's Name, so a tab named "Tab_3" removes key 3 from both
        /// tables.
        /// </summary>
        private void OnChartTabClosed(object sender, RoutedEventArgs e)
        {
            TabItem tabItem = e.Source as TabItem;
            if (tabItem == null)
                return;

            TabControl tabControl = tabItem.Parent as TabControl;
            if (tabControl == null)
                return;

            tabControl.Items.Remove(tabItem);
            // A non-numeric suffix makes Convert.ToInt32 throw, and nothing here catches it. The
            // parsed value is a boxed int, so it matches only keys that were stored as ints. A key
            // that is not present is simply ignored by Hashtable.Remove.
            acoz.Remove(Convert.ToInt32(tabItem.Name.ToString().Substring(tabItem.Name.ToString().IndexOf('_') + 1)));
            acpa.Remove(Convert.ToInt32(tabItem.Name.ToString().Substring(tabItem.Name.ToString().IndexOf('_') + 1)));
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // The wait cursor stays on until the try block finishes or the last line sets the
            // arrow.
            Mouse.OverrideCursor = Cursors.Wait;

            using (DisposableScope frmCode = new DisposableScope())
            {
                // When acoq is false, the application shuts down before anything is loaded.
                if (!acoq)
                {
                    Application.Current.Shutdown();
                    return;
                }

                try
                {
                    // Options and sets are loaded before the package, login and ribbon steps that
                    // come after them.
                    GlobalState.LoadAstroOptionsFromDatabase();
                    GlobalState.InitializeSets();
                    LoadDefaultPackage();
                    EnsureLoginTable();
                    LoadLoginDetails();
                    HideRibbonTabs();

                    // print is hidden in both grid mode and compact mode.
                    if (GlobalState.ShowGrid || GlobalState.CompactMode)
                    {
                        print.Visibility = Visibility.Collapsed;
                    }

                    // These four are always collapsed here. Of them, only TransitMasterButton is
                    // shown again below, and only with code 9.
                    PageMasterButton.Visibility = Visibility.Collapsed;
                    aden.Visibility = Visibility.Collapsed;
                    FestivalGroup.Visibility = Visibility.Collapsed;
                    TransitMasterButton.Visibility = Visibility.Collapsed;

                    if (!GlobalState.CompactMode)
                    {
                        this.Title = "LeoStar Professional Version-A Brightvale Creation";
                    }

                    if (GlobalState.CompactMode)
                    {
                        ResetDisplayFlags();
                    }
                    LoadLayoutState();
                    LoadSelectedScheme();
                    // Reloads FontScheme from DisplayColorScheme, which LoadSelectedScheme has
                    // just set. If that call failed and caught its own error, the scheme name
                    // already in GlobalState is used.
                    GlobalState.FontScheme = GlobalState.LoadColorSettings(GlobalState.DisplayColorScheme);
                    // New tables replace any earlier ones, so they exist before the tab-building
                    // calls below and before OnChartTabClosed removes from them.
                    acoz = new Hashtable();
                    acpa = new Hashtable();
                    ChartStateTable = new Hashtable();
                    ChartOptionTable = new Hashtable();

                    AddNewTabButton();
                    LoadTabsFromDatabase();
                    SetRibbonYearLabels();
                    GlobalState.LoadInstallCode();
                    GlobalState.ReportPageIndex = 2;

                    // Each byte code in InstalledPackageTypes switches on a ribbon feature. Codes 4
                    // and 9 control a related group of controls.
                    bool hasCode9 = GlobalState.InstalledPackageTypes.Contains((byte)9);
                    // Each feature check is a plain Contains test, so a code that appears more
                    // than once has the same effect as appearing once.
                    bool hasCode4 = GlobalState.InstalledPackageTypes.Contains((byte)4);

                    if (hasCode4)
                        HoraryMasterButton.Visibility = Visibility.Visible;

                    if (hasCode9)
                    {
                        adex.Visibility = Visibility.Visible;
                        // TransitMasterButton was collapsed above and is shown again only when code 9 is present.
                        MuhurtaMasterButton.Visibility = TransitMasterButton.Visibility = Visibility.Visible;
                    }

                    // HoraryGroup needs at least one of codes 4 and 9, and adev needs both.
                    if (hasCode4 || hasCode9)
                        HoraryGroup.Visibility = Visibility.Visible;

                    if (hasCode4 && hasCode9)
                        adev.Visibility = Visibility.Visible;

                    // ChartTab is only ever made visible here and never collapsed. YearRibbonGroup
                    // and RBStatistics are set either way.
                    if (GlobalState.InstalledPackageTypes.Contains((byte)14))
                        ChartTab.Visibility = Visibility.Visible;

                    if (GlobalState.InstalledPackageTypes.Contains((byte)6))
                    {
                        YearRibbonGroup.Visibility = Visibility.Visible;
                        // ThemeColor05 comes from the FontScheme loaded a few lines earlier.
                        YearRibbonGroup.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    }
                    else
                        YearRibbonGroup.Visibility = Visibility.Collapsed;

                    if (GlobalState.InstalledPackageTypes.Contains((byte)17))
                    {
                        RBStatistics.Visibility = Visibility.Visible;
                    }
                    else
                        RBStatistics.Visibility = Visibility.Collapsed;

                    printGrid.Children.Clear();

                    // The first match wins: MixMode beats ShowLegend, and ShowLegend beats
                    // ShowGrid. With ShowLegend and ShowGrid both true, the Expert title is used.
                    // One of these four titles is always set.
                    if (GlobalState.CalculationMode == "MixMode")
                        this.Title = "LeoStar Evaluation Edition - A Brightvale Creation";
                    else if (GlobalState.ShowLegend)
                        this.Title = "LeoStar Expert Edition - A Brightvale Creation";
                    else if (GlobalState.ShowGrid)
                        this.Title = "LeoStar Professional Edition - A Brightvale Creation";
                    else
                        this.Title = "LeoStar Home Edition - A Brightvale Creation";

                    LoadTemplateGrid();
                    BuildContextMenu();
                    // Clears the override only when the whole sequence succeeds.
                    Mouse.OverrideCursor = null;
                }
                catch (Exception ex)
                {
                    // Any exception stops the remaining steps, and controls already changed stay
                    // as they are.
                    MessageBox.Show(ex.Message);
                }
            }
            // Runs after the scope is disposed on both the success and the error path, leaving the
            // normal arrow cursor.
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        private void SetRibbonYearLabels()
        {
            // Both year buttons show the current year, while the day, month and font size labels
            // get fixed text.
            StartYearSplitButton.Label = DateTime.Now.Year.ToString();
            BirthYearSplitButton.Label = DateTime.Now.Year.ToString();

            CurrentYear = System.DateTime.Now.Year;
            DaySplitButton.Label = "15";
            MonthSplitButton.Label = "2";
            FontSizeButton.Label = "12";
        }

        /// <summary>
        /// Builds a fixed grid of 3 rows and 5 columns in HostGrid, then fills the 15 cells. Calling it
        /// again adds more definitions on top of the existing ones.
        /// </summary>
        private void BuildChartGrid()
        {
            try
            {
                // PopulateChartCells reads these fields, so they must be set before it is called.
                gridColumnCount = 5;
                gridRowCount = 3;
                for (int row = 0; row < gridRowCount; row++)
                {
                    RowDefinition rowDefinition = new RowDefinition();
                    HostGrid.RowDefinitions.Add(rowDefinition);
                }
                for (int col = 0; col < gridColumnCount; col++)
                {
                    ColumnDefinition columnDefinition = new ColumnDefinition();
                    HostGrid.ColumnDefinitions.Add(columnDefinition);
                }
                PopulateChartCells();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// For every cell it adds three children: a chart, a splitter on the right edge and a
        /// splitter on the bottom edge. With 3 rows and 5 columns that is 45 new children of
        /// HostGrid.
        /// </summary>
        private void PopulateChartCells()
        {
            try
            {
                for (int row = 0; row < gridRowCount; row++)
                {
                    for (int col = 0; col < gridColumnCount; col++)
                    {
                        FrmShow chart = new FrmShow();
                        chart.SetLanguageCode = DisplayLanguageCode;
                        chart.SetCurrentActiveSetNo = 1;
                        // Names carry the cell position, so row 1, column 4 gives "Chart_1_4",
                        // "col_1_4" and "row_1_4".
                        chart.Name = "Chart_" + row.ToString() + "_" + col.ToString();
                        chart.Margin = new Thickness(1, 1, 1, 1);
                        // The chart is added before its splitters, and WPF draws later children of
                        // a Grid on top, so the splitters stay above the chart in the same cell.
                        Grid.SetRow(chart, row);
                        Grid.SetColumn(chart, col);
                        chart.MouseDown += new MouseButtonEventHandler(OnChartMouseDown);
                        HostGrid.Children.Add(chart);

                        GridSplitter colSplitter = new GridSplitter();
                        colSplitter.Name = "col_" + row.ToString() + "_" + col.ToString();
                        colSplitter.MouseDoubleClick += new MouseButtonEventHandler(MergeSpanClick);
                        // splitterThickness sets the thickness of both splitters. The row splitter uses it as
                        // its height.
                        colSplitter.Width = splitterThickness;
                        // A narrow, vertically stretched splitter on the right resizes columns.
                        // The bottom one, stretched horizontally, resizes rows.
                        colSplitter.HorizontalAlignment = HorizontalAlignment.Right;
                        colSplitter.VerticalAlignment = VerticalAlignment.Stretch;
                        colSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                        Grid.SetRow(colSplitter, row);
                        Grid.SetColumn(colSplitter, col);
                        HostGrid.Children.Add(colSplitter);

                        GridSplitter rowSplitter = new GridSplitter();
                        rowSplitter.Name = "row_" + row.ToString() + "_" + col.ToString();
                        rowSplitter.MouseDoubleClick += new MouseButtonEventHandler(MergeSpanClick);
                        rowSplitter.Height = splitterThickness;
                        rowSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                        rowSplitter.VerticalAlignment = VerticalAlignment.Bottom;
                        rowSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                        Grid.SetRow(rowSplitter, row);
                        Grid.SetColumn(rowSplitter, col);
                        HostGrid.Children.Add(rowSplitter);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void OnSchemeGalleryMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The gallery is filled only when it is empty. LoadSelectedScheme clears it, which
            // makes the next mouse down rebuild the list.
            if (SchemeGalleryCategory.Items.Count == 0)
                LoadColorSchemes();
        }

        private void LoadColorSchemes()
        {
            string imagePath = GlobalState.InstallFolder + "\\DataBase\\Images\\Charts\\";
            // Only schemes whose DisplayFlag is at least MinDisplayFlag are listed.
            string query = "select * from colormaster where DisplayFlag>=" + GlobalState.MinDisplayFlag;
            DataTable schemes = new DataTable();
            schemes = DallaRa.DBModule.GetDataTable(query, "LeoMaster", true);
            for (int i = 0; i < schemes.Rows.Count; i++)
            {
                RibbonGalleryItem galleryItem = new RibbonGalleryItem();
                RibbonButton schemeButton = new RibbonButton();
                // The handler reads the scheme name from the clicked button's Label instead of
                // from the loop row, so it does not depend on the loop index i.
                schemeButton.Click += (object sender, RoutedEventArgs e) =>
                {
                    try
                    {
                        RibbonButton clickedButton = (RibbonButton)sender;
                        SchemeSplitButton.Label = clickedButton.Label;
                        string schemeName = clickedButton.Label;
                        GlobalState.DisplayColorScheme = schemeName;
                        GlobalState.FontScheme = GlobalState.LoadColorSettings(schemeName);

                        // Doubling single quotes keeps the name inside its SQL string literal. A
                        // null name becomes an empty string.
                        string safeSchemeName = (schemeName ?? "").Replace("'", "''");
                        // Clears SchSelected on every row first. The next statement then marks the
                        // rows whose SchName matches by LIKE, and LoadSelectedScheme later reads
                        // that flag back.
                        string sql = "update  ColorMaster set SchSelected='False'";
                        DallaRa.DBModule.GetExecuteNonQuery(sql, "LeoMaster", true);
                        sql = "update  ColorMaster set SchSelected='True' where SchName like '" + safeSchemeName + "'";
                        DallaRa.DBModule.GetExecuteNonQuery(sql, "LeoMaster", true);
                        // Also stores the name in the ColorScheme option row of LeoPalmAO.
                        sql = "Update LeoPalmAO set Set1='" + safeSchemeName + "' where OptName like 'ColorScheme'";
                        DallaRa.DBModule.GetExecuteNonQuery(sql, "LeoMaster", true);

                        // Recolouring and the flag updates run only after all three database
                        // writes have succeeded.
                        RefreshCharts();
                        ResetPageFlags();
                        UpdatePageStates();
                        UpdateTabFlags();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                };
                schemeButton.Cursor = Cursors.Hand;
                schemeButton.Label = schemes.Rows[i]["SchName"].ToString();
                // Every scheme button uses the same theme.png image.
                schemeButton.LargeImageSource = new BitmapImage(new Uri(imagePath + "theme.png"));
                galleryItem.Content = schemeButton;
                SchemeGalleryCategory.Items.Add(galleryItem);
            }
        }

        /// <summary>
        /// Takes the first row marked selected and visible. If no row matches, Rows[0] throws, a
        /// message is shown and the scheme fields keep their old values.
        /// </summary>
        public void LoadSelectedScheme()
        {
            try
            {
                string query = "select * from colormaster where SchSelected='True' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                DataTable selected = new DataTable();
                selected = DallaRa.DBModule.GetDataTable(query, "LeoMaster", true);

                GlobalState.DisplayColorScheme = selected.Rows[0]["SchName"].ToString();
                GlobalState.FontScheme = GlobalState.LoadColorSettings(selected.Rows[0]["SchName"].ToString());
                GlobalState.DisplayColorSchemeAlt = GlobalState.DisplayColorScheme;
                // Emptying the gallery makes OnSchemeGalleryMouseDown reload it on next use, so it
                // reflects the new selection.
                SchemeGalleryCategory.Items.Clear();
                ApplyRibbonColors();
                SchemeSplitButton.Label = GlobalState.DisplayColorScheme;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Unlike RefreshCharts, this sets the language code and recolours every chart in HostGrid
        /// whatever its gPackageType. It also colours the chart tabs and their tab control.
        /// </summary>
        private void ApplySchemeColors()
        {
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                // The exact type comparison skips subclasses of FrmShow and GridSplitter.
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    ((FrmShow)HostGrid.Children[i]).LanguageCode = DisplayLanguageCode;
                    ((FrmShow)HostGrid.Children[i]).SetLanguageChangeFlag = 1;
                    ((FrmShow)HostGrid.Children[i]).SetShowColor();
                }
                if (HostGrid.Children[i].GetType() == typeof(GridSplitter))
                {
                    ((GridSplitter)HostGrid.Children[i]).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                }
            }

            // Every item of ChartTabControl is cast to TabItem, and any other item type throws
            // here.
            for (int i = 0; i < ChartTabControl.Items.Count; i++)
            {
                ((TabItem)ChartTabControl.Items[i]).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                ((TabItem)ChartTabControl.Items[i]).Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            }
            ChartTabControl.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            ChartTabControl.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
        }

        /// <summary>
        /// Recolours both ChartGrid and HostGrid. Charts whose gPackageType is 0 or less are left as
        /// they are, but splitters always get the new colour.
        /// </summary>
        internal void RefreshCharts()
        {
            if (ChartGrid.Children.Count > 0)
            {
                for (int i = 0; i < ChartGrid.Children.Count; i++)
                {
                    // Only charts with gPackageType above zero are recoloured. Splitters are
                    // recoloured whatever sits next to them.
                    if (ChartGrid.Children[i].GetType() == typeof(FrmShow) && ((FrmShow)ChartGrid.Children[i]).gPackageType > 0)
                    {
                        ((FrmShow)ChartGrid.Children[i]).SetLanguageChangeFlag = 1;
                        ((FrmShow)ChartGrid.Children[i]).SetShowColor();
                    }
                    if (ChartGrid.Children[i].GetType() == typeof(GridSplitter))
                    {
                        ((GridSplitter)ChartGrid.Children[i]).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                    }
                }
            }

            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow) && ((FrmShow)HostGrid.Children[i]).gPackageType > 0)
                {
                    ((FrmShow)HostGrid.Children[i]).SetLanguageChangeFlag = 1;
                    ((FrmShow)HostGrid.Children[i]).SetShowColor();
                }
                if (HostGrid.Children[i].GetType() == typeof(GridSplitter))
                {
                    ((GridSplitter)HostGrid.Children[i]).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                }
            }

            ApplyRibbonColors();
            // One spare chart is created on first use and reused on every later refresh.
            if (acrn == null)
            {
                acrn = new FrmShow();
            }
            // The static flag is raised just for this one SetShowColor call and lowered right
            // after it.
            FrmShow.OuterCall = true;
            acrn.SetShowColor();
            FrmShow.OuterCall = false;
            RefreshPrintForms(0);
            ShowPrintingOptions(1);
        }
    }
}

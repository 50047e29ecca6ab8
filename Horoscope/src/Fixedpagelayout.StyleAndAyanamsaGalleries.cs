/*
 * Builds the ribbon galleries for picking a chart style from the database, a display ayanamsa, a
 * printing ayanamsa, and a chart layout with its icon. It also handles ribbon tab changes by
 * showing one content panel and hiding the others. Each gallery is cleared and refilled with
 * RibbonButton items. Each button's Tag holds its loop index, and its click handler reads the
 * sender back to update shared settings in DallaRa.GlobalFunction and relabel the ribbon buttons.
 * The tab handler maps the selected tab's Name to a number through a dictionary built once into
 * LookupTables.Table15. For each number it sets panel visibility, ribbon heights,
 * GlobalState.ReportPageIndex and currentView, and creates the prediction, statistics and research
 * user controls on first use.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope {
    
    
    /// <summary>
    /// Fixedpagelayout
    /// </summary>
    public sealed partial class Fixedpagelayout : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Fills StyleGallery with one button per style name and then shows the current style on
        /// StyleMenuButton. Clearing the items first means a repeated call replaces the list
        /// instead of appending to it.
        /// </summary>
        public void PopulateStyleGallery() {
            ((System.Windows.Controls.ItemsControl)this.StyleGallery).Items.Clear();
            // DISTINCT returns each Style once even when several StyleMaster rows share it. Only
            // rows whose DisplayFlag is at least GlobalState.MinDisplayFlag are kept, and names
            // come back sorted alphabetically.
            string as1 = "Select distinct Style from StyleMaster where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by Style";
            // With zero rows the loop adds nothing and the gallery stays empty, but
            // StyleMenuButton is still labelled below.
            System.Data.DataTable asTable = DallaRa.DBModule.GetDataTable(as1, "LeoMaster", true);
            for (int i = 0; i < asTable.Rows.Count; i = checked(i + 1)) {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem gi = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton rb = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                // The handler casts the sender rather than capturing a loop variable, so each
                // button applies its own label. The style is passed to ApplyChartStyle as label
                // text, not as an index.
                rb.Click += delegate (object b, System.Windows.RoutedEventArgs e) {
                    Microsoft.Windows.Controls.Ribbon.RibbonButton rbb = (Microsoft.Windows.Controls.Ribbon.RibbonButton)b;
                    StyleMenuButton.Label = rbb.Label;
                    ApplyChartStyle(rbb.Label);
                };
                rb.Cursor = System.Windows.Input.Cursors.Hand;
                rb.Label = asTable.Rows[i]["Style"].ToString();
                // The row index is stored in Tag, but this click handler reads only Label.
                rb.Tag = i;
                gi.Content = rb;
                ((System.Windows.Controls.ItemsControl)this.StyleGallery).Items.Add(gi);
            }
            // The label comes from GlobalState.ChartStyleName rather than from the query, so it
            // shows the current setting even when that name is not among the loaded rows.
            StyleMenuButton.Label = GlobalState.ChartStyleName;
        }

        /// <summary>
        /// Removes the last row definition of rowsGrid and every child placed in that row. It
        /// requires rowCount to match the number of row definitions and to be at least 1; with
        /// rowCount 0, RemoveAt(-1) throws.
        /// </summary>
        private void RemoveLastGridRow(object b, System.Windows.RoutedEventArgs e) {
            // The definition is removed before the counter is decremented, so the index used is
            // the old rowCount minus one.
            this.rowsGrid.RowDefinitions.RemoveAt(checked(this.rowCount - 1));
            this.rowCount = checked(this.rowCount - 1);
            checked {
                // Children are matched against rowCount after the decrement, which is the index
                // of the removed row. For example, with rowCount 5, row definition 4 is removed,
                // rowCount becomes 4, and children in Grid row 4 are taken out.
                for (int i = 0; i < this.rowsGrid.Children.Count; i++) {
                    if (System.Windows.Controls.Grid.GetRow(this.rowsGrid.Children[i]) == this.rowCount) {
                        this.rowsGrid.Children.RemoveAt(i);
                        // RemoveAt shifts later children down by one, so i is stepped back to
                        // recheck the same position. For example, if children at positions 2 and 3
                        // are both in the removed row, removing 2 moves the other child to 2, and
                        // i-- followed by i++ tests position 2 again instead of skipping it.
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Builds two ayanamsa galleries from GlobalState.AyanamsaNames. The first sets the display
        /// ayanamsa and the second sets the ayanamsa used for printing. Each one keeps its own
        /// index and name in DallaRa.GlobalFunction.
        /// </summary>
        private void PopulateAyanamsaMenus() {
            ((System.Windows.Controls.ItemsControl)this.AyanamsaGallery).Items.Clear();
            checked {
                // Each button's Tag is its position in AyanamsaNames, which is the index later
                // stored as the ayanamsa setting.
                for (int i = 0; i < GlobalState.AyanamsaNames.Length; i++) {
                    Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem gi = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                    Microsoft.Windows.Controls.Ribbon.RibbonButton rb = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                    // A click copies the button label onto all three ayanamsa split buttons so
                    // they stay in step, then stores the new index and name.
                    rb.Click += delegate (object b, System.Windows.RoutedEventArgs e) {
                        Microsoft.Windows.Controls.Ribbon.RibbonButton rbb = (Microsoft.Windows.Controls.Ribbon.RibbonButton)b;
                        this.AyanamsaSplitButtonSecondary.Label = rbb.Label;
                        this.AyanamsaSplitButtonMain.Label = rbb.Label;
                        this.AyanamsaSplitButton.Label = rbb.Label;
                        // Tag holds a boxed int that Convert.ToByte narrows. For example, Tag 3
                        // becomes OptAyanamsaIndex 3, while an index above 255 would throw
                        // OverflowException.
                        DallaRa.GlobalFunction.OptAyanamsaIndex = System.Convert.ToByte(rbb.Tag);
                        // The stored name is derived from the index through
                        // Astronomy.GetAyanamsaChar, not copied from the button label.
                        DallaRa.GlobalFunction.OptAyanamsaName = DallaRa.Astronomy.GetAyanamsaChar(DallaRa.GlobalFunction.OptAyanamsaIndex);
                        // Both calls come after the index and name are stored, so they see the
                        // newly chosen ayanamsa.
                        this.ResetPlanetCalcFlags();
                        this.ApplyChartOptions();
                    };
                    rb.Cursor = System.Windows.Input.Cursors.Hand;
                    rb.Label = GlobalState.AyanamsaNames[i];
                    rb.Tag = i;
                    gi.Content = rb;
                    ((System.Windows.Controls.ItemsControl)this.AyanamsaGallery).Items.Add(gi);
                }
            }
            // OptAyanamsaIndex is used directly as an array index, so it must lie within
            // AyanamsaNames; if the array is empty, the loops add nothing and this line throws.
            this.AyanamsaSplitButtonSecondary.Label = GlobalState.AyanamsaNames[(int)DallaRa.GlobalFunction.OptAyanamsaIndex];
            this.AyanamsaSplitButtonMain.Label = GlobalState.AyanamsaNames[(int)DallaRa.GlobalFunction.OptAyanamsaIndex];
            this.AyanamsaSplitButton.Label = GlobalState.AyanamsaNames[(int)DallaRa.GlobalFunction.OptAyanamsaIndex];
            ((System.Windows.Controls.ItemsControl)this.PrintAyanamsaGallery).Items.Clear();
            checked {
                // The printing gallery repeats the same construction but writes only the
                // ForPrinting fields and PrintAyanamsaButton. The display and printing choices
                // therefore change independently of each other.
                for (int i = 0; i < GlobalState.AyanamsaNames.Length; i++) {
                    Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem gi = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                    Microsoft.Windows.Controls.Ribbon.RibbonButton rb = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                    rb.Click += delegate (object b, System.Windows.RoutedEventArgs e) {
                        Microsoft.Windows.Controls.Ribbon.RibbonButton rbb = (Microsoft.Windows.Controls.Ribbon.RibbonButton)b;
                        this.PrintAyanamsaButton.Label = rbb.Label;
                        // Same Tag-to-byte conversion as in the display gallery, stored in the
                        // printing index instead.
                        DallaRa.GlobalFunction.OptAyanamsaIndexForPrinting = System.Convert.ToByte(rbb.Tag);
                        DallaRa.GlobalFunction.OptAyanamsaNameForPrinting = DallaRa.Astronomy.GetAyanamsaChar(DallaRa.GlobalFunction.OptAyanamsaIndexForPrinting);
                        this.ResetPlanetCalcFlags();
                        this.ApplyChartOptions();
                    };
                    rb.Cursor = System.Windows.Input.Cursors.Hand;
                    rb.Label = GlobalState.AyanamsaNames[i];
                    rb.Tag = i;
                    gi.Content = rb;
                    ((System.Windows.Controls.ItemsControl)this.PrintAyanamsaGallery).Items.Add(gi);
                }
            }
            // Shows the current printing choice; OptAyanamsaIndexForPrinting must also be a valid
            // index into AyanamsaNames.
            this.PrintAyanamsaButton.Label = GlobalState.AyanamsaNames[(int)DallaRa.GlobalFunction.OptAyanamsaIndexForPrinting];
        }

        /// <summary>
        /// Builds the chart layout gallery from ChartStyleNames, giving each position 0 to 5 its
        /// own icon. The same index-to-icon chain appears three times: in the click handler, on
        /// each gallery button, and for the current OptChartStyle. A new layout therefore needs an
        /// entry in all three places. Positions above 5 get a label but no image.
        /// </summary>
        private void PopulateChartStyleGallery() {
            // A pack URI with the application authority refers to resource files built into the
            // application. The click handler closure captures this base path.
            string adTable2 = "pack://application:,,,/icons/";
            ((System.Windows.Controls.ItemsControl)this.ChartStyleGallery).Items.Clear();
            checked {
                for (int i = 0; i < ChartStyleNames.Length; i++) {
                    Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem gi = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                    Microsoft.Windows.Controls.Ribbon.RibbonButton rb = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                    rb.Click += delegate (object b, System.Windows.RoutedEventArgs e) {
                        Microsoft.Windows.Controls.Ribbon.RibbonButton rbb = (Microsoft.Windows.Controls.Ribbon.RibbonButton)b;
                        this.ChartStyleButton.Label = rbb.Label;
                        // Tag holds the button's position in ChartStyleNames; converting it back
                        // gives the index used for both the icon and ApplyChartStyle.
                        int num = System.Convert.ToInt32(rbb.Tag);
                        // Picks the large icon shown on ChartStyleButton for the chosen index; for
                        // an index outside 0 to 5, the previous image stays.
                        if (num == 0)
                            this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "north-indian-chart.png"));
                        else if (num == 1)
                            this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "south-indina-chart.png"));
                        else if (num == 2)
                            this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "bengali-chart.png"));
                        else if (num == 3)
                            this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "oriya-chart.png"));
                        else if (num == 4)
                            this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "western-chart.png"));
                        else if (num == 5)
                            this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "sri-lanka-chart.png"));
                        // Runs for every index, including ones with no icon branch, so the style
                        // is applied even when the image is unchanged.
                        this.ApplyChartStyle(num);
                    };
                    rb.Cursor = System.Windows.Input.Cursors.Hand;
                    rb.Label = ChartStyleNames[i];
                    rb.Tag = i;
                    // Same index-to-icon mapping as in the click handler, here setting the image
                    // on the gallery button itself.
                    if (i == 0)
                        rb.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "north-indian-chart.png"));
                    else if (i == 1)
                        rb.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "south-indina-chart.png"));
                    else if (i == 2)
                        rb.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "bengali-chart.png"));
                    else if (i == 3)
                        rb.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "oriya-chart.png"));
                    else if (i == 4)
                        rb.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "western-chart.png"));
                    else if (i == 5)
                        rb.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "sri-lanka-chart.png"));
                    gi.Content = rb;
                    ((System.Windows.Controls.ItemsControl)this.ChartStyleGallery).Items.Add(gi);
                }
            }
            // OptChartStyle is cast to int and used as an index, so it must be within
            // ChartStyleNames or this line throws.
            this.ChartStyleButton.Label = ChartStyleNames[(int)DallaRa.GlobalFunction.OptChartStyle];
            // Repeats the icon mapping so the ribbon button shows the image of the style already
            // in effect when the gallery is built.
            if ((int)DallaRa.GlobalFunction.OptChartStyle == 0)
                this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "north-indian-chart.png"));
            else if ((int)DallaRa.GlobalFunction.OptChartStyle == 1)
                this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "south-indina-chart.png"));
            else if ((int)DallaRa.GlobalFunction.OptChartStyle == 2)
                this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "bengali-chart.png"));
            else if ((int)DallaRa.GlobalFunction.OptChartStyle == 3)
                this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "oriya-chart.png"));
            else if ((int)DallaRa.GlobalFunction.OptChartStyle == 4)
                this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "western-chart.png"));
            else if ((int)DallaRa.GlobalFunction.OptChartStyle == 5)
                this.ChartStyleButton.LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(adTable2 + "sri-lanka-chart.png"));
        }

        /// <summary>
        /// Runs on every selection change that reaches the ribbon. Any exception inside is caught,
        /// shown in a message box, and the rest of the handler is skipped.
        /// </summary>
        private void OnRibbonTabSelectionChanged(object b, System.Windows.Controls.SelectionChangedEventArgs e) {
            try {
                // When a search keyword is set, every chartstyle row is first marked inactive and
                // then the rows named after the keyword are marked active. The keyword has ".png"
                // removed and each single quote doubled for the SQL literal; for example, a'b.png
                // is matched as 'a''b'.
                if (GlobalState.SearchKeyword != "") {
                    string ad = "update chartstyle set active=0";
                    DallaRa.DBModule.GetExecuteNonQuery(ad, "LeoMaster", true);
                    string ad1 = "update chartstyle set active=1 where chartstylename='" + GlobalState.SearchKeyword.Replace(".png", "").Replace("'", "''") + "'";
                    DallaRa.DBModule.GetExecuteNonQuery(ad1, "LeoMaster", true);
                }
                // SelectionChanged is a routed event and can arrive from selectors inside the
                // ribbon. The exact-type test lets only a newly selected RibbonTab through, and
                // the AddedItems count check guards the [0] access.
                if (e.AddedItems.Count > 0 && e.AddedItems[0].GetType() == typeof(Microsoft.Windows.Controls.Ribbon.RibbonTab)) {
                    // Baseline heights are set before the branch so that each case below only
                    // overrides what it changes.
                    this.MainRibbon.Height = GlobalState.MaxLineLength;
                    this.MastersGroup.Height = 70;
                    this.PrintGroup.Height = 70;
                    this.homeRibbonTab.Height = 70;
                    this.ChartGroup.Height = 70;
                    this.DesignGroup.Height = 70;
                    this.UtilitiesGroup.Height = 70;
                    // The tab's Name, not its header, is the key looked up below and is also
                    // stored in GlobalState.ExtraLabel.
                    string ad = ((Microsoft.Windows.Controls.Ribbon.RibbonTab)(e.AddedItems[0])).Name.ToString();
                    GlobalState.ExtraLabel = ad;
                    IsLandscape = false;
                    this.TopOverlay.Visibility = System.Windows.Visibility.Hidden;
                    this.SideOverlay.Visibility = System.Windows.Visibility.Hidden;
                    this.PredictionPanel.Visibility = System.Windows.Visibility.Visible;
                    // A z-index of 999 lifts WorkArea above its siblings. Branches 1, 2, 3, 4 and
                    // 6 put it back to 0, while branches 0, 5 and 7 and unknown names leave it at
                    // 999.
                    Panel.SetZIndex(this.WorkArea, 999);
                    if (ad != null) {
                        // The name-to-number table is built on first use and kept in
                        // LookupTables.Table15. Its default comparer is case-sensitive, so a tab
                        // name must match a key exactly.
                        if (LookupTables.Table15 == null) {
                            Dictionary<string, int> anl = new Dictionary<string, int>(8);
                            anl.Add("print", 0);
                            anl.Add("Help", 1);
                            anl.Add("RBMasters", 2);
                            anl.Add("RTPredictionMaster", 3);
                            anl.Add("RBStatistics", 4);
                            anl.Add("RBResearch", 5);
                            anl.Add("RTUtilities", 6);
                            anl.Add("tempDesign", 7);
                            LookupTables.Table15 = anl;
                        }
                        int index;
                        // Names missing from the table, such as Home, fall through to the final
                        // else branch.
                        if (LookupTables.Table15.TryGetValue(ad, out index)) {
                            if (index == 0) {
                                // Print view: both report page fields are set to 3, while the
                                // other views set only ReportPageIndex, to 2.
                                GlobalState.ReportPageIndex = 3;
                                GlobalState.ReportPageCount = 3;
                                // Print forms are built on the first visit or when marked stale.
                                // The flags are updated only after BuildPrintForms returns, so a
                                // throw leaves them unchanged and the build is retried on the next
                                // visit.
                                if ((this.printFormsBuilt == false) || (this.printFormsStale == true)) {
                                    this.BuildPrintForms();
                                    this.printFormsBuilt = true;
                                    this.printFormsStale = false;
                                }
                                this.contentGrid.Visibility = System.Windows.Visibility.Hidden;
                                this.PrintPanel.Visibility = System.Windows.Visibility.Visible;
                                this.ChartTabControl.Visibility = System.Windows.Visibility.Hidden;
                                this.GraphTabs.Visibility = System.Windows.Visibility.Hidden;
                                this.ResearchPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.StatisticsPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.HelpPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.settingsGrid.Visibility = System.Windows.Visibility.Hidden;
                                // The ribbon is shrunk to 60 and the print group collapsed to zero
                                // height while the print panel is showing.
                                this.MainRibbon.Height = 60;
                                this.PrintGroup.Height = 0;
                                this.AccountPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.ReportPanel.Visibility = System.Windows.Visibility.Hidden;
                                // Tabs that are not research, report or statistics views hand
                                // currentView back to the saved previousView.
                                this.currentView = this.previousView;
                            } else if (index == 1) {
                                Panel.SetZIndex(this.WorkArea, 0);
                                // Clearing HelpViewer.Document before HelpPanel is shown leaves
                                // the viewer empty each time the Help tab opens.
                                this.HelpViewer.Document = null;
                                this.contentGrid.Visibility = System.Windows.Visibility.Hidden;
                                this.PrintPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.ChartTabControl.Visibility = System.Windows.Visibility.Hidden;
                                this.GraphTabs.Visibility = System.Windows.Visibility.Hidden;
                                this.ResearchPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.StatisticsPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.settingsGrid.Visibility = System.Windows.Visibility.Hidden;
                                this.HelpPanel.Visibility = System.Windows.Visibility.Visible;
                                this.ReportPanel.Visibility = System.Windows.Visibility.Hidden;
                                GlobalState.ReportPageIndex = 2;
                                // In WPF a Height of double.NaN means automatic sizing, so the
                                // ribbon and group fit their content again.
                                this.MainRibbon.Height = double.NaN;
                                this.HomeTab.Height = double.NaN;
                                this.AccountPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.currentView = this.previousView;
                            } else if (index == 2) {
                                this.contentGrid.Visibility = System.Windows.Visibility.Visible;
                                Panel.SetZIndex(this.WorkArea, 0);
                                this.PrintPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.ChartTabControl.Visibility = System.Windows.Visibility.Hidden;
                                this.GraphTabs.Visibility = System.Windows.Visibility.Hidden;
                                this.ResearchPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.StatisticsPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.settingsGrid.Visibility = System.Windows.Visibility.Hidden;
                                this.HelpPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.ReportPanel.Visibility = System.Windows.Visibility.Hidden;
                                GlobalState.ReportPageIndex = 2;
                                this.MainRibbon.Height = double.NaN;
                                this.MastersGroup.Height = double.NaN;
                                this.AccountPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.currentView = this.previousView;
                            } else if (index == 3) {
                                // The prediction control is created once and then reused. Its
                                // width is taken from the ribbon's ActualWidth only at creation
                                // and is not updated on later visits.
                                if (this.masterControl == null) {
                                    this.masterControl = new PredictionMasterUserControl();
                                    this.masterControl.SignIndex = 0;
                                    this.masterControl.InitializeLayout();
                                    this.PredictionWorkPanel.Children.Add(this.masterControl);
                                    this.LoadDatabaseList();
                                    this.masterControl.Width = this.MainRibbon.ActualWidth;
                                }
                                // The theme is reapplied on every visit, including the first,
                                // after creation.
                                this.masterControl.ApplyTheme();
                                this.PredictionPanel.Visibility = System.Windows.Visibility.Visible;
                                Panel.SetZIndex(this.WorkArea, 0);
                                this.PredictionPanel.Background = System.Windows.Media.Brushes.White;
                                this.contentGrid.Visibility = System.Windows.Visibility.Hidden;
                                this.PrintPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.ChartTabControl.Visibility = System.Windows.Visibility.Hidden;
                                this.GraphTabs.Visibility = System.Windows.Visibility.Hidden;
                                this.ResearchPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.StatisticsPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.settingsGrid.Visibility = System.Windows.Visibility.Hidden;
                                this.HelpPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.ReportPanel.Visibility = System.Windows.Visibility.Hidden;
                                GlobalState.ReportPageIndex = 2;
                                this.MainRibbon.Height = double.NaN;
                                this.MastersGroup.Height = double.NaN;
                                this.AccountPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.currentView = this.previousView;
                            } else if (index == 4) {
                                // The statistics control is created on first visit.
                                // GlobalState.ServiceClient.Reset runs only at that creation, not
                                // on later visits.
                                if (this.statisticsControl == null) {
                                    this.statisticsControl = new YogaOnParticularsUserControl();
                                    this.statisticsControl.SignIndex = 0;
                                    this.statisticsControl.ApplyLanguage();

                                    this.StatisticsWorkPanel.Children.Add(this.statisticsControl);
                                    this.statisticsControl.Width = this.MainRibbon.ActualWidth;
                                    GlobalState.ServiceClient.Reset();
                                }
                                // The colour scheme is reapplied on every visit to the statistics
                                // tab.
                                this.statisticsControl.ApplyColorScheme();

                                this.PredictionPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.WorkArea.Visibility = System.Windows.Visibility.Visible;
                                Panel.SetZIndex(this.WorkArea, 0);
                                this.PredictionPanel.Background = System.Windows.Media.Brushes.White;
                                this.contentGrid.Visibility = System.Windows.Visibility.Hidden;
                                this.PrintPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.ChartTabControl.Visibility = System.Windows.Visibility.Hidden;
                                this.GraphTabs.Visibility = System.Windows.Visibility.Hidden;
                                this.ResearchPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.StatisticsPanel.Visibility = System.Windows.Visibility.Visible;
                                this.settingsGrid.Visibility = System.Windows.Visibility.Hidden;
                                this.HelpPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.ReportPanel.Visibility = System.Windows.Visibility.Hidden;
                                GlobalState.ReportPageIndex = 2;
                                this.AccountPanel.Visibility = System.Windows.Visibility.Hidden;
                                // previousView is saved only when leaving a view other than
                                // research, report or statistics. Moving, for example, from a
                                // chart view to statistics and then to research keeps the chart
                                // view as the one restored later.
                                if (this.currentView != this.researchView && this.currentView != this.reportView && this.currentView != this.statisticsView) {
                                    this.previousView = this.currentView;
                                }

                                this.currentView = this.statisticsView;
                                // The wait cursor covers the one-time loads below and is cleared
                                // after the ribbon height is reset.
                                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                                // The loads run only while TabCounter2 is zero; this handler does
                                // not change it, so they repeat on each visit until it is set
                                // elsewhere.
                                if (TabCounter2 == 0) {
                                    this.LoadDatabaseFiles2();
                                    this.RefreshListBox();
                                    this.LoadTemplateNames3();
                                    this.LoadGroupNames2("");
                                    // hasCachedRows is true only while the lagna and gender lists,
                                    // the group list and the chart types are loaded, then cleared
                                    // before LoadSavedState.
                                    this.hasCachedRows = true;
                                    this.BindLagnaAndGenderLists();
                                    this.LoadGroupList();
                                    this.LoadAstroChartTypes();
                                    this.hasCachedRows = false;
                                    this.LoadSavedState();
                                    this.AddNewTabButton3();
                                    this.LoadSavedTabs();
                                    this.LoadTemplateGrid2();
                                }
                                this.MainRibbon.Height = double.NaN;
                                System.Windows.Input.Mouse.OverrideCursor = null;
                            } else if (index == 5) {
                                // The research control is created on first visit, localised, added
                                // to ResearchWorkPanel and sized to the ribbon's current width.
                                if (this.researchControl == null) {
                                    this.researchControl = new ResearchUserControl();
                                    this.researchControl.SignIndex = 0;
                                    this.researchControl.ReloadLocalization();
                                    this.ResearchWorkPanel.Children.Add(this.researchControl);
                                    this.researchControl.Width = this.MainRibbon.ActualWidth;
                                }
                                this.researchControl.ApplyColors();

                                this.ReportPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.contentGrid.Visibility = System.Windows.Visibility.Hidden;
                                this.PrintPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.ChartTabControl.Visibility = System.Windows.Visibility.Hidden;
                                this.GraphTabs.Visibility = System.Windows.Visibility.Hidden;
                                this.ResearchPanel.Visibility = System.Windows.Visibility.Visible;
                                this.StatisticsPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.WorkArea.Visibility = System.Windows.Visibility.Visible;
                                this.HelpPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.AccountPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.settingsGrid.Visibility = System.Windows.Visibility.Hidden;
                                // Same previousView rule as in the statistics branch, so moving
                                // between research, report and statistics never overwrites the
                                // saved view.
                                if (this.currentView != this.researchView && this.currentView != this.reportView && this.currentView != this.statisticsView) {
                                    this.previousView = this.currentView;
                                }

                                this.currentView = this.researchView;
                                // The research setup runs only while TabCounter is zero and starts
                                // from a new HoroscopeChart in GlobalState.SqlCache.
                                if (TabCounter == 0) {
                                    GlobalState.SqlCache = new HoroscopeChart();
                                    this.LoadDirectoryList();
                                    this.LoadResearchTypes();
                                    this.LoadTemplates();
                                    // datesReady is true only while the birth date picker is set
                                    // to now; SqlCache.BirthPlace receives today's date in
                                    // day/month/four-digit-year form.
                                    this.datesReady = true;
                                    this.researchControl.BirthDatePicker.SelectedDate = DateTime.Now;
                                    GlobalState.SqlCache.BirthPlace = DateTime.Now.ToString("dd/MM/yyyy");
                                    this.datesReady = false;
                                    this.ReloadColumnLists();
                                    this.LoadSetList();
                                    this.LoadChartTypeNames();
                                    this.LoadResearchData();
                                    this.AddNewTabButton2();
                                    this.LoadTemplateTabs();
                                    this.LoadTemplate();
                                }
                                this.MainRibbon.Height = double.NaN;
                            } else if (index == 6) {
                                // Starts HoroscopeUtility.exe from the Programs folder under
                                // InstallFolder, passing four settings joined by the separator
                                // "#;$" as one argument string.
                                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                                string fs1 = DallaRa.GlobalFunction.SetDBPassword + "#;$" + GlobalState.LaunchTicks + "#;$" + GlobalState.MinDisplayFlag + "#;$" + GlobalState.ChartFontName;
                                GlobalState.LaunchFile(GlobalState.InstallFolder + @"\Programs\HoroscopeUtility.exe", fs1, false);
                                System.Windows.Input.Mouse.OverrideCursor = null;
                                Panel.SetZIndex(this.WorkArea, 0);
                                // The ribbon shrinks to 60 and UtilitiesGroup collapses to zero,
                                // and currentView returns to previousView.
                                this.MainRibbon.Height = 60;
                                this.UtilitiesGroup.Height = 0;
                                this.currentView = this.previousView;
                            } else if (index == 7) {
                                // Design tab: i takes the selected index from whichever view is
                                // current and is passed to LoadTemplatesForSelection.
                                GlobalState.ReportPageIndex = 2;
                                this.MainRibbon.Height = double.NaN;
                                this.DesignGroup.Height = double.NaN;
                                this.contentGrid.Visibility = System.Windows.Visibility.Hidden;
                                this.PrintPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.StatisticsPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.PredictionPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.settingsGrid.Visibility = System.Windows.Visibility.Hidden;
                                this.HelpPanel.Visibility = System.Windows.Visibility.Hidden;
                                this.ReportPanel.Visibility = System.Windows.Visibility.Hidden;
                                int i = 0;
                                // currentView 14 shows ResearchPanel and reads the research page
                                // combo. 17 shows StatisticsPanel and hides WorkArea. Any other
                                // value shows ChartTabControl and reads ChartSelector.
                                if (this.currentView == 14) {
                                    this.WorkArea.Visibility = System.Windows.Visibility.Visible;
                                    this.ChartTabControl.Visibility = System.Windows.Visibility.Hidden;
                                    this.GraphTabs.Visibility = System.Windows.Visibility.Hidden;
                                    this.ResearchPanel.Visibility = System.Windows.Visibility.Visible;
                                    i = researchControl.PageComboBox.SelectedIndex;
                                    // The research and statistics cases style FontComboBox with
                                    // the heading font, while the chart case uses the body font.
                                    this.FontComboBox.FontFamily = Fonts.HeadingFont;
                                    this.FontComboBox.FontSize = this.HeadingFontSize;
                                    PopulateSelectors();
                                } else if (this.currentView == 17) {
                                    this.ChartTabControl.Visibility = System.Windows.Visibility.Hidden;
                                    this.StatisticsPanel.Visibility = System.Windows.Visibility.Visible;
                                    this.GraphTabs.Visibility = System.Windows.Visibility.Hidden;
                                    this.ResearchPanel.Visibility = System.Windows.Visibility.Hidden;
                                    this.WorkArea.Visibility = System.Windows.Visibility.Hidden;
                                    i = this.statisticsControl.DetailsSecondCombo.SelectedIndex;
                                    this.FontComboBox.FontFamily = Fonts.HeadingFont;
                                    this.FontComboBox.FontSize = this.HeadingFontSize;
                                    PopulateSelectors2();
                                } else {
                                    this.WorkArea.Visibility = System.Windows.Visibility.Visible;
                                    this.ChartTabControl.Visibility = System.Windows.Visibility.Visible;
                                    this.GraphTabs.Visibility = System.Windows.Visibility.Hidden;
                                    this.ResearchPanel.Visibility = System.Windows.Visibility.Hidden;

                                    i = this.ChartSelector.SelectedIndex;
                                    this.FontComboBox.FontFamily = Fonts.BodyFont;
                                    this.FontComboBox.FontSize = this.BodyFontSize;
                                    this.RefreshIndexItems();
                                }
                                // These two calls run after whichever case above set i, so the
                                // templates loaded match that view's selection.
                                this.RefreshResearchItems();
                                this.LoadTemplatesForSelection(i);
                            }
                        } else {
                            // Tabs with unknown names, including Home, show WorkArea with
                            // ChartTabControl, auto-size the ribbon groups and restore
                            // previousView.
                            this.ReportPanel.Visibility = System.Windows.Visibility.Hidden;
                            this.WorkArea.Visibility = System.Windows.Visibility.Visible;
                            this.contentGrid.Visibility = System.Windows.Visibility.Hidden;
                            this.PrintPanel.Visibility = System.Windows.Visibility.Hidden;
                            ChartTabControl.Visibility = System.Windows.Visibility.Visible;
                            this.GraphTabs.Visibility = System.Windows.Visibility.Hidden;
                            this.ResearchPanel.Visibility = System.Windows.Visibility.Hidden;
                            this.StatisticsPanel.Visibility = System.Windows.Visibility.Hidden;
                            this.HelpPanel.Visibility = System.Windows.Visibility.Hidden;
                            this.AccountPanel.Visibility = System.Windows.Visibility.Hidden;
                            this.settingsGrid.Visibility = System.Windows.Visibility.Hidden;
                            GlobalState.ReportPageIndex = 2;
                            this.MainRibbon.Height = double.NaN;
                            this.homeRibbonTab.Height = double.NaN;
                            this.ChartGroup.Height = double.NaN;
                            this.DesignGroup.Height = double.NaN;
                            this.currentView = this.previousView;
                            // Only the Home tab, while the ribbon is not collapsed, gets a fixed
                            // height of 80 in place of auto sizing.
                            if ((this.IsRibbonCollapsed == false) && (ad == "Home")) {
                                this.MainRibbon.Height = 80;
                            }
                        }
                    }
                    // Any ribbon tab change closes an open SetPopup and re-enables rowsGrid.
                    if (this.SetPopup.IsOpen == true) {
                        this.rowsGrid.IsEnabled = true;
                        this.SetPopup.IsOpen = false;
                    }
                }
            } catch (Exception exx) {
                // Only the exception message is shown; the handler then returns with whatever
                // panel state was reached before the failure.
                MessageBox.Show(exx.Message);
            }
        }
    }
}

#pragma warning restore 1591

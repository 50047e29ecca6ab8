using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Members of FrmShow that its pieces (and Fixedpagelayout's _14_ piece, Home) call and no piece
    /// holds, written from their callers. Where the callers and the pieces beside them show the job, it
    /// is done; where nothing shows it, the member holds only what the callers use and says so (the
    /// README lists these as open).
    /// </summary>
    public partial class FrmShow
    {
        /// <summary>The Balesha Hora graphs of package 1 option 6: FrmShow.MainMenuBuilders sets GraphIndex 9 for optSub 0
        /// and 0 for optSub 2 where FrmShow.MenuClicksAndQuestions sets these two.</summary>
        internal enum EnumGNames : byte
        {
            BaleshaHoraPlanetMixture = 0,
            BaleshaHoraAshtakavarga = 9
        }

        /// <summary>The language code the main window gives the Sinhala font (BhashitaComplex,
        /// Fixedpagelayout.LanguageFonts.cs ApplyLanguageFonts).</summary>
        internal enum EnumLanguages : byte
        {
            Sinhalese = 13
        }

        /// <summary>The panchang (package 8) option-4 sub-options that FrmShow.MenuClicksAndQuestions tests. Their numbers are not
        /// in the sources: the order of the test (ChandraBala up to Ritukari, then Ravi) is all that is kept.</summary>
        internal enum EnumPanchanga : byte
        {
            ChandraBalaNames,
            RitukariNames,
            RaviNames
        }

        /// <summary>Frm.Show's name for FillMenuStrings (the same calls: menu item, option code, package).</summary>
        private void AddSubMenu(ref MenuItem menu, byte option, int package)
        {
            FillMenuStrings(ref menu, option, package);
        }

        /// <summary>
        /// Fills an option's sub-menu, in the shape of the package menus (FrmShow.MainMenuBuilders): one item per
        /// sub-option name, Tag = its index, run by OnSubMenuClick, the only step that takes optSub
        /// from a Tag; for horary option 5 (its question list, FrmShow.ToolbarLayoutReset) the categories of
        /// HoraryMaster, Tag = category number, run by OnMainMenuClick (as CallOnTimeTool reads them,
        /// FrmShow.SetChangeAndDashaMenus). Gives the name of the current sub-option, the text shown for it (afif).
        /// The names are the resource lists that the option's own views title their sub-options with:
        /// package 1 option 5 ShodashvargaOptNm (its tab 2, the varga bhedas, is the page titled [2],
        /// LeoPrinting.ShodashVargaAndVargaBhedas/LeoPrinting.VargaPlacementAndVimsopaka), option 6 ShadbalOptNm (tabs 0-2: shadbala, ishta-kashta, bhava bala,
        /// the pages titled [0]-[2], LeoPrinting.DateHeaderAndShadbala/LeoPrinting.IshtaKashtaTable/LeoPrinting.AshtakvargaGraphAndBhavaBala), option 14 AstrographOptNm (graph
        /// category optSub + 1 titled [category - 1], LeoBarGraph); package 3 option 0 VPChartsOptNm
        /// (the varshphal chart of that number, LeoPrinting.g.i GetChartLabel), option 3 VPBalaOptNm
        /// (tab 5, harsha bala, the page titled [5], LeoPrinting.HarshaBalaTables); package 12 option 2
        /// TevaAvakhadaOptNm (tabs 8-10, the friendship tables, the pages titled [8]-[10],
        /// LeoPrinting.VimsopakaAndFriendshipTables/LeoPrinting.FriendshipRelationTables). Where no file names an option's sub-options it gets no sub-items and
        /// stays at sub 0.
        /// </summary>
        private string FillMenuStrings(ref MenuItem menu, byte option, int package)
        {
            string header = Convert.ToString(menu.Header);
            if (package == 4 && option == 5)
            {
                DallaRa.GlobalFunction.GetCategoryFromHMaster(ref this.HistoryList, LanguageCode);
                for (int i = 0; i < HistoryList.Count; i++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = HistoryList[i];
                    t.Tag = i + 1;
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMainMenuClick);
                    menu.Items.Add(t);
                    menu.FontFamily = fontSettings.TextFamily15;
                    menu.FontSize = fontSettings.TextSize15;
                }
                return header;
            }
            string key = null;
            if (package == 1 && option == 5)
                key = "ShodashvargaOptNm";
            else if (package == 1 && option == 6)
                key = "ShadbalOptNm";
            else if (package == 1 && option == 14)
                key = "AstrographOptNm";
            else if (package == 3 && option == 0)
                key = "VPChartsOptNm";
            else if (package == 3 && option == 3)
                key = "VPBalaOptNm";
            else if (package == 12 && option == 2)
                key = "TevaAvakhadaOptNm";
            if (key == null)
                return header;
            string[] names = GlobalState.ExpandTemplateSegments(languageResources.GetString(key), ref languageResources);
            for (int i = 0; i < names.Length; i++)
            {
                MenuItem t = new MenuItem();
                t.Header = names[i];
                t.Tag = i;
                t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnSubMenuClick);
                menu.Items.Add(t);
                menu.FontFamily = fontSettings.TextFamily15;
                menu.FontSize = fontSettings.TextSize15;
            }
            if (optSub < names.Length)
                header = names[optSub];
            return header;
        }

        /// <summary>Shows the statistics period pickers that the caller then fills (start one year ago, end today).</summary>
        private void ShowPeriodPanel()
        {
            ReportStartPicker.Visibility = Visibility.Visible;
            afls.Visibility = Visibility.Visible;
        }

        /// <summary>The monthly chart of a research table: the rows' values in the named column (as
        /// DrawGrandTotalChart/BuildChart read valueColumn), one series per SubGroupNo, rows
        /// startRow..endRow on the X axis; isLineChart orders the rows by value first.</summary>
        private void DrawMonthlyBarChart(ref Research_Control chart, int startRow, int endRow, bool researchStyle, string column, DataTable table, bool isLineChart)
        {
            if (table == null || table.Rows.Count == 0)
                return;
            DataRow[] rows = isLineChart ? table.Select("", column + " ASC") : table.Select();
            int series = rows.Max(row => Convert.ToInt32(row["SubGroupNo"]));
            ResultMatrix = Enumerable.Range(0, series).Select(index => new double[rows.Length]).ToArray();
            for (int i = 0; i < rows.Length; i++)
                ResultMatrix[Convert.ToInt32(rows[i]["SubGroupNo"]) - 1][i] = Convert.ToDouble(rows[i][column].ToString());
            DrawResultMatrix(ref chart, startRow, endRow, researchStyle, column);
        }

        /// <summary>The paired (two-record) chart: the same chart of the paired table, in table order.</summary>
        private void DrawPairedBarChart(ref Research_Control chart, int startRow, int endRow, bool researchStyle, string column, DataTable table)
        {
            DrawMonthlyBarChart(ref chart, startRow, endRow, researchStyle, column, table, false);
        }

        /// <summary>The age graph of the paired records (FrmShow.ToolbarButtonHandlers: raw or smoothed AgeValues) in the research
        /// control around this view, as the paired chart beside it finds it.</summary>
        private void DrawAgeChart(float[][] values)
        {
            Research_Control chart = ArrayHelpers.FindParent<Research_Control>(this);
            chart.SetDataArray = values.Select(series => series.Select(value => (double)value).ToArray()).ToArray();
            chart.CallDrawBarChartAgeGraph(selectedMonthLabel, true);
        }

        /// <summary>The statistics view's rule editor (package 17), created once and reused.</summary>
        private RuleEditorMaster statisticsView;

        /// <summary>
        /// Package 17's view: the rule editor of the statistics group and sub-group that the main window
        /// hands every chart (_groupName/_subGroupName, Fixedpagelayout.DateStepAndPageTabs/Fixedpagelayout.SecondGridTemplateLoad/Fixedpagelayout.ZodiacFilterAndStatisticsRules, read nowhere else),
        /// in the content panel where the rule handlers look for it (ProcessAllRules, ApplyStatisticsRules,
        /// ReportRowAdd/RemoveButton_Click). Its rules are resolved when the set, date or page changes.
        /// The graph mode (calcMode 1) shows the same editor: what it would draw is not in the sources.
        /// </summary>
        public void ShowStatisticsModule()
        {
            if (statisticsView == null)
                statisticsView = new RuleEditorMaster();
            statisticsView.setGroup = _groupName;
            statisticsView.setSubGroup = _subGroupName;
            statisticsView.OnInitialisation();
            if (!ContentPanel.Children.Contains(statisticsView))
            {
                ContentGrid.Children.Clear();
                ContentPanel.Children.Clear();
                ContentPanel.Children.Add(statisticsView);
            }
        }

        /// <summary>
        /// Package 14's view: the research chart of the table chosen in the list that FrmShow.ToolbarLayoutReset shows
        /// for the sub-option. Main option 1 subs 3 and 7 read a rule of ResearchTableList, the
        /// records (captioned from ReportCache) and the test records (SqlCache) as BuildChart and
        /// OnSaveClicked tell them apart; subs 9 and 10 a table of DeleteTableList, the same pair.
        /// Main option 6 (timing) is laid out as its mirror, and BuildChart and OnSaveClicked pair its
        /// subs 2 and 4 with 1's 3 and 7; its subs 6 and 7 are laid out as 1's 9 and 10. Main option 5
        /// (match) subs 3 and 4 read ResearchTableList, 6 and 7 DeleteTableList: the grand and test
        /// totals. The computations read no filter number, so 0 is handed on. The other views of
        /// the package have no chart builder in the sources and show nothing here.
        /// </summary>
        public void ShowResearchModule()
        {
            if ((optMain == 1 && optSub == 3) || (optMain == 6 && optSub == 2))
                ShowRecordChart(0);
            else if ((optMain == 1 && optSub == 7) || (optMain == 6 && optSub == 4))
                ShowTestRecordChart(0);
            else if ((optMain == 1 && optSub == 9) || (optMain == 6 && optSub == 6))
                ShowDtRecordsChart(0);
            else if ((optMain == 1 && optSub == 10) || (optMain == 6 && optSub == 7))
                ShowDtTestRecordsChart(0);
            else if (optMain == 5 && optSub == 3)
                ShowGrandTotalChart(0);
            else if (optMain == 5 && optSub == 4)
                ShowTestTotalChart(0);
            else if (optMain == 5 && optSub == 6)
                ShowMatchDbGrandTotal(0);
            else if (optMain == 5 && optSub == 7)
                ShowMatchDbTestTotal(0);
        }

        /// <summary>
        /// The series list of the research age graph, the entries DayCombo_SelectionChanged reads:
        /// 0 the peak table (PeekTable, as Research_Control names it), then the columns SmoothAge,
        /// ValueAge, Age, Smooth and Value. Filled as FillSortOnTables fills its list.
        /// </summary>
        private void FillSeriesItems()
        {
            isLoading = true;
            System.Collections.ArrayList series = new System.Collections.ArrayList();
            series.Add("PeekTable");
            series.Add("SmoothAge");
            series.Add("ValueAge");
            series.Add("Age");
            series.Add("Smooth");
            series.Add("Value");
            int selectedIndex = DayCombo.SelectedIndex;
            DayCombo.ItemsSource = null;
            DayCombo.ItemsSource = series;
            if (selectedIndex == -1)
            {
                DayCombo.SelectedIndex = 0;
            }
            else
            {
                DayCombo.SelectedIndex = selectedIndex;
            }
            isLoading = false;
        }

        /// <summary>
        /// The planet menu of research option 4 subs 1-4 (FrmShow.ToolbarLayoutReset): the choice is
        /// optsubsubsubPlanet, which the main window saves with these views (Fixedpagelayout.FixedPageFromChartGrid).
        /// </summary>
        private void FillPlanetMenu(string[] names)
        {
            FillChoiceMenu(ViewMenuItem, names, optsubsubsubPlanet, i => optsubsubsubPlanet = i);
        }

        /// <summary>
        /// The second planet menu of the same views: the choice is optsubsubsubPlanet_M, saved beside
        /// optsubsubsubPlanet (Fixedpagelayout.FixedPageFromChartGrid).
        /// </summary>
        private void FillSecondaryMenu(string[] names)
        {
            FillChoiceMenu(HouseMenuItem, names, optsubsubsubPlanet_M, i => optsubsubsubPlanet_M = i);
        }

        /// <summary>One item per name, as BuildPlanetMenu builds its menu; a choice is stored, shown
        /// as the header and drawn.</summary>
        private void FillChoiceMenu(MenuItem menu, string[] names, int current, Action<int> choose)
        {
            menu.Items.Clear();
            for (int i = 0; i < names.Length; i++)
            {
                MenuItem _mnu = new MenuItem();
                _mnu.Header = names[i];
                _mnu.Tag = i;
                _mnu.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                _mnu.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                _mnu.PreviewMouseLeftButtonDown += (sender, args) =>
                {
                    choose(Convert.ToInt32(((MenuItem)sender).Tag));
                    menu.Header = Convert.ToString(((MenuItem)sender).Header);
                    GetPackageOnSelection();
                };
                menu.FontFamily = fontSettings.TextFamily15;
                menu.FontSize = fontSettings.TextSize15;
                menu.Items.Add(_mnu);
            }
            menu.Header = names[current];
        }

        /// <summary>
        /// Package 13's view. Option 0 and option 1 subs 0-1 are LeoPlanetDegree's mundane tables
        /// (ComputeMundane, RunMundaneCharts), handed on as FrmShow.cs hands package 1's tables;
        /// the others are the mundane charts of LeoTimeControl (DrawMundaneChart, options 1 from sub 2,
        /// 3 and 4), hosted as FrmShow.cs hosts the transit control, with this package and the main
        /// option set before the sub-option, whose setter draws.
        /// </summary>
        private void RebuildDisplay()
        {
            if (optMain == 0 || (optMain == 1 && optSub < 2))
            {
                if (planetDegreeView == null)
                    planetDegreeView = new LeoPlanetDegree();
                planetDegreeView.SetLayout(TableOn);
                planetDegreeView.DisplayMode = TableOnOffClick;
                planetDegreeView.SetLocalPackage(gPackageType);
                planetDegreeView.SetLocalLanguage(LanguageCode);
                planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                planetDegreeView._IsForDropDown = false;
                planetDegreeView.SetOptMain(optMain);
                planetDegreeView._IsForUserEvents = true;
                planetDegreeView.SetOptSub(optSub);
                if (optMain != bkpOptMain || optSub != bkpOptSub)
                {
                    ContentGrid.Children.Clear();
                    ContentPanel.Children.Clear();
                    ContentPanel.Children.Add(planetDegreeView);
                }
            }
            else
            {
                leotransit = new LeoTimeControl();
                leotransit.SetLocalPackage = gPackageType;
                leotransit.SetLocalLanguage = LanguageCode;
                leotransit.SetLanguageChange = LanguageChangeFlag;
                leotransit.TransitActiveSet.CopyCalculations(ref LocalActiveSet);
                leotransit.TransitActiveSet.CopyInputVars(ref LocalActiveSet);
                leotransit.TransitActiveSet.CopyAstroOptions(ref LocalActiveSet);
                if (lActiveSetNo != leotransit.lActiveSetNo) bkpOptMain = -1;
                leotransit.lActiveSetNo = lActiveSetNo;
                leotransit.SetChartType = ChartType;
                leotransit.SetChartWidth = chartWidth;
                leotransit.SetChartHeight = chartHeight;
                leotransit.SetChartX = 0;
                leotransit.SetChartY = 0;
                if (TableOnOffClick == 1 || LanguageChangeFlag == 1) bkpOptMain = -1;
                leotransit.TableON = TableOn;
                leotransit.SetSelectionIndexMain = optMain;
                leotransit.SetSelectionSubIndex = optSub;
                if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                {
                    ContentGrid.Children.Clear();
                    ContentPanel.Children.Clear();
                    ContentPanel.Children.Add(leotransit);
                }
            }
            bkpOptMain = optMain;
            bkpOptSub = optSub;
            bkpOptSubSub = optSubSub;
        }

        /// <summary>
        /// The options that show without a sub-option choice (OnMenuItemSelected; FrmShow.ToolbarLayoutReset leaves
        /// them no header items): the header menu is emptied, the sign menu built (BuildSignMenu:
        /// choosing a sign stores it and redraws, OnOptionSelected) and the view drawn at once.
        /// </summary>
        private void IsSignSelectionRequired()
        {
            HeaderMenuItem.Items.Clear();
            HeaderMenuItem.Header = "";
            BuildSignMenu();
            GetPackageOnSelection();
        }

        // Called by the pieces; nothing in the sources shows what they build or set (open, see the notes):
        // the mix-mode settings, the prediction view refresh, the year refresh of a matching record,
        // the local variables of the prediction text, the LK rina summary, the outer hora calculation
        // and the graph's rule form.
        private void UpdateMixModeSetting() { }
        private void ApplyMixMode() { }
        private void UpdatePredictionView() { }
        private void RefreshCurrentYear() { }
        private void SetLocalVariables() { }
        private void SetDefaultOkCancelDontAskNotOk() { }
        private void CallClassLKRinaSummaryPrediction() { }
        private void CallOuterHrCal() { }
        private void CallRFormforGraph() { }
    }
}

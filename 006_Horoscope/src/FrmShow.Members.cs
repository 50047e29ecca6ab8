using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Members of FrmShow that its pieces (and Fixedpagelayout's _14_ piece, Home) call and no piece
    /// holds, written from their callers. Where the callers and the pieces beside them show the job, it
    /// is done; where nothing shows it, the member holds only what the callers use and says so (the
    /// notes of the start list these as open).
    /// </summary>
    public partial class FrmShow
    {
        /// <summary>The Balesha Hora graphs of package 1 option 6: FrmShow.3 sets GraphIndex 9 for optSub 0
        /// and 0 for optSub 2 where FrmShow.5 sets these two.</summary>
        internal enum EnumGNames : byte
        {
            BaleshaHoraPlanetMixture = 0,
            BaleshaHoraAshtakavarga = 9
        }

        /// <summary>The language code the main window gives the Sinhala font (BhashitaComplex,
        /// Fixedpagelayout.3.xaml.cs ApplyLanguageFonts).</summary>
        internal enum EnumLanguages : byte
        {
            Sinhalese = 13
        }

        /// <summary>The panchang (package 8) option-4 sub-options that FrmShow.5 tests. Their numbers are not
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

        /// <summary>Fills an option's sub-menu and gives the text shown for it (afif). Which resource list
        /// holds each package's sub-options is not in the sources: the option's own caption is given and no
        /// sub-items are added.</summary>
        private string FillMenuStrings(ref MenuItem menu, byte option, int package)
        {
            return Convert.ToString(menu.Header);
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

        /// <summary>The age graph of the paired records (FrmShow.16: raw or smoothed AgeValues) in the research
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
        /// hands every chart (_groupName/_subGroupName, Fixedpagelayout.12/.25/.28, read nowhere else),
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

        // Called by the pieces; nothing in the sources shows what they build or set (open, see the notes):
        // the research module of package 14, the series/planet/
        // secondary menus of the graph options, the mix-mode settings, the prediction view refresh, the
        // year refresh of a matching record, the local variables of the prediction text, the LK rina
        // summary, the outer hora calculation, the graph's rule form and the sign-selection step.
        public void ShowResearchModule() { }
        private void FillSeriesItems() { }
        private void FillPlanetMenu(string[] names) { }
        private void FillSecondaryMenu(string[] names) { }
        private void UpdateMixModeSetting() { }
        private void ApplyMixMode() { }
        private void UpdatePredictionView() { }
        private void RebuildDisplay() { }
        private void RefreshCurrentYear() { }
        private void SetLocalVariables() { }
        private void SetDefaultOkCancelDontAskNotOk() { }
        private void CallClassLKRinaSummaryPrediction() { }
        private void CallOuterHrCal() { }
        private void CallRFormforGraph() { }
        private void IsSignSelectionRequired() { }
    }
}

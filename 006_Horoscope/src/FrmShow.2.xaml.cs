using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Data.SQLite;
using System.Xaml;
using DallaRa;
using System.Media;
using Thread = System.Threading.Thread;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for FrmShow.xaml
    /// </summary>
    public partial class FrmShow : UserControl
    {
        /// <summary>
        /// Applies the current palette to every themed control. Buttons, menu headers and labels
        /// use the button colours. Context menus, combo boxes, pickers, lists and the search box
        /// use the list colours. Each brush is built from the palette colour at call time, so this
        /// must run again after the palette changes.
        /// </summary>
        public void SetShowColor()
        {
            // The control's own background uses the form colour, unlike every other element here.
            Background = new SolidColorBrush(ChartData.ChartPalette.FormBackground);

            MainBorder.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ChartBorder.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ListDeleteButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ListRefreshButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ChartStyleButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            RefreshButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ExportButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            MuhuratToggleButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            // MuhuratComboBox is a picker, so it takes list colours even though it sits among the
            // buttons.
            MuhuratComboBox.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);

            ListNextButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ListLastButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ListFirstButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ListPrevButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            EditButton2.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            CancelButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            SettingsButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ListAddButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ListSaveButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ListEditButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ListCancelButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            Native1Button.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            CloseButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            LoadButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            AboutButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            FooterOkButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            FooterNextButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            FooterPrevButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ResetButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ShiftForwardButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            CollapseButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            FromButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ToButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            SaveFileButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            CountButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);

            ListDeleteButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ListRefreshButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ChartStyleButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            RefreshButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ExportButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            MuhuratToggleButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            MuhuratComboBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            ListNextButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ListLastButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ListFirstButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ListPrevButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            EditButton2.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            CancelButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            SettingsButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ListAddButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ListSaveButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ListEditButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ListCancelButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            Native1Button.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            CloseButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            LoadButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            AboutButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            FooterOkButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            FooterNextButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            FooterPrevButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ResetButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ShiftForwardButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            CollapseButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            FromButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            ToButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            SaveFileButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            CountButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            MainContextMenu.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            MainContextMenu.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            HeaderMenuItem.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            HeaderMenuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            OptionsMenuItem.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            OptionsMenuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            FourthMenu.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            FourthMenu.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ViewMenu.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ViewMenu.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            InfoText.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            InfoText.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            TopMenuItem.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            TopMenuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ListMenuItem.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ListMenuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            SideMenuItem.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            SideMenuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            HelpButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            HelpButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportTableContextMenu.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            ReportTableContextMenu.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            ReportChartContextMenu.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            ReportChartContextMenu.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            ReportContextMenu.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            ReportContextMenu.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            RuleMenuItem.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            RuleMenuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportCombo.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            ReportCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            ThirdMenuItem.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ThirdMenuItem.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            // ReportFooterPanel gets only a background. Its text colour is left to whatever it
            // inherits or holds.
            ReportFooterPanel.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);

            ReportExportButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportExportButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            PageUpButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            PageUpButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportSaveButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportSaveButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportCloseButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportCloseButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportStatusLabel.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            ReportStatusLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            PageNextButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            PageNextButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportZoomOutButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportZoomOutButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportFitButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportFitButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportResetButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportResetButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            OutputLabel.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            OutputLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportRowAddButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportRowAddButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportRowRemoveButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportRowRemoveButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            PreviousButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            PreviousButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            NextButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            NextButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ResetButton2.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ResetButton2.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            TitleLabel.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            TitleLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            PrintButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            PrintButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            SaveButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            SaveButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ExportButton2.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ExportButton2.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ClearButton2.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ClearButton2.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            RuleLabel.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            RuleLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            FromLabel.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            FromLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ToLabel.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ToLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportFilterLabel.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportFilterLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            MonthComboBox.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            MonthComboBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            ReportStartPicker.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            ReportStartPicker.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            ToDatePicker.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            ToDatePicker.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            EditButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            EditButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            MoveUpButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            MoveUpButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            RemoveButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            RemoveButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            CopyButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            CopyButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            MoveDownButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            MoveDownButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            PasteButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            PasteButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            UndoButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            UndoButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            SearchBox.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            SearchBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            CaptionText.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            CaptionText.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportColMoveRightButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportColMoveRightButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            RedoButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            RedoButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ClearButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ClearButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportColAddButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportColAddButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ZoomOutButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ZoomOutButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ReportColSortButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            ReportColSortButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            ResearchTableList.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            ResearchTableList.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            DeleteTableList.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            DeleteTableList.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            HourCombo.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            HourCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            DayCombo.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
            DayCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

            OpenChartButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            OpenChartButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            SearchButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            SearchButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
        }

        private void BuildPackageMenu()
        {
            // Package names are rebuilt only when none exist yet or the language changed since the
            // last build. Otherwise the cached names are reused.
            if (packageNames is null || PackageMenuLangCode != LanguageCode)
                ChangeLanguage();

            // The language is recorded after ChangeLanguage so the next call can tell whether the
            // cached names still match.
            PackageMenuLangCode = LanguageCode;
            string[] names = packageNames;
            byte packageCode = 0;

            // Clearing first keeps repeated builds from stacking duplicate items and duplicate
            // click handlers.
            MainContextMenu.Items.Clear();

            // Each name is paired by index with PlanetCodeSequence, so that sequence must have at
            // least as many entries as names or indexing throws.
            for (int i = 0; i < names.Length; i++)
            {
                var item = new MenuItem();
                item.Header = names[i];
                packageCode = ChartData.PlanetCodeSequence[i];
                // Tag carries the package code that the click handler reads back. It must stay
                // convertible to byte.
                item.Tag = ChartData.PlanetCodeSequence[i];

                item.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
                item.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);

                // Preview fires before the item's own Click. Only package code 11 is acted on
                // here; for any other code this handler only stores temppackageType.
                item.PreviewMouseLeftButtonDown += (sender, args) =>
                {
                    temppackageType = Convert.ToByte(((MenuItem)sender).Tag);
                    if (temppackageType == 11)
                    {
                        // All option levels go back to 0 so the new package opens at its first
                        // view instead of reusing indexes from the previous package.
                        optMain = 0;
                        optSub = 0;
                        optSubSub = 0;
                        optsubsubsubPlanet = 0;

                        // gPackageType is set before ResetLayout and RefreshChart so both run for
                        // the newly chosen package.
                        gPackageType = temppackageType;
                        ResetLayout();
                        RefreshChart();
                    }
                };

                // Submenu entries are filled in before the item is added to the menu. The item is
                // passed by ref, so AddPackageMenuItems may replace it.
                AddPackageMenuItems(packageCode, ref item);

                MainContextMenu.Items.Add(item);
                // Setting the font inside the loop reapplies the same values on every pass. Only
                // the final assignment matters.
                MainContextMenu.FontFamily = fontSettings.MenuFontFamily;
                MainContextMenu.FontSize = fontSettings.MenuFontSize;
            }
        }

        /// <summary>
        /// Every set rebuilds the year menu, even when the value is unchanged, and may trigger a
        /// chart refresh through RebuildYearMenu.
        /// </summary>
        public int SetStartVarshYear
        {
            get => startVarshYear;
            set
            {
                startVarshYear = value;
                RebuildYearMenu();
            }
        }

        /// <summary>
        /// Recalculates only when the year differs from pageEnd. For example, choosing 2024 while
        /// pageEnd is 2023 refreshes the chart, and choosing 2024 again does not.
        /// </summary>
        private void ApplyVarshYear(int year)
        {
            if (pageEnd != year)
            {
                pageEnd = year;
                // The year is narrowed to short for both settings and the shared calculator state.
                // Years outside the short range (-32768 to 32767) would wrap.
                LocalActiveSet.OptPredictionYear = (short)pageEnd;
                LocalVarshSet.OptPredictionYear = (short)pageEnd;
                // PrevVarshYear is reset to 0 so the calculator does not treat the new year as a
                // continuation of an earlier one.
                DallaRa.GlobalFunction.PrevVarshYear = 0;
                DallaRa.GlobalFunction.CurrentVarshYear = (short)pageEnd;
                RefreshChart();
            }
            else
            {
                // When the year is unchanged, no refresh happens and only isLoaded is cleared.
                isLoaded = false;
            }
        }

        /// <summary>
        /// Builds a two-level year picker that covers 100 years. It has ten decade entries, each
        /// holding ten single years. With startVarshYear 1950 the decades read 1950, 1960 … 2040,
        /// and the last submenu runs from 2040 to 2049.
        /// </summary>
        private void RebuildYearMenu()
        {
            // The old decades are cleared even in landscape, so landscape ends with an empty year
            // menu.
            TopMenuItem.Items.Clear();

            // The decade list is built only in portrait layout.
            if (Fixedpagelayout.IsLandscape == false)
            {
                // Languages 0 and 11 use the configured menu size, and every other language uses
                // it minus 3 points. With a size of 14, other languages get 11. The cast to int
                // drops any fraction.
                if (LanguageCode == 0 | LanguageCode == 11)
                    menuFontSize = (int)fontSettings.MenuFontSize;
                else
                    menuFontSize = (int)(fontSettings.MenuFontSize - 3d);

                for (int i = 0; i < 10; i++)
                {
                    var item = new MenuItem();

                    item.Header = Convert.ToString(startVarshYear + i * 10);
                    // Tag is the decade's position from 0 to 9, not the year. The year is carried
                    // only in the header text.
                    item.Tag = i;
                    item.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
                    item.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);
                    item.FontFamily = fontSettings.NumberFontFamily;
                    item.FontSize = menuFontSize;

                    FillYearSubMenu(ref item, startVarshYear + i * 10);
                    TopMenuItem.Items.Add(item);
                }
            }

            // Header fallback order: no active year (0) means the current year. An active year
            // before the birth year is raised to the birth year, so a prediction never starts
            // before birth. Otherwise the active year is kept.
            if (ActiveYear == 0)
            {
                TopMenuItem.Header = Fixedpagelayout.CurrentYear;
                ActiveYear = Fixedpagelayout.CurrentYear;
            }
            else if (LocalActiveSet.DOB.Year > ActiveYear)
            {
                TopMenuItem.Header = LocalActiveSet.DOB.Year;
                ActiveYear = LocalActiveSet.DOB.Year;
            }
            else if (ActiveYear > 0)
            {
                TopMenuItem.Header = ActiveYear;
            }

            // Only package type 3 applies the year immediately. Other packages only get the menu
            // rebuilt.
            if (gPackageType == 3)
                ApplyVarshYear(ActiveYear);
        }

        /// <summary>
        /// Replaces the submenu with ten consecutive years starting at startYear. For example,
        /// startYear 1960 gives 1960 to 1969.
        /// </summary>
        private void FillYearSubMenu(ref MenuItem menu, int startYear)
        {
            // Clearing first keeps a refill from adding a second set of items and handlers.
            menu.Items.Clear();

            // Same language-based size rule as the decade list, so both levels share one font
            // size.
            if (LanguageCode == 0 | LanguageCode == 11)
                menuFontSize = (int)fontSettings.MenuFontSize;
            else
                menuFontSize = (int)(fontSettings.MenuFontSize - 3d);

            for (int i = 0; i < 10; i++)
            {
                var item = new MenuItem();

                item.Header = Convert.ToString(startYear + i);
                // Tag is the offset 0 to 9 within the decade, not the year itself.
                item.Tag = i;
                item.Background = new SolidColorBrush(ChartData.ChartPalette.ListBackground);
                item.Foreground = new SolidColorBrush(ChartData.ChartPalette.ListForeground);
                item.FontFamily = fontSettings.NumberFontFamily;
                item.FontSize = menuFontSize;

                // Preview fires before the menu's own Click. Every year item shares
                // HandleYearMenuClick.
                item.PreviewMouseLeftButtonDown += HandleYearMenuClick;

                menu.Items.Add(item);
            }
        }
    }
}

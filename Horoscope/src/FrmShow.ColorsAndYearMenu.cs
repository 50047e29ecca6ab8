/*
 * Paints this control and its named child elements with colors taken from GlobalState.FontScheme,
 * and builds two menus at run time: a package context menu and a two-level menu for picking a
 * year. SetShowColor only assigns brushes and does not depend on the menu code. The year menu is
 * built by RebuildYearMenu, which calls FillYearSubMenu once for each decade item and may then
 * pass the chosen year to ApplyVarshYear. ApplyVarshYear writes that year into the active and
 * annual settings and into DallaRa.GlobalFunction before it refreshes the chart. Setting
 * SetStartVarshYear rebuilds the year menu immediately.
 */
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
        /// Reads GlobalState.FontScheme at call time and gives every element a new SolidColorBrush,
        /// so a later scheme change shows only after this method runs again. Buttons, menu items,
        /// labels and panels take ThemeColor14 as background and ThemeColor15 as text. Context
        /// menus, combo boxes, date pickers, list boxes, the search box and a few labels take
        /// ThemeColor19 and ThemeColor20.
        /// </summary>
        public void SetShowColor()
        {
            // The control's own background uses ThemeColor01, which no other element in this
            // method uses.
            Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

            // The two borders get a background only, so they keep whatever foreground they inherit
            // or were given elsewhere.
            MainBorder.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ChartBorder.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ListDeleteButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ListRefreshButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ChartStyleButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            RefreshButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ExportButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            MuhuratToggleButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            // The combo box uses the input-field pair (19/20) rather than the button pair,
            // although it sits among the buttons.
            MuhuratComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            // This second group of buttons uses the same ThemeColor14 background as the first.
            ListNextButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ListLastButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ListFirstButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ListPrevButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            EditButton2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            CancelButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            SettingsButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ListAddButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ListSaveButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ListEditButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ListCancelButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            Native1Button.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            CloseButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            LoadButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            AboutButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            FooterOkButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            FooterNextButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            FooterPrevButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ResetButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ShiftForwardButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            CollapseButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            FromButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ToButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            SaveFileButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            CountButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            // Foregrounds are set in a separate pass over the same buttons, in the same order as
            // the background pass; any button added above needs a matching line here.
            ListDeleteButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ListRefreshButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ChartStyleButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            RefreshButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ExportButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            MuhuratToggleButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            // The combo box again takes the input-field text color, ThemeColor20, to match its
            // ThemeColor19 background.
            MuhuratComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            ListNextButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ListLastButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ListFirstButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ListPrevButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            EditButton2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            CancelButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            SettingsButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ListAddButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ListSaveButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ListEditButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ListCancelButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            Native1Button.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            CloseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            LoadButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            AboutButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            FooterOkButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            FooterNextButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            FooterPrevButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ResetButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ShiftForwardButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            CollapseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            FromButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ToButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            SaveFileButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            CountButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            // Context menus get the 19/20 pair. Items added to them later at run time set their
            // own brushes rather than relying on these.
            MainContextMenu.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            MainContextMenu.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            // Top-level menu items use the button pair (14/15), unlike the context menus above
            // them.
            HeaderMenuItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            HeaderMenuItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            OptionsMenuItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            OptionsMenuItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            FourthMenu.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            FourthMenu.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ViewMenu.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ViewMenu.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            InfoText.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            InfoText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            TopMenuItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            TopMenuItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ListMenuItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ListMenuItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            SideMenuItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            SideMenuItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            HelpButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            HelpButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            // The three report context menus follow the same 19/20 rule as MainContextMenu.
            ReportTableContextMenu.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            ReportTableContextMenu.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            ReportChartContextMenu.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            ReportChartContextMenu.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            ReportContextMenu.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            ReportContextMenu.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            RuleMenuItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            RuleMenuItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            ReportCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            ThirdMenuItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ThirdMenuItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            // The footer panel gets a background only, like the two borders.
            ReportFooterPanel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            ReportExportButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportExportButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            PageUpButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            PageUpButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportSaveButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportSaveButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportCloseButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportCloseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            // This status label is shown in the input-field colors, unlike the other labels, which
            // use 14/15.
            ReportStatusLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            ReportStatusLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            PageNextButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            PageNextButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportZoomOutButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportZoomOutButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportFitButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportFitButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportResetButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportResetButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            OutputLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            OutputLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportRowAddButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportRowAddButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportRowRemoveButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportRowRemoveButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            PreviousButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            PreviousButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            NextButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            NextButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ResetButton2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ResetButton2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            // The title label also uses the 19/20 pair.
            TitleLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            TitleLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            PrintButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            PrintButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            SaveButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            SaveButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ExportButton2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ExportButton2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ClearButton2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ClearButton2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            RuleLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            RuleLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            FromLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            FromLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ToLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ToLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportFilterLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportFilterLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            // The month combo box and the two date pickers below it use the input-field colors.
            MonthComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            MonthComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            ReportStartPicker.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            ReportStartPicker.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            ToDatePicker.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            ToDatePicker.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            EditButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            EditButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            MoveUpButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            MoveUpButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            RemoveButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            RemoveButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            CopyButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            CopyButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            MoveDownButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            MoveDownButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            PasteButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            PasteButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            UndoButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            UndoButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            // The search box follows the input-field pair.
            SearchBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            SearchBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            CaptionText.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            CaptionText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportColMoveRightButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportColMoveRightButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            RedoButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            RedoButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ClearButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ClearButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportColAddButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportColAddButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ZoomOutButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ZoomOutButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ReportColSortButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ReportColSortButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            // Both list boxes and both combo boxes that follow use 19/20.
            ResearchTableList.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            ResearchTableList.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            DeleteTableList.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            DeleteTableList.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            HourCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            HourCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            DayCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            DayCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            OpenChartButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            OpenChartButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            SearchButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            SearchButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
        }

        /// <summary>
        /// Rebuilds MainContextMenu from scratch, with one item per package name. Each item's Tag
        /// holds the matching entry of GlobalState.InstalledPackageTypes, so a click handler can
        /// read the package type back from the item itself.
        /// </summary>
        private void BuildPackageMenu()
        {
            // ChangeLanguage is called when no names have been loaded yet or when they were loaded
            // for a different LanguageCode. When neither holds, the cached names are reused.
            if (packageNames is null || PackageMenuLangCode != LanguageCode)
                ChangeLanguage();

            // Records which language the menu was built for, so the next call can skip
            // ChangeLanguage while the language stays the same.
            PackageMenuLangCode = LanguageCode;
            // Reads packageNames only after the possible ChangeLanguage call, so a refreshed array
            // is picked up.
            string[] names = packageNames;
            byte packageCode = 0;

            // Clearing first lets this method run repeatedly without duplicating entries.
            MainContextMenu.Items.Clear();

            // Each name is paired by index with InstalledPackageTypes, so that sequence must have at
            // least as many entries as names or indexing throws.
            for (int i = 0; i < names.Length; i++)
            {
                // Each item gets its own handler and brushes, so items do not share state apart
                // from the fields the handler writes.
                var item = new MenuItem();
                item.Header = names[i];
                // packageCode keeps the type for the AddPackageMenuItems call below. The Tag
                // stores the same byte boxed, for the click handler.
                packageCode = GlobalState.InstalledPackageTypes[i];
                item.Tag = GlobalState.InstalledPackageTypes[i];

                // Items use the context-menu colors from the scheme as it is when this method
                // runs. Items are not repainted when SetShowColor is called later.
                item.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                item.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

                // Preview handler: it runs on mouse-down, before the item's normal Click
                // processing.
                item.PreviewMouseLeftButtonDown += (sender, args) =>
                {
                    // The boxed byte in Tag is converted back with Convert.ToByte, so Tag must
                    // hold something convertible to a byte.
                    temppackageType = Convert.ToByte(((MenuItem)sender).Tag);
                    // Only package type 11 acts here. For any other type, the handler just records
                    // temppackageType and returns.
                    if (temppackageType == 11)
                    {
                        // All four option selectors go back to 0, so the new package starts from
                        // its first option at every level.
                        optMain = 0;
                        optSub = 0;
                        optSubSub = 0;
                        optsubsubsubPlanet = 0;

                        // gPackageType is set before ResetLayout and RefreshChart, so both calls
                        // see the new package type.
                        gPackageType = temppackageType;
                        // Layout is reset before the chart is redrawn, so the refresh draws into
                        // the layout for the new package.
                        ResetLayout();
                        RefreshChart();
                    }
                };

                // Both arguments are passed by ref. Whatever item refers to after this call, which
                // may be an object other than the one built above, is what gets added to the menu.
                AddPackageMenuItems(packageCode, ref item);

                // Items are appended in the order of names, so the menu order matches the order of
                // packageNames.
                MainContextMenu.Items.Add(item);
                // The font is assigned inside the loop, with the same values each time. When names
                // is empty, the menu stays empty and its font is not changed.
                MainContextMenu.FontFamily = fontSettings.TextFamily15;
                MainContextMenu.FontSize = fontSettings.TextSize15;
            }
        }

        /// <summary>
        /// Exposes the first year of the year menu. The setter rebuilds the menu at once, so it can
        /// only be used once the menu elements and settings it reads are available.
        /// </summary>
        public int SetStartVarshYear
        {
            get => startVarshYear;
            // The value is stored before RebuildYearMenu runs, because that method reads
            // startVarshYear directly.
            set
            {
                startVarshYear = value;
                RebuildYearMenu();
            }
        }

        /// <summary>
        /// Makes year the current annual-chart year and redraws, but only when it differs from
        /// pageEnd. For example, with pageEnd 2020, passing 2021 updates both settings and
        /// refreshes the chart, while passing 2020 again only clears isLoaded.
        /// </summary>
        private void ApplyVarshYear(int year)
        {
            // pageEnd acts as the last applied year. This comparison is what stops a repeated call
            // from redrawing the chart.
            if (pageEnd != year)
            {
                pageEnd = year;
                // Both the active and the annual settings get the same year, narrowed to short, so
                // year must lie within the short range (up to 32767).
                LocalActiveSet.OptPredictionYear = (short)pageEnd;
                LocalVarshSet.OptPredictionYear = (short)pageEnd;
                // PrevVarshYear is zeroed and CurrentVarshYear is set to the new year in the
                // shared DallaRa state before RefreshChart runs.
                DallaRa.GlobalFunction.PrevVarshYear = 0;
                DallaRa.GlobalFunction.CurrentVarshYear = (short)pageEnd;
                RefreshChart();
            }
            else
            {
                // When the year is unchanged, no refresh happens. The only effect is that isLoaded
                // is set to false.
                isLoaded = false;
            }
        }

        /// <summary>
        /// Builds TopMenuItem as ten decade entries, each holding ten single-year entries, then
        /// chooses the year shown in its header. For package type 3, it also applies that year to
        /// the chart.
        /// </summary>
        private void RebuildYearMenu()
        {
            // The old entries are removed even in landscape, where no new entries are added, so
            // the menu is left empty there.
            TopMenuItem.Items.Clear();

            // The decade entries are built only when the page is not in landscape. The header
            // logic below runs in both orientations.
            if (Fixedpagelayout.IsLandscape == false)
            {
                // Language codes 0 and 11 keep the full TextSize15. Other languages use 3 points
                // less, and the int cast truncates, so 15.5 gives 15 or 12. The non-short-circuit
                // | evaluates both tests but gives the same result as ||.
                if (LanguageCode == 0 | LanguageCode == 11)
                    menuFontSize = (int)fontSettings.TextSize15;
                else
                    menuFontSize = (int)(fontSettings.TextSize15 - 3d);

                // Ten decades starting at startVarshYear: with startVarshYear 1950, the headers
                // read 1950, 1960, and so on up to 2040, and with their sub-items the menu covers
                // 1950 through 2049.
                for (int i = 0; i < 10; i++)
                {
                    var item = new MenuItem();

                    item.Header = Convert.ToString(startVarshYear + i * 10);
                    // The decade item's Tag is its index from 0 to 9, not a year.
                    item.Tag = i;
                    item.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    item.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    item.FontFamily = fontSettings.TextFamily25;
                    item.FontSize = menuFontSize;

                    // Each decade item is filled with its ten years. For i = 3 and a start of
                    // 1950, the sub-items run from 1980 to 1989.
                    FillYearSubMenu(ref item, startVarshYear + i * 10);
                    TopMenuItem.Items.Add(item);
                }
            }

            // A zero ActiveYear means no year has been chosen yet, so it falls back to
            // Fixedpagelayout.CurrentYear.
            if (ActiveYear == 0)
            {
                TopMenuItem.Header = Fixedpagelayout.CurrentYear;
                ActiveYear = Fixedpagelayout.CurrentYear;
            }
            else if (LocalActiveSet.DOB.Year > ActiveYear)
            {
                // A chosen year earlier than the birth year is raised to the birth year. For
                // example, ActiveYear 1980 with a birth date in 1985 becomes 1985.
                TopMenuItem.Header = LocalActiveSet.DOB.Year;
                ActiveYear = LocalActiveSet.DOB.Year;
            }
            else if (ActiveYear > 0)
            {
                // When this branch is reached, ActiveYear is nonzero and not below the birth year,
                // so it is kept as it is.
                TopMenuItem.Header = ActiveYear;
            }

            // Only package type 3 pushes the header year into the chart. ApplyVarshYear then
            // redraws only if that year differs from pageEnd.
            if (gPackageType == 3)
                ApplyVarshYear(ActiveYear);
        }

        /// <summary>
        /// Replaces the children of menu with ten consecutive years, starting at startYear. menu is
        /// passed by ref, but only its Items are changed.
        /// </summary>
        private void FillYearSubMenu(ref MenuItem menu, int startYear)
        {
            // Clearing first lets a decade item be refilled without stacking duplicate years.
            menu.Items.Clear();

            // Same font-size rule as in RebuildYearMenu. The value is recomputed here so this
            // method also works when called on its own.
            if (LanguageCode == 0 | LanguageCode == 11)
                menuFontSize = (int)fontSettings.TextSize15;
            else
                menuFontSize = (int)(fontSettings.TextSize15 - 3d);

            // Exactly ten entries: for startYear 1990, the items read 1990 to 1999.
            for (int i = 0; i < 10; i++)
            {
                var item = new MenuItem();

                item.Header = Convert.ToString(startYear + i);
                // Tag holds the offset 0 to 9 within the decade, not the year. The year itself
                // appears only in the Header text.
                item.Tag = i;
                item.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                item.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                item.FontFamily = fontSettings.TextFamily25;
                item.FontSize = menuFontSize;

                // Every year item shares the same handler, so the handler has to tell items apart
                // from the sender, through its Header or Tag.
                item.PreviewMouseLeftButtonDown += HandleYearMenuClick;

                // Items are added in ascending order, so the first child is startYear and the last
                // is startYear + 9.
                menu.Items.Add(item);
            }
        }
    }
}

/*
 * Runs the ribbon controls of a research screen: it loads localized captions and font sizes for a
 * language index, paints controls from the theme colors, and passes nearly every user action to
 * the nearest enclosing Fixedpagelayout. Settings reach that layout through shared static state
 * rather than arguments. Handlers write values such as display mode, range bounds, search mode,
 * the search criteria string and sign flags into GlobalState.SqlCache or GlobalFunction, then ask
 * the layout to recalculate. ReloadLocalization must run after SignIndex is set, because it fills
 * the resource manager and font scheme that the caption and font methods read. CreateTransitTable
 * separately fills a database table with planet degrees for a run of monthly dates.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;

using System.Resources;

using DallaRa;
using Microsoft.Windows.Controls.Ribbon;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for ResearchUserControl.xaml
    /// </summary>
    public sealed partial class ResearchUserControl : UserControl
    {

        /// <summary>
        /// Language index passed to GlobalState.SetLanguageByIndex. It also picks the font sizes:
        /// indexes 0 and 11 get the small set, all others the default set.
        /// </summary>
        public byte SignIndex = 0;
        /// <summary>
        /// While true, SearchFlag_Changed returns at once, so flag changes neither rebuild the
        /// criteria string nor trigger a recalculation.
        /// </summary>
        public bool IsLocked;
        /// <summary>
        /// Font scheme built in ReloadLocalization. It stays null until then, so
        /// LNMyResearchUserControlFontSize works only after that method has filled it.
        /// </summary>
        ThemePalette LNObjHFont;
        /// <summary>
        /// Resource manager returned by SetLanguageByIndex. Every caption lookup in
        /// MyDisplayLanguage_ControlLabelsNm reads from it.
        /// </summary>
        ResourceManager res_man;

        /// <summary>
        /// LNMnFontSize sizes the tab and groups and LNMnFontSize2 sizes the input controls. The
        /// initial 20s hold only until ReloadLocalization overwrites them.
        /// </summary>
        private int LNMnFontSize2 = 20;
        private int LNMnFontSize = 20;
        private int LNMnFontSize3 = 12;

        public ResearchUserControl()
        {
            InitializeComponent();
        }

        public void ReloadLocalization()
        {
           
            // Must come first: the caption method below reads every string through res_man.
            res_man = GlobalState.SetLanguageByIndex(SignIndex);

            LNObjHFont = GlobalState.BuildControlFontScheme();


            // Picks sizes by language index. For index 0 or 11 the tab and groups get 11 and
            // inputs get 11. For any other index, such as 3, the tab and groups get 16 and inputs
            // get 12.
            switch (SignIndex)
            {
                case 0:
                    {
                        LNMnFontSize = 11;
                        LNMnFontSize2 = 11;
                        LNMnFontSize3 = 13;
                        break;
                    }
                case 11:
                    {
                        LNMnFontSize = 11;
                        LNMnFontSize2 = 11;
                        LNMnFontSize3 = 13;
                        break;
                    }

                default:
                    {
                        LNMnFontSize = 16;
                        LNMnFontSize3 = 18;
                        LNMnFontSize2 = 12;
                        break;
                    }
            }

            // Captions and fonts are applied only after both res_man and LNObjHFont are set above.
            // Calling these two methods earlier would dereference null fields.
            MyDisplayLanguage_ControlLabelsNm();
            LNMyResearchUserControlFontSize();

        }

        /// <summary>
        /// Builds a new array on each read, ordered 01 to 20. BuildSearchCriteria reads it in pairs
        /// (01,02), (03,04) and so on. The even count of 20 keeps its index i + 1 in range.
        /// </summary>
        private TextBox[] SearchValueTextBoxes
        {
            get
            {
                return new TextBox[]
                {
                    SearchValue01TextBox, SearchValue02TextBox, SearchValue03TextBox, SearchValue04TextBox, SearchValue05TextBox,
                    SearchValue06TextBox, SearchValue07TextBox, SearchValue08TextBox, SearchValue09TextBox, SearchValue10TextBox,
                    SearchValue11TextBox, SearchValue12TextBox, SearchValue13TextBox, SearchValue14TextBox, SearchValue15TextBox,
                    SearchValue16TextBox, SearchValue17TextBox, SearchValue18TextBox, SearchValue19TextBox, SearchValue20TextBox
                };
            }
        }

        void LNMyResearchUserControlFontSize()
        {

            // Ribbon tab
            MainTab.FontFamily = LNObjHFont.TextFamily08;
            // The tab uses TextFamily08 with the group size.
            MainTab.FontSize = LNMnFontSize;

            // Ribbon groups
            foreach (Control groupControl in new Control[] { TransitGroup, RefreshButton, RefreshGroup, AreaGroup, HeadersGroup, ActionGroup })
            {
                // Groups, and RefreshButton, share TextFamily15 at LNMnFontSize, for example 11
                // under index 0.
                groupControl.FontFamily = LNObjHFont.TextFamily15;
                groupControl.FontSize = LNMnFontSize;
            }

            // Input controls
            foreach (Control inputControl in new Control[]
            {
                FirstComboBox, PageComboBox, PageTextBox, PageSelectComboBox, PageNumberTextBox, StateComboBox,
                PlanetOneComboBox, PlanetThreeComboBox, PlanetFiveComboBox, PlanetSevenComboBox,
                PlanetOneLabel, PlanetTwoLabel, PlanetThreeLabel, PlanetFourLabel,
                PlanetFiveLabel, PlanetSixLabel, PlanetSevenLabel, PlanetEightLabel,
                OptionsGroup, BirthYearComboBox, BirthDayComboBox, BirthOptionLabel, BirthOptionCheckBox,
                ExtraGroup, DisplayComboBox
            })
            {
                // Inputs and their labels use TextFamily25 at LNMnFontSize2, which is 11 for index
                // 0 or 11 and 12 otherwise.
                inputControl.FontFamily = LNObjHFont.TextFamily25;
                inputControl.FontSize = LNMnFontSize2;
            }

        }

        /// <summary>
        /// Reads colors from GlobalState.FontScheme rather than LNObjHFont, so it does not depend
        /// on ReloadLocalization having run. Each control receives its own new brush.
        /// </summary>
        public void ApplyColors()
        {

            // The ribbon background uses ThemeColor19, the same color the editable fields below
            // use as their background.
            MainRibbon.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            foreach (Control labelControl in new Control[]
            {
                MainTab, RefreshGroup, TransitGroup, ModalLabel, GlobalHomeLabel, AreaGroup, NameLabel, PageTypeLabel,
                AreaTitleLabel, ExtraOneLabel, ExtraTwoLabel, DayLabel, ItemLabel,
                PlanetOneLabel, PlanetTwoLabel, PlanetThreeLabel, PlanetFourLabel, PlanetFiveLabel, PlanetSixLabel,
                PlanetSevenLabel, PlanetEightLabel, PlanetNineLabel, PlanetTenLabel, PlanetElevenLabel, PlanetTwelveLabel,
                HouseOneLabel, HouseTwoLabel, HouseThreeLabel, HouseFourLabel, HouseFiveLabel, HouseSixLabel,
                HouseSevenLabel, HouseEightLabel, HouseNineLabel, HouseTenLabel, HouseElevenLabel, HouseTwelveLabel,
                ActionGroup, ResultOneButton, OptionsGroup,
                FirstFlagCheckBox, SecondFlagCheckBox, ThirdFlagCheckBox, SearchValuesLabel, SearchNoteLabel
            })
            {
                // Captions, group headers, labels and check boxes only get their text color
                // changed. Their background stays as declared in the XAML.
                labelControl.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            }

            foreach (Control inputControl in new Control[]
            {
                RefreshButton, PageComboBox, PageTextBox, PageSelectComboBox, PageNumberTextBox, StateComboBox,
                ExtraComboBox, DayComboBox,
                PlanetOneComboBox, PlanetThreeComboBox, PlanetFiveComboBox, PlanetSevenComboBox, PlanetNineComboBox, PlanetElevenComboBox,
                HouseOneComboBox, HouseThreeComboBox, HouseFiveComboBox, HouseSevenComboBox, HouseNineComboBox, HouseElevenComboBox,
                RedrawButton
            })
            {
                // Combo boxes and buttons in the ribbon get ThemeColor20 text.
                inputControl.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            }

            foreach (Control captionControl in new Control[]
            {
                BirthDateLabel, BirthMonthLabel, BirthDayLabel, BirthOptionLabel, SubGroupLabel,
                BirthOptionCheckBox, BirthFlagCheckBox,
                ModeZeroRadio, ModeOneRadio, ModeTwoRadio,
                SearchOffRadio, SearchOnRadio, SearchExtraRadio,
                OptionOneRadio, OptionTwoRadio, OptionThreeRadio, OptionFourRadio,
                ExtraLabelA, ExtraLabelB, ExtraGroup, RangeStartLabel, RangeEndLabel
            })
            {
                // Birth, mode, search and option captions get both a text color (ThemeColor05) and
                // a background (ThemeColor04).
                captionControl.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                captionControl.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            }

            foreach (Control fieldControl in new Control[]
            {
                FirstComboBox, BirthYearComboBox, BirthMonthComboBox, BirthDayComboBox, SubGroupComboBox,
                SearchExtraTextBox, DisplayComboBox, RangeStartTextBox, RangeEndTextBox
            })
            {
                // Editable fields get ThemeColor20 text on a ThemeColor19 background.
                fieldControl.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                fieldControl.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            }

            foreach (TextBlock extraTextBlock in new TextBlock[] { ExtraTextBlockA, ExtraTextBlockB })
            {
                // The two extra text blocks are not Controls, so they are handled in their own
                // typed loop.
                extraTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                extraTextBlock.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            }

            foreach (Control buttonControl in new Control[] { ExtraButton, RangeApplyButton, SearchApplyButton, SearchClearButton })
            {
                // Action buttons get their own ThemeColor15 and ThemeColor14 pair.
                buttonControl.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                buttonControl.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            }

            foreach (TextBox valueTextBox in SearchValueTextBoxes)
            {
                // All twenty search value boxes get only a text color.
                valueTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            }

        }


        /// <summary>
        /// Each resource string is split into an indexed array by
        /// GlobalState.ExpandTemplateSegments. Each caption then takes a fixed index from one of
        /// these arrays, so reordering segments in a resource string changes which caption appears.
        /// </summary>
        void MyDisplayLanguage_ControlLabelsNm()
        {

            string[] myarr;

            string[] myStrMaster = GlobalState.ExpandTemplateSegments(res_man.GetString("DBPackageTypeNm"), ref res_man);

            myarr = GlobalState.ExpandTemplateSegments(res_man.GetString("ModalMasterStr"), ref res_man);

            string[] myStrResControls = GlobalState.ExpandTemplateSegments(res_man.GetString("ResControlsNm"), ref res_man);

            string[] strGlobalHome = GlobalState.ExpandTemplateSegments(res_man.GetString("GlobalHomeStr"), ref res_man);

            GlobalState.ExpandTemplateSegments(res_man.GetString("AstroSexNm"), ref res_man);

            string[] myStrDBMasters = GlobalState.ExpandTemplateSegments(res_man.GetString("DBMastersNm"), ref res_man);

            GlobalState.ExpandTemplateSegments(res_man.GetString("MuhuratSet"), ref res_man);


            // Both the refresh group and its button read GlobalHomeStr again, taking segments 9
            // and 12.
            RefreshGroup.Header = GlobalState.ExpandTemplateSegments(res_man.GetString("GlobalHomeStr"), ref res_man)[9];
            RefreshButton.Label = GlobalState.ExpandTemplateSegments(res_man.GetString("GlobalHomeStr"), ref res_man)[12];
            
            MainTab.Header = myStrMaster[13];
            TransitGroup.Header = strGlobalHome[1];
            ModalLabel.Content = myarr[1];
            GlobalHomeLabel.Content = strGlobalHome[1];

            AreaGroup.Header = myStrResControls[1];

            // Keeps only the first word of segment 2. For example, a segment "Name of Person"
            // gives "Name".
            NameLabel.Content = myStrDBMasters[2].Split(new char[] { ' ' })[0];
            AreaTitleLabel.Content = myStrResControls[1];

            // Twelve labels share segment 2 of ResControlsNm with a numeric suffix 1 to 12. The
            // planet labels take 1 to 6 and the house labels take 7 to 12, so HouseOneLabel shows
            // the prefix followed by " 7".
            PlanetOneLabel.Content = myStrResControls[2] + " 1";
            PlanetThreeLabel.Content = myStrResControls[2] + " 2";
            PlanetFiveLabel.Content = myStrResControls[2] + " 3";
            PlanetSevenLabel.Content = myStrResControls[2] + " 4";
            PlanetNineLabel.Content = myStrResControls[2] + " 5";
            PlanetElevenLabel.Content = myStrResControls[2] + " 6";
            HouseOneLabel.Content = myStrResControls[2] + " 7";
            HouseThreeLabel.Content = myStrResControls[2] + " 8";
            HouseFiveLabel.Content = myStrResControls[2] + " 9";
            HouseSevenLabel.Content = myStrResControls[2] + " 10";
            HouseNineLabel.Content = myStrResControls[2] + " 11";
            HouseElevenLabel.Content = myStrResControls[2] + " 12";

             // The header group caption comes from segment 14 of GlobalHeaders.
             HeadersGroup.Header = GlobalState.ExpandTemplateSegments(res_man.GetString("GlobalHeaders"), ref res_man)[14];
             ActionGroup.Header = myStrResControls[3];


        }

        private void TabsImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each handler finds the nearest Fixedpagelayout above this control through
            // ArrayHelpers.FindAncestor and calls one of its methods.
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.EnsureTabsExist();
        }

        private void ColumnsImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.RefreshColumnSelection();
        }

        private void PageComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.RefreshSelectedText();
        }

        private void PageApplyButton_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.NavigateDirectory();
        }

        private void PageSelectComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.HandleFileSelection();
        }

        private void FirstComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.OnResearchTypeChanged();
        }

        private void ItemAddButton_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.ApplyEventFilter();
        }

        private void ReportButton_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.ShowSaveDialog();
        }

        private void DisplayComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            // Stores the selected index as a byte before refreshing, so the chart views read the
            // new mode. An index of -1 would be cast to 255.
            GlobalState.SqlCache.DisplayMode = (byte)DisplayComboBox.SelectedIndex;
            myCFixedPageLayout.RefreshChartViews();
        }

        private void BirthDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // When no Fixedpagelayout ancestor is found, the handler returns without doing
            // anything.
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.SyncSelectedDate();
        }

        private void ResultOneButton_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.RecalculateMatching();
        }

        private void ResultTwoButton_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.ComputePlanetDegrees();
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.SwitchToLandscape();
        }

        private void RedrawButton_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.RedrawGraphs();
        }

        private void ModeZeroRadio_Checked(object sender, RoutedEventArgs e)
        {
            // A radio button raises Checked when it becomes checked, so the mode is set to 0 here,
            // then 1 and 2 in the next two handlers. A full recalculation follows only when a
            // layout is found.
            if (ModeZeroRadio.IsChecked.Value)
                GlobalState.ResearchGraphScaleMode = 0;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.RecalculateAll();
        }

        private void ModeOneRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (ModeOneRadio.IsChecked.Value)
                GlobalState.ResearchGraphScaleMode = 1;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.RecalculateAll();
        }

        private void ModeTwoRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (ModeTwoRadio.IsChecked.Value)
                GlobalState.ResearchGraphScaleMode = 2;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.RecalculateAll();
        }

        public void ShowTransitPanels(object sender, RoutedEventArgs e)
        {
            // Uses a routed-event signature so it can be wired as an event handler. It only makes
            // five groups visible and never hides them.
            TransitGroup.Visibility = Visibility.Visible;
            AreaGroup.Visibility = Visibility.Visible;
            ExtraGroup.Visibility = Visibility.Visible;
            ActionGroup.Visibility = Visibility.Visible;
            RefreshGroup.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Sets which item panels show for a panel type. Type 1 shows ExtraGroup and type 3 shows
        /// ExtraPanel, leaving ExtraGroup as it was. Any other type hides ExtraGroup. For example,
        /// type 2 hides both panels and colors the day box ThemeColor05 when its first item is
        /// selected.
        /// </summary>
        public void UpdateItemPanel(int panelType)
        {
            // Resets the panel and the day box color first, so a previous highlight or open panel
            // does not carry over.
            ExtraPanel.Visibility = Visibility.Collapsed;
            DayComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            if (panelType == 1)
            {
                ExtraGroup.Visibility = Visibility.Visible;
            }
            else if (panelType == 3)
            {
                ExtraPanel.Visibility = Visibility.Visible;
            }
            else
            {
                ExtraGroup.Visibility = Visibility.Collapsed;
            }

            if (panelType == 1 || panelType == 2)
            {
                if (DayComboBox.SelectedIndex == 0)
                    DayComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            }
        }

        private void DayComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Does nothing while GlobalState.IsConnected is true. The same guard appears in the
            // other selection handlers below that check it.
            if (GlobalState.IsConnected)
                return;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.HandleViewChanged();
        }

        private void PlanetComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            // Several combo boxes share this handler. The sender's Tag, converted to an int, tells
            // the layout which one changed.
            myCFixedPageLayout.ApplySelection(Convert.ToInt32(((FrameworkElement)sender).Tag));
        }

        private void ColorLinkLabel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Color links likewise identify themselves to EditColor through their Tag.
            myCFixedPageLayout.EditColor(Convert.ToInt32(((FrameworkElement)sender).Tag));
        }

        private void ExtraComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (GlobalState.IsConnected)
                return;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Passes the extra combo's selected index straight to the layout.
            myCFixedPageLayout.RefreshChartState(ExtraComboBox.SelectedIndex);
        }

        private void ExtraButton_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.ToggleGenderLabels();
        }

        private void StateComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (GlobalState.IsConnected)
                return;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.ApplySelectedItem();
        }

        private void BirthYearComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (GlobalState.IsConnected)
                return;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.UpdateSelection();
        }

        private void BirthMonthComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (GlobalState.IsConnected)
                return;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.LoadSubSetList(BirthMonthComboBox.SelectedIndex);
        }

        private void BirthDayComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (GlobalState.IsConnected)
                return;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.OnSelectionChanged();
        }

        private void BirthOptionCheckBox_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.ApplyOptionState();
        }

        private void BirthFlagCheckBox_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            myCFixedPageLayout.ReadCheckboxOption();
        }

        private void SubGroupComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (GlobalState.IsConnected)
                return;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            // Stores the selected index as a byte in SexOption, then shows the text that
            // ProcessSubGroups returns for that index.
            GlobalState.SqlCache.SexOption = (byte)SubGroupComboBox.SelectedIndex;
            SubGroupLabel.Content = myCFixedPageLayout.ProcessSubGroups(SubGroupComboBox.SelectedIndex);
        }

        private void OptionRadio_Checked(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            // Clears SignsCalculated before the call, so RecalculatePlanetSigns starts from an
            // uncalculated state.
            GlobalState.SqlCache.SignsCalculated = false;
            myCFixedPageLayout.RecalculatePlanetSigns();
        }

        private void TransitTableButton_Click(object sender, RoutedEventArgs e)
        {
            CreateTransitTable();
        }

        /// <summary>
        /// Builds the transit table. It takes the active set's date of birth as the start, then
        /// writes one row per month for 3600 months after the user confirms.
        /// </summary>
        public void CreateTransitTable()
        {
            new ChartDataBuilder();
            Astronomy Ast = new Astronomy();
            // When no active set exists, it selects set 1, copies the input values of
            // GlobalState.CurrentSet into a new ActiveSet, and sets a fixed default birth date and
            // noon time.
            if (GlobalFunction.ActiveSet == null)
            {
                GlobalState.SelectSet(1);
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = new SetClass();
                GlobalFunction.ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);

                GlobalFunction.ActiveSet.DOB.StrToDtType("15/01/1900");
                GlobalFunction.ActiveSet.TOB.StrToTmType("12:00:00");
            }
            // Astronomy data is prepared before any degree is calculated in the loop.
            Ast.SetAstroData();
            SetClass sSetCls = null;
            if (GlobalFunction.ActiveSet != null)
            {
                sSetCls = new SetClass();
                sSetCls.CopyInputVars(ref GlobalFunction.ActiveSet);
                sSetCls.CopyCalculations(ref GlobalFunction.ActiveSet);
                sSetCls.CopyAstroOptions(ref GlobalFunction.ActiveSet);
                sSetCls.CopyHoraryData(ref GlobalFunction.ActiveSet);

            }

            string sDate = "";
            double JD = 0;
            DtType dateD = new DtType();
            TmType T;
            string sqlString = "";
            int serialNo = 1;

            // The start date keeps only the year, month and day of the active set's DOB.
            DateTime MyDate = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);

            // Nothing is deleted or written unless the user answers Yes.
            if (MessageBox.Show("Do you want to create Transit Table?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
            {
                // Removes every existing row first, so the new serial numbers starting at 1 do not
                // clash with old rows.
                sqlString = "Delete from ResearchTransitTable";
                DBModule.GetExecuteNonQuery(sqlString, "LeoMaster", true);

                // 3600 months spans 300 years. Row i is the start date plus i months, so i = 12 is
                // one year later. AddMonths clamps the day, so a start on the 31st gives 28 or 29
                // in February.
                for (int i = 0; i < 3600; i++)
                {
                    dateD = new DtType();
                    double[] tArr;
                    string pln;
                    string hel;

                    sDate = MyDate.AddMonths(i).ToString("dd/MM/yyyy");
                    dateD.StrToDtType(sDate);
                    T = new TmType();
                    T.StrToTmType("12:00:00");
                    // Every date is taken at 12:00:00 before Ast.Days turns it into the numeric
                    // day value used by the calculations.
                    JD = Ast.Days(dateD, T);

                    // The same day value is calculated twice, with arguments 3 and 2. The first
                    // result goes to PlanetDegree and the second to HelioDegree, each as a
                    // comma-joined list.
                    tArr = Ast.CalcPlnDegreeSayan(JD, 3);
                    pln = String.Join(",", tArr);

                    tArr = Ast.CalcPlnDegreeSayan(JD, 2);
                    hel = String.Join(",", tArr);


                    // Each row stores the serial, the date as dd/MM/yyyy, and the two degree
                    // lists.
                    sqlString = "Insert Into ResearchTransitTable(SNo,TrDate,PlanetDegree,HelioDegree) values(" + serialNo + ",'" + sDate + "','" + pln + "','" + hel + "')";
                    DBModule.GetExecuteNonQuery(sqlString, "LeoMaster", true);
                    serialNo++;
                }

                MessageBox.Show("Done..");
            }

        }

        private void RangeStartTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int rangeStart;
            // Stores the start only when the text parses as an int. Typing "12a" leaves the
            // previous RangeStart in place.
            if (RangeStartTextBox.Text.Length > 0 && int.TryParse(RangeStartTextBox.Text, out rangeStart))
                GlobalState.SqlCache.RangeStart = rangeStart;
        }

        private void RangeEndTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int rangeEnd;
            // Same rule for the end value.
            if (RangeEndTextBox.Text.Length > 0 && int.TryParse(RangeEndTextBox.Text, out rangeEnd))
                GlobalState.SqlCache.RangeEnd = rangeEnd;
        }

        private void RangeApplyButton_Click(object sender, RoutedEventArgs e)
        {
            int rangeValue;
            // Parses both boxes again, so the stored range matches the text when the button is
            // pressed.
            if (int.TryParse(RangeStartTextBox.Text, out rangeValue))
                GlobalState.SqlCache.RangeStart = rangeValue;
            if (int.TryParse(RangeEndTextBox.Text, out rangeValue))
                GlobalState.SqlCache.RangeEnd = rangeValue;
            // Replays the day handler and then the first result handler with null arguments.
            // Neither reads its sender or event arguments, so they run as if the user had
            // triggered them.
            DayComboBox_SelectionChanged(null, null);
            ResultOneButton_Click(null, null);
        }

        private void SearchOffRadio_Checked(object sender, RoutedEventArgs e)
        {
            // Search mode is stored before the layout lookup, so it is kept even when no layout is
            // found.
            GlobalState.SqlCache.SearchMode = 0;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.RecalculateMatching();
        }

        private void SearchOnRadio_Checked(object sender, RoutedEventArgs e)
        {
            GlobalState.SqlCache.SearchMode = 1;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            // Mode 1 calls RecalculateYoga, while modes 0 and 2 call RecalculateMatching.
            myCFixedPageLayout.RecalculateYoga();
        }

        private void SearchExtraRadio_Checked(object sender, RoutedEventArgs e)
        {
            GlobalState.SqlCache.SearchMode = 2;
            int extraValue;
            // Mode 2 also stores the extra value, but only when the box holds a parsable int.
            // Otherwise the previous value stays.
            if (SearchExtraTextBox.Text != "" && int.TryParse(SearchExtraTextBox.Text, out extraValue))
                GlobalState.SqlCache.SearchExtraValue = extraValue;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.RecalculateMatching();
        }

        /// <summary>
        /// Writes a '#'-separated string: the first flag, then ten value pairs "a,b", then the
        /// second and third flags as 1 or 0. For example, with the first flag checked, boxes 01 =
        /// "5" and 02 = "10", the rest empty, the second flag off and the third on, the result is
        /// "1#5,10#,#,#,#,#,#,#,#,#,#0#1".
        /// </summary>
        private void BuildSearchCriteria()
        {
            string criteria = "0#";
            if (FirstFlagCheckBox.IsChecked.Value)
                criteria = "1#";

            TextBox[] values = SearchValueTextBoxes;
            // Steps by two so that each iteration writes one pair, boxes i and i + 1.
            for (int i = 0; i < values.Length; i += 2)
            {
                if (i > 0)
                    criteria += "#";
                criteria += values[i].Text + "," + values[i + 1].Text;
            }

            if (SecondFlagCheckBox.IsChecked.Value)
                criteria += "#1";
            else
                criteria += "#0";

            if (ThirdFlagCheckBox.IsChecked.Value)
                criteria += "#1";
            else
                criteria += "#0";

            GlobalState.SqlCache.SearchCriteria = criteria;
        }

        private void SearchFlag_Changed(object sender, RoutedEventArgs e)
        {
            // Skips rebuilding while locked, so programmatic flag changes do not trigger
            // recalculation.
            if (IsLocked)
                return;
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            BuildSearchCriteria();
            myCFixedPageLayout.RecalculateMatching();
        }

        private void SearchApplyButton_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            BuildSearchCriteria();
            myCFixedPageLayout.RecalculateMatching();
        }

        /// <summary>
        /// Empties all twenty value boxes without rebuilding the criteria or recalculating.
        /// SqlCache.SearchCriteria keeps its old string until the criteria are applied again. If no
        /// layout is found, nothing is cleared.
        /// </summary>
        private void LNCalcBtnClearAllFields_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;

            SearchValue01TextBox.Text = "";
            SearchValue02TextBox.Text = "";
            SearchValue03TextBox.Text = "";
            SearchValue04TextBox.Text = "";
            SearchValue05TextBox.Text = "";
            SearchValue06TextBox.Text = "";
            SearchValue07TextBox.Text = "";
            SearchValue08TextBox.Text = "";
            SearchValue09TextBox.Text = "";
            SearchValue10TextBox.Text = "";

            SearchValue11TextBox.Text = "";
            SearchValue12TextBox.Text = "";
            SearchValue13TextBox.Text = "";
            SearchValue14TextBox.Text = "";
            SearchValue15TextBox.Text = "";
            SearchValue16TextBox.Text = "";
            SearchValue17TextBox.Text = "";
            SearchValue18TextBox.Text = "";
            SearchValue19TextBox.Text = "";
            SearchValue20TextBox.Text = "";

        }

        private void SearchFlagZeroRadio_Checked(object sender, RoutedEventArgs e)
        {
            // Sets the match flag to 0 (the next handler uses 1) and refreshes the sign flags
            // before recalculating.
            GlobalFunction.ResearchMatchVarsFlag = 0;
            UpdateSignFlags();
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.RecalculateMatching();
        }

        private void SearchFlagOneRadio_Checked(object sender, RoutedEventArgs e)
        {
            GlobalFunction.ResearchMatchVarsFlag = 1;
            UpdateSignFlags();
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.RecalculateMatching();
        }

        private void SignApplyButton_Click(object sender, RoutedEventArgs e)
        {
            UpdateSignFlags();
            Fixedpagelayout myCFixedPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (myCFixedPageLayout == null)
                return;
            myCFixedPageLayout.RecalculateMatching();
        }

        /// <summary>
        /// Fills two sign settings from the check boxes, read in the order One, Two, Three, Four,
        /// Five, Seven with values 0, 1, 2, 3, 5, 7. The single flag ends as the value of the last
        /// checked box, and the multiple flag lists all checked values. For example, Two and Five
        /// checked give 5 and "1,5".
        /// </summary>
        private void UpdateSignFlags()
        {
            int checkedCount = 0;

            // Reset first so values from an earlier call are not appended to.
            GlobalFunction.ResearchMatch_MultipleSignCalculationFlag = "";

            if (SignOneCheckBox.IsChecked.Value == true)
            {
                GlobalFunction.ResearchMatch_SignCalculationFlag = 0;
                // Assigns instead of appending, which is equivalent here because the string was
                // just emptied.
                GlobalFunction.ResearchMatch_MultipleSignCalculationFlag = "0,";
                checkedCount++;
            }

            if (SignTwoCheckBox.IsChecked.Value == true)
            {
                GlobalFunction.ResearchMatch_SignCalculationFlag = 1;
                GlobalFunction.ResearchMatch_MultipleSignCalculationFlag += "1,";
                checkedCount++;
            }
            if (SignThreeCheckBox.IsChecked.Value == true)
            {
                GlobalFunction.ResearchMatch_SignCalculationFlag = 2;
                GlobalFunction.ResearchMatch_MultipleSignCalculationFlag += "2,";
                checkedCount++;
            }

            if (SignFourCheckBox.IsChecked.Value == true)
            {
                GlobalFunction.ResearchMatch_SignCalculationFlag = 3;
                GlobalFunction.ResearchMatch_MultipleSignCalculationFlag += "3,";
                checkedCount++;
            }

            if (SignFiveCheckBox.IsChecked.Value == true)
            {
                GlobalFunction.ResearchMatch_SignCalculationFlag = 5;
                GlobalFunction.ResearchMatch_MultipleSignCalculationFlag += "5,";
                checkedCount++;
            }

            if (SignSevenCheckBox.IsChecked.Value == true)
            {
                GlobalFunction.ResearchMatch_SignCalculationFlag = 7;
                GlobalFunction.ResearchMatch_MultipleSignCalculationFlag += "7,";
                checkedCount++;
            }

            // When nothing is checked, it falls back to value 2 and checks SignThreeCheckBox, so
            // both flags always hold at least one value.
            if (checkedCount == 0)
            {
                GlobalFunction.ResearchMatch_SignCalculationFlag = 2;
                GlobalFunction.ResearchMatch_MultipleSignCalculationFlag += "2,";
                SignThreeCheckBox.IsChecked = true;
            }


            // Drops the trailing comma. The fallback above means the string is never empty here,
            // so Substring never gets a negative length.
            GlobalFunction.ResearchMatch_MultipleSignCalculationFlag = GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Substring(0, GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Length-1);

        }
    }
}

namespace Horoscope
{
    /// <summary>
    /// The names under which Fixedpagelayout's pieces and Multi_Window read the named elements of
    /// ResearchUserControl.xaml by names other than its own.
    /// Each name here stands for the one element that ResearchUserControl.xaml declares.
    /// </summary>
    public sealed partial class ResearchUserControl
    {
        /// <summary>
        /// Each alias returns the live XAML element itself. Several aliases share one element:
        /// TemplateCombo and TemplateComboBox both return PageComboBox, and GenderComboBox and
        /// DateTypeComboBox both return SubGroupComboBox.
        /// </summary>
        internal ComboBox ResearchTypeCombo { get { return FirstComboBox; } }
        internal ComboBox TemplateCombo { get { return PageComboBox; } }
        internal ComboBox TemplateComboBox { get { return PageComboBox; } }
        internal TextBox TemplateNameText { get { return PageTextBox; } }
        internal TextBox TemplateNameTextBox { get { return PageTextBox; } }
        internal ComboBox SubSetComboBox { get { return BirthDayComboBox; } }
        internal CheckBox FilterCheckBox { get { return BirthOptionCheckBox; } }
        internal ComboBox GenderComboBox { get { return SubGroupComboBox; } }
        internal ComboBox DateTypeComboBox { get { return SubGroupComboBox; } }
        internal Label TotalLabel { get { return ExtraOneLabel; } }
        internal Label ResultLabel { get { return ExtraOneLabel; } }
        internal Label PlanetOneLinkLabel { get { return AreaLinkLabel; } }
    }
}

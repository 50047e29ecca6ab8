/*
 * Handles the option toggles, set-number properties and the two-level dasha menus of the FrmShow
 * control, and shows the chosen reading in ContentGrid. Property setters and click handlers store
 * values in fields and in LocalActiveSet, then call GetPackageOnSelection, ShowResult or
 * CallOnTimeTool to redraw. Around every dashaData call, DallaRa.GlobalFunction.ActiveSet is set
 * to LocalActiveSet and cleared afterwards. A first-level pick stores optSubSub, G_PartyStr and
 * dashaSelected, and the second level reads them back. So a second-level reading depends on a
 * first-level pick having run before it, and each view reuses one lazily created predictionView.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DallaRa;
using Horoscope;
using WinForms = System.Windows.Forms;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for FrmShow.xaml
    /// </summary>
    public partial class FrmShow : UserControl
    {
        /// <summary>
        /// Picks the ListDeleteButton caption from OptionCaptions: entry 3 while OptAshtakVarga is
        /// on and entry 2 while it is off. OptionCaptions therefore needs at least four entries,
        /// since entries 0 and 1 serve the paddhati button.
        /// </summary>
        private void RefreshAshtakVargaButton()
        {
            if (LocalActiveSet.OptAshtakVarga)
            {
                ListDeleteButton.Content = OptionCaptions[3];
            }
            else
            {
                ListDeleteButton.Content = OptionCaptions[2];
            }
        }
        /// <summary>
        /// Uses the paddhati type itself as the caption index. After OnPaddhatiTypeClick the type
        /// is 0 or 1, which selects OptionCaptions[0] or OptionCaptions[1].
        /// </summary>
        private void RefreshPaddhatiButton()
        {
            ListAddButton.Content = OptionCaptions[LocalActiveSet.OptAstPaddhatiType];
        }
        /// <summary>
        /// Resets NextSet to -1 and settingType to 0, then rebuilds the current package view with
        /// those defaults.
        /// </summary>
        private void OnResetClick(object sender, RoutedEventArgs e)
        {
            NextSet = -1;
            settingType = 0;
            GetPackageOnSelection();
        }
        /// <summary>
        /// The set number is copied into pendingIndex and shown on Native1Button. SetMaleSetNo
        /// writes the same field and button, so whichever setter ran last decides what the button
        /// shows.
        /// </summary>
        public byte SetCurrentActiveSetNo
        {
            get
            {
                return lActiveSetNo;
            }
            set
            {
                lActiveSetNo = value;
                pendingIndex = lActiveSetNo;
                Native1Button.Content = pendingIndex.ToString();
            }
        }
        /// <summary>
        /// Besides storing the number, it mirrors it into pendingCount and the CloseButton caption,
        /// marks MatchSet as 2 and refreshes the current year. SetMaleSetNo does the same with
        /// MatchSet 1.
        /// </summary>
        public byte SetFemaleSetNo
        {
            get
            {
                return gFemaleSetNo;
            }
            set
            {
                gFemaleSetNo = value;
                pendingCount = gFemaleSetNo;
                CloseButton.Content = pendingCount.ToString();
                MatchSet = 2;
                RefreshCurrentYear();
            }
        }
        public byte SetMaleSetNo
        {
            get
            {
                return gMaleSetNo;
            }
            set
            {
                gMaleSetNo = value;
                pendingIndex = gMaleSetNo;
                Native1Button.Content = pendingIndex.ToString();
                MatchSet = 1;
                RefreshCurrentYear();
            }
        }
        /// <summary>
        /// Write-only; the stored gPackageType decides the branches in CallShow, RecalculateSet and
        /// CallOnTimeTool.
        /// </summary>
        public byte SetPackageType
        {
            set
            {
                gPackageType = value;
            }
        }
        public byte SetLanguageCode
        {
            set
            {
                LanguageCode = value;
            }
        }
        /// <summary>
        /// Only the value 1 triggers a language switch and a redraw; any other value is just
        /// stored, and nothing is redrawn.
        /// </summary>
        public byte SetLanguageChangeFlag
        {
            get
            {
                return LanguageChangeFlag;
            }
            set
            {
                LanguageChangeFlag = value;
                // ChangeLanguage runs before ShowResult so the result is drawn with the newly
                // chosen language.
                if ((LanguageChangeFlag == 1))
                {
                    ChangeLanguage();
                    ShowResult();
                }
            }
        }
        /// <summary>
        /// Entry point for callers after the active set number changes; it runs the full reload in
        /// CallOnTimeTool.
        /// </summary>
        public void CallAfterSetChange()
        {
            CallOnTimeTool();
        }
        /// <summary>
        /// Stores the three menu indexes used later. optMain becomes the prediction view's primary
        /// selector, and optSubSub picks the first-level dasha row (the second level uses optSubSub
        /// + 1).
        /// </summary>
        public void CallSetOptIndex(byte pOptMain, byte pOptSub, byte pOptSubSub)
        {
            optMain = pOptMain;
            optSub = pOptSub;
            optSubSub = pOptSubSub;
        }
        /// <summary>
        /// Redraws without reloading the set. It recalculates language and mode, resets the layout,
        /// fills package-specific controls, then shows the result unless package 3 is combined with
        /// optMain 8.
        /// </summary>
        public void CallShow()
        {
            DoCalculationFlag = false;
            RecalculateSet();
            ResetLayout();
            // For package 6 the KP side menu is populated only while it is empty, so repeated
            // calls do not add duplicate items.
            if ((gPackageType == 6))
            {
                if ((SideMenuItem.Items.Count == 0))
                {
                    PopulateKpMenu();
                }
            }
            if ((gPackageType == 8))
            {
                // dateChangeFlag is raised around the assignment so date-change handlers that
                // check it skip this programmatic change. The new DateTime carries today's year,
                // month and day with a midnight time.
                dateChangeFlag = true;
                EventDatePicker.SelectedDate = new DateTime(Convert.ToInt32(DateTime.Now.Year), Convert.ToInt32(DateTime.Now.Month), Convert.ToInt32(DateTime.Now.Day));
                dateChangeFlag = false;
            }
            // ShowResult is skipped only when both conditions hold. For example, package 3 with
            // optMain 8 skips it, while package 3 with optMain 7 still shows the result.
            if (((gPackageType != 3) 
                        || (optMain != 8)))
            {
                ShowResult();
            }
        }
        /// <summary>
        /// gPackageType is a byte, so the early return happens only for package 0, before any
        /// language or mix-mode work.
        /// </summary>
        private void RecalculateSet()
        {
            if ((gPackageType < 1))
            {
                return;
            }
            ChangeLanguage();
            ApplyMixMode();
            // For package 3, the start year is taken from the year of the active set's date of
            // birth whenever isTooltipShown is false.
            if (((gPackageType == 3) 
                        && (isTooltipShown == false)))
            {
                SetStartVarshYear = LocalActiveSet.DOB.Year;
                isTooltipShown = false;
            }
        }
        /// <summary>
        /// Reloads everything for set lActiveSetNo. It detaches the global active set, selects the
        /// set in GlobalState and adopts it as LocalActiveSet. It restores horary data and the
        /// horary question for package 4, computes astronomy data if needed, and then recalculates,
        /// resets the layout and shows the result.
        /// </summary>
        public void CallOnTimeTool()
        {
            DallaRa.GlobalFunction.ActiveSet = null;
            GlobalState.SelectSet(lActiveSetNo);
            SetDefaultOkCancelDontAskNotOk();
            // For package 4 this runs before LocalActiveSet is replaced. If the old set has horary
            // data and the newly selected set has none, the data is copied across so the horary
            // question survives the switch.
            if ((gPackageType == 4))
            {
                if (!((LocalActiveSet.HoraryHouse == null)))
                {
                    if ((GlobalState.CurrentSet.HoraryHouse == null))
                    {
                        GlobalState.CurrentSet.CopyHoraryData(ref LocalActiveSet);
                    }
                }
            }
            // From here on LocalActiveSet and GlobalState.CurrentSet are the same object, and the
            // global ActiveSet points at it for the astronomy step below.
            LocalActiveSet = GlobalState.CurrentSet;
            DallaRa.GlobalFunction.ActiveSet = LocalActiveSet;
            if ((gPackageType == 4))
            {
                if (!((LocalActiveSet.HoraryHouse == null)))
                {
                    if (!((GlobalState.CurrentSet.HoraryHouse == null)))
                    {
                        DallaRa.GlobalFunction.GetCategoryFromHMaster(ref this.HistoryList, LanguageCode);
                        // The stored question number is 1-based and optSubSub is 0-based, so
                        // question 3 becomes index 2. A question number of 0 would give -1, and
                        // Convert.ToByte throws OverflowException for that.
                        optSubSub = Convert.ToByte(LocalActiveSet.HoraryQuestionNo - 1);
                        // HoraryCategoryNo is also 1-based. Category 1 reads HistoryList[0], which
                        // GetCategoryFromHMaster has just filled for the current language.
                        HeaderMenuItem.Header = this.HistoryList[LocalActiveSet.HoraryCategoryNo - 1];
                        SelectedHeader = HeaderMenuItem.Header.ToString();
                        LoadQuestions();
                    }
                }
            }
            // Planet positions are computed only when the set's PlanetDegreeCalcFlag is false. The
            // Astronomy object is created on first need and reused, InitReq is cleared, and the
            // global active set is detached afterwards.
            if ((LocalActiveSet.PlanetDegreeCalcFlag == false))
            {
                if ((objAstro == null))
                {
                    objAstro = new Astronomy();
                }
                objAstro.SetAstroData();
                LocalActiveSet.InitReq = false;
                DallaRa.GlobalFunction.ActiveSet = null;
            }
            // DoCalculationFlag is cleared just before ShowResult, after the recalculation and
            // layout reset.
            RecalculateSet();
            ResetLayout();
            DoCalculationFlag = false;
            ShowResult();
        }
        /// <summary>
        /// Stores the paddhati type on both the control and the active set. It clears
        /// AshtakVargaCalcFlag on the set, as SetOptAshtakVarga and both toggle handlers also do;
        /// the planet, rasi and house order setters leave that flag alone.
        /// </summary>
        public byte SetOptAstPaddhatiType
        {
            set
            {
                OptAstPaddhatiType = value;
                LocalActiveSet.OptAstPaddhatiType = OptAstPaddhatiType;
                LocalActiveSet.AshtakVargaCalcFlag = false;
            }
        }
        /// <summary>
        /// The value is kept in the field isDashaVisible, which OnAshtakVargaClick also toggles,
        /// and copied to OptAshtakVarga on the active set.
        /// </summary>
        public bool SetOptAshtakVarga
        {
            set
            {
                isDashaVisible = value;
                LocalActiveSet.OptAshtakVarga = isDashaVisible;
                LocalActiveSet.AshtakVargaCalcFlag = false;
            }
        }
        /// <summary>
        /// The planet order value is kept in the field prasthaLevel and copied to OptAstPlanetOrd
        /// on the active set.
        /// </summary>
        public byte SetOptAstPlanetOrder
        {
            set
            {
                prasthaLevel = value;
                LocalActiveSet.OptAstPlanetOrd = prasthaLevel;
            }
        }
        public byte SetOptAstRasiOrder
        {
            set
            {
                OptAstRasiOrder = value;
                LocalActiveSet.OptAstRasiOrd = OptAstRasiOrder;
            }
        }
        public byte SetOptAstHouseAsPer
        {
            set
            {
                OptAstHouseAsPer = value;
                LocalActiveSet.OptAstHouse = OptAstHouseAsPer;
            }
        }
        /// <summary>
        /// Toggles the paddhati type between 0 and 1; any non-zero value, not just 1, becomes 0. It
        /// then pushes the type to the active set, updates the button caption and rebuilds the
        /// view.
        /// </summary>
        private void OnPaddhatiTypeClick(Object selected, RoutedEventArgs e)
        {
            if ((OptAstPaddhatiType == 0))
            {
                OptAstPaddhatiType = 1;
            }
            else
            {
                OptAstPaddhatiType = 0;
            }
            LocalActiveSet.OptAstPaddhatiType = OptAstPaddhatiType;
            LocalActiveSet.AshtakVargaCalcFlag = false;
            RefreshPaddhatiButton();
            GetPackageOnSelection();
        }
        /// <summary>
        /// Flips the ashtakvarga option in the field and on the active set, clears the set's calc
        /// flag, refreshes the caption (OptionCaptions 3 when on, 2 when off) and rebuilds the
        /// view.
        /// </summary>
        private void OnAshtakVargaClick(Object selected, RoutedEventArgs e)
        {
            isDashaVisible = !isDashaVisible;
            LocalActiveSet.OptAshtakVarga = isDashaVisible;
            LocalActiveSet.AshtakVargaCalcFlag = false;
            RefreshAshtakVargaButton();
            GetPackageOnSelection();
        }
        /// <summary>
        /// Shows the first-level reading for row optSubSub. It computes the nine-row list, builds a
        /// header from the row's name and dates, and saves the list and row in G_PartyStr and
        /// dashaSelected so a later second-level view can use them.
        /// </summary>
        private void BuildPlanetPrediction()
        {
            byte CurrentDashaGroup = optSubSub;
            string[] lDashaStrAry;
            lDashaStrAry = new string[10];
            short[] nRashiNo;
            nRashiNo = new short[9];
            string tmpStr;
            tmpStr = "";
            double[] QDateAry;
            QDateAry = null;
            int starIndex = 0;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = LocalActiveSet;
            // The call fills lDashaStrAry and nRashiNo. Row r reads its dates from lDashaStrAry[r
            // + 1] and its name index from nRashiNo[r], so row 2 uses lDashaStrAry[3] and
            // nRashiNo[2]; rows run 0 to 8.
            this.dashaData.CallDashaPredictionCalc(1, 0, ref QDateAry, ref starIndex, ref lDashaStrAry, ref nRashiNo);
            tmpStr = GlobalState.AppendText(lDashaStrAry[CurrentDashaGroup + 1], LanguageCode);
            // Every '/' in the date text is replaced by dateFormat, so with dateFormat "." the
            // separators of the text become dots, and the name from DashaDetails goes in front,
            // followed by two spaces.
            tmpStr = String.Concat(this.DashaDetails[nRashiNo[CurrentDashaGroup]], "  ", tmpStr.Replace("/", dateFormat));
            G_PartyStr = lDashaStrAry;
            dashaSelected = CurrentDashaGroup;
            // The grid is cleared before the single predictionView is added back, so it never
            // holds the view twice.
            ContentGrid.Children.Clear();
            if (predictionView == null)
            {
                predictionView = new LeoPrediction();
            }
            predictionView.SetPackageType(gPackageType);
            predictionView.SetLanguageCode(LanguageCode);
            predictionView.AyanamsaValue = TemplateWidth;
            predictionView.SetDisplayMode(LanguageChangeFlag);
            predictionView.SetRawValue(CouncilIndex);
            predictionView.primaryEnabled = false;
            predictionView.SetPrimarySelector(optMain);
            predictionView.secondaryEnabled = false;
            // The secondary selector is 2 for first-level readings; the second-level methods pass
            // 3.
            predictionView.SetSecondarySelector(2);
            predictionView.secondaryEnabled = false;
            predictionView.SetTertiarySelector((byte)(CurrentDashaGroup));
            predictionView.ShowDasaReading(tmpStr, nRashiNo, QDateAry, lDashaStrAry);
            ContentGrid.Children.Add(predictionView);
            DallaRa.GlobalFunction.ActiveSet = null;
        }
        /// <summary>
        /// Shows the second-level reading for row G_PartyNo under first-level row optSubSub. It
        /// reuses G_PartyStr and dashaSelected saved by a first-level view, so one of those must
        /// have run first for the header context to match.
        /// </summary>
        private void BuildDashaPrediction()
        {
            byte CurrentBhukthaGroup = G_PartyNo;
            string[] lDashaStrAry;
            lDashaStrAry = new string[10];
            short[] nRashiNo;
            nRashiNo = new short[9];
            string tmpStr;
            tmpStr = "";
            double[] QDateAry;
            QDateAry = null;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = LocalActiveSet;
            int starIndex = 0;
            // The third argument is 1-based, so first-level row 0 asks for parent 1. The list
            // returned has the same layout as the first level, with dates at index row + 1.
            this.dashaData.CallDashaCalc(2, 0, (byte)(optSubSub + 1), ref QDateAry, ref starIndex, ref lDashaStrAry, ref nRashiNo);
            tmpStr = GlobalState.AppendText(lDashaStrAry[CurrentBhukthaGroup + 1], LanguageCode);
            // The header is the parent's name, read from DashaDetails at the int value of
            // QDateAry[15], then a space, the child's name, two spaces and the dates with '/'
            // replaced by dateFormat.
            String[] tmpStrLst = {DashaDetails[(int)QDateAry[15]], " ", DashaDetails[nRashiNo[(int)CurrentBhukthaGroup]], "  ", tmpStr.Replace("/", dateFormat)};
            tmpStr = String.Concat(tmpStrLst);
            ContentGrid.Children.Clear();
            // When the dates for the row equal "00/00/0000", the grid is left empty and no reading
            // is shown.
            if (!(lDashaStrAry[CurrentBhukthaGroup + 1] == "00/00/0000"))
            {
                if (predictionView == null)
                {
                    predictionView = new LeoPrediction();
                }
                predictionView.SetPackageType(gPackageType);
                predictionView.AyanamsaValue = TemplateWidth;
                predictionView.SetLanguageCode(LanguageCode);
                predictionView.SetDisplayMode(LanguageChangeFlag);
                predictionView.SetRawValue(CouncilIndex);
                predictionView.primaryEnabled = false;
                predictionView.SetPrimarySelector(optMain);
                predictionView.secondaryEnabled = false;
                predictionView.SetSecondarySelector(3);
                predictionView.secondaryEnabled = false;
                predictionView.SetTertiarySelector(CurrentBhukthaGroup);
                predictionView.ShowMahaDasaReading(tmpStr, G_PartyStr, dashaSelected, nRashiNo, QDateAry, lDashaStrAry);
                ContentGrid.Children.Add(predictionView);
            }
            DallaRa.GlobalFunction.ActiveSet = null;
        }
        /// <summary>
        /// Opens a menu item's submenu as soon as the pointer enters it, without a click.
        /// </summary>
        private void OnSubMenuMouseEnter(object sender, MouseEventArgs e)
        {
            ((System.Windows.Controls.MenuItem)(sender)).IsSubmenuOpen = true;
        }
        /// <summary>
        /// Fills pSubMenuDasha with nine first-level items. Each item gets a click reading and,
        /// through DasaReading2, nine second-level children. Errors are reported in a message box
        /// and the items added so far remain; the method returns true in every case.
        /// </summary>
        public Boolean DasaReading(ref MenuItem pSubMenuDasha)
        {
            string[] lAryDasadetails;
            short[] dasaRashi;
            double[] GetDasaArray;
            int lStarIndexNo;
            MenuItem lsubMenu;
            TextBlock Txt;
            Run run1;
            string tmpStr;
            byte row;
            try
            {
                lAryDasadetails = new string[10];
                dasaRashi = new short[9];
                tmpStr = "";
                GetDasaArray = null;
                lStarIndexNo = 0;
                // Languages 0 and 11 keep the full TextSize15 for the date run, and other
                // languages get it 3 points smaller; with TextSize15 at 16 the dates use 13.
                if ((LanguageCode == 0) 
                            || (LanguageCode == 11))
                {
                    menuFontSize = (int)fontSettings.TextSize15;
                }
                else
                {
                    menuFontSize = (int)(fontSettings.TextSize15 - 3);
                }
                // Existing items are cleared first, so calling this again rebuilds the menu
                // instead of appending another nine rows.
                pSubMenuDasha.Items.Clear();
                for (row = 0; (row < 9); row++)
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = LocalActiveSet;
                    // The first-level list is computed inside the loop with the global active set
                    // attached, and the set is detached right after each call.
                    this.dashaData.CallDashaPredictionCalc(1, 0, ref GetDasaArray, ref lStarIndexNo, ref lAryDasadetails, ref dasaRashi);
                    DallaRa.GlobalFunction.ActiveSet = null;
                    tmpStr = "";
                    tmpStr = DashaDetails[dasaRashi[row]];
                    tmpStr = tmpStr + ":" + lAryDasadetails[row + 1];
                    // The header holds two runs: the name in TextFamily15 at full size and ":"
                    // plus the dates in TextFamily25 at menuFontSize.
                    Txt = new TextBlock();
                    run1 = new Run();
                    run1.FontFamily = fontSettings.TextFamily15;
                    run1.Text = DashaDetails[dasaRashi[row]];
                    run1.FontSize = fontSettings.TextSize15;
                    run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    Txt.Inlines.Add(run1);
                    run1 = new Run();
                    run1.FontFamily = fontSettings.TextFamily25;
                    run1.Text = ":" + lAryDasadetails[row + 1];
                    run1.FontSize = menuFontSize;
                    run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    Txt.Inlines.Add(run1);
                    lsubMenu = new MenuItem();
                    lsubMenu.Header = Txt;
                    // The Tag is the byte row 0 to 8; the click handler reads it back to know
                    // which row was picked.
                    lsubMenu.Tag = row;
                    lsubMenu.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    // Does the same steps as OnDashaMenuClick. It stores the row in optSubSub,
                    // G_PartyNo, G_PartyStr and dashaSelected, sets AntarLevel to 1 and shows the
                    // first-level reading for that row.
                    lsubMenu.PreviewMouseLeftButtonDown += delegate (object e, MouseButtonEventArgs p)
                    {
                        byte selectedRow = System.Convert.ToByte(((System.Windows.Controls.MenuItem)(e)).Tag);
                        optSubSub = System.Convert.ToByte(((System.Windows.Controls.MenuItem)(e)).Tag);
                        G_PartyNo = selectedRow;
                        AntarLevel = 1;
                        string[] DashaStrAry;
                        DashaStrAry = new string[10];
                        short[] nRashiNo;
                        nRashiNo = new short[9];
                        string headerText;
                        headerText = "";
                        double[] QDateAry;
                        QDateAry = null;
                        int starIndex = 0;
                        DallaRa.GlobalFunction.ActiveSet = null;
                        DallaRa.GlobalFunction.ActiveSet = LocalActiveSet;
                        this.dashaData.CallDashaPredictionCalc(1, 0, ref QDateAry, ref starIndex, ref DashaStrAry, ref nRashiNo);
                        headerText = GlobalState.AppendText(DashaStrAry[selectedRow + 1], LanguageCode);
                        headerText = String.Concat(this.DashaDetails[nRashiNo[(int)selectedRow]], "  ", headerText.Replace("/", dateFormat));
                        G_PartyStr = DashaStrAry;
                        dashaSelected = selectedRow;
                        ContentGrid.Children.Clear();
                        if (predictionView == null)
                        {
                            predictionView = new LeoPrediction();
                        }
                        predictionView.SetPackageType(gPackageType);
                        predictionView.AyanamsaValue = TemplateWidth;
                        predictionView.SetLanguageCode(LanguageCode);
                        predictionView.SetDisplayMode(LanguageChangeFlag);
                        predictionView.SetRawValue(CouncilIndex);
                        predictionView.primaryEnabled = false;
                        predictionView.SetPrimarySelector(optMain);
                        predictionView.secondaryEnabled = false;
                        predictionView.SetSecondarySelector(2);
                        predictionView.secondaryEnabled = false;
                        predictionView.SetTertiarySelector((byte)(selectedRow));
                        predictionView.ShowDasaReading(headerText, nRashiNo, QDateAry, DashaStrAry);
                        ContentGrid.Children.Add(predictionView);
                        DallaRa.GlobalFunction.ActiveSet = null;
                    };
                    // Children are built with row + 1 because DasaReading2 expects a 1-based
                    // parent number, so row 0 builds the children of parent 1.
                    DasaReading2(2, ref lsubMenu, (byte)(row + 1));
                    pSubMenuDasha.Items.Add(lsubMenu);
                }
            }
            catch (System.Exception er)
            {
                System.Windows.MessageBox.Show(er.Message + " DasaReading()");
            }
            return true;
        }
        /// <summary>
        /// Click handler for a first-level item. It records the row as optSubSub and G_PartyNo, and
        /// it saves the computed list and row for second-level clicks that come later, before it
        /// shows the reading.
        /// </summary>
        private void OnDashaMenuClick(object selected, MouseButtonEventArgs e)
        {
            byte RowNo;
            RowNo = System.Convert.ToByte(((System.Windows.Controls.MenuItem)(selected)).Tag);
            optSubSub = System.Convert.ToByte(((System.Windows.Controls.MenuItem)(selected)).Tag);
            G_PartyNo = RowNo;
            AntarLevel = 1;
            string[] DashaStrAry;
            DashaStrAry = new string[10];
            short[] nRashiNo;
            nRashiNo = new short[9];
            string tmpStr;
            tmpStr = "";
            double[] QDateAry;
            QDateAry = null;
            int starIndex = 0;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = LocalActiveSet;
            this.dashaData.CallDashaPredictionCalc(1, 0, ref QDateAry, ref starIndex, ref DashaStrAry, ref nRashiNo);
            tmpStr = GlobalState.AppendText(DashaStrAry[RowNo + 1], LanguageCode);
            tmpStr = String.Concat(this.DashaDetails[nRashiNo[(int)RowNo]], "  ", tmpStr.Replace("/", dateFormat));
            G_PartyStr = DashaStrAry;
            dashaSelected = RowNo;
            ContentGrid.Children.Clear();
            if (predictionView == null)
            {
                predictionView = new LeoPrediction();
            }
            predictionView.SetPackageType(gPackageType);
            predictionView.AyanamsaValue = TemplateWidth;
            predictionView.SetLanguageCode(LanguageCode);
            predictionView.SetDisplayMode(LanguageChangeFlag);
            predictionView.SetRawValue(CouncilIndex);
            predictionView.primaryEnabled = false;
            predictionView.SetPrimarySelector(optMain);
            predictionView.secondaryEnabled = false;
            predictionView.SetSecondarySelector(2);
            predictionView.secondaryEnabled = false;
            predictionView.SetTertiarySelector((byte)(RowNo));
            predictionView.ShowDasaReading(tmpStr, nRashiNo, QDateAry, DashaStrAry);
            ContentGrid.Children.Add(predictionView);
            DallaRa.GlobalFunction.ActiveSet = null;
        }
        /// <summary>
        /// Adds nine second-level items to DSMenu for the 1-based parent RowNo. All nine come from
        /// one dashaData call and are labelled with the parent name, headerLabel and the child
        /// name, followed by the dates.
        /// </summary>
        public Boolean DasaReading2(short tLevel, ref MenuItem DSMenu, byte RowNo)
        {
            string[] lAryDasadetails;
            short[] dasaRashi;
            double[] GetDasaArray;
            int lStarIndexNo;
            MenuItem lsubMenu;
            TextBlock Txt;
            Run run1;
            string tmpStr;
            try
            {
                lAryDasadetails = new string[10];
                dasaRashi = new short[9];
                GetDasaArray = null;
                lStarIndexNo = 0;
                // Uses the same font rule as DasaReading: full size for languages 0 and 11, and 3
                // points smaller otherwise.
                if ((LanguageCode == 0) 
                            || (LanguageCode == 11))
                {
                    menuFontSize = (int)fontSettings.TextSize15;
                }
                else
                {
                    menuFontSize = (int)(fontSettings.TextSize15 - 3);
                }
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = LocalActiveSet;
                this.dashaData.CallDashaCalc(2, 0, RowNo, ref GetDasaArray, ref lStarIndexNo, ref lAryDasadetails, ref dasaRashi);
                DallaRa.GlobalFunction.ActiveSet = null;
                for (var row = 0; (row < 9); row++)
                {
                    tmpStr = "";
                    // The parent's name comes from DashaDetails at the int value of
                    // GetDasaArray[15], which this call filled; the same value heads all nine
                    // children.
                    tmpStr = tmpStr + DashaDetails[(int)GetDasaArray[15]];
                    tmpStr = tmpStr + headerLabel;
                    tmpStr = tmpStr + DashaDetails[dasaRashi[row]];
                    Txt = new TextBlock();
                    run1 = new Run();
                    run1.FontFamily = fontSettings.TextFamily15;
                    run1.Text = tmpStr;
                    run1.FontSize = fontSettings.TextSize15;
                    run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    Txt.Inlines.Add(run1);
                    run1 = new Run();
                    run1.FontFamily = fontSettings.TextFamily25;
                    run1.Text = ":" + lAryDasadetails[row + 1];
                    run1.FontSize = menuFontSize;
                    run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    Txt.Inlines.Add(run1);
                    lsubMenu = new MenuItem();
                    lsubMenu.Header = Txt;
                    // Here the row is an int, not a byte; Convert.ToByte in the handler accepts
                    // either.
                    lsubMenu.Tag = row;
                    lsubMenu.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    // The click recomputes with optSubSub + 1, so the parent used is the
                    // first-level row last picked, not RowNo. It sets G_PartyNo and AntarLevel 2
                    // and shows the reading only when the row's dates are not "00/00/0000".
                    lsubMenu.PreviewMouseLeftButtonDown += delegate (object e, MouseButtonEventArgs p)
                    {
                        byte selectedRow = System.Convert.ToByte(((System.Windows.Controls.MenuItem)(e)).Tag);
                        G_PartyNo = selectedRow;
                        AntarLevel = 2;
                        string[] DashaStrAry;
                        DashaStrAry = new string[10];
                        short[] nRashiNo;
                        nRashiNo = new short[9];
                        string headerText;
                        headerText = "";
                        double[] QDateAry;
                        QDateAry = null;
                        DallaRa.GlobalFunction.ActiveSet = null;
                        DallaRa.GlobalFunction.ActiveSet = LocalActiveSet;
                        int starIndex = 0;
                        // This handler reads optSubSub but does not set it, unlike the first-level
                        // handlers.
                        this.dashaData.CallDashaCalc(2, 0, (byte)(optSubSub + 1), ref QDateAry, ref starIndex, ref DashaStrAry, ref nRashiNo);
                        headerText = GlobalState.AppendText(DashaStrAry[selectedRow + 1], LanguageCode);
                        String[] tmpStrLst = {DashaDetails[(int)QDateAry[15]], " ", DashaDetails[nRashiNo[(int)selectedRow]], "  ", headerText.Replace("/", dateFormat)};
                        headerText = String.Concat(tmpStrLst);
                        ContentGrid.Children.Clear();
                        if (!(DashaStrAry[selectedRow + 1] == "00/00/0000"))
                        {
                            if (predictionView == null)
                            {
                                predictionView = new LeoPrediction();
                            }
                            predictionView.SetPackageType(gPackageType);
                            predictionView.AyanamsaValue = TemplateWidth;
                            predictionView.SetLanguageCode(LanguageCode);
                            predictionView.SetDisplayMode(LanguageChangeFlag);
                            predictionView.SetRawValue(CouncilIndex);
                            predictionView.primaryEnabled = false;
                            predictionView.SetPrimarySelector(optMain);
                            predictionView.secondaryEnabled = false;
                            predictionView.SetSecondarySelector(3);
                            predictionView.secondaryEnabled = false;
                            predictionView.SetTertiarySelector((byte)(selectedRow));
                            // G_PartyStr and dashaSelected come from the last first-level view and
                            // are passed along with the second-level data.
                            predictionView.ShowMahaDasaReading(headerText, G_PartyStr, dashaSelected, nRashiNo, QDateAry, DashaStrAry);
                            ContentGrid.Children.Add(predictionView);
                        }
                        DallaRa.GlobalFunction.ActiveSet = null;
                    };
                    DSMenu.Items.Add(lsubMenu);
                }
            }
            catch (System.Exception er)
            {
                System.Windows.MessageBox.Show(er.Message + " DasaReading()");
            }
            return true;
        }
        /// <summary>
        /// Click handler for a second-level item. It matches the delegate in DasaReading2 and
        /// relies on optSubSub and G_PartyStr being set by an earlier first-level pick.
        /// </summary>
        private void OnDashaSubMenuClick(object selected, MouseButtonEventArgs e)
        {
            byte RowNo;
            RowNo = System.Convert.ToByte(((System.Windows.Controls.MenuItem)(selected)).Tag);
            G_PartyNo = RowNo;
            AntarLevel = 2;
            string[] DashaStrAry;
            DashaStrAry = new string[10];
            short[] nRashiNo;
            nRashiNo = new short[9];
            string tmpStr;
            tmpStr = "";
            double[] QDateAry;
            QDateAry = null;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = LocalActiveSet;
            int starIndex = 0;
            this.dashaData.CallDashaCalc(2, 0, (byte)(optSubSub + 1), ref QDateAry, ref starIndex, ref DashaStrAry, ref nRashiNo);
            tmpStr = GlobalState.AppendText(DashaStrAry[RowNo + 1], LanguageCode);
            String[] tmpStrLst = {DashaDetails[(int)QDateAry[15]], " ", DashaDetails[nRashiNo[(int)RowNo]], "  ", tmpStr.Replace("/", dateFormat)};
            tmpStr = String.Concat(tmpStrLst);
            ContentGrid.Children.Clear();
            if (!(DashaStrAry[RowNo + 1] == "00/00/0000"))
            {
                if (predictionView == null)
                {
                    predictionView = new LeoPrediction();
                }
                predictionView.SetPackageType(gPackageType);
                predictionView.AyanamsaValue = TemplateWidth;
                predictionView.SetLanguageCode(LanguageCode);
                predictionView.SetDisplayMode(LanguageChangeFlag);
                predictionView.SetRawValue(CouncilIndex);
                predictionView.primaryEnabled = false;
                predictionView.SetPrimarySelector(optMain);
                predictionView.secondaryEnabled = false;
                predictionView.SetSecondarySelector(3);
                predictionView.secondaryEnabled = false;
                predictionView.SetTertiarySelector((byte)(RowNo));
                predictionView.ShowMahaDasaReading(tmpStr, G_PartyStr, dashaSelected, nRashiNo, QDateAry, DashaStrAry);
                ContentGrid.Children.Add(predictionView);
            }
            DallaRa.GlobalFunction.ActiveSet = null;
        }
        /// <summary>
        /// Copies the picked date into BirthDate after clamping it to the range from minDate to
        /// ResultEndDateTime, with both bounds taken without their time. dateChangeFlag stops the
        /// handler from acting on its own corrections.
        /// </summary>
        private void OnBirthDateChanged(Object sender, SelectionChangedEventArgs e)
        {
            // Set while a date is assigned in code, so the SelectionChanged raised by that
            // assignment returns here at once.
            if (dateChangeFlag)
            {
                return;
            }
            DateTime MinDate;
            MinDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
            DateTime MaxDate;
            MaxDate = new DateTime(ResultEndDateTime.Year, ResultEndDateTime.Month, ResultEndDateTime.Day);
            DateTime GotDate;
            // A cleared picker carries no value, and BirthDate is left unchanged.
            if (!ListDatePicker.SelectedDate.HasValue)
            {
                return;
            }
            // A date before the minimum is replaced by the minimum and copied to BirthDate. This
            // branch returns without calling GetPackageOnSelection, so the view is not rebuilt.
            if ((ListDatePicker.SelectedDate.Value.CompareTo(MinDate) < 0))
            {
                dateChangeFlag = true;
                ListDatePicker.SelectedDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
                GotDate = ListDatePicker.SelectedDate.Value;
                BirthDate.Day = GotDate.Day;
                BirthDate.Month = GotDate.Month;
                BirthDate.Year = GotDate.Year;
                dateChangeFlag = false;
                return;
            }
            // A date after ResultEndDateTime is replaced by that day and copied to BirthDate, also
            // without rebuilding the view.
            if ((ListDatePicker.SelectedDate.Value.CompareTo(MaxDate) > 0))
            {
                dateChangeFlag = true;
                ListDatePicker.SelectedDate = new DateTime(ResultEndDateTime.Year, ResultEndDateTime.Month, ResultEndDateTime.Day);
                BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
                BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
                BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
                dateChangeFlag = false;
                return;
            }
            // Only an in-range date reaches GetPackageOnSelection.
            BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
            BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
            BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
            GetPackageOnSelection();
        }
        /// <summary>
        /// Switches LineBarGraphType between 1 and 2; any value other than 2, including 0, becomes
        /// 2. The layout is reset before the view is rebuilt.
        /// </summary>
        private void OnGraphTypeClick(Object selected, RoutedEventArgs e)
        {
            if ((LineBarGraphType == 2))
            {
                LineBarGraphType = 1;
            }
            else
            {
                LineBarGraphType = 2;
            }
            this.ResetLayout();
            GetPackageOnSelection();
        }
        /// <summary>
        /// Flips the global OptUNP flag shared through DallaRa.GlobalFunction. The SettingsButton
        /// caption becomes "12" when the flag is on and "9" when it is off, and then the view is
        /// rebuilt.
        /// </summary>
        private void OnUnpClick(Object selected, RoutedEventArgs e)
        {
            DallaRa.GlobalFunction.OptUNP = !GlobalFunction.OptUNP;
            if (GlobalFunction.OptUNP)
            {
                SettingsButton.Content = "12";
            }
            else
            {
                SettingsButton.Content = "9";
            }
            GetPackageOnSelection();
        }
        /// <summary>
        /// Builds nine summary strings, one for each index 0 to 8, from a new LalKitab object. Each
        /// string is the prediction text with line breaks removed, then durationText and one of two
        /// RedoFont entries. On an exception the message is shown and the array is returned with
        /// unfilled entries left null.
        /// </summary>
        private string[] BuildLalKitabSummary()
        {
            byte index = 0;
            DallaRa.LalKitab lst = null;
            string[] LKRinaMatrix = new string[9];
            try
            {
                DallaRa.LalKitab objLS = new DallaRa.LalKitab();
                lst = (objLS);
                for (index = 0; (index <= 8); index++)
                {
                    // CallGetLkRina takes the 0-based index, while the prediction call below takes
                    // index + 1, so entry 0 asks for prediction 1.
                    byte lkRina = lst.CallGetLkRina(index);
                    String txt = string.Empty;
                    lst.CallGetLKDebtsPrediction(System.Convert.ToByte(index + 1), 0, LanguageCode);
                    var defaultFontScheme = GlobalState.LoadDefaultFontScheme();
                    // GlobalFormat is replaced only for PredictionFontFamily values 1 and 2; any
                    // other value keeps the previous GlobalFormat.
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        GlobalFormat = defaultFontScheme.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        GlobalFormat = defaultFontScheme.TextFamily16;
                    }
                    CalendarTypeData = GlobalState.GetCurrentResourceManager();
                    SetLocalVariables();
                    // The text used is whatever DallaRa.GlobalFunction.gPredictionText holds after
                    // the CallGetLKDebtsPrediction call for this index, with every "\r\n" removed.
                    txt = (txt + DallaRa.GlobalFunction.gPredictionText.Replace("\r\n", ""));
                    // A non-zero rina code appends RedoFont[0] and a zero code appends
                    // RedoFont[1]; both follow durationText, which is read after SetLocalVariables
                    // runs.
                    if ((lkRina != 0))
                    {
                        txt = (txt + " " + durationText + " " + RedoFont[0]);
                    }
                    else
                    {
                        txt = (txt + " " + durationText + " " + RedoFont[1]);
                    }
                    LKRinaMatrix[index] = txt;
                    // The class summary prediction runs once per index, inside the loop, after
                    // that index's string is stored.
                    CallClassLKRinaSummaryPrediction();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " SetLKRinaSummary()");
            }
            return LKRinaMatrix;
        }
        /// <summary>
        /// Empty handler; events wired to it are accepted and ignored.
        /// </summary>
        private void OnEmptyClick(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Empty handler; pointer entry on controls wired to it does nothing.
        /// </summary>
        private void OnEmptyMouseEnter(object sender, MouseEventArgs e)
        {
        }
    }
}

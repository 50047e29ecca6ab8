/*
 * Builds the control's language, two-option and scroll dropdown menus, shows package tooltips,
 * runs a few option buttons, and steps the shown date back by a year or by a day. The step size
 * depends on gPackageType together with optMain, optSub and optSubSub. Several members share
 * state: CurrentDate, the date picker afla, and dateChangeFlag, which is raised around each
 * programmatic picker change. Package 8 date steps end in RefreshMonthSelector and RefreshView;
 * most other paths end in GetPackageOnSelection. It also builds the Varshphal yoga text lines and
 * converts lists of planet numbers to planet names and back, with HouseSeparator between entries.
 */
#nullable disable
using System;

namespace Horoscope
{
        public partial class FrmShow : System.Windows.Controls.UserControl
        {
            // Set Package's Menu For Selection
            private void PopulateLanguageMenu(ref System.Windows.Controls.MenuItem menu)
            {
                // Clearing first lets the menu be rebuilt on each call without duplicate items;
                // one item is then added per entry of languageMenuLabels, in index order.
                menu.Items.Clear();
                for (int index = 0; index < languageMenuLabels.Length; index++)
                {
                    System.Windows.Controls.MenuItem item = new System.Windows.Controls.MenuItem();
                    item.Header = languageMenuLabels[index];
                    // The tag comes from InstalledLanguageCodes at the same index as the header, so
                    // that array must hold at least as many entries as languageMenuLabels.
                    item.Tag = GlobalState.InstalledLanguageCodes[index];
                    item.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    item.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    // The font follows the current LanguageCode, not the item's own language, so
                    // every item in one build gets the same font: code 5 uses UnicodeTelugu, code
                    // 13 uses BhashitaComplex, and any other code uses Arial Unicode MS.
                    if (LanguageCode != 13 && LanguageCode != 5)
                    {
                        item.FontFamily = new System.Windows.Media.FontFamily("Arial Unicode MS");
                    }
                    else if (LanguageCode == 5)
                    {
                        item.FontFamily = new System.Windows.Media.FontFamily("UnicodeTelugu");
                    }
                    else
                    {
                        item.FontFamily = new System.Windows.Media.FontFamily("BhashitaComplex");
                    }

                    item.FontSize = fontSettings.TextSize25;
                    // The click acts only when the chosen code differs from the current
                    // LanguageCode. It resets the three bkpOpt values to -1 so the next view is
                    // rebuilt, not restored. LanguageChangeFlag is raised before ChangeLanguage
                    // and ShowResult run.
                    item.Click += (sender, args) => { if (LanguageCode != Convert.ToByte(((System.Windows.Controls.MenuItem)sender).Tag)) { bkpOptMain = -1; bkpOptSub = -1; bkpOptSubSub = -1; LanguageCode = Convert.ToByte(((System.Windows.Controls.MenuItem)sender).Tag); LanguageChangeFlag = 1; ChangeLanguage(); ShowResult(); } };
                    menu.Items.Add(item);
                }
            }

            // Set Second Package Menu for adding Menu
            private void PopulateTwoOptionMenu(ref System.Windows.Controls.MenuItem menu)
            {
                // Exactly two items are built, headed by tooltipTexts[0] and tooltipTexts[1] and
                // tagged 0 and 1, so tooltipTexts needs at least two entries.
                menu.Items.Clear();
                for (int index = 0; index < 2; index++)
                {
                    System.Windows.Controls.MenuItem item = new System.Windows.Controls.MenuItem();
                    item.Header = tooltipTexts[index];
                    item.Tag = index;
                    item.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    item.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    // The handler reads neither the item nor its Tag, so both items re-run the
                    // package selection in the same way.
                    item.PreviewMouseLeftButtonUp += OnPackageItemMouseUp;
                    menu.Items.Add(item);
                    // The font goes on the parent menu rather than on each item, and it is set
                    // again on each pass of the loop.
                    menu.FontFamily = fontSettings.TextFamily15;
                    menu.FontSize = fontSettings.TextSize15;
                }
            }

            // Second Package's Menu OnSelection
            private void OnPackageItemMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                // For package 8 view 7, ForceRun is cleared before the view is reselected; the
                // backward date-step handlers set it to true instead.
                if (gPackageType == 8 && optMain == 7)
                {
                    planetDegreeView.ForceRun = false;
                }

                GetPackageOnSelection();
            }

            // To Display Selected Package's Tooltip
            private void ShowPackageToolTip(object sender, System.Windows.Input.MouseEventArgs e)
            {
                // In landscape layout no tooltip is built, and MainBorder keeps whatever tooltip
                // it already had.
                if (Fixedpagelayout.IsLandscape)
                {
                    return;
                }

                // languageResources holds the language strings and is loaded lazily here. It must be set before
                // the separator is read.
                if (languageResources is null)
                {
                    ChangeLanguage();
                }

                // Only the first expanded segment of the "Separator" string is used.
                string separator = GlobalState.ExpandTemplateSegments(languageResources.GetString("Separator"), ref languageResources)[0];
                // When no package is selected (gPackageType 0 or lower), nothing is built or
                // replaced.
                if (gPackageType > 0)
                {
                    borderToolTip = new System.Windows.Controls.ToolTip();
                    System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
                    textBlock.FontFamily = fontSettings.TextFamily15;
                    textBlock.FontSize = fontSettings.TextSize15;
                    // packageNames runs parallel to InstalledPackageTypes. The last index whose
                    // type equals gPackageType gives the name. With no match, selectedPackageName
                    // keeps its earlier value.
                    for (byte index = 0; index < GlobalState.InstalledPackageTypes.Length; index++)
                    {
                        if (gPackageType == GlobalState.InstalledPackageTypes[index])
                        {
                            selectedPackageName = packageNames[index];
                        }
                    }

                    // The text is the package name, then the separator, then InfoText as it reads
                    // at hover time, so the tooltip always matches the current info line.
                    textBlock.Text = selectedPackageName + separator + InfoText.Text;
                    borderToolTip.Content = textBlock;
                    MainBorder.ToolTip = borderToolTip;
                }
            }

            // To Display Next Package's Tooltip
            private void ShowSecondaryToolTip(object sender, System.Windows.Input.MouseEventArgs e)
            {
                if (Fixedpagelayout.IsLandscape)
                {
                    return;
                }

                // The same lazy load as in ShowPackageToolTip, needed because the separator is
                // read from languageResources just below.
                if (languageResources is null)
                {
                    ChangeLanguage();
                }

                string separator = GlobalState.ExpandTemplateSegments(languageResources.GetString("Separator"), ref languageResources)[0];
                if (gPackageType > 0)
                {
                    borderToolTip = new System.Windows.Controls.ToolTip();
                    System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
                    textBlock.FontFamily = fontSettings.TextFamily15;
                    textBlock.FontSize = fontSettings.TextSize15;
                    for (byte index = 0; index < GlobalState.InstalledPackageTypes.Length; index++)
                    {
                        if (gPackageType == GlobalState.InstalledPackageTypes[index])
                        {
                            selectedPackageName = packageNames[index];
                        }
                    }

                    textBlock.Text = selectedPackageName + separator + InfoText.Text;
                    borderToolTip.Content = textBlock;
                    // The text is built exactly as in ShowPackageToolTip; only the target differs
                    // (ChartBorder here). borderToolTip is shared, so it holds whichever of the
                    // two tooltips was built last.
                    ChartBorder.ToolTip = borderToolTip;
                }
            }

            // To Hide/UnHide Package's Menu
            public void controlclose()
            {
                // optOnOff 0 means the list is visible. Each call flips it, and the button label
                // follows: "^" while the list is collapsed, "P" while it is shown.
                if (optOnOff == 0)
                {
                    ListViewbox.Visibility = System.Windows.Visibility.Collapsed;
                    optOnOff = 1;
                    AboutButton.Content = "^";
                }
                else
                {
                    ListViewbox.Visibility = System.Windows.Visibility.Visible;
                    AboutButton.Content = "P";
                    optOnOff = 0;
                }
            }

            private void OnIdleMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
            {
            }

            // Set Animation Menu
            private void PopulateScrollOptionMenu(ref System.Windows.Controls.MenuItem menu)
            {
                // The menu is rebuilt from scratch on each call, and each item's Tag is its
                // 0-based position in scrollMenuLabels.
                menu.Items.Clear();
                for (int index = 0; index < scrollMenuLabels.Length; index++)
                {
                    System.Windows.Controls.MenuItem item = new System.Windows.Controls.MenuItem();
                    item.Header = scrollMenuLabels[index];
                    item.Tag = index;
                    item.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    item.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    // A pick clears both design tables, both panels and the three bkpOpt values
                    // before GetPackageOnSelection runs. The view is then drawn anew with
                    // ScrollFlag set to the picked index. For package 8 view 7, ForceRun is also
                    // cleared. UpdateLayout then makes WPF measure and arrange the control at
                    // once.
                    item.PreviewMouseLeftButtonUp += (sender, args) => { GlobalState.ChalitDesignTable.Rows.Clear(); GlobalState.ChartDesignTable.Rows.Clear(); bkpOptMain = -1; bkpOptSub = -1; bkpOptSubSub = -1; ScrollFlag = Convert.ToInt32(((System.Windows.Controls.MenuItem)sender).Tag); if (gPackageType == 8) { if (optMain == 7) { planetDegreeView.ForceRun = false; } } ReportTablePanel.Children.Clear(); FixedPanel.Children.Clear(); GetPackageOnSelection(); UpdateLayout(); };
                    menu.Items.Add(item);
                    menu.FontFamily = fontSettings.TextFamily15;
                    menu.FontSize = fontSettings.TextSize15;
                }
            }

            // Package Menu Shows Only for OnClick Event
            private void OnLanguageButtonMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                if (Fixedpagelayout.IsLandscape)
                {
                    return;
                }

                // ChangeLanguage runs on every click before the test below, so languageResources
                // matches the current LanguageCode whenever the package menu is built.
                ChangeLanguage();
                // The menu is rebuilt only when it is empty or was last built for another language
                // code (PackageMenuLangCode); otherwise the existing items are reused as they are.
                if (MainContextMenu.Items.Count == 0 || LanguageCode != PackageMenuLangCode)
                {
                    isTooltipShown = true;
                    BuildPackageMenu();
                }
            }

            // Associate With IsMatch Button
            private void OnSetButtonClick(object sender, System.Windows.RoutedEventArgs e)
            {
                if (Fixedpagelayout.IsLandscape)
                {
                    return;
                }

                // pendingCount cycles from 1 up to the number of sets. With 3 sets it goes 1, 2,
                // 3, 1. With an empty SetDetails, every click gives 1.
                pendingCount += 1;
                if (pendingCount > GlobalState.SetDetails.Count)
                {
                    pendingCount = 1;
                }

                CloseButton.Content = pendingCount.ToString();
                // The shown number, gFemaleSetNo (pendingCount narrowed to a byte) and MatchSet
                // are all set before ReloadSets runs.
                gFemaleSetNo = (byte)pendingCount;
                MatchSet = 2;
                ReloadSets();
                if (gPackageType == 1)
                {
                    // && binds tighter than ||, so this holds for view 11 with optSub 0, or for
                    // view 12 with any optSub.
                    if (optMain == 11 && optSub == 0 || optMain == 12)
                    {
                        if (optMain != 12)
                        {
                            // OuterCall is raised only for view 11 and is always lowered again
                            // after ShowResult.
                            OuterCall = true;
                        }

                        ShowResult();
                        OuterCall = false;
                    }
                }

                // This runs for every package after the reload, including package 1 after its
                // ShowResult call.
                GetPackageOnSelection();
            }

            // KP Number's Value to Calculate KP Astrology
            public void OnChangeKpNo()
            {
                // Only package 6 reacts; for any other package the call does nothing.
                if (gPackageType == 6)
                {
                    // The shared DallaRa ActiveSet points at LocalActiveSet only while CuspCal
                    // runs. KpNumber is written into its KPNo and passed to CuspCal as a short.
                    // ActiveSet is set back to null before the package view is reloaded.
                    DallaRa.House_KP SetHouse_KP = new DallaRa.House_KP();
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = LocalActiveSet;
                    DallaRa.GlobalFunction.ActiveSet.KPNo = KpNumber;
                    SetHouse_KP.CuspCal((short)DallaRa.GlobalFunction.ActiveSet.KPNo);
                    DallaRa.GlobalFunction.ActiveSet = null;
                    GetPackageOnSelection();
                }
            }

            // VarshPhal Yogas
            private string[] GetVPYogaSummary()
            {
                // When anything in the try block throws, a message box is shown and null is
                // returned, so callers must allow a null array.
                string colonText = null;
                var yogaList = new System.Collections.ArrayList();
                string[] retYoga = null;
                try
                {
                    string yogaText = string.Empty;
                    // colonText is the localized colon placed between a yoga name and its result.
                    colonText = GlobalState.ExpandTemplateSegments(languageResources.GetString("Colon"), ref languageResources)[0];
                    // errorMessages receives the expanded "AstroVPYogaNm" segments. Entry m-1
                    // starts line m, so at least 16 entries are needed.
                    errorMessages = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroVPYogaNm"), ref languageResources);
                    if (varshPhal is null)
                    {
                        varshPhal = new DallaRa.VarshPhal();
                    }

                    short[][] YogasV;
                    // FillVarshYoga's rows are read from 1 to 16 and their columns from 1 to 7;
                    // index 0 of each is never read.
                    int varshaYogaCount = 16;
                    varshPhal.FillVarshYoga(out YogasV);
                    int varshaYogaCount_loopTo = varshaYogaCount;
                    for (short m = 1; m <= varshaYogaCount_loopTo; m++)
                    {
                        yogaText = errorMessages[m - 1];
                        int yogaUnCheckedFlag = 0;
                        // The flag becomes 1 when any of columns 1 to 7 in row m is nonzero, and
                        // the line then ends with yogaStateWords[0]; an all-zero row gets
                        // yogaStateWords[1]. For example, a row with 3 in column 4 gets word 0.
                        for (int p = 1; p <= 7; p++)
                        {
                            if (YogasV[m][p] != 0)
                            {
                                yogaUnCheckedFlag = 1;
                                break;
                            }
                        }

                        // Yoga 13 is always reported with yogaStateWords[1], whatever its row holds.
                        if (m == 13)
                        {
                            yogaUnCheckedFlag = 0;
                        }

                        if (yogaUnCheckedFlag == 1)
                        {
                            yogaText += " " + colonText + " " + yogaStateWords[0];
                        }
                        else
                        {
                            yogaText += " " + colonText + " " + yogaStateWords[1];
                        }

                        yogaList.Add(yogaText);
                    }

                    // The lines are copied in order into a plain array, one per yoga, 16 in all
                    // when no error occurs.
                    retYoga = new string[yogaList.Count];
                    for (short m = 0; m < yogaList.Count; m++)
                    {
                        retYoga[m] = yogaList[m].ToString();
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message + " ShowVPYogaSummary()");
                }

                return retYoga;
            }

            // Planet Name
            private string GetPlanetNames()
            {
                string[] p1 = null;
                string p2 = string.Empty;
                try
                {
                    p2 = "";
                    // Each part of affs is expected to be a planet index into planetNames.
                    p1 = affs.Split(new string[] { HouseSeparator }, StringSplitOptions.None);
                    for (byte q = 0; q < p1.Length; q++)
                    {
                        // Convert.ToInt32 throws FormatException on an empty or non-numeric part,
                        // and this is caught below. For example, affs "1", separator, "3" gives
                        // planetNames[1], separator, planetNames[3].
                        p2 = p2 + planetNames[Convert.ToInt32(p1[q])] + HouseSeparator;
                    }

                    if (p2.Length > 0)
                    {
                        // This drops the last character, which is the trailing separator when
                        // HouseSeparator is one character long.
                        p2 = p2.Substring(0, p2.Length - 1);
                    }
                }
                catch (Exception ex)
                {
                    // On an error, p2 is returned as built so far, possibly with a trailing
                    // separator.
                    System.Windows.MessageBox.Show(ex.Message + " GetPlanetName()");
                }

                return p2;
            }

            // House Number
            private string GetPlanetNumbers()
            {
                string[] p1 = null;
                string p2 = string.Empty;
                byte q;
                try
                {
                    p2 = "";
                    // This is the reverse of GetPlanetNames: each part of afft is looked up by
                    // name to get its index.
                    p1 = afft.Split(new string[] { HouseSeparator }, StringSplitOptions.None);
                    for (q = 0; q < p1.Length; q++)
                    {
                        // Only indexes 1 to 12 of planetNames are searched. A part that matches no
                        // name adds nothing. A name found at two indexes adds both numbers.
                        for (byte m = 1; m <= 12; m++)
                        {
                            if (p1[q] == planetNames[m])
                            {
                                // For example, a part equal to planetNames[5] appends "5" followed
                                // by the separator.
                                p2 = p2 + m + HouseSeparator;
                            }
                        }
                    }

                    if (p2.Length > 0)
                    {
                        p2 = p2.Substring(0, p2.Length - 1);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message + " GetPlanetNo()");
                }

                return p2;
            }

            // KSY Optional Button's Onclick
            private void OnKaalSarpButtonClick(object sender, System.Windows.RoutedEventArgs e)
            {
                // For package 4, package4Option toggles between option 0 and option 1, and the button shows
                // the label of the other option. Other packages clear shownViewKind and reset the layout.
                if (gPackageType == 4)
                {
                    // KSY
                    if (package4Option == 0)
                    {
                        // The segment shown equals the new package4Option value: 1 here, 0 in the
                        // other branch.
                        HelpButton.Content = GlobalState.ExpandTemplateSegments(languageResources.GetString("KaalSarpYogaOptNm"), ref languageResources)[1];
                        package4Option = 1;
                    }
                    else
                    {
                        HelpButton.Content = GlobalState.ExpandTemplateSegments(languageResources.GetString("KaalSarpYogaOptNm"), ref languageResources)[0];
                        package4Option = 0;
                    }
                }
                else
                {
                    // Dispose Transit
                    shownViewKind = 0;
                    // Both branches then fall through to GetPackageOnSelection, so the view is
                    // rebuilt either way.
                    ResetLayout();
                }

                GetPackageOnSelection();
            }

            // Set Astro Data
            internal void SetPanchangData2()
            {
                try
                {
                    // panchangAstro is created on first use and reused on later calls.
                    if (panchangAstro is null)
                    {
                        panchangAstro = new DallaRa.Astronomy();
                    }

                    // CopiedSet's DOB and TOB are saved here and written back onto CopiedSet after
                    // SetAstroData, which is run with CurrentDate as the DOB.
                    calendarPanchang.bakDOB = CopiedSet.DOB;
                    calendarPanchang.bakTOB = CopiedSet.TOB;
                    DallaRa.GlobalFunction.ActiveSet = new DallaRa.SetClass();
                    DallaRa.GlobalFunction.ActiveSet = CopiedSet;
                    DallaRa.GlobalFunction.ActiveSet.DOB = CurrentDate;
                    // Planet degree calculation is switched off on the set before SetAstroData
                    // runs.
                    DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                    panchangAstro.SetAstroData();
                    CopiedSet.DOB = calendarPanchang.bakDOB;
                    CopiedSet.TOB = calendarPanchang.bakTOB;
                    // Transit -> Dasa Bukthu tab calculations
                    if (gPackageType == 8 && optMain == 4 || gPackageType == 6 && optMain == 13)
                    {
                        // posEt depends on optSub. 1 takes degree 1, 2 takes (degree 2 minus
                        // degree 1), 3 takes (degree 2 plus degree 1), 4 takes degree 0, and any
                        // other value takes degree 2. The two combined cases are reduced by 360,
                        // so 300 and 100 give 400, which becomes 40.
                        if (optSub == 1)
                        {
                            dasaTransitView.posEt = DallaRa.GlobalFunction.ActiveSet.PlanetDegree[1];
                        }
                        else if (optSub == 2)
                        {
                            dasaTransitView.posEt = CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[2] - DallaRa.GlobalFunction.ActiveSet.PlanetDegree[1], 360d);
                        }
                        else if (optSub == 3)
                        {
                            dasaTransitView.posEt = CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[2] + DallaRa.GlobalFunction.ActiveSet.PlanetDegree[1], 360d);
                        }
                        else if (optSub == 4)
                        {
                            dasaTransitView.posEt = DallaRa.GlobalFunction.ActiveSet.PlanetDegree[0];
                        }
                        else
                        {
                            dasaTransitView.posEt = DallaRa.GlobalFunction.ActiveSet.PlanetDegree[2];
                        }

                        dasaTransitView.dayNumber = DallaRa.GlobalFunction.ActiveSet.DayNum;
                        // changeKind 1 tells dasaTransitView the values came from a date change.
                        dasaTransitView.changeKind = 1;
                        // ActiveSet is cleared only inside this branch; for other views it still
                        // points at CopiedSet when the method returns.
                        DallaRa.GlobalFunction.ActiveSet = null;
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message + " SetPanchangData()");
                }
            }

            // Year Backward Button's Onclick
            private void OnYearBackwardClick(object sender, System.Windows.RoutedEventArgs e)
            {
                // Each branch sets how far back one click goes for its package and view. The final
                // else moves one year.
                if (gPackageType == 8 && optMain == 4)
                {
                    // A backward year step sets searchDirection to -1, but MixMode uses 0. searchDirection is reset to 0
                    // after the refresh below.
                    dasaTransitView.searchDirection = -1;
                    if (GlobalState.CalculationMode == "MixMode")
                    {
                        dasaTransitView.searchDirection = 0;
                    }

                    // CurrentDate is not moved here; dasaTransitView recalculates on its own, and
                    // RefreshView is skipped for view 4 further down.
                    dasaTransitView.RecalculateFromSelection();
                }
                else if (gPackageType == 8 && optMain == 2 && optSub > 3 && optSub < 14 && optSubSub == 9)
                {
                    // View 2, optSub 4 to 13, optSubSub 9: the step is 2 years for optSub 5 and 12
                    // years otherwise. The day step uses 1 and 6.
                    if (optSub == 5)
                    {
                        CurrentDate.Year -= 2;
                    }
                    else
                    {
                        CurrentDate.Year -= 12;
                    }
                }
                else if (gPackageType == 8 && (optMain == 2 && optSubSub > 4 && optSubSub < 9 || optMain == 1 && (optSub == 8 || optSub == 9) || optMain == 6 && (optSub == 7 || optSub == 6) || optMain == 5))
                {
                    // A ten-year step applies to view 2 with optSubSub 5 to 8, view 1 with optSub
                    // 8 or 9, view 6 with optSub 6 or 7, and all of view 5. View 2 with optSubSub
                    // 9 was already taken by the branch above.
                    CurrentDate.Year -= 10;
                }
                else if (gPackageType == 8 && optMain == 0 && optSub > 1)
                {
                    // Sun or Moon in Sidereal Time--------------------;
                    if (isChartReady)
                    {
                        // While isChartReady is set, a click returns at once and skips every date
                        // and refresh step below.
                        return;
                    }

                    isChartReady = true;
                    calendarPanchang.MinNextSet = 1;
                    // SidTmBack is snapped down onto a 0.4-hour grid. For example, 5.5 × 60 / 24 =
                    // 13.75 truncates to 13, and 13 × 24 / 60 gives 5.2, kept below 24.
                    calendarPanchang.SidTmBack = CalculationHelpers.FloorRemainder((int)(calendarPanchang.SidTmBack * 60d / 24d) * 24 / 60d, 24d);
                }
                else if (gPackageType == 8 && optMain == 7 && optSubSub == 5)
                {
                    // Shadbala--> Next Group-----------------;
                    calendarSamvat -= 1;
                    // Only the samvat counter and its label change in this branch; CurrentDate
                    // keeps its year.
                    afle.Content = calendarSamvat;
                }
                else if (gPackageType == 8 && optMain == 7 && optSubSub == 4)
                {
                    // Shadbala--> Previous year-----------------;
                    CurrentDate.Year -= 20;
                }
                else if (gPackageType == 15)
                {
                    // Alugu
                    System.DateTime previousDate = afla.SelectedDate.Value.AddYears(-1);
                    // dateChangeFlag is raised around the programmatic picker change, and
                    // CurrentDate is then copied from the picker. AddYears(-1) on 29 February
                    // gives 28 February.
                    dateChangeFlag = true;
                    afla.SelectedDate = previousDate;
                    dateChangeFlag = false;
                    CurrentDate.Day = afla.SelectedDate.Value.Day;
                    CurrentDate.Month = afla.SelectedDate.Value.Month;
                    CurrentDate.Year = afla.SelectedDate.Value.Year;
                }
                else
                {
                    CurrentDate.Year -= 1;
                }

                if (GlobalState.CalculationMode == "MixMode" && CurrentDate.Year < 2020)
                {
                    // MixMode never goes below 2020. For example, 2021 stepped back 12 years gives
                    // 2009, which is raised to 2020.
                    CurrentDate.Year = 2020;
                }

                // MonthDays is refreshed for the new year before the day is cut to the month's
                // length. For example, a day of 31 in a 30-day month becomes 30.
                CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
                if (CurrentDate.Day > CalculationHelpers.MonthDays[CurrentDate.Month])
                {
                    CurrentDate.Day = CalculationHelpers.MonthDays[CurrentDate.Month];
                }

                dateChangeFlag = true;
                if (LocalActiveSet.BCFlag)
                {
                    // For a BC set, the picker year is 1 - CurrentDate.Year, so -99 shows as 100.
                    // The resulting year must lie in 1 to 9999 for the DateTime constructor.
                    afla.SelectedDate = (new System.DateTime(1 - CurrentDate.Year, CurrentDate.Month, CurrentDate.Day));
                }
                else
                {
                    afla.SelectedDate = (new System.DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day));
                }

                dateChangeFlag = false;
                if (gPackageType == 8)
                {
                    // Package 8 is refreshed here without the minDate/latestDate clamp and without
                    // GetPackageOnSelection.
                    planetDegreeView.ForceRun = true;
                    RefreshMonthSelector();
                    if (optMain != 4)
                    {
                        RefreshView();
                    }

                    dasaTransitView.searchDirection = 0;
                }
                else
                {
                    // Only packages other than 8 are clamped between minDate and latestDate. Package 8
                    // relies on its own refresh.
                    var lowerBound = new System.DateTime(minDate.Year, minDate.Month, minDate.Day);
                    var upperBound = new System.DateTime(latestDate.Year, latestDate.Month, latestDate.Day);
                    if (afla.SelectedDate.Value.CompareTo(lowerBound) < 0)
                    {
                        dateChangeFlag = true;
                        afla.SelectedDate = (new System.DateTime(minDate.Year, minDate.Month, minDate.Day));
                        CurrentDate.Day = afla.SelectedDate.Value.Day;
                        CurrentDate.Month = afla.SelectedDate.Value.Month;
                        CurrentDate.Year = afla.SelectedDate.Value.Year;
                        dateChangeFlag = false;
                    }
                    else if (afla.SelectedDate.Value.CompareTo(upperBound) > 0)
                    {
                        dateChangeFlag = true;
                        afla.SelectedDate = (new System.DateTime(latestDate.Year, latestDate.Month, latestDate.Day));
                        CurrentDate.Day = afla.SelectedDate.Value.Day;
                        CurrentDate.Month = afla.SelectedDate.Value.Month;
                        CurrentDate.Year = afla.SelectedDate.Value.Year;
                        dateChangeFlag = false;
                    }

                    // This runs after any clamping, so the package is rebuilt from the final date.
                    GetPackageOnSelection();
                }
            }

            // Previous Button's Onclick
            private void OnDayBackwardClick(object sender, System.Windows.RoutedEventArgs e)
            {
                // These bounds are used only by the package 1 view 14 path and the default path;
                // the package 8, 14 and 15 paths return without clamping.
                System.DateTime lowerBound = new System.DateTime(minDate.Year, minDate.Month, minDate.Day);
                System.DateTime upperBound = new System.DateTime(latestDate.Year, latestDate.Month, latestDate.Day);
                System.DateTime newDate;
                // Package 1 view 14 steps ListDatePicker and BirthDate, not afla and CurrentDate.
                // optSubSub 0 goes back 1 day, 1 goes back 2 days, 2 and 3 go back 1 month, and 4
                // goes back 1 year.
                if (gPackageType == 1 && optMain == 14)
                {
                    // Any other optSubSub leaves newDate at DateTime's default, 1 January of year
                    // 1. That date ends at minDate unless minDate is that same day.
                    newDate = new System.DateTime();
                    if (optSubSub == 0)
                    {
                        newDate = ListDatePicker.SelectedDate.Value.AddDays(-1d);
                    }
                    else if (optSubSub == 1)
                    {
                        newDate = ListDatePicker.SelectedDate.Value.AddDays(-2d);
                    }
                    else if (optSubSub == 2)
                    {
                        newDate = ListDatePicker.SelectedDate.Value.AddMonths(-1);
                    }
                    else if (optSubSub == 3)
                    {
                        newDate = ListDatePicker.SelectedDate.Value.AddMonths(-1);
                    }
                    else if (optSubSub == 4)
                    {
                        newDate = ListDatePicker.SelectedDate.Value.AddYears(-1);
                    }

                    // The chosen date is clamped into minDate to latestDate before it is copied into
                    // BirthDate.
                    if (newDate.CompareTo(lowerBound) < 0)
                    {
                        dateChangeFlag = true;
                        ListDatePicker.SelectedDate = (new System.DateTime(minDate.Year, minDate.Month, minDate.Day));
                        BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
                        BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
                        BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
                        dateChangeFlag = false;
                    }
                    else if (newDate.CompareTo(upperBound) > 0)
                    {
                        dateChangeFlag = true;
                        ListDatePicker.SelectedDate = (new System.DateTime(latestDate.Year, latestDate.Month, latestDate.Day));
                        BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
                        BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
                        BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
                        dateChangeFlag = false;
                    }
                    else
                    {
                        dateChangeFlag = true;
                        ListDatePicker.SelectedDate = newDate;
                        BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
                        BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
                        BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
                        dateChangeFlag = false;
                    }

                    // The method returns here, so the default one-day step below does not also
                    // run.
                    GetPackageOnSelection();
                    return;
                }
                else if (gPackageType == 14 && optMain == 11)
                {
                    // Package 14 view 11 goes back one year for optSub 0 or 1; any other optSub
                    // sets the picker to DateTime's default. This path does not raise
                    // dateChangeFlag, update CurrentDate or clamp.
                    var previousYear = new System.DateTime();
                    if (optSub == 0)
                    {
                        previousYear = afla.SelectedDate.Value.AddYears(-1);
                    }
                    else if (optSub == 1)
                    {
                        previousYear = afla.SelectedDate.Value.AddYears(-1);
                    }

                    afla.SelectedDate = previousYear;
                    return;
                }
                else if (gPackageType == 8)
                {
                    // m is the number of days later taken off CurrentDate.Day in the inner else
                    // branch; month-based branches leave it 0.
                    int m = 0;
                    if (gPackageType == 8 && optMain == 4)
                    {
                        // stepOffset works like searchDirection in the year step: -1 normally, 0 in MixMode, and
                        // cleared after the refresh.
                        dasaTransitView.stepOffset = -1;
                        if (GlobalState.CalculationMode == "MixMode")
                        {
                            dasaTransitView.stepOffset = 0;
                        }

                        dasaTransitView.RecalculateFromSelection();
                    }
                    else if (gPackageType == 8 && optMain == 2 && optSub > 3 && optSub < 14 && optSubSub == 9)
                    {
                        // The year step here is half the year-button step: 1 year for optSub 5 and
                        // 6 otherwise. The day is then cut to the month's length, and
                        // SetPanchangData2 is not called on this path.
                        m = 0;
                        if (optSub == 5)
                        {
                            CurrentDate.Year -= 1;
                        }
                        else
                        {
                            CurrentDate.Year -= 6;
                        }

                        CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
                        if (CurrentDate.Day > CalculationHelpers.MonthDays[CurrentDate.Month])
                        {
                            CurrentDate.Day = CalculationHelpers.MonthDays[CurrentDate.Month];
                        }
                    }
                    else
                    {
                        // A one-day step applies to view 1 optSub 0, view 2 optSub 0, view 3 with
                        // optSub above 0, and every view 7 case.
                        if (gPackageType == 8 && (optMain == 1 && optSub == 0 || optMain == 2 && optSub == 0 || optMain == 3 && optSub > 0 || optMain == 7))
                        {
                            m = 1;
                        }
                        else if (gPackageType == 8 && optMain == 1 && optSub == 8)
                        {
                            m = 0;
                            // Nine months back with wrap-around. For example, month 3 becomes -6,
                            // then 6 of the previous year; m stays 0, so the day is kept until the
                            // clamp below.
                            CurrentDate.Month -= 9;
                            if (CurrentDate.Month <= 0)
                            {
                                CurrentDate.Year -= 1;
                                CurrentDate.Month += 12;
                            }
                        }
                        else if (gPackageType == 8 && optMain == 1 && (optSub == 3 || optSub == 10))
                        {
                            // Eight days for view 1 optSub 3, 4 or 10; seven days for optSub 5;
                            // three days for optSub 6.
                            m = 8;
                        }
                        else if (gPackageType == 8 && optMain == 1 && optSub == 4)
                        {
                            m = 8;
                        }
                        else if (gPackageType == 8 && optMain == 1 && optSub == 5)
                        {
                            m = 7;
                        }
                        else if (gPackageType == 8 && optMain == 1 && optSub == 6)
                        {
                            m = 3;
                        }
                        else if (gPackageType == 8 && optMain == 1 && optSub == 9)
                        {
                            m = 0;
                            // Four months back with wrap-around. For example, month 2 becomes -2,
                            // then 10 of the previous year.
                            CurrentDate.Month -= 4;
                            if (CurrentDate.Month <= 0)
                            {
                                CurrentDate.Year -= 1;
                                CurrentDate.Month += 12;
                            }
                        }
                        else if (gPackageType == 8 && optMain == 0)
                        {
                            // In view 0, optSub 0 steps 3 days and optSub 1 steps 10 days. optSub
                            // 2 and above leave m at 0 and move only SidTmBack.
                            if (optSub == 0)
                            {
                                m = 3;
                            }
                            else if (optSub == 1)
                            {
                                m = 10;
                            }
                            else if (isChartReady)
                            {
                                // Sun or Moon in Sidereal Time-------------;
                                calendarPanchang.SidTmBack = CalculationHelpers.FloorRemainder(((int)(calendarPanchang.SidTmBack * 60d / 24d) * 24 - 24) / 60d, 24d);
                            }
                            else
                            {
                                // The value moves up to the next multiple of 4 above its truncated
                                // value. For example, 6.0 gives 1 × 4 + 4 = 8, and 22 gives 24 %
                                // 24 = 0.
                                calendarPanchang.SidTmBack = ((int)(calendarPanchang.SidTmBack / 4d) * 4 + 4) % 24;
                            }
                        }
                        else if (gPackageType == 8 && optMain == 2 && optSubSub > 0 && optSubSub < 9)
                        {
                            // For Darasuthra tab;
                            m = 0;
                            // optSub 1 lowers MyDaysBkp by 0.0005 and keeps the date; other optSub
                            // values lower it by 0.01 and also step back one month.
                            if (optSub == 1)
                            {
                                calendarPanchang.MyDaysBkp -= 5.0E-04d;
                            }
                            else
                            {
                                calendarPanchang.MyDaysBkp -= 0.01d;
                                CurrentDate.Month -= 1;
                                if (CurrentDate.Month <= 0)
                                {
                                    CurrentDate.Year -= 1;
                                    CurrentDate.Month += 12;
                                }
                            }
                        }
                        else
                        {
                            // Any package 8 case not matched above steps back 10 days.
                            m = 10;
                        }

                        // A day that drops to 0 or below borrows one month. For example, 2 March
                        // with m 8 gives -6, and adding February's 28 days in a non-leap year
                        // gives 22. One borrow is enough because m is at most 10.
                        CurrentDate.Day -= m;
                        // The borrow is skipped only for view 0 optSub 3, where m is 0 and the day
                        // does not move.
                        if (optMain != 0 || optSub != 3)
                        {
                            // Sun or Moon in Sidereal Time-----------------;
                            if (CurrentDate.Day <= 0)
                            {
                                CurrentDate.Month -= 1;
                                if (CurrentDate.Month <= 0)
                                {
                                    CurrentDate.Year -= 1;
                                    CurrentDate.Month = 12;
                                }

                                CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
                                CurrentDate.Day += CalculationHelpers.MonthDays[CurrentDate.Month];
                            }
                        }

                        // The clamp covers the month-only steps. For example, 31 January stepped
                        // back nine months lands on 31 April of the previous year and is cut to
                        // 30.
                        CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
                        if (CurrentDate.Day > CalculationHelpers.MonthDays[CurrentDate.Month])
                        {
                            CurrentDate.Day = CalculationHelpers.MonthDays[CurrentDate.Month];
                        }

                        if (GlobalState.CalculationMode == "MixMode" && CurrentDate.Year < 2020)
                        {
                            CurrentDate.Year = 2020;
                        }

                        // The astro data is recalculated for the adjusted CurrentDate before the
                        // picker shows it; view 4 and the year-step branch above skip this.
                        SetPanchangData2();
                    }

                    dateChangeFlag = true;
                    if (LocalActiveSet.BCFlag)
                    {
                        afla.SelectedDate = (new System.DateTime(1 - CurrentDate.Year, CurrentDate.Month, CurrentDate.Day));
                    }
                    else
                    {
                        afla.SelectedDate = (new System.DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day));
                    }

                    dateChangeFlag = false;
                    // ForceRun is set before the refresh. pageOffset and stepOffset are cleared
                    // after it, and the return skips the clamp and GetPackageOnSelection below.
                    planetDegreeView.ForceRun = true;
                    RefreshMonthSelector();
                    if (optMain != 4)
                    {
                        RefreshView();
                    }

                    dasaTransitView.pageOffset = 0;
                    dasaTransitView.stepOffset = 0;
                    return;
                }
                else if (gPackageType == 15)
                {
                    // Alugu
                    System.DateTime previousDate = afla.SelectedDate.Value.AddDays(-1d);
                    dateChangeFlag = true;
                    afla.SelectedDate = previousDate;
                    dateChangeFlag = false;
                    CurrentDate.Day = afla.SelectedDate.Value.Day;
                    CurrentDate.Month = afla.SelectedDate.Value.Month;
                    CurrentDate.Year = afla.SelectedDate.Value.Year;
                    GetPackageOnSelection();
                    return;
                }

                // The default step is one day with a month borrow. For example, 1 January becomes
                // day 0, the month wraps to December of the previous year, and the day becomes
                // MonthDays[12].
                CurrentDate.Day -= 1;
                if (CurrentDate.Day <= 0)
                {
                    CurrentDate.Month -= 1;
                    if (CurrentDate.Month <= 0)
                    {
                        CurrentDate.Year -= 1;
                        CurrentDate.Month = 12;
                    }

                    CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
                    CurrentDate.Day += CalculationHelpers.MonthDays[CurrentDate.Month];
                }

                dateChangeFlag = true;
                if (LocalActiveSet.BCFlag)
                {
                    afla.SelectedDate = (new System.DateTime(1 - CurrentDate.Year, CurrentDate.Month, CurrentDate.Day));
                }
                else
                {
                    afla.SelectedDate = (new System.DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day));
                }

                dateChangeFlag = false;
                // The resulting date is clamped into minDate to latestDate, and CurrentDate follows the
                // picker.
                if (afla.SelectedDate.Value.CompareTo(lowerBound) < 0)
                {
                    dateChangeFlag = true;
                    afla.SelectedDate = (new System.DateTime(minDate.Year, minDate.Month, minDate.Day));
                    CurrentDate.Day = afla.SelectedDate.Value.Day;
                    CurrentDate.Month = afla.SelectedDate.Value.Month;
                    CurrentDate.Year = afla.SelectedDate.Value.Year;
                    dateChangeFlag = false;
                }
                else if (afla.SelectedDate.Value.CompareTo(upperBound) > 0)
                {
                    dateChangeFlag = true;
                    afla.SelectedDate = (new System.DateTime(latestDate.Year, latestDate.Month, latestDate.Day));
                    CurrentDate.Day = afla.SelectedDate.Value.Day;
                    CurrentDate.Month = afla.SelectedDate.Value.Month;
                    CurrentDate.Year = afla.SelectedDate.Value.Year;
                    dateChangeFlag = false;
                }

                // This runs after the clamp, so the package is rebuilt from the final date.
                GetPackageOnSelection();
            }
        }
}

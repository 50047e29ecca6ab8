/*
 * Rebuilds the FrmShow toolbar for the current screen. ResetLayout first collapses nearly every
 * toolbar button, menu, date picker and report panel. It then turns back on only the controls that
 * screen uses and sets their captions, choosing them from gPackageType and the selection fields
 * optMain, optSub and optSubSub, plus optOnOff, detailMode and a few flags. Everything it reads or
 * writes is a field or control of the partial class, so those fields must already hold the new
 * selection when it is called. Along the way it resets some of those fields, refills menus, combos
 * and table lists through helper methods, and restores IsBusy and the play button's background.
 */
#pragma warning disable 1591

using System;
using System.Linq;

namespace Horoscope {
    
    
    /// <summary>
    /// FrmShow
    /// </summary>
    public partial class FrmShow : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Takes no arguments and returns nothing; its whole effect is on control visibility,
        /// captions and fields. It works by reset-then-enable: the long block of Collapsed
        /// assignments gives every screen the same blank start, so each package branch only lists
        /// what it shows. A Visible assignment moved above the reset block would be undone by it.
        /// </summary>
        private void ResetLayout()

        {

            // The reset list covers toolbar buttons, list navigation buttons, date pickers, menus
            // and report panels. A control not named in this list keeps whatever visibility an
            // earlier call or other code gave it, so a control added to the toolbar must be added
            // here to start hidden.
            RowsToggleButton.Visibility = System.Windows.Visibility.Collapsed;

            ExportButton.Visibility = System.Windows.Visibility.Collapsed;

            ChartStyleButton.Visibility = System.Windows.Visibility.Collapsed;

            ListFirstButton.Visibility = System.Windows.Visibility.Collapsed;

            ListPrevButton.Visibility = System.Windows.Visibility.Collapsed;

            ListNextButton.Visibility = System.Windows.Visibility.Collapsed;

            ListLastButton.Visibility = System.Windows.Visibility.Collapsed;

            ListAddButton.Visibility = System.Windows.Visibility.Collapsed;

            ListDeleteButton.Visibility = System.Windows.Visibility.Collapsed;

            LoadButton.Visibility = System.Windows.Visibility.Collapsed;

            ListRefreshButton.Visibility = System.Windows.Visibility.Collapsed;

            ListDatePicker.Visibility = System.Windows.Visibility.Collapsed;

            SettingsButton.Visibility = System.Windows.Visibility.Collapsed;

            InfoBlock.Visibility = System.Windows.Visibility.Collapsed;

            // ToolbarPanel is collapsed too, so a gPackageType with no branch below leaves the
            // whole toolbar hidden. Every package branch below sets it Visible again, package 8
            // only after its first few steps.
            ToolbarPanel.Visibility = System.Windows.Visibility.Collapsed;

            // ListViewbox starts collapsed here. Branches that use the list set its final state
            // from optOnOff rather than relying on this default.
            ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

            AboutButton.Visibility = System.Windows.Visibility.Collapsed;

            CloseButton.Visibility = System.Windows.Visibility.Collapsed;

            TopMenuItem.Visibility = System.Windows.Visibility.Collapsed;

            SideMenuItem.Visibility = System.Windows.Visibility.Collapsed;

            ListMenuItem.Visibility = System.Windows.Visibility.Collapsed;

            ListNoteBox.Visibility = System.Windows.Visibility.Collapsed;

            HouseTextBox.Visibility = System.Windows.Visibility.Collapsed;

            HelpButton.Visibility = System.Windows.Visibility.Collapsed;

            // Native1Button is the one control the reset leaves Visible. Package 10 collapses it
            // again. Package 14 also collapses it and then reopens it only for particular optMain
            // and optSub combinations.
            Native1Button.Visibility = System.Windows.Visibility.Visible;

            FooterOkButton.Visibility = System.Windows.Visibility.Collapsed;

            FooterNextButton.Visibility = System.Windows.Visibility.Collapsed;

            FooterPrevButton.Visibility = System.Windows.Visibility.Collapsed;

            ResetButton.Visibility = System.Windows.Visibility.Collapsed;

            ExpandButton.Visibility = System.Windows.Visibility.Collapsed;

            CollapseButton.Visibility = System.Windows.Visibility.Collapsed;

            FromButton.Visibility = System.Windows.Visibility.Collapsed;

            ToButton.Visibility = System.Windows.Visibility.Collapsed;

            RangeDatePicker.Visibility = System.Windows.Visibility.Collapsed;

            ListCancelButton.Visibility = System.Windows.Visibility.Collapsed;

            ListEditButton.Visibility = System.Windows.Visibility.Collapsed;

            ListSaveButton.Visibility = System.Windows.Visibility.Collapsed;

            SaveReportButton.Visibility = System.Windows.Visibility.Collapsed;

            GraphToggleButton.Visibility = System.Windows.Visibility.Collapsed;

            GraphCombo.Visibility = System.Windows.Visibility.Collapsed;

            ChartViewbox.Visibility = System.Windows.Visibility.Collapsed;

            SetCombo.Visibility = System.Windows.Visibility.Collapsed;

            AddButton.Visibility = System.Windows.Visibility.Collapsed;

            EventMenu.Visibility = System.Windows.Visibility.Collapsed;

            EventMenuItem.Visibility = System.Windows.Visibility.Collapsed;

            PeriodCombo.Visibility = System.Windows.Visibility.Collapsed;

            CountToggleButton.Visibility = System.Windows.Visibility.Collapsed;

            RemoveButton.Visibility = System.Windows.Visibility.Collapsed;

            ReportHeaderPanel.Visibility = System.Windows.Visibility.Collapsed;

            NavigationPanel.Visibility = System.Windows.Visibility.Collapsed;

            ReportListPanel.Visibility = System.Windows.Visibility.Collapsed;

            ReportFilterPanel.Visibility = System.Windows.Visibility.Collapsed;

            ReportFooterPanel.Visibility = System.Windows.Visibility.Collapsed;

            ReportRowPanel.Visibility = System.Windows.Visibility.Collapsed;

            ViewMenuItem.Visibility = System.Windows.Visibility.Collapsed;

            ViewMenu.Visibility = System.Windows.Visibility.Collapsed;

            HouseMenu.Visibility = System.Windows.Visibility.Collapsed;

            HouseMenuItem.Visibility = System.Windows.Visibility.Collapsed;

            EditButton.Visibility = System.Windows.Visibility.Collapsed;

            MoveUpButton.Visibility = System.Windows.Visibility.Collapsed;

            CopyButton.Visibility = System.Windows.Visibility.Collapsed;

            MoveDownButton.Visibility = System.Windows.Visibility.Collapsed;

            ResearchTableList.Visibility = System.Windows.Visibility.Collapsed;

            HourCombo.Visibility = System.Windows.Visibility.Collapsed;

            ReportColMoveRightButton.Visibility = System.Windows.Visibility.Collapsed;

            ReportColSortButton.Visibility = System.Windows.Visibility.Collapsed;

            ReportColMoveLeftButton.Visibility = System.Windows.Visibility.Collapsed;

            TableCaption.Visibility = System.Windows.Visibility.Collapsed;

            StopButton.Visibility = System.Windows.Visibility.Collapsed;

            PasteButton.Visibility = System.Windows.Visibility.Collapsed;

            UndoButton.Visibility = System.Windows.Visibility.Collapsed;

            SearchBox.Visibility = System.Windows.Visibility.Collapsed;

            DayCombo.Visibility = System.Windows.Visibility.Collapsed;

            FilterBox.Visibility = System.Windows.Visibility.Collapsed;

            SearchButton.Visibility = System.Windows.Visibility.Collapsed;

            ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;

            ModeSelector.Visibility = System.Windows.Visibility.Collapsed;

            DeleteTableList.Visibility = System.Windows.Visibility.Collapsed;

            StatusBarPanel.Visibility = System.Windows.Visibility.Collapsed;

            // IsBusy is set true on every call. Only package 14 branches set it back to false in
            // this method, and each time they do, they also switch the play button's background to
            // the imageBargraph resource.
            IsBusy = true;

            RedoButton.Visibility = System.Windows.Visibility.Collapsed;

            ClearButton.Visibility = System.Windows.Visibility.Collapsed;

            // Reads the brush from this control's own Resources under the key imageGrid and casts
            // it to Brush. The ResourceDictionary indexer returns null for a missing key and does
            // not search parent resources, so a missing key clears the background. A non-Brush
            // value makes the cast throw InvalidCastException.
            PlayButton.Background = ((System.Windows.Media.Brush)(this.Resources["imageGrid"]));

            // predictionView may be null, hence the check. When it exists, it is deactivated on
            // every layout reset, whatever the package.
            if ((predictionView != null))

            {

                predictionView.IsActive = false;

            }

            // Exactly one gPackageType branch runs, matched by equality. Values such as 0, 16,
            // negatives or anything above 17 match none, and the method ends in the reset state
            // with the toolbar hidden.
            if ((gPackageType == 1))

            {

                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                // Chart screens of package 1 are optMain 0 at any optSub, optMain 8 with optSub 5,
                // 6 or 7, and optMain 9 with optSub 5 and up. For example optMain 8, optSub 6
                // takes this branch, while optMain 8, optSub 8 falls through to the later branch
                // that tests optSub == 8.
                if (((optMain == 0) || ((optMain == 8) && (optSub > 4) && (optSub < 8)) || ((optMain == 9) && (optSub > 4))))

                {

                    ChartStyleButton.Visibility = System.Windows.Visibility.Visible;

                    // The caption is ChartStyleNames looked up by the current ChartStyle, so
                    // ChartStyle must be a valid index into that collection whenever this button
                    // is shown. The same lookup recurs in packages 2, 3, 4, 5, 6, 12 and 13.
                    ChartStyleButton.Content = ChartStyleNames[ChartStyle];

                    // Every return in this method sits where nothing else in the method would run
                    // anyway, so returning and falling through end the same way. They matter only
                    // if code is later placed after the package chain, because these cases would
                    // then skip it.
                    return;

                }

                else if ((optMain == 1))

                {

                    // The optOnOff toggle repeats throughout the method. The value 1 hides
                    // ListViewbox and captions AboutButton with a caret. Any other value, 0, 2 or
                    // negative alike, shows ListViewbox and captions the button P.
                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    // The caption and the visibility are both set before the method ends, so
                    // AboutButton shows the caption that matches the current optOnOff and not one
                    // left over from the previous screen.
                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    // For optMain 1 of package 1, all four list navigation buttons are shown. Most
                    // other list screens in this method show only First and Prev.
                    ListNextButton.Visibility = System.Windows.Visibility.Visible;

                    ListLastButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    return;

                }

                else if ((optMain == 7))

                {

                    // optMain 7 combines the list toggle with the list editing buttons and, for
                    // low optSub values, a load button.
                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    // The load button appears only for optSub 0, 1 and negatives. From optSub 2 up
                    // it stays collapsed from the reset, while the five editing buttons below
                    // still appear.
                    if ((optSub < 2))

                    {

                        LoadButton.Visibility = System.Windows.Visibility.Visible;

                        // TableChartGraphCounter picks the load caption. A value of 0 gives
                        // yogaNames[0], and 1 gives element 3 of the expanded MuhuratTabContrlText
                        // resource. Every other value, 2 or negative alike, gives yogaNames[1].
                        if ((TableChartGraphCounter == 0))

                        {

                            LoadButton.Content = yogaNames[0];

                        }

                        else if ((TableChartGraphCounter == 1))

                        {

                            // The resource string for the key goes to ExpandTemplateSegments
                            // together with resourceManager passed by reference, and the caption
                            // is element 3 of the result. That result therefore needs at least
                            // four elements, or the index throws.
                            LoadButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("MuhuratTabContrlText"), ref resourceManager)[3];

                        }

                        else

                        {

                            LoadButton.Content = yogaNames[1];

                        }

                    }

                    // These five editing buttons are shown for every optSub of optMain 7,
                    // regardless of the load button test above.
                    ListAddButton.Visibility = System.Windows.Visibility.Visible;

                    ListDeleteButton.Visibility = System.Windows.Visibility.Visible;

                    ListCancelButton.Visibility = System.Windows.Visibility.Visible;

                    ListEditButton.Visibility = System.Windows.Visibility.Visible;

                    ListSaveButton.Visibility = System.Windows.Visibility.Visible;

                    // Both refresh helpers run after all of this branch's visibility assignments.
                    // Anything they change is applied on top of this layout rather than being
                    // overwritten by it.
                    RefreshAshtakVargaButton();

                    RefreshPaddhatiButton();

                    return;

                }

                else if (((optMain == 8) && (optSub == 8)) || (((optMain == 10) && ((optSub > 0) && (optSub != 3))) || ((optMain == 11) && (optSub < 6))))
                {

                    // Only part of the outer condition leads anywhere. optMain 10 always passes,
                    // because optSub is already 1, 2 or 4 and up here. optMain 11 passes for
                    // optSub 4, optSub 1 with optSubSub 5, optSub 2 with optSubSub 4, or optSub 5
                    // with positive optSubSub. optMain 8, optSub 8 never passes, and neither does
                    // optMain 11, optSub 3, so both show only the bare toolbar.
                    if (((optMain == 10) || ((optMain == 11) && ((((optSub == 1) && (optSubSub == 5)) 
                                || ((optSub == 2) && (optSubSub == 4))) || 
                                ((optSub == 4) || ((optSub == 5) && (optSubSub > 0)))))))

                    {

                        // TopMenuItem is shown only for optMain 10 with optSub 4 in this package.
                        if (((optMain == 10) && (optSub == 4)))

                        {

                            TopMenuItem.Visibility = System.Windows.Visibility.Visible;

                        }

                        // The list toggle and the First/Prev buttons follow, as in other list
                        // screens.
                        if ((optOnOff == 1))

                        {

                            ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                            AboutButton.Content = "^";

                        }

                        else

                        {

                            ListViewbox.Visibility = System.Windows.Visibility.Visible;

                            AboutButton.Content = "P";

                        }

                        AboutButton.Visibility = System.Windows.Visibility.Visible;

                        ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                        ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                        return;

                    }

                }

                else if ((optMain == 10))

                {

                    // Reached only for optMain 10 with optSub 0, 3 or negative, because the branch
                    // above already took every other optMain 10 case. It shows the same list
                    // toggle and First/Prev buttons but never TopMenuItem.
                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    return;

                }

                else if ((optMain == 13))

                {

                    // optMain 13 splits on optSub. Values 0 and 2 show the chart style button.
                    // Value 1 and anything above 2 show the house menu. Negative optSub shows
                    // neither.
                    if (((optSub == 0) 

                                || (optSub == 2)))

                    {

                        ChartStyleButton.Visibility = System.Windows.Visibility.Visible;

                        ChartStyleButton.Content = ChartStyleNames[ChartStyle];

                    }

                    if (((optSub == 1) 

                                || (optSub > 2)))

                    {

                        HouseMenu.Visibility = System.Windows.Visibility.Visible;

                        HouseMenuItem.Visibility = System.Windows.Visibility.Visible;

                        // BuildTransitHouseMenu is called on each reset that reaches this case,
                        // after both house menu controls are made visible.
                        BuildTransitHouseMenu();

                        return;

                    }

                }

                else if ((optMain == 14))

                {

                    // optMain 14 pairs the list toggle with a date-driven set of footer, reset,
                    // expand and refresh controls.
                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    // Shows FooterNext and FooterOk but not FooterPrev or CollapseButton, together
                    // with ResetButton, ExpandButton, the refresh button and the date picker.
                    FooterNextButton.Visibility = System.Windows.Visibility.Visible;

                    FooterOkButton.Visibility = System.Windows.Visibility.Visible;

                    ResetButton.Visibility = System.Windows.Visibility.Visible;

                    ExpandButton.Visibility = System.Windows.Visibility.Visible;

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListRefreshButton.Visibility = System.Windows.Visibility.Visible;

                    ListDatePicker.Visibility = System.Windows.Visibility.Visible;

                    // dateChangeFlag is true only while SelectedDate is assigned. WPF raises
                    // DatePicker.SelectedDateChanged synchronously inside that assignment, so a
                    // handler that reads the flag can tell this programmatic set from a user's
                    // choice. The flag is lowered right after, so later user changes see it false.
                    dateChangeFlag = true;

                    // Each BirthDate part goes through Convert.ToInt32 before the DateTime
                    // constructor, which gives midnight of that day. An impossible date such as
                    // month 2, day 30 makes the constructor throw ArgumentOutOfRangeException, and
                    // the flag reset on the next line is then not reached.
                    ListDatePicker.SelectedDate = new DateTime(Convert.ToInt32(BirthDate.Year), Convert.ToInt32(BirthDate.Month), Convert.ToInt32(BirthDate.Day));

                    dateChangeFlag = false;

                    // LineBarGraphType is one-based here: 1 picks menuTexts[0] and 3 picks
                    // menuTexts[2]. A value of 0 would ask for index -1.
                    ListRefreshButton.Content = menuTexts[(LineBarGraphType - 1)];

                    return;

                }

                else if ((optMain == 12))

                {

                    // optMain 12 reuses the chart style button but captions it from SubSubLabels
                    // at optSubSub instead of ChartStyleNames.
                    ChartStyleButton.Visibility = System.Windows.Visibility.Visible;

                    ChartStyleButton.Content = SubSubLabels[optSubSub];

                    // The list toggle and the First/Prev buttons then follow as usual.
                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    return;

                }

                else if ((optMain == 6))

                {

                    // GraphCombo's visibility follows isGraphMode, and the toggle caption follows
                    // the same flag. Outside graph mode the toggle shows element 3 of
                    // MuhuratTabContrlText; in graph mode it shows rulingPlanetNames[1].
                    if (isGraphMode)

                    {

                        GraphCombo.Visibility = System.Windows.Visibility.Visible;

                    }

                    else

                    {

                        GraphCombo.Visibility = System.Windows.Visibility.Collapsed;

                    }

                    if ((!isGraphMode))

                    {

                        GraphToggleButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("MuhuratTabContrlText"), ref resourceManager)[3];

                    }

                    else

                    {

                        GraphToggleButton.Content = rulingPlanetNames[1];

                    }

                    // Only optSub 0, 1 and 2 of optMain 6 show GraphToggleButton. Other optSub
                    // values keep GraphCombo as set from isGraphMode, with the toggle still
                    // collapsed.
                    if ((optSub == 0))

                    {

                        GraphToggleButton.Visibility = System.Windows.Visibility.Visible;

                        // isCalcRunning is false while the combo's items and selection are
                        // replaced, and true again afterwards. WPF can raise SelectionChanged when
                        // ItemsSource is cleared and when SelectedIndex is set, so a handler can
                        // check this field to tell those updates apart. The field ends true even
                        // if it was false on entry.
                        isCalcRunning = false;

                        // Clearing ItemsSource first detaches the old list before the new array is
                        // bound.
                        GraphCombo.ItemsSource = null;

                        // Take(10) keeps at most the first ten elements that
                        // ExpandTemplateSegments returns for lShadbala, and ToArray copies them
                        // into a fixed array for the combo. If there are fewer elements, the combo
                        // simply has fewer items.
                        GraphCombo.ItemsSource = GlobalState.ExpandTemplateSegments(resourceManager.GetString("lShadbala"), ref resourceManager).Take(10).ToArray();

                        // GraphIndex is reapplied after every refill, so the combo shows the
                        // previously chosen position across resets as long as that index fits the
                        // new item count.
                        GraphCombo.SelectedIndex = GraphIndex;

                        isCalcRunning = true;

                        return;

                    }

                    else if ((optSub == 1))
                    {

                        // optSub 1 shows the toggle but forces GraphCombo collapsed even in graph
                        // mode, overriding the isGraphMode choice made a few lines above.
                        GraphToggleButton.Visibility = System.Windows.Visibility.Visible;

                        GraphCombo.Visibility = System.Windows.Visibility.Collapsed;

                        return;

                    }

                    else if ((optSub == 2))
                    {

                        GraphToggleButton.Visibility = System.Windows.Visibility.Visible;

                        isCalcRunning = false;

                        // The tBhavabala elements are read once into bhavabalaNames and indexed up
                        // to 9 below, so the expanded resource must have at least ten elements.
                        var bhavabalaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("tBhavabala"), ref resourceManager);

                        GraphCombo.ItemsSource = null;

                        // Builds five items. Element i is joined with element i+6 by a space for i
                        // from 0 to 3, then element 4 is added alone. For elements s0 to s9 the
                        // items are "s0 s6", "s1 s7", "s2 s8", "s3 s9" and "s4".
                        string[] graphItems = new String[] {(string.Concat(bhavabalaNames[0], " ", bhavabalaNames[6])), (string.Concat(bhavabalaNames[1], " ", bhavabalaNames[7])), (string.Concat(bhavabalaNames[2], " ", bhavabalaNames[8])), (string.Concat(bhavabalaNames[3], " ", bhavabalaNames[9])), bhavabalaNames[4]};

                        GraphCombo.ItemsSource = graphItems;

                        // As in the optSub 0 case, the earlier index is restored after the new
                        // items are bound, while isCalcRunning is still false.
                        GraphCombo.SelectedIndex = GraphIndex;

                        isCalcRunning = true;

                        return;

                    }

                }
            }
            else if ((gPackageType == 2))
            {

                // Package 2 runs a chain of exclusive optMain branches without returns, followed
                // by a shared CloseButton rule.
                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                // The graph toggle is made visible up front for optMain 4, optSub 0. Its caption
                // is set further down in the matching chain branch, and CloseButton is added at
                // the end because optMain is at least 4.
                if (((optMain == 4) && (optSub == 0)))

                {

                    GraphToggleButton.Visibility = System.Windows.Visibility.Visible;

                }

                // None of the branches in this chain returns, so control always reaches the
                // CloseButton test after it.
                if ((optMain == 0))

                {

                    ChartStyleButton.Visibility = System.Windows.Visibility.Visible;

                    ChartStyleButton.Content = ChartStyleNames[ChartStyle];

                }
                else if ((optMain == 2))

                {

                    // optMain 2 gets the list toggle and all four navigation buttons.
                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListNextButton.Visibility = System.Windows.Visibility.Visible;

                    ListLastButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                }

                else if (((optMain == 4) && (optSub > 0)) || (optMain == 5))
                {

                    // This branch covers optMain 4 with positive optSub and all of optMain 5. It
                    // shows the toggle with only First and Prev.
                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                }

                else if (((optMain == 4) && (optSub == 0)))

                {

                    // Same caption rule as optMain 6 of package 1: element 3 of
                    // MuhuratTabContrlText outside graph mode, rulingPlanetNames[1] inside it.
                    if ((!isGraphMode))

                    {

                        GraphToggleButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("MuhuratTabContrlText"), ref resourceManager)[3];

                    }

                    else

                    {

                        GraphToggleButton.Content = rulingPlanetNames[1];

                    }

                }

                // CloseButton appears for optMain 4 and every higher value, including values no
                // branch above handles, such as 6 or 9.
                if ((optMain >= 4))

                {

                    CloseButton.Visibility = System.Windows.Visibility.Visible;

                    return;

                }
            }
            else if ((gPackageType == 3))
            {

                // Package 3 shows TopMenuItem for every optMain before any other test.
                TopMenuItem.Visibility = System.Windows.Visibility.Visible;

                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                // The chart style button appears only for optMain 0 with optSub below 13,
                // negatives included.
                if (((optMain == 0) && (optSub < 13)))

                {

                    ChartStyleButton.Visibility = System.Windows.Visibility.Visible;

                    ChartStyleButton.Content = ChartStyleNames[ChartStyle];

                }

                // HeaderMenuItem is not in the visibility reset. Instead its items are emptied for
                // every optMain except 0, 1, 3, 6, 7 and 8, which keep whatever entries they had.
                // Items.Clear works on the Items collection directly, which WPF allows only while
                // ItemsSource is not set; otherwise it throws InvalidOperationException.
                if ((((optMain != 0) 

                            && ((optMain != 1) 

                            && ((optMain != 3) 

                            && ((optMain != 6) 

                            && ((optMain != 7) 

                            && (optMain != 8))))))))

                {

                    HeaderMenuItem.Items.Clear();

                }

                // optMain 6 gets all four navigation buttons. The optMain > 6 block below cannot
                // also run for it, so Next and Last stay visible.
                if ((optMain == 6))

                {

                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListNextButton.Visibility = System.Windows.Visibility.Visible;

                    ListLastButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                }

                // Every optMain above 6 gets the toggle with First and Prev only. For 7 and 8 the
                // header items survive, since the Clear above skips them, while 9 and up have them
                // cleared.
                if ((optMain > 6))

                {

                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    return;

                }
            }
            else if ((gPackageType == 4))
            {

                // Package 4 handles optMain 3, 4 and 5; other values get only the toolbar and an
                // empty header menu.
                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                // Header items are cleared for every optMain except 3, 4 and 5, exactly the three
                // values the chain below handles.
                if ((((optMain != 3) 

                            && ((optMain != 4) 

                            && (optMain != 5)))))

                {

                    HeaderMenuItem.Items.Clear();

                }

                if ((optMain == 3))

                {

                    ChartStyleButton.Visibility = System.Windows.Visibility.Visible;

                    ChartStyleButton.Content = ChartStyleNames[ChartStyle];

                    return;

                }
                else if ((optMain == 4))

                {

                    // optMain 4 gets the list toggle with all four navigation buttons.
                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListNextButton.Visibility = System.Windows.Visibility.Visible;

                    ListLastButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    return;

                }
                else if ((optMain == 5))

                {

                    // ListViewbox is made visible unconditionally and then overwritten by the
                    // optOnOff toggle a few lines later. Its final state therefore depends only on
                    // optOnOff: with optOnOff 1 it ends collapsed.
                    ListViewbox.Visibility = System.Windows.Visibility.Visible;

                    // ListMenuItem and HelpButton are shown only in this optMain 5 case of package
                    // 4.
                    ListMenuItem.Visibility = System.Windows.Visibility.Visible;

                    ListNoteBox.Visibility = System.Windows.Visibility.Collapsed;

                    HouseTextBox.Visibility = System.Windows.Visibility.Collapsed;

                    HelpButton.Visibility = System.Windows.Visibility.Visible;

                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    return;

                }
            }
            else if ((gPackageType == 5))
            {

                // Package 5 uses independent if statements rather than a chain, so one screen can
                // gain several control groups. For example optMain 3, optSub 3 gets both the chart
                // style button and TopMenuItem.
                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                // The chart style button appears for optMain 0 with optSub below 4, negatives
                // included, and for optMain 3 with optSub 3, 4 or 7.
                if ((((optMain == 0) 

                            && (optSub < 4)) 

                            || ((optMain == 3) 

                            && ((optSub == 3) 

                            || ((optSub == 4) 

                            || (optSub == 7))))))

                {

                    ChartStyleButton.Visibility = System.Windows.Visibility.Visible;

                    ChartStyleButton.Content = ChartStyleNames[ChartStyle];

                }

                // Full navigation is shown for optMain 0 with optSub 11 and for optMain 3 with
                // optSub 5. These pairs never match the First/Prev block below, so nothing hides
                // Next and Last again.
                if ((((optMain == 0) 

                            && (optSub == 11)) 

                            || ((optMain == 3) 

                            && (optSub == 5))))

                {

                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListNextButton.Visibility = System.Windows.Visibility.Visible;

                    ListLastButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                }

                // TopMenuItem is shown for every optSub of optMain 3.
                if ((optMain == 3))

                {

                    TopMenuItem.Visibility = System.Windows.Visibility.Visible;

                }

                // optMain 4 loses its header items and then also matches the First/Prev block
                // below.
                if ((optMain == 4))

                {

                    HeaderMenuItem.Items.Clear();

                }

                // First/Prev navigation is shown for optMain 1, 2 and 4, and for optMain 3 only
                // when optSub is 0.
                if ((((optMain == 1) 

                            || ((optMain == 2) 

                            || ((optMain == 4) 

                            || ((optMain == 3) 

                            && (optSub == 0)))))))

                {

                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    return;

                }
            }
            else if ((gPackageType == 6))
            {

                // SideMenuItem is shown for optMain below 13 except 10, negatives included. Its
                // header is KpNumber's string form, refreshed on each reset.
                if (((optMain < 13) 

                            && (optMain != 10)))

                {

                    SideMenuItem.Visibility = System.Windows.Visibility.Visible;

                    SideMenuItem.Header = KpNumber.ToString();

                }

                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                // The chart style button appears for optMain 5 to 8 inclusive.
                if (((optMain >= 5) && (optMain <= 8)))

                {

                    ChartStyleButton.Visibility = System.Windows.Visibility.Visible;

                    ChartStyleButton.Content = ChartStyleNames[ChartStyle];

                }

                // Only optMain 9, 10 and 12 keep their header items.
                if ((((optMain != 9) 

                            && ((optMain != 10) 

                            && (optMain != 12)))))

                {

                    HeaderMenuItem.Items.Clear();

                }

                // optMain 11 gets the list toggle with all four navigation buttons.
                if ((optMain == 11))

                {

                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListNextButton.Visibility = System.Windows.Visibility.Visible;

                    ListLastButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    return;

                }
            }
            else if ((gPackageType == 7))
            {

                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                // Only optMain 4 keeps its header items in package 7.
                if ((optMain != 4))

                {

                    HeaderMenuItem.Items.Clear();

                }

                // optMain 4, 6 and 7 show the list toggle with First and Prev.
                if (((optMain == 4) 

                            || ((optMain == 6) 

                            || (optMain == 7))))

                {

                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    return;

                }
            }
            else if ((gPackageType == 8))
            {

                // Package 8 applies the list toggle and shows AboutButton for every optMain before
                // anything else. ToolbarPanel is only made visible further down, but the method
                // sets all of these before returning.
                if ((optOnOff == 1))

                {

                    ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                    AboutButton.Content = "^";

                }

                else

                {

                    ListViewbox.Visibility = System.Windows.Visibility.Visible;

                    AboutButton.Content = "P";

                }

                AboutButton.Visibility = System.Windows.Visibility.Visible;

                // Footer Next/Prev and Expand/Collapse are shown for every optMain except 7, which
                // builds its own footer set from optSubSub further below.
                if ((optMain != 7))

                {

                    FooterNextButton.Visibility = System.Windows.Visibility.Visible;

                    FooterPrevButton.Visibility = System.Windows.Visibility.Visible;

                    ExpandButton.Visibility = System.Windows.Visibility.Visible;

                    CollapseButton.Visibility = System.Windows.Visibility.Visible;

                }

                // From, To and the range date picker are shown for every optMain of this package.
                FromButton.Visibility = System.Windows.Visibility.Visible;

                ToButton.Visibility = System.Windows.Visibility.Visible;

                RangeDatePicker.Visibility = System.Windows.Visibility.Visible;

                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                // SaveReportButton appears for optMain 5 and above, and for optMain 3 once optSub
                // is positive.
                if (((optMain >= 5) 

                            || ((optMain == 3) 

                            && (optSub > 0))))

                {

                    SaveReportButton.Visibility = System.Windows.Visibility.Visible;

                }

                // FooterOk and Reset appear only below optMain 6. optMain 6 therefore shows Next,
                // Prev, Expand and Collapse without OK and Reset.
                if ((optMain < 6))

                {

                    FooterOkButton.Visibility = System.Windows.Visibility.Visible;

                    ResetButton.Visibility = System.Windows.Visibility.Visible;

                }

                // This test must come after the optMain != 7 block. For optMain 6, optSub 0 with
                // optSubSub 2 or 3, it hides CollapseButton and FooterPrevButton that the block
                // just showed, leaving FooterNext and Expand.
                if (((optMain == 6) 

                            && ((optSub == 0) 

                            && ((optSubSub == 2) 

                            || (optSubSub == 3)))))

                {

                    CollapseButton.Visibility = System.Windows.Visibility.Collapsed;

                    FooterPrevButton.Visibility = System.Windows.Visibility.Collapsed;

                }

                // For optMain 0 with optSub 2 and up, a Panchang is created on first use with a
                // PanchtxtTime of 12:00:00. An existing object keeps its time. MinNextSet is set
                // to 10 on every such reset, whether or not the object was just created.
                if (((optMain == 0) 

                            && (optSub > 1)))

                {

                    if ((panchang == null))

                    {

                        panchang = new DallaRa.Panchang();

                        panchang.PanchtxtTime = new DallaRa.TmType();

                        panchang.PanchtxtTime.Hour = 12;

                        panchang.PanchtxtTime.Minute = 0;

                        panchang.PanchtxtTime.Second = 0;

                    }

                    panchang.MinNextSet = 10;

                }

                // optMain 7 picks its footer from optSubSub. Values 2, 4 or 5 give FooterPrev and
                // Collapse, and 5 also adds CountToggleButton. Value 0 gives the full footer with
                // OK and Reset. Values 1 or 3 give Next, Prev, Expand, Collapse and PeriodCombo.
                // Any other value shows no footer buttons. In every case From, To, the range
                // picker and SaveReportButton come from above.
                if ((optMain == 7))

                {

                    EventMenu.Visibility = System.Windows.Visibility.Visible;

                    EventMenuItem.Visibility = System.Windows.Visibility.Visible;

                    if (((optSubSub == 2) 

                                || ((optSubSub == 4) 

                                || (optSubSub == 5))))

                    {

                        FooterPrevButton.Visibility = System.Windows.Visibility.Visible;

                        CollapseButton.Visibility = System.Windows.Visibility.Visible;

                        if ((optSubSub == 5))

                        {

                            CountToggleButton.Visibility = System.Windows.Visibility.Visible;

                        }

                    }

                    if ((optSubSub == 0))

                    {

                        FooterNextButton.Visibility = System.Windows.Visibility.Visible;

                        FooterPrevButton.Visibility = System.Windows.Visibility.Visible;

                        ExpandButton.Visibility = System.Windows.Visibility.Visible;

                        CollapseButton.Visibility = System.Windows.Visibility.Visible;

                        FooterOkButton.Visibility = System.Windows.Visibility.Visible;

                        ResetButton.Visibility = System.Windows.Visibility.Visible;

                    }

                    if (((optSubSub == 1) 

                                || (optSubSub == 3)))

                    {

                        FooterNextButton.Visibility = System.Windows.Visibility.Visible;

                        FooterPrevButton.Visibility = System.Windows.Visibility.Visible;

                        ExpandButton.Visibility = System.Windows.Visibility.Visible;

                        CollapseButton.Visibility = System.Windows.Visibility.Visible;

                        PeriodCombo.Visibility = System.Windows.Visibility.Visible;

                    }

                }

                // optMain 8 and 9 clear the header items as the last step of package 8.
                if (((optMain == 8) 

                            || (optMain == 9)))

                {

                    HeaderMenuItem.Items.Clear();

                    return;

                }
            }
            else if ((gPackageType == 9))
            {

                // Packages 9, 10 and 11 are fixed layouts with no optMain tests. Package 9 shows
                // the toolbar with CloseButton and empties the header menu.
                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                CloseButton.Visibility = System.Windows.Visibility.Visible;

                HeaderMenuItem.Items.Clear();

                return;

            }
            else if ((gPackageType == 10))
            {

                // Package 10 undoes the only Visible the reset set, so only ToolbarPanel itself
                // stays visible among the controls the reset names.
                Native1Button.Visibility = System.Windows.Visibility.Collapsed;

                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                return;

            }
            else if ((gPackageType == 11))
            {

                // Package 11 shows the toolbar and empties the header menu.
                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                HeaderMenuItem.Items.Clear();

                return;

            }
            else if ((gPackageType == 12))
            {

                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                // optMain 0 of package 12 starts with the chart style button and then applies
                // several independent optSub tests. The optSub 31/32 test at the end hides that
                // button again.
                if ((optMain == 0))

                {

                    ChartStyleButton.Visibility = System.Windows.Visibility.Visible;

                    ChartStyleButton.Content = ChartStyleNames[ChartStyle];

                    // The rows toggle exists only for optSub 0, 1 and negatives. Its caption
                    // mirrors RowsResetFlag: rulingPlanetNames[1] when set, rulingPlanetNames[0]
                    // when not. For optSub 2 and above the flag and birthYear are zeroed, so a
                    // later return to optSub 0 or 1 shows the unset caption.
                    if ((optSub < 2))

                    {

                        RowsToggleButton.Visibility = System.Windows.Visibility.Visible;

                        if (RowsResetFlag)

                        {

                            RowsToggleButton.Content = rulingPlanetNames[1];

                        }

                        else

                        {

                            RowsToggleButton.Content = rulingPlanetNames[0];

                        }

                    }

                    else

                    {

                        RowsResetFlag = false;

                        birthYear = 0;

                    }

                    // ExportButton appears for optSub below 4 and for 25, 26, 28 and 29. It shows
                    // rulingPlanetNames[1] when SecondaryResetFlag is set and rulingPlanetNames[2]
                    // otherwise. For example optSub 2 shows the export button but not the rows
                    // toggle.
                    if (((optSub < 4) 

                                || ((optSub == 25) 

                                || ((optSub == 26) 

                                || ((optSub == 28) 

                                || (optSub == 29))))))

                    {

                        ExportButton.Visibility = System.Windows.Visibility.Visible;

                        if (SecondaryResetFlag)

                        {

                            ExportButton.Content = rulingPlanetNames[1];

                        }

                        else

                        {

                            ExportButton.Content = rulingPlanetNames[2];

                        }

                    }

                    else

                    {

                        // Outside those optSub values the secondary state is dropped. Only when
                        // the flag was set are the rows of GlobalState.ChartDesignTable cleared
                        // and chartView, if present, given HasSecondary false. The flag and
                        // calcIndex are then zeroed in every case, so the next export screen
                        // starts with the unset caption.
                        if (SecondaryResetFlag)

                        {

                            GlobalState.ChartDesignTable.Rows.Clear();

                            if ((chartView != null))

                            {

                                chartView.HasSecondary = false;

                            }

                        }

                        SecondaryResetFlag = false;

                        calcIndex = 0;

                    }

                    // optSub 27 gets the list toggle and the range date picker but no navigation
                    // buttons.
                    if ((optSub == 27))

                    {

                        if ((optOnOff == 1))

                        {

                            ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                            AboutButton.Content = "^";

                        }

                        else

                        {

                            ListViewbox.Visibility = System.Windows.Visibility.Visible;

                            AboutButton.Content = "P";

                        }

                        AboutButton.Visibility = System.Windows.Visibility.Visible;

                        RangeDatePicker.Visibility = System.Windows.Visibility.Visible;

                    }

                    // optSub 31 and 32 hide the chart style button shown at the top of this
                    // branch. The test has to stay after that assignment to take effect.
                    if (((optSub == 31) 

                                || (optSub == 32)))

                    {

                        ChartStyleButton.Visibility = System.Windows.Visibility.Collapsed;

                        return;
                    }
                }
                else if ((optMain == 1))
                {

                    // optMain 1 gets the list toggle, all four navigation buttons, and the From/To
                    // date range controls.
                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListNextButton.Visibility = System.Windows.Visibility.Visible;

                    ListLastButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    FromButton.Visibility = System.Windows.Visibility.Visible;

                    ToButton.Visibility = System.Windows.Visibility.Visible;

                    RangeDatePicker.Visibility = System.Windows.Visibility.Visible;

                    return;

                }
                else if (((optMain == 10) 

                            || ((optMain == 11) 

                            && (optSub < 6))))
                {

                    // Same selection rule as in package 1, but every optMain 10 reaches it here,
                    // because the outer test no longer excludes optSub 0 or 3. For example optMain
                    // 10, optSub 3 shows the list controls in this package.
                    if (((optMain == 10) 

                                || ((optMain == 11) 

                                && ((((optSub == 1) 

                                && (optSubSub == 5)) 

                                || ((optSub == 2) 

                                && (optSubSub == 4)) 

                                || ((optSub == 4) 

                                || ((optSub == 5) 

                                && (optSubSub > 0))))))))

                    {

                        if (((optMain == 10) 

                                    && (optSub == 4)))

                        {

                            TopMenuItem.Visibility = System.Windows.Visibility.Visible;

                        }

                        if ((optOnOff == 1))

                        {

                            ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                            AboutButton.Content = "^";

                        }

                        else

                        {

                            ListViewbox.Visibility = System.Windows.Visibility.Visible;

                            AboutButton.Content = "P";

                        }

                        AboutButton.Visibility = System.Windows.Visibility.Visible;

                        ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                        ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                        return;

                    }

                }
                else if ((optMain == 16))
                {

                    // optMain 16 only empties the header menu.
                    HeaderMenuItem.Items.Clear();

                    return;
                }
            }
            else if ((gPackageType == 13))
            {

                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                // The three groups of optMain/optSub pairs in this chain do not overlap. How the
                // first group looks depends on detailMode.
                if ((((optMain == 0) 

                            && ((optSub == 0) 

                            || (optSub == 5))) 

                            || ((optMain == 1) 

                            && ((optSub == 0) 

                            || (optSub == 1)))))
                {

                    // detailMode 2 gives the list toggle, First/Prev and HelpButton. detailMode 1
                    // gives the chart style button and HelpButton. detailMode 3 gives HelpButton
                    // alone. Any other detailMode shows only the toolbar.
                    if ((detailMode == 2))

                    {

                        if ((optOnOff == 1))

                        {

                            ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                            AboutButton.Content = "^";

                        }

                        else

                        {

                            ListViewbox.Visibility = System.Windows.Visibility.Visible;

                            AboutButton.Content = "P";

                        }

                        AboutButton.Visibility = System.Windows.Visibility.Visible;

                        ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                        ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                        HelpButton.Visibility = System.Windows.Visibility.Visible;

                        // In all three detailMode cases, HelpButton's caption is element 0 of the
                        // expanded BackStr resource.
                        HelpButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("BackStr"), ref resourceManager)[0];

                        return;

                    }
                    else if ((detailMode == 1))

                    {

                        ChartStyleButton.Visibility = System.Windows.Visibility.Visible;

                        ChartStyleButton.Content = ChartStyleNames[ChartStyle];

                        HelpButton.Visibility = System.Windows.Visibility.Visible;

                        HelpButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("BackStr"), ref resourceManager)[0];

                        return;

                    }
                    else if ((detailMode == 3))

                    {

                        HelpButton.Visibility = System.Windows.Visibility.Visible;

                        HelpButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("BackStr"), ref resourceManager)[0];

                        return;

                    }

                }
                else if ((((optMain == 0) 

                                && ((optSub == 3) 

                                || (optSub == 4))) 

                                || ((optMain == 3) 

                                && (optSub == 2))))
                {

                    // The second group gets the list toggle with First and Prev.
                    if ((optOnOff == 1))

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                        AboutButton.Content = "^";

                    }

                    else

                    {

                        ListViewbox.Visibility = System.Windows.Visibility.Visible;

                        AboutButton.Content = "P";

                    }

                    AboutButton.Visibility = System.Windows.Visibility.Visible;

                    ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                    ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                    return;

                }
                else if ((((optMain == 0) 

                                && ((optSub == 1) 

                                || (optSub == 2))) 

                                || ((optMain == 2) 

                                || ((optMain == 3) 

                                && (optSub == 1)))))
                {

                    // The third group, which includes every optSub of optMain 2, gets only the
                    // chart style button.
                    ChartStyleButton.Visibility = System.Windows.Visibility.Visible;

                    ChartStyleButton.Content = ChartStyleNames[ChartStyle];

                    return;

                }
            }
            else if ((gPackageType == 14))
            {

                // Package 14 flips two reset defaults at once: Native1Button is collapsed and
                // ChartViewbox is shown. Later branches may collapse ChartViewbox again and reopen
                // Native1Button.
                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                Native1Button.Visibility = System.Windows.Visibility.Collapsed;

                ChartViewbox.Visibility = System.Windows.Visibility.Visible;

                // The view menu for optMain 2 requires positive optSub, optSubSub 0 and
                // GlobalState.SqlCache.ResearchMode equal to 1. Its header is planetNames at
                // optsubsubsubPlanet + 1, so the value 0 reads planetNames[1].
                if (((optMain == 2) 

                            && ((optSub > 0) 

                            && ((optSubSub == 0) 

                            && (GlobalState.SqlCache.ResearchMode == 1)))))

                {

                    ViewMenuItem.Visibility = System.Windows.Visibility.Visible;

                    ViewMenu.Visibility = System.Windows.Visibility.Visible;

                    ViewMenuItem.Header = planetNames[(optsubsubsubPlanet + 1)];

                }

                if ((optMain == 0))

                {

                    // optMain 0 uses the view menu for optSub 7 through 20 and for 26. Values 7 to
                    // 13 build the planet menu and take header text from karakaNames. Values 14 to
                    // 20 and 26 build the house menu and take it from SubGroupNames.
                    if (((optSub > 6) 

                                && (optSub < 21)) 

                                || (optSub == 26))

                    {

                        ViewMenuItem.Visibility = System.Windows.Visibility.Visible;

                        ViewMenu.Visibility = System.Windows.Visibility.Visible;

                        if (((optSub > 6) 

                                    && (optSub < 14)))

                        {

                            BuildPlanetMenu();

                            // optsubsubsubPlanet 0 gives the literal header All. A positive value
                            // n reads karakaNames[n - 1], so 1 reads the first entry.
                            if ((optsubsubsubPlanet == 0))

                            {

                                ViewMenuItem.Header = "All";

                            }

                            else

                            {

                                ViewMenuItem.Header = karakaNames[(optsubsubsubPlanet - 1)];

                            }

                        }
                        else

                        {

                            BuildHouseMenu();

                            // Same rule for the house menu: 0 gives All, and n reads
                            // SubGroupNames[n - 1].
                            if ((optsubsubsubPlanet == 0))

                            {

                                ViewMenuItem.Header = "All";

                            }

                            else

                            {

                                ViewMenuItem.Header = SubGroupNames[(optsubsubsubPlanet - 1)];

                            }

                        }

                    }
                }

                if ((optMain == 1))

                {

                    // ChartViewbox stays visible only for optSub 3, 6, 7, 9, 10 and 11: the test
                    // collapses it unless optSub is 3, 6 or 7 or lies in 9 to 11. When it stays
                    // visible, IsBusy is cleared and the play button switches to imageBargraph.
                    // For example optSub 8 collapses it and optSub 10 keeps it.
                    if (((optSub != 3) 

                                && ((optSub != 6) 

                                && ((optSub != 7) 

                                && ((optSub < 9) 

                                || (optSub >= 12))))))

                    {

                        ChartViewbox.Visibility = System.Windows.Visibility.Collapsed;

                    }
                    else

                    {

                        IsBusy = false;

                        PlayButton.Background = ((System.Windows.Media.Brush)(this.Resources["imageBargraph"]));

                    }

                    // optSub 1, 3, 6, 7 and 12 share this block, which always ends by filling the
                    // research tables and showing their list and the search button. Value 1 adds a
                    // Save button, 3 and 7 add the report editing set, and 6 adds the series set.
                    // Value 12 gets only the shared tail.
                    if (((optSub == 1) 

                                || ((optSub == 3) 

                                || ((optSub == 6) 

                                || ((optSub == 7) 

                                || (optSub == 12))))))

                    {

                        if ((optSub == 1))

                        {

                            EditButton.Visibility = System.Windows.Visibility.Visible;

                            EditButton.Content = "Save";

                        }

                        if (((optSub == 3) 

                                    || (optSub == 7)))

                        {

                            EditButton.Visibility = System.Windows.Visibility.Visible;

                            EditButton.Content = "Save";

                            // TableCaption is centred vertically each time this package shows it.
                            TableCaption.Visibility = System.Windows.Visibility.Visible;

                            TableCaption.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            StopButton.Visibility = System.Windows.Visibility.Visible;

                            Native1Button.Visibility = System.Windows.Visibility.Visible;

                            ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                            ReportColAddButton.Visibility = System.Windows.Visibility.Visible;

                            ReportColRemoveButton.Visibility = System.Windows.Visibility.Visible;

                            FillSortOnTables();

                            HourCombo.Visibility = System.Windows.Visibility.Visible;

                        }

                        // optSub 6 gets the series set: DayCombo, Undo and SearchBox, filled
                        // through FillSeriesItems, plus the report header and column add/remove
                        // buttons.
                        if ((optSub == 6))
                        {

                            IsBusy = false;

                            PlayButton.Background = ((System.Windows.Media.Brush)(this.Resources["imageBargraph"]));

                            Native1Button.Visibility = System.Windows.Visibility.Visible;

                            FillSeriesItems();

                            DayCombo.Visibility = System.Windows.Visibility.Visible;

                            UndoButton.Visibility = System.Windows.Visibility.Visible;

                            SearchBox.Visibility = System.Windows.Visibility.Visible;

                            ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                            ReportColAddButton.Visibility = System.Windows.Visibility.Visible;

                            ReportColRemoveButton.Visibility = System.Windows.Visibility.Visible;

                        }

                        // Runs for all five optSub values of this block, after any extras those
                        // values add.
                        FillResearchTables();

                        ResearchTableList.Visibility = System.Windows.Visibility.Visible;

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                    }
                    // optSub 8 shows the database table list with EditButton captioned Delete and
                    // MoveUpButton. It is the only optMain 1 case where EditButton reads Delete.
                    if ((optSub == 8))
                    {

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                        FillResearchDBTables();

                        DeleteTableList.Visibility = System.Windows.Visibility.Visible;

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        EditButton.Content = "Delete";

                        EditButton.Visibility = System.Windows.Visibility.Visible;

                        MoveUpButton.Visibility = System.Windows.Visibility.Visible;

                    }
                    // optSub 9 and 10 combine the database table list with the report editing set,
                    // but without EditButton.
                    if (((optSub == 9) 

                                || (optSub == 10)))
                    {

                        FillResearchDBTables();

                        DeleteTableList.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                        StopButton.Visibility = System.Windows.Visibility.Visible;

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                        ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                        ReportColAddButton.Visibility = System.Windows.Visibility.Visible;

                        ReportColRemoveButton.Visibility = System.Windows.Visibility.Visible;

                        FillSortOnTables();

                        HourCombo.Visibility = System.Windows.Visibility.Visible;

                    }
                    // optSub 11 combines the series set with the database table list.
                    if ((optSub == 11))
                    {

                        IsBusy = false;

                        PlayButton.Background = ((System.Windows.Media.Brush)(this.Resources["imageBargraph"]));

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                        FillSeriesItems();

                        DayCombo.Visibility = System.Windows.Visibility.Visible;

                        UndoButton.Visibility = System.Windows.Visibility.Visible;

                        SearchBox.Visibility = System.Windows.Visibility.Visible;

                        ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                        ReportColAddButton.Visibility = System.Windows.Visibility.Visible;

                        ReportColRemoveButton.Visibility = System.Windows.Visibility.Visible;

                        FillResearchDBTables();

                        DeleteTableList.Visibility = System.Windows.Visibility.Visible;

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                    }
                    // optSub 2 and 13 show the plain research table list with its caption. The
                    // test above has already collapsed ChartViewbox for both.
                    if (((optSub == 2) 

                                || (optSub == 13)))
                    {

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        FillResearchTables();

                        ResearchTableList.Visibility = System.Windows.Visibility.Visible;

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                    }
                    // optSub 0, 3 and 4 show Native1Button. optSub 0 also adds Paste, Copy
                    // captioned Detail and MoveDown, and clears the three isStatistic flags.
                    if (((optSub == 0) 

                                || ((optSub == 3) 

                                || (optSub == 4))))
                    {

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                        if ((optSub == 0))
                        {

                            PasteButton.Visibility = System.Windows.Visibility.Visible;

                            CopyButton.Visibility = System.Windows.Visibility.Visible;

                            CopyButton.Content = "Detail";

                            MoveDownButton.Visibility = System.Windows.Visibility.Visible;

                            isStatisticVisible = false;

                            isStatisticExported = false;

                            isStatisticBusy = false;

                        }

                    }
                }

                // optMain 6 follows the optMain 1 pattern with different optSub numbers and the
                // timing variants of the fill helpers. Here ChartViewbox is kept for optSub 2, 3,
                // 4, 6, 7 and 8.
                if ((optMain == 6))
                {

                    if (((optSub != 2) 

                                && ((optSub != 3) 

                                && ((optSub != 4) 

                                && ((optSub < 6) 

                                || (optSub >= 9))))))
                    {

                        ChartViewbox.Visibility = System.Windows.Visibility.Collapsed;

                    }
                    else

                    {

                        IsBusy = false;

                        PlayButton.Background = ((System.Windows.Media.Brush)(this.Resources["imageBargraph"]));

                    }

                    // The mapping here: 0 gets Save only, 2 and 4 the report editing set, 3 the
                    // series set. All of 0, 2, 3, 4 and 9 end with the timing research table list.
                    if (((optSub == 0) 

                                || ((optSub == 2) 

                                || ((optSub == 3) 

                                || ((optSub == 4) 

                                || (optSub == 9))))))
                    {

                        if ((optSub == 0))

                        {

                            EditButton.Visibility = System.Windows.Visibility.Visible;

                            EditButton.Content = "Save";

                        }

                        if (((optSub == 2) 

                                    || (optSub == 4)))

                        {

                            EditButton.Visibility = System.Windows.Visibility.Visible;

                            EditButton.Content = "Save";

                            TableCaption.Visibility = System.Windows.Visibility.Visible;

                            TableCaption.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            StopButton.Visibility = System.Windows.Visibility.Visible;

                            Native1Button.Visibility = System.Windows.Visibility.Visible;

                            ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                            ReportColAddButton.Visibility = System.Windows.Visibility.Visible;

                            ReportColRemoveButton.Visibility = System.Windows.Visibility.Visible;

                            FillSortOnTables();

                            HourCombo.Visibility = System.Windows.Visibility.Visible;

                        }

                        if ((optSub == 3))
                        {

                            IsBusy = false;

                            PlayButton.Background = ((System.Windows.Media.Brush)(this.Resources["imageBargraph"]));

                            Native1Button.Visibility = System.Windows.Visibility.Visible;

                            FillSeriesItems();

                            DayCombo.Visibility = System.Windows.Visibility.Visible;

                            UndoButton.Visibility = System.Windows.Visibility.Visible;

                            SearchBox.Visibility = System.Windows.Visibility.Visible;

                            ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                            ReportColAddButton.Visibility = System.Windows.Visibility.Visible;

                            ReportColRemoveButton.Visibility = System.Windows.Visibility.Visible;

                        }

                        FillResearchTablesForTiming();

                        ResearchTableList.Visibility = System.Windows.Visibility.Visible;

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                    }
                    // optSub 5 shows the timing database table list with EditButton captioned
                    // Delete and MoveUpButton.
                    if ((optSub == 5))
                    {

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                        FillResearchDBTablesForTiming();

                        DeleteTableList.Visibility = System.Windows.Visibility.Visible;

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        EditButton.Content = "Delete";

                        EditButton.Visibility = System.Windows.Visibility.Visible;

                        MoveUpButton.Visibility = System.Windows.Visibility.Visible;

                    }
                    // optSub 6 and 7 combine the timing database table list with the report
                    // editing set.
                    if (((optSub == 6) 

                                || (optSub == 7)))
                    {

                        FillResearchDBTablesForTiming();

                        DeleteTableList.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                        StopButton.Visibility = System.Windows.Visibility.Visible;

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                        ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                        ReportColAddButton.Visibility = System.Windows.Visibility.Visible;

                        ReportColRemoveButton.Visibility = System.Windows.Visibility.Visible;

                        FillSortOnTables();

                        HourCombo.Visibility = System.Windows.Visibility.Visible;

                    }
                    // optSub 8 combines the series set with the timing database table list.
                    if ((optSub == 8))
                    {

                        IsBusy = false;

                        PlayButton.Background = ((System.Windows.Media.Brush)(this.Resources["imageBargraph"]));

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                        FillSeriesItems();

                        DayCombo.Visibility = System.Windows.Visibility.Visible;

                        UndoButton.Visibility = System.Windows.Visibility.Visible;

                        SearchBox.Visibility = System.Windows.Visibility.Visible;

                        FillResearchDBTablesForTiming();

                        DeleteTableList.Visibility = System.Windows.Visibility.Visible;

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                        ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                        ReportColAddButton.Visibility = System.Windows.Visibility.Visible;

                        ReportColRemoveButton.Visibility = System.Windows.Visibility.Visible;

                    }
                    // optSub 1 and 10 get the plain timing research table list with its caption.
                    if (((optSub == 1) 

                                || (optSub == 10)))
                    {

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        FillResearchTablesForTiming();

                        ResearchTableList.Visibility = System.Windows.Visibility.Visible;

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                    }
                    if ((optSub == 2))
                    {

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                    }
                }

                // For optMain 4, optSub 0 is a combined research and series screen with
                // CloseButton. Of the column buttons only MoveRight and Sort are shown, while
                // MoveLeft stays collapsed.
                if ((optMain == 4))
                {

                    if ((optSub == 0))
                    {

                        IsBusy = false;

                        PlayButton.Background = ((System.Windows.Media.Brush)(this.Resources["imageBargraph"]));

                        FillResearchTables();

                        ResearchTableList.Visibility = System.Windows.Visibility.Visible;

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                        CloseButton.Visibility = System.Windows.Visibility.Visible;

                        FillSeriesItems();

                        DayCombo.Visibility = System.Windows.Visibility.Visible;

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                        UndoButton.Visibility = System.Windows.Visibility.Visible;

                        SearchBox.Visibility = System.Windows.Visibility.Visible;

                        ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                        ReportColMoveLeftButton.Visibility = System.Windows.Visibility.Collapsed;

                        ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;

                        ReportColSortButton.Visibility = System.Windows.Visibility.Visible;

                    }
                    else if (((optSub >= 1) && (optSub < 5)))
                    {

                        ViewMenuItem.Visibility = System.Windows.Visibility.Visible;

                        ViewMenu.Visibility = System.Windows.Visibility.Visible;

                        HouseMenu.Visibility = System.Windows.Visibility.Visible;

                        HouseMenuItem.Visibility = System.Windows.Visibility.Visible;

                        // Every optSub from 1 to 4 fills both the planet menu and the secondary
                        // menu from one array of at most ten grahaNames entries. Take(10) yields
                        // fewer if the collection is shorter.
                        if ((optSub == 1))
                        {

                            var menuItems = grahaNames.Take(10).ToArray();

                            FillPlanetMenu(menuItems);

                            FillSecondaryMenu(menuItems);

                        }
                        else
                        {

                            var menuItems = grahaNames.Take(10).ToArray();

                            FillPlanetMenu(menuItems);

                            FillSecondaryMenu(menuItems);

                        }

                    }
                    else if ((optSub == 22))
                    {

                        // optSub 22 only clears IsBusy and switches the play button background.
                        IsBusy = false;

                        PlayButton.Background = ((System.Windows.Media.Brush)(this.Resources["imageBargraph"]));

                    }
                }

                // optMain 5 shows Native1Button and CloseButton first for every optSub; optSub 1
                // hides both again below. ChartViewbox is kept only for optSub 3, 4, 6 and 7.
                if ((optMain == 5))
                {

                    Native1Button.Visibility = System.Windows.Visibility.Visible;

                    CloseButton.Visibility = System.Windows.Visibility.Visible;

                    if (((optSub != 3) 

                                && ((optSub != 4) 

                                && ((optSub < 6) 

                                || (optSub >= 8)))))
                    {

                        ChartViewbox.Visibility = System.Windows.Visibility.Collapsed;

                    }
                    else

                    {

                        IsBusy = false;

                        PlayButton.Background = ((System.Windows.Media.Brush)(this.Resources["imageBargraph"]));

                    }

                    // optSub 3, 4, 6 and 7 get the report editing set. 3 and 4 list research
                    // tables through FillResearchTablesForMatch, while 6 and 7 list database
                    // tables through FillResearchDBTablesForMatch.
                    if (((optSub == 3) 

                                || ((optSub == 4) 

                                || ((optSub >= 6) 

                                && (optSub < 8)))))
                    {

                        EditButton.Visibility = System.Windows.Visibility.Visible;

                        EditButton.Content = "Save";

                        TableCaption.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        StopButton.Visibility = System.Windows.Visibility.Visible;

                        Native1Button.Visibility = System.Windows.Visibility.Visible;

                        ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                        ReportColAddButton.Visibility = System.Windows.Visibility.Visible;

                        ReportColRemoveButton.Visibility = System.Windows.Visibility.Visible;

                        FillSortOnTables();

                        HourCombo.Visibility = System.Windows.Visibility.Visible;

                        if ((optSub <= 4))
                        {

                            FillResearchTablesForMatch();

                            ResearchTableList.Visibility = System.Windows.Visibility.Visible;

                        }
                        else

                        {

                            FillResearchDBTablesForMatch();

                            DeleteTableList.Visibility = System.Windows.Visibility.Visible;

                        }

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                    }
                    // optSub 1, 2, 5 and 8 get a captioned table list without the report set. The
                    // optSub < 5 test sends 1 and 2 to research tables and 5 and 8 to database
                    // tables.
                    if (((optSub == 1) 

                                || ((optSub == 2) 

                                || ((optSub == 5) 

                                || (optSub == 8)))))
                    {

                        if ((optSub == 1))

                        {

                            // Hides the Native1Button and CloseButton shown at the start of this
                            // optMain 5 block. It works only because it runs after those
                            // assignments.
                            Native1Button.Visibility = System.Windows.Visibility.Collapsed;

                            CloseButton.Visibility = System.Windows.Visibility.Collapsed;

                            EditButton.Visibility = System.Windows.Visibility.Visible;

                            EditButton.Content = "Save";

                        }

                        TableCaption.Visibility = System.Windows.Visibility.Visible;

                        TableCaption.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        if ((optSub < 5))
                        {

                            FillResearchTablesForMatch();

                            ResearchTableList.Visibility = System.Windows.Visibility.Visible;

                        }
                        else

                        {

                            FillResearchDBTablesForMatch();

                            DeleteTableList.Visibility = System.Windows.Visibility.Visible;

                        }

                        SearchButton.Visibility = System.Windows.Visibility.Visible;

                        return;

                    }
                }

            }
            else if ((gPackageType == 15))
            {

                // Package 15 always shows the list toggle with First and Prev, and adds menus and
                // footers by optMain.
                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                // For positive optMain, TopMenuItem is shown except for 1, 4 and 5, and header
                // items are cleared for 1, 3 and anything above 6. For example optMain 3 gets
                // both, optMain 2 only TopMenuItem, and optMain 0 neither.
                if ((optMain > 0))
                {

                    if (((optMain != 1) 

                                && ((optMain != 4) 

                                && (optMain != 5))))

                    {

                        TopMenuItem.Visibility = System.Windows.Visibility.Visible;

                    }

                    if (((optMain == 3) 

                                || ((optMain == 1) 

                                || (optMain > 6))))

                    {

                        HeaderMenuItem.Items.Clear();

                    }

                }

                if ((optOnOff == 1))

                {

                    ListViewbox.Visibility = System.Windows.Visibility.Collapsed;

                    AboutButton.Content = "^";

                }

                else

                {

                    ListViewbox.Visibility = System.Windows.Visibility.Visible;

                    AboutButton.Content = "P";

                }

                AboutButton.Visibility = System.Windows.Visibility.Visible;

                ListFirstButton.Visibility = System.Windows.Visibility.Visible;

                ListPrevButton.Visibility = System.Windows.Visibility.Visible;

                // optMain 1 adds the full footer set and the From/To date range controls.
                if ((optMain == 1))

                {

                    FooterOkButton.Visibility = System.Windows.Visibility.Visible;

                    FooterNextButton.Visibility = System.Windows.Visibility.Visible;

                    FooterPrevButton.Visibility = System.Windows.Visibility.Visible;

                    ResetButton.Visibility = System.Windows.Visibility.Visible;

                    ExpandButton.Visibility = System.Windows.Visibility.Visible;

                    CollapseButton.Visibility = System.Windows.Visibility.Visible;

                    FromButton.Visibility = System.Windows.Visibility.Visible;

                    ToButton.Visibility = System.Windows.Visibility.Visible;

                    RangeDatePicker.Visibility = System.Windows.Visibility.Visible;

                    // When Fixedpagelayout.IsLandscape is false, RangeDatePicker is set to today
                    // at midnight, with the same dateChangeFlag guard as the optMain 14 case of
                    // package 1. When it is true, the picker keeps its previous date.
                    if ((Fixedpagelayout.IsLandscape == false))
                    {

                        dateChangeFlag = true;

                        RangeDatePicker.SelectedDate = new DateTime(Convert.ToInt32(DateTime.Now.Year), Convert.ToInt32(DateTime.Now.Month), Convert.ToInt32(DateTime.Now.Day));

                        dateChangeFlag = false;

                    }
                }

            }
            else if ((gPackageType == 17))
            {

                // Package 17 always empties the header menu and then builds its report panels from
                // optMain.
                ToolbarPanel.Visibility = System.Windows.Visibility.Visible;

                HeaderMenuItem.Items.Clear();

                // optMain 0 and 2 show the header, footer and row panels. The next test turns
                // optMain 2 into header plus NavigationPanel by collapsing footer and row again,
                // so these two tests must keep this order.
                if (((optMain == 0) 

                            || (optMain == 2)))
                {

                    ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                    ReportFooterPanel.Visibility = System.Windows.Visibility.Visible;

                    ReportRowPanel.Visibility = System.Windows.Visibility.Visible;

                }

                if ((optMain == 2))
                {

                    NavigationPanel.Visibility = System.Windows.Visibility.Visible;

                    ReportFooterPanel.Visibility = System.Windows.Visibility.Collapsed;

                    ReportRowPanel.Visibility = System.Windows.Visibility.Collapsed;

                }

                // optMain 3 and 7 show the header, list and filter panels.
                if (((optMain == 3) 

                            || (optMain == 7)))
                {

                    ReportHeaderPanel.Visibility = System.Windows.Visibility.Visible;

                    ReportListPanel.Visibility = System.Windows.Visibility.Visible;

                    ReportFilterPanel.Visibility = System.Windows.Visibility.Visible;

                }

                // ChartViewbox is shown for optMain 1, 3, 4, 6 and 7. All but 4 set calcMode to 1
                // and switch the play button to imageBargraph. IsBusy stays true from the reset,
                // since package 17 never clears it.
                if (((optMain == 1) 

                            || ((optMain == 3) 

                            || ((optMain == 4) 

                            || ((optMain == 6) 

                            || (optMain == 7))))))
                {

                    ChartViewbox.Visibility = System.Windows.Visibility.Visible;

                    if ((optMain != 4))
                    {
                        calcMode = 1;
                        PlayButton.Background = ((System.Windows.Media.Brush)(this.Resources["imageBargraph"]));
                    }
                }
            }
        }
    }
}

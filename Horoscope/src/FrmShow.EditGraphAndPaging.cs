/*
 * Handles the edit, graph, data-scope and paging controls of FrmShow, and keeps its state in
 * shared fields rather than passing it between methods. The prediction text box switches between
 * read-only and editable. On leaving edit mode or saving, the first run of each paragraph is
 * joined into GlobalFunction.PredictionEditText. For package types 14 and 17, a click alternates
 * between grid and graph displays, and IsBusy or calcMode records which view comes next. A page
 * counter (subGroupIndex) and a dd/MM/yyyy date string (_eventDateForStatistics) are stepped and
 * handed to each RuleEditorMaster child of ContentPanel. Several handlers end by calling
 * GetPackageOnSelection after changing fields, and many return at once when
 * Fixedpagelayout.IsLandscape is true.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using DallaRa;

namespace Horoscope
{
    public partial class FrmShow : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// EditButtonClicked works as a two-state switch: 0 means read-only and 1 means editing.
        /// The first click unlocks the box, shows Cancel and stores the starting text in
        /// birthPlace. The next click joins the paragraphs, offers to save if the text changed,
        /// then locks the box again. Any non-zero value takes the leaving branch.
        /// </summary>
        private void ToggleEditMode(object sender, RoutedEventArgs e)
        {
            if (EditButtonClicked == 0)
            {
                // IsReadOnly and Focusable change together, so the box takes keyboard focus only
                // while it is editable. The else branch reverses both.
                predictionView.PredictionTextBox.IsReadOnly = false;
                predictionView.PredictionTextBox.Focusable = true;
                EditButtonClicked = 1;
                CancelButton.Visibility = System.Windows.Visibility.Visible;
                // The label reads EditOff while editing, and the leaving branch puts EditON back.
                EditButton2.Content = "EditOff";
                // Keeps the first run of each paragraph, joined with CRLF like the text built
                // below. The save prompt below compares against it. The casts assume every block
                // is a Paragraph whose first inline is a Run. Any other block or inline type throws here.
                birthPlace = string.Join("\r\n", predictionView.PredictionDocument.Blocks.Select(b => ((Run)((Paragraph)b).Inlines.FirstInline).Text));
            }
            else
            {
                // PredictionEditText is emptied first because the loop below appends to it, and
                // without this it would keep text from an earlier call.
                string transferedTextToDatabase = "";
                DallaRa.GlobalFunction.PredictionEditText = transferedTextToDatabase;



                // Each block adds only the text of its first Run, and later inlines of the same
                // paragraph are left out. CRLF goes between blocks but not after the last. For
                // example, paragraphs a, b and c give "a\r\nb\r\nc", and a document with no blocks
                // gives an empty string.
                for (int i = 0; i < predictionView.PredictionDocument.Blocks.Count; i++)
                {
                    DallaRa.GlobalFunction.PredictionEditText += ((Run)((Paragraph)predictionView.PredictionDocument.Blocks.ElementAt(i)).Inlines.FirstInline).Text;
                    if (i < predictionView.PredictionDocument.Blocks.Count - 1)
                    {
                        DallaRa.GlobalFunction.PredictionEditText += "\r\n";
                    }
                }

                // The save prompt appears only when the joined text differs from the
                // text kept on entering edit mode. The default button is No, so
                // Enter keeps the text unsaved.
                if (DallaRa.GlobalFunction.PredictionEditText != birthPlace)
                {
                    if (System.Windows.MessageBox.Show("Prediction Text has been changed." + " Do you want to save it?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        // PredictionEditFlag is set before GetPackageOnSelection runs. On No, or
                        // when the text is unchanged, neither happens here, but PredictionEditText
                        // still holds the joined edited text.
                        DallaRa.GlobalFunction.PredictionEditFlag = true;
                        GetPackageOnSelection();
                    }
                }
                // The box is locked again whether or not the user chose to save, and its contents
                // are not reset, so the edited text stays on screen either way.
                predictionView.PredictionTextBox.IsReadOnly = true;
                predictionView.PredictionTextBox.Focusable = false;
                EditButtonClicked = 0;
                CancelButton.Visibility = System.Windows.Visibility.Collapsed;
                EditButton2.Content = "EditON";
            }
        }

        /// <summary>
        /// Moves the working date back to LocalActiveSet.DOB and refreshes in a way that depends on
        /// gPackageType. ForceRun is set on planetDegreeView before anything else, so it is already
        /// set when the refresh calls below run.
        /// </summary>
        private void ResetToBirthDate(object sender, RoutedEventArgs e)
        {
            CurrentDate = LocalActiveSet.DOB;
            planetDegreeView.ForceRun = true;
            // dateChangeFlag is true only while SelectedDate is assigned. The DatePicker raises
            // its change event during that assignment, so a handler running then can see the flag
            // set.
            dateChangeFlag = true;
            // Only the year, month and day of DOB go into the picker, so any time of day is
            // dropped from the selected date.
            dtEventDate.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
            dateChangeFlag = false;
            // Package 12 with optMain 1, or package 15, refreshes through GetPackageOnSelection.
            // Package 8 calls SetPanchangData2 and then either the dasha date calculation (optMain
            // 4) or RefreshView. Any other package type only gets CurrentDate and the picker
            // updated.
            if ((gPackageType == 12 && optMain == 1) || gPackageType == 15)
            {
                settingType = 1;
                // Dashadate takes the picker value, which is DOB at midnight because of the
                // date-only constructor above.
                GlobalFunction.Dashadate = dtEventDate.SelectedDate.Value;
                GetPackageOnSelection();
            }
            else if (gPackageType == 8)
            {
                SetPanchangData2();
                if (optMain == 4)
                {
                    VRPObj.Calculate_Dasha_Date();
                }
                else
                {
                    RefreshView();
                }
            }
        }
        /// <summary>
        /// Leaves edit mode untouched: EditButtonClicked, the read-only state, Cancel and the
        /// button label stay as they were, so the user can keep editing after saving.
        /// </summary>
        private void SavePredictionText(object sender, RoutedEventArgs e)
        {
            // This is the same joining as the edit toggle, but with no prompt and no change check.
            // The flag is always set and a refresh always follows.
            string transferedTextToDatabase = "";
            DallaRa.GlobalFunction.PredictionEditText = transferedTextToDatabase;
            for (int i = 0; i < predictionView.PredictionDocument.Blocks.Count; i++)
            {
                DallaRa.GlobalFunction.PredictionEditText += ((Run)((Paragraph)predictionView.PredictionDocument.Blocks.ElementAt(i)).Inlines.FirstInline).Text;

                if (i < predictionView.PredictionDocument.Blocks.Count - 1)
                {
                    DallaRa.GlobalFunction.PredictionEditText += "\r\n";
                }
            }
            DallaRa.GlobalFunction.PredictionEditFlag = true;
            GetPackageOnSelection();
        }

        /// <summary>
        /// Returns birthYear, which SetGraphMode and ToggleGraphMode use here as a 0 or non-zero
        /// display switch.
        /// </summary>
        internal int GetGraphMode()
        {
            return birthYear;
        }

        /// <summary>
        /// Any non-zero value turns planets and aspects on in chartView, and only 0 turns them off,
        /// so SetGraphMode(2) behaves like SetGraphMode(1). chartView is created here when null, so
        /// both flags always have a chart to land on.
        /// </summary>
        internal void SetGraphMode(int value)
        {
            birthYear = value;
            if (birthYear == 0) RowsResetFlag = false;
            else RowsResetFlag = true;

            if (this.chartView == null) chartView = new LeoChart();
            chartView.ShowPlanets = RowsResetFlag;
            chartView.ShowAspects = RowsResetFlag;
        }

        /// <summary>
        /// Does nothing in landscape layout. Otherwise it clears ChartDesignTable rows, flips
        /// birthYear between 0 and 1, applies the mode and calls GetPackageOnSelection. The button
        /// text comes from rulingPlanetNames, index 1 when the flags are on and index 0 when off,
        /// so that array needs at least two entries.
        /// </summary>
        private void ToggleGraphMode(object sender, RoutedEventArgs e)
        {
            if (Fixedpagelayout.IsLandscape == true) return;
            // Rows are cleared before GetPackageOnSelection runs, so that call starts from an
            // empty ChartDesignTable.
            GlobalState.ChartDesignTable.Rows.Clear();
            // Any non-zero value, not only 1, flips to 0.
            if (birthYear == 0) birthYear = 1;
            else birthYear = 0;
            SetGraphMode(birthYear);
            GetPackageOnSelection();
            if (this.RowsResetFlag == true)
            {
                btnGrOrTb.Content = rulingPlanetNames[1];
            }
            else
            {
                btnGrOrTb.Content = rulingPlanetNames[0];
            }
        }

        /// <summary>
        /// For package 14, IsBusy chooses the direction: true puts grid displays into the
        /// Research_Control, and false puts in leoBarGraph1 with the report column controls. IsBusy
        /// is then inverted, so successive clicks alternate. For package 17, calcMode alternates
        /// instead. In landscape layout, and for other package types, nothing happens.
        /// </summary>
        public void btnGraphorGrid_Click(object sender, RoutedEventArgs e)
        {
            if (Fixedpagelayout.IsLandscape == true) return;

            if (gPackageType == 14)
            {
                // When DayCombo is at index 0, the click is dropped before any button is hidden or
                // the box is read.
                if (DayCombo.SelectedIndex == 0) return;
                byte intSmoothFactor = 10;
                // An empty box keeps the smoothing factor at 10. Any other text must be a whole
                // number from 0 to 255, or a message is shown and nothing changes.
                if (SearchBox.Text != "" && !byte.TryParse(SearchBox.Text, out intSmoothFactor)) { MessageBox.Show("Enter a number from 0 to 255."); return; }
                // FindAncestor is given this control. When it returns null, Redo and Clear are
                // still hidden below, but no display changes and IsBusy keeps its value.
                Research_Control rc = PageFinder.FindAncestor<Research_Control>(this);
                // Redo and Clear are hidden up front. Only the optMain 4 / optSub 22 case on the
                // bar graph side makes them visible again.
                RedoButton.Visibility = System.Windows.Visibility.Collapsed;
                ClearButton.Visibility = System.Windows.Visibility.Collapsed;

                if (rc != null)
                {
                    // True leads to the grid side with ScrollFlag 3, and false to the bar graph
                    // side with ScrollFlag 1.
                    if (IsBusy == true)
                    {
                        ScrollFlag = 3;
                        // The optMain/optSub tests run in a fixed order, and each matching block
                        // jumps to End, so only the first match draws anything. For example,
                        // optMain 1 with optSub 9 calls BuildChart, and optSub 10 calls
                        // DrawSeriesChart.
                        if (optMain == 1)
                        {
                            if (optSub == 3 || optSub == 7 || optSub == 9 || optSub == 10)
                            {
                                rc.ControlVisibility(rc.leoGridDisplay, 1);
                                isLargeRange = false;
                                isGraphMode = false;
                                if (optSub == 3 || optSub == 9)
                                {
                                    // The chart gets 1 and totalRows as its range, and pageSize
                                    // becomes totalRows, so the whole row set is treated as one
                                    // page.
                                    BuildChart(ref rc, 1, totalRows, false, false);
                                }
                                else
                                {
                                    DrawSeriesChart(ref rc, 1, totalRows, false, false);
                                }
                                brdrDailyWeeklyMonthly.Visibility = System.Windows.Visibility.Collapsed;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                                pageSize = totalRows;
                                goto End;
                            }
                        }

                        if (optMain == 1)
                        {
                            if (optSub == 6 || optSub == 11)
                            {
                                isDataLoaded = true;
                                rc.ControlVisibility(rc.leoGridDisplay, 1);
                                isLargeRange = false;
                                isGraphMode = false;
                                // isDataLoaded is set before the monthly bar chart is drawn. On
                                // this side the chart gets rangeStart and rangeEnd, whereas the
                                // overload taking rc passes 1 and totalRows in the same place.
                                DrawMonthlyBarChart(ref rc, rangeStart, rangeEnd, false, selectedMonthLabel, TableGraphComb, false);
                                brdrDailyWeeklyMonthly.Visibility = System.Windows.Visibility.Collapsed;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                                pageSize = totalRows;
                                goto End;
                            }
                        }

                        // optMain 6 repeats the optMain 1 handling under other optSub numbers: 2
                        // and 6 build charts, 4 and 7 draw series, and 3 and 8 draw the monthly
                        // bar chart.
                        if (optMain == 6)
                        {
                            if (optSub == 2 || optSub == 4 || optSub == 6 || optSub == 7)
                            {
                                rc.ControlVisibility(rc.leoGridDisplay, 1);
                                isLargeRange = false;
                                isGraphMode = false;
                                if (optSub == 2 || optSub == 6)
                                {
                                    BuildChart(ref rc, 1, totalRows, false, false);
                                }
                                else
                                {
                                    DrawSeriesChart(ref rc, 1, totalRows, false, false);
                                }
                                brdrDailyWeeklyMonthly.Visibility = System.Windows.Visibility.Collapsed;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                                pageSize = totalRows;
                                goto End;
                            }
                        }

                        if (optMain == 6)
                        {
                            if (optSub == 3 || optSub == 8)
                            {
                                isDataLoaded = true;
                                rc.ControlVisibility(rc.leoGridDisplay, 1);
                                isLargeRange = false;
                                isGraphMode = false;
                                DrawMonthlyBarChart(ref rc, rangeStart, rangeEnd, false, selectedMonthLabel, TableGraphComb, false);
                                brdrDailyWeeklyMonthly.Visibility = System.Windows.Visibility.Collapsed;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                                pageSize = totalRows;
                                goto End;
                            }
                        }

                        // The two optMain 4 cases reach End by leaving the if chain instead of
                        // jumping, and pageSize is left unchanged on this side. Neither case calls
                        // ControlVisibility.
                        if (optMain == 4 && optSub == 0)
                        {
                            isLargeRange = false;
                            ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                            // The smoothing rewrites TableGraphComb by reference before the paired
                            // chart reads it. It uses intSmoothFactor from the box, or 10 when the
                            // box is empty.
                            rc.PairedGraphAfterSmooth(ref TableGraphComb, dataGrid, intSmoothFactor, pairStart, intPeriodForSum, pairOffset);
                            DrawPairedBarChart(ref rc, rangeStart, rangeEnd, false, selectedMonthLabel, TableGraphComb);
                        }
                        else if (optMain == 4 && optSub == 22)
                        {
                            isLargeRange = false;
                            ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                            // The paired and Ashtakoot charts get false as their fourth argument
                            // here and true on the bar graph side.
                            DrawAshtakootChart2(ref rc, rangeStart, rangeEnd, false, TableGraphComb);
                        }
                        else
                        {
                            // optMain 5 with optSub 3 or 4 uses leoGridDisplayTotal. Any
                            // combination not matched so far, including optMain 5 with another
                            // optSub, ends by showing leoGridDisplayPlanet through the
                            // one-argument call.
                            if (optMain == 5)
                            {
                                if (optSub == 3 || optSub == 4)
                                {
                                    rc.ControlVisibility(rc.leoGridDisplayTotal, 1);
                                    isLargeRange = false;
                                    isGraphMode = false;
                                    if (optSub == 3)
                                    {
                                        // optSub 3 draws the grand total chart and optSub 4 the
                                        // test total chart, both over rows 1 to totalRows.
                                        DrawGrandTotalChart(ref rc, 1, totalRows, false, false);
                                    }
                                    else
                                    {
                                        DrawTestTotalChart(ref rc, 1, totalRows, false, false);
                                    }
                                    brdrDailyWeeklyMonthly.Visibility = System.Windows.Visibility.Collapsed;
                                    ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                                    pageSize = totalRows;
                                    goto End;
                                }
                            }
                            rc.ControlVisibility(rc.leoGridDisplayPlanet);
                        }
                    // Every grid path arrives here, so PlayButton gets the bar graph image once
                    // for all of them. The bar graph side sets the grid image instead.
                    End:
                        PlayButton.Background = this.Resources["imageBargraph"] as ImageBrush;
                    }
                    else
                    {
                        // The same optMain/optSub order picks the case here. Most matches show
                        // leoBarGraph1 with argument 2 and make the report column panel and its
                        // move-right and sort buttons visible.
                        ScrollFlag = 1;
                        if (optMain == 1)
                        {
                            if (optSub == 3 || optSub == 7 || optSub == 9 || optSub == 10)
                            {
                                // For these optSub values no chart is drawn on this side; only the
                                // display and the report column controls change.
                                rc.ControlVisibility(rc.leoBarGraph1, 2);
                                isLargeRange = false;
                                isGraphMode = false;
                                pageSize = totalRows;
                                ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                                goto End1;
                            }
                        }
                        if (optMain == 1)
                        {
                            if (optSub == 6 || optSub == 11)
                            {
                                rc.ControlVisibility(rc.leoBarGraph1, 2);
                                isLargeRange = false;
                                isGraphMode = false;
                                pageSize = totalRows;
                                ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                                // The monthly bar chart gets true as its fourth argument and
                                // isGraphMode, which is always false at this point because it was
                                // set two steps above.
                                DrawMonthlyBarChart(ref rc, rangeStart, rangeEnd, true, selectedMonthLabel, TableGraphComb, isGraphMode);
                                goto End1;
                            }
                        }
                        if (optMain == 6)
                        {
                            if (optSub == 2 || optSub == 4 || optSub == 6 || optSub == 7)
                            {
                                rc.ControlVisibility(rc.leoBarGraph1, 2);
                                isLargeRange = false;
                                isGraphMode = false;
                                pageSize = totalRows;
                                ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                                goto End1;
                            }
                        }
                        if (optMain == 6)
                        {
                            if (optSub == 3 || optSub == 8)
                            {
                                rc.ControlVisibility(rc.leoBarGraph1, 2);
                                isLargeRange = false;
                                isGraphMode = false;
                                pageSize = totalRows;
                                ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                                DrawMonthlyBarChart(ref rc, rangeStart, rangeEnd, true, selectedMonthLabel, TableGraphComb, isGraphMode);
                                goto End1;
                            }
                        }

                        // This case shows the report column controls and sets pageSize. It then
                        // smooths TableGraphComb and draws the paired chart, as on the grid side.
                        if (optMain == 4 && optSub == 0)
                        {
                            isLargeRange = false;
                            ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                            ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                            ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                            pageSize = totalRows;

                            rc.PairedGraphAfterSmooth(ref TableGraphComb, dataGrid, intSmoothFactor, pairStart, intPeriodForSum, pairOffset);
                            DrawPairedBarChart(ref rc, rangeStart, rangeEnd, true, selectedMonthLabel, TableGraphComb);
                        }
                        else if (optMain == 4 && optSub == 22)
                        {
                            // Only this case shows Redo and Clear again and sets isStatisticLocked
                            // to false. It makes the report column panel visible but leaves the
                            // move-right and sort buttons as they were.
                            isLargeRange = false;
                            ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                            pageSize = totalRows;
                            DrawAshtakootChart2(ref rc, rangeStart, rangeEnd, true, TableGraphComb);
                            RedoButton.Visibility = System.Windows.Visibility.Visible;
                            ClearButton.Visibility = System.Windows.Visibility.Visible;
                            isStatisticLocked = false;
                        }
                        else
                        {
                            if (optMain == 5)
                            {
                                if (optSub == 3 || optSub == 4)
                                {
                                    rc.ControlVisibility(rc.leoBarGraph1, 2);
                                    isLargeRange = false;
                                    isGraphMode = false;
                                    pageSize = totalRows;
                                    ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                                    ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                                    ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                                    goto End1;
                                }
                            }
                            // Unmatched combinations end with leoBarGraph1 shown through the
                            // one-argument call, and no chart is drawn here.
                            rc.ControlVisibility(rc.leoBarGraph1);
                        }
                    End1:
                        PlayButton.Background = this.Resources["imageGrid"] as ImageBrush;
                    }
                    // IsBusy is inverted only when a Research_Control was found, so the next click
                    // takes the other side.
                    IsBusy = !IsBusy;
                    return;
                }
            }
            else if (gPackageType == 17)
            {
                // calcMode alternates between 0 and 1 and is set before ShowStatisticsModule runs.
                // PlayButton then gets the image for the opposite view.
                if (calcMode == 0)
                {
                    calcMode = 1;
                    ShowStatisticsModule();
                    PlayButton.Background = this.Resources["imageBargraph"] as ImageBrush;
                }
                else
                {
                    calcMode = 0;
                    ShowStatisticsModule();
                    PlayButton.Background = this.Resources["imageGrid"] as ImageBrush;
                }
                // IsBusy is inverted here as well, even though this branch never reads it.
                IsBusy = !IsBusy;
            }

        }

        /// <summary>
        /// Runs the package 14 and 17 logic with rc supplied by the caller. It has no landscape
        /// check, no DayCombo check and no hiding of Redo and Clear. On the grid side, the monthly
        /// bar chart gets 1 and totalRows instead of rangeStart and rangeEnd.
        /// </summary>
        public void btnGraphorGrid_Click(Research_Control rc)
        {
            if (gPackageType == 14)
            {
                byte intSmoothFactor = 10;
                // An empty box keeps 10. Any other text must be a byte value from 0 to 255, or a
                // message is shown and nothing changes.
                if (SearchBox.Text != "" && !byte.TryParse(SearchBox.Text, out intSmoothFactor)) { MessageBox.Show("Enter a number from 0 to 255."); return; }
                // A null rc leaves package 14 with only the box parsed: no display change and no
                // IsBusy flip.
                if (rc != null)
                {
                    if (IsBusy == true)
                    {
                        ScrollFlag = 3;
                        if (optMain == 1)
                        {
                            if (optSub == 3 || optSub == 7 || optSub == 9 || optSub == 10)
                            {
                                rc.ControlVisibility(rc.leoGridDisplay, 1);
                                isLargeRange = false;
                                isGraphMode = false;
                                if (optSub == 3 || optSub == 9)
                                {
                                    BuildChart(ref rc, 1, totalRows, false, false);
                                }
                                else
                                {
                                    DrawSeriesChart(ref rc, 1, totalRows, false, false);
                                }
                                brdrDailyWeeklyMonthly.Visibility = System.Windows.Visibility.Collapsed;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                                pageSize = totalRows;
                                goto End;
                            }
                        }

                        if (optMain == 1)
                        {
                            if (optSub == 6 || optSub == 11)
                            {
                                isDataLoaded = true;
                                rc.ControlVisibility(rc.leoGridDisplay, 1);
                                isLargeRange = false;
                                isGraphMode = false;
                                // Here the range passed is 1 to totalRows, not rangeStart to
                                // rangeEnd as in the click handler.
                                DrawMonthlyBarChart(ref rc, 1, totalRows, false, selectedMonthLabel, TableGraphComb, false);
                                brdrDailyWeeklyMonthly.Visibility = System.Windows.Visibility.Collapsed;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                                pageSize = totalRows;
                                goto End;
                            }
                        }

                        if (optMain == 6)
                        {
                            if (optSub == 2 || optSub == 4 || optSub == 6 || optSub == 7)
                            {
                                rc.ControlVisibility(rc.leoGridDisplay, 1);
                                isLargeRange = false;
                                isGraphMode = false;
                                if (optSub == 2 || optSub == 6)
                                {
                                    BuildChart(ref rc, 1, totalRows, false, false);
                                }
                                else
                                {
                                    DrawSeriesChart(ref rc, 1, totalRows, false, false);
                                }
                                brdrDailyWeeklyMonthly.Visibility = System.Windows.Visibility.Collapsed;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                                pageSize = totalRows;
                                goto End;
                            }
                        }

                        if (optMain == 6)
                        {
                            if (optSub == 3 || optSub == 8)
                            {
                                isDataLoaded = true;
                                rc.ControlVisibility(rc.leoGridDisplay, 1);
                                isLargeRange = false;
                                isGraphMode = false;
                                DrawMonthlyBarChart(ref rc, 1, totalRows, false, selectedMonthLabel, TableGraphComb, false);
                                brdrDailyWeeklyMonthly.Visibility = System.Windows.Visibility.Collapsed;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                                pageSize = totalRows;
                                goto End;
                            }
                        }

                        if (optMain == 4 && optSub == 0)
                        {
                            isLargeRange = false;
                            ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                            rc.PairedGraphAfterSmooth(ref TableGraphComb, dataGrid, intSmoothFactor, pairStart, intPeriodForSum, pairOffset);
                            DrawPairedBarChart(ref rc, rangeStart, rangeEnd, false, selectedMonthLabel, TableGraphComb);
                        }
                        else if (optMain == 4 && optSub == 22)
                        {
                            isLargeRange = false;
                            ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                            DrawAshtakootChart2(ref rc, rangeStart, rangeEnd, false, TableGraphComb);
                        }
                        else
                        {
                            if (optMain == 5)
                            {
                                if (optSub == 3 || optSub == 4)
                                {
                                    rc.ControlVisibility(rc.leoGridDisplayTotal, 1);
                                    isLargeRange = false;
                                    isGraphMode = false;
                                    if (optSub == 3)
                                    {
                                        DrawGrandTotalChart(ref rc, 1, totalRows, false, false);
                                    }
                                    else
                                    {
                                        DrawTestTotalChart(ref rc, 1, totalRows, false, false);
                                    }
                                    brdrDailyWeeklyMonthly.Visibility = System.Windows.Visibility.Collapsed;
                                    ReportColumnPanel.Visibility = System.Windows.Visibility.Collapsed;
                                    pageSize = totalRows;
                                    goto End;
                                }
                            }
                            rc.ControlVisibility(rc.leoGridDisplayPlanet);
                        }
                    End:
                        PlayButton.Background = this.Resources["imageBargraph"] as ImageBrush;
                    }
                    else
                    {
                        ScrollFlag = 1;
                        if (optMain == 1)
                        {
                            if (optSub == 3 || optSub == 7 || optSub == 9 || optSub == 10)
                            {
                                rc.ControlVisibility(rc.leoBarGraph1, 2);
                                isLargeRange = false;
                                isGraphMode = false;
                                pageSize = totalRows;
                                ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                                goto End1;
                            }
                        }
                        if (optMain == 1)
                        {
                            if (optSub == 6 || optSub == 11)
                            {
                                // On this side, the monthly cases of this overload set
                                // isDataLoaded and switch the display without redrawing the
                                // monthly bar chart.
                                isDataLoaded = true;
                                rc.ControlVisibility(rc.leoBarGraph1, 2);
                                isLargeRange = false;
                                isGraphMode = false;
                                pageSize = totalRows;
                                ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                                goto End1;
                            }
                        }
                        if (optMain == 6)
                        {
                            if (optSub == 2 || optSub == 4 || optSub == 6 || optSub == 7)
                            {
                                rc.ControlVisibility(rc.leoBarGraph1, 2);
                                isLargeRange = false;
                                isGraphMode = false;
                                pageSize = totalRows;
                                ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                                goto End1;
                            }
                        }
                        if (optMain == 6)
                        {
                            if (optSub == 3 || optSub == 8)
                            {
                                isDataLoaded = true;
                                rc.ControlVisibility(rc.leoBarGraph1, 2);
                                isLargeRange = false;
                                isGraphMode = false;
                                pageSize = totalRows;
                                ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                                ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                                goto End1;
                            }
                        }

                        if (optMain == 4 && optSub == 0)
                        {
                            isLargeRange = false;
                            ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                            ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                            ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                            pageSize = totalRows;
                            rc.PairedGraphAfterSmooth(ref TableGraphComb, dataGrid, intSmoothFactor, pairStart, intPeriodForSum, pairOffset);
                            DrawPairedBarChart(ref rc, rangeStart, rangeEnd, true, selectedMonthLabel, TableGraphComb);
                        }
                        else if (optMain == 4 && optSub == 22)
                        {
                            // In this overload the optMain 4 / optSub 22 case shows the move-right
                            // and sort buttons. It does not show Redo and Clear, and
                            // isStatisticLocked keeps its value.
                            isLargeRange = false;
                            ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                            ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                            ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                            pageSize = totalRows;
                            DrawAshtakootChart2(ref rc, rangeStart, rangeEnd, true, TableGraphComb);
                        }
                        else
                        {
                            if (optMain == 5)
                            {
                                if (optSub == 3 || optSub == 4)
                                {
                                    rc.ControlVisibility(rc.leoBarGraph1, 2);
                                    isLargeRange = false;
                                    isGraphMode = false;
                                    pageSize = totalRows;
                                    ReportColMoveRightButton.Visibility = System.Windows.Visibility.Visible;
                                    ReportColSortButton.Visibility = System.Windows.Visibility.Visible;
                                    ReportColumnPanel.Visibility = System.Windows.Visibility.Visible;
                                    goto End1;
                                }
                            }
                            rc.ControlVisibility(rc.leoBarGraph1);
                        }
                    End1:
                        PlayButton.Background = this.Resources["imageGrid"] as ImageBrush;
                    }
                    // As in the click handler, the flip happens only on the package 14 path with a
                    // non-null rc.
                    IsBusy = !IsBusy;
                    return;
                }
            }
            else if (gPackageType == 17)
            {
                if (calcMode == 0)
                {
                    calcMode = 1;
                    ShowStatisticsModule();
                    PlayButton.Background = this.Resources["imageBargraph"] as ImageBrush;
                }
                else
                {
                    calcMode = 0;
                    ShowStatisticsModule();
                    PlayButton.Background = this.Resources["imageGrid"] as ImageBrush;
                }
                IsBusy = !IsBusy;
            }
        }

        /// <summary>
        /// Restores the report area to a scrollable layout: fill stretch, scroll bars shown as
        /// needed and FlagScroll "H". ContentPanel is pointed back at ReportTablePanel, which is
        /// the panel that ProcessAllRules and ApplyStatisticsRules search for rule editors.
        /// </summary>
        private void ResetScrollLayout()
        {
            ReportTableViewbox.Stretch = Stretch.Fill;
            ContentScrollViewer.Visibility = Visibility.Visible;
            // With CanContentScroll true, the ScrollViewer scrolls by the panel's logical units
            // when the panel supports them, instead of by pixels.
            ContentScrollViewer.CanContentScroll = true;
            FlagScroll = "H";
            ContentScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            ContentScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            ContentPanel = ReportTablePanel;
        }

        /// <summary>
        /// The setter stores the value in calcStep. 0 clears isSetGraph; any other value sets it
        /// and also sets TableChartGraphCounter to 2. The getter rebuilds calcStep from isSetGraph,
        /// so it always returns 0 or 1: setting 5 reads back as 1.
        /// </summary>
        public int SetGraphDisplayFlag
        {
            set
            {
                calcStep = value;
                if (calcStep == 0)
                {
                    isSetGraph = false;
                }
                else
                {
                    isSetGraph = true;
                    TableChartGraphCounter = 2;
                }
            }
            get
            {
                if (isSetGraph == false) calcStep = 0;
                else calcStep = 1;
                return calcStep;
            }
        }

        /// <summary>
        /// In landscape layout this returns before isCalcRunning is touched. Otherwise, while
        /// isCalcRunning is false, a change only sets that flag. After that, each change copies
        /// chk_urv's index into GraphIndex and planetDegreeView and calls GetPackageOnSelection.
        /// </summary>
        private void OnPlanetDegreeChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Fixedpagelayout.IsLandscape == true) return;

            if (isCalcRunning == true)
            {
                // planetDegreeView is created when null, so SetGraphIndex always has an object to
                // call.
                if (planetDegreeView == null) { planetDegreeView = new LeoPlanetDegree(); }
                GraphIndex = chk_urv.SelectedIndex;
                planetDegreeView.SetGraphIndex(chk_urv.SelectedIndex);
                GetPackageOnSelection();
            }
            isCalcRunning = true;
        }

        /// <summary>
        /// m_blnflag alternates: true shows "All Data" and false shows "Set Data".
        /// GetPackageOnSelection runs after either change.
        /// </summary>
        private void ToggleDataScope(object sender, RoutedEventArgs e)
        {
            if (m_blnflag == false)
            {
                AddButton.Content = "All Data";
                m_blnflag = true;
            }
            else
            {
                AddButton.Content = "Set Data";
                m_blnflag = false;
            }
            GetPackageOnSelection();
        }

        /// <summary>
        /// Returns calcIndex, which SetChartIndex uses as a 0 or non-zero switch for chart labels.
        /// </summary>
        internal int GetChartIndex()
        {
            return calcIndex;
        }

        /// <summary>
        /// Any non-zero value turns labels on in chartView, and 0 turns them off. chartView is
        /// created here when null so the flag has a target.
        /// </summary>
        internal void SetChartIndex(int value)
        {
            calcIndex = value;
            if (calcIndex == 0) SecondaryResetFlag = false;
            else SecondaryResetFlag = true;
            if (this.chartView == null) chartView = new LeoChart();
            chartView.ShowLabels = SecondaryResetFlag;
        }
        private void OnUnusedSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Does nothing in landscape layout. The clicked MenuItem's Tag must hold a boxed int, or
        /// the cast throws. It indexes the names that ExpandTemplateSegments returns for the
        /// AstroTransitHouseOptNm string, so it must be below that array's length. The header is
        /// updated before GetPackageOnSelection runs.
        /// </summary>
        private void OnTransitHouseOptionClick(object sender, MouseButtonEventArgs e)
        {
            if (Fixedpagelayout.IsLandscape == true) return;

            TransitHseOption = (int)((MenuItem)sender).Tag;
            string Name = cLanguage.GetString("AstroTransitHouseOptNm");
            string[] houseOptionNames = GlobalState.ExpandTemplateSegments(Name, ref cLanguage);
            ToolBarTransitMainButtonHouse.Header = houseOptionNames[TransitHseOption];
            GetPackageOnSelection();
        }

        /// <summary>
        /// Each direct child of ContentPanel whose type is exactly RuleEditorMaster processes the
        /// page number shown in ReportStatusLabel; subclasses fail the exact type test. OutputLabel
        /// ends up with the output of the last editor processed, or is left unchanged when there is
        /// none.
        /// </summary>
        private void ProcessAllRules(object sender, RoutedEventArgs e)
        {
            string s = "";
            for (int i = 0; i < ContentPanel.Children.Count; i++)
            {
                if (ContentPanel.Children[i].GetType() == typeof(RuleEditorMaster))
                {
                    RuleEditorMaster mm = (RuleEditorMaster)ContentPanel.Children[i];

                    // The page number is read back from the label, so the label must hold a whole
                    // number. The paging handlers below always write subGroupIndex there before
                    // calling this.
                    mm.CallProcessRules(Convert.ToInt32(ReportStatusLabel.Content), out s);
                    OutputLabel.Content = s;

                }
            }
        }

        /// <summary>
        /// Stops at 1. The label and rules are refreshed even when already on page 1, and sender
        /// and args are passed as null because ProcessAllRules does not read them.
        /// </summary>
        private void PreviousPage(object sender, RoutedEventArgs e)
        {
            if (subGroupIndex > 1)
            {
                subGroupIndex--;
            }
            ReportStatusLabel.Content = subGroupIndex.ToString();
            ProcessAllRules(null, null);
        }

        /// <summary>
        /// Always sets page 1, however far along the counter was.
        /// </summary>
        private void FirstPage(object sender, RoutedEventArgs e)
        {
            subGroupIndex = 1;
            ReportStatusLabel.Content = subGroupIndex.ToString();
            ProcessAllRules(null, null);
        }

        /// <summary>
        /// Moves ahead 100 pages, capped at groupIndex. With groupIndex 300, page 50 goes to 150,
        /// and page 250 goes to 300 because 250 is not below 200.
        /// </summary>
        private void FastForwardPage(object sender, RoutedEventArgs e)
        {
            if (subGroupIndex < groupIndex - 100)
            {
                subGroupIndex = subGroupIndex + 100;
            }
            else
            {
                subGroupIndex = groupIndex;
            }
            ReportStatusLabel.Content = subGroupIndex.ToString();
            ProcessAllRules(null, null);
        }

        /// <summary>
        /// Moves back 10 pages, never below 1. Page 25 gives 15, page 8 gives 1, and page 10 also
        /// gives 1 because the test is strictly greater than 10.
        /// </summary>
        private void FastRewindPage(object sender, RoutedEventArgs e)
        {
            if (subGroupIndex > 10)
            {
                subGroupIndex = subGroupIndex - 10;
            }
            else
            {
                subGroupIndex = 1;
            }
            ReportStatusLabel.Content = subGroupIndex.ToString();
            ProcessAllRules(null, null);
        }

        /// <summary>
        /// Returns at once when ContentPanel is null. Otherwise each RuleEditorMaster child gets
        /// Native1Button's content, which must convert to an int, and the dd/MM/yyyy date string.
        /// </summary>
        private void ApplyStatisticsRules()
        {
            if (null == ContentPanel) return;
            for (int i = 0; i < ContentPanel.Children.Count; i++)
            {
                if (ContentPanel.Children[i].GetType() == typeof(RuleEditorMaster))
                {
                    RuleEditorMaster mm = (RuleEditorMaster)ContentPanel.Children[i];
                    mm.CallProcessRules(Convert.ToInt32(Native1Button.Content), _eventDateForStatistics);
                }
            }
        }

        /// <summary>
        /// Ignored while isEventSaved is true. The date is kept as text in dd/MM/yyyy form, and the
        /// stepping handlers below parse it back by splitting on '/'.
        /// </summary>
        private void OnStatisticsDateSelected(object sender, SelectionChangedEventArgs e)
        {
            if (isEventSaved == true) return;
            this._eventDateForStatistics = BirthDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
            Cart_LastEventDateDate.Content = _eventDateForStatistics;
            ApplyStatisticsRules();
        }

        private void PreviousYear(object sender, RoutedEventArgs e)
        {
            // Parts 2, 1 and 0 of the split are year, month and day, matching the dd/MM/yyyy
            // format written by every handler here.
            DateTime myDate = new DateTime(Convert.ToInt32(_eventDateForStatistics.Split('/')[2]), Convert.ToInt32(_eventDateForStatistics.Split('/')[1]), Convert.ToInt32(_eventDateForStatistics.Split('/')[0]));
            // AddYears keeps the month and day where it can. From 29 February it lands on 28
            // February of the year before, since that year has no 29th.
            myDate = myDate.AddYears(-1);
            this._eventDateForStatistics = myDate.ToString("dd/MM/yyyy");

            Cart_LastEventDateDate.Content = _eventDateForStatistics;
            ApplyStatisticsRules();
        }

        private void PreviousMonth(object sender, RoutedEventArgs e)
        {
            DateTime myDate = new DateTime(Convert.ToInt32(_eventDateForStatistics.Split('/')[2]), Convert.ToInt32(_eventDateForStatistics.Split('/')[1]), Convert.ToInt32(_eventDateForStatistics.Split('/')[0]));
            // AddMonths clamps to the end of the shorter month, so 31 March steps back to the last
            // day of February.
            myDate = myDate.AddMonths(-1);
            this._eventDateForStatistics = myDate.ToString("dd/MM/yyyy");

            Cart_LastEventDateDate.Content = _eventDateForStatistics;
            ApplyStatisticsRules();
        }

        private void PreviousDay(object sender, RoutedEventArgs e)
        {
            DateTime myDate = new DateTime(Convert.ToInt32(_eventDateForStatistics.Split('/')[2]), Convert.ToInt32(_eventDateForStatistics.Split('/')[1]), Convert.ToInt32(_eventDateForStatistics.Split('/')[0]));
            // A single day back, crossing month and year ends as needed; for example, 1 January
            // steps to 31 December of the year before.
            myDate = myDate.AddDays(-1);
            this._eventDateForStatistics = myDate.ToString("dd/MM/yyyy");
            Cart_LastEventDateDate.Content = _eventDateForStatistics;
            ApplyStatisticsRules();
        }



    }
}

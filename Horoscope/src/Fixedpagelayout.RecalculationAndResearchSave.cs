/*
 * Updates the research panel of the chart window from its combo boxes and keeps
 * GlobalState.SqlCache in step with it. Each of twelve selectors passes its group text, the filter
 * mode and the shared record tables by ref to ChartDataBuilder.ApplyFilterMode. The count that
 * comes back is shown beside the selector, and RebuildSelectionSummary then rebuilds the group
 * lists, the joined group name and the total from those labels. The Recalculate methods set chart
 * display flags in SqlCache, redraw each FrmShow on the selected tab and then mark tab states.
 * Loaders fill the research type, template and set combos while isUpdating, isLoadingTemplates or
 * GlobalState.IsConnected is raised, SaveResearchData writes the cached settings to the
 * ResearchData table, and ReassignSetNumbers moves charts from one set number to another.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data.Common;
using DallaRa;
using FontFamily = System.Windows.Media.FontFamily;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        #region Function

        #region Research Result Update Event

        /// <summary>
        /// Runs one selector, numbered 1..12, against the record tables and posts its count.
        /// Numbers 1..6 read the odd-numbered planet combos (One, Three … Eleven) and 7..12 read
        /// the odd-numbered house combos, each storing its text in its own SqlCache field. A number
        /// outside 1..12 matches no case: strAdd stays empty, no cache field or label is written,
        /// but the filter passes and the summary rebuild still run.
        /// </summary>
        public void ApplySelection(int b)
        {
            // Nothing runs while isUpdating is set or no state is chosen, and the "All" state also
            // stops here, so no counts are recomputed for it.
            if (isUpdating || researchControl.StateComboBox.SelectedItem == null)
                return;
            if (researchControl.StateComboBox.SelectedItem.ToString() == "All")
                return;
            // Holds the selected group text handed to every ApplyFilterMode call below.
            string strAdd = "";
            switch (b)
            {
                case 1:
                    // An empty selector leaves the method before any filtering, so its label keeps
                    // its old count.
                    if (researchControl.PlanetOneComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.PlanetOneComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.Heading = Convert.ToString(researchControl.PlanetOneComboBox.SelectedItem);
                    break;
                case 2:
                    if (researchControl.PlanetThreeComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.PlanetThreeComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.Subheading = researchControl.PlanetThreeComboBox.SelectedItem.ToString();
                    break;
                case 3:
                    if (researchControl.PlanetFiveComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.PlanetFiveComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.IntroText = researchControl.PlanetFiveComboBox.SelectedItem.ToString();
                    break;
                case 4:
                    if (researchControl.PlanetSevenComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.PlanetSevenComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.OutroText = researchControl.PlanetSevenComboBox.SelectedItem.ToString();
                    break;
                case 5:
                    if (researchControl.PlanetNineComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.PlanetNineComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.FooterText = researchControl.PlanetNineComboBox.SelectedItem.ToString();
                    break;
                case 6:
                    if (researchControl.PlanetElevenComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.PlanetElevenComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.LabelOne = researchControl.PlanetElevenComboBox.SelectedItem.ToString();
                    break;
                case 7:
                    if (researchControl.HouseOneComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.HouseOneComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.LabelTwo = researchControl.HouseOneComboBox.SelectedItem.ToString();
                    break;
                case 8:
                    if (researchControl.HouseThreeComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.HouseThreeComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.LabelThree = researchControl.HouseThreeComboBox.SelectedItem.ToString();
                    break;
                case 9:
                    if (researchControl.HouseFiveComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.HouseFiveComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.LabelFour = researchControl.HouseFiveComboBox.SelectedItem.ToString();
                    break;
                case 10:
                    if (researchControl.HouseSevenComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.HouseSevenComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.LabelFive = researchControl.HouseSevenComboBox.SelectedItem.ToString();
                    break;
                case 11:
                    if (researchControl.HouseNineComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.HouseNineComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.LabelSix = researchControl.HouseNineComboBox.SelectedItem.ToString();
                    break;
                case 12:
                    if (researchControl.HouseElevenComboBox.SelectedItem == null)
                        return;
                    strAdd = researchControl.HouseElevenComboBox.SelectedItem.ToString();
                    GlobalState.SqlCache.LabelSeven = researchControl.HouseElevenComboBox.SelectedItem.ToString();
                    break;
            }

            // The calculator is created on first use and then reused by every later call.
            if (calculator == null)
                calculator = new ChartDataBuilder();

            calculator.ApplyRToQSecondary();
            // Only the count from the ResearchRecords pass is kept. The TestRecords pass runs
            // for its ref side effects on the shared block lists.
            int total = calculator.ApplyFilterMode(strAdd, b, FilterMode, ref GlobalState.SqlCache.ResearchRecords, GlobalState.SqlCache.CategoryMode, GlobalState.SqlCache.DataBaseName, ref GlobalState.SqlCache.SubGroupFolderLists, ref GlobalState.SqlCache.SubGroupFolderNos, ref GlobalState.SqlCache.SubGroupNumbers,
                                 ref GlobalState.SqlCache.SubGroupNames, GlobalState.SqlCache.ColumnName);
            calculator.ApplyFilterMode(strAdd, b, FilterMode, ref GlobalState.SqlCache.TestRecords, GlobalState.SqlCache.CategoryMode, GlobalState.SqlCache.DataBaseName, ref GlobalState.SqlCache.SubGroupFolderLists, ref GlobalState.SqlCache.SubGroupFolderNos, ref GlobalState.SqlCache.SubGroupNumbers, ref GlobalState.SqlCache.SubGroupNames,
                     GlobalState.SqlCache.ColumnName);

            // With the house system on, the count from the MatchRecords pass replaces the
            // earlier one, so the label shows that table's count.
            if (GlobalState.SqlCache.UseHouseSystem)
            {
                total = calculator.ApplyFilterMode(strAdd, b, FilterMode, ref GlobalState.SqlCache.MatchRecords, GlobalState.SqlCache.CategoryMode, GlobalState.SqlCache.DataBaseName, ref GlobalState.SqlCache.SubGroupFolderLists, ref GlobalState.SqlCache.SubGroupFolderNos, ref GlobalState.SqlCache.SubGroupNumbers,
                                 ref GlobalState.SqlCache.SubGroupNames, GlobalState.SqlCache.ColumnName);
                // The folder lists, folder numbers, group numbers and group names are passed by
                // ref to all four passes, so any change one pass makes to them is what the next
                // pass receives.
                calculator.ApplyFilterMode(strAdd, b, FilterMode, ref GlobalState.SqlCache.TestMatchRecords, GlobalState.SqlCache.CategoryMode, GlobalState.SqlCache.DataBaseName, ref GlobalState.SqlCache.SubGroupFolderLists, ref GlobalState.SqlCache.SubGroupFolderNos, ref GlobalState.SqlCache.SubGroupNumbers, ref GlobalState.SqlCache.SubGroupNames,
                         GlobalState.SqlCache.ColumnName);
            }

            // Closes the pair of ApplyRToQSecondary calls that brackets the filter passes; the
            // label and summary updates below come after it.
            calculator.ApplyRToQSecondary();

            // The count goes into the label paired with the selector's combo, for example selector
            // 1 (PlanetOne) into PlanetTwoLabel and selector 7 (HouseOne) into HouseTwoLabel.
            // RebuildSelectionSummary reads these labels back, so this write has to come first.
            switch (b)
            {
                case 1:
                    researchControl.PlanetTwoLabel.Content = total;
                    break;
                case 2:
                    researchControl.PlanetFourLabel.Content = total;
                    break;
                case 3:
                    researchControl.PlanetSixLabel.Content = total;
                    break;
                case 4:
                    researchControl.PlanetEightLabel.Content = total;
                    break;
                case 5:
                    researchControl.PlanetTenLabel.Content = total;
                    break;
                case 6:
                    researchControl.PlanetTwelveLabel.Content = total;
                    break;
                case 7:
                    researchControl.HouseTwoLabel.Content = total;
                    break;
                case 8:
                    researchControl.HouseFourLabel.Content = total;
                    break;
                case 9:
                    researchControl.HouseSixLabel.Content = total;
                    break;
                case 10:
                    researchControl.HouseEightLabel.Content = total;
                    break;
                case 11:
                    researchControl.HouseTenLabel.Content = total;
                    break;
                case 12:
                    researchControl.HouseTwelveLabel.Content = total;
                    break;
            }

            RebuildSelectionSummary(GlobalState.SqlCache.CategoryMode);
        }

        /// <summary>
        /// Rebuilds the group summary from scratch on each call, from the twelve selector combos
        /// and their paired count labels. For example, combos holding "A", "B", "A" and "All" with
        /// labels 10, 20, 30 and 5 give SubGroupNames A, B, All, SubGroupNumbers 1, 2, 3, 4 and a
        /// total of 30: the second "A" is a duplicate, so its 30 is not added, and "All" is never
        /// added.
        /// </summary>
        private void RebuildSelectionSummary(int j)
        {
            int total = 0;
            // Fresh lists replace the previous ones, so selectors cleared since the last call drop
            // out of both lists.
            GlobalState.SqlCache.SubGroupNames = new ArrayList();
            GlobalState.SqlCache.SubGroupNumbers = new ArrayList();
            // The state combo's SelectedIndex indexes ColumnNameList, so it must be in range. A
            // selection of -1 throws.
            GlobalState.SqlCache.ColumnName = GlobalState.SqlCache.ColumnNameList[researchControl.StateComboBox.SelectedIndex];
            // GroupName takes the combo's displayed text, while ColumnName above is looked up by
            // its index.
            GlobalState.SqlCache.GroupName = researchControl.StateComboBox.Text;
            // Each of the twelve blocks below follows one pattern: combo k adds its text once and
            // adds its paired label's count, then records selector number k.
            if (researchControl.PlanetOneComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.PlanetOneComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.PlanetOneComboBox.SelectedItem.ToString());
                    // Convert.ToInt32 returns 0 for a null label content, so a selector that was
                    // never counted adds nothing. Label text that is not a number throws here.
                    if (researchControl.PlanetOneComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.PlanetTwoLabel.Content);
                }
                // SubGroupNumbers keeps the selector numbers (1..12) of every selector that has a
                // selection, even when its group text was a duplicate.
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(1) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(1);
                }
            }
            if (researchControl.PlanetThreeComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.PlanetThreeComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.PlanetThreeComboBox.SelectedItem.ToString());
                    if (researchControl.PlanetThreeComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.PlanetFourLabel.Content);
                }
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(2) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(2);
                }
            }
            if (researchControl.PlanetFiveComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.PlanetFiveComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.PlanetFiveComboBox.SelectedItem.ToString());
                    if (researchControl.PlanetFiveComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.PlanetSixLabel.Content);
                }
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(3) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(3);
                }
            }
            if (researchControl.PlanetSevenComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.PlanetSevenComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.PlanetSevenComboBox.SelectedItem.ToString());
                    if (researchControl.PlanetSevenComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.PlanetEightLabel.Content);
                }
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(4) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(4);
                }
            }
            if (researchControl.PlanetNineComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.PlanetNineComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.PlanetNineComboBox.SelectedItem.ToString());
                    if (researchControl.PlanetNineComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.PlanetTenLabel.Content);
                }
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(5) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(5);
                }
            }
            if (researchControl.PlanetElevenComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.PlanetElevenComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.PlanetElevenComboBox.SelectedItem.ToString());
                    if (researchControl.PlanetElevenComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.PlanetTwelveLabel.Content);
                }
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(6) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(6);
                }
            }
            if (researchControl.HouseOneComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.HouseOneComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.HouseOneComboBox.SelectedItem.ToString());
                    if (researchControl.HouseOneComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.HouseTwoLabel.Content);
                }
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(7) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(7);
                }
            }
            if (researchControl.HouseThreeComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.HouseThreeComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.HouseThreeComboBox.SelectedItem.ToString());
                    if (researchControl.HouseThreeComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.HouseFourLabel.Content);
                }
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(8) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(8);
                }
            }
            if (researchControl.HouseFiveComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.HouseFiveComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.HouseFiveComboBox.SelectedItem.ToString());
                    if (researchControl.HouseFiveComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.HouseSixLabel.Content);
                }
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(9) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(9);
                }
            }
            if (researchControl.HouseSevenComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.HouseSevenComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.HouseSevenComboBox.SelectedItem.ToString());
                    if (researchControl.HouseSevenComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.HouseEightLabel.Content);
                }
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(10) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(10);
                }
            }
            if (researchControl.HouseNineComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.HouseNineComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.HouseNineComboBox.SelectedItem.ToString());
                    if (researchControl.HouseNineComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.HouseTenLabel.Content);
                }
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(11) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(11);
                }
            }
            if (researchControl.HouseElevenComboBox.SelectedItem != null)
            {
                if (GlobalState.SqlCache.SubGroupNames.Contains(researchControl.HouseElevenComboBox.SelectedItem.ToString()) == false)
                {
                    GlobalState.SqlCache.SubGroupNames.Add(researchControl.HouseElevenComboBox.SelectedItem.ToString());
                    if (researchControl.HouseElevenComboBox.SelectedItem.ToString() != "All")
                        total = total + Convert.ToInt32(researchControl.HouseTwelveLabel.Content);
                }
                if (GlobalState.SqlCache.SubGroupNumbers.Contains(12) == false)
                {
                    GlobalState.SqlCache.SubGroupNumbers.Add(12);
                }
            }

            // The total covers only distinct, non-"All" group texts, so it can be smaller than the
            // sum of all twelve labels.
            researchControl.TotalLabel.Content = total;

            // Group Collection
            GlobalState.SqlCache.SubGroupName = "";
            // SubGroupName becomes the distinct groups joined with commas, for example "A,B,All",
            // with the trailing comma cut off below.
            if (GlobalState.SqlCache.SubGroupNames.Count > 0)
            {
                // Names are joined in selector order, which ProcessSubGroups relies on when it
                // counts the groups.
                foreach (string l in GlobalState.SqlCache.SubGroupNames)
                {
                    GlobalState.SqlCache.SubGroupName += l + ",";
                }
            }
            // The Length check keeps Substring from running on an empty string when no selector
            // has a selection.
            if (GlobalState.SqlCache.SubGroupName.Length > 0)
                GlobalState.SqlCache.SubGroupName = GlobalState.SqlCache.SubGroupName.Substring(0, GlobalState.SqlCache.SubGroupName.Length - 1);
            // SubGroupNameCount is the number of distinct group texts, "All" included.
            GlobalState.SqlCache.SubGroupNameCount = GlobalState.SqlCache.SubGroupNames.Count;
        }

        /// <summary>
        /// Marks every known tab with state 1 and the current tab with 0, then resets the tab
        /// fonts. Nothing happens when TabCounter is 0 or less.
        /// </summary>
        public void UpdatePageStates()
        {
            if (TabCounter > 0)
            {
                for (int i = 1; i <= TabCounter; i++)
                {
                    // Only numbers already present in ChartStateTable are changed in the loop;
                    // gaps in the numbering are skipped.
                    if (ChartStateTable.ContainsKey(i))
                        ChartStateTable[i] = 1;
                }
                // The tab number is the text after the first underscore of the tab's Name, so
                // "Tab_3" gives 3. A name without an underscore throws IndexOutOfRangeException,
                // and text that is not a number throws FormatException.
                ChartStateTable[Convert.ToInt32(currentTab.Name.Split('_')[1])] = 0;
                ApplyTabFonts();
            }
        }

        /// <summary>
        /// Gives every tab header the same font, Fonts.TextFamily25.
        /// </summary>
        private void ApplyTabFonts()
        {
            foreach (object tabItem in MainTabControl.Items)
            {
                ((TabItem)tabItem).FontFamily = Fonts.TextFamily25;
            }
        }
        /// <summary>
        /// Redraws the selected tab for matching: aspects on, and arcs, houses, contraparallels,
        /// signs and nodes off, with ChartRadius set to 0. Any failed check shows the same message
        /// and changes nothing.
        /// </summary>
        public void RecalculateMatching()
        {
            // Both a page number text and a chosen template are needed before anything is redrawn.
            if (researchControl.PageNumberTextBox.Text != null && researchControl.PageComboBox.SelectedItem != null)
            {
                // Either a state or a day selection is enough to continue.
                if (researchControl.StateComboBox.SelectedItem != null || researchControl.DayComboBox.SelectedItem != null)
                {
                    // Index 3 of FirstComboBox is "Match" in the list filled by LoadResearchTypes;
                    // it is accepted only when the house system is on.
                    if (researchControl.FirstComboBox.SelectedIndex != 3 || GlobalState.SqlCache.UseHouseSystem)
                    {
                        // The using block disposes the scope when the redraw ends, including when
                        // it throws.
                        using (new DisposableScope())
                        {
                            // The flags are set before the redraw so ShowResearchForPackage reads
                            // the new values.
                            GlobalState.SqlCache.ShowAspects = true;
                            GlobalState.SqlCache.IsArcEnabled = false;
                            GlobalState.SqlCache.ChartRadius = 0;
                            GlobalState.SqlCache.ShowHouses = false;
                            GlobalState.SqlCache.ShowContraparallel = false;
                            GlobalState.SqlCache.ShowSigns = false;
                            GlobalState.SqlCache.ShowNodes = false;
                            // The direct casts need the selected tab to hold a Grid; the null
                            // check only covers a tab with no content.
                            Grid g1 = ((Grid)((TabItem)MainTabControl.SelectedItem).Content);
                            if (g1 != null)
                            {
                                ApplyFrameAction(g1);
                            }
                            // Tab states are updated after the redraw, then UpdateActivePage runs
                            // last.
                            UpdatePageStates();
                            UpdateActivePage();
                        }
                    }
                    else
                        MessageBox.Show("Please select correct option");
                }
                else
                    MessageBox.Show("Please select correct option");
            }
            else
                MessageBox.Show("Please select correct option");
        }
        /// <summary>
        /// Same checks as RecalculateMatching, but the redraw shows houses and contraparallels with
        /// aspects off, and UpdateActivePage is not called.
        /// </summary>
        public void RecalculateYoga()
        {
            if (researchControl.PageNumberTextBox.Text != null && researchControl.PageComboBox.SelectedItem != null)
            {
                if (researchControl.StateComboBox.SelectedItem != null || researchControl.DayComboBox.SelectedItem != null)
                {
                    if (researchControl.FirstComboBox.SelectedIndex != 3 || GlobalState.SqlCache.UseHouseSystem)
                    {
                        using (new DisposableScope())
                        {
                            // ChartStyle takes the ChartRadius value as it stands, which
                            // RecalculateMatching and RecalculateAll set to 0; ChartRadius itself
                            // is not changed here.
                            GlobalState.SqlCache.ChartStyle = GlobalState.SqlCache.ChartRadius;
                            GlobalState.SqlCache.ShowAspects = false;
                            GlobalState.SqlCache.ShowContraparallel = true;
                            GlobalState.SqlCache.ShowHouses = true;
                            Grid g1 = ((Grid)((TabItem)MainTabControl.SelectedItem).Content);
                            if (g1 != null)
                            {
                                ApplyFrameAction(g1);
                            }
                            UpdatePageStates();
                        }
                    }
                    else
                        MessageBox.Show("Please select correct option");
                }
                else
                    MessageBox.Show("Please select correct option");
            }
            else
                MessageBox.Show("Please select correct option");
        }
        /// <summary>
        /// Unlike the two methods above, this one has no Match-index check, so it also runs for
        /// "Match" without the house system.
        /// </summary>
        public void RecalculateAll()
        {
            if (researchControl.PageNumberTextBox.Text != null && researchControl.PageComboBox.SelectedItem != null)
            {
                if (researchControl.StateComboBox.SelectedItem != null || researchControl.DayComboBox.SelectedItem != null)
                {
                    using (new DisposableScope())
                    {
                        // Aspects off, radius 0, houses and contraparallels on; the signs, nodes
                        // and arc flags keep whatever value they had.
                        GlobalState.SqlCache.ShowAspects = false;
                        GlobalState.SqlCache.ChartRadius = 0;
                        GlobalState.SqlCache.ShowHouses = true;
                        GlobalState.SqlCache.ShowContraparallel = true;
                        Grid g1 = ((Grid)((TabItem)MainTabControl.SelectedItem).Content);
                        if (g1 != null)
                        {
                            ApplyFrameAction(g1);
                        }
                        UpdatePageStates();
                        UpdateActivePage();
                    }
                }
                else
                    MessageBox.Show("Please select correct option");
            }
            else
                MessageBox.Show("Please select correct option");
        }

        /// <summary>
        /// Fills the set combo from GetModelNames, selects its first entry, then loads the sub-set
        /// list for mode 0.
        /// </summary>
        public void LoadSetList()
        {
            if (calculator == null)
                calculator = new ChartDataBuilder();

            ArrayList dak = calculator.GetModelNames();
            // IsConnected is true only while the ItemsSource is swapped and the first item is
            // selected, and it is reset before LoadSubSetList runs.
            GlobalState.IsConnected = true;
            // Clearing ItemsSource first makes the combo drop its old items even when the new list
            // is the same object.
            researchControl.BirthMonthComboBox.ItemsSource = null;
            researchControl.BirthMonthComboBox.ItemsSource = dak;
            researchControl.BirthMonthComboBox.SelectedIndex = 0;
            GlobalState.IsConnected = false;
            LoadSubSetList(0);
        }

        /// <summary>
        /// Loads the sub-set combo for the given mode and selects its first entry, then either runs
        /// UpdateSelection or stores the selected index.
        /// </summary>
        public void LoadSubSetList(int ij)
        {
            if (calculator == null)
                calculator = new ChartDataBuilder();

            ArrayList val = calculator.GetListForMode(ij);

            GlobalState.IsConnected = true;
            researchControl.SubSetComboBox.ItemsSource = null;
            researchControl.SubSetComboBox.ItemsSource = val;
            researchControl.SubSetComboBox.SelectedIndex = 0;
            GlobalState.IsConnected = false;

            // IsChecked.Value throws if the check box is in its indeterminate (null) state.
            if (researchControl.FilterCheckBox.IsChecked.Value)
            {
                UpdateSelection();
            }
            else
            {
                // With an empty list SelectedIndex is -1, which the unchecked byte cast turns into
                // 255.
                GlobalState.SqlCache.ColorIndexFour = (byte)researchControl.SubSetComboBox.SelectedIndex;
            }
        }

        /// <summary>
        /// Calls ShowResearchForPackage on each direct child of the grid that is an FrmShow; other
        /// children and nested controls are skipped.
        /// </summary>
        private void ApplyFrameAction(Grid dv)
        {
            ArrayHelpers.ForEach(dv.Children.OfType<FrmShow>(), ShowResearchForPackage);
        }

        /// <summary>
        /// Maps the index to a sign code and lets UpdateIfChanged set ShowAspects and ChartType,
        /// then redraws the current tab.
        /// </summary>
        public void RefreshChartState(int index)
        {
            // While SuppressEvents is set, neither the chart type nor the display changes.
            if (SuppressEvents)
                return;
            if (calculator == null)
                calculator = new ChartDataBuilder();
            byte aa = calculator.MapIndexToSignCode(index);
            // UpdateIfChanged may write ChartType through the ref argument, and its return value
            // becomes ShowAspects before the redraw reads it.
            GlobalState.SqlCache.ShowAspects = calculator.UpdateIfChanged(aa, ref GlobalState.SqlCache.ChartType);
            Grid g1 = (((Grid)(((TabItem)MainTabControl.SelectedItem).Content)));
            if (g1 != null)
            {
                ApplyFrameAction(g1);
            }
            UpdatePageStates();
        }

        /// <summary>
        /// Date and time modes pair as 0/1, 1/1 and 2/2. The BothSexes setting forces 0/1 whatever
        /// the date type. A date type index outside 0..2 leaves the dialog's defaults in place.
        /// </summary>
        public void ShowSaveDialog()
        {
            // The dialog starts from the set and sub-set indexes currently selected in the
            // research panel.
            ResearchCalcSaveControl i = new ResearchCalcSaveControl();
            i.FirstIndex = researchControl.BirthMonthComboBox.SelectedIndex;
            i.SecondIndex = researchControl.SubSetComboBox.SelectedIndex;

            if (GlobalState.SqlCache.BothSexes)
            {
                i.DateMode = 0;
                i.TimeMode = 1;
            }
            else
            {
                if (researchControl.DateTypeComboBox.SelectedIndex == 0)
                {
                    i.DateMode = 0;
                    i.TimeMode = 1;
                }
                if (researchControl.DateTypeComboBox.SelectedIndex == 1)
                {
                    i.DateMode = 1;
                    i.TimeMode = 1;
                }
                if (researchControl.DateTypeComboBox.SelectedIndex == 2)
                {
                    i.DateMode = 2;
                    i.TimeMode = 2;
                }
            }

            // ShowDialog is modal, so this method returns only after the dialog closes.
            i.ShowDialog();
        }

        /// <summary>
        /// Returns the row count from BuildFilteredRows. The number of groups in SubGroupName decides
        /// which selectors are recomputed: n groups rerun selectors 1..n.
        /// </summary>
        public int ProcessSubGroups(int a)
        {
            // The row count is taken before the selectors are rerun and is returned unchanged.
            int im = BuildFilteredRows();
            if (GlobalState.SqlCache.SubGroupName.Length > 0)
            {
                // The split is done once, before the loop, so the rebuild at the end of each
                // ApplySelection, which rewrites SubGroupName, does not change the loop count.
                // "A,B,All" gives three entries, so selectors 1, 2 and 3 rerun.
                string[] ik = GlobalState.SqlCache.SubGroupName.Split(',');
                for (int l = 0; l < ik.Length; l++)
                {
                    ApplySelection(l + 1);
                }
            }
            else if (GlobalState.SqlCache.CategoryMode == 3)
            {
                // With no groups and category mode 3, the total label shows the value returned by
                // AssignSubGroupToAll for ResearchRecords.
                researchControl.TotalLabel.Content = calculator.AssignSubGroupToAll(ref GlobalState.SqlCache.ResearchRecords);
            }
            return im;
        }

        /// <summary>
        /// Fills the research type combo with a fixed list and selects "Yoga". isUpdating is raised
        /// meanwhile, so OnResearchTypeChanged and ApplySelection return at once for these changes.
        /// </summary>
        private void LoadResearchTypes()
        {
            isUpdating = true;
            // The order fixes the indexes tested elsewhere: 3 is "Match" and 4 is "Match Total".
            string[] rs = { "Yoga", "Dasha", "Transit", "Match", "Match Total", "Yoga Total", "Timing Total", "MatchTiming" };
            researchControl.FirstComboBox.ItemsSource = null;
            researchControl.FirstComboBox.ItemsSource = rs;
            researchControl.FirstComboBox.SelectedIndex = 0;
            isUpdating = false;
        }

        /// <summary>
        /// Fills the template combo with the distinct template names for the selected research type
        /// and shows the first in PageTextBox. FirstComboBox must have a selection, or ToString
        /// throws.
        /// </summary>
        private void LoadTemplates()
        {
            // The research type text goes through SqlQuote so a quote in it cannot end the string
            // literal; MinDisplayFlag is appended as it is.
            string strDic = "select distinct templatename from usertemplate where package=14 and DisplayFlag>=" + GlobalState.MinDisplayFlag + " and research_type='" +
                            SqlQuote(researchControl.FirstComboBox.SelectedItem.ToString()) + "' order by templatename";
            DataTable dtDic = DBModule.GetDataTable(strDic, "LeoMaster", true);
            // isLoadingTemplates stays raised through the clear, the refill and the selection of
            // the first name.
            isLoadingTemplates = true;
            researchControl.PageComboBox.Items.Clear();
            ArrayHelpers.ForEach(dtDic.Select(), AddResearchRow);
            // With no rows the combo is left empty and PageTextBox keeps its earlier text.
            if (dtDic.Rows.Count > 0)
            {
                researchControl.PageComboBox.SelectedIndex = 0;
                researchControl.PageTextBox.Text = researchControl.PageComboBox.SelectedItem.ToString();
            }

            isLoadingTemplates = false;
        }
        /// <summary>
        /// Responds to a new research type: checks that "Match" and "Match Total" have a database
        /// with a Pa_Pair column, sets the filter flag, reloads the template names and updates the
        /// item panel.
        /// </summary>
        public void OnResearchTypeChanged()
        {
            if (isUpdating)
                return;
            // Match types need a Pa_Pair column; SetFilterFlag(true) is applied only when that
            // column exists and the house system is off, while with the house system on the flag
            // is left as it is.
            if (researchControl.FirstComboBox.SelectedIndex == 3 || researchControl.FirstComboBox.SelectedIndex == 4)
            {
                if (GlobalState.SqlCache.ResultTableOne.Columns.Contains("Pa_Pair") == false)
                {
                    MessageBox.Show("This Database is not for Matching. Please select the suitable one.");
                    // Sets SelectedItem back to the combo's Text under isUpdating, so this method
                    // does not run again for that change; templates and the item panel are not
                    // touched.
                    isUpdating = true;
                    researchControl.FirstComboBox.SelectedItem = researchControl.FirstComboBox.Text;
                    isUpdating = false;
                    return;
                }
                else if (GlobalState.SqlCache.ResultTableOne.Columns.Contains("Pa_Pair") && GlobalState.SqlCache.UseHouseSystem == false)
                    SetFilterFlag(true);
            }
            else
                SetFilterFlag(false);
            // Same query as in LoadTemplates.
            string strDic = "select distinct templatename from usertemplate where package=14 and DisplayFlag>=" + GlobalState.MinDisplayFlag + " and research_type='" +
                            SqlQuote(researchControl.FirstComboBox.SelectedItem.ToString()) + "' order by templatename";
            DataTable dtDic = DBModule.GetDataTable(strDic, "LeoMaster", true);
            if (dtDic.Rows.Count > 0)
            {
                isLoadingTemplates = true;
                researchControl.PageComboBox.Items.Clear();
                ArrayHelpers.ForEach(dtDic.Select(), dr => researchControl.PageComboBox.Items.Add(dr[0].ToString()));
                isLoadingTemplates = false;
                // Here isLoadingTemplates is already cleared when the first name is selected,
                // unlike in LoadTemplates.
                researchControl.PageComboBox.SelectedIndex = 0;
                researchControl.PageTextBox.Text = researchControl.PageComboBox.SelectedItem.ToString();
            }
            else
            {
                // With no templates the combo is cleared and PageTextBox emptied, so no old
                // template name remains.
                isLoadingTemplates = true;
                researchControl.PageComboBox.Items.Clear();
                isLoadingTemplates = false;
                researchControl.PageTextBox.Text = "";
            }
            // The item panel follows the type index, including after the Pa_Pair check has passed.
            researchControl.UpdateItemPanel(researchControl.FirstComboBox.SelectedIndex);
        }
        /// <summary>
        /// Writes the current research settings. Nothing is saved while SubGroupColors is null. The
        /// update has no WHERE clause, so it applies to every row of ResearchData.
        /// </summary>
        private void SaveResearchData()
        {
            // Holds the colours as "r,g,b" triples joined by '#'.
            string fastDasaFont = "";
            if (GlobalState.SqlCache.SubGroupColors != null)
            {
                // An empty colour array saves a fixed default list of twelve triples.
                if (GlobalState.SqlCache.SubGroupColors.Length == 0)
                {
                    fastDasaFont = "0,100,0#225,0,0#255,0,255#100,0,150#0,138,255#81,36,12#0,100,0#225,0,0#255,0,255#100,0,150#0,138,255#81,36," +
                                   "12";
                }
                else
                {
                    // Each colour adds "r,g,b#"; two colours (255,0,0) and (0,128,0) give
                    // "255,0,0#0,128,0#", and the trailing '#' is cut below.
                    for (int i = 0; i < GlobalState.SqlCache.SubGroupColors.Length; i++)
                    {
                        string s = fastDasaFont;
                        byte red = GlobalState.SqlCache.SubGroupColors[i].R, green = GlobalState.SqlCache.SubGroupColors[i].G, blue = GlobalState.SqlCache.SubGroupColors[i].B;
                        fastDasaFont = s + red + "," + green + "," + blue + "#";
                    }
                    fastDasaFont = fastDasaFont.Substring(0, fastDasaFont.Length - 1);
                }
                // With no column names the column, group and sub-group names are saved as empty
                // text.
                if (GlobalState.SqlCache.ColumnNameList.Length == 0)
                {
                    GlobalState.SqlCache.ColumnName = "";
                    GlobalState.SqlCache.GroupName = "";
                    GlobalState.SqlCache.SubGroupName = "";
                }
                // Likewise, with no event columns the event names are saved empty.
                if (GlobalState.SqlCache.EventColumnList.Length == 0)
                {
                    GlobalState.SqlCache.EventName = "";
                    GlobalState.SqlCache.EventColumnName = "";
                }
                // Text values pass through SqlQuote; a null value comes back as null, and string
                // concatenation turns it into '' in the statement. The colour string is built only
                // from numbers, commas and '#', so it is not quoted.
                string strUpdateResearchData = "update  ResearchData set DataBaseName='" + SqlQuote(GlobalState.SqlCache.DataBaseName) + "',ColumnName='" + SqlQuote(GlobalState.SqlCache.ColumnName) +
                                               "', GroupName='" + SqlQuote(GlobalState.SqlCache.GroupName) + "', SubGroupName='" + SqlQuote(GlobalState.SqlCache.SubGroupName) + "', EventName='" +
                                               SqlQuote(GlobalState.SqlCache.EventName) + "', EventColumnName='" + SqlQuote(GlobalState.SqlCache.EventColumnName) + "', LagnaRashiFilter='" + SqlQuote(GlobalState.SqlCache.LagnaRashiFilter) +
                                               "', Dasha_House_Rasi='" + SqlQuote(GlobalState.SqlCache.DashaHouseRasi) + "', PathName='" + SqlQuote(GlobalState.SqlCache.PathName) + "', PathArray='" +
                                               SqlQuote(GlobalState.SqlCache.PathArray) + "', SubGroupColors='" + fastDasaFont + "'";
                // The statement runs against the "LeoMaster" connection.
                DBModule.GetExecuteNonQuery(strUpdateResearchData, "LeoMaster", true);
            }
        }
        /// <summary>
        /// Doubles every single quote so the value can sit inside a SQL string literal, for example
        /// it's becomes it''s. Null is returned as null.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Moves charts in ChartGrid from set number b to set number e. Matching charts (package
        /// type 2 with main type above 3) have their male or female set changed and also get match
        /// set p; the others change their active set.
        /// </summary>
        public void ReassignSetNumbers(byte b, byte e, int p)
        {
            // OuterCall stays true while the charts are changed and is cleared after the loop.
            FrmShow.OuterCall = true;
            for (int k = 0; k < ChartGrid.Children.Count; k++)
            {
                // The exact type check skips controls derived from FrmShow, unlike OfType in
                // ApplyFrameAction.
                if (ChartGrid.Children[k].GetType() == typeof(FrmShow))
                {
                    bool found = false;
                    // Convert.ToByte throws OverflowException for a number outside 0..255.
                    byte setMale = Convert.ToByte(((FrmShow)ChartGrid.Children[k]).SetCurrentActiveSetNo);

                    byte mainType = ((FrmShow)ChartGrid.Children[k]).optMain;
                    byte gPackageType = ((FrmShow)ChartGrid.Children[k]).gPackageType;
                    ((FrmShow)ChartGrid.Children[k]).Native1Button.ContextMenu = setContextMenu;
                    ((FrmShow)ChartGrid.Children[k]).CloseButton.ContextMenu = setContextMenu;
                    // Matching charts are handled in this block and then skip the active-set check
                    // below.
                    if (gPackageType == 2)
                    {
                        if (mainType > 3)
                        {
                            byte setFemale = Convert.ToByte(((FrmShow)ChartGrid.Children[k]).SetMaleSetNo);
                            // The male set is tested first, and found stops the female set from
                            // changing too. With b=2 and e=5, a chart with male and female sets
                            // both 2 ends with male 5 and female 2.
                            if (b == setFemale)
                            {
                                ((FrmShow)ChartGrid.Children[k]).SetMaleSetNo = e;
                                found = true;
                            }

                            // The female set is changed only when the male set did not match b.
                            setFemale = Convert.ToByte(((FrmShow)ChartGrid.Children[k]).SetFemaleSetNo);
                            if (b == setFemale && found == false)
                            {
                                ((FrmShow)ChartGrid.Children[k]).SetFemaleSetNo = e;
                            }

                            ((FrmShow)ChartGrid.Children[k]).SetMatchSet = (byte)p;
                            ((FrmShow)ChartGrid.Children[k]).CallAfterMatchingSetChanged();
                            // Match set p is applied and the matching update called on each such
                            // chart, whether or not either of its sets equalled b.
                            continue;
                        }
                    }
                    // Other charts change only when their active set equals b: the set becomes e,
                    // settingType is set to 1 and NextSet is reset to 0 before CallAfterSetChange.
                    if (b == setMale)
                    {
                        ((FrmShow)ChartGrid.Children[k]).SetCurrentActiveSetNo = e;
                        ((FrmShow)ChartGrid.Children[k]).settingType = 1;
                        ((FrmShow)ChartGrid.Children[k]).NextSet = 0;
                        ((FrmShow)ChartGrid.Children[k]).CallAfterSetChange();
                    }
                }
            }
            // Cleared after the loop, so code run outside this method sees OuterCall as false.
            FrmShow.OuterCall = false;
        }
        #endregion

        #endregion
    }
}

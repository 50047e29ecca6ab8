/*
 * Drives the research window's technique, period and result-mode selectors and the criteria rows
 * beneath them. The period, technique and result-mode handlers return at once while
 * previewisupdating is true; otherwise they copy the current choice into shared selection fields
 * or switch which result panel is shown. A technique change asks researchdata for a list of names
 * and hands it to FillGroupComboBoxes, which enables that many numbered rows under stkHoroscope
 * and loads the names into each row's combo boxes. BuildFilterSummary reads the chkObj selectors
 * back as one comma-separated string, and the Select and Clear handlers enable and tick, or
 * disable and untick, fixed sets of check boxes in one step.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for ResearchCalcSaveControl.xaml
    /// </summary>
    public sealed partial class ResearchCalcSaveControl : Window
    {

        /// <summary>
        /// Index 0 counts as no choice, as does a cleared list at index -1: both shared fields are
        /// then reset to empty strings. From index 1 upward, the name is the item's text and the
        /// category is CommonObjectCategory at the same position. That array must therefore stay
        /// parallel to cbxObject's items, with entry 0 standing for the no-choice item.
        /// </summary>
        private void OnPeriodSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While previewisupdating is set, selectedObjectName and selectedObjectCategory keep
            // whatever values they held before.
            if (previewisupdating)
                return;

            if (cbxObject.SelectedIndex > 0)
            {
                selectedObjectName = cbxObject.SelectedItem.ToString();
                selectedObjectCategory = CommonObjectCategory[cbxObject.SelectedIndex];
            }
            else
            {
                selectedObjectCategory = "";
                selectedObjectName = "";
            }

        }

        /// <summary>
        /// Records the chosen report's name and category, maps its index to a selectedPreview code,
        /// then refills the criteria rows from the names researchdata supplies.
        /// CommonReportCategory is read at cbxReport's index, so it must line up entry for entry
        /// with that list's items.
        /// </summary>
        private void OnTechniqueSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returning here skips every assignment below and also the refill of the criteria
            // rows.
            if (previewisupdating)
                return;
            selectedReportName = cbxReport.SelectedItem.ToString();
            selectedReportCategory = CommonReportCategory[cbxReport.SelectedIndex];
            // Index to code: 0 gives 3, 1 gives 0, 2 gives 1, and every index from 3 upward gives
            // 2. For example, picking the fifth entry (index 4) stores 2, the same as index 3.
            if (cbxReport.SelectedIndex > 2)
            { selectedPreview = 2; }
            else if (cbxReport.SelectedIndex == 2)
            {
                selectedPreview = 1;
            }
            else if (cbxReport.SelectedIndex == 1)
            {
                selectedPreview = 0;
            }
            else
            {
                selectedPreview = 3;
            }

            // The names come from researchdata.GetSubDirectoryOptions using the current record list, record type,
            // technique index and category. Their count decides how many criteria rows are
            // enabled.
            string[] names = researchdata.GetSubDirectoryOptions(getRecordlist, selectedRecordType, cbxReport.SelectedIndex, selectedReportCategory);

            // The array's length is passed as the row count, so five names enable rows stk1 to
            // stk5, and every one of those rows is filled with all five names. An empty array
            // leaves every numbered row disabled.
            FillGroupComboBoxes(names.Length, names);

        }
        /// <summary>
        /// Works in two passes over the direct children of stkHoroscope and matches only objects
        /// whose exact type is StackPanel. A subclass of StackPanel, or a panel nested one level
        /// deeper, is not seen by either pass.
        /// </summary>
        private void FillGroupComboBoxes(int count, string[] Selectnames)
        {

            int k;
            // The first pass disables every matching panel except stkGroup. Rows enabled by an
            // earlier call with a larger count therefore end up switched off before the second
            // pass starts.
            for (k = 0; k < stkHoroscope.Children.Count; k++)
            {
                if (stkHoroscope.Children[k].GetType() == typeof(StackPanel))
                {
                    if (((StackPanel)stkHoroscope.Children[k]).Name != "stkGroup")
                        ((StackPanel)stkHoroscope.Children[k]).IsEnabled = false;
                }
            }
            // l is the row number being looked for next. It rises only when the panel named stk
            // plus l is found and l is still within count, so the rows must appear among the
            // children in the order stk1, stk2 and so on. A row placed before the one numbered
            // below it is passed over and never matched.
            int l = 1;
            for (k = 0; k < stkHoroscope.Children.Count; k++)
            {
                if (stkHoroscope.Children[k].GetType() == typeof(StackPanel))
                {
                    if (((StackPanel)stkHoroscope.Children[k]).Name == "stk" + l)
                    {
                        // Example with count 2: stk1 and stk2 are enabled and filled, and l
                        // becomes 3. From stk3 onward this test fails, so those rows stay disabled
                        // from the first pass and keep their old items.
                        if (l <= count)
                        {
                            ((StackPanel)stkHoroscope.Children[k]).IsEnabled = true;
                            // Only ComboBox children placed directly inside the row receive the
                            // names, and all of them get the same array. Each one's ItemsSource is
                            // cleared before being set, so the new assignment counts as a change
                            // even when the same array instance is passed again.
                            for (int m = 0; m < ((StackPanel)stkHoroscope.Children[k]).Children.Count; m++)
                            {
                                if (((StackPanel)stkHoroscope.Children[k]).Children[m].GetType() == typeof(ComboBox))
                                {
                                    ((ComboBox)((StackPanel)stkHoroscope.Children[k]).Children[m]).ItemsSource = null;
                                    ((ComboBox)((StackPanel)stkHoroscope.Children[k]).Children[m]).ItemsSource = Selectnames;
                                }
                            }
                            // Incremented only after a match, so the search moves on to the next
                            // row name.
                            l++;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Builds the text from the twelve chkObj selectors in numeric order. Only a selector that
        /// is enabled and holds a selection contributes; its item's ToString text is appended
        /// followed by a comma. A selection left in a disabled selector is ignored.
        /// </summary>
        private string BuildFilterSummary()
        {
            string objstring = "";
            if (chkObj1.IsEnabled && chkObj1.SelectedItem != null)
            {
                objstring += chkObj1.SelectedItem.ToString() + ",";
            }
            if (chkObj2.IsEnabled && chkObj2.SelectedItem != null)
            {
                objstring += chkObj2.SelectedItem.ToString() + ",";
            }
            if (chkObj3.IsEnabled && chkObj3.SelectedItem != null)
            {
                objstring += chkObj3.SelectedItem.ToString() + ",";
            }
            if (chkObj4.IsEnabled && chkObj4.SelectedItem != null)
            {
                objstring += chkObj4.SelectedItem.ToString() + ",";
            }
            if (chkObj5.IsEnabled && chkObj5.SelectedItem != null)
            {
                objstring += chkObj5.SelectedItem.ToString() + ",";
            }
            if (chkObj6.IsEnabled && chkObj6.SelectedItem != null)
            {
                objstring += chkObj6.SelectedItem.ToString() + ",";
            }
            if (chkObj7.IsEnabled && chkObj7.SelectedItem != null)
            {
                objstring += chkObj7.SelectedItem.ToString() + ",";
            }
            if (chkObj8.IsEnabled && chkObj8.SelectedItem != null)
            {
                objstring += chkObj8.SelectedItem.ToString() + ",";
            }
            if (chkObj9.IsEnabled && chkObj9.SelectedItem != null)
            {
                objstring += chkObj9.SelectedItem.ToString() + ",";
            }
            if (chkObj10.IsEnabled && chkObj10.SelectedItem != null)
            {
                objstring += chkObj10.SelectedItem.ToString() + ",";
            }
            if (chkObj11.IsEnabled && chkObj11.SelectedItem != null)
            {
                objstring += chkObj11.SelectedItem.ToString() + ",";
            }
            if (chkObj12.IsEnabled && chkObj12.SelectedItem != null)
            {
                objstring += chkObj12.SelectedItem.ToString() + ",";
            }
            // The trailing comma is trimmed only when something was added. Example: if only
            // chkObj2 holds A and chkObj5 holds B, the text grows to A, then A,B, and A,B is
            // returned. With nothing selected the method returns an empty string.
            if (objstring.Length > 0)
                objstring = objstring.Substring(0, objstring.Length - 1);
            return objstring;
        }

        /// <summary>
        /// Returns a new list on each call, holding four fixed entries in this order. A caller that
        /// goes by position gets Yoga at 0 through Match at 3, and can change its list without
        /// affecting later calls.
        /// </summary>
        private ArrayList GetMethodNames()
        {
            ArrayList strlist = new ArrayList();
            strlist.Add("Yoga");
            strlist.Add("Dasha");
            strlist.Add("Transit");
            strlist.Add("Match");
            return strlist;
        }

        /// <summary>
        /// Lays out rows 1 to 4 of rowPreview so that exactly one of them is a star row taking the
        /// remaining height while the others size to their content, and shows the panel that
        /// matches. rowPreview must have at least five row definitions; row 0 is never changed
        /// here.
        /// </summary>
        private void ShowResultPanel(int ReportIndex)
        {
            // Defaults are applied first: row 1 stretches, stkHoroscope and GroupTwoPanel are
            // shown, and the other three panels collapse. An index of 0, -1 or anything above 3
            // keeps exactly this layout.
            rowPreview.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
            rowPreview.RowDefinitions[2].Height = GridLength.Auto;
            rowPreview.RowDefinitions[3].Height = GridLength.Auto;
            rowPreview.RowDefinitions[4].Height = GridLength.Auto;
            stkHoroscope.Visibility = Visibility.Visible;
            GroupTwoPanel.Visibility = Visibility.Visible;
            stkDashaSelect.Visibility = Visibility.Collapsed;
            GroupFourPanel.Visibility = Visibility.Collapsed;
            GroupFivePanel.Visibility = Visibility.Collapsed;
            // Index 1 moves the star to row 2 and shows stkDashaSelect in place of GroupTwoPanel.
            // stkHoroscope stays visible here and in every other branch.
            if (ReportIndex == 1)
            {
                rowPreview.RowDefinitions[1].Height = GridLength.Auto;
                rowPreview.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
                rowPreview.RowDefinitions[3].Height = GridLength.Auto;
                rowPreview.RowDefinitions[4].Height = GridLength.Auto;
                GroupTwoPanel.Visibility = Visibility.Collapsed;
                GroupFourPanel.Visibility = Visibility.Collapsed;
                GroupFivePanel.Visibility = Visibility.Collapsed;
                stkDashaSelect.Visibility = Visibility.Visible;

            }
            else if (ReportIndex == 2)
            {
                // Index 2 stretches row 3 and leaves GroupFourPanel as the only visible panel
                // among the four that switch.
                rowPreview.RowDefinitions[1].Height = GridLength.Auto;
                rowPreview.RowDefinitions[2].Height = GridLength.Auto;
                rowPreview.RowDefinitions[3].Height = new GridLength(1, GridUnitType.Star);
                rowPreview.RowDefinitions[4].Height = GridLength.Auto;
                GroupTwoPanel.Visibility = Visibility.Collapsed;
                stkDashaSelect.Visibility = Visibility.Collapsed;
                GroupFivePanel.Visibility = Visibility.Collapsed;
                GroupFourPanel.Visibility = Visibility.Visible;

            }
            else if (ReportIndex == 3)
            {
                // Index 3 stretches row 4 and leaves GroupFivePanel as the only visible switching
                // panel.
                rowPreview.RowDefinitions[1].Height = GridLength.Auto;
                rowPreview.RowDefinitions[2].Height = GridLength.Auto;
                rowPreview.RowDefinitions[3].Height = GridLength.Auto;
                rowPreview.RowDefinitions[4].Height = new GridLength(1, GridUnitType.Star);
                GroupTwoPanel.Visibility = Visibility.Collapsed;
                stkDashaSelect.Visibility = Visibility.Collapsed;
                GroupFourPanel.Visibility = Visibility.Collapsed;
                GroupFivePanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Passes cbxResultMode's index straight through, so the order of that list's items decides
        /// which layout each entry opens.
        /// </summary>
        private void OnResultModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While previewisupdating is set, the layout and panel visibility stay as they are.
            if (previewisupdating)
                return;
            ShowResultPanel(cbxResultMode.SelectedIndex);
        }

        /// <summary>
        /// Each SelectGroup handler enables and ticks its whole set at once; this one covers chkY1
        /// to chkY9.
        /// </summary>
        private void SelectGroupA(object sender, RoutedEventArgs e)
        {
            chkY1.IsEnabled = true; chkY1.IsChecked = true;
            chkY2.IsEnabled = true; chkY2.IsChecked = true;
            chkY3.IsEnabled = true; chkY3.IsChecked = true;
            chkY4.IsEnabled = true; chkY4.IsChecked = true;
            chkY5.IsEnabled = true; chkY5.IsChecked = true;
            chkY6.IsEnabled = true; chkY6.IsChecked = true;
            chkY7.IsEnabled = true; chkY7.IsChecked = true;
            chkY8.IsEnabled = true; chkY8.IsChecked = true;
            chkY9.IsEnabled = true; chkY9.IsChecked = true;
        }
        /// <summary>
        /// Clear handlers do the reverse, and they also disable the boxes. The user cannot tick
        /// them one by one again until they are re-enabled, as SelectGroupA does.
        /// </summary>
        private void ClearGroupA(object sender, RoutedEventArgs e)
        {
            chkY1.IsEnabled = false; chkY1.IsChecked = false;
            chkY2.IsEnabled = false; chkY2.IsChecked = false;
            chkY3.IsEnabled = false; chkY3.IsChecked = false;
            chkY4.IsEnabled = false; chkY4.IsChecked = false;
            chkY5.IsEnabled = false; chkY5.IsChecked = false;
            chkY6.IsEnabled = false; chkY6.IsChecked = false;
            chkY7.IsEnabled = false; chkY7.IsChecked = false;
            chkY8.IsEnabled = false; chkY8.IsChecked = false;
            chkY9.IsEnabled = false; chkY9.IsChecked = false;
        }
        /// <summary>
        /// Same pattern for the five boxes chkD1 to chkD5.
        /// </summary>
        private void SelectGroupB(object sender, RoutedEventArgs e)
        {
            chkD1.IsEnabled = true; chkD1.IsChecked = true;
            chkD2.IsEnabled = true; chkD2.IsChecked = true;
            chkD3.IsEnabled = true; chkD3.IsChecked = true;
            chkD4.IsEnabled = true; chkD4.IsChecked = true;
            chkD5.IsEnabled = true; chkD5.IsChecked = true;
        }
        /// <summary>
        /// Reverses SelectGroupB on the same five boxes, leaving them unticked and disabled.
        /// </summary>
        private void ClearGroupB(object sender, RoutedEventArgs e)
        {
            chkD1.IsEnabled = false; chkD1.IsChecked = false;
            chkD2.IsEnabled = false; chkD2.IsChecked = false;
            chkD3.IsEnabled = false; chkD3.IsChecked = false;
            chkD4.IsEnabled = false; chkD4.IsChecked = false;
            chkD5.IsEnabled = false; chkD5.IsChecked = false;
        }
        /// <summary>
        /// Enables and ticks chkC1 to chkC9.
        /// </summary>
        private void SelectGroupC(object sender, RoutedEventArgs e)
        {
            chkC1.IsEnabled = true; chkC1.IsChecked = true;
            chkC2.IsEnabled = true; chkC2.IsChecked = true;
            chkC3.IsEnabled = true; chkC3.IsChecked = true;
            chkC4.IsEnabled = true; chkC4.IsChecked = true;
            chkC5.IsEnabled = true; chkC5.IsChecked = true;
            chkC6.IsEnabled = true; chkC6.IsChecked = true;
            chkC7.IsEnabled = true; chkC7.IsChecked = true;
            chkC8.IsEnabled = true; chkC8.IsChecked = true;
            chkC9.IsEnabled = true; chkC9.IsChecked = true;
        }
        /// <summary>
        /// Disables and unticks the chkP1 to chkP9 set.
        /// </summary>
        private void ClearGroupD(object sender, RoutedEventArgs e)
        {
            chkP1.IsEnabled = false; chkP1.IsChecked = false;
            chkP2.IsEnabled = false; chkP2.IsChecked = false;
            chkP3.IsEnabled = false; chkP3.IsChecked = false;
            chkP4.IsEnabled = false; chkP4.IsChecked = false;
            chkP5.IsEnabled = false; chkP5.IsChecked = false;
            chkP6.IsEnabled = false; chkP6.IsChecked = false;
            chkP7.IsEnabled = false; chkP7.IsChecked = false;
            chkP8.IsEnabled = false; chkP8.IsChecked = false;
            chkP9.IsEnabled = false; chkP9.IsChecked = false;
        }
        /// <summary>
        /// Enables and ticks chkE1 to chkE9.
        /// </summary>
        private void SelectGroupE(object sender, RoutedEventArgs e)
        {
            chkE1.IsEnabled = true; chkE1.IsChecked = true;
            chkE2.IsEnabled = true; chkE2.IsChecked = true;
            chkE3.IsEnabled = true; chkE3.IsChecked = true;
            chkE4.IsEnabled = true; chkE4.IsChecked = true;
            chkE5.IsEnabled = true; chkE5.IsChecked = true;
            chkE6.IsEnabled = true; chkE6.IsChecked = true;
            chkE7.IsEnabled = true; chkE7.IsChecked = true;
            chkE8.IsEnabled = true; chkE8.IsChecked = true;
            chkE9.IsEnabled = true; chkE9.IsChecked = true;
        }
        /// <summary>
        /// Reverses SelectGroupE on the same nine boxes.
        /// </summary>
        private void ClearGroupE(object sender, RoutedEventArgs e)
        {
            chkE1.IsEnabled = false; chkE1.IsChecked = false;
            chkE2.IsEnabled = false; chkE2.IsChecked = false;
            chkE3.IsEnabled = false; chkE3.IsChecked = false;
            chkE4.IsEnabled = false; chkE4.IsChecked = false;
            chkE5.IsEnabled = false; chkE5.IsChecked = false;
            chkE6.IsEnabled = false; chkE6.IsChecked = false;
            chkE7.IsEnabled = false; chkE7.IsChecked = false;
            chkE8.IsEnabled = false; chkE8.IsChecked = false;
            chkE9.IsEnabled = false; chkE9.IsChecked = false;
        }
        /// <summary>
        /// Enables and ticks chkF1 to chkF9.
        /// </summary>
        private void SelectGroupF(object sender, RoutedEventArgs e)
        {
            chkF1.IsEnabled = true; chkF1.IsChecked = true;
            chkF2.IsEnabled = true; chkF2.IsChecked = true;
            chkF3.IsEnabled = true; chkF3.IsChecked = true;
            chkF4.IsEnabled = true; chkF4.IsChecked = true;
            chkF5.IsEnabled = true; chkF5.IsChecked = true;
            chkF6.IsEnabled = true; chkF6.IsChecked = true;
            chkF7.IsEnabled = true; chkF7.IsChecked = true;
            chkF8.IsEnabled = true; chkF8.IsChecked = true;
            chkF9.IsEnabled = true; chkF9.IsChecked = true;
        }
        /// <summary>
        /// Enables and ticks chkG1 to chkG9.
        /// </summary>
        private void SelectGroupG(object sender, RoutedEventArgs e)
        {
            chkG1.IsEnabled = true; chkG1.IsChecked = true;
            chkG2.IsEnabled = true; chkG2.IsChecked = true;
            chkG3.IsEnabled = true; chkG3.IsChecked = true;
            chkG4.IsEnabled = true; chkG4.IsChecked = true;
            chkG5.IsEnabled = true; chkG5.IsChecked = true;
            chkG6.IsEnabled = true; chkG6.IsChecked = true;
            chkG7.IsEnabled = true; chkG7.IsChecked = true;
            chkG8.IsEnabled = true; chkG8.IsChecked = true;
            chkG9.IsEnabled = true; chkG9.IsChecked = true;
        }
        /// <summary>
        /// Enables and ticks chkH1 to chkH9.
        /// </summary>
        private void SelectGroupH(object sender, RoutedEventArgs e)
        {
            chkH1.IsEnabled = true; chkH1.IsChecked = true;
            chkH2.IsEnabled = true; chkH2.IsChecked = true;
            chkH3.IsEnabled = true; chkH3.IsChecked = true;
            chkH4.IsEnabled = true; chkH4.IsChecked = true;
            chkH5.IsEnabled = true; chkH5.IsChecked = true;
            chkH6.IsEnabled = true; chkH6.IsChecked = true;
            chkH7.IsEnabled = true; chkH7.IsChecked = true;
            chkH8.IsEnabled = true; chkH8.IsChecked = true;
            chkH9.IsEnabled = true; chkH9.IsChecked = true;
        }
        /// <summary>
        /// Enables and ticks chkI1 to chkI9.
        /// </summary>
        private void SelectGroupI(object sender, RoutedEventArgs e)
        {
            chkI1.IsEnabled = true; chkI1.IsChecked = true;
            chkI2.IsEnabled = true; chkI2.IsChecked = true;
            chkI3.IsEnabled = true; chkI3.IsChecked = true;
            chkI4.IsEnabled = true; chkI4.IsChecked = true;
            chkI5.IsEnabled = true; chkI5.IsChecked = true;
            chkI6.IsEnabled = true; chkI6.IsChecked = true;
            chkI7.IsEnabled = true; chkI7.IsChecked = true;
            chkI8.IsEnabled = true; chkI8.IsChecked = true;
            chkI9.IsEnabled = true; chkI9.IsChecked = true;
        }
        /// <summary>
        /// Enables and ticks chkJ1 to chkJ9.
        /// </summary>
        private void SelectGroupJ(object sender, RoutedEventArgs e)
        {
            chkJ1.IsEnabled = true; chkJ1.IsChecked = true;
            chkJ2.IsEnabled = true; chkJ2.IsChecked = true;
            chkJ3.IsEnabled = true; chkJ3.IsChecked = true;
            chkJ4.IsEnabled = true; chkJ4.IsChecked = true;
            chkJ5.IsEnabled = true; chkJ5.IsChecked = true;
            chkJ6.IsEnabled = true; chkJ6.IsChecked = true;
            chkJ7.IsEnabled = true; chkJ7.IsChecked = true;
            chkJ8.IsEnabled = true; chkJ8.IsChecked = true;
            chkJ9.IsEnabled = true; chkJ9.IsChecked = true;
        }
        /// <summary>
        /// Enables and ticks chkK1 to chkK9.
        /// </summary>
        private void SelectGroupK(object sender, RoutedEventArgs e)
        {
            chkK1.IsEnabled = true; chkK1.IsChecked = true;
            chkK2.IsEnabled = true; chkK2.IsChecked = true;
            chkK3.IsEnabled = true; chkK3.IsChecked = true;
            chkK4.IsEnabled = true; chkK4.IsChecked = true;
            chkK5.IsEnabled = true; chkK5.IsChecked = true;
            chkK6.IsEnabled = true; chkK6.IsChecked = true;
            chkK7.IsEnabled = true; chkK7.IsChecked = true;
            chkK8.IsEnabled = true; chkK8.IsChecked = true;
            chkK9.IsEnabled = true; chkK9.IsChecked = true;
        }
        /// <summary>
        /// Reverses SelectGroupK on the same nine boxes, so after this call they stay off until
        /// SelectGroupK or other code enables them.
        /// </summary>
        private void ClearGroupK(object sender, RoutedEventArgs e)
        {
            chkK1.IsEnabled = false; chkK1.IsChecked = false;
            chkK2.IsEnabled = false; chkK2.IsChecked = false;
            chkK3.IsEnabled = false; chkK3.IsChecked = false;
            chkK4.IsEnabled = false; chkK4.IsChecked = false;
            chkK5.IsEnabled = false; chkK5.IsChecked = false;
            chkK6.IsEnabled = false; chkK6.IsChecked = false;
            chkK7.IsEnabled = false; chkK7.IsChecked = false;
            chkK8.IsEnabled = false; chkK8.IsChecked = false;
            chkK9.IsEnabled = false; chkK9.IsChecked = false;
        }
        /// <summary>
        /// Disables and unticks chkL1 to chkL9.
        /// </summary>
        private void ClearGroupL(object sender, RoutedEventArgs e)
        {
            chkL1.IsEnabled = false; chkL1.IsChecked = false;
            chkL2.IsEnabled = false; chkL2.IsChecked = false;
            chkL3.IsEnabled = false; chkL3.IsChecked = false;
            chkL4.IsEnabled = false; chkL4.IsChecked = false;
            chkL5.IsEnabled = false; chkL5.IsChecked = false;
            chkL6.IsEnabled = false; chkL6.IsChecked = false;
            chkL7.IsEnabled = false; chkL7.IsChecked = false;
            chkL8.IsEnabled = false; chkL8.IsChecked = false;
            chkL9.IsEnabled = false; chkL9.IsChecked = false;
        }
        /// <summary>
        /// Enables and ticks chkM1 to chkM9.
        /// </summary>
        private void SelectGroupM(object sender, RoutedEventArgs e)
        {
            chkM1.IsEnabled = true; chkM1.IsChecked = true;
            chkM2.IsEnabled = true; chkM2.IsChecked = true;
            chkM3.IsEnabled = true; chkM3.IsChecked = true;
            chkM4.IsEnabled = true; chkM4.IsChecked = true;
            chkM5.IsEnabled = true; chkM5.IsChecked = true;
            chkM6.IsEnabled = true; chkM6.IsChecked = true;
            chkM7.IsEnabled = true; chkM7.IsChecked = true;
            chkM8.IsEnabled = true; chkM8.IsChecked = true;
            chkM9.IsEnabled = true; chkM9.IsChecked = true;
        }
        /// <summary>
        /// Disables and unticks chkN1 to chkN9.
        /// </summary>
        private void ClearGroupN(object sender, RoutedEventArgs e)
        {
            chkN1.IsEnabled = false; chkN1.IsChecked = false;
            chkN2.IsEnabled = false; chkN2.IsChecked = false;
            chkN3.IsEnabled = false; chkN3.IsChecked = false;
            chkN4.IsEnabled = false; chkN4.IsChecked = false;
            chkN5.IsEnabled = false; chkN5.IsChecked = false;
            chkN6.IsEnabled = false; chkN6.IsChecked = false;
            chkN7.IsEnabled = false; chkN7.IsChecked = false;
            chkN8.IsEnabled = false; chkN8.IsChecked = false;
            chkN9.IsEnabled = false; chkN9.IsChecked = false;
        }
        /// <summary>
        /// Disables and unticks chkO1 to chkO9.
        /// </summary>
        private void ClearGroupO(object sender, RoutedEventArgs e)
        {
            chkO1.IsEnabled = false; chkO1.IsChecked = false;
            chkO2.IsEnabled = false; chkO2.IsChecked = false;
            chkO3.IsEnabled = false; chkO3.IsChecked = false;
            chkO4.IsEnabled = false; chkO4.IsChecked = false;
            chkO5.IsEnabled = false; chkO5.IsChecked = false;
            chkO6.IsEnabled = false; chkO6.IsChecked = false;
            chkO7.IsEnabled = false; chkO7.IsChecked = false;
            chkO8.IsEnabled = false; chkO8.IsChecked = false;
            chkO9.IsEnabled = false; chkO9.IsChecked = false;
        }
        /// <summary>
        /// Enables and ticks twelve boxes, chkTrn1 to chkTrn12, rather than nine.
        /// </summary>
        private void SelectGroupP(object sender, RoutedEventArgs e)
        {
            chkTrn1.IsEnabled = true; chkTrn1.IsChecked = true;
            chkTrn2.IsEnabled = true; chkTrn2.IsChecked = true;
            chkTrn3.IsEnabled = true; chkTrn3.IsChecked = true;
            chkTrn4.IsEnabled = true; chkTrn4.IsChecked = true;
            chkTrn5.IsEnabled = true; chkTrn5.IsChecked = true;
            chkTrn6.IsEnabled = true; chkTrn6.IsChecked = true;
            chkTrn7.IsEnabled = true; chkTrn7.IsChecked = true;
            chkTrn8.IsEnabled = true; chkTrn8.IsChecked = true;
            chkTrn9.IsEnabled = true; chkTrn9.IsChecked = true;
            chkTrn10.IsEnabled = true; chkTrn10.IsChecked = true;
            chkTrn11.IsEnabled = true; chkTrn11.IsChecked = true;
            chkTrn12.IsEnabled = true; chkTrn12.IsChecked = true;
        }
        /// <summary>
        /// Twelve boxes here as well, chkQ1 to chkQ12, each enabled and ticked.
        /// </summary>
        private void SelectGroupQ(object sender, RoutedEventArgs e)
        {
            chkQ1.IsEnabled = true; chkQ1.IsChecked = true;
            chkQ2.IsEnabled = true; chkQ2.IsChecked = true;
            chkQ3.IsEnabled = true; chkQ3.IsChecked = true;
            chkQ4.IsEnabled = true; chkQ4.IsChecked = true;
            chkQ5.IsEnabled = true; chkQ5.IsChecked = true;
            chkQ6.IsEnabled = true; chkQ6.IsChecked = true;
            chkQ7.IsEnabled = true; chkQ7.IsChecked = true;
            chkQ8.IsEnabled = true; chkQ8.IsChecked = true;
            chkQ9.IsEnabled = true; chkQ9.IsChecked = true;
            chkQ10.IsEnabled = true; chkQ10.IsChecked = true;
            chkQ11.IsEnabled = true; chkQ11.IsChecked = true;
            chkQ12.IsEnabled = true; chkQ12.IsChecked = true;
        }
        /// <summary>
        /// Reverses SelectGroupQ on the same twelve boxes, leaving all of them unticked and
        /// disabled.
        /// </summary>
        private void ClearGroupQ(object sender, RoutedEventArgs e)
        {
            chkQ1.IsEnabled = false; chkQ1.IsChecked = false;
            chkQ2.IsEnabled = false; chkQ2.IsChecked = false;
            chkQ3.IsEnabled = false; chkQ3.IsChecked = false;
            chkQ4.IsEnabled = false; chkQ4.IsChecked = false;
            chkQ5.IsEnabled = false; chkQ5.IsChecked = false;
            chkQ6.IsEnabled = false; chkQ6.IsChecked = false;
            chkQ7.IsEnabled = false; chkQ7.IsChecked = false;
            chkQ8.IsEnabled = false; chkQ8.IsChecked = false;
            chkQ9.IsEnabled = false; chkQ9.IsChecked = false;
            chkQ10.IsEnabled = false; chkQ10.IsChecked = false;
            chkQ11.IsEnabled = false; chkQ11.IsChecked = false;
            chkQ12.IsEnabled = false; chkQ12.IsChecked = false;
        }

    }
}

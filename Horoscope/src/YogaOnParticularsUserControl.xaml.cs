/*
 * Ribbon panel whose controls mostly look up the enclosing Fixedpagelayout and forward each click
 * or selection change to one of its methods, doing nothing further themselves. A few handlers
 * instead write straight into GlobalState: ServiceClient.FirstValue, SecondValue and StyleIndex,
 * and GlobalState.RowCount, which the radio buttons set to 0, 1 or 2. ApplyLanguage picks a
 * resource manager, rebuilds the font palette and chooses font sizes from yogasph;
 * ApplyColorScheme paints every named element from GlobalState.FontScheme. The alias properties
 * further down hand the same XAML elements to outside code under several names, so one control can
 * be reached as, for example, PageLabel, ayic, S1Label and TotalCountLabel.
 */
using CityDB;
using DallaRa;
using Microsoft.Win32;
using Microsoft.Windows.Controls.Ribbon;
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class YogaOnParticularsUserControl : UserControl
    {
        /// <summary>
        /// Byte index handed to GlobalState.SetLanguageByIndex in ApplyLanguage; the values 0 and
        /// 11 select the compact font sizes and every other value selects the larger set. Also
        /// reachable as SignIndex, and changing it has no visible effect until ApplyLanguage runs
        /// again.
        /// </summary>
        public byte yogasph;

        /// <summary>
        /// Static, so one flag is shared by every instance; RefreshButton_Click sets it to true and
        /// nothing shown here sets it back to false. The ayeg property reads and writes this same
        /// field.
        /// </summary>
        public static bool YogaMasterRequested;

        /// <summary>
        /// Starting font sizes, in effect only until ApplyLanguage replaces all three; of the
        /// three, only tabFontSize is read here, by ApplyFonts.
        /// </summary>
        private int labelFontSize = 20;

        private int tabFontSize = 20;

        private int headerFontSize = 12;

        /// <summary>
        /// Built by GlobalState.BuildControlFontScheme; it is null until ApplyLanguage or
        /// RefreshFonts has run, and ApplyFonts reads it.
        /// </summary>
        private ThemePalette palette;

        /// <summary>
        /// The ResourceManager returned by SetLanguageByIndex, replaced on each ApplyLanguage call.
        /// </summary>
        private ResourceManager resourceManager;

        public YogaOnParticularsUserControl()
        {
            // Creates the named XAML elements; every handler, ApplyColorScheme and every alias
            // property depends on them, so nothing may touch those members before this call.
            InitializeComponent();
        }

        private void HouseThirdCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Finds the Fixedpagelayout that hosts this control; when the control is not inside
            // one, the lookup gives null and the handler returns without doing anything.
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Hands the change to the layout. ValueButton_Click also calls this handler, with null
            // sender and args, which are never read.
            _Fixedpagelayout.OnSubGroupSelectionChanged();
        }

        private void ParticularsImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the particulars image only asks the layout to refresh its panels.
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            _Fixedpagelayout.RefreshPanels();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // ValueButton_Click also runs this handler, after the two value boxes have been
            // stored, so the layout's ValidateAndSave sees the new FirstValue and SecondValue.
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            _Fixedpagelayout.ValidateAndSave();
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // The print button does no printing here; it hands over to the layout's
            // ComputePlanetDegrees2.
            _Fixedpagelayout.ComputePlanetDegrees2();
        }

        private void SignCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Passes two empty strings as both arguments. SignImage_MouseUp also reaches this
            // call, so the sign image and the sign combo trigger the same reload.
            _Fixedpagelayout.LoadSubGroupNames("", "");
        }

        private void SignSecondCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            _Fixedpagelayout.RefreshGroupView();
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before the layout is called, so any code that reads
            // YogaMasterRequested or ayeg during ShowYogaMasterView already sees true.
            YogaMasterRequested = true;
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            _Fixedpagelayout.ShowYogaMasterView();
        }

        private void SignImage_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Reuses the sign combo handler; the null sender and args are never read, so the image
            // click behaves exactly like a change in SignCombo.
            this.SignCombo_SelectionChanged(null, null);
        }

        private void DetailsCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // The first details combo notifies the layout through OnRibbonSelectionChanged, while
            // the second combo shows the selected template instead.
            _Fixedpagelayout.OnRibbonSelectionChanged();
        }

        private void DetailsSecondCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            _Fixedpagelayout.ShowSelectedTemplate();
        }

        private void DetailsImage_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Clicking the details image reloads the template names through the layout.
            _Fixedpagelayout.LoadTemplateNames3();
        }

        private void HouseCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // A change in HouseCombo goes to the layout's OnDirectorySelected, and HouseButton
            // asks the layout to go back.
            _Fixedpagelayout.OnDirectorySelected();
        }

        private void HouseButton_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            _Fixedpagelayout.GoBack();
        }

        private void ManualButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The path is built by plain concatenation with backslash separators, so
                // InstallFolder is expected to have no trailing separator; an install folder of X
                // gives X\Help\Manuals\YogaConstants.docx.
                this.OpenDocument(GlobalState.InstallFolder + "\\Help\\Manuals\\YogaConstants.docx");
            }
            catch (Exception exception)
            {
                // Any exception from starting the document, such as a missing file or no program
                // able to open it, is shown as a message box rather than leaving the click
                // handler.
                MessageBox.Show(exception.Message);
            }
        }

        private void AspectSecondCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each row combo of AspectGroup passes its one-based row number to RecalculateChart:
            // AspectSecondCombo is Row1List and passes 1, and AspectThirteenthCombo is Row12List
            // and passes 12. A combo's number is always one more than the row it belongs to.
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 1 of AspectGroup. Changing this combo recalculates with argument 1.
            _Fixedpagelayout.RecalculateChart(1);
        }

        private void AspectThirdCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 2 (AspectThirdCombo) passes 2.
            _Fixedpagelayout.RecalculateChart(2);
        }

        private void AspectFourthCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 3 (AspectFourthCombo) passes 3.
            _Fixedpagelayout.RecalculateChart(3);
        }

        private void AspectFifthCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 4 (AspectFifthCombo) passes 4.
            _Fixedpagelayout.RecalculateChart(4);
        }

        private void AspectSixthCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 5 (AspectSixthCombo) passes 5.
            _Fixedpagelayout.RecalculateChart(5);
        }

        private void AspectSeventhCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 6 (AspectSeventhCombo) passes 6.
            _Fixedpagelayout.RecalculateChart(6);
        }

        private void AspectEighthCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 7 (AspectEighthCombo) passes 7.
            _Fixedpagelayout.RecalculateChart(7);
        }

        private void AspectCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // AspectCombo belongs to none of the twelve rows; unlike them, it calls
            // OnGroupSelectionChanged instead of RecalculateChart.
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            _Fixedpagelayout.OnGroupSelectionChanged();
        }

        private void AspectLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // The colour links count rows from zero while the row combos count from one:
            // AspectLink (Row1Label) passes 0 and AspectTwelfthLink (Row12Label) passes 11. Row 5,
            // for example, recalculates with 5 but edits colour 4.
            _Fixedpagelayout.EditColor2(0);
        }

        private void AspectSecondLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Row 2 link passes 1.
            _Fixedpagelayout.EditColor2(1);
        }

        private void AspectThirdLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Row 3 link passes 2.
            _Fixedpagelayout.EditColor2(2);
        }

        private void AspectFourthLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Row 4 link passes 3.
            _Fixedpagelayout.EditColor2(3);
        }

        private void AspectFifthLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Row 5 link passes 4.
            _Fixedpagelayout.EditColor2(4);
        }

        private void AspectSixthLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Row 6 link passes 5.
            _Fixedpagelayout.EditColor2(5);
        }

        private void AspectSeventhLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Row 7 link passes 6.
            _Fixedpagelayout.EditColor2(6);
        }

        private void AspectEighthLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Row 8 link passes 7.
            _Fixedpagelayout.EditColor2(7);
        }

        private void AspectNinthLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Row 9 link passes 8.
            _Fixedpagelayout.EditColor2(8);
        }

        private void AspectTenthLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Row 10 link passes 9.
            _Fixedpagelayout.EditColor2(9);
        }

        private void AspectEleventhLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Row 11 link passes 10.
            _Fixedpagelayout.EditColor2(10);
        }

        private void AspectTwelfthLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Row 12 link passes 11, the last row.
            _Fixedpagelayout.EditColor2(11);
        }

        private void AspectNinthCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 8 (AspectNinthCombo) passes 8.
            _Fixedpagelayout.RecalculateChart(8);
        }

        private void AspectTenthCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 9 (AspectTenthCombo, also exposed as ayho and S12combo) passes 9.
            _Fixedpagelayout.RecalculateChart(9);
        }

        private void AspectEleventhCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 10 (AspectEleventhCombo, also exposed as ayhs and S13combo) passes 10.
            _Fixedpagelayout.RecalculateChart(10);
        }

        private void AspectTwelfthCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 11 (AspectTwelfthCombo) passes 11.
            _Fixedpagelayout.RecalculateChart(11);
        }

        private void AspectThirteenthCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Row 12 (AspectThirteenthCombo, also exposed as ayia and S15combo) passes 12.
            _Fixedpagelayout.RecalculateChart(12);
        }

        private void PageCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // Passes the raw SelectedIndex; in WPF that is -1 while nothing is selected, so the
            // layout receives -1 in that case.
            _Fixedpagelayout.ApplyPageSelection(this.PageCombo.SelectedIndex);
        }

        private void MoonCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Only the first moon combo calls ApplyZodiacSelection; the second and third call
            // other layout methods.
            _Fixedpagelayout.ApplyZodiacSelection();
        }

        private void MoonSecondCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // Passes the second moon combo's SelectedIndex, which is -1 when that combo has no
            // selection.
            _Fixedpagelayout.LoadSubGroupList(this.MoonSecondCombo.SelectedIndex);
        }

        private void MoonThirdCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // The third moon combo calls the layout's RefreshZodiacIfIdle.
            _Fixedpagelayout.RefreshZodiacIfIdle();
        }

        private void MoonCheck_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            // MoonCheck calls the layout's SyncZodiacMode and StyleCheck calls ReadCheckboxFlag;
            // neither handler reads the checkbox state itself.
            _Fixedpagelayout.SyncZodiacMode();
        }

        private void StyleCheck_Click(object sender, RoutedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            _Fixedpagelayout.ReadCheckboxFlag();
        }

        private void StyleCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // The global style index is written before the label is refreshed, so anything
            // RefreshSelectionCount reads from ServiceClient already holds the new index. The
            // index is narrowed to a byte, so indexes 0 to 255 are stored unchanged.
            GlobalState.ServiceClient.StyleIndex = (byte)this.StyleCombo.SelectedIndex;
            // Whatever RefreshSelectionCount returns for the selected index becomes the label
            // content.
            this.StyleLabel.Content = _Fixedpagelayout.RefreshSelectionCount(this.StyleCombo.SelectedIndex);
        }

        private void ValueTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;
            // Text that does not parse as an int, such as an empty box, "12a" or a number past the
            // int range, leaves FirstValue unchanged. Typing 4, then 42, then 42x stores 4, then
            // 42, and keeps 42.
            if (this.ValueTextBox.Text.Length > 0 && int.TryParse(this.ValueTextBox.Text, out value))
            {
                GlobalState.ServiceClient.FirstValue = value;
            }
        }

        private void ValueSecondTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;
            // Same rule for the second box: SecondValue keeps the last text that parsed.
            if (this.ValueSecondTextBox.Text.Length > 0 && int.TryParse(this.ValueSecondTextBox.Text, out value))
            {
                GlobalState.ServiceClient.SecondValue = value;
            }
        }

        private void ValueButton_Click(object sender, RoutedEventArgs e)
        {
            // Empty or non-numeric text, or a value outside the int range such as 3000000000, is
            // rejected with a message before anything is refreshed or saved.
            int firstValue, secondValue;
            if (!int.TryParse(this.ValueTextBox.Text, out firstValue) || !int.TryParse(this.ValueSecondTextBox.Text, out secondValue))
            {
                MessageBox.Show("Enter a whole number in both value boxes.");
                return;
            }
            // Both values are stored together only after both boxes parse, so a bad second box
            // leaves FirstValue unchanged by this click.
            GlobalState.ServiceClient.FirstValue = firstValue;
            GlobalState.ServiceClient.SecondValue = secondValue;
            // The layout is told about the sub-group change first and asked to validate and save
            // second; each of these handlers returns early when there is no hosting layout.
            this.HouseThirdCombo_SelectionChanged(null, null);
            this.SaveButton_Click(null, null);
        }

        private void FirstOptionRadio_Checked(object sender, RoutedEventArgs e)
        {
            // The three radio buttons map to RowCount 0, 1 and 2. RowCount changes only for the
            // radio that is now checked, and it is written before the layout check, so it is
            // updated even when no layout hosts the control.
            if (this.FirstOptionRadio.IsChecked.Value)
            {
                GlobalState.RowCount = 0;
            }
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            // After the new RowCount is stored, the layout reapplies the current tab selection, so
            // that method sees the new count.
            _Fixedpagelayout.ApplyCurrentTabSelection();
        }

        private void SecondOptionRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (this.SecondOptionRadio.IsChecked.Value)
            {
                // Second radio: RowCount becomes 1, and the layout is then told to reapply the tab
                // selection.
                GlobalState.RowCount = 1;
            }
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            _Fixedpagelayout.ApplyCurrentTabSelection();
        }

        private void ThirdOptionRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ThirdOptionRadio.IsChecked.Value)
            {
                // Third radio: RowCount becomes 2.
                GlobalState.RowCount = 2;
            }
            Fixedpagelayout _Fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (_Fixedpagelayout == null)
            {
                return;
            }
            _Fixedpagelayout.ApplyCurrentTabSelection();
        }

        public void ApplyLanguage()
        {
            // The resource manager is swapped first and the palette is rebuilt after it, so the
            // palette is built after the new language index has been applied.
            this.resourceManager = GlobalState.SetLanguageByIndex(this.yogasph);
            this.palette = GlobalState.BuildControlFontScheme();
            // yogasph 0 or 11 selects tab 11, label 11, header 13; any other value, for example 3,
            // selects tab 16, header 18, label 12.
            if (this.yogasph != 0 && this.yogasph != 11)
            {
                this.tabFontSize = 16;
                this.headerFontSize = 18;
                this.labelFontSize = 12;
            }
            else
            {
                this.tabFontSize = 11;
                this.labelFontSize = 11;
                this.headerFontSize = 13;
            }
            // Only the tab font changes here; the label and header sizes chosen above are stored
            // but not applied in this method.
            this.ApplyFonts();
        }

        private void ApplyFonts()
        {
            // Relies on palette already being built; ApplyLanguage and RefreshFonts both build it
            // immediately before calling this method.
            this.ParticularsTab.FontFamily = this.palette.TextFamily08;
            this.ParticularsTab.FontSize = (double)this.tabFontSize;
        }

        public void ApplyColorScheme()
        {
            // Reads GlobalState.FontScheme when called and creates new brushes, so a later change
            // to the scheme shows only after this method runs again. ApplyLanguage does not call
            // it, so language and colours are applied separately.
            this.MainRibbon.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.ParticularsTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.ParticularsGroup.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.DetailsGroup.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.DetailsLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.DetailsSecondLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            // The pattern throughout: groups, labels, checkboxes and radios take ThemeColor05 on
            // ThemeColor04, combos take ThemeColor20 on ThemeColor19, the value boxes take
            // ThemeColor10 on ThemeColor09, and ValueButton takes ThemeColor15 on ThemeColor14.
            this.DetailsCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.DetailsCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.DetailsSecondCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.DetailsTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.SignGroup.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.SignLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.SignCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.SignSecondLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.SignSecondCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.AspectGroup.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectSecondLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectSecondCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.AspectThirdLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectFourthLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectThirdCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.AspectFifthLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectSixthLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectFourthCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.AspectSeventhLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectEighthLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectFifthCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.AspectNinthLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectTenthLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectSixthCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.AspectEleventhLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectTwelfthLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectSeventhCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.AspectThirteenthLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.HouseGroup.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.HouseLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.HouseLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.HouseCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.HouseTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.HouseSecondLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.HouseThirdLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.HouseThirdCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.PageLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.HelpGroup.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.MoonLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.MoonLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.MoonSecondLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.MoonSecondLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.MoonThirdLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.MoonThirdLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.MoonCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.MoonCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.MoonSecondCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.MoonSecondCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.MoonThirdCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.MoonThirdCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.MoonFourthLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.MoonFourthLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.StyleCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.StyleCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.AspectCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.AspectCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.StyleLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.StyleLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.AspectLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.AspectLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.MoonCheck.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.MoonCheck.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.StyleCheck.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.StyleCheck.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.PageCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.PageCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.PageSecondLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.PageSecondLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            // HouseThirdLabel and HouseThirdCombo were given foregrounds above; these lines assign
            // them again and also add their backgrounds, and the last assignment is the one that
            // stays.
            this.HouseThirdLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.HouseThirdLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.HouseThirdCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.HouseThirdCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.HouseFourthLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.HouseFourthLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.ValueLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.ValueLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.ValueSecondLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.ValueSecondLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.ValueTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            this.ValueTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            this.ValueSecondTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            this.ValueSecondTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            this.ValueButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.ValueButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.FirstOptionRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.FirstOptionRadio.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.SecondOptionRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.SecondOptionRadio.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            this.ThirdOptionRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.ThirdOptionRadio.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
        }

        internal void OpenDocument(string _Uniform)
        {
            // UseShellExecute makes the operating system open the file with the program associated
            // with its type; Verb picks the Open action, and the window settings apply to the
            // started process.
            ProcessStartInfo processStartInfo = new ProcessStartInfo()
            {
                UseShellExecute = true,
                Verb = "Open",
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = _Uniform
            };
            // The returned Process is not kept, and failures are thrown to the caller;
            // ManualButton_Click catches them.
            Process.Start(processStartInfo);
        }
    }
}


namespace Horoscope
{
    /// <summary>
    /// The names under which Fixedpagelayout's pieces and Multi_Window read the named elements and
    /// fields of YogaOnParticularsUserControl. The obfuscator named the elements in the order of the
    /// XAML (ayer is DetailsCombo, ayev DetailsTextBox, ayey SignCombo, ayff HouseTextBox, ayft
    /// MoonCombo, ayfy MoonFourthLabel, ..., ayic PageLabel); other pieces name them otherwise: the
    /// twelve rows of AspectGroup as Row1..Row12 (link, caption, list, count; the same four as the
    /// rows of ResearchUserControl) and some of their combos and count labels as S..combo/S..Label.
    /// Each name here stands for the one element or field that this class declares.
    /// </summary>
    public sealed partial class YogaOnParticularsUserControl
    {
        /// <summary>
        /// Static alias of YogaMasterRequested: both names reach one field, so setting either one
        /// changes what the other returns.
        /// </summary>
        internal static bool ayeg { get { return YogaMasterRequested; } set { YogaMasterRequested = value; } }

        /// <summary>Fixedpagelayout's call after it changed the fonts: the tab takes the current font scheme.</summary>
        public void RefreshFonts()
        {
            // Rebuilds only the palette; the font sizes and the resource manager stay as
            // ApplyLanguage left them, so before any ApplyLanguage call the tab keeps the starting
            // size of 20.
            this.palette = GlobalState.BuildControlFontScheme();
            this.ApplyFonts();
        }

        /// <summary>
        /// Read-write alias of yogasph; assigning it does not call ApplyLanguage.
        /// </summary>
        public byte SignIndex { get { return yogasph; } set { yogasph = value; } }
        internal ComboBox ayer { get { return DetailsCombo; } }
        /// <summary>
        /// TemplateCombo and TemplateComboBox return the same DetailsSecondCombo, so a change made
        /// through either name shows in both.
        /// </summary>
        internal ComboBox TemplateCombo { get { return DetailsSecondCombo; } }
        internal ComboBox TemplateComboBox { get { return DetailsSecondCombo; } }
        /// <summary>
        /// ayev, TemplateNameText and TemplateNameTextBox all return DetailsTextBox.
        /// </summary>
        internal TextBox ayev { get { return DetailsTextBox; } }
        internal TextBox TemplateNameText { get { return DetailsTextBox; } }
        internal TextBox TemplateNameTextBox { get { return DetailsTextBox; } }
        internal ComboBox ayey { get { return SignCombo; } }
        /// <summary>
        /// viewstyle1combo is HouseCombo, whose selection handler calls OnDirectorySelected.
        /// </summary>
        internal ComboBox viewstyle1combo { get { return HouseCombo; } }
        /// <summary>
        /// ayff, PathTextBox and FileSearchTextBox are three names for HouseTextBox.
        /// </summary>
        internal TextBox ayff { get { return HouseTextBox; } }
        internal TextBox PathTextBox { get { return HouseTextBox; } }
        internal TextBox FileSearchTextBox { get { return HouseTextBox; } }
        /// <summary>
        /// ayft and LagnaCombo both return MoonCombo, whose handler calls ApplyZodiacSelection.
        /// </summary>
        internal ComboBox ayft { get { return MoonCombo; } }
        internal ComboBox LagnaCombo { get { return MoonCombo; } }
        /// <summary>
        /// ayfy and MoonCountLabel both return MoonFourthLabel.
        /// </summary>
        internal Label ayfy { get { return MoonFourthLabel; } }
        internal Label MoonCountLabel { get { return MoonFourthLabel; } }
        /// <summary>
        /// AspectFirstLink is AspectLink, which is also Row1Label, the link that passes colour
        /// index 0.
        /// </summary>
        internal Label AspectFirstLink { get { return AspectLink; } }
        /// <summary>
        /// The numbers in the S names do not follow the row numbers: S3Label is Row2Value, S4Label
        /// is Row3Value, S7Label is Row6Value, S11Label is Row10Value and S13Label is Row12Value.
        /// </summary>
        internal Label aygn { get { return AspectFifthLabel; } }
        internal Label S3Label { get { return AspectFifthLabel; } }
        internal Label aygr { get { return AspectSeventhLabel; } }
        internal Label S4Label { get { return AspectSeventhLabel; } }
        internal Label ayhd { get { return AspectThirteenthLabel; } }
        internal Label S7Label { get { return AspectThirteenthLabel; } }
        /// <summary>
        /// S12combo is Row9List and S13combo is Row10List, so S13combo and S13Label belong to
        /// different rows.
        /// </summary>
        internal ComboBox ayho { get { return AspectTenthCombo; } }
        internal ComboBox S12combo { get { return AspectTenthCombo; } }
        internal ComboBox ayhs { get { return AspectEleventhCombo; } }
        internal ComboBox S13combo { get { return AspectEleventhCombo; } }
        internal Label ayht { get { return AspectTwentyFirstLabel; } }
        internal Label S11Label { get { return AspectTwentyFirstLabel; } }
        /// <summary>
        /// S15combo is Row12List, the combo that recalculates with 12.
        /// </summary>
        internal ComboBox ayia { get { return AspectThirteenthCombo; } }
        internal ComboBox S15combo { get { return AspectThirteenthCombo; } }
        internal Label ayib { get { return AspectTwentyFifthLabel; } }
        internal Label S13Label { get { return AspectTwentyFifthLabel; } }
        /// <summary>
        /// ayic, S1Label and TotalCountLabel all return PageLabel, which sits outside the twelve
        /// aspect rows.
        /// </summary>
        internal Label ayic { get { return PageLabel; } }
        internal Label S1Label { get { return PageLabel; } }
        internal Label TotalCountLabel { get { return PageLabel; } }
        /// <summary>
        /// ChartTypeCombo is PageCombo, whose selection index is passed to ApplyPageSelection.
        /// </summary>
        internal ComboBox ChartTypeCombo { get { return PageCombo; } }

        // AspectGroup, row by row: colour link, caption, list, count.
        internal Label Row1Label { get { return AspectLink; } }
        /// <summary>
        /// For row n, the title is Aspect label number 2n and the count is Aspect label number
        /// 2n+1, except that row 1's title is AspectSecondLabel. The list is Aspect combo number
        /// n+1. Row 5, for example, uses AspectTenthLabel, AspectEleventhLabel and
        /// AspectSixthCombo.
        /// </summary>
        internal Label Row1Title { get { return AspectSecondLabel; } }
        /// <summary>
        /// Row 1's list, AspectSecondCombo, calls RecalculateChart(1).
        /// </summary>
        internal ComboBox Row1List { get { return AspectSecondCombo; } }
        internal Label Row1Value { get { return AspectThirdLabel; } }
        internal Label Row2Label { get { return AspectSecondLink; } }
        internal Label Row2Title { get { return AspectFourthLabel; } }
        /// <summary>
        /// Row 2 list: AspectThirdCombo, argument 2.
        /// </summary>
        internal ComboBox Row2List { get { return AspectThirdCombo; } }
        /// <summary>
        /// Row 2's count label is also exposed as aygn and S3Label.
        /// </summary>
        internal Label Row2Value { get { return AspectFifthLabel; } }
        internal Label Row3Label { get { return AspectThirdLink; } }
        internal Label Row3Title { get { return AspectSixthLabel; } }
        internal ComboBox Row3List { get { return AspectFourthCombo; } }
        /// <summary>
        /// Row 3's count label is also exposed as aygr and S4Label.
        /// </summary>
        internal Label Row3Value { get { return AspectSeventhLabel; } }
        internal Label Row4Label { get { return AspectFourthLink; } }
        internal Label Row4Title { get { return AspectEighthLabel; } }
        /// <summary>
        /// Row 4 list: AspectFifthCombo, argument 4.
        /// </summary>
        internal ComboBox Row4List { get { return AspectFifthCombo; } }
        internal Label Row4Value { get { return AspectNinthLabel; } }
        internal Label Row5Label { get { return AspectFifthLink; } }
        internal Label Row5Title { get { return AspectTenthLabel; } }
        /// <summary>
        /// Row 5 list: AspectSixthCombo, argument 5; its link is AspectFifthLink, colour index 4.
        /// </summary>
        internal ComboBox Row5List { get { return AspectSixthCombo; } }
        internal Label Row5Value { get { return AspectEleventhLabel; } }
        internal Label Row6Label { get { return AspectSixthLink; } }
        internal Label Row6Title { get { return AspectTwelfthLabel; } }
        internal ComboBox Row6List { get { return AspectSeventhCombo; } }
        /// <summary>
        /// Row 6's count label is also exposed as ayhd and S7Label.
        /// </summary>
        internal Label Row6Value { get { return AspectThirteenthLabel; } }
        internal Label Row7Label { get { return AspectSeventhLink; } }
        internal Label Row7Title { get { return AspectFourteenthLabel; } }
        /// <summary>
        /// Row 7 list: AspectEighthCombo, argument 7.
        /// </summary>
        internal ComboBox Row7List { get { return AspectEighthCombo; } }
        internal Label Row7Value { get { return AspectFifteenthLabel; } }
        internal Label Row8Label { get { return AspectEighthLink; } }
        internal Label Row8Title { get { return AspectSixteenthLabel; } }
        /// <summary>
        /// Row 8 list: AspectNinthCombo, argument 8.
        /// </summary>
        internal ComboBox Row8List { get { return AspectNinthCombo; } }
        internal Label Row8Value { get { return AspectSeventeenthLabel; } }
        internal Label Row9Label { get { return AspectNinthLink; } }
        internal Label Row9Title { get { return AspectEighteenthLabel; } }
        /// <summary>
        /// Row 9 list: AspectTenthCombo, also ayho and S12combo.
        /// </summary>
        internal ComboBox Row9List { get { return AspectTenthCombo; } }
        internal Label Row9Value { get { return AspectNineteenthLabel; } }
        internal Label Row10Label { get { return AspectTenthLink; } }
        internal Label Row10Title { get { return AspectTwentiethLabel; } }
        /// <summary>
        /// Row 10 list: AspectEleventhCombo, also ayhs and S13combo.
        /// </summary>
        internal ComboBox Row10List { get { return AspectEleventhCombo; } }
        /// <summary>
        /// Row 10's count label is also exposed as ayht and S11Label.
        /// </summary>
        internal Label Row10Value { get { return AspectTwentyFirstLabel; } }
        internal Label Row11Label { get { return AspectEleventhLink; } }
        internal Label Row11Title { get { return AspectTwentySecondLabel; } }
        /// <summary>
        /// Row 11 list: AspectTwelfthCombo, argument 11.
        /// </summary>
        internal ComboBox Row11List { get { return AspectTwelfthCombo; } }
        internal Label Row11Value { get { return AspectTwentyThirdLabel; } }
        internal Label Row12Label { get { return AspectTwelfthLink; } }
        internal Label Row12Title { get { return AspectTwentyFourthLabel; } }
        /// <summary>
        /// Row 12 list: AspectThirteenthCombo, also ayia and S15combo; its link, AspectTwelfthLink,
        /// passes colour index 11.
        /// </summary>
        internal ComboBox Row12List { get { return AspectThirteenthCombo; } }
        /// <summary>
        /// Row 12's count label is also exposed as ayib and S13Label.
        /// </summary>
        internal Label Row12Value { get { return AspectTwentyFifthLabel; } }
    }
}

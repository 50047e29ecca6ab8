/*
 * Fills ChartGrid, a two-column grid of fourteen rows, with a table for the LeoPlanetDegree
 * control: labels from a resource string go in column 0 and the matching values go in column 1.
 * The values come from the active birth record in GlobalFunction.ActiveSet and from fields of this
 * control, such as rahuKaalStartTime, rahuKaalEndTime, midTime and the five range start and end
 * pairs, which must already hold their values before ShowRahuKaal2 runs. The method rebuilds the
 * grid from scratch, writes the labels, picks a font size from SignIndex, adds one value cell per
 * row in a fixed order, and then draws separators. Any exception is shown in a message box rather
 * than passed on.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Windows.Documents;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        #region METHOD
        /// <summary>
        /// Rebuilds the whole table on each call. Value rows are numbered by a running counter that
        /// starts at num1 = -1, so the first value lands in row 0 and the last in row 13.
        /// </summary>
        private void ShowRahuKaal2()
        {
            try
            {
                // Clearing the children, rows and columns first keeps a repeat call from stacking
                // a second copy of the table on top of the old one.
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();
                // Column 0 holds the labels and column 1 holds the values. Both use default star
                // sizing, so they share the width evenly.
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                int num1 = -1;
                // These are the fourteen rows, numbered 0 to 13, one for each value cell added
                // below. WPF puts any row index past the last definition into the last row, so the
                // labels and value rows need exactly this many definitions.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                // TableLabels is set here from the "lRahuKaal" resource string and kept on the
                // control. Label i goes into row i, so the label order has to match the order of
                // the value rows below.
                this.TableLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("lRahuKaal"), ref this.resources);
                // The loop runs once per label. With more than fourteen labels, the extra ones
                // share row 13 with the label already placed there.
                for (byte index = 0; (int)index < this.TableLabels.Length; ++index)
                {
                    TextBlock textBlock1 = new TextBlock();
                    // Labels use ThemeColor05 with TextSize21 and TextFamily21. Value cells use
                    // ThemeColor10, which keeps the two columns visually apart.
                    textBlock1.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock1.FontSize = this.fontSettings.TextSize21;
                    textBlock1.FontFamily = this.fontSettings.TextFamily21;
                    Grid.SetRow((UIElement)textBlock1, (int)index);
                    Grid.SetColumn((UIElement)textBlock1, 0);
                    textBlock1.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock1.VerticalAlignment = VerticalAlignment.Center;
                    // Each label uses the same margins (marginLeft on the left, marginRight on the
                    // right) as the value cells, so both columns line up.
                    textBlock1.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock1.Text = this.TableLabels[(int)index];
                    this.ChartGrid.Children.Add((UIElement)textBlock1);
                }
                // Numeric cells use the full TextSize23 only when SignIndex is 0 or 11. For any
                // other sign they are 3 smaller, and the int cast drops any fraction: with
                // TextSize23 = 22.5 the size is 22 for those two signs and 19 for the rest.
                if ((int)this.SignIndex == 0 || (int)this.SignIndex == 11)
                    this.TextFontSize = (int)this.fontSettings.TextSize23;
                else
                    this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
                // Row 0 holds the date of birth, shown as one plain TextBlock at the per-sign
                // numeric size.
                int index1 = num1 + 1;
                TextBlock textBlock2 = new TextBlock();
                textBlock2.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock2.FontSize = (double)this.TextFontSize;
                textBlock2.FontFamily = this.fontSettings.TextFamily25;
                Grid.SetRow((UIElement)textBlock2, index1);
                Grid.SetColumn((UIElement)textBlock2, 1);
                textBlock2.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock2.VerticalAlignment = VerticalAlignment.Center;
                textBlock2.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock2.Text = GlobalFunction.ActiveSet.DOB.DateToStr();
                this.ChartGrid.Children.Add((UIElement)textBlock2);
                int index2 = index1 + 1;
                TextBlock textBlock3 = new TextBlock();
                Grid.SetRow((UIElement)textBlock3, index2);
                Grid.SetColumn((UIElement)textBlock3, 1);
                textBlock3.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock3.VerticalAlignment = VerticalAlignment.Center;
                textBlock3.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // The time-of-birth cell is built from two Runs so the digits and the suffix can
                // differ. The suffix " " + aizr[0] keeps the fixed TextSize23 and TextFamily23
                // even when the digits shrink.
                Run run = new Run();
                run.FontFamily = this.fontSettings.TextFamily25;
                // The time of birth uses the per-sign size TextFontSize and TextFamily25, the same as the
                // other numeric cells.
                run.Text = GlobalFunction.ActiveSet.TOB.TimeToStrFull();
                run.FontSize = (double)this.TextFontSize;
                run.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock3.Inlines.Add((Inline)run);
                // run now points to a new Run. The first Run is already in textBlock3.Inlines, so
                // reusing the variable does not disturb it.
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily23;
                run.Text = " " + this.aizr[0];
                run.FontSize = (double)this.fontSettings.TextSize23;
                run.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock3.Inlines.Add((Inline)run);
                // Adding a child to the grid puts the cell at the row and column it was given
                // through Grid.SetRow and Grid.SetColumn.
                this.ChartGrid.Children.Add((UIElement)textBlock3);
                int index3 = index2 + 1;
                TextBlock textBlock4 = new TextBlock();
                textBlock4.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock4.FontSize = (double)this.TextFontSize;
                textBlock4.FontFamily = this.fontSettings.TextFamily25;
                Grid.SetRow((UIElement)textBlock4, index3);
                Grid.SetColumn((UIElement)textBlock4, 1);
                textBlock4.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock4.VerticalAlignment = VerticalAlignment.Center;
                textBlock4.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // Row 2 holds the city from the active record, shown at the per-sign numeric size.
                textBlock4.Text = GlobalFunction.ActiveSet.City;
                this.ChartGrid.Children.Add((UIElement)textBlock4);
                int index4 = index3 + 1;
                TextBlock textBlock5 = new TextBlock();
                textBlock5.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                // Text cells such as the sign name and the two names use the fixed TextSize23 and
                // TextFamily23, not TextFontSize. Only the numeric cells shrink by sign.
                textBlock5.FontSize = this.fontSettings.TextSize23;
                textBlock5.FontFamily = this.fontSettings.TextFamily23;
                Grid.SetRow((UIElement)textBlock5, index4);
                Grid.SetColumn((UIElement)textBlock5, 1);
                textBlock5.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock5.VerticalAlignment = VerticalAlignment.Center;
                textBlock5.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // rashiIndex is read as 1-based here, so 1 selects ajat[0]. A value of 0 would
                // throw, and the catch block would then leave rows 0 to 2 on screen.
                textBlock5.Text = this.ajat[(int)this.rashiIndex - 1];
                this.ChartGrid.Children.Add((UIElement)textBlock5);
                // A fresh TmType formats the start time, and the string goes into row 4 followed
                // by the same aizr[0] suffix used on the time-of-birth row.
                string text1 = new TmType().TimeStrFull(this.rahuKaalStartTime).ToString();
                int index5 = index4 + 1;
                TextBlock textBlock6 = new TextBlock();
                Grid.SetRow((UIElement)textBlock6, index5);
                Grid.SetColumn((UIElement)textBlock6, 1);
                textBlock6.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock6.VerticalAlignment = VerticalAlignment.Center;
                textBlock6.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // Rows 4 to 7 repeat the two-Run pattern: digits at TextFontSize in TextFamily25,
                // then the suffix at TextSize23 in TextFamily23.
                Run run1 = new Run();
                run1.FontFamily = this.fontSettings.TextFamily25;
                run1.Text = text1;
                run1.FontSize = (double)this.TextFontSize;
                run1.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock6.Inlines.Add((Inline)run1);
                run1 = new Run();
                run1.FontFamily = this.fontSettings.TextFamily23;
                run1.Text = " " + this.aizr[0];
                run1.FontSize = (double)this.fontSettings.TextSize23;
                run1.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock6.Inlines.Add((Inline)run1);
                this.ChartGrid.Children.Add((UIElement)textBlock6);
                // The end time is formatted the same way as the start time and goes into row 5.
                string text2 = new TmType().TimeStrFull(this.rahuKaalEndTime).ToString();
                int index6 = index5 + 1;
                TextBlock textBlock7 = new TextBlock();
                Grid.SetRow((UIElement)textBlock7, index6);
                Grid.SetColumn((UIElement)textBlock7, 1);
                textBlock7.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock7.VerticalAlignment = VerticalAlignment.Center;
                textBlock7.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                Run run2 = new Run();
                run2.FontFamily = this.fontSettings.TextFamily25;
                run2.Text = text2;
                run2.FontSize = (double)this.TextFontSize;
                run2.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock7.Inlines.Add((Inline)run2);
                run2 = new Run();
                run2.FontFamily = this.fontSettings.TextFamily23;
                run2.Text = " " + this.aizr[0];
                run2.FontSize = (double)this.fontSettings.TextSize23;
                run2.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock7.Inlines.Add((Inline)run2);
                this.ChartGrid.Children.Add((UIElement)textBlock7);
                // text2 is reused as the out target. Row 5's Run already holds its own copy of the
                // end-time string, so overwriting text2 with the formatted midTime leaves that
                // cell unchanged.
                this.degreeFormatter.FormatSignedHms(this.midTime, out text2);
                int index7 = index6 + 1;
                TextBlock textBlock8 = new TextBlock();
                Grid.SetRow((UIElement)textBlock8, index7);
                Grid.SetColumn((UIElement)textBlock8, 1);
                textBlock8.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock8.VerticalAlignment = VerticalAlignment.Center;
                textBlock8.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                Run run3 = new Run();
                run3.FontFamily = this.fontSettings.TextFamily25;
                run3.Text = text2;
                run3.FontSize = (double)this.TextFontSize;
                run3.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock8.Inlines.Add((Inline)run3);
                run3 = new Run();
                run3.FontFamily = this.fontSettings.TextFamily23;
                run3.Text = " " + this.aizr[0];
                run3.FontSize = (double)this.fontSettings.TextSize23;
                run3.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock8.Inlines.Add((Inline)run3);
                this.ChartGrid.Children.Add((UIElement)textBlock8);
                int index8 = index7 + 1;
                TextBlock textBlock9 = new TextBlock();
                textBlock9.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock9.FontSize = this.fontSettings.TextSize23;
                textBlock9.FontFamily = this.fontSettings.TextFamily23;
                Grid.SetRow((UIElement)textBlock9, index8);
                Grid.SetColumn((UIElement)textBlock9, 1);
                textBlock9.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock9.VerticalAlignment = VerticalAlignment.Center;
                textBlock9.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // Row 7 shows planetNames at position houseIndex, read as a 0-based index with no
                // offset, unlike the rashiIndex - 1 lookup above.
                textBlock9.Text = this.planetNames[(int)this.houseIndex];
                this.ChartGrid.Children.Add((UIElement)textBlock9);
                int index9 = index8 + 1;
                TextBlock textBlock10 = new TextBlock();
                textBlock10.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock10.FontSize = this.fontSettings.TextSize23;
                textBlock10.FontFamily = this.fontSettings.TextFamily23;
                Grid.SetRow((UIElement)textBlock10, index9);
                Grid.SetColumn((UIElement)textBlock10, 1);
                textBlock10.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock10.VerticalAlignment = VerticalAlignment.Center;
                textBlock10.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // Row 8 shows SignNames at position planetIndex, also read as 0-based.
                textBlock10.Text = this.SignNames[(int)this.planetIndex];
                this.ChartGrid.Children.Add((UIElement)textBlock10);
                // Each range cell is the formatted start, a hyphen, then the formatted end, built
                // by calling FormatSignedHms twice with text1 as scratch. For example, a start
                // formatted "a" and an end formatted "b" give "a-b".
                this.degreeFormatter.FormatSignedHms(this.firstRangeStart, out text1);
                string str4 = text1 + "-";
                this.degreeFormatter.FormatSignedHms(this.firstRangeEnd, out text1);
                string str5 = str4 + text1;
                // The range rows have no suffix Run, so each one is a single TextBlock at the
                // per-sign numeric size.
                int index10 = index9 + 1;
                TextBlock textBlock11 = new TextBlock();
                textBlock11.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock11.FontSize = (double)this.TextFontSize;
                textBlock11.FontFamily = this.fontSettings.TextFamily25;
                Grid.SetRow((UIElement)textBlock11, index10);
                Grid.SetColumn((UIElement)textBlock11, 1);
                textBlock11.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock11.VerticalAlignment = VerticalAlignment.Center;
                textBlock11.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock11.Text = str5;
                this.ChartGrid.Children.Add((UIElement)textBlock11);
                // The third range is placed before the second, so the rows from index10 to index14
                // read first, third, second, fourth, fifth. Keep this order in line with the
                // labels in TableLabels if either one changes.
                this.degreeFormatter.FormatSignedHms(this.thirdRangeStart, out text1);
                string str6 = text1 + "-";
                this.degreeFormatter.FormatSignedHms(this.thirdRangeEnd, out text1);
                string str7 = str6 + text1;
                int index11 = index10 + 1;
                TextBlock textBlock12 = new TextBlock();
                textBlock12.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock12.FontSize = (double)this.TextFontSize;
                textBlock12.FontFamily = this.fontSettings.TextFamily25;
                Grid.SetRow((UIElement)textBlock12, index11);
                Grid.SetColumn((UIElement)textBlock12, 1);
                textBlock12.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock12.VerticalAlignment = VerticalAlignment.Center;
                textBlock12.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock12.Text = str7;
                this.ChartGrid.Children.Add((UIElement)textBlock12);
                // The second range goes into row 11, one row below the third range.
                this.degreeFormatter.FormatSignedHms(this.secondRangeStart, out text1);
                string str8 = text1 + "-";
                this.degreeFormatter.FormatSignedHms(this.secondRangeEnd, out text1);
                string str9 = str8 + text1;
                int index12 = index11 + 1;
                TextBlock textBlock13 = new TextBlock();
                textBlock13.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock13.FontSize = (double)this.TextFontSize;
                textBlock13.FontFamily = this.fontSettings.TextFamily25;
                Grid.SetRow((UIElement)textBlock13, index12);
                Grid.SetColumn((UIElement)textBlock13, 1);
                textBlock13.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock13.VerticalAlignment = VerticalAlignment.Center;
                textBlock13.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock13.Text = str9;
                this.ChartGrid.Children.Add((UIElement)textBlock13);
                // The fourth range goes into row 12.
                this.degreeFormatter.FormatSignedHms(this.fourthRangeStart, out text1);
                string str10 = text1 + "-";
                this.degreeFormatter.FormatSignedHms(this.fourthRangeEnd, out text1);
                string str11 = str10 + text1;
                int index13 = index12 + 1;
                TextBlock textBlock14 = new TextBlock();
                textBlock14.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock14.FontSize = (double)this.TextFontSize;
                textBlock14.FontFamily = this.fontSettings.TextFamily25;
                Grid.SetRow((UIElement)textBlock14, index13);
                Grid.SetColumn((UIElement)textBlock14, 1);
                textBlock14.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock14.VerticalAlignment = VerticalAlignment.Center;
                textBlock14.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock14.Text = str11;
                this.ChartGrid.Children.Add((UIElement)textBlock14);
                // The fifth range is the last value and goes into row 13, so index14 ends at 13,
                // the highest row defined above.
                this.degreeFormatter.FormatSignedHms(this.fifthRangeStart, out text1);
                string str12 = text1 + "-";
                this.degreeFormatter.FormatSignedHms(this.fifthRangeEnd, out text1);
                string str13 = str12 + text1;
                int index14 = index13 + 1;
                TextBlock textBlock15 = new TextBlock();
                textBlock15.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock15.FontSize = (double)this.TextFontSize;
                textBlock15.FontFamily = this.fontSettings.TextFamily25;
                Grid.SetRow((UIElement)textBlock15, index14);
                Grid.SetColumn((UIElement)textBlock15, 1);
                textBlock15.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock15.VerticalAlignment = VerticalAlignment.Center;
                textBlock15.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock15.Text = str13;
                this.ChartGrid.Children.Add((UIElement)textBlock15);
                // index15 = 1 is the value column's index. The separator calls below receive it
                // along with bounds taken from the final row counter.
                int index15 = 1;
                // The grid is passed together with 0, index14 + 1 (14, one past the last row) and
                // 1. This runs only after every cell is in place, so the separators are added
                // after the table content.
                this.AddVerticalSeparators(ref this.ChartGrid, 0, index14 + 1, index15);
                // Here the arguments are 0, index15 + 1 (2) and index14 (13). Because this comes
                // after the vertical call, its elements are added to the grid last.
                this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 0, index15 + 1, index14);
            }
            catch (Exception ex)
            {
                // Any failure inside the try block ends here. The message has "ShowRahuKaal()"
                // appended with no space, and the grid keeps whatever rows were added before the
                // exception, since it was cleared at the start.
                MessageBox.Show(ex.Message + "ShowRahuKaal()");
            }
        }
        #endregion
    }
}

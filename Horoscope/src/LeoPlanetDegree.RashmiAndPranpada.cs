/*
 * Builds two alternative three-column tables in ChartGrid: a Rashmi table of nine planet rows with
 * a value, a percentage and a final summed row, and a Pranpada table of six labelled rows. Each
 * display method clears the grid, recreates its row and column definitions, and places every cell
 * through AddGridText. A running row counter decides each cell's row, and it also fixes how far
 * the separator lines are drawn at the end. SignIndex chooses the header layout and whether value
 * fonts are reduced by three points. Any exception is caught and shown in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Creates a left-aligned, vertically centred TextBlock in the given cell and adds it to
        /// ChartGrid. Every cell gets the same horizontal padding from marginLeft and marginRight.
        /// </summary>
        private void AddGridText(int row, int column, Color color, double fontSize, FontFamily fontFamily, string text)
        {
            TextBlock e = new TextBlock();
            e.Foreground = new SolidColorBrush(color);
            e.FontSize = fontSize;
            e.FontFamily = fontFamily;
            Grid.SetRow(e, row);
            Grid.SetColumn(e, column);
            e.HorizontalAlignment = HorizontalAlignment.Left;
            e.VerticalAlignment = VerticalAlignment.Center;
            e.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            e.Text = text;
            this.ChartGrid.Children.Add(e);
        }

        private void DisplayRashmi()
        {
            try
            {
                // Children and definitions are cleared first, so repeated calls rebuild the table
                // rather than stacking new cells over old ones.
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();
                for (int c = 0; c < 3; c++)
                {
                    this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                }
                // p holds the row last written. It starts at -1 so that the first increment puts
                // the header in row 0.
                int p = -1;
                // Twelve rows fit the widest layout: two header rows, nine planet rows and the
                // total row.
                for (int r = 0; r < 12; r++)
                {
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                }
                this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tRashmi"), ref this.resources);
                p = p + 1;

                ThemePalette fonts = this.fontSettings;
                // For these sign indexes the header spans two rows, with HeaderLabels[0] repeated
                // in column 2 and labels 2 and 3 on the second row. The total row then lands on
                // row 11. Otherwise it lands on row 10, and row 11 stays empty. HeaderLabels needs
                // at least five entries either way, because index 4 is read below.
                if (this.SignIndex == 0 || this.SignIndex == 4 || this.SignIndex == 5 || this.SignIndex == 6 || this.SignIndex == 11 || this.SignIndex == 12)
                {
                    this.AddGridText(p, 0, GlobalState.FontScheme.ThemeColor03, fonts.TextSize22, fonts.TextFamily22, this.HeaderLabels[0]);
                    this.AddGridText(p, 1, GlobalState.FontScheme.ThemeColor03, fonts.TextSize22, fonts.TextFamily22, this.HeaderLabels[1]);
                    this.AddGridText(p, 2, GlobalState.FontScheme.ThemeColor03, fonts.TextSize22, fonts.TextFamily22, this.HeaderLabels[0]);
                    p = p + 1;
                    this.AddGridText(p, 1, GlobalState.FontScheme.ThemeColor03, fonts.TextSize22, fonts.TextFamily22, this.HeaderLabels[2]);
                    this.AddGridText(p, 2, GlobalState.FontScheme.ThemeColor03, fonts.TextSize22, fonts.TextFamily22, this.HeaderLabels[3]);
                }
                else
                {
                    this.AddGridText(p, 0, GlobalState.FontScheme.ThemeColor03, fonts.TextSize22, fonts.TextFamily22, this.HeaderLabels[0]);
                    this.AddGridText(p, 1, GlobalState.FontScheme.ThemeColor03, fonts.TextSize22, fonts.TextFamily22, this.HeaderLabels[1]);
                    this.AddGridText(p, 2, GlobalState.FontScheme.ThemeColor03, fonts.TextSize22, fonts.TextFamily22, this.HeaderLabels[2]);
                }

                // Example: a TextSize23 of 20.0 gives 20 for sign 0, 11 or 12 and 17 for the
                // others. The int cast drops any fraction.
                if (this.SignIndex == 0 || this.SignIndex == 11 || this.SignIndex == 12)
                {
                    this.TextFontSize = (int)fonts.TextSize23;
                }
                else
                {
                    this.TextFontSize = (int)(fonts.TextSize23 - 3.0);
                }

                // s sums the same nine entries shown, indexes 1 to 9, so index 0 of planetDegrees
                // is neither shown nor summed.
                float s = 0f;
                for (int i = 1; i <= 9; i++)
                {
                    p++;
                    this.AddGridText(p, 0, GlobalState.FontScheme.ThemeColor05, fonts.TextSize21, fonts.TextFamily21, this.aize[i]);
                    this.AddGridText(p, 1, GlobalState.FontScheme.ThemeColor10, (double)this.TextFontSize, fonts.TextFamily25, string.Format("{0:F2}", this.planetDegrees[i]));
                    this.AddGridText(p, 2, GlobalState.FontScheme.ThemeColor10, (double)this.TextFontSize, fonts.TextFamily25, string.Format("{0:F0}", this.planetPercents[i]) + " %");
                    s += this.planetDegrees[i];
                }

                p++;
                this.AddGridText(p, 0, GlobalState.FontScheme.ThemeColor25, fonts.TextSize24, fonts.TextFamily24, this.HeaderLabels[4]);
                // Only 0 and 11 keep the full size for the total, so sign 12 gets a full-size body
                // and a reduced total.
                if (this.SignIndex == 0 || this.SignIndex == 11)
                {
                    this.TextFontSize = (int)fonts.TextSize24;
                }
                else
                {
                    this.TextFontSize = (int)(fonts.TextSize24 - 3.0);
                }
                this.AddGridText(p, 1, GlobalState.FontScheme.ThemeColor25, (double)this.TextFontSize, fonts.TextFamily25, string.Format("{0:F2}", s));

                int by = 2;
                // p + 1 is the number of rows actually filled. The separators therefore stop at
                // the total row, not at the last defined row.
                this.AddVerticalSeparators(ref this.ChartGrid, 0, p + 1, by);
                this.AddHorizontalSeparators(ref this.ChartGrid, new int[] { 1, p - 1 }, by + 1, 2);
                this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 2, by + 1, p - 1);
            }
            catch (Exception e)
            {
                // The exception is reported with the method's short name appended and is not
                // rethrown, so the grid stays as far as it was built.
                MessageBox.Show(e.Message + " DispRashmi()");
            }
        }

        private void DisplayPranpada()
        {
            try
            {
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();
                for (int c = 0; c < 3; c++)
                {
                    this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                }
                int p = -1;
                // Seven rows hold one header plus the six data rows written by the loop below.
                for (int r = 0; r < 7; r++)
                {
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                }
                this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPranpada"), ref this.resources);
                // TableLabels must hold at least six labels, because the loop below reads indexes 0 to 5.
                this.TableLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("lJaminiPranpada"), ref this.resources);
                p = p + 1;

                ThemePalette fonts = this.fontSettings;
                this.AddGridText(p, 0, GlobalState.FontScheme.ThemeColor03, fonts.TextSize22, fonts.TextFamily22, this.HeaderLabels[0]);
                this.AddGridText(p, 1, GlobalState.FontScheme.ThemeColor03, fonts.TextSize22, fonts.TextFamily22, this.HeaderLabels[1]);
                this.AddGridText(p, 2, GlobalState.FontScheme.ThemeColor03, fonts.TextSize22, fonts.TextFamily22, this.HeaderLabels[2]);

                string s = "";
                if (this.SignIndex == 0 || this.SignIndex == 11)
                {
                    this.TextFontSize = (int)fonts.TextSize23;
                }
                else
                {
                    this.TextFontSize = (int)(fonts.TextSize23 - 3.0);
                }

                // Each of rows 1 to 6 shows a label, then the aizh entry selected through
                // signIndexes[i], then degrees2[i] as formatted by degreeFormatter. Column 1 uses
                // TextSize23 unreduced, and only column 2 uses the sign-dependent TextFontSize.
                for (int i = 0; i < 6; i++)
                {
                    p++;
                    this.AddGridText(p, 0, GlobalState.FontScheme.ThemeColor05, fonts.TextSize21, fonts.TextFamily21, this.TableLabels[i]);
                    this.AddGridText(p, 1, GlobalState.FontScheme.ThemeColor10, fonts.TextSize23, fonts.TextFamily23, this.aizh[this.signIndexes[i]]);
                    this.degreeFormatter.FormatHourMinuteSecondRound(this.degrees2[i], out s);
                    this.AddGridText(p, 2, GlobalState.FontScheme.ThemeColor10, (double)this.TextFontSize, fonts.TextFamily25, s);
                }

                int by = 2;
                this.AddVerticalSeparators(ref this.ChartGrid, 0, p + 1, by);
                // new int[1] is a one-element array holding 0.
                this.AddHorizontalSeparators(ref this.ChartGrid, new int[1], by + 1, 1);
                this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, by + 1, p);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + " DispPranpada()");
            }
        }
    }
}

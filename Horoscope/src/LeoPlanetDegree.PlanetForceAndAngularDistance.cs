/*
 * Builds the two tabular views of a WPF user control by clearing ChartGrid and refilling it with
 * TextBlocks: one table of mass and force components read from GlobalFunction.ActiveSet, and one
 * of degree, formatted position and distance values read from the control's own arrays. Both
 * methods share ChartGrid, HeaderLabels and TextFontSize, so whichever method runs last decides
 * what is shown, and the stored labels and font size are left over from it. Header and row
 * captions come from localized resource templates that GlobalState.ExpandTemplateSegments splits
 * into segments. Colours come from GlobalState.FontScheme and fonts from fontSettings. Any
 * exception stops the rebuild and is reported in a message box, leaving the grid partly filled.
 */
namespace Horoscope
{
    using DallaRa;
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public sealed partial class LeoPlanetDegree : UserControl
    {

        /// <summary>
        /// Rebuilds ChartGrid from scratch as a seven-column table. The columns are the row label,
        /// mass, force X, Y, Z, R and theta, with one row per entry of TableLabels under a header row. It
        /// also overwrites HeaderLabels, TableLabels and TextFontSize.
        /// </summary>
        private void RenderPlanetTable()
        {
            TextBlock textBlock;
            Viewbox viewbox;
            int row;
            try
            {
                // Children and both definition collections are cleared first so that cells and
                // separators from an earlier render, including one from the other table, do not
                // remain as stray children or shift row and column indexes.
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();
                viewbox = new Viewbox();
                viewbox.Stretch = Stretch.Uniform;
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // The header loop below runs over HeaderLabels.Length rather than over the seven
                // columns, so the number of header cells follows however many segments the tForce
                // template expands to.
                this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tForce"), ref this.resources);
                this.TableLabels = new string[9];
                this.TableLabels[0] = this.planetNames[1];
                this.TableLabels[1] = this.planetNames[2];
                this.TableLabels[2] = this.planetNames[3];
                this.TableLabels[3] = this.planetNames[4];
                this.TableLabels[4] = this.planetNames[5];
                this.TableLabels[5] = this.planetNames[6];
                this.TableLabels[6] = this.planetNames[7];
                // The last two row captions reuse segment 4 of the tRashmi template, each with
                // LabelSeparator and a suffix of 1 or 2; the template is expanded once for each
                // caption.
                this.TableLabels[7] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tRashmi"), ref this.resources)[4] + this.LabelSeparator + "1";
                this.TableLabels[8] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tRashmi"), ref this.resources)[4] + this.LabelSeparator + "2";
                // Starting at -1 and incrementing before each new row keeps row equal to the index
                // of the last row added, so the header lands in row 0 and, after the loop, row is
                // the last data row.
                row = -1;
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                row = row + 1;
                for (int column = 0; column < this.HeaderLabels.Length; column++)
                {
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    textBlock.FontSize = this.fontSettings.TextSize22;
                    textBlock.FontFamily = this.fontSettings.TextFamily22;
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, column);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Text = this.HeaderLabels[column];
                    this.ChartGrid.Children.Add(textBlock);
                }
                // For SignIndex 0 or 11 the full TextSize23 is used; for every other sign it is
                // reduced by 3. The int cast truncates, so a TextSize23 of 17.8 gives 17 or 14.
                if (this.SignIndex == 0 || this.SignIndex == 11)
                {
                    this.TextFontSize = (int)this.fontSettings.TextSize23;
                }
                else
                {
                    this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
                }
                // Label i goes in grid row i + 1, and its values are read from index i + 1 of each
                // ActiveSet array, so those arrays must hold at least ten entries for indexes 1
                // through 9.
                for (int i = 0; i < this.TableLabels.Length; i++)
                {
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                    row++;
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.FontSize = this.fontSettings.TextSize21;
                    textBlock.FontFamily = this.fontSettings.TextFamily21;
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    // Caption and data cells share the same left and right margins so that the
                    // columns keep equal spacing around their text.
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.Text = this.TableLabels[i];
                    this.ChartGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = (double)this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    // Only the last two rows, i = 7 and 8 (data indexes 8 and 9), format mass with
                    // a fixed pattern, so 5.5 shows as "05.500". The seven planet rows use the
                    // default ToString, so 5.5 shows as "5.5".
                    if (i > 6)
                    {
                        textBlock.Text = string.Format("{0:00.000}", GlobalFunction.ActiveSet.PlanetMass[i + 1]);
                    }
                    else
                    {
                        textBlock.Text = GlobalFunction.ActiveSet.PlanetMass[i + 1].ToString();
                    }
                    this.ChartGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = (double)this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 2);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    // "00.000" pads to at least two integer digits and rounds to three decimals:
                    // 3.14159 becomes "03.142", and a negative value keeps its minus sign before
                    // the padding, as in "-03.142".
                    textBlock.Text = string.Format("{0:00.000}", GlobalFunction.ActiveSet.ForceX[i + 1]);
                    this.ChartGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = (double)this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 3);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.Text = string.Format("{0:00.000}", GlobalFunction.ActiveSet.ForceY[i + 1]);
                    this.ChartGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = (double)this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 4);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.Text = string.Format("{0:00.000}", GlobalFunction.ActiveSet.ForceZ[i + 1]);
                    this.ChartGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = (double)this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 5);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.Text = string.Format("{0:00.000}", GlobalFunction.ActiveSet.ForceR[i + 1]);
                    this.ChartGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = (double)this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 6);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.Text = string.Format("{0:00.000}", GlobalFunction.ActiveSet.ForceTheeta[i + 1]);
                    this.ChartGrid.Children.Add(textBlock);
                }
                // The same mergeit value drives all three separator calls, and both separator
                // calls use mergeit + 1. The vertical separators span from row 0 up to row + 1,
                // which equals the number of rows, 10 here.
                int mergeit = 3;
                this.AddVerticalSeparators(ref this.ChartGrid, 0, row + 1, mergeit);
                // A new int[1] holds a single zero, so the first horizontal separator call is
                // given only row 0, the header row. The next call adds separators from row 1
                // through the last data row.
                int[] array = new int[1];
                this.AddHorizontalSeparators(ref this.ChartGrid, array, mergeit + 1, 1);
                this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, mergeit + 1, row);
            }
            catch (Exception ex)
            {
                // A StackFrame created with no arguments describes the method that creates it, so
                // the message pairs the exception text with this method's name.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Rebuilds ChartGrid as a four-column table with a header row and one row per planet index
        /// from 1 to 9, or from 1 to 12 when GlobalFunction.OptUNP is set. Indexes 8 and 9 are
        /// skipped, which leaves 7 or 10 data rows. Each row shows the planetNames caption, the
        /// signed value from degrees, PlanetDegrees in the three-digit form, and Distances. It also
        /// overwrites HeaderLabels and TextFontSize.
        /// </summary>
        private void RenderAspectTable()
        {
            TextBlock textBlock;
            Viewbox viewbox;
            int row;
            int count;
            try
            {
                // The grid is cleared completely, as in the force table, because both methods draw
                // into the same ChartGrid.
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();
                viewbox = new Viewbox();
                viewbox.Stretch = Stretch.Uniform;
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                row = -1;
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                row = row + 1;
                string[] expr = new string[4];
                // The header takes the first three segments of the tAngularDistance template and
                // segment 2 of tLatDistSpeed. The template is expanded once for each segment, so
                // it must yield at least three segments and tLatDistSpeed at least three.
                expr[0] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tAngularDistance"), ref this.resources)[0];
                expr[1] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tAngularDistance"), ref this.resources)[1];
                expr[2] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tAngularDistance"), ref this.resources)[2];
                expr[3] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tLatDistSpeed"), ref this.resources)[2];
                this.HeaderLabels = expr;
                for (byte column = 0; column < this.HeaderLabels.Length; column++)
                {
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    textBlock.FontSize = this.fontSettings.TextSize22;
                    textBlock.FontFamily = this.fontSettings.TextFamily22;
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, (int)column);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.Text = this.HeaderLabels[(int)column];
                    this.ChartGrid.Children.Add(textBlock);
                }
                // ts receives the formatted text of PlanetDegrees for each row through the out
                // parameter of FormatThreeDigitHms.
                string ts = "";
                // count is the highest planet index shown. With OptUNP it rises from 9 to 12, and
                // planetNames, degrees, PlanetDegrees and Distances must then accept indexes up to
                // 12.
                count = 9;
                if (GlobalFunction.OptUNP)
                {
                    count = 12;
                }
                // The value cells use the same font-size rule as the force table: full TextSize23
                // for SignIndex 0 or 11, otherwise 3 less, truncated to an int.
                if (this.SignIndex == 0 || this.SignIndex == 11)
                {
                    this.TextFontSize = (int)this.fontSettings.TextSize23;
                }
                else
                {
                    this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
                }
                // The loop counter is a byte and runs from 1 to count inclusive. With count 9 it
                // visits 1 through 7 and then skips 8 and 9; with count 12 it also visits 10, 11
                // and 12.
                for (byte index = 1; index < count + 1; index++)
                {
                    // A grid row is added only for indexes that are not skipped, so row numbers
                    // stay contiguous. For example, index 10 goes in grid row 8, directly after
                    // index 7 in row 7.
                    if (index != 8 && index != 9)
                    {
                        this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                        row++;
                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        textBlock.FontSize = this.fontSettings.TextSize21;
                        textBlock.FontFamily = this.fontSettings.TextFamily21;
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 0);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                        // The caption comes straight from planetNames at the same index as the
                        // data, unlike the force table, which shifts its labels by one.
                        textBlock.Text = this.planetNames[(int)index];
                        this.ChartGrid.Children.Add(textBlock);
                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        textBlock.FontSize = (double)this.TextFontSize;
                        textBlock.FontFamily = this.fontSettings.TextFamily25;
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 1);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                        // A non-negative value gets a leading space in place of the minus sign a
                        // negative value carries, so positive and negative entries line up when
                        // centred.
                        if (this.degrees[(int)index] < 0.0)
                        {
                            textBlock.Text = this.degreeFormatter.FormatDegreeTimeSpan(this.degrees[(int)index]);
                        }
                        else
                        {
                            textBlock.Text = " " + this.degreeFormatter.FormatDegreeTimeSpan(this.degrees[(int)index]);
                        }
                        this.ChartGrid.Children.Add(textBlock);
                        // FormatThreeDigitHms is called before the column-2 TextBlock is created,
                        // so ts already holds this row's text when it is assigned below.
                        this.degreeFormatter.FormatThreeDigitHms(this.PlanetDegrees[(int)index], out ts);
                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        textBlock.FontSize = (double)this.TextFontSize;
                        textBlock.FontFamily = this.fontSettings.TextFamily25;
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 2);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                        textBlock.Text = ts;
                        this.ChartGrid.Children.Add(textBlock);
                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        textBlock.FontSize = (double)this.TextFontSize;
                        textBlock.FontFamily = this.fontSettings.TextFamily25;
                        Grid.SetRow(textBlock, row);
                        // Only four columns are defined, so column index 4 is past the end. A WPF
                        // Grid places such a child in its last column, index 3, under the fourth
                        // header, and no cell is set for column 3 itself.
                        Grid.SetColumn(textBlock, 4);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                        // "00.00000" gives at least two integer digits and five decimals, so 1.5
                        // shows as "01.50000".
                        textBlock.Text = string.Format("{0:00.00000}", this.Distances[(int)index]);
                        this.ChartGrid.Children.Add(textBlock);
                    }
                }
                // The separator calls match those of the force table. Here row + 1 is 8 rows
                // without OptUNP or 11 with it, counting the header.
                int mergeit = 3;
                this.AddVerticalSeparators(ref this.ChartGrid, 0, row + 1, mergeit);
                int[] array = new int[1];
                this.AddHorizontalSeparators(ref this.ChartGrid, array, mergeit + 1, 1);
                this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, mergeit + 1, row);
            }
            catch (Exception ex)
            {
                // The exception text is shown together with the current method's name, taken from
                // a StackFrame of this method, and any cells added before the failure stay in the
                // grid.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
    }
}

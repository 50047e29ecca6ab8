/*
 * Builds one of three tables into the shared ChartGrid: per-planet latitude, distance and speed;
 * the start and end of each of twelve houses; or per-planet sign, degree and the names looked up
 * through lordNames. Each builder first empties the grid's children, rows and columns, so
 * whichever method ran last decides what the grid shows. Each then writes the HeaderLabels and
 * chartFontSize fields, fills a header row and one row per item, and finishes with the separator
 * helpers. Data rows read index 1 upward from the planet, sign and cusp arrays and
 * GlobalFunction.ActiveSet, and any exception is reported in a message box.
 */
using DallaRa;
using System;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Serialization;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Lays out a four-column grid with a header row, then one row per planet showing its name,
        /// latitude, distance and speed from GlobalFunction.ActiveSet. It holds 9 planet rows, or
        /// 12 when GlobalFunction.OptUNP is set, and ends with grid lines drawn over the cells it
        /// has placed.
        /// </summary>
        private void BuildPlanetTable()
        {
            // If any step throws, the catch shows the message plus the method name, and the grid
            // keeps whatever rows were added before the failure.
            try
            {
                // Clearing children, rows and columns together is needed because all three
                // builders reuse ChartGrid; leftover RowDefinitions would shift every new
                // Grid.SetRow index.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                Viewbox box = new Viewbox();
                box.Stretch = Stretch.Uniform;
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                // SignIndex 0 and 11 keep the full TextSize23 for the value cells and every other
                // sign uses it minus 3; the cast truncates, so 18.5 becomes 15.5 and then 15.
                if (SignIndex == 0 || SignIndex == 11)
                    chartFontSize = (int)fontSettings.TextSize23;
                else
                    chartFontSize = (int)(fontSettings.TextSize23 - 3);
                // h tracks the current row index; it reaches 0 for the header row and then goes up
                // by one with each planet row, so its final value is the last row index.
                int h = -1;
                h++;
                ChartGrid.RowDefinitions.Add(new RowDefinition { });
                // The resource string "tLatDistSpeed" is split into segments, and the loop below
                // reads indexes 0 to 3, so it must expand to at least four labels.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tLatDistSpeed"), ref resources);
                for (int i = 0; i < 4; i++)
                {
                    TextBlock tb = new TextBlock();
                    tb.FontSize = fontSettings.TextSize22; tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); tb.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, i);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Text = HeaderLabels[i];
                    ChartGrid.Children.Add(tb);
                }
                // With OptUNP off the loop covers indexes 1..9, and with it on 1..12, so
                // planetNames and the ActiveSet arrays need at least count + 1 entries.
                int count = 9;
                if (GlobalFunction.OptUNP)
                    count = 12;
                for (int i = 1; i <= count; i++)
                {
                    ChartGrid.RowDefinitions.Add(new RowDefinition { });
                    h += 1;
                    TextBlock tb = new TextBlock();
                    tb.FontSize = fontSettings.TextSize21; tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); tb.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 0);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Index 0 of planetNames is never read here, because i starts at 1.
                    tb.Text = planetNames[i];
                    ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = chartFontSize; tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 1);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Non-negative latitudes get a leading space to fill the place a minus sign
                    // takes in negative values, so that with the same formatter, 1.5 and -1.5 come
                    // out the same width in the column.
                    if (GlobalFunction.ActiveSet.PlanetLat[i] < 0)
                        tb.Text = degreeFormatter.FormatDegreeTimeSpan(GlobalFunction.ActiveSet.PlanetLat[i]);
                    else
                        tb.Text = " " + degreeFormatter.FormatDegreeTimeSpan(GlobalFunction.ActiveSet.PlanetLat[i]);
                    ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = chartFontSize; tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 2);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Distance is printed as a plain number padded to two integer digits and five
                    // decimals, so 1.234567 appears as 01.23457.
                    tb.Text = string.Format("{0:00.00000}", GlobalFunction.ActiveSet.PlanetDistance[i]);
                    ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = chartFontSize; tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 3);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Speed uses the same leading-space rule as latitude, so forward and backward
                    // speeds line up.
                    if (GlobalFunction.ActiveSet.PlanetSpeed[i] < 0)
                        tb.Text = degreeFormatter.FormatDegreeTimeSpan(GlobalFunction.ActiveSet.PlanetSpeed[i]);
                    else
                        tb.Text = " " + degreeFormatter.FormatDegreeTimeSpan(GlobalFunction.ActiveSet.PlanetSpeed[i]);
                    ChartGrid.Children.Add(tb);
                }
                // ck is the last column index (3); ck + 1 gives the four-column count for the
                // horizontal lines, and h + 1 is the total row count, for example 10 with nine
                // planets plus the header.
                int ck = 3;
                AddVerticalSeparators(ref ChartGrid, 0, h + 1, ck);
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, ck + 1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, ck + 1, h);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Lays out a five-column grid of twelve houses, each row giving the house number, the sign
        /// and formatted degree where it starts, and the sign and formatted degree where it ends.
        /// Row 0 carries three header labels, the last two of which span two columns each.
        /// </summary>
        private void BuildBhavaChalitTable()
        {
            try
            {
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                Viewbox box = new Viewbox();
                box.Stretch = Stretch.Uniform;
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                int h = -1;
                h++;
                ChartGrid.RowDefinitions.Add(new RowDefinition { });
                // The "tBhavaChalitDegree" template must yield at least three segments, because
                // the loop below reads indexes 0 to 2.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tBhavaChalitDegree"), ref resources);
                for (int i = 0; i < 3; i++)
                {
                    TextBlock tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    tb.FontSize = fontSettings.TextSize22; tb.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, i);
                    // Label 1 sits in column 1 and spans columns 1 and 2, so it covers the start
                    // sign and start degree.
                    if (i == 1) Grid.SetColumnSpan(tb, 2);
                    // Label 2 would land in column 2 from the Grid.SetColumn call above; it is
                    // moved to column 3 and spanned across 3 and 4 to head the end sign and end
                    // degree.
                    if (i == 2) { Grid.SetColumn(tb, 3); Grid.SetColumnSpan(tb, 2); }
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Text = HeaderLabels[i];
                    ChartGrid.Children.Add(tb);
                }
                // The house count stays at 12 no matter whether OptUNP is set, so startSigns,
                // endSigns, cuspStarts and cuspEnds are read at indexes 1 through 12.
                int count = 12;
                // This sets the font size before the row loop, because the house-number and degree
                // cells below use chartFontSize.
                if (SignIndex == 0 || SignIndex == 11)
                    chartFontSize = (int)fontSettings.TextSize23;
                else
                    chartFontSize = (int)(fontSettings.TextSize23 - 3);

                for (int i = 1; i <= count; i++)
                {
                    ChartGrid.RowDefinitions.Add(new RowDefinition { });
                    h += 1;
                    TextBlock tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    tb.FontSize = chartFontSize; tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 0);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // The house number is the loop counter itself, so the rows read 1 to 12 in
                    // order.
                    tb.Text = i.ToString();
                    ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23; tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 1);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // startSigns[i] is an index into signNames, so every value it holds must fall
                    // within the signNames array.
                    tb.Text = signNames[startSigns[i]];
                    ChartGrid.Children.Add(tb);

                    string deg;
                    // deg is filled through an out parameter and reused for the end-degree cell
                    // below, so each cell takes the text before the next call overwrites it.
                    degreeFormatter.FormatHourMinuteSecondRound(cuspStarts[i], out deg);
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = chartFontSize; tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 2);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = deg;
                    ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23; tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 3);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // The end sign goes in column 3, under the spanned second header, and is
                    // looked up in signNames the same way as the start sign.
                    tb.Text = signNames[endSigns[i]];
                    ChartGrid.Children.Add(tb);

                    degreeFormatter.FormatHourMinuteSecondRound(cuspEnds[i], out deg);
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = chartFontSize; tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 4);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = deg;
                    ChartGrid.Children.Add(tb);
                }

                // cnt + 1 gives the five columns for the horizontal lines under the header and
                // between the data rows up to row h.
                int cnt = 4;
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, cnt + 1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, cnt + 1, h);
                // Vertical lines are placed at column indexes 0 and 2 in one call and at 1 and 3
                // in another, with different first arguments; both cover all h + 1 rows.
                AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 0, 2 }, h + 1);
                AddVerticalSeparatorsAtColumns(ref ChartGrid, 1, new int[] { 1, 3 }, h + 1);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Lays out a per-planet grid of eight filled columns: name, retro and combust marks, sign,
        /// degree within the sign, and four names taken from lordNames by index. Like the planet
        /// table it has 9 rows, or 12 when OptUNP is set, below one header row.
        /// </summary>
        private void BuildSubLordTable()
        {
            try
            {
                // time2use is the out target for every degree format call in the row loop and is
                // overwritten on each planet.
                string time2use = "";
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                Viewbox box = new Viewbox();
                box.Stretch = Stretch.Uniform;
                // Nine columns are defined, but only columns 0 to 7 get a header and cells, and
                // the separator calls below are given cnt + 1 = 9 as their column argument.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition { });
                int h = -1;
                h++;
                ChartGrid.RowDefinitions.Add(new RowDefinition { });
                // The "tPlanetSub" template supplies the eight headers read at indexes 0 to 7.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPlanetSub"), ref resources);
                for (int i = 0; i < 8; i++)
                {
                    TextBlock tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    tb.FontSize = fontSettings.TextSize22; tb.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, i);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    // The header for column 1 joins its own label with segment 2 of the
                    // "tPlanetDegree" template, so that template must also yield at least three
                    // segments.
                    if (i == 1)
                        tb.Text = HeaderLabels[i] + GlobalState.ExpandTemplateSegments(resources.GetString("tPlanetDegree"), ref resources)[2];
                    else
                        tb.Text = HeaderLabels[i];
                    ChartGrid.Children.Add(tb);
                }
                // The font size is set here, after the header, because only the degree cell in
                // column 3 uses chartFontSize; the other value cells use TextSize23 directly.
                if (SignIndex == 0 || SignIndex == 11)
                    chartFontSize = (int)fontSettings.TextSize23;
                else
                    chartFontSize = (int)(fontSettings.TextSize23 - 3);
                int count = 9;
                if (GlobalFunction.OptUNP)
                    count = 12;
                for (int i = 1; i <= count; i++)
                {
                    ChartGrid.RowDefinitions.Add(new RowDefinition { });
                    h += 1;
                    TextBlock tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    tb.FontSize = fontSettings.TextSize21; tb.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 0);
                    // Planet names are left-aligned here, while the planet table centres them.
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = planetNames[i];
                    ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23; tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 1);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Retro[i] and Combust[i] are cast to byte and used as indexes, so each value
                    // picks an entry in retroMarks and combustMarks, and the two strings are
                    // joined into one cell.
                    tb.Text = retroMarks[(byte)GlobalFunction.ActiveSet.Retro[i]] + combustMarks[(byte)GlobalFunction.ActiveSet.Combust[i]];
                    ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23; tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 2);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // planetSigns[i] picks the sign name; it must stay within the signNames array.
                    tb.Text = signNames[planetSigns[i]];
                    ChartGrid.Children.Add(tb);

                    // Unlike the planet table, this degree comes from PlanetDegrees rather than
                    // from ActiveSet.
                    degreeFormatter.FormatHourMinuteSecondRound(PlanetDegrees[i], out time2use);
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = chartFontSize; tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 3);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = time2use;
                    ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23; tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 4);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // planetSignLords[i] is an index into lordNames, the same lookup the three
                    // ActiveSet columns that follow use.
                    tb.Text = lordNames[planetSignLords[i]];
                    ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23; tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 5);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // NakshatraLord, SubLord and SubSubLord are each cast to byte before indexing
                    // lordNames, so every stored value must map to an existing entry.
                    tb.Text = lordNames[(byte)GlobalFunction.ActiveSet.NakshatraLord[i]];
                    ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23; tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 6);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = lordNames[(byte)GlobalFunction.ActiveSet.SubLord[i]];
                    ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23; tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, h); Grid.SetColumn(tb, 7);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = lordNames[(byte)GlobalFunction.ActiveSet.SubSubLord[i]];
                    ChartGrid.Children.Add(tb);
                }
                // cnt (8) is passed as the column argument for the vertical lines, and cnt + 1 as
                // the column count for the horizontal ones, which cover the header and each of the
                // rows up to h.
                int cnt = 8;
                AddVerticalSeparators(ref ChartGrid, 0, h + 1, cnt);
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, cnt + 1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, cnt + 1, h);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
    }
}

/*
 * Fills ChartGrid with a two-column table: column 0 holds labels from the resource string
 * lPanchangSub0, and column 1 holds thirteen value rows built from PanchangIndices,
 * PlanetDegrees2, several name arrays and the MoonriseText and MoonsetText fields.
 * BuildPanchangGrid throws away the grid's previous content and layout on every call and reads
 * those fields as they stand at that moment, so it has to run after they are filled. Value rows
 * mix runs in two fonts: names and symbols use TextFamily23 at TextSize23, while numbers, slashes
 * and dashes use TextFamily25 at TextFontSize, which is chosen here from SignIndex. In most rows a
 * zero entry of PlanetDegrees2 is shown as "--". Separator lines are added last, once the final
 * row count is known.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Markup;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// LeoPlanetDegree.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// パンチャン表を構築します。
        /// </summary>
        private void BuildPanchangGrid()
        {
            // pWork is scratch text reused by every value row. It receives either the out result
            // of FormatDegreeMinuteSecond or a hand-built string. It is reset to an empty string
            // before the rows whose degree may be zero, and every branch overwrites it before it
            // is shown.
            string pWork;
            // Clearing the children and both definition collections makes the method repeatable.
            // Without it, a second call would add another 13 rows and 2 columns and lay new text
            // blocks over the old ones.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox vb_1 = new Viewbox();
            vb_1.Stretch = Stretch.Uniform;
            
            // Column 0 receives the labels and column 1 the values. Both columns keep the default
            // star width, so they split the grid width equally.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock xTextBlock;
            Run xRun;

            int rNo = -1;
            // TableLabels is a field, replaced on every build by the array returned for the
            // resource key lPanchangSub0. Its entries are placed top to bottom, one per row, so
            // their order must follow the order of the value rows written further down.
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lPanchangSub0"), ref resources);

            // Thirteen rows, one for each value row filled in column 1 (rNo ends at 12). All keep
            // the default star height, so each gets an equal share of the grid height.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());

            int labelIndex = 0;
            while (labelIndex < TableLabels.Length)
            {
                // rNo starts at -1 and is incremented before use, so label i lands in row i and
                // the first label sits in row 0.
                rNo++;
                xTextBlock = new TextBlock();
                // Labels use TextFamily21, TextSize21 and ThemeColor05, which sets them apart from
                // the value column drawn in ThemeColor10. The marginLeft and marginRight values
                // are shared with the value column, so both columns are inset the same way.
                xTextBlock.FontSize = fontSettings.TextSize21;
                xTextBlock.FontFamily = fontSettings.TextFamily21;
                xTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 0);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                xTextBlock.Text = TableLabels[labelIndex];
                ChartGrid.Children.Add(xTextBlock);

                labelIndex++;
            }

            // SignIndex 0 and 11 keep the full TextSize23 for plain text, and every other index
            // gets 3 less, truncated to an int. Example: with TextSize23 = 20.5, index 0 gives
            // (int)20.5 = 20 and index 5 gives (int)17.5 = 17.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            // rNo goes back to -1 and is stepped to 0 so the value column starts again at the top
            // row. Each value row below increments it exactly once, whichever branch of its if
            // runs, which keeps every value level with its label.
            rNo = -1;
            rNo ++;
            xTextBlock = new TextBlock();
            // TextFontSize is the size for plain text such as numbers, separators and dashes. Symbol and
            // name runs keep the full TextSize23 with TextFamily23.
            xTextBlock.FontSize = TextFontSize;
            xTextBlock.FontFamily = fontSettings.TextFamily25;
            xTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            
            // Row 0 is plain text only, so font, size and colour are set on the TextBlock itself
            // rather than on runs.
            Grid.SetRow(xTextBlock, rNo);
            Grid.SetColumn(xTextBlock, 1);
            xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // PanchangIndices[0] and [1] are concatenated in their default string form, not used
            // as indexes into a name array.
            xTextBlock.Text = PanchangIndices[0] + " / " + PanchangIndices[1];
            ChartGrid.Children.Add(xTextBlock);

            rNo ++;
            // Row 1 mixes fonts inside one TextBlock, so the block gets no font settings of its
            // own. Each looked-up name is a TextFamily23 run at TextSize23, and the slash is a
            // TextFamily25 run at TextFontSize.
            xTextBlock = new TextBlock();
            Grid.SetRow(xTextBlock, rNo);
            Grid.SetColumn(xTextBlock, 1);
            xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            xRun = new Run();
            xRun.FontFamily = fontSettings.TextFamily23;
            // PanchangIndices entries are cast to int before indexing; if they hold fractional
            // values the cast truncates toward zero, so 4.0 and 4.9 both select entry 4. An index
            // outside the array throws IndexOutOfRangeException and leaves the grid only partly
            // built.
            xRun.Text = ajas[(int)PanchangIndices[2]].ToString();
            xRun.FontSize = fontSettings.TextSize23;
            xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            xTextBlock.Inlines.Add(xRun);

            xRun = new Run();
            xRun.FontFamily = fontSettings.TextFamily25;
            xRun.Text = " / ";
            xRun.FontSize = TextFontSize;
            xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            xTextBlock.Inlines.Add(xRun);

            xRun = new Run();
            xRun.FontFamily = fontSettings.TextFamily23;
            // The second name in row 1 comes from YogaNames2, a different array from the YogaNames
            // used in row 7.
            xRun.Text = YogaNames2[(int)PanchangIndices[3]].ToString();
            xRun.FontSize = fontSettings.TextSize23;
            xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            xTextBlock.Inlines.Add(xRun);

            ChartGrid.Children.Add(xTextBlock);

            // Row 2 runs the degree through FormatDegreeMinuteSecond only when PlanetDegrees2[0]
            // is nonzero, and only then follows it with the aizr[2] run. Math.Abs(x) > 0 is just a
            // nonzero test: 0, -0 and NaN all fail it and go to the else branch.
            pWork = "";
            rNo++;
            if (Math.Abs(PlanetDegrees2[0]) > 0)
            {
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[0], out pWork);
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);


                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                // In this branch PanchangIndices[4] and the formatted degree share one plain-font
                // run. The trailing space keeps the text apart from the aizr[2] run that follows.
                xRun.Text = PanchangIndices[4].ToString() + " / " + pWork + " ";
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = aizr[2];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                ChartGrid.Children.Add(xTextBlock);

            }
            else
            {
                // Example: with PanchangIndices[4] = 7 the row reads "7 / --". The whole block is
                // plain text, so the font settings sit on the TextBlock.
                pWork = PanchangIndices[4] + " / --";
                xTextBlock = new TextBlock();
                xTextBlock.FontSize = TextFontSize;
                xTextBlock.FontFamily = fontSettings.TextFamily25;
                xTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                xTextBlock.Text = pWork;
                ChartGrid.Children.Add(xTextBlock);

            }

            TmType timeType = new TmType();
            // Row 3 has no zero check. PlanetDegrees2[1] and [2] are each converted by
            // TmType.TimeStr and joined with "/ ", so whatever TimeStr returns for zero is shown
            // as it is.
            pWork = timeType.TimeStr(PlanetDegrees2[1]) + "/ " + timeType.TimeStr(PlanetDegrees2[2]);
            rNo ++;
            xTextBlock = new TextBlock();
            xTextBlock.FontSize = TextFontSize;
            xTextBlock.FontFamily = fontSettings.TextFamily25;
            xTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            
            Grid.SetRow(xTextBlock, rNo);
            Grid.SetColumn(xTextBlock, 1);
            xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            xTextBlock.Text = pWork;
            ChartGrid.Children.Add(xTextBlock);


            // Row 4 also formats PlanetDegrees2[3] without testing it for zero. It is the one
            // degree row that does not end with the aizr[2] run, and its name comes from ajat at
            // PanchangIndices[5].
            degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[3], out pWork);
            rNo++;
            xTextBlock = new TextBlock();
            Grid.SetRow(xTextBlock, rNo);
            Grid.SetColumn(xTextBlock, 1);
            xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            xRun = new Run();
            xRun.FontFamily = fontSettings.TextFamily23;
            xRun.Text = ajat[(int)PanchangIndices[5]];
            xRun.FontSize = fontSettings.TextSize23;
            xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            xTextBlock.Inlines.Add(xRun);

            xRun = new Run();
            xRun.FontFamily = fontSettings.TextFamily25;
            xRun.Text = "/ " + pWork;
            xRun.FontSize = TextFontSize;
            xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            xTextBlock.Inlines.Add(xRun);
            ChartGrid.Children.Add(xTextBlock);

            rNo ++;
            xTextBlock = new TextBlock();
            xTextBlock.FontSize = TextFontSize;
            xTextBlock.FontFamily = fontSettings.TextFamily25;
            xTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            
            Grid.SetRow(xTextBlock, rNo);
            Grid.SetColumn(xTextBlock, 1);
            xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Row 5 shows the MoonriseText and MoonsetText fields unchanged, joined with "/ ".
            // Both are read at build time, so they must be set before this method runs.
            xTextBlock.Text = MoonriseText + "/ " + MoonsetText;
            ChartGrid.Children.Add(xTextBlock);


            pWork = "";
            rNo++;
            // Row 6 always shows the NakshatraNames3 entry at PanchangIndices[6]. The degree
            // PlanetDegrees2[4] and the aizr[2] run are added only when the degree is nonzero;
            // otherwise the name is followed by " / --".
            if (Math.Abs(PlanetDegrees2[4]) > 0)
            {
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[4], out pWork);
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = NakshatraNames3[(int)PanchangIndices[6]];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                xRun.Text = " / " + pWork + " ";
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = aizr[2];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                ChartGrid.Children.Add(xTextBlock);
            }
            else
            {
                // The zero branch still builds the name run, so the row keeps its name and only
                // the degree part drops to dashes.
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = NakshatraNames3[(int)PanchangIndices[6]];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                xRun.Text = " / --";
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);
                ChartGrid.Children.Add(xTextBlock);

            }

            pWork = "";
            rNo++;
            // Row 7 follows the same pattern as row 6, using YogaNames at PanchangIndices[7] and
            // the degree PlanetDegrees2[5].
            if (Math.Abs(PlanetDegrees2[5]) > 0)
            {
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[5], out pWork);
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = YogaNames[(int)PanchangIndices[7]];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                xRun.Text = " / " + pWork + " ";
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = aizr[2];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                ChartGrid.Children.Add(xTextBlock);
            }
            else
            {
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = YogaNames[(int)PanchangIndices[7]];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                xRun.Text = " / --";
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);
                ChartGrid.Children.Add(xTextBlock);

            }

            // Row 8 formats PlanetDegrees2[6] unconditionally, so a zero value goes through the
            // formatter and is not shown as "--". Its name comes from aizx at PanchangIndices[8],
            // and the aizr[2] run always follows.
            degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[6], out pWork);
            rNo++;
            xTextBlock = new TextBlock();
            Grid.SetRow(xTextBlock, rNo);
            Grid.SetColumn(xTextBlock, 1);
            xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            xRun = new Run();
            xRun.FontFamily = fontSettings.TextFamily23;
            xRun.Text = aizx[(int)PanchangIndices[8]];
            xRun.FontSize = fontSettings.TextSize23;
            xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            xTextBlock.Inlines.Add(xRun);

            xRun = new Run();
            xRun.FontFamily = fontSettings.TextFamily25;
            xRun.Text = " / " + pWork + " ";
            xRun.FontSize = TextFontSize;
            xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            xTextBlock.Inlines.Add(xRun);

            xRun = new Run();
            xRun.FontFamily = fontSettings.TextFamily23;
            xRun.Text = aizr[2];
            xRun.FontSize = fontSettings.TextSize23;
            xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            xTextBlock.Inlines.Add(xRun);
            ChartGrid.Children.Add(xTextBlock);

            pWork = "";
            rNo++;
            // Row 9 reads from the same aizx array as row 8, now at PanchangIndices[9]. Its degree
            // PlanetDegrees2[7] goes through the usual nonzero test, with " / --" in the zero
            // case.
            if (Math.Abs(PlanetDegrees2[7]) > 0)
            {
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[7], out pWork);
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = aizx[(int)PanchangIndices[9]];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                xRun.Text = " / " + pWork + " ";
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = aizr[2];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                ChartGrid.Children.Add(xTextBlock);
            }
            else
            {
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = aizx[(int)PanchangIndices[9]];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                xRun.Text = " / --";
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);
                ChartGrid.Children.Add(xTextBlock);

            }

            pWork = "";
            rNo++;
            // Row 10 takes its name from RasiNames at PanchangIndices[10] and applies the same
            // nonzero test to PlanetDegrees2[8].
            if (Math.Abs(PlanetDegrees2[8]) > 0)
            {
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[8], out pWork);
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = RasiNames[(int)PanchangIndices[10]];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                xRun.Text = " / " + pWork + " ";
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = aizr[2];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                ChartGrid.Children.Add(xTextBlock);
            }
            else
            {
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = RasiNames[(int)PanchangIndices[10]];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                xRun.Text = " / --";
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);
                ChartGrid.Children.Add(xTextBlock);

            }

            // tLabel holds the labels for row 11, taken from the resource key PanchLableNm. It
            // needs at least two entries, because indices 0 and 1 are read below.
            string[] tLabel = GlobalState.ExpandTemplateSegments(resources.GetString("PanchLableNm"), ref resources);
            string pWork_2 = "";
            pWork = "";
            rNo ++;
            // Row 11 picks one of four layouts depending on which of PlanetDegrees2[9] and [10]
            // are nonzero. Only [9] gives tLabel[1] and its degree; only [10] gives tLabel[0] and
            // its degree; both give "A - B" as plain text with no label; neither gives "--".
            if (Math.Abs(PlanetDegrees2[9]) > 0 && Math.Abs(PlanetDegrees2[10]) == 0)
            {
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[9], out pWork_2);
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                // In the single-value layouts the label is a TextFamily23 run at TextSize23, and
                // the degree is a plain-font run with a leading space.
                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = tLabel[1];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                xRun.Text = " " + pWork_2;
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                ChartGrid.Children.Add(xTextBlock);

            }
            else if (Math.Abs(PlanetDegrees2[9]) == 0 && Math.Abs(PlanetDegrees2[10]) > 0)
            {
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[10], out pWork_2);
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = tLabel[0];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                xRun.Text = " " + pWork_2;
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                ChartGrid.Children.Add(xTextBlock);

            }
            else if (Math.Abs(PlanetDegrees2[9]) > 0 && Math.Abs(PlanetDegrees2[10]) > 0)
            {
                // Both values are formatted into the same pWork_2 out variable, so the first
                // result is copied to pWork before the second call overwrites it. Example: with
                // formatted results A and B, pWork ends as "A - B".
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[9], out pWork_2);
                pWork = pWork_2;
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[10], out pWork_2);
                pWork = pWork + " - " + pWork_2;
                xTextBlock = new TextBlock();
                xTextBlock.FontSize = TextFontSize;
                xTextBlock.FontFamily = fontSettings.TextFamily25;
                xTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                xTextBlock.Text = pWork;
                ChartGrid.Children.Add(xTextBlock);

            }
            else
            {
                // With both values zero the row shows only "--", with no label and no aizr[2] run.
                pWork = "--";
                xTextBlock = new TextBlock();
                xTextBlock.FontSize = TextFontSize;
                xTextBlock.FontFamily = fontSettings.TextFamily25;
                xTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                xTextBlock.Text = pWork;
                ChartGrid.Children.Add(xTextBlock);

            }

            // Row 12 has no name run. A nonzero PlanetDegrees2[11] shows its formatted degree
            // followed by aizr[2], and zero shows "--". pWork still holds row 11's text when this
            // row starts, but both branches overwrite it before use.
            rNo++;
            if (Math.Abs(PlanetDegrees2[11]) > 0)
            {
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees2[11], out pWork);
                xTextBlock = new TextBlock();
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily25;
                xRun.Text = pWork + " ";
                xRun.FontSize = TextFontSize;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                xRun = new Run();
                xRun.FontFamily = fontSettings.TextFamily23;
                xRun.Text = aizr[2];
                xRun.FontSize = fontSettings.TextSize23;
                xRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                xTextBlock.Inlines.Add(xRun);

                ChartGrid.Children.Add(xTextBlock);
            }
            else
            {
                pWork = "--";
                xTextBlock = new TextBlock();
                xTextBlock.FontSize = TextFontSize;
                xTextBlock.FontFamily = fontSettings.TextFamily25;
                xTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                
                Grid.SetRow(xTextBlock, rNo);
                Grid.SetColumn(xTextBlock, 1);
                xTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                xTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                xTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                xTextBlock.Text = pWork;
                ChartGrid.Children.Add(xTextBlock);
            }
            // The separators are added only after every text row is placed, so they use the final
            // row count. At this point rNo is 12, so the vertical call receives rNo + 1 = 13, and
            // the horizontal call receives iBorderThickness + 1 = 2 along with rNo.
            int iBorderThickness = 1;

            AddVerticalSeparators(ref ChartGrid, 0, (rNo + 1), iBorderThickness);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, (iBorderThickness + 1), rNo);
        }
    }
}

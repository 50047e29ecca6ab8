/*
 * Builds one of three tables in the shared ChartGrid, and each render method first empties the
 * grid's children, rows and columns, so whichever ran last decides what is shown. Every table puts
 * labels in column 0 in a header style (ThemeColor05, TextSize21) and values in later columns in a
 * value style (ThemeColor10, TextSize23), with fonts from fontSettings and colours from
 * GlobalState.FontScheme. Values come from numeric arrays, either formatted as text or truncated
 * to int and used as indexes into name arrays. Each method ends by passing counts taken from the
 * rows it built to the separator helpers. Any exception inside a method is caught and shown in a
 * message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Lays out eleven label/value rows. Labels come from the "lSeasons" resource segments, and
        /// values come from PlanetDegrees[0] to PlanetDegrees[11]. Rows 0, 1, 6 and 10 go through
        /// degreeFormatter.FormatSignedHms, rows 2 to 5 through TimeStrFull, and rows 7 to 9 are
        /// name lookups. PlanetDegrees must hold at least twelve entries, because entry 11 picks
        /// the suffix for row 10 and has no row of its own.
        /// </summary>
        private void RenderPlanetDegrees()
        {
            try
            {
                // Rows, columns and children are all cleared because the other render methods
                // share this grid. Without this, for example, RenderTaraChakra's four column
                // definitions would remain under this two-column table.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                var viewbox = new Viewbox();
                viewbox.Stretch = global::System.Windows.Media.Stretch.Uniform;
                // Column 0 holds the labels and column 1 holds the values.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // num starts one below the first row, so each block's increment leaves it on that
                // block's row: 0 for the first value and 10 for the last.
                int num = -1;
                // The eleven rows are added up front, one for each label and each value block
                // below. If a value row is added or removed, this count and the label loop bound
                // of 11 must change with it.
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
                // The label text comes from resource segments, and the loop below reads TableLabels[0] to
                // TableLabels[10]. Fewer than eleven segments throws before any value is drawn.
                TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lSeasons"), ref resources);
                // text2 is reused for every formatted value. Each formatter call overwrites it
                // just before the block that reads it.
                string text2 = "";
                // Writes the labels into rows 0 to 10 of column 0. The byte counter is used
                // directly as the row index.
                for (byte num2 = 0; num2 < 11; num2++)
                {
                    var header = new TextBlock();
                    header.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    header.FontSize = fontSettings.TextSize21;
                    header.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(header, num2);
                    Grid.SetColumn(header, 0);
                    header.HorizontalAlignment = HorizontalAlignment.Left;
                    header.VerticalAlignment = VerticalAlignment.Center;
                    header.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                    header.Text = TableLabels[num2];
                    ChartGrid.Children.Add(header);
                }
                // The number run is drawn 3 points smaller, except when SignIndex is 0 or 11. The
                // cast truncates: with TextSize23 at 20.5, TextFontSize is 20 for those two signs and 17
                // for the rest.
                if (SignIndex == 0 || SignIndex == 11)
                {
                    TextFontSize = (int)fontSettings.TextSize23;
                }
                else
                {
                    TextFontSize = (int)(fontSettings.TextSize23 - 3.0);
                }
                // Each value cell is two runs in one TextBlock. The formatted number uses
                // TextFamily25 at the TextFontSize size, and the suffix uses TextFamily23 at the full
                // TextSize23, so both share one row and baseline.
                degreeFormatter.FormatSignedHms(PlanetDegrees[0], out text2);
                // The increment comes before the row is set, which keeps the value in step with
                // label TableLabels[num]. Reordering or dropping one of these blocks shifts every later
                // value against its label.
                num++;
                // A value row is a TextBlock with no font of its own, holding two coloured Runs:
                // the formatted number and then a space-led suffix.
                TextBlock tb = new TextBlock();
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                var run = new Run();
                run.FontFamily = fontSettings.TextFamily25;
                run.Text = text2;
                run.FontSize = TextFontSize;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily23;
                // aizr[0] is the suffix for every numeric row from 0 to 6. Only row 10 uses a
                // different suffix.
                run.Text = " " + aizr[0];
                run.FontSize = fontSettings.TextSize23;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                ChartGrid.Children.Add(tb);
                // Row 1 goes through the same formatter as row 0. Only the source entry differs.
                degreeFormatter.FormatSignedHms(PlanetDegrees[1], out text2);
                num++;
                tb = new TextBlock();
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily25;
                run.Text = text2;
                run.FontSize = TextFontSize;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily23;
                run.Text = " " + aizr[0];
                run.FontSize = fontSettings.TextSize23;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                ChartGrid.Children.Add(tb);
                // Rows 2 to 5 use TimeStrFull on this tmType in place of degreeFormatter. The one
                // tmType from default(DallaRa.TmType) is reused for all four rows.
                DallaRa.TmType tmType = default(DallaRa.TmType);
                text2 = tmType.TimeStrFull(PlanetDegrees[2]);
                num++;
                tb = new TextBlock();
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily25;
                run.Text = text2;
                run.FontSize = TextFontSize;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily23;
                run.Text = " " + aizr[0];
                run.FontSize = fontSettings.TextSize23;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                ChartGrid.Children.Add(tb);
                // Row 3, the same as row 2 except that it reads PlanetDegrees[3].
                text2 = tmType.TimeStrFull(PlanetDegrees[3]);
                num++;
                tb = new TextBlock();
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily25;
                run.Text = text2;
                run.FontSize = TextFontSize;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily23;
                run.Text = " " + aizr[0];
                run.FontSize = fontSettings.TextSize23;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                ChartGrid.Children.Add(tb);
                // Row 4 reads PlanetDegrees[4] through the same TimeStrFull path.
                text2 = tmType.TimeStrFull(PlanetDegrees[4]);
                num++;
                tb = new TextBlock();
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily25;
                run.Text = text2;
                run.FontSize = TextFontSize;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily23;
                run.Text = " " + aizr[0];
                run.FontSize = fontSettings.TextSize23;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                ChartGrid.Children.Add(tb);
                // Row 5 is the last row that goes through TimeStrFull.
                text2 = tmType.TimeStrFull(PlanetDegrees[5]);
                num++;
                tb = new TextBlock();
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily25;
                run.Text = text2;
                run.FontSize = TextFontSize;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily23;
                run.Text = " " + aizr[0];
                run.FontSize = fontSettings.TextSize23;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                ChartGrid.Children.Add(tb);
                // Row 6 returns to FormatSignedHms and the two-run layout.
                degreeFormatter.FormatSignedHms(PlanetDegrees[6], out text2);
                num++;
                tb = new TextBlock();
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily25;
                run.Text = text2;
                run.FontSize = TextFontSize;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily23;
                run.Text = " " + aizr[0];
                run.FontSize = fontSettings.TextSize23;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                ChartGrid.Children.Add(tb);
                // Rows 7 to 9 show only a looked-up name. Each is a single TextBlock with the
                // value font set on the block itself, with no second run and no suffix.
                num++;
                tb = new TextBlock();
                tb.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // The double in PlanetDegrees[7] is truncated toward zero to index elementNames,
                // so 2.0 and 2.9 both pick entry 2. A negative or too-large value throws, and the
                // catch below ends the render.
                tb.Text = elementNames[(int)PlanetDegrees[7]];
                ChartGrid.Children.Add(tb);
                num++;
                tb = new TextBlock();
                tb.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // Same truncating lookup as row 7, this time of PlanetDegrees[8] into ajax. The
                // value must be a valid ajax index.
                tb.Text = ajax[(int)PlanetDegrees[8]];
                ChartGrid.Children.Add(tb);
                num++;
                tb = new TextBlock();
                tb.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // Row 9 looks up PlanetDegrees[9] in ajay with the same truncation and bounds
                // rule.
                tb.Text = ajay[(int)PlanetDegrees[9]];
                ChartGrid.Children.Add(tb);
                // Row 10 is the last row. Its number comes from PlanetDegrees[10] through
                // FormatSignedHms.
                degreeFormatter.FormatSignedHms(PlanetDegrees[10], out text2);
                num++;
                tb = new TextBlock();
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily25;
                run.Text = text2;
                run.FontSize = TextFontSize;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily23;
                // This suffix comes from AyanamsaNames[(int)PlanetDegrees[11]] instead of aizr[0].
                // For example, 1.0 picks AyanamsaNames[1].
                run.Text = " " + AyanamsaNames[(int)PlanetDegrees[11]];
                run.FontSize = fontSettings.TextSize23;
                run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tb.Inlines.Add(run);
                ChartGrid.Children.Add(tb);
                // Once row 10 is built, num is 10. The vertical call therefore gets 0, 11 and 1,
                // and the horizontal call gets 0, 2 and 10.
                int num5 = 1;
                AddVerticalSeparators(ref ChartGrid, 0, num + 1, num5);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 0, num5 + 1, num);
            }
            catch (Exception ex)
            {
                // A failure at any step leaves only the elements added before it, since the grid
                // was already cleared. The message ends with the method name taken from a new
                // StackFrame.
                MessageBox.Show(ex.Message + " " + new global::System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Lays out a nine-row, four-column table. Column 0 holds aizs[0] to aizs[8], and columns 1
        /// to 3 hold names from NakshatraNames3 chosen by DayNumbers, middleIndexes and
        /// rightIndexes. Each of those three index arrays needs nine entries whose truncated values
        /// are valid NakshatraNames3 indexes.
        /// </summary>
        private void RenderTaraChakra()
        {
            try
            {
                // Clearing all three collections first drops what another render method left in
                // the shared grid.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                var viewbox = new Viewbox();
                viewbox.Stretch = global::System.Windows.Media.Stretch.Uniform;
                // One label column and three value columns.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // The row count is fixed at nine, matching both loop bounds below.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                // Labels go in column 0 using the first nine aizs entries. RenderGrahaTara uses
                // the same aizs array as a value lookup.
                for (byte i = 0; i < 9; i++)
                {
                    var textBlock = new TextBlock();
                    textBlock.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.FontSize = fontSettings.TextSize21;
                    textBlock.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(textBlock, (int)i);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                    textBlock.Text = aizs[(int)i];
                    ChartGrid.Children.Add(textBlock);
                }
                // Each pass fills columns 1 to 3 of row i, so all three lookups for a row read the
                // same position i.
                for (byte i = 0; i < 9; i++)
                {
                    var textBlock = new TextBlock();
                    textBlock.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(textBlock, (int)i);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                    // DayNumbers[i] is truncated to int and picks the column 1 name. For example,
                    // a stored 4 shows NakshatraNames3[4].
                    textBlock.Text = NakshatraNames3[(int)DayNumbers[(int)i]];
                    ChartGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(textBlock, (int)i);
                    Grid.SetColumn(textBlock, 2);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                    // Column 2 uses the same name array, indexed by middleIndexes[i].
                    textBlock.Text = NakshatraNames3[(int)middleIndexes[(int)i]];
                    ChartGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(textBlock, (int)i);
                    Grid.SetColumn(textBlock, 3);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                    // Column 3 is indexed by rightIndexes[i]. After this, every row has three
                    // values.
                    textBlock.Text = NakshatraNames3[(int)rightIndexes[(int)i]];
                    ChartGrid.Children.Add(textBlock);
                }
                // The grid size here is fixed, so the separator arguments are constants rather
                // than taken from a row counter. The calls get 0, 9 and 3, then 0, 4 and 9.
                var num2 = 3;
                AddVerticalSeparators(ref ChartGrid, 0, 9, num2);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 0, num2 + 1, 9);
            }
            catch (Exception ex)
            {
                // The text is appended with no space before it, and it is a fixed string rather
                // than the StackFrame lookup used in RenderPlanetDegrees.
                MessageBox.Show(ex.Message + "DispTaraChakra()");
            }
        }

        /// <summary>
        /// Lays out a two-column table. It has a header row taken from two resource strings, then
        /// nine rows that pair an aize label with an aizs name chosen through RasiIndexes. Unlike
        /// the other two methods, it adds each row definition only as its content is created.
        /// </summary>
        private void RenderGrahaTara()
        {
            try
            {
                // The shared grid is cleared first so earlier columns and rows do not stay behind
                // this table.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                Viewbox viewbox = new Viewbox();
                viewbox.Stretch = global::System.Windows.Media.Stretch.Uniform;
                // Column 0 holds the header text and labels, and column 1 holds the second header
                // text and the names.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // The first row is added and num is moved to 0 before the header cells are placed
                // in it.
                int num = -1;
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                num++;
                TextBlock tb = new TextBlock();
                // The header row has its own style, ThemeColor03 with TextSize22 and TextFamily22,
                // which sets it apart from the label and value styles below.
                tb.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // The resource string is expanded on each call, and entry 4 is read, so
                // "HoraryControlsStrings" must yield at least five segments.
                tb.Text = GlobalState.ExpandTemplateSegments(resources.GetString("HoraryControlsStrings"), ref resources)[4];
                ChartGrid.Children.Add(tb);
                tb = new TextBlock();
                tb.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(tb, num);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // Entry 6 is read, so "TablesOtherYoga" must expand to at least seven segments.
                tb.Text = GlobalState.ExpandTemplateSegments(resources.GetString("TablesOtherYoga"), ref resources)[6];
                ChartGrid.Children.Add(tb);
                // Counts from 1 to 9, so entry 0 of aize and RasiIndexes is never shown. Both arrays need
                // at least ten entries. b2 is a byte, and the loop ends when it reaches 10, well
                // before the byte limit.
                byte b2 = 1;
                // A new row definition is added at the start of each pass before num is moved
                // forward. This keeps the definition count at num + 1, ten once the loop ends.
                while (b2 <= 9)
                {
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    num++;
                    TextBlock textBlock = new TextBlock();
                    textBlock.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.FontSize = fontSettings.TextSize21;
                    textBlock.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(textBlock, num);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                    // aize[b2] labels row b2, which is also the grid row because the header fills
                    // row 0.
                    textBlock.Text = aize[(int)b2];
                    ChartGrid.Children.Add(textBlock);
                    TextBlock textBlock2 = new TextBlock();
                    textBlock2.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock2.FontSize = fontSettings.TextSize23;
                    textBlock2.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(textBlock2, num);
                    Grid.SetColumn(textBlock2, 1);
                    textBlock2.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock2.VerticalAlignment = VerticalAlignment.Center;
                    textBlock2.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                    // Two-step lookup: the RasiIndexes entry for this row is truncated to int and then
                    // picks the name from aizs. Each RasiIndexes[1] to RasiIndexes[9] must therefore be a valid
                    // aizs index.
                    textBlock2.Text = aizs[(int)RasiIndexes[(int)b2]];
                    ChartGrid.Children.Add(textBlock2);
                    b2 += 1;
                }
                // The loop leaves num at 9, so the vertical call gets 0, 10 and 1.
                var num4 = 1;
                AddVerticalSeparators(ref ChartGrid, 0, num + 1, num4);
                // array holds a single entry, which stays at its default of 0. The other two
                // methods pass 0 as the start of AddHorizontalSeparatorsFrom, but here that call
                // starts at 1, so the value 0 goes in through this array instead.
                int[] array = new int[1];
                AddHorizontalSeparators(ref ChartGrid, array, num4 + 1, 1);
                // This call gets 1, 2 and 9, starting one step later than in the other methods.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, num4 + 1, num);
            }
            catch (Exception ex)
            {
                // A failed lookup or resource read lands here, after the grid has already been
                // cleared. The message is suffixed with a fixed string.
                MessageBox.Show(ex.Message + "DispGrahTara()");
            }
        }
    }
}

/*
 * Builds one printed page that holds a two-column table of seventeen attribute rows. Each row
 * pairs a localized label with text looked up from a byte array returned by CallAvakhadaCalc. The
 * page scale is set first. Font sizes come next, taken from the smaller of the two scale factors.
 * Label texts are then assembled from resource strings into HeaderTexts, and positions 1 to 17 of
 * that array feed the rows in order. Each row adds a RowDefinition and two TextBlocks, and its
 * value bytes select entries from name arrays. The finished table is wrapped in a Border and then
 * a Viewbox, placed in a margin-positioned container Grid, and appended to Page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Lays out the attribute table on Page. left and top go through ScaleLeft and ScaleTop
        /// before they become the container margin, while right and bottom are used as given. width
        /// and height feed InitPageScale and, times WidthScale and HeightScale, size both the table
        /// and its container. The method needs the resource strings to hold the items it indexes,
        /// and it needs every value byte it reads to fall inside the name array it indexes. If
        /// either fails, an index exception ends the build before anything is added to Page.
        /// </summary>
        private void BuildPrintLayout11(double left, double right, double top,
            double bottom, double width, double height)
        {
            // Copies of the margin parameters. Only marginLeft is converted later, so the
            // container's left and right edges are in different units unless ScaleLeft returns its
            // input unchanged.
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            // Reset to 0 at the start of every build of this layout, before the page scale is
            // initialized.
            BaseOffset = 0;
            // Every scaled value below, including ScaleLeft, ScaleTop and ScaleX, is read
            // after this call. Keep it ahead of them.
            InitPageScale(width, height);
            // scaledLeft and scaledTop are read only once, at the end, as the left and top of the
            // container Margin.
            double scaledLeft = ScaleLeft(marginLeft);
            double scaledTop = ScaleTop(top);
            // Fonts use a capped copy of ScaleX, while column widths and underline widths
            // keep using the uncapped ScaleX. For example, with ScaleX 1.5 and
            // ScaleY 1.2, text is sized at 1.2 but each column is 130 × 1.5 = 195 wide. On
            // large pages the table therefore grows faster than its text.
            double fontScale = ScaleX;
            // The branch leaves fontScale equal to the smaller factor in every case. For example,
            // ScaleX 0.8 and ScaleY 1.1 keep 0.8, and ScaleX 1.4 and ScaleY 1.0 give 1.0. Equal
            // factors keep ScaleX, which is the same number.
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }
            // Each size is (base + Padding) × fontScale cast to int, and the cast drops the
            // fraction. For example, a base plus Padding of 9 at fontScale 1.5 gives 13.5, which
            // is stored as 13. A very small fontScale can therefore produce a size of 0.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontScale);
            // In this method, labels use LabelFontSize, each colon and the number in the third row
            // use CellFontSize, and value names use SmallFontSize2.
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            new DegreeFormatter();
            // Every label and value cell is added to this Grid. It reaches the page only after it
            // is wrapped in the border and viewbox at the end.
            Grid table = new Grid();
            // Reassigned once per row, just before that row's value cell is built. The value run
            // copies the text at that moment, so later reassignments do not change earlier rows.
            string valueText = "";
            {
                // 1. Header + Minus Splits:
                HeaderTexts = ChartData.SplitResourceText(
                    ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[8] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[0] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[1] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[2] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[3] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[4]
                    .Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"),
                                  ref LanguageResources)[0] }, StringSplitOptions.None)[0] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[4]
                    .Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"),
                                  ref LanguageResources)[0] }, StringSplitOptions.None)[1] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[5]
                    .Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"),
                                  ref LanguageResources)[0] }, StringSplitOptions.None)[0] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[5]
                    .Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"),
                                  ref LanguageResources)[0] }, StringSplitOptions.None)[1] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[6]
                    .Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"),
                                  ref LanguageResources)[0] }, StringSplitOptions.None)[0] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[6]
                    .Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"),
                                  ref LanguageResources)[0] }, StringSplitOptions.None)[1] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[7]
                    .Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"),
                                  ref LanguageResources)[0] }, StringSplitOptions.None)[0] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[7]
                    .Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"),
                                  ref LanguageResources)[0] }, StringSplitOptions.None)[1] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[8]
                    .Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"),
                                  ref LanguageResources)[0] }, StringSplitOptions.None)[0] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[8]
                    .Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"),
                                  ref LanguageResources)[0] }, StringSplitOptions.None)[1] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[9] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[10] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[11],
                    ref LanguageResources);
                // The table's declared size tracks the page size times WidthScale and HeightScale,
                // the same values the container receives. The two columns below take 2 × 130 ×
                // ScaleX of that width, for example 260 at ScaleX 1.
                table.Width = width * WidthScale;
                table.Height = height * HeightScale;
                {
                    // There are two fixed-width columns: labels in column 0, and the colon plus
                    // value in column 1. At ScaleX 1 each is 130 wide.
                    ColumnDefinition column;
                    column = new ColumnDefinition();
                    column.Width = new System.Windows.GridLength
                        (130.0 * ScaleX);
                    // Both columns must exist before the cells are placed. A Grid clamps a column
                    // index past its last column, so without column 1 every value cell would
                    // overlap its label in column 0.
                    table.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition();
                    column.Width = new System.Windows.GridLength
                        (130.0 * ScaleX);
                    table.ColumnDefinitions.Add(column);
                }
                // Every row runs RowDefinitions.Add and then row += 1, so row always equals the
                // index of the newest RowDefinition. The first row gets index 0, and after the
                // seventeenth row, row is 16.
                int row = -1;
                // A one-cell Grid whose only child is the Viewbox. Its Margin and size decide
                // where on the page the whole table appears and how large it is.
                Grid container = new Grid();
                container.RowDefinitions.Add(new RowDefinition());
                container.ColumnDefinitions.Add(new ColumnDefinition());
                Viewbox viewbox = new Viewbox();
                // The left and top edges use the scaled values, while right and bottom are the raw
                // parameters.
                container.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
                // Sized exactly like the table, so the Viewbox maps the table onto a box with the
                // same nominal width and height.
                container.Width = width * WidthScale;
                container.Height = height * HeightScale;
                container.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Stretch;
                // Places the Viewbox in the container's single cell, row 0 and column 0.
                Grid.SetRow(viewbox, 0);
                Grid.SetColumn(viewbox, 0);
                viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                // Fill scales the child independently on each axis to the available size, so the
                // table's proportions are not preserved. Horizontal and vertical growth can differ
                // whenever the container's shape differs from the table's measured shape.
                viewbox.Stretch = System.Windows.Media.Stretch.Fill;
                DallaRa.Teva tityadi = new DallaRa.Teva();
                byte[] values = new byte[22];
                // values is whatever array the call assigns to its out parameter. The rows below
                // read indices 0 through 20, so that array needs at least 21 entries.
                tityadi.CallAvakhadaCalc(out values);
                // Row 0 sets the pattern every row repeats. Add a RowDefinition and advance row.
                // Build the column-0 label TextBlock and, when UseBorder is false, append an
                // inline rule. Then build the column-1 value TextBlock, starting with a colon run.
                // Add both to the table.
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                TextBlock textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                // Weight and style for ordinary labels come from Fonts.LabelStyle through
                // GetFontWeight and GetFontStyle. Rows 1 and 2 change this below.
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                // Every label and value cell uses the same LeftMargin, so text in both columns
                // starts the same distance from its column edge.
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                // The label color is set on the TextBlock, so runs and the inline rule without
                // their own brush show DegreeColor.
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                System.Windows.Controls.Grid.SetRow(textBlock, row);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                Run run = new Run();
                // HeaderTexts is built above by joining resource pieces with ChartData.Separator
                // and splitting them again, and each row reads it by position. Index 1 is
                // lAvakhada item 0, and indices 2 to 4 are items 1 to 3. Indices 5 to 14 are the
                // two halves of items 4 to 8, in pairs. Indices 15 to 17 are items 9 to 11.
                // Reordering the pieces above moves labels to other rows.
                run.Text = HeaderTexts[1];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                // In row 0 the Border is created outside the UseBorder check. Later rows create a
                // new one inside the check, and the same variable is given a fresh Border for the
                // outer frame after the last row.
                Border border = new Border();
                // When UseBorder is false, each label is followed by an inline rule. When it is
                // true, no rules are added here and the frame at the end gets a visible edge
                // instead.
                if (!UseBorder)
                {
                    // The rule is 125 × ScaleX wide, plus margins of 3 and 1. At ScaleX
                    // 1 that is 129, one unit under the 130-wide column.
                    border.Width = (125.0 * ScaleX);
                    // A height of 1 with only a 0.25 top edge draws a hairline. The other three
                    // sides of the Border have zero thickness.
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    // The margins of 3 on the left and 1 on the right leave a small gap between
                    // the label text and the rule.
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    // Adding a UIElement to Inlines wraps it in an InlineUIContainer. The rule
                    // therefore flows on the same line right after the label text, centered
                    // vertically by its alignment.
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Row 0 joins two names with Separator between single spaces. For example,
                // values[0] = 3 and values[1] = 5 give SignNames[3] + " " + Separator + " " +
                // PlanetNames[5].
                valueText = SignNames[values[0]] + " " + Separator + " " + PlanetNames[values[1]];
                textBlock = new TextBlock();
                // The value cell takes weight and style from Fonts.ValueStyle at TextBlock level.
                // Its runs inherit them because neither run in this row sets its own weight.
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                // The value cell shares the label's row and sits in column 1, beside the label.
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                // Each value cell starts with ": " in ColonFamily at CellFontSize and DegreeColor.
                // The colon therefore matches the label color and stays at the left edge of column
                // 1 in every row.
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                // The value name uses ValueFamily at SmallFontSize2, so the colon and the name can
                // differ in both face and size within one line.
                run.FontSize = SmallFontSize2;
                run.Text = valueText;

                // Ordinary values are drawn in TextColor, which separates them from the labels and
                // colons drawn in DegreeColor.
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                // Row 1 follows the row 0 layout but prints its label and value in bold.
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                // This Bold replaces the weight taken from LabelStyle two lines up, because the
                // later assignment wins. The FontStyle from LabelStyle still applies to this
                // label.
                textBlock.FontWeight = System.Windows.FontWeights.Bold;
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                run.Text = HeaderTexts[2];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    // The rule is built the same way as in row 0: a hairline 125 × ScaleX wide
                    // with 3 and 1 margins, appended inline after the label.
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Same format as row 0, reading the next two bytes: values[2] indexes SignNames
                // and values[3] indexes PlanetNames.
                valueText = SignNames[values[2]] + " " + Separator + " " + PlanetNames[values[3]];
                // Unlike the ordinary rows, this value TextBlock takes nothing from ValueStyle.
                // The value run below sets Bold and DegreeColor itself, so its name prints in the
                // label color.
                textBlock = new TextBlock();
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                // Bold and DegreeColor on the run itself make this value look like its label
                // rather than like the TextColor values in other rows.
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                // Row 2's label is set Bold directly and gets no FontStyle, so neither part of
                // LabelStyle reaches this label.
                textBlock.FontWeight = System.Windows.FontWeights.Bold;
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                run.Text = HeaderTexts[3];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // The trailing " " + Separator + " " leaves room for a number added as a third
                // run. For example, values[4] = 6 and values[5] = 2 show ": " + NakshatraNames3[6]
                // + " " + Separator + " " + "2".
                valueText = NakshatraNames3[values[4]] + " " + Separator + " ";
                // Like row 1, this value cell sets no weight or style on the TextBlock. Each of
                // its runs sets Bold itself.
                textBlock = new TextBlock();
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                // values[5] is printed as its decimal number and not looked up in a name array, so
                // any byte from 0 to 255 prints without an index check. It uses ColonFamily and
                // CellFontSize, matching the colon rather than the name before it.
                run.Text = values[5].ToString();
                run.FontSize = CellFontSize;
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                // Row 3 begins the run of ordinary rows: LabelStyle label, ValueStyle value cell,
                // and a single name in TextColor.
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // Row 3 takes its label from lAvakhada item 3. It is the last of the labels taken
                // whole before the split pairs begin.
                run.Text = HeaderTexts[4];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // From here on, each value is one name picked by one byte, here values[6] into
                // PlanetNames. A byte at or past the array length throws IndexOutOfRangeException
                // and ends the layout before anything reaches Page.
                valueText = PlanetNames[values[6]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[5] is the part of lAvakhada item 4 before the Minus text, and
                // HeaderTexts[6] in the next row is the part after it. If item 4 has no Minus
                // text, the split yields one element, and the header build above throws on its [1]
                // read.
                run.Text = HeaderTexts[5];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Row 4 looks up values[7] in YogaNames.
                valueText = YogaNames[values[7]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[6] is the second half of lAvakhada item 4, so rows 4 and 5 share one
                // resource item divided at the Minus text.
                run.Text = HeaderTexts[6];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Row 5 looks up values[8] in KaranNames.
                valueText = KaranNames[values[8]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[7] is the first half of lAvakhada item 5, split at the Minus text in
                // the same way as item 4.
                run.Text = HeaderTexts[7];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Row 6 looks up values[9] in GanNames.
                valueText = GanNames[values[9]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[8] is the second half of lAvakhada item 5.
                run.Text = HeaderTexts[8];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Row 7 looks up values[10] in YoniNames.
                valueText = YoniNames[values[10]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[9] is the first half of lAvakhada item 6.
                run.Text = HeaderTexts[9];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Row 8 looks up values[11] in NadiNames.
                valueText = NadiNames[values[11]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[10] is the second half of lAvakhada item 6.
                run.Text = HeaderTexts[10];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // values[12] indexes PlanetNames3, an array separate from the PlanetNames used in
                // rows 0, 1 and 3. Each array's length bounds only its own row.
                valueText = PlanetNames3[values[12]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[11] is the first half of lAvakhada item 7.
                run.Text = HeaderTexts[11];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // values[13] indexes SignNames2, a separate array from the SignNames read by rows
                // 0, 1 and 16.
                valueText = SignNames2[values[13]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[12] is the second half of lAvakhada item 7.
                run.Text = HeaderTexts[12];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Row 11 looks up values[14] in VargaNames.
                valueText = VargaNames[values[14]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[13] is the first half of lAvakhada item 8, the last item that is
                // split at the Minus text.
                run.Text = HeaderTexts[13];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Row 12 looks up values[15] in YunjaNames.
                valueText = YunjaNames[values[15]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[14] is the second half of lAvakhada item 8. From the next row on,
                // labels are whole resource items again.
                run.Text = HeaderTexts[14];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Row 13 looks up values[16] in HansakNames.
                valueText = HansakNames[values[16]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[15] is lAvakhada item 9, used whole.
                run.Text = HeaderTexts[15];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Only Sex equal to 0 selects AlphabetNamesMale. Any other value, including ones
                // outside the expected range, falls to AlphabetNamesFemale. The same byte
                // values[17] indexes both AlphabetNames and the chosen list, so both arrays must
                // be long enough for it.
                if (DallaRa.GlobalFunction.ActiveSet.Sex == 0)
                {
                    // Here Separator joins the two names with no surrounding spaces, unlike the
                    // spaced joins in rows 0, 1 and 15.
                    valueText = AlphabetNames[values[17]] + Separator + AlphabetNamesMale[values[17]];
                }
                else
                {
                    valueText = AlphabetNames[values[17]] + Separator + AlphabetNamesFemale[values[17]];
                }
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[16] is lAvakhada item 10.
                run.Text = HeaderTexts[16];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Both bytes index the same array, PayaNames. For example, values[18] = 1 and
                // values[19] = 4 give PayaNames[1] + " " + Separator + " " + PayaNames[4].
                valueText = PayaNames[values[18]] + " " + Separator + " " + PayaNames[values[19]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.LabelFamily;
                textBlock.FontWeight = GetFontWeight(Fonts.LabelStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.LabelStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                run = new Run();
                // HeaderTexts[17] is lAvakhada item 11, the highest index any row reads.
                run.Text = HeaderTexts[17];
                run.FontFamily = Fonts.LabelFamily;
                textBlock.Inlines.Add(run);
                if (!UseBorder)
                {
                    border = new Border();
                    border.Width = (125.0 * ScaleX);
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    border.HorizontalAlignment = System.Windows
                        .HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment
                        .Center;
                    border.Margin = new Thickness(3.0, 0.0, 1.0, 0.0);
                    textBlock.Inlines.Add(border);
                }
                table.Children.Add(textBlock);
                // Row 16 is the final row. values[20] indexes SignNames, the highest value index
                // this method reads.
                valueText = SignNames[values[20]];
                textBlock = new TextBlock();
                textBlock.FontWeight = GetFontWeight(Fonts.ValueStyle);
                textBlock.FontStyle = GetFontStyle(Fonts.ValueStyle);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment
                    .Left;
                textBlock.Margin = new Thickness(LeftMargin, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment
                    .Center;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                run = new Run();
                run.FontFamily = Fonts.ColonFamily;
                run.FontSize = CellFontSize;
                run.Text = ": ";
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = Fonts.ValueFamily;
                run.FontSize = SmallFontSize2;
                run.Text = valueText;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
                // The index of the value column, passed to the rule helpers below.
                int lastColumn = 1;
                // A fresh Border becomes the frame around the whole table. When UseBorder is false
                // it keeps default settings and only serves as the wrapper between the table and
                // the Viewbox.
                border = new Border();

                // The framed mode draws a 1-unit outline in BorderColor with rounded corners,
                // replacing the per-label inline rules skipped in every row above.
                if (UseBorder)
                {
                    border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    border.CornerRadius = new CornerRadius(BorderCornerRadius);
                }
                // After the last row, row is 16, so row + 1 passes 17, the number of rows, and
                // lastColumn passes 1, the index of the value column.
                AddVerticalRules(ref table, 0, row + 1, lastColumn);
                // lastColumn + 1 passes 2, the column count, and row passes 16, the last row
                // index. Both helpers take the table by ref and run only after every row and cell
                // has been added.
                AddRangeRowRules(ref table, 0, lastColumn + 1, row);
                // The frame wraps the table, and the Viewbox wraps the frame, so frame and table
                // are scaled together by the Fill stretch.
                border.Child = table;
                viewbox.Child = border;
                container.Children.Add(viewbox);
                // The container is appended as a new child of Page. This method only adds to Page,
                // so each call places another copy of the table on it.
                Page.Children.Add(container);
                
            }
        }
    }
}

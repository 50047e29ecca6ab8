/*
 * Lays out one print panel on the shared Page: a two-column WPF table whose left column holds
 * localized labels and whose right column holds values computed for the date of birth of
 * DallaRa.GlobalFunction.ActiveSet. BuildPanchangPanel first sets the page scale and derives four
 * font sizes. It then asks DallaRa.Panchang for an array of doubles and turns chosen entries into
 * text, either as plain numbers, as hour-minute-second strings through CalculationHelpers, or as
 * names looked up in NakshatraNames3, YogaNames and KaranNames. Labels come from segments of
 * expanded language resources, mostly the HeaderTexts field filled at the start. The table sits in
 * a Viewbox inside a one-cell container grid, optionally framed by a rounded Border, and the
 * container is appended to Page.Children.
 */
namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// x and y go through ScaleHorizontal and ScaleVertical before they become the container's
        /// left and top margin. right and bottom are used unscaled as its right and bottom margin.
        /// width and height are passed to InitializePageScale and, multiplied by WidthScale and
        /// HeightScale, also give the size of both the outer container and the inner table.
        /// </summary>
        private void BuildPanchangPanel(System.Double x, System.Double right, System.Double y, System.Double bottom, System.Double width, System.Double height)
        {
            System.Double startX = x;
            System.Double rightMargin = right;
            System.Double bottomMargin = bottom;
            // Each call resets the shared BaseOffset field to zero. Nothing else in this method
            // reads it, so any effect is on other code that uses the field after this panel is
            // built.
            BaseOffset = 0;
            // Runs before ScaleX, ScaleY and every read of ScaleX below. The later steps all
            // come after this call, and their order should stay that way.
            InitializePageScale(width, height);
            // pageX and pageY are read only when the container margin is set further down. Both
            // depend on the scale that the InitializePageScale call has just set up.
            System.Double pageX = ScaleHorizontal(startX);
            System.Double pageY = ScaleVertical(y);
            // The font scale starts as the uncapped ScaleX. For example, with ScaleX 1.25 and
            // ScaleY 1.0 the check below lowers it to 1.0, while the columns and rules still use
            // 1.25.
            System.Double scale = ScaleX;
            // Fonts use ScaleX capped at ScaleY. Column widths and rule widths still use
            // the uncapped ScaleX, so above the cap the columns keep growing while the text
            // stops growing.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each size is (base + Padding) times the capped scale, and the Int32 cast truncates.
            // For example, a sum of 12 at scale 0.95 gives 11.4, which becomes 11. SmallFontSize2
            // is used for names and unit suffixes, HeaderFontSize for the title, LabelFontSize for
            // the left column, and CellFontSize for colons and numbers.
            SmallFontSize2 = (System.Int32)((BaseSize + Padding) * scale);
            HeaderFontSize = (System.Int32)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (System.Int32)((LabelFontBase + Padding) * scale);
            CellFontSize = (System.Int32)((ValueBaseSize + Padding) * scale);
            // The helper is used only to turn the time values (values[5], [10], [13], [16] and the
            // two period results) into text through its out parameter.
            CalculationHelpers helper = new CalculationHelpers();
            // Rows below index these segments at 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 and 14. The
            // expanded resource must yield at least 15 segments, or the first short index throws.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchang1Str"), ref LanguageResources);
            _ = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[(System.Int32)DallaRa.GlobalFunction.OptCalanderMode];
            _ = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[2];
            _ = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0];
            _ = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Saka"), ref LanguageResources)[0];
            if (DallaRa.GlobalFunction.OptCalanderMode == 2)
            {
                _ = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("San"), ref LanguageResources)[0];
            }
            else if (DallaRa.GlobalFunction.OptCalanderMode == 4)
            {
                _ = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Kollam"), ref LanguageResources)[0];
            }
            // The table gets the same size as the container, width*WidthScale by
            // height*HeightScale. It ends up with two columns and sixteen rows: the title row and
            // fifteen label/value rows.
            System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            System.String text;
            // With ScaleX 1.2, each column is 162 wide, so 324 in all. This width comes from
            // ScaleX alone and not from the table.Width set above.
            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
            // Both columns get the same width, 135 units of ScaleX. They scale together with
            // the page rather than with the capped font scale.
            column.Width = new System.Windows.GridLength(135.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(135.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            System.Windows.Controls.TextBlock cell;
            // Starting at -1 keeps row equal to the index of the most recent RowDefinition. Every
            // entry adds a definition and then increments row, so the title lands at 0 and the
            // first data entry at 1. Adding a definition without the increment, or the other way
            // round, would shift every later cell.
            System.Int32 row = -1;
            // The container is a one-row, one-column grid whose only child is the Viewbox. It
            // carries the page position through its margin and the panel size through Width and
            // Height.
            System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
            container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Only the left and top values went through the scaling helpers. rightMargin and
            // bottomMargin are the raw right and bottom arguments.
            container.Margin = new System.Windows.Thickness(pageX, pageY, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            // Stretch.Fill scales the Viewbox content to the container's width and height
            // independently, so the table's aspect ratio follows the container rather than its own
            // measured size.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // CallPanchangCalc fills values through its out parameter. The rows below read indexes
            // 4, 5, 6 and 9 through 17, so the array must have at least 18 entries or the first
            // missing index throws.
            System.Double[] values = null;
            DallaRa.Panchang panchang = new DallaRa.Panchang();
            // The same DOB is later passed to GetBhayat and GetBhabhog, so all values in the table
            // describe one moment.
            panchang.CallPanchangCalc(DallaRa.GlobalFunction.ActiveSet.DOB, out values);
            // A RowDefinition with no Height set defaults to one star, so all sixteen rows share
            // the table height equally. For example, a table height of 480 gives each row 30.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            // The title cell sits in row 0 and spans both columns. It uses the header font and the
            // scheme's primary color, unlike the label color used by the other left-hand cells.
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.HeaderFamily;
            cell.FontWeight = ToFontWeight(Fonts.HeaderStyle);
            cell.FontStyle = ToFontStyle(Fonts.HeaderStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            System.Windows.Controls.Grid.SetColumnSpan(cell, 2);
            // The title is segment 0 of the expanded PrnPanchangStr resource. The resource is
            // expanded again here rather than reusing HeaderTexts.
            cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchangStr"), ref LanguageResources)[0];
            // Every cell in this table gets the same TextIndent left margin, so labels and values
            // start at the same offset inside their columns.
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            table.Children.Add(cell);
            // Row 1 begins the pattern that each later entry repeats: a label TextBlock in column
            // 0, then a value TextBlock in column 1 on the same row, each added to table.Children
            // right after it is filled.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            // The label text goes into a Run rather than TextBlock.Text so that the optional rule
            // can follow it in the same inline flow. Size, weight, style and color come from the
            // cell and reach the Run through inheritance.
            System.Windows.Documents.Run run = new System.Windows.Documents.Run();
            run.Text = HeaderTexts[3];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            // The declared Border is reused for the unboxed rules. Inlines.Add with a UIElement
            // wraps it in an InlineUIContainer, so the rule is drawn right after the label text on
            // the same line.
            System.Windows.Controls.Border line = new System.Windows.Controls.Border();
            if (!BoxedLayout)
            {
                // The rule width uses the same ScaleX as the columns, so it stays in
                // proportion when the page scale changes.
                line.Width = 145.0 * ScaleX;
                // A one-unit-high box with only a 0.25 top edge draws a thin horizontal line.
                // Centering it vertically keeps the line near the middle of the label's text line.
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // Double.ToString uses the current culture and its default format. For example, 3.5
            // shows as "3.5" or "3,5" depending on the culture, and a whole number such as 12.0
            // shows as "12".
            text = values[4].ToString();
            // The value cell itself has no FontSize or FontFamily. Each Run sets its own, so the
            // colon and the value can differ from the cell defaults.
            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            // Every value cell starts with this colon run in the label color, followed by the
            // value in the value color. The colon therefore lines up at the start of column 1 on
            // every row.
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = text;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 2 shows values[5] as a formatted time under label segment 4.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = HeaderTexts[4];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // text is reassigned before each value cell, either from ToString, from a name table
            // or through this out parameter, so no row shows a previous row's text.
            helper.FormatHourMinuteSecondRound(values[5], out text);
            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = text;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 3 shows values[6] as a plain number under label segment 5, formatted the same
            // way as row 1.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = HeaderTexts[5];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            text = values[6].ToString();
            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = text;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 4 pairs label segment 6 with a name chosen by values[9].
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = HeaderTexts[6];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // The cast truncates toward zero. For example, 4.7 selects index 4, and any value from
            // -0.99 to 0.99 selects index 0. The result must lie inside NakshatraNames3 or the
            // lookup throws.
            text = NakshatraNames3[(System.Int32)values[9]];
            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            // Name rows use TextFamily at SmallFontSize2, while numeric rows use NumberFamily at
            // CellFontSize. The colon run keeps the number font in both cases.
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;
            run.Text = text;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 5 shows values[10] as a time followed by a unit suffix, under label segment 7.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = HeaderTexts[7];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            helper.FormatHourMinuteSecondRound(values[10], out text);
            cell = new System.Windows.Controls.TextBlock();
            // This cell sets no weight or style of its own. Instead the value and suffix runs
            // below each set Fonts.ValueStyle, which gives the same look for those runs while the
            // colon inherits the cell default.
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = ToFontWeight(Fonts.ValueStyle);
            run.FontStyle = ToFontStyle(Fonts.ValueStyle);
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            // The suffix is a leading space plus TimeUnitLabels[0], set in the smaller text font.
            // It is appended after the formatted time. TimeUnitLabels needs at least one entry.
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily;
            run.Text = " " + TimeUnitLabels[0];
            run.FontSize = SmallFontSize2;
            run.FontWeight = ToFontWeight(Fonts.ValueStyle);
            run.FontStyle = ToFontStyle(Fonts.ValueStyle);
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 6 uses label segment 8 and a name from values[11].
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            // This label is HeaderTexts[8], the segment for the row that shows the next mansion
            // name from values[11].
            run.Text = HeaderTexts[8];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // values[11] indexes the same NakshatraNames3 table as values[9] in row 4, with the
            // same truncating cast and the same bounds.
            text = NakshatraNames3[(System.Int32)values[11]];
            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;
            run.Text = text;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 7 uses label segment 9 and a name from values[12].
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = HeaderTexts[9];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // values[12] is truncated to an index into YogaNames. A value outside that array's
            // bounds throws here.
            text = YogaNames[(System.Int32)values[12]];
            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;
            run.Text = text;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 8 uses label segment 10 and shows values[13] as a time with the unit suffix,
            // built the same way as row 5.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = HeaderTexts[10];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // The formatting helper writes the rounded hour-minute-second text for values[13] into
            // text.
            helper.FormatHourMinuteSecondRound(values[13], out text);
            cell = new System.Windows.Controls.TextBlock();
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = ToFontWeight(Fonts.ValueStyle);
            run.FontStyle = ToFontStyle(Fonts.ValueStyle);
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            // This is the same TimeUnitLabels[0] suffix as in row 5, so both time rows read with
            // one unit.
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily;
            run.Text = " " + TimeUnitLabels[0];
            run.FontSize = SmallFontSize2;
            run.FontWeight = ToFontWeight(Fonts.ValueStyle);
            run.FontStyle = ToFontStyle(Fonts.ValueStyle);
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 9 uses label segment 11 and a name from values[14].
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = HeaderTexts[11];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // values[14] indexes the same YogaNames table as values[12] in row 7.
            text = YogaNames[(System.Int32)values[14]];
            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;
            run.Text = text;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 10 uses label segment 12 and a name from values[15].
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = HeaderTexts[12];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // values[15] is truncated to an index into KaranNames. It must lie inside that array.
            text = KaranNames[(System.Int32)values[15]];
            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;
            run.Text = text;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 11 uses label segment 13 and shows values[16] as a time with the unit suffix.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = HeaderTexts[13];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // values[16] is the last time value taken from the array. It is formatted and suffixed
            // the same way as values[10] and values[13].
            helper.FormatHourMinuteSecondRound(values[16], out text);
            cell = new System.Windows.Controls.TextBlock();
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = ToFontWeight(Fonts.ValueStyle);
            run.FontStyle = ToFontStyle(Fonts.ValueStyle);
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily;
            run.Text = " " + TimeUnitLabels[0];
            run.FontSize = SmallFontSize2;
            run.FontWeight = ToFontWeight(Fonts.ValueStyle);
            run.FontStyle = ToFontStyle(Fonts.ValueStyle);
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 12 uses segment 14, the highest HeaderTexts index read, which is why the
            // expansion needs at least 15 segments.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = HeaderTexts[14];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // values[17] is the highest index read from the array. It uses the same KaranNames
            // table as values[15].
            text = KaranNames[(System.Int32)values[17]];
            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;
            run.Text = text;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 13 takes its label from segment 8 of PrnBirthDetailStr rather than HeaderTexts.
            // That resource is expanded anew for this row and again for the next one.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources)[8];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // This value comes from a separate Panchang call rather than the values array. The
            // same DOB is passed in, so it refers to the same moment.
            System.Double period = panchang.GetBhayat(DallaRa.GlobalFunction.ActiveSet.DOB);
            // This time is shown without the TimeUnitLabels suffix, unlike rows 5, 8 and 11, and
            // the whole cell uses the number font and CellFontSize.
            helper.FormatHourMinuteSecondRound(period, out text);
            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = text;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 14 takes its label from segment 9 of PrnBirthDetailStr.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources)[9];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // period is overwritten with the GetBhabhog result for the same DOB and then formatted
            // like row 13.
            period = panchang.GetBhabhog(DallaRa.GlobalFunction.ActiveSet.DOB);
            helper.FormatHourMinuteSecondRound(period, out text);
            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = text;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 15 is the last row, so row equals 15 when the layout branch below runs.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = ToFontWeight(Fonts.LabelStyle);
            cell.FontStyle = ToFontStyle(Fonts.LabelStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            run = new System.Windows.Documents.Run();
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBalanceDashaStr"), ref LanguageResources)[0];
            run.FontFamily = Fonts.LabelFamily;
            cell.Inlines.Add(run);
            if (!BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                line.Width = 145.0 * ScaleX;
                line.Height = 1;
                line.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                line.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                cell.Inlines.Add(line);
            }
            table.Children.Add(cell);
            // The colon run is added before AppendDashaRunsFromResources so it stays the first
            // inline. The runs from resources then follow it in order.
            cell = new System.Windows.Controls.TextBlock();
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
            cell.Inlines.Add(run);
            // Because cell is passed by ref, the style and placement lines after this call apply
            // to whatever TextBlock the variable holds when the call returns. SmallFontSize2 and
            // CellFontSize are passed in so the appended runs can use the same sizes as the rest
            // of the table.
            AppendDashaRunsFromResources(1, 0, ref cell, SmallFontSize2, CellFontSize);
            // Setting weight and style on the cell after the runs exist still works, because these
            // properties inherit to any run that does not set its own value.
            cell.FontWeight = ToFontWeight(Fonts.ValueStyle);
            cell.FontStyle = ToFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.Margin = new System.Windows.Thickness(TextIndent, 0, 0, 0);
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 1);
            table.Children.Add(cell);
            // In the boxed layout, the inline rules were never added, and lines drawn around the
            // grid replace them. Otherwise the table goes into the Viewbox bare.
            if (BoxedLayout)
            {
                line = new System.Windows.Controls.Border();
                // The frame is a uniform 1-unit border in BorderBrushColor with BoxCornerRadius
                // corners. Because it sits inside the Viewbox, its thickness is scaled along with
                // the table.
                line.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
                line.CornerRadius = new System.Windows.CornerRadius(BoxCornerRadius);
                // With row at 15, AddVerticalRules gets 0, 16 and 1, and AddRangeRowRules gets 0,
                // 2 and 15. Both receive the table by ref, and both run before the table is placed
                // into the Border.
                System.Int32 lastColumn = 1;
                AddVerticalRules(ref table, 0, row + 1, lastColumn);
                AddRangeRowRules(ref table, 0, lastColumn + 1, row);
                // The table becomes the frame's child and the frame becomes the Viewbox content,
                // so Stretch.Fill sizes the frame and table together.
                line.Child = table;
                viewbox.Child = line;
            }
            else
            {
                // Without the frame, the Viewbox holds the table directly, and the only separators
                // are the inline rules added after each label.
                viewbox.Child = table;
            }
            // Each call appends a new container to Page.Children and removes nothing, so calling
            // this twice places two panels on the page.
            container.Children.Add(viewbox);
            Page.Children.Add(container);
        }
    }
}

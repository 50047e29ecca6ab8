/*
 * Rebuilds the shared ChartGrid as a two-column text table for one of four yoga panels. Each
 * method clears the grid's children, rows and columns, then adds rows one at a time with a counter
 * that always equals the index of the newest row. TextBlocks are placed into cells through the
 * Grid attached properties. Cell text comes from resource strings split by
 * GlobalState.ExpandTemplateSegments and from the name arrays SignNames2, NakshatraNames3, ajat
 * and AyanamsaSuffixes. HeaderLabels is reassigned by every method and TextFontSize by two of
 * them, and the final row counter decides the row numbers handed to the separator helpers.
 */
using System;
using System.Resources;
namespace Horoscope
{
    public sealed partial class LeoPlanetDegree
    {
        /// <summary>
        /// Builds four kinds of row. Row 0 is a centred title spanning both columns, row 1 holds
        /// the column headers, rows 2 to 8 pair SignNames2[0..6] with nakshatra names, and row 9 is
        /// a nature row spanning both columns. b picks a seven-entry table of zero-based
        /// NakshatraNames3 indexes. Only 9 and 6 fill that table, and the row loop reads it on
        /// every pass, so callers pass one of those two values.
        /// </summary>
        private void RenderNumberedYogaPanel(int b)
        {
            int row;

            // The grid is rebuilt from nothing on every render. Clearing the row and column
            // definitions as well as the children matters: without it, a second render would
            // append to the previous panel's definitions and every cell would land in the wrong
            // place.
            ChartGrid.Children.Clear();

            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            // Two default ColumnDefinitions give two equal star-sized columns. Column 0 holds the
            // labels and column 1 holds the values, and full-width rows set ColumnSpan 2 to cross
            // both.
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.TextBlock textBlock;

            // Starting at -1 lets each "add RowDefinition, then row += 1" pair leave row equal to
            // the index of the row just added, so the first row is 0.
            row = -1;

            // HeaderLabels is a shared field reassigned from the same resource on every render.
            // This panel reads entries 0 and 1, so the resource must split into at least two
            // segments.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchSarvarsidhiYoga"), ref resources);

            //Header Row
            //************************************
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            byte i = 0;
            // Both tables hold seven entries, one per data row, and the entries are used directly
            // as zero-based NakshatraNames3 indexes. This differs from RenderPlanetYogaPanel,
            // whose table is one-based.
            ushort[] nakshatraIndexes = default;
            if (b == 9)
            {
                nakshatraIndexes = new ushort[] { 18, 21, 25, 2, 6, 10, 14 };
            }
            else if (b == 6)
            {
                nakshatraIndexes = new ushort[] { 26, 12, 7, 3, 14, 11, 18 };
            }

            // Only the first segment of the detail resource is used, and it becomes the centred
            // title. natureNames feeds the closing row, where entries 0 and 1 are read, so it
            // needs at least two segments.
            string text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaDtlNm"), ref resources)[0];
            string[] natureNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaNatureNm"), ref resources);

            // The title uses the 22 font settings and ThemeColor03, the same as the column
            // headers. Its Center alignment together with ColumnSpan 2 centres it across the whole
            // table.
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            // Each cell gets its own SolidColorBrush built from the theme colour as it is at build
            // time. A later theme change shows only after the panel is rendered again.
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = text;
            ChartGrid.Children.Add(textBlock);

            //Header Row
            //************************************
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            // The column headers in row 1 share the title's font and colour but align left, so
            // they line up with the data cells beneath them.
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);

            // The byte counter runs from 0 to 6 inclusive, which gives seven data rows at rows 2
            // through 8. SignNames2 and the selected index table must each have at least seven
            // entries.
            for (i = 0; i <= 6; i++)
            {
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row += 1;

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                // Data cells in the left column use the 21 font settings and ThemeColor05. The
                // values in the right column use the 23 settings and ThemeColor10, so the two
                // columns are styled differently.
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                System.Windows.Controls.Grid.SetRow(textBlock, row);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = SignNames2[i];
                ChartGrid.Children.Add(textBlock);

                // Traced for b == 9: row 2 shows NakshatraNames3[18] and row 8 shows
                // NakshatraNames3[14]. For b == 6, row 2 shows NakshatraNames3[26], so
                // NakshatraNames3 needs at least 27 entries.
                text = NakshatraNames3[nakshatraIndexes[i]];

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, row);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = text;
                ChartGrid.Children.Add(textBlock);
            }

            //Nature Row
            //************************************
            text = natureNames[0] + " " + natureNames[1];

            // The nature row is added after the loop, so the counter ends at 9: title 0, header 1,
            // data 2 to 8, nature 9. Its text joins natureNames[0] and natureNames[1] with a
            // single space.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = text;
            ChartGrid.Children.Add(textBlock);

            // The separator helpers get row numbers derived from the final counter. Here
            // AddVerticalSeparators receives 1, 9 and 1, and firstRow 1 is the header row, which
            // leaves the title row out of that call.
            int firstRow = 1;
            AddVerticalSeparators(ref ChartGrid, 1, row, firstRow);

            // The default first element is 0, so with row at 9 the array becomes {0, 1, 8}: the
            // title row, the header row and the last data row. The call also gets 2 (firstRow + 1)
            // and 3.
            int[] separatorRows = { default, 1, row - 1 };
            AddHorizontalSeparators(ref ChartGrid, separatorRows, firstRow + 1, 3);

            // This call receives 2, 2 and 8, the first and last data rows, so it follows the
            // seven-row loop. If the row count changes, these arguments shift with it.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, firstRow + 1, row - 1);
        }

        /// <summary>
        /// Builds a shorter table with no title row. Row 0 is a header, rows 1 to 3 each pair a
        /// yogaNames label with a value, and row 4 spans both columns with natureNames[3] and
        /// natureNames[4]. The first two values are plain strings and the third is assembled from
        /// inline runs. The separator calls follow the same pattern as the other panels, fed with
        /// the smaller final row.
        /// </summary>
        private void RenderOthersYogaPanel()
        {
            ChartGrid.Children.Clear();

            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.TextBlock textBlock;

            // Same counter scheme as the other panels: -1 before the first add, so the first row
            // added is 0.
            int row = -1;

            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchSarvarsidhiYoga"), ref resources);

            //Header Row
            //************************************
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            // yogaNames must split into at least four segments, since entries 0 to 2 label the
            // data rows and entry 3 heads the left column. natureNames is read at 3 and 4 here, so
            // it needs at least five segments.
            string[] yogaNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchOthersYogaNm"), ref resources);
            string text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaDtlNm"), ref resources)[0];
            string[] natureNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaNatureNm"), ref resources);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // The left header here comes from yogaNames[3] rather than HeaderLabels[0]. The right
            // header still comes from HeaderLabels[1].
            textBlock.Text = yogaNames[3];
            ChartGrid.Children.Add(textBlock);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // The three data rows are written out one by one instead of in a loop, because each
            // value in the right column is built differently.
            textBlock.Text = yogaNames[0];
            ChartGrid.Children.Add(textBlock);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // The value joins ajat[0], degreeSymbol and NakshatraNames3[7] with single spaces. The
            // next row repeats this pattern with ajat[4] in place of ajat[0].
            textBlock.Text = ajat[0] + " " + degreeSymbol + " " + NakshatraNames3[7];
            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Text = yogaNames[1];
            ChartGrid.Children.Add(textBlock);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // It differs from the row above only in the ajat entry, ajat[4] instead of ajat[0].
            // NakshatraNames3[7] and degreeSymbol are shared by both rows.
            textBlock.Text = ajat[4] + " " + degreeSymbol + " " + NakshatraNames3[7];
            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Text = yogaNames[2];
            ChartGrid.Children.Add(textBlock);

            // This is the same sizing rule as in RenderTithiYogaPanel, and TextFontSize is a shared field,
            // so both panels must keep the rule in step. The separator and digit runs below use
            // TextFontSize, while the word runs keep the full TextSize23.
            if (SignIndex == 0 || SignIndex == 11)
            {
                // The cast truncates. If TextSize23 were 18.5, this branch gives 18, while the
                // else branch gives (int)15.5, which is 15.
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            // This cell is built from inline runs instead of a single Text value, so the connector
            // " / " and the number list can use TextFamily25 at the TextFontSize size while the names keep
            // TextFamily23.
            textBlock = new System.Windows.Controls.TextBlock();
            // Row and column are set on the TextBlock, not on the runs. The runs live in its
            // Inlines collection and are placed with it.
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            System.Windows.Documents.Run run;
            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily23;
            // The runs are appended in display order: ajat[6], the " / " connector, ajat[2], the
            // literal " + (4,9,14)", and then the first Tithi segment. All five use ThemeColor10.
            run.Text = ajat[6];
            run.FontSize = fontSettings.TextSize23;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " / ";
            // Only the two literal runs take TextFontSize, so they follow the SignIndex rule set
            // just above. The word runs keep TextSize23 whatever SignIndex is.
            run.FontSize = TextFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily23;
            run.Text = ajat[2];
            run.FontSize = fontSettings.TextSize23;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily25;
            // The literal has no trailing space. The Tithi word that follows is therefore placed
            // directly after the closing parenthesis, unless that resource segment begins with
            // whitespace.
            run.Text = " + (4,9,14)";
            run.FontSize = TextFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily23;
            // The Tithi resource is looked up and split on every render, and only its first
            // segment is shown.
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Tithi"), ref resources)[0];
            run.FontSize = fontSettings.TextSize23;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            // The TextBlock is added to the grid only after all five runs are in its Inlines.
            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            // This panel's nature text uses natureNames[3] and [4], while the other three panels
            // use entry 0 with entry 1 or 2.
            text = natureNames[3] + " " + natureNames[4];

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Text = text;
            ChartGrid.Children.Add(textBlock);

            // Here row ends at 4 (header 0, data rows 1 to 3, nature 4), so AddVerticalSeparators
            // gets 1, 4 and 1. firstRow 1 is the first data row here, because this panel has no
            // title row.
            int firstRow = 1;
            AddVerticalSeparators(ref ChartGrid, 1, row, firstRow);

            // With row at 4 the array is {0, 1, 3}: the header row, the first data row and the
            // last data row. The call also gets 2 and 3.
            int[] separatorRows = { default, 1, row - 1 };
            AddHorizontalSeparators(ref ChartGrid, separatorRows, firstRow + 1, 3);

            // This call receives 2, 2 and 3, which is narrower than the 2-to-8 span in the
            // seven-row panels.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, firstRow + 1, row - 1);
        }

        /// <summary>
        /// This renders one of four lunar-day tables, picked by b, in the same title, header, seven
        /// rows and result layout as RenderNumberedYogaPanel. The right column uses the smaller
        /// TextFontSize size and TextFamily25.
        /// </summary>
        private void RenderTithiYogaPanel(int b)
        {
            ChartGrid.Children.Clear();

            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.TextBlock textBlock;

            // Same counter scheme: -1 before the first add.
            int row = -1;

            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchSarvarsidhiYoga"), ref resources);

            //Header Row
            //************************************
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            byte i = 0;
            string[] tithiNames = null;
            // b must be one of these four values. The row loop calls Trim on tithiNames[i] for i
            // from 0 to 6, so the chosen resource must split into at least seven segments.
            if (b == 0)
            {
                tithiNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchMrityuTithi"), ref resources);
            }
            else if (b == 2)
            {
                tithiNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchDagadTithi"), ref resources);
            }
            else if (b == 3)
            {
                tithiNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchVishTithi"), ref resources);
            }
            else if (b == 4)
            {
                tithiNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchHutashanTithi"), ref resources);
            }

            // As in the other panels, only the first detail segment is used, as the title.
            string text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaDtlNm"), ref resources)[0];
            string[] natureNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaNatureNm"), ref resources);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = text;
            ChartGrid.Children.Add(textBlock);

            //Header Row
            //************************************
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // The right column header here is HeaderLabels[2], whereas RenderNumberedYogaPanel and
            // RenderPlanetYogaPanel use HeaderLabels[1].
            textBlock.Text = HeaderLabels[2];
            ChartGrid.Children.Add(textBlock);

            // TextFontSize is set once before the loop, so all seven value rows share one size.
            // The cast truncates the same way as in RenderOthersYogaPanel.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            // The loop gives seven data rows at rows 2 to 8, matching RenderNumberedYogaPanel.
            // Because of this the separator arguments at the end come out the same.
            for (i = 0; i <= 6; i++)
            {
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row += 1;

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                System.Windows.Controls.Grid.SetRow(textBlock, row);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // SignNames2 supplies the left labels in the same order as the other looped
                // panels, entries 0 to 6.
                textBlock.Text = SignNames2[i];
                ChartGrid.Children.Add(textBlock);

                // Trim strips surrounding whitespace from each segment before it is shown. The
                // other panels display their names without trimming.
                text = tithiNames[i].Trim();

                textBlock = new System.Windows.Controls.TextBlock();
                // The size comes from TextFontSize, not TextSize23, so it follows the SignIndex rule set
                // above.
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, row);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = text;
                ChartGrid.Children.Add(textBlock);
            }

            //Nature Row
            //************************************
            text = natureNames[0] + " " + natureNames[2];

            // The nature row ends at row 9 and joins natureNames[0] and natureNames[2], the same
            // pair as RenderPlanetYogaPanel.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = text;
            ChartGrid.Children.Add(textBlock);

            // With row at 9 the separator arguments are identical to RenderNumberedYogaPanel's: 1,
            // 9, 1 here, then {0, 1, 8} with 2 and 3, and finally 2, 2 and 8.
            int firstRow = 1;
            AddVerticalSeparators(ref ChartGrid, 1, row, firstRow);

            int[] separatorRows = { default, 1, row - 1 };
            AddHorizontalSeparators(ref ChartGrid, separatorRows, firstRow + 1, 3);

            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, firstRow + 1, row - 1);
        }

        /// <summary>
        /// Builds a table with the same title, header, seven data rows and nature row as
        /// RenderNumberedYogaPanel, but the values come from one fixed table that needs no
        /// parameter. The table is one-based, and one entry is a marker that swaps in an
        /// AyanamsaSuffixes label for that row.
        /// </summary>
        private void RenderPlanetYogaPanel()
        {
            ChartGrid.Children.Clear();

            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.TextBlock textBlock;

            int row = -1;

            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchSarvarsidhiYoga"), ref resources);

            //Header Row
            //************************************
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            byte index = 0;
            // Entries are one-based positions in NakshatraNames3, with 0 as a marker. Non-zero
            // entries are reduced by 1 before indexing, and 0 shows AyanamsaSuffixes[2] instead.
            // Traced: row 2 shows NakshatraNames3[1], and the sixth entry (index 5) is 0, so row 7
            // shows AyanamsaSuffixes[2].
            ushort[] nakshatraNumbers = new ushort[] { 2, 6, 10, 14, 18, 0, 25 };
            string text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaDtlNm"), ref resources)[0];
            string[] natureNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaNatureNm"), ref resources);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = text;
            ChartGrid.Children.Add(textBlock);

            //Header Row
            //************************************
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // The headers are HeaderLabels[0] and [1], so the resource needs at least two segments
            // for this panel.
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);

            // The byte index runs from 0 to 6, which covers all seven table entries and places
            // them at rows 2 to 8.
            for (index = 0; index <= 6; index++)
            {
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row += 1;

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                System.Windows.Controls.Grid.SetRow(textBlock, row);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = SignNames2[index];
                ChartGrid.Children.Add(textBlock);

                // text is reset on each pass, so the concatenation below yields only the chosen
                // name.
                text = "";
                if (nakshatraNumbers[index] == 0)
                {
                    text = text + AyanamsaSuffixes[2];
                }
                else
                {
                    // The ushort entry is promoted to int before the subtraction. The 0 branch
                    // keeps the index from ever reaching -1, and 25 maps to NakshatraNames3[24].
                    text = text + NakshatraNames3[nakshatraNumbers[index] - 1];
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, row);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = text;
                ChartGrid.Children.Add(textBlock);
            }

            //Nature Row
            //************************************
            text = natureNames[0] + " " + natureNames[2];

            // The nature row joins natureNames[0] and natureNames[2] and becomes row 9.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row += 1;

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            System.Windows.Controls.Grid.SetRow(textBlock, row);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = text;
            ChartGrid.Children.Add(textBlock);

            // With row at 9 the three separator calls get the same arguments as the other
            // seven-row panels: 1, 9, 1, then {0, 1, 8} with 2 and 3, and finally 2, 2 and 8.
            int firstRow = 1;
            AddVerticalSeparators(ref ChartGrid, 1, row, firstRow);

            int[] separatorRows = { default, 1, row - 1 };
            AddHorizontalSeparators(ref ChartGrid, separatorRows, firstRow + 1, 3);

            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, firstRow + 1, row - 1);
        }
    }
}

/*
 * Rebuilds the shared ChartGrid as one of three reference tables filled from resource strings:
 * tithi types paired with tithi numbers, six chosen karan names, or 27 nakshatra rows with eight
 * shifted names each. Every build method first clears the grid's children, rows and columns, so
 * whichever runs last replaces the previous table entirely. Rows are added one at a time with a
 * counter starting at -1. Cells are TextBlocks styled from fontSettings and
 * GlobalState.FontScheme, and separator helpers run last with the final row and column numbers.
 */
namespace Horoscope {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Effects;

    public sealed partial class LeoPlanetDegree : UserControl, IComponentConnector {

        /// <summary>
        /// Fills ChartGrid with a two-column tithi table: a header row, then one row per entry of
        /// the PanchTithiTypes expansion. Row i reads positions i, i+5 and i+10 of
        /// PanchKaranTithiNm3, so that expansion needs at least ten more entries than there are
        /// type names.
        /// </summary>
        void BuildTithiTable(){
            // Children, rows and columns are all cleared so that cells and definitions left by
            // another table cannot mix with or pad this layout, which lets all three build methods
            // reuse the same grid.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            // Two columns: the type name in column 0 and the joined tithi numbers in column 1.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            
            TextBlock textBlock;
            // The counter is incremented right after each RowDefinition is added, so it always
            // holds the zero-based index of the newest row. After the loop it is the last row's
            // index, and row + 1 is the row count.
            int row = -1;
            // HeaderLabels is a class field, so this reassignment is visible to other members.
            // Because resources is passed by ref, ExpandTemplateSegments may replace the reference
            // the class holds.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchMuhutatTableHead"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            // Header cells use the size-22 font with ThemeColor03. Name cells below use size 21
            // with ThemeColor05, and value cells use size 23 with ThemeColor10, which keeps the
            // three roles visually distinct.
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            // A new SolidColorBrush is made for every cell from the current FontScheme colour, so
            // a table rebuilt after the scheme changes picks up the new colour.
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Only segment 20 of the header expansion is used here; if the expansion yields fewer
            // than 21 segments, this indexer throws IndexOutOfRangeException.
            textBlock.Text = HeaderLabels[20];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Only the first segment of the expanded Tithi resource is used, as the second
            // column's header.
            textBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Tithi"), ref resources)[0];
            ChartGrid.Children.Add(textBlock);

            string[] typeNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchTithiTypes"), ref resources);
            // tithiNumbers is read in three blocks of five, starting at 0, 5 and 10, so its length
            // limits how many type rows can be shown.
            string[] tithiNumbers = GlobalState.ExpandTemplateSegments(resources.GetString("PanchKaranTithiNm3"), ref resources);
            int index, lastColumn;
            // There is one row per type name. An empty PanchTithiTypes expansion leaves only the
            // header row, and row stays 0 for the separator calls.
            for (index = 0; index < typeNames.Length; index++){
                // The row definition is added before its cells are created, so Grid.SetRow below
                // refers to the row just added.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                // Column 0 cells use the size-21 label style, unlike the size-22 header above
                // them.
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = typeNames[index];
                ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Joins three entries spaced five apart with DateSeparator. For index 2 the cell
                // shows entries 2, 7 and 12; for a list of five types, the last row shows entries
                // 4, 9 and 14.
                textBlock.Text = tithiNumbers[index] + DateSeparator + tithiNumbers[index + 5] + DateSeparator + tithiNumbers[index + 10];
                ChartGrid.Children.Add(textBlock);
            }
            // lastColumn is the zero-based index of the rightmost column, so the lastColumn + 1
            // passed below is the column count, 2.
            lastColumn = 1;
            // Passes 0, the row count row + 1 and the last column index. With three types this is
            // 0, 4 and 1.
            AddVerticalSeparators(ref ChartGrid, 0, row + 1, lastColumn);
            // new int[1] is a one-element array holding 0, the header row's index. It is passed
            // with the column count 2 and a final 1.
            AddHorizontalSeparators(ref ChartGrid, new int[1], lastColumn + 1, 1);
            // Starts at 1, just below the header row, and passes the column count and the final
            // row index.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, row);
        }

        /// <summary>
        /// Fills a single-column ChartGrid with six karan names from the PanchKaranTithiNm
        /// expansion, at positions 3, 5, 7, 8, 11 and 13, one per row and with no header row. The
        /// expansion must have at least 14 segments.
        /// </summary>
        void BuildKaranTable(){
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            // Only one column is defined, so every cell below is placed in column 0.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
           
            TextBlock textBlock;
            int row = -1;
            // The first row is added before the names are expanded; row becomes 0 here and then
            // rises by one per block, to 5.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // The expansion is read once and reused for every row. The indices below are fixed, so
            // reordering the resource changes which names appear.
            string[] karanNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchKaranTithiNm"), ref resources);
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // This is the first of six rows. Each following block repeats this styling and takes
            // the next fixed index, all in the size-23 value style rather than the header style.
            textBlock.Text = karanNames[3];
            ChartGrid.Children.Add(textBlock);

            // Each block adds its own RowDefinition before its cell, keeping row equal to the new
            // row's index.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = karanNames[5];
            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = karanNames[7];
            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = karanNames[8];
            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = karanNames[11];
            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = karanNames[13];
            ChartGrid.Children.Add(textBlock);
            // With no header row the grid has six rows and row ends at 5. No vertical separator
            // call is made for the single column.
            int lastColumn = 0;
            // Starts at row 0 rather than 1 because this table has no header row. The column count
            // passed is 1 and the final row index is 5.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, lastColumn + 1, row);
        }

        /// <summary>
        /// Builds a nine-column table: a header row, then 27 rows. Each row starts with a name from
        /// NakshatraNames3, followed by eight names found by stepping a fixed offset forward from
        /// that name's position. NakshatraNames3 needs at least 27 entries.
        /// </summary>
        void BuildNakshatraTable3(){
            ChartGrid.Children.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.RowDefinitions.Clear();
            // Column 0 holds the row's own name. Columns 1 to 8 hold the shifted names and line up
            // with planetNames[1] to planetNames[8] in the header.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
           
            TextBlock textBlock;
            int row = -1;
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchMuhutatTableHead"), ref resources);
            // The header row is row 0; the 27 data rows follow as rows 1 to 27.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Column 0's header is HeaderLabels[22]. The other eight headers combine a planet name
            // with the shared label HeaderLabels[12].
            textBlock.Text = HeaderLabels[22];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Indices 1 to 8 are used and index 0 is skipped, so planetNames needs at least nine
            // entries.
            textBlock.Text = planetNames[1] + " " + HeaderLabels[12];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Only column 2's header appends LabelSeparator and segment 14 of the
            // PanchKaranTithiNm3 expansion, so that expansion needs at least 15 segments.
            textBlock.Text = planetNames[2] + " " + HeaderLabels[12] + LabelSeparator + GlobalState.ExpandTemplateSegments(resources.GetString("PanchKaranTithiNm3"), ref resources)[14];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 3);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = planetNames[3] + " " + HeaderLabels[12];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 4);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = planetNames[4] + " " + HeaderLabels[12];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 5);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = planetNames[5] + " " + HeaderLabels[12];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 6);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = planetNames[6] + " " + HeaderLabels[12];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 7);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = planetNames[7] + " " + HeaderLabels[12];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 8);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = planetNames[8] + " " + HeaderLabels[12];
            ChartGrid.Children.Add(textBlock);
            // nakshatra starts at 0 and is incremented at the end of each pass, so it equals index
            // throughout the loop and runs from 0 to 26.
            int index, nakshatra = 0;
            // The row count is fixed at 27 and is not taken from the length of NakshatraNames3.
            for (index = 0; index < 27; index++){
                int targetIndex;
                // Each pass adds its RowDefinition before any of its nine cells, so every cell in
                // the pass shares this row index.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Column 0 shows the name at the row's own position, in the size-21 label style.
                textBlock.Text = NakshatraNames3[nakshatra];
                ChartGrid.Children.Add(textBlock);
                // A sum of 26 or less is used directly; only sums past 26 go through
                // CalculationHelpers.FloorRemainderFloat with 27 as the divisor. For nakshatra 5,
                // column 1 uses index 21 directly; for nakshatra 11, the sum is 27 and takes the
                // helper path.
                if ((nakshatra + 16) > 26)
                    targetIndex = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(nakshatra + 16, (float)27));
                else
                    targetIndex = nakshatra + 16;
                // The eight value cells all use the size-23 font with ThemeColor10.
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = NakshatraNames3[targetIndex];
                ChartGrid.Children.Add(textBlock);
                // With offset 6, nakshatra 20 gives 26, which is used as is; nakshatra 21 is the
                // first row sent through the helper. Convert.ToInt32 rounds any fractional result
                // to the nearest integer instead of truncating it.
                if ((nakshatra + 6) > 26)
                    targetIndex = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(nakshatra + 6, (float)27));
                else
                    targetIndex = nakshatra + 6;
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = NakshatraNames3[targetIndex];
                ChartGrid.Children.Add(textBlock);
                // Offset 25 sends every row from nakshatra 2 onward through the helper, since 2 +
                // 25 = 27. Rows 0 and 1 use 25 and 26 directly.
                if ((nakshatra + 25) > 26)
                    targetIndex = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(nakshatra + 25, (float)27));
                else
                    targetIndex = nakshatra + 25;
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = NakshatraNames3[targetIndex];
                ChartGrid.Children.Add(textBlock);
                if ((nakshatra + 6) > 26)
                    targetIndex = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(nakshatra + 6, (float)27));
                else
                    targetIndex = nakshatra + 6;
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 4);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = NakshatraNames3[targetIndex];
                ChartGrid.Children.Add(textBlock);
                // With offset 22, rows 0 to 4 are direct (4 + 22 = 26). From row 5, whose sum is
                // 27, the helper is used.
                if ((nakshatra + 22) > 26)
                    targetIndex = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(nakshatra + 22, (float)27));
                else
                    targetIndex = nakshatra + 22;
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 5);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = NakshatraNames3[targetIndex];
                ChartGrid.Children.Add(textBlock);
                // Offset 4 keeps rows 0 to 22 direct. Only the last four rows, 23 to 26, exceed 26
                // and use the helper.
                if ((nakshatra + 4) > 26)
                    targetIndex = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(nakshatra + 4, (float)27));
                else
                    targetIndex = nakshatra + 4;
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 6);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = NakshatraNames3[targetIndex];
                ChartGrid.Children.Add(textBlock);
                // With offset 20, rows 0 to 6 are direct (6 + 20 = 26) and rows 7 to 26 use the
                // helper.
                if ((nakshatra + 20) > 26)
                    targetIndex = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(nakshatra + 20, (float)27));
                else
                    targetIndex = nakshatra + 20;
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 7);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = NakshatraNames3[targetIndex];
                ChartGrid.Children.Add(textBlock);
                // With offset 8, rows 0 to 18 are direct (18 + 8 = 26) and rows 19 to 26 use the
                // helper.
                if ((nakshatra + 8) > 26)
                    targetIndex = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(nakshatra + 8, (float)27));
                else
                    targetIndex = nakshatra + 8;
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row); Grid.SetColumn(textBlock, 8);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = NakshatraNames3[targetIndex];
                ChartGrid.Children.Add(textBlock);
                // nakshatra advances only after all nine cells, so every offset in a row is
                // measured from the same name.
                nakshatra++;
            }
            // 8 is the rightmost index of nine columns. After the loop row is 27, so the calls
            // below receive a row count of 28 and a column count of 9.
            int lastColumn = 8;
            AddVerticalSeparators(ref ChartGrid, 0, row + 1, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[1], lastColumn + 1, 1);
            // Follows the same argument pattern as the tithi table: start 1, column count 9 and
            // final row index 27.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, row);
        }
    }
}

/*
 * Each of the four methods rebuilds the shared ChartGrid from scratch as a table of TextBlocks.
 * Each one clears all children, rows and columns, adds a fixed set of columns, then writes a
 * header row and one labelled row per entry. A second pass refills those same rows with data
 * cells, and separator lines are drawn last. The methods share class state: ChartGrid, the label
 * arrays TableLabels or HeaderLabels, TextFontSize, SignIndex, CellIndexes, the aizg names and
 * fontSettings. Calling any one of them replaces whatever table was there before. Most data cells
 * are looked up from a string array using a number stored per cell, so every stored number must be
 * a valid index into that array.
 */
using System;
using System.Data;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Builds a 9-row by 8-column table. The header row and the left column both carry aizg[1]
        /// to aizg[7]. Below the header sits a 7 by 7 matrix of one-character symbols chosen by
        /// CellIndexes, and under that a footer of three TableLabels entries, each two columns
        /// wide.
        /// </summary>
        private void BuildFriendshipGrid2()
        {
            string text;
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            // Column 0 holds the row labels and columns 1 to 7 hold the matrix, so lastColumn
            // further down is 7.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); 
            TextBlock tb;
            int rowIndex = -1;
            // TableLabels is overwritten on each call, and this method reads it only in the footer
            // loop, which takes indexes 0 to 2. The expanded resource must therefore yield at
            // least three segments.
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lFriendshipTable"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            // rowIndex starts at -1 so that this first increment puts the header on row 0; each later
            // RowDefinition is paired with an increment, keeping rowIndex equal to the last row index.
            rowIndex++;
            // The loop starts at 1, so aizg[b] lands in column b and the top-left cell (row 0,
            // column 0) stays empty; aizg[0] is not shown in this table.
            for (byte b = 1; b <= 7; b++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, b);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = aizg[b];
                ChartGrid.Children.Add(tb);
            }
            // Each pass adds one row and labels it with the same aizg entry that heads column b.
            // Grid row r and grid column r therefore name the same entry, for r from 1 to 7.
            for (byte b = 1; b <= 7; b++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize21;
                tb.FontFamily = fontSettings.TextFamily21;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = aizg[b];
                ChartGrid.Children.Add(tb);
            }
            // The number stored in CellIndexes picks the character: 1 gives "+", 2 gives ":", 3
            // gives "-", and both 0 and 4 give a blank. A stored value outside 0 to 4 throws
            // IndexOutOfRangeException.
            string[] symbols = { " ", "+", ":", "-", " " };
            // SignIndex 0 or 11 keeps the full TextSize23, and any other sign is drawn 3 units
            // smaller; for example, 20 becomes 17. The int cast drops any fractional part the size
            // may have.
            if (SignIndex == (byte)0 || SignIndex == (byte)11) TextFontSize = (int)fontSettings.TextSize23;
            else TextFontSize = (int)(fontSettings.TextSize23 - 3);
            // This pass adds no RowDefinitions. It resets rowIndex to 0 and refills rows 1 to 7, which
            // the planet-name loop above already created.
            rowIndex = 0;
            for (byte x = 0; x <= 6; x++)
            {
                // Matrix row x goes to grid row x + 1, because grid row 0 is the header.
                rowIndex++;
                for (byte c = 0; c <= 6; c++)
                {
                    text = symbols[CellIndexes[x][c]];
                    tb = new TextBlock();
                    tb.FontSize = TextFontSize;
                    tb.FontFamily = fontSettings.TextFamily25;
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tb, rowIndex);
                    // Shifting by one skips the label column. So CellIndexes[2][4] is drawn at row
                    // 3, column 5, across from aizg[3] and under aizg[5].
                    Grid.SetColumn(tb, c + 1);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = text;
                    ChartGrid.Children.Add(tb);
                }
            }
            // This extra footer row comes after the seven matrix rows, so rowIndex becomes 8.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            // ls is the starting column of each footer label, so the three labels sit at columns
            // 0, 2 and 4, each spanning two. Columns 6 and 7 of the footer row stay empty.
            byte ls = 0;
            for (byte b = 0; b < 3; b++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize21;
                tb.FontFamily = fontSettings.TextFamily21;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, ls);
                Grid.SetColumnSpan(tb, 2);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = TableLabels[b];
                ChartGrid.Children.Add(tb);
                ls += 2;
            }
            byte lastColumn = 7;
            // lastColumn is the last column index. Vertical lines run over rows 0 to rowIndex, which includes
            // the footer.
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex, lastColumn);
            // Full-width rules go at row 0 and at row rowIndex-1, the last matrix row, setting the
            // footer apart from the body.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, rowIndex - 1 }, lastColumn + 1, 2);
            // The last argument is the last body row, 7 here, because row 8 is the footer. This
            // matches the other tables, where it is the last data row.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, rowIndex - 1);
        }

        /// <summary>
        /// Builds a 13-row by 9-column table. The header row has TableLabels[0] in the corner and
        /// aizg[0] to aizg[7] across the top. Rows 1 to 12 are numbered 1 to 12, and each row has
        /// eight cells whose text is aizi[CellIndexes[row][column]].
        /// </summary>
        private void BuildVargaGrid2()
        {
            string text;
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock tb;
            int rowIndex = -1;
            // This resource is also read by BuildPositionGrid. Only its first segment, shown in
            // the corner cell, is used here.
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tSaptavarga&ShodashvargaTable"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 0);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = TableLabels[0];
            ChartGrid.Children.Add(tb);
            // Unlike the other tables this header starts at aizg[0], so aizg must hold at least
            // eight entries. Entry b goes to column b + 1.
            for (byte b = 0; b <= 7; b++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, b + 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = aizg[b];
                ChartGrid.Children.Add(tb);
            }
            // Here TextFontSize sizes only the row numbers. The data cells below use TextSize23
            // directly, so the SignIndex rule does not shrink them.
            if (SignIndex == (byte)0 || SignIndex == (byte)11) TextFontSize = (int)fontSettings.TextSize21;
            else TextFontSize = (int)(fontSettings.TextSize21 - 3);
            for (byte b = 0; b < 12; b++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                // Row numbers are written unpadded, "1" to "12", whereas BuildPositionGrid pads
                // them to two digits.
                text = System.Convert.ToString(b + 1);
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = text;
                ChartGrid.Children.Add(tb);
            }
            // rowIndex goes back to 0 so the data cells fill rows 1 to 12, which the row-label loop
            // already created.
            rowIndex = 0;
            for (byte b = 0; b < 12; b++)
            {
                rowIndex++;
                // Eight cells per row, so each CellIndexes[b] must have at least eight entries,
                // and every stored value must be a valid aizi index. Cell x of data row b lands at
                // grid row b + 1, column x + 1.
                for (byte x = 0; x <= 7; x++)
                {
                    tb = new TextBlock();
                    tb.FontSize = fontSettings.TextSize23;
                    tb.FontFamily = fontSettings.TextFamily23;
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, x + 1);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = aizi[CellIndexes[b][x]];
                    ChartGrid.Children.Add(tb);
                }
            }
            byte lastColumn = 8;
            // The separators here span rowIndex+1, not rowIndex. This table has no footer row, so rowIndex is the
            // last data row (12).
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, lastColumn);
            // The final argument matches the number of entries in the row array, one here compared
            // with two in the friendship table.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, rowIndex);
        }

        /// <summary>
        /// Builds a 13-row by 8-column table. The corner holds TableLabels[0] from the same
        /// resource used by BuildVargaGrid2, and the header holds aizg[1] to aizg[7]. Rows are
        /// numbered 01 to 12, and each row has seven cells whose text is
        /// positionNames[CellIndexes[row][column]].
        /// </summary>
        private void BuildPositionGrid()
        {
            string text;
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock tb;
            int rowIndex = -1;
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tSaptavarga&ShodashvargaTable"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 0);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = TableLabels[0];
            ChartGrid.Children.Add(tb);
            // As in the friendship table, the loop starts at 1, so aizg[b] heads column b and
            // aizg[0] is not shown.
            for (byte b = 1; b <= 7; b++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, b);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = aizg[b];
                ChartGrid.Children.Add(tb);
            }
            // TextFontSize applies only to the row numbers here, and the data cells use TextSize23
            // unchanged. For SignIndex 0 or 11 the numbers use the full TextSize21, otherwise 3
            // less.
            if (SignIndex == (byte)0 || SignIndex == (byte)11) TextFontSize = (int)fontSettings.TextSize21;
            else TextFontSize = (int)(fontSettings.TextSize21 - 3);
            for (byte b = 1; b <= 12; b++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                // "D2" pads to two digits, so 1 becomes "01" and 12 stays "12".
                text = System.String.Format("{0:D2}", b);
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = text;
                ChartGrid.Children.Add(tb);
            }
            // The names are read from resources into a local array on each call, not kept in a
            // field. Every value in CellIndexes must be a valid index into it.
            string[] positionNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroVPPositionNm"), ref resources);
            // rowIndex goes back to 0, so the data cells refill rows 1 to 12, which the numbering
            // loop already added.
            rowIndex = 0;
            for (byte b = 0; b < 12; b++)
            {
                rowIndex++;
                // Only seven cells per row, so entries from index 7 on in each CellIndexes row are
                // not read here. Cell x sits under aizg[x + 1], so CellIndexes[0][0] is drawn at
                // row 1, column 1.
                for (byte x = 0; x < 7; x++)
                {
                    tb = new TextBlock();
                    tb.FontSize = fontSettings.TextSize23;
                    tb.FontFamily = fontSettings.TextFamily23;
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, x + 1);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = positionNames[CellIndexes[b][x]];
                    ChartGrid.Children.Add(tb);
                }
            }
            // With no footer, rowIndex is 12, the last data row, and the separator calls follow
            // the same pattern as BuildVargaGrid2 with one column fewer.
            byte lastColumn = 7;
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, rowIndex);
        }

        /// <summary>
        /// Builds an 8-row by 5-column table. The header comes from HeaderLabels, and rows 1 to 7
        /// are labelled planetNames[1] to planetNames[7]. Each row shows Degrees3, Minutes and
        /// Seconds for that entry in columns 1 to 3, then
        /// netPositionNames[NakshatraIndexes2[entry]] in column 4.
        /// </summary>
        private void BuildBalaGrid()
        {
            string text;
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock tb;
            int rowIndex = -1;
            // This method fills HeaderLabels rather than TableLabels, so the two label fields hold
            // different data after different calls.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tAmsa&D12Bala"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            // The number of header cells comes from the resource, not from a fixed count. Entry b
            // is placed at column b + 1, leaving the corner cell empty; the data columns below are
            // 1 to 4.
            for (byte b = 0; b < HeaderLabels.Length; b++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, b + 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[b];
                ChartGrid.Children.Add(tb);
            }
            for (byte b = 1; b <= 7; b++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize21;
                tb.FontFamily = fontSettings.TextFamily21;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = planetNames[b];
                ChartGrid.Children.Add(tb);
            }
            // The names are loaded into a local array on each call, and every value of
            // NakshatraIndexes2[1] to NakshatraIndexes2[7] must be a valid index into it.
            string[] netPositionNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroVPNetPositionNm"), ref resources);
            // rowIndex goes back to 0 so each data row lands on the same grid row as its planet
            // label, rows 1 to 7.
            rowIndex = 0;
            // TextFontSize sizes the three numeric columns only, and column 4 uses TextSize23
            // directly. With SignIndex 0 or 11 the numbers use the full TextSize23, otherwise 3
            // less.
            if (SignIndex == (byte)0 || SignIndex == (byte)11) TextFontSize = (int)fontSettings.TextSize23;
            else TextFontSize = (int)(fontSettings.TextSize23 - 3);
            for (byte b = 1; b <= 7; b++)
            {
                rowIndex++;
                // The values are converted without padding or a unit sign, so a value of 5 shows
                // as "5". Degrees, minutes and seconds each take a separate column.
                text = System.Convert.ToString(Degrees3[b]);
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = text;
                ChartGrid.Children.Add(tb);
                text = System.Convert.ToString(Minutes[b]);
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = text;
                ChartGrid.Children.Add(tb);
                text = System.Convert.ToString(Seconds[b]);
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 3);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = text;
                ChartGrid.Children.Add(tb);
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 4);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // NakshatraIndexes2[b] selects the name for row b, and an index outside
                // netPositionNames throws IndexOutOfRangeException.
                tb.Text = netPositionNames[NakshatraIndexes2[b]];
                ChartGrid.Children.Add(tb);
            }
            // Column 4, the name column, is the last of the five columns. After the loop rowIndex
            // is 7, the last data row, so the separator calls cover rows 0 to 7.
            byte lastColumn = 4;
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, rowIndex);
        }
    }
}

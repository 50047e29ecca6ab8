/*
 * Builds one of three fixed tables into the shared ChartGrid of this control, and each builder
 * first discards whatever the grid already held. Every table has a heading row, eight rows that
 * pair a planet label with the fields of a hard-coded comma-separated row string, and a closing
 * row that shows the heading again with a fixed total. Rows are added one at a time while the
 * counter tr follows the index of the newest row, and the separator helpers are called only at the
 * end, once tr holds the final row index. Cell font size is read from the TextFontSize field,
 * which each builder sets from SignIndex before the planet rows and sets again before the total,
 * so the field still holds the smaller total-row value after the builder returns. The first and
 * third tables use ten columns with nine fields per row, and the second uses nine columns with
 * eight fields.
 */
using System;
using System.Text;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Drawing;
using System.Resources;

namespace Horoscope
{
    /// <summary>
    /// LeoPlanetDegree.xaml 的互動邏輯
    /// </summary> 
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Builds the ten-column table. Column 0 holds the row labels and columns 1 to 9 hold the
        /// nine fields of each row string. Column 9 also carries the heading in the top row and the
        /// total in the bottom row, so the finished grid has ten rows, indices 0 to 9.
        /// </summary>
        private void BuildTableFirst()
        {
            // Clearing the children, rows and columns first makes any of the three builders
            // replace the previous table rather than append to it. The separator helpers at the
            // end then add into this same emptied grid.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox b = new Viewbox();
            b.Stretch = Stretch.Uniform;
            for (int i = 0; i < 10; i++)
            {
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            TextBlock tx;
            // tr starts at -1 so that the increment after each RowDefinition is added makes it the
            // index of that new row: 0 for the heading, 1 to 8 for the planets and 9 for the total
            // row.
            int tr = -1;
            // Only element 4 of the expanded resource text is used, so the returned array must
            // have at least five entries or the indexing throws.
            string[] rashmiLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tRashmi"), ref resources);
            string rashmiHeading = rashmiLabels[4];
            // Each row string needs at least nine comma-separated fields, because the cell loop
            // reads Split(',')[x] for x up to 8. The leading fields are ascending numbers from 1
            // to 12, padded with empty fields that render as blank cells. The last field equals
            // how many numbers the row lists, so "3,6,7,8,10,11,,,6" lists six numbers and ends in
            // 6.
            string[] rashmiRows = new string[] {
                "3,6,7,8,10,11,,,6",
                "1,3,6,7,10,11,,,6",
                "2,3,5,6,9,10,11,,7",
                "1,3,4,5,7,8,10,11,8",
                "1,4,7,8,10,11,12,,7",
                "3,4,5,7,9,10,11,,7",
                "3,5,6,11,,,,,4",
                "3,6,10,11,,,,,4"
            };
            // The top row holds only the heading, placed right-aligned in the last column above
            // the last-field column.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            tr++;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize22;
            tx.FontFamily = fontSettings.TextFamily22;
            // Each element gets its own new brush: ThemeColor03 for the heading, ThemeColor05 for
            // labels and the total, ThemeColor10 for cells and ThemeColor34 for the rules.
            tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tx, tr);
            Grid.SetColumn(tx, 9);
            tx.HorizontalAlignment = HorizontalAlignment.Right;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            // A GridSplitter one unit high, aligned to the bottom of row 0 and spanning all ten
            // columns, draws the rule under the heading row.
            GridSplitter splitter = new GridSplitter();
            splitter.Height = 1;
            splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(splitter, tr);
            Grid.SetColumn(splitter, 0);
            Grid.SetColumnSpan(splitter, 10);
            ChartGrid.Children.Add(splitter);
            // Cell text for signs 0 and 11 uses the full TextSize23. Every other sign gets 3
            // points less. TextFontSize has to be set here, before the row loop reads it at line 102.
            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                // The int cast truncates rather than rounds. If TextSize23 were 20.5, signs 0 and
                // 11 would get (int)20.5 = 20 and every other sign (int)17.5 = 17.
                TextFontSize = (int)(fontSettings.TextSize23 - 3d);
            }
            // The eight planet rows, i from 0 to 7, become grid rows 1 to 8. Labels run from
            // planetNames[1] to planetNames[7] and then planetNames[0], so planetNames needs at
            // least eight entries.
            for (byte i = 0; i < 8; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                tr++;
                tx = new TextBlock();
                tx.FontSize = fontSettings.TextSize21;
                tx.FontFamily = fontSettings.TextFamily21;
                tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tx, tr);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = HorizontalAlignment.Left;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // When i is 7 the code takes the else branch, so planetNames[0] is shown in the
                // last planet row instead of the first.
                if (i < 7)
                {
                    tx.Text = planetNames[i + 1];
                }
                else
                {
                    tx.Text = planetNames[0];
                }
                ChartGrid.Children.Add(tx);
                // Field x of the row string goes into column x + 1, which leaves column 0 for the
                // label, so nine fields fill columns 1 to 9.
                for (byte x = 0; x < 9; x++)
                {
                    tx = new TextBlock();
                    tx.FontSize = TextFontSize;
                    tx.FontFamily = fontSettings.TextFamily25;
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tx, tr);
                    Grid.SetColumn(tx, x + 1);
                    tx.HorizontalAlignment = HorizontalAlignment.Right;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // The row string is split again for every cell. An empty field still produces
                    // a TextBlock that takes up its cell with no text.
                    tx.Text = rashmiRows[i].Split(',')[x];
                    ChartGrid.Children.Add(tx);
                }
            }
            // After the loop tr is 8, so this rule sits under the last planet row and divides it
            // from the total row.
            splitter = new GridSplitter();
            splitter.Height = 1;
            splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(splitter, tr);
            Grid.SetColumn(splitter, 0);
            Grid.SetColumnSpan(splitter, 10);
            ChartGrid.Children.Add(splitter);
            // The closing row, index 9, shows the heading text again in column 0 and the fixed
            // total in column 9.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            tr++;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize21;
            tx.FontFamily = fontSettings.TextFamily21;
            tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, tr);
            Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = HorizontalAlignment.Left;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            // TextFontSize is set again, now from TextSize21, so the total cell is sized differently from
            // the planet cells above it.
            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                // The truncating cast works the same way here. With a TextSize21 of 18, signs 0
                // and 11 get 18 and the other signs get 15, and this is the value TextFontSize
                // keeps once the method returns.
                TextFontSize = (int)(fontSettings.TextSize21 - 3d);
            }
            tx = new TextBlock();
            tx.FontSize = TextFontSize;
            tx.FontFamily = fontSettings.TextFamily25;
            tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, tr);
            Grid.SetColumn(tx, 9);
            tx.HorizontalAlignment = HorizontalAlignment.Right;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // The total is hard-coded, not summed from rashmiRows. It matches the sum of the last
            // fields, 6+6+7+8+7+7+4+4 = 49, so changing a row string means changing this text by
            // hand.
            tx.Text = "49";
            ChartGrid.Children.Add(tx);
            // lastColumn is the index of the last column, which is one less than the column count. It is
            // 9 here and 8 in the second table.
            int lastColumn = 9;
            // The separator helpers run only after every row exists. At this point tr is 9, tr - 1
            // is 8 (the last planet row) and lastColumn + 1 is the column count, 10.
            AddVerticalSeparators(ref ChartGrid, 1, tr, lastColumn);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, tr - 1);
            // Row 0 receives separators at column index 8 only, and the total row tr at columns 0
            // and 8. Column 8 is the one just left of the last-field column.
            AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 8 }, 1);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, tr, new int[] { 0, 8 }, 1);
        }
        /// <summary>
        /// Uses the first table's layout with nine columns instead of ten. The label stays in
        /// column 0, eight fields fill columns 1 to 8, and the heading and total sit in column 8,
        /// so each column index that is 9 in the first table is 8 here.
        /// </summary>
        private void BuildTableSecond()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            System.Windows.Controls.Viewbox b = new System.Windows.Controls.Viewbox();
            b.Stretch = System.Windows.Media.Stretch.Uniform;
            for (int i = 0; i < 9; i++)
            {
                ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            }
            TextBlock tx;
            int tr = -1;
            string[] rashmiLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tRashmi"), ref resources);
            string rashmiHeading = rashmiLabels[4];
            // Each row string needs at least eight fields because x runs up to 7. The last field
            // again counts the listed numbers, and 5+3+7+4+4+4+7+5 = 39 matches the total in the
            // bottom row.
            string[] rashmiRows = new string[] {
                "3,5,6,10,11,,,5",
                "3,6,11,,,,,3",
                "1,2,4,7,8,10,11,7",
                "3,5,6,11,,,,4",
                "6,10,11,12,,,,4",
                "6,8,11,12,,,,4",
                "1,4,7,8,9,10,11,7",
                "1,3,6,10,11,,,5"
            };
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            tr++;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize22;
            tx.FontFamily = fontSettings.TextFamily22;
            tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tx, tr);
            Grid.SetColumn(tx, 8);
            tx.HorizontalAlignment = HorizontalAlignment.Right;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            GridSplitter splitter = new GridSplitter();
            splitter.Height = 1;
            splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(splitter, tr);
            Grid.SetColumn(splitter, 0);
            // The span of 9 covers every column of this narrower grid.
            Grid.SetColumnSpan(splitter, 9);
            ChartGrid.Children.Add(splitter);
            // The same SignIndex rule as in the first table sets the planet-cell size before the
            // row loop reads it.
            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3d);
            }
            for (byte i = 0; i < 8; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                tr++;
                tx = new TextBlock();
                tx.FontSize = fontSettings.TextSize21;
                tx.FontFamily = fontSettings.TextFamily21;
                tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tx, tr);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = HorizontalAlignment.Left;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                if (i < 7)
                {
                    tx.Text = planetNames[i + 1];
                }
                else
                {
                    tx.Text = planetNames[0];
                }
                ChartGrid.Children.Add(tx);
                // Eight fields per row go into columns 1 to 8.
                for (byte x = 0; x < 8; x++)
                {
                    tx = new TextBlock();
                    tx.FontSize = TextFontSize;
                    tx.FontFamily = fontSettings.TextFamily25;
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tx, tr);
                    Grid.SetColumn(tx, x + 1);
                    tx.HorizontalAlignment = HorizontalAlignment.Right;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = rashmiRows[i].Split(',')[x];
                    ChartGrid.Children.Add(tx);
                }
            }
            // With tr at 8 after the loop, this rule separates the last planet row from the total
            // row.
            splitter = new GridSplitter();
            splitter.Height = 1;
            splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(splitter, tr);
            Grid.SetColumn(splitter, 0);
            Grid.SetColumnSpan(splitter, 9);
            ChartGrid.Children.Add(splitter);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            tr++;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize21;
            tx.FontFamily = fontSettings.TextFamily21;
            tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, tr);
            Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = HorizontalAlignment.Left;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            // TextFontSize is reset from TextSize21 for the total cell, and the field keeps that
            // value after the method returns.
            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize21 - 3d);
            }
            tx = new TextBlock();
            tx.FontSize = TextFontSize;
            tx.FontFamily = fontSettings.TextFamily25;
            tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, tr);
            Grid.SetColumn(tx, 8);
            tx.HorizontalAlignment = HorizontalAlignment.Right;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // The hard-coded total must stay equal to the sum of the last fields of rashmiRows,
            // 39, whenever a row string changes.
            tx.Text = "39";
            ChartGrid.Children.Add(tx);
            // With lastColumn at 8, lastColumn + 1 equals the nine-column count. The separator
            // columns move one place left compared with the ten-column tables, to 7 and to 0 and
            // 7.
            int lastColumn = 8;
            AddVerticalSeparators(ref ChartGrid, 1, tr, lastColumn);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, tr - 1);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 7 }, 1);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, tr, new int[] { 0, 7 }, 1);
        }
        /// <summary>
        /// Builds the same ten-column layout as the first table, differing only in the row strings
        /// and the total.
        /// </summary>
        private void BuildTableThird()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            System.Windows.Controls.Viewbox b = new System.Windows.Controls.Viewbox();
            b.Stretch = System.Windows.Media.Stretch.Uniform;
            for (int i = 0; i < 10; i++)
            {
                ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            }
            TextBlock tx;
            int tr = -1;
            string[] rashmiLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tRashmi"), ref resources);
            string rashmiHeading = rashmiLabels[4];
            // Several rows here fill all eight number slots, for example "1,2,4,7,8,9,10,11,8", so
            // they have no empty fields. The last fields sum to 5+6+8+8+4+8+8+7 = 54.
            string[] rashmiRows = new string[] {
                "5,6,9,11,12,,,,5",
                "2,4,6,8,10,11,,,6",
                "1,2,4,7,8,9,10,11,8",
                "1,3,5,6,9,10,11,12,8",
                "6,8,11,12,,,,,4",
                "1,2,3,4,5,8,9,11,8",
                "1,2,4,7,8,9,10,11,8",
                "1,2,4,6,8,10,11,,7"
            };
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            tr++;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize22;
            tx.FontFamily = fontSettings.TextFamily22;
            tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tx, tr);
            Grid.SetColumn(tx, 9);
            tx.HorizontalAlignment = HorizontalAlignment.Right;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            GridSplitter splitter = new GridSplitter();
            splitter.Height = 1;
            splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(splitter, tr);
            Grid.SetColumn(splitter, 0);
            Grid.SetColumnSpan(splitter, 10);
            ChartGrid.Children.Add(splitter);
            // The planet-cell font size must be set before the row loop below reads TextFontSize
            // for every cell.
            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3d);
            }
            for (byte i = 0; i < 8; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                tr++;
                tx = new TextBlock();
                tx.FontSize = fontSettings.TextSize21;
                tx.FontFamily = fontSettings.TextFamily21;
                tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tx, tr);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = HorizontalAlignment.Left;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                if (i < 7)
                {
                    tx.Text = planetNames[i + 1];
                }
                else
                {
                    tx.Text = planetNames[0];
                }
                ChartGrid.Children.Add(tx);
                // Nine fields per row go into columns 1 to 9, as in the first table.
                for (byte x = 0; x < 9; x++)
                {
                    tx = new TextBlock();
                    tx.FontSize = TextFontSize;
                    tx.FontFamily = fontSettings.TextFamily25;
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tx, tr);
                    Grid.SetColumn(tx, x + 1);
                    tx.HorizontalAlignment = HorizontalAlignment.Right;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = rashmiRows[i].Split(',')[x];
                    ChartGrid.Children.Add(tx);
                }
            }
            splitter = new GridSplitter();
            splitter.Height = 1;
            splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(splitter, tr);
            Grid.SetColumn(splitter, 0);
            Grid.SetColumnSpan(splitter, 10);
            ChartGrid.Children.Add(splitter);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            tr++;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize21;
            tx.FontFamily = fontSettings.TextFamily21;
            tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, tr);
            Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = HorizontalAlignment.Left;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            // Resetting TextFontSize here gives only the total cell the TextSize21-based size, and
            // the field keeps that value afterwards.
            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize21 - 3d);
            }
            tx = new TextBlock();
            tx.FontSize = TextFontSize;
            tx.FontFamily = fontSettings.TextFamily25;
            tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, tr);
            Grid.SetColumn(tx, 9);
            tx.HorizontalAlignment = HorizontalAlignment.Right;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // This figure is not computed, so it must be updated by hand to match the 54 summed
            // above if rashmiRows changes.
            tx.Text = "54";
            ChartGrid.Children.Add(tx);
            // Ten columns means lastColumn is 9, matching the first table's separator layout.
            int lastColumn = 9;
            // The separator calls repeat the first table's arguments because both grids have ten
            // columns and ten rows.
            AddVerticalSeparators(ref ChartGrid, 1, tr, lastColumn);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, tr - 1);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 8 }, 1);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, tr, new int[] { 0, 8 }, 1);
        }
    }
}

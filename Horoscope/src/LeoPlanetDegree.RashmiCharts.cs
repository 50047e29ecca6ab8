/*
 * Builds fixed tables of planet values inside ChartGrid using TextBlocks and one-pixel rules. Each
 * method clears the grid first and then rebuilds it, so whichever method ran last decides what is
 * shown. Three of the methods lay out a heading row, eight planet rows and a total row. In those,
 * each planet row is a comma-separated string split into one cell per column, and its last field
 * is the count of filled fields. The fourth method lists seven planets with one value each. All
 * four share ChartGrid, the TextFontSize field, fontSettings, the theme colours and planetNames,
 * and they finish by passing ranges built from the final row index to the separator helpers.
 */
using System;
using System.Drawing;
using System.Windows.Controls;
using System.Resources;
namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Rebuilds ChartGrid as an 11-column table. Column 0 holds names, columns 1 to 9 hold each
        /// row's entries and column 10 holds its count. Row 0 carries the heading, rows 1 to 8 one
        /// planet each and row 9 the total, so rp runs from 0 to 9.
        /// </summary>
        private void RenderMainChart()
        {
            // Children, rows and columns are all cleared, so a repeated call rebuilds the table
            // from scratch instead of appending a second copy to the grid.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox b = new Viewbox();
            b.Stretch = System.Windows.Media.Stretch.Uniform;
            // Eleven columns are added with the default equal star width: one label column plus
            // ten value columns. The inner loop bound of 10, heading column 10 and ColumnSpan 11
            // all depend on this count.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock tx;
            // rp is the index of the row being filled. It starts at -1 and is incremented right
            // after each RowDefinition is added, so it always equals RowDefinitions.Count - 1 when
            // elements are placed.
            int rp = -1;
            // The heading is the fifth segment (index 4) of the expanded tRashmi resource. It
            // appears twice: above the count column and as the label of the total row.
            string rashmiHeading = GlobalState.ExpandTemplateSegments(resources.GetString("tRashmi"), ref resources)[4];
            // Each string must split on commas into at least ten fields, because the inner loop
            // reads fields 0 to 9, and blank fields become empty cells. The tenth field counts the
            // filled fields before it, so "2,5,7,9,11,,,,,5" gives 2, 5, 7, 9, 11, four blanks and
            // 5. The tenth fields add up to 56, the literal on the total row, so changing a row
            // means changing that literal too.
            string[] rashmi = { "1,2,3,4,7,8,9,10,11,9", "2,5,7,9,11,,,,,5", "1,2,4,7,8,10,11,,,7", "1,2,4,5,6,9,10,11,,8", "1,2,3,4,7,8,10,11,,8", "2,5,6,9,10,11,,,,6", "3,5,6,12,,,,,,4", "1,2,4,5,6,7,9,10,11,9" };
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rp += 1;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize22;
            tx.FontFamily = fontSettings.TextFamily22;
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tx, rp);
            // Column 10 is the last column, so the heading sits directly above the per-row counts.
            Grid.SetColumn(tx, 10);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            // A GridSplitter one pixel high, bottom-aligned in row 0 and spanning all eleven
            // columns, draws the rule under the heading.
            System.Windows.Controls.GridSplitter sp = new GridSplitter();
            sp.Height = 1;
            sp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            sp.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(sp, rp);
            Grid.SetColumn(sp, 0);
            Grid.SetColumnSpan(sp, 11);
            ChartGrid.Children.Add(sp);
            // SignIndex 0 and 11 get the full TextSize23 for value cells, and every other index
            // gets it three points smaller. The int cast truncates, so a size of 20.5 becomes 20,
            // or 17 after subtracting 3.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }
            byte rq, rr;
            int valueColumnCount;
            // rq walks the eight rashmi strings and adds one row per pass, so rp is 8 when the
            // loop ends.
            for (rq = 0; rq < 8; rq++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rp += 1;
                tx = new TextBlock();
                tx.FontSize = fontSettings.TextSize21;
                tx.FontFamily = fontSettings.TextFamily21;
                tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tx, rp);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // Rows 1 to 7 show planetNames[1] to planetNames[7], and the eighth row takes
                // planetNames[0]. This means planetNames needs at least eight entries.
                if (rq < 7)
                {
                    tx.Text = planetNames[rq + 1];
                }
                else
                {
                    tx.Text = planetNames[0];
                }
                ChartGrid.Children.Add(tx);
                // Fields 0 to 9 go to columns 1 to 10. Each cell copies TextFontSize when it is
                // created, so reassigning the field later for the total row leaves these cells
                // unchanged.
                for (rr = 0; rr < 10; rr++)
                {
                    tx = new TextBlock();
                    tx.FontSize = TextFontSize;
                    tx.FontFamily = fontSettings.TextFamily25;
                    tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tx, rp);
                    Grid.SetColumn(tx, rr + 1);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    // The same string is split again for each of its ten cells, and the field text
                    // is shown as it is, including an empty string for a blank field.
                    tx.Text = rashmi[rq].Split(',')[rr];
                    ChartGrid.Children.Add(tx);
                }
            }
            // This rule sits at the bottom of row 8, the last planet row, and separates the
            // planets from the total row.
            sp = new GridSplitter();
            sp.Height = 1;
            sp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            sp.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(sp, rp);
            Grid.SetColumn(sp, 0);
            Grid.SetColumnSpan(sp, 11);
            ChartGrid.Children.Add(sp);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rp += 1;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize21;
            tx.FontFamily = fontSettings.TextFamily21;
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, rp);
            Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            // The total row uses the smaller TextSize21 base with the same SignIndex rule,
            // overwriting the TextFontSize value used for the planet cells.
            if( SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize21 - 3);
            }
            tx = new TextBlock();
            tx.FontSize = TextFontSize;
            tx.FontFamily = fontSettings.TextFamily25;
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, rp);
            Grid.SetColumn(tx, 10);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // The total is written as text and equals 9+5+7+8+8+6+4+9, the tenth fields of the
            // eight rows above.
            tx.Text = "56";
            ChartGrid.Children.Add(tx);
            // valueColumnCount is the number of value columns. The separator calls derive their ranges from it
            // and from rp, which is 9 here (header, eight planets, total).
            valueColumnCount = 10;
            // With rp at 9 these calls evaluate to (1, 9, 10) and (1, 11, 8), then row 0 with
            // column 9, and row 9 with columns 0 and 9.
            AddVerticalSeparators(ref ChartGrid, 1, rp, valueColumnCount);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, valueColumnCount + 1, rp - 1);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 9 }, 1);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, rp, new int[] { 0, 9 }, 1);
        }
        /// <summary>
        /// Builds the same 11-column shape as RenderMainChart, with a heading in row 0, eight
        /// planet rows and a total in row 9. Only the rashmi table and the total literal differ.
        /// </summary>
        private void RenderSecondChart()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox b = new Viewbox();
            b.Stretch = System.Windows.Media.Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock tx;
            int rp = -1;
            string rashmiHeading = GlobalState.ExpandTemplateSegments(resources.GetString("tRashmi"), ref resources)[4];
            // Every string again holds ten fields, the tenth being the count of filled ones. For
            // example, "8,11,12,,,,,,,3" has three entries, six blank cells and a count of 3. The
            // counts sum to 3+9+6+5+5+9+7+8 = 52, the literal shown on the total row.
            string[] rashmi = { "8,11,12,,,,,,,3", "1,2,3,4,5,8,9,11,12,9", "3,5,6,9,11,12,,,,6", "3,5,6,9,11,,,,,5", "5,8,9,10,11,,,,,5", "1,2,3,4,5,8,9,10,11,9", "3,4,5,8,9,10,11,,,7", "1,2,3,4,5,8,9,11,,8" };
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rp += 1;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize22;
            tx.FontFamily = fontSettings.TextFamily22;
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tx, rp);
            Grid.SetColumn(tx, 10);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            System.Windows.Controls.GridSplitter sp = new GridSplitter();
            sp.Height = 1;
            sp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            sp.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(sp, rp);
            Grid.SetColumn(sp, 0);
            Grid.SetColumnSpan(sp, 11);
            ChartGrid.Children.Add(sp);
            // Same font rule as the planet cells of RenderMainChart: full TextSize23 for SignIndex
            // 0 or 11, otherwise three points less.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }
            byte rq, rr;
            int valueColumnCount;
            for (rq = 0; rq < 8; rq++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rp += 1;
                tx = new TextBlock();
                tx.FontSize = fontSettings.TextSize21;
                tx.FontFamily = fontSettings.TextFamily21;
                tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tx, rp);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // The label order matches RenderMainChart, with planets 1 to 7 first and
                // planetNames[0] in the eighth row.
                if (rq < 7)
                {
                    tx.Text = planetNames[rq + 1];
                }
                else
                {
                    tx.Text = planetNames[0];
                }
                ChartGrid.Children.Add(tx);
                for (rr = 0; rr < 10; rr++)
                {
                    tx = new TextBlock();
                    tx.FontSize = TextFontSize;
                    tx.FontFamily = fontSettings.TextFamily25;
                    tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tx, rp);
                    Grid.SetColumn(tx, rr + 1);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = rashmi[rq].Split(',')[rr];
                    ChartGrid.Children.Add(tx);
                }
            }
            sp = new GridSplitter();
            sp.Height = 1;
            sp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            sp.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(sp, rp);
            Grid.SetColumn(sp, 0);
            Grid.SetColumnSpan(sp, 11);
            ChartGrid.Children.Add(sp);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rp += 1;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize21;
            tx.FontFamily = fontSettings.TextFamily21;
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, rp);
            Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            // The total row switches to the TextSize21 base, after all planet cells have already
            // taken their size.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize21 - 3);
            }
            tx = new TextBlock();
            tx.FontSize = TextFontSize;
            tx.FontFamily = fontSettings.TextFamily25;
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, rp);
            Grid.SetColumn(tx, 10);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // Equals the sum of the tenth fields above; any change to the table must be mirrored
            // here.
            tx.Text = "52";
            ChartGrid.Children.Add(tx);
            // valueColumnCount of 10 again matches the ten value columns. rp ends at 9.
            valueColumnCount = 10;
            // The arguments are identical to RenderMainChart's, because both tables end with rp at
            // 9 and ten value columns.
            AddVerticalSeparators(ref ChartGrid, 1, rp, valueColumnCount);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, valueColumnCount + 1, rp - 1);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 9 }, 1);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, rp, new int[] { 0, 9 }, 1);
        }
        /// <summary>
        /// Builds a narrower variant with nine columns: names in column 0, entries in columns 1 to
        /// 7 and the count in column 8. The rows follow the same heading, eight planets and total
        /// pattern.
        /// </summary>
        private void RenderThirdChart()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox b = new Viewbox();
            b.Stretch = System.Windows.Media.Stretch.Uniform;
            // Nine columns instead of eleven. Heading column 8, the inner loop bound of 8 and
            // ColumnSpan 9 below all follow from this count.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock tx;
            int rp = -1;
            string rashmiHeading = GlobalState.ExpandTemplateSegments(resources.GetString("tRashmi"), ref resources)[4];
            // Each string needs at least eight fields, since the inner loop reads indexes 0 to 7,
            // and the eighth field is the count of filled ones. The fourth string starts with a
            // comma, so its first cell is blank while ",6,8,9,10,11,12,6" still holds six entries
            // and a count of 6. The counts sum to 7+3+6+6+4+3+4+6 = 39.
            string[] rashmi = { "1,2,4,7,8,10,11,7", "3,6,11,,,,,3", "3,5,6,10,11,12,,6", ",6,8,9,10,11,12,6", "5,6,11,12,,,,4", "6,11,12,,,,,3", "3,5,6,11,,,,4", "1,3,4,6,10,11,,6" };
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rp += 1;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize22;
            tx.FontFamily = fontSettings.TextFamily22;
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tx, rp);
            // Column 8 is the last of nine, so the heading sits above the count column.
            Grid.SetColumn(tx, 8);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            System.Windows.Controls.GridSplitter sp = new GridSplitter();
            sp.Height = 1;
            sp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            sp.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(sp, rp);
            Grid.SetColumn(sp, 0);
            // A span of 9 covers every column of this grid; an 11 here would exceed the column
            // count.
            Grid.SetColumnSpan(sp, 9);
            ChartGrid.Children.Add(sp);
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }
            byte rq, rr;
            int valueColumnCount;
            for (rq = 0; rq < 8; rq++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rp += 1;
                tx = new TextBlock();
                tx.FontSize = fontSettings.TextSize21;
                tx.FontFamily = fontSettings.TextFamily21;
                tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tx, rp);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                if (rq < 7)
                {
                    tx.Text = planetNames[rq + 1];
                }
                else
                {
                    tx.Text = planetNames[0];
                }
                ChartGrid.Children.Add(tx);
                // Eight fields fill columns 1 to 8.
                for (rr = 0; rr < 8; rr++)
                {
                    tx = new TextBlock();
                    tx.FontSize = TextFontSize;
                    tx.FontFamily = fontSettings.TextFamily25;
                    tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tx, rp);
                    Grid.SetColumn(tx, rr + 1);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = rashmi[rq].Split(',')[rr];
                    ChartGrid.Children.Add(tx);
                }
            }
            sp = new GridSplitter();
            sp.Height = 1;
            sp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            sp.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(sp, rp);
            Grid.SetColumn(sp, 0);
            Grid.SetColumnSpan(sp, 9);
            ChartGrid.Children.Add(sp);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rp += 1;
            tx = new TextBlock();
            tx.FontSize = fontSettings.TextSize21;
            tx.FontFamily = fontSettings.TextFamily21;
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, rp);
            Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tx.Text = rashmiHeading;
            ChartGrid.Children.Add(tx);
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize21 - 3);
            }
            tx = new TextBlock();
            tx.FontSize = TextFontSize;
            tx.FontFamily = fontSettings.TextFamily25;
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tx, rp);
            Grid.SetColumn(tx, 8);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // The literal 39 matches the summed count column.
            tx.Text = "39";
            ChartGrid.Children.Add(tx);
            // valueColumnCount of 8 gives the separator ranges for the narrower table. Columns 7 and 0 get the
            // extra rules on the header and total rows.
            valueColumnCount = 8;
            // With rp at 9 and eight value columns these calls evaluate to (1, 9, 8) and (1, 9,
            // 8).
            AddVerticalSeparators(ref ChartGrid, 1, rp, valueColumnCount);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, valueColumnCount + 1, rp - 1);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 7 }, 1);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, rp, new int[] { 0, 7 }, 1);
        }
        /// <summary>
        /// Builds the smallest table: two columns and seven rows, each holding a planet name and
        /// one value. It has no heading, no GridSplitter rules and no total row.
        /// </summary>
        private void RenderSimpleChart()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox b = new Viewbox();
            b.Stretch = System.Windows.Media.Stretch.Uniform;
            // One label column and one value column; the value cells go to column 1.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock tx;
            int rp = -1;
            // Holds seven single values, one per planet row. There is no count field, so no Split
            // is needed.
            string[] rashmi = { "5", "5", "8", "5", "10", "7", "5" };
            // The value cells use the TextSize23 rule, and TextFontSize is not changed again in
            // this method.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }
            byte rq;
            int valueColumnCount;
            // Rows 0 to 6 show planetNames[1] to planetNames[7], so planetNames[0] does not appear
            // here, and rp ends at 6.
            for (rq = 0; rq < 7; rq++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rp += 1;
                tx = new TextBlock();
                tx.FontSize = fontSettings.TextSize21;
                tx.FontFamily = fontSettings.TextFamily21;
                tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tx, rp);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tx.Text = planetNames[rq + 1];
                ChartGrid.Children.Add(tx);
                tx = new TextBlock();
                tx.FontSize = TextFontSize;
                tx.FontFamily = fontSettings.TextFamily25;
                tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tx, rp);
                Grid.SetColumn(tx, 1);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // The whole string goes into column 1 unchanged.
                tx.Text = rashmi[rq];
                ChartGrid.Children.Add(tx);
            }
            // valueColumnCount of 1 means a single value column. Here rp ends at 6, so the separator calls
            // start from row 0 and pass rp + 1 and rp, because there is no header row to skip.
            valueColumnCount = 1;
            // These calls evaluate to (0, 7, 1) and (0, 2, 6).
            AddVerticalSeparators(ref ChartGrid, 0, rp +1, valueColumnCount);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, valueColumnCount + 1, rp);
        }
    }
}

/*
 * Fills the shared ChartGrid with one of four fixed tables, rebuilding its rows, columns and
 * children from scratch on every call. All four builders follow the same path: clear the grid, add
 * a spanning title row from the first segment of the PanchYogaDtlNm resource, a header row from
 * the HeaderLabels member, the data rows, and a spanning footer from the first two segments of
 * PanchYogaNatureNm. Row labels come from SignNames2, and the detail text comes from
 * NakshatraNames2, NakshatraNames3 or tithi resource strings expanded by
 * GlobalState.ExpandTemplateSegments. The builders overwrite HeaderLabels, and two of them also
 * overwrite detailFontSize, so those members keep the values from the most recent build. Separator
 * lines are added last because they depend on the final row index held in currRow.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.Data.SQLite;
using System.Text;
using System.Data;
using System.Printing;
using System.Resources;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Builds a two-column table of seven rows labelled SignNames2[0] to SignNames2[6]. Each
        /// row lists several NakshatraNames2 entries taken in order from the flat arrBelow table.
        /// arrCnt sets how many names each row takes, so rows differ in length.
        /// </summary>
        private void BuildPanchYogaGrid()
        {
            // Clearing children, rows and columns first lets this method run again, or after
            // another builder, without stacking old cells or leftover definitions on the grid.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            // Two star-sized columns share the width equally: labels on the left, details on the
            // right. The title and footer rows span both.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textBlock;
            // currRow starts at -1 and is incremented right after each RowDefinition is added. It
            // therefore always equals RowDefinitions.Count - 1, so every cell placed with
            // Grid.SetRow lands in a row that already exists.
            int currRow = -1;

            // Row 0
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchSarvarsidhiYoga"), ref resources);
            // HeaderLabels, assigned just above, is a member rather than a local, so this replaces
            // whatever segments a previous builder left there. This table reads segments 0 and 1
            // of it.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;

            // Byte counters are enough here: i stops at 7, cnt never exceeds 7, and k ends at 34,
            // the sum of arrCnt.
            byte i, cnt, k;
            i = 0;
            cnt = 0;
            k = 0;

            ushort[] arrBelow,arrCnt;
            // One flat list consumed in order across all rows. Its 34 entries match the sum of
            // arrCnt (7+5+4+5+5+5+3 = 34), and the two must be edited together, otherwise k runs
            // off the end or rows pick up the wrong slice. Values are 1-based positions into
            // NakshatraNames2, hence the -1 when indexing.
            arrBelow = new ushort[] { 13, 19, 12, 21, 26,
                8, 1, 22, 4, 5,
                8, 17, 1, 26, 3,
                9, 4, 17, 13, 3,
                5, 27, 17, 1, 7,
                8, 27, 17, 1, 7,
                22, 22, 4, 15};
            // arrCnt[i] is how many arrBelow entries row i takes. For example, row 0 takes the
            // first seven (13, 19, 12, 21, 26, 8, 1), row 1 takes the next five (22, 4, 5, 8, 17),
            // and row 6 takes the last three.
            arrCnt = new ushort[] { 7, 5, 4, 5, 5, 5, 3 };

            // Only the first expanded segment of PanchYogaDtlNm is used, as the title. strTxtbl is
            // reused later for each row's joined names and for the footer.
            string strTxtbl = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaDtlNm"), ref resources)[0];
            // temps only feeds the footer, which reads temps[0] and temps[1], so the resource must
            // expand to at least two segments.
            string[] temps = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaNatureNm"), ref resources);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            // Color is a struct, so each brush holds the colour value read at build time. A later
            // change to the theme colour appears only after the grid is rebuilt.
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            // Spanning both columns lets the centred title sit in the middle of the whole table
            // rather than in the label column.
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = strTxtbl;
            ChartGrid.Children.Add(textBlock);

            // Row 1
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 1);
            // The detail header is centred here, while the other three builders left-align theirs.
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);

            // Row 2 Onwards
            for (i = 0; i < 7; i++)
            {
                // Data rows 2 to 8, one for each SignNames2 index 0 to 6, so SignNames2 must hold
                // at least seven names.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                currRow++;

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, currRow);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = SignNames2[i];
                ChartGrid.Children.Add(textBlock);

                // Reset before joining so a row does not carry over the previous row's names.
                strTxtbl = "";

                // k is deliberately not reset here. It continues from where the previous row
                // stopped, which is how each row picks up its own slice of arrBelow.
                for (cnt = 0; cnt < arrCnt[i]; cnt++)
                {
                    // The -1 converts the 1-based table value, so the first entry, 13, reads
                    // NakshatraNames2[12]. The largest entry, 27, needs NakshatraNames2 to hold at
                    // least 27 names, and an entry of 0 would give index -1 and throw.
                    strTxtbl += NakshatraNames2[arrBelow[k] - 1];

                    k++;

                    // Separators go only between names, so a row of n names gets n-1 DateSeparator
                    // strings and no trailing one. Row 6, with a count of 3, yields name,
                    // separator, name, separator, name.
                    if (cnt < arrCnt[i] - 1)
                    {
                        strTxtbl += DateSeparator;
                    }
                }

                // The detail cell uses the size-23 font and ThemeColor10, setting the names apart
                // from the size-21 row label in ThemeColor05.
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, currRow);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = strTxtbl;
                ChartGrid.Children.Add(textBlock);
            }

            // Last Row
            strTxtbl = temps[0] + " " + temps[1];
            // Footer row: the first two PanchYogaNatureNm segments joined by a single space,
            // spanning both columns and left-aligned.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = strTxtbl;
            ChartGrid.Children.Add(textBlock);

            // currRow is now 9: title 0, header 1, data 2 to 8, footer 9. cNo is 1, so the cNo + 1
            // passed below is 2, the column count.
            int cNo = 1;
            // Separators are added only after every row exists because their ranges end at currRow
            // or currRow - 1. Calling them earlier would pass smaller row indices.
            AddVerticalSeparators(ref ChartGrid, 1, currRow, cNo);
            // Passes rows 0, 1 and currRow - 1 (8, the last data row) explicitly. The following
            // call passes 2 and currRow - 1, the first and last data rows.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, 1, currRow - 1 }, cNo + 1, 3);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, cNo + 1, currRow - 1);
        }

        /// <summary>
        /// Same two-column layout as BuildPanchYogaGrid, but each of the seven rows shows one whole
        /// resource segment instead of joined names. cal picks the resource: 1 for
        /// PanchSiddhiTithi, 2 for PanchAmritTithi.
        /// </summary>
        private void BuildSiddhiAmritGrid(int cal)
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textBlock;
            int currRow = -1;

            // Row 0
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchSarvarsidhiYoga"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;

            byte i = 0;
            // temps stays null unless cal is 1 or 2. With any other value, temps[i].Trim() in the
            // loop throws NullReferenceException, so callers must pass one of those two.
            string[] temps = null;

            if (cal == 1)
            {
                // The chosen resource must expand to at least seven segments, read in order as
                // temps[0] to temps[6], one per data row.
                temps = GlobalState.ExpandTemplateSegments(resources.GetString("PanchSiddhiTithi"), ref resources);
            }
            else if (cal == 2)
            {
                temps = GlobalState.ExpandTemplateSegments(resources.GetString("PanchAmritTithi"), ref resources);
            }

            string strTxtbl = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaDtlNm"), ref resources)[0];
            // temps2 is kept apart from temps because temps already holds the per-row text; temps2
            // only feeds the footer.
            string[] temps2 = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaNatureNm"), ref resources);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = strTxtbl;
            ChartGrid.Children.Add(textBlock);

            // Row 1
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // The detail header here is HeaderLabels[2], not [1], so tPanchSarvarsidhiYoga must
            // expand to at least three segments.
            textBlock.Text = HeaderLabels[2];
            ChartGrid.Children.Add(textBlock);

            // detailFontSize is a member, so the chosen size remains set after this method
            // returns. SignIndex 0 and 11 keep the full size-23 font, and every other index gets 3
            // less.
            if (SignIndex == 0 || SignIndex == 11)
            {
                detailFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                // The int cast truncates after the subtraction. If TextSize23 were 18.5, the
                // detail text would be 15 rather than 15.5.
                detailFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            for (i = 0; i < 7; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                currRow++;

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, currRow);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = SignNames2[i];
                ChartGrid.Children.Add(textBlock);

                // Trim removes leading and trailing whitespace from the segment, so the
                // left-aligned text starts right at the cell margin.
                strTxtbl = temps[i].Trim();

                textBlock = new TextBlock();
                // Uses detailFontSize with TextFamily25 instead of the size-23 pair, so these
                // cells follow the SignIndex rule above.
                textBlock.FontSize = detailFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, currRow);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = strTxtbl;
                ChartGrid.Children.Add(textBlock);
            }

            // Last Row
            strTxtbl = temps2[0] + " " + temps2[1];
            // Footer uses temps2 for the same reason temps is taken: it is the PanchYogaNatureNm
            // text.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = strTxtbl;
            ChartGrid.Children.Add(textBlock);

            // Same row count as BuildPanchYogaGrid (currRow ends at 9, so currRow - 1 is 8) and
            // the same separator calls, with cNo + 1 = 2 columns.
            int cNo = 1;
            AddVerticalSeparators(ref ChartGrid, 1, currRow, cNo);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, 1, currRow - 1 }, cNo + 1, 3);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, cNo + 1, currRow - 1);
        }

        /// <summary>
        /// Builds a three-column table with three data rows. Every row shows the same tithi text
        /// and the same NakshatraNames2 list and differs only in its SignNames2 label. cal 4
        /// selects a shorter three-name list, and any other value keeps the six-name list.
        /// </summary>
        private void BuildTripuskarGrid(int cal)
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            // Three columns: label, tithi text and name list. The title and footer use a column
            // span of 3 to match.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textBlock;
            int currRow = -1;

            // Row 0
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchSarvarsidhiYoga"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;

            byte i, k;
            i = 0;
            k = 0;

            string strTxtbl = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaDtlNm"), ref resources)[0];
            string[] temps = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaNatureNm"), ref resources);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 3);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = strTxtbl;
            ChartGrid.Children.Add(textBlock);

            // Row 1
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[2];
            ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Header order across columns 0 to 2 is HeaderLabels[0], [2], [1], putting [2] over
            // the tithi column and [1] over the names.
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);

            // Tripuskar Rows
            ushort[] arrTripuskarCnt, arrTripuskarBelow;
            // strt is read once and repeated unchanged in column 1 of every data row.
            string strt = GlobalState.ExpandTemplateSegments(resources.GetString("PanchTripuskarTithi"), ref resources)[0];
            // Despite the name, these are the SignNames2 indices for the three rows, which are
            // labelled SignNames2[0], [2] and [6].
            arrTripuskarCnt = new ushort[] { 0, 2, 6 };
            // 1-based positions into NakshatraNames2. arrLim must not exceed the array length;
            // both pairs set here keep them equal (6 with six entries, 3 with three).
            arrTripuskarBelow = new ushort[] { 3, 7, 12, 16, 21, 25 };
            byte arrLim = 6;

            // For cal 4 the list becomes 5, 14, 23, read as NakshatraNames2[4], [13] and [22] and
            // joined with two separators.
            if (cal == 4)
            {
                arrLim = 3;
                arrTripuskarBelow = new ushort[] { 5, 14, 23 };
            }

            if (SignIndex == 0 || SignIndex == 11)
            {
                detailFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                detailFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            // Only three data rows, so currRow ends at 5: title 0, header 1, data 2 to 4, footer
            // 5.
            for (i = 0; i < 3; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                currRow++;

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, currRow);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // arrTripuskarCnt maps the loop counter to a label index: i = 1 shows
                // SignNames2[2].
                textBlock.Text = SignNames2[arrTripuskarCnt[i]];
                ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();
                textBlock.FontSize = detailFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, currRow);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = strt;
                ChartGrid.Children.Add(textBlock);

                strTxtbl = "";
                // k restarts at 0 for every row, unlike in BuildPanchYogaGrid, so each row repeats
                // the identical list.
                for (k = 0; k < arrLim; k++)
                {
                    strTxtbl += NakshatraNames2[arrTripuskarBelow[k] - 1];
                    // As in BuildPanchYogaGrid, separators go only between names, giving five for
                    // the six-name list and two for cal 4.
                    if (k < arrLim - 1)
                    {
                        strTxtbl += DateSeparator;
                    }
                }

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, currRow);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = strTxtbl;
                ChartGrid.Children.Add(textBlock);
            }

            // Last Row
            strTxtbl = temps[0] + " " + temps[1];
            // Footer spans all three columns, matching the title.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 3);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = strTxtbl;
            ChartGrid.Children.Add(textBlock);

            // cNo is 2 here, so cNo + 1 is 3, the column count, and currRow - 1 is 4, the last
            // data row.
            int cNo = 2;
            AddVerticalSeparators(ref ChartGrid, 1, currRow, cNo);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, 1, currRow - 1 }, cNo + 1, 3);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, cNo + 1, currRow - 1);
        }

        /// <summary>
        /// Builds a two-column table of seven rows, each showing a single NakshatraNames3 entry
        /// next to its SignNames2 label. cal 5 and 6 choose between two fixed index tables; any
        /// other value leaves arrBelow null, and the loop throws NullReferenceException at
        /// arrBelow[i].
        /// </summary>
        private void BuildKaranaGrid(int cal)
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textBlock;
            int currRow = -1;

            // Row 0
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchSarvarsidhiYoga"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;

            byte i, k;
            i = 0;
            k = 0;

            ushort[] arrBelow = null;

            if (cal == 5)
            {
                // Unlike the other tables, these are 0-based indices read without a -1, so 0 is
                // valid: for cal 5, row 2 shows NakshatraNames3[0]. Each table needs seven
                // entries, one per data row.
                arrBelow = new ushort[] { 12, 4, 0, 16, 7, 26, 3 };
            }
            else if (cal == 6)
            {
                arrBelow = new ushort[] { 26, 12, 7, 3, 14, 11, 18 };
            }

            string strTxtbl = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaDtlNm"), ref resources)[0];
            string[] temps = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaNatureNm"), ref resources);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = strTxtbl;
            ChartGrid.Children.Add(textBlock);

            // Row 1
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Both headers are left-aligned here, and the detail header is HeaderLabels[1].
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);

            // Row 2 Onwards
            for (i = 0; i < 7; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                currRow++;

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, currRow);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = SignNames2[i];
                ChartGrid.Children.Add(textBlock);

                // One name per row, with no joining or separators. For example, cal 6 row 0 shows
                // NakshatraNames3[26], so NakshatraNames3 must hold at least 27 entries.
                strTxtbl = NakshatraNames3[arrBelow[i]];

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, currRow);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = strTxtbl;
                ChartGrid.Children.Add(textBlock);
            }

            // Last Row
            strTxtbl = temps[0] + " " + temps[1];
            // Footer row built the same way as in the other builders, spanning both columns.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            currRow++;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(textBlock, currRow);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = strTxtbl;
            ChartGrid.Children.Add(textBlock);

            // Same separator layout as the other two-column builders: currRow is 9, the explicit
            // rows are 0, 1 and 8, and cNo + 1 is 2.
            int cNo = 1;
            AddVerticalSeparators(ref ChartGrid, 1, currRow, cNo);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, 1, currRow - 1 }, cNo + 1, 3);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, cNo + 1, currRow - 1);
        }
    }
}

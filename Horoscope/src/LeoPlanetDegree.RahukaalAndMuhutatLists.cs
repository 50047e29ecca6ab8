/*
 * Builds one of five tables into the shared ChartGrid. The tables are a day table with two lines
 * of joined sign names per day, a four-column day table drawn from a resource name list, a
 * numbered nine-row list, and two single-column lists of NakshatraNames3 entries. Each builder
 * first wipes the grid's children, rows and columns, so whichever ran last owns the grid. It then
 * adds one RowDefinition at a time, keeping i as the index of the newest row, and places
 * TextBlocks styled from fontSettings and GlobalState.FontScheme. Labels come from resources
 * through GlobalState.ExpandTemplateSegments and from class fields (SignNames, SignNames2, aizs,
 * NakshatraNames3). Each builder ends by passing the last row index and the column count to the
 * separator helpers.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using System.Windows.Markup;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        #region [ Table Builders ]
        /// <summary>
        /// Two-column table: a header row, then two rows per day for seven days, 15 rows in all
        /// with i ending at 14. The day label SignNames2[k] sits only on the first row of each
        /// pair. Column 1 lists four SignNames per row, walked by cumulative offsets from a per-day
        /// start index.
        /// </summary>
        private void BuildRahukaalTable2()
        {
            // Columns are cleared too because every builder adds its own ColumnDefinitions;
            // otherwise columns from a wider table, such as the four from BuildPanchKaranTable2,
            // would remain.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox box = new Viewbox();
            box.Stretch = Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock text;

            // i starts at -1 and is incremented right after each RowDefinition is added, so it is
            // always the zero-based index of the row just created and, at the end, the last row
            // index.
            int i = -1;
            // HeaderLabels is a class field, so this overwrites whatever an earlier builder
            // loaded; entry 3 is the column-1 heading below.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("RahukaalTablesOptNum"), ref resources);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize22;
            text.FontFamily = fontSettings.TextFamily22;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // ExpandTemplateSegments returns an array of segments; only the first segment of
            // "Day1" is used as the column-0 heading.
            text.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Day1"), ref resources)[0];
            ChartGrid.Children.Add(text);

            text = new TextBlock();
            text.FontSize = fontSettings.TextSize22;
            text.FontFamily = fontSettings.TextFamily22;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 1);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = HeaderLabels[3];
            ChartGrid.Children.Add(text);

            // Step offsets applied one after another to a sign index in 0..6. Their running sums
            // are -3, 1, -2, 2, -1, -4, 0, so from any start 0..6 the raw value stays within -4..8
            // and one adjustment by 7 brings it back into range. The sum is 0, so the seventh step
            // lands back on the start name.
            int[] calcAnglesOrder = { -3, 4, -3, 4, -3, -3, 4 };
            // Start index into SignNames for each of the seven days; day k begins at calcOrder[k].
            int[] calcOrder = { 4, 5, 6, 0, 1, 2, 3 };
            int[] calcAngles = calcAnglesOrder;
            int k = 0;
            int j;

            // s collects one row's text, with names joined by DateSeparator and no separator after
            // the last.
            string s = "";
            for (k = 0; k < 7; k++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                i++;
                text = new TextBlock();
                text.FontSize = fontSettings.TextSize21;
                text.FontFamily = fontSettings.TextFamily21;
                text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(text, i);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = HorizontalAlignment.Left;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // SignNames2 supplies the day labels in column 0, while SignNames supplies the
                // names inside the rows; both are indexed only within 0..6 here.
                text.Text = SignNames2[k];
                ChartGrid.Children.Add(text);

                // The row's first name is the start sign itself, before any offset is applied.
                s = SignNames[calcOrder[k]];
                // j is never normalized back into 0..6: the wrap is applied only when indexing,
                // and the second inner loop continues from this raw value, which is why the
                // running-sum bounds above matter.
                j = calcOrder[k];
                // First line for the day: offsets -3, 4, -3 add three more names. For k = 0 the
                // start is 4 and j becomes 1, 5, 2, so the row reads SignNames 4, 1, 5, 2.
                for (int l = 0; l < 3; l++)
                {
                    j += calcAngles[l];
                    // Values above 6 or below 0 are folded back by 7; a single fold is enough
                    // because j stays within -4..8.
                    if (j > 6)
                        s += DateSeparator + SignNames[j - 7];
                    else if (j < 0)
                        s += DateSeparator + SignNames[j + 7];
                    else
                        s += DateSeparator + SignNames[j];
                }
                text = new TextBlock();
                text.FontSize = fontSettings.TextSize23;
                text.FontFamily = fontSettings.TextFamily23;
                text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(text, i);
                Grid.SetColumn(text, 1);
                text.HorizontalAlignment = HorizontalAlignment.Left;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                text.Text = s;
                ChartGrid.Children.Add(text);

                // The second row of each day gets no column-0 label, so the day name stands beside
                // both lines.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                i++;
                // s is emptied so the continuation row builds from scratch; the s == "" check
                // below places its first name without a leading separator.
                s = "";
                // Offsets 3..6 (4, -3, -3, 4) continue from the j left by the first loop. For k =
                // 0, j goes from 2 to 6, 3, 0, 4, so this row reads SignNames 6, 3, 0, 4 and ends
                // on the day's first name.
                for (int l = 3; l < 7; l++)
                {
                    j += calcAngles[l];
                    if (s == "")
                    {
                        if (j > 6)
                            s = SignNames[j - 7];
                        else if (j < 0)
                            s = SignNames[j + 7];
                        else
                            s = SignNames[j];
                    }
                    else if (j > 6)
                        s += DateSeparator + SignNames[j - 7];
                    else if (j < 0)
                        s += DateSeparator + SignNames[j + 7];
                    else
                        s += DateSeparator + SignNames[j];
                }
                text = new TextBlock();
                text.FontSize = fontSettings.TextSize23;
                text.FontFamily = fontSettings.TextFamily23;
                text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(text, i);
                Grid.SetColumn(text, 1);
                text.HorizontalAlignment = HorizontalAlignment.Left;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                text.Text = s;
                ChartGrid.Children.Add(text);
            }

            // a is the last column index (1 here, 3 in the four-column table, 0 in the
            // single-column ones), so a + 1 below equals the column count.
            int a = 1;
            // i + 1 is the total number of rows, 15 for this table.
            AddVerticalSeparators(ref ChartGrid, 0, i + 1, a);

            // A new int[1] holds only 0, the header row's index.
            int[] rows = new int[1];
            AddHorizontalSeparators(ref ChartGrid, rows, a + 1, 1);

            // Passes 1, the first data row, the column count, and i, the last row index (14).
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, a + 1, i);
        }

        /// <summary>
        /// Four-column table: a header row plus one row per day, eight rows in all with i ending at
        /// 7. Column 0 is SignNames2[k]. Columns 1 to 3 pick entries from the list stored under
        /// "PanchKaranTithiNm3" through three index arrays.
        /// </summary>
        private void BuildPanchKaranTable2()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox box = new Viewbox();
            box.Stretch = Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock text;

            int i = -1;
            // This table reads headings 16, 17 and 18 from the expanded list, so it needs at least
            // 19 entries.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchMuhutatTableHead"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize22;
            text.FontFamily = fontSettings.TextFamily22;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Same first-segment heading as column 0 of BuildRahukaalTable2.
            text.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Day1"), ref resources)[0];
            ChartGrid.Children.Add(text);

            text = new TextBlock();
            text.FontSize = fontSettings.TextSize22;
            text.FontFamily = fontSettings.TextFamily22;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 1);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = HeaderLabels[16];
            ChartGrid.Children.Add(text);

            text = new TextBlock();
            text.FontSize = fontSettings.TextSize22;
            text.FontFamily = fontSettings.TextFamily22;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 2);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = HeaderLabels[17];
            ChartGrid.Children.Add(text);

            text = new TextBlock();
            text.FontSize = fontSettings.TextSize22;
            text.FontFamily = fontSettings.TextFamily22;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 3);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = HeaderLabels[18];
            ChartGrid.Children.Add(text);

            // Index tables into cityNames for columns 1, 2 and 3, one entry per day. The largest
            // index is 11, so cityNames must hold at least 12 entries or the loop throws
            // IndexOutOfRangeException.
            int[] calcOrder = { 11, 10, 4, 2, 5, 7, 8 };
            int[] calcOrder1 = { 4, 5, 6, 7, 8, 9, 10 };
            // Differs from calcOrder1 only for k = 0, where it uses 11 instead of 4.
            int[] calcOrder2 = { 11, 5, 6, 7, 8, 9, 10 };
            string[] cityNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchKaranTithiNm3"), ref resources);
            int k;
            // Runs k from 0 to 6 inclusive, matching the seven entries in each index array.
            for (k = 0; k <= 6; k++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                i++;
                text = new TextBlock();
                text.FontSize = fontSettings.TextSize21;
                text.FontFamily = fontSettings.TextFamily21;
                text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(text, i);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = HorizontalAlignment.Left;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                text.Text = SignNames2[k];
                ChartGrid.Children.Add(text);

                text = new TextBlock();
                text.FontSize = fontSettings.TextSize23;
                text.FontFamily = fontSettings.TextFamily23;
                text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(text, i);
                Grid.SetColumn(text, 1);
                text.HorizontalAlignment = HorizontalAlignment.Left;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // For example, at k = 2 columns 1 to 3 show cityNames[4], [6] and [6].
                text.Text = cityNames[calcOrder[k]];
                ChartGrid.Children.Add(text);

                text = new TextBlock();
                text.FontSize = fontSettings.TextSize23;
                text.FontFamily = fontSettings.TextFamily23;
                text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(text, i);
                Grid.SetColumn(text, 2);
                text.HorizontalAlignment = HorizontalAlignment.Left;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                text.Text = cityNames[calcOrder1[k]];
                ChartGrid.Children.Add(text);

                text = new TextBlock();
                text.FontSize = fontSettings.TextSize23;
                text.FontFamily = fontSettings.TextFamily23;
                text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(text, i);
                Grid.SetColumn(text, 3);
                text.HorizontalAlignment = HorizontalAlignment.Left;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                text.Text = cityNames[calcOrder2[k]];
                ChartGrid.Children.Add(text);
            }

            // a = 3 is the last of the four columns, so a + 1 passes 4.
            int a = 3;
            AddVerticalSeparators(ref ChartGrid, 0, i + 1, a);

            int[] rows = new int[1];
            AddHorizontalSeparators(ref ChartGrid, rows, a + 1, 1);

            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, a + 1, i);
        }

        /// <summary>
        /// Two-column numbered list: a header row with only column 1 filled, then nine rows with
        /// the numbers 1 to 9 beside aizs[0..8], so aizs needs at least nine entries. There are ten
        /// rows in all, with i ending at 9.
        /// </summary>
        private void BuildMuhutatTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox box = new Viewbox();
            box.Stretch = Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock text;

            int i = -1;
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchMuhutatTableHead"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize22;
            text.FontFamily = fontSettings.TextFamily22;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(text, i);
            // Column 0 of the header stays empty, above the number column.
            Grid.SetColumn(text, 1);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Entry 19 of the "PanchMuhutatTableHead" list, so that list needs at least 20 entries
            // here.
            text.Text = HeaderLabels[19];
            ChartGrid.Children.Add(text);

            // TextFontSize is a class field, so the size chosen here remains after this method
            // returns. A SignIndex of 0 or 11 keeps TextSize21; any other value uses 3 less. The
            // int cast drops any fraction in either case.
            if (SignIndex == 0 || SignIndex == 11)
            { TextFontSize = (int)fontSettings.TextSize21; }
            else { TextFontSize = (int)(fontSettings.TextSize21 - 3); }

            for (int k = 0; k <= 8; k++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                i++;
                text = new TextBlock();
                // Only the number column uses TextFontSize and TextFamily25; column 1 keeps
                // TextSize23 and TextFamily23.
                text.FontSize = TextFontSize;
                text.FontFamily = fontSettings.TextFamily25;
                text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(text, i);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = HorizontalAlignment.Left;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // k + 1 shows a one-based number, while aizs is indexed from 0.
                text.Text = Convert.ToString(k + 1);
                ChartGrid.Children.Add(text);

                text = new TextBlock();
                text.FontSize = fontSettings.TextSize23;
                text.FontFamily = fontSettings.TextFamily23;
                text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(text, i);
                Grid.SetColumn(text, 1);
                text.HorizontalAlignment = HorizontalAlignment.Left;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                text.Text = aizs[k];
                ChartGrid.Children.Add(text);
            }

            // Same separator sequence as the other two-column table; here i + 1 is 10 and the last
            // row index is 9.
            int a = 1;
            AddVerticalSeparators(ref ChartGrid, 0, i + 1, a);

            int[] rows = new int[1];
            AddHorizontalSeparators(ref ChartGrid, rows, a + 1, 1);

            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, a + 1, i);
        }

        /// <summary>
        /// Single column with no header: six rows of NakshatraNames3 in the fixed order 0, 9, 18,
        /// 8, 17, 26, two runs stepping by 9. Index 26 means the array needs at least 27 entries.
        /// </summary>
        private void BuildNakshatraTable2()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox box = new Viewbox();
            box.Stretch = Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock text;

            int i = -1;
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchMuhutatTableHead"), ref resources);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize23;
            text.FontFamily = fontSettings.TextFamily23;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = NakshatraNames3[0];
            ChartGrid.Children.Add(text);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize23;
            text.FontFamily = fontSettings.TextFamily23;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = NakshatraNames3[9];
            ChartGrid.Children.Add(text);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize23;
            text.FontFamily = fontSettings.TextFamily23;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = NakshatraNames3[18];
            ChartGrid.Children.Add(text);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize23;
            text.FontFamily = fontSettings.TextFamily23;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = NakshatraNames3[8];
            ChartGrid.Children.Add(text);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize23;
            text.FontFamily = fontSettings.TextFamily23;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = NakshatraNames3[17];
            ChartGrid.Children.Add(text);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize23;
            text.FontFamily = fontSettings.TextFamily23;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = NakshatraNames3[26];
            ChartGrid.Children.Add(text);

            // With one column, a is 0 and no vertical or header separators are requested.
            // Horizontal separators start at row 0 because there is no header row, and i is 5
            // here.
            int a = 0;
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, a + 1, i);
        }

        /// <summary>
        /// Single column with no header: five rows holding NakshatraNames3[22] through [26] in
        /// order, with i ending at 4. The last entry is the same one that closes
        /// BuildNakshatraTable2.
        /// </summary>
        private void BuildHeadingTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox box = new Viewbox();
            box.Stretch = Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock text;

            int i = -1;
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchMuhutatTableHead"), ref resources);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize23;
            text.FontFamily = fontSettings.TextFamily23;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = NakshatraNames3[22];
            ChartGrid.Children.Add(text);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize23;
            text.FontFamily = fontSettings.TextFamily23;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = NakshatraNames3[23];
            ChartGrid.Children.Add(text);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize23;
            text.FontFamily = fontSettings.TextFamily23;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = NakshatraNames3[24];
            ChartGrid.Children.Add(text);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize23;
            text.FontFamily = fontSettings.TextFamily23;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = NakshatraNames3[25];
            ChartGrid.Children.Add(text);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            text = new TextBlock();
            text.FontSize = fontSettings.TextSize23;
            text.FontFamily = fontSettings.TextFamily23;
            text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(text, i);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            text.Text = NakshatraNames3[26];
            ChartGrid.Children.Add(text);

            // Same call as in BuildNakshatraTable2: start row 0, one column, last row index i,
            // which is 4 here.
            int a = 0;
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, a + 1, i);
        }
        #endregion
    }
}

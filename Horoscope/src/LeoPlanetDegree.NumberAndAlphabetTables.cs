/*
 * Builds one of five tables inside the shared ChartGrid of the LeoPlanetDegree control: a
 * four-column table computed from a fixed multiplier, a 13-column table read from
 * DallaRa.GlobalFunction.Lk, a label and number table from resource strings, a nine-row planet
 * name list, and a four-column table from fixed arrays. Each builder first empties ChartGrid and
 * defines its columns and rows. It then places one TextBlock per cell with Grid.SetRow and
 * Grid.SetColumn, and ends by passing its row count and last column index to the separator
 * helpers. The builders share ChartGrid, TextFontSize, fontSettings, resources and the margins,
 * and no builder reads anything another one sets. Each call therefore replaces the table drawn
 * before it, whatever the order of calls. The size of the number cells follows SignIndex, with 0
 * and 11 getting the larger size.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Management;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Draws a heading row and 100 computed rows in four columns. For row n, the product n
        /// times 1.256363 is split three ways: column 1 gets its whole part modulo 7, column 2 gets
        /// the fraction times 24, truncated, and column 3 gets the fraction left after that, times
        /// 60, rounded to one decimal.
        /// </summary>
        private void BuildDegreeHeader()
        {
            ChartGrid.Children.Clear();

            ChartGrid.Children.Clear();
            // Row and column definitions are cleared as well as children because every builder
            // appends new ones; keeping them would lay this table out inside the previous table's
            // rows and columns.
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock tb;
            // Holds the current row index despite its name; starting at -1 makes the first
            // increment give row 0.
            int _col_count = -1;

            // Row 0 is the heading; its labels use the heading font and ThemeColor03 rather than
            // the cell font.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            _col_count++;
            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tb, _col_count);
            Grid.SetColumn(tb, 0);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // ExpandTemplateSegments returns an array of segments from the resource string, and
            // only the first one is used as this label.
            tb.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Year1"), ref resources)[0];
            ChartGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tb, _col_count);
            Grid.SetColumn(tb, 1);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Day1"), ref resources)[0];
            ChartGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tb, _col_count);
            Grid.SetColumn(tb, 2);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[0];
            ChartGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tb, _col_count);
            Grid.SetColumn(tb, 3);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Columns 2 and 3 take segments 0 and 2 of the same GhatiStrings resource, so that
            // resource must expand to at least three segments.
            tb.Text = GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[2];
            ChartGrid.Children.Add(tb);

            string sno = "";
            double tdbl;
            // SignIndex 0 and 11 use TextSize23, and every other value uses it minus 3. The cast
            // to int drops any fraction, so a size of 20.5 gives 20 or 17.
            switch (SignIndex)
            {
                case 0:
                case 11:
                    TextFontSize = (int)fontSettings.TextSize23;
                    break;
                default:
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);
                    break;
            }

            // Adds rows 1 to 100 below the heading, so _col_count ends at 100, which the separator
            // calls at the end rely on.
            for (var i = 0; i < 100; i++)
            {
                // A row definition is added before the row's cells, so Grid.SetRow never refers to
                // a row that is not yet defined.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                _col_count++;
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Column 0 shows n = i + 1, the same n that is multiplied below.
                tb.Text = (i + 1).ToString();
                ChartGrid.Children.Add(tb);

                // The modulo is applied to the double and then truncated. For n = 1, tdbl is
                // 1.256363, giving 1. For n = 6, tdbl is 7.538178, and 7.538178 % 7 truncates to
                // 0, so column 1 wraps back to 0 after 6.
                tdbl = (1.256363 * (i + 1));
                sno = Convert.ToString((int)(tdbl % 7));
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = sno;
                ChartGrid.Children.Add(tb);

                // Removing the whole part of tdbl, not of the modulo result, leaves only the
                // fraction. For n = 1 that is 0.256363, and times 24 it gives 6.152712.
                tdbl -= (int)(tdbl);
                tdbl *= 24;
                // The fraction lies in [0, 1), so the truncated hour-style value in column 2 is
                // between 0 and 23; for n = 1 it shows 6.
                sno = Convert.ToString((int)(tdbl));

                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = sno;
                ChartGrid.Children.Add(tb);

                // The same step on 6.152712 leaves 0.152712, and times 60 that gives 9.16272,
                // shown as 9.2 for n = 1.
                tdbl -= (int)(tdbl);
                tdbl *= 60;
                // Math.Round rounds midpoints to even by default, and Convert.ToString uses the
                // current culture, so the decimal separator follows the locale.
                sno = Convert.ToString(Math.Round(tdbl, 1));

                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, 3);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = sno;
                ChartGrid.Children.Add(tb);

            }

            // lastColumn is the index of the last column. The separator helpers get lastColumn + 1 columns and
            // _col_count + 1 rows, so the lines cover the heading row and all 100 data rows.
            int lastColumn = 3;
            // After the loop _col_count is 100, so the vertical lines span 101 rows.
            AddVerticalSeparators(ref ChartGrid, 0, _col_count + 1, lastColumn);
            // The heading row 0 gets its own call, and the lines for the data rows 1 to 100 come
            // from the next call.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, _col_count);
        }
        /// <summary>
        /// Fills ChartGrid with 120 rows of 13 columns. Column 0 is the row number and columns 1 to
        /// 12 are read in order from DallaRa.GlobalFunction.Lk. There is no heading row, so row 0
        /// is already data.
        /// </summary>
        private void BuildDegreeTable()
        {
            ChartGrid.Children.Clear();

            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;

            // Thirteen columns: one for the row number and twelve for that row's values.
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
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock tb;
            int _col_count = -1;

            // Same SignIndex rule as the other builders: 0 and 11 get the full TextSize23, all
            // others get 3 less.
            switch (SignIndex)
            {
                case 0:
                case 11:
                    TextFontSize = (int)fontSettings.TextSize23;
                    break;
                default:
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);
                    break;
            }
            // mgt first receives the row number and is then reset to 1 for each row, where it
            // becomes the column index for the twelve values.
            int mgt = 0;
            for (var i = 0; i < 120; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                _col_count++;
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                int tttt = i + 1;
                // The value stored in mgt here is overwritten two lines later; the text shown is i
                // + 1, so rows read 1 to 120.
                tb.Text = (mgt = tttt).ToString();
                ChartGrid.Children.Add(tb);
                mgt = 1;
                // Row i reads the twelve consecutive entries i * 12 to i * 12 + 11; for i = 2 that
                // is Lk[24] to Lk[35] in columns 1 to 12. The last row reads up to index 1439, so
                // Lk must hold at least 1440 entries.
                for (int j = i * 12; j <= (i * 12) + 11; j++)
                {
                    tb = new TextBlock();
                    tb.FontSize = TextFontSize;
                    tb.FontFamily = fontSettings.TextFamily25;
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tb, _col_count);
                    Grid.SetColumn(tb, mgt);
                    // Values are centered in their cells, while the row number in column 0 is left
                    // aligned.
                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = DallaRa.GlobalFunction.Lk[j].ToString();
                    ChartGrid.Children.Add(tb);
                    ++mgt;
                }
            }
            // lastColumn is the index of the last column, 12, so the separators span all 13 columns.
            int lastColumn = 12;
            // _col_count is 119 after the loop, so the vertical lines cover all 120 rows.
            AddVerticalSeparators(ref ChartGrid, 0, _col_count + 1, lastColumn);
            // Row 0 is passed on its own, and rows 1 to 119 are passed to the following call.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, _col_count);
        }
        /// <summary>
        /// Lays out two resource string lists as label and number pairs in columns of 12 rows.
        /// Entry i of z1 goes in column mm and entry i of z2 in column mm + 1. After every twelfth
        /// entry the row restarts at 0 and mm moves two columns right, so z2 must have at least as
        /// many segments as z1.
        /// </summary>
        private void BuildAlphabetTable()
        {
            ChartGrid.Children.Clear();

            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            string[] z1, z2;
            // z1 holds the labels and z2 the matching numbers, paired by index.
            z1 = GlobalState.ExpandTemplateSegments(resources.GetString("TablesNumAlphabetStr"), ref resources);
            z2 = GlobalState.ExpandTemplateSegments(resources.GetString("TablesNumAlphabetNo"), ref resources);
            // Eight columns hold four label and number pairs, room for 48 entries; six columns
            // hold three pairs, room for 36.
            int ii = 7;
            // At most three groups of 12, which means 36 or fewer entries, selects the
            // six-column layout with ii = 5. Otherwise eight columns are created with ii = 7. ii
            // is passed to the separators as the last column index.
            if (z1.Length <= 36)
            {
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ii = 5;
            }
            else
            {
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ii = 7;
            }

            TextBlock tb;
            int _col_count = -1;

            // The row count is fixed at 12, one row per entry in a group, whatever the number of
            // entries.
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
            ChartGrid.RowDefinitions.Add(new RowDefinition());


            byte i = 0;
            switch (SignIndex)
            {
                case 0:
                case 11:
                    TextFontSize = (int)fontSettings.TextSize23;
                    break;
                default:
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);
                    break;
            }
            // mm is the column of the current label, and its number goes in column mm + 1.
            int mm = 0;
            for (i = 0; i < z1.Length; i++)
            {
                _col_count++;
                tb = new TextBlock();
                // Labels use the fixed TextSize21 and TextFamily21, while numbers use
                // TextFontSize, so only the numbers follow SignIndex.
                tb.FontSize = fontSettings.TextSize21;
                tb.FontFamily = fontSettings.TextFamily21;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, mm);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The label gets 10 extra right margin and the number 20, which adds space inside
                // each pair and more between pairs.
                tb.Margin = new Thickness(marginLeft, 0, marginRight + 10, 0);
                tb.Text = z1[i];
                ChartGrid.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, mm + 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight + 20, 0);
                tb.Text = z2[i];
                ChartGrid.Children.Add(tb);
                // Example: at i = 11, the twelfth entry, the test passes, so _col_count returns to
                // -1 and mm becomes 2. Entry i = 12 then lands in row 0, columns 2 and 3.
                if ((i + 1) % 12 == 0 && i > 1)
                {
                    _col_count = -1;
                    mm = mm + 2;
                }
            }
            // Vertical lines cover the 12 rows up to column ii, the last column index of the
            // layout chosen above.
            AddVerticalSeparators(ref ChartGrid, 0, 12, ii);
            // There is no heading row here, so the horizontal lines start at row 0 and end at row
            // 11.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, ii + 1, 11);
        }
        /// <summary>
        /// Lists the numbers 1 to 9 in column 0, each with the matching name from the
        /// AstroNumPlanetNm segments in column 1.
        /// </summary>
        private void BuildPlanetList()
        {
            ChartGrid.Children.Clear();

            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;


            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // NumberPlanetNames must expand to at least 9 names, because row i shows NumberPlanetNames[i - 1].
            NumberPlanetNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroNumPlanetNm"), ref resources);

            TextBlock tb;
            int _col_count = -1;
            // This table bases TextFontSize on TextSize21 rather than TextSize23, with the same
            // reduction of 3 outside SignIndex 0 and 11.
            switch (SignIndex)
            {
                case 0:
                case 11:
                    TextFontSize = (int)fontSettings.TextSize21;
                    break;
                default:
                    TextFontSize = (int)(fontSettings.TextSize21 - 3);
                    break;
            }
            // i starts at 1 while _col_count starts at 0, so row i - 1 shows number i.
            for (byte i = 1; i <= 9; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                _col_count++;
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight + 10, 0);
                tb.Text = (i).ToString();
                ChartGrid.Children.Add(tb);

                tb = new TextBlock();
                // Names use the fixed TextSize23 and TextFamily23, so only the number column
                // follows SignIndex.
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Names are left aligned with 10 extra left margin, while the numbers beside them
                // are centered.
                tb.Margin = new Thickness(marginLeft + 10, 0, marginRight, 0);
                tb.Text = NumberPlanetNames[i - 1];
                ChartGrid.Children.Add(tb);
            }

            // lastColumn = 1 is the last column index. There is no heading row, so horizontal lines
            // start at row 0.
            int lastColumn = 1;

            // _col_count is 8 after the loop, so the lines span all nine rows.
            AddVerticalSeparators(ref ChartGrid, 0, _col_count + 1, lastColumn);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, lastColumn + 1, _col_count);
        }
        /// <summary>
        /// Builds a four-column table with a heading row from HeaderLabels, a second row that
        /// repeats HeaderLabels[0] over columns 1 to 3, and nine data rows numbered 1 to 9. Each
        /// data row shows two values from lI2, two from lI3 and four from lI4, joined with commas.
        /// </summary>
        private void BuildPanchTable()
        {
            ChartGrid.Children.Clear();

            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // HeaderLabels must expand to at least four segments, since the heading reads indexes
            // 0 to 3.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchNumerologyTableSubSub2"), ref resources);

            TextBlock tb;
            int _col_count = -1;
            // The heading takes row 0, the repeated label row takes row 1, and the data rows take
            // rows 2 to 10.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            _col_count++;
            byte i = 0;
            byte j = 0;
            string t = "";
            // Each data row reads two entries from lI2 and from lI3 and four from lI4, so the 18,
            // 18 and 36 entries match the nine rows exactly.
            ushort[] lI2 = new ushort[] { 4, 8, 7, 9, 6, 9, 1, 8, 3, 9, 3, 9, 2, 6, 1, 4, 3, 6 };
            ushort[] lI3 = new ushort[] { 5, 6, 5, 8, 4, 8, 3, 5, 2, 4, 1, 8, 1, 9, 3, 6, 1, 7 };
            ushort[] lI4 = new ushort[] { 2, 3, 7, 9, 1, 3, 4, 6, 1, 2, 5, 7, 2, 6, 7, 9, 1, 6, 7, 8, 2, 4, 5, 7, 3, 4, 5, 8, 2, 5, 7, 9, 2, 4, 5, 8 };

            for (i = 0; i < 4; i++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, i);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[i];
                ChartGrid.Children.Add(tb);
            }
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            _col_count++;

            // Column 0 of row 1 stays empty, and columns 1 to 3 all show HeaderLabels[0].
            for (i = 1; i < 4; i++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, i);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[0];
                ChartGrid.Children.Add(tb);
            }

            // Same SignIndex size rule as the other tables; it applies only to the data rows, not
            // to the two heading rows.
            switch (SignIndex)
            {
                case 0:
                case 11:
                    TextFontSize = (int)fontSettings.TextSize23;
                    break;
                default:
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);
                    break;
            }
            // j is both the row label and, as j - 1, the block index into the three arrays.
            for (j = 1; j <= 9; j++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                _col_count++;
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight + 10, 0);
                tb.Text = j.ToString();
                ChartGrid.Children.Add(tb);

                t = "";
                // i is reused after the heading loops, and each for loop resets it to 0.
                for (i = 0; i < 2; i++)
                {
                    // Row j reads indexes (j - 1) * 2 and (j - 1) * 2 + 1, so j = 3 reads lI2[4]
                    // and lI2[5]. Adding a ushort to a string appends its digits.
                    t = t + lI2[((j - 1) * 2 + i)];
                    // Only the first value is followed by a separator, so the text takes the form
                    // "a, b" with no trailing comma.
                    if (i == 0)
                        t = t + ", ";
                }
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight + 10, 0);
                tb.Text = t;
                ChartGrid.Children.Add(tb);

                t = string.Empty;
                for (i = 0; i < 2; i++)
                {
                    t = t + lI3[((j - 1) * 2 + i)];
                    if (i == 0)
                        t = t + ", ";
                }
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight + 10, 0);
                tb.Text = t;
                ChartGrid.Children.Add(tb);

                t = string.Empty;
                for (i = 0; i < 4; i++)
                {
                    // Row j reads lI4 from (j - 1) * 4 to (j - 1) * 4 + 3; row 9 ends at index 35,
                    // the last entry.
                    t = t + lI4[(j - 1) * 4 + i];
                    // i < 3 adds a separator after each of the first three values only.
                    if (i < 3)
                        t = t + ", ";
                }
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, _col_count);
                Grid.SetColumn(tb, 3);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = t;
                ChartGrid.Children.Add(tb);
            }

            int lastColumn = 3;

            // _col_count is 10 after the loop, so the vertical lines span 11 rows, including both
            // heading rows.
            AddVerticalSeparators(ref ChartGrid, 0, _col_count + 1, lastColumn);
            // Row 1, the repeated label row, gets its own horizontal line, and the next call
            // handles the data rows 2 to 10.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 1 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, lastColumn + 1, _col_count);
        }
    }
}

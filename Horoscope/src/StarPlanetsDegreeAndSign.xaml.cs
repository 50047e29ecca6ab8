/*
 * Fills the shared ChartGrid with one of several tables, chosen by which Build method is called.
 * Each method clears the grid's children, rows and columns, so a call replaces whatever table was
 * there before. Most tables have two columns, a label or 1-based ordinal column and a value
 * column, with one TextBlock pair per row. Every method then draws separators from the final row
 * count. All of them share ChartGrid, TextFontSize, fontSettings, marginLeft, marginRight and
 * SignIndex, and the SignIndex test that shrinks one column's font. BuildDegreeTable2 differs: it
 * builds a header row, a heading column and three value columns of formatted degree strings.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Builds a two-column table with one row per RasiNames entry: the name on the left and the
        /// string at the same index of arrDegree on the right. Unlike the ordinal tables below, the
        /// SignIndex-dependent size goes to the value column, not the label column.
        /// </summary>
        private void BuildPlanetTable4()
        {
            // Children, rows and columns are all cleared so the rebuild starts from an empty grid.
            // Without clearing RowDefinitions, a second call would add 12 more rows below the old
            // ones and shift nothing back to row 0.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox objViewbox = new Viewbox();
            objViewbox.Stretch = Stretch.Uniform;

            // A ColumnDefinition with no width set defaults to one star, so the two columns split
            // the grid's width equally.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock objTextBlock;
            // Starting at -1 lets the increment at the top of each pass yield row 0 first. After
            // the loop iRow holds the last row index, and it stays -1 if RasiNames is empty.
            int iRow = -1;

            // This array is read by the same index as RasiNames, so RasiNames must have at most 12
            // entries or arrDegree[ix] goes out of range.
            string[] arrDegree = new string[] { "7", "10", "8", "4", "10", "5", "7", "8", "9", "5", "11", "12" };
            byte ix;

            // Signs 0 and 11 get the full size and every other sign gets 3 less; the cast
            // truncates, so a size of 20.6 gives 20 or 17. Here the base is TextSize23, and the
            // result applies only to the value column.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize23;
            else TextFontSize = (int)(fontSettings.TextSize23 - 3);

            for (ix = 0; ix < RasiNames.Length; ix++)
            {
                // The row definition is added before the blocks are placed, so the index set by
                // Grid.SetRow always names a row that already exists.
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                iRow++;

                objTextBlock = new TextBlock();
                // The name column uses TextSize21 directly and ignores the SignIndex rule.
                objTextBlock.FontSize = fontSettings.TextSize21;
                objTextBlock.FontFamily = fontSettings.TextFamily21;
                // The brush is built from the theme colour as it stands at build time, so a later
                // theme change shows only after the table is rebuilt.
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 0);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = RasiNames[ix];

                ChartGrid.Children.Add(objTextBlock);

                objTextBlock = new TextBlock();
                // The value column takes the SignIndex-dependent size computed above.
                objTextBlock.FontSize = TextFontSize;
                objTextBlock.FontFamily = fontSettings.TextFamily25;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 1);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = arrDegree[ix];

                ChartGrid.Children.Add(objTextBlock);
            }

            // iHeight is one less than the column count, so iHeight + 1 passes 2 for this
            // two-column table.
            int iHeight = 1;
            // These calls use the final iRow, so they must run after the loop. With 12 names the
            // row count passed is iRow + 1 = 12, and with no names it is 0.
            AddVerticalSeparators(ref ChartGrid, 0, iRow + 1, iHeight);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, iHeight + 1, iRow);
        }

        /// <summary>
        /// Builds a two-column table with one row per KarakaTitles entry: a 1-based ordinal on the
        /// left and the title on the right.
        /// </summary>
        private void BuildHouseTable2()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox objViewbox = new Viewbox();
            objViewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock objTextBlock;
            int iRow = -1;

            // Here TextFontSize comes from TextSize21 and sizes the ordinal column. The title
            // column uses the fixed TextSize23, which is the reverse of BuildPlanetTable4.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize21;
            else TextFontSize = (int)(fontSettings.TextSize21 - 3);

            // The row count follows KarakaTitles.Length, so the grid grows or shrinks with that
            // array.
            for (byte ix = 0; ix < KarakaTitles.Length; ix++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                iRow++;

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = TextFontSize;
                objTextBlock.FontFamily = fontSettings.TextFamily25;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 0);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                // ix + 1 is computed as an int, so index 0 shows "1" and the ordinals run from 1
                // to the array length.
                objTextBlock.Text = Convert.ToString(ix + 1);

                ChartGrid.Children.Add(objTextBlock);

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = fontSettings.TextSize23;
                objTextBlock.FontFamily = fontSettings.TextFamily23;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 1);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = KarakaTitles[ix];

                ChartGrid.Children.Add(objTextBlock);
            }

            int iHeight = 1;
            AddVerticalSeparators(ref ChartGrid, 0, iRow + 1, iHeight);
            // As in the other two-column tables, iRow + 1 is the number of rows built and iHeight
            // + 1 is the number of columns.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, iHeight + 1, iRow);
        }

        /// <summary>
        /// Builds the same two-column ordinal layout over AvasthaTitles: the number on the left and
        /// the title on the right.
        /// </summary>
        private void BuildSignTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox objViewbox = new Viewbox();
            objViewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock objTextBlock;
            int iRow = -1;

            // TextFontSize, a field shared with every other Build method, is overwritten here, so
            // whichever table was built last decides its value.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize21;
            else TextFontSize = (int)(fontSettings.TextSize21 - 3);

            // One row is built per AvasthaTitles entry; an empty array leaves a grid with columns
            // but no rows.
            for (byte ix = 0; ix < AvasthaTitles.Length; ix++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                iRow++;

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = TextFontSize;
                objTextBlock.FontFamily = fontSettings.TextFamily25;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 0);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                // The ordinal is 1-based, so row 0 shows "1".
                objTextBlock.Text = Convert.ToString(ix + 1);

                ChartGrid.Children.Add(objTextBlock);

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = fontSettings.TextSize23;
                objTextBlock.FontFamily = fontSettings.TextFamily23;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 1);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = AvasthaTitles[ix];

                ChartGrid.Children.Add(objTextBlock);
            }

            int iHeight = 1;
            AddVerticalSeparators(ref ChartGrid, 0, iRow + 1, iHeight);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, iHeight + 1, iRow);
        }

        /// <summary>
        /// Builds a fixed seven-row table of ordinals 1 to 7 beside KarakaSubLabels. The row count
        /// does not follow the array length, so KarakaSubLabels must hold at least 7 entries.
        /// </summary>
        private void BuildDayTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox objViewbox = new Viewbox();
            objViewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock objTextBlock;
            int iRow = -1;

            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize21;
            else TextFontSize = (int)(fontSettings.TextSize21 - 3);

            // The counter runs from 1 to 7 inclusive, so it serves directly as the displayed
            // ordinal.
            for (byte ix = 1; ix <= 7; ix++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                iRow++;

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = TextFontSize;
                objTextBlock.FontFamily = fontSettings.TextFamily25;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 0);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                // ix is already 1-based here, so no + 1 is added as in the other tables.
                objTextBlock.Text = ix.ToString();

                ChartGrid.Children.Add(objTextBlock);

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = fontSettings.TextSize23;
                objTextBlock.FontFamily = fontSettings.TextFamily23;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 1);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                // ix - 1 maps ordinal 1 back to array index 0, and ordinal 7 to index 6.
                objTextBlock.Text = KarakaSubLabels[ix - 1];

                ChartGrid.Children.Add(objTextBlock);
            }

            int iHeight = 1;
            AddVerticalSeparators(ref ChartGrid, 0, iRow + 1, iHeight);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, iHeight + 1, iRow);
        }

        /// <summary>
        /// Builds the two-column ordinal layout over SecondaryAvasthaLabels, with the row count
        /// taken from that array.
        /// </summary>
        private void BuildAspectTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox objViewbox = new Viewbox();
            objViewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock objTextBlock;
            int iRow = -1;

            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize21;
            else TextFontSize = (int)(fontSettings.TextSize21 - 3);

            for (byte ix = 0; ix < SecondaryAvasthaLabels.Length; ix++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                iRow++;

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = TextFontSize;
                objTextBlock.FontFamily = fontSettings.TextFamily25;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 0);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                // The 1-based ordinal goes in the left column in the SignIndex-dependent size; the
                // label goes on the right in TextSize23.
                objTextBlock.Text = Convert.ToString(ix + 1);

                ChartGrid.Children.Add(objTextBlock);

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = fontSettings.TextSize23;
                objTextBlock.FontFamily = fontSettings.TextFamily23;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 1);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = SecondaryAvasthaLabels[ix];

                ChartGrid.Children.Add(objTextBlock);
            }

            int iHeight = 1;
            AddVerticalSeparators(ref ChartGrid, 0, iRow + 1, iHeight);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, iHeight + 1, iRow);
        }

        /// <summary>
        /// Builds the two-column ordinal layout over TertiaryAvasthaLabels, with the row count
        /// taken from that array.
        /// </summary>
        private void BuildElementTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox objViewbox = new Viewbox();
            objViewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock objTextBlock;
            int iRow = -1;

            // Same SignIndex rule as the other ordinal tables: sign 0 or 11 keeps TextSize21, and
            // any other sign uses 3 less, truncated to int.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize21;
            else TextFontSize = (int)(fontSettings.TextSize21 - 3);

            for (byte ix = 0; ix < TertiaryAvasthaLabels.Length; ix++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                iRow++;

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = TextFontSize;
                objTextBlock.FontFamily = fontSettings.TextFamily25;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 0);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = Convert.ToString(ix + 1);

                ChartGrid.Children.Add(objTextBlock);

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = fontSettings.TextSize23;
                objTextBlock.FontFamily = fontSettings.TextFamily23;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 1);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = TertiaryAvasthaLabels[ix];

                ChartGrid.Children.Add(objTextBlock);
            }

            int iHeight = 1;
            AddVerticalSeparators(ref ChartGrid, 0, iRow + 1, iHeight);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, iHeight + 1, iRow);
        }

        /// <summary>
        /// Builds a fixed eleven-row ordinal table from RowOrdinals. The length of RowOrdinals is
        /// not checked, so it must hold at least 11 entries.
        /// </summary>
        private void BuildNodeTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox objViewbox = new Viewbox();
            objViewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock objTextBlock;
            int iRow = -1;

            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize21;
            else TextFontSize = (int)(fontSettings.TextSize21 - 3);

            // The bound 11 is fixed, so the table always has 11 rows whatever RowOrdinals
            // contains.
            for (byte ix = 0; ix < 11; ix++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                iRow++;

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = TextFontSize;
                objTextBlock.FontFamily = fontSettings.TextFamily25;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 0);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                // Shows 1 to 11, one higher than the array index read on the right.
                objTextBlock.Text = Convert.ToString(ix + 1);

                ChartGrid.Children.Add(objTextBlock);

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = fontSettings.TextSize23;
                objTextBlock.FontFamily = fontSettings.TextFamily23;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 1);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = RowOrdinals[ix];

                ChartGrid.Children.Add(objTextBlock);
            }

            int iHeight = 1;
            AddVerticalSeparators(ref ChartGrid, 0, iRow + 1, iHeight);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, iHeight + 1, iRow);
        }

        /// <summary>
        /// Builds a two-column ordinal table whose rows come from a resource string split into
        /// segments at run time rather than from a field array.
        /// </summary>
        private void BuildAyanamsaTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox objViewbox = new Viewbox();
            objViewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock objTextBlock;
            int iRow = -1;

            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize21;
            else TextFontSize = (int)(fontSettings.TextSize21 - 3);

            // The row count equals the length of the array returned for resource "AstroArudhaNm".
            // resources is passed by ref, so the helper may replace the field's reference, and
            // later uses of resources see that.
            string[] arrTemp = GlobalState.ExpandTemplateSegments(resources.GetString("AstroArudhaNm"), ref resources);

            // The counter is checked against arrTemp.Length before each pass, so an empty result
            // builds no rows.
            for (byte ix = 0; ix < arrTemp.Length; ix++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                iRow++;

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = TextFontSize;
                objTextBlock.FontFamily = fontSettings.TextFamily25;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 0);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = Convert.ToString(ix + 1);

                ChartGrid.Children.Add(objTextBlock);

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = fontSettings.TextSize23;
                objTextBlock.FontFamily = fontSettings.TextFamily23;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 1);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = arrTemp[ix];

                ChartGrid.Children.Add(objTextBlock);
            }

            int iHeight = 1;
            AddVerticalSeparators(ref ChartGrid, 0, iRow + 1, iHeight);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, iHeight + 1, iRow);
        }

        /// <summary>
        /// Builds a four-column table. Row 0 is a header row, column 0 holds 12 aizh headings, and
        /// columns 1 to 3 each hold one PlanetNames header over 12 formatted EventTimes values.
        /// </summary>
        private void BuildDegreeTable2()
        {
            // strValue is reused: first it holds each column's header name, then it receives each
            // formatted value through the out parameter.
            string strValue = "";

            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox objViewbox = new Viewbox();
            objViewbox.Stretch = Stretch.Uniform;

            // Four equal star columns: column 0 for the row headings and columns 1 to 3 for the
            // three data sets.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock objTextBlock;
            int iRow = -1;

            // The header row is added before the loop and iRow moves to 0, so the headings land in
            // rows 1 to 12. The cell at row 0, column 0 stays empty.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            iRow++;

            byte jx = 0;
            byte ix = 0;

            // The bound is fixed at 12, so aizh must hold at least 12 entries.
            for (ix = 0; ix < 12; ix++)  // Row headings
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                iRow++;

                objTextBlock = new TextBlock();
                // The headings use their own fixed TextSize22, TextFamily22 and ThemeColor03
                // rather than TextFontSize.
                objTextBlock.FontSize = fontSettings.TextSize22;
                objTextBlock.FontFamily = fontSettings.TextFamily22;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, 0);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = aizh[ix];

                ChartGrid.Children.Add(objTextBlock);
            }

            // The data font size is chosen only after the row headings are built, because the
            // headings use TextSize22 and never read TextFontSize.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize23;
            else TextFontSize = (int)(fontSettings.TextSize23 - 3);

            iRow = -1;

            // jx selects the data set and is shifted by one for the grid, so jx 0 fills column 1
            // and jx 2 fills column 3.
            for (jx = 0; jx < 3; jx++)  // Column data
            {
                // iRow is reset to 0 for each data column, so each header sits in row 0 and its 12
                // values in rows 1 to 12. After the last column iRow is 12.
                iRow = 0;
                // PlanetNames must hold at least 3 entries, one header per data column.
                strValue = PlanetNames[jx];

                objTextBlock = new TextBlock();
                objTextBlock.FontSize = TextFontSize;
                objTextBlock.FontFamily = fontSettings.TextFamily25;
                objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(objTextBlock, iRow);
                Grid.SetColumn(objTextBlock, jx + 1);
                objTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                objTextBlock.Text = strValue;

                ChartGrid.Children.Add(objTextBlock);

                for (ix = 0; ix < 12; ix++)
                {
                    iRow++;

                    // EventTimes is indexed column first, then row, so it needs at least 3 inner
                    // arrays of at least 12 values each. The formatter writes its text into
                    // strValue, overwriting the header name used above.
                    degreeFormatter.FormatDegreeMinuteSecond(EventTimes[jx][ix], out strValue);

                    objTextBlock = new TextBlock();
                    objTextBlock.FontSize = TextFontSize;
                    objTextBlock.FontFamily = fontSettings.TextFamily25;
                    // Values use ThemeColor10, which sets them apart from the ThemeColor05 headers
                    // in row 0.
                    objTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(objTextBlock, iRow);
                    Grid.SetColumn(objTextBlock, jx + 1);
                    objTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    objTextBlock.VerticalAlignment = VerticalAlignment.Center;
                    objTextBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                    objTextBlock.Text = strValue;

                    ChartGrid.Children.Add(objTextBlock);
                }
            }

            // iHeight + 1 = 4 matches the four columns, and iRow + 1 = 13 counts the header row
            // plus the 12 data rows.
            int iHeight = 3;
            AddVerticalSeparators(ref ChartGrid, 0, iRow + 1, iHeight);

            // A one-element array holding 0 is passed with the column count 4 and the value 1.
            int[] arrColumnList = new int[] { 0 };
            AddHorizontalSeparators(ref ChartGrid, arrColumnList, iHeight + 1, 1);

            // Unlike the two-column tables, this call starts from 1 rather than 0, and it runs up
            // to the final iRow of 12.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, iHeight + 1, iRow);
        }
    }
}

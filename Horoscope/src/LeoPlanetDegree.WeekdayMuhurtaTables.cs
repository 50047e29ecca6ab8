/*
 * Rebuilds ChartGrid from scratch as one of five text tables; each builder first clears the grid's
 * children, rows and columns, so whichever one runs last decides what is shown. Every builder
 * follows the same path: expand a resource string into segments with
 * GlobalState.ExpandTemplateSegments, fill row 0 with headings, then add one RowDefinition per
 * data row while rowIndex tracks the newest row, placing TextBlocks styled from fontSettings and
 * GlobalState.FontScheme. Cell text comes from class-level name arrays, either picked by index or
 * reached by stepping through positions with wraparound arithmetic. Each builder ends by passing
 * its final rowIndex and column count to the separator helpers, so those calls must stay after the
 * last row is added. HeaderLabels and TextFontSize are class fields that these builders overwrite.
 */
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        #region Method
        /// <summary>
        /// Rebuilds ChartGrid as a two-column table of ten rows. Row 0 is a title spanning both
        /// columns and row 1 holds the two column headings. Rows 2 to 8 each pair a weekday label
        /// with a nakshatra name, and row 9 is a closing line spanning both columns. rowIndex
        /// starts at -1 and is raised each time a RowDefinition is added, so it names the row just
        /// created.
        /// </summary>
        void BuildPanchYogaTable2()
        {
            ChartGrid.Children.Clear();

            ChartGrid.Children.Clear();
            // Rows and columns are cleared along with the children so that the previous table's
            // definitions do not remain and row numbering starts again at 0.
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());


            TextBlock textBlock;

            int rowIndex = -1;

            // HeaderLabels is a class field shared with the other builders, and each builder
            // overwrites it, so its segments belong only to the table built most recently. This
            // method reads segments 0 and 1.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchSarvarsidhiYoga"), ref resources);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;
            byte dayIndex = 0;


            // Holds one 1-based nakshatra number per weekday row. The lookup subtracts 1, so the
            // first entry, 10, reads NakshatraNames3[9]. The entries range from 3 to 19, so
            // NakshatraNames3 needs at least 19 names.
            ushort[] yogaNakshatras = new ushort[7] {10, 16, 6, 19, 3, 4, 13};
            // Only the first segment of the expanded string is used, as the title.
            string text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaDtlNm"), ref resources)[0];
            // This must expand to at least three segments because the closing row joins segments 0
            // and 2 with a space.
            string[] natureNames = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYogaNatureNm"), ref resources);

            // Heading cells use the 22 font set with ThemeColor03, column 0 labels use the 21 set
            // with ThemeColor05, and generated values use the 23 set with ThemeColor10. The other
            // builders reuse this scheme, with one exception in BuildWeekdayTable.
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);


            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            // Spanning both columns lets the centered title sit across the whole table width
            // rather than only over column 0.
            System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = text;
            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);


            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);


            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);


            // dayIndex runs from 0 to 6, one grid row per weekday, and indexes both SignNames2 and
            // yogaNakshatras, so each needs at least seven entries.
            dayIndex = 0;

            for (; dayIndex < 7; dayIndex++)
            {

                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex = rowIndex + 1;

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = SignNames2[dayIndex];
                ChartGrid.Children.Add(textBlock);


                // The 1-based table value is converted to a 0-based array index. For dayIndex 3
                // the entry 19 selects NakshatraNames3[18].
                text = NakshatraNames3[yogaNakshatras[dayIndex] - 1];

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = text;
                ChartGrid.Children.Add(textBlock);



            }

            ///////////////////////////////////////Result
            text = natureNames[0] + " " + natureNames[2];

            // The closing row comes after the seven weekday rows, so it lands at row 9 and spans
            // both columns like the title.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = text;
            ChartGrid.Children.Add(textBlock);

            // lastColumn is the index of the rightmost column, so lastColumn + 1 = 2 is passed
            // below as the column count.
            int lastColumn = 1;
            // Vertical separators start at row 1 because row 0 holds the title that spans both
            // columns. rowIndex is 9 at this point.
            AddVerticalSeparators(ref ChartGrid, 1, rowIndex, lastColumn);
            // Horizontal separators are requested for rows 0, 1 and rowIndex - 1 = 8. The last
            // argument, 3, equals the length of that row list.
            AddHorizontalSeparators(ref ChartGrid, new int[3] { 0, 1, rowIndex-1 }, lastColumn + 1, 3);
            // The start row 2 and the end row rowIndex - 1 = 8 bound the seven weekday rows.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, lastColumn + 1, rowIndex - 1);
        }

        /// <summary>
        /// Rebuilds ChartGrid as a seven-column table with a header row and one row per nakshatra
        /// index from 0 to 26, 28 rows in all. Column 0 names the row's nakshatra. Each of the
        /// other six cells names the nakshatra reached by counting forward from it by one entry of
        /// offsets, wrapping past 26 back to 0.
        /// </summary>
        void BuildMuhurtaTable()
        {
            ChartGrid.Children.Clear();

            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());


            TextBlock textBlock;

            int rowIndex = -1;

            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchMuhutatTableHead"), ref resources);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;

            // Holds one forward distance per data column. Each cell is placed at column
            // offsetIndex + 1, so the length of this array must match the six columns after column
            // 0.
            int[] offsets = new int[6] {3, 5, 8, 9, 12, 19 };

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);


            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);


            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            // The second heading spans columns 1 to 6, so it sits over all six offset columns.
            System.Windows.Controls.Grid.SetColumnSpan(textBlock, 6);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);


            int nakshatraIndex = 0, targetIndex = 0;

            // NakshatraNames2 must hold at least 27 names. The count 27 is also the modulus used
            // for the wrap below.
            for (nakshatraIndex = 0; nakshatraIndex < 27; nakshatraIndex++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex = rowIndex + 1;

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = NakshatraNames2[nakshatraIndex];
                ChartGrid.Children.Add(textBlock);


                for (int offsetIndex = 0; offsetIndex < offsets.Length; offsetIndex++)
                {
                    // A single subtraction of 27 is enough because the largest possible sum is 26
                    // + 19 = 45, which is below 54. For example, nakshatraIndex 20 with offset 12
                    // gives 32, which wraps to 5. With offset 3 it gives 23, which is left
                    // unchanged.
                    if (nakshatraIndex + offsets[offsetIndex] > 26)
                    {
                        targetIndex = nakshatraIndex + offsets[offsetIndex] - 27;
                    }
                    else
                    {
                        targetIndex = nakshatraIndex + offsets[offsetIndex];
                    }

                    textBlock = new TextBlock();
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                    System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                    System.Windows.Controls.Grid.SetColumn(textBlock, offsetIndex + 1);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    textBlock.Text = NakshatraNames2[targetIndex];
                    ChartGrid.Children.Add(textBlock);
                }


            }
            // rowIndex ends at 27: the header row plus 27 nakshatra rows.
            int lastColumn = 6;

            // The per-column start rows are 0 for the first boundary and 1 for the other five,
            // matching the row-0 heading that spans columns 1 to 6. rowIndex + 1 = 28 is the total
            // row count.
            AddVerticalSeparatorsByRow(ref ChartGrid, new int[6] { 0, 1, 1, 1, 1, 1 }, rowIndex + 1, lastColumn);


            // Only row 0 gets a horizontal separator here, across lastColumn + 1 = 7 columns.
            AddHorizontalSeparators(ref ChartGrid, new int[1] { 0 }, lastColumn + 1, 1);
            // The remaining horizontal separators cover rows 1 through rowIndex = 27.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, rowIndex);
        }


        /// <summary>
        /// Rebuilds ChartGrid as a two-column table with a header row and three rows per weekday,
        /// 22 rows in all. Each weekday produces a sequence of 24 aizg names, eight per row. Only
        /// the first of its three rows shows the weekday label in column 0.
        /// </summary>
        void BuildAvakhadaTable()
        {

            ChartGrid.Children.Clear();

            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textBlock;

            int rowIndex = -1;

            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("AvakhadaTablesOptNm"), ref resources);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;


            // Maps a 0-based position to a 1-based aizg index. aizg therefore needs indices 1 to
            // 7, and aizg[0] is never read here.
            int[] nameIndexes = new int[7] { 1, 2, 3, 4, 5, 6, 7 };


            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);


            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // The column 0 heading uses only the first segment of the Day1 string. The column 1
            // heading is HeaderLabels[0], centered.
            textBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Day1"), ref resources)[0];
            ChartGrid.Children.Add(textBlock);



            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);


            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);


            int dayIndex = 0, stepIndex = 0, position = 0;
            string line = "";

            for (dayIndex = 0; dayIndex < 7; dayIndex++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex = rowIndex + 1;

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = SignNames2[dayIndex];
                ChartGrid.Children.Add(textBlock);


                // The walk starts at the weekday's own position. line takes that first name,
                // replacing whatever the previous weekday left in it.
                position = dayIndex;
                line = aizg[nameIndexes[dayIndex]];

                // The 23 steps plus the starting name make 24 names. Steps 0 to 6 add seven names
                // to the starting one, while steps 7 to 14 and 15 to 22 add eight each, so every
                // emitted row carries eight names.
                for (stepIndex = 0; stepIndex < 23; stepIndex++)
                {
                    // Moving back two places and adding 7 when the result is negative is
                    // subtraction mod 7. Because 2 and 7 share no factor, seven steps visit every
                    // position once and then the cycle repeats. For dayIndex 0, positions 0, 5, 3,
                    // 1, 6, 4, 2, 0 give aizg indices 1, 6, 4, 2, 7, 5, 3, 1 for the first row.
                    position = position - 2;
                    if (position < 0)
                    {
                        position = position + 7;
                    }

                    // line is reset to empty after each emitted row, so the next name starts a
                    // fresh row without a leading DateSeparator.
                    if (line == "")
                    {
                        line = aizg[nameIndexes[position]];
                    }
                    else
                    {
                        line = line + DateSeparator + aizg[nameIndexes[position]];
                    }

                    // At step 6 the first eight names are written into the weekday's own row,
                    // beside its label.
                    if (stepIndex == 6)
                    {
                        textBlock = new TextBlock();
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                        System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                        System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                        textBlock.Text = line;
                        ChartGrid.Children.Add(textBlock);
                        line = "";
                    }
                    // At step 14 a new row is added for the second group of eight names, and its
                    // column 0 is left empty.
                    if (stepIndex == 14)
                    {

                        ChartGrid.RowDefinitions.Add(new RowDefinition());
                        rowIndex = rowIndex + 1;

                        textBlock = new TextBlock();
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                        System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                        System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                        textBlock.Text = line;
                        ChartGrid.Children.Add(textBlock);
                        line = "";

                    }

                }


                // The third group, built by steps 15 to 22, is written after the loop into another
                // new row.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex = rowIndex + 1;

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = line;
                ChartGrid.Children.Add(textBlock);

            }

            // After seven weekdays of three rows each plus the header, rowIndex is 21.
            int lastColumn = 1;

            // Vertical separators start at row 0 and cover rowIndex + 1 = 22 rows.
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex+1, lastColumn);
            // Row 0 gets its own horizontal separator across two columns, and the following call
            // covers rows 1 through 21.
            AddHorizontalSeparators(ref ChartGrid, new int[1] { 0 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, rowIndex);
        }

        /// <summary>
        /// Rebuilds ChartGrid as a two-column table of eight rows. A header row is followed by
        /// seven rows, each pairing ajat[dayIndex] with an aspect name chosen through
        /// aspectIndexes.
        /// </summary>
        void BuildWeekdayTable()
        {
            ChartGrid.Children.Clear();

            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textBlock;

            int rowIndex = -1;

            // Reads the same resource string as BuildMuhurtaTable but uses segment 15 as the
            // column 1 heading, so that string must expand to at least 16 segments.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchMuhutatTableHead"), ref resources);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;

            // Each entry picks a tAspects segment for the matching row. The values run from 1 to
            // 7, so aspectNames needs at least eight segments, and segment 0 is never shown.
            int[] aspectIndexes = new int[7] { 7, 1, 6, 4, 5, 3, 2 };
            string[] aspectNames = GlobalState.ExpandTemplateSegments(resources.GetString("tAspects"), ref resources);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);


            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Day1"), ref resources)[0];
            ChartGrid.Children.Add(textBlock);


            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);


            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[15];
            ChartGrid.Children.Add(textBlock);

            // TextFontSize is a class field and keeps this value after the method returns. When
            // SignIndex is 0 or 11 the aspect cells use TextSize23; otherwise they use 3 less. The
            // int cast drops any fraction, so a TextSize23 of 18.5 gives 18 or 15.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            // The bound 6 is inclusive, so ajat must hold at least seven entries.
            for (int dayIndex = 0; dayIndex <= 6; dayIndex++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex = rowIndex + 1;

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = ajat[dayIndex];
                ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                // Unlike the other builders, these value cells use TextFamily25 with the size
                // chosen above instead of the 23 font set.
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // For example, the row for dayIndex 0 shows aspectNames[7], and the row for
                // dayIndex 1 shows aspectNames[1].
                textBlock.Text = aspectNames[aspectIndexes[dayIndex]];
                ChartGrid.Children.Add(textBlock);
            }

            int lastColumn = 1;

            // rowIndex is 7 here, so rowIndex + 1 = 8 rows are covered, with row 0 separated on
            // its own and rows 1 to 7 by the following call.
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[1] { 0 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, rowIndex);
        }

        /// <summary>
        /// Rebuilds ChartGrid as a two-column table with a header row and two rows per weekday, 15
        /// rows in all. Each weekday's pair of rows lists eight SignNames entries, four per row,
        /// reached by walking dayOffsets from the weekday's own index.
        /// </summary>
        void BuildRahukaalTable()
        {

            ChartGrid.Children.Clear();

            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textBlock;

            int rowIndex = -1;

            // Only segment 2 of this string is used, as the column 1 heading.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("RahukaalTablesOptNum"), ref resources);

            #region Day Wise

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);


            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Day1"), ref resources)[0];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);


            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[2];
            ChartGrid.Children.Add(textBlock);

            // These steps are applied to position in order. The first three extend the first row
            // after its starting name, and the last four build the second row. The steps sum to 0,
            // so position ends back at dayIndex.
            int[] dayOffsets = new int[7] { 5, -2, -2, 5, -2, -2, -2 };
            string line = "";
            int position = 0;

            for (int dayIndex = 0; dayIndex < 7; dayIndex++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex = rowIndex + 1;

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = SignNames2[dayIndex];
                ChartGrid.Children.Add(textBlock);


                // Column 0 shows SignNames2, while the generated lists read SignNames, starting
                // with the weekday's own index.
                line = SignNames[dayIndex];

                position = dayIndex;


                // position is never reduced; it is only wrapped at lookup by subtracting 7. That
                // is enough because it stays between 0 and 12: the peak is dayIndex + 6 after the
                // fourth step, and the lowest value is 0, reached for dayIndex 0.
                for (int offsetIndex = 0; offsetIndex < 3; offsetIndex++)
                {
                    position = position + dayOffsets[offsetIndex];
                    // For dayIndex 6, positions 11, 9 and 7 read indices 4, 2 and 0, so the first
                    // row lists 6, 4, 2, 0. For dayIndex 0 the first row lists 0, 5, 3, 1.
                    if (position > 6)
                    {
                        line = line + DateSeparator + SignNames[position - 7];
                    }
                    else
                    {
                        line = line + DateSeparator + SignNames[position];
                    }
                }

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = line;
                ChartGrid.Children.Add(textBlock);

                // The weekday's second row has no column 0 text.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex = rowIndex + 1;


                // line is cleared so the second row starts with its first new name instead of a
                // separator. position carries over from the first loop, so the walk continues from
                // offset 3. For dayIndex 6, positions 12, 10, 8 and 6 give 5, 3, 1, 6.
                line = "";
                for (int offsetIndex = 3; offsetIndex < 7; offsetIndex++)
                {
                    position = position + dayOffsets[offsetIndex];

                    if (line == "")
                    {
                        if (position > 6)
                        {
                            line = SignNames[position - 7];
                        }
                        else
                        {
                            line = SignNames[position];
                        }
                    }
                    else
                    {
                        if (position > 6)
                        {
                            line = line + DateSeparator + SignNames[position - 7];
                        }
                        else
                        {
                            line = line + DateSeparator + SignNames[position];
                        }
                    }
                }

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = line;
                ChartGrid.Children.Add(textBlock);
            }

            #endregion Day Wise

            // After seven weekdays of two rows each plus the header, rowIndex is 14.
            int lastColumn = 1;

            // Vertical separators run from row 0 over rowIndex + 1 = 15 rows. Row 0 then gets its
            // own horizontal separator, and rows 1 to 14 are handled by the last call.
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[1] { 0 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, rowIndex);
        }

        #endregion
    }
}

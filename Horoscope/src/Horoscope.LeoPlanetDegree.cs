/*
 * Builds three four-column tables of TextBlock cells inside the shared ChartGrid. Each method
 * first empties the grid and then rebuilds it, so a call discards the cells drawn by an earlier
 * call. RenderDateAndSigns writes one header row and twelve rows, pairing each PlanetNames entry
 * with three degree-formatted values. RenderSignTableWithLabels and RenderSignTable instead split
 * twenty-four entries of DateNumbers and PlanetDegrees into two side-by-side halves of twelve rows
 * each. All three read the same instance state (SignIndex, fontSettings, the margins,
 * degreeFormatter and the value arrays), overwrite HeaderLabels and TextFontSize as they go, and
 * end by handing the thirteen rows to the separator helpers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Fills header row 0 and data rows 1 to 12. PlanetNames, PlanetDegrees, Distances and
        /// DateNumbers are read only at indexes 0 to 11, so each must hold at least twelve entries
        /// or the loop throws IndexOutOfRangeException.
        /// </summary>
        private void RenderDateAndSigns()
        {
            // Rows and columns are cleared as well as children, so the RowDefinition added next
            // becomes row 0 and no leftover rows or columns from a previous render stay in the
            // grid.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            string text;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock label;

            // row starts at -1 and goes up by one each time a RowDefinition is added, so it always
            // indexes the newest row; after the data loop it is 12.
            var row = -1;
            // Only the first segment of the expanded "Date" template is kept. The two fixed time
            // strings fill header cells 1 and 2, and column 3 gets its own text further down
            // rather than a fourth array entry.
            HeaderLabels = new[] {
                                   GlobalState.ExpandTemplateSegments(resources.GetString("Date"), ref resources)[0],
                                   "00:00:00",
                                   "12:00:00"
                               };

            ChartGrid.RowDefinitions.Add(new RowDefinition()); row++;

            // index is a byte that serves first as the header column number and then as the data
            // array index; both stay far below 255.
            byte index = 0;

            // When SignIndex is 0 or 11 the configured header size is used; any other value takes
            // 3 off it. If the setting has a fraction, the int cast drops it, so 20.5 gives 20
            // and, with the reduction, 17.
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize22;
            else
                TextFontSize = (int)(fontSettings.TextSize22 - 3);
            // The first header cell keeps the full TextSize22 and TextFamily22 whatever SignIndex
            // is. Only the other header cells use the reduced size in TextFontSize.
            label = new TextBlock { FontSize = fontSettings.TextSize22, FontFamily = fontSettings.TextFamily22, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03) };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 0);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.VerticalAlignment = VerticalAlignment.Center;
            label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            label.Text = HeaderLabels[0];
            ChartGrid.Children.Add(label);

            // Columns 1 and 2 read HeaderLabels[1] and HeaderLabels[2], which always exist here
            // because the array was just built with three entries.
            for (index = 1; index < 3; index++)
            {
                label = new TextBlock { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03) };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, index);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                label.Text = HeaderLabels[index];
                ChartGrid.Children.Add(label);
            } label = new TextBlock { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03) };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 3);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.VerticalAlignment = VerticalAlignment.Center;
            label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            label.Text = GlobalFunction.ActiveSet.TOB.TimeToStrFull();
            ChartGrid.Children.Add(label);

            // Data rows follow the same rule with TextSize23: full size for SignIndex 0 or 11,
            // otherwise 3 less. Every cell below uses this TextFontSize.
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize23;
            else
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            // Each pass adds one row and four cells: the name in ThemeColor05 and three values in
            // ThemeColor10. For index 4 the cells go to row 5 and show PlanetNames[4],
            // PlanetDegrees[4], Distances[4] and DateNumbers[4].
            for (index = 0; index < 12; index++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition()); row++;
                label = new TextBlock { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, 0);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                label.Text = PlanetNames[index];
                ChartGrid.Children.Add(label);

                // FormatDegreeMinuteSecond returns through its out parameter, so text is
                // reassigned before each label is built and never carries over the previous cell's
                // value.
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[index], out text);
                label = new TextBlock { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10) };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                label.Text = text;
                ChartGrid.Children.Add(label);

                degreeFormatter.FormatDegreeMinuteSecond(Distances[index], out text);
                label = new TextBlock { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10) };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, 2);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                label.Text = text;
                ChartGrid.Children.Add(label);

                degreeFormatter.FormatDegreeMinuteSecond(DateNumbers[index], out text);
                label = new TextBlock { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10) };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, 3);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                label.Text = text;
                ChartGrid.Children.Add(label);
            }

            // Here row is 12, so row + 1 passes the row count 13 and lastColumn + 1 passes the
            // column count 4. Header row 0 and data rows 1 to row are handed to separate
            // horizontal-separator calls.
            int lastColumn = 3;
            AddVerticalSeparators(ref ChartGrid, 0, row + 1, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, row);
        }

        /// <summary>
        /// Header cells show HeaderLabels[0], [2], [0], [2], and the body holds 24 entries of
        /// DateNumbers and PlanetDegrees in two halves. The "tPanchAscSidTable" template must
        /// expand to at least three segments, or HeaderLabels[2] throws.
        /// </summary>
        private void RenderSignTableWithLabels()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            string text;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock label;

            var row = -1;
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchAscSidTable"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;

            byte index = 0;

            byte labelIndex = 0;

            // labelIndex steps by two and is reset at column 2, so the right half repeats the left
            // half's headers. Traced: index 0 gives label 0, index 1 gives 2, index 2 resets to 0,
            // and index 3 gives 2.
            for (index = 0; index < 4; index++)
            {
                if (index == 2)
                    labelIndex = 0;
                label = new TextBlock { FontSize = fontSettings.TextSize22, FontFamily = fontSettings.TextFamily22, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03) };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, index);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                label.Text = HeaderLabels[labelIndex];
                ChartGrid.Children.Add(label);
                labelIndex += 2;
            }

            // All twelve data rows are added up front because both halves write into the same rows
            // 1 to 12 instead of adding rows of their own.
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

            // Same size rule as the header: full TextSize23 for SignIndex 0 or 11, otherwise 3
            // less, with any fraction dropped by the cast.
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize23;
            else
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            // Half 0 fills columns 0 and 1 from entries 0 to 11, and half 1 fills columns 2 and 3
            // from entries 12 to 23. row resets to 0 per half and is incremented before use, so
            // values start in row 1. For example, half 1 and index 5 read entry 17 into row 6.
            for (byte half = 0; half < 2; half++)
            {
                row = 0;
                for (index = 0; index < 12; index++)
                {
                    row++;
                    // DateNumbers go through FormatMinuteSecondRounded in ThemeColor05 and
                    // PlanetDegrees through FormatZodiacPosition in ThemeColor10. Both formatters
                    // return the string directly, unlike the out-parameter call used in
                    // RenderDateAndSigns.
                    text = degreeFormatter.FormatMinuteSecondRounded(DateNumbers[(half * 12) + index]);
                    label = new TextBlock { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
                    Grid.SetRow(label, row);
                    Grid.SetColumn(label, half * 2);
                    label.HorizontalAlignment = HorizontalAlignment.Left;
                    label.VerticalAlignment = VerticalAlignment.Center;
                    label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    label.Text = text;
                    ChartGrid.Children.Add(label);

                    text = degreeFormatter.FormatZodiacPosition(PlanetDegrees[(half * 12) + index]);
                    label = new TextBlock { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10) };
                    Grid.SetRow(label, row);
                    Grid.SetColumn(label, (half * 2) + 1);
                    label.HorizontalAlignment = HorizontalAlignment.Left;
                    label.VerticalAlignment = VerticalAlignment.Center;
                    label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    label.Text = text;
                    ChartGrid.Children.Add(label);
                }
            }

            // After the second half, row is again 12, so the separator calls get the same counts
            // as in RenderDateAndSigns: 13 rows and 4 columns.
            int lastColumn = 3;
            AddVerticalSeparators(ref ChartGrid, 0, row + 1, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, row);
        }

        /// <summary>
        /// Builds the same two-half layout as RenderSignTableWithLabels, except that header labels
        /// step by one: the columns show HeaderLabels[0], [1], [0], [1]. Two template segments are
        /// therefore enough.
        /// </summary>
        private void RenderSignTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            string text;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock label;

            var row = -1;
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchAscSidTable"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;

            byte index = 0;

            byte labelIndex = 0;

            for (index = 0; index < 4; index++)
            {
                // Resetting at column 2 makes columns 2 and 3 repeat headers 0 and 1 above the
                // second half's entries 12 to 23.
                if (index == 2)
                    labelIndex = 0;
                label = new TextBlock { FontSize = fontSettings.TextSize22, FontFamily = fontSettings.TextFamily22, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03) };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, index);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                label.Text = HeaderLabels[labelIndex];
                ChartGrid.Children.Add(label);
                labelIndex++;
            }

            // Twelve shared data rows are added for both halves; with the header row the grid has
            // 13 rows.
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

            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize23;
            else
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            // Same mapping as the labelled table: entry (half * 12) + index goes to row index + 1,
            // in columns half * 2 and half * 2 + 1. DateNumbers and PlanetDegrees therefore need
            // 24 entries.
            for (byte half = 0; half < 2; half++)
            {
                row = 0;
                for (index = 0; index < 12; index++)
                {
                    row++;
                    text = degreeFormatter.FormatMinuteSecondRounded(DateNumbers[(half * 12) + index]);
                    label = new TextBlock { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
                    Grid.SetRow(label, row);
                    Grid.SetColumn(label, half * 2);
                    label.HorizontalAlignment = HorizontalAlignment.Left;
                    label.VerticalAlignment = VerticalAlignment.Center;
                    label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    label.Text = text;
                    ChartGrid.Children.Add(label);

                    text = degreeFormatter.FormatZodiacPosition(PlanetDegrees[(half * 12) + index]);
                    label = new TextBlock { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10) };
                    Grid.SetRow(label, row);
                    Grid.SetColumn(label, (half * 2) + 1);
                    label.HorizontalAlignment = HorizontalAlignment.Left;
                    label.VerticalAlignment = VerticalAlignment.Center;
                    label.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    label.Text = text;
                    ChartGrid.Children.Add(label);
                }
            }

            // row ends at 12 once more, giving the separator helpers 13 rows, 4 columns, header
            // row 0 and data rows 1 to 12.
            int lastColumn = 3;
            AddVerticalSeparators(ref ChartGrid, 0, row + 1, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, row);
        }
    }
}

/*
 * Builds four ten-row tables inside ChartGrid, named by their header resources as sunrise,
 * moonrise, tithi and nakshatra. Each Render method clears the grid's children, rows and columns,
 * then adds a fixed number of columns. It writes a header row from a resource template expanded by
 * GlobalState.ExpandTemplateSegments, adds ten data rows read from the shared fields DayTable,
 * EventTimes, PlanetTimes and PlanetDegrees, and finally passes the grid to the separator helpers.
 * The methods share and overwrite the fields HeaderLabels and TextFontSize, and each call replaces
 * whatever the previous call built. Name columns turn integer codes from DayTable into text
 * through SignNames2, KaranaNames, YogaNames2 and NakshatraNames3.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Renders the sunrise table in four columns: a two-digit day number, a sign name, and two
        /// times from EventTimes[row][0] and [1] formatted by DallaRa.TmType. Calling it again
        /// rebuilds the grid from scratch, so it is also the way to refresh the table after its
        /// data or the time format changes.
        /// </summary>
        private void RenderSunrise()
        {
            // Columns are cleared along with children and rows because every render adds its own
            // column definitions; without this, switching from the six-column tithi table would
            // leave extra columns behind.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            // Four default star-sized columns, indices 0 to 3, which must agree with lastColumn =
            // 3 further down.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            String timeText;
            TextBlock textBlock;
            // rowIndex starts at -1 and is incremented before each row is used, so the header
            // lands in row 0, the ten data rows in rows 1 to 10, and rowIndex ends at 10.
            int rowIndex = -1;
            // HeaderLabels is a class field overwritten by each render, so after this call it
            // holds the sunrise labels; one header cell is made per label, and they line up with
            // the four columns only when the expanded template yields four entries.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            for (byte column = 0x00; column < HeaderLabels.Length; column++)
            {
                textBlock = new TextBlock();
                // Header cells use the TextSize22 font and ThemeColor03, which sets them apart
                // from the ThemeColor10 data cells below.
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, column);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = HeaderLabels[column];
                ChartGrid.Children.Add(textBlock);
            }
            // Rows for SignIndex 0 and 11 get the full TextSize23, and any other sign gets 3 less.
            // The cast truncates after subtracting, so a TextSize23 of 20.5 gives 20 for signs 0
            // and 11 and (int)17.5 = 17 otherwise. Only the numeric and time cells use this
            // reduced size.
            if (SignIndex == 0x00 || SignIndex == 0x0b)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3.0);
            }
            // The count of ten rows is fixed, so DayTable, EventTimes and the other per-row tables
            // must each hold at least ten entries. If one holds fewer, indexing it throws while
            // the grid is only partly built.
            for (byte row = 0x00; row < 0x0a; row++)
            {
                // Each data row adds its RowDefinition before any cells are placed, so
                // Grid.SetRow(rowIndex) always refers to a row that exists.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                // Each cell gets its own SolidColorBrush built from the current ThemeColor10, so a
                // later theme colour change shows only after the table is rendered again.
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x00);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // D2 pads the day value to at least two digits: 7 becomes "07", 12 stays "12", and
                // 123 is shown in full.
                textBlock.Text = string.Format("{0:D2}", DayTable[row][0x00]);
                ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                // The sign name cell uses TextSize23 and TextFamily23 instead of TextFontSize and
                // TextFamily25, so its size stays the same for every SignIndex.
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x01);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // The value in DayTable[row][1] is used directly as an index into SignNames2. It must
                // lie inside that array's range, because no bounds check is done here.
                textBlock.Text = SignNames2[DayTable[row][0x01]];
                ChartGrid.Children.Add(textBlock);
                // The choice between TimeStr and TimeStrFull depends on
                // DallaRa.GlobalFunction.OptCalculationMode at render time. If the flag changes,
                // the table has to be rendered again before the times show in the new format.
                DallaRa.TmType timeType = new DallaRa.TmType();
                // Column 2 shows EventTimes[row][0] and column 3 shows EventTimes[row][1]; both
                // times pass through the same mode test with one TmType instance, so a single row
                // never mixes short and full formats.
                if (!DallaRa.GlobalFunction.OptCalculationMode)
                    timeText = timeType.TimeStr(EventTimes[row][0x00]);
                else
                    timeText = timeType.TimeStrFull(EventTimes[row][0x00]);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x02);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = timeText;
                ChartGrid.Children.Add(textBlock);
                if (!DallaRa.GlobalFunction.OptCalculationMode)
                    timeText = timeType.TimeStr(EventTimes[row][0x01]);
                else
                    timeText = timeType.TimeStrFull(EventTimes[row][0x01]);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x03);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = timeText;
                ChartGrid.Children.Add(textBlock);
            }
            // lastColumn is the highest column index, 3. lastColumn + 1 gives the column count of
            // 4, and rowIndex + 1 gives the row count of 11 (one header plus ten data rows) passed
            // to the separator helpers.
            int lastColumn = 0x03;
            AddVerticalSeparators(ref ChartGrid, 0x00, rowIndex + 0x01, lastColumn);
            // new int[1] is a one-element array holding 0, passed together with 1; the call after
            // it starts from row 1 and receives rowIndex, which is 10 here.
            AddHorizontalSeparators(ref ChartGrid, new int[1], lastColumn + 0x01, 0x01);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0x01, lastColumn + 0x01, rowIndex);
        }

        /// <summary>
        /// Renders the moonrise table with the same four-column layout, header handling and font
        /// rule as RenderSunrise, but its time columns show PlanetTimes[row][0] and [1] as
        /// ready-made strings. No TmType formatting or OptCalculationMode test happens here, so
        /// changing that flag does not alter this table, and whatever text PlanetTimes holds is
        /// shown as it is.
        /// </summary>
        private void RenderMoonrise()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock textBlock;
            int rowIndex = -1;
            // Reads the tPanchangMoonRise template; HeaderLabels now holds the moonrise labels
            // until the next render replaces them.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangMoonRise"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            for (byte column = 0x00; column < HeaderLabels.Length; column++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, column);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = HeaderLabels[column];
                ChartGrid.Children.Add(textBlock);
            }
            if (SignIndex == 0x00 || SignIndex == 0x0b)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3.0);
            }
            // Ten rows, as in the sunrise table, so DayTable and PlanetTimes must each cover rows
            // 0 to 9.
            for (byte row = 0x00; row < 0x0a; row++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x00);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = string.Format("{0:D2}", DayTable[row][0x00]);
                ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x01);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // DayTable[row][1] indexes SignNames2 with no range check, as in the sunrise
                // table.
                textBlock.Text = SignNames2[DayTable[row][0x01]];
                ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x02);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // Each PlanetTimes row needs at least two entries: [0] for column 2 and [1] for
                // column 3.
                textBlock.Text = PlanetTimes[row][0x00];
                ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x03);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = PlanetTimes[row][0x01];
                ChartGrid.Children.Add(textBlock);
            }
            // The separator helpers receive a column count of 4 and a row count of 11, the same as
            // in RenderSunrise.
            int lastColumn = 0x03;
            AddVerticalSeparators(ref ChartGrid, 0x00, rowIndex + 0x01, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[1], lastColumn + 0x01, 0x01);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0x01, lastColumn + 0x01, rowIndex);
        }

        /// <summary>
        /// Renders the tithi table in six columns: day, sign name, a Karana name, a Yoga name, a
        /// two-digit number from DayTable[row][4], and a degree string from PlanetDegrees[row]. It
        /// reads the same DayTable rows as the other tables but gives columns 2 to 4 their own
        /// meanings, so DayTable must hold data built for this table when it is called.
        /// </summary>
        private void RenderTithi()
        {
            // Every row sets degreeText again in one branch of the zero test, so no row's degree
            // cell shows the previous row's value.
            String degreeText = "";
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            // Six columns, indices 0 to 5, the most of the four tables; lastColumn = 5 below must
            // agree with this count.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock textBlock;
            int rowIndex = -1;
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangTithi"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            for (byte column = 0x00; column < HeaderLabels.Length; column++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, column);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = HeaderLabels[column];
                ChartGrid.Children.Add(textBlock);
            }
            // Same SignIndex rule as the other tables: signs 0 and 11 keep the full TextSize23 and
            // the others drop by 3 before truncation.
            if (SignIndex == 0x00 || SignIndex == 0x0b)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3.0);
            }
            for (byte row = 0x00; row < 0x0a; row++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x00);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = string.Format("{0:D2}", DayTable[row][0x00]);
                ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x01);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = SignNames2[DayTable[row][0x01]];
                ChartGrid.Children.Add(textBlock);
                // The Karana and Yoga name cells use the fixed TextSize23, like the sign name,
                // while the numeric cells in columns 0, 4 and 5 use TextFontSize.
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x02);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // The value in DayTable[row][2] indexes KaranaNames and DayTable[row][3] indexes
                // YogaNames2, so both must lie within their arrays. Each row of DayTable therefore
                // needs at least five entries here.
                textBlock.Text = KaranaNames[DayTable[row][0x02]];
                ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x03);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = YogaNames2[DayTable[row][0x03]];
                ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x04);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // Column 4 pads DayTable[row][4] to two digits in the same way as the day column,
                // so 3 shows as "03".
                textBlock.Text = string.Format("{0:D2}", DayTable[row][0x04]);
                ChartGrid.Children.Add(textBlock);
                // Only an exact 0.0 in PlanetDegrees is shown as "--". Any other value, even a
                // tiny one such as 0.000001, goes to FormatDegreeMinuteSecond, which returns its
                // text through the out parameter.
                if (PlanetDegrees[row] == 0.0)
                    degreeText = "--";
                else
                    degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[row], out degreeText);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = degreeText;
                ChartGrid.Children.Add(textBlock);
            }
            // lastColumn 5 gives the separator helpers a column count of 6, and rowIndex 10 gives
            // a row count of 11.
            int lastColumn = 0x05;
            AddVerticalSeparators(ref ChartGrid, 0x00, rowIndex + 0x01, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[1], lastColumn + 0x01, 0x01);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0x01, lastColumn + 0x01, rowIndex);
        }

        /// <summary>
        /// Renders the nakshatra table in five columns: day, sign name, a two-digit number from
        /// DayTable[row][2], a name from NakshatraNames3 chosen by DayTable[row][3], and the degree
        /// string from PlanetDegrees[row]. Unlike RenderTithi, it prints DayTable[row][2] as a
        /// number instead of using it as an index, and it does not read DayTable[row][4], so each
        /// row needs only four entries.
        /// </summary>
        private void RenderNakshatra()
        {
            String degreeText = "";
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            // Five columns, indices 0 to 4, matching lastColumn = 4 further down.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock textBlock;
            int rowIndex = -1;
            // The header comes from the tPanchangNakshatra template, written one label per column
            // starting at column 0.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangNakshatra"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            for (byte column = 0x00; column < HeaderLabels.Length; column++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, column);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = HeaderLabels[column];
                ChartGrid.Children.Add(textBlock);
            }
            if (SignIndex == 0x00 || SignIndex == 0x0b)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3.0);
            }
            // Ten data rows again, so PlanetDegrees needs at least ten values as well as DayTable.
            for (byte row = 0x00; row < 0x0a; row++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x00);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = string.Format("{0:D2}", DayTable[row][0x00]);
                ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x01);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = SignNames2[DayTable[row][0x01]];
                ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x02);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // Printed with D2, so a DayTable[row][2] of 5 shows as "05" rather than being used
                // to look up a name.
                textBlock.Text = string.Format("{0:D2}", DayTable[row][0x02]);
                ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x03);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                // The value in DayTable[row][3] indexes NakshatraNames3 and must lie within that
                // array.
                textBlock.Text = NakshatraNames3[DayTable[row][0x03]];
                ChartGrid.Children.Add(textBlock);
                // Same zero test as the tithi table: exactly 0.0 shows "--", and anything else is
                // passed to FormatDegreeMinuteSecond.
                if (PlanetDegrees[row] == 0.0)
                    degreeText = "--";
                else
                    degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[row], out degreeText);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0x04);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
                textBlock.Text = degreeText;
                ChartGrid.Children.Add(textBlock);
            }
            // lastColumn 4 gives a column count of 5 and, with rowIndex at 10, a row count of 11
            // for the separator helpers.
            int lastColumn = 0x04;
            AddVerticalSeparators(ref ChartGrid, 0x00, rowIndex + 0x01, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[1], lastColumn + 0x01, 0x01);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0x01, lastColumn + 0x01, rowIndex);
        }
    }
}

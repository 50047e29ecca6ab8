/*
 * Builds one printed page holding a ten-column table of twelve ephemeris rows, for the year that
 * starts on 1 January of StartYear, and adds it to Page. The page size feeds the scale and
 * font-size fields, and those sizes then set the column widths and every text cell. Heading texts
 * come from LanguageResources, and the rows come from a single Panchang call whose out tables are
 * all indexed by the same entry number. BordersEnabled chooses between separate rule lines and one
 * rounded frame. The table is then nested as frame, viewbox, page grid and Page, so it is drawn
 * only after that last add. Calling the method writes several shared fields, among them the font
 * sizes and Latitudes.
 */
#pragma warning disable 1591

namespace Horoscope
{
    /// <summary>
    /// LeoPrinting
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Lays out the whole page in one pass and returns nothing; its only output is the grid it
        /// adds to Page.Children. The left and top values pass through ScaleLeft and ScaleTop,
        /// while right and bottom are used unscaled as margins. The width and height values go to
        /// ComputeScale and are then multiplied by WidthScale and HeightScale to size both the page
        /// grid and the table. Each call creates new elements, so calling it twice adds two page
        /// grids.
        /// </summary>
        private void BuildCalendarPage4(double left,
                                        double right,
                                        double top,
                                        double bottom,
                                        double width,
                                        double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // ComputeScale runs before any ScaleLeft, ScaleTop, ScaleX or ScaleY use below, and
            // keeping that order keeps every later size based on the current page.
            ComputeScale(width, height);

            BaseOffset = 0;

            double scaledLeft = ScaleLeft(leftMargin);
            double scaledTop = ScaleTop(top);

            // The smaller of the two scale factors is used. For example, ScaleX 1.2 and ScaleY 0.9
            // give 0.9.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
                fontScale = ScaleY;

            // The int cast truncates rather than rounds. For example, a sum of 12 with fontScale
            // 0.9 gives 10.8, which becomes 10. These five fields are shared state and are
            // overwritten on every call.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);

            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType reportDate;
            reportDate = new DallaRa.DtType();
            // Only the year comes from StartYear, so the report always asks for data from 1
            // January. A StartYear outside 1 to 9999 makes the DateTime constructor throw
            // ArgumentOutOfRangeException before any table is built.
            System.DateTime yearStart = new System.DateTime(StartYear, 1, 1);
            reportDate.Day = yearStart.Day;
            reportDate.Month = yearStart.Month;
            reportDate.Year = yearStart.Year;

            // These are all out targets of the Panchang call, which C# requires to assign each of
            // them, so the initial nulls never reach a read.
            System.Collections.Hashtable dayTable = null, extraTable = null, fractionTable = null, degreeTable = null, timeTable = null;
            string[] extraNames = null, weekdayNames = null, signNumbers = null;
            System.DateTime[] entryDates = null;
            double[] fractions = new double[13];
            int[] degrees = new int[13];
            DegreeFormatter formatter = new DegreeFormatter();
            string formatted;

            System.Windows.Controls.TextBlock cell;
            // rowIndex always holds the index of the most recently added row definition. It starts
            // at -1 so that the first increment selects row 0.
            int rowIndex = -1;
            // The page grid has a single row and column, so the viewbox fills its only cell.
            System.Windows.Controls.Grid pageGrid = new System.Windows.Controls.Grid();
            pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // The left and top margins are in scaled units, but the right and bottom margins are
            // passed through exactly as given.
            pageGrid.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            pageGrid.Width = width * WidthScale;
            pageGrid.Height = height * HeightScale;
            pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches the table to the viewbox in each direction separately, so the column
            // proportions can change when width * WidthScale and height * HeightScale do not keep the
            // 640-unit ratio.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // The table gets the same nominal size as the page grid, and the viewbox then
            // stretches it to the space it actually has.
            System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;

            // There are ten columns. Column 0 is the month, 1 the day, 2 the sign, 3 the weekday,
            // 4 to 8 the five positions and 9 the time. Their widths total 640 units, each
            // multiplied by ScaleX. Every column index and span used later assumes this order.
            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
            // Each width is a fixed unit count times ScaleX. For example, ScaleX 1.5 makes this
            // column 61.5 wide and each 83-unit column 124.5 wide.
            column.Width = new System.Windows.GridLength(41d * ScaleX);
            table.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(30d * ScaleX);
            table.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(41d * ScaleX);
            table.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(30d * ScaleX);
            table.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(83d * ScaleX);
            table.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(83d * ScaleX);
            table.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(83d * ScaleX);
            table.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(83d * ScaleX);
            table.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(83d * ScaleX);
            table.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(83d * ScaleX);
            table.ColumnDefinitions.Add(column);

            // The reset followed by the increment makes rowIndex 0, so the heading row is row 0
            // and the data rows are 1 to 12.
            rowIndex = -1;
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

            rowIndex += 1;

            // This rule sits at the bottom of the heading row and is added whatever BordersEnabled is set
            // to.
            System.Windows.Controls.Border rule = new System.Windows.Controls.Border();
            // The border has no child, so it is only as tall as its 0.5 + 0.5 thickness. Bottom
            // alignment draws it as a thin line under the heading row.
            rule.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
            rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(rule, 0);
            System.Windows.Controls.Grid.SetColumn(rule, 0);
            System.Windows.Controls.Grid.SetColumnSpan(rule, 10);
            table.Children.Add(rule);

            string[] headerTitles = new string[2];
            // Each call splits one resource string and picks a single part by position, so the
            // text must split into at least index + 1 parts, or the indexing fails.
            headerTitles[0] = ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0];
            headerTitles[1] = ChartData.SplitResourceText(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[2];
            // The field Latitudes is overwritten with the two heading strings, and the two heading
            // cells read from it.
            Latitudes = headerTitles;

            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = System.Windows.FontWeights.Bold;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(cell, rowIndex);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            // This heading spans columns 0 and 1, the month and day columns. The second heading
            // spans columns 2 and 3.
            System.Windows.Controls.Grid.SetColumnSpan(cell, 2);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            cell.Text = Latitudes[0];
            table.Children.Add(cell);

            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = System.Windows.FontWeights.Bold;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(cell, rowIndex);
            System.Windows.Controls.Grid.SetColumn(cell, 2);
            System.Windows.Controls.Grid.SetColumnSpan(cell, 2);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            cell.Text = Latitudes[1];
            table.Children.Add(cell);

            // These six titles head columns 4 to 9, with the last one over the time column.
            string[] columnTitles = new string[6];
            columnTitles[0] = ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[2];
            columnTitles[1] = ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[3];
            columnTitles[2] = ChartData.SplitResourceText(LanguageResources.GetString("AstroPlanetNm"), ref LanguageResources)[10];
            columnTitles[3] = ChartData.SplitResourceText(LanguageResources.GetString("AstroPlanetNm"), ref LanguageResources)[11];
            columnTitles[4] = ChartData.SplitResourceText(LanguageResources.GetString("AstroPlanetNm"), ref LanguageResources)[12];
            columnTitles[5] = ChartData.SplitResourceText(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[9];

            // headerIndex runs from 1 to 6. It maps to column headerIndex + 3 and title
            // headerIndex - 1, so 1 gives column 4 with title 0, and 6 gives column 9 with title
            // 5.
            for (int headerIndex = 1; headerIndex < 7; headerIndex++)
            {
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = HeaderFontSize;
                cell.FontFamily = Fonts.TextFamily08;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                System.Windows.Controls.Grid.SetRow(cell, rowIndex);
                System.Windows.Controls.Grid.SetColumn(cell, headerIndex + 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                cell.Text = columnTitles[headerIndex - 1];
                table.Children.Add(cell);
            }

            // One call returns all row data for the report date. The loop below reads entries 0 to
            // 11 from entryDates, dayTable, weekdayNames, signNumbers, fractionTable, degreeTable
            // and timeTable, so each must hold at least twelve entries.
            panchang.CallEphemeriesReportBen(reportDate, out dayTable, out extraTable, out fractionTable, out degreeTable, out timeTable, out extraNames, out weekdayNames, out signNumbers, out entryDates);

            string previousMonth = "";
            string monthName = "";
            // rowCount is fixed at 12, whatever the out arrays actually contain, and each entry
            // becomes one table row.
            for (int rowCount = 12,
                    entry = 0;
                 entry < rowCount;
                 entry++)
            {
                // The row definition is added before rowIndex is used, so every Grid.SetRow in
                // this pass refers to a row that exists. Table rows are entry + 1.
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rowIndex += 1;

                // Month runs 1 to 12, so subtracting 1 gives an index of 0 to 11 into AlternateMonthNames.
                monthName = AlternateMonthNames[entryDates[entry].Month - 1].ToString();
                if (previousMonth != monthName)
                {
                    cell = new System.Windows.Controls.TextBlock();
                    cell.FontSize = SmallFontSize2;
                    cell.FontFamily = Fonts.TextFamily05;
                    cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(cell, rowIndex);
                    System.Windows.Controls.Grid.SetColumn(cell, 0);
                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                    // The two trailing spaces push the right-aligned month name away from the
                    // column's right edge. The sign text below gets one space for the same reason.
                    cell.Text = AlternateMonthNames[entryDates[entry].Month - 1].ToString() + "  ";
                    table.Children.Add(cell);

                    cell = new System.Windows.Controls.TextBlock();
                    cell.FontSize = SmallFontSize2;
                    cell.FontFamily = Fonts.TextFamily05;
                    cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(cell, rowIndex);
                    System.Windows.Controls.Grid.SetColumn(cell, 2);
                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                    // The sign number is a string converted to an int, then shifted down by one.
                    // For example, "5" selects SignNames3[4]. A non-numeric string makes
                    // Convert.ToInt32 throw FormatException, and a null gives 0, which leads to
                    // index -1.
                    cell.Text = SignNames3[System.Convert.ToInt32(signNumbers[entry]) - 1].ToString() + " ";
                    table.Children.Add(cell);
                }

                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, rowIndex);
                System.Windows.Controls.Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                // Hashtable lookups use the boxed int entry as the key. A missing key returns
                // null, and ToString on null throws NullReferenceException.
                cell.Text = dayTable[entry].ToString();
                table.Children.Add(cell);

                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, rowIndex);
                System.Windows.Controls.Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                cell.Text = weekdayNames[entry].ToString();
                table.Children.Add(cell);

                // Each row replaces both arrays with the ones stored for that entry. A stored
                // value of another type throws InvalidCastException, and the reads at positions 8
                // to 12 below need at least 13 elements.
                fractions = (double[]) fractionTable[entry];
                degrees = (int[]) degreeTable[entry];

                // Positions 8 to 12 of the fraction and degree arrays fill columns 4 to 8 in the
                // same order. Each cell joins the whole degree with the formatted fraction.
                formatter.FormatDegreeMinuteSecond(fractions[8], out formatted);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, rowIndex);
                System.Windows.Controls.Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                // D2 pads to at least two digits. For example, a degree of 7 prints as "07:"
                // followed by the formatted fraction, while 123 stays "123".
                cell.Text = string.Format("{0:D2}", System.Convert.ToInt32(degrees[8])) + ":" + formatted;
                table.Children.Add(cell);

                formatter.FormatDegreeMinuteSecond(fractions[9], out formatted);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, rowIndex);
                System.Windows.Controls.Grid.SetColumn(cell, 5);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                cell.Text = string.Format("{0:D2}", System.Convert.ToInt32(degrees[9])) + ":" + formatted;
                table.Children.Add(cell);

                formatter.FormatDegreeMinuteSecond(fractions[10], out formatted);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, rowIndex);
                System.Windows.Controls.Grid.SetColumn(cell, 6);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                cell.Text = string.Format("{0:D2}", System.Convert.ToInt32(degrees[10])) + ":" + formatted;
                table.Children.Add(cell);

                formatter.FormatDegreeMinuteSecond(fractions[11], out formatted);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, rowIndex);
                System.Windows.Controls.Grid.SetColumn(cell, 7);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                cell.Text = string.Format("{0:D2}", System.Convert.ToInt32(degrees[11])) + ":" + formatted;
                table.Children.Add(cell);

                formatter.FormatDegreeMinuteSecond(fractions[12], out formatted);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, rowIndex);
                System.Windows.Controls.Grid.SetColumn(cell, 8);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                cell.Text = string.Format("{0:D2}", System.Convert.ToInt32(degrees[12])) + ":" + formatted;
                table.Children.Add(cell);

                formatter.FormatHourMinuteSecondRound(System.Convert.ToDouble(timeTable[entry]), out formatted);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, rowIndex);
                System.Windows.Controls.Grid.SetColumn(cell, 9);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                cell.Text = formatted;
                table.Children.Add(cell);
            }

            // When BordersEnabled is false the outline is drawn from separate rules. When it is true, the
            // frame below draws a single rounded border instead.
            if (!BordersEnabled)
            {
                // ## Vertical border lines ##
                int[] ruleColumns = new int[] {1, 3, 9};
                // Each entry of ruleColumns produces one full-height line.
                for (int ruleIndex = 0;
                     ruleIndex < ruleColumns.Length;
                     ruleIndex++)
                {
                    rule = new System.Windows.Controls.Border();
                    rule.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                    rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                    // Right alignment with a left-edge thickness of 1 draws a 1-unit line on the
                    // right edge of each listed column. Column 1 separates day from sign, column 3
                    // separates weekday from the first position, and column 9 is the outer right
                    // edge.
                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    System.Windows.Controls.Grid.SetRow(rule, 0);
                    System.Windows.Controls.Grid.SetColumn(rule, ruleColumns[ruleIndex]);
                    // With twelve data rows, rowIndex + 1 is 13, so each line runs from the
                    // heading row through the last data row.
                    System.Windows.Controls.Grid.SetRowSpan(rule, rowIndex + 1);
                    table.Children.Add(rule);
                }

                // Left alignment in column 0 gives the outer left edge, which completes the side
                // outline together with the rule on column 9.
                rule = new System.Windows.Controls.Border();
                rule.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(rule, 0);
                System.Windows.Controls.Grid.SetColumn(rule, 0);
                System.Windows.Controls.Grid.SetRowSpan(rule, rowIndex + 1);
                table.Children.Add(rule);

                // ## Horizontal border lines ##
                rule = new System.Windows.Controls.Border();
                // Top alignment in row 0 makes this the top edge of the outline. Together with the
                // heading-row rule it boxes the headings.
                rule.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
                rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                System.Windows.Controls.Grid.SetRow(rule, 0);
                System.Windows.Controls.Grid.SetColumn(rule, 0);
                System.Windows.Controls.Grid.SetColumnSpan(rule, 10);
                table.Children.Add(rule);

                rule = new System.Windows.Controls.Border();
                rule.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
                rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                // rowIndex still holds the last data row here, so this line closes the outline
                // under the final row.
                System.Windows.Controls.Grid.SetRow(rule, rowIndex);
                System.Windows.Controls.Grid.SetColumn(rule, 0);
                System.Windows.Controls.Grid.SetColumnSpan(rule, 10);
                table.Children.Add(rule);
            }

            // The frame always wraps the table. It only gets a visible border when BordersEnabled is true.
            System.Windows.Controls.Border frame = new System.Windows.Controls.Border();
            // With BordersEnabled false, the frame has no thickness or brush and adds no visible
            // line.
            if (BordersEnabled)
            {
                frame.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                frame.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }

            // lastColumn + 1 is 10, the column count, and rowIndex + 1 is 13, the total row count.
            // Both calls run whatever BordersEnabled is set to.
            int lastColumn = 9;
            // The table is passed by ref, so the method could replace it, and frame.Child below
            // receives whatever table refers to after both calls.
            AddRangeRowRules(ref table, 1, lastColumn + 1, rowIndex);
            // The column list 1 and 3 to 8 adds lines between the position columns as well, and 0
            // with rowIndex + 1 gives the starting row and a span covering all 13 rows.
            AddVerticalRulesAt(ref table, 0, new int[] {1, 3, 4, 5, 6, 7, 8}, rowIndex + 1);

            // Each element here has a single parent: table in frame, frame in viewbox, viewbox in
            // pageGrid. Reusing any of them under a second parent would make WPF throw.
            frame.Child = table;
            viewbox.Child = frame;
            pageGrid.Children.Add(viewbox);
            Page.Children.Add(pageGrid);
        }
    }
}
#pragma warning restore 1591

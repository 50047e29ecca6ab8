/*
 * Lays out one printable page as a table of Masik Shivaratri dates for fifty consecutive years,
 * starting on 1 January of StartYear. BuildCalendarPage3 sizes fonts and column widths from the
 * factors that ComputeScale sets, then writes a title, a year-range subtitle and a header of
 * thirteen event columns. It then queries DallaRa.Panchang once per year and places each returned
 * date in the next free column of that year's row, padding unused columns with dashes. Horizontal
 * and vertical Border rules are drawn over the grid. The grid is wrapped in an optional frame, a
 * Viewbox and an outer grid that carries the margins, and that outer grid is appended to
 * Page.Children.
 */
using System;
using System.Collections;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Xps.Packaging;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Builds the fifty-year table into Page. Rows 0 to 2 hold the title, subtitle and header,
        /// and rows 3 to 52 hold one year each. Column 0 holds year labels and columns 1 to 13 hold
        /// event dates. Width and height are the page size given to ComputeScale, and both grids
        /// are sized as those values times WidthScale and HeightScale.
        /// </summary>
        private void BuildCalendarPage3(double left, double right, double top, double bottom, double width, double height)
        {
            // Only left and top pass through ScaleHorizontal and ScaleVertical below; right and
            // bottom go into the outer margin exactly as received.
            var leftValue = left;
            var rightMargin = right;
            var bottomMargin = bottom;
            StartPage();
            BaseOffset = 0;
            // ComputeScale must run before ScaleHorizontal/ScaleVertical, since the margin conversions and the ScaleX/ScaleY
            // factors used below depend on the page size it receives.
            ComputeScale(width, height);
            var leftMargin = ScaleHorizontal(leftValue);
            var topMargin = ScaleVertical(top);
            // The smaller of the two factors is used for fonts so text never grows past the
            // tighter dimension; e.g. ScaleX 1.2 and ScaleY 0.9 give scale 0.9.
            var scale = ScaleX;
            if (ScaleX > ScaleY) scale = ScaleY;
            // The cast to int truncates, so a base sum of, say, 12 at scale 0.9 gives a font size
            // of 10 rather than 10.8.
            SmallFontSize2 = (int)((BaseSize + 2 + Padding) * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            var panchang = new DallaRa.Panchang();
            DallaRa.DtType startDate = default(DallaRa.DtType);
            // The start date is always 1 January of StartYear; the DateTime constructor throws
            // ArgumentOutOfRangeException for a year outside 1 to 9999.
            startDate.Day = new DateTime(StartYear, 1, 1).Day;
            startDate.Month = new DateTime(StartYear, 1, 1).Month;
            startDate.Year = new DateTime(StartYear, 1, 1).Year;
            var eventName = "Masik Shivaratri";
            // These are filled by each PanchangMonthWise call. Only dateTable and codeTable are
            // read, and only at keys 0 to eventCount-1.
            Hashtable resultTable = null, dateTable = null, codeTable = null, extraTable = null, detailTable = null;
            var grid = new Grid
            {
                Width = width * WidthScale,
                Height = height * HeightScale
            };
            ColumnDefinition column;
            column = new ColumnDefinition();
            // Column widths scale with ScaleX only, not with the smaller font scale; the Viewbox
            // absorbs any mismatch.
            column.Width = new GridLength(42.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            // Columns 1 to 13 share one width, one per event slot, so a year with thirteen dates
            // fills its row exactly.
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46.0 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            TextBlock textBlock;
            // Row starts at -1 so that the first row++ puts the title at row 0. Each later section
            // increments it before placing content, which leaves row at 2 once the header is
            // built.
            var row = -1;
            var outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Stretch.Fill scales the frame and grid to the outer grid's area inside its margins,
            // independently in each direction, so the aspect ratio may change.
            var viewbox = new Viewbox();
            outerGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            var monthName = "";
            DallaRa.DtType eventDate = default(DallaRa.DtType);
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            // The title spans columns 0 to 12 and takes segment 10 of the expanded
            // "PrnPanchSankrantiRpt" resource.
            textBlock = new TextBlock();
            textBlock.FontSize = TitleFontSize;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.FontFamily = Fonts.TextFamily05;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Bottom;
            textBlock.Margin = new Thickness(BorderPadLeft, 0.0, BorderPadRight, 0.0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 13);
            textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[10];
            grid.Children.Add(textBlock);
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(BorderPadLeft, 0.0, BorderPadRight, 0.0);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 13);
            Run run;
            // The subtitle states the year range. ChartType 1 builds it from alternating runs:
            // numbers and parentheses use TextFamily25 at CellFontSize, and words use TextFamily05
            // at SmallFontSize2. Other chart types use a single small run that takes two of its
            // words from the "tKPTable" resource.
            if (ChartType == 1)
            {
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = "(";
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = startDate.Year + " ";
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The end year StartYear+49 is written here and at the other subtitle branch
                // independently of yearCount below, so both must change together; with StartYear
                // 2000 the subtitle reads 2000 to 2049, matching the fifty year rows.
                run.Text = (startDate.Year + 49) + " ";
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = ")";
                textBlock.Inlines.Add(run);
                grid.Children.Add(textBlock);
            }
            else
            {
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = "(" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + startDate.Year + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (startDate.Year + 49) + ")";
                textBlock.Inlines.Add(run);
                grid.Children.Add(textBlock);
            }
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.FontFamily = Fonts.TextFamily08;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.TextWrapping = TextWrapping.Wrap;
            // This caption is set to row 0 with a span of 3 rather than to the current row, so it
            // fills the top three cells of the label column beside the title, subtitle and header.
            Grid.SetRow(textBlock, 0);
            Grid.SetRowSpan(textBlock, 3);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            grid.Children.Add(textBlock);
            for (int month = 0; month < 13; month++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, month + 1);
                // Header names wrap through SignNames3 starting at index 9. Month 0 gives 9, month
                // 2 gives 11, month 3 gives 0, and month 12 gives 21 mod 12 = 9 again, so the
                // first and last columns carry the same name.
                textBlock.Text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(9 + month, 12.0f)];
                grid.Children.Add(textBlock);
            }
            // All fifty data rows are added before any cell is placed, so every later Grid.SetRow
            // target from 3 to 52 already exists.
            var yearCount = 50;
            for (var i = 0; i < yearCount; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
            }
            var eventCount = 0;
            // The seed is one year before the start because each loop calls AddYears(1) before
            // reading it. This requires StartYear to be at least 2, and StartYear+49 must not
            // exceed 9999.
            var yearDate = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            DallaRa.DtType yearStart = default(DallaRa.DtType);
            // HeaderRow keeps row 2, so the event pass can walk the same fifty rows again after
            // the label pass has advanced row to 52.
            var headerRow = row;
            var cellColumn = -1;
            for (var yearIndex = 0; yearIndex < yearCount; yearIndex++)
            {
                // The first iteration therefore labels row 3 with StartYear and the last labels
                // row 52 with StartYear+49.
                yearDate = yearDate.AddYears(1);
                row++;
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = yearDate.Year.ToString();
                grid.Children.Add(textBlock);
            }
            var code = 0;
            // The seed and row are reset to the same values the label pass started from, so each
            // year's events line up with its label.
            yearDate = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            row = headerRow;
            var cellRun = new Run();
            var dayText = new TextBlock();
            for (var yearIndex = 0; yearIndex < yearCount; yearIndex++)
            {
                row++;
                // CellColumn holds the last column filled in this row. A value of 0 means none
                // yet, so the first event normally lands in column 1.
                cellColumn = 0;
                yearDate = yearDate.AddYears(1);
                yearStart.Day = yearDate.Day;
                yearStart.Month = yearDate.Month;
                yearStart.Year = yearDate.Year;
                // Each year is queried with its 1 January date, the fixed event name, and
                // ChartType. The return value is the event count, and entries 0 to eventCount-1 of
                // dateTable and codeTable are read below; a count of 0 skips straight to the dash
                // padding.
                eventCount = panchang.PanchangMonthWise(yearStart, eventName, (byte)2, out resultTable, out dateTable, out codeTable, out extraTable, out detailTable, ChartType);
                if (eventCount > 0)
                {
                    code = Convert.ToInt32(codeTable[0]);
                    Convert.ToInt32(Math.Floor(code / 100.0));
                    Convert.ToInt32(code % 100);
                    eventDate.StrToDtType(dateTable[0].ToString());
                    // Only GetMah's first out value is used here. When the year's first event
                    // reports 11, one dash cell goes in column 1 and events start in column 2; for
                    // example, twelve such events then fill columns 2 to 13 exactly.
                    panchang.GetMah(eventDate, out int firstMonth, out int _, out int _, out int _);
                    if (firstMonth == 11)
                    {
                        cellColumn = 1;
                    }
                    // This loop runs once when cellColumn was set to 1 and not at all when it is
                    // still 0.
                    for (var filler = 0; filler < cellColumn; filler++)
                    {
                        textBlock = new TextBlock();
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        cellRun = new Run();
                        cellRun.FontFamily = Fonts.TextFamily25;
                        cellRun.Text = "----";
                        cellRun.FontSize = CellFontSize;
                        cellRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        textBlock.Inlines.Add(cellRun);
                        Grid.SetColumn(textBlock, filler + 1);
                        Grid.SetRow(textBlock, row);
                        grid.Children.Add(textBlock);
                    }
                }
                // Each event's placement depends on GetMah's second out value (monthKind): a value
                // of 0 or below takes a new plain cell, 1 takes a new column, and 2 shares the
                // previous column.
                for (var eventIndex = 0; eventIndex < eventCount; eventIndex++)
                {
                    code = Convert.ToInt32(codeTable[eventIndex]);
                    Convert.ToInt32(Math.Floor(code / 100.0));
                    Convert.ToInt32(code % 100);
                    eventDate.StrToDtType(dateTable[eventIndex].ToString());
                    // The name is indexed by eventDate.Month minus one, so a month of 1 reads
                    // entry 0 of AlternateMonthNames.
                    monthName = AlternateMonthNames[eventDate.Month - 1];
                    panchang.GetMah(eventDate, out int _, out int monthKind, out int _, out int _);
                    if (monthKind > 0)
                    {
                        monthName = AlternateMonthNames[eventDate.Month - 1];
                        var cellBox = new Viewbox();
                        cellBox.Stretch = Stretch.Fill;
                        // Kind 1 advances cellColumn and builds dayText with the day and month
                        // name, but it does not add anything to the grid. The text stays in
                        // dayText until a following kind-2 event appends to it and places it.
                        if (monthKind == 1)
                        {
                            cellColumn++;
                            dayText = new TextBlock();
                            dayText.HorizontalAlignment = HorizontalAlignment.Center;
                            dayText.VerticalAlignment = VerticalAlignment.Center;
                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.TextFamily25;
                            cellRun.Text = eventDate.Day.ToString();
                            cellRun.FontSize = CellFontSize;
                            cellRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            dayText.Inlines.Add(cellRun);
                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.TextFamily11;
                            cellRun.Text = monthName;
                            cellRun.FontSize = SmallFontSize2;
                            cellRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            dayText.Inlines.Add(cellRun);
                        }
                        else if (monthKind == 2)
                        {
                            textBlock = new TextBlock();
                            textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                            textBlock.VerticalAlignment = VerticalAlignment.Center;
                            textBlock.Margin = new Thickness(1.0, 0.0, 1.0, 0.0);
                            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.TextFamily25;
                            cellRun.Text = "/" + eventDate.Day;
                            cellRun.FontSize = CellFontSize;
                            cellRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            dayText.Inlines.Add(cellRun);
                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.TextFamily11;
                            cellRun.Text = monthName;
                            cellRun.FontSize = SmallFontSize2;
                            cellRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            dayText.Inlines.Add(cellRun);
                            // DayText is a TextBlock, so adding it to textBlock's Inlines wraps it
                            // in an InlineUIContainer and nests it inside the right-aligned block.
                            textBlock.Inlines.Add(dayText);
                            cellBox.Child = textBlock;
                            Grid.SetColumn(cellBox, cellColumn);
                            Grid.SetRow(cellBox, row);
                            grid.Children.Add(cellBox);
                        }
                    }
                    else
                    {
                        // For a monthKind of 0 or below, the event gets an ordinary single-date
                        // cell in the next column: the day, a space and the month name,
                        // right-aligned with a 1-unit right margin.
                        cellColumn++;
                        textBlock = new TextBlock();
                        textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(0.0, 0.0, 1.0, 0.0);
                        cellRun = new Run();
                        cellRun.FontFamily = Fonts.TextFamily25;
                        cellRun.Text = eventDate.Day + " ";
                        cellRun.FontSize = CellFontSize;
                        cellRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        textBlock.Inlines.Add(cellRun);
                        cellRun = new Run();
                        cellRun.FontFamily = Fonts.TextFamily11;
                        cellRun.Text = monthName;
                        cellRun.FontSize = SmallFontSize2;
                        cellRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        textBlock.Inlines.Add(cellRun);
                        Grid.SetColumn(textBlock, cellColumn);
                        Grid.SetRow(textBlock, row);
                        grid.Children.Add(textBlock);
                    }
                }
                // Dashes run from the column after the last filled one through column 13. A year
                // with no events gets dashes in columns 1 to 13, and a year ending at column 13
                // gets none.
                for (var emptyColumn = cellColumn + 1; emptyColumn < 14; emptyColumn++)
                {
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    cellRun = new Run();
                    cellRun.FontFamily = Fonts.TextFamily25;
                    cellRun.Text = "----";
                    cellRun.FontSize = CellFontSize;
                    cellRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.Inlines.Add(cellRun);
                    Grid.SetColumn(textBlock, emptyColumn);
                    Grid.SetRow(textBlock, row);
                    grid.Children.Add(textBlock);
                }
            }
            // The header rules use ThemeColor31: a bottom line on row 0 and on row 2 across all
            // columns, and on row 1 starting at column 1, so the column-0 caption is not crossed
            // there.
            Border rule;
            rule = new Border();
            rule.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(rule, 0);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 14);
            grid.Children.Add(rule);
            rule = new Border();
            rule.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, 1);
            Grid.SetColumn(rule, 1);
            Grid.SetColumnSpan(rule, 14);
            grid.Children.Add(rule);
            rule = new Border();
            rule.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, 2);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 14);
            grid.Children.Add(rule);
            // After the event pass row is 52, so row / 5 is 10 and ruleIndex runs from 1 to 9.
            // This puts a ThemeColor34 line on the top edge of rows 8, 13 and so on up to 48.
            // Because year rows begin at 3, each line separates a block of five years; the first
            // falls between StartYear+4 and StartYear+5.
            for (var ruleIndex = 1; ruleIndex < row / 5; ruleIndex++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(rule, ruleIndex * 5 + 3);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 14);
                grid.Children.Add(rule);
            }
            int[] ruleColumns;
            ruleColumns = new int[1];
            // With ruleColumns holding only 0, this draws one full-height 1.0 rule on the right
            // edge of column 0, separating the year labels from the event columns across all 53
            // rows.
            for (var columnIndex = 0; columnIndex < ruleColumns.Length; columnIndex++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 0);
                Grid.SetColumn(rule, ruleColumns[columnIndex]);
                Grid.SetRowSpan(rule, row + 1);
                grid.Children.Add(rule);
            }
            ruleColumns = new int[]
            {
                1,
                2,
                3,
                4,
                5,
                6,
                7,
                8,
                9,
                10,
                11,
                12
            };
            // Thinner 0.5 rules mark the right edges of columns 1 to 12 from the header row
            // downward. Column 13's right edge is left to the frame or to the edge rules that
            // follow.
            for (var columnIndex = 0; columnIndex < ruleColumns.Length; columnIndex++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, ruleColumns[columnIndex]);
                Grid.SetRowSpan(rule, row);
                grid.Children.Add(rule);
            }
            // Without BordersEnabled, the outer edges are drawn as separate 1.0 rules: the right
            // edge of column 13 and the left edge of column 0 over the full height, plus a bottom
            // line under the last year row.
            if (!BordersEnabled)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 0);
                Grid.SetColumn(rule, 13);
                Grid.SetRowSpan(rule, row + 1);
                grid.Children.Add(rule);
                rule = new Border();
                rule.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Left;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 0);
                Grid.SetColumn(rule, 0);
                Grid.SetRowSpan(rule, row + 1);
                grid.Children.Add(rule);
                rule = new Border();
                rule.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, row);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 14);
                grid.Children.Add(rule);
            }
            var frame = new Border();
            // With BordersEnabled set the outer frame draws the border instead, so the separate edge rules
            // above are skipped to avoid doubling it.
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            // ColumnCount + 1 passes 15 to AddRangeRowRules, together with start row 2 and the
            // final row index; both helpers receive the grid by reference.
            var columnCount = 14;
            AddRangeRowRules(ref grid, 2, columnCount + 1, row);
            AddVerticalRulesAt(ref grid, 1, new int[]
            {
                0,
                2,
                4
            }, row);
            // Nesting order matters: the grid goes inside the optional frame, the frame inside the
            // scaling viewbox, and the viewbox inside the outer grid that holds the page margins.
            frame.Child = grid;
            viewbox.Child = frame;
            outerGrid.Children.Add(viewbox);
            // Only this step attaches the built tree to the page; nothing above touches
            // Page.Children.
            Page.Children.Add(outerGrid);
        }
    }
}

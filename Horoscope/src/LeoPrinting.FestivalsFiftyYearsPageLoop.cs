/*
 * Lays out a three-page printed table of festival dates over fifty consecutive years starting at
 * StartYear, with one row per year and up to fifteen festival columns per page. RenderFestivalPage
 * takes festival keys and display names from the Panchang yearly report and builds three WPF grids
 * with identical title, location and rotated-label header rows. It then fills each year's row with
 * the Ujjain date read from the database, prefixed by a symbol when that date differs from the
 * Delhi date. Rules are drawn on each grid, and each grid is wrapped in a Viewbox and added to its
 * own page. Font sizes, scale factors and page counters live on the partial class and are set here
 * before the lambdas read them.
 */
namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// left and top are converted to page coordinates for the outer margin, while right and
        /// bottom are used unconverted as the right and bottom margins. width and height size every
        /// grid through WidthScale and HeightScale.
        /// </summary>
        private void RenderFestivalPage(double left, double right, double top, double bottom, double width, double height)
        {
            double leftEdge = left;
            double rightEdge = right;
            double bottomEdge = bottom;
            // The final loop repeats this StartPage, BaseOffset and ComputeScale sequence for each
            // later page, so every page gets the same setup.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ToPageX(leftEdge);
            double marginTop = ToPageY(top);
            // ScaleX is capped at ScaleY for font sizes. Column widths still use the
            // uncapped ScaleX.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Chart types 0 and 11 use smaller offsets and separate title and value base sizes,
            // while every other type sizes its fonts from BaseSize plus Padding. For example, with
            // BaseSize 12, Padding 1 and scale 0.9, CellFontSize is (int)(9 * 0.9) = 8, because
            // the cast truncates.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1) * scale);
                CellFontSize = (int)((BaseSize - 4 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 3 + Padding) * scale);
                TitleFontSize = (int)((HeaderFontBase - 1) * scale);
                TitleFontSize2 = (int)((TitleBaseSize - 1) * scale);
                CellFontSize = (int)((ValueBaseSize - 3 + Padding) * scale);
            }
            // The reference date is parsed from a fixed string and passed to both report calls.
            // The table's start year comes separately, from StartYear.
            DallaRa.DtType referenceDate;
            referenceDate = new DallaRa.DtType();
            referenceDate.StrToDtType("01/01/1931");
            var panchang = new DallaRa.Panchang();
            DallaRa.DtType startDate;
            startDate = new DallaRa.DtType();
            // Only the year of StartYear matters, since day and month are always 1. The DateTime
            // constructor throws if StartYear falls outside 1 to 9999.
            var firstDay = new System.DateTime((int)StartYear, 1, 1);
            startDate.Day = firstDay.Day;
            startDate.Month = firstDay.Month;
            startDate.Year = firstDay.Year;
            var reportName = "EphemeriesFestivalReport";
            System.Collections.Hashtable festivalNames, reportTable2, reportTable3, festivalKeys, reportTable4, reportTable5;
            // The first call, with type 0, supplies festivalKeys, whose values become database
            // column names below. The second call, with ChartType, supplies festivalNames for the
            // header labels. The second call overwrites the shared outputs, and the count it
            // returns is replaced for each year later.
            panchang.PanchangYearlyFestivalReport(referenceDate, reportName, 2, out festivalKeys, out reportTable2, out reportTable3, out reportTable4, out reportTable5, 0);
            int festivalCount = panchang.PanchangYearlyFestivalReport(referenceDate, reportName, 2, out festivalNames, out reportTable2, out reportTable3, out reportTable4, out reportTable5, ChartType);

            // Each of the three grids becomes one printed page. rows[g] holds the index of the
            // last row added to grid g and starts at -1, so the first increment gives row 0.
            var grids = new System.Windows.Controls.Grid[3];
            var rows = new int[] { -1, -1, -1 };
            for (var g = 0; g < 3; g++)
            {
                grids[g] = new System.Windows.Controls.Grid();
                grids[g].Width = width * WidthScale;
                grids[g].Height = height * HeightScale;
                for (var c = 0; c < 16; c++)
                {
                    var column = new System.Windows.Controls.ColumnDefinition();
                    // Column widths use the uncapped ScaleX, giving 16 columns: column 0 for the
                    // year and columns 1 to 15 for festivals.
                    column.Width = new System.Windows.GridLength(40d * ScaleX);
                    grids[g].ColumnDefinitions.Add(column);
                }
            }

            // A resource string holds several entries that SplitResourceText separates, and index
            // picks one of them. An index past the number of split entries throws.
            System.Func<string, int, string> label = (key, index) => ChartData.SplitResourceText(LanguageResources.GetString(key), ref LanguageResources)[index];

            // Builds one styled fragment of a header line in the header colour, so that a single
            // line can mix fonts, sizes and weights.
            System.Func<double, System.Windows.Media.FontFamily, bool, string, System.Windows.Documents.Run> headerRun = (size, family, bold, text) =>
            {
                var run = new System.Windows.Documents.Run();
                run.FontSize = size;
                if (bold)
                {
                    run.FontWeight = System.Windows.FontWeights.Bold;
                }
                run.FontFamily = family;
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = text;
                return run;
            };

            // Each label is rotated -90 degrees so that long festival names read from bottom to
            // top. It spans rows 2 through 8, the seven rows added for the header band.
            System.Func<string, int, System.Windows.Controls.TextBlock> verticalLabel = (text, column) =>
            {
                var block = new System.Windows.Controls.TextBlock();
                block.LayoutTransform = new System.Windows.Media.RotateTransform(-90d);
                block.FontSize = SmallFontSize2;
                block.FontWeight = System.Windows.FontWeights.Bold;
                block.FontFamily = Fonts.LabelFont;
                block.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                block.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                System.Windows.Controls.Grid.SetRow(block, 2);
                System.Windows.Controls.Grid.SetRowSpan(block, 7);
                System.Windows.Controls.Grid.SetColumn(block, column);
                block.Text = text;
                return block;
            };

            // Adds one Border used as a ruling line: the thickness picks which edge is drawn and
            // the alignment pins that edge to one side of the cell range. Spans of 1 or less are
            // left at the Grid default of 1.
            System.Action<System.Windows.Controls.Grid, System.Windows.Thickness, bool, System.Windows.Media.Color, System.Windows.HorizontalAlignment, System.Windows.VerticalAlignment, int, int, int, int> addRule =
                (grid, thickness, rounded, color, horizontal, vertical, row, column, rowSpan, columnSpan) =>
            {
                var rule = new System.Windows.Controls.Border();
                rule.BorderThickness = thickness;
                if (rounded)
                {
                    rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                }
                rule.BorderBrush = new System.Windows.Media.SolidColorBrush(color);
                rule.HorizontalAlignment = horizontal;
                rule.VerticalAlignment = vertical;
                System.Windows.Controls.Grid.SetRow(rule, row);
                System.Windows.Controls.Grid.SetColumn(rule, column);
                if (rowSpan > 1)
                {
                    System.Windows.Controls.Grid.SetRowSpan(rule, rowSpan);
                }
                if (columnSpan > 1)
                {
                    System.Windows.Controls.Grid.SetColumnSpan(rule, columnSpan);
                }
                grid.Children.Add(rule);
            };

            // Row 0 of each grid holds the title, which spans all 16 columns.
            for (var g = 0; g < 3; g++)
            {
                grids[g].RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rows[g]++;
                var title = new System.Windows.Controls.TextBlock();
                title.FontWeight = System.Windows.FontWeights.Bold;
                title.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                title.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                title.Margin = new System.Windows.Thickness(LeftMargin, 0d, RightMargin, 0d);
                System.Windows.Controls.Grid.SetRow(title, rows[g]);
                System.Windows.Controls.Grid.SetColumn(title, 0);
                System.Windows.Controls.Grid.SetColumnSpan(title, 16);
                // For chart type 1, the title is split into runs so that both years use the number
                // font, and the end year is bold only on the first page. Other types build the
                // title as a single run. The end year is the start year plus 49, matching the 50
                // year rows.
                if (ChartType == 1)
                {
                    // Passing g to label selects a separate entry of the list title for each page.
                    title.Inlines.Add(headerRun(TitleFontSize, Fonts.HeaderFont, false, label("PrnFestivalList", g) + " " + Separator + " " + label("PrnPanchEkadashiRpt", 3) + " "));
                    title.Inlines.Add(headerRun(CellFontSize, Fonts.NumberFont, false, startDate.Year.ToString() + " "));
                    title.Inlines.Add(headerRun(TitleFontSize, Fonts.HeaderFont, false, label("PrnPanchEkadashiRpt", 5) + " "));
                    title.Inlines.Add(headerRun(CellFontSize, Fonts.NumberFont, g == 0, (startDate.Year + 49).ToString() + " "));
                    title.Inlines.Add(headerRun(TitleFontSize, Fonts.HeaderFont, false, label("PrnPanchEkadashiRpt", 4) + " " + label("PrnPanchEkadashiRpt", 6)));
                }
                else
                {
                    title.Inlines.Add(headerRun(TitleFontSize2, Fonts.HeaderFont, false, label("PrnFestivalList", g) + " - " + label("tKPTable", 8) + " " + label("PrnPanchEkadashiRpt", 3) + " " + startDate.Year.ToString() + " " + label("tKPTable", 9) + " " + (startDate.Year + 49).ToString()));
                }
                grids[g].Children.Add(title);
            }

            // The place name follows the same chart-type split as the font sizes.
            var place = "Ujjain";
            if (ChartType != 0 && ChartType != 11)
            {
                place = "mTtSu";
            }
            // Row 1 shows the place with latitude and longitude on the left and, on the right, a
            // legend for one comparison symbol.
            for (var g = 0; g < 3; g++)
            {
                grids[g].RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rows[g]++;
                var location = new System.Windows.Controls.TextBlock();
                location.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                location.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                location.Margin = new System.Windows.Thickness(4d, 0d, 0d, 0d);
                System.Windows.Controls.Grid.SetRow(location, rows[g]);
                System.Windows.Controls.Grid.SetColumn(location, 0);
                // The location spans 8 columns on the first page and 7 on the others, while the
                // legend starts at column 8 on every page.
                System.Windows.Controls.Grid.SetColumnSpan(location, g == 0 ? 8 : 7);
                location.Inlines.Add(headerRun(SmallFontSize2, Fonts.LabelFont, true, place + separatorText + " " + label("lBirthDetails", 7)));
                // The coordinate figures are fixed text, and only the direction labels come from
                // the active set.
                location.Inlines.Add(headerRun(CellFontSize, Fonts.NumberFont, true, " : 23:11 "));
                location.Inlines.Add(headerRun(SmallFontSize2, Fonts.LabelFont, true, label("DirectionLabels", (int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)) + " " + label("lBirthDetails", 8)));
                location.Inlines.Add(headerRun(CellFontSize, Fonts.NumberFont, true, " : 82:30 "));
                location.Inlines.Add(headerRun(SmallFontSize2, Fonts.LabelFont, true, label("DirectionLabels", (int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction))));
                grids[g].Children.Add(location);

                var legend = new System.Windows.Controls.TextBlock();
                legend.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                legend.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                legend.Margin = new System.Windows.Thickness(0d, 0d, 4d, 0d);
                System.Windows.Controls.Grid.SetRow(legend, rows[g]);
                System.Windows.Controls.Grid.SetColumn(legend, 8);
                System.Windows.Controls.Grid.SetColumnSpan(legend, 14);
                // The legend shows ComparisonSymbols[1], the mark used when the Ujjain date is
                // later than the Delhi date, drawn three points smaller than its label.
                legend.Inlines.Add(headerRun(SmallFontSize2 - 3, Fonts.SymbolFont, true, ComparisonSymbols[1] + " "));
                legend.Inlines.Add(headerRun(SmallFontSize2, Fonts.LabelFont, true, label("PrnPanchCompareRpt", 1)));
                grids[g].Children.Add(legend);
            }

            // Rows 2 to 8 are the seven header rows holding the rotated labels, and after this
            // loop rows[g] is 8 for every grid.
            for (var g = 0; g < 3; g++)
            {
                for (var r = 0; r < 7; r++)
                {
                    grids[g].RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    rows[g]++;
                }
                grids[g].Children.Add(verticalLabel(label("PrnPanchEkadashiRpt", 3), 0));
            }
            // Festival name i + 15g goes in column i + 1 of grid g, so the three pages show names
            // 0–14, 15–29 and 30–44. festivalNames must hold all 45 integer keys, because an
            // absent key makes the Hashtable indexer return null and ToString then throws.
            for (var i = 0; i < 15; i++)
            {
                for (var g = 0; g < 3; g++)
                {
                    grids[g].Children.Add(verticalLabel(festivalNames[i + 15 * g].ToString(), i + 1));
                }
            }

            // The row definitions for all 50 years are added up front without advancing rows[g],
            // and the label loop below advances it instead.
            var yearCount = 50;
            for (var i = 0; i < yearCount; i++)
            {
                for (var g = 0; g < 3; g++)
                {
                    grids[g].RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                }
            }
            // Starting one year early and adding a year at the top of each pass makes the first
            // labelled year equal startDate.Year. Because firstDataRow is 8, year i lands in row 9
            // + i.
            var year = new System.DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            var firstDataRow = rows[0];
            for (var i = 0; i < yearCount; i++)
            {
                year = year.AddYears(1);
                for (var g = 0; g < 3; g++)
                {
                    rows[g]++;
                    var yearLabel = new System.Windows.Controls.TextBlock();
                    yearLabel.FontSize = CellFontSize;
                    yearLabel.FontFamily = Fonts.NumberFont;
                    yearLabel.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                    System.Windows.Controls.Grid.SetRow(yearLabel, rows[g]);
                    System.Windows.Controls.Grid.SetColumn(yearLabel, 0);
                    yearLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    yearLabel.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    yearLabel.Text = year.Year.ToString();
                    grids[g].Children.Add(yearLabel);
                }
            }

            // The year and every row counter are reset so the data pass revisits the same rows, 9
            // to 58, that received the year labels.
            year = new System.DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            for (var g = 0; g < 3; g++)
            {
                rows[g] = firstDataRow;
            }
            for (var i = 0; i < yearCount; i++)
            {
                // page restarts at 1 for each year and picks the target grid as the festivals are
                // walked in order.
                var page = 1;
                for (var g = 0; g < 3; g++)
                {
                    rows[g]++;
                }
                var column = 0;
                year = year.AddYears(1);
                // Each table is expected to return one row per year, because Rows[0] is read
                // below. The integer year is concatenated into the query text.
                var ujjainTable = DallaRa.DBModule.GetDataTable("Select * from Festival_Eph_Ujjain where year=" + year.Year, "LeoMaster", true);
                var delhiTable = DallaRa.DBModule.GetDataTable("Select * from Festival_Eph_Delhi where year=" + year.Year, "LeoMaster", true);
                // The festival count comes from the Ujjain table's column count, and the loop
                // stops at count - 1, so the last column is not rendered.
                festivalCount = ujjainTable.Columns.Count;
                for (var f = 0; f < festivalCount - 1; f++)
                {
                    // Every 15 festivals the column resets and the next page begins: f = 15 moves
                    // to page 2 and f = 30 to page 3. The f > 3 test only excludes f = 0. From f =
                    // 45 on, page becomes 4, which the target choice also sends to grid 2.
                    if (f % 15 == 0 && f > 3)
                    {
                        column = 0;
                        page++;
                    }
                    // Festival keys contain spaces where the table column names use underscores.
                    var key = festivalKeys[f].ToString().Replace(' ', '_');
                    // Each value is split on spaces into day, month name and year. Fewer than
                    // three parts, or a day or year that is not numeric, makes the parsing below
                    // throw.
                    var ujjainParts = ujjainTable.Rows[0][key].ToString().Split(' ');
                    var delhiParts = delhiTable.Rows[0][key].ToString().Split(' ');
                    // IndexOfMonth's result gets + 1 to form the 1-based month that DateTime
                    // expects.
                    var ujjainDate = new System.DateTime(System.Convert.ToInt32(ujjainParts[2]), IndexOfMonth(ujjainParts[1]) + 1, System.Convert.ToInt32(ujjainParts[0]));
                    var delhiDate = new System.DateTime(System.Convert.ToInt32(delhiParts[2]), IndexOfMonth(delhiParts[1]) + 1, System.Convert.ToInt32(delhiParts[0]));
                    // The mark is ComparisonSymbols[0] when the Ujjain date is earlier and
                    // ComparisonSymbols[1] when it is later. It stays empty when both dates fall
                    // on the same day, since both values are at midnight.
                    var mark = "";
                    if (ujjainDate.CompareTo(delhiDate) < 0)
                    {
                        mark = ComparisonSymbols[0];
                    }
                    else if (ujjainDate.CompareTo(delhiDate) > 0)
                    {
                        mark = ComparisonSymbols[1];
                    }
                    var cell = new System.Windows.Controls.TextBlock();
                    cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    cell.Margin = new System.Windows.Thickness(0d, 0d, 1d, 0d);
                    var dayRun = new System.Windows.Documents.Run();
                    dayRun.FontSize = CellFontSize;
                    dayRun.FontFamily = Fonts.NumberFont;
                    // A one-character mark goes directly before the two-digit day. A mark of any
                    // other length, including an empty one, gets a trailing space, so day 5 with
                    // no mark gives "05 " before the month.
                    if (mark.Length == 1)
                    {
                        dayRun.Text = mark + string.Format("{0:D2}", ujjainDate.Day);
                    }
                    else
                    {
                        dayRun.Text = mark + string.Format("{0:D2}", ujjainDate.Day) + " ";
                    }
                    cell.Inlines.Add(dayRun);
                    var monthRun = new System.Windows.Documents.Run();
                    monthRun.FontSize = SmallFontSize2;
                    monthRun.FontFamily = Fonts.HeaderFont;
                    // Only the Ujjain date is printed, and the Delhi date serves only to choose
                    // the mark.
                    monthRun.Text = MonthAbbreviations[ujjainDate.Month - 1];
                    cell.Inlines.Add(monthRun);
                    // Pages 1 and 2 go to grids 0 and 1, and every later page goes to grid 2.
                    // column + 1 skips the year column.
                    var target = page == 1 ? 0 : (page == 2 ? 1 : 2);
                    System.Windows.Controls.Grid.SetRow(cell, rows[target]);
                    System.Windows.Controls.Grid.SetColumn(cell, column + 1);
                    grids[target].Children.Add(cell);
                    column++;
                }
            }

            // Lines under row 0, above row 2 and under row 8 enclose the header band. After the
            // data pass, lastRow is 58.
            for (var g = 0; g < 3; g++)
            {
                var grid = grids[g];
                var lastRow = rows[g];
                addRule(grid, new System.Windows.Thickness(0d, 0d, 0d, 1d), true, ChartData.ChartColors.BorderColor, System.Windows.HorizontalAlignment.Stretch, System.Windows.VerticalAlignment.Top, 0, 0, 1, 16);
                addRule(grid, new System.Windows.Thickness(0d, 0d, 0d, 1d), true, ChartData.ChartColors.BorderColor, System.Windows.HorizontalAlignment.Stretch, System.Windows.VerticalAlignment.Top, 2, 0, 1, 16);
                addRule(grid, new System.Windows.Thickness(0d, 0d, 0d, 1d), true, ChartData.ChartColors.BorderColor, System.Windows.HorizontalAlignment.Stretch, System.Windows.VerticalAlignment.Bottom, 8, 0, 1, 16);
                // Thin lines are drawn every four rows starting at row 12. With lastRow at 58,
                // band runs from 2 to 13, so the lines sit on top of rows 12, 16 and so on up to
                // 56.
                for (var band = 2; band < lastRow / 4; band++)
                {
                    addRule(grid, new System.Windows.Thickness(0d, 0d, 0d, 0.5), true, ChartData.ChartColors.GridLineColor, System.Windows.HorizontalAlignment.Stretch, System.Windows.VerticalAlignment.Top, band * 4 + 4, 0, 1, 16);
                }
                // Hairlines on the right of columns 0 to 14 run downward from row 2. A span of
                // lastRow + 1 rows is more than remain, and Grid limits a span to the rows that
                // exist.
                for (var c = 0; c < 15; c++)
                {
                    addRule(grid, new System.Windows.Thickness(0.25, 0d, 0d, 0d), false, ChartData.ChartColors.BorderColor, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Stretch, 2, c, lastRow + 1, 1);
                }
                // Without the frame border, the left, right and bottom outer lines are drawn on
                // the grid itself.
                if (!UseFrameBorder)
                {
                    addRule(grid, new System.Windows.Thickness(1d, 0d, 0d, 0d), false, ChartData.ChartColors.BorderColor, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Stretch, 0, 15, lastRow + 1, 1);
                    addRule(grid, new System.Windows.Thickness(1d, 0d, 0d, 0d), false, ChartData.ChartColors.BorderColor, System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Stretch, 0, 0, lastRow + 1, 1);
                    addRule(grid, new System.Windows.Thickness(0d, 0d, 0d, 1d), true, ChartData.ChartColors.BorderColor, System.Windows.HorizontalAlignment.Stretch, System.Windows.VerticalAlignment.Bottom, lastRow, 0, 1, 16);
                }
            }

            // Each grid goes on its own page, and pages after the first are started and scaled the
            // same way as the first.
            for (var g = 0; g < 3; g++)
            {
                if (g > 0)
                {
                    StartPage();
                    BaseOffset = 0;
                    ComputeScale(width, height);
                }
                var pageGrid = new System.Windows.Controls.Grid();
                pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                var viewbox = new System.Windows.Controls.Viewbox();
                // The left and top margins were converted to page units, while the right and
                // bottom margins are the raw arguments.
                pageGrid.Margin = new System.Windows.Thickness(marginLeft, marginTop, rightEdge, bottomEdge);
                pageGrid.Width = width * WidthScale;
                pageGrid.Height = height * HeightScale;
                pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(viewbox, 0);
                System.Windows.Controls.Grid.SetColumn(viewbox, 0);
                viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                // Stretch.Fill scales the framed grid to fill the page grid in both directions,
                // which need not preserve its aspect ratio.
                viewbox.Stretch = System.Windows.Media.Stretch.Fill;
                var frame = new System.Windows.Controls.Border();
                if (UseFrameBorder)
                {
                    frame.BorderThickness = new System.Windows.Thickness(1d, 1d, 1d, 1d);
                    frame.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                    frame.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                }
                // AddRangeRowRules and AddVerticalRulesAt receive the grid by reference, together
                // with its last row index, before the grid is placed inside the frame.
                var rowRuleCount = 5;
                AddRangeRowRules(ref grids[g], 2, rowRuleCount + 1, rows[g]);
                var ruleStart = 1;
                var ruleColumns = new int[] { 0, 2, 4 };
                AddVerticalRulesAt(ref grids[g], ruleStart, ruleColumns, rows[g]);
                frame.Child = grids[g];
                viewbox.Child = frame;
                pageGrid.Children.Add(viewbox);
                Page.Children.Add(pageGrid);
                // Only the first two pages get the footer and a page advance here, and the third
                // grid is added to the current page without either.
                if (g < 2)
                {
                    PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
                    // In preview-range mode, the method returns once PageNumber2 reaches MaxPages,
                    // so later grids are not rendered. Otherwise the page is stored and labelled
                    // with the prefix and the running sub-page number.
                    if (IsPreviewRange)
                    {
                        if (MaxPages == PageNumber2)
                        {
                            return;
                        }
                        PageNumber2++;
                    }
                    else
                    {
                        PageNumber++;
                        AddCurrentPage();
                        PageNumber2++;
                        // PageLabels is keyed by the PageNumber just incremented, and its label
                        // has the form prefix-[n], where n is PageNumber2.
                        PageLabels.Add(PageNumber, string.Concat(new object[] { PageLabelPrefix, "-[", PageNumber2, "]" }));
                    }
                }
            }
        }
    }
}

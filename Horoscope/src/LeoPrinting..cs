/*
 * Builds two blocks of a printed yearly report: a festival table and a one-line title that shows
 * the year with its Samvat era years. Both builders follow the same steps. They reset BaseOffset,
 * call ComputeScale with the box size, and only then read ScaleX and ScaleY. From the smaller of
 * the two they derive font sizes that are stored in fields. Each builder asks a new Panchang for
 * data about 1 January of StartYear and appends a finished panel to Page, so every call adds
 * another block rather than replacing one. Placement comes from ScaleHorizontal and ScaleVertical
 * for the left and top edges, plus WidthScale and HeightScale for the size.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the year's festivals as a table of three name/date column pairs under a
        /// location header, with ruled lines, wrapped in a Viewbox that fills the given box.
        /// </summary>
        private void BuildFestivalGrid(double mypc44, double my45, double trigtp, double r, double my46, double my47)
        {
            // The parameters map as follows: mypc44 is the left edge, my45 the right margin,
            // trigtp the top, r the bottom margin, and my46 and my47 the box width and height.
            double left = mypc44, right = my45;
            double bottom = r;
            // BaseOffset is set before ComputeScale, in the same order as in BuildSamvatPanel, and
            // ScaleX and ScaleY are only read after ComputeScale returns.
            BaseOffset = 0;
            ComputeScale(my46, my47);
            double scaledLeft = ScaleHorizontal(left);
            double scaledTop = ScaleVertical(trigtp);
            // The scale factor is the smaller of ScaleX and ScaleY, read after ComputeScale has run. Each font
            // size below is (base + Padding) times this factor, truncated to int. For example,
            // base 10, Padding 2 and factor 0.75 give 9.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }
            // Names and text labels use SmallFontSize2, the column headings use HeaderFontSize,
            // and numbers and days use CellFontSize.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            // A new Panchang is created on each call, and nothing from an earlier call is reused.
            Panchang panchang = new Panchang();

            DtType yearStart;
            yearStart = new DtType();
            // The DateTime for 1 January of StartYear supplies day 1 and month 1. Its constructor
            // throws ArgumentOutOfRangeException when StartYear is outside 1 to 9999.
            yearStart.Day = new DateTime(StartYear, 1, 1).Day;
            yearStart.Month = new DateTime(StartYear, 1, 1).Month;
            yearStart.Year = new DateTime(StartYear, 1, 1).Year;
            string reportName = "EphemeriesFestivalReport";
            System.Collections.Hashtable festivalNames, festivalDates, hs202, tt511, mt420;
            // The return value is the number of festivals. festivalNames supplies the names and festivalDates the
            // dates as strings, both looked up by index 0 up to that count minus one. The other
            // three tables are not read here.
            int festivalCount = panchang.PanchangYearlyFestivalReport(yearStart, reportName, 2, out festivalNames, out festivalDates, out hs202, out tt511, out mt420, ChartType);

            // The table is given the same scaled size as the outer panel, so the Viewbox starts
            // from matching dimensions.
            Grid table = new Grid();
            table.Width = my46 * WidthScale;
            table.Height = my47 * HeightScale;

            // Six columns form three name/date pairs. Name columns are 163, 163 and 164 wide and
            // date columns 50, all multiplied by ScaleX.
            ColumnDefinition column = new ColumnDefinition();
            // The six widths add up to 163 + 50 + 163 + 50 + 164 + 50 = 640 units, so the columns
            // span 640 times ScaleX in total.
            column.Width = new GridLength(163 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(50 * ScaleX);
            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(163 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(50 * ScaleX);
            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(164 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(50 * ScaleX);
            table.ColumnDefinitions.Add(column);

            TextBlock cell;
            int row = -1;
            // The grid has 17 rows. Row 0 holds the location header, row 1 the column headings,
            // and rows 2 to 16 hold up to 15 festivals per column pair.
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            // rowsPerColumn sets the row count, the point where entries wrap to the next pair, and
            // the deepest row used after the loop.
            int rowsPerColumn = 15;
            for (int rowIndex = 0; rowIndex < rowsPerColumn; rowIndex++)
                table.RowDefinitions.Add(new RowDefinition());

            // The outer grid has one cell, which holds the Viewbox; its margin and size place the
            // block on the page.
            Grid panel = new Grid();
            panel.RowDefinitions.Add(new RowDefinition());
            panel.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();

            // Left and top pass through ScaleHorizontal and ScaleVertical, while right and bottom are used exactly as
            // passed in.
            panel.Margin = new Thickness(scaledLeft, scaledTop, right, bottom);
            panel.Width = my46 * WidthScale;
            panel.Height = my47 * HeightScale;
            panel.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill the table is scaled to fill the panel in both directions
            // independently, so its aspect ratio can change.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // previousMonth is kept as a string and compared with each entry's month converted to
            // text.
            string previousMonth = string.Empty;

            string dateText = "";
            DtType festivalDate;
            festivalDate = new DtType();

            // Row 0 is a single header line built from runs. Values use CellFontSize and
            // TextFamily25, and labels use SmallFontSize2 and TextFamily08.
            row = 0;

            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            // The header spans all six columns and is centred, with BorderPadLeft and
            // BorderPadRight as side padding.
            cell.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 6);
            Run run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily25;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The city name comes first, followed by a comma and a space.
            run.Text = GlobalFunction.ActiveSet.City + ", ";
            cell.Inlines.Add(run);

            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily08;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Segment 7 of the birth-details label set follows pelnetix name.
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            cell.Inlines.Add(run);

            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily25;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The latitude value is formatted by LatLongToStr1, with " : " before it and a space
            // after it.
            run.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStr1() + " ";
            cell.Inlines.Add(run);

            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily08;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The direction label is picked from the DirectionLabels segments by the int value of
            // DirectionLbl for the latitude direction, then followed by segment 8 of the
            // birth-details label set.
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            cell.Inlines.Add(run);

            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily25;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStr1() + " ";
            cell.Inlines.Add(run);

            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily08;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // As for latitude, but using the longitude's direction, then separatorText and segment 9 of the
            // birth-details label set.
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9];
            cell.Inlines.Add(run);

            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily25;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The zone value is formatted the same way as latitude and longitude.
            run.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStr1() + " ";
            cell.Inlines.Add(run);

            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily08;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The zone ends the header with only its direction label and no trailing label
            // segment.
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            cell.Inlines.Add(run);

            table.Children.Add(cell);

            // Row 1 repeats the same pair of headings over each of the three column pairs.
            row = 1;
            for (int i = 0; i < 3; i++)
            {
                cell = new TextBlock();
                cell.FontSize = HeaderFontSize;
                cell.FontFamily = Fonts.TextFamily08;
                cell.FontWeight = FontWeights.Bold;
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(cell, row);
                // Pair i uses column i * 2 for the left-aligned name heading and column i * 2 + 1
                // for the right-aligned date heading.
                Grid.SetColumn(cell, i * 2);
                cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesRemark"), ref LanguageResources)[1];
                cell.Margin = new Thickness(3, 0, 0, 0);
                table.Children.Add(cell);

                cell = new TextBlock();
                cell.FontSize = HeaderFontSize;
                cell.FontFamily = Fonts.TextFamily08;
                cell.FontWeight = FontWeights.Bold;
                cell.HorizontalAlignment = HorizontalAlignment.Right;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, i * 2 + 1);
                cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0];
                cell.Margin = new Thickness(0, 0, 3, 0);
                table.Children.Add(cell);
            }

            // columnPair selects which name/date pair receives the current festival, starting from
            // the leftmost.
            int columnPair = 0;
            for (int i = 0; i < festivalCount; i++)
            {
                // Entries wrap every 15 festivals. At i = 15, row is reset to 1 and columnPair
                // becomes 1, and the increment just below puts that entry in row 2. The i > 2 test
                // stops i = 0 from wrapping, so festivals 0 to 14 fill pair 0 and 15 to 29 fill
                // pair 1.
                if (i % rowsPerColumn == 0 && i > 2)
                {
                    row = 1;
                    columnPair = columnPair + 1;
                }
                // festivalDates holds dates as strings, and this parses each one into festivalDate before its
                // month is compared with the previous entry.
                festivalDate.StrToDtType(festivalDates[i].ToString());
                // row is incremented before any cell is placed, so the first festival lands in row
                // 2, directly under the headings.
                row = row + 1;

                // previousMonth holds the month of the previous entry. Only the first festival of each
                // month shows the month name, and later ones in that month show just the day. previousMonth
                // starts empty, so the first entry always takes the else branch.
                if (previousMonth == (string)(festivalDate.Month.ToString()))
                {
                    // A festival in the same month as the one before it shows only its day number
                    // in the date column.
                    dateText = festivalDate.Day.ToString();

                    cell = new TextBlock();
                    cell.FontSize = SmallFontSize2;
                    cell.FontFamily = Fonts.TextFamily05;
                    cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, columnPair * 2);
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.VerticalAlignment = VerticalAlignment.Center;
                    cell.Margin = new Thickness(3, 0, 0, 0);

                    cell.Text = festivalNames[i].ToString();
                    table.Children.Add(cell);

                    // previousMonth is refreshed with the same month value, so it keeps matching
                    // later entries of this month.
                    previousMonth = festivalDate.Month.ToString();

                    cell = new TextBlock();
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.TextFamily25;
                    cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, columnPair * 2 + 1);
                    cell.HorizontalAlignment = HorizontalAlignment.Right;
                    cell.VerticalAlignment = VerticalAlignment.Center;
                    cell.Margin = new Thickness(0, 0, 3, 0);
                    cell.Text = dateText;
                    table.Children.Add(cell);
                }
                else
                {
                    // AlternateMonthNames is indexed by month minus one, so Month must be 1 to 12 here.
                    dateText = AlternateMonthNames[festivalDate.Month - 1];
                    // The month is recorded so that the next festival in this month takes the
                    // day-only branch.
                    previousMonth = festivalDate.Month.ToString();

                    cell = new TextBlock();
                    cell.FontSize = SmallFontSize2;
                    cell.FontFamily = Fonts.TextFamily05;
                    cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, columnPair * 2 + 0);
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.VerticalAlignment = VerticalAlignment.Center;
                    cell.Margin = new Thickness(3, 0, 0, 0);
                    cell.Text = festivalNames[i].ToString();
                    table.Children.Add(cell);

                    cell = new TextBlock();
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, columnPair * 2 + 1);
                    cell.HorizontalAlignment = HorizontalAlignment.Right;
                    cell.VerticalAlignment = VerticalAlignment.Center;
                    cell.Margin = new Thickness(0, 0, 3, 0);

                    // The date cell combines two runs: the month name in TextFamily11 at
                    // SmallFontSize2, then a space and the day in TextFamily25 at CellFontSize.
                    Run monthRun = new Run();
                    monthRun.FontFamily = Fonts.TextFamily11;
                    monthRun.Text = dateText;
                    monthRun.FontSize = SmallFontSize2;
                    monthRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    cell.Inlines.Add(monthRun);
                    Run dayRun = new Run();
                    dayRun.FontFamily = Fonts.TextFamily25;
                    dayRun.Text = " " + festivalDate.Day.ToString();
                    dayRun.FontSize = CellFontSize;
                    dayRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    cell.Inlines.Add(dayRun);

                    table.Children.Add(cell);
                }

                // dateText is cleared after each entry, and both branches assign it again before
                // using it.
                dateText = "";
            }
            // Once entries wrap, the first column pair is full, so its last row is the deepest.
            if (festivalCount > rowsPerColumn)
                row = rowsPerColumn + 1;

            // When the loop ends, row marks the deepest filled row. Ten festivals leave it at 11,
            // forty set it to 16, and no festivals leave it at 1. These first two rules underline
            // row 0 and row 1 across all six columns.
            Border rule = new Border();
            rule.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, 0);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 6);
            table.Children.Add(rule);
            rule = new Border();
            rule.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, 1);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 6);
            table.Children.Add(rule);

            // Vertical rules on the right edge of columns 1 and 3 separate the first pair from the
            // second and the second from the third.
            int[] ruleColumns = new int[] { 1, 3 };
            for (int ruleIndex = 0; ruleIndex < ruleColumns.Length; ruleIndex++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 1);
                Grid.SetColumn(rule, ruleColumns[ruleIndex]);
                // Each rule runs from the heading row down to row, which is the deepest row
                // holding an entry.
                Grid.SetRowSpan(rule, row);
                table.Children.Add(rule);
            }
            // When BordersEnabled is false, the left edge, right edge and bottom rule are drawn as separate
            // borders. When it is true, br999 draws the whole outer box instead.
            if (BordersEnabled == false)
            {
                // This is the right outer edge, drawn on the right side of column 5.
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 1);
                Grid.SetColumn(rule, 5);
                Grid.SetRowSpan(rule, row);
                table.Children.Add(rule);

                // This is the left outer edge, drawn on the left side of column 0.
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Left;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 1);
                Grid.SetColumn(rule, 0);
                Grid.SetRowSpan(rule, row);
                table.Children.Add(rule);

                // The bottom rule sits under the deepest filled row, not under row 16, so a short
                // list is closed where it ends.
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, row);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 6);
                table.Children.Add(rule);
            }

            // When BordersEnabled is false the frame keeps its default zero thickness, but the
            // table is still wrapped in it.
            Border frame = new Border();

            if (BordersEnabled == true)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }

            // lastColumn + 1 is 6, the number of columns the row rules cover.
            int lastColumn = 5;
            // Row rules start at row 2, the first festival row, and end at row.
            AddRangeRowRules(ref table, 2, lastColumn + 1, row);

            int ruleRow = 1;
            // A new int array is zero-filled, so after the next two assignments it holds 0, 2 and
            // 4, the three name columns.
            int[] nameColumns = new int[3];
            nameColumns[1] = 2;
            nameColumns[2] = 4;
            AddVerticalRulesAt(ref table, ruleRow, nameColumns, row);
            // The nesting is table, then frame, then Viewbox, then the outer grid, which is added
            // to Page.
            frame.Child = table;
            viewbox.Child = frame;
            panel.Children.Add(viewbox);
            Page.Children.Add(panel);
        }
        /// <summary>
        /// Builds a centred title line with the report year, followed in parentheses by the Samvat
        /// era year and the following year's trailing digits. It uses the same placement and
        /// scaling steps as BuildFestivalGrid.
        /// </summary>
        private void BuildSamvatPanel(double mypc44, double my45, double trigtp, double r, double my46, double my47)
        {
            // Parameters map as in BuildFestivalGrid: mypc44 left, my45 right margin, trigtp top,
            // r bottom margin, my46 and my47 width and height.
            double left = mypc44, right = my45;
            double bottom = r;

            // BaseOffset is reset and ComputeScale runs before ScaleX and ScaleY are compared.
            BaseOffset = 0;
            ComputeScale(my46, my47);
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }
            // Title size follows the same rule as the grid fonts, (HeaderFontBase + Padding) times the
            // smaller of ScaleX and ScaleY, truncated.
            TitleFontSize = (int)((HeaderFontBase + Padding) * fontScale);

            double scaledLeft = ScaleHorizontal(left);
            double scaledTop = ScaleVertical(trigtp);

            // The outer StackPanel is positioned by its margin. The left and top values are
            // scaled, while right and bottom are used exactly as passed in.
            StackPanel panel = new StackPanel();
            panel.Width = my46 * WidthScale;
            panel.Height = my47 * HeightScale;
            panel.Margin = new Thickness(scaledLeft, scaledTop, right, bottom);
            panel.HorizontalAlignment = HorizontalAlignment.Center;

            Viewbox viewbox = new Viewbox();
            // Unlike the festival grid, Stretch.Uniform keeps the title's aspect ratio when it is
            // scaled to fit.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            Panchang panchang = new Panchang();
            int samvatYear = 0;
            DtType yearStart;
            yearStart = new DtType();
            // The date passed to CallForSamvat is 1 January of StartYear, built the same way as in
            // BuildFestivalGrid.
            yearStart.Day = new DateTime(StartYear, 1, 1).Day;
            yearStart.Month = new DateTime(StartYear, 1, 1).Month;
            yearStart.Year = new DateTime(StartYear, 1, 1).Year;
            // CallForSamvat fills samvatYear with the era year for 1 January of StartYear, and 0 is only
            // its starting value.
            panchang.CallForSamvat(yearStart, out samvatYear);

            Run run;
            int bracketFontSize = TitleFontSize;
            // The empty branch leaves bracketFontSize equal to TitleFontSize for chart types 0 and
            // 11.
            if (ChartType == 0 || ChartType == 11)
            {
            }
            else
            {
                // Chart types other than 0 and 11 get parentheses three points smaller than the
                // title. bracketFontSize sizes only the " (" and ")" runs.
                bracketFontSize = TitleFontSize - 3;
            }

            TextBlock title;
            // The inner panel has the same scaled size as the outer one, and the Viewbox scales it
            // as a unit.
            StackPanel titlePanel = new StackPanel();
            titlePanel.Width = my46 * WidthScale;
            titlePanel.Height = my47 * HeightScale;
            titlePanel.HorizontalAlignment = HorizontalAlignment.Center;

            // The TextBlock has its own font settings, but every run sets its size, family and
            // weight explicitly.
            title = new TextBlock();
            title.FontSize = TitleFontSize;
            title.FontFamily = Fonts.TextFamily09;
            title.FontWeight = FontWeights.Bold;
            title.HorizontalAlignment = HorizontalAlignment.Center;
            title.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            run = new Run();
            run.FontSize = TitleFontSize;
            run.FontFamily = Fonts.TextFamily09;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The first run is segment 3 of the report label set, a space and StartYear; with
            // StartYear 2024 it ends in "2024".
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + StartYear.ToString();
            title.Inlines.Add(run);

            run = new Run();
            // Only the bracket runs use bracketFontSize and TextFamily25, while the text inside
            // them uses TextFamily09 at TitleFontSize.
            run.FontSize = bracketFontSize;
            run.FontFamily = Fonts.TextFamily25;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = " (";
            title.Inlines.Add(run);

            run = new Run();
            run.FontSize = TitleFontSize;
            run.FontFamily = Fonts.TextFamily09;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Prints the era year, Separator, and then the next year with its first two characters
            // removed. With samvatYear = 2080 the text is 2080, Separator, "81". Substring(2) throws
            // when samvatYear + 1 has fewer than two characters.
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0] + " " + samvatYear + Separator + (samvatYear + 1).ToString().Substring(2);
            title.Inlines.Add(run);

            run = new Run();
            run.FontSize = bracketFontSize;
            run.FontFamily = Fonts.TextFamily25;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = ")";
            title.Inlines.Add(run);

            // The finished title goes into the inner panel, which becomes the Viewbox's only
            // child.
            titlePanel.Children.Add(title);
            viewbox.Child = titlePanel;

            panel.Children.Add(viewbox);
            // Each call appends another title panel to Page.
            Page.Children.Add(panel);
        }
    }
}

/*
 * Builds one printed page that lists, for fifty consecutive years starting from April 1 of
 * StartYear, the date on which each Rasi Sankranti falls. The layout is a year column followed by
 * twelve sign columns. RenderCalendar starts the page and derives the scale and font sizes. It
 * then fills a WPF Grid with a title, a year-range subtitle, sign headers and one row per year,
 * and layers thin Border elements over the grid to draw the rules. The dates come from
 * DallaRa.Panchang.PanchangMonthWise, which is called once per year and whose dates table is read
 * by position. The finished grid is wrapped in a Border, placed in a Viewbox that stretches it
 * over a fixed-size container, and the container is added to Page.
 */
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Draws the whole calendar onto the page it starts. Left and top margins are passed
        /// through ScaleHorizontal and ScaleVertical before use, while the right and bottom margins
        /// go into the container margin unscaled.
        /// </summary>
        private void RenderCalendar(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double pageWidth, double pageHeight)
        {
            double left = leftMargin;
            double right = rightMargin;
            double bottom = bottomMargin;
            StartPage();
            BaseOffset = 0;
            // The scale is computed from the page size before ScaleHorizontal, ScaleVertical,
            // ScaleX and ScaleY are read below, so this call has to stay ahead of them.
            ComputeScale(pageWidth, pageHeight);
            double leftOffset = ScaleHorizontal(left);
            double topOffset = ScaleVertical(topMargin);
            // Fonts follow the smaller of the two scales, for example ScaleX 1.2 and ScaleY 0.9
            // give a vFactor of 0.9, so text shrinks with whichever page dimension is tighter.
            double vFactor = ScaleX;
            if (ScaleX > ScaleY)
            {
                vFactor = ScaleY;
            }
            // The int cast truncates rather than rounds: a base of 11 with vFactor 0.9 gives 9.9,
            // which becomes font size 9.
            SmallFontSize2 = (int)((BaseSize + 2 + Padding) * vFactor);
            TitleFontSize = (int)((HeaderFontBase + Padding) * vFactor);
            TitleFontSize2 = (int)((TitleBaseSize - 1) * vFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * vFactor);

            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType startDate = default(DallaRa.DtType);
            // startDate is April 1 of StartYear, which is cast to int first; the DateTime
            // constructor throws if that year is outside 1 to 9999.
            startDate.Day = (new DateTime((int)StartYear, 4, 1)).Day;
            startDate.Month = (new DateTime((int)StartYear, 4, 1)).Month;
            startDate.Year = (new DateTime((int)StartYear, 4, 1)).Year;

            // The same event name is passed to PanchangMonthWise for every year in the table.
            string eventName = "Rasi Sankranti";

            // These tables are out parameters of PanchangMonthWise and are replaced on each yearly
            // call; only dates and the returned count are read here.
            Hashtable firstResults, dates, thirdResults, fourthResults, fifthResults;
            firstResults = null;
            dates = null;
            thirdResults = null;
            fourthResults = null;
            fifthResults = null;

            Grid table = new Grid();
            // The table gets the same scaled size as the container set below, so the Viewbox maps
            // one onto the other.
            table.Width = pageWidth * WidthScale;
            table.Height = pageHeight * HeightScale;
            ColumnDefinition columnDef = new ColumnDefinition();
            // The year column is 76 units wide and each month column 47, both scaled by ScaleX, so
            // all 13 widths grow or shrink together.
            columnDef.Width = new GridLength(76 * ScaleX);
            table.ColumnDefinitions.Add(columnDef);
            for (int i = 1; i <= 12; i++)
            {
                columnDef = new ColumnDefinition();
                columnDef.Width = new GridLength(47 * ScaleX);
                table.ColumnDefinitions.Add(columnDef);
            }

            TextBlock label;

            // Starting at -1 lets the first increment put the title in row 0; afterwards row
            // always holds the index of the last row filled.
            int row = -1;

            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            // With Stretch.Fill the Viewbox scales the table to the container independently in
            // width and height, so the scaled column widths act as proportions of the final page
            // width.
            Viewbox viewbox = new Viewbox();

            container.Margin = new Thickness(leftOffset, topOffset, right, bottom);
            container.Width = pageWidth * WidthScale;
            container.Height = pageHeight * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // monthName, day and date are reused for every cell in the yearly loop and overwritten
            // before each use.
            string monthName = string.Empty, day = "";
            DallaRa.DtType date = default(DallaRa.DtType);

            // Row;
            table.RowDefinitions.Add(new RowDefinition());
            row = row + 1;
            label = new TextBlock();
            label.FontSize = TitleFontSize;
            label.FontWeight = FontWeights.Bold;
            label.FontFamily = Fonts.TextFamily05;
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Bottom;
            label.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 0);
            Grid.SetColumnSpan(label, 13);
            // The title is segment 0 of the expanded resource text and spans all 13 columns of row
            // 0.
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[0];
            table.Children.Add(label);
            table.RowDefinitions.Add(new RowDefinition());
            row = row + 1;
            label = new TextBlock();
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Center;
            label.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 0);
            Grid.SetColumnSpan(label, 13);
            Run run;
            // When ChartType is 1 the subtitle is built from separate runs: numbers and
            // parentheses use TextFamily25 at CellFontSize, and words use TextFamily05 at
            // SmallFontSize2. Any other ChartType gives a single run in one font. With StartYear
            // 2000 either form shows 2000 and 2049.
            if (ChartType == 1)
            {
                run = new Run(); run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = "(";
                label.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                label.Inlines.Add(run);
                run = new Run(); run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = startDate.Year.ToString() + " ";
                label.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                label.Inlines.Add(run);
                run = new Run(); run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The end year is the start plus 49, so the inclusive range covers exactly the
                // fifty year rows drawn below.
                run.Text = (startDate.Year + 49).ToString() + " ";
                label.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                label.Inlines.Add(run);
                run = new Run(); run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = ")";
                label.Inlines.Add(run);
                table.Children.Add(label);
            }
            else
            {
                run = new Run(); run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The resource pieces are picked by position: tKPTable segments 8 and 9 sit before
                // the start year and before the end year, and the range again ends at the start
                // plus 49.
                run.Text = "(" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] +
                    " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] +
                    " " + startDate.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] +
                    " " + (startDate.Year + 49).ToString() + ")";
                label.Inlines.Add(run);
                table.Children.Add(label);
            }

            table.RowDefinitions.Add(new RowDefinition());
            row++;
            label = new TextBlock();
            label.FontSize = SmallFontSize2;
            label.FontWeight = FontWeights.Bold;
            label.FontFamily = Fonts.TextFamily08;
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Center;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            label.TextWrapping = TextWrapping.Wrap;
            // This label sits in column 0 and spans rows 0 through 2, so the top of the year
            // column carries the combined text of segments 4 and 3.
            Grid.SetRow(label, 0);
            Grid.SetRowSpan(label, 3);
            Grid.SetColumn(label, 0);
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " "
                + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            table.Children.Add(label);
            int col;
            // Month headers go in columns 1 onward; RasiNames should hold no more than 12 names or the
            // extra ones fall outside the defined columns.
            for (col = 0; col < RasiNames.Length; col++)
            {
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontWeight = FontWeights.Bold;
                label.FontFamily = Fonts.TextFamily08;
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // row is 2 at this point, so sign name k lands in the header row at column k + 1,
                // leaving column 0 for the years.
                Grid.SetRow(label, row);
                Grid.SetColumn(label, col + 1);
                label.Text = RasiNames[col];
                table.Children.Add(label);
            }

            // stop fixes how many years are shown and therefore how many data rows exist, matching
            // the +49 used in the subtitle.
            int stop = 50;

            // All fifty rows are defined before any cell is placed; with three header rows, the
            // years occupy rows 3 through 52.
            for (int i = 0; i < stop; i++)
            {
                table.RowDefinitions.Add(new RowDefinition());
            }

            int count = 0;
            // currentYear starts one year early because each pass adds a year before using it;
            // with StartYear 2000 the first row shows 2000 and the last 2049.
            DateTime currentYear = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            DallaRa.DtType yearDate = default(DallaRa.DtType);
            // lastrow keeps the header row index (2) so the second pass can revisit exactly the
            // rows the first pass labelled.
            int lastrow = row;
            int coll = -1;

            // The first pass writes only the year numbers into column 0.
            for (int i = 0; i < stop; i++)
            {
                currentYear = currentYear.AddYears(1);
                row++;
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.TextFamily25;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(label, row);
                Grid.SetColumn(label, 0);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = currentYear.Year.ToString();
                table.Children.Add(label);
            }

            // Resetting both the date and the row makes the data pass walk the same fifty rows in
            // the same order as the year labels.
            currentYear = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            row = lastrow;
            for (int i = 0; i < stop; i++)
            {
                row++;
                // coll goes back to 0 for each year and is raised before every cell, so result j
                // lands in column j + 1, under sign header j.
                coll = 0;
                currentYear = currentYear.AddYears(1);
                yearDate.Day = currentYear.Day;
                yearDate.Month = currentYear.Month;
                yearDate.Year = currentYear.Year;

                // The call reports how many events it found for the year starting at yearDate and
                // fills dates with them. A count of zero leaves the row holding only its year.
                count = panchang.PanchangMonthWise(yearDate, eventName, 2, out firstResults, out dates, out thirdResults, out fourthResults, out fifthResults, ChartType);

                for (int j = 0; j < count; j++)
                {
                    coll++;
                    // dates is read with int keys 0 through count - 1, so every such key must be
                    // present; each value's string form is parsed into date by StrToDtType.
                    date.StrToDtType(dates[j].ToString());

                    // Month is 1-based from the parsed date, so AlternateMonthNames is indexed from zero; a month
                    // outside 1..12 would throw here.
                    monthName = AlternateMonthNames[date.Month - 1];
                    day = date.Day.ToString();

                    // Each cell shows the day number in TextFamily25 at CellFontSize, followed by
                    // the month name in TextFamily11 at the smaller SmallFontSize2.
                    label = new TextBlock();
                    label.HorizontalAlignment = HorizontalAlignment.Center;
                    label.VerticalAlignment = VerticalAlignment.Center;
                    run = new Run();
                    run.FontFamily = Fonts.TextFamily25;
                    run.Text = day + " ";
                    run.FontSize = CellFontSize;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    label.Inlines.Add(run);
                    run = new Run();
                    run.FontFamily = Fonts.TextFamily11;
                    run.Text = monthName;
                    run.FontSize = SmallFontSize2;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    label.Inlines.Add(run);
                    Grid.SetColumn(label, coll);
                    Grid.SetRow(label, row);
                    table.Children.Add(label);
                }
            }

            // A childless border aligned to the top collapses to its own thickness, so its two 0.5
            // edges form one line along the top of row 0.
            Border border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 0);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            table.Children.Add(border);

            border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 1);
            // This line along the bottom of row 1 starts at column 1, so it does not cut through
            // the column 0 label that spans rows 0 to 2.
            Grid.SetColumn(border, 1);
            Grid.SetColumnSpan(border, 14);
            table.Children.Add(border);

            border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            // The line under row 2 separates the sign headers from the first year row across the
            // full width.
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            table.Children.Add(border);

            // row is 52 after the data, so row / 5 is 10 and i runs 1 to 9. Lines go on top of
            // rows 8, 13 and so on up to 48, grouping the years in fives: row 8 holds the sixth
            // year, and rows 48 to 52 hold the last five.
            for (int i = 1; i < row / 5; i++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(border, ((i * 5) + 3));
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                table.Children.Add(border);
            }

            // A heavier 1.0 rule on the right edge of column 0 spans rows 0 through the last row
            // (row + 1 rows in all), separating the years from the dates.
            int[] ruleColumns = new int[1];
            ruleColumns[0] = 0;
            foreach (int ruleColumn in ruleColumns)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 0);
                Grid.SetColumn(border, ruleColumn);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
            }

            // Thinner 0.5 rules on the right edge of each sign column start at header row 2,
            // leaving the title and subtitle rows unbroken.
            ruleColumns = new int[12];
            ruleColumns[0] = 1;
            ruleColumns[1] = 2;
            ruleColumns[2] = 3;
            ruleColumns[3] = 4;
            ruleColumns[4] = 5;
            ruleColumns[5] = 6;
            ruleColumns[6] = 7;
            ruleColumns[7] = 8;
            ruleColumns[8] = 9;
            ruleColumns[9] = 10;
            ruleColumns[10] = 11;
            ruleColumns[11] = 12;
            foreach (int ruleColumn in ruleColumns)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, ruleColumn);
                Grid.SetRowSpan(border, row);
                table.Children.Add(border);
            }

            // When BordersEnabled is false the outer frame is drawn from separate edge borders; when true,
            // the wrapping border below draws a full rectangle instead.
            if (!BordersEnabled)
            {
                // These three borders draw the right edge, the left edge and the bottom line under
                // the final data row, in place of a full outline.
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 0);
                Grid.SetColumn(border, 13);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 0);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                table.Children.Add(border);
            }

            // This border always wraps the table, but only carries a visible outline when BordersEnabled is
            // set.
            border = new Border();
            if (BordersEnabled)
            {
                // A uniform 1.0 outline with rounded corners replaces the separate edge borders
                // used when BordersEnabled is false.
                border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            int totalColumn = 14;
            // The helpers receive the table by reference together with the final row index, and
            // run after every cell and rule is added, so anything they append comes last in the
            // child order and draws above the earlier elements.
            AddRangeRowRules(ref table, 2, totalColumn + 1, row);
            int[] dividerColumns = { 0, 2, 4 };
            AddVerticalRulesAt(ref table, 1, dividerColumns, row);
            // The table is nested as table, then border, then viewbox, so the outline and the
            // stretching both apply to the whole grid.
            border.Child = table;

            viewbox.Child = border;


            container.Children.Add(viewbox);
            // Adding the container to Page places the finished calendar on the page opened by
            // StartPage at the top of this method.
            Page.Children.Add(container);


        }
    }
}

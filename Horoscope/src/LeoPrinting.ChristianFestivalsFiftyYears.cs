/*
 * Builds one printed page that tabulates Christian festival dates for fifty years in a row
 * starting at StartYear, one row per year and one column per festival. Two PanchangMonthWise calls
 * supply the festival list: the first gives the keys that name database columns and the second
 * gives the headings shown. The dates themselves are read from a database table with one query per
 * year. Everything is laid out on a 17-column WPF Grid, wrapped in a Border, scaled into a Viewbox
 * and added to Page. Font sizes, the title form and the location label all depend on ChartType.
 */
namespace Horoscope
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Resources;

    public sealed partial class LeoPrinting : UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Lays out the title band, the location line, the rotated headers, fifty year rows and the
        /// rule lines, in that order. The shared row counter tracks the index of the last added
        /// row; the border and rule code further down depends on its final value of 60.
        /// </summary>
        private void BuildPanchangGrid4(double left, double right, double top, double bottom, double width, double height)
        {
            var leftValue = left;
            var rightMargin = right;
            var bottomMargin = bottom;
            // StartPage and CalculateScale run before FontScaleX and FontScaleY are read a few
            // lines below, and before PageLeft and PageTop turn the margins into page positions.
            StartPage();
            BaseOffset = 0;
            CalculateScale(width, height);
            var leftMargin = PageLeft(leftValue);
            var topMargin = PageTop(top);
            var scale = FontScaleX;
            // Takes the smaller of the two scale factors so text fits in both directions. For
            // example, FontScaleX 1.2 and FontScaleY 0.9 give 0.9.
            if (FontScaleX > FontScaleY) scale = FontScaleY;
            // ChartType 0 and 11 use the smaller size set; every other value uses the larger one.
            // The int casts truncate: with BaseSize 10 and scale 0.9, TitleFontSize2 is
            // (int)(12*0.9) = 10 in the larger set.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding)*scale);
                TitleFontSize = (int)((HeaderBaseSize + Padding)*scale);
                TitleFontSize2 = (int)((BaseSize + 2)*scale);
                CellFontSize = (int)((BaseSize - 3 + Padding)*scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 2 + Padding)*scale);
                TitleFontSize = (int)((HeaderBaseSize - 2)*scale);
                TitleFontSize2 = (int)(BaseSize*scale);
                CellFontSize = (int)((ValueBaseSize - 2 + Padding)*scale);
            }
            var baseDate = new DallaRa.DtType();
            // Both PanchangMonthWise calls receive this fixed date, not StartYear, so the festival
            // columns do not follow the chosen start year through this argument.
            baseDate.StrToDtType("01/01/2002");
            var panchang = new DallaRa.Panchang();
            DallaRa.DtType startDate;
            Hashtable festivalTitles = null, fontTable = null;
            Hashtable dateTable = null;
            Hashtable festivalKeys = null;
            Hashtable imageTable = null;
            Hashtable indexTable = null;
            startDate = new DallaRa.DtType();
            // StartYear must leave room for the year arithmetic below: StartYear - 1 and StartYear
            // + 49 must both be valid DateTime years, or the constructors and AddYears throw.
            var firstDay = new DateTime(StartYear, 1, 1);
            startDate.Day = firstDay.Day;
            startDate.Month = firstDay.Month;
            startDate.Year = firstDay.Year;
            var category = "Christian Festivals";
            // Only festivalKeys is kept from the ChartType 0 call; its entries, read by integer
            // index, become database column names. The other out tables are overwritten by the
            // next call.
            panchang.PanchangMonthWise(baseDate, category, 2, out festivalKeys, out fontTable, out dateTable, out imageTable, out indexTable, 0);
            // festivalTitles is read with the same integer index as festivalKeys, so both tables
            // must hold entries under 0 to Count-1 in matching order.
            panchang.PanchangMonthWise(baseDate, category, 2, out festivalTitles, out fontTable, out dateTable, out imageTable, out indexTable, ChartType);
            var grid = new Grid();
            grid.Width = width*WidthScale;
            grid.Height = height*HeightScale;
            // Seventeen equal columns, each 40*FontScaleX wide: column 0 holds years and columns 1
            // to 16 hold festivals.
            var columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d*FontScaleX);
            grid.ColumnDefinitions.Add(columnDef);
            var text = default(TextBlock);
            // Starts at -1 so the first increment makes it 0. After each increment it holds the
            // index of the newest row.
            int row = -1;
            var container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            // The grid sits inside a Border, inside this Viewbox, inside the single-cell
            // container. Stretch.Fill scales the whole table to the container size without keeping
            // the aspect ratio.
            var viewbox = new Viewbox();
            container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            container.Width = width*WidthScale;
            container.Height = height*HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            text = new TextBlock();
            text.FontWeight = FontWeights.Bold;
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(TitleMarginLeft, 0d, TitleMarginRight, 0d);
            // The title spans rows 0 and 1 across all 17 columns.
            Grid.SetRow(text, row - 1);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 17);
            Run run;
            string label;
            Border border;
            int i, yearCount, j;
            var currentYear = default(DateTime);
            int firstRow, columnIndex, k;
            Run dateRun;
            DataTable table;
            string[] parts;
            DateTime festivalDate;
            int y, f, r, c;
            Border frame;
            int lastColumn;
            // For ChartType 1 the title is split into several runs so the two years use
            // TextFamily25 at three points below the title size. Every other ChartType builds the
            // title as a single run.
            if (ChartType == 1)
            {
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"),ref LanguageResources)[20] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"),ref LanguageResources)[3] + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = startDate.Year + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"),ref LanguageResources)[5] + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The range is inclusive and covers the fifty year rows: StartYear 2001 prints
                // 2001 and 2050.
                run.Text = (startDate.Year + 49) + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"),ref LanguageResources)[4]+" " +GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"),ref LanguageResources)[6];
                text.Inlines.Add(run);
                grid.Children.Add(text);
            }
            else
            {
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"),ref LanguageResources)[18] + " - " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"),ref LanguageResources)[8] + " " +
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"),ref LanguageResources)[3] + " " + startDate.Year + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"),ref LanguageResources)[9] + " " + (startDate.Year + 49);
                text.Inlines.Add(run);
                grid.Children.Add(text);
            }
            // The same ChartType test as the font sizes picks the location label text.
            label = "Jerusalem, Israel";
            if (ChartType != 0 && ChartType != 11) label = "ts:lye] bljkby";
            // Row 2 is the location line. Resource labels in TextFamily08 alternate with fixed
            // numeric literals in TextFamily25; the numbers are written as they stand and are not
            // computed from anything.
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            text = new TextBlock();
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 17);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily08;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = label + SeparatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"),ref LanguageResources)[7];
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily25;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = " : 31:47 ";
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily08;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"),ref LanguageResources)[0] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"),ref LanguageResources)[8];
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily25;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = " : 35:10 ";
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily08;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"),ref LanguageResources)[2] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"),ref LanguageResources)[9];
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily25;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = " : 30:00 ";
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily08;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"),ref LanguageResources)[2];
            text.Inlines.Add(run);
            grid.Children.Add(text);
            // Eight more rows, 3 through 10, form the header band, so row ends at 10.
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            // The column-0 heading is rotated a quarter turn and spans all eight header rows.
            text = new TextBlock();
            text.LayoutTransform = new RotateTransform(-90d);
            text.FontSize = TitleFontSize2;
            text.FontWeight = FontWeights.Bold;
            text.FontFamily = Fonts.TextFamily08;
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(text, 3);
            Grid.SetRowSpan(text, 8);
            Grid.SetColumn(text, 0);
            text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"),ref LanguageResources)[3];
            grid.Children.Add(text);
            // Each festival index i gets a rotated, wrapped heading in column i+1. If festivalKeys
            // is empty, only the year column gets a heading and no festival cells are built.
            for (i = 0; i < festivalKeys.Count; i++)
            {
                text = new TextBlock();
                text.LayoutTransform = new RotateTransform(-90d);
                text.FontSize = TitleFontSize2;
                text.FontWeight = FontWeights.Bold;
                text.FontFamily = Fonts.TextFamily08;
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.TextWrapping = TextWrapping.Wrap;
                text.TextAlignment = TextAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(text, 3);
                Grid.SetRowSpan(text, 8);
                Grid.SetColumn(text, i + 1);
                text.Text = festivalTitles[i].ToString();
                grid.Children.Add(text);
            }
            // Fifty year rows are appended after the header band, at indices 11 to 60.
            yearCount = 50;
            for (j = 0; j < yearCount; j++) grid.RowDefinitions.Add(new RowDefinition());
            // Starts one year early because AddYears runs at the top of each pass, so the first
            // row shows StartYear. firstRow keeps the value 10 so the second pass can revisit the
            // same rows.
            currentYear = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            firstRow = row;
            for (k = 0; k < yearCount; k++)
            {
                currentYear = currentYear.AddYears(1);
                row++;
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.TextFamily25;
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Text = currentYear.Year.ToString();
                grid.Children.Add(text);
            }
            // The year and row are reset so the date cells land on the rows the year labels used.
            currentYear = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            row = firstRow;
            for (y = 0; y < yearCount; y++)
            {
                row++;
                columnIndex = 0;
                currentYear = currentYear.AddYears(1);
                // One query per year, fifty in all. The year is concatenated into the SQL text,
                // and each call returns that year's festival row, if any.
                table = DallaRa.DBModule.GetDataTable("Select * from Festival_Christian_Delhi where year=" + currentYear.Year, "LeoMaster", true);
                for (f = 0; f < festivalKeys.Count; f++)
                {
                    text = new TextBlock();
                    text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    text.HorizontalAlignment = HorizontalAlignment.Center;
                    text.VerticalAlignment = VerticalAlignment.Center;
                    text.Margin = new Thickness(0d, 0d, 1d, 0d);
                    // A space in a festival key is replaced by an underscore to get the column
                    // name. Only Rows[0] is read; a year without a row reads as empty and prints
                    // dashes.
                    label = table.Rows.Count > 0 ? table.Rows[0][festivalKeys[f].ToString().Replace(' ', '_')].ToString() : "";
                    // Anything of five characters or fewer, including the empty string from a
                    // missing row, prints dashes. A longer value must split on spaces into at
                    // least three parts in day, month-name, year order, or the indexing and
                    // Convert calls throw.
                    if (label.Length > 5)
                    {
                        parts = label.Split(' ');
                        // IndexOfMonth's result has 1 added to form the DateTime month, so it must
                        // return a value from 0 to 11 for the month text, or the constructor
                        // throws.
                        festivalDate = new DateTime(Convert.ToInt32(parts[2]), IndexOfMonth(parts[1]) + 1, Convert.ToInt32(parts[0]));
                        dateRun = new Run();
                        dateRun.FontSize = CellFontSize;
                        dateRun.FontFamily = Fonts.TextFamily25;
                        // The day is zero-padded to two digits, so 7 prints as "07 ". It is
                        // followed by a smaller run holding the month name from MonthNames.
                        dateRun.Text = string.Format("{0:D2}", festivalDate.Day) + " ";
                        text.Inlines.Add(dateRun);
                        dateRun = new Run();
                        dateRun.FontSize = SmallFontSize2;
                        dateRun.FontFamily = Fonts.TextFamily05;
                        dateRun.Text = MonthNames[festivalDate.Month - 1];
                        text.Inlines.Add(dateRun);
                    }
                    else
                    {
                        dateRun = new Run();
                        dateRun.FontSize = CellFontSize;
                        dateRun.FontFamily = Fonts.TextFamily25;
                        dateRun.Text = "-----";
                        text.Inlines.Add(dateRun);
                    }
                    // Incremented before use, so festival f goes to column f+1, matching its
                    // heading.
                    columnIndex++;
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, columnIndex);
                    grid.Children.Add(text);
                }
            }
            // A border with only a bottom edge and no child collapses to a single line. Top
            // alignment in row 3 draws the line above the header band, and bottom alignment in row
            // 10 draws it below.
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 17);
            grid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 10);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 17);
            grid.Children.Add(border);
            // row is 60 here, so r runs from 1 to 11. Row r*5+10 closes each block of five years;
            // for example, r = 1 gives row 15, the fifth year row.
            for (r = 1; r < row/5; r++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0d, 0d, 0d, 0.5d);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, r*5 + 10);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 17);
                grid.Children.Add(border);
            }

            // A thin right-aligned line is drawn for each of the 17 columns, spanning from the
            // header band down through the year rows.
            for (c = 0; c < 17; c++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.25d, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, c);
                Grid.SetRowSpan(border, row + 1);
                grid.Children.Add(border);
            }
            // Without a frame, separate lines draw the right edge, the left edge and a bottom line
            // under the last year row.
            if (!FramedBorder)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 17);
                Grid.SetRowSpan(border, row + 1);
                grid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row + 1);
                grid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 17);
                grid.Children.Add(border);
            }
            // A Border is always created so the nesting below stays the same. It only gets a
            // visible rounded edge when FramedBorder is set.
            frame = new Border();
            if (FramedBorder)
            {
                frame.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }

            // AddRangeRowRules receives the grid, the starting value 2, the column count 17 and
            // the final row index 60.
            lastColumn = 16;
            AddRangeRowRules(ref grid, 2, lastColumn + 1, row);
            // Wraps the grid in the frame, the frame in the viewbox and the viewbox in the
            // margined container, which is then placed on Page.
            frame.Child = grid;
            viewbox.Child = frame;
            container.Children.Add(viewbox);
            Page.Children.Add(container);
        }
    }

}

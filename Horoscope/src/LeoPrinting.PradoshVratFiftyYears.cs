/*
 * Lays out a fifty-year table of Pradosh Vrat dates over two printed pages, with one WPF Grid per
 * page. Both grids use the same 14-column layout, a year column plus thirteen fortnight columns,
 * and the same four header rows: a title, a year-range subtitle, month names spanning column
 * pairs, and fortnight names per column. For each year the code asks DallaRa.Panchang for that
 * year's occurrences. It then moves a running column cursor across the first grid's thirteen data
 * columns and, once past column 13, carries on in the second grid, filling unused cells with
 * dashes. After that it adds rules and borders, wraps each grid in an optional frame and a
 * stretching Viewbox, and advances the page counters and labels between the first and second page.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Text;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Builds both pages in one pass: header rows and year labels first, then the event cells
        /// row by row, then rules and borders. It then attaches the first grid to the current page,
        /// advances the page counters, starts a new page and attaches the second grid. Grid rows
        /// end up as 0 for the title, 1 for the year range, 2 for month names, 3 for fortnight
        /// names, and 4 to 53 for the fifty years. It returns early, with the second grid never
        /// attached, when alcy is set and PageNumber2 already equals MaxPages.
        /// </summary>
        private void RenderCalendarPage(double marginLeft, double marginRight, double marginTop, double marginBottom, double pageWidth, double pageHeight)
        {
            double leftMargin = marginLeft;
            double rightMargin = marginRight;
            double bottomMargin = marginBottom;
            // StartPage, BaseOffset and ComputeScale run in this order before anything reads
            // ScaleX or ScaleY. The same three steps are repeated before the second page is built
            // near the end of the method.
            StartPage();
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            // Only the left and top margins go through ScaleHorizontal and ScaleVertical. The right and bottom margins
            // are used as given.
            double leftOffset = ScaleHorizontal(leftMargin);
            double topOffset = ScaleVertical(marginTop);
            // Fonts use ScaleX capped at ScaleY, while column widths use ScaleX uncapped.
            // For example, ScaleX 1.5 and ScaleY 1.2 give 69-unit columns but fonts scaled by
            // 1.2.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each size adds Padding to a base value, multiplies by the capped scale and is
            // truncated by the int cast, not rounded. For example, a base sum of 10 at scale 1.25
            // gives 12.5, which is stored as 12.
            SmallFontSize2 = (int)((BaseSize + 2 + Padding) * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // One Panchang instance serves the whole method: PanchangMonthWise lists each year's
            // occurrences and GetMah classifies each occurrence date.
            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType startDate;
            startDate = default(DallaRa.DtType);
            // The table starts on 1 January of StartYear, cast to int so any fraction is dropped.
            // Every year shown derives from this date, running from StartYear to StartYear + 49.
            System.DateTime startDay = new System.DateTime((int)StartYear, 1, 1);
            startDate.Day = startDay.Day;
            startDate.Month = startDay.Month;
            startDate.Year = startDay.Year;
            // Passed unchanged to PanchangMonthWise for every year as the name of the observance
            // to look up.
            string festivalName = "Pradosh Vrat";
            // PanchangMonthWise fills these as out parameters. Only datesTable and codesTable are
            // read, each indexed from 0 to the returned count minus one.
            Hashtable namesTable = default, datesTable = default, codesTable = default, extraTable1 = default, extraTable2 = default;
            // Column 0 holds the year and columns 1 to 13 are fortnight columns. The total width
            // is 42 + 13 * 46 = 640 times ScaleX.
            Grid firstGrid = new Grid();
            // The grid has a fixed size in layout units; the Viewbox it is finally placed in
            // stretches it to the page area.
            firstGrid.Width = pageWidth * WidthScale;
            firstGrid.Height = pageHeight * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(42d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            // The second grid repeats the first grid's column widths exactly. This keeps the
            // thirteen data columns lined up across the two pages, and cells that overflow past
            // column 13 of the first grid continue at column 1 here.
            Grid secondGrid = new Grid();
            secondGrid.Width = pageWidth * WidthScale;
            secondGrid.Height = pageHeight * HeightScale;
            column = new ColumnDefinition();
            column.Width = new GridLength(42d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(46d * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            TextBlock text;
            // Both counters start at -1 and are incremented before each new row is used, so the
            // first row written is row 0. They advance in step through the header and year rows,
            // so after all fifty years both equal 53.
            int firstRow = -1;
            int secondRow = -1;
            Grid pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // The Viewbox uses Stretch.Fill to scale the fixed-size grid to fill pageGrid, which
            // has the same nominal size and carries the page margins.
            Viewbox viewbox = new Viewbox();
            pageGrid.Margin = new Thickness(leftOffset, topOffset, rightMargin, bottomMargin);
            pageGrid.Width = pageWidth * WidthScale;
            pageGrid.Height = pageHeight * HeightScale;
            pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            string monthName = "";
            DallaRa.DtType eventDate;
            eventDate = default(DallaRa.DtType);
            // Row 0 of each grid holds a bold title spanning all fourteen columns. The first page
            // uses element 4 of the split PrnPanchSankrantiRpt resource and the second page uses
            // element 5.
            firstGrid.RowDefinitions.Add(new RowDefinition());
            firstRow++;
            text = new TextBlock();
            text.FontSize = TitleFontSize;
            text.FontWeight = FontWeights.Bold;
            text.FontFamily = Fonts.zbp;
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0d, BorderPadRight, 0d);
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, firstRow);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 14);
            text.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[4];
            firstGrid.Children.Add(text);
            secondGrid.RowDefinitions.Add(new RowDefinition());
            secondRow++;
            text = new TextBlock();
            text.FontSize = TitleFontSize;
            text.FontWeight = FontWeights.Bold;
            text.FontFamily = Fonts.zbp;
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0d, BorderPadRight, 0d);
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, secondRow);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 14);
            text.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[5];
            secondGrid.Children.Add(text);
            // Row 1 holds the year range, which covers fifty years counting both ends; for
            // example, StartYear 2000 shows 2000 and 2049.
            firstGrid.RowDefinitions.Add(new RowDefinition());
            firstRow++;
            text = new TextBlock();
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0d, BorderPadRight, 0d);
            Grid.SetRow(text, firstRow);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 14);
            Run run;
            // With ChartType 1 the line is built from separate runs, so the numbers and
            // parentheses use Fonts.zdx at CellFontSize while the words use Fonts.zbp at
            // SmallFontSize2. Any other ChartType puts the whole line in one non-bold zbp run.
            if (ChartType == 1)
            {
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = "(";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // Each year number carries a trailing space because adjacent runs add no spacing
                // between them.
                run.Text = startDate.Year.ToString() + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = (startDate.Year + 49).ToString() + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // The closing words join PrnPanchEkadashiRpt elements 4 and 6 with a space, and a
                // separate run adds the closing parenthesis.
                run.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = ")";
                text.Inlines.Add(run);
                firstGrid.Children.Add(text);
            }
            else
            {
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // The single run reads: open parenthesis, tKPTable element 8, PrnPanchEkadashiRpt
                // element 3, the start year, tKPTable element 9, the end year, close parenthesis,
                // with single spaces between the parts.
                run.Text = "("+ ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] +" "+ ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] +" " +startDate.Year.ToString()+" "+ ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9]+" "+(startDate.Year + 49).ToString() + ")";
                text.Inlines.Add(run);
                firstGrid.Children.Add(text);
            }
            secondGrid.RowDefinitions.Add(new RowDefinition());
            secondRow++;
            text = new TextBlock();
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0d, BorderPadRight, 0d);
            Grid.SetRow(text, secondRow);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 14);
            // The second page repeats the first page's subtitle logic line for line, so a change
            // to either branch above must be copied here to keep the two pages matching.
            if (ChartType == 1)
            {
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = "(";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = startDate.Year.ToString() + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = (startDate.Year + 49).ToString() + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = ")";
                text.Inlines.Add(run);
                secondGrid.Children.Add(text);
            }
            else
            {
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = "(" + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + startDate.Year.ToString() + " " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (startDate.Year + 49).ToString() + ")";
                text.Inlines.Add(run);
                secondGrid.Children.Add(text);
            }
            // Row 2 begins with a column 0 label from PrnPanchEkadashiRpt element 4, and the same
            // label is written to the second grid.
            firstGrid.RowDefinitions.Add(new RowDefinition());
            firstRow++;
            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontWeight = FontWeights.Bold;
            text.FontFamily = Fonts.zby;
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, firstRow);
            Grid.SetColumn(text, 0);
            text.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
            firstGrid.Children.Add(text);
            secondGrid.RowDefinitions.Add(new RowDefinition());
            secondRow++;
            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontWeight = FontWeights.Bold;
            text.FontFamily = Fonts.zby;
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, secondRow);
            Grid.SetColumn(text, 0);
            text.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
            secondGrid.Children.Add(text);
            // The first grid's month headers start at FestivalNames index 9 and place seven names
            // at columns 1, 3, 5, 7, 9, 11 and 13, each spanning two columns. The running index
            // rises to 15 and is reduced modulo 12 by FloorRemainderFloat, giving indices 9, 10,
            // 11, 0, 1, 2 and 3.
            int monthIndex = 9;
            for (int i = 0; i < 7; i++)
            {
                text = new TextBlock();
                text.FontSize = SmallFontSize2;
                text.FontWeight = FontWeights.Bold;
                text.FontFamily = Fonts.zby;
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(text, firstRow);
                Grid.SetColumn(text, i * 2 + 1);
                Grid.SetColumnSpan(text, 2);
                text.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(monthIndex, 12f)];
                firstGrid.Children.Add(text);
                monthIndex++;
            }
            // The second grid restarts at index 3, the same name as the first grid's column 13,
            // and places it alone in column 1 with no span, so that header is split across the two
            // pages. Indices 4 to 9 follow at columns 2, 4, 6, 8, 10 and 12, each spanning two
            // columns.
            monthIndex = 3;
            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontWeight = FontWeights.Bold;
            text.FontFamily = Fonts.zby;
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, secondRow);
            Grid.SetColumn(text, 1);
            text.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(monthIndex, 12f)];
            secondGrid.Children.Add(text);
            monthIndex++;
            for (int i = 1; i < 7; i++)
            {
                text = new TextBlock();
                text.FontSize = SmallFontSize2;
                text.FontWeight = FontWeights.Bold;
                text.FontFamily = Fonts.zby;
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(text, secondRow);
                Grid.SetColumn(text, i * 2);
                Grid.SetColumnSpan(text, 2);
                text.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(monthIndex, 12f)];
                secondGrid.Children.Add(text);
                monthIndex++;
            }
            // Row 3 labels each data column with one of two AstroPakshaNm elements. In the first
            // grid, odd columns get element 1 and even columns get element 0. Column 13 gets only
            // element 1 because the i < 6 test stops the even-column write at column 12.
            firstGrid.RowDefinitions.Add(new RowDefinition());
            firstRow++;
            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontWeight = FontWeights.Bold;
            text.FontFamily = Fonts.zby;
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, firstRow);
            Grid.SetColumn(text, 0);
            text.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            firstGrid.Children.Add(text);
            for (int i = 0; i < 7; i++)
            {
                text = new TextBlock();
                text.FontSize = SmallFontSize2;
                text.FontWeight = FontWeights.Bold;
                text.FontFamily = Fonts.zby;
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(text, firstRow);
                Grid.SetColumn(text, i * 2 + 1);
                text.Text = ChartData.SplitResourceText(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
                firstGrid.Children.Add(text);
                if (i < 6)
                {
                    text = new TextBlock();
                    text.FontSize = SmallFontSize2;
                    text.FontWeight = FontWeights.Bold;
                    text.FontFamily = Fonts.zby;
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    Grid.SetRow(text, firstRow);
                    Grid.SetColumn(text, i * 2 + 2);
                    text.Text = ChartData.SplitResourceText(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
                    firstGrid.Children.Add(text);
                }
            }
            // The second grid swaps the elements, putting element 0 on odd columns and element 1
            // on even ones. Its column 1 therefore carries the other half of the header that the
            // first grid's column 13 started.
            secondGrid.RowDefinitions.Add(new RowDefinition());
            secondRow++;
            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontWeight = FontWeights.Bold;
            text.FontFamily = Fonts.zby;
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, secondRow);
            Grid.SetColumn(text, 0);
            text.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            secondGrid.Children.Add(text);
            for (int i = 0; i < 7; i++)
            {
                text = new TextBlock();
                text.FontSize = SmallFontSize2;
                text.FontWeight = FontWeights.Bold;
                text.FontFamily = Fonts.zby;
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(text, secondRow);
                Grid.SetColumn(text, i * 2 + 1);
                text.Text = ChartData.SplitResourceText(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
                secondGrid.Children.Add(text);
                if (i < 6)
                {
                    text = new TextBlock();
                    text.FontSize = SmallFontSize2;
                    text.FontWeight = FontWeights.Bold;
                    text.FontFamily = Fonts.zby;
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    Grid.SetRow(text, secondRow);
                    Grid.SetColumn(text, i * 2 + 2);
                    text.Text = ChartData.SplitResourceText(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
                    secondGrid.Children.Add(text);
                }
            }
            // Fifty year rows are appended to each grid before any cell is placed, giving rows 4
            // to 53 after the four header rows.
            int yearCount = 50;
            for (int i = 0; i < yearCount; i++)
            {
                firstGrid.RowDefinitions.Add(new RowDefinition());
                secondGrid.RowDefinitions.Add(new RowDefinition());
            }
            int eventCount = 0;
            // yearDate starts one year early because the loop advances it before use, so the first
            // label is StartYear. Since the date is 1 January, AddYears never has to adjust for a
            // 29 February.
            System.DateTime yearDate = new System.DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            DallaRa.DtType yearStart;
            yearStart = default(DallaRa.DtType);
            // headerRow keeps the last header row, 3, so the event pass below can reset both row
            // counters to it and walk the same fifty rows again.
            int headerRow = firstRow;
            int cellColumn = -1;
            for (int i = 0; i < yearCount; i++)
            {
                yearDate = yearDate.AddYears(1);
                firstRow++;
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, firstRow);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = yearDate.Year.ToString();
                firstGrid.Children.Add(text);
                secondRow++;
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, secondRow);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = yearDate.Year.ToString();
                secondGrid.Children.Add(text);
            }
            int eventCode = 0;
            int tithi = 0;
            yearDate = new System.DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            firstRow = secondRow = headerRow;
            int gridIndex = 1;
            // lateCell and earlyCell are declared outside the loops because a cell started by an
            // event with adhikType 1 is finished, wrapped and placed only when a later event with
            // adhikType 2 arrives, possibly on a later pass of the event loop.
            Run dayRun = new Run();
            TextBlock lateCell = new TextBlock();
            TextBlock earlyCell = new TextBlock();
            int mahMonth;
            int adhikType;
            int mahValue1;
            int mahValue2;
            for (int year = 0; year < yearCount; year++)
            {
                // Each year starts back on the first grid with the cursor at column 0, the year
                // column, so the first increment lands on column 1.
                gridIndex = 1;
                firstRow++;
                secondRow++;
                cellColumn = 0;
                yearDate = yearDate.AddYears(1);
                yearStart.Day = yearDate.Day;
                yearStart.Month = yearDate.Month;
                yearStart.Year = yearDate.Year;
                // PanchangMonthWise returns how many occurrences it found for the year starting at
                // yearStart and fills the tables. A count of zero skips the leading padding and
                // the event loop. That leaves the first grid's row blank apart from the year,
                // while the trailing pass fills the second grid's columns 1 to 13 with dashes.
                eventCount = panchang.PanchangMonthWise(yearStart, festivalName, 2, out namesTable, out datesTable, out codesTable, out extraTable1, out extraTable2, ChartType);
                if (eventCount > 0)
                {
                    // The first occurrence decides how many leading cells are padded. The tithi is
                    // the code's last two decimal digits, so a code ending in 18 gives 18.
                    eventCode = Convert.ToInt32(codesTable[0]);
                    tithi = Convert.ToInt32(eventCode % 100);
                    eventDate.StrToDtType(datesTable[0].ToString());
                    panchang.GetMah(eventDate, out mahMonth, out adhikType, out mahValue1, out mahValue2);
                    // GetMah's first output picks the offset. A value of 10 with a tithi above 15
                    // leaves cellColumn at 0. A value of 10 with a tithi of 15 or less sets it to
                    // 1. A value of 11 sets it to 2. Any other value keeps 0.
                    if (mahMonth == 10)
                    {
                        if (tithi > 15)
                        {
                            cellColumn = 0;
                        }
                        else
                        {
                            cellColumn = 1;
                        }
                    }
                    else if (mahMonth == 11)
                    {
                        cellColumn = 2;
                    }
                    // Fills columns 1 up to cellColumn of the first grid with dashes. With
                    // cellColumn 2, columns 1 and 2 are filled, and the first occurrence, after
                    // its increment, lands in column 3.
                    for (int leading = 0; leading < cellColumn; leading++)
                    {
                        text = new TextBlock();
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        dayRun = new Run();
                        dayRun.FontFamily = Fonts.zdx;
                        dayRun.Text = "----";
                        dayRun.FontSize = CellFontSize;
                        dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text.Inlines.Add(dayRun);
                        Grid.SetColumn(text, leading + 1);
                        Grid.SetRow(text, firstRow);
                        firstGrid.Children.Add(text);
                    }
                }
                // Places the year's occurrences in order, moving the cursor for each. An adhikType
                // 1 event and the adhikType 2 event that follows it together produce a single
                // combined cell.
                int eventIndex = 0;
                for (eventIndex = 0; eventIndex < eventCount; eventIndex++)
                {
                    // Both tables are read at the same index, so entry i of datesTable and entry i
                    // of codesTable describe the same occurrence.
                    eventCode = Convert.ToInt32(codesTable[eventIndex]);
                    tithi = Convert.ToInt32(eventCode % 100);
                    eventDate.StrToDtType(datesTable[eventIndex].ToString());
                    // eventDate.Month must be between 1 and 12, because it indexes AlternateMonthNames and
                    // AlternateMonthNames directly.
                    monthName = AlternateMonthNames[eventDate.Month - 1];
                    // GetMah's adhikType output chooses the layout: 0 gives an ordinary cell, 1
                    // starts a pending cell, and 2 completes it.
                    panchang.GetMah(eventDate, out mahMonth, out adhikType, out mahValue1, out mahValue2);
                    if (adhikType > 0)
                    {
                        monthName = AlternateMonthNames[eventDate.Month - 1];
                        // For adhikType 1 the cursor advances, and a new left-aligned TextBlock
                        // with the day and month name is built. It is kept in lateCell when the
                        // tithi is above 15, otherwise in earlyCell. It is not added to any grid
                        // here, because the placement step below is skipped for adhikType 1.
                        if (adhikType == 1)
                        {
                            if (tithi > 15)
                            {
                                cellColumn = cellColumn + 1;
                                lateCell = new TextBlock();
                                lateCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                lateCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                dayRun = new Run();
                                dayRun.FontFamily = Fonts.zdx;
                                dayRun.Text = eventDate.Day.ToString();
                                dayRun.FontSize = CellFontSize;
                                dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                lateCell.Inlines.Add(dayRun);
                                dayRun = new Run();
                                dayRun.FontFamily = Fonts.zch;
                                dayRun.Text = monthName;
                                dayRun.FontSize = SmallFontSize2;
                                dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                lateCell.Inlines.Add(dayRun);
                            }
                            else
                            {
                                cellColumn = cellColumn + 1;
                                earlyCell = new TextBlock();
                                earlyCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                earlyCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                dayRun = new Run();
                                dayRun.FontFamily = Fonts.zdx;
                                dayRun.Text = eventDate.Day.ToString();
                                dayRun.FontSize = CellFontSize;
                                dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                earlyCell.Inlines.Add(dayRun);
                                dayRun = new Run();
                                dayRun.FontFamily = Fonts.zch;
                                dayRun.Text = monthName;
                                dayRun.FontSize = SmallFontSize2;
                                dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                earlyCell.Inlines.Add(dayRun);
                            }
                        }
                        else if (adhikType == 2)
                        {
                            // For adhikType 2, the pending cell from adhikType 1 receives a second
                            // date and is wrapped in a Viewbox with Stretch.Fill so both dates are
                            // scaled to fit. Inlines.Add puts the Viewbox inside a fresh TextBlock
                            // as an inline UI element, and that TextBlock is what gets placed in a
                            // grid below.
                            if (tithi > 15)
                            {
                                Viewbox lateBox;
                                // The late case places the combined cell one column back, so a
                                // cursor of 7 becomes 6. A cursor of 1, which is where a wrap from
                                // column 14 leaves it, is reset to column 13 with gridIndex 1, so
                                // the cell lands in the first grid's last column.
                                if (cellColumn == 1)
                                {
                                    cellColumn = 13;
                                    gridIndex = 1;
                                }
                                else
                                {
                                    cellColumn = cellColumn - 1;
                                }
                                lateBox = new Viewbox();
                                lateBox.Stretch = Stretch.Fill;
                                text = new TextBlock();
                                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                text.Margin = new Thickness(1d, 0d, 1d, 0d);
                                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                dayRun = new Run();
                                dayRun.FontFamily = Fonts.zdx;
                                // The slash separates this date from the first one already in the
                                // cell. The cell then reads day, month name, slash, day, month
                                // name.
                                dayRun.Text = "/" + eventDate.Day.ToString();
                                dayRun.FontSize = CellFontSize;
                                dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                lateCell.Inlines.Add(dayRun);
                                dayRun = new Run();
                                dayRun.FontFamily = Fonts.zch;
                                dayRun.Text = monthName;
                                dayRun.FontSize = SmallFontSize2;
                                dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                lateCell.Inlines.Add(dayRun);
                                lateBox.Child = lateCell;
                                Grid.SetColumn(lateBox, cellColumn);
                                Grid.SetRow(lateBox, firstRow);
                                text.Inlines.Add(lateBox);
                            }
                            else
                            {
                                Viewbox earlyBox;
                                // The early case moves one column forward instead. An early pair
                                // therefore advances the cursor by two in total: once at adhikType
                                // 1 and once here.
                                cellColumn = cellColumn + 1;
                                earlyBox = new Viewbox();
                                earlyBox.Stretch = Stretch.Fill;
                                text = new TextBlock();
                                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                text.Margin = new Thickness(1d, 0d, 1d, 0d);
                                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                dayRun = new Run();
                                dayRun.FontFamily = Fonts.zdx;
                                dayRun.Text = "/" + eventDate.Day.ToString();
                                dayRun.FontSize = CellFontSize;
                                dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                earlyCell.Inlines.Add(dayRun);
                                dayRun = new Run();
                                dayRun.FontFamily = Fonts.zch;
                                dayRun.Text = monthName;
                                dayRun.FontSize = SmallFontSize2;
                                dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                earlyCell.Inlines.Add(dayRun);
                                earlyBox.Child = earlyCell;
                                Grid.SetColumn(earlyBox, cellColumn);
                                Grid.SetRow(earlyBox, firstRow);
                                text.Inlines.Add(earlyBox);
                            }
                        }
                    }
                    else
                    {
                        // An ordinary occurrence takes the next column and is centred. It shows
                        // the day number and a space in Fonts.zdx, followed by the month name in
                        // Fonts.zch at the smaller size.
                        cellColumn = cellColumn + 1;
                        text = new TextBlock();
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        dayRun = new Run();
                        dayRun.FontFamily = Fonts.zdx;
                        dayRun.Text = eventDate.Day.ToString() + " ";
                        dayRun.FontSize = CellFontSize;
                        dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text.Inlines.Add(dayRun);
                        dayRun = new Run();
                        dayRun.FontFamily = Fonts.zch;
                        dayRun.Text = monthName;
                        dayRun.FontSize = SmallFontSize2;
                        dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text.Inlines.Add(dayRun);
                    }

                    // Wraps to the second grid: column 14 does not exist, so the cursor restarts
                    // at 1 and gridIndex moves to 2. A further wrap would set gridIndex to 3,
                    // which neither placement branch below handles.
                    if (cellColumn > 13)
                    {
                        gridIndex = gridIndex + 1;
                        cellColumn = 1;
                    }

                    // Only adhikType 0 and 2 place a cell. gridIndex chooses the grid and its row
                    // counter, and both counters hold the same value within a given year.
                    if (adhikType != 1)
                    {
                        if (gridIndex == 1)
                        {
                            Grid.SetColumn(text, cellColumn);
                            Grid.SetRow(text, firstRow);
                            firstGrid.Children.Add(text);
                        }
                        else if (gridIndex == 2)
                        {
                            Grid.SetColumn(text, cellColumn);
                            Grid.SetRow(text, secondRow);
                            secondGrid.Children.Add(text);
                        }
                    }
                }
                // Fills the columns after the cursor with dashes, always in the second grid's row,
                // whatever gridIndex is. For example, a cursor of 5 pads columns 6 to 13 of the
                // second grid, and a cursor of 0 pads columns 1 to 13.
                for (int trailing = cellColumn + 1; trailing < 14; trailing++)
                {
                    text = new TextBlock();
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    dayRun = new Run();
                    dayRun.FontFamily = Fonts.zdx;
                    dayRun.Text = "----";
                    dayRun.FontSize = CellFontSize;
                    dayRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    text.Inlines.Add(dayRun);
                    Grid.SetColumn(text, trailing);
                    Grid.SetRow(text, secondRow);
                    secondGrid.Children.Add(text);
                }
            }
            // Header rules for the first grid: a line at the top of row 0, lines under rows 1 and
            // 3 across all columns, and a line under row 2 that starts at column 1, leaving the
            // column 0 label cell open between rows 2 and 3.
            Border border;
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(border, 0);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            firstGrid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, 1);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            firstGrid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 1);
            Grid.SetColumnSpan(border, 14);
            firstGrid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            firstGrid.Children.Add(border);
            // Thin zab-coloured lines at the top of rows 8, 12 and so on group the year rows in
            // fours. With firstRow 53, integer division gives a bound of 13, so i runs from 1 to
            // 12 and the last line sits at row 52.
            for (int i = 1; i < firstRow / 4; i++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0d, 0d, 0d, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.zab);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                Grid.SetRow(border, i * 4 + 4);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                firstGrid.Children.Add(border);
            }
            // new int[1] holds a single 0, so this draws one 1-unit line on the right edge of the
            // year column from row 2 downward.
            int[] ruleColumns = new int[1];
            int[] columns = ruleColumns;
            for (int i = 0; i < columns.Length; i++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, columns[i]);
                Grid.SetRowSpan(border, firstRow);
                firstGrid.Children.Add(border);
            }
            // In the first grid the month headers span column pairs 1-2, 3-4 and so on. The right
            // edges of even columns therefore separate months and start at row 2, under the title
            // rows.
            columns = new int[] { 2, 4, 6, 8, 10, 12 };
            for (int i = 0; i < columns.Length; i++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, columns[i]);
                Grid.SetRowSpan(border, firstRow);
                firstGrid.Children.Add(border);
            }
            // Odd-column edges split each month's two halves and start one row lower, at row 3, so
            // they do not cut through the two-column month headers in row 2.
            columns = new int[] { 1, 3, 5, 7, 9, 11 };
            for (int i = 0; i < columns.Length; i++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, columns[i]);
                Grid.SetRowSpan(border, firstRow);
                firstGrid.Children.Add(border);
            }
            // When BordersEnabled is false, the outer left, right and bottom lines are drawn here. When BordersEnabled
            // is true, the frame set up below draws all four sides instead, so the table is closed
            // either way.
            if (!BordersEnabled)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 0);
                Grid.SetColumn(border, 13);
                Grid.SetRowSpan(border, firstRow + 1);
                firstGrid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 0);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, firstRow + 1);
                firstGrid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border, firstRow);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                firstGrid.Children.Add(border);
            }
            // The second grid gets the same four header rules and the same four-row grouping
            // lines, with the bound taken from secondRow.
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(border, 0);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            secondGrid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, 1);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            secondGrid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 1);
            Grid.SetColumnSpan(border, 14);
            secondGrid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            secondGrid.Children.Add(border);
            for (int i = 1; i < secondRow / 4; i++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0d, 0d, 0d, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.zab);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                Grid.SetRow(border, i * 4 + 4);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                secondGrid.Children.Add(border);
            }
            ruleColumns = new int[1];
            columns = ruleColumns;
            for (int i = 0; i < columns.Length; i++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, columns[i]);
                Grid.SetRowSpan(border, secondRow);
                secondGrid.Children.Add(border);
            }
            // The roles are swapped here because the second grid's pairs start at column 2 while
            // column 1 stands alone. Even-column edges split halves from row 3, and odd-column
            // edges separate the month headers from row 2.
            columns = new int[] { 2, 4, 6, 8, 10, 12 };
            for (int i = 0; i < columns.Length; i++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, columns[i]);
                Grid.SetRowSpan(border, secondRow);
                secondGrid.Children.Add(border);
            }
            columns = new int[] { 1, 3, 5, 7, 9, 11 };
            for (int i = 0; i < columns.Length; i++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, columns[i]);
                Grid.SetRowSpan(border, secondRow);
                secondGrid.Children.Add(border);
            }
            // Outer left, right and bottom lines for the second grid when BordersEnabled is false,
            // spanning rows 0 to secondRow.
            if (!BordersEnabled)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 0);
                Grid.SetColumn(border, 13);
                Grid.SetRowSpan(border, secondRow + 1);
                secondGrid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 0);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, secondRow + 1);
                secondGrid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border, secondRow);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                secondGrid.Children.Add(border);
            }
            // With BordersEnabled, the whole grid sits in a rounded frame of 1 unit. Without it,
            // the frame Border has no thickness and only serves as the Viewbox's child holding the
            // grid.
            Border frame = new Border();
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            // ruleRow + 1 is 6. AddRangeRowRules and AddVerticalRulesAt receive the grid by ref
            // before it is attached to the frame. new int[3] leaves element 0 at zero, so the
            // columns passed are 0, 2 and 4.
            int ruleRow = 5;
            AddRangeRowRules(ref firstGrid, 2, ruleRow + 1, firstRow);
            int ruleStart = 1;
            ruleColumns = new int[3];
            ruleColumns[1] = 2;
            ruleColumns[2] = 4;
            AddVerticalRulesAt(ref firstGrid, ruleStart, ruleColumns, firstRow);
            // The nesting is grid inside frame inside Viewbox inside pageGrid, and pageGrid is
            // added to Page as the first page's content.
            frame.Child = firstGrid;
            viewbox.Child = frame;
            pageGrid.Children.Add(viewbox);
            Page.Children.Add(pageGrid);
            // Page accounting between the two pages. With alcy set, the code only counts pages,
            // and it stops before building the second page once PageNumber2 equals MaxPages.
            // Otherwise the finished page is stored with AddCurrentPage and given a label.
            if (alcy)
            {
                if (MaxPages == PageNumber2)
                {
                    return;
                }
                PageNumber2++;
            }
            else
            {
                // PageNumber is increased before AddCurrentPage and PageNumber2 after it. The
                // label is keyed by the new PageNumber, so PageNumber2 5 gives PageLabelPrefix
                // followed by -[5].
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }
            // A fresh page starts with the same scale steps and margins as the first. A new
            // pageGrid, Viewbox and frame are built because a WPF element can have only one
            // parent, and the first set already belongs to the first page.
            StartPage();
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();
            pageGrid.Margin = new Thickness(leftOffset, topOffset, rightMargin, bottomMargin);
            pageGrid.Width = pageWidth * WidthScale;
            pageGrid.Height = pageHeight * HeightScale;
            pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            frame = new Border();
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            ruleRow = 5;
            // The row bound passed is firstRow. After the year pass it equals secondRow, both 53,
            // so the second grid gets the same row rules as the first.
            AddRangeRowRules(ref secondGrid, 2, ruleRow + 1, firstRow);
            ruleStart = 1;
            ruleColumns = new int[3];
            ruleColumns[1] = 2;
            ruleColumns[2] = 4;
            AddVerticalRulesAt(ref secondGrid, ruleStart, ruleColumns, firstRow);
            frame.Child = secondGrid;
            viewbox.Child = frame;
            pageGrid.Children.Add(viewbox);
            // The second grid is added to Page with the same nesting as the first: grid, frame,
            // Viewbox, pageGrid.
            Page.Children.Add(pageGrid);
        }
    }
}

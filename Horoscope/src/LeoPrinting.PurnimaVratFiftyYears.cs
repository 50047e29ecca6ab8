/*
 * Lays out one printable page as a table of fifty consecutive years, one row per year from
 * StartYear, with the dates DallaRa.Panchang returns for the "Purnima Vrat" event placed in
 * thirteen month columns. BuildCalendar works out the scale and font sizes first. It then adds the
 * title, year-range and month-heading rows, the year labels, and the date cells year by year, and
 * draws the rules and frame last. The finished grid is wrapped in a Border, a Viewbox and an outer
 * Grid, then appended to Page. Labels come from LanguageResources through
 * GlobalState.ExpandTemplateSegments, and colours come from GlobalState.DefaultScheme.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data;
using System.Windows.Media;
using Microsoft.Win32;
using System.IO.IsolatedStorage;
using System.Collections;
using DallaRa;
using System.Resources;
namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the whole table in grid1 and adds it to Page. The row layout is fixed: row 0 is
        /// the title, row 1 the year range, row 2 the month headings, and rows 3 to 52 the fifty
        /// years. textGridRow therefore ends at 52 after the year loops, and every rule at the end
        /// is placed from that count. pageWidth and pageHeight feed ComputeScale and the grid
        /// sizes, while the four margins only set textGrid's margin.
        /// </summary>
        private void BuildCalendar(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double pageWidth, double pageHeight)
        {
            double pageLMargin = leftMargin;
            double pageRMargin = rightMargin;
            double pageBMargin = bottomMargin;
            StartPage();

            BaseOffset = 0;

            ComputeScale(pageWidth, pageHeight);
            double leftMARGIN = ScaleHorizontal(pageLMargin);
            double topMARGIN = ScaleVertical(topMargin);
            // Fonts are scaled by the smaller of ScaleX and ScaleY so text fits in both
            // directions. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9; with BaseSize 8 and
            // Padding 1, SmallFontSize2 is (int)(11 × 0.9) = 9, because the cast drops the
            // fraction.
            double topMarginAdjustment = ScaleX;
            if (ScaleX > ScaleY) { topMarginAdjustment = ScaleY; };
            SmallFontSize2 = (int)((BaseSize + 2 + Padding) * topMarginAdjustment);
            TitleFontSize = (int)((HeaderFontBase + Padding) * topMarginAdjustment);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * topMarginAdjustment);
            CellFontSize = (int)((ValueBaseSize + Padding) * topMarginAdjustment);

            DallaRa.Panchang pgPanchang = new DallaRa.Panchang();
            DallaRa.DtType startDate = new DallaRa.DtType();
            // The table always starts on January 1 of StartYear, and the cast truncates any
            // fraction in StartYear. startDate is only used for its year in the labels and as the
            // seed for tempD below.
            DateTime firstDay = new DateTime((int)StartYear, 1, 1);
            startDate.Day = firstDay.Day;
            startDate.Month = firstDay.Month;
            startDate.Year = firstDay.Year;
            string eventName = "Purnima Vrat";
            // These tables are refilled by every PanchangMonthWise call in the date loop. Only
            // tIthi is read, as a map from 0-based positions to date strings.
            Hashtable mphNames = null, tIthi = null, mphases = null, tIthi_1 = null, tIthi_2 = null;

            Grid grid1 = new Grid();
            // grid1 gets the same scaled size as textGrid. The column widths below are fixed
            // multiples of ScaleX, and the Viewbox stretches the result to fit.
            grid1.Width = pageWidth * WidthScale;
            grid1.Height = pageHeight * HeightScale;
            // There are fourteen fixed columns: a 42-unit year column and thirteen 46-unit month
            // columns. Together they are 42 + 13 × 46 = 640 units, scaled by ScaleX.
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(42 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });

            TextBlock textTable1;
            // textGridRow is the current row of grid1. It starts at -1 so that the first increment
            // selects row 0.
            int textGridRow = -1;
            Grid textGrid = new Grid();
            textGrid.RowDefinitions.Add(new RowDefinition());
            textGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox textBoxTable = new Viewbox();
            // The left and top margins are scaled to the page, while the right and bottom margins
            // are passed through as given.
            textGrid.Margin = new Thickness(leftMARGIN, topMARGIN, pageRMargin, pageBMargin);
            textGrid.Width = pageWidth * WidthScale;
            textGrid.Height = pageHeight * HeightScale;
            textGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(textBoxTable, 0);
            Grid.SetColumn(textBoxTable, 0);
            textBoxTable.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches the table separately in width and height to the Viewbox's space, so
            // the grid's own aspect ratio is not kept.
            textBoxTable.Stretch = System.Windows.Media.Stretch.Fill;

            string eventShort = "";
            // tempDt is reused for every date parsed from tIthi, and each parse overwrites the
            // previous one.
            DallaRa.DtType tempDt = new DallaRa.DtType();
            // Header 
            grid1.RowDefinitions.Add(new RowDefinition());
            textGridRow += 1;
            textTable1 = new TextBlock();
            textTable1.FontSize = TitleFontSize;
            textTable1.FontWeight = FontWeights.Bold;
            textTable1.FontFamily = Fonts.TextFamily05;
            textTable1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textTable1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            textTable1.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            textTable1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textTable1, textGridRow);
            Grid.SetColumn(textTable1, 0);
            // Spanning 13 columns from column 0, the title covers the year column and the first
            // twelve month columns.
            Grid.SetColumnSpan(textTable1, 13);
            textTable1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[1];
            grid1.Children.Add(textTable1);

            // Year range
            grid1.RowDefinitions.Add(new RowDefinition());
            textGridRow += 1;
            textTable1 = new TextBlock();
            textTable1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textTable1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textTable1.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(textTable1, textGridRow);
            Grid.SetColumn(textTable1, 0);
            Grid.SetColumnSpan(textTable1, 13);

            // For ChartType 1 the range is built from separate runs: brackets and year numbers use
            // TextFamily25 at CellFontSize, and the words from segments 3, 5, 4 and 6 of the
            // report template use TextFamily05 at SmallFontSize2. Any other ChartType puts
            // everything in one run.
            if (ChartType == 1)
            {
                Run textRun = new Run();
                textRun.FontSize = CellFontSize;
                textRun.FontWeight = FontWeights.Bold;
                textRun.FontFamily = Fonts.TextFamily25;
                textRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textRun.Text = "(";
                textTable1.Inlines.Add(textRun);

                textRun = new Run();
                textRun.FontSize = SmallFontSize2;
                textRun.FontWeight = FontWeights.Bold;
                textRun.FontFamily = Fonts.TextFamily05;
                textRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textRun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                textTable1.Inlines.Add(textRun);

                textRun = new Run();
                textRun.FontSize = CellFontSize;
                textRun.FontWeight = FontWeights.Bold;
                textRun.FontFamily = Fonts.TextFamily25;
                textRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textRun.Text = startDate.Year.ToString() + " ";
                textTable1.Inlines.Add(textRun);

                textRun = new Run();
                textRun.FontSize = SmallFontSize2;
                textRun.FontWeight = FontWeights.Bold;
                textRun.FontFamily = Fonts.TextFamily05;
                textRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textRun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                textTable1.Inlines.Add(textRun);

                textRun = new Run();
                textRun.FontSize = CellFontSize;
                textRun.FontWeight = FontWeights.Bold;
                textRun.FontFamily = Fonts.TextFamily25;
                textRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The last year is start + 49, so the range covers the same fifty years as the
                // rows below. StartYear 2000 prints 2000 and 2049.
                textRun.Text = (startDate.Year + 49).ToString() + " ";
                textTable1.Inlines.Add(textRun);

                textRun = new Run();
                textRun.FontSize = SmallFontSize2;
                textRun.FontWeight = FontWeights.Bold;
                textRun.FontFamily = Fonts.TextFamily05;
                textRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textRun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                textTable1.Inlines.Add(textRun);

                textRun = new Run();
                textRun.FontSize = CellFontSize;
                textRun.FontWeight = FontWeights.Bold;
                textRun.FontFamily = Fonts.TextFamily25;
                textRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textRun.Text = ")";
                textTable1.Inlines.Add(textRun);

                grid1.Children.Add(textTable1);
            }
            else
            {
                Run textRun = new Run();
                textRun.FontSize = SmallFontSize2;
                textRun.FontFamily = Fonts.TextFamily05;
                textRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // This plain form joins segments 8 and 9 of tKPTable with segment 3 of the report
                // template and both years, all in one SmallFontSize2 run that is not bold.
                textRun.Text = "(" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + 
                    " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + startDate.Year.ToString() + 
                    " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (startDate.Year + 49).ToString()+ ")";
                textTable1.Inlines.Add(textRun);

                grid1.Children.Add(textTable1);
            }

            // Year and Month Titles
            grid1.RowDefinitions.Add(new RowDefinition());
            textGridRow += 1;
            textTable1 = new TextBlock();
            textTable1.FontSize = SmallFontSize2;
            textTable1.FontWeight = FontWeights.Bold;
            textTable1.FontFamily = Fonts.TextFamily08;
            textTable1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textTable1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textTable1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textTable1.TextWrapping = TextWrapping.Wrap;
            // This label is pinned to row 0 with a span of three, so it sits centred in column 0
            // across the title, range and heading rows rather than only on row 2.
            Grid.SetRow(textTable1,0); 
            Grid.SetRowSpan(textTable1, 3);
            Grid.SetColumn(textTable1, 0);
            textTable1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4]+" "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            grid1.Children.Add(textTable1);

            for (int horzIdx = 0; horzIdx < 13; horzIdx++)
            {
                textTable1 = new TextBlock();
                textTable1.FontSize = SmallFontSize2;
                textTable1.FontWeight = FontWeights.Bold;
                textTable1.FontFamily = Fonts.TextFamily08;
                textTable1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textTable1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textTable1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textTable1, textGridRow);

                Grid.SetColumn(textTable1, horzIdx + 1);
                // The index starts at 9 and, wrapped by 12, runs 9, 10, 11, 0, 1, … 8, 9 across
                // the thirteen columns. The first and last month columns therefore show the same
                // name.
                textTable1.Text = SignNames3[((int)CalculationHelpers.FloorRemainderFloat(9 + horzIdx, 12f))];

                grid1.Children.Add(textTable1);
            }

            // Year rows and their labels
            int yearRMax = 50;
            for (int k = 0; k < yearRMax; k++) { grid1.RowDefinitions.Add(new RowDefinition()); }

            int monthCell = 0;
            // tempD starts one year before startDate because each pass calls AddYears(1) before
            // using it, which makes the first label StartYear. The DateTime constructor throws
            // ArgumentOutOfRangeException if StartYear − 1 is outside 1 to 9999.
            DateTime tempD = new DateTime((int)(startDate.Year - 1), startDate.Month, startDate.Day);
            DallaRa.DtType dt = new DallaRa.DtType();

            // headerRowTop records row 2, the last heading row. The date pass restarts from it so
            // that it lands on the same rows as the labels.
            int headerRowTop = textGridRow;
            int headerColumn = -1;
            for (int vert = 0; vert < yearRMax; vert ++)
            {   tempD = tempD.AddYears(1);

                textGridRow += 1;
                textTable1 = new TextBlock();
                textTable1.FontSize = CellFontSize;
                textTable1.FontFamily = Fonts.TextFamily25;
                textTable1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(textTable1, textGridRow);
                Grid.SetColumn(textTable1, 0);
                textTable1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textTable1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textTable1.Text = tempD.Year.ToString();
                grid1.Children.Add(textTable1);
            }

            // Fill in dates
            tempD = new DateTime((int)(startDate.Year - 1), startDate.Month, startDate.Day);
            textGridRow = headerRowTop;
            int mN, chitGu, arIndam, mbm;
            Run textRun1 = new Run();
            TextBlock textBlock1 = new TextBlock();
            for (int vert = 0; vert < yearRMax; vert++)
            {   textGridRow += 1;
                // headerColumn is the last filled month column in the current row. 0 means none
                // yet, and each newly opened cell moves it one to the right.
                headerColumn = 0;
                tempD = tempD.AddYears(1);
                dt.Day = tempD.Day;
                dt.Month = tempD.Month;
                dt.Year = tempD.Year;
                // PanchangMonthWise is given January 1 of the row's year and returns how many
                // event dates it found. The loop below reads tIthi with keys 0 to monthCell − 1,
                // so each of those keys must hold a date string. A result of 0 or less skips the
                // lead-in check and the date loop, leaving the whole row to the trailing dashes.
                monthCell = pgPanchang.PanchangMonthWise(dt, eventName, (byte)2, out mphNames, out tIthi, out mphases, out tIthi_1, out tIthi_2, ChartType);
                if (monthCell > 0)
                {
                    tempDt.StrToDtType(tIthi[0].ToString());

                    // When GetMah reports mN 11 for the year's first date, the row starts one
                    // column later: column 1 gets a dash placeholder and the dates begin in column
                    // 2. Any other mN leaves headerColumn at 0, and the placeholder loop draws
                    // nothing.
                    pgPanchang.GetMah(tempDt, out mN, out chitGu, out arIndam, out mbm);
                    if (mN == 11) { headerColumn = 1; }
                    for (int tt = 0; tt < headerColumn; tt++)
                    {   textTable1 = new TextBlock();
                        textTable1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textTable1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textRun1 = new Run();
                        textRun1.FontFamily = Fonts.TextFamily25;
                        textRun1.Text = "----";
                        textRun1.FontSize = CellFontSize;
                        textRun1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        textTable1.Inlines.Add(textRun1);
                        Grid.SetColumn(textTable1, tt + 1);
                        Grid.SetRow(textTable1, textGridRow);
                        grid1.Children.Add(textTable1);
                    }
                };
                for (int ijk = 0; ijk < monthCell; ijk++)
                {
                    tempDt.StrToDtType(tIthi[ijk].ToString());
                    // The short month name comes from the date's own calendar month, which is
                    // zero-based in AlternateMonthNames.
                    eventShort = AlternateMonthNames[tempDt.Month - 1];

                    // GetMah is called again for each date. A positive chitGu sends the date down
                    // the shared-cell path below, and zero gives it a cell of its own.
                    pgPanchang.GetMah(tempDt, out mN, out chitGu, out arIndam, out mbm);
                    if (chitGu > 0)
                    {
                        // Flagged dates use the alternate month names, indexed the same way as
                        // AlternateMonthNames.
                        eventShort = AlternateMonthNames[tempDt.Month - 1];
                        Viewbox tempVB = new Viewbox();
                        tempVB.Stretch = System.Windows.Media.Stretch.Fill;
                        // chitGu 1 opens a new column and starts textBlock1 with the day and month
                        // name, but it does not add the block to the grid. The block appears only
                        // when a later chitGu 2 date completes it. Positive values other than 1
                        // and 2 draw nothing and leave headerColumn unchanged.
                        if (chitGu == 1)
                        {
                            headerColumn += 1;
                            textBlock1 = new TextBlock();
                            textBlock1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            textBlock1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            textRun1 = new Run();
                            textRun1.FontFamily = Fonts.TextFamily25;
                            textRun1.Text = tempDt.Day.ToString();
                            textRun1.FontSize = CellFontSize;
                            textRun1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            textBlock1.Inlines.Add(textRun1);

                            textRun1 = new Run();
                            textRun1.FontFamily = Fonts.TextFamily11;
                            textRun1.Text = eventShort;
                            textRun1.FontSize = SmallFontSize2;
                            textRun1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            textBlock1.Inlines.Add(textRun1);
                        }
                        else if (chitGu == 2)
                        {
                            // chitGu 2 stays in the column opened by chitGu 1 and appends "/day"
                            // plus the month name to textBlock1. For days 3 and 17, for example,
                            // the cell reads 3, the name, /17, the name.
                            textTable1 = new TextBlock();
                            textTable1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            textTable1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            textTable1.Margin = new Thickness(1, 0, 1, 0);
                            textTable1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            textRun1 = new Run();
                            textRun1.FontFamily = Fonts.TextFamily25;
                            textRun1.Text = "/"+tempDt.Day.ToString();
                            textRun1.FontSize = CellFontSize;
                            textRun1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            textBlock1.Inlines.Add(textRun1);

                            textRun1 = new Run();
                            textRun1.FontFamily = Fonts.TextFamily11;
                            textRun1.Text = eventShort;
                            textRun1.FontSize = SmallFontSize2;
                            textRun1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            textBlock1.Inlines.Add(textRun1);
                            // InlineCollection.Add with a UIElement wraps textBlock1 in an
                            // InlineUIContainer, which nests the two-date block inside textTable1.
                            textTable1.Inlines.Add(textBlock1);
                            // The Fill Viewbox squeezes the two-date text into the single 46-unit
                            // column instead of letting it spill into the next one.
                            tempVB.Child = textTable1;

                            Grid.SetColumn(tempVB, headerColumn);
                            Grid.SetRow(tempVB, textGridRow);
                            grid1.Children.Add(tempVB);
                        }
                    }
                    else
                    {
                        // A date of its own takes the next column. It is right-aligned with a
                        // 3-unit right margin and shows the day number followed by the short month
                        // name in the smaller font.
                        headerColumn += 1;
                        textTable1 = new TextBlock();
                        textTable1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        textTable1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textTable1.Margin = new Thickness(0, 0, 3, 0);
                        textRun1 = new Run();
                        textRun1.FontFamily = Fonts.TextFamily25;
                        textRun1.Text = tempDt.Day.ToString()+" ";
                        textRun1.FontSize = CellFontSize;
                        textRun1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        textTable1.Inlines.Add(textRun1);

                        textRun1 = new Run();
                        textRun1.FontFamily = Fonts.TextFamily11;
                        textRun1.Text = eventShort;
                        textRun1.FontSize = SmallFontSize2;
                        textRun1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        textTable1.Inlines.Add(textRun1);

                        Grid.SetColumn(textTable1, headerColumn);
                        Grid.SetRow(textTable1, textGridRow);
                        grid1.Children.Add(textTable1);
                    };
                };
                // Columns after the last filled one, up to 13, get dashes. With twelve single
                // dates and no lead-in, headerColumn ends at 12 and only column 13 is dashed. With
                // the lead-in it ends at 13 and nothing is added. A year with no dates gets dashes
                // in columns 1 to 13.
                for (int jh = headerColumn + 1; jh < 14; jh++)
                {
                    textTable1 = new TextBlock();
                    textTable1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textTable1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textRun1 = new Run();
                    textRun1.FontFamily = Fonts.TextFamily25;
                    textRun1.Text = "----";
                    textRun1.FontSize = CellFontSize;
                    textRun1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textTable1.Inlines.Add(textRun1);
                    Grid.SetColumn(textTable1, jh);
                    Grid.SetRow(textTable1, textGridRow);
                    grid1.Children.Add(textTable1);
                }
            }
            // Table rules
            Border borderA;

            // With no child and top alignment, this Border collapses to its 1-unit bottom edge,
            // which draws a line along the top of row 0. Grid clamps spans that run past the
            // fourteenth column.
            borderA = new Border();
            borderA.BorderThickness = new Thickness(0, 0, 0, 1);
            borderA.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            borderA.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            borderA.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            borderA.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(borderA, 0);
            Grid.SetColumn(borderA, 0);
            Grid.SetColumnSpan(borderA, 14);
            grid1.Children.Add(borderA);

            borderA = new Border();
            borderA.BorderThickness = new Thickness(0, 0, 0, 1);
            borderA.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            borderA.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            borderA.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            borderA.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            // The line under the year-range row starts at column 1, leaving column 0 open where
            // the three-row label sits.
            Grid.SetRow(borderA, 1);
            Grid.SetColumn(borderA, 1);
            Grid.SetColumnSpan(borderA, 14);
            grid1.Children.Add(borderA);

            borderA = new Border();
            borderA.BorderThickness = new Thickness(0, 0, 0, 1);
            borderA.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            borderA.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            borderA.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            borderA.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            // The line under the month headings runs the full width and closes off the heading
            // block above the first year row.
            Grid.SetRow(borderA, 2);
            Grid.SetColumn(borderA, 0);
            Grid.SetColumnSpan(borderA, 14);
            grid1.Children.Add(borderA);

            // Thin separators mark groups of five years. textGridRow is 52 here, so 52 / 5 = 10
            // and jk runs from 1 to 9. The lines go at the top of rows 8, 13, … 48, which is above
            // the 6th, 11th, … 46th year.
            for (int jk = 1; jk < textGridRow / 5; jk++)
            {
                borderA = new Border();
                borderA.BorderThickness = new Thickness(0, 0, 0, 0.5);
                borderA.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                borderA.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
                borderA.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                borderA.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                Grid.SetRow(borderA, (jk * 5) + 3);
                Grid.SetColumn(borderA, 0);
                Grid.SetColumnSpan(borderA, 14);
                grid1.Children.Add(borderA);
            }

            int[] ij;
            // The single-entry array draws a full-height 1-unit rule on the right of column 0,
            // from row 0 through the last year row (a span of textGridRow + 1 = 53).
            for (int jk2 = 0; jk2 < (ij = new int[] { 0 }).Length; jk2++)
            {
                borderA = new Border();
                borderA.BorderThickness = new Thickness(1, 0, 0, 0);
                borderA.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderA.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                borderA.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(borderA, 0);
                Grid.SetColumn(borderA, ij[jk2]);
                Grid.SetRowSpan(borderA, textGridRow + 1);
                grid1.Children.Add(borderA);
            }

            // Half-unit rules on the right of columns 1 to 12 start at row 2, so they run through
            // the headings and years but not through the title and range rows.
            for (int jk2 = 0; jk2 < (ij = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }).Length; jk2++)
            {
                borderA = new Border();
                borderA.BorderThickness = new Thickness(0.5, 0, 0, 0);
                borderA.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderA.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                borderA.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(borderA, 2);

                Grid.SetColumn(borderA, ij[jk2]);
                Grid.SetRowSpan(borderA, textGridRow);
                grid1.Children.Add(borderA);
            }

            // Without the outer frame, the right edge of column 13, the left edge of column 0 and
            // the bottom of the last year row are drawn as rules instead, so the table still looks
            // closed.
            if (BordersEnabled == false)
            {   borderA = new Border();
                borderA.BorderThickness = new Thickness(1, 0, 0, 0);
                borderA.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderA.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                borderA.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(borderA, 0);
                Grid.SetColumn(borderA, 13);
                Grid.SetRowSpan(borderA, textGridRow + 1);
                grid1.Children.Add(borderA);

                borderA = new Border();
                borderA.BorderThickness = new Thickness(1, 0, 0, 0);
                borderA.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderA.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                borderA.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(borderA, 0);
                Grid.SetColumn(borderA, 0);
                Grid.SetRowSpan(borderA, textGridRow + 1);
                grid1.Children.Add(borderA);

                borderA = new Border();
                borderA.BorderThickness = new Thickness(0, 0, 0, 1);
                borderA.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                borderA.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderA.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                borderA.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(borderA, textGridRow);
                Grid.SetColumn(borderA, 0);
                Grid.SetColumnSpan(borderA, 14);
                grid1.Children.Add(borderA);
            };

            Border borderOuter = new Border();
            // With borders enabled, the frame comes from borderOuter's 1-unit rounded border.
            // Otherwise borderOuter stays a plain container with no visible edge.
            if (BordersEnabled)
            {
                borderOuter.BorderThickness = new Thickness(1, 1, 1, 1);
                borderOuter.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderOuter.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            };

            // outputWidth + 1 passes 15 to AddRangeRowRules, and AddVerticalRulesAt gets columns
            // 0, 2 and 4. Both receive the final row number 52 and add their rules to grid1 before
            // it is wrapped.
            int outputWidth = 14;
            AddRangeRowRules(ref grid1, 2, outputWidth + 1, textGridRow);

            int[] col0;
            col0 = new int[3] { 0, 2, 4 };
            AddVerticalRulesAt(ref grid1, 1, col0, textGridRow);

            // The nesting runs grid1 inside borderOuter, inside the Viewbox, inside textGrid, and
            // textGrid is added to Page. The Viewbox scales the fixed-width columns to fill
            // textGrid.
            borderOuter.Child = grid1;
            textBoxTable.Child = borderOuter;
            textGrid.Children.Add(textBoxTable);
            Page.Children.Add(textGrid);
        }
    }
}

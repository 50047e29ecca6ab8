/*
 * Lays out a fifty-year table of the dates PanchangMonthWise returns for "Ekadashi Vrat", split
 * across two printed pages. BuildEkadashiCalendar builds two WPF Grids with the same fourteen
 * column widths. The first grid takes the opening seven month headers and the second takes the
 * rest, and the month at the split is shared between the last column of one and the first column
 * of the other. Each year's dates are placed by one column cursor that moves into the second grid
 * once it passes column 13. After all text is in, borders are drawn. Each grid is then wrapped in
 * a Border and a stretching Viewbox and added to Page, with StartPage and page numbering run
 * between the two.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;


namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds and emits both pages in one call; nothing is returned. The left and top margins
        /// are scaled before use, while the right and bottom margins go into the host grid's margin
        /// unscaled. StartYear must lie between 2 and 9950. The DateTimes built below need year
        /// StartYear − 1 to be at least 1, and the last AddYears lands on StartYear + 49, which
        /// must not pass 9999. Outside that range a DateTime call throws
        /// ArgumentOutOfRangeException before any page is added.
        /// </summary>
        private void BuildEkadashiCalendar(double mLeftMargin, double mRightMargin, double mTopMargin, double mBottomMargin, double boxwidth, double boxheight)
        {
            double LeftMagin = mLeftMargin;
            double RightMagin = mRightMargin;
            double BottomMagin = mBottomMargin;
            // StartPage, the BaseOffset reset and ComputeScale come before any ScaleHorizontal,
            // ScaleVertical, ScaleX or ScaleY read in this method. The same three calls are
            // repeated before the second page is built.
            StartPage();
            BaseOffset = 0;
            ComputeScale(boxwidth, boxheight);

            // These two scaled values are computed once and reused for the second page's margin,
            // so both pages sit at the same offset.
            double prnLeft = ScaleHorizontal(LeftMagin);
            double prnTop = ScaleVertical(mTopMargin);
            // Fonts scale by ScaleX capped at ScaleY, but the column widths below use the
            // uncapped ScaleX. Example: ScaleX 1.5 and ScaleY 1.2 give fonts scaled by 1.2 and a
            // fortnight column of 46 × 1.5 = 69.
            double xsp = ScaleX;
            if (ScaleX > ScaleY)
            {
                xsp = ScaleY;
            }
            // Each size is truncated by the int cast. Example: if BaseSize + 2 + Padding is 12 and
            // xsp is 1.2, the result is 14.4, which becomes 14.
            SmallFontSize2 = (int)((BaseSize + 2 + Padding) * xsp);
            TitleFontSize = (int)((HeaderFontBase + Padding) * xsp);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * xsp);
            CellFontSize = (int)((ValueBaseSize + Padding) * xsp);
            // One Panchang instance serves every year of the main loop, through both
            // PanchangMonthWise and GetMah.
            DallaRa.Panchang objPanch = new DallaRa.Panchang();
            DallaRa.DtType stToDayDt = default(DallaRa.DtType);
            // Day and Month always come out as 1, so stToDayDt is 1 January of StartYear. The
            // (int) cast drops any fraction of StartYear. Only Year is shown in the headings.
            stToDayDt.Day = (new DateTime((int)StartYear, 1, 1)).Day;
            stToDayDt.Month = (new DateTime((int)StartYear, 1, 1)).Month;
            stToDayDt.Year = (new DateTime((int)StartYear, 1, 1)).Year;
            // This name is passed to PanchangMonthWise for every one of the fifty years.
            string vYogName = "Ekadashi Vrat";
            // These receive PanchangMonthWise's out results for each year. Only HdTitle and HdDt
            // are read below, both indexed 0 to irc − 1.
            Hashtable HdKaran = null, HdDt = null, HdTitle = null, HdKPNAk = null, HdMoon = null;
            // The first page's grid is sized to the box times WidthScale and HeightScale. The
            // fourteen columns below add up to 640 × ScaleX, and the Viewbox that hosts the grid
            // stretches it to fill.
            System.Windows.Controls.Grid pgFullMonthTbl = new System.Windows.Controls.Grid();
            pgFullMonthTbl.Width = boxwidth * WidthScale;
            pgFullMonthTbl.Height = boxheight * HeightScale;
            ColumnDefinition cl1 = new ColumnDefinition();
            // The year column is 42 units and each of the 13 fortnight columns is 46, all times
            // ScaleX: 42 + 13 × 46 = 640 units at ScaleX 1. Both tables use the same widths so the
            // two pages line up.
            cl1.Width = new GridLength(42 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl.ColumnDefinitions.Add(cl1);

            // The second page's grid gets the same size and the same fourteen column widths. This
            // keeps the split month and the year column aligned when the two pages are laid side
            // by side.
            System.Windows.Controls.Grid pgFullMonthTbl1 = new System.Windows.Controls.Grid();
            pgFullMonthTbl1.Width = boxwidth * WidthScale;
            pgFullMonthTbl1.Height = boxheight * HeightScale;
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(42 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);
            cl1 = new ColumnDefinition();
            cl1.Width = new GridLength(46 * ScaleX);
            pgFullMonthTbl1.ColumnDefinitions.Add(cl1);

            System.Windows.Controls.TextBlock tb;
            // These row cursors start at −1 and are incremented before each row is used. After the
            // four header rows both stand at 3.
            int irw = -1;
            int irw1 = -1;
            // One-cell host grid for a page. It carries the page margin and the box size and holds
            // a Viewbox with Stretch.Fill, which scales the table to fill it.
            Grid Fst = new Grid();
            Fst.RowDefinitions.Add(new RowDefinition());
            Fst.ColumnDefinitions.Add(new ColumnDefinition());


            Viewbox fs1ViewBox = new Viewbox();



            // Left and top use the scaled values, while right and bottom are the raw parameters.
            Fst.Margin = new Thickness(prnLeft, prnTop, RightMagin, BottomMagin);
            Fst.Width = boxwidth * WidthScale;
            Fst.Height = boxheight * HeightScale;
            Fst.HorizontalAlignment = HorizontalAlignment.Stretch;


            Grid.SetRow(fs1ViewBox, 0);
            Grid.SetColumn(fs1ViewBox, 0);
            fs1ViewBox.HorizontalAlignment = HorizontalAlignment.Left;
            fs1ViewBox.Stretch = Stretch.Fill;

            string Mah1 = "";
            DallaRa.DtType vratDt = default(DallaRa.DtType);

            // Row 0 holds the title across all fourteen columns. The first page uses template
            // segment 0 and the second uses segment 1.
            pgFullMonthTbl.RowDefinitions.Add(new RowDefinition());
            irw++;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = TitleFontSize;
            tb.FontWeight = FontWeights.Bold;
            tb.FontFamily = Fonts.MyStd8;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Bottom;
            tb.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(tb, irw);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 14);
            // ExpandTemplateSegments returns an indexed list of pieces of the
            // "PrnPanchEkadashiRpt" string. The indices 0, 1, 3, 4, 5 and 6 used in this method
            // all come from that one list.
            tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[0];
            pgFullMonthTbl.Children.Add(tb);

            pgFullMonthTbl1.RowDefinitions.Add(new RowDefinition());
            irw1++;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = TitleFontSize;
            tb.FontWeight = FontWeights.Bold;
            tb.FontFamily = Fonts.MyStd8;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Bottom;
            tb.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(tb, irw1);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 14);
            tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[1];
            pgFullMonthTbl1.Children.Add(tb);

            // Row 1 holds the year-range subtitle on the first page. Its text is the same on both
            // pages.
            pgFullMonthTbl.RowDefinitions.Add(new RowDefinition());
            irw++;
            tb = new System.Windows.Controls.TextBlock();
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(tb, irw);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 14);
            Run r;

            // When ChartType is 1, the subtitle is built from separate runs so that the numbers
            // use MyStd7 at CellFontSize and the words use MyStd8 at SmallFontSize2. The order is
            // "(", segment 3, the start year, segment 5, the end year, segments 4 and 6, and ")".
            if (ChartType == 1)
            {
                r = new Run();
                r.FontSize = CellFontSize;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd7;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = "(";
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd8;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = CellFontSize;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd7;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = stToDayDt.Year.ToString() + " ";
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd8;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = CellFontSize;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd7;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // Adding 49 gives the last of the fifty years. Example: StartYear 2000 prints 2000
                // and 2049.
                r.Text = (stToDayDt.Year + 49).ToString() + " ";
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd8;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = CellFontSize;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd7;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = ")";
                tb.Inlines.Add(r);


                pgFullMonthTbl.Children.Add(tb);
            }
            else
            {
                // For any other ChartType, one run joins "tKPTable" segments 8 and 9 with the same
                // two years.
                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontFamily = Fonts.MyStd8;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = "(" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + stToDayDt.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (stToDayDt.Year + 49).ToString() + ")";
                tb.Inlines.Add(r);
                pgFullMonthTbl.Children.Add(tb);
            }
            // The second page repeats the same subtitle in its row 1.
            pgFullMonthTbl1.RowDefinitions.Add(new RowDefinition());
            irw1++;
            tb = new System.Windows.Controls.TextBlock();
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(tb, irw1);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 14);

            if (ChartType == 1)
            {
                r = new Run();
                r.FontSize = CellFontSize;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd7;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = "(";
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd8;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = CellFontSize;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd7;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = stToDayDt.Year.ToString() + " ";
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd8;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = CellFontSize;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd7;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = (stToDayDt.Year + 49).ToString() + " ";
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd8;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                tb.Inlines.Add(r);

                r = new Run();
                r.FontSize = CellFontSize;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.MyStd7;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = ")";
                tb.Inlines.Add(r);


                pgFullMonthTbl1.Children.Add(tb);
            }
            else
            {
                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontFamily = Fonts.MyStd8;
                r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = "(" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + stToDayDt.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (stToDayDt.Year + 49).ToString() + ")";
                tb.Inlines.Add(r);
                pgFullMonthTbl1.Children.Add(tb);
            }


            // Row 2 is the month header. Column 0 carries segment 4, and the month names follow
            // it.
            pgFullMonthTbl.RowDefinitions.Add(new RowDefinition());
            irw++;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontWeight = FontWeights.Bold;
            tb.FontFamily = Fonts.MyStd10;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(tb, irw);
            Grid.SetColumn(tb, 0);
            tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
            pgFullMonthTbl.Children.Add(tb);

            pgFullMonthTbl1.RowDefinitions.Add(new RowDefinition());
            irw1++;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontWeight = FontWeights.Bold;
            tb.FontFamily = Fonts.MyStd10;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(tb, irw1);
            Grid.SetColumn(tb, 0);
            tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
            pgFullMonthTbl1.Children.Add(tb);



            int i1;
            int a1;
            // For the first page, i1 runs 9 through 15 while a1 runs 0 through 6. Each name spans
            // two columns starting at 1, 3, … 13. The last span starts at column 13 in a 14-column
            // grid, so WPF clamps it to that one column.
            for (i1 = 9, a1 = 0; a1 < 7; i1++, a1++)
            {
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontWeight = FontWeights.Bold;
                tb.FontFamily = Fonts.MyStd10;
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tb, irw);
                Grid.SetColumn(tb, a1 * 2 + 1);
                Grid.SetColumnSpan(tb, 2);
                // FloorRemainderFloat against 12 folds i1 back into the twelve names. The first
                // page therefore shows indices 9, 10, 11, 0, 1, 2 and 3.
                tb.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(i1, 12f)];
                pgFullMonthTbl.Children.Add(tb);
            }

            // Name index 3 appears again, alone in column 1 of the second page. This continues the
            // half-month that was left in column 13 of the first page.
            i1 = 3;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontWeight = FontWeights.Bold;
            tb.FontFamily = Fonts.MyStd10;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(tb, irw1);
            Grid.SetColumn(tb, 1);
            tb.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(i1, 12f)];
            pgFullMonthTbl1.Children.Add(tb);
            i1++;

            // Indices 4 through 9 follow in the column pairs that start at 2, 4, … 12. With the
            // index-3 half, the second page ends at column 13.
            for (a1 = 1; a1 < 7; i1++, a1++)
            {
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontWeight = FontWeights.Bold;
                tb.FontFamily = Fonts.MyStd10;
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tb, irw1);
                Grid.SetColumn(tb, a1 * 2);
                Grid.SetColumnSpan(tb, 2);
                tb.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(i1, 12f)];
                pgFullMonthTbl1.Children.Add(tb);
            }

            // Row 3 is the fortnight header. Column 0 carries segment 3, and each fortnight column
            // below gets one of the two "AstroPakshaNm" entries.
            pgFullMonthTbl.RowDefinitions.Add(new RowDefinition());
            irw++;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontWeight = FontWeights.Bold;
            tb.FontFamily = Fonts.MyStd10;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(tb, irw);
            Grid.SetColumn(tb, 0);
            tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];

            pgFullMonthTbl.Children.Add(tb);
            int iWd;
            // On the first page, odd columns get entry 1 and even columns get entry 0. So each
            // month pair (odd, even) reads entry 1 and then entry 0.
            for (iWd = 0; iWd < 7; iWd++)
            {

                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontWeight = FontWeights.Bold;
                tb.FontFamily = Fonts.MyStd10;
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tb, irw);
                Grid.SetColumn(tb, iWd * 2 + 1);
                tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
                pgFullMonthTbl.Children.Add(tb);
                // No column 14 exists, so the last pass writes only column 13.
                if (iWd < 6)
                {
                    tb = new System.Windows.Controls.TextBlock();
                    tb.FontSize = SmallFontSize2;
                    tb.FontWeight = FontWeights.Bold;
                    tb.FontFamily = Fonts.MyStd10;
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    Grid.SetRow(tb, irw);
                    Grid.SetColumn(tb, iWd * 2 + 2);
                    tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
                    pgFullMonthTbl.Children.Add(tb);

                }
            }

            // On the second page the parity is reversed: column 1 gets entry 0 to finish the split
            // month, and each later pair (even, odd) again reads entry 1 and then entry 0.
            pgFullMonthTbl1.RowDefinitions.Add(new RowDefinition());
            irw1++;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontWeight = FontWeights.Bold;
            tb.FontFamily = Fonts.MyStd10;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(tb, irw1);
            Grid.SetColumn(tb, 0);
            tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];

            pgFullMonthTbl1.Children.Add(tb);

            for (iWd = 0; iWd < 7; iWd++)
            {
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontWeight = FontWeights.Bold;
                tb.FontFamily = Fonts.MyStd10;
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tb, irw1);
                Grid.SetColumn(tb, iWd * 2 + 1);
                tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
                pgFullMonthTbl1.Children.Add(tb);
                if (iWd < 6)
                {
                    tb = new System.Windows.Controls.TextBlock();
                    tb.FontSize = SmallFontSize2;
                    tb.FontWeight = FontWeights.Bold;
                    tb.FontFamily = Fonts.MyStd10;
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    Grid.SetRow(tb, irw1);
                    Grid.SetColumn(tb, iWd * 2 + 2);
                    tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
                    pgFullMonthTbl1.Children.Add(tb);


                }
            }

            // Fifty year rows are added to both grids, one per year, giving 54 rows (0–53) in
            // each.
            int iCnt = 50;
            for (int i19 = 0; i19 < iCnt; i19++)
            {
                pgFullMonthTbl.RowDefinitions.Add(new RowDefinition());

                pgFullMonthTbl1.RowDefinitions.Add(new RowDefinition());
            }




            int irc = 0;

            // This starts one year early so that the first AddYears(1) lands on StartYear itself.
            DateTime d20 = new DateTime((stToDayDt.Year - 1), stToDayDt.Month, stToDayDt.Day);
            DallaRa.DtType iDtDt = default(DallaRa.DtType);

            // iMt keeps the last header row (3) so that the main loop can restart both row cursors
            // there after the year labels are written.
            int iMt = irw;
            int ijt = -1;
            // Writes the year into column 0 of both pages, rows 4 to 53. When the loop ends, irw
            // and irw1 both stand at 53.
            for (int i = 0; i < iCnt; i++)
            {
                d20 = d20.AddYears(1);

                irw++;
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.MyStd7;
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, irw);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Text = d20.Year.ToString();
                pgFullMonthTbl.Children.Add(tb);

                irw1++;
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.MyStd7;
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, irw1);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Text = d20.Year.ToString();
                pgFullMonthTbl1.Children.Add(tb);
            }

            int iYrSt = 0;
            int rtDt = 0;
            int mah1 = 0;
            int c1, mahType, c2, c3;
            // Rewinds the date and both row cursors for the second pass over the same fifty years.
            d20 = new DateTime((stToDayDt.Year - 1), stToDayDt.Month, stToDayDt.Day);
            irw = irw1 = iMt;
            int ilkr = 1;
            Run r1 = new Run();
            System.Windows.Controls.TextBlock tb1 = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock tb2 = new System.Windows.Controls.TextBlock();

            // For each year, this pass fills one row on each page. irw and irw1 always move
            // together, so a year's dates share the same row index on both pages.
            for (int iy = 0; iy < iCnt; iy++)
            {
                // ilkr selects the page (1 is the first grid, 2 is the second). ijt is the column
                // cursor, and each date advances it before it is placed. Both are reset at the
                // start of every year.
                ilkr = 1;
                irw++;
                irw1++;
                ijt = 0;
                d20 = d20.AddYears(1);
                iDtDt.Day = d20.Day;
                iDtDt.Month = d20.Month;
                iDtDt.Year = d20.Year;
                // Asks for this year's entries, starting from 1 January. irc is the number
                // returned, and a count of zero skips straight to the padding loop, which dashes
                // columns 1 to 13 on the second page.
                irc = objPanch.PanchangMonthWise(iDtDt, vYogName, 2, out HdKaran, out HdDt, out HdTitle, out HdKPNAk, out HdMoon, ChartType);

                // The first entry's title code sets the starting column. Example: 1020 gives rtDt
                // 10 and mah1 20, so the cursor is 2 and the first date lands in column 3. A code
                // of 1005 gives mah1 5, so the cursor is 1 and the first date lands in column 2.
                // Any other code with mah1 above 15 leaves the cursor at 0, so the first date
                // lands in column 1.
                if (irc > 0)
                {
                    iYrSt = Convert.ToInt32(HdTitle[0]);
                    // The code splits into its hundreds (rtDt) and its last two digits (mah1).
                    // Math.Floor on a double is used for the hundreds.
                    rtDt = Convert.ToInt32(Math.Floor(iYrSt / 100d));
                    mah1 = Convert.ToInt32(iYrSt % 100);
                    // With the header layout above, mah1 above 15 puts the first date in an odd
                    // column, under "AstroPakshaNm" entry 1 on the first page. A value of 15 or
                    // less puts it in column 2, under entry 0.
                    if (mah1 > 15)
                    {
                        ijt = 0;
                        if (rtDt == 10)
                        {
                            ijt = 2;
                        }
                    }
                    else
                    {
                        ijt = 1;
                    }

                    // Fills every column skipped by the starting cursor with "----" on the first
                    // page, so the row has no blank cells before its first date.
                    for (int ilr = 0; ilr < ijt; ilr++)
                    {
                        tb = new System.Windows.Controls.TextBlock();
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        r1 = new Run();
                        r1.FontFamily = Fonts.MyStd7;
                        r1.Text = "----";
                        r1.FontSize = CellFontSize;
                        r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.Inlines.Add(r1);
                        Grid.SetColumn(tb, ilr + 1);
                        Grid.SetRow(tb, irw);
                        pgFullMonthTbl.Children.Add(tb);
                    }
                }

                // Every entry is decoded again, including entry 0, because the placement below
                // needs its own mah1.
                for (int ich = 0; ich < irc; ich++)
                {
                    iYrSt = Convert.ToInt32(HdTitle[ich]);
                    rtDt = Convert.ToInt32(Math.Floor(iYrSt / 100d));
                    mah1 = Convert.ToInt32(iYrSt % 100);
                    // HdDt holds each date as text, parsed into vratDt. The default label comes
                    // from prnYearKriti, indexed by Gregorian month, so Month must be 1–12 for the
                    // lookup to stay in range.
                    vratDt.StrToDtType(HdDt[ich].ToString());
                    Mah1 = prnYearKriti[vratDt.Month - 1];
                    // Of GetMah's outputs only mahType is used. It chooses between a plain cell
                    // (0), a held first half (1) and a joined second half (2).
                    objPanch.GetMah(vratDt, out c1, out mahType, out c2, out c3);
                    if (mahType > 0)
                    {
                        // Any nonzero mahType replaces the label with the trimmed
                        // AlternateMonthNames entry for the same month.
                        Mah1 = AlternateMonthNames[vratDt.Month - 1].Trim();
                        if (mahType == 1)
                        {

                            // A type-1 entry advances the cursor but is never placed here, because
                            // the placement below skips mahType 1. Its day and label are kept in
                            // tb1 when mah1 is above 15, or in tb2 otherwise, until a type-2 entry
                            // with the same side of 15 adds to it.
                            if (mah1 > 15)
                            {
                                ijt++;
                                tb1 = new System.Windows.Controls.TextBlock();
                                tb1.HorizontalAlignment = HorizontalAlignment.Left;
                                tb1.VerticalAlignment = VerticalAlignment.Center;
                                r1 = new Run();
                                r1.FontFamily = Fonts.MyStd7;
                                r1.Text = vratDt.Day.ToString();
                                r1.FontSize = CellFontSize;
                                r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                tb1.Inlines.Add(r1);

                                r1 = new Run();
                                r1.FontFamily = Fonts.MyStd3;
                                r1.Text = Mah1;
                                r1.FontSize = SmallFontSize2;
                                r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                tb1.Inlines.Add(r1);

                            }
                            else
                            {
                                ijt++;
                                tb2 = new System.Windows.Controls.TextBlock();
                                tb2.HorizontalAlignment = HorizontalAlignment.Left;
                                tb2.VerticalAlignment = VerticalAlignment.Center;
                                r1 = new Run();
                                r1.FontFamily = Fonts.MyStd7;
                                r1.Text = vratDt.Day.ToString();
                                r1.FontSize = CellFontSize;
                                r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                tb2.Inlines.Add(r1);

                                r1 = new Run();
                                r1.FontFamily = Fonts.MyStd3;
                                r1.Text = Mah1;
                                r1.FontSize = SmallFontSize2;
                                r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                tb2.Inlines.Add(r1);

                            }

                        }
                        else if (mahType == 2)
                        {

                            // For a type-2 entry with mah1 above 15, the cursor steps back one
                            // column instead of advancing.
                            if (mah1 > 15)
                            {
                                // A cursor of 1 at this point sends it to column 13 of the first
                                // page. Example: a type-1 entry moved the cursor from 13 to 14,
                                // and it wrapped to column 1 of the second page. This type-2 entry
                                // then returns to first-page column 13, and ilkr is set back to 1.
                                if (ijt == 1)
                                {
                                    ijt = 13;
                                    ilkr = 1;
                                }
                                else
                                {
                                    ijt--;
                                }

                                // The Viewbox with Stretch.Fill squeezes the joined "day label
                                // /day label" text into a single cell.
                                Viewbox yrcViewBox = new Viewbox();
                                yrcViewBox.Stretch = Stretch.Fill;


                                tb = new System.Windows.Controls.TextBlock();
                                tb.HorizontalAlignment = HorizontalAlignment.Right;
                                tb.VerticalAlignment = VerticalAlignment.Center;
                                tb.Margin = new Thickness(1, 0, 1, 0);
                                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);


                                // The second date is added to the same tb1 that the matching
                                // type-1 entry filled. Before any type-1 entry has run, tb1 is the
                                // empty TextBlock created before the loop.
                                r1 = new Run();
                                r1.FontFamily = Fonts.MyStd7;
                                r1.Text = "/" + vratDt.Day.ToString();
                                r1.FontSize = CellFontSize;
                                r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                tb1.Inlines.Add(r1);

                                r1 = new Run();
                                r1.FontFamily = Fonts.MyStd3;
                                r1.Text = Mah1;
                                r1.FontSize = SmallFontSize2;
                                r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                tb1.Inlines.Add(r1);

                                yrcViewBox.Child = tb1;


                                Grid.SetColumn(yrcViewBox, ijt);
                                Grid.SetRow(yrcViewBox, irw);

                                // Adding a UIElement to Inlines wraps it in an InlineUIContainer.
                                // The outer tb is what the placement step puts into the grid.
                                tb.Inlines.Add(yrcViewBox);
                            }
                            else
                            {
                                // With mah1 15 or less, a type-2 entry advances the cursor, builds
                                // the same joined cell from tb2, and places it like any other
                                // date.
                                ijt++;
                                Viewbox yrcViewBox1 = new Viewbox();
                                yrcViewBox1.Stretch = Stretch.Fill;

                                tb = new System.Windows.Controls.TextBlock();
                                tb.HorizontalAlignment = HorizontalAlignment.Right;
                                tb.VerticalAlignment = VerticalAlignment.Center;
                                tb.Margin = new Thickness(1, 0, 1, 0);
                                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);


                                r1 = new Run();
                                r1.FontFamily = Fonts.MyStd7;
                                r1.Text = "/" + vratDt.Day.ToString();
                                r1.FontSize = CellFontSize;
                                r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                tb2.Inlines.Add(r1);

                                r1 = new Run();
                                r1.FontFamily = Fonts.MyStd3;
                                r1.Text = Mah1;
                                r1.FontSize = SmallFontSize2;
                                r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                tb2.Inlines.Add(r1);

                                yrcViewBox1.Child = tb2;

                                Grid.SetColumn(yrcViewBox1, ijt);
                                Grid.SetRow(yrcViewBox1, irw);

                                tb.Inlines.Add(yrcViewBox1);
                            }

                        }
                    }
                    else
                    {
                        // A plain entry takes the next column and shows its day and month label in
                        // one right-aligned cell.
                        ijt++;
                        tb = new System.Windows.Controls.TextBlock();
                        tb.HorizontalAlignment = HorizontalAlignment.Right;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Margin = new Thickness(0, 0, 1, 0);
                        r1 = new Run();
                        r1.FontFamily = Fonts.MyStd7;
                        r1.Text = vratDt.Day.ToString() + " ";
                        r1.FontSize = CellFontSize;
                        r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.Inlines.Add(r1);

                        r1 = new Run();
                        r1.FontFamily = Fonts.MyStd3;
                        r1.Text = Mah1;
                        r1.FontSize = SmallFontSize2;
                        r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.Inlines.Add(r1);
                    }

                    // Past column 13, the cursor wraps to column 1 and ilkr moves to the next
                    // page. Example: cursor 13 + 1 = 14 becomes column 1 of the second grid. This
                    // check also runs for held type-1 entries.
                    if (ijt > 13)
                    {
                        ilkr++;
                        ijt = 1;
                    }

                    // Type-1 entries are skipped here because they appear only inside a later
                    // joined cell. An ilkr of 1 places the cell on the first page and 2 on the
                    // second; any other value adds nothing.
                    if (mahType != 1)
                    {
                        if (ilkr == 1)
                        {
                            Grid.SetColumn(tb, ijt);
                            Grid.SetRow(tb, irw);
                            pgFullMonthTbl.Children.Add(tb);
                        }
                        else if (ilkr == 2)
                        {
                            Grid.SetColumn(tb, ijt);
                            Grid.SetRow(tb, irw1);
                            pgFullMonthTbl1.Children.Add(tb);
                        }
                    }
                }

                // Fills the second page from the column after the final cursor through column 13
                // with "----". This uses the cursor's last value whichever page it ended on.
                // Example: a cursor of 5 dashes columns 6 to 13.
                for (int ilm = ijt + 1; ilm < (13 + 1); ilm++)
                {
                    tb = new System.Windows.Controls.TextBlock();
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    r1 = new Run();
                    r1.FontFamily = Fonts.MyStd7;
                    r1.Text = "----";
                    r1.FontSize = CellFontSize;
                    r1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    tb.Inlines.Add(r1);
                    Grid.SetColumn(tb, ilm);
                    Grid.SetRow(tb, irw1);
                    pgFullMonthTbl1.Children.Add(tb);
                }
            }

            #region Creating Horizontal / Vertical Borders for first table
            // Row 0 gets a line along its top edge across all fourteen columns.
            Border nBa = new Border();

            nBa.BorderThickness = new Thickness(0, 0, 0, 1);
            nBa.CornerRadius = new CornerRadius(BorderRadius);
            nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
            nBa.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(nBa, 0);
            Grid.SetColumn(nBa, 0);
            Grid.SetColumnSpan(nBa, 14);
            pgFullMonthTbl.Children.Add(nBa);

            // Rows 1 and 3 get full-width bottom lines, which separate the subtitle and the
            // fortnight header from what follows.
            nBa = new Border();
            nBa.BorderThickness = new Thickness(0, 0, 0, 1);
            nBa.CornerRadius = new CornerRadius(BorderRadius);
            nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
            nBa.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(nBa, 1);
            Grid.SetColumn(nBa, 0);
            Grid.SetColumnSpan(nBa, 14);
            pgFullMonthTbl.Children.Add(nBa);

            // The line under the month row starts at column 1, so column 0's two header labels
            // read as one block. WPF clamps the span of 14 to the 13 columns that remain.
            nBa = new Border();
            nBa.BorderThickness = new Thickness(0, 0, 0, 1);
            nBa.CornerRadius = new CornerRadius(BorderRadius);
            nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
            nBa.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(nBa, 2);
            Grid.SetColumn(nBa, 1);
            Grid.SetColumnSpan(nBa, 14);
            pgFullMonthTbl.Children.Add(nBa);

            nBa = new Border();
            nBa.BorderThickness = new Thickness(0, 0, 0, 1);
            nBa.CornerRadius = new CornerRadius(BorderRadius);
            nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
            nBa.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(nBa, 3);
            Grid.SetColumn(nBa, 0);
            Grid.SetColumnSpan(nBa, 14);
            pgFullMonthTbl.Children.Add(nBa);

            // At this point irw is 53, so 53 / 4 = 13 and i runs 1 to 12. That draws thin RdBhw
            // lines on top of rows 8, 12, … 52, grouping the years in fours. Example: StartYear
            // 2000 gets lines above 2004, 2008, … 2048.
            for (int i = 1; i < (irw) / 4; i++)
            {
                nBa = new Border();
                nBa.BorderThickness = new Thickness(0, 0, 0, 0.5);
                nBa.CornerRadius = new CornerRadius(BorderRadius);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RdBhw);
                nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
                nBa.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(nBa, (i * 4 + 4));
                Grid.SetColumn(nBa, 0);
                Grid.SetColumnSpan(nBa, 14);
                pgFullMonthTbl.Children.Add(nBa);
            }


            // Column 0's right edge divides the years from the dates. It starts at row 2 and spans
            // irw (53) rows, which WPF clamps to the last row.
            int[] csz = { 0 };
            foreach (int i in csz)
            {
                nBa = new Border();
                nBa.BorderThickness = new Thickness(1, 0, 0, 0);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Right;
                nBa.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(nBa, 2);
                Grid.SetColumn(nBa, i);
                Grid.SetRowSpan(nBa, irw);
                pgFullMonthTbl.Children.Add(nBa);
            }

            // On the first page, months span the pairs (1,2), (3,4) … so the right edges of the
            // even columns are month boundaries. They start at row 2 and cut through the month
            // header.
            csz = new int[] { 2, 4, 6, 8, 10, 12 };
            foreach (int i in csz)
            {
                nBa = new Border();
                nBa.BorderThickness = new Thickness(0.5, 0, 0, 0);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Right;
                nBa.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(nBa, 2);
                Grid.SetColumn(nBa, i);
                Grid.SetRowSpan(nBa, irw);
                pgFullMonthTbl.Children.Add(nBa);
            }

            // The right edges of the odd columns divide the two fortnights inside a month. They
            // start at row 3, below the month names.
            csz = new int[] { 1, 3, 5, 7, 9, 11 };
            foreach (int i in csz)
            {
                nBa = new Border();
                nBa.BorderThickness = new Thickness(0.5, 0, 0, 0);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Right;
                nBa.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(nBa, 3);
                Grid.SetColumn(nBa, i);
                Grid.SetRowSpan(nBa, irw);
                pgFullMonthTbl.Children.Add(nBa);
            }

            // Without BordersEnabled, each table draws its own outer lines. With BordersEnabled, the
            // wrapping Border draws a full rounded frame instead, so the table skips these.
            if (!BordersEnabled)
            {
                // The two outer side lines span irw + 1 = 54 rows, the whole grid including the
                // title rows.
                nBa = new Border();
                nBa.BorderThickness = new Thickness(1, 0, 0, 0);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Right;
                nBa.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(nBa, 0);
                Grid.SetColumn(nBa, 13);
                Grid.SetRowSpan(nBa, irw + 1);
                pgFullMonthTbl.Children.Add(nBa);

                nBa = new Border();
                nBa.BorderThickness = new Thickness(1, 0, 0, 0);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Left;
                nBa.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(nBa, 0);
                Grid.SetColumn(nBa, 0);
                Grid.SetRowSpan(nBa, irw + 1);
                pgFullMonthTbl.Children.Add(nBa);

                // The bottom outer line sits under the last year row, irw = 53.
                nBa = new Border();
                nBa.BorderThickness = new Thickness(0, 0, 0, 1);
                nBa.CornerRadius = new CornerRadius(BorderRadius);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
                nBa.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(nBa, irw);
                Grid.SetColumn(nBa, 0);
                Grid.SetColumnSpan(nBa, 14);
                pgFullMonthTbl.Children.Add(nBa);
            }
            #endregion

            #region Creating Horizontal / Vertical Borders for second table
            // The second page repeats the same horizontal lines. Only its vertical month and
            // fortnight dividers swap parity, to match its offset month headers.
            nBa = new Border();
            nBa.BorderThickness = new Thickness(0, 0, 0, 1);
            nBa.CornerRadius = new CornerRadius(BorderRadius);
            nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
            nBa.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(nBa, 0);
            Grid.SetColumn(nBa, 0);
            Grid.SetColumnSpan(nBa, 14);
            pgFullMonthTbl1.Children.Add(nBa);

            nBa = new Border();
            nBa.BorderThickness = new Thickness(0, 0, 0, 1);
            nBa.CornerRadius = new CornerRadius(BorderRadius);
            nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
            nBa.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(nBa, 1);
            Grid.SetColumn(nBa, 0);
            Grid.SetColumnSpan(nBa, 14);
            pgFullMonthTbl1.Children.Add(nBa);

            nBa = new Border();
            nBa.BorderThickness = new Thickness(0, 0, 0, 1);
            nBa.CornerRadius = new CornerRadius(BorderRadius);
            nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
            nBa.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(nBa, 2);
            Grid.SetColumn(nBa, 1);
            Grid.SetColumnSpan(nBa, 14);
            pgFullMonthTbl1.Children.Add(nBa);

            nBa = new Border();
            nBa.BorderThickness = new Thickness(0, 0, 0, 1);
            nBa.CornerRadius = new CornerRadius(BorderRadius);
            nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
            nBa.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(nBa, 3);
            Grid.SetColumn(nBa, 0);
            Grid.SetColumnSpan(nBa, 14);
            pgFullMonthTbl1.Children.Add(nBa);

            // irw1 also ends at 53, so the same fourfold year grouping lines are drawn on the
            // second page.
            for (int i = 1; i < (irw1) / 4; i++)
            {
                nBa = new Border();
                nBa.BorderThickness = new Thickness(0, 0, 0, 0.5);
                nBa.CornerRadius = new CornerRadius(BorderRadius);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RdBhw);
                nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
                nBa.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(nBa, (i * 4 + 4));
                Grid.SetColumn(nBa, 0);
                Grid.SetColumnSpan(nBa, 14);
                pgFullMonthTbl1.Children.Add(nBa);
            }


            csz = new int[] { 0 };
            foreach (int i in csz)
            {
                nBa = new Border();
                nBa.BorderThickness = new Thickness(1, 0, 0, 0);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Right;
                nBa.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(nBa, 2);
                Grid.SetColumn(nBa, i);
                Grid.SetRowSpan(nBa, irw1);
                pgFullMonthTbl1.Children.Add(nBa);
            }

            // On the second page, months span (2,3), (4,5) … so the even-column edges fall inside
            // a month and start at row 3.
            csz = new int[] { 2, 4, 6, 8, 10, 12 };
            foreach (int i in csz)
            {
                nBa = new Border();
                nBa.BorderThickness = new Thickness(0.5, 0, 0, 0);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Right;
                nBa.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(nBa, 3);
                Grid.SetColumn(nBa, i);
                Grid.SetRowSpan(nBa, irw1);
                pgFullMonthTbl1.Children.Add(nBa);
            }

            // Here the odd-column edges are the month boundaries, including the edge after the
            // lone split month in column 1, so they start at row 2.
            csz = new int[] { 1, 3, 5, 7, 9, 11 };
            foreach (int i in csz)
            {
                nBa = new Border();
                nBa.BorderThickness = new Thickness(0.5, 0, 0, 0);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Right;
                nBa.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(nBa, 2);
                Grid.SetColumn(nBa, i);
                Grid.SetRowSpan(nBa, irw1);
                pgFullMonthTbl1.Children.Add(nBa);
            }

            if (!BordersEnabled)
            {
                nBa = new Border();
                nBa.BorderThickness = new Thickness(1, 0, 0, 0);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Right;
                nBa.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(nBa, 0);
                Grid.SetColumn(nBa, 13);
                Grid.SetRowSpan(nBa, irw1 + 1);
                pgFullMonthTbl1.Children.Add(nBa);

                nBa = new Border();
                nBa.BorderThickness = new Thickness(1, 0, 0, 0);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Left;
                nBa.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(nBa, 0);
                Grid.SetColumn(nBa, 0);
                Grid.SetRowSpan(nBa, irw1 + 1);
                pgFullMonthTbl1.Children.Add(nBa);

                nBa = new Border();
                nBa.BorderThickness = new Thickness(0, 0, 0, 1);
                nBa.CornerRadius = new CornerRadius(BorderRadius);
                nBa.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                nBa.HorizontalAlignment = HorizontalAlignment.Stretch;
                nBa.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(nBa, irw1);
                Grid.SetColumn(nBa, 0);
                Grid.SetColumnSpan(nBa, 14);
                pgFullMonthTbl1.Children.Add(nBa);
            }
            #endregion


            // With BordersEnabled this Border draws a rounded frame around the whole table.
            // Otherwise it has no thickness and only wraps the grid.
            Border bra = new Border();
            if (BordersEnabled)
            {
                bra.BorderThickness = new Thickness(1, 1, 1, 1);
                bra.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bra.CornerRadius = new CornerRadius(BorderRadius);
            }

            int v = 5;
            // Extra rules are added through the shared helpers. AddRangeRowRules takes 2, 6 and
            // the last row; AddVerticalRulesAt takes 1 and the indices 0, 2 and 4. The grid goes
            // by ref.
            AddRangeRowRules(ref pgFullMonthTbl, 2, v + 1, irw);
            int[] fz = new int[] { 0, 2, 4 };
            AddVerticalRulesAt(ref pgFullMonthTbl, 1, fz, irw);
            // Nesting is grid in Border, Border in Viewbox, Viewbox in the host grid, and the host
            // grid in Page.
            bra.Child = pgFullMonthTbl;
            fs1ViewBox.Child = bra;
            Fst.Children.Add(fs1ViewBox);
            Page.Children.Add(Fst);

            // When prnbLMCont is set, the second page counts only against PageNumber2. If
            // PageNumber2 has already reached MaxPages, the method returns and the second table is
            // built but never added.
            if (prnbLMCont)
            {
                if (MaxPages == PageNumber2)
                {
                    return;
                }

                PageNumber2++;
            }
            else
            {

                // Otherwise the finished page is committed with AddCurrentPage, and the new page
                // number gets a label of PageLabelPrefix + "-[n]". Example: prefix "E" and
                // PageNumber2 of 3 give "E-[3]".
                PageNumber = PageNumber + 1;
                AddCurrentPage();
                PageNumber2 = PageNumber2 + 1;

                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // Starts the second page with the same reset and scale calls as the first, so its box
            // is laid out on the same terms.
            StartPage();
            BaseOffset = 0;
            ComputeScale(boxwidth, boxheight);

            Fst = new Grid();
            Fst.RowDefinitions.Add(new RowDefinition());
            Fst.ColumnDefinitions.Add(new ColumnDefinition());
            fs1ViewBox = new Viewbox();
            // prnLeft and prnTop are the values computed for the first page, so both tables sit at
            // the same offset.
            Fst.Margin = new Thickness(prnLeft, prnTop, RightMagin, BottomMagin);
            Fst.Width = boxwidth * WidthScale;
            Fst.Height = boxheight * HeightScale;
            Fst.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(fs1ViewBox, 0);
            Grid.SetColumn(fs1ViewBox, 0);
            fs1ViewBox.HorizontalAlignment = HorizontalAlignment.Left;
            fs1ViewBox.Stretch = Stretch.Fill;

            bra = new Border();
            if (BordersEnabled)
            {
                bra.BorderThickness = new Thickness(1, 1, 1, 1);
                bra.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bra.CornerRadius = new CornerRadius(BorderRadius);
            }
            v = 5;
            // The first page's irw is passed here. It equals irw1 (both 53), so the rules cover
            // the same rows.
            AddRangeRowRules(ref pgFullMonthTbl1, 2, v + 1, irw);
            fz = new int[] { 0, 2, 4 };
            AddVerticalRulesAt(ref pgFullMonthTbl1, 1, fz, irw);
            bra.Child = pgFullMonthTbl1;
            fs1ViewBox.Child = bra;
            Fst.Children.Add(fs1ViewBox);
            // The second page's host grid is added to Page. The method leaves no more pages to
            // add.
            Page.Children.Add(Fst);
        }
    }
}

/*
 * Lays printed tables onto the Page panel: two small four-column tables of sign names and
 * formatted longitudes from CallPranpadaCalc, a title line for the Ashtak table, and a 14-column
 * grid of numbers read from ActiveSet.PPOS. Each grid builder follows the same path. ComputeScale
 * sets ScaleX and ScaleY from the chart size, and the shared font-size fields are recomputed from
 * them. A content Grid is then filled row by row, optionally framed, placed in a filling Viewbox
 * inside an outer Grid that carries the margins, and appended to Page. The font-size fields and
 * HeaderTexts are instance state, so each builder rewrites them before use. The two pranpada
 * halves split six result entries between them: the first shows entries 0, 1, 2 and 5, the second
 * shows 3 and 4.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

using Microsoft.Win32;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the first pranpada table with four rows, one per result entry 0, 1, 2 and 5. Each
        /// row holds the resource label, a colon, the sign name and the formatted longitude.
        /// </summary>
        private void BuildFirstHalfChart(double MarginL, double MarginR, double Margin_top, double Margin_end, double ChartWidth, double ChartHeight)
        {
            // Only the left and top margins go through the scale helpers; the right and bottom
            // margins are applied as passed.
            double MarginR0 = MarginR;
            double Margin_end0 = Margin_end;
            CalculationHelpers formatter = new CalculationHelpers();

            BaseOffset = 0;
            ComputeScale(ChartWidth, ChartHeight);
            // ComputeScale must run before ScaleHorizontal and ScaleVertical, because the margins are converted using the
            // scale it sets from the chart size.
            double marginStart = ScaleHorizontal(MarginL);
            double marginTop = ScaleVertical(Margin_top);
            // The font scale is the smaller of ScaleX and ScaleY. This keeps text from growing past
            // what the other axis allows. For example, ScaleX 1.2 and ScaleY 0.9 gives 0.9.
            double fontFactor = ScaleX;
            if (ScaleX > ScaleY) fontFactor = ScaleY;
            // Each size is truncated by the int cast. For example, a base of 10 plus Padding 2 at
            // factor 0.9 gives 10.8, which is stored as 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontFactor);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontFactor);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontFactor);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontFactor);

            // grid holds the table content. grid2 is an outer single-cell grid that carries the
            // margins and hosts the Viewbox that scales the framed table.
            var grid = new Grid();
            grid.Width = ChartWidth * WidthScale;
            grid.Height = ChartHeight * HeightScale;

            // The base widths are multiplied by ScaleX inside AddColumnDefinitions. The four columns
            // hold the label, the colon, the sign and the degree text.
            AddColumnDefinitions(grid, new double[] { 120, 10, 60, 70 });

            System.Windows.Controls.TextBlock txt;
            // resstr is the current row index; it starts at -1 so that the first increment inside
            // the loop lands on row 0.
            int resstr = -1;

            Grid grid2 = new Grid();
            grid2.RowDefinitions.Add(new RowDefinition());
            grid2.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox2 = new Viewbox();
            grid2.Margin = new Thickness(marginStart, marginTop, MarginR0, Margin_end0);
            grid2.Width = ChartWidth * WidthScale;
            grid2.Height = ChartHeight * HeightScale;
            grid2.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox2, 0);
            Grid.SetColumn(viewbox2, 0);

            viewbox2.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales the table separately on each axis to fill the cell, so the
            // content's aspect ratio is not kept.
            viewbox2.Stretch = Stretch.Fill;

            // HeaderTexts holds the labels split from the lJaminiPranpada resource. The loops
            // index it with the same positions as signs and longitudes, so the resource needs at
            // least six segments.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lJaminiPranpada"), ref LanguageResources);
            byte[] signs = null;
            double[] longitudes = null;
            DallaRa.Jamini minij = new DallaRa.Jamini();
            // CallPranpadaCalc fills parallel arrays: signs[k] and longitudes[k] describe the same
            // entry k, which is shown beside HeaderTexts[k].
            minij.CallPranpadaCalc(out signs, out longitudes);
            // i tracks the entry index apart from the row index resstr. It runs 0, 1, 2 and then
            // jumps to 5, leaving entries 3 and 4 for BuildSecondHalfChart.
            int i = -1;
            string jamJialaAyurKaran = "";

            for (int j = 0; j < 4; j++)
            {
                i++;
                // On the fourth pass i becomes 3 and is moved to 5; for example, j = 3 gives row 3
                // showing entry 5.
                if (i > 2) i = 5;
                grid.RowDefinitions.Add(new RowDefinition());
                resstr = resstr + 1;

                txt = new System.Windows.Controls.TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txt.FontSize = LabelFontSize;
                txt.FontFamily = Fonts.TextFamily03;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txt, resstr);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = HorizontalAlignment.Left;

                // BorderPadLeft keeps left-aligned text off the left edge of its cell; the degree
                // column pads its right side with BorderPadRight instead.
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Text = HeaderTexts[i];
                grid.Children.Add(txt);


                txt = new System.Windows.Controls.TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txt, resstr);
                Grid.SetColumn(txt, 1);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = VerticalAlignment.Center;

                txt.Text = ":";
                grid.Children.Add(txt);


                txt = new System.Windows.Controls.TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txt, resstr);
                Grid.SetColumn(txt, 2);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = VerticalAlignment.Center;

                // signs[i] indexes the sign-name table directly. Each sign value returned by
                // CallPranpadaCalc must therefore be a valid index into RasiNames, or this throws.
                txt.Text = RasiNames[signs[i]];
                grid.Children.Add(txt);


                // The formatter returns the longitude as text through its out parameter; the same
                // string variable is overwritten on each pass.
                formatter.FormatHourMinuteSecondRound(longitudes[i], out jamJialaAyurKaran);

                txt = new System.Windows.Controls.TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                // These assignments replace the two just above, so this column ends up with
                // SmallFontSize2 and TextFamily05, the same as the sign column.
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txt, resstr);
                Grid.SetColumn(txt, 3);
                // Right alignment makes degree strings of different lengths line up on their right
                // edge.
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txt.VerticalAlignment = VerticalAlignment.Center;

                txt.Text = jamJialaAyurKaran;
                grid.Children.Add(txt);

            }

            // The Border is always created and always wraps the grid. With BordersEnabled false it has no
            // thickness, so the table appears unframed.
            Border border = new Border();

            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                border.CornerRadius = new CornerRadius(BorderRadius);
            }

            // resstr is 3, the last row index, and last_roww + 1 equals 4, the column count. The
            // vertical rules are asked for at columns 1, 2 and 3 over resstr + 1 = 4 rows.
            int last_roww = 3;
            AddRangeRowRules(ref grid, 0, last_roww + 1, resstr);
            AddVerticalRulesAt(ref grid, 0, new int[] { 1, 2, 3 }, resstr + 1);
            // The nesting is grid inside border inside viewbox2 inside grid2. The rules are added
            // to grid before it goes into the border.
            border.Child = grid;
            viewbox2.Child = border;

            grid2.Children.Add(viewbox2);

            // Each call appends a new element to Page, so calling this twice prints the table
            // twice.
            Page.Children.Add(grid2);
        }

        /// <summary>
        /// Adds one fixed-width column per entry, each width scaled by ScaleX. Column order follows
        /// the array order.
        /// </summary>
        private void AddColumnDefinitions(Grid grid, double[] widths)
        {
            foreach(var width in widths)
            {
                // A GridLength built from a double is a fixed pixel width, so the columns do not
                // share leftover space; for example, 120 at ScaleX 1.5 gives 180.
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(width * ScaleX) });
            }
        }

        /// <summary>
        /// Builds the second pranpada table, which shows entries 3 and 4 in two rows. Its layout
        /// matches BuildFirstHalfChart except that the degree column uses CellFontSize and
        /// TextFamily25.
        /// </summary>
        private void BuildSecondHalfChart(double MarginL, double MarginR, double Margin_top, double Margin_end, double ChartWidth, double ChartHeight)
        {
            double MarginR0 = MarginR;
            double Margin_end0 = Margin_end;
            CalculationHelpers formatter = new CalculationHelpers();

            BaseOffset = 0;
            ComputeScale(ChartWidth, ChartHeight);
            double marginStart = ScaleHorizontal(MarginL);
            double marginTop = ScaleVertical(Margin_top);
            double fontFactor = ScaleX;
            if (ScaleX > ScaleY) fontFactor = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * fontFactor);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontFactor);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontFactor);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontFactor);

            var grid = new Grid();

            grid.Width = ChartWidth * WidthScale;
            grid.Height = ChartHeight * HeightScale;

            AddColumnDefinitions(grid, new double[] { 120, 10, 60, 70 });

            System.Windows.Controls.TextBlock txt;
            int resstr = -1;

            Grid grid2 = new Grid();
            grid2.RowDefinitions.Add(new RowDefinition());
            grid2.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox2 = new Viewbox();
            grid2.Margin = new Thickness(marginStart, marginTop, MarginR0, Margin_end0);
            grid2.Width = ChartWidth * WidthScale;
            grid2.Height = ChartHeight * HeightScale;
            grid2.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox2, 0);
            Grid.SetColumn(viewbox2, 0);
            viewbox2.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox2.Stretch = Stretch.Fill;

            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lJaminiPranpada"), ref LanguageResources);
            byte[] signs = null;
            double[] longitudes = null;
            DallaRa.Jamini minij = new DallaRa.Jamini();
            // The calculation is run again for this table; no arrays are passed between the two
            // halves.
            minij.CallPranpadaCalc(out signs, out longitudes);
            string PrnMes = "";
            // resstr restarts at -1 so the rows are 0 and 1, while i supplies entry indexes 3 and
            // 4.
            resstr = -1;

            // i is both the entry index and the label index; for example, i = 4 writes
            // HeaderTexts[4], RasiNames[signs[4]] and longitudes[4] on row 1.
            for (int i = 3; i < 5; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                resstr = resstr + 1;

                txt = new System.Windows.Controls.TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txt.FontSize = LabelFontSize;
                txt.FontFamily = Fonts.TextFamily03;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txt, resstr);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = HorizontalAlignment.Left;

                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.Text = HeaderTexts[i];
                grid.Children.Add(txt);


                txt = new System.Windows.Controls.TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txt, resstr);
                Grid.SetColumn(txt, 1);
                txt.HorizontalAlignment = HorizontalAlignment.Left;

                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.Text = ":";
                grid.Children.Add(txt);


                txt = new System.Windows.Controls.TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txt, resstr);
                Grid.SetColumn(txt, 2);
                txt.HorizontalAlignment = HorizontalAlignment.Left;

                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.Text = RasiNames[signs[i]];
                grid.Children.Add(txt);


                formatter.FormatHourMinuteSecondRound(longitudes[i], out PrnMes);

                txt = new System.Windows.Controls.TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txt, resstr);
                Grid.SetColumn(txt, 3);
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.VerticalAlignment = VerticalAlignment.Center;

                txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txt.Text = PrnMes;
                grid.Children.Add(txt);
            }

            Border border = new Border();
            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            int last_roww = 3;
            // resstr is 1 here, so only rows 0 and 1 exist, although last_roww is 3 as in the
            // first half. resstr + 1 = 2 rows are passed for the vertical rules.
            AddRangeRowRules(ref grid, 0, last_roww + 1, resstr);
            AddVerticalRulesAt(ref grid, 0, new int[] { 1, 2, 3 }, resstr + 1);


            border.Child = grid;
            viewbox2.Child = border;

            grid2.Children.Add(viewbox2);

            Page.Children.Add(grid2);
        }

        /// <summary>
        /// Prints only the title for the Ashtak table. Segment 0 of the PrnAshtakTableStr resource
        /// goes to AddStretchedTitle with the same margins and chart size that the grid builders
        /// take.
        /// </summary>
        private void PrintAshtakChart(double MarginL, double MarginR, double Margin_top, double Margin_end, double ChartWidth, double ChartHeight)
        {
            string tableTitles = LanguageResources.GetString("PrnAshtakTableStr");
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(tableTitles, ref LanguageResources)[0], MarginL, MarginR, Margin_top, Margin_end, ChartWidth, ChartHeight);
        }


        /// <summary>
        /// Builds an 11-row by 14-column table for the chart selected by headerval. Row 0 is a
        /// title spanning all columns, row 1 holds twelve house headings and a total heading, rows
        /// 2 to 9 hold eight labelled rows of numbers, and row 10 holds the totals. Column 0
        /// carries the row labels, columns 1 to 12 the rotated houses, and column 13 the row
        /// totals.
        /// </summary>
        private void BuildAshtakGrid(int headerval, double MarginL, double MarginR, double Margin_top, double Margin_end, double ChartWidth, double ChartHeight)
        {
            double MarginR0 = MarginR;
            double Margin_end0 = Margin_end;

            BaseOffset = 0;
            ComputeScale(ChartWidth, ChartHeight);
            double marginStart = ScaleHorizontal(MarginL);
            double marginTop = ScaleVertical(Margin_top);
            double fontFactor = ScaleX;
            if (ScaleX > ScaleY) fontFactor = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * fontFactor);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontFactor);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontFactor);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontFactor);
            // FooterFontSize and AdjustedFontSize start from the same formula as SmallFontSize2.
            // AdjustedFontSize is used for the totals row.
            FooterFontSize = (int)((BaseSize + Padding) * fontFactor);
            AdjustedFontSize = (int)((BaseSize + Padding) * fontFactor);
            if (ChartType != 0 && ChartType != 11)
            {
                // Any ChartType other than 0 and 11 takes 3 off the base before scaling; for
                // example, BaseSize 10, Padding 2 and factor 1.0 give 12 normally and 9 here.
                AdjustedFontSize = (int)((BaseSize - 3 + Padding) * fontFactor);
            }

            var grid = new Grid();
            grid.Width = ChartWidth * WidthScale;
            grid.Height = ChartHeight * HeightScale;

            // One 30-unit label column is followed by thirteen 25-unit columns: twelve for houses
            // and one for the totals.
            double[] ww = new double[] { 30, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25 };

            AddColumnDefinitions(grid, ww);

            System.Windows.Controls.TextBlock txt;
            int resstr = -1;

            // Row 0 is created up front for the title; row 1, for the house headings, is added
            // right after the title.
            grid.RowDefinitions.Add(new RowDefinition());
            resstr++;


            Grid grid2 = new Grid();
            grid2.RowDefinitions.Add(new RowDefinition());
            grid2.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox2 = new Viewbox();

            grid2.Margin = new Thickness(marginStart, marginTop, MarginR0, Margin_end0);

            grid2.Width = ChartWidth * WidthScale;
            grid2.Height = ChartHeight * HeightScale;
            grid2.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox2, 0);
            Grid.SetColumn(viewbox2, 0);
            viewbox2.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox2.Stretch = Stretch.Fill;


            byte[] ashtakarr;
            byte[] achtakarristr;
            DallaRa.Astronomy minij = new DallaRa.Astronomy();
            // nra is started from ashtakarr below, and achtakarristr sets the order of the eight
            // labelled rows. headerval must therefore be a valid index into ashtakarr as well as
            // into PPOS.
            minij.CallAshtakVargaCalc(out ashtakarr, out achtakarristr);


            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = TitleFontSize2;
            txt.FontFamily = Fonts.TextFamily06;
            txt.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txt.FontStyle = GetFontStyle(Fonts.TextStyle06);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Top;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txt, resstr);
            Grid.SetColumn(txt, 0);
            // Spanning all 14 columns lets the centred title sit over the whole table.
            Grid.SetColumnSpan(txt, 14);

            // The title joins segment headerval and segment 8 of the same resource, so the
            // resource needs at least nine segments and headerval must index one of them.
            txt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPrashtaChartStr"), ref LanguageResources)[headerval] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPrashtaChartStr"), ref LanguageResources)[8];


            grid.Children.Add(txt);

            grid.RowDefinitions.Add(new RowDefinition());
            resstr++;


            // Latitudes holds the tAstakvarga segments. Only segment 3 is used, as the label of
            // both the totals row and the totals column.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvarga"), ref LanguageResources);
            // Rows 2 to 9 get labels in the order achtakarristr gives. The value cells below use
            // the same achtakarristr entry, so each number sits on the row of its label.
            for (byte p = 0; p <= 7; p++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                resstr++;


                txt = new System.Windows.Controls.TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txt.FontSize = LabelFontSize;
                txt.FontFamily = Fonts.TextFamily03;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txt, resstr);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Text = PlanetNames2[achtakarristr[p]];
                grid.Children.Add(txt);


            }

            // Row 10 is the totals row; no more rows are added after it.
            grid.RowDefinitions.Add(new RowDefinition());
            resstr++;

            txt = new System.Windows.Controls.TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            txt.FontSize = FooterFontSize;
            txt.FontFamily = Fonts.TextFamily01;
            txt.FontWeight = GetFontWeight(Fonts.TextStyle01);
            txt.FontStyle = GetFontStyle(Fonts.TextStyle01);

            Grid.SetRow(txt, resstr);
            Grid.SetColumn(txt, 0);
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
            txt.Text = Latitudes[3];
            grid.Children.Add(txt);

            // nra is the 1-based house shown in the current column. It starts at 1 unless
            // OptAstRasiOrd is 0; then it starts at the chart's entry in ashtakarr, which rotates
            // the house columns.
            int nra = 1;
            if (DallaRa.GlobalFunction.ActiveSet.OptAstRasiOrd == 0)
            {
                nra = ashtakarr[headerval];
            }

            // Each pass fills one column from top to bottom, so resstr is reset to heading row 1
            // and then advances to row 10.
            for (byte c = 1; c <= 13; c++)
            {
                resstr = 1;


                txt = new System.Windows.Controls.TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txt.FontSize = HeaderFontSize;
                txt.FontFamily = Fonts.TextFamily08;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(txt, resstr);
                Grid.SetColumn(txt, c);
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // HouseNames is indexed from 0 while nra counts from 1, hence nra - 1.
                if (c < 13) txt.Text = HouseNames[nra - 1];
                else txt.Text = Latitudes[3];
                grid.Children.Add(txt);


                if (c < 13)
                {
                    // q from 0 to 7 fills label rows 2 to 9 from
                    // PPOS[headerval][achtakarristr[q]][nra]. q = 8 fills totals row 10 from index
                    // 8 directly, drawn in ThemeColor25 at AdjustedFontSize.
                    for (byte q = 0; q <= 8; q++)
                    {
                        resstr = resstr + 1;

                        txt = new System.Windows.Controls.TextBlock();
                        Grid.SetRow(txt, resstr);
                        Grid.SetColumn(txt, c);
                        txt.HorizontalAlignment = HorizontalAlignment.Right;
                        txt.VerticalAlignment = VerticalAlignment.Center;
                        txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
                        if (q < 8)
                        {
                            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            txt.FontSize = CellFontSize;
                            txt.FontFamily = Fonts.TextFamily25;
                            txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            // The last index is nra, not c, so each value follows the rotated
                            // house rather than the column position. For example, with nra
                            // starting at 5, column 1 reads index 5 and column 9 reads index 1.
                            txt.Text = DallaRa.GlobalFunction.ActiveSet.PPOS[headerval][achtakarristr[q]][nra].ToString();
                            grid.Children.Add(txt);
                        }
                        else
                        {
                            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                            txt.FontSize = AdjustedFontSize;
                            txt.FontFamily = Fonts.TextFamily25;
                            txt.FontWeight = GetFontWeight(Fonts.TextStyle01);
                            txt.FontStyle = GetFontStyle(Fonts.TextStyle01);
                            txt.Text = DallaRa.GlobalFunction.ActiveSet.PPOS[headerval][q][nra].ToString();
                            grid.Children.Add(txt);
                        }

                    }
                }

                else
                {
                    // The totals column reads PPOS index 13 straight from c, without rotation, so
                    // the innermost PPOS arrays must have at least 14 entries.
                    for (byte r = 0; r <= 8; r++)
                    {
                        resstr = resstr + 1;

                        txt = new System.Windows.Controls.TextBlock();
                        Grid.SetRow(txt, resstr);
                        Grid.SetColumn(txt, c);
                        txt.HorizontalAlignment = HorizontalAlignment.Right;
                        txt.VerticalAlignment = VerticalAlignment.Center;
                        txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
                        if (r < 8)
                        {
                            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            txt.FontSize = CellFontSize;
                            txt.FontFamily = Fonts.TextFamily25;
                            txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            txt.Text = DallaRa.GlobalFunction.ActiveSet.PPOS[headerval][achtakarristr[r]][c].ToString();
                            grid.Children.Add(txt);
                        }
                        else
                        {
                            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                            txt.FontSize = AdjustedFontSize;
                            txt.FontFamily = Fonts.TextFamily25;
                            txt.FontWeight = GetFontWeight(Fonts.TextStyle01);
                            txt.FontStyle = GetFontStyle(Fonts.TextStyle01);
                            txt.Text = DallaRa.GlobalFunction.ActiveSet.PPOS[headerval][r][c].ToString();
                            grid.Children.Add(txt);
                        }

                    }
                }

                // nra wraps from 12 back to 1; for example, a start of 5 gives headings 5 to 12
                // and then 1 to 4. The update after column 13 is not used.
                nra = nra + 1;
                if (nra > 12) nra = 1;
            }

            // Unlike the pranpada tables, this table gets rule lines only when borders are
            // enabled. Without borders, the grid goes into the Viewbox with no Border around it.
            if (BordersEnabled)
            {
                Border border = new Border();
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
                // resstr is 10 here, so resstr + 1 = 11 is the row count and resstr - 1 = 9 is the
                // last label row. last_roww + 1 = 14 is the column count.
                int last_roww = 13;
                AddVerticalRules(ref grid, 1, resstr + 1, last_roww);
                AddRowRules(ref grid, new int[] { 0, 1, resstr - 1 }, last_roww + 1, 3);
                AddRangeRowRules(ref grid, 2, last_roww + 1, resstr - 1);

                border.Child = grid;
                viewbox2.Child = border;
            }
            else
            {
                viewbox2.Child = grid;
            }
            grid2.Children.Add(viewbox2);
            Page.Children.Add(grid2);
        }
    }
}

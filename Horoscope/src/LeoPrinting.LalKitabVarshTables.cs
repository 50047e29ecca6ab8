/*
 * Builds the WPF elements for three kinds of panels on a printed page: a single numbered chart
 * cell, a planet status table with nine planet rows and a house status table with twelve house
 * columns. Each method resets BaseOffset, calls ComputeScale with the panel's draw size, turns its
 * bounded position into left and top margins, and derives font sizes from the scales. Each then
 * nests its content in a positioned Grid and appends that Grid to Page. The two table methods take
 * their data from a new LalKitab object for StartYear and their headings from language templates
 * split into segments. They also share the rule helpers and the optional border. All three methods
 * write shared font-size fields, and the tables also write Latitudes and AndhaSoyaText, so a later
 * call sees whatever values the last call left.
 */
using System.Text;
using System.Windows;
using System.Drawing.Imaging;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using Microsoft.Win32;

using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Adds one chart box with a short top row showing BoxNumber and a LeoChart filling the
        /// rest. BoxNumber serves both as the header text and as the varsh year given to the chart,
        /// and house and ast go to SetChartType and SetChartLayout.
        /// </summary>
        private void AddChartCell(byte house, byte ast, int BoxNumber, double BoundedWidth, double CNT_Width, double BoundedHeight, double CNT_Height, double DRAW_WIDTH, double DRAW_HEIGHT)
        {
            // BaseOffset is reset before ComputeScale and the start-position helpers run, so a
            // value left by an earlier panel does not carry over.
            BaseOffset = 0;
            ComputeScale(DRAW_WIDTH, DRAW_HEIGHT);
            // place boundary
            double calcLeft = ScaleHorizontal(BoundedWidth);
            double calcTop = ScaleVertical(BoundedHeight);
            // Unlike the tables, which take the smaller scale for fonts, the chart cell uses the
            // larger of WidthScale and HeightScale. With scales 1.2 and 1.5 and a ChartFontBase
            // plus Padding of 10, SmallFontSize2 becomes 15. The int cast truncates, so a product
            // of 12.5 gives 12.
            double calcquotient = WidthScale;
            if (HeightScale > WidthScale)
            {
                calcquotient = HeightScale;
            }
            SmallFontSize2 = (int)((ChartFontBase + Padding) * calcquotient);
            string RashiNoStr = BoxNumber.ToString();
            Grid MainGrid = new Grid();
            RowDefinition rowDefinition = new RowDefinition();
            // The header row is fixed at the font size plus 2 pixels, and the second row, left
            // without a height, takes the remaining space.
            rowDefinition.Height = new GridLength(SmallFontSize2 + 2);
            MainGrid.RowDefinitions.Add(rowDefinition);
            MainGrid.RowDefinitions.Add(new RowDefinition());
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid subgrid1 = new Grid();
            subgrid1.RowDefinitions.Add(new RowDefinition());
            subgrid1.ColumnDefinitions.Add(new ColumnDefinition());
            // Only the left and top margins come from the scaled position; the right and bottom
            // margins take CNT_Width and CNT_Height exactly as passed.
            subgrid1.Margin = new Thickness(calcLeft, calcTop, CNT_Width, CNT_Height);
            // The panel is the draw size times the scales, so a 100 by 80 box at WidthScale 1.5
            // and HeightScale 2 becomes 150 by 160.
            subgrid1.Width = DRAW_WIDTH * WidthScale;
            subgrid1.Height = DRAW_HEIGHT * HeightScale;
            subgrid1.HorizontalAlignment = HorizontalAlignment.Left;
            // MainGrid is the only child of subgrid1's single cell, so it occupies the whole
            // panel.
            Grid.SetRow(MainGrid, 0); Grid.SetColumn(MainGrid, 0);

            Viewbox img = new Viewbox();
            StackPanel sp = new StackPanel();
            TextBlock tx = new TextBlock();
            // CellFontSize is not computed in this method, so the number takes whatever value the
            // field already holds, such as one left by a table method.
            tx.FontSize = CellFontSize;
            tx.FontFamily = Fonts.TextFamily25;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle13);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle13);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.Margin = new Thickness(0, 0, 0, 2);
            tx.Text = RashiNoStr;
            sp.Children.Add(tx);

            // Uniform keeps the number's proportions inside the header row, whereas the chart's
            // Viewbox below uses Fill and stretches in both directions.
            img.Stretch = System.Windows.Media.Stretch.Uniform;
            Grid.SetRow(img, 0); Grid.SetColumn(img, 0);
            img.Child = sp;
            MainGrid.Children.Add(img);

            sp = new StackPanel();
            img = new Viewbox();
            Grid.SetRow(img, 1); Grid.SetColumn(img, 0);
            img.Stretch = Stretch.Fill;
            
            LeoChart LC = new LeoChart();
            LC.SetDesignWidth(DRAW_WIDTH * WidthScale);
            // The chart's design height excludes the header row, but its layout height at the next
            // line does not. With DRAW_HEIGHT 200, SmallFontSize2 18 and HeightScale 1.5, the
            // design height is (200 - 20) * 1.5 = 270 and the layout height is 300.
            LC.SetDesignHeight((DRAW_HEIGHT - (SmallFontSize2 + 2)) * HeightScale);
            LC.SetLayoutHeight(DRAW_HEIGHT * HeightScale);
            LC.SetOriginX(0);
            LC.SetOriginY(0);
            LC.UseAltTheme = true;
            LC.SetColorScheme(ColorSchemeName);
            LC.SetChartTitle(ChartTitle);
            LC.SetChartIndex(Padding);
            LC.SetPackageType(1);
            LC.SetLanguage(ChartType);
            LC.SetChartLayout(ast);
            LC.SetTransitFlag(TransitFlag);
            // The cast to short wraps any BoxNumber outside the short range.
            LC.SetVarshYear((short)BoxNumber);
            LC.SetChartType(house);
            sp.Children.Add(LC);
            sp.VerticalAlignment = VerticalAlignment.Stretch;
            // The panel behind the chart is painted ThemeColor32, which shows wherever the chart
            // does not cover it.
            sp.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
            img.Child = sp;
            MainGrid.Children.Add(img);

            subgrid1.Children.Add(MainGrid);
            // Each call appends a new element to Page and removes nothing, so calling twice for
            // the same box draws it twice.
            Page.Children.Add(subgrid1);
        }

        /// <summary>
        /// Builds a table with a header row and nine planet rows. Each row holds the planet name
        /// and four status columns filled from flags that LalKitab returns for StartYear.
        /// </summary>
        private void AddLalKitabPlanetTable(double BoundedWidth, double CNT_Left, double BoundedHeight, double CNT_Top,
            double DRAW_WIDTH, double DRAW_HEIGHT)
        {
            BaseOffset = 0;
            ComputeScale(DRAW_WIDTH, DRAW_HEIGHT);
            // place boundary
            double calcLeft = ScaleHorizontal(BoundedWidth);
            double calcTop = ScaleVertical(BoundedHeight);
            double quotient = ScaleX;
            // Table fonts are capped at ScaleY, but the column widths on line 122 still
            // use the uncapped ScaleX. Large scales therefore widen the cells without
            // enlarging the text.
            if (ScaleX > ScaleY)
            {
                quotient = ScaleY;
            }
            // All five sizes share the same capped quotient, and the int cast truncates. With a
            // base plus Padding of 12, ScaleX 1.5 and ScaleY 1.25, the quotient is 1.25 and
            // SmallFontSize2 is 15.
            SmallFontSize2 = (int)((BaseSize + Padding) * quotient);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * quotient);
            LabelFontSize = (int)((LabelFontBase + Padding) * quotient);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * quotient);
            CellFontSize = (int)((ValueBaseSize + Padding) * quotient);
            Grid MainGrid = new Grid();
            // The grid is sized to the draw area, while its columns add up to 460 times ScaleX.
            // The Viewbox set to Fill then stretches the bordered grid to the panel's size.
            MainGrid.Width = DRAW_WIDTH * WidthScale;
            MainGrid.Height = DRAW_HEIGHT * HeightScale;
            for (int col = 0; col < 5; col++)
            {
                ColumnDefinition clmnDefinition = new ColumnDefinition();
                // All five columns get the same width, 92 units times ScaleX. At a ScaleX
                // of 1.5, each column is 138.
                clmnDefinition.Width = new GridLength(92 * ScaleX);
                MainGrid.ColumnDefinitions.Add(clmnDefinition);
            }
            // Rowno starts at -1 and is incremented just before each row is filled. The header is
            // therefore row 0 and the planets rows 1 to 9, and Rowno ends at 9.
            int Rowno = -1; TextBlock xmtx;
            Grid subgrid1 = new Grid();
            subgrid1.RowDefinitions.Add(new RowDefinition());
            subgrid1.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb1 = new Viewbox();
            subgrid1.Margin = new Thickness(calcLeft, calcTop, CNT_Left, CNT_Top);
            subgrid1.Width = DRAW_WIDTH * WidthScale;
            subgrid1.Height = DRAW_HEIGHT * HeightScale;
            subgrid1.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb1, 0); Grid.SetColumn(vb1, 0);
            vb1.HorizontalAlignment = HorizontalAlignment.Left;
            vb1.Stretch = Stretch.Fill;
            string Bottext = "";
            int jj;
            byte[] SleepFlags, HouseFlags, NekFlags, RashiFlags;
            LalKitab LK = new LalKitab();
            // The four flag arrays are read only at indexes 1 to 9, so each must have at least ten
            // entries; index 0 is never read here.
            LK.CallLKPlanetAndhaSoya(2, out SleepFlags, out HouseFlags, out NekFlags, out RashiFlags, StartYear);
            // AndhaSoyaText and Latitudes are fields replaced on every call. The heading template
            // must split into at least five segments, and the other template into at least two.
            AndhaSoyaText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroNekMandaNm"), ref LanguageResources);
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKPlanetPosition"), ref LanguageResources);
            MainGrid.RowDefinitions.Add(new RowDefinition());
            Rowno++;

            xmtx = new TextBlock();
            xmtx.FontSize = HeaderFontSize;
            xmtx.FontFamily = Fonts.TextFamily08;
            xmtx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            xmtx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 0);
            xmtx.HorizontalAlignment = HorizontalAlignment.Center;
            xmtx.VerticalAlignment = VerticalAlignment.Center;
            // Header columns 0 to 4 take template segments 0 to 4 in order.
            xmtx.Text = Latitudes[0];
            MainGrid.Children.Add(xmtx);

            xmtx = new TextBlock();
            xmtx.FontSize = HeaderFontSize;
            xmtx.FontFamily = Fonts.TextFamily08;
            xmtx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            xmtx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 1);
            xmtx.HorizontalAlignment = HorizontalAlignment.Center;
            xmtx.VerticalAlignment = VerticalAlignment.Center;
            xmtx.Text = Latitudes[1];
            MainGrid.Children.Add(xmtx);

            xmtx = new TextBlock();
            xmtx.FontSize = HeaderFontSize;
            xmtx.FontFamily = Fonts.TextFamily08;
            xmtx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            xmtx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 2);
            xmtx.HorizontalAlignment = HorizontalAlignment.Center;
            xmtx.VerticalAlignment = VerticalAlignment.Center;
            xmtx.Text = Latitudes[2];
            MainGrid.Children.Add(xmtx);

            xmtx = new TextBlock();
            xmtx.FontSize = HeaderFontSize;
            xmtx.FontFamily = Fonts.TextFamily08;
            xmtx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            xmtx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 3);
            xmtx.HorizontalAlignment = HorizontalAlignment.Center;
            xmtx.VerticalAlignment = VerticalAlignment.Center;
            xmtx.Text = Latitudes[3];
            MainGrid.Children.Add(xmtx);

            xmtx = new TextBlock();
            xmtx.FontSize = HeaderFontSize;
            xmtx.FontFamily = Fonts.TextFamily08;
            xmtx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            xmtx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 4);
            xmtx.HorizontalAlignment = HorizontalAlignment.Center;
            xmtx.VerticalAlignment = VerticalAlignment.Center;
            xmtx.Text = Latitudes[4];
            MainGrid.Children.Add(xmtx);
            // Two Separators stand in any status cell whose flag is not 1.
            string dimra = Separator + Separator;

            // jj indexes both PlanetNames2 and the flag arrays, so PlanetNames2 must also have at
            // least ten entries.
            for (jj = 1; jj <= 9; jj++)
            {
                MainGrid.RowDefinitions.Add(new RowDefinition());
                Rowno = Rowno + 1;

                xmtx = new TextBlock();
                xmtx.FontSize = LabelFontSize;
                xmtx.FontFamily = Fonts.TextFamily03;
                xmtx.FontWeight = GetFontWeight(Fonts.TextStyle03);
                xmtx.FontStyle = GetFontStyle(Fonts.TextStyle03);
                xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 0);
                xmtx.HorizontalAlignment = HorizontalAlignment.Center;
                xmtx.VerticalAlignment = VerticalAlignment.Center;
                xmtx.Text = PlanetNames2[jj];
                MainGrid.Children.Add(xmtx);
                // Only a flag of exactly 1 shows AstroNekText[0]; 0 or any other value shows the
                // two Separators. Columns 1, 2 and 3 test HouseFlags, RashiFlags and NekFlags in
                // that order.
                if (HouseFlags[jj] == 1)
                    Bottext = AstroNekText[0];
                else
                    Bottext = dimra;
                xmtx = new TextBlock();
                xmtx.FontSize = SmallFontSize2;
                xmtx.FontFamily = Fonts.TextFamily05;
                xmtx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                xmtx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 1);
                xmtx.HorizontalAlignment = HorizontalAlignment.Center;
                xmtx.VerticalAlignment = VerticalAlignment.Center;
                xmtx.Text = Bottext;
                MainGrid.Children.Add(xmtx);

                if (RashiFlags[jj] == 1)
                    Bottext=AstroNekText[0];
                else
                    Bottext = dimra;
                xmtx = new TextBlock();
                xmtx.FontSize = SmallFontSize2;
                xmtx.FontFamily = Fonts.TextFamily05;
                xmtx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                xmtx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 2);
                xmtx.HorizontalAlignment = HorizontalAlignment.Center;
                xmtx.VerticalAlignment = VerticalAlignment.Center;
                xmtx.Text = Bottext;
                MainGrid.Children.Add(xmtx);

                if (NekFlags[jj] == 1)
                    Bottext = AstroNekText[0];
                else
                    Bottext = dimra;
                xmtx = new TextBlock();
                xmtx.FontSize = SmallFontSize2;
                xmtx.FontFamily = Fonts.TextFamily05;
                xmtx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                xmtx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 3);
                xmtx.HorizontalAlignment = HorizontalAlignment.Center;
                xmtx.VerticalAlignment = VerticalAlignment.Center;
                xmtx.Text = Bottext;
                MainGrid.Children.Add(xmtx);

                // The fourth status column never shows the Separators: a flag of 1 picks segment
                // 0, and anything else picks segment 1.
                if (SleepFlags[jj] == 1)
                    Bottext = AndhaSoyaText[0];
                else
                    Bottext = AndhaSoyaText[1];

                xmtx = new TextBlock();
                xmtx.FontSize = SmallFontSize2;
                xmtx.FontFamily = Fonts.TextFamily05;
                xmtx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                xmtx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 4);
                xmtx.HorizontalAlignment = HorizontalAlignment.Center;
                xmtx.VerticalAlignment = VerticalAlignment.Center;
                xmtx.Text = Bottext;
                MainGrid.Children.Add(xmtx);
            }
            Border BRD = new Border();
            // The Border always wraps the grid. When the flag is false, it keeps WPF's default
            // zero thickness and no brush, so it draws nothing.
            if (IsAddBorderforTable == true)
            {
                BRD.BorderThickness = new Thickness(1, 1, 1, 1);
                BRD.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                BRD.CornerRadius = new CornerRadius(BorderRadius);
            }
            // rowcnt is the index of the last column, 4, and rowcnt + 1 is the column count, 5.
            // Rowno + 1 is the row count, 10.
            int rowcnt = 4;
            AddVerticalRules(ref MainGrid, 0, Rowno + 1, rowcnt);
            // ColNo has a single element, which defaults to 0.
            int[] ColNo = new int[1];
            AddRowRules(ref MainGrid, ColNo, rowcnt + 1, 1);
            AddRangeRowRules(ref MainGrid, 1, rowcnt + 1, Rowno);
            // The nesting is grid in border, border in Viewbox, Viewbox in subgrid1, and subgrid1
            // on Page.
            BRD.Child = MainGrid;
            vb1.Child = BRD;
            subgrid1.Children.Add(vb1);
            Page.Children.Add(subgrid1);
        }

        /// <summary>
        /// Builds a two-row table: a header row numbering the houses 1 to 12, and a status row
        /// marking each house from the array LalKitab returns for StartYear.
        /// </summary>
        private void AddVarshHouseTable(double BoundedWidth, double CNT_Left, double BoundedHeight, double CNT_Top,
            double DRAW_WIDTH, double DRAW_HEIGHT)
        {
            BaseOffset = 0;
            ComputeScale(DRAW_WIDTH, DRAW_HEIGHT);
            double calcLeft = ScaleHorizontal(BoundedWidth);
            double calcTop = ScaleVertical(BoundedHeight);
            // As in the planet table, the fonts are capped at ScaleY while the column
            // widths use the uncapped ScaleX.
            double calcquotient = ScaleX;
            if (ScaleX > ScaleY)
            {
                calcquotient = ScaleY;
            }
            // The int cast truncates each size. With ValueBaseSize plus Padding of 10 and a capped
            // quotient of 1.25, CellFontSize is 12.
            SmallFontSize2 = (int)((BaseSize + Padding) * calcquotient);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * calcquotient);
            LabelFontSize = (int)((LabelFontBase + Padding) * calcquotient);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * calcquotient);
            CellFontSize = (int)((ValueBaseSize + Padding) * calcquotient);
            Grid MainGrid = new Grid();
            MainGrid.Width = DRAW_WIDTH * WidthScale;
            MainGrid.Height = DRAW_HEIGHT * HeightScale;
            ColumnDefinition clmnDefinition = new ColumnDefinition();
            // The label column is 40 units and each house column is 30, so the base width is 40 +
            // 12 * 30 = 400 before ScaleX is applied.
            clmnDefinition.Width = new GridLength(40 * ScaleX);
            MainGrid.ColumnDefinitions.Add(clmnDefinition);
            for (int col = 1; col <= 12; col++)
            {
                clmnDefinition = new ColumnDefinition();
                clmnDefinition.Width = new GridLength(30 * ScaleX);
                MainGrid.ColumnDefinitions.Add(clmnDefinition);
            }
            TextBlock xmtx;
            // Rowno goes from -1 to 0 for the header row and to 1 for the status row, which leaves
            // it at 1.
            int Rowno = -1;
            Grid subgrid1 = new Grid();
            subgrid1.RowDefinitions.Add(new RowDefinition());
            subgrid1.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb1 = new Viewbox();
            subgrid1.Margin = new Thickness(calcLeft, calcTop, CNT_Left, CNT_Top);
            subgrid1.Width = DRAW_WIDTH * WidthScale;
            subgrid1.Height = DRAW_HEIGHT * HeightScale;
            subgrid1.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb1, 0); Grid.SetColumn(vb1, 0);
            vb1.HorizontalAlignment = HorizontalAlignment.Left;
            vb1.Stretch = Stretch.Fill;
            string Bottext = "";
            // RashiArr starts as null, and the ref call must replace it with an array of at least
            // 13 entries, because the status loop reads indexes 1 to 12.
            byte[] RashiArr = null;
            LalKitab LK = new LalKitab();
            LK.CallLkVarshHouseStatus(ref RashiArr, StartYear);
            // The template must split into at least two segments, which become the labels of the
            // two rows.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKVarshHouse"), ref LanguageResources);
            MainGrid.RowDefinitions.Add(new RowDefinition());
            Rowno++;
            xmtx = new TextBlock();
            xmtx.FontSize = HeaderFontSize;
            xmtx.FontFamily = Fonts.TextFamily08;
            xmtx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            xmtx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 0);
            xmtx.HorizontalAlignment = HorizontalAlignment.Left;
            xmtx.VerticalAlignment = VerticalAlignment.Center;
            // The row labels are left-aligned and pushed in by BorderPadLeft, while the cells beside
            // them are centred.
            xmtx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            xmtx.Text = Latitudes[0];
            MainGrid.Children.Add(xmtx);
            int jj;
            // Column jj shows the number jj, so the 12 headings match the 12 status cells beneath
            // them.
            for (jj = 1; jj <= 12; jj++)
            {
                xmtx = new TextBlock();
                // The house numbers use CellFontSize with TextFamily25 but take their weight and
                // style from TextStyle03.
                xmtx.FontSize = CellFontSize;
                xmtx.FontFamily = Fonts.TextFamily25;
                xmtx.FontWeight = GetFontWeight(Fonts.TextStyle03);
                xmtx.FontStyle = GetFontStyle(Fonts.TextStyle03);
                xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, jj);
                xmtx.HorizontalAlignment = HorizontalAlignment.Center;
                xmtx.VerticalAlignment = VerticalAlignment.Center;
                xmtx.Text = jj.ToString();
                MainGrid.Children.Add(xmtx);
            }
            MainGrid.RowDefinitions.Add(new RowDefinition());
            Rowno = Rowno + 1;
            xmtx = new TextBlock();
            xmtx.FontSize = HeaderFontSize;
            xmtx.FontFamily = Fonts.TextFamily08;
            xmtx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            xmtx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, 0);
            xmtx.HorizontalAlignment = HorizontalAlignment.Left;
            xmtx.VerticalAlignment = VerticalAlignment.Center;
            xmtx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            xmtx.Text = Latitudes[1];
            MainGrid.Children.Add(xmtx);
            for (jj = 1; jj <= 12; jj++)
            {
                // As in the planet table, only a value of exactly 1 shows AstroNekText[0], and
                // every other value shows two Separators.
                if (RashiArr[jj] == 1)
                    Bottext = AstroNekText[0];
                else
                    Bottext = Separator + Separator;
                xmtx = new TextBlock();
                xmtx.FontSize = SmallFontSize2;
                xmtx.FontFamily = Fonts.TextFamily05;
                xmtx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                xmtx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                xmtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(xmtx, Rowno); Grid.SetColumn(xmtx, jj);
                xmtx.HorizontalAlignment = HorizontalAlignment.Center;
                xmtx.VerticalAlignment = VerticalAlignment.Center;
                xmtx.Text = Bottext;
                MainGrid.Children.Add(xmtx);
            }
            Border BRD = new Border();
            if (IsAddBorderforTable == true)
            {
                BRD.BorderThickness = new Thickness(1, 1, 1, 1);
                BRD.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                BRD.CornerRadius = new CornerRadius(BorderRadius);
            }
            // RowCnt is the index of the last column, 12, and RowCnt + 1 is the column count, 13.
            // Rowno + 1 is the row count, 2.
            int RowCnt = 12;
            AddVerticalRules(ref MainGrid, 0, Rowno + 1, RowCnt);
            int[] ColNo = new int[1];
            AddRowRules(ref MainGrid, ColNo, RowCnt + 1, 1);
            // The range argument starts at 1 and ends at Rowno, so here it covers only the status
            // row.
            AddRangeRowRules(ref MainGrid, 1, RowCnt + 1, Rowno);
            BRD.Child = MainGrid;
            vb1.Child = BRD;
            subgrid1.Children.Add(vb1);
            Page.Children.Add(subgrid1);
        }
    }
}

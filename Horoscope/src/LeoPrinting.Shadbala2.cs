/*
 * Builds three print tiles on Page from the two-row result that
 * DallaRa.Astronomy.CallIshtaKashtaCalc fills: a bar graph, and two tables that show the same
 * values in different layouts. Each method takes left (b), right (e), top (p) and bottom (s)
 * margins plus a width and height. It sets BaseOffset to zero and calls ComputeScale before it
 * reads ScaleHorizontal, ScaleVertical or any scale field. The content is built in a grid and
 * wrapped in a viewbox. That viewbox sits in an outer grid whose margin positions the tile, and
 * only that outer grid is added to Page. The font-size fields and, for the tables, the Latitudes
 * field are shared state that each call overwrites, and each method runs its own calculation
 * rather than receiving values.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Markup;

namespace Horoscope
{
    #region Class    

    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Places a titled bar-graph tile on Page: a two-row grid with a caption in the top row
        /// and, in the bottom row, a LeoBarPrintGraph fed by CallIshtaKashtaCalc. When IsDisabled
        /// is true nothing is added and no scale or font field changes, because the check comes
        /// before BaseOffset and ComputeScale.
        /// </summary>
        private void AddBarGraphTile(double b, double e,
                           double p, double s,
                           double alock, double height)
        {
            double left = b;
            double right = e;
            double bottom = s;
            if (IsDisabled == true)
            {
                return;
            }
            // BaseOffset is zeroed and ComputeScale is called before the margin and size
            // calculations below, which read ScaleHorizontal, ScaleVertical, WidthScale and
            // HeightScale.
            BaseOffset = 0;
            ComputeScale(alock, height);
            double m_left = ScaleHorizontal(left);
            double m_top = ScaleVertical(p);

            // The bar graph scales its font by the larger of WidthScale and HeightScale, e.g. WidthScale 0.8
            // and HeightScale 1.2 give 1.2.
            double sizedot = WidthScale;


            if (HeightScale > WidthScale)
            {
                sizedot = HeightScale;
            }
            // SmallFontSize2 is a shared field, so this overwrites the value left by an earlier
            // tile. With BaseSize + Padding = 10 and sizedot 1.2 it becomes 12.
            SmallFontSize2 = (int)((BaseSize + Padding) * sizedot);

            Grid gridmatrix = new Grid();

            RowDefinition rd = new RowDefinition();
            // The caption row is fixed at the font size plus 5, so SmallFontSize2 12 gives a
            // 15-unit row. The second row is a star row and takes the rest of the height.
            rd.Height = new GridLength(SmallFontSize2 + 5);
            gridmatrix.RowDefinitions.Add(rd);
            gridmatrix.RowDefinitions.Add(new RowDefinition());
            gridmatrix.ColumnDefinitions.Add(new ColumnDefinition());

            StackPanel sp = new StackPanel();

            Grid gridcon = new Grid();
            gridcon.RowDefinitions.Add(new RowDefinition());
            gridcon.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();

            // Only left and top pass through ScaleHorizontal and ScaleVertical. Right and bottom go into the margin as
            // given.
            gridcon.Margin = new Thickness(m_left, m_top, right, bottom);
            // Size comes from alock and height times the scale factors; alock 300 with WidthScale
            // 0.8 gives a width of 240.
            gridcon.Width = alock * WidthScale;
            gridcon.Height = height * HeightScale; ;
            gridcon.HorizontalAlignment = HorizontalAlignment.Left;

            // gridmatrix fills the single cell of gridcon. The caption viewbox goes in its row 0
            // and the graph viewbox in row 1.
            Grid.SetRow(gridmatrix, 0);
            Grid.SetColumn(gridmatrix, 0);

            Viewbox vbox = new Viewbox();

            sp = new StackPanel();
            // The resource string is split into segments, and indices 2, 3 and 4 are read below.
            // It must therefore yield at least five segments, or the indexing throws.
            string[] p_shad_bhavabala_graph = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShadBhavabalaGraphStr"), ref LanguageResources);
            TextBlock tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.FontWeight = FontWeights.Bold;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.Margin = new Thickness(15, 0, 0, 0);
            // The caption is segment 2, then Separator, then segments 3 and 4, all joined by
            // single spaces.
            tb.Text = "" + p_shad_bhavabala_graph[2] + " " + Separator + " " + p_shad_bhavabala_graph[3] + " " + p_shad_bhavabala_graph[4];
            sp.Children.Add(tb);
            // Uniform stretch keeps the caption's aspect ratio while fitting it into the
            // fixed-height row.
            vbox.Stretch = Stretch.Uniform;
            Grid.SetRow(vbox, 0);
            Grid.SetColumn(vbox, 0);
            vbox.Child = sp;
            gridmatrix.Children.Add(vbox);


            DallaRa.Astronomy skcls = new DallaRa.Astronomy();
            double[][] shad = null;
            // shad starts as null and is filled through the ref argument. It is passed to
            // SetPlanetMatrix below with no check.
            skcls.CallIshtaKashtaCalc(ref shad);
            LeoBarPrintGraph gBar = new LeoBarPrintGraph();


            sp = new StackPanel();
            vbox = new Viewbox();
            Grid.SetRow(vbox, 1);
            Grid.SetColumn(vbox, 0);
            // Fill stretch, unlike the caption's Uniform, lets the graph distort to cover the
            // whole second row.
            vbox.Stretch = Stretch.Fill;
            // The graph is configured entirely through setters before ShowPlanetMatrix runs; the
            // numeric codes are passed as they stand.
            gBar.SetSchemaName(FontSchemeName);
            gBar.SetPackageType(1);
            gBar.SetCultureId(ChartType);
            gBar.SetChartCultureId(TransitFlag);
            gBar.SetGraphCategory(2);
            gBar.SetChartType(6);
            gBar.SetDisplayMode(1);
            gBar.SetLineOneText(p_shad_bhavabala_graph[2]);
            gBar.SetLineTwoText(p_shad_bhavabala_graph[3]);

            gBar.SetPlanetMatrix(shad);
            // This forces the label grid's first row to 10 units, which requires labelGrid to
            // already have at least one row definition.
            gBar.labelGrid.RowDefinitions[0].Height = new GridLength(10);
            // The axis runs from 0 to 60 in steps of 10.
            gBar.SetStartValue(0);
            gBar.SetEndValue(60);
            gBar.SetStepValue(10);
            // The drawing size is the tile size plus one font size each way: 240 × 180 with
            // SmallFontSize2 12 becomes 252 × 192. The third argument is the font size plus 2.
            gBar.ShowPlanetMatrix(alock * WidthScale + SmallFontSize2, height * HeightScale + SmallFontSize2, SmallFontSize2 + 2);
            sp.Children.Add(gBar);
            vbox.Child = sp;
            gridmatrix.Children.Add(vbox);
            gridcon.Children.Add(gridmatrix);
            // Only gridcon goes onto Page, and its margin places the whole tile.
            Page.Children.Add(gridcon);
        }
        #region shadbala GHNShK
        /// <summary>
        /// Lays out the two result rows as a table. A title spans the first two rows, a header row
        /// holds seven planet names in columns 1–7, and two labelled value rows follow, each with
        /// seven values from CallIshtaKashtaCalc. The grid is wrapped in a border and a Fill
        /// viewbox inside a margin-placed container on Page. Unlike AddBarGraphTile, there is no
        /// IsDisabled check.
        /// </summary>
        private void AddEightColumnGrid(double b, double e,
                          double p, double s, double alock, double height)
        {
            double left = b;
            double right = e;
            double bottom = s;
            BaseOffset = 0;
            ComputeScale(alock, height);
            double m_left = ScaleHorizontal(left);
            double m_top = ScaleVertical(p);

            // The table fonts use the smaller of ScaleX and ScaleY. With BaseSize + Padding = 10 and a
            // scale of 1.25 the result is 12.5, which the int cast truncates to 12.
            double sizedot = ScaleX;
            if (ScaleX > ScaleY)
            {
                sizedot = ScaleY;
            }
            // All five font-size fields are shared and recomputed here. With sizedot 0.9 and
            // HeaderFontBase + Padding = 14, HeaderFontSize is (int)12.6 = 12.
            SmallFontSize2 = (int)((BaseSize + Padding) * sizedot);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * sizedot);
            LabelFontSize = (int)((LabelBaseSize + Padding) * sizedot);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * sizedot);
            CellFontSize = (int)((ValueBaseSize + Padding) * sizedot);

            Grid gridcon = new Grid();
            gridcon.Width = alock * WidthScale;
            gridcon.Height = height * HeightScale;
            ColumnDefinition cd = new ColumnDefinition();
            // These widths act as proportions. 100 for the label column plus seven 40s gives 380 ×
            // ScaleX, and the Fill viewbox scales the whole grid to the tile.
            cd.Width = new GridLength(100 * ScaleX);
            gridcon.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(40 * ScaleX);
            gridcon.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(40 * ScaleX);
            gridcon.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(40 * ScaleX);
            gridcon.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(40 * ScaleX);
            gridcon.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(40 * ScaleX);
            gridcon.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(40 * ScaleX);
            gridcon.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(40 * ScaleX);
            gridcon.ColumnDefinitions.Add(cd);
            TextBlock tb;
            // tc_row starts at -1, so each "add a row, then increment" pair leaves it at the index
            // of the row just added.
            int tc_row = -1;

            gridcon.RowDefinitions.Add(new RowDefinition());
            tc_row++;
            StackPanel stackpanel = new StackPanel();
            stackpanel.Orientation = Orientation.Vertical;
            stackpanel.HorizontalAlignment = HorizontalAlignment.Center;

            Grid gridmatrix = new Grid();
            gridmatrix.RowDefinitions.Add(new RowDefinition());
            gridmatrix.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox vb = new Viewbox();

            gridmatrix.Margin = new Thickness(m_left, m_top, right, bottom);
            gridmatrix.Width = alock * WidthScale;
            gridmatrix.Height = height * HeightScale; ;
            gridmatrix.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = Stretch.Fill;
            // Latitudes is a field, not a local, so this overwrites it for any later reader.
            // Segments 0, 1 and 2 are used below.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tIshtaphal"), ref LanguageResources);
            double[][] Rcut = null;
            DallaRa.Astronomy skcls = new DallaRa.Astronomy();
            // Rcut is filled by reference. The value loops read Rcut[0] and Rcut[1] at indices 0
            // to 6, so each must hold at least seven values.
            skcls.CallIshtaKashtaCalc(ref Rcut);

            gridcon.RowDefinitions.Add(new RowDefinition());
            tc_row++;


            tb = new TextBlock();
            tb.FontSize = TitleFontSize2;
            tb.FontFamily = Fonts.TextFamily06;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // After two rows tc_row is 1, so the title starts at row 0 and spans rows 0–1 across
            // all eight columns.
            Grid.SetRow(tb, tc_row - 1);
            Grid.SetRowSpan(tb, 2);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 8);
            tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[1];
            gridcon.Children.Add(tb);

            int i_house = 0;


            gridcon.RowDefinitions.Add(new RowDefinition());
            tc_row++;
            // The headers go in row 2, columns 1 through 7. PlanetNames2 is read from index 1 to
            // 7, skipping index 0, so it needs at least eight entries.
            for (i_house = 1; i_house <= 7; i_house++)
            {
                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tb.FontSize = HeaderFontSize;
                tb.FontFamily = Fonts.TextFamily08;
                tb.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tb.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(tb, tc_row);
                Grid.SetColumn(tb, i_house);
                tb.HorizontalAlignment = HorizontalAlignment.Right;
                // This uses the same BorderPadRight right margin as the value cells, so headers and numbers
                // share one right edge.
                tb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Text = PlanetNames2[i_house];
                gridcon.Children.Add(tb);
            }



            gridcon.RowDefinitions.Add(new RowDefinition());
            tc_row++;
            tb = new TextBlock();
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.TextFamily03;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(tb, tc_row);
            Grid.SetColumn(tb, 0);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The row 3 label joins segments 0 and 2. The row 4 label below joins segment 1 with
            // the same segment 2.
            tb.Text = Latitudes[0] + " " + Latitudes[2];
            gridcon.Children.Add(tb);

            gridcon.RowDefinitions.Add(new RowDefinition());
            tc_row++;
            tb = new TextBlock();
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.TextFamily03;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(tb, tc_row);
            Grid.SetColumn(tb, 0);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Text = Latitudes[1] + " " + Latitudes[2];
            gridcon.Children.Add(tb);

            for (i_house = 1; i_house <= 7; i_house++)
            {
                // tc_row is reset to 3 on every pass, so each column writes Rcut[0] into row 3 and
                // Rcut[1] into row 4, and the loop ends with tc_row at 4. For example, i_house 1
                // puts Rcut[0][0] in column 1, and a value of 7.5 shows as "7.50".
                tc_row = 3;

                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.TextFamily25;
                tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tb, tc_row);
                Grid.SetColumn(tb, i_house);
                tb.HorizontalAlignment = HorizontalAlignment.Right;
                tb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Text = String.Format("{0:F2}", Rcut[0][i_house - 1]);
                gridcon.Children.Add(tb);

                tc_row++;

                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.TextFamily25;
                tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tb, tc_row);
                Grid.SetColumn(tb, i_house);
                tb.HorizontalAlignment = HorizontalAlignment.Right;
                tb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Text = String.Format("{0:F2}", Rcut[1][i_house - 1]);
                gridcon.Children.Add(tb);
            }

            // The border always wraps the grid. Without BordersEnabled it keeps the default zero thickness
            // and draws no outline, and the rules below are added either way.
            Border border = new Border();
            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            // lineColrow 7 is the index of the last column. With tc_row at 4, these calls receive
            // 5, 8 and a last row of 4.
            int lineColrow = 7;
            AddVerticalRules(ref gridcon, 2, tc_row + 1, lineColrow);
            int[] lineRowSpan = new int[2];
            lineRowSpan[0] = 1;
            lineRowSpan[1] = 2;
            AddRowRules(ref gridcon, lineRowSpan, lineColrow + 1, 2);
            AddRangeRowRules(ref gridcon, 3, lineColrow + 1, tc_row);

            // The nesting is grid inside border, border inside viewbox, and viewbox inside the
            // margin-placed gridmatrix, which is the only element added to Page.
            border.Child = gridcon;
            vb.Child = border;
            gridmatrix.Children.Add(vb);
            Page.Children.Add(gridmatrix);
        }

        #endregion
        /// <summary>
        /// Shows the same two result rows transposed: planet names run down column 0 in rows 3–9,
        /// and the two value series fill columns 1 and 2. It repeats the scaling, font-size and
        /// Latitudes steps of AddEightColumnGrid.
        /// </summary>
        private void AddThreeColumnGrid(double b, double e,
                          double p, double s, double alock, double height)
        {
            double left = b;
            double right = e;
            double bottom = s;
            BaseOffset = 0;
            ComputeScale(alock, height);
            double m_left = ScaleHorizontal(left);
            double m_top = ScaleVertical(p);

            double sizedot = ScaleX;
            if (ScaleX > ScaleY)
            {
                sizedot = ScaleY;
            }
            SmallFontSize2 = (int)((BaseSize + Padding) * sizedot);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * sizedot);
            LabelFontSize = (int)((LabelBaseSize + Padding) * sizedot);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * sizedot);
            CellFontSize = (int)((ValueBaseSize + Padding) * sizedot);

            Grid gridcon = new Grid();
            gridcon.Width = alock * WidthScale;
            gridcon.Height = height * HeightScale;
            ColumnDefinition cd = new ColumnDefinition();
            // The widths act as proportions: 94 + 93 + 93 gives 280 × ScaleX.
            cd.Width = new GridLength(94 * ScaleX);
            gridcon.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(93 * ScaleX);
            gridcon.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(93 * ScaleX);
            gridcon.ColumnDefinitions.Add(cd);
            TextBlock tb;
            int tc_row = -1;

            gridcon.RowDefinitions.Add(new RowDefinition());
            tc_row++;
            StackPanel stackpanel = new StackPanel();
            stackpanel.Orientation = Orientation.Vertical;
            stackpanel.HorizontalAlignment = HorizontalAlignment.Center;

            Grid gridmatrix = new Grid();
            gridmatrix.RowDefinitions.Add(new RowDefinition());
            gridmatrix.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox vb = new Viewbox();

            gridmatrix.Margin = new Thickness(m_left, m_top, right, bottom);
            gridmatrix.Width = alock * WidthScale;
            gridmatrix.Height = height * HeightScale; ;
            gridmatrix.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = Stretch.Fill;
            // Latitudes and Rcut are read as in the eight-column table, so Rcut[0] and Rcut[1]
            // must again each hold at least seven values.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tIshtaphal"), ref LanguageResources);
            double[][] Rcut = null;
            DallaRa.Astronomy skcls = new DallaRa.Astronomy();
            skcls.CallIshtaKashtaCalc(ref Rcut);

            gridcon.RowDefinitions.Add(new RowDefinition());
            tc_row++;


            tb = new TextBlock();
            tb.FontSize = TitleFontSize2;
            tb.FontFamily = Fonts.TextFamily06;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The title spans rows 0–1 across the three columns. Its text joins segments 0 and 1
            // with DateSeparator and appends segment 2 after a space.
            Grid.SetRow(tb, tc_row - 1);
            Grid.SetRowSpan(tb, 2);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 3);
            tb.Text = Latitudes[0] + DateSeparator + Latitudes[1] + " " + Latitudes[2];
            gridcon.Children.Add(tb);


            int i_house = 0;


            // Row 2 is reserved for the column headers, which are filled later once tc_row is set
            // back to 2.
            gridcon.RowDefinitions.Add(new RowDefinition());
            tc_row++;

            for (i_house = 1; i_house <= 7; i_house++)
            {
                // Each pass adds a row before using it, so the names land in rows 3 to 9 and the
                // grid ends up with ten rows.
                gridcon.RowDefinitions.Add(new RowDefinition());
                tc_row++;

                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.TextFamily03;
                tb.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tb.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tb, tc_row);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Text = PlanetNames2[i_house];
                gridcon.Children.Add(tb);
            }


            // Rewinding tc_row to 2 sends the headers into the empty row 2. The value loop then
            // counts back up to 9, in step with the name rows.
            tc_row = 2;

            tb = new TextBlock();
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontSize = HeaderFontSize;
            tb.FontFamily = Fonts.TextFamily08;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tb, tc_row);
            Grid.SetColumn(tb, 0);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The first column's header is segment 1 of a different resource, tHouseSignificators.
            tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tHouseSignificators"), ref LanguageResources)[1];
            gridcon.Children.Add(tb);

            tb = new TextBlock();
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontSize = HeaderFontSize;
            tb.FontFamily = Fonts.TextFamily08;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tb, tc_row);
            Grid.SetColumn(tb, 1);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Text = Latitudes[0];
            gridcon.Children.Add(tb);

            tb = new TextBlock();
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontSize = HeaderFontSize;
            tb.FontFamily = Fonts.TextFamily08;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tb, tc_row);
            Grid.SetColumn(tb, 2);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Text = Latitudes[1];
            gridcon.Children.Add(tb);

            for (i_house = 1; i_house <= 7; i_house++)
            {
                // The increment comes before placement, so i_house 1 writes row 3, matching the
                // first planet name, and i_house 7 writes row 9.
                tc_row++;

                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.TextFamily25;
                tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tb, tc_row);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Text = String.Format("{0:F2}", Rcut[0][i_house - 1]);
                gridcon.Children.Add(tb);

                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.TextFamily25;
                tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tb, tc_row);
                Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Text = String.Format("{0:F2}", Rcut[1][i_house - 1]);
                gridcon.Children.Add(tb);
            }

            // Here the border and all rules are added only when BordersEnabled is set. Otherwise the bare
            // grid goes straight into the viewbox.
            if (BordersEnabled)
            {
                Border border = new Border();
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
                // lineColrow 2 is the index of the last column. With tc_row at 9, these calls
                // receive 10, 3 and a last row of 9.
                int lineColrow = 2;
                AddVerticalRules(ref gridcon, 2, tc_row + 1, lineColrow);
                int[] lineRowSpan = new int[2];
                lineRowSpan[0] = 1;
                lineRowSpan[1] = 2;
                AddRowRules(ref gridcon, lineRowSpan, lineColrow + 1, 2);
                AddRangeRowRules(ref gridcon, 3, lineColrow + 1, tc_row);

                border.Child = gridcon;
                vb.Child = border;
            }
            else
            {
                vb.Child = gridcon;
            }

            gridmatrix.Children.Add(vb);
            Page.Children.Add(gridmatrix);
        }
        #endregion
    }
}

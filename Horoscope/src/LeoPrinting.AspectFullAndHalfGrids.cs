/*
 * Builds printable aspect tables for LeoPrinting from the result of Teva.CallAspectsCalc(3, ...).
 * Both methods scale fonts to the smaller of ScaleX and ScaleY and lay out TextBlocks in a Grid.
 * Column 0 lists twelve planet names from PlanetNames2, each followed on the next row by its
 * degree from GlobalFunction.ActiveSet.PlanetDegree. Each data column has a header from the
 * tAspects resource and a dfs value, then, for each of the twelve planets, an entry of signNames
 * chosen by img1 and a value from ret. The grid is wrapped in a Border, then a filling Viewbox,
 * then a margined outer Grid that is added to Page. BuildFullAspectGrid fills twelve data columns
 * and BuildHalfAspectGrid fills six; both overwrite the same font size fields and Latitudes on
 * each call.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;


namespace Horoscope
{
    /// <summary>
    /// Логика взаимодействия для LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {

        /// <summary>
        /// Builds the table with twelve data columns in a 28-row grid. Rows 0 and 1 hold the title,
        /// row 2 the column headers and row 3 the dfs values. From row 4 on, each planet cpb takes
        /// two rows, 2 * cpb + 2 and 2 * cpb + 3: planet 1 is on rows 4 and 5 and planet 12 on rows
        /// 26 and 27. The column-0 labels and the data cells are placed by separate loops, so they
        /// line up only because both loops count rows this way.
        /// </summary>
        private void BuildFullAspectGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // BaseOffset is zeroed before ComputeScale(@as, by) runs, and the left and top margins below
            // come from ScaleHorizontal and ScaleVertical after that call.
            BaseOffset = 0;
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(top);
            // The font scale is the smaller of ScaleX and ScaleY, so text never grows past either
            // factor. Column widths below still use ScaleX alone.
            double fontScale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                fontScale = this.ScaleY;
            }
            // The cast to int truncates. For example, with a base of 10, a Padding of 1 and fontScale =
            // 0.75, 11 * 0.75 = 8.25 gives a font size of 8.
            this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * fontScale);
            // Each size uses its own base value plus the same Padding, so all five sizes shrink or
            // grow together with fontScale.
            this.HeaderFontSize = (int)((this.HeaderFontBase + this.Padding) * fontScale);
            this.LabelFontSize = (int)((this.LabelBaseSize + this.Padding) * fontScale);
            this.TitleFontSize2 = (int)((this.TitleBaseSize + this.Padding) * fontScale);
            this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * fontScale);
            System.Windows.Controls.Grid gd;
            gd = new Grid();
            // The column widths below are fixed and add up to 640 * ScaleX (52 + 12 * 49), which
            // need not equal this width.
            gd.Width = width * this.WidthScale;
            gd.Height = height * this.HeightScale;

            ColumnDefinition cd;
            cd = new ColumnDefinition();
            // Column 0 is 52 * ScaleX wide for the labels, and the twelve aspect columns are 49 *
            // ScaleX each. This column count must match the span of 13 used by the title.
            cd.Width = new GridLength(52 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(49 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);

            TextBlock tx;
            TextBlock yu;

            // cic holds the index of the last row added. It starts at -1, so the first row added
            // makes it 0.
            int cic = -1;
            gd.RowDefinitions.Add(new RowDefinition());
            cic++;


            // grd is the outer one-cell grid that carries the page margins and holds the Viewbox.
            Grid grd = new Grid();
            grd.RowDefinitions.Add(new RowDefinition());
            grd.ColumnDefinitions.Add(new ColumnDefinition());

            System.Windows.Controls.Viewbox img = new System.Windows.Controls.Viewbox();
            // Only the left and top margins pass through ScaleHorizontal and ScaleVertical. The right and bottom
            // margins use e and s as they were given.
            grd.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            grd.Width = width * this.WidthScale;
            grd.Height = height * this.HeightScale;
            grd.HorizontalAlignment = HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(img, 0);
            System.Windows.Controls.Grid.SetColumn(img, 0);
            img.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales the bordered table to fill its cell in both
            // directions, so the table is distorted when its proportions differ from grd's.
            img.Stretch = Stretch.Fill;

            double[] dfs;
            double[][] ret;
            short[][] img1;
            Teva t1;
            t1 = new Teva();
            // The calculation runs with argument 3 and fills three arrays: img1 selects entries of
            // signNames, dfs feeds the header value row, and ret gives the per-planet values. They
            // are read only at indices 1 to 12, so each needs at least 13 entries, as does each
            // row of img1 and ret; index 0 is not read here.
            t1.CallAspectsCalc(3, out img1, out dfs, out ret);


            gd.RowDefinitions.Add(new RowDefinition());
            cic++;
            tx = new TextBlock();
            tx.FontSize = this.TitleFontSize2;
            tx.FontFamily = this.Fonts.TextFamily06;
            tx.FontWeight = this.GetFontWeight(this.Fonts.TextStyle06);
            tx.FontStyle = this.GetFontStyle(this.Fonts.TextStyle06);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // cic - 1 is 0 here, so the title covers rows 0 and 1 and all 13 columns. Every
            // RowDefinition in this grid has the default star height, so the title gets two equal
            // row shares.
            System.Windows.Controls.Grid.SetRow(tx, cic - 1);
            System.Windows.Controls.Grid.SetRowSpan(tx, 2);
            System.Windows.Controls.Grid.SetColumn(tx, 0);
            System.Windows.Controls.Grid.SetColumnSpan(tx, 13);
            // The title is the sixth segment (index 5) of the expanded PrnAspectStr resource, so
            // that resource must expand to at least six segments.
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectStr"), ref LanguageResources)[5];
            gd.Children.Add(tx);

            // Rows 2 and 3 are reserved here for the column headers and the dfs row, which the
            // column loop fills later. After the next row is added, cic is 3.
            gd.RowDefinitions.Add(new RowDefinition());
            cic++;

            gd.RowDefinitions.Add(new RowDefinition());
            cic++;
            // Latitudes is an instance member. The header loop reads entries 0 to 11 of it, one
            // per data column, so the expanded tAspects resource needs at least twelve segments.
            this.Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAspects"), ref LanguageResources);
            int cpg;
            cpg = 1;
            // Builds column 0. For each planet index from 1 to 12 it adds two rows, the name and
            // then the degree. After the loop, cic is 3 + 2 * 12 = 27, the last row index, and the
            // grid has 28 rows.
            while (cpg <= 12)
            {

                gd.RowDefinitions.Add(new RowDefinition());
                cic++;

                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tx.FontSize = this.LabelFontSize;
                tx.FontFamily = this.Fonts.TextFamily03;
                tx.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
                tx.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
                System.Windows.Controls.Grid.SetRow(tx, cic);
                System.Windows.Controls.Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = PlanetNames2[cpg];
                gd.Children.Add(tx);

                gd.RowDefinitions.Add(new RowDefinition());
                cic++;

                yu = new TextBlock();
                yu.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                yu.FontSize = this.CellFontSize;
                yu.FontFamily = Fonts.TextFamily25;
                yu.FontWeight = GetFontWeight(Fonts.TextStyle03);
                yu.FontStyle = GetFontStyle(Fonts.TextStyle03);
                System.Windows.Controls.Grid.SetRow(yu, cic);
                System.Windows.Controls.Grid.SetColumn(yu, 0);
                yu.HorizontalAlignment = HorizontalAlignment.Center;
                yu.VerticalAlignment = VerticalAlignment.Center;
                // Degrees and all other numeric cells use the F2 format, two decimals, so 123.456
                // becomes 123.46.
                yu.Text = string.Format("{0:F2}", GlobalFunction.ActiveSet.PlanetDegree[cpg]);
                gd.Children.Add(yu);

                cpg = cpg + 1;
            }

            cpg = 1;
            while (cpg <= 12)
            {
                // Each data column resets cic to 2, so its header, its dfs value and its 24 planet
                // cells fall on rows 2 to 27, the same rows the label loop created. No rows are
                // added in this loop.
                cic = 2;

                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tx.FontSize = this.HeaderFontSize;
                tx.FontFamily = this.Fonts.TextFamily08;
                tx.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
                tx.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
                System.Windows.Controls.Grid.SetRow(tx, cic);
                System.Windows.Controls.Grid.SetColumn(tx, cpg);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;

                // Column cpg takes header cpg - 1, because Latitudes is zero-based while data
                // columns start at 1.
                tx.Text = this.Latitudes[cpg - 1];
                gd.Children.Add(tx);

                cic = cic + 1;

                yu = new TextBlock();
                yu.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                yu.FontSize = this.CellFontSize;
                yu.FontFamily = Fonts.TextFamily25;
                yu.FontWeight = GetFontWeight(Fonts.TextStyle08);
                yu.FontStyle = GetFontStyle(Fonts.TextStyle08);
                System.Windows.Controls.Grid.SetRow(yu, cic);
                System.Windows.Controls.Grid.SetColumn(yu, cpg);
                yu.HorizontalAlignment = HorizontalAlignment.Center;
                yu.VerticalAlignment = VerticalAlignment.Center;
                yu.Text = string.Format("{0:F2}", dfs[cpg]);
                gd.Children.Add(yu);

                int cpb;
                cpb = 1;
                // For planet cpb, the sign cell lands on row 2 * cpb + 2 and the value on row 2 *
                // cpb + 3, matching the name and degree rows in column 0.
                while (cpb <= 12)
                {
                    cic = cic + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tx.FontSize = this.SmallFontSize2;
                    tx.FontFamily = this.Fonts.TextFamily05;
                    tx.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                    tx.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                    System.Windows.Controls.Grid.SetRow(tx, cic);
                    System.Windows.Controls.Grid.SetColumn(tx, cpg);
                    tx.HorizontalAlignment = HorizontalAlignment.Center;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    // img1[cpb][cpg] is used as an index into signNames, so each of its values
                    // must be a valid signNames index.
                    tx.Text = signNames[img1[cpb][cpg]];

                    gd.Children.Add(tx);

                    cic = cic + 1;

                    yu = new TextBlock();
                    yu.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    yu.FontSize = this.CellFontSize;
                    yu.FontFamily = Fonts.TextFamily25;
                    yu.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    yu.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    System.Windows.Controls.Grid.SetRow(yu, cic);
                    System.Windows.Controls.Grid.SetColumn(yu, cpg);
                    yu.HorizontalAlignment = HorizontalAlignment.Center;
                    yu.VerticalAlignment = VerticalAlignment.Center;
                    yu.Text = string.Format("{0:F2}", ret[cpb][cpg]);
                    gd.Children.Add(yu);
                    cpb = cpb + 1;
                }
                cpg = cpg + 1;
            }


            // The Border sits inside the Viewbox, so its 1-unit line and corner radius are scaled
            // along with the table.
            Border bd = new Border();
            // If BordersEnabled is false, the Border stays in the tree with no thickness, brush or corner
            // radius and only wraps the grid.
            if (BordersEnabled == true)
            {
                bd.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                bd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bd.CornerRadius = new CornerRadius(BorderRadius);
            }

            // cl is the number of data columns. cl + 1 = 13 also counts the label column. cic + 1
            // = 28 is the number of rows, because cic still holds 27, the last row index, from the
            // final pass of the column loop.
            int cl = 12;
            // The three rule calls run after every cell is added and before gd goes into the
            // Border. The header rows 1 to 3 and the planet rows from 4 to cic are passed in
            // separate calls.
            this.AddVerticalRules(ref gd, 2, cic + 1, cl);
            this.AddRowRules(ref gd, new int[] { 1, 2, 3 }, cl + 1, 3);
            this.AddRangeRowRules(ref gd, 4, cl + 1, cic);

            // The nesting is Page, then grd, then the Viewbox, then the Border, then gd.
            bd.Child = gd;
            img.Child = bd;

            grd.Children.Add(img);

            // Each call adds another grd to Page, so calling the method twice places two tables.
            Page.Children.Add(grd);
        }

        /// <summary>
        /// Builds the same layout as BuildFullAspectGrid with six data columns. Headers and cells
        /// cover only columns 1 to 6 of dfs, img1 and ret. The label column still lists all twelve
        /// planets, and the grid again ends with 28 rows.
        /// </summary>
        private void BuildHalfAspectGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(top);
            // The font scale is the smaller of ScaleX and ScaleY, the same as in the full table.
            double fontScale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                fontScale = this.ScaleY;
            }
            // These writes replace any font sizes left by an earlier BuildFullAspectGrid call,
            // because both methods share these fields.
            this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * fontScale);
            this.HeaderFontSize = (int)((this.HeaderFontBase + this.Padding) * fontScale);
            this.LabelFontSize = (int)((this.LabelBaseSize + this.Padding) * fontScale);
            this.TitleFontSize2 = (int)((this.TitleBaseSize + this.Padding) * fontScale);
            this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * fontScale);
            System.Windows.Controls.Grid gd;
            gd = new Grid();
            // Seven columns of 60 * ScaleX add up to 420 * ScaleX, which need not equal this
            // width.
            gd.Width = width * this.WidthScale;
            gd.Height = height * this.HeightScale;

            ColumnDefinition cd;
            cd = new ColumnDefinition();
            // All seven columns are 60 * ScaleX wide, label column included, which is wider than in
            // the full table. The column count must match the title span of 7.
            cd.Width = new GridLength(60 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(60 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(60 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(60 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(60 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(60 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(60 * this.ScaleX);
            gd.ColumnDefinitions.Add(cd);


            TextBlock tx;
            TextBlock yu;

            // Row numbering below follows the full table: title on rows 0 and 1, headers on row 2,
            // dfs on row 3, and planet pairs from row 4.
            int cic = -1;
            gd.RowDefinitions.Add(new RowDefinition());
            cic++;


            Grid grd = new Grid();
            grd.RowDefinitions.Add(new RowDefinition());
            grd.ColumnDefinitions.Add(new ColumnDefinition());

            System.Windows.Controls.Viewbox img = new System.Windows.Controls.Viewbox();
            // Only the left and top margins go through ScaleHorizontal and ScaleVertical. The right and bottom margins
            // use e and s unchanged.
            grd.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            grd.Width = width * this.WidthScale;
            grd.Height = height * this.HeightScale;
            grd.HorizontalAlignment = HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(img, 0);
            System.Windows.Controls.Grid.SetColumn(img, 0);
            img.HorizontalAlignment = HorizontalAlignment.Left;
            img.Stretch = Stretch.Fill;

            double[] dfs;
            double[][] ret;
            short[][] img1;
            Teva t1;
            t1 = new Teva();
            // The calculation and its argument are the same as in the full table. Only columns 1
            // to 6 of dfs, img1 and ret are read here, but rows 1 to 12 of img1 and ret still are.
            t1.CallAspectsCalc(3, out img1, out dfs, out ret);


            gd.RowDefinitions.Add(new RowDefinition());
            cic++;
            tx = new TextBlock();
            tx.FontSize = this.TitleFontSize2;
            tx.FontFamily = this.Fonts.TextFamily06;
            tx.FontWeight = this.GetFontWeight(this.Fonts.TextStyle06);
            tx.FontStyle = this.GetFontStyle(this.Fonts.TextStyle06);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(tx, cic - 1);
            System.Windows.Controls.Grid.SetRowSpan(tx, 2);
            System.Windows.Controls.Grid.SetColumn(tx, 0);
            // The span of 7 covers the label column plus the six data columns.
            System.Windows.Controls.Grid.SetColumnSpan(tx, 7);
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectStr"), ref LanguageResources)[5];
            gd.Children.Add(tx);

            gd.RowDefinitions.Add(new RowDefinition());
            cic++;

            gd.RowDefinitions.Add(new RowDefinition());
            cic++;
            // The whole tAspects resource is expanded and stored, but only entries 0 to 5 are read
            // in this method.
            this.Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAspects"), ref LanguageResources);
            int cpg;
            cpg = 1;
            // The label loop still runs over all twelve planets, because each data column keeps
            // twelve planet rows.
            while (cpg <= 12)
            {

                gd.RowDefinitions.Add(new RowDefinition());
                cic++;

                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tx.FontSize = this.LabelFontSize;
                tx.FontFamily = this.Fonts.TextFamily03;
                tx.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
                tx.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
                System.Windows.Controls.Grid.SetRow(tx, cic);
                System.Windows.Controls.Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = PlanetNames2[cpg];
                gd.Children.Add(tx);

                gd.RowDefinitions.Add(new RowDefinition());
                cic++;

                yu = new TextBlock();
                yu.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                yu.FontSize = this.CellFontSize;
                yu.FontFamily = Fonts.TextFamily25;
                yu.FontWeight = GetFontWeight(Fonts.TextStyle03);
                yu.FontStyle = GetFontStyle(Fonts.TextStyle03);
                System.Windows.Controls.Grid.SetRow(yu, cic);
                System.Windows.Controls.Grid.SetColumn(yu, 0);
                yu.HorizontalAlignment = HorizontalAlignment.Center;
                yu.VerticalAlignment = VerticalAlignment.Center;
                yu.Text = string.Format("{0:F2}", GlobalFunction.ActiveSet.PlanetDegree[cpg]);
                gd.Children.Add(yu);

                cpg = cpg + 1;
            }

            cpg = 1;
            // Stops after column 6, so dfs, img1 and ret entries beyond index 6 are not shown in
            // this table.
            while (cpg <= 6)
            {
                cic = 2;

                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tx.FontSize = this.HeaderFontSize;
                tx.FontFamily = this.Fonts.TextFamily08;
                tx.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
                tx.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
                System.Windows.Controls.Grid.SetRow(tx, cic);
                System.Windows.Controls.Grid.SetColumn(tx, cpg);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;

                tx.Text = this.Latitudes[cpg - 1];
                gd.Children.Add(tx);

                cic = cic + 1;

                yu = new TextBlock();
                yu.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                yu.FontSize = this.CellFontSize;
                yu.FontFamily = Fonts.TextFamily25;
                yu.FontWeight = GetFontWeight(Fonts.TextStyle08);
                yu.FontStyle = GetFontStyle(Fonts.TextStyle08);
                System.Windows.Controls.Grid.SetRow(yu, cic);
                System.Windows.Controls.Grid.SetColumn(yu, cpg);
                yu.HorizontalAlignment = HorizontalAlignment.Center;
                yu.VerticalAlignment = VerticalAlignment.Center;
                yu.Text = string.Format("{0:F2}", dfs[cpg]);
                gd.Children.Add(yu);

                int cpb;
                cpb = 1;
                // Each of the six columns still gets 24 planet cells, on rows 4 to 27.
                while (cpb <= 12)
                {
                    cic = cic + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tx.FontSize = this.SmallFontSize2;
                    tx.FontFamily = this.Fonts.TextFamily05;
                    tx.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                    tx.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                    System.Windows.Controls.Grid.SetRow(tx, cic);
                    System.Windows.Controls.Grid.SetColumn(tx, cpg);
                    tx.HorizontalAlignment = HorizontalAlignment.Center;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    tx.Text = signNames[img1[cpb][cpg]];

                    gd.Children.Add(tx);

                    cic = cic + 1;

                    yu = new TextBlock();
                    yu.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    yu.FontSize = this.CellFontSize;
                    yu.FontFamily = Fonts.TextFamily25;
                    yu.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    yu.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    System.Windows.Controls.Grid.SetRow(yu, cic);
                    System.Windows.Controls.Grid.SetColumn(yu, cpg);
                    yu.HorizontalAlignment = HorizontalAlignment.Center;
                    yu.VerticalAlignment = VerticalAlignment.Center;
                    yu.Text = string.Format("{0:F2}", ret[cpb][cpg]);
                    gd.Children.Add(yu);
                    cpb = cpb + 1;
                }
                cpg = cpg + 1;
            }


            Border bd = new Border();
            // With BordersEnabled true, the Border gets a 1-unit line on each side in ThemeColor31
            // and corners rounded by BorderRadius.
            if (BordersEnabled == true)
            {
                bd.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                bd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bd.CornerRadius = new CornerRadius(BorderRadius);
            }

            // cl = 6 gives cl + 1 = 7 columns for the row rules, while cic + 1 is still 28 rows,
            // as in the full table.
            int cl = 6;
            this.AddVerticalRules(ref gd, 2, cic + 1, cl);
            this.AddRowRules(ref gd, new int[] { 1, 2, 3 }, cl + 1, 3);
            this.AddRangeRowRules(ref gd, 4, cl + 1, cic);

            bd.Child = gd;
            img.Child = bd;

            grd.Children.Add(img);

            // As with the full table, each call adds another grd to Page.
            Page.Children.Add(grd);
        }

    }
}

/*
 * Builds two printed tables for this control and places each on Page. One table shows seven
 * planets' strengths with totals, averages and grades; the other shows five rows of planets,
 * values and aspect names beside one planet name that spans those rows. Both methods take the same
 * route. They call SetPageScale, derive font sizes from the smaller of ScaleX and ScaleY, and
 * fetch data from varshPhal. They then fill a WPF Grid cell by cell, draw rules with
 * AddVerticalRules, AddRowRules and AddRangeRowRules, and wrap it as Grid, Border, Viewbox and a
 * positioned Grid. The font size fields, HeaderTexts and Latitudes are shared members that each
 * call overwrites.
 */
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        #region Vars

        /// <summary>
        /// Lays out an eight-column table: a title over rows 0 and 1, planet names on row 2, seven
        /// labelled rows 3 to 9 and a grade row at 10. Only left and top go through the page
        /// conversion. Right and bottom are used as the outer margin as passed, and width and
        /// height are multiplied by WidthScale and HeightScale.
        /// </summary>
        private void BuildPanchvargeeyaGrid(double left, double right, double top, double bottom, double width, double height)
        {
            #region FontSizes

            double dg = left, dp = right, @if = bottom;

            BaseOffset = 0;
            // Called with this table's width and height before ToPageX, ToPageY, ScaleX or ScaleY
            // is used below.
            SetPageScale(width, height);

            double @in = ToPageX(dg), @is = ToPageY(top);
            // Fonts stop growing past ScaleY, but column widths below still use the full
            // ScaleX.
            double on = ScaleX;
            if (ScaleX > ScaleY)
                on = ScaleY;
            // Each size is the base plus Padding, times the smaller scale, truncated to int. For
            // example, a base of 10, Padding of 2, ScaleX of 1.5 and ScaleY of 1.2 gives 12 × 1.2
            // = 14.4, stored as 14.
            SmallFontSize2 = (int)((BaseSize + Padding) * on);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * on);
            LabelFontSize = (int)((LabelFontBase + Padding) * on);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * on);
            CellFontSize = (int)((ValueBaseSize + Padding) * on);
            FooterFontSize = (int)((FooterFontBase + Padding) * on);

            #endregion

            // Holds the text of the cell being built and is reused for every cell.
            string @or = "";

            #region Table definition

            // One label column of 85 and seven planet columns of 45, for 400 units times ScaleX.
            // The grid itself is sized from width and height, and the Viewbox stretches the
            // result.
            Grid rc = new Grid();
            rc.Width = width * WidthScale;
            rc.Height = height * HeightScale;
            
            var te = new ColumnDefinition();
            te.Width = new GridLength(85 * ScaleX);
            rc.ColumnDefinitions.Add(te);
            te = new ColumnDefinition();
            te.Width = new GridLength(45 * ScaleX);
            rc.ColumnDefinitions.Add(te);
            te = new ColumnDefinition();
            te.Width = new GridLength(45 * ScaleX);
            rc.ColumnDefinitions.Add(te);
            te = new ColumnDefinition();
            te.Width = new GridLength(45 * ScaleX);
            rc.ColumnDefinitions.Add(te);
            te = new ColumnDefinition();
            te.Width = new GridLength(45 * ScaleX);
            rc.ColumnDefinitions.Add(te);
            te = new ColumnDefinition();
            te.Width = new GridLength(45 * ScaleX);
            rc.ColumnDefinitions.Add(te);
            te = new ColumnDefinition();
            te.Width = new GridLength(45 * ScaleX);
            rc.ColumnDefinitions.Add(te);
            te = new ColumnDefinition();
            te.Width = new GridLength(45 * ScaleX);
            rc.ColumnDefinitions.Add(te);

            TextBlock tm;
            // Index of the most recently added row. It starts at -1, so the first RowDefinition
            // added becomes row 0.
            int jm = -1;

            #endregion

            #region Viewbox stuff

            var clr = new StackPanel();
            clr.Orientation = Orientation.Vertical;
            clr.HorizontalAlignment = HorizontalAlignment.Center;

            Grid fnt = new Grid();
            fnt.RowDefinitions.Add(new RowDefinition());
            fnt.ColumnDefinitions.Add(new ColumnDefinition());

            // With Stretch.Fill the Viewbox resizes its content to fill its own box exactly,
            // scaling width and height independently, so the fixed column widths do not have to
            // match the page.
            Viewbox dl = new Viewbox();
            fnt.Margin = new Thickness(@in, @is, dp, @if);
            fnt.Width = width * WidthScale;
            fnt.Height = height * HeightScale;
            fnt.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(dl, 0);
            Grid.SetColumn(dl, 0);
            dl.Width = width * WidthScale;
            dl.Height = height * HeightScale;
            dl.HorizontalAlignment = HorizontalAlignment.Left;
            dl.Stretch = Stretch.Fill;

            #endregion

            #region Heading Rows

            //Row 1 (Head)
            rc.RowDefinitions.Add(new RowDefinition());
            jm++;
            //Row 2 (Blank)
            rc.RowDefinitions.Add(new RowDefinition());
            jm++;

            // Title cell over rows 0 and 1 and across all eight columns.
            tm = new TextBlock();
            tm.FontSize = TitleFontSize2;
            tm.FontFamily = Fonts.TextFamily06;
            tm.FontWeight = ToFontWeight(Fonts.TextStyle06);
            tm.FontStyle = ToFontStyle(Fonts.TextStyle06);
            tm.HorizontalAlignment = HorizontalAlignment.Center;
            tm.VerticalAlignment = VerticalAlignment.Center;
            tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(tm, 0);
            Grid.SetRowSpan(tm, 2);
            Grid.SetColumn(tm, 0);
            Grid.SetColumnSpan(tm, 8);

            // Takes the fourth segment of the expanded PrnVHeadStr text; the other table uses the
            // fifth.
            tm.Text = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("PrnVHeadStr"), ref LanguageStrings)[3];
            rc.Children.Add(tm);

            #endregion

            // Read as kyhb[row][planet]: rows 0 to 5 and planets 1 to 7. Inner index 0 is never
            // read here.
            float[][] kyhb = null;
            varshPhal.CallVarshPhalPanchvargeeyaBala(out kyhb);

            // HeaderTexts supplies row labels 0 to 6 and the grade label at 7. Latitudes supplies
            // the five grade names chosen further down.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("PrnPanchvargeeyaBala"), ref LanguageStrings);
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("tPanchvargeeyaBala"), ref LanguageStrings);

            #region Filling rows

            //Row 3 (Panchvargeeya Bala : & Grah Names)
            rc.RowDefinitions.Add(new RowDefinition());
            jm++;

            byte ttRw = 0, aaJm = 0;

            ttRw = 1;
            // Planet columns 1 to 7 take PlanetNames2[1] to [7]; column 0 of this row stays empty.
            for (byte zZz = 1; zZz <= 7; zZz++)
            {
                tm = new TextBlock();
                tm.FontSize = HeaderFontSize;
                tm.FontFamily = Fonts.TextFamily08;
                tm.FontWeight = ToFontWeight(Fonts.TextStyle08);
                tm.FontStyle = ToFontStyle(Fonts.TextStyle08);
                tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tm, jm);
                Grid.SetColumn(tm, zZz);
                tm.HorizontalAlignment = HorizontalAlignment.Center;
                tm.VerticalAlignment = VerticalAlignment.Center;
                tm.Text = PlanetNames2[zZz];
                rc.Children.Add(tm);
            }

            //Grid Names
            for (ttRw = 0; ttRw < 7; ttRw++)
            {
                // Each pass adds a row first, so labels land on rows 3 to 9 and jm ends at 9.
                rc.RowDefinitions.Add(new RowDefinition());
                jm++;

                tm = new TextBlock();
                tm.FontSize = LabelFontSize;
                tm.FontFamily = Fonts.TextFamily03;
                tm.FontWeight = ToFontWeight(Fonts.TextStyle03);
                tm.FontStyle = ToFontStyle(Fonts.TextStyle03);
                tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(tm, jm);
                Grid.SetColumn(tm, 0);
                tm.HorizontalAlignment = HorizontalAlignment.Left;
                tm.VerticalAlignment = VerticalAlignment.Center;
                tm.Margin = new Thickness(CellMargin, 0, 0, 0);
                tm.Text = HeaderTexts[ttRw];
                rc.Children.Add(tm);
            }

            //Panchvargeeya Bala
            jm = 2;
            // jm is rewound to 2 so that data rows 0 to 5 fill grid rows 3 to 8, beside labels 0
            // to 5.
            for (ttRw = 0; ttRw <= 5; ttRw++)
            {
                jm++;
                for (aaJm = 1; aaJm <= 7; aaJm++)
                {
                    // Either way the value is shown with two decimals, for example 7.456 as
                    // "7.46".
                    if (kyhb[ttRw][aaJm] >= 10)
                        or = string.Format("{0:F2}", kyhb[ttRw][aaJm]);

                    else
                        or = string.Format("{0:F2}", kyhb[ttRw][aaJm]);

                    tm = new TextBlock();
                    tm.FontSize = CellFontSize;
                    tm.FontFamily = Fonts.TextFamily25;
                    tm.FontWeight = ToFontWeight(Fonts.TextStyle05);
                    tm.FontStyle = ToFontStyle(Fonts.TextStyle05);
                    tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                    Grid.SetRow(tm, jm);
                    Grid.SetColumn(tm, aaJm);
                    tm.HorizontalAlignment = HorizontalAlignment.Center;
                    tm.VerticalAlignment = VerticalAlignment.Center;
                    tm.Text = or;
                    rc.Children.Add(tm);

                    // Rows 0 to 4 are added into kyhb[5] before ttRw reaches 5. Row 5 therefore
                    // prints its returned value plus the five rows above. For example, 3 + 2 + 4 +
                    // 1 + 5 on top of 0 shows 15.00. The array returned by the call is changed in
                    // place.
                    if (ttRw < 5)
                        kyhb[5][aaJm] += kyhb[ttRw][aaJm];
                }
            }
            // jm becomes 9, the last label row, which shows the accumulated kyhb[5] divided by 4.
            // For example, 42 becomes 10.50.
            jm++;
            for (aaJm = 1; aaJm <= 7; aaJm++)
            {
                if ((kyhb[5][aaJm] / 4f) >= 10)
                    or = string.Format("{0:F2}", kyhb[5][aaJm] / 4f);

                else
                    or = string.Format("{0:F2}", kyhb[5][aaJm] / 4f);

                tm = new TextBlock();
                tm.FontSize = CellFontSize;
                tm.FontFamily = Fonts.TextFamily25;
                tm.FontWeight = ToFontWeight(Fonts.TextStyle05);
                tm.FontStyle = ToFontStyle(Fonts.TextStyle05);
                tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                Grid.SetRow(tm, jm);
                Grid.SetColumn(tm, aaJm);
                tm.HorizontalAlignment = HorizontalAlignment.Center;
                tm.VerticalAlignment = VerticalAlignment.Center;
                tm.Text = or;
                rc.Children.Add(tm);
            }

            //Grade
            rc.RowDefinitions.Add(new RowDefinition());
            // Adds row 10 for the grade label and the seven grade cells. Each spans two rows from
            // there.
            jm++;

            tm = new TextBlock();
            tm.FontSize = FooterFontSize;
            tm.FontFamily = Fonts.TextFamily01;
            tm.FontWeight = ToFontWeight(Fonts.TextStyle01);
            tm.FontStyle = ToFontStyle(Fonts.TextStyle01);
            tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            Grid.SetRow(tm, jm);
            Grid.SetRowSpan(tm, 2);
            Grid.SetColumn(tm, 0);
            tm.HorizontalAlignment = HorizontalAlignment.Left;
            tm.VerticalAlignment = VerticalAlignment.Center;
            tm.Margin = new Thickness(CellMargin, 0, 0, 0);
            tm.Text = HeaderTexts[7];
            rc.Children.Add(tm);

            // Grades use the same quarter value in bands of 5. Below 5 gives Latitudes[0], 5 to
            // below 10 gives [1], 10 to below 15 gives [2] and 15 to below 20 gives [3]. Anything
            // else, including 20 and up or a negative value, gives [4]. For example, 10.5 falls in
            // band [2].
            for (aaJm = 1; aaJm <= 7; aaJm++)
            {
                if ((kyhb[5][aaJm] / 4f) >= 0 && (kyhb[5][aaJm] / 4f) < 5)
                    or = Latitudes[0];

                else if ((kyhb[5][aaJm] / 4f) >= 5 && (kyhb[5][aaJm] / 4f) < 10)
                    or = Latitudes[1];

                else if ((kyhb[5][aaJm] / 4f) >= 10 && (kyhb[5][aaJm] / 4f) < 15)
                    or = Latitudes[2];

                else if ((kyhb[5][aaJm] / 4f) >= 15 && (kyhb[5][aaJm] / 4f) < 20)
                    or = Latitudes[3];

                else
                    or = Latitudes[4];

                tm = new TextBlock();
                tm.FontSize = FooterFontSize;
                tm.FontFamily = Fonts.TextFamily01;
                tm.FontWeight = ToFontWeight(Fonts.TextStyle01);
                tm.FontStyle = ToFontStyle(Fonts.TextStyle01);
                tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                tm.HorizontalAlignment = HorizontalAlignment.Center;
                tm.VerticalAlignment = VerticalAlignment.Center;

                Grid.SetRow(tm, jm);
                Grid.SetRowSpan(tm, 2);
                Grid.SetColumn(tm, aaJm);

                tm.Text = or;
                rc.Children.Add(tm);
            }

            #endregion

            #region Grid design

            // The Border is always in the tree. Only ShowBorder gives it a thickness, brush and
            // corner radius; otherwise WPF's default zero thickness draws nothing.
            Border brd = new Border();
            if (ShowBorder)
            {
                brd.BorderThickness = new Thickness(1, 1, 1, 1);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.CornerRadius = new CornerRadius(BorderCornerRadius);
            }

            //Vertical lines
            int aasJm = 7;
            // Passes start row 2, end row jm + 1 = 11 and a count of 7 to the shared rule helper.
            AddVerticalRules(ref rc, 2, jm + 1, aasJm);

            //Horizontal lines
            int[] rwss = new int[3];
            // Horizontal rules are requested under rows 1, 2 and jm - 1 = 9, across 8 columns,
            // with 3 entries.
            rwss[0] = 1; rwss[1] = 2; rwss[2] = jm - 1;
            AddRowRules(ref rc, rwss, aasJm + 1, 3);

            // Adds per-row rules from row 3 to jm - 1 = 9 across the 8 columns.
            AddRangeRowRules(ref rc, 3, (aasJm + 1), jm - 1);

            // Nesting order is Grid, then Border, then Viewbox, then the margin-positioned Grid.
            brd.Child = rc;
            dl.Child = brd;
            fnt.Children.Add(dl);
            // Each call appends a new element to Page, so calling twice adds the table twice.
            Page.Children.Add(fnt);

            #endregion
        }

        /// <summary>
        /// Lays out a five-column table: a title over rows 0 and 1, column headers on row 2, and
        /// five data rows 3 to 7. Column 4 of the data rows is a single cell spanning all five.
        /// Position and size parameters are handled as in the other table.
        /// </summary>
        private void BuildVarshPhalGrid2(double left, double right, double top, double bottom, double width, double height)
        {
            double dg = left, dp = right, @if = bottom;
            BaseOffset = 0;
            SetPageScale(width, height);

            double @in = ToPageX(dg), @is = ToPageY(top);
            // Same font scaling rule as the other table; no footer size is set here because this
            // table has no footer row.
            double on = ScaleX;
            if (ScaleX > ScaleY)
                on = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * on);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * on);
            LabelFontSize = (int)((LabelFontBase + Padding) * on);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * on);
            CellFontSize = (int)((ValueBaseSize + Padding) * on);

            string @or = "";

            #region Table definition

            Grid rc = new Grid();
            rc.Width = width * WidthScale;
            rc.Height = height * HeightScale;
            // Column widths are 130, 50, 60, 120 and 80, for 440 units times ScaleX.
            ColumnDefinition te = new ColumnDefinition();
            te.Width = new GridLength(130 * ScaleX);
            rc.ColumnDefinitions.Add(te);
            te = new ColumnDefinition();
            te.Width = new GridLength(50 * ScaleX);
            rc.ColumnDefinitions.Add(te);
            te = new ColumnDefinition();
            te.Width = new GridLength(60 * ScaleX);
            rc.ColumnDefinitions.Add(te);
            te = new ColumnDefinition();
            te.Width = new GridLength(120 * ScaleX);
            rc.ColumnDefinitions.Add(te);
            te = new ColumnDefinition();
            te.Width = new GridLength(80 * ScaleX);
            rc.ColumnDefinitions.Add(te);

            TextBlock tm;
            int jm = -1;

            #endregion

            #region Viewbox stuff

            var clr = new StackPanel();
            clr.Orientation = Orientation.Vertical;
            clr.HorizontalAlignment = HorizontalAlignment.Center;

            Grid fnt = new Grid();
            fnt.RowDefinitions.Add(new RowDefinition());
            fnt.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox dl = new Viewbox();
            fnt.Margin = new Thickness(@in, @is, dp, @if);
            fnt.Width = width * WidthScale;
            fnt.Height = height * HeightScale;
            fnt.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(dl, 0);
            Grid.SetColumn(dl, 0);
            dl.Width = width * WidthScale;
            dl.Height = height * HeightScale;
            dl.HorizontalAlignment = HorizontalAlignment.Left;
            dl.Stretch = Stretch.Fill;

            #endregion

            #region Heading Rows

            //Row 1 (Head)
            rc.RowDefinitions.Add(new RowDefinition());
            jm++;
            //Row 2 (Blank)
            rc.RowDefinitions.Add(new RowDefinition());
            jm++;

            tm = new TextBlock();
            tm.FontSize = TitleFontSize2;
            tm.FontFamily = Fonts.TextFamily06;
            tm.FontWeight = ToFontWeight(Fonts.TextStyle06);
            tm.FontStyle = ToFontStyle(Fonts.TextStyle06);
            tm.HorizontalAlignment = HorizontalAlignment.Center;
            tm.VerticalAlignment = VerticalAlignment.Center;
            tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(tm, 0);
            Grid.SetRowSpan(tm, 2);
            Grid.SetColumn(tm, 0);
            // The title spans all five columns and uses the fifth segment of PrnVHeadStr.
            Grid.SetColumnSpan(tm, 5);
            tm.Text = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("PrnVHeadStr"), ref LanguageStrings)[4];
            rc.Children.Add(tm);

            #endregion

            // Five entries of rtoarr are read as planet indices per row. astimg is indexed by
            // those planet indices, rtoarr2 gives per-row indices into rf, and rtoarr3 is a single
            // planet index.
            float[] astimg = null;
            byte[] rtoarr = null, rtoarr2 = null;
            byte rtoarr3 = 0;
            varshPhal.CallVarshphalVarsheshwar(out rtoarr, out astimg, out rtoarr2, out rtoarr3);

            // HeaderTexts gives the five row labels; Latitudes gives the five column headers.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("PrnVarsheshwarLeftHead"), ref LanguageStrings);
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("PrnVarsheshwarTopHead"), ref LanguageStrings);

            #region Filling rows

            //Row 3
            rc.RowDefinitions.Add(new RowDefinition());
            jm++;

            byte ttRw = 0;

            // Columns 0 to 3 are left aligned with CellMargin; column 4 is centred.
            for (ttRw = 0; ttRw < 5; ttRw++)
            {
                tm = new TextBlock();
                tm.FontSize = HeaderFontSize;
                tm.FontFamily = Fonts.TextFamily08;
                tm.FontWeight = ToFontWeight(Fonts.TextStyle08);
                tm.FontStyle = ToFontStyle(Fonts.TextStyle08);
                tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tm, jm);
                Grid.SetColumn(tm, ttRw);
                tm.VerticalAlignment = VerticalAlignment.Center;

                //Column name
                if (ttRw == 4)
                {
                    // Drops the last character of the fifth header. An empty segment would make
                    // the length -1, and Substring would throw ArgumentOutOfRangeException.
                    tm.Text = Latitudes[ttRw].Substring(0, Latitudes[ttRw].Length - 1);
                    tm.HorizontalAlignment = HorizontalAlignment.Center;
                }

                else
                {
                    tm.HorizontalAlignment = HorizontalAlignment.Left;
                    tm.Margin = new Thickness(CellMargin, 0, 0, 0);
                    tm.Text = Latitudes[ttRw];
                }

                rc.Children.Add(tm);

            }

            //Grid Names
            for (ttRw = 0; ttRw <= 4; ttRw++)
            {
                // Each pass adds a row, so labels land on rows 3 to 7 and jm ends at 7.
                rc.RowDefinitions.Add(new RowDefinition());
                jm++;

                tm = new TextBlock();
                tm.FontSize = LabelFontSize;
                tm.FontFamily = Fonts.TextFamily03;
                tm.FontWeight = ToFontWeight(Fonts.TextStyle03);
                tm.FontStyle = ToFontStyle(Fonts.TextStyle03);
                tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(tm, jm);
                Grid.SetColumn(tm, 0);
                tm.HorizontalAlignment = HorizontalAlignment.Left;
                tm.VerticalAlignment = VerticalAlignment.Center;
                tm.Margin = new Thickness(CellMargin, 0, 0, 0);
                tm.Text = HeaderTexts[ttRw];
                rc.Children.Add(tm);
            }

            //Grid timing
            string[] rf = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("AstroVPLagnaAspectNm"), ref LanguageStrings);

            // jm is rewound so that data pass ttRw fills grid row ttRw + 3.
            jm = 2;
            for (ttRw = 0; ttRw <= 4; ttRw++)
            {
                #region varg

                jm++;
                tm = new TextBlock();
                tm.FontSize = SmallFontSize2;
                tm.FontFamily = Fonts.TextFamily05;
                tm.FontWeight = ToFontWeight(Fonts.TextStyle05);
                tm.FontStyle = ToFontStyle(Fonts.TextStyle05);
                tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(tm, jm);
                Grid.SetColumn(tm, 1);
                tm.HorizontalAlignment = HorizontalAlignment.Left;
                tm.VerticalAlignment = VerticalAlignment.Center;
                tm.Margin = new Thickness(CellMargin, 0, 0, 0);
                // Row order comes from rtoarr, not from planet number. For example, rtoarr[0] = 5
                // puts PlanetNames2[5] on row 3.
                tm.Text = PlanetNames2[rtoarr[ttRw]];
                rc.Children.Add(tm);
                #endregion

                #region varsh_phal

                // The value is looked up by the row's planet index, so with rtoarr[0] = 5 row 3
                // shows astimg[5] with two decimals.
                or = string.Format("{0:F2}", astimg[rtoarr[ttRw]]);

                tm = new TextBlock();

                tm.FontSize = CellFontSize;
                tm.FontFamily = Fonts.TextFamily25;
                tm.FontWeight = ToFontWeight(Fonts.TextStyle05);
                tm.FontStyle = ToFontStyle(Fonts.TextStyle05);
                tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                Grid.SetRow(tm, jm);
                Grid.SetColumn(tm, 2);
                tm.HorizontalAlignment = HorizontalAlignment.Left;
                tm.VerticalAlignment = VerticalAlignment.Center;
                tm.Margin = new Thickness(CellMargin, 0, 0, 0);
                tm.Text = or;
                rc.Children.Add(tm);
                #endregion

                #region vimsh

                tm = new TextBlock();
                tm.FontSize = SmallFontSize2;
                tm.FontFamily = Fonts.TextFamily05;
                tm.FontWeight = ToFontWeight(Fonts.TextStyle05);
                tm.FontStyle = ToFontStyle(Fonts.TextStyle05);
                tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(tm, jm);
                Grid.SetColumn(tm, 3);
                tm.HorizontalAlignment = HorizontalAlignment.Left;
                tm.VerticalAlignment = VerticalAlignment.Center;
                tm.Margin = new Thickness(CellMargin, 0, 0, 0);
                // rtoarr2 selects which segment of AstroVPLagnaAspectNm appears on this row.
                tm.Text = rf[rtoarr2[ttRw]];
                rc.Children.Add(tm);
                #endregion
            }

            //Kakshya
            tm = new TextBlock();
            // Unlike the other cells, the weight is forced to bold instead of coming from
            // TextStyle05.
            tm.FontSize = SmallFontSize2;
            tm.FontFamily = Fonts.TextFamily05;
            tm.FontWeight = FontWeights.Bold;
            tm.FontStyle = ToFontStyle(Fonts.TextStyle05);
            tm.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tm.HorizontalAlignment = HorizontalAlignment.Center;
            tm.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(tm, 3);
            Grid.SetColumn(tm, 4);
            // One cell in column 4 covers rows 3 to 7. It takes its name from PlanetNames, not
            // PlanetNames2.
            Grid.SetRowSpan(tm, 5);

            tm.Text = PlanetNames[rtoarr3];
            rc.Children.Add(tm);


            #endregion

            #region Grid design

            Border brd = new Border();
            if (ShowBorder)
            {
                brd.BorderThickness = new Thickness(1, 1, 1, 1);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.CornerRadius = new CornerRadius(BorderCornerRadius);
            }

            //Vertical lines
            int aasJm = 4;
            // Passes start row 2, end row jm + 1 = 8 and a count of 4.
            AddVerticalRules(ref rc, 2, jm + 1, aasJm);

            //Horizontal lines
            int[] rwss = new int[2];
            // Rules go under rows 1 and 2 only, across 5 columns; unlike the other table, no rule
            // is requested near the bottom.
            rwss[0] = 1; rwss[1] = 2;
            AddRowRules(ref rc, rwss, aasJm + 1, 2);

            // Per-row rules run from row 3 to jm = 7; the other table stops at jm - 1.
            AddRangeRowRules(ref rc, 3, (aasJm + 1), jm);

            brd.Child = rc;
            dl.Child = brd;
            fnt.Children.Add(dl);
            // Appends a new positioned element to Page on every call, as the other table does.
            Page.Children.Add(fnt);

            #endregion
        }
        #endregion
    }
}

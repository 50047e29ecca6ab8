/*
 * Builds one printed page with an ascendant table based on sidereal time for latitude 45:00N.
 * Fonts and a nine-column WPF Grid are sized from the page scale, then a title and a latitude
 * subtitle are written. A fixed chart is made the global active set, and Panchang returns hour
 * values and zodiac positions. These fill three bands of eight hour columns, each with an hour
 * header, a unit row and six minute rows. Rules and borders are drawn over the grid, which is
 * wrapped in a Viewbox inside a margin grid and added to Page, and the global ayanamsa index, set
 * to 7 meanwhile, is restored.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using DallaRa;
using System.Resources;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Print Sidereal Table
        /// </summary>
        #region PrintSiderealTAble
        private void BuildTablePage4(double Leftmgn, double Rightmngn, double Topmgn, double bottommgn, double ptwidth, double ptheigtht)
        {
            // The four margins are copied to locals; only left and top are later scaled, while
            // right and bottom go unchanged into grid1's Margin.
            Double leftmgn = Leftmgn, topmgn = Topmgn, rightmngn = Rightmngn, bmngn = bottommgn;

            CalculationHelpers tmprpt = new CalculationHelpers();

            // StartPage and ComputeScale are called ahead of every read of ScaleX, ScaleY,
            // ScaleHorizontal and ScaleVertical below, and BaseOffset is set to 0 for this page.
            StartPage();
            BaseOffset = 0;
            ComputeScale(ptwidth, ptheigtht);

            double LeftMargin = ScaleHorizontal(leftmgn);
            double TopMargin = ScaleVertical(topmgn);
            // Fonts scale by the smaller of ScaleX and ScaleY, so text fits the tighter
            // direction. With 1.2 and 0.9, mSize is 0.9, and a base sum of 13 gives 11.7, which
            // the int cast truncates to 11.
            double mSize = ScaleX;

            if (ScaleX > ScaleY)
                mSize = ScaleY;

            // Chart types 0 and 11 share one set of sizes; every other type gets larger small
            // text, a second title size based on HeadingSize, and smaller cell text. If BaseSize
            // were 8 with Padding 0 and mSize 1, the cell font would be 9 here and 11 in the else
            // branch.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * mSize);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * mSize);
                TitleFontSize2 = (int)((HeadingSize + 1 + Padding) * mSize);
                CellFontSize = (int)((BaseSize + 1 + Padding) * mSize);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * mSize);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * mSize);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * mSize);
                CellFontSize = (int)((BaseSize + 3 + Padding) * mSize);
            }

            // grd12 is the table itself; it takes the page size multiplied by WidthScale and
            // HeightScale, and its nine columns are fixed widths while its rows are added as the
            // layout proceeds.
            Grid grd12 = new Grid();
            grd12.Width = ptwidth * WidthScale;
            grd12.Height = ptheigtht * HeightScale;

            ColumnDefinition clmdef = new ColumnDefinition();
            // Column 0 holds the minute labels at 40 units, and columns 1 to 8 hold one hour each
            // at 75 units, giving 640 × ScaleX in all.
            clmdef.Width = new GridLength(40 * ScaleX);
            grd12.ColumnDefinitions.Add(clmdef);

            clmdef = new ColumnDefinition();
            clmdef.Width = new GridLength(75 * ScaleX);
            grd12.ColumnDefinitions.Add(clmdef);

            clmdef = new ColumnDefinition();
            clmdef.Width = new GridLength(75 * ScaleX);
            grd12.ColumnDefinitions.Add(clmdef);

            clmdef = new ColumnDefinition();
            clmdef.Width = new GridLength(75 * ScaleX);
            grd12.ColumnDefinitions.Add(clmdef);

            clmdef = new ColumnDefinition();
            clmdef.Width = new GridLength(75 * ScaleX);
            grd12.ColumnDefinitions.Add(clmdef);

            clmdef = new ColumnDefinition();
            clmdef.Width = new GridLength(75 * ScaleX);
            grd12.ColumnDefinitions.Add(clmdef);

            clmdef = new ColumnDefinition();
            clmdef.Width = new GridLength(75 * ScaleX);
            grd12.ColumnDefinitions.Add(clmdef);

            clmdef = new ColumnDefinition();
            clmdef.Width = new GridLength(75 * ScaleX);
            grd12.ColumnDefinitions.Add(clmdef);

            clmdef = new ColumnDefinition();
            clmdef.Width = new GridLength(75 * ScaleX);
            grd12.ColumnDefinitions.Add(clmdef);

            // BelroTraText is reused for every cell: each assignment makes a new TextBlock, which
            // is placed with Grid attached properties and then added to grd12.
            TextBlock BelroTraText;

            // R_No holds the last row index used in grd12; starting at -1 makes the first
            // increment land on row 0.
            int R_No = -1;

            // grid1 is the outer one-cell grid that carries the page margins and holds the
            // Viewbox.
            Grid grid1 = new Grid();

            grid1.RowDefinitions.Add(new RowDefinition());
            grid1.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox BelroTraImage = new Viewbox();

            // Left and top margins pass through ScaleHorizontal and ScaleVertical, while right and bottom
            // are used as given.
            grid1.Margin = new Thickness(LeftMargin, TopMargin, rightmngn, bmngn);
            grid1.Width = ptwidth * WidthScale;
            grid1.Height = ptheigtht * HeightScale;

            grid1.HorizontalAlignment = HorizontalAlignment.Stretch;


            // The Viewbox sits in grid1's single cell, aligned to the left.
            Grid.SetRow(BelroTraImage, 0);
            Grid.SetColumn(BelroTraImage, 0);

            BelroTraImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales the bordered table to fill the Viewbox in both directions,
            // without keeping its aspect ratio.
            BelroTraImage.Stretch = Stretch.Fill;

            string str11 = "";
            string img = "";

            // Cl_No is the current hour column, 1 to 8. DtSkp is the column count, 9, used as the
            // span of every full-width title and rule.
            int Cl_No = 0;
            int DtSkp = 9;

            // Latitudes is a member, not a local, and is replaced here with one entry; Paridhi
            // holds the same latitude as printed text without the direction letter, and both are
            // read by the same index u.
            Latitudes = new string[] { "45:00N" };
            string[] Paridhi = { "45:00" };

            // Astronomy is created only when it is still null, so an existing instance is reused.
            Panchang pan = new Panchang();
            DtType tdt = new DtType();
            if (Astronomy == null)
                Astronomy = new DallaRa.Astronomy();
            TmType tt = new TmType();
            double[] hrs = null;
            double[] rst = null;
            // The global ayanamsa index is saved and forced to 7 for the table calculation.
            byte ayop = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;

            // One pass per latitude; with a single entry the body runs once and grows grd12 to 28
            // rows: 2 title rows, 2 subtitle rows and 24 table rows.
            for (int u = 0; u < 1; u++)
            {
                str11 = Paridhi[u];

                // Rows 0 and 1 hold the title; the TextBlock is placed at R_No - 1 with a row span
                // of 2 so it covers both.
                grd12.RowDefinitions.Add(new RowDefinition());
                R_No++;

                grd12.RowDefinitions.Add(new RowDefinition());
                R_No++;

                BelroTraText = new TextBlock();

                BelroTraText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                Grid.SetRow(BelroTraText, R_No - 1);
                Grid.SetRowSpan(BelroTraText, 2);
                Grid.SetColumn(BelroTraText, 0);
                Grid.SetColumnSpan(BelroTraText, DtSkp);
                BelroTraText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                BelroTraText.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                Run run = new Run();
                // The English title is used only for chart type 0; any other type, 11 included,
                // gets the alternate title string drawn in TextFamily08.
                img = "Ascendent Table- Based on Sidereal Time";
                if (ChartType != 0)
                    img = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                run.Text = img;
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.TextFamily08;
                run.FontWeight = FontWeights.Bold;
                BelroTraText.Inlines.Add(run);

                grd12.Children.Add(BelroTraText);

                // Rows 2 and 3 hold the subtitle, which is one TextBlock spanning both rows and
                // all nine columns.
                grd12.RowDefinitions.Add(new RowDefinition());
                R_No++;
                // The two subtitle rows get a fixed height of 16 × ScaleY. Every other row keeps
                // the default star height and shares what is left of the page equally.
                grd12.RowDefinitions[R_No].Height = new GridLength(16 * ScaleY);

                grd12.RowDefinitions.Add(new RowDefinition());
                R_No++;
                grd12.RowDefinitions[R_No].Height = new GridLength(16 * ScaleY);

                BelroTraText = new TextBlock();

                BelroTraText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                Grid.SetRow(BelroTraText, R_No - 1);
                Grid.SetRowSpan(BelroTraText, 2);
                Grid.SetColumn(BelroTraText, 0);
                Grid.SetColumnSpan(BelroTraText, DtSkp);
                BelroTraText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                BelroTraText.VerticalAlignment = System.Windows.VerticalAlignment.Center;


                run = new Run();
                // Segment 7 of the lBirthDetails template is the label printed before the
                // latitude.
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                BelroTraText.Inlines.Add(run);

                run = new Run();
                // The latitude text is padded with a space on each side and drawn 4 sizes smaller
                // for chart types other than 0 and 11.
                run.Text = " " + str11 + " ";
                run.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11)
                    run.FontSize = TitleFontSize2;
                else
                    run.FontSize = TitleFontSize2 - 4;
                run.FontWeight = FontWeights.Bold;
                BelroTraText.Inlines.Add(run);

                run = new Run();
                // The direction word is taken from the latitude the table is calculated for, so it
                // matches the printed latitude.
                SetClass hdrSet = new SetClass();
                hdrSet.Latitude.StrToLatLongType(Latitudes[u]);
                // DirectionLbl turns the parsed Direction into an index into the
                // DirectionLabelsFullNm segments.
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)(GlobalFunction.DirectionLbl(hdrSet.Latitude.Direction))];
                
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                BelroTraText.Inlines.Add(run);

                grd12.Children.Add(BelroTraText);

               
                
                // Aligned to the bottom of row 3, this rule underlines the subtitle across all
                // nine columns.
                Border borderForTable1 = new Border();
                borderForTable1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                borderForTable1.CornerRadius = new CornerRadius(BorderRadius);
                borderForTable1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderForTable1.HorizontalAlignment = HorizontalAlignment.Stretch;
                borderForTable1.VerticalAlignment = VerticalAlignment.Bottom;

                Grid.SetRow(borderForTable1, R_No);
                Grid.SetColumn(borderForTable1, 0);
                Grid.SetColumnSpan(borderForTable1, DtSkp);
                grd12.Children.Add(borderForTable1);

                // PPS holds the three labels of the unit row for chart types other than 0, drawn
                // in TextFamily06.
                string[] PPS = { "jk", "d", "fo" };



                // Each of the three bands uses eight rows: one hour header row, one unit row and
                // six minute rows.
                for (int jj = 0; jj < 24; jj++)
                {
                    grd12.RowDefinitions.Add(new RowDefinition());
                }

                // R_No moves to row 4, the first table row; St_No keeps the first row of the
                // current band so each hour column can restart there.
                R_No++;

                int St_No = R_No;

                // The corner cell at row 4, column 0 shows segment 1 of the PanchHMS template; it
                // is written once, above the first band only.
                BelroTraText = new TextBlock();

                BelroTraText.FontSize = SmallFontSize2;
                BelroTraText.FontFamily = Fonts.TextFamily06;
                BelroTraText.FontWeight = FontWeights.Bold;

                BelroTraText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                Grid.SetRow(BelroTraText, R_No);
                Grid.SetColumn(BelroTraText, 0);
                BelroTraText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                BelroTraText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                BelroTraText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                grd12.Children.Add(BelroTraText);

                //Date of Birth
                SetClass set = new SetClass();
                set.DOB.StrToDtType("01/01/2001");
                set.TOB.StrToTmType("00:00:00");
                set.Latitude.StrToLatLongType("00:00N");
                set.Longitude.StrToLatLongType("82:30E");

                //Time Zone
                set.Zone.StrToLatLongType("82:30E");

                //City
                set.City = "Delhi";
                set.Country = "India";

                set.TCor = 0;

                // The latitude parsed above is overwritten here, so the calculation uses
                // Latitudes[u].
                set.Latitude.StrToLatLongType(Latitudes[u]);

                // The fixed set becomes the global ActiveSet before SetAstroData is called;
                // nothing below puts back the previous active set.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = set;
                Astronomy.SetAstroData();

                // tdt gets the set's date by a string round trip and is passed to
                // CallAscTableReportForPrint, which returns the hrs and rst arrays.
                tdt.StrToDtType(set.DOB.DateToStr());
                pan.CallAscTableReportForPrint(tdt, out hrs, out rst);
                // cnt indexes rst and moves by one per value cell, so each hour column takes six
                // entries and the table reads 3 × 8 × 6 = 144 in order. At a column header cnt is
                // (ir × 8 + ic − 1) × 6; for band 1, column 3 that is 60, and the column shows
                // rst[60] to rst[65].
                int cnt = 0;
                // ir picks the band and ic the hour column, so band 0 holds the first eight
                // columns of values, band 1 the next eight, and so on.
                for (int ir = 0; ir < 3; ir++)
                {
                    for (int ic = 1; ic < 9; ic++)
                    {
                        Cl_No = ic;
                        BelroTraText = new TextBlock();
                        BelroTraText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                        Grid.SetRow(BelroTraText, R_No);
                        Grid.SetColumn(BelroTraText, Cl_No);
                        BelroTraText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        BelroTraText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The header reads hrs at the same cnt, so hrs is indexed at multiples of
                        // 6; only the hour part of the formatted time is printed, followed by
                        // TimeUnitLabels[0].
                        img = tmprpt.FormatMinuteSecondRounded(hrs[cnt]);
                        tt.StrToTmType(img);
                        run = new Run(tt.Hour.ToString() + " ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        BelroTraText.Inlines.Add(run);

                        run = new Run();
                        run.Text = TimeUnitLabels[0];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily05;
                        BelroTraText.Inlines.Add(run);

                        grd12.Children.Add(BelroTraText);

                        // Thin rules at the top and bottom of the header row; starting at column 0
                        // with a span of DtSkp, they also cross the minute column.
                        borderForTable1 = new Border();
                        borderForTable1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        borderForTable1.CornerRadius = new CornerRadius(BorderRadius);
                        borderForTable1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        borderForTable1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        borderForTable1.VerticalAlignment = VerticalAlignment.Top;

                        Grid.SetRow(borderForTable1, R_No);
                        Grid.SetColumn(borderForTable1, 0);
                        Grid.SetColumnSpan(borderForTable1, DtSkp);
                        grd12.Children.Add(borderForTable1);


                        borderForTable1 = new Border();
                        borderForTable1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        borderForTable1.CornerRadius = new CornerRadius(BorderRadius);
                        borderForTable1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        borderForTable1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        borderForTable1.VerticalAlignment = VerticalAlignment.Bottom;

                        Grid.SetRow(borderForTable1, R_No);
                        Grid.SetColumn(borderForTable1, 0);
                        Grid.SetColumnSpan(borderForTable1, DtSkp);
                        grd12.Children.Add(borderForTable1);

                        // R_No moves to the unit row of this band.
                        R_No++;

                        // Chart type 0 writes literal symbols with colons, raising the o and '
                        // runs as superscripts at half the cell size; other types write the three
                        // PPS labels separated by colons, each one size smaller than usual.
                        if (ChartType == 0)
                        {
                            BelroTraText = new TextBlock();

                            BelroTraText.FontSize = CellFontSize;
                            BelroTraText.FontFamily = Fonts.TextFamily25;

                            BelroTraText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                            Grid.SetRow(BelroTraText, R_No);
                            Grid.SetColumn(BelroTraText, ic);
                            BelroTraText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            BelroTraText.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            run = new Run("s  :  ");
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            BelroTraText.Inlines.Add(run);

                            run = new Run("o");
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * .5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            BelroTraText.Inlines.Add(run);

                            run = new Run("  :  ");
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            BelroTraText.Inlines.Add(run);

                            run = new Run("'");
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * .5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            BelroTraText.Inlines.Add(run);

                            grd12.Children.Add(BelroTraText);
                        }
                        else
                        {
                            BelroTraText = new TextBlock();


                            BelroTraText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                            Grid.SetRow(BelroTraText, R_No);
                            Grid.SetColumn(BelroTraText, ic);
                            BelroTraText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            BelroTraText.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            run = new Run();
                            run.Text = PPS[0];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            BelroTraText.Inlines.Add(run);

                            run = new Run(" : ");
                            run.FontSize = CellFontSize - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            BelroTraText.Inlines.Add(run);

                            run = new Run();
                            run.Text = PPS[1];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            BelroTraText.Inlines.Add(run);

                            run = new Run(" : ");
                            run.FontSize = CellFontSize - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            BelroTraText.Inlines.Add(run);

                            run = new Run();
                            run.Text = PPS[2];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            BelroTraText.Inlines.Add(run);

                            grd12.Children.Add(BelroTraText);
                        }
                        // Six value rows follow. Only the first column also writes the minute
                        // label in column 0, ic1 × 10 as two digits: 00, 10, 20, 30, 40, 50.
                        for (int ic1 = 0; ic1 < 6; ic1++)
                        {
                            R_No++;
                            if (Cl_No == 1)
                            {
                                BelroTraText = new TextBlock();
                                BelroTraText.FontSize = CellFontSize;
                                BelroTraText.FontFamily = Fonts.TextFamily25;
                                BelroTraText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);

                                Grid.SetRow(BelroTraText, R_No);
                                Grid.SetColumn(BelroTraText, 0);
                                BelroTraText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                BelroTraText.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                                BelroTraText.Text = string.Format("{0:D2}", ic1 * 10);
                                grd12.Children.Add(BelroTraText);
                            }
                            BelroTraText = new TextBlock();
                            // Each value cell takes the next rst entry, formatted by
                            // FormatZodiacPosition, and advances cnt.
                            img = tmprpt.FormatZodiacPosition(rst[cnt++]);
                            BelroTraText.FontSize = CellFontSize;
                            BelroTraText.FontFamily = Fonts.TextFamily25;
                            BelroTraText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                            Grid.SetRow(BelroTraText, R_No);
                            Grid.SetColumn(BelroTraText, Cl_No);
                            BelroTraText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            BelroTraText.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            BelroTraText.Text = img;


                            grd12.Children.Add(BelroTraText);
                        }

                        // Vertical rules at the right edge of the column span St_No to R_No, the
                        // eight rows of the band; column 1 also draws the rule to the right of the
                        // minute column.
                        if (Cl_No == 1)
                        {
                            borderForTable1 = new Border();
                            borderForTable1.BorderThickness = new Thickness(0.25, 0, 0, 0);
                            borderForTable1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            borderForTable1.HorizontalAlignment = HorizontalAlignment.Right;
                            borderForTable1.VerticalAlignment = VerticalAlignment.Stretch;

                            Grid.SetRow(borderForTable1, St_No);
                            Grid.SetColumn(borderForTable1, 0);
                            Grid.SetRowSpan(borderForTable1, R_No - St_No + 1);
                            grd12.Children.Add(borderForTable1);
                        }
                        borderForTable1 = new Border();

                        borderForTable1.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        borderForTable1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        borderForTable1.HorizontalAlignment = HorizontalAlignment.Right;
                        borderForTable1.VerticalAlignment = VerticalAlignment.Stretch;

                        Grid.SetRow(borderForTable1, St_No);
                        Grid.SetColumn(borderForTable1, Cl_No);
                        Grid.SetRowSpan(borderForTable1, R_No - St_No + 1);
                        grd12.Children.Add(borderForTable1);

                        // Columns 1 to 7 reset R_No to the band's first row so the next column
                        // fills the same rows; after column 8 R_No stays on the band's last row.
                        if (Cl_No < 8)
                            R_No = St_No;

                    }
                    // Moves to the first row of the next band. After the third band R_No is 28,
                    // one past the last row index 27, and the borders below use that value.
                    R_No++;
                    St_No = R_No;
                }
            }

            // This rule lies on top of row 2, the first subtitle row, and spans all nine columns.
            Border borderForTable = new Border();
            //Top
            borderForTable.BorderThickness = new Thickness(0, 0.5, 0, 0);
            borderForTable.CornerRadius = new CornerRadius(BorderRadius);
            borderForTable.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            borderForTable.HorizontalAlignment = HorizontalAlignment.Stretch;
            borderForTable.VerticalAlignment = VerticalAlignment.Top;

            Grid.SetRow(borderForTable, 2);
            Grid.SetColumn(borderForTable, 0);
            Grid.SetColumnSpan(borderForTable, DtSkp);
            grd12.Children.Add(borderForTable);

            //Bottom
            borderForTable = new Border();
            borderForTable.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            borderForTable.CornerRadius = new CornerRadius(BorderRadius);
            borderForTable.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            borderForTable.HorizontalAlignment = HorizontalAlignment.Stretch;
            borderForTable.VerticalAlignment = VerticalAlignment.Bottom;

            // R_No + 1 is 29, past the last row; a Grid places an out-of-range row index in its
            // last row, so this rule sits at the bottom of row 27.
            Grid.SetRow(borderForTable, R_No + 1);
            Grid.SetColumn(borderForTable, 0);
            Grid.SetColumnSpan(borderForTable, DtSkp);
            grd12.Children.Add(borderForTable);

            //Left
            if (!BordersEnabled)
            {
                // Without BordersEnabled, separate rules run from row 2 down at the outer left and
                // right edges; column 14 is beyond the nine columns, so the Grid places the right
                // rule in column 8.
                borderForTable = new Border();
                borderForTable.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                borderForTable.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderForTable.HorizontalAlignment = HorizontalAlignment.Left;
                borderForTable.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(borderForTable, 2);
                Grid.SetColumn(borderForTable, 0);
                Grid.SetRowSpan(borderForTable, R_No + 1);
                grd12.Children.Add(borderForTable);

                //Right
                borderForTable = new Border();
                borderForTable.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                borderForTable.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderForTable.HorizontalAlignment = HorizontalAlignment.Right;
                borderForTable.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(borderForTable, 2);
                Grid.SetColumn(borderForTable, 14);
                Grid.SetRowSpan(borderForTable, R_No + 1);
                grd12.Children.Add(borderForTable);
            }

            Border brder = new Border();
            // With BordersEnabled set, the whole table gets one rounded border of thickness 1 here instead
            // of the separate left and right rules. Otherwise brder has no thickness and only
            // wraps the grid.
            if (BordersEnabled)
            {

                brder.BorderThickness = new Thickness(1, 1, 1, 1);
                brder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brder.CornerRadius = new CornerRadius(BorderRadius);
            }

            // DtSkp is set to 9 again, the value it has held throughout. The helpers take the grid
            // by reference and are given row numbers from the finished layout, R_No + 1 and R_No,
            // so they belong after the band loop.
            DtSkp = 9;
            AddVerticalRules(ref grd12, 4, R_No + 1, DtSkp);
            AddRowRules(ref grd12, new int[] { 1, 2, 3 }, DtSkp + 1, 3);
            AddRangeRowRules(ref grd12, 5, DtSkp + 1, R_No);
            AddVerticalRulesAt(ref grd12, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting is grd12 inside brder, brder inside the Viewbox, the Viewbox inside
            // grid1, and grid1 added to Page.
            brder.Child = grd12;
            BelroTraImage.Child = brder;
            grid1.Children.Add(BelroTraImage);
            Page.Children.Add(grid1);

            // Puts back the ayanamsa index saved before the calculation.
            GlobalFunction.OptAyanamsaIndex = ayop;
        }
        #endregion


    }
}

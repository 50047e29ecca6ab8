/*
 * Lays out one printable page that holds two ascendant tables, one for each of two fixed
 * latitudes, as a WPF Grid wrapped in a Viewbox and added to Page. Each section has a heading, a
 * row of column captions and twenty-eight data rows. The data rows are filled from the two arrays
 * that Panchang.CallAscTableReportForPrint returns after a fixed SetClass has been made
 * GlobalFunction.ActiveSet. Along the way the method writes shared state: it overwrites Latitudes,
 * GlobalFunction.ActiveSet and the font size fields, and it switches
 * GlobalFunction.OptAyanamsaIndex to 7, putting the previous value back only at the very end.
 * English text is used only when ChartType is 0; every other ChartType gets the alternative
 * strings.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Documents.Serialization;
using System.Printing;
using System.IO.Compression;
using System.Resources;
using DallaRa;
using CityDB;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the page in this order: scale and fonts, a seven-column grid, a two-row page
        /// title, then two passes of pp (0 and 1) that each append 31 rows (two heading, one
        /// caption, twenty-eight data), for 64 rows in all, then the frame rules and the nesting
        /// into Page. The left and top arguments go through ScaleHorizontal and ScaleVertical,
        /// while right and bottom go into the outer margin as given.
        /// </summary>
        private void BuildAscendantTable2(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            // ScaleX and ScaleY are read only after StartPage and ComputeScale have run with this
            // page's size.
            StartPage();
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            double l = ScaleHorizontal(left);
            double t = ScaleVertical(top);
            double scale = ScaleX;
            // scale is the smaller of ScaleX and ScaleY, so fonts never grow past the
            // page's height/width scale.
            if (ScaleX > ScaleY)
                scale = ScaleY;
            // ChartType 0 and 11 take the else branch. All other types get a small font one point
            // larger, a title sized from TitleFontBase and a secondary title two points below
            // TitleBaseSize. Every size is truncated to int after scaling: with BaseSize + Padding
            // = 12 and scale 0.9, SmallFontSize2 is (int)11.7 = 11 here and (int)10.8 = 10 in the
            // other branch.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + Padding) * scale);
                TitleFontSize2 = (int)((TitleBaseSize - 2 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            }
            // calc is used only to turn the computed doubles into cell text.
            CalculationHelpers calc = new CalculationHelpers();
            Grid grd = new Grid(); 
            grd.Width = pageWidth * WidthScale;
            grd.Height = pageHeight * HeightScale;
            // Column 0 is a narrow 40-unit label column, followed by six 100-unit data columns,
            // all multiplied by ScaleX. Because the Viewbox below uses Stretch.Fill, which scales
            // width and height separately to fill its container, the printed result depends on
            // these widths only as proportions.
            ColumnDefinition cdfn = new ColumnDefinition(); // 40
            cdfn.Width = new GridLength(40 * ScaleX);
            grd.ColumnDefinitions.Add(cdfn);
            cdfn = new ColumnDefinition(); // 100
            cdfn.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cdfn);
            cdfn = new ColumnDefinition(); // 100
            cdfn.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cdfn);
            cdfn = new ColumnDefinition(); // 100
            cdfn.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cdfn);
            cdfn = new ColumnDefinition(); // 100
            cdfn.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cdfn);
            cdfn = new ColumnDefinition(); // 100
            cdfn.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cdfn);
            cdfn = new ColumnDefinition(); // 100
            cdfn.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cdfn);
            TextBlock txtBl;
            Border bdr;
            Int32 rIndex = -1;

            // grdMy is the single-cell outer grid placed on Page. Its margin positions the table
            // on the page, and the Viewbox inside it stretches the whole table to grdMy's size.
            Grid grdMy = new Grid();
            grdMy.RowDefinitions.Add(new RowDefinition());
            grdMy.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();
            grdMy.Margin = new Thickness(l, t, right, bottom);
            grdMy.Width = pageWidth * WidthScale;
            grdMy.Height = pageHeight * HeightScale;
            grdMy.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = System.Windows.Media.Stretch.Fill;

            // Latitudes is the class field and is overwritten here. Its element pp supplies both
            // the direction word in the section heading and the latitude used in the computation.
            // Every array from here to station2Hi is indexed by pp, so each one needs at least two
            // entries.
            Latitudes = new String[2] { "22:30N", "23:03N" };

            String[] strTmZn = new string[2] { "22:30", "23:03" };

            // Index 0 is used when ChartType is 0 and index 1 otherwise. In the non-English case,
            // station and station2 are replaced wholesale by their second-language arrays.
            String[] strSidType = new String[] { "Ascendent Table- Based on Sidereal Time", "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij" };

            String[] station = new String[2] { "(Barodara 22:19, Rajkot 22:18, Indore 22:42)", "(Hugali 22:54, Jamshedpur 22:47)" };

            String[] stationHi = new String[2] { "¼cM+ksnjk 22%19] jktdksV 22%18] bUn©j 22%42½", "¼gqxyh 22%54] te'ksniqj 22%47½" };

            String[] station2 = new String[2] { "Calcutta", "Ahmedabad" };

            String[] station2Hi = new string[] { "d¨ydkrk", "vgenkckn" };

            // nIndex picks segment 7 of the expanded "lBirthDetails" resource for every section
            // heading. It is later reassigned to 9 for the rule helpers at the end.
            int nIndex = 7;
            String strSID = "";
            String strStr = "";
            if (ChartType == 0) // english
            {
                strSID = strSidType[0];
            }
            else // hindi
            {
                strSID = strSidType[1];
                station = stationHi;
                station2 = station2Hi;
            }

            // Rows 0 and 1 hold the page title across all seven columns. rIndex ends at 1, so the
            // title is placed at rIndex - 1 with a span of 2.
            grd.RowDefinitions.Add(new RowDefinition());
            rIndex++;
            grd.RowDefinitions.Add(new RowDefinition());
            rIndex++;
            txtBl = new TextBlock();
            txtBl.FontSize = (double)TitleFontSize;
            txtBl.FontFamily = Fonts.TextFamily08;
            txtBl.FontWeight = FontWeights.Bold;
            txtBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBl, rIndex - 1);
            Grid.SetRowSpan(txtBl, 2);
            Grid.SetColumn(txtBl, 0);
            Grid.SetColumnSpan(txtBl, 7);
            txtBl.HorizontalAlignment = HorizontalAlignment.Center;
            txtBl.VerticalAlignment = VerticalAlignment.Center;
            txtBl.Text = strSID;
            grd.Children.Add(txtBl);
            Int32 rpos = 0;
            Panchang panchang = new Panchang();
            DtType dttype = new DtType();
            SetClass set1 = new SetClass();
            // Astronomy is created only when it is missing and is then kept on the instance.
            if (Astronomy == null)
                Astronomy = new Astronomy();
            TmType tmtype = new TmType();
            // The current ayanamsa option is saved and replaced by 7 for both passes. It is
            // written back only after the page is assembled, so anything that reads the option in
            // between sees 7.
            byte ayanamsa = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;
            for (Int32 pp = 0; pp < 2; pp++)
            {
                // Recomputing rIndex from the row count makes each pass start right after the rows
                // the previous pass created. On the first pass this is 1, after the title; on the
                // second it is 32. The headings therefore land in rows 2-3 and 33-34.
                rIndex = grd.RowDefinitions.Count - 1;
                grd.RowDefinitions.Add(new RowDefinition());
                rIndex++;
                grd.RowDefinitions.Add(new RowDefinition());
                rIndex++;
                txtBl = new TextBlock();
                txtBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(txtBl, rIndex - 1);
                Grid.SetRowSpan(txtBl, 2);
                Grid.SetColumn(txtBl, 0);
                Grid.SetColumnSpan(txtBl, 7);
                txtBl.HorizontalAlignment = HorizontalAlignment.Center;
                txtBl.VerticalAlignment = VerticalAlignment.Center;
                Run r1 = new Run();
                r1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[nIndex];
                r1.FontFamily = Fonts.TextFamily11;
                r1.FontSize = (double)TitleFontSize2;
                r1.FontWeight = FontWeights.Bold;
                txtBl.Inlines.Add(r1);
                r1 = new Run();
                r1.Text = " " + strTmZn[pp] + " ";
                r1.FontFamily = Fonts.TextFamily25;
                r1.FontSize = (double)(TitleFontSize2 - 4);
                r1.FontWeight = FontWeights.Bold;
                txtBl.Inlines.Add(r1);
                r1 = new Run();
                // The direction word comes from the latitude this table is computed for.
                set1.Latitude.StrToLatLongType(Latitudes[pp]);
                r1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(
                    set1.Latitude.Direction)];
                r1.FontFamily = Fonts.TextFamily11;
                r1.FontSize = (double)TitleFontSize2;
                r1.FontWeight = FontWeights.Bold;
                txtBl.Inlines.Add(r1);
                // Empty city or station strings are skipped, so no separator or stray space is
                // printed for them.
                if (station2[pp] != "")
                {
                    r1 = new Run();
                    r1.Text = separatorText +" "+ station2[pp] ;
                    r1.FontFamily = Fonts.TextFamily11;
                    r1.FontSize = (double)TitleFontSize2;
                    r1.FontWeight = FontWeights.Bold;
                    txtBl.Inlines.Add(r1);
                }
                if (station[pp] != "")
                {
                    r1 = new Run();
                    r1.Text = " " + station[pp];
                    r1.FontFamily = Fonts.TextFamily11;
                    r1.FontSize = (double)(SmallFontSize2 + 1);
                    txtBl.Inlines.Add(r1);
                }

                grd.Children.Add(txtBl);
                // This rule sits along the bottom of the heading's second row, separating the
                // heading from the caption row.
                bdr = new Border();
                bdr.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                bdr.CornerRadius = new CornerRadius(BorderRadius );
                bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                bdr.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(bdr, rIndex);
                Grid.SetColumn(bdr, 0);
                Grid.SetColumnSpan(bdr, 7);
                grd.Children.Add(bdr);
                grd.RowDefinitions.Add(new RowDefinition());
                rIndex++;
                // strTitles feeds only the non-English captions. Captions go into columns 1-6 of
                // the caption row, and column 0 of that row stays empty.
                String[] strTitles = new string[3] { "jk", "d","fo"};
                for (Int32 n = 1; n < 7; n++)
                {
                    // English captions mix normal runs at CellFontSize with superscript runs at
                    // half that size.
                    if (ChartType == 0)
                    {
                        txtBl = new TextBlock();
                        txtBl.FontSize = (double)CellFontSize;
                        txtBl.FontFamily = Fonts.TextFamily25;
                        txtBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(txtBl, rIndex);
                        Grid.SetColumn(txtBl, n);
                        txtBl.HorizontalAlignment = HorizontalAlignment.Center;
                        txtBl.VerticalAlignment = VerticalAlignment.Center;
                        r1 = new Run("s : ");
                        r1.BaselineAlignment = BaselineAlignment.Center;
                        r1.FontSize = (double)CellFontSize;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        txtBl.Inlines.Add(r1);
                        r1 = new Run("o");
                        r1.BaselineAlignment = BaselineAlignment.Superscript;
                        r1.FontSize = (double)CellFontSize * 0.5;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        txtBl.Inlines.Add(r1);
                        r1 = new Run(" : ");
                        r1.BaselineAlignment = BaselineAlignment.Center;
                        r1.FontSize = (double)CellFontSize;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        txtBl.Inlines.Add(r1);
                        r1 = new Run("'");
                        r1.BaselineAlignment = BaselineAlignment.Superscript;
                        r1.FontSize = (double)CellFontSize * 0.5;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        txtBl.Inlines.Add(r1);
                        grd.Children.Add(txtBl);
                    }
                    else
                    {
                        txtBl = new TextBlock();
                        txtBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(txtBl, rIndex);
                        Grid.SetColumn(txtBl, n);
                        txtBl.HorizontalAlignment = HorizontalAlignment.Center;
                        txtBl.VerticalAlignment = VerticalAlignment.Center;
                        r1 = new Run();
                        r1.Text = strTitles[0];
                        r1.FontSize = (double)SmallFontSize2;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily06;
                        txtBl.Inlines.Add(r1);
                        r1 = new Run(" : ");
                        r1.FontSize = (double)CellFontSize;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        txtBl.Inlines.Add(r1);
                        r1 = new Run();
                        r1.Text = strTitles[1];
                        r1.FontSize = (double)SmallFontSize2;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily06;
                        txtBl.Inlines.Add(r1);
                        r1 = new Run(" : ");
                        r1.FontSize = (double)CellFontSize;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        txtBl.Inlines.Add(r1);
                        r1 = new Run();
                        r1.Text = strTitles[2];
                        r1.FontSize = (double)SmallFontSize2;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily06;
                        txtBl.Inlines.Add(r1);
                        grd.Children.Add(txtBl);

                    }
                }
                // All 28 data rows of the section are added at once, as four blocks of seven rows
                // (one hour row and six ten-minute rows) per column. The first pass creates rows
                // 5-32 and the second creates rows 36-63.
                for (Int32 nn = 0; nn < 2 * 14; nn++)
                {
                    grd.RowDefinitions.Add(new RowDefinition());
                }
                // rpos marks the first data row; each of the six columns restarts filling from it.
                rIndex++;
                rpos = rIndex;
                
                // The first data row of column 0 carries segment 1 of the "PanchHMS" resource as a
                // label.
                txtBl = new TextBlock();
                txtBl.FontSize = (double)SmallFontSize2;
                txtBl.FontFamily = Fonts.TextFamily06;
                txtBl.FontWeight = FontWeights.Bold;
                txtBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(txtBl, rIndex);
                Grid.SetColumn(txtBl, 0);
                txtBl.HorizontalAlignment = HorizontalAlignment.Center;
                txtBl.VerticalAlignment = VerticalAlignment.Center;
                txtBl.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                grd.Children.Add(txtBl);
                // Every field except Latitude gets the same fixed value in both passes, and the
                // "00:00N" latitude is immediately replaced by Latitudes[pp]. The latitude is
                // therefore the only input that differs between the two tables. set1 becomes
                // ActiveSet before Astronomy.SetAstroData and the report call run.
                set1 = new SetClass();
                set1.DOB.StrToDtType("01/01/2001");
                set1.TOB.StrToTmType("00:00:00");
                set1.Latitude.StrToLatLongType("00:00N");
                set1.Longitude.StrToLatLongType("82:30E");
                set1.Zone.StrToLatLongType("82:30E");
                set1.City = "Delhi";
                set1.Country = "India";
                set1.TCor = 0;
                set1.Latitude.StrToLatLongType(Latitudes[pp]);
                GlobalFunction.ActiveSet  = null;
                GlobalFunction.ActiveSet = set1;
                Astronomy.SetAstroData();
                // dttype is parsed back from set1's own date string, so the report receives the
                // same fixed date.
                dttype.StrToDtType(set1.DOB.DateToStr());
                Double[] veda = null;
                Double[] sayana = null;
                // veda and sayana are read through one running index, ind, which is never reset
                // between columns. The six columns together therefore use 144 consecutive
                // positions: sayana[0..143], and veda at every sixth index 0, 6, ..., 138.
                panchang.CallAscTableReportForPrint(dttype, out veda, out sayana);
                
                
                // Column n, block m starts at ind = (n - 1) * 24 + m * 6. For example, column 2,
                // block 1 starts at 30, so its hour cell shows veda[30] and its six rows show
                // sayana[30..35].
                Int32 ind = 0;
                for (Int32 n = 1; n < 7; n++)
                {
                    rIndex = rpos;
                    Int32 ct =  n;
                    for (Int32 m = 0; m < 4; m++)
                    {
                         
                        txtBl = new TextBlock();
                        txtBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(txtBl, rIndex);
                        Grid.SetColumn(txtBl, ct);
                        txtBl.HorizontalAlignment = HorizontalAlignment.Center;
                        txtBl.VerticalAlignment = VerticalAlignment.Center;
                        // For an hour row, veda[ind] is formatted, parsed into tmtype, and only
                        // the Hour part is printed, followed by TimeUnitLabels[0].
                        strStr = calc.FormatMinuteSecondRounded(veda[ind]);
                        
                        tmtype.StrToTmType(strStr);
                        r1 = new Run(tmtype.Hour.ToString() + " ");
                        r1.FontSize = (double)CellFontSize;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        txtBl.Inlines.Add(r1);
                        r1 = new Run();
                        r1.Text = TimeUnitLabels[0];
                        r1.FontSize = (double)SmallFontSize2;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily05;
                        txtBl.Inlines.Add(r1);
                        grd.Children.Add(txtBl);
                        // Each hour row is ruled at its top and bottom across all seven columns,
                        // marking it off from its six minute rows.
                        bdr = new Border();
                        bdr.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                        bdr.CornerRadius = new CornerRadius(BorderRadius );
                        bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                        bdr.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(bdr, rIndex);
                        Grid.SetColumn(bdr, 0);
                        Grid.SetColumnSpan(bdr, 7);
                        grd.Children.Add(bdr);
                        bdr = new Border();
                        bdr.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                        bdr.CornerRadius = new CornerRadius(BorderRadius );
                        bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                        bdr.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(bdr, rIndex);
                        Grid.SetColumn(bdr, 0);
                        Grid.SetColumnSpan(bdr, 7);
                        grd.Children.Add(bdr);
                        for (Int32 n2 = 0; n2 < 6; n2++)
                        {
                            rIndex++;
                            // Row labels are written only while filling column 1, so column 0 gets
                            // exactly one label per minute row. The label is n2 * 10 with two
                            // digits, from 0 → "00" up to 5 → "50".
                            if (ct == 1)
                            {
                                txtBl = new TextBlock();
                                txtBl.FontSize = (double)CellFontSize;
                                txtBl.FontFamily = Fonts.TextFamily25;
                                txtBl.Foreground = new SolidColorBrush (GlobalState.DefaultScheme.ThemeColor05 );
                                Grid.SetRow(txtBl, rIndex);
                                Grid.SetColumn(txtBl, 0);
                                txtBl.HorizontalAlignment = HorizontalAlignment.Center;
                                txtBl.VerticalAlignment = VerticalAlignment.Center;
                                txtBl.Text = string.Format("{0:D2}", n2 * 10);
                                grd.Children.Add(txtBl);
                            }
                            // ind advances only here, after each sayana value is read. The next
                            // block's hour row therefore reads veda at the index that follows this
                            // block.
                            strStr = calc.FormatZodiacPosition(sayana[ind]);
                            ind++;
                            txtBl = new TextBlock(); 
                            txtBl.FontSize = (double)CellFontSize;
                            txtBl.FontFamily = Fonts.TextFamily25;
                            txtBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(txtBl, rIndex);
                            Grid.SetColumn(txtBl, ct);
                            txtBl.HorizontalAlignment = HorizontalAlignment.Center;
                            txtBl.VerticalAlignment = VerticalAlignment.Center;
                            txtBl.Text = strStr;
                            grd.Children.Add(txtBl);
                        }
                        // This steps past the sixth minute row. After four blocks, rIndex is rpos
                        // + 28 (33 on the first pass, 64 on the second), one past the section's
                        // last row.
                        rIndex++;
                    }
                    // The rule on the right edge of column 0 is added only once, while column 1 is
                    // being filled. Every data column then gets a rule on its own right edge,
                    // spanning rIndex - rpos = 28 rows.
                    if (ct == 1)
                    {
                        bdr = new Border();
                        bdr.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
                        bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bdr.HorizontalAlignment = HorizontalAlignment.Right;
                        bdr.VerticalAlignment = VerticalAlignment.Stretch;
                        
                        Grid.SetRow(bdr, rpos);
                        Grid.SetColumn(bdr, 0);
                        Grid.SetRowSpan(bdr, rIndex - rpos);
                        grd.Children.Add(bdr);
                    }
                    bdr = new Border();
                    bdr.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
                    bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    bdr.HorizontalAlignment = HorizontalAlignment.Right;
                    bdr.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(bdr, rpos);
                    Grid.SetColumn(bdr, ct);
                    Grid.SetRowSpan(bdr, rIndex - rpos);
                    grd.Children.Add(bdr);
                }
                // After the first section only, a heavier 0.5 rule is placed on top of row 33, the
                // first heading row of the second section. That row is added on the next pass;
                // Grid reads the attached row number at layout time, so it may be set before the
                // row exists.
                if (pp == 0)
                {
                    bdr = new Border();
                    bdr.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.0);
                    bdr.CornerRadius = new CornerRadius(BorderRadius );
                    bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                    bdr.VerticalAlignment = VerticalAlignment.Top;
                    Grid.SetRow(bdr, rIndex);
                    Grid.SetColumn(bdr, 0);
                    Grid.SetColumnSpan(bdr, 7);
                    grd.Children.Add(bdr);
                }
            }
            // A heavier rule on top of row 2, the first section heading, separates both tables
            // from the page title.
            bdr = new Border();
            bdr.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.0);
            bdr.CornerRadius = new CornerRadius(BorderRadius );
            bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(bdr, 2);
            Grid.SetColumn(bdr, 0);
            Grid.SetColumnSpan(bdr, 7);
            grd.Children.Add(bdr);

            // rIndex is 64 here, one past the last row (63). Grid places an out-of-range row index
            // in its last row, so this rule draws the table's bottom edge.
            bdr = new Border();
            bdr.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
            bdr.CornerRadius = new CornerRadius(BorderRadius );
            bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(bdr, rIndex);
            Grid.SetColumn(bdr, 0);
            Grid.SetColumnSpan(bdr, 7);
            grd.Children.Add(bdr);
            // When BordersEnabled is set, the frame comes from bdrX below instead of these side rules.
            if (!BordersEnabled)
            {
                // These side rules start at row 2 with a span of rIndex + 1 = 65, which Grid cuts
                // off at the last row. Column 14 lies past the seven columns, and Grid places it
                // in the last one, so the second rule ends up on the table's right edge.
                bdr = new Border();
                bdr.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
                bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdr.HorizontalAlignment = HorizontalAlignment.Left;
                bdr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bdr, 2);
                Grid.SetColumn(bdr, 0);
                Grid.SetRowSpan(bdr, rIndex + 1);
                grd.Children.Add(bdr);
                
                bdr = new Border();
                bdr.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
                bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdr.HorizontalAlignment = HorizontalAlignment.Right;
                bdr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bdr, 2);
                Grid.SetColumn(bdr, 0 + 7 *2);
                Grid.SetRowSpan(bdr, rIndex + 1);
                grd.Children.Add(bdr);
            }
            // bdrX always wraps grd, but it draws a frame only when BordersEnabled is set;
            // otherwise it is a plain container.
            Border bdrX = new Border();
            if (BordersEnabled)
            {
                bdrX.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                bdrX.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdrX.CornerRadius = new CornerRadius(BorderRadius );
            }
            // The helper calls receive grd by reference only after both sections exist, so the row
            // counts passed to them (rIndex + 1 is 65 here) cover every row.
            nIndex = 9;
            AddVerticalRules(ref grd, 4, rIndex + 1, nIndex);
            AddRowRules(ref grd, new int[] { 1, 2, 3 }, nIndex + 1, 3);
            AddRangeRowRules(ref grd, 5, nIndex + 1, rIndex);
            AddVerticalRulesAt(ref grd, 3, new int[] { 17, 20, 23 }, 1);
            // The nesting runs grd inside bdrX, inside vb, inside grdMy, and then onto Page; the
            // Viewbox scales everything below it.
            bdrX.Child = grd;
            vb.Child = bdrX;
            grdMy.Children.Add(vb);
            Page.Children.Add(grdMy);
            // The ayanamsa option saved before the two passes is restored here.
            GlobalFunction.OptAyanamsaIndex = ayanamsa;
        }

    }
}

/*
 * Builds one printed page of an ascendant table for a single fixed latitude. BuildPrintLayout6
 * first sizes the fonts from the page scale. It then makes a fixed SetClass the global ActiveSet
 * and gets two value arrays from Panchang. Finally it lays the values out in a 9-column WPF Grid,
 * wrapped in a Border and a Viewbox and added to this control's Page. The global ayanamsa option
 * is switched for the calculation and put back at the end. GlobalFunction.ActiveSet stays pointing
 * at the set built here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;

using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Lays out the table page. L and T pass through ScaleHorizontal and ScaleVertical to give
        /// the left and top margins, while R and B are used as given for the right and bottom
        /// margins. W and H feed ComputeScale and, multiplied by WidthScale and HeightScale, give
        /// the size of both grids. The font sizes set here are instance fields, so they outlast
        /// this call.
        /// </summary>
        private void BuildPrintLayout6(double L, double R, double T, double B, double W, double H)
        {
            double CBom = B;
            double CLef = L;
            double CRig = R;

            BaseOffset = 0;

            // ScaleX and ScaleY are read after this call for fonts, column widths and the heading
            // row heights, so it has to come first.
            ComputeScale(W, H);

            // Only the left and top margins are scaled; CRig and CBom go into grd1.Margin
            // unchanged.
            double LM = ScaleHorizontal(CLef);
            double TM = ScaleVertical(T);

            // Fonts use the smaller of the two scale factors so text fits both page dimensions.
            // For example, with ScaleX 1.2 and ScaleY 0.9 the scale is 0.9. With BaseSize 10 and
            // Padding 0, CellFontSize becomes (int)(13 × 0.9) = 11, because the cast truncates.
            double scale = ScaleX;
            if (ScaleX > ScaleY) scale = ScaleY;

            // ChartType 11 shares the sizing of ChartType 0 here, but it takes the non-English
            // title strings at the ChartType test below. With BaseSize 10, Padding 0 and scale 1,
            // types 0 and 11 get SmallFontSize2 13 and CellFontSize 13, while any other type gets
            // 15 and 11.
            if ((this.ChartType != 0) && (this.ChartType != 11))
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
            }

            // calc formats the raw values from the Panchang call: S for the hour headings and L2
            // for the cell values.
            CalculationHelpers calc = new CalculationHelpers();

            // grdMain is given the same size as grd1. The Viewbox below then stretches it, so the
            // fixed column and row sizes only set proportions.
            Grid grdMain = new Grid();
            grdMain.Width = W * WidthScale;
            grdMain.Height = H * HeightScale;

            // The label column is 40 × ScaleX wide and the eight hour columns are 75 × ScaleX each.
            // The total width is 640 × ScaleX before the Viewbox stretches the grid.
            ColumnDefinition colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(40.0 * ScaleX);
            grdMain.ColumnDefinitions.Add(colDef1);

            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(75.0 * ScaleX);
            grdMain.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(75.0 * ScaleX);
            grdMain.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(75.0 * ScaleX);
            grdMain.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(75.0 * ScaleX);
            grdMain.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(75.0 * ScaleX);
            grdMain.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(75.0 * ScaleX);
            grdMain.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(75.0 * ScaleX);
            grdMain.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(75.0 * ScaleX);
            grdMain.ColumnDefinitions.Add(colDef1);

            TextBlock txt;
            // rm is the current row index. It starts at -1 so that the first increment lands on
            // row 0.
            int rm = -1;

            //List of contents for entire Leo Star Table page(s). 
            Grid grd1 = new Grid();
            grd1.RowDefinitions.Add(new RowDefinition());
            grd1.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox vbx = new Viewbox();

            grd1.Margin = new Thickness(LM, TM, CRig, CBom);
            grd1.Width = W * WidthScale;
            grd1.Height = H * HeightScale;
            grd1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(vbx, 0);
            Grid.SetColumn(vbx, 0);

            vbx.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales width and height separately, so the table fills grd1 exactly
            // even when its aspect ratio differs.
            vbx.Stretch = Stretch.Fill;

            LeoPrinting ld = this;

            // Latitudes, LatAS, sgOldSunr and sgOldSunr1 each hold one entry and are indexed by
            // xi. Their length must match the bound of the xi loop below.
            ld.Latitudes = new string[] { "13:05N" };

            string[] LatAS = { "13:05" };
            string[] sgOldSunr = { "" };
            string[] sgOldSunr1 = { "" };

            string ogSN = "";

            // RwG is the number of grid columns: the label column plus eight hour columns. It is
            // the span for full-width rows and the exclusive upper bound of the hour-column loop,
            // so columns 1 to 8 are filled.
            int RwG = 9;

            // Only ChartType 0 gets the English title and the note strings. Every other type, 11
            // included, uses the alternative strings, which are drawn with the project's font
            // families.
            if (ChartType == 0)
            {
                ogSN = "Ascendent Table- Based on Sidereal Time";
                sgOldSunr = new string[] { "(Bangaluru 13:00, Mysore 12:18, Mangalore 12:52, Tirupati 13:40)" };
                sgOldSunr1 = new string[] { "Chennai" };
            }
            else
            {
                ogSN = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                sgOldSunr = new string[] { "¼cSaxyw# 13%00] eSlwj 12%18] eSaxykSj 12%52] fr#ifr 13%40½" };
                sgOldSunr1 = new string[] { "psUubZ" };
            }

            int bby = 0;
            string vlc;
            Panchang PanObj = new Panchang();
            DtType dt = new DtType();

            SetClass SC = new SetClass();
            if (this.Astronomy == null) this.Astronomy = new DallaRa.Astronomy();
            TmType ts = new TmType();

            // The current ayanamsa option is kept in BGlobalFunction and restored as the last
            // step, so the global setting only changes while this table is computed.
            byte BGlobalFunction = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;
            Border bor;
            // This makes one pass, because the latitude arrays above hold a single entry.
            for (int xi = 0; xi < 1; xi++)
            {
                grdMain.RowDefinitions.Add(new RowDefinition());
                rm = rm + 1;
                // Only the two heading rows get a fixed height of 16 × ScaleY. The 24 data rows
                // added later keep the default star sizing and share the remaining grid height
                // equally.
                grdMain.RowDefinitions[rm].Height = new GridLength(16 * ScaleY);
                grdMain.RowDefinitions.Add(new RowDefinition());
                rm = rm + 1;
                grdMain.RowDefinitions[rm].Height = new GridLength(16 * ScaleY);
                // The title spans rows 0 and 1 and all nine columns. It is built from Runs: a
                // template segment, the latitude, the direction label, and an optional place name
                // and note.
                txt = new TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(txt, rm - 1);
                Grid.SetRowSpan(txt, 2);
                Grid.SetColumn(txt, 0);
                Grid.SetColumnSpan(txt, RwG);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run rn = new Run();
                // Segment 7 of the expanded lBirthDetails template supplies the leading title
                // text.
                rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                rn.FontFamily = Fonts.TextFamily11;
                rn.FontSize = TitleFontSize2;
                rn.FontWeight = FontWeights.Bold;
                txt.Inlines.Add(rn);
                rn = new Run();
                rn.Text = " " + LatAS[xi] + " ";
                rn.FontFamily = Fonts.TextFamily25;
                // For chart types other than 0 and 11, the latitude run is 4 points smaller than
                // the rest of the title.
                if ((ChartType == 0) || (ChartType == 11)) rn.FontSize = TitleFontSize2;
                else
                    rn.FontSize = TitleFontSize2 - 4;
                rn.FontWeight = FontWeights.Bold;
                txt.Inlines.Add(rn);
                rn = new Run();
                // The direction label comes from the latitude this table is computed for.
                SC.Latitude.StrToLatLongType(Latitudes[xi]);
                rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(SC.Latitude.Direction)];
                rn.FontFamily = Fonts.TextFamily11;
                rn.FontSize = TitleFontSize2;
                rn.FontWeight = FontWeights.Bold;
                txt.Inlines.Add(rn);
                // The place name run and its separator are added only when the entry is non-empty.
                // The note run below follows the same rule.
                if (sgOldSunr1[xi] != "")
                {
                    rn = new Run();
                    rn.Text = separatorText + " " + sgOldSunr1[xi];
                    rn.FontFamily = Fonts.TextFamily11;
                    rn.FontSize = TitleFontSize2;
                    rn.FontWeight = FontWeights.Bold;
                    txt.Inlines.Add(rn);
                }
                if (sgOldSunr[xi] != "")
                {
                    rn = new Run();
                    rn.Text = " " + sgOldSunr[xi];
                    rn.FontFamily = Fonts.TextFamily11;
                    // The note is one point below SmallFontSize2 for types 0 and 11 and one point
                    // above it for every other type.
                    if ((ChartType == 0) || (ChartType == 11))
                        rn.FontSize = SmallFontSize2 - 1;
                    else
                        rn.FontSize = SmallFontSize2 + 1;
                    txt.Inlines.Add(rn);
                }
                grdMain.Children.Add(txt);

                // This draws the rule under the title along the bottom of row 1.
                bor = new Border();
                bor.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bor.CornerRadius = new CornerRadius(BorderRadius);
                bor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bor.HorizontalAlignment = HorizontalAlignment.Stretch;
                bor.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(bor, rm);
                Grid.SetColumn(bor, 0);
                Grid.SetColumnSpan(bor, RwG);
                grdMain.Children.Add(bor);

                //Next Rows for Values
                string[] sgPllFeet = { "jk", "d", "fo" };

                // The 24 rows are three bands of eight: a heading row, a subheading row and six
                // value rows. With the two title rows, the grid has 26 rows, indexed 0 to 25.
                for (int rw = 0; rw < 24; rw++)
                {
                    grdMain.RowDefinitions.Add(new RowDefinition());
                }

                // rm becomes 2, the first row of band 0, and rmStrt remembers each band's first
                // row.
                rm = rm + 1;
                int rmStrt = rm;

                // The column-0 label sits in row 2 only, so it appears once, beside the first
                // band's headings.
                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily06;
                txt.FontWeight = FontWeights.Bold;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(txt, rm);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                grdMain.Children.Add(txt);

                // A fresh SetClass is given a fixed date, time, longitude and zone. Only its
                // latitude varies, being replaced from Latitudes[xi] a few lines down.
                SC = new SetClass();

                SC.DOB.StrToDtType("01/01/2001");     //Mon  Jan 01 2001
                SC.TOB.StrToTmType("00:00:00");       //Mid Night
                SC.Latitude.StrToLatLongType("00:00N");
                SC.Longitude.StrToLatLongType("82:30E");
                SC.Zone.StrToLatLongType("82:30E");
                SC.City = "Delhi";
                SC.Country = "India";
                SC.TCor = 0.0;

                SC.Latitude.StrToLatLongType(Latitudes[xi]);

                // ActiveSet is assigned before SetAstroData and the table call run.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = SC;
                Astronomy.SetAstroData();

                // dt takes the set's date through a string round trip, and is then passed to
                // CallAscTableReportForPrint.
                dt.StrToDtType(SC.DOB.DateToStr());
                double[] S = null, L2 = null;
                // S and L2 come back as out arrays. The loops below read L2 at indexes 0 to 143 (3
                // bands × 8 columns × 6 values) and S at every sixth index from 0 to 138.
                PanObj.CallAscTableReportForPrint(dt, out S, out L2);

                // sn3 is one running index shared by both arrays. It advances by six per column,
                // so the column at band sn1 and column sn2 starts at (sn1 × 8 + sn2 − 1) × 6. For
                // example, band 1, column 3 starts at 60.
                int sn3 = 0;

                // The outer loop walks the three bands. The inner loop walks hour columns 1 to 8
                // within a band and writes heading, subheading and six values for each.
                for (int sn1 = 0; sn1 < 3; sn1++)
                {
                    for (int sn2 = 1; sn2 < RwG; sn2 += 1)
                    {
                        bby = sn2;
                        txt = new TextBlock();
                        txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(txt, rm);
                        Grid.SetColumn(txt, bby);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The heading shows only the hour part: S[sn3] is formatted, parsed back
                        // into a TmType, and its Hour is followed by the first time-unit label.
                        vlc = calc.FormatMinuteSecondRounded(S[sn3]);
                        ts.StrToTmType(vlc);
                        rn = new Run(ts.Hour.ToString() + " ");
                        rn.FontSize = CellFontSize;
                        rn.FontWeight = FontWeights.Bold;
                        rn.FontFamily = Fonts.TextFamily25;
                        txt.Inlines.Add(rn);
                        rn = new Run();
                        rn.Text = TimeUnitLabels[0];
                        rn.FontSize = SmallFontSize2;
                        rn.FontWeight = FontWeights.Bold;
                        rn.FontFamily = Fonts.TextFamily05;
                        txt.Inlines.Add(rn);
                        grdMain.Children.Add(txt);
                        // Rules on the top and bottom of the heading row span all columns. They
                        // are added again for every column, on the same row.
                        bor = new Border();
                        bor.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        bor.CornerRadius = new CornerRadius(BorderRadius);
                        bor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bor.HorizontalAlignment = HorizontalAlignment.Stretch;
                        bor.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(bor, rm);
                        Grid.SetColumn(bor, 0);
                        Grid.SetColumnSpan(bor, RwG);
                        grdMain.Children.Add(bor);

                        bor = new Border();
                        bor.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        bor.CornerRadius = new CornerRadius(BorderRadius);
                        bor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bor.HorizontalAlignment = HorizontalAlignment.Stretch;
                        bor.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(bor, rm);
                        Grid.SetColumn(bor, 0);
                        Grid.SetColumnSpan(bor, RwG);
                        grdMain.Children.Add(bor);

                        // rm moves to the band's subheading row.
                        rm = rm + 1;

                        // Only ChartType 0 gets the subheading with superscript marks at half the
                        // cell font size. Every other type, 11 included, shows the three sgPllFeet
                        // labels separated by colons.
                        if (ChartType == 0)
                        {
                            txt = new TextBlock();
                            txt.FontSize = CellFontSize;
                            txt.FontFamily = Fonts.TextFamily25;
                            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(txt, rm);
                            Grid.SetColumn(txt, sn2);
                            txt.HorizontalAlignment = HorizontalAlignment.Center;
                            txt.VerticalAlignment = VerticalAlignment.Center;
                            rn = new Run("s  :  ");
                            rn.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            rn.FontSize = CellFontSize;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(rn);
                            rn = new Run("o");
                            rn.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            rn.FontSize = CellFontSize * 0.5;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(rn);
                            rn = new Run("  :  ");
                            rn.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            rn.FontSize = CellFontSize;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(rn);
                            rn = new Run("'");
                            rn.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            rn.FontSize = CellFontSize * 0.5;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(rn);

                            grdMain.Children.Add(txt);
                        }
                        else
                        {
                            txt = new TextBlock();
                            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(txt, rm);
                            Grid.SetColumn(txt, sn2);
                            txt.HorizontalAlignment = HorizontalAlignment.Center;
                            txt.VerticalAlignment = VerticalAlignment.Center;
                            rn = new Run();
                            rn.Text = sgPllFeet[0];
                            rn.FontSize = SmallFontSize2 - 1;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily06;
                            txt.Inlines.Add(rn);
                            rn = new Run(" : ");
                            rn.FontSize = CellFontSize - 1;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(rn);
                            rn = new Run();
                            rn.Text = sgPllFeet[1];
                            rn.FontSize = SmallFontSize2 - 1;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily06;
                            txt.Inlines.Add(rn);
                            rn = new Run(" : ");
                            rn.FontSize = CellFontSize - 1;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(rn);
                            rn = new Run();
                            rn.Text = sgPllFeet[2];
                            rn.FontSize = SmallFontSize2 - 1;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily06;
                            txt.Inlines.Add(rn);
                            grdMain.Children.Add(txt);
                        }
                        // Each column gets six value rows. The column-0 labels 00, 10, 20, 30, 40
                        // and 50 are written only while filling column 1, so each band gets them
                        // once.
                        for (int ii = 0; ii < 6; ii += 1)
                        {
                            rm = rm + 1;
                            if (bby == 1)
                            {
                                txt = new TextBlock();
                                txt.FontSize = CellFontSize;
                                txt.FontFamily = Fonts.TextFamily25;
                                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(txt, rm);
                                Grid.SetColumn(txt, 0);
                                txt.HorizontalAlignment = HorizontalAlignment.Center;
                                txt.VerticalAlignment = VerticalAlignment.Center;
                                txt.Text = string.Format("{0:D2}", ii * 10);
                                grdMain.Children.Add(txt);
                            }
                            // sn3 advances after each value, so one column uses six consecutive L2
                            // entries.
                            vlc = calc.FormatZodiacPosition(L2[sn3]);
                            sn3 += 1;
                            txt = new TextBlock();
                            txt.FontSize = CellFontSize;
                            txt.FontFamily = Fonts.TextFamily25;
                            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(txt, rm);
                            Grid.SetColumn(txt, bby);
                            txt.HorizontalAlignment = HorizontalAlignment.Center;
                            txt.VerticalAlignment = VerticalAlignment.Center;
                            txt.Text = vlc;
                            grdMain.Children.Add(txt);
                        }
                        // While filling column 1, a rule is also drawn on the right edge of the
                        // label column. It spans the band's eight rows, because rm − rmStrt + 1 is
                        // 8 at this point.
                        if (bby == 1)
                        {
                            bor = new Border();
                            bor.BorderThickness = new Thickness(0.25, 0, 0, 0);
                            bor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            bor.HorizontalAlignment = HorizontalAlignment.Right;
                            bor.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(bor, rmStrt);
                            Grid.SetColumn(bor, 0);
                            Grid.SetRowSpan(bor, rm - rmStrt + 1);
                            grdMain.Children.Add(bor);
                        }

                        // Each hour column gets a right-edge rule over the same eight rows of the
                        // band.
                        bor = new Border();
                        bor.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        bor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bor.HorizontalAlignment = HorizontalAlignment.Right;
                        bor.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(bor, rmStrt);
                        Grid.SetColumn(bor, bby);
                        Grid.SetRowSpan(bor, rm - rmStrt + 1);
                        grdMain.Children.Add(bor);

                        // For columns 1 to 7, rm goes back to the band's first row so the next
                        // column fills the same rows. After column 8, rm stays on the band's last
                        // row, so the increment below moves to the next band. For example, band 0
                        // ends at row 9 and band 1 starts at row 10.
                        if (bby < RwG - 1)
                        {
                            rm = rmStrt;
                        }
                    }
                    rm = rm + 1;
                    rmStrt = rm;
                }
            }

            // A heavier rule is drawn along the top of row 2, where the first band begins.
            bor = new Border();
            bor.BorderThickness = new Thickness(0, 0.5, 0, 0);
            bor.CornerRadius = new CornerRadius(BorderRadius);
            bor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bor.HorizontalAlignment = HorizontalAlignment.Stretch;
            bor.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(bor, 2);
            Grid.SetColumn(bor, 0);
            Grid.SetColumnSpan(bor, RwG);
            grdMain.Children.Add(bor);

            // After the loops rm is 26, so this row index is 27, past the last row (25). A WPF
            // Grid places such a child in its last row, so this rule ends up at the bottom of the
            // table.
            bor = new Border();
            bor.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            bor.CornerRadius = new CornerRadius(BorderRadius);
            bor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bor.HorizontalAlignment = HorizontalAlignment.Stretch;
            bor.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(bor, rm + 1);
            Grid.SetColumn(bor, 0);
            Grid.SetColumnSpan(bor, RwG);
            grdMain.Children.Add(bor);

            // The side rules are drawn only when BordersEnabled is false. They start at row 2, and
            // their span and column 14 are clamped by the Grid to the last row and column.
            if (!BordersEnabled)
            {
                bor = new Border();
                bor.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                bor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bor.HorizontalAlignment = HorizontalAlignment.Left;
                bor.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bor, 2);
                Grid.SetColumn(bor, 0);
                Grid.SetRowSpan(bor, rm + 1);
                grdMain.Children.Add(bor);
                bor = new Border();
                bor.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                bor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bor.HorizontalAlignment = HorizontalAlignment.Right;
                bor.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bor, 2);
                Grid.SetColumn(bor, 14);
                Grid.SetRowSpan(bor, rm + 1);
                grdMain.Children.Add(bor);
            }

            // abor always wraps the grid. It only gets a visible frame when BordersEnabled is set.
            Border abor = new Border();
            // When BordersEnabled is set, the outer border draws the frame and the separate side rules above
            // are skipped.
            if (BordersEnabled)
            {
                abor.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                abor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                abor.CornerRadius = new CornerRadius(BorderRadius);
            }
            // RwG is set to 9 again, the same value it already holds.
            RwG = 9;

            // The helper calls receive the grid by reference and take their sizes from the
            // finished layout: rm + 1 is 27 and RwG + 1 is 10 here.
            AddVerticalRules(ref grdMain, 4, rm + 1, RwG);
            AddRowRules(ref grdMain, new int[] { 1, 2, 3 }, RwG + 1, 3);
            AddRangeRowRules(ref grdMain, 5, RwG + 1, rm);

            AddVerticalRulesAt(ref grdMain, 3, new int[] { 17, 20, 23 }, 1);

            // The grid goes into the frame border, the border into the Viewbox, and the Viewbox
            // into grd1, which is what is added to the page.
            abor.Child = grdMain;
            vbx.Child = abor;
            grd1.Children.Add(vbx);
            this.Page.Children.Add(grd1);

            // This restores the ayanamsa option saved before the calculation.
            GlobalFunction.OptAyanamsaIndex = BGlobalFunction;
        }
    }
}

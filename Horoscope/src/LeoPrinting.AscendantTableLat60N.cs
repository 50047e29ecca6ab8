/*
 * Builds one printable page holding an ascendant table for the single latitude 60:00N and adds it
 * to Page. Font sizes come from the smaller of the two scale factors. A seven-column Grid gets a
 * two-row title, a two-row latitude caption and then 24 blocks of eight rows, four blocks in each
 * of six data columns. The blocks are filled from two arrays returned by
 * Panchang.CallAscTableReportForPrint. Before that call the method sets the shared ayanamsa index
 * and replaces the global active set, and only the ayanamsa index is put back at the end. The grid
 * is then wrapped in a border, a Viewbox and an outer grid that carries the page margins.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        #region " Private Methods "

        /// <summary>
        /// Left and top are passed through ScaleHorizontal and ScaleVertical, while right and
        /// bottom go into the margin as given. Width and height feed ComputeScale and, multiplied
        /// by WidthScale and HeightScale, size both the inner and the outer grid.
        /// </summary>
        void BuildPrintGrid3(double left, double right, double top, double bottom, double width, double height) {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            StartPage();
            BaseOffset = 0;
            // ComputeScale is called ahead of every ScaleHorizontal, ScaleVertical, ScaleX and
            // ScaleY use below, so the margins, column widths and fonts all see the scale for this
            // width and height.
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(leftMargin);
            double scaledTop = ScaleVertical(top);
            // Every font is sized by the smaller of the two scale factors. Example for chart type
            // 0: ScaleX 1.2, ScaleY 0.9, BaseSize 10, Padding 0 gives CellFontSize (10 + 3) × 0.9 =
            // 11.7, which the int cast cuts to 11.
            double scale = ScaleX;
            if (ScaleX > ScaleY) { scale = ScaleY; }
            // Chart types 0 and 11 share one set of sizes, and every other type uses the first
            // branch. TitleFontSize is the same in both branches. TitleFontSize2 starts from
            // TitleBaseSize in the first branch and from BaseSize in the second.
            if ((ChartType != 0) && (ChartType != 11))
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
            // fmt turns the raw values from the report arrays into the strings shown in the header
            // and data cells.
            CalculationHelpers fmt = new CalculationHelpers();
            Grid rc = new Grid();
            // The inner table grid gets the same scaled size as the outer grid gb further down.
            rc.Width = width * WidthScale;
            rc.Height = height * HeightScale;
            // Column 0 is 40 × ScaleX wide and each of the six data columns 100 × ScaleX, 640 × ScaleX
            // in all. rc.Width is set separately, above.
            ColumnDefinition cd = new ColumnDefinition();
            cd.Width = new GridLength(40 * ScaleX);
            rc.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            rc.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            rc.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            rc.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            rc.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            rc.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            rc.ColumnDefinitions.Add(cd);
            TextBlock tb;
            // r holds the index of the last row claimed so far. Starting it at -1 makes the first
            // r++ give row 0.
            int r = -1;

            Grid gb = new Grid();
            gb.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            gb.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // The Viewbox sits in the single cell of gb and, with Stretch.Fill set below, scales
            // the bordered table separately in each direction to fill that cell.
            Viewbox vb = new Viewbox();
            gb.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            gb.Width = width * WidthScale;
            gb.Height = height * HeightScale;
            gb.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);

            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = System.Windows.Media.Stretch.Fill;

            // sa holds the latitude with its direction letter for parsing, and sb holds the form
            // printed in the caption. Both are indexed by z, and sa is also stored in the
            // Latitudes member.
            string[] sa = new string[1];
            sa[0] = "60:00N";
            Latitudes = sa;
            string[] sb = new string[1];
            sb[0] = "60:00";
            int c = 0;
            string title = "";
            // Chart type 0 gets the English title. Every other type, 11 included, gets the second
            // string, drawn in TextFamily08.
            if (ChartType == 0)
            {
                title = "Ascendent Table- Based on Sidereal Time";
            }
            else
            {
                title = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
            }

            // These two rows leave r at 1, so the title placed at row r - 1 = 0 with a span of 2
            // covers both of them.
            rc.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            r++;
            rc.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            r++;

            tb = new TextBlock();
            tb.FontSize = TitleFontSize;
            tb.FontFamily = Fonts.TextFamily08;
            tb.FontWeight = System.Windows.FontWeights.Bold;
            tb.Foreground= new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(tb, r - 1);
            Grid.SetRowSpan(tb, 2);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 7);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Text = title;
            rc.Children.Add(tb);

            DallaRa.Panchang ps = new DallaRa.Panchang();
            DallaRa.DtType dt = new DallaRa.DtType();
            DallaRa.SetClass sc = new DallaRa.SetClass();
            // Astronomy is kept in a member and created here only on first use, so later calls
            // reuse the same instance.
            if (Astronomy == null) {
                Astronomy = new DallaRa.Astronomy();
            }

            DallaRa.TmType tt = default(DallaRa.TmType);
            Border bdr;
            // The shared ayanamsa index is saved and set to 7 for the calculation below, then put
            // back as the last statement of the method.
            byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // The loop runs exactly once, with z = 0, and picks the entries from sa, sb and
            // Latitudes.
            for (int z = 0; z < 1; z++) {
                rc.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                r++;
                // The two caption rows get a fixed 16 × ScaleY height. All other rows keep the
                // default star sizing and share the remaining height equally.
                rc.RowDefinitions[r].Height = new GridLength(16 * ScaleY);
                rc.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                r++;
                rc.RowDefinitions[r].Height = new GridLength(16 * ScaleY);
                tb = new TextBlock();
                tb.Foreground= new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tb, r - 1);
                Grid.SetRowSpan(tb, 2);
                Grid.SetColumn(tb, 0);
                Grid.SetColumnSpan(tb, 7);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                // The caption is built from three runs: element 7 of the split lBirthDetails text,
                // the number from sb with a space on each side, and a direction label.
                var run0 = new System.Windows.Documents.Run()
                {
                    Text = ((ChartData.SplitResourceText((LanguageResources.GetString("lBirthDetails")), ref LanguageResources))[7])
                };
                run0.FontFamily = Fonts.TextFamily11;
                run0.FontSize = TitleFontSize2;
                run0.FontWeight = System.Windows.FontWeights.Bold;
                tb.Inlines.Add(run0);

                var run = new System.Windows.Documents.Run()
                {
                    Text = " " + sb[z] + " "
                };
                run.FontFamily = Fonts.TextFamily25;
                // Types 0 and 11 show the latitude number at TitleFontSize2, and every other type
                // shows it 4 points smaller.
                if ((ChartType == 0) || (ChartType == 11))
                { run.FontSize = TitleFontSize2; } else { run.FontSize = (TitleFontSize2 - 4); }

                run.FontWeight = System.Windows.FontWeights.Bold;
                tb.Inlines.Add(run);

                // The parsed latitude is used here only for its Direction. DirectionLbl maps that
                // to an index into the split DirectionLabelsFullNm text.
                sc.Latitude.StrToLatLongType(Latitudes[z]);
                var run1 = new System.Windows.Documents.Run()
                {
                    Text = ((ChartData.SplitResourceText((LanguageResources.GetString("DirectionLabelsFullNm")), ref LanguageResources))[(int)DallaRa.GlobalFunction.DirectionLbl(sc.Latitude.Direction)])
                };
                run1.FontFamily = Fonts.TextFamily11;
                run1.FontSize = TitleFontSize2;
                run1.FontWeight = System.Windows.FontWeights.Bold;
                tb.Inlines.Add(run1);

                rc.Children.Add(tb);

                // A thin rule is drawn along the bottom of caption row 3, across all seven
                // columns.
                bdr = new Border();
                bdr.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                bdr.CornerRadius = new CornerRadius(BorderRadius);
                bdr.BorderBrush= new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                bdr.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(bdr, r);
                Grid.SetColumn(bdr, 0);
                Grid.SetColumnSpan(bdr, 7);
                rc.Children.Add(bdr);

                // r3 supplies the three labels of the unit row when ChartType is not 0.
                string[] units = new string[3];
                units[0] = "jk";
                units[1] = "d";
                units[2] = "fo";
                String[] r3 = units;
                // 32 rows make four blocks of eight: one hour header row, one unit row and six
                // data rows. Each data column reuses the same 32 rows, which are rows 4 to 35.
                for (int a = 0; a < 32; a++) {
                    rc.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                }
                r++;
                // rx = 4 is the first data row, and each column pass resets r to it.
                int rx = r;
                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.TextFamily06;
                tb.FontWeight = System.Windows.FontWeights.Bold;
                tb.Foreground= new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tb, r);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                // The corner cell in column 0 of row rx shows element 1 of the split PanchHMS
                // text.
                tb.Text = (ChartData.SplitResourceText((LanguageResources.GetString("PanchHMS")), ref LanguageResources))[1];
                rc.Children.Add(tb);

                // A new SetClass replaces the one used for the caption. It is given a fixed date,
                // time, longitude and zone, and its 00:00N latitude is overwritten a few lines
                // below with Latitudes[z].
                sc = new DallaRa.SetClass();
                sc.DOB.StrToDtType("01/01/2001");
                sc.TOB.StrToTmType("00:00:00");
                sc.Latitude.StrToLatLongType("00:00N");
                sc.Longitude.StrToLatLongType("82:30E");
                sc.Zone.StrToLatLongType("82:30E");
                sc.City = "Delhi";
                sc.Country = "India";
                sc.TCor = 0;

                sc.Latitude.StrToLatLongType(Latitudes[z]);
                // ActiveSet is a shared static and is replaced by sc before SetAstroData runs.
                // Unlike the ayanamsa index, it is not restored at the end.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = sc;
                Astronomy.SetAstroData();

                // dt receives sc's date through a round trip: DateToStr, then StrToDtType.
                dt.StrToDtType(sc.DOB.DateToStr());
                double[] arra = null;
                double[] arrs = null;

                // Both arrays come back as out parameters. The loops below read arrs[0] to
                // arrs[143], one value per data cell. They read arra only at every sixth index, 0,
                // 6, … 138, once per block.
                ps.CallAscTableReportForPrint(dt, out arra, out arrs);
                int arrc = 0;
                // m runs from 1 to 6, one pass per data column, and c mirrors m.
                for (int m = 1; m < 7; m++) {
                    r = rx;
                    c = m;
                    // Four blocks per column. Worked example: for m = 2 and v = 1, the header is
                    // at row 4 + 8 = 12, the unit row at 13 and the data rows at 14 to 19. arrc
                    // then runs from 30 to 35, because column 1 used 0 to 23 and block 0 of column
                    // 2 used 24 to 29.
                    for (int v = 0; v < 4; v++) {

                        tb = new TextBlock();
                        tb.Foreground= new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        Grid.SetRow(tb, r);
                        Grid.SetColumn(tb, c);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;

                        // The value is formatted, then parsed back into the shared tt. Only
                        // tt.Hour is printed, followed by TimeUnitLabels[0], and each block
                        // overwrites tt.
                        string tmval = fmt.FormatMinuteSecondRounded(arra[arrc]);

                        tt.StrToTmType(tmval);

                        var rn1 = new Run(tt.Hour.ToString() + " ");
                        rn1.FontSize = CellFontSize;
                        rn1.FontWeight = System.Windows.FontWeights.Bold;
                        rn1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(rn1);

                        var rn0 = new Run() { Text = ((TimeUnitLabels)[0]) };
                        rn0.FontSize = SmallFontSize2;
                        rn0.FontWeight = System.Windows.FontWeights.Bold;
                        rn0.FontFamily = Fonts.TextFamily05;
                        tb.Inlines.Add(rn0);

                        rc.Children.Add(tb);

                        // Rules go above and below the header row across all seven columns. They
                        // are added again on every column pass, so they draw over each other.
                        bdr = new Border();
                        bdr.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        bdr.CornerRadius = new CornerRadius(BorderRadius);
                        bdr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                        bdr.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(bdr, r);
                        Grid.SetColumn(bdr, 0);
                        Grid.SetColumnSpan(bdr, 7);
                        rc.Children.Add(bdr);

                        bdr = new Border();
                        bdr.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        bdr.CornerRadius = new CornerRadius(BorderRadius);
                        bdr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                        bdr.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(bdr, r);
                        Grid.SetColumn(bdr, 0);
                        Grid.SetColumnSpan(bdr, 7);
                        rc.Children.Add(bdr);

                        r++;
                        // The unit row has two forms. For type 0 it is built from plain runs with
                        // two superscript marks at half of CellFontSize. For every other type it
                        // shows the three r3 labels in TextFamily06, with the labels and
                        // separators one point smaller than the small and cell sizes.
                        if (ChartType == 0) {
                            tb = new TextBlock();
                            tb.FontSize = CellFontSize;
                            tb.FontFamily = Fonts.TextFamily25;
                            tb.Foreground= new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(tb, r);
                            Grid.SetColumn(tb, m);
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            tb.VerticalAlignment = VerticalAlignment.Center;

                            var rn = new Run("s  :  ");
                            rn.BaselineAlignment = BaselineAlignment.Center;
                            rn.FontSize = CellFontSize;
                            rn.FontWeight = System.Windows.FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(rn);

                            rn = new Run("o");
                            rn.BaselineAlignment = BaselineAlignment.Superscript;
                            rn.FontSize = CellFontSize * 0.5;
                            rn.FontWeight = System.Windows.FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(rn);

                            rn = new Run("  :  ");
                            rn.BaselineAlignment = BaselineAlignment.Center;
                            rn.FontSize = CellFontSize;
                            rn.FontWeight = System.Windows.FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(rn);

                            rn = new Run("'");
                            rn.BaselineAlignment = BaselineAlignment.Superscript;
                            rn.FontSize = CellFontSize * 0.5;
                            rn.FontWeight = System.Windows.FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(rn);

                            rc.Children.Add(tb);
                        } else {
                            tb = new TextBlock();
                            tb.Foreground= new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(tb, r);
                            Grid.SetColumn(tb, m);
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            tb.VerticalAlignment = VerticalAlignment.Center;

                            var rn = new Run() { Text = ((r3)[0]) };
                            rn.FontSize = (SmallFontSize2 - 1);
                            rn.FontWeight = System.Windows.FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily06;
                            tb.Inlines.Add(rn);

                            rn = new Run(" : ");
                            rn.FontSize = (CellFontSize - 1);
                            rn.FontWeight = System.Windows.FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(rn);

                            rn = new Run() { Text = ((r3)[1]) };
                            rn.FontSize = (SmallFontSize2 - 1);
                            rn.FontWeight = System.Windows.FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily06;
                            tb.Inlines.Add(rn);

                            rn = new Run(" : ");
                            rn.FontSize = (CellFontSize - 1);
                            rn.FontWeight = System.Windows.FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(rn);

                            rn = new Run() { Text = ((r3)[2]) };
                            rn.FontSize = (SmallFontSize2 - 1);
                            rn.FontWeight = System.Windows.FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily06;
                            tb.Inlines.Add(rn);

                            rc.Children.Add(tb);
                        }

                        // These are the six data rows of the block. Only during the column 1 pass
                        // does column 0 get the row labels: u × 10 with D2 gives 00, 10, 20, 30,
                        // 40 and 50.
                        for (int u = 0; u < 6; u++) {
                            r++;
                            if (c == 1) {
                                tb = new TextBlock();
                                tb.FontSize = CellFontSize;
                                tb.FontFamily = Fonts.TextFamily25;
                                tb.Foreground= new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                                Grid.SetRow(tb, r);
                                Grid.SetColumn(tb, 0);
                                tb.HorizontalAlignment = HorizontalAlignment.Center;
                                tb.VerticalAlignment = VerticalAlignment.Center;
                                tb.Text = string.Format("{0:D2}", u * 10);
                                rc.Children.Add(tb);
                            }
                            // arrc advances once per data cell, so arrs is read column by column,
                            // then block by block, then row by row.
                            tmval = fmt.FormatZodiacPosition(arrs[arrc]);

                            arrc++;
                            tb = new TextBlock();
                            tb.FontSize = CellFontSize;
                            tb.FontFamily = Fonts.TextFamily25;
                            tb.Foreground= new SolidColorBrush(ChartData.ChartColors.TextColor);
                            Grid.SetRow(tb, r);
                            Grid.SetColumn(tb, c);
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            tb.VerticalAlignment = VerticalAlignment.Center;
                            tb.Text = tmval;
                            rc.Children.Add(tb);
                        }

                        // This step moves r past the last data row, so the next block header lands
                        // 8 rows after the previous one.
                        r++;
                    }
                    // After four blocks r is rx + 32 = 36, so the span r - rx = 32 covers rows 4
                    // to 35. The rule on the right edge of column 0 is added only in the first
                    // column pass.
                    if (c == 1) {
                        bdr = new Border();
                        bdr.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                        bdr.BorderBrush= new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        bdr.HorizontalAlignment = HorizontalAlignment.Right;
                        bdr.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(bdr, rx);
                        Grid.SetColumn(bdr, 0);
                        Grid.SetRowSpan(bdr, (r - rx));
                        rc.Children.Add(bdr);
                    }

                    // Each data column gets its own rule on the right edge, across the same 32
                    // rows.
                    bdr = new Border();
                    bdr.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                    bdr.BorderBrush= new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    bdr.HorizontalAlignment = HorizontalAlignment.Right;
                    bdr.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(bdr, rx);
                    Grid.SetColumn(bdr, c);
                    Grid.SetRowSpan(bdr, (r - rx));
                    rc.Children.Add(bdr);
                }
            }
            // A heavier 0.5 rule runs across the top of row 2, above the latitude caption.
            bdr = new Border();
            bdr.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0);
            bdr.CornerRadius = new CornerRadius(BorderRadius);
            bdr.BorderBrush= new SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(bdr, 2);
            Grid.SetColumn(bdr, 0);
            Grid.SetColumnSpan(bdr, 7);
            rc.Children.Add(bdr);

            // After the loops r is 36, so this top-and-bottom rule is placed at row r + 1 = 37.
            bdr = new Border();
            bdr.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
            bdr.CornerRadius = new CornerRadius(BorderRadius);
            bdr.BorderBrush= new SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(bdr, (r + 1));
            Grid.SetColumn(bdr, 0);
            Grid.SetColumnSpan(bdr, 7);
            rc.Children.Add(bdr);

            // These two side rules stand in for the outer frame. When BordersEnabled is set, sbdr draws a
            // full border instead.
            if (!BordersEnabled) {
                bdr = new Border();
                bdr.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                bdr.BorderBrush= new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = HorizontalAlignment.Left;
                bdr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bdr, 2);
                Grid.SetColumn(bdr, 0);
                // Both side rules start at caption row 2 and span r + 1 = 37 rows.
                Grid.SetRowSpan(bdr, r + 1);
                rc.Children.Add(bdr);

                bdr = new Border();
                bdr.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                bdr.BorderBrush= new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = HorizontalAlignment.Right;
                bdr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bdr, 2);
                Grid.SetColumn(bdr, 14);
                Grid.SetRowSpan(bdr, r + 1);
                rc.Children.Add(bdr);
            }

            // sbdr always wraps the grid but shows a border only when BordersEnabled is set.
            Border sbdr = new Border();
            if (BordersEnabled) {
                sbdr.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                sbdr.BorderBrush= new SolidColorBrush(ChartData.ChartColors.BorderColor);
                sbdr.CornerRadius = new CornerRadius(BorderRadius);
            }
            // gap and r are passed on to the rule helpers. With r at 36, AddVerticalRules gets 4
            // and 37, and AddRowRules gets rows 1, 2 and 3 with gap + 1 = 10.
            int gap = 9;
            AddVerticalRules(ref rc, 4, r + 1, gap);
            AddRowRules(ref rc, new int[] { 1, 2, 3 }, gap + 1, 3);
            AddRangeRowRules(ref rc, 5, gap + 1, r);
            AddVerticalRulesAt(ref rc, 3, new int[] { 17, 20, 23 }, 1);
            // The elements nest in this order, from inside out: table grid, optional border,
            // Viewbox, margined outer grid. Only gb is added to Page.
            sbdr.Child = rc;
            vb.Child = sbdr;
            gb.Children.Add(vb);

            Page.Children.Add(gb);

            // The ayanamsa index saved before the calculation is restored here. ActiveSet and
            // Latitudes keep the values set in this method.
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }

        #endregion " Private Methods "
    }
}

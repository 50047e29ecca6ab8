/*
 * Builds a printed page with two tables of values computed for sidereal time, a tenth-house table
 * and an ascendant table, and adds it to Page. The method scales fonts and columns to the
 * printable area, then runs one layout pass twice into a single seven-column Grid. Each pass
 * installs a fixed SetClass as the global ActiveSet and fetches its table's values from
 * DallaRa.Panchang. The finished Grid is wrapped in a Border and a Viewbox inside an outer Grid
 * that carries the page margins. The global ayanamsa index is overridden for the build and put
 * back at the end.
 */
using System.Data;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media;


namespace Horoscope
{
    // Interaction logic for LeoPrinting.xaml
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out both tables on a new page: b and p become the scaled left and top margins, e
        /// and s go into the margin unscaled as right and bottom, and PrtWdth and PrtHgth set the
        /// size of the outer and inner grids.
        /// </summary>
        private void BuildPrintLayout19(double b, double e, double p, double s, double PrtWdth, double PrtHgth)
        {
            double l = b; double t = e; double r = s; StartPage();
            BaseOffset = 0;
            // Called before the margin conversions and before ScaleX and ScaleY are read below, so
            // everything sized in this method follows the current print area.
            ComputeScale(PrtWdth, PrtHgth);
            double LftMtgn = ScaleHorizontal(l); // Converting Uniform Units
            double TopMtgn = ScaleVertical(p); // Converting Uniform Units
            // Fonts scale with ScaleX but never beyond ScaleY.
            double i0 = ScaleX;
            // Taking the smaller of the two scales keeps text from overflowing on a stretched
            // page; with ScaleX 1.2 and ScaleY 0.9, fonts use 0.9.
            if (ScaleX > ScaleY)
            {
                i0 = ScaleY;
            }
            // Both branches truncate with (int); for example, BaseSize + 1 + Padding = 11 and i0 =
            // 0.9 give 9.9, so SmallFontSize2 becomes 9.
            if ((ChartType != 0) && (ChartType != 11))
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * i0);
                TitleFontSize = (int)((AltHeaderFontBase + Padding) * i0);
                TitleFontSize2 = (int)((SubtitleFontBase - 2 + Padding) * i0);
                CellFontSize = (int)((ValueBaseSize + Padding) * i0);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * i0);
                TitleFontSize = (int)((HeaderFontBase + Padding) * i0);
                TitleFontSize2 = (int)((SubtitleFontBase + Padding) * i0);
                CellFontSize = (int)((ValueBaseSize + Padding) * i0);
            }
            CalculationHelpers M = new CalculationHelpers();
            Border bdr;
            TextBlock tb;
            Grid tbl = new Grid();
            tbl.Width = PrtWdth * WidthScale;
            tbl.Height = PrtHgth * HeightScale;
            ColumnDefinition col;
            // One narrow minute column plus six hour columns make the seven columns every span of
            // 7 covers. Widths use the uncapped ScaleX, while fonts use the capped i0.
            col = new ColumnDefinition(); col.Width = new GridLength(40 * ScaleX); tbl.ColumnDefinitions.Add(col);
            for (int ci = 0; ci < 6; ci++)
            {
                col = new ColumnDefinition(); col.Width = new GridLength(100 * ScaleX); tbl.ColumnDefinitions.Add(col);
            }
            // r30 tracks the last grid row in use; every step adds RowDefinitions first and then
            // advances r30, so elements are placed by counting back from it.
            int r30 = -1;
            Grid g = new Grid(); g.RowDefinitions.Add(new RowDefinition()); g.ColumnDefinitions.Add(new ColumnDefinition());
            var v = new Viewbox();
            // Only the left and top values pass through the scale conversions; t and r go in as
            // received.
            g.Margin = new Thickness(LftMtgn, TopMtgn, t, r);
            g.Width = PrtWdth * WidthScale;
            g.Height = PrtHgth * HeightScale;
            g.HorizontalAlignment = HorizontalAlignment.Stretch;
            // With Stretch.Fill the Viewbox stretches the bordered table to fill the outer grid,
            // so both axes can scale by different amounts.
            Grid.SetRow(v, 0); Grid.SetColumn(v, 0); v.HorizontalAlignment = HorizontalAlignment.Left; v.Stretch = Stretch.Fill;
            string ts = "", ss = "";
            Run r1;
            DallaRa.DtType T;
            // The single entry here is applied to SC.Latitude in each pass, overriding the
            // latitude set just before it.
            Latitudes = new string[] { "00:00N" };
            DallaRa.Panchang PM = new DallaRa.Panchang();
            DallaRa.SetClass SC;
            DallaRa.TmType TM;
            if (Astronomy == null)
                Astronomy = new DallaRa.Astronomy();
            // The global index is saved here and restored on the method's last line; every report
            // call in between runs with index 7.
            var Prtr = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // Filled by the report call in each pass; tsxp is read at every sixth index for hour
            // labels, and asxp is read at each index for cell values.
            double[] tsxp = null, asxp = null;
            // Pass 0 builds the tenth-house table and pass 1 the ascendant table, both stacked in
            // the same Grid, so pass 1's rows start where pass 0's rows end.
            for (int ti = 0; ti < 2; ti++)
            {
                if (ti == 0)
                {
                    if (ChartType == 0)
                        ss = "Tenth House Table On Sidereal Time";
                    else
                        ss = "n'ke Hkko lkj.kh& lkEikfrd dky ds vkÄkj ij";

                    // In pass 0 the title takes two new rows (0 and 1), leaving r30 at 1.
                    tbl.RowDefinitions.Add(new RowDefinition()); r30 += 1; tbl.RowDefinitions.Add(new RowDefinition()); r30 += 1; tb = new TextBlock();
                    tb.FontSize = TitleFontSize; tb.FontFamily = Fonts.TextFamily08;
                    tb.FontWeight = System.Windows.FontWeights.Bold;
                    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    Grid.SetRow(tb, r30 - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, 7);
                    tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Text = ss; tbl.Children.Add(tb);
                }
                else
                {
                    if (ChartType == 0)
                        ss = "Ascendent Table- Based on Sidereal Time";
                    else
                        ss = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";

                    tbl.RowDefinitions.Add(new RowDefinition()); r30 += 1; tb = new TextBlock();
                    tb.FontSize = TitleFontSize; tb.FontFamily = Fonts.TextFamily08;
                    tb.FontWeight = System.Windows.FontWeights.Bold;
                    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    Grid.SetRow(tb, r30 - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, 7);
                    tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Text = ss; tbl.Children.Add(tb);
                }
                // Realigns r30 to the last defined row, so the subtitle rows that follow start
                // right after whatever the title added.
                r30 = tbl.RowDefinitions.Count - 1;

                tbl.RowDefinitions.Add(new RowDefinition()); r30 += 1; tbl.RowDefinitions.Add(new RowDefinition()); r30 += 1;
                if (ti == 0)
                {
                    if (ChartType == 0)
                        ss = "For Entire Earth";
                    else
                        ss = "lEiw.kZ i`Foh ds fy,";

                    tb = new TextBlock();
                    tb.FontSize = TitleFontSize2; tb.FontFamily = Fonts.TextFamily11;
                    tb.FontWeight = System.Windows.FontWeights.Bold;
                    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    Grid.SetRow(tb, r30 - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, 7);
                    tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Text = ss; tbl.Children.Add(tb);
                }
                else
                {
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    Grid.SetRow(tb, r30 - 1); Grid.SetRowSpan(tb, 2); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, 7);
                    tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                    r1 = new Run();
                    // Segment 7 of the expanded resource is shown, followed by a smaller " 00:00 "
                    // run and a direction label.
                    r1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                    r1.FontFamily = Fonts.TextFamily11;
                    r1.FontSize = TitleFontSize2;
                    r1.FontWeight = System.Windows.FontWeights.Bold;
                    tb.Inlines.Add(r1);
                    r1 = new Run();
                    r1.Text = " 00:00 ";
                    r1.FontFamily = Fonts.TextFamily25;
                    r1.FontSize = TitleFontSize2 - 4;
                    r1.FontWeight = System.Windows.FontWeights.Bold;
                    tb.Inlines.Add(r1);
                    r1 = new Run();
                    // This runs in pass 1, after pass 0 has already made SC the ActiveSet, so the
                    // direction label comes from the latitude in Latitudes[0].
                    r1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)];
                    r1.FontFamily = Fonts.TextFamily11;
                    r1.FontSize = TitleFontSize2;
                    r1.FontWeight = System.Windows.FontWeights.Bold;
                    tb.Inlines.Add(r1);
                    tbl.Children.Add(tb);
                }

                bdr = new Border();
                // A thin rule along the bottom of the subtitle's second row separates the heading
                // from the column headers.
                bdr.BorderThickness = new Thickness(0, 0.25, 0, 0); bdr.CornerRadius = new CornerRadius(BorderRadius);
                bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); bdr.HorizontalAlignment = HorizontalAlignment.Stretch; bdr.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(bdr, r30); Grid.SetColumn(bdr, 0); Grid.SetColumnSpan(bdr, 7);
                tbl.Children.Add(bdr);

                tbl.RowDefinitions.Add(new RowDefinition()); r30 += 1;
                // These three labels are used only by the non-zero ChartType header cells, one
                // each for the three parts of a cell.
                string[] sa = new[] { "jk", "d", "fo" };

                // Header cells go in columns 1 to 6 only; column 0 of this row stays blank.
                for (int ri = 1; ri < 7; ri++)
                {
                    if (ChartType == 0)
                    {
                        tb = new TextBlock();
                        tb.FontSize = CellFontSize;
                        tb.FontFamily = Fonts.TextFamily25;
                        tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(tb, r30); Grid.SetColumn(tb, ri);
                        tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                        // The label is built from four runs; the second and fourth are half-size
                        // superscripts between full-size separators.
                        r1 = new Run("s  :  ");
                        r1.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                        r1.FontSize = CellFontSize;
                        r1.FontWeight = System.Windows.FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(r1);

                        r1 = new Run("o");
                        r1.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                        r1.FontSize = (double)(CellFontSize) * 0.5;
                        r1.FontWeight = System.Windows.FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(r1);

                        r1 = new Run("  :  ");
                        r1.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                        r1.FontSize = CellFontSize;
                        r1.FontWeight = System.Windows.FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(r1);

                        r1 = new Run("'");
                        r1.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                        r1.FontSize = (double)(CellFontSize) * 0.5;
                        r1.FontWeight = System.Windows.FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(r1);
                        tbl.Children.Add(tb);
                    }
                    else
                    {
                        tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(tb, r30); Grid.SetColumn(tb, ri);
                        tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                        r1 = new Run();
                        r1.Text = sa[0];
                        r1.FontSize = SmallFontSize2;
                        r1.FontWeight = System.Windows.FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily06;
                        tb.Inlines.Add(r1);

                        r1 = new Run(" : ");
                        r1.FontSize = CellFontSize;
                        r1.FontWeight = System.Windows.FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(r1);

                        r1 = new Run();
                        r1.Text = sa[1];
                        r1.FontSize = SmallFontSize2;
                        r1.FontWeight = System.Windows.FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily06;
                        tb.Inlines.Add(r1);

                        r1 = new Run(" : ");
                        r1.FontSize = CellFontSize;
                        r1.FontWeight = System.Windows.FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(r1);

                        r1 = new Run();
                        r1.Text = sa[2];
                        r1.FontSize = SmallFontSize2;
                        r1.FontWeight = System.Windows.FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily06;
                        tb.Inlines.Add(r1);
                        tbl.Children.Add(tb);
                    }
                }

                // Adds the 28 data rows in one step: 4 hour blocks × (1 hour row + 6 ten-minute
                // rows). In pass 0 these are rows 5 to 32.
                for (int i = 0; i < 28; i++)
                    tbl.RowDefinitions.Add(new RowDefinition());
                r30 += 1;
                // fr marks the first data row; each column loop resets r30 to it, so all six
                // columns fill the same 28 rows.
                int fr = r30;

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.TextFamily06;
                tb.FontWeight = System.Windows.FontWeights.Bold;
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tb, r30); Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                // Segment 1 of the expanded resource goes in column 0 of the first data row, which
                // is also the first hour row.
                tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1]; tbl.Children.Add(tb);

                // The chart inputs are fixed values set from literals rather than from any user
                // chart, so the same tables come out every time.
                SC = new DallaRa.SetClass();
                SC.DOB.StrToDtType("01/01/2001");
                SC.TOB.StrToTmType("00:00:00");
                SC.Latitude.StrToLatLongType("00:00N");
                SC.Longitude.StrToLatLongType("82:30E");
                SC.Zone.StrToLatLongType("82:30E");
                SC.City = "Delhi";
                SC.Country = "India";
                SC.TCor = 0;
                SC.Latitude.StrToLatLongType(Latitudes[0]);
                // Replaces the global ActiveSet before SetAstroData and the report calls;
                // ActiveSet is left pointing at SC after this method returns.
                DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = SC;
                Astronomy.SetAstroData();

                // T is a fresh date parsed from SC's own date text, so the report gets its own
                // copy of the fixed date.
                T = new DallaRa.DtType(); T.StrToDtType(SC.DOB.DateToStr());
                if (ti == 0)
                    PM.CallMidHevenTimeReportForPrint(T, out tsxp, out asxp);
                else
                    PM.CallAscTableReportForPrint(T, out tsxp, out asxp);
                // csn is never reset between columns or hour blocks, so one running index walks
                // through the report arrays.
                int csn = 0;
                // Six columns × 4 hour blocks × 6 ten-minute rows read 144 asxp values. Each
                // report call must return at least that many, and tsxp entries at indices 0, 6, …,
                // 138.
                for (int csi = 1; csi < 7; csi++)
                {
                    r30 = fr;
                    int rnx = csi;
                    for (int rni = 0; rni < 4; rni++)
                    {
                        tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(tb, r30); Grid.SetColumn(tb, rnx);
                        tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                        // The time value is formatted, parsed back into a TmType and shown by its
                        // Hour only, followed by the first time-unit label.
                        ts = M.FormatMinuteSecondRounded(tsxp[csn]);
                        TM = new DallaRa.TmType();
                        TM.StrToTmType(ts);
                        r1 = new Run(TM.Hour.ToString() + " ");
                        r1.FontSize = CellFontSize;
                        r1.FontWeight = System.Windows.FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(r1);
                        r1 = new Run();
                        r1.Text = TimeUnitLabels[0];
                        r1.FontSize = SmallFontSize2;
                        r1.FontWeight = System.Windows.FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily05;
                        tb.Inlines.Add(r1);
                        tbl.Children.Add(tb);

                        // Full-width rules above and below each hour row frame the block; every
                        // column pass places the same two rules on that row again.
                        bdr = new Border();
                        bdr.BorderThickness = new Thickness(0, 0.25, 0, 0); bdr.CornerRadius = new CornerRadius(BorderRadius);
                        bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); bdr.HorizontalAlignment = HorizontalAlignment.Stretch; bdr.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(bdr, r30); Grid.SetColumn(bdr, 0); Grid.SetColumnSpan(bdr, 7);
                        tbl.Children.Add(bdr);

                        bdr = new Border();
                        bdr.BorderThickness = new Thickness(0, 0.25, 0, 0); bdr.CornerRadius = new CornerRadius(BorderRadius);
                        bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); bdr.HorizontalAlignment = HorizontalAlignment.Stretch; bdr.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(bdr, r30); Grid.SetColumn(bdr, 0); Grid.SetColumnSpan(bdr, 7);
                        tbl.Children.Add(bdr);

                        // Each hour block uses six rows below its hour row, so r30 advances before
                        // each cell.
                        for (int h = 0; h < 6; h++)
                        {
                            r30 += 1;
                            // Minute labels 00, 10, …, 50 are written only during the first
                            // column, so column 0 gets one label per row.
                            if (rnx == 1)
                            {
                                tb = new TextBlock();
                                tb.FontSize = CellFontSize;
                                tb.FontFamily = Fonts.TextFamily25;
                                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(tb, r30); Grid.SetColumn(tb, 0);
                                tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                                tb.Text = string.Format("{0:D2}", h * 10);
                                tbl.Children.Add(tb);
                            }

                            // The value index equals (csi − 1) × 24 + rni × 6 + h; for example,
                            // column 2, block 3, minute row 4 reads asxp[46].
                            ss = M.FormatZodiacPosition(asxp[csn]);
                            csn += 1;
                            tb = new TextBlock();
                            tb.FontSize = CellFontSize;
                            tb.FontFamily = Fonts.TextFamily25;
                            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(tb, r30); Grid.SetColumn(tb, rnx);
                            tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                            tb.Text = ss; tbl.Children.Add(tb);
                        }
                        // Steps past the hour block's last minute row to the next hour row; after
                        // four blocks r30 sits one row past the data (33 in pass 0).
                        r30 += 1;
                    }
                    // The divider right of column 0 is added once, on the first column's pass,
                    // spanning all r30 − fr = 28 data rows.
                    if (rnx == 1)
                    {
                        bdr = new Border();
                        bdr.BorderThickness = new Thickness(0.25, 0, 0, 0); bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bdr.HorizontalAlignment = HorizontalAlignment.Right;
                        bdr.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(bdr, fr); Grid.SetColumn(bdr, 0); Grid.SetRowSpan(bdr, r30 - fr);
                        tbl.Children.Add(bdr);
                    }

                    bdr = new Border();
                    bdr.BorderThickness = new Thickness(0.25, 0, 0, 0); bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    bdr.HorizontalAlignment = HorizontalAlignment.Right;
                    bdr.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(bdr, fr); Grid.SetColumn(bdr, rnx); Grid.SetRowSpan(bdr, r30 - fr);
                    tbl.Children.Add(bdr);
                }

                // After the first table only, a heavier rule at r30 marks the top of the row where
                // the second table's title begins.
                if (ti == 0)
                {
                    bdr = new Border();
                    bdr.BorderThickness = new Thickness(0, 0.5, 0, 0); bdr.CornerRadius = new CornerRadius(BorderRadius);
                    bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); bdr.HorizontalAlignment = HorizontalAlignment.Stretch; bdr.VerticalAlignment = VerticalAlignment.Top;
                    Grid.SetRow(bdr, r30); Grid.SetColumn(bdr, 0); Grid.SetColumnSpan(bdr, 7);
                    tbl.Children.Add(bdr);
                }
            }

            bdr = new Border();
            bdr.BorderThickness = new Thickness(0, 0.5, 0, 0); bdr.CornerRadius = new CornerRadius(BorderRadius);
            bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); bdr.HorizontalAlignment = HorizontalAlignment.Stretch; bdr.VerticalAlignment = VerticalAlignment.Top;
            // A heavier rule on top of row 2, the first table's subtitle row.
            Grid.SetRow(bdr, 2); Grid.SetColumn(bdr, 0); Grid.SetColumnSpan(bdr, 7);
            tbl.Children.Add(bdr);

            bdr = new Border();
            bdr.BorderThickness = new Thickness(0, 0.5, 0, 0.5); bdr.CornerRadius = new CornerRadius(BorderRadius);
            bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); bdr.HorizontalAlignment = HorizontalAlignment.Stretch; bdr.VerticalAlignment = VerticalAlignment.Bottom;
            // The closing rule is placed at the final r30 and aligned to the row's bottom edge.
            Grid.SetRow(bdr, r30); Grid.SetColumn(bdr, 0); Grid.SetColumnSpan(bdr, 7);
            tbl.Children.Add(bdr);


            // Side rules are drawn on the table itself only when the outer Border has no frame of
            // its own.
            if (!BordersEnabled)
            {
                bdr = new Border();
                bdr.BorderThickness = new Thickness(0.5, 0, 0.5, 0); bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdr.HorizontalAlignment = HorizontalAlignment.Left;
                bdr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bdr, 2); Grid.SetColumn(bdr, 0); Grid.SetRowSpan(bdr, r30 + 1);
                tbl.Children.Add(bdr);

                bdr = new Border();
                bdr.BorderThickness = new Thickness(0.5, 0, 0.5, 0); bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdr.HorizontalAlignment = HorizontalAlignment.Right;
                bdr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bdr, 2); Grid.SetColumn(bdr, 14); Grid.SetRowSpan(bdr, r30 + 1);
                tbl.Children.Add(bdr);
            }

            bdr = new Border();
            // When borders are enabled the wrapping Border gets a uniform 1-unit frame with
            // rounded corners; otherwise it has no frame.
            if (BordersEnabled)
            {
                bdr.BorderThickness = new Thickness(1, 1, 1, 1); bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); bdr.CornerRadius = new CornerRadius(BorderRadius);
            }


            // ruleStep is passed to the vertical rule helper, and ruleStep + 1 to both row rule
            // helpers.
            int ruleStep = 9;
            AddVerticalRules(ref tbl, 4, r30 + 1, ruleStep);

            AddRowRules(ref tbl, new int[] { 1, 2, 3 }, ruleStep + 1, 3);

            AddRangeRowRules(ref tbl, 5, ruleStep + 1, r30); var cws = new[] { 17, 20, 23 };
            AddVerticalRulesAt(ref tbl, 3, cws, 1);

            // Nesting order is table, then Border, then Viewbox, then outer grid; the outer grid
            // goes into Page only once it holds everything.
            bdr.Child = tbl; v.Child = bdr; g.Children.Add(v);

            Page.Children.Add(g);
            // Restores the ayanamsa index saved before the two passes.
            DallaRa.GlobalFunction.OptAyanamsaIndex = Prtr;
        }
    }
}

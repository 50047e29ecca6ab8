/*
 * Builds three print panels for the Leo printing page and adds each to Page: a Jaimini table with
 * karaka names per planet, a titled natal or horary chart drawn by LeoChart, and a titled transit
 * chart drawn by LeoTransitChart. Each method follows the same path. It resets BaseOffset, calls
 * ComputeScale with the panel size, and derives margins and font sizes from ScaleX and ScaleY.
 * Then it builds a content Grid inside a Viewbox inside an outer margin Grid. The methods share
 * instance state: SmallFontSize2 is overwritten by every call, and Padding feeds the font sizes,
 * the chart index and the chart shift. BuildSignRow can raise Padding, and the raised value stays
 * for any later call.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the Jaimini table panel. op and p become the left and top margins through
        /// ScaleHorizontal and ScaleVertical, po and s are the right and bottom margins, and w and
        /// h are the panel width and height before WidthScale and HeightScale.
        /// </summary>
        private void BuildChartGrid(double op, double po, double p, double s, double w, double h)
        {
            /* Karaka, Avastha, Rashmi */
            BaseOffset = 0;
            // ComputeScale is given the panel size before the offsets and scale factors are read.
            ComputeScale(w, h);

            double tmz1 = ScaleHorizontal(op);
            double tmz2 = ScaleVertical(p);
            // The smaller of ScaleX and ScaleY is kept so that text fits in both directions. For
            // example, ScaleX 1.2 and ScaleY 0.9 give 0.9, so with BaseSize 10 and Padding 0,
            // SmallFontSize2 is (int)9.0 = 9.
            double frcscl = ScaleX;
            if (ScaleX > ScaleY) { frcscl = ScaleY; }
            // Each size adds Padding to its base before scaling, and the int cast drops the
            // fraction, so 10.8 becomes 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * frcscl);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * frcscl);
            LabelFontSize = (int)((LabelBaseSize + Padding) * frcscl);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * frcscl);
            CellFontSize = (int)((ValueBaseSize + Padding) * frcscl);

            Grid gd = new Grid();

            // Picks segments from four resource strings, joins them with SegmentSeparator in this
            // order and expands the result into HeaderTexts. This method reads HeaderTexts[0] as
            // the title and [3], [4] and [5] as the three column headers, so [4] comes from tKarak
            // segment 2 and [5] from tKarak segment 1.
            HeaderTexts = GlobalState.ExpandTemplateSegments(
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("JaiminiOptNm"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("JaiminiOptNm"), ref LanguageResources)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("JaiminiOptNm"), ref LanguageResources)[2] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[0] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[2] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAvasta"), ref LanguageResources)[1] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAvasta"), ref LanguageResources)[2] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAvasta"), ref LanguageResources)[3] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[3] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[4], ref LanguageResources);

            // The inner grid gets the same scaled size as the outer grid gmvp.
            gd.Width = (w * WidthScale);
            gd.Height = (h * HeightScale);
            ColumnDefinition Rdf = new ColumnDefinition();
            // The column widths 94 + 93 + 93 give a 280-unit design width times ScaleX. The Viewbox
            // then stretches the grid to the panel.
            Rdf.Width = new GridLength(94*ScaleX); gd.ColumnDefinitions.Add(Rdf);
            Rdf = new ColumnDefinition();
            Rdf.Width = new GridLength(93*ScaleX); gd.ColumnDefinitions.Add(Rdf);
            Rdf = new ColumnDefinition();
            Rdf.Width = new GridLength(93*ScaleX); gd.ColumnDefinitions.Add(Rdf);

            // djr holds the index of the last row added. It starts at -1 so the first added row is
            // row 0, and after the loop it is 11.
            int djr = -1;
            Grid gmvp = new Grid();
            gmvp.RowDefinitions.Add(new RowDefinition());
            gmvp.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();
            // With Fill, the Viewbox stretches the table to the panel size, even if that distorts
            // its proportions.
            vb.Stretch = Stretch.Fill;

            // The left and top margins are converted from page coordinates by ScaleHorizontal and ScaleVertical, while
            // the right and bottom margins are used as given.
            gmvp.Margin = new Thickness(tmz1, tmz2, po, s);
            gmvp.Width = w * WidthScale; gmvp.Height = h * HeightScale;gmvp.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0); Grid.SetColumn(vb, 0);

            vb.HorizontalAlignment = HorizontalAlignment.Left;vb.Stretch = Stretch.Fill;

            short[] karak;
            sbyte[] scx = null, lu = null, img = null;
            float[] varga, varana;
            // Only the karak array from these three calculations is read below.
            Jamini b = new Jamini();
            b.CallKarakCalc(out karak);
            b.CallAvasthaCalc(out scx, out lu, out img);
            b.CallRashmiCalc(out varga, out varana);

            // Adds two rows for the title, which spans rows 0–1 and all three columns. djr is then
            // 1.
            gd.RowDefinitions.Add(new RowDefinition()); djr += 1;
            gd.RowDefinitions.Add(new RowDefinition()); djr += 1;
            TextBlock tb = new TextBlock();
            tb.FontSize = TitleFontSize2; tb.FontFamily = Fonts.TextFamily06; tb.FontWeight = GetFontWeight(Fonts.TextStyle06); tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); Grid.SetRow(tb, 0); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, 3); Grid.SetRowSpan(tb, 2);
            tb.Text = HeaderTexts[0];
            gd.Children.Add(tb);
            // The column header row is row 2. HeaderTexts[3] goes in column 0, and the loop below
            // fills columns 1 and 2.
            gd.RowDefinitions.Add(new RowDefinition());djr += 1;
            tb = new TextBlock();
            tb.FontSize = HeaderFontSize; tb.FontFamily = Fonts.TextFamily08; tb.FontWeight = GetFontWeight(Fonts.TextStyle08); tb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); Grid.SetRow(tb, djr); Grid.SetColumn(tb, 0);
            tb.Text = HeaderTexts[3];
            gd.Children.Add(tb);
            // The column is bx - 3, so bx 4 goes to column 1 and bx 5 to column 2.
            for (byte bx = 4; bx < 6; bx += 1)
            {
                tb = new TextBlock();
                tb.FontSize = HeaderFontSize; tb.FontFamily = Fonts.TextFamily08; tb.FontWeight = GetFontWeight(Fonts.TextStyle08);tb.FontStyle = GetFontStyle(Fonts.TextStyle08);
                tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); Grid.SetRow(tb, djr); Grid.SetColumn(tb, bx - 3);
                tb.Text = HeaderTexts[bx];
                gd.Children.Add(tb);
            }

            // Adds one row per planet, rows 3 to 11. Column 0 uses 1-based PlanetNames2[bx], and
            // column 2 uses 0-based PlanetNames4[bx - 1], so bx = 1 reads PlanetNames2[1] and
            // PlanetNames4[0].
            for (byte bx = 1; bx <= 9; bx += 1)
            {
                gd.RowDefinitions.Add(new RowDefinition());djr += 1;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize; tb.FontFamily = Fonts.TextFamily03; tb.FontWeight = GetFontWeight(Fonts.TextStyle03); tb.FontStyle = GetFontStyle(Fonts.TextStyle03);
                tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05); Grid.SetRow(tb, djr); Grid.SetColumn(tb, 0);
                tb.Text = PlanetNames2[bx];
                gd.Children.Add(tb);
                tb = new TextBlock();
                tb.FontSize = SmallFontSize2; tb.FontFamily = Fonts.TextFamily05; tb.FontWeight = GetFontWeight(Fonts.TextStyle05); tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); Grid.SetRow(tb, djr); Grid.SetColumn(tb, 1);
                // karak values are 1-based positions in KarakNames, so a value of 1 shows
                // KarakNames[0]. Each karak[1..9] must be at least 1.
                tb.Text = KarakNames[karak[bx] - 1];
                gd.Children.Add(tb);
                tb = new TextBlock();
                tb.FontSize = SmallFontSize2; tb.FontFamily = Fonts.TextFamily05; tb.FontWeight = GetFontWeight(Fonts.TextStyle05); tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); Grid.SetRow(tb, djr); Grid.SetColumn(tb, 2);
                tb.Text = PlanetNames4[bx - 1];
                gd.Children.Add(tb);
            }
            // With BordersEnabled set, the grid is wrapped in a rounded border and divided by rules.
            // Otherwise it is placed bare.
            if (BordersEnabled)
            {
                Border br = new Border();
                br.BorderThickness = new Thickness(1, 1, 1, 1);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); br.CornerRadius = new CornerRadius(BorderRadius);
                // rxx is the header row index. djr + 1 (12) is the total row count, and rxx + 1
                // (3) is the first planet row passed to the row-rule helpers.
                byte rxx = 2;
                AddVerticalRules(ref gd, 2, djr + 1, rxx);
                // intarr lists rows 1 and 2, which are the lower title row and the header row.
                int[] intarr = new int[2]; intarr[0] = 1; intarr[1] = 2;
                AddRowRules(ref gd, intarr, rxx+1, 2);
                AddRangeRowRules(ref gd, 2, rxx + 1,djr);
                // The border wraps the grid and the Viewbox wraps the border, so the border scales
                // along with the table.
                br.Child = gd;
                vb.Child = br;
            }
            else
            {
                vb.Child = gd;
            }
            gmvp.Children.Add(vb);
            Page.Children.Add(gmvp);
        }

        /// <summary>
        /// Builds one titled chart panel. s and h become the left and top margins through
        /// ScaleHorizontal and ScaleVertical, w and dm are the right and bottom margins, p and asc
        /// are the panel size, chr selects the chart, and opt is the default layout.
        /// </summary>
        private void BuildSignRow(byte chr, byte opt, int pg, double s, double w, double h, double dm, double p, double asc)
        {
            ////Leo Chart for Natal and Horary/Prashna

            double ma = s;
            double mb = w;
            double mc = dm;
            BaseOffset = 0;
            // ComputeScale gets p and asc, which are used as the panel width and height below. The
            // argument names do not match their roles.
            ComputeScale(p, asc);

            double mdz1 = ScaleHorizontal(ma);
            double mdz2 = ScaleVertical(h);
            double frcscl = ScaleX;
            // Unlike BuildChartGrid, this keeps the larger of ScaleX and ScaleY before snapping it to
            // a step.
            if (ScaleY > ScaleX) { frcscl = ScaleY; }
            // Snaps the scale to fixed steps so chart titles come in a few sizes: below 0.6
            // becomes 0.6, 0.6–1.1 becomes 1.0, 1.1–1.6 becomes 1.3, 1.6–2.0 becomes 1.5, and
            // above 2.0 is capped at 2.0. For example, 1.2 gives 1.3, and with BaseSize = 10 the title
            // font is 13.
            if (frcscl < 0.6) { frcscl = 0.6; } else if(frcscl > 0.6  && frcscl < 1.1) { frcscl = 1.0; } else if(frcscl > 1.1 && frcscl < 1.6) { frcscl = 1.3; } else if(frcscl > 1.6 && frcscl < 2.0) { frcscl = 1.5; } else if(frcscl > 2.0) { frcscl = 2.0; } 
            // Unlike BuildChartGrid, Padding is not added here. Only the snapped scale multiplies
            // BaseSize.
            SmallFontSize2 = (int)(BaseSize * frcscl);
            string prnttl = GetChartLabel(chr);
            // Varsh-prefixed albu values get segment 2 of PrnVarshPhalHeader and a space put in
            // front of the chart label.
            if (albu.StartsWith("Varsh")) { prnttl = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVarshPhalHeader"), ref LanguageResources)[2] + " " + prnttl; }
            Grid gd = new Grid();
            // Row 0 is fixed at the title font size plus 2 for the title. The default star height
            // of row 1 gives the chart all remaining height.
            RowDefinition rd = new RowDefinition(); rd.Height = new GridLength(SmallFontSize2 + 2); gd.RowDefinitions.Add(rd);
            gd.RowDefinitions.Add(new RowDefinition());
            gd.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock tb;

            StackPanel sp = new StackPanel();
            Grid alu = new Grid();
            alu.RowDefinitions.Add(new RowDefinition());
            alu.ColumnDefinitions.Add(new ColumnDefinition());
            // The outer grid alu carries the page margins and the scaled panel size, and is
            // left-aligned on Page.
            alu.Margin = new Thickness(mdz1, mdz2, mb, mc);
            alu.Width = p * WidthScale; alu.Height = asc * HeightScale;alu.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(gd, 0); Grid.SetColumn(gd, 0);
            Viewbox img = new Viewbox();
            sp = new StackPanel(); 
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2; tb.FontFamily = Fonts.TextFamily13; tb.FontWeight = GetFontWeight(Fonts.TextStyle13); tb.FontStyle = GetFontStyle(Fonts.TextStyle13);
            tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); tb.Margin = new Thickness(0.0, 0.0, 0.0, 2);
            tb.Text = prnttl;
            sp.Children.Add(tb);
            // Uniform keeps the title's proportions, while the chart Viewbox below uses Fill to
            // take the whole remaining cell.
            img.Stretch = Stretch.Uniform; //Uniform
            Grid.SetRow(img, 0); Grid.SetColumn(img, 0);
            img.Child = sp;
            gd.Children.Add(img);
            bool sddb = false; bool ay = false; bool ayv = false;
            // Chart codes 65 and 0 take both ShowPlanets and ShowAspects from ShowChartDegrees.
            // All other codes turn both off.
            if ((chr == 65) || (chr == 0)) { sddb = GlobalState.ShowChartDegrees; ay = GlobalState.ShowChartDegrees; } else { sddb = false; ay = false; }
            // Codes 65, 0, 61, 62 and 83 take ShowLabels from ShowHouseDegrees and clear both
            // shared design tables. For other codes, rows already in those tables stay.
            if ((chr == 65) || (chr == 0) || (chr == 61) || (chr == 62) || (chr == 83)) { ayv = GlobalState.ShowHouseDegrees; GlobalState.ChalitDesignTable.Rows.Clear(); GlobalState.ChartDesignTable.Rows.Clear(); } else { ayv = false; }

            sp = new StackPanel();
            img = new Viewbox();
            Grid.SetRow(img, 1); Grid.SetColumn(img, 0); img.Stretch = Stretch.Fill; //Fill
            LeoChart lctr = new LeoChart();
            lctr.SetDesignWidth((p-0) * WidthScale);
            // The design height leaves out the title row. For example, asc 200, SmallFontSize2 13
            // and HeightScale 1 give a design height of 200 - 15 = 185 and a layout height of 200.
            lctr.SetDesignHeight(((asc-0) - (SmallFontSize2 + 2)) * HeightScale); lctr.SetLayoutHeight(asc * HeightScale);
            lctr.SetOriginX(0.0); lctr.SetOriginY(0.0);
            lctr.UseAltTheme = true; lctr.ShowPlanets = sddb; lctr.ShowAspects = ay; lctr.ShowLabels = ayv;
            lctr.SetColorScheme(ColorSchemeName); lctr.SetChartTitle(FontSchemeName); lctr.SetVarshPhal(varshPhal); lctr.SetPackageType(DallaRa.GlobalFunction.gPackageType);
            lctr.SetLanguage(ChartType); 
            // A nonzero LabelHeight overrides opt. For example, LabelHeight 2 gives layout 3.
            if (LabelHeight == 0) { lctr.SetChartLayout(opt); } else { lctr.SetChartLayout((byte)(LabelHeight + 1)); }
            lctr.SetTransitFlag(TransitFlag); lctr.SetVarshYear(StartYear);
            // For codes 0, 63 and 64, Padding rises by 5 in the field itself. Each such call adds
            // another 5, and later font sizes, chart indexes and transit shifts use the larger
            // value.
            if ((chr == 0) || (chr == 63) || (chr == 64)) { Padding += 5; }
            lctr.SetChartIndex(Padding);
            lctr.SetChartType(chr);
            sp.Children.Add(lctr);
            sp.VerticalAlignment = VerticalAlignment.Stretch;
            img.Child = sp;
            gd.Children.Add(img);
            alu.Children.Add(gd);Page.Children.Add(alu);
        }

        /// <summary>
        /// Builds the transit chart panel. It takes the same parameter roles as BuildSignRow and
        /// uses the same title-row and chart-row layout, but it draws a LeoTransitChart fed from
        /// WorkingSet.
        /// </summary>
        private void BuildTransitRow(byte chr, byte opt, int pg, double s, double w, double h, double dm, double p, double asc)
        {
            double ma = s;
            double mb = w;
            double mc = dm;
            BaseOffset = 0;
            ComputeScale(p, asc);

            double mdz1 = ScaleHorizontal(ma);
            double mdz2 = ScaleVertical(h);
            double frcscl = ScaleX;
            if (ScaleY > ScaleX) { frcscl = ScaleY; }
            // The comparisons are strict, so a scale of exactly 0.6, 1.1, 1.6 or 2.0 matches no
            // branch and stays unchanged. For example, 1.1 gives (int)(BaseSize * 1.1).
            if (frcscl < 0.6) { frcscl = 0.6; } else if (frcscl > 0.6 && frcscl < 1.1) { frcscl = 1.0; } else if (frcscl > 1.1 && frcscl < 1.6) { frcscl = 1.3; } else if (frcscl > 1.6 && frcscl < 2.0) { frcscl = 1.5; } else if (frcscl > 2.0) { frcscl = 2.0; } 
            SmallFontSize2 = (int)(BaseSize * frcscl);
            // The title is always segment 1 of AstroTransitOptNm, whatever the chr value.
            string prnttl = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroTransitOptNm"), ref LanguageResources)[1];
            Grid gd = new Grid();
            // As in BuildSignRow, the title row height is the font size plus 2, and row 1 takes
            // the rest.
            RowDefinition rd = new RowDefinition(); rd.Height = new GridLength(SmallFontSize2 + 2); gd.RowDefinitions.Add(rd);
            gd.RowDefinitions.Add(new RowDefinition());
            gd.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock tb;

            StackPanel sp = new StackPanel();
            Grid alu = new Grid();
            alu.RowDefinitions.Add(new RowDefinition());
            alu.ColumnDefinitions.Add(new ColumnDefinition());
            alu.Margin = new Thickness(mdz1, mdz2, mb, mc);
            alu.Width = p * WidthScale; alu.Height = asc * HeightScale; alu.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(gd, 0); Grid.SetColumn(gd, 0);
            Viewbox img = new Viewbox();
            sp = new StackPanel();
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2; tb.FontFamily = Fonts.TextFamily13; tb.FontWeight = GetFontWeight(Fonts.TextStyle13); tb.FontStyle = GetFontStyle(Fonts.TextStyle13);
            tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); tb.Margin = new Thickness(0.0, 0.0, 0.0, 2);
            tb.Text = prnttl;
            sp.Children.Add(tb);
            img.Stretch = Stretch.Uniform;//Uniform
            Grid.SetRow(img, 0); Grid.SetColumn(img, 0);
            img.Child = sp;
            gd.Children.Add(img);

            sp = new StackPanel();
            img = new Viewbox();
            Grid.SetRow(img, 1); Grid.SetColumn(img, 0); img.Stretch = Stretch.Fill; 
            //*** Used Transit chart
            LeoTransitChart lctr = new LeoTransitChart();
            lctr.SetChartWidth(p * WidthScale);
            // The chart height leaves out the title row, and the base height is the full scaled
            // panel height.
            lctr.SetChartHeight(((asc - 0) - (SmallFontSize2 + 2)) * HeightScale); lctr.SetBaseHeight(asc * HeightScale);
            lctr.SetLanguageId(ChartType);
            lctr.SetRefreshMode(TransitFlag);
            // Calculations, inputs and options are copied from WorkingSet before LoadInput, which reads
            // WorkingSet.Rasi.
            lctr.PlanetSet.CopyCalculations(ref WorkingSet);
            lctr.PlanetSet.CopyInputVars(ref WorkingSet);
            lctr.PlanetSet.CopyAstroOptions(ref WorkingSet);
            lctr.SetOriginX(0.0);
            lctr.SetOriginY(0.0);
            lctr.SetChartStyle(opt);
            // Padding here includes any raise left by an earlier BuildSignRow call for codes 0, 63
            // or 64.
            lctr.SetChartShift(Padding);
            lctr.SetAdjustDirection(0);
            lctr.SetAdjustUnit(2);
            // The load and draw calls run only after every setter above, so the size, style, shift
            // and copied WorkingSet data are in place when the chart is built.
            lctr.LoadInput(WorkingSet.Rasi);
            lctr.ShowChartView();
            lctr.UpdateChartBorder();
            lctr.BuildChart();
            lctr.UpdateTransitDegrees();
            lctr.RecalculateChart();

            sp.Children.Add(lctr);
            sp.VerticalAlignment = VerticalAlignment.Stretch;
            img.Child = sp;
            gd.Children.Add(img);
            // The finished panel is added to Page after the chart has been built and recalculated.
            alu.Children.Add(gd); Page.Children.Add(alu);
        }
    }
}

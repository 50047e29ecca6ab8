/*
 * Builds a framed two-column table of localized labels and looked-up names and adds it to Page as
 * one more panel of the printed layout. BuildAvakhadaPanel first derives scale factors and capped
 * font sizes from the panel's width and height. It then gets a byte array of codes from
 * DallaRa.Teva.CallAvakhadaCalc and a second set of outputs from CallRahuKaalCalc, and each code
 * indexes a name table held on LeoPrinting. Labels come from HeaderTexts, which the method
 * rebuilds from LanguageStrings on every call. The table is wrapped in a Border, a Viewbox and an
 * outer Grid, and only that outer Grid is attached to Page, near the end;
 * DallaRa.GlobalFunction.ActiveSet is read during the build and set to null afterwards, so it must
 * be set again before each call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        //Call Function Avakhada data and Algo
        //------------------------------------
        private void BuildAvakhadaPanel(Double pr, Double eb, Double pm, Double pc, Double wp, Double al)
        {
            // pr and pm become the left and top margins after passing through ScaleLeft and
            // ScaleTop, while eb and pc are used unchanged as the right and bottom margins; wp and
            // al give the panel's width and height and are also handed to ComputeScale.
            double abs = pr;
            double bc = eb;
            double cs = pm;

            // BaseOffset is set to zero at the start of every build, before any scaling is
            // computed, so no value left over from an earlier panel survives into this one.
            BaseOffset = (0);
            try
            {
                // ScaleLeft, ScaleTop, ScaleX and ScaleY are read only after ComputeScale(wp, al)
                // has run for this panel's size, and every margin, column width, leader length and
                // font size below derives from them.
                ComputeScale(wp, al);
                double de = ScaleLeft(abs);
                double ef = ScaleTop(cs);
                double fg = ScaleX;
                // Fonts grow with ScaleX only up to ScaleY. Column widths and leader
                // lines below still use the uncapped ScaleX, so on large pages the table
                // widens faster than its text.
                if (ScaleX > ScaleY)
                {
                    // Example: ScaleX 1.5 with ScaleY 1.2 gives fg 1.2, while ScaleX 0.8 with
                    // ScaleY 1.2 leaves fg at 0.8, so fg ends up as the smaller of the two
                    // factors.
                    fg = ScaleY;
                }

                // Each size adds Padding to its base and multiplies by fg, and the Int32 cast
                // drops the fraction instead of rounding: a base plus Padding of 11 at fg 1.2
                // gives 13.2, stored as 13, and 9 at fg 0.5 gives 4.5, stored as 4.
                SmallFontSize2 = (Int32)((BaseSize + Padding) * fg);
                HeaderFontSize = (Int32)((HeaderFontBase + Padding) * fg);
                // In this method HeaderFontSize sizes the title row, LabelFontSize every label
                // cell, CellFontSize every ": " run and SmallFontSize2 every looked-up value run.
                LabelFontSize = (Int32)((LabelBaseSize + Padding) * fg);
                TitleFontSize2 = (Int32)((TitleBaseSize + Padding) * fg);
                CellFontSize = (Int32)((ValueBaseSize + Padding) * fg);
                CalculationHelpers kr = new CalculationHelpers();

                byte[] Panchang1 = new byte[13];

                // One Teva instance serves both calculations: the Avakhada codes are fetched here,
                // and the same object supplies the Rahu Kaal outputs later, after the first ten
                // data rows are built.
                DallaRa.Teva Tv = new DallaRa.Teva();
                // Because the array comes back through an out parameter, the codes read below are
                // whatever array this call assigns, not the 13-byte one created above. The rows
                // read indices 9 through 19, so the returned array needs at least 20 entries; a
                // shorter one throws IndexOutOfRangeException, which ends up in the catch at the
                // end.
                Tv.CallAvakhadaCalc(out Panchang1);


                // tx collects the combined alphabet text for the ninth data row; it is only filled
                // in by the Sex branch further down.
                string tx = "";

                // Thirteen localized pieces are joined with SegmentSeparator and expanded once
                // more, and the rows read HeaderTexts[0] to [12] in the same order the pieces are
                // joined: the title from PrnAstroHeader[8], both halves of lAvakhada entries 5 to
                // 8, PrnPanchangStr entries 4 and 5, then lRahuKaal entries 7 and 8. Each
                // lAvakhada entry is split on the Minus text and both halves are used, so an entry
                // lacking that text yields one element and the [1] lookup throws.
                HeaderTexts = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("PrnAstroHeader"), ref LanguageStrings)[8] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("lAvakhada"), ref LanguageStrings)[5].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("Minus"), ref LanguageStrings)[0] }, StringSplitOptions.None)[0] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("lAvakhada"), ref LanguageStrings)[5].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("Minus"), ref LanguageStrings)[0] }, StringSplitOptions.None)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("lAvakhada"), ref LanguageStrings)[6].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("Minus"), ref LanguageStrings)[0] }, StringSplitOptions.None)[0]
                    + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("lAvakhada"), ref LanguageStrings)[6].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("Minus"), ref LanguageStrings)[0] }, StringSplitOptions.None)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("lAvakhada"), ref LanguageStrings)[7].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("Minus"), ref LanguageStrings)[0] }, StringSplitOptions.None)[0] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("lAvakhada"), ref LanguageStrings)[7].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("Minus"), ref LanguageStrings)[0] }, StringSplitOptions.None)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("lAvakhada"), ref LanguageStrings)[8].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("Minus"), ref LanguageStrings)[0] }, StringSplitOptions.None)[0] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("lAvakhada"), ref LanguageStrings)[8].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("Minus"), ref LanguageStrings)[0] }, StringSplitOptions.None)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("PrnPanchangStr"), ref LanguageStrings)[4] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("PrnPanchangStr"), ref LanguageStrings)[5] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("lRahuKaal"), ref LanguageStrings)[7] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("lRahuKaal"), ref LanguageStrings)[8], ref LanguageStrings);


                StackPanel listStackPanel = new StackPanel();
                listStackPanel.Orientation = Orientation.Vertical;
                // nw is the outer one-cell grid that finally goes on Page. Its left and top
                // margins are the scaled de and ef while its right and bottom margins are eb and
                // pc as passed, and it is wp * WidthScale wide and al * HeightScale high.
                Grid nw = new Grid();
                nw.RowDefinitions.Add(new RowDefinition());
                nw.ColumnDefinitions.Add(new ColumnDefinition());
                Viewbox Vw = new Viewbox();
                nw.Margin = new Thickness(de, ef, bc, pc);
                nw.Width = wp * WidthScale;
                nw.Height = al * HeightScale;
                nw.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(Vw, 0);
                Grid.SetColumn(Vw, 0);

                Grid avkhad = new Grid();
                // Stretch.Fill lets the Viewbox scale width and height separately, so the framed
                // table is stretched or squeezed to exactly the cell nw gives it instead of being
                // clipped or letterboxed.
                Vw.Stretch = System.Windows.Media.Stretch.Fill;
                Vw.HorizontalAlignment = HorizontalAlignment.Left;
                Vw.VerticalAlignment = VerticalAlignment.Top;
                avkhad.VerticalAlignment = VerticalAlignment.Top;
                // The table gets the same width and height as nw, so the Viewbox scale stays close
                // to 1; with ShowFrame on, the frame's one-unit edges make the child slightly
                // larger and the scale slightly below 1.
                avkhad.Width = wp * WidthScale;
                avkhad.Height = al * HeightScale;
                ColumnDefinition ph = new ColumnDefinition();
                // The label column is 85 units wide and the value column 105. With ScaleX 1
                // that is 85 and 105 device-independent pixels.
                ph.Width = new System.Windows.GridLength(85 * ScaleX);
                avkhad.ColumnDefinitions.Add(ph);
                ph = new ColumnDefinition();
                ph.Width = new System.Windows.GridLength(105 * ScaleX);
                // The two columns total 190 * ScaleX, set apart from avkhad.Width; at ScaleX 1.5
                // they take 285 units, and any difference from the grid's own width is left empty
                // at the right or runs past its edge.
                avkhad.ColumnDefinitions.Add(ph);
                // A new RowDefinition has a 1* height, so this row and every row added below take
                // an equal share of avkhad's fixed height; with 13 rows and a height of 260, each
                // row is 20 high.
                avkhad.RowDefinitions.Add(new RowDefinition());
                // rig is the index of the row being filled. It starts at -1 and is incremented
                // once per added RowDefinition, so the title lands in row 0, the last Rahu Kaal
                // row in row 12, and the row count is always rig + 1.
                int rig = -1;

                TextBlock t1;
                t1 = new TextBlock();
                t1.FontSize = HeaderFontSize;
                t1.FontFamily = Fonts.HeaderFamily;
                t1.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                t1.FontStyle = ToFontStyle(Fonts.HeaderStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                rig++;
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);
                // Spanning both columns lets the centered title sit over the whole table width
                // instead of only the narrower label column.
                Grid.SetColumnSpan(t1, 2);
                t1.Text = HeaderTexts[0];

                // With Center alignment the left margin narrows the area the title is centered in,
                // so the title sits LeftMargin / 2 to the right of the table's middle.
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                avkhad.Children.Add(t1);

                // Every data row from here on has the same shape: a label TextBlock in column 0
                // holding the localized text plus a leader line, then a value TextBlock in column
                // 1 holding a ": " run and the looked-up name.
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;

                t1 = new TextBlock();
                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);

                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                Run r1 = new Run();
         
                // HeaderTexts[1] is the first half of lAvakhada entry 5; each following label row
                // takes the next HeaderTexts index, up to [12] on the last row.
                r1.Text = HeaderTexts[1];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                Border border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                // Added to Inlines, the Border is wrapped as an inline UI element and drawn right
                // after the label text on the same line; its 0.25 top edge on a 1-high box forms a
                // thin rule 80 * ScaleX long, 120 at ScaleX 1.5.
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                t1 = new TextBlock();
                // The value TextBlock sets no FontSize of its own; each of its runs sets one,
                // CellFontSize for the colon and SmallFontSize2 for the name.
                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);

                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                // The colon run takes the label color, so ": " reads as part of the label while
                // only the name after it uses the value color.
                r1.Text = ": ";
                r1.FontSize = CellFontSize;

                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                t1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // Panchang1[9] indexes GanNames directly; bytes are never negative, so only a code
                // at or past the table's length can fail, and that throws into the catch before
                // anything reaches Page.
                r1.Text = GanNames[Panchang1[9]];
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                t1.Inlines.Add(r1);
                avkhad.Children.Add(t1);
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;
                t1 = new TextBlock();

                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                // HeaderTexts[2], the second half of lAvakhada entry 5, labels the row whose value
                // comes from Panchang1[10].
                r1.Text = HeaderTexts[2];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                t1 = new TextBlock();
                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);

                t1.HorizontalAlignment =  System.Windows.HorizontalAlignment.Left;
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                r1.Text = ": ";
                r1.FontSize = CellFontSize;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                t1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // Panchang1[10] indexes YoniNames; the same upper-bound rule applies as for every
                // other table lookup in this method.
                r1.Text = YoniNames[Panchang1[10]];
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                t1.Inlines.Add(r1);
                avkhad.Children.Add(t1);
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;
                t1 = new TextBlock();
                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                // HeaderTexts[3] is the first half of lAvakhada entry 6 and labels the
                // Panchang1[11] value.
                r1.Text = HeaderTexts[3];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                t1 = new TextBlock();

                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);

                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                r1.Text = ": ";
                r1.FontSize = CellFontSize;

                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                t1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // Panchang1[11] indexes NadiNames for this row's value.
                r1.Text = NadiNames[Panchang1[11]];
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);

                t1.Inlines.Add(r1);
                avkhad.Children.Add(t1);
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;
                t1 = new TextBlock();
                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                // HeaderTexts[4], the second half of lAvakhada entry 6, labels the row fed by
                // Panchang1[12].
                r1.Text = HeaderTexts[4];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                t1 = new TextBlock();

                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);

                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);

                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                r1.Text = ": ";
                r1.FontSize = CellFontSize;

                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                t1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // Panchang1[12] indexes PlanetNames3, a different table from the PlanetNames2 used
                // by the first Rahu Kaal row, so the two planet cells map their codes through
                // separate lists.
                r1.Text = PlanetNames3[Panchang1[12]];
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);

                t1.Inlines.Add(r1);
                avkhad.Children.Add(t1);
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;
                t1 = new TextBlock();
                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                // HeaderTexts[5] is the first half of lAvakhada entry 7 and labels the
                // Panchang1[13] value.
                r1.Text = HeaderTexts[5];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                t1 = new TextBlock();

                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);

                t1.HorizontalAlignment =  System.Windows.HorizontalAlignment.Left;
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);

                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                r1.Text = ": ";
                r1.FontSize = CellFontSize;

                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                t1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // Panchang1[13] indexes SignNames2 for this row's value.
                r1.Text = SignNames2[Panchang1[13]];
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                t1.Inlines.Add(r1);
                avkhad.Children.Add(t1);
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;
                t1 = new TextBlock();
                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                // HeaderTexts[6], the second half of lAvakhada entry 7, labels the row fed by
                // Panchang1[14].
                r1.Text = HeaderTexts[6];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                t1 = new TextBlock();

                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);

                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                r1.Text = ": ";
                r1.FontSize = CellFontSize;

                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                t1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // Panchang1[14] indexes VargaNames for this row's value.
                r1.Text = VargaNames[Panchang1[14]];
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);

                t1.Inlines.Add(r1);
                avkhad.Children.Add(t1);
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;
                t1 = new TextBlock();

                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                // HeaderTexts[7] is the first half of lAvakhada entry 8 and labels the
                // Panchang1[15] value.
                r1.Text = HeaderTexts[7];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                t1 = new TextBlock();

                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);

                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                r1.Text = ": ";
                r1.FontSize = CellFontSize;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);

                t1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // Panchang1[15] indexes YunjaNames for this row's value.
                r1.Text = YunjaNames[Panchang1[15]];
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);

                t1.Inlines.Add(r1);
                avkhad.Children.Add(t1);
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;
                t1 = new TextBlock();
                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                // HeaderTexts[8], the second half of lAvakhada entry 8, labels the row fed by
                // Panchang1[16].
                r1.Text = HeaderTexts[8];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                t1 = new TextBlock();

                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);

                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                r1.Text = ": ";
                r1.FontSize = CellFontSize;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);

                t1.Inlines.Add(r1);
                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // Panchang1[16] indexes HansakNames; this is the last row whose label comes from
                // lAvakhada.
                r1.Text = HansakNames[Panchang1[16]];
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                t1.Inlines.Add(r1);
                avkhad.Children.Add(t1);
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;
                t1 = new TextBlock();
                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                // From this row on the labels come from other strings: HeaderTexts[9] is
                // PrnPanchangStr entry 4, and its value combines two tables indexed by the same
                // code.
                r1.Text = HeaderTexts[9];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                // Both branches use the same code: with Panchang1[17] equal to 4 the text is
                // AlphabetNames[4], then Separator, then AlphabetNamesMale[4] when Sex is 0 or
                // AlphabetNamesFemale[4] for any other value. ActiveSet must be non-null here,
                // otherwise the Sex read throws into the catch.
                if (DallaRa.GlobalFunction.ActiveSet.Sex != 0)
                {
                    tx = AlphabetNames[Panchang1[17]] + Separator + AlphabetNamesFemale[Panchang1[17]];
                }
                else
                {
                    tx = AlphabetNames[Panchang1[17]] + Separator + AlphabetNamesMale[Panchang1[17]];
                }

                t1 = new TextBlock();

                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                r1.Text = ": ";
                r1.FontSize = CellFontSize;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);

                t1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // tx is always assigned by one of the two branches above, so this run never shows
                // the empty starting value.
                r1.Text = tx;
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                t1.Inlines.Add(r1);
                avkhad.Children.Add(t1);
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;
                t1 = new TextBlock();
                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                // HeaderTexts[10] is PrnPanchangStr entry 5 and labels the row built from two
                // codes.
                r1.Text = HeaderTexts[10];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                t1 = new TextBlock();

                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                r1.Text = ": ";
                r1.FontSize = CellFontSize;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);

                t1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // Two codes, Panchang1[18] and [19], both index PayaNames, so the cell shows two
                // entries of one table joined by Separator; equal codes print the same name twice.
                r1.Text = PayaNames[Panchang1[18]] + Separator + PayaNames[Panchang1[19]];
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                t1.Inlines.Add(r1);
                avkhad.Children.Add(t1);


                double Tm1 = 0, Tm2 = 0, Tm3 = 0, Tm4 = 0, Tm5 = 0, Tm6 = 0, Tm7 = 0, Tm8 = 0, Tm9 = 0;
                byte Pn1 = 0;
                byte Pn2 = 0;
                byte Pn3 = 0;



                // CallRahuKaalCalc assigns every out argument; of its outputs, the two rows below
                // read Pn1 and Pn2.
                Tv.CallRahuKaalCalc(out Tm1, out Tm2, out Tm3, out Tm4, out Tm5, out Tm6, out Tm7, out Tm8, out Tm9, out Pn1, out Pn2, out Pn3);


                // The Rahu Kaal rows continue in the same grid, so rig carries on from the
                // Avakhada rows and these become rows 11 and 12.
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;
                t1 = new TextBlock();
                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                // HeaderTexts[11] is lRahuKaal entry 7 and labels the Pn1 value.
                r1.Text = HeaderTexts[11];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                t1 = new TextBlock();

                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);

                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                r1.Text = ": ";
                r1.FontSize = CellFontSize;

                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);

                t1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // Pn1 indexes PlanetNames2, separate from the PlanetNames3 table used in the
                // Avakhada rows.
                r1.Text = PlanetNames2[Pn1];
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);

                t1.Inlines.Add(r1);
                avkhad.Children.Add(t1);
                avkhad.RowDefinitions.Add(new RowDefinition());
                rig++;
                t1 = new TextBlock();

                t1.FontSize = LabelFontSize;
                t1.FontFamily = Fonts.LabelFamily;
                t1.FontWeight = ToFontWeight(Fonts.LabelStyle);
                t1.FontStyle = ToFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 0);

                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                // HeaderTexts[12] is lRahuKaal entry 8 and the last index the rows use, matching
                // the thirteenth joined piece.
                r1.Text = HeaderTexts[12];
                r1.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r1);

                border = new Border();
                border.Width = 80 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                border.Margin = new System.Windows.Thickness(3, 0, 1, 0);
                t1.Inlines.Add(border);

                avkhad.Children.Add(t1);

                t1 = new TextBlock();

                t1.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t1.FontStyle = ToFontStyle(Fonts.ValueStyle);
                Grid.SetRow(t1, rig);
                Grid.SetColumn(t1, 1);

                t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t1.Margin = new System.Windows.Thickness(LeftMargin, 0, 0, 0);
                t1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = Fonts.ColonFamily;
                r1.Text = ": ";
                r1.FontSize = CellFontSize;

                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                t1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = Fonts.ValueFamily;
                // Pn2 indexes ChaughariaNames for the final row's value.
                r1.Text = ChaughariaNames[Pn2];
                r1.FontSize = SmallFontSize2;
                r1.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                t1.Inlines.Add(r1);

                avkhad.Children.Add(t1);



                // A Border always wraps the table; with ShowFrame false it keeps its default zero
                // thickness and no brush, so nothing is drawn and the Viewbox sees the table at
                // its plain size.
                border = new Border();
                if (ShowFrame == true)
                {
                    
                    border.BorderThickness = new Thickness(1, 1, 1, 1);
                    border.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.FrameBrushColor);
                    // The corner radius rounds only the outline; a Border does not clip its child
                    // by default, so the grid's corners are not cut to match.
                    border.CornerRadius = new System.Windows.CornerRadius(FrameCornerRadius);
                }

                // The rule helpers run after the last row exists, so rig + 1 here is 13, the
                // table's row count, and rig later is 12, the last row index. They take avkhad by
                // ref, and border.Child is assigned from the variable afterwards, so whatever grid
                // it refers to then is the one placed on the page.
                AddVerticalRules(ref avkhad, 1, rig + 1, 1);
                // r3 holds the single value 0, which is the title row's index in this table.
                int[] r3 = new int[] { 0 };
                AddRowRules(ref avkhad, r3, 3, 1);
                AddRangeRowRules(ref avkhad, 1, 2, rig);

                // Nesting goes innermost first: table into border, border into Viewbox, Viewbox
                // into nw, and nw into Page last, so an exception at any earlier step leaves Page
                // without a partial panel.
                border.Child = avkhad;
                Vw.Child = border;

                nw.Children.Add(Vw);
                Page.Children.Add(nw);

                // ActiveSet is cleared only after the panel is on Page; if the build throws, the
                // catch leaves it as it was. Because this method reads ActiveSet.Sex, a later call
                // needs it set again first.
                DallaRa.GlobalFunction.ActiveSet = null;
            }
            catch (Exception wow)
            {
                // Any exception, such as a table index past the end, a label without a second half
                // after Split, or a null ActiveSet, is shown with "H0Avakhada()" appended and is
                // not rethrown, so the method returns normally with no panel added.
                MessageBox.Show(wow.Message + "H0Avakhada()");
            }

        }

    }

}

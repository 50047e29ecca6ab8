/*
 * Builds one printed panel: a titled two-column table of localized labels and values, placed on
 * the shared Page inside a Viewbox. BuildPanchangLayout reads page-scaling and font settings from
 * the class and writes the font-size fields, HeaderTexts and BaseOffset. Each data row pairs a
 * label cell in column 0, ending in a thin leader rule, with a value cell in column 1 made of a
 * colon run and a value run. The first four data rows read a sun-position result held in p. The
 * array is then overwritten by a panchang calculation for the active chart's DOB, and the
 * remaining rows read that, so the position of that call fixes which rows see which data.
 */
namespace Horoscope
{
    using Microsoft.Win32;
    using System;
    using System.Data;
    using System.Printing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using DallaRa;
    using CityDB;
    using System.Windows.Threading;

    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the panel inside a page of width by height using the given margins. Left and
        /// top pass through the margin adjusters, while right and bottom go straight into the outer
        /// grid's margin. Nothing is returned: the result is either a grid appended to Page or a
        /// message box if any step throws.
        /// </summary>
        private void BuildPanchangLayout(double left, double right, double top, double bottom, double width, double height)
        {
            // A single try covers the whole build. Page.Children.Add is the last statement, so the
            // panel reaches Page only if every row, name lookup and rule call succeeds; a failure
            // part way leaves nothing half-built on the page.
            try
            {
                // Local copies keep the parameters untouched. Only l and t are rewritten by the
                // adjusters; re and b are used as passed.
                double l = left, re = right, b = bottom;
                // BaseOffset is cleared at the start of every build, before the page size and
                // margins are applied.
                BaseOffset = 0;
                // ApplyPageSize runs before the margins are adjusted and before ScaleX and ScaleY
                // are read below, so the scale-dependent values all come from state left by that
                // call.
                ApplyPageSize(width, height); l = AdjustHorizontalMargin(l); double t = AdjustVerticalMargin(top);
                // Fonts use ScaleX capped at ScaleY, while column widths and leader
                // rules below use the uncapped ScaleX. On large pages the text therefore stops
                // growing but the columns keep widening.
                double scale = ScaleX; if (ScaleX > ScaleY) scale = ScaleY;
                // Each size is (base + Padding) * scale cut to an int, which drops the fraction
                // rather than rounding. For example, a base of 10, a Padding of 2 and a scale of
                // 0.9 give 10.8, which becomes 10. SmallFontSize2 is used for unit and name text,
                // CellFontSize for numbers and colons, LabelFontSize for labels, and
                // HeaderFontSize for the title.
                SmallFontSize2 = (int)((BaseSize + Padding) * scale); HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
                LabelFontSize = (int)((LabelBaseSize + Padding) * scale); TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale); CellFontSize = (int)((ValueBaseSize + Padding) * scale);
                // The 13-slot array is replaced by the out argument, so its length here has no
                // effect. Only p[0] to p[3] of the sun result are read, by the four time rows. cy
                // supplies the hour-minute-second formatter for the first two of those rows.
                CalculationHelpers cy = new CalculationHelpers(); double[] p = new double[13]; Teva tx = new Teva(); tx.CallSunPositionCalc(out p);
                // g is given the same nominal size as the outer grid g2, but the Viewbox that
                // finally holds it rescales it to whatever space g2 offers.
                Grid g = new Grid(); g.Width = width * WidthScale; g.Height = height * HeightScale; string s3;
                // Both columns are 85 * ScaleX wide, so with ScaleX 1 the grid is 170 units
                // across before the Viewbox scales it.
                ColumnDefinition c = new ColumnDefinition(); c.Width = new GridLength(85 * ScaleX); g.ColumnDefinitions.Add(c);
                // The value cells all go in this second column, so value text starts 85 * ScaleX
                // from the table's left edge plus TextIndent.
                c = new ColumnDefinition(); c.Width = new GridLength(85 * ScaleX); g.ColumnDefinitions.Add(c);
                // r1 starts at -1 and each row adds a RowDefinition and then increments it, so the
                // rows are numbered 0 to 12 and the count of RowDefinitions always equals r1 + 1.
                // s3 holds each formatted time before it goes into a run.
                TextBlock t1; int r1 = -1; s3 = "";
                // The localized pieces are joined with SegmentSeparator and passed back through
                // ExpandTemplateSegments, and the rows read indices 0 to 12 of the result in the
                // order joined. Index 0 is the title; 1, 3 and 4 come from lSeasons; 2, 5 and 6
                // from PrnPanchangStr; 7, 9 and 10 from lGhatak; 8 from PanchRpt3OptNm. Indices 11
                // and 12 are the two halves of lGhatak segment 4 split at the localized Minus
                // text: a segment "A-B" with a minus of "-" gives "A" and "B". If the segment has
                // no minus, reading [1] throws and the catch fires.
                HeaderTexts = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchangStr"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[1] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchangStr"), ref LanguageResources)[3] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[2] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[3] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchangStr"), ref LanguageResources)[1] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchangStr"), ref LanguageResources)[2] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[3] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[3] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[4].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0] + GlobalState.SegmentSeparator
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[4].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1], ref LanguageResources);
                StackPanel H0p = new StackPanel(); H0p.Orientation = Orientation.Vertical;
                // g2 is the outer, page-positioned grid with one cell holding the Viewbox. Its
                // margin places the panel on the page, and its size bounds how far the table is
                // scaled.
                Grid g2 = new Grid(); g2.RowDefinitions.Add(new RowDefinition()); g2.ColumnDefinitions.Add(new ColumnDefinition());
                // The outer margin is made of the adjusted left and top and the unadjusted right
                // and bottom.
                Viewbox v = new Viewbox(); g2.Margin = new Thickness(l, t, re, b); g2.Width = width * WidthScale; g2.Height = height * HeightScale;
                g2.HorizontalAlignment = HorizontalAlignment.Stretch;
                // With Stretch.Fill the Viewbox scales width and height by separate factors. For
                // example, a 170-unit-wide table in a 340-unit-wide cell is doubled horizontally,
                // while its height is scaled by its own ratio, so the text can come out stretched
                // or squashed.
                Grid.SetRow(v, 0); Grid.SetColumn(v, 0); v.Stretch = Stretch.Fill;
                // Keeping g at the top means its rows keep their content height inside the Viewbox
                // rather than spreading out.
                v.HorizontalAlignment = HorizontalAlignment.Left; v.VerticalAlignment = VerticalAlignment.Center; g.VerticalAlignment = VerticalAlignment.Top;
                // Row 0 is the title row.
                g.RowDefinitions.Add(new RowDefinition());
                r1++;
                // The title takes HeaderFontSize and the title family and style, and it is drawn
                // in the scheme's primary colour rather than the label colour.
                t1 = new TextBlock(); t1.FontSize = HeaderFontSize; t1.FontFamily = Fonts.TitleFamily; t1.FontWeight = GetFontWeight(Fonts.TitleStyle); t1.FontStyle = GetFontStyle(Fonts.TitleStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Center; t1.VerticalAlignment = VerticalAlignment.Center;
                // The title spans both columns so that centring uses the full table width.
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); Grid.SetColumnSpan(t1, 2);
                // The left margin of TextIndent also applies to the centred title, so its centre
                // sits TextIndent / 2 to the right of the table's middle; an indent of 10 moves it
                // by 5.
                t1.Text = HeaderTexts[0]; t1.Margin = new Thickness(TextIndent, 0, 0, 0); g.Children.Add(t1);
                // Row 1 is the first data row; the label cell built here sets the pattern repeated
                // for rows 2 to 12.
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                // The label TextBlock carries the size, family, weight, style and colour. The runs
                // inside it set only text and family, so they inherit the rest.
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                // HeaderTexts[1] labels p[1] of the sun result.
                Run r0 = new Run(); r0.Text = HeaderTexts[1]; r0.FontFamily = Fonts.LabelFamily;
                // The thin border placed inline after the label acts as a leader rule toward the
                // value column. At 80 * ScaleX it fits inside the 85 * ScaleX column,
                // leaving room for its 3 + 1 margin only when ScaleX is near 1.
                t1.Inlines.Add(r0); Border bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1; bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                // Adding a Border to Inlines embeds a UI element in the text flow, so the rule
                // sits right after the label text on the same line. Its 0.25-thick top edge on a
                // 1-unit-high box draws the hairline, centred vertically on the text.
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                // p[1] is formatted by cy into s3 as an hour-minute-second string.
                cy.FormatHourMinuteSecondRound(p[1], out s3);
                // The value TextBlock sets no FontSize; each run sets its own size. Numbers and
                // the colon use CellFontSize, while unit or name text uses the smaller
                // SmallFontSize2.
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Margin = new Thickness(TextIndent, 0, 0, 0); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1);
                // The colon run is always in the label colour, so the separator matches the labels
                // while the value that follows is in the value colour.
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = s3; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0);
                // Every time row appends TimeUnitLabels[2] after a space, so all four time values
                // share the same unit word.
                r0 = new Run(); r0.FontFamily = Fonts.TextFamily; r0.Text = " " + TimeUnitLabels[2]; r0.FontSize = SmallFontSize2;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // Row 2 shows p[0], while row 1 showed p[1], so the rows do not follow the order
                // of the array.
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.Text = HeaderTexts[2]; r0.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r0); bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1; bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                // This uses the same formatter as row 1, so both rows share one time style.
                cy.FormatHourMinuteSecondRound(p[0], out s3);
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                // Only some value cells set a TextBlock foreground. Because every run sets its own
                // colour, that setting changes nothing visible here.
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Margin = new Thickness(TextIndent, 0, 0, 0); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = s3; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0);
                r0 = new Run(); r0.FontFamily = Fonts.TextFamily; r0.Text = " " + TimeUnitLabels[2]; r0.FontSize = SmallFontSize2;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // Row 3 is the first of two rows formatted with TmType instead of cy.
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.Text = HeaderTexts[3]; r0.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r0); bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1; bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                // TimeStrFull formats p[2] as the full time string. The same TmType instance is
                // reused for row 4.
                DallaRa.TmType at = new DallaRa.TmType(); s3 = at.TimeStrFull(p[2]);
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Margin = new Thickness(TextIndent, 0, 0, 0); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = s3; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0);
                r0 = new Run(); r0.FontFamily = Fonts.TextFamily; r0.Text = " " + TimeUnitLabels[2]; r0.FontSize = SmallFontSize2;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // Row 4 shows p[3], the last sun value read before p is replaced.
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.Text = HeaderTexts[4]; r0.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r0); bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1; bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                // This is the last read of the sun result; anything below that reads p gets
                // panchang data.
                s3 = at.TimeStrFull(p[3]);
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Margin = new Thickness(TextIndent, 0, 0, 0); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = s3; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0);
                r0 = new Run(); r0.FontFamily = Fonts.TextFamily; r0.Text = " " + TimeUnitLabels[2]; r0.FontSize = SmallFontSize2;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // p now holds the panchang output for GlobalFunction.ActiveSet.DOB, and the sun
                // values are gone. Index 17 is read below, so the returned array needs at least 18
                // entries or the build ends in the catch. Any new row that needs sun data must be
                // placed above this call.
                DallaRa.Panchang p1 = new DallaRa.Panchang(); p1.CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out p);
                // Row 5 prints p[0] of the panchang result directly, with no name lookup.
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.Text = HeaderTexts[5]; r0.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r0); bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1; bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor);
                bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                // double.ToString() uses the current culture and applies no rounding: 5 prints as
                // "5" and 5.25 as "5.25". Unlike the time rows, no unit text follows.
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = p[0].ToString(); r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // Row 6 prints p[1] raw in the same way.
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.Text = HeaderTexts[6]; r0.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r0); bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1; bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = p[1].ToString(); r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // Row 7 is the first row whose value is looked up in a name table.
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.Text = HeaderTexts[7]; r0.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r0); bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1; bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                // The cast truncates toward zero, so 4.9 selects FestivalNames[4]. A negative
                // index or one past the end throws, and the catch drops the whole panel. Names use
                // the text family at SmallFontSize2 instead of the number style.
                r0 = new Run(); r0.FontFamily = Fonts.TextFamily; r0.Text = this.FestivalNames[(int)p[2]].ToString(); r0.FontSize = SmallFontSize2;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // Row 8 looks up its name from p[3].
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.Text = HeaderTexts[8]; r0.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r0); bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1; bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                // PakshaNames is indexed by the truncated p[3], under the same range rule as the
                // festival lookup.
                r0 = new Run(); r0.FontFamily = Fonts.TextFamily; r0.Text = PakshaNames[(int)p[3]].ToString(); r0.FontSize = SmallFontSize2;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // Row 9 goes back to printing a raw number, p[6].
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.Text = HeaderTexts[9]; r0.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r0); bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1; bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                // p[6] prints in the number family at CellFontSize, like rows 5 and 6.
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = p[6].ToString(); r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // Row 10 takes its name from p[11].
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.Text = HeaderTexts[10]; r0.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r0); bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1; bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                // NakshatraNames3 is indexed by the truncated p[11].
                r0 = new Run(); r0.FontFamily = Fonts.TextFamily; r0.Text = this.NakshatraNames3[(int)p[11]]; r0.FontSize = SmallFontSize2;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // Row 11 takes its name from p[14].
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.Text = HeaderTexts[11]; r0.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r0); bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1; bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                at = new DallaRa.TmType(); s3 = at.TimeStrFull(p[2]);
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                // YogaNames is indexed by the truncated p[14].
                r0 = new Run(); r0.FontFamily = Fonts.TextFamily; r0.Text = this.YogaNames[(int)p[14]]; r0.FontSize = SmallFontSize2;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // Row 12 is the last row, so r1 ends at 12.
                g.RowDefinitions.Add(new RowDefinition()); r1++;
                t1 = new TextBlock(); t1.FontSize = LabelFontSize; t1.FontFamily = Fonts.LabelFamily; t1.FontWeight = GetFontWeight(Fonts.LabelStyle); t1.FontStyle = GetFontStyle(Fonts.LabelStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); Grid.SetRow(t1, r1); Grid.SetColumn(t1, 0); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.Text = HeaderTexts[12]; r0.FontFamily = Fonts.LabelFamily;
                t1.Inlines.Add(r0); bx = new Border(); bx.Width = 80 * ScaleX; bx.Height = 1;
                bx.BorderThickness = new Thickness(0, 0.25, 0, 0);
                // This leader rule is the only one of the twelve that sets FlowDirection to
                // RightToLeft; the other eleven inherit it from their TextBlock.
                bx.FlowDirection = System.Windows.FlowDirection.RightToLeft;
                bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); bx.HorizontalAlignment = HorizontalAlignment.Right; bx.VerticalAlignment = VerticalAlignment.Center;
                bx.Margin = new Thickness(3, 0, 1, 0); t1.Inlines.Add(bx); g.Children.Add(t1);
                t1 = new TextBlock(); t1.FontWeight = GetFontWeight(Fonts.ValueStyle); t1.FontStyle = GetFontStyle(Fonts.ValueStyle);
                t1.HorizontalAlignment = HorizontalAlignment.Left; t1.VerticalAlignment = VerticalAlignment.Center;
                Grid.SetRow(t1, r1); Grid.SetColumn(t1, 1); t1.Margin = new Thickness(TextIndent, 0, 0, 0);
                r0 = new Run(); r0.FontFamily = Fonts.NumberFamily; r0.Text = ": "; r0.FontSize = CellFontSize;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelBrushColor); t1.Inlines.Add(r0);
                // KaranNames[(int)p[17]] is the highest index this method reads from the panchang
                // array.
                r0 = new Run(); r0.FontFamily = Fonts.TextFamily; r0.Text = this.KaranNames[(int)p[17]]; r0.FontSize = SmallFontSize2;
                r0.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor); t1.Inlines.Add(r0); g.Children.Add(t1);
                // A fresh Border always wraps the table. Without ShowFrame it has no thickness and
                // serves only as a container; with ShowFrame it draws a 1-unit frame with
                // FrameCornerRadius corners in the frame colour.
                bx = new Border(); if (ShowFrame)
                {
                    bx.BorderThickness = new Thickness(1, 1, 1, 1); bx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.FrameBrushColor); bx.CornerRadius = new CornerRadius(FrameCornerRadius);
                }
                // These calls come after every row exists, so r1 is 12 and r1 + 1 passes 13, the
                // number of rows. c1 is a one-element int array, zero by default. Each helper
                // receives g by reference.
                AddVerticalRules(ref g, 1, r1 + 1, 1); int[] c1 = new int[1]; AddRowRules(ref g, c1, 3, 1);
                // The nesting is fixed: the table goes in the border, the border in the Viewbox,
                // the Viewbox in g2, and g2 on Page. Only the final add puts the panel on the
                // page.
                AddRangeRowRules(ref g, 1, 3, r1); bx.Child = g; v.Child = bx;
                g2.Children.Add(v); Page.Children.Add(g2);
            }
            catch (Exception ex)
            {
                // The message carries a fixed suffix naming the panel so the source of the error
                // can be told apart from other panels. The exception goes no further, so the
                // caller gets no sign of the failure.
                MessageBox.Show(ex.Message + " H0Panchang()");
            }
        }
    }
}

/*
 * Builds one printed table for the LeoPrinting control and adds it to Page. It first saves the
 * active chart set, then makes chart MonthOffset + 1 the active one so that the Teva calculations
 * read that chart. Each value cell is filled by using a returned byte code or index to look up a
 * name table, and every label comes from localized resource templates. Sizes come from
 * ComputeScale and the ScaleX/ScaleY pair, and a Viewbox stretches the finished table into the
 * requested box. On success it clears the active set and rebuilds WorkingSet from the saved copy.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Adds one two-column table to Page: a title row spanning both columns, then twelve
        /// label/value rows. Rows 1 to 10 come from the Avakhada values of chart MonthOffset + 1,
        /// and rows 11 and 12 from the day-period values. left and top pass through ScaleHorizontal and ScaleVertical
        /// before becoming the margin, while right and bottom are used as given. width is scaled by
        /// WidthScale and height by HeightScale. Any exception is caught and shown in a message box, so
        /// nothing propagates to the caller.
        /// </summary>
        private void BuildAvakhadaPanel2(
            double left,
            double right,
            double top,
            double bottom,
            double width,
            double height)
        {
            // marginLeft and marginTop hold the scaled left and top offsets for the outer grid's
            // margin, and scale holds the single factor applied to every font size below.
            double marginLeft, marginTop, scale;
            // These nine start at zero, but CallRahuKaalCalc receives them as out arguments and
            // must assign each one before it returns, so the zeros never survive that call.
            double rahuTime1 = 0, rahuTime2 = 0, rahuTime3 = 0, rahuTime4 = 0, rahuTime5 = 0,
                rahuTime6 = 0, rahuTime7 = 0, rahuTime8 = 0, rahuTime9 = 0;
            // planetIndex and chaughariaIndex later choose the names shown in rows 11 and 12.
            // extraIndex receives the twelfth output of the same call.
            byte planetIndex = 0, chaughariaIndex = 0, extraIndex = 0;

            // Everything below sits in one try block. Page only receives the table near the end,
            // so a failure before that point leaves Page unchanged and skips the restore steps
            // that follow it.
            try
            {
                // BaseOffset is set to 0 on every call, before any scaling is computed.
                BaseOffset = 0;

                // ComputeScale gets the unscaled width and height and runs first. ScaleX and
                // ScaleY, read below for fonts, column widths and rules, are the values in place
                // after this call.
                ComputeScale(width, height);
                marginLeft = ScaleHorizontal(left);
                marginTop = ScaleVertical(top);

                // Fonts scale by the smaller of ScaleX and ScaleY. For example, ScaleX 1.2 and ScaleY 0.9
                // give 0.9. Column and rule widths below use ScaleX alone, so they do not shrink
                // with the fonts.
                scale = ScaleX;
                // The replacement happens only when ScaleX is strictly larger. When the two are
                // equal, ScaleX is kept, which gives the same factor.
                if (ScaleX > ScaleY)
                {
                    scale = ScaleY;
                }

                // Each size adds Padding to its own base, multiplies by scale and truncates toward
                // zero. With a base of 10, Padding 2 and scale 0.9, (10 + 2) * 0.9 = 10.8 becomes
                // 10. A product below 1 becomes 0.
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                // In this method HeaderFontSize is read only by the title row. LabelFontSize is
                // read by the twelve label cells, CellFontSize by the ": " runs, and
                // SmallFontSize2 by the value runs.
                HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
                LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
                TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);

                // Charts are keyed from 1, one above MonthOffset. MonthOffset 0 reads the chart
                // stored under key 1, and MonthOffset 3 reads key 4.
                int setIndex = MonthOffset + 1;

                // This snapshot keeps what was active at entry, so it can be written back into
                // WorkingSet once the table is built.
                DallaRa.SetClass savedSet = new DallaRa.SetClass();

                // All three copies read ActiveSet as it stands at entry and before any switch
                // below. Moving them after the switch would save the chosen chart instead of the
                // caller's set.
                savedSet.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
                savedSet.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
                savedSet.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);

                // With no chart under setIndex, ActiveSet stays as it was at entry. Both
                // calculations then run on that set, and the table is still built and added.
                if (GlobalState.SetCharts.ContainsKey(setIndex) == true)
                {
                    // ActiveSet is cleared before SelectSet runs, and gets its new value only once
                    // WorkingSet points at the selected chart.
                    DallaRa.GlobalFunction.ActiveSet = null;

                    // SelectSet changes GlobalState's current chart. This method makes no second
                    // SelectSet call, so that selection is still in place after the method
                    // returns.
                    GlobalState.SelectSet(setIndex);
                    WorkingSet = null;
                    WorkingSet = new DallaRa.SetClass();

                    // WorkingSet now refers to the object CurrentSet returns; no copy is made at this
                    // point. Any flag written through WorkingSet below lands on that object.
                    WorkingSet = GlobalState.CurrentSet;

                    // The calculations below read DallaRa.GlobalFunction.ActiveSet, so the switch
                    // must happen before CallAvakhadaCalc and CallRahuKaalCalc.
                    DallaRa.GlobalFunction.ActiveSet = WorkingSet;

                    // Positions are computed only when PlanetDegreeCalcFlag on the selected chart
                    // is false. A chart whose flag is already true is read as stored, with no call
                    // into Astronomy.
                    if (WorkingSet.PlanetDegreeCalcFlag == false)
                    {
                        // Astronomy is a field, not a local. It is created the first time it is
                        // needed and reused by every later call that reaches this branch.
                        if (Astronomy == null)
                        {
                            Astronomy = new DallaRa.Astronomy();
                        }

                        // SetAstroData takes no arguments and runs after ActiveSet already refers
                        // to the selected chart.
                        Astronomy.SetAstroData();

                        // Written on the selected chart itself, because WorkingSet shares that object.
                        WorkingSet.InitReq = false;

                    }
                            
                }

                CalculationHelpers q = new CalculationHelpers();

                // The out call below assigns its own array, and that array replaces this one. The
                // rows read panval[9] through panval[19], so the array CallAvakhadaCalc assigns
                // needs at least 20 entries.
                byte[] panval = new byte[13];

                DallaRa.Teva TevaData = new DallaRa.Teva();

                // Each byte in panval is later cast to int and used directly as an index into a
                // name table. A code at or beyond its table's length throws
                // IndexOutOfRangeException, which the catch handles, and Page gets no table.
                TevaData.CallAvakhadaCalc(out panval);

                TextBlock tb;
                // fontcounter starts at -1 and goes up by one before each row. The title therefore
                // lands in row 0 and the twelve data rows in 1 to 12, and after each increment it
                // equals RowDefinitions.Count - 1.
                int fontcounter = -1;
                string Text1;

                // Text1 is given its real value only in row 9, where the gender choice picks one
                // of two name lists.
                Text1 = "";

                // Piece 0 is entry 8 of PrnAstroHeader. Pieces 1 to 8 come from lAvakhada entries
                // 5 to 8: each is split at the first segment of Minus, keeping parts 0 then 1.
                // Pieces 9 and 10 are PrnPanchangStr 4 and 5, and 11 and 12 are lRahuKaal 7 and 8.
                // The rows read HeaderTexts[0] to [12] in this joining order. An lAvakhada entry
                // without that text has no part 1 and throws.
                HeaderTexts = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[8] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[5].Split(new String[] {
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[0] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[5].Split(new String[] {
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[1] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[6].Split(new String[] {
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[0] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[6].Split(new String[] {
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[1] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[7].Split(new String[] {
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[0] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[7].Split(new String[] {
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[1] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[8].Split(new String[] {
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[0] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[8].Split(new String[] {
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[1] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchangStr"), ref LanguageResources)[4] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchangStr"), ref LanguageResources)[5] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[7] + GlobalState.SegmentSeparator +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[8], ref LanguageResources);

                StackPanel sp1 = new StackPanel();
                sp1.Orientation = System.Windows.Controls.Orientation.Vertical;

                // gd is the outer grid, with one row and one column, and holds only the Viewbox.
                // It alone carries the page margin and the final on-page size.
                Grid gd = new Grid();
                gd.RowDefinitions.Add(new RowDefinition());
                gd.ColumnDefinitions.Add(new ColumnDefinition());
                Viewbox vb = new Viewbox();

                gd.Margin = new Thickness(marginLeft, marginTop, right, bottom);
                // width and height are multiplied by WidthScale and HeightScale: width 200 with
                // WidthScale 1.5 gives 300. gd2 below gets the same two products as its own size.
                gd.Width = width * WidthScale;
                gd.Height = height * HeightScale;
                gd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                // The Viewbox goes into the single cell of gd, so it gets the whole area inside
                // gd's margin.
                Grid.SetRow(vb, 0);
                Grid.SetColumn(vb, 0);

                // gd2 is the inner table: two fixed-width columns, with one RowDefinition added
                // before each row's cells.
                Grid gd2 = new Grid();
                // Stretch.Fill scales horizontally and vertically by separate factors. Text
                // therefore stretches unevenly when gd's proportions differ from the proportions
                // of gd3 and its content.
                vb.Stretch = Stretch.Fill;
                vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                vb.VerticalAlignment = VerticalAlignment.Top;

                gd2.VerticalAlignment = VerticalAlignment.Top;
                // gd2 has the same width and height as gd. With borders enabled, gd3 adds 1 on
                // each side, so the Viewbox shrinks the content slightly to make it fit.
                gd2.Width = width * WidthScale;
                gd2.Height = height * HeightScale;

                ColumnDefinition cd2 = new ColumnDefinition();
                // Label column width, 85 * ScaleX. The inline rule in each label is 80 * ScaleX wide
                // plus 4 of margin, which is close to this width.
                cd2.Width = new GridLength(85 * ScaleX);
                gd2.ColumnDefinitions.Add(cd2);

                cd2 = new ColumnDefinition();
                // The value column is 105 * ScaleX wide.
                cd2.Width = new GridLength(105 * ScaleX);
                // Together the two columns take 85 + 105 = 190 times ScaleX. With ScaleX 1 that is
                // 190 units, whatever gd2.Width was set to above.
                gd2.ColumnDefinitions.Add(cd2);


                // This first RowDefinition is row 0, which holds the title.
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                // The title cell uses HeaderFontSize and is centered both ways. Its family comes
                // from one Fonts member, and its weight and style from another, through
                // GetFontWeight and GetFontStyle.
                tb = new TextBlock();

                tb.FontSize = (int)HeaderFontSize;
                tb.FontFamily = Fonts.zby;
                tb.FontWeight = GetFontWeight(Fonts.zca);
                tb.FontStyle = GetFontStyle(Fonts.zca);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Every element gets its own new SolidColorBrush built from the current
                // DefaultScheme colors. A scheme change after this call does not reach a table
                // already built.
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);
                // Spanning both columns lets the title center across the full table instead of
                // only the 85 * ScaleX label column.
                Grid.SetColumnSpan(tb, 2);

                tb.Text = HeaderTexts[0];
                // The left inset of BorderPadLeft applies even though the title is centered, so it
                // moves the centered text right by half that amount within the span.
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

                gd2.Children.Add(tb);

                // Row 1 pairs label HeaderTexts[1] with the GanNames entry picked by panval[9].
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                // Every label cell in rows 1 to 12 follows this pattern: LabelFontSize, left
                // aligned, BorderPadLeft inset, label-colored text, column 0.
                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                // The label text goes into a Run so that the rule can follow it inside the same
                // TextBlock.
                Run r = new Run();
                r.Text = HeaderTexts[1];

                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                // The rule is a Border 80 * ScaleX wide and 1 high, drawing only a 0.25 top edge:
                // a thin line after the label. Its explicit Width takes precedence over the
                // Stretch alignment.
                Border bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                // Adding a UIElement to Inlines wraps it in an InlineUIContainer, so the line
                // flows right after the label text on the same line.
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);

                // A value block sets no FontSize of its own. Each Run carries its own size and
                // color: ": " at CellFontSize in the label color, then the value at SmallFontSize2
                // in the entry color.
                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.zbp;
                // panval[9] becomes an int index into GanNames. With panval[9] = 2 the cell reads
                // ": " followed by GanNames[2].
                r.Text = GanNames[(int)panval[9]];
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // Row 2 pairs label HeaderTexts[2] with the YoniNames entry picked by panval[10],
                // using the same label and value pattern as row 1.
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.Text = HeaderTexts[2];
                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);

                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.zbp;
                // The Yoni code is panval[10], the entry right after the one row 1 used.
                r.Text = YoniNames[(int)panval[10]];
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // Row 3 pairs label HeaderTexts[3] with the NadiNames entry picked by panval[11].
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.Text = HeaderTexts[3];
                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);

                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.zbp;
                // NadiNames is indexed by panval[11]. As in every row, an index past the end of
                // the table ends the whole build in the catch.
                r.Text = NadiNames[(int)panval[11]];
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // Row 4 pairs label HeaderTexts[4] with the PlanetNames3 entry picked by
                // panval[12].
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.Text = HeaderTexts[4];
                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);

                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                // Only this value block sets a Foreground. Both of its runs set their own colors,
                // so the displayed text matches the other rows.
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.zbp;
                // This row reads the PlanetNames3 table. Row 11 reads PlanetNames2 with an index
                // from a different calculation.
                r.Text = PlanetNames3[(int)panval[12]];
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // Row 5 pairs label HeaderTexts[5] with the SignNames2 entry picked by panval[13].
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.Text = HeaderTexts[5];
                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);

                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.zbp;
                // SignNames2 is indexed by panval[13].
                r.Text = SignNames2[(int)panval[13]];
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // Row 6 pairs label HeaderTexts[6] with the VargaNames entry picked by panval[14].
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.Text = HeaderTexts[6];
                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);

                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.zbp;
                // VargaNames is indexed by panval[14].
                r.Text = VargaNames[(int)panval[14]];
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // Row 7 pairs label HeaderTexts[7] with the YunjaNames entry picked by panval[15].
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.Text = HeaderTexts[7];
                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);

                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.zbp;
                // YunjaNames is indexed by panval[15].
                r.Text = YunjaNames[(int)panval[15]];
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // Row 8 pairs label HeaderTexts[8], the last lAvakhada piece, with the HansakNames
                // entry picked by panval[16].
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.Text = HeaderTexts[8];
                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);

                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.zbp;
                // HansakNames is indexed by panval[16].
                r.Text = HansakNames[(int)panval[16]];
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // Row 9 pairs label HeaderTexts[9] with a two-part value that also depends on the
                // chart's Sex field.
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.Text = HeaderTexts[9];
                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);


                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                // Sex is read from ActiveSet: the selected chart, or the entry set when no chart
                // matched. Sex 0 picks the male list, and any other value picks the female list.
                if (DallaRa.GlobalFunction.ActiveSet.Sex == 0)
                {
                    // Both halves use the index panval[17], so AlphabetNames and each gendered
                    // table must line up entry for entry. Code 4 with Sex 0 gives AlphabetNames[4]
                    // + Separator + AlphabetNamesMale[4].
                    Text1 = AlphabetNames[(int)panval[17]] + Separator + AlphabetNamesMale[(int)panval[17]];
                }
                else
                {
                    Text1 = AlphabetNames[(int)panval[17]] + Separator + AlphabetNamesFemale[(int)panval[17]];
                }

                r = new Run();
                r.FontFamily = Fonts.zbp;
                r.Text = Text1;
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // Row 10 pairs label HeaderTexts[10] with two PayaNames entries in one cell.
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.Text = HeaderTexts[10];
                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);


                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.zbp;
                // Both codes index the same PayaNames table, panval[18] first. Codes 2 and 0 give
                // PayaNames[2] + Separator + PayaNames[0].
                r.Text = PayaNames[(int)panval[18]] + Separator + PayaNames[(int)panval[19]];
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // This call comes after the ten Avakhada rows and still reads ActiveSet as
                // switched above. It writes nine doubles and then three bytes, and rows 11 and 12
                // show two of those bytes.
                TevaData.CallRahuKaalCalc(out rahuTime1, out rahuTime2, out rahuTime3, out rahuTime4, out rahuTime5, out rahuTime6, out rahuTime7, out rahuTime8, out rahuTime9, out planetIndex, out chaughariaIndex, out extraIndex);

                // Row 11 pairs label HeaderTexts[11] with a PlanetNames2 entry chosen by
                // planetIndex.
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.Text = HeaderTexts[11];
                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);

                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.zbp;
                // planetIndex comes from CallRahuKaalCalc, not from panval, and must lie within
                // PlanetNames2.
                r.Text = PlanetNames2[(int)planetIndex];
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // Row 12 is the last row. After the increment below fontcounter is 12 and gd2 has
                // 13 RowDefinitions.
                gd2.RowDefinitions.Add(new RowDefinition());

                fontcounter = fontcounter + 1;

                tb = new TextBlock();

                tb.FontSize = (int)LabelFontSize;
                tb.FontFamily = Fonts.zbj;
                tb.FontWeight = GetFontWeight(Fonts.zbl);
                tb.FontStyle = GetFontStyle(Fonts.zbl);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 0);

                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.Text = HeaderTexts[12];
                r.FontFamily = Fonts.zbj;

                tb.Inlines.Add(r);

                bd2 = new Border();
                bd2.Width = 80 * ScaleX;
                bd2.Height = 1;
                bd2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                bd2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd2.Margin = new Thickness(3, 0, 1, 0);
                tb.Inlines.Add(bd2);

                gd2.Children.Add(tb);


                tb = new TextBlock();

                tb.FontWeight = GetFontWeight(Fonts.zbr);
                tb.FontStyle = GetFontStyle(Fonts.zbr);

                Grid.SetRow(tb, fontcounter);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                r = new Run();
                r.FontFamily = Fonts.zdx;
                r.Text = ": ";
                r.FontSize = (int)CellFontSize;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);

                tb.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.zbp;
                // chaughariaIndex, also from CallRahuKaalCalc, indexes ChaughariaNames.
                r.Text = ChaughariaNames[(int)chaughariaIndex];
                r.FontSize = (int)SmallFontSize2;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);

                tb.Inlines.Add(r);

                gd2.Children.Add(tb);

                // gd3 always wraps gd2. When BordersEnabled is false it draws nothing, but it still sits
                // between the Viewbox and the table.
                Border gd3 = new Border();

                // Only when BordersEnabled is true does gd3 get a 1-unit outline in RuleLineColor
                // with corners of BorderRadius.
                if (BordersEnabled == true)
                {
                    gd3.BorderThickness = new Thickness(1, 1, 1, 1);
                    gd3.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                    gd3.CornerRadius = new CornerRadius(BorderRadius);
                }

                // These calls run after every text cell exists and receive gd2 by reference.
                // fontcounter + 1 is 13, the total number of rows in the table.
                AddVerticalRules(ref gd2, 1, fontcounter + 1, 1);

                int[] ruleRows = new int[1];

                AddRowRules(ref gd2, ruleRows, 3, 1);

                // fontcounter is 12 here, the index of the last data row.
                AddRangeRowRules(ref gd2, 1, 2, fontcounter);

                // The nesting is completed from the inside out: gd2 into gd3, gd3 into the
                // Viewbox, the Viewbox into gd, and gd into Page.
                gd3.Child = gd2;

                vb.Child = gd3;
                gd.Children.Add(vb);

                // Once this line runs, the table is on Page. A later failure in the restore steps
                // still leaves it there.
                Page.Children.Add(gd);

                // From here ActiveSet stays null, and WorkingSet becomes a new set filled from the entry
                // snapshot. An exception earlier in the try skips these steps, leaving ActiveSet
                // on the chart selected above.
                DallaRa.GlobalFunction.ActiveSet = null;

                WorkingSet = null;
                WorkingSet = new DallaRa.SetClass();

                // The new WorkingSet gets the three parts copied at entry, in the same order. It
                // is a separate object from the selected chart, so later writes through WorkingSet
                // no longer reach that chart.
                WorkingSet.CopyInputVars(ref savedSet);
                WorkingSet.CopyCalculations(ref savedSet);
                WorkingSet.CopyAstroOptions(ref savedSet);

            }
            catch (Exception EX)
            {
                // The message is the exception text followed directly by a method label, with no
                // space between them. Nothing is rethrown, so the caller gets no signal that the
                // table was skipped or only partly restored.
                System.Windows.MessageBox.Show(EX.Message + "H0Avakhada()");
            }
        }
         
    }
}

/*
 * Builds one print page holding a two-column table of panchang values for the moment in
 * GlobalFunction.ActiveSet.DOB, and appends it to Page. ApplyPageScale runs first and sets the
 * scale fields that every margin, font size, column width and rule width is derived from.
 * Localized labels come from LanguageResources, and a Panchang instance fills pans and the
 * calendar values that feed the cells. Eighteen label/value rows are added in order, with rowi
 * tracking the current row. The chartpdf field picks either per-label inline rules or a bordered,
 * ruled grid, and the result is placed in a filling Viewbox inside a margin grid.
 */
using DallaRa;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using W = System.Windows;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// The page is added to Page as a side effect and nothing is returned. marginLeft and
        /// marginTop pass through ScaleMarginX and ScaleMarginY. marginRight and marginBottom reach
        /// the outer grid's margin as given. pageWidth and pageHeight feed ApplyPageScale and are
        /// then multiplied by WidthScale and HeightScale to size both grids.
        /// </summary>
        private void BuildPrintLayout10(double marginLeft, double marginRight, double marginTop, double marginBottom, double pageWidth
            , double pageHeight)
        {
            // tp, th and tbm are plain copies of the margins. Only tp is scaled, at the
            // ScaleMarginX call. th and tbm go straight into scg.Margin as the right and bottom
            // thickness.
            double tp = marginLeft;
            double th = marginRight;
            double tbm = marginBottom;
            // BaseOffset is a field shared with the rest of the class. It is reset here, before
            // the scaling call, so a value left by an earlier layout on this control does not
            // carry into this page.
            BaseOffset = 0;
            // This call comes before the scaled margins, ScaleX, WidthScale and HeightScale
            // are read below.
            ApplyPageScale(pageWidth, pageHeight);
            // lf and tp1 are the scaled left and top margins, and they become the first two values
            // of scg.Margin. They depend on the scale that ApplyPageScale has just set, so they
            // must stay below that call.
            double lf = ScaleMarginX(tp);
            double tp1 = ScaleMarginY(marginTop);
            // ftr ends up as the smaller of ScaleX and ScaleY. With ScaleX 1.5 and ScaleY 1.2 it
            // becomes 1.2. With ScaleX 0.9 and ScaleY 1.1 it stays 0.9. This keeps text from
            // growing faster than the tighter of the two directions.
            double ftr = ScaleX;

            // The cap applies to the font scale only. Column and rule widths further down keep
            // using ScaleX.
            if (ScaleX > ScaleY)
                ftr = ScaleY;

            // The (int) cast truncates instead of rounding. If a base size plus Padding were 9 and
            // ftr were 1.25, the product 11.25 becomes 11, and 11.9 would also become 11.
            // SmallFontSize2 is used for name-valued cells and unit labels, LabelFontSize for
            // every label, and CellFontSize for colons and numeric cells. These three are fields,
            // so AppendDashaRunsFromResources receives two of them explicitly further down.
            SmallFontSize2 = (int)((BaseSize + Padding) * ftr);
            LabelFontSize = (int)((LabelBaseSize + Padding) * ftr);
            CellFontSize = (int)((ValueBaseSize + Padding) * ftr);
            // calc is used only to turn time-like doubles into text through
            // FormatHourMinuteSecondRound. That happens for pans[5], pans[10], pans[13], pans[16]
            // and the two values read from the Panchang instance near the end.
            CalculationHelpers calc = new CalculationHelpers();
            // HeaderTexts is a field written here and read by index throughout the table: segments
            // 2 through 14. The expanded resource therefore needs at least 15 segments, or the
            // first out-of-range index throws IndexOutOfRangeException while the page is half
            // built.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchang1Str")
                , ref LanguageResources);
            // The calendar name is the segment at position OptCalanderMode. The
            // AstroCalendarTypeNm resource must expand to more segments than the largest mode
            // value in use.
            String calt = GlobalState.ExpandTemplateSegments(LanguageResources
                .GetString("AstroCalendarTypeNm"), ref LanguageResources)[
                GlobalFunction.OptCalanderMode];
            // ayan is segment 2 of PanchRpt3OptNm. It appears only as the third row's label, and
            // only when OptCalanderMode is 5 or less.
            String ayan = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"),
                ref LanguageResources)[2];
            String yr = "";
            String ok = "";
            // ok and yr are joined into the first label. ok always comes from Samvat. yr defaults
            // to the Saka segment and is replaced only for modes 2 and 4, so every other mode,
            // including those above 5, keeps Saka.
            ok = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat")
                , ref LanguageResources)[0];
            yr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Saka")
                , ref LanguageResources)[0];
            if (GlobalFunction.OptCalanderMode == 2)
            {
                yr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("San")
                    , ref LanguageResources)[0];
            }
            else if (GlobalFunction.OptCalanderMode == 4)
            {
                yr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Kollam")
                    , ref LanguageResources)[0];
            }

            // g is the table itself. Every label and value TextBlock becomes its child, and it is
            // sized to the same scaled page area as the outer grid scg.
            Grid g = new Grid();

            g.Width = pageWidth * WidthScale;
            g.Height = pageHeight * HeightScale;

            // Exactly two columns are defined. Every label goes to column 0 and every value to
            // column 1, so each SetColumn call below uses only 0 or 1.
            ColumnDefinition cd = new ColumnDefinition();

            // Column widths use ScaleX without the cap, while the font sizes above use ftr,
            // which stops at ScaleY. With ScaleX at 2 the columns are 290 and 250
            // wide, whatever the font cap allows.
            cd.Width = new GridLength(145 * ScaleX);
            g.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(125 * ScaleX);
            g.ColumnDefinitions.Add(cd);

            // t and r are reused for every cell and run. Each new TextBlock is fully configured
            // and added to g before t is reassigned, so no cell keeps a reference to a later one.
            TextBlock t;

            // rowi starts at -1 so the first increment yields row 0. After the last row it equals
            // 17, the index of the last of 18 rows, and the chartpdf branch derives the row count
            // from it as rowi + 1.
            int rowi = -1;

            // scg is a one-cell grid whose only child is the Viewbox. It carries the page margins
            // and the scaled page size, so the table is positioned by scg and stretched by vb.
            Grid scg = new Grid();
            scg.RowDefinitions.Add(new RowDefinition());
            scg.ColumnDefinitions.Add(new ColumnDefinition());
            W.Controls.Viewbox vb = new W.Controls.Viewbox();

            // The margin mixes scaled and unscaled values: left and top were scaled above, while
            // right and bottom are the raw arguments.
            scg.Margin = new W.Thickness(lf, tp1, th, tbm);
            scg.Width = pageWidth * WidthScale;
            scg.Height = pageHeight * HeightScale;
            scg.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            W.Controls.Grid.SetRow(vb, 0);
            W.Controls.Grid.SetColumn(vb, 0);
            // Stretch.Fill scales the Viewbox content independently in width and height to fill
            // the available area, so the table can be distorted when its natural aspect differs
            // from the space scg gives it.
            vb.Stretch = System.Windows.Media.Stretch.Fill;
            vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            // These receive the out values of CallAfterCalanderChange. dayValue, startYear,
            // endYear and monthNumber are later shown in the first three rows.
            int calendarValue = 0;
            int dayValue = 0, startYear = 0, endYear = 0, monthNumber = 0, lastValue = 0;

            // pans is filled by CallPanchangCalc. The table reads indices 3, 4, 5, 6 and 9 through
            // 17, so the returned array needs at least 18 elements.
            double[] pans = null;
            Panchang pan = new Panchang();
            // Both calls, and the two later Panchang lookups, take the same
            // GlobalFunction.ActiveSet.DOB. Every row therefore describes one moment, and changing
            // the active set between calls would mix moments.
            pan.CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out pans);
            pan.CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out calendarValue
                , out dayValue, out startYear, out endYear, out monthNumber
                , out lastValue);

            // Every row repeats one pattern. A RowDefinition is added and rowi incremented. A
            // heading-styled label TextBlock goes in column 0, followed by an inline rule when
            // chartpdf is false. A value TextBlock goes in column 1, starting with a ": " run in
            // DegreeColor followed by the value run in TextColor. Adding a row means copying the
            // whole pattern and keeping the rowi increment in step.
            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;

            t.FontFamily = Fonts.HeadingFamily;
            // Weight and style are both derived from the single Fonts.HeadingStyle value through
            // ToFontWeight and ToFontStyle, so changing that one setting changes every label at
            // once.
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Label runs set no Foreground of their own, so they inherit DegreeColor from this
            // TextBlock. Value runs instead set their colors per run.
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);

            Run r = new Run();

            // The first label joins calt, ok, DateSeparator and yr with single spaces between
            // them. The era name in yr is the one chosen by OptCalanderMode above.
            r.Text = calt + " " + ok

                + " " + DateSeparator + " " + yr;

            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            Border bd = new System.Windows.Controls.Border();
            // The rule under a label exists only when chartpdf is false. In chartpdf mode labels
            // carry no rule, and the lines come from the grid rules added after the last row.
            if (!chartpdf)
            {
                // The rule's width repeats column 0's width of 145 * ScaleX, so the two must
                // change together. Adding it to Inlines puts the element in the text flow right
                // after the label text.
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                // Only the top edge has thickness, at 0.25. Combined with Height 1, the border
                // shows as a thin horizontal line in DegreeColor.
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // The value joins the two years with " / ". For example, startYear 12 and endYear 34
            // give "12 / 34".
            String pt = startYear.ToString() + " / " +
                 endYear.ToString();

            // Value TextBlocks set no FontSize and no Foreground. Each run sets its own size and
            // color, so the colon and the value can differ within one cell.
            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            // The leading ": " run is identical in every value cell: NumberFamily, CellFontSize
            // and DegreeColor.
            r.FontFamily = Fonts.NumberFamily;
            r.Text = ": ";
            r.FontSize = CellFontSize;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.NumberFamily;

            r.Text = pt;

            r.FontSize = CellFontSize;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            // Segment 0 of the "Mah" resource labels the month row. It is expanded inline instead
            // of being kept in HeaderTexts.
            r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Mah"), ref LanguageResources)[0];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // monthNumber is used as a 1-based position: 1 selects FestivalNames[0] and 12 selects
            // FestivalNames[11]. It must lie between 1 and the array length, or the index throws.
            pt = FestivalNames[monthNumber -
                1];

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.Text = ": ";
            r.FontSize = CellFontSize;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            // Name values use TextFamily at SmallFontSize2, while numeric values use NumberFamily
            // at CellFontSize. The same split is kept in every row below.
            r.FontFamily = Fonts.TextFamily;

            r.Text = pt;

            r.FontSize = SmallFontSize2;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);

            // This test and the one guarding the value cell both use OptCalanderMode > 5 and must
            // stay in step. Above 5 the row shows HeaderTexts[2] with a PakshaNames entry;
            // otherwise it shows ayan with dayValue.
            if (GlobalFunction.OptCalanderMode > 5)
            {
                pt = HeaderTexts[2];
            }
            else
            {
                pt = ayan;
            }

            r = new Run();

            r.Text = pt;
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);
            if (GlobalFunction.OptCalanderMode > 5)
            {
                // The (int) cast truncates the double toward zero, so 1.0 and 1.9 both select
                // PakshaNames[1]. pans[3] must be non-negative and within the array.
                pt = PakshaNames[(int)pans[3]];

                t = new TextBlock();
                t.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t.FontStyle = ToFontStyle(Fonts.ValueStyle);
                t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                t.Margin = new Thickness(TextIndent, 0, 0, 0);
                t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                W.Controls.Grid.SetRow(t, rowi);
                W.Controls.Grid.SetColumn(t, 1);
                r = new Run();

                r.FontFamily = Fonts.NumberFamily;
                r.Text = ": ";
                r.FontSize = CellFontSize;
                r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

                t.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.TextFamily;

                r.Text = pt;

                r.FontSize = SmallFontSize2;
                r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                t.Inlines.Add(r);
                g.Children.Add(t);
            }
            else
            {
                // dayValue comes from CallAfterCalanderChange and is shown as a plain integer,
                // with the numeric font and size.
                pt = dayValue.ToString();

                t = new TextBlock();
                t.FontWeight = ToFontWeight(Fonts.ValueStyle);
                t.FontStyle = ToFontStyle(Fonts.ValueStyle);
                t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                t.Margin = new Thickness(TextIndent, 0, 0, 0);
                t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                W.Controls.Grid.SetRow(t, rowi);
                W.Controls.Grid.SetColumn(t, 1);
                r = new Run();

                r.FontFamily = Fonts.NumberFamily;
                r.Text = ": ";
                r.FontSize = CellFontSize;
                r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

                t.Inlines.Add(r);

                r = new Run();
                r.FontFamily = Fonts.NumberFamily;

                r.Text = pt;

                r.FontSize = CellFontSize;
                r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                t.Inlines.Add(r);
                g.Children.Add(t);

            }

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[3];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // The double is shown through its default ToString, which uses the current culture. 7
            // prints as "7", and 7.5 prints as "7.5" or "7,5" depending on the decimal separator.
            pt = (pans[4]).ToString();

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.NumberFamily;

            r.Text = pt;
            r.FontSize = CellFontSize;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[4];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // The formatted text comes back through the out parameter and overwrites pt. The value
            // TextBlock below uses it as a single numeric run with no unit label.
            calc.FormatHourMinuteSecondRound(pans[5], out pt);

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = pt;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[5];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // pans[6] is printed with the same culture-dependent ToString as pans[4].
            pt = (pans[6]).ToString();

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = pt;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[6];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // pans[9] is truncated to an index into NakshatraNames3. The later nakshatra row does
            // the same with pans[11].
            pt = NakshatraNames3[(int)pans[9]];

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.TextFamily;
            r.FontSize = SmallFontSize2;
            r.Text = pt;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[7];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // In this row, weight and style are set on the value and unit runs instead of the
            // TextBlock, so the colon run keeps the TextBlock's default weight and style. The time
            // text is followed by a space and TimeUnitLabels[0] in the smaller text font.
            calc.FormatHourMinuteSecondRound(pans[10], out pt);

            t = new TextBlock();

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.NumberFamily;

            r.Text = pt;

            r.FontSize = CellFontSize;
            r.FontWeight = ToFontWeight(Fonts.ValueStyle);
            r.FontStyle = ToFontStyle(Fonts.ValueStyle);
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            r = new Run();
            r.FontFamily = Fonts.TextFamily;
            // The leading space keeps the unit label from touching the formatted time. The rows
            // built from pans[13] and pans[16] append the same unit the same way.
            r.Text = " " + TimeUnitLabels[0];

            r.FontSize = SmallFontSize2;

            r.FontWeight = ToFontWeight(Fonts.ValueStyle);
            r.FontStyle = ToFontStyle(Fonts.ValueStyle);
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[8];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // Same lookup as the earlier nakshatra row, but from pans[11]. Both rows share
            // NakshatraNames3, so their values must index the same table.
            pt = NakshatraNames3[(int)pans[11]];

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.TextFamily;
            r.FontSize = SmallFontSize2;
            r.Text = pt;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[9];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // pans[12] and, two rows later, pans[14] both index YogaNames after truncation.
            pt = YogaNames[(int)pans[12]];

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.TextFamily;
            r.FontSize = SmallFontSize2;
            r.Text = pt;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[10];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // Same time-plus-unit layout as the pans[10] row: weight and style are set on the
            // runs, and the unit comes from TimeUnitLabels[0].
            calc.FormatHourMinuteSecondRound(pans[13], out pt);

            t = new TextBlock();

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.NumberFamily;

            r.Text = pt;

            r.FontSize = CellFontSize;
            r.FontWeight = ToFontWeight(Fonts.ValueStyle);
            r.FontStyle = ToFontStyle(Fonts.ValueStyle);
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            r = new Run();
            r.FontFamily = Fonts.TextFamily;
            r.Text = " " + TimeUnitLabels[0];

            r.FontSize = SmallFontSize2;

            r.FontWeight = ToFontWeight(Fonts.ValueStyle);
            r.FontStyle = ToFontStyle(Fonts.ValueStyle);
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[11];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // Second YogaNames lookup, from pans[14]. Its label is HeaderTexts[11].
            pt = YogaNames[(int)pans[14]];

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.TextFamily;
            r.FontSize = SmallFontSize2;
            r.Text = pt;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[12];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // pans[15] here and pans[17] two rows later both index KaranNames after truncation.
            pt = KaranNames[(int)pans[15]];

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.TextFamily;
            r.FontSize = SmallFontSize2;
            r.Text = pt;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[13];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // Third time-plus-unit row, from pans[16], built the same way as the pans[10] and
            // pans[13] rows.
            calc.FormatHourMinuteSecondRound(pans[16], out pt);

            t = new TextBlock();

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.NumberFamily;

            r.Text = pt;

            r.FontSize = CellFontSize;
            r.FontWeight = ToFontWeight(Fonts.ValueStyle);
            r.FontStyle = ToFontStyle(Fonts.ValueStyle);
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            r = new Run();
            r.FontFamily = Fonts.TextFamily;
            r.Text = " " + TimeUnitLabels[0];

            r.FontSize = SmallFontSize2;

            r.FontWeight = ToFontWeight(Fonts.ValueStyle);
            r.FontStyle = ToFontStyle(Fonts.ValueStyle);
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = HeaderTexts[14];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // pans[17] is the highest index read from pans, which sets the 18-element minimum for
            // the array.
            pt = KaranNames[(int)pans[17]];

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.TextFamily;
            r.FontSize = SmallFontSize2;
            r.Text = pt;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            // Segment 8 of PrnBirthDetailStr labels this row and segment 9 labels the next. The
            // resource is expanded again for each, so it needs at least 10 segments.
            r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr")
                , ref LanguageResources)[8];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // The value comes from a separate Panchang call on the same DOB, not from pans. It is
            // formatted by the same helper but shown without a unit label.
            double abg = pan.GetBhayat(GlobalFunction.ActiveSet.DOB);
            calc.FormatHourMinuteSecondRound(abg, out pt);

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = pt;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);

            g.RowDefinitions.Add(new RowDefinition());
            rowi++;
            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr")
                , ref LanguageResources)[9];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);

            // Like the previous row, this value comes from its own Panchang call on the same DOB.
            // It is formatted the same way.
            double bal = pan.GetBhabhog(GlobalFunction.ActiveSet.DOB);
            calc.FormatHourMinuteSecondRound(bal, out pt);

            t = new TextBlock();
            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);

            r = new Run();

            r.FontFamily = Fonts.NumberFamily;

            r.Text = pt;
            r.FontSize = CellFontSize;
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            t.Inlines.Add(r);
            g.Children.Add(t);


            g.RowDefinitions.Add(new RowDefinition());
            rowi++;

            t = new TextBlock();
            t.FontSize = LabelFontSize;
            t.FontFamily = Fonts.HeadingFamily;
            t.FontWeight = ToFontWeight(Fonts.HeadingStyle);
            t.FontStyle = ToFontStyle(Fonts.HeadingStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.Margin = new W.Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 0);
            r = new Run();

            // Segment 0 of PrnBalanceDashaStr labels the last row. Its value is built by a helper
            // instead of a single run.
            r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBalanceDashaStr")
                , ref LanguageResources)[0];
            r.FontFamily = Fonts.HeadingFamily;

            t.Inlines.Add(r);

            if (!chartpdf)
            {
                bd = new System.Windows.Controls.Border();
                bd.Width = 145 * ScaleX;
                bd.Height = 1;
                bd.BorderThickness = new W.Thickness(0, 0.25, 0, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bd.Margin = new W.Thickness(3, 0, 1, 0);

                t.Inlines.Add(bd);
            }
            g.Children.Add(t);
            // The colon run is added before the helper call, so the helper's runs follow it in the
            // same cell.
            t = new TextBlock();
            r = new Run();

            r.FontFamily = Fonts.NumberFamily;
            r.FontSize = CellFontSize;
            r.Text = ": ";
            r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            t.Inlines.Add(r);


            // t is passed by ref, so the callee may reassign it. The properties and grid position
            // set below apply to whatever t refers to after the call returns. The two sizes
            // computed at the top are passed so that its runs match the rest of the table.
            AppendDashaRunsFromResources(1, 0, ref t, SmallFontSize2, CellFontSize);

            t.FontWeight = ToFontWeight(Fonts.ValueStyle);
            t.FontStyle = ToFontStyle(Fonts.ValueStyle);

            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            t.Margin = new Thickness(TextIndent, 0, 0, 0);
            t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            W.Controls.Grid.SetRow(t, rowi);
            W.Controls.Grid.SetColumn(t, 1);
            g.Children.Add(t);


            // In chartpdf mode g is wrapped in a border with BorderRadius corners, and the grid
            // rules are drawn. Otherwise g goes into the Viewbox bare.
            if (chartpdf)
            {
                // The new Border replaces the unused rule reference held in bd. Its 1-unit edge on
                // all four sides uses BorderColor, not the DegreeColor of the inline rules.
                bd = new System.Windows.Controls.Border();
                bd.BorderThickness = new W.Thickness(1, 1, 1, 1);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                bd.CornerRadius = new CornerRadius(BorderRadius);
                // rowi + 1 is the number of rows, 18 here, and is passed to AddVerticalRules.
                // AddRangeRowRules receives colCount + 1, which is 2 and matches the two defined
                // columns, together with rowi, the last row index 17.
                int colCount = 1;
                AddVerticalRules(ref g, 0, rowi + 1, colCount);

                AddRangeRowRules(ref g, 0, colCount + 1, rowi);

                // The grid goes inside the border and the border inside the Viewbox, so
                // Stretch.Fill scales the border stroke and corners together with the table.
                bd.Child = g;
                vb.Child = bd;

            }
            else
                vb.Child = g;
            scg.Children.Add(vb);

            // Each call appends a new margin grid to Page without removing earlier children, so
            // calling the method twice stacks two tables on the same page.
            Page.Children.Add(scg);



        }
    }
}

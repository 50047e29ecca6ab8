/*
 * Lays out a fixed three-column table for printing and returns it as a WPF element tree sized to
 * the page. The sizing helpers run first so that the scale fields are current, and the smaller of
 * the column and row scales sets every font size. A title spans the first two rows. Seven blocks
 * follow, each with a label in column 0 and two rows of values in columns 1 and 2, with
 * fixed-height spacer rows between blocks. All text comes from two label strings expanded into
 * segments and picked by index. Once every row exists, three helpers add the rules, and the grid
 * is nested in a Border, a filling Viewbox and a one-cell Grid.
 */
using System.Data.SQLite;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using PdfSharp.Pdf.IO;
using DallaRa;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using Brush = System.Windows.Media.Brush;
using Point = System.Windows.Point;
using Color = System.Windows.Media.Color;

namespace Horoscope {
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl {
        /// <summary>
        /// Builds the number-name table as a Grid sized to the page, wraps it in a Border and a
        /// filling Viewbox, and returns an outer one-cell Grid that holds them. The result depends
        /// on the scale fields that ApplyPageSize, ScaleHorizontal and ScaleVertical set on this
        /// instance, so it is not safe to build two tables at once on the same control. prto and
        /// prrm are taken but not read here.
        /// </summary>
        private Grid BuildNumberGrid(double page, double prto, double prlm, double prrm, double width, double height) {
            // page is passed on unchanged as the horizontal scale input, while prlm feeds the
            // vertical scale below; page has no other use in this method.
            double multi = page;
            // BaseOffset is instance state and is set to zero before the size and scale helpers
            // run, so any helper that reads it sees zero rather than a value left by an earlier
            // build.
            BaseOffset = 0;
            // WidthScale, HeightScale, ColumnScale and RowScale are read only after these three
            // calls, so every size and font below uses whatever values the calls leave on the
            // instance; moving any size computation above them would read stale values.
            ApplyPageSize(width, height);
            ScaleHorizontal(multi);
            ScaleVertical(prlm);
            // rozm is the smaller of the two scale factors, so text shrinks by whichever direction
            // is tighter; with ColumnScale 0.9 and RowScale 0.75 it is 0.75. When both are equal,
            // ColumnScale is kept, which is the same number.
            double rozm = ColumnScale;
            if (ColumnScale > RowScale) rozm = RowScale;


            // These are fields, not locals, so other code on this control sees the sizes from the
            // latest build. The cast truncates: with BaseSize plus Padding at 14 and rozm at 0.75,
            // 10.5 becomes 10. A product below 1 truncates to 0, and WPF does not accept 0 as a
            // FontSize.
            SmallFontSize2 = (int)((BaseSize + Padding) * rozm);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * rozm);
            CellFontSize = (int)((ValueBaseSize + Padding) * rozm);

            // privivka is the table itself; its explicit size is the page size times the width and
            // height scales, and the outer grid l1 is given the same size further down.
            var privivka = new Grid();
            privivka.Width = width * WidthScale;
            privivka.Height = height * HeightScale;
            // Three fixed-width columns: labels in column 0 and values in columns 1 and 2. Widths
            // are in device-independent units times ColumnScale, so at 0.5 they are 70, 100 and
            // 100; their sum, 540 times ColumnScale, is computed separately from privivka.Width.
            var p1 = new ColumnDefinition();
            p1.Width = new GridLength(140 * ColumnScale);
            privivka.ColumnDefinitions.Add(p1);
            p1 = new ColumnDefinition();
            p1.Width = new GridLength(200 * ColumnScale);
            privivka.ColumnDefinitions.Add(p1);
            p1 = new ColumnDefinition();
            p1.Width = new GridLength(200 * ColumnScale);
            privivka.ColumnDefinitions.Add(p1);
            TextBlock p2;
            // rpk holds the index of the last row added. It starts at -1 so the first increment
            // gives 0, and every RowDefinitions.Add below is followed by rpk++, so Grid.SetRow(p2,
            // rpk) always targets the row just added. Adding a row without the increment would
            // shift every later cell up by one.
            int rpk = -1;
            // l1 is the container that is returned: one row and one column, sized like the table,
            // whose only child will be the Viewbox.
            var l1 = new Grid();
            l1.RowDefinitions.Add(new RowDefinition());
            l1.ColumnDefinitions.Add(new ColumnDefinition());
            // The Viewbox is configured here, but it gets its child and its parent only at the
            // end, after the table is complete.
            var v1 = new Viewbox();
            l1.Width = width * WidthScale;
            l1.Height = height * HeightScale;
            l1.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Attached Grid properties can be set before the element has a parent; they take
            // effect once v1 is added to l1.
            Grid.SetRow(v1, 0);
            Grid.SetColumn(v1, 0);
            v1.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales the bordered table to the cell independently on each axis, so
            // the aspect ratio is not kept. When a 1-unit border is drawn, the content is 2 units
            // wider and taller than the cell and is scaled down slightly to fit.
            v1.Stretch = Stretch.Fill;
            // Rows 0 and 1 hold the title. They are added without a height, so like every row here
            // except the spacers they get the default star height and share the space that is left
            // over equally.
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            // TitleFontSize2 changes only for chart types 1 and 3, and only when the text scale is
            // below 1; in every other case it keeps its previous value. The +2 is added after
            // truncation, so with TitleFontBase plus Padding at 20 and rozm 0.75 the result is 15
            // + 2 = 17.
            if ((ChartType == 1) || (ChartType == 3))
                if (rozm < 1)
                    TitleFontSize2 = (int)((TitleFontBase + Padding) * rozm) + 2;


            PredictionFont = Fonts.PredictionFont;
            // Title cell: HeaderFontSize with the title family and style. It is the only cell in
            // the scheme's primary color; every other cell uses the text color.
            p2 = new TextBlock();
            p2.FontSize = HeaderFontSize;
            p2.FontFamily = Fonts.TitleFamily;
            p2.FontWeight = GetFontWeight(Fonts.TitleStyle);
            p2.FontStyle = GetFontStyle(Fonts.TitleStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(p2, 0);
            // Spanning rows 0 and 1 with vertical centering puts the title midway down the two
            // title rows, within column 0.
            Grid.SetRowSpan(p2, 2);
            Grid.SetColumn(p2, 0);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            // TextMargin indents each cell from the left edge of its column; with left alignment,
            // all text in a column starts at the same x.
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);
            // Segment 0 of the expanded PrnNumNameStr3 is the title, and segments 1 to 7 of the
            // same string become the seven block labels, so it must expand to at least eight
            // segments. The string is expanded again for every cell that reads it, with
            // LabelStrings passed by reference each time.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr3"), ref LabelStrings)[0];
            privivka.Children.Add(p2);
            // The first block starts at row 2 as rpk goes from 1 to 2. Unlike later blocks, it has
            // no spacer row above it and follows the title directly.
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            PredictionFont = Fonts.PredictionFont;
            p2 = new TextBlock();
            p2.FontSize = SmallFontSize2;
            // Block labels in column 0 use the heading family and style at SmallFontSize2, the
            // size derived from BaseSize.
            p2.FontFamily = Fonts.HeadingFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);

            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 0);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Label of the first block, segment 1 of PrnNumNameStr3. It sits only in the top row
            // of the block, so column 0 of the block's second row stays empty.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr3"), ref LabelStrings)[1];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            // Value cells use the value family but take their weight and style from the heading
            // style, at CellFontSize.
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // PrnNumNameStr4 supplies every value cell. In the block with number n, counted from
            // 0, the base index is b = 4n: column 1 shows b and then b+1 going down, and column 2
            // shows b+2 and then b+3. Here b is 0, so this top value in column 1 is segment 0.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[0];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // The top value in column 2 takes segment 2, not 1, because segment 1 goes below
            // segment 0 in column 1.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[2];
            privivka.Children.Add(p2);
            // Second row of the first block, row 3. Only columns 1 and 2 get cells here.
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Segment 1, under segment 0 in column 1.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[1];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Segment 3, under segment 2 in column 2; this completes indices 0 to 3 for the first
            // block.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[3];
            privivka.Children.Add(p2);

            // Spacer row 4 between the first and second blocks. Its height is fixed in absolute
            // units at 12 times RowScale, which is 9 at RowScale 0.75, while the other rows stay
            // star-sized. The same pattern follows each block except the last, at rows 7, 10, 13,
            // 16 and 19.
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            privivka.RowDefinitions[rpk].Height = new GridLength(12 * RowScale);
            // Second block: label and top values on row 5, lower values on row 6, base index 4.
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = SmallFontSize2;
            p2.FontFamily = Fonts.HeadingFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 0);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Label segment 2 for the second block.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr3"), ref LabelStrings)[2];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // With b = 4, segment 4 goes at the top of column 1.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[4];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Segment 6 goes at the top of column 2.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[6];
            privivka.Children.Add(p2);
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Segments 5 and 7 fill the lower row, under 4 and 6.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[5];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[7];
            privivka.Children.Add(p2);

            // Spacer row 7, then the third block on rows 8 and 9 with base index 8.
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            privivka.RowDefinitions[rpk].Height = new GridLength(12 * RowScale);
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = SmallFontSize2;
            p2.FontFamily = Fonts.HeadingFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 0);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Third block label, segment 3 of PrnNumNameStr3.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr3"), ref LabelStrings)[3];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Upper row: segments 8 and 10. The lower row below gets 9 and 11.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[8];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[10];
            privivka.Children.Add(p2);
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Segment 9, under 8 in column 1.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[9];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Segment 11, under 10 in column 2.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[11];
            privivka.Children.Add(p2);

            // Spacer row 10, then the fourth block on rows 11 and 12 with base index 12.
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            privivka.RowDefinitions[rpk].Height = new GridLength(12 * RowScale);
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = SmallFontSize2;
            p2.FontFamily = Fonts.HeadingFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 0);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Fourth label, segment 4. Values 12 and 14 go on the upper row, 13 and 15 on the
            // lower.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr3"), ref LabelStrings)[4];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[12];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[14];
            privivka.Children.Add(p2);
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Lower row of the fourth block: segments 13 and 15.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[13];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[15];
            privivka.Children.Add(p2);

            // Spacer row 13, then the fifth block on rows 14 and 15 with base index 16 and label
            // segment 5.
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            privivka.RowDefinitions[rpk].Height = new GridLength(12 * RowScale);
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = SmallFontSize2;
            p2.FontFamily = Fonts.HeadingFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 0);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr3"), ref LabelStrings)[5];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Segments 16 in column 1 and 18 in column 2 on the upper row.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[16];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[18];
            privivka.Children.Add(p2);
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Segments 17 and 19 on the lower row.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[17];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[19];
            privivka.Children.Add(p2);

            // Spacer row 16, then the sixth block on rows 17 and 18 with base index 20 and label
            // segment 6.
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            privivka.RowDefinitions[rpk].Height = new GridLength(12 * RowScale);
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = SmallFontSize2;
            p2.FontFamily = Fonts.HeadingFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 0);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr3"), ref LabelStrings)[6];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Values 20 and 22 on top, with 21 and 23 below.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[20];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[22];
            privivka.Children.Add(p2);
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Lower row of the sixth block: segments 21 and 23.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[21];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[23];
            privivka.Children.Add(p2);

            // Spacer row 19, then the seventh and last block on rows 20 and 21 with base index 24.
            // No spacer row follows this block.
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            privivka.RowDefinitions[rpk].Height = new GridLength(12 * RowScale);
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = SmallFontSize2;
            p2.FontFamily = Fonts.HeadingFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 0);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Segment 7 is the highest index read from PrnNumNameStr3.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr3"), ref LabelStrings)[7];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Values 24 and 26 go on the top row of the last block.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[24];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[26];
            privivka.Children.Add(p2);
            privivka.RowDefinitions.Add(new RowDefinition());
            rpk++;
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 1);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            // Segments 25 and 27. Index 27 is the highest read from PrnNumNameStr4, so that string
            // must expand to at least 28 segments. After this cell rpk is 21 and the table has 22
            // rows.
            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[25];
            privivka.Children.Add(p2);
            p2 = new TextBlock();
            p2.FontSize = CellFontSize;
            p2.FontFamily = Fonts.ValueFamily;
            p2.FontWeight = GetFontWeight(Fonts.HeadingStyle);
            p2.FontStyle = GetFontStyle(Fonts.HeadingStyle);
            p2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
            Grid.SetRow(p2, rpk);
            Grid.SetColumn(p2, 2);
            p2.HorizontalAlignment = HorizontalAlignment.Left;
            p2.VerticalAlignment = VerticalAlignment.Center;
            p2.Margin = new Thickness(TextMargin, 0, 0, 0);

            p2.Text = GlobalState.ExpandTemplateSegments(LabelStrings.GetString("PrnNumNameStr4"), ref LabelStrings)[27];
            privivka.Children.Add(p2);


            // The border wraps the finished table. It is created in every case so the nesting is
            // always the same; without DrawBorder its thickness stays at the Border default of
            // zero and no line is drawn.
            var b5 = new Border();

            if (DrawBorder) {
                // A 1-unit line on all four sides in the scheme's border color, with corners
                // rounded by BorderCornerRadius. Because the Viewbox scales everything afterwards,
                // the printed line width scales with the table.
                b5.BorderThickness = new Thickness(1, 1, 1, 1);
                b5.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
                b5.CornerRadius = new CornerRadius(BorderCornerRadius);
            }


            // e9 is 2, the same as the index of the first block row; e9 + 1 is 3. Both values are
            // passed to the rule helpers below.
            var e9 = 2;

            // The rule helpers run only after every row exists, so rpk + 1 here is the final row
            // count, 22. privivka is passed by reference, so whatever grid reference the helpers
            // leave in it is the one placed in the border below.
            AddVerticalRules(ref privivka, 2, rpk + 1, e9);

            AddRowRules(ref privivka, new[] {1}, e9 + 1, 1);

            // rpk here is 21, the index of the last row.
            AddRangeRowRules(ref privivka, 2, e9 + 1, rpk);

            // Nesting is built from the inside out: table into border, border into Viewbox, and
            // Viewbox into l1, whose cell 0,0 was assigned to the Viewbox earlier.
            b5.Child = privivka;
            v1.Child = b5;
            l1.Children.Add(v1);

            // The caller gets l1, not privivka, so a parent places and sizes the outer grid while
            // the table keeps its scaled page size inside the Viewbox.
            return l1;
        }
    }
}

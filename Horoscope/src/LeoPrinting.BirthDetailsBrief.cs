/*
 * Builds one printed page that shows five birth-detail entries as a two-column table. Column 0
 * holds the labels, taken from the PrnBirthDetailStr resource. Column 1 holds the values, read
 * from GlobalState.DataServerInfoValue.BirthDetail1 to BirthDetail5. Column widths follow
 * ColumnScale, while font sizes follow the smaller of ColumnScale and ScaleY. The table sits in a
 * Viewbox inside a page-sized container Grid, and that container is appended to Page. ShowFrame
 * picks the style: either a rounded outer border with grid rules drawn by helpers, or a thin line
 * drawn after each label.
 */
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        #region Print Details 

        /// <summary>
        /// Lays out the page from four margins and the page size. Right and bottom go straight into
        /// the container margin, while left and top first pass through GetLeftOffset and
        /// GetTopOffset. pageWidth and pageHeight are passed to SetPageScale and are also
        /// multiplied by WidthScale and HeightScale to size both the table and the container. Each
        /// call adds one more container to Page and removes nothing already there.
        /// </summary>
        private void BuildPage4(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            // Only left, right and bottom are copied into locals; top is used directly in the
            // GetTopOffset call.
            double leftEdge = left, 
                rightEdge = right, 
                bottomEdge = bottom;

            // BaseOffset is set back to zero at the start of every build of this page, before the
            // offsets are computed.
            BaseOffset = 0;  
                  
            // SetPageScale runs first, so the offsets, font sizes and widths below all read the
            // scale state set for this page size.
            SetPageScale(pageWidth, pageHeight);  

            // The left and top margins are adjusted by these helpers, but rightEdge and bottomEdge
            // go into the Thickness unchanged.
            double marginLeft = GetLeftOffset(leftEdge); 
            double marginTop = GetTopOffset(top); 
            
            // Only the font sizes use the capped scale. Column widths and rule widths use
            // ColumnScale uncapped. With ColumnScale 1.5 and ScaleY 1.2, fonts scale by 1.2
            // but column 0 is 145 * 1.5 = 217.5 wide.
            double scale = ColumnScale;
            // This takes the minimum of the two scales, so a wide page with a short height cannot
            // push fonts past the vertical scale.
            if (ColumnScale > ScaleY)
                scale = ScaleY;

            // The cast to int truncates the result. For example, with a base plus padding of 12
            // and a scale of 1.2, the product is 14.4, which becomes a 14-point size.
            // SmallFontSize2 is set here, but no element in this method reads it.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            // LabelFontSize is applied to the label TextBlocks in column 0.
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            // CellFontSize is set on each Run in column 1 rather than on the value TextBlock
            // itself.
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            new CalculationHelpers();

            // The same resource is expanded five times to take segments 0 to 4. These are joined
            // with SegmentSeparator and expanded once more, giving labels that are indexed 0 to 4
            // below. The resource must therefore yield at least five segments, or the indexing
            // fails. Strings is passed by ref in every call.
            var labels = GlobalState.ExpandTemplateSegments(string.Concat(new string[] { 
                GlobalState.ExpandTemplateSegments(Strings.GetString("PrnBirthDetailStr"), ref Strings)[0],
                GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(Strings.GetString("PrnBirthDetailStr"), ref Strings)[1],
                GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(Strings.GetString("PrnBirthDetailStr"), ref Strings)[2],
                GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(Strings.GetString("PrnBirthDetailStr"), ref Strings)[3],
                GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(Strings.GetString("PrnBirthDetailStr"), ref Strings)[4] }), ref Strings);

            // The table gets two fixed-width columns and one auto row per label and value pair,
            // five rows in all.
            Grid table = new Grid();
            ColumnDefinition column;

            // The table is given the same scaled size as the container at 75, so the Viewbox
            // starts from matching dimensions.
            table.Width = pageWidth * WidthScale;
            table.Height = pageHeight * HeightScale;

            column = new ColumnDefinition();
            // The label column is 145 * ColumnScale wide, the same width used for each unframed
            // rule. This lets the rule fill the label column next to its text.
            column.Width = new GridLength(145 * ColumnScale);
            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            // The value column is 125 * ColumnScale wide, so the table's total column width is 270
            // * ColumnScale.
            column.Width = new GridLength(125 * ColumnScale);
            table.ColumnDefinitions.Add(column);

            // row starts at -1 and is incremented right after each RowDefinition is added. It
            // therefore always equals the index of the newest row, and ends at 4 after the fifth
            // row.
            int row = -1;

            // The container has a single row and column, and that one cell hosts the Viewbox.
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox box = new Viewbox();

            // Only the left and top margins come from the offset helpers, so the right and bottom
            // margins stay in raw page units.
            container.Margin = new Thickness(marginLeft, marginTop, rightEdge, bottomEdge);
            container.Width = pageWidth * WidthScale; 
            container.Height = pageHeight * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);

            box.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill makes the Viewbox scale its content to the container on each axis
            // independently. The table can therefore be squeezed or widened without keeping its
            // aspect ratio.
            box.Stretch = System.Windows.Media.Stretch.Fill;
            // This adds the first row, and the increment that follows turns row from -1 into 0.
            table.RowDefinitions.Add(new RowDefinition());
            row++;

            TextBlock text;

            // This is the label cell for row 0. It uses TextFamily03, TextStyle03 and ThemeColor05
            // at LabelFontSize, with a left margin of LeftMargin.
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.TextFamily03;
            text.FontWeight = GetFontWeight(Fonts.TextStyle03);
            text.FontStyle = GetFontStyle(Fonts.TextStyle03);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftMargin, 0, 0, 0);
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);

            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);

            Run run;
            run = new Run();
            // The label text comes from segment 0 of the expanded resource.
            run.Text = labels[0];
            run.FontFamily = Fonts.TextFamily03;
            text.Inlines.Add(run);

            Border rule;
            // In unframed mode, a 1-unit-high Border with a 0.25 top edge is added after the label
            // text as an inline element. It draws a thin line in ThemeColor05 inside the same
            // TextBlock.
            if (!ShowFrame)
            {
                rule = new Border();
                rule.Width = 145 * ColumnScale;
                rule.Height = 1;
                rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Center;
                rule.Margin = new Thickness(3, 0, 1, 0);
                text.Inlines.Add(rule);
            }

            // The label cell is added before the value cell. Row and column come from the attached
            // properties set above, so the order in which children are added does not affect
            // placement.
            table.Children.Add(text);

            // This is the value cell. It has no font size or family of its own, so each of its
            // Runs carries TextFamily25 and CellFontSize.
            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.TextStyle05);
            text.FontStyle = GetFontStyle(Fonts.TextStyle05);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftMargin, 0, 0, 0);
            text.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(text, row);
            Grid.SetColumn(text, 1);

            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            // The separator Run uses the label colour ThemeColor05, while the value Run that
            // follows uses ThemeColor10.
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            // Row 0 shows BirthDetail1. Rows 1 to 4 show BirthDetail2 to BirthDetail5 in the same
            // order as labels[1] to labels[4].
            run.Text = GlobalState.DataServerInfoValue.BirthDetail1;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            text.Inlines.Add(run);
            
            table.Children.Add(text);

            // Row 1 repeats the row 0 pattern exactly. Only the label index and the BirthDetail
            // property differ.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.TextFamily03;
            text.FontWeight = GetFontWeight(Fonts.TextStyle03);
            text.FontStyle = GetFontStyle(Fonts.TextStyle03);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftMargin, 0, 0, 0);
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);

            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);

            run = new Run();
            // Label index 1 pairs with BirthDetail2 in the value cell of the same row.
            run.Text = labels[1];
            run.FontFamily = Fonts.TextFamily03;
            text.Inlines.Add(run);

            // The same unframed rule is repeated for each label, so all five labels draw identical
            // lines.
            if (!ShowFrame)
            {
                rule = new Border();
                rule.Width = 145 * ColumnScale;
                rule.Height = 1;
                rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Center;
                rule.Margin = new Thickness(3, 0, 1, 0);
                text.Inlines.Add(rule);
            }

            table.Children.Add(text);

            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.TextStyle05);
            text.FontStyle = GetFontStyle(Fonts.TextStyle05);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftMargin, 0, 0, 0);
            text.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(text, row);
            Grid.SetColumn(text, 1);

            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            // The value for row 1 comes from BirthDetail2.
            run.Text = GlobalState.DataServerInfoValue.BirthDetail2;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            text.Inlines.Add(run);

            table.Children.Add(text);

            // Row 2 follows the same pattern, with row now equal to 2.
            table.RowDefinitions.Add(new RowDefinition());
            row++;

            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.TextFamily03;
            text.FontWeight = GetFontWeight(Fonts.TextStyle03);
            text.FontStyle = GetFontStyle(Fonts.TextStyle03);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftMargin, 0, 0, 0);
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);

            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);

            run = new Run();
            run.Text = labels[2];
            run.FontFamily = Fonts.TextFamily03;
            text.Inlines.Add(run);

            if (!ShowFrame)
            {
                rule = new Border();
                rule.Width = 145 * ColumnScale;
                rule.Height = 1;
                rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Center;
                rule.Margin = new Thickness(3, 0, 1, 0);
                text.Inlines.Add(rule);
            }

            table.Children.Add(text);

            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.TextStyle05);
            text.FontStyle = GetFontStyle(Fonts.TextStyle05);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftMargin, 0, 0, 0);
            text.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(text, row);
            Grid.SetColumn(text, 1);

            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            // The value for row 2 comes from BirthDetail3.
            run.Text = GlobalState.DataServerInfoValue.BirthDetail3;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            text.Inlines.Add(run);

            table.Children.Add(text);

            // Row 3 follows the same pattern, with row now equal to 3.
            table.RowDefinitions.Add(new RowDefinition());
            row++;

            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.TextFamily03;
            text.FontWeight = GetFontWeight(Fonts.TextStyle03);
            text.FontStyle = GetFontStyle(Fonts.TextStyle03);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftMargin, 0, 0, 0);
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);

            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);

            run = new Run();
            run.Text = labels[3];
            run.FontFamily = Fonts.TextFamily03;
            text.Inlines.Add(run);

            if (!ShowFrame)
            {
                rule = new Border();
                rule.Width = 145 * ColumnScale;
                rule.Height = 1;
                rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Center;
                rule.Margin = new Thickness(3, 0, 1, 0);
                text.Inlines.Add(rule);
            }

            table.Children.Add(text);

            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.TextStyle05);
            text.FontStyle = GetFontStyle(Fonts.TextStyle05);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftMargin, 0, 0, 0);
            text.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(text, row);
            Grid.SetColumn(text, 1);

            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            // The value for row 3 comes from BirthDetail4.
            run.Text = GlobalState.DataServerInfoValue.BirthDetail4;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            text.Inlines.Add(run);

            table.Children.Add(text);

            // Row 4 is the last row. After this increment, row stays at 4, and the frame branch
            // below relies on that value.
            table.RowDefinitions.Add(new RowDefinition());
            row++;

            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.TextFamily03;
            text.FontWeight = GetFontWeight(Fonts.TextStyle03);
            text.FontStyle = GetFontStyle(Fonts.TextStyle03);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftMargin, 0, 0, 0);
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);

            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);

            run = new Run();
            run.Text = labels[4];
            run.FontFamily = Fonts.TextFamily03;
            text.Inlines.Add(run);

            if (!ShowFrame)
            {
                rule = new Border();
                rule.Width = 145 * ColumnScale;
                rule.Height = 1;
                rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Center;
                rule.Margin = new Thickness(3, 0, 1, 0);
                text.Inlines.Add(rule);
            }

            table.Children.Add(text);

            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.TextStyle05);
            text.FontStyle = GetFontStyle(Fonts.TextStyle05);
            text.HorizontalAlignment = HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftMargin, 0, 0, 0);
            text.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(text, row);
            Grid.SetColumn(text, 1);

            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            // The value for row 4 comes from BirthDetail5.
            run.Text = GlobalState.DataServerInfoValue.BirthDetail5;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            text.Inlines.Add(run);

            table.Children.Add(text);

            // Framed mode puts the table inside a rounded Border using ThemeColor31 and
            // BorderRadius.
            if (ShowFrame)  
            {
                
                // The frame is a 1-unit border on all sides in ThemeColor31. In this mode, the
                // grid rules come from the helper calls instead of the per-label inline lines.
                Border frame = new Border();
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
                // This call receives 0, row + 1 and 1, which with five rows means 0, 5 and 1. The
                // table is passed by ref, so these helpers work on the same Grid that is then
                // wrapped.
                AddVerticalRules(ref table, 0, row + 1, 1);
                // This call receives 0, 3 and the final row index, 4.
                AddRangeRowRules(ref table, 0, 3, row);
                // The table is placed inside the frame, and the frame inside the Viewbox, so the
                // Viewbox scales the border together with the table.
                frame.Child = table;
                box.Child = frame;
            }
            else
            {
                // In unframed mode, the Viewbox holds the table directly, and the inline rules are
                // the only lines drawn.
                box.Child = table;
            }
            
            // The Viewbox becomes the container's only child, and the container is then appended
            // to Page.
            container.Children.Add(box);
            Page.Children.Add(container);
        }

        #endregion 
    }
}

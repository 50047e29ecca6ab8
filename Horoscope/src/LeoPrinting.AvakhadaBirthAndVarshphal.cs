/*
 * Lays out a three-column table that puts one chart's attribute values on the left and a second
 * chart's values for the same attributes on the right, with a localized caption centred between
 * them. A single Teva calculator runs twice: once while GlobalFunction.ActiveSet holds MaleSet and
 * once while it holds VarshPhalSet. Each run yields a byte array whose entries index name tables
 * such as AttributeNames, PlanetNames or YogaNames. Captions come from a label list rebuilt from
 * the lAvakhada resource, in which five entries are split in two. SetScale runs before any scaled
 * size is read, all eighteen rows are filled before the row and column rules are added, and the
 * finished grid is wrapped in a Border, a filling Viewbox and a one-cell frame that is appended to
 * Page.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using Horoscope;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The left and top arguments pass through ScaleLeft and ScaleTop before they become the
        /// frame's left and top margins, while right and bottom reach the frame margin unscaled.
        /// The width and height arguments go to SetScale and are also multiplied by WidthScale and
        /// HeightScale to size the frame, the Viewbox and the table, so all three share one size.
        /// Each call appends one new frame to Page and returns nothing.
        /// </summary>
        private void BuildAvakhadaGrid(double left, double right, double top, double bottom, double width, double height)
        {
            // The four margins are copied into locals. marginRight and marginBottom are used only
            // in the frame margin, where they stay unscaled, unlike scaledLeft and scaledTop.
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            // BaseOffset is an instance member, and it is set to 0 at the start of every call,
            // ahead of SetScale and every scaled value read below.
            BaseOffset = 0;
            // SetScale runs ahead of ScaleLeft, ScaleTop and every read of ScaleX, WidthScale
            // and HeightScale below, and should stay ahead of them.
            SetScale(width, height);
            // scaledLeft and scaledTop are each used once, as the left and top of frame.Margin.
            // They are the only margins that go through scaling.
            double scaledLeft = ScaleLeft(marginLeft);
            double scaledTop = ScaleTop(top);
            // scale is ScaleX capped at ScaleY. The cap applies only to the five font sizes
            // below. Column widths and rule widths use ScaleX uncapped, so beyond ScaleY
            // the table keeps growing while the text does not.
            double scale = ScaleX;
            // Example: with ScaleX 1.5 and ScaleY 1.2 the branch is taken and scale becomes 1.2.
            // With ScaleX 0.9 and ScaleY 1.2 it is skipped and scale stays 0.9. When the two are
            // equal the branch is skipped, which gives the same result.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each size adds Padding to its base, multiplies by the capped scale and is cast to
            // int, which truncates. For example, a sum of 10 at scale 1.25 gives 12.5, which
            // becomes 12, and any product between 0 and 1 becomes 0. The five results are written
            // to instance members, so they stay set after this method returns.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // Both arrays are filled through the out parameters of CallAvakhadaCalc below. The
            // rows read indexes 0 to 14, 17 and 20, so each array needs at least 21 entries. Each
            // byte is used directly as an index into a name array, so it must lie inside that
            // array's bounds or the lookup throws.
            byte[] birthValues, yearValues;
            // One calculator instance serves both calls. CallAvakhadaCalc takes no input argument,
            // so the only thing this method changes between the two calls is
            // GlobalFunction.ActiveSet.
            Teva calculator = new Teva();
            // ActiveSet is cleared and then set to MaleSet, so birthValues is computed while
            // MaleSet is active. Swapping this pair with the VarshPhalSet pair below would
            // exchange the left and right columns of the table.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            // birthValues feeds the left column of every row except the last, whose left value is
            // computed from Year and MaleSet.DOB.Year instead.
            calculator.CallAvakhadaCalc(out birthValues);
            GlobalFunction.ActiveSet = null;
            // The second clear-and-set pair switches to VarshPhalSet before yearValues is
            // computed. Nothing in this method restores ActiveSet afterwards, so it still holds
            // VarshPhalSet when the method returns.
            GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
            // yearValues feeds the right column. In each row it is read at the same index as
            // birthValues and, in all rows but one, through the same name table. In the alphabet
            // row the right side uses AlphabetNamesFemale and the left side uses
            // AlphabetNamesMale.
            calculator.CallAvakhadaCalc(out yearValues);
            string[] labels;
            // template rebuilds the lAvakhada label list as one string joined by
            // GlobalState.SegmentSeparator, so it can be expanded once more into the flat labels
            // array that the captions index.
            StringBuilder template = new StringBuilder();
            // Twelve entries, 0 to 11, are read, so the expanded lAvakhada resource must have at
            // least twelve segments or the indexer throws.
            for (int i = 0; i <= 11; i++)
            {
                // Each pass expands the whole lAvakhada resource again and keeps only element i,
                // so the order of entries in the resource fixes the order of the labels.
                string entry = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[i];
                // Entries 4 to 8 each hold two labels joined by the localized Minus text, and each
                // is split into two separate segments. These five entries therefore add ten labels
                // and the other seven add one each, seventeen in all, at indexes 0 to 16.
                if (i >= 4 && i <= 8)
                {
                    // Only halves[0] and halves[1] are kept. If an entry in this range has no
                    // Minus text, Split returns one element and halves[1] throws. If it has two or
                    // more, everything after the second piece is dropped.
                    string[] halves = entry.Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None);
                    // The separator between the halves makes them two entries in labels. The
                    // captions below rely on this layout: entry 4 becomes labels[4] and labels[5],
                    // entry 5 becomes labels[6] and labels[7], and so on up to entry 8, which
                    // becomes labels[12] and labels[13]. Entries 9, 10 and 11 then land at
                    // labels[14], labels[15] and labels[16].
                    template.Append(halves[0]);
                    template.Append(GlobalState.SegmentSeparator);
                    template.Append(halves[1]);
                }
                else
                {
                    // Entries outside 4 to 8 are appended whole, so any Minus text in them
                    // survives into labels. Rows 0, 2 and 6 later split labels[0], labels[1] and
                    // labels[2] on that text themselves.
                    template.Append(entry);
                }
                // The separator goes between entries but not after entry 11, so the joined string
                // does not end with a separator.
                if (i < 11)
                {
                    template.Append(GlobalState.SegmentSeparator);
                }
            }
            // labels is the expanded form of the joined template. The rows below read labels[0] to
            // labels[11], labels[14] and labels[16], and several of them show only part of an
            // entry by splitting it again on the Minus text or on a space.
            labels = GlobalState.ExpandTemplateSegments(template.ToString(), ref LanguageResources);
            // table holds every cell of the layout: column 0 for the left values, column 1 for the
            // captions and column 2 for the right values.
            Grid table = new Grid();
            // The table gets the same size as the frame and the Viewbox, width × WidthScale by
            // height × HeightScale.
            table.Width = width * WidthScale;
            // Height uses HeightScale, not ScaleY or the capped font scale, so the eighteen rows
            // divide height × HeightScale between them.
            table.Height = height * HeightScale;
            // Three absolute columns of 105, 190 and 105 × ScaleX, 400 × ScaleX in
            // total. With ScaleX 1.5 they are 157.5, 285 and 157.5. The two outer columns are
            // equal, so the caption column sits in the middle. Absolute widths do not follow
            // table.Width.
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(105 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(190 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(105 * ScaleX);
            table.ColumnDefinitions.Add(column);
            // row starts at -1 because each row is opened with a RowDefinition and row++ before
            // its cells are placed. After the eighteenth row it is 17, the last row index, and row
            // + 1 is the row count passed to AddVerticalRules.
            int row = -1;
            // frame is a one-cell Grid that carries the page position through its margin and hosts
            // the Viewbox in its only cell.
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            // box scales its child to its own size. It is sized and placed here but receives its
            // child only at the end, once the border and rules are ready.
            Viewbox box = new Viewbox();
            // Left and top use the scaled values, while right and bottom stay as passed in.
            // Example: if ScaleLeft turned a left of 20 into 30, the frame would start 30 in, yet
            // a right of 20 would still be 20.
            frame.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
            // The frame, the Viewbox and the table all get width × WidthScale and height ×
            // HeightScale. With width 400, height 600 and both factors 1.5, each is 600 by 900.
            frame.Width = width * WidthScale;
            frame.Height = height * HeightScale;
            // Stretch alignment is set, but an explicit Width takes precedence in WPF layout, so
            // the frame keeps its computed width.
            frame.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // Row 0 and column 0 are already the defaults for an element with no Grid position, so
            // these two calls restate them for the single cell of frame.
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.Width = width * WidthScale;
            box.Height = height * HeightScale;
            // Left alignment places the Viewbox at the frame's left edge whenever the frame's cell
            // is wider than box.Width.
            box.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales the bordered table separately in width and height so that it
            // exactly fills box.Width by box.Height. The column widths and equal rows are
            // stretched to the box even when their own total differs from it, and the aspect ratio
            // is not kept.
            box.Stretch = Stretch.Fill;
            // Each RowDefinition keeps the default star height, so all eighteen rows share the
            // table height equally. With a table height of 540, each row gets 30.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            // Every row repeats the same three-cell pattern: a right-aligned value cell in column
            // 0, a centred caption cell in column 1 and a left-aligned value cell in column 2.
            TextBlock cell = new TextBlock();
            // The value font's weight and style are set on the cell, while family and size are set
            // on each run. This lets each run choose ValueFamily or DigitFamily on its own.
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            // Right alignment, with RightCellMargin on the right edge, pushes each left value
            // against the caption column. The trailing colon run then sits on the inner side, next
            // to the caption.
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            Run run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 0 maps birthValues[0] through AttributeNames. The value run uses the value
            // family at SmallFontSize2 in ValueColor, while the colon run uses DigitFamily at
            // CellFontSize in TextColor.
            run.Text = AttributeNames[birthValues[0]];
            // Each run gets its own new SolidColorBrush built from the scheme's colour at build
            // time. A later change to DefaultScheme therefore does not recolour a table that has
            // already been built.
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            // The colon text differs by side: a leading space after left values and a trailing
            // space before right values. Either way, the colon is kept one space away from its
            // value.
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            // Size, family, weight, style and TextColor are set on the caption cell, while the
            // inner caption TextBlock sets only its own family and margin.
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // TextColor is used both for the caption cell and for the rule brushes, so captions
            // and their rules share one colour.
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            // Each rule is a Border 0.5 high whose only visible edge is a top line 0.25 thick.
            // Centring it vertically puts the line at mid-height of the caption text. Its width is
            // fixed at 145 × ScaleX and does not follow the caption length or the column
            // width. Adding a UIElement to Inlines wraps it in an InlineUIContainer, so the rule,
            // caption and rule flow as one line inside the cell.
            Border rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The rule margins of 3 and 1 combine with the caption's margin of 2 on each side.
            // That leaves 1 + 2 = 3 units between the first line and the text, and 2 + 3 = 5 units
            // between the text and the second line.
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            // Adding the first rule, then the caption, then the second rule fixes their
            // left-to-right order inside the cell.
            cell.Inlines.Add(rule);
            TextBlock caption = new TextBlock();
            // Row 0's caption is the part of labels[0] before its first Minus text, found by
            // expanding the Minus resource and splitting on its first segment. If labels[0] has no
            // Minus text, the whole entry is kept, because Split then returns the full string as
            // element 0.
            caption.Text = labels[0].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            // The second rule is a new Border rather than the first one reused, because a WPF
            // element can have only one parent. It matches the first, so the caption sits between
            // two lines of equal width; with ScaleX 1.2 each is 174 wide.
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            // Right-hand value cells mirror the left ones: left alignment with LeftCellMargin on
            // the left edge, then the colon, then the value.
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            // Colon runs in both outer columns are sized by CellFontSize, while named values use
            // SmallFontSize2. Colons and values can therefore differ in size whenever
            // ValueBaseSize and BaseSize differ.
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // yearValues[0] goes through the same AttributeNames table as birthValues[0], so both
            // sides of row 0 draw their text from one list.
            run.Text = AttributeNames[yearValues[0]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Row 1 starts here. As with every row, a new star-height RowDefinition and row++ come
            // before the row's cells, so the three cells that follow land on the new index.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 1 reads index 1 through PlanetNames on both sides.
            run.Text = PlanetNames[birthValues[1]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // Row 1 shows all of labels[0], with each Separator replaced by a space, whereas row 0
            // showed only the text before the first Minus.
            caption.Text = labels[0].Replace(Separator, " ");
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = PlanetNames[yearValues[1]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 2 reads index 2 through AttributeNames, the same table as row 0.
            run.Text = AttributeNames[birthValues[2]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // Row 2's caption takes labels[1] up to its first Minus text, and row 3 then shows
            // labels[1] whole. This is the same prefix-then-full pairing as rows 0 and 1, except
            // that here the full text goes through no Replace.
            caption.Text = labels[1].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = AttributeNames[yearValues[2]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 3 reads index 3 through PlanetNames, the same table as row 1.
            run.Text = PlanetNames[birthValues[3]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            caption.Text = labels[1];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = PlanetNames[yearValues[3]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 4 reads index 4 through NakshatraNames3 on both sides.
            run.Text = NakshatraNames3[birthValues[4]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // Row 4's caption is labels[3] up to its first plain space, and if there is no space
            // the whole entry is used. Row 5 then shows labels[3] whole.
            caption.Text = labels[3].Split(' ')[0];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = NakshatraNames3[yearValues[4]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 5 reads index 6 rather than 5. Index 5 appears as a bare number in row 6, so
            // from here the array order and the row order differ.
            run.Text = PlanetNames[birthValues[6]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            caption.Text = labels[3];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = PlanetNames[yearValues[6]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            // Row 6 prints birthValues[5] as its decimal number instead of looking it up in a name
            // table. It uses DigitFamily at CellFontSize, like the colon run, and since it is a
            // byte the text ranges from 0 to 255.
            run.Text = birthValues[5].ToString();
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // Row 6's caption is element [1] of labels[2] split on the Minus text, that is, the
            // text between the first and second Minus. labels[2] must contain the Minus text or
            // this indexer throws.
            caption.Text = labels[2].Split(new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            // The right side of row 6 also prints a raw number, yearValues[5], in the digit font,
            // matching the left side.
            run.Text = yearValues[5].ToString();
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 7 reads index 7 through YogaNames. Its caption, labels[4], is the first half of
            // lAvakhada entry 4 after the split above.
            run.Text = YogaNames[birthValues[7]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            caption.Text = labels[4];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = YogaNames[yearValues[7]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 8 reads index 8 through KaranNames. Its caption, labels[5], is the second half
            // of entry 4.
            run.Text = KaranNames[birthValues[8]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            caption.Text = labels[5];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = KaranNames[yearValues[8]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 9 reads index 17 and joins the AlphabetNames and AlphabetNamesMale entries at
            // that index with Separator. Both arrays must have more entries than the byte value,
            // or either lookup throws.
            run.Text = AlphabetNames[birthValues[17]] + Separator + AlphabetNamesMale[birthValues[17]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // Row 9's caption is labels[14], which the template layout places at lAvakhada entry
            // 9, the first entry after the five split ones.
            caption.Text = labels[14];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // The right side of row 9 joins AlphabetNames with AlphabetNamesFemale at
            // yearValues[17], so the two sides of this row read different second tables.
            run.Text = AlphabetNames[yearValues[17]] + Separator + AlphabetNamesFemale[yearValues[17]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 10 reads index 20, the highest index used in this table, through AttributeNames.
            run.Text = AttributeNames[birthValues[20]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // labels[16] comes from lAvakhada entry 11, the last entry joined into the template.
            caption.Text = labels[16];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = AttributeNames[yearValues[20]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 11 reads index 12 through PlanetNames3, a different table from the PlanetNames
            // used in rows 1, 3 and 5.
            run.Text = PlanetNames3[birthValues[12]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // labels[9] is the second half of entry 6. Rows 11 to 16 take their captions in the
            // order labels[9], [10], [7], [6], [8], [11], which does not follow their indexes.
            caption.Text = labels[9];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = PlanetNames3[yearValues[12]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 12 reads index 13 through SignNames2.
            run.Text = SignNames2[birthValues[13]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // labels[10] is the first half of entry 7.
            caption.Text = labels[10];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = SignNames2[yearValues[13]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 13 reads index 10 through YoniNames. Across rows 11 to 16 the value indexes run
            // 12, 13, 10, 9, 11, 14 rather than in order.
            run.Text = YoniNames[birthValues[10]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // labels[7] is the second half of entry 5.
            caption.Text = labels[7];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = YoniNames[yearValues[10]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 14 reads index 9 through GanNames.
            run.Text = GanNames[birthValues[9]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // labels[6] is the first half of entry 5.
            caption.Text = labels[6];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = GanNames[yearValues[9]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 15 reads index 11 through NadiNames.
            run.Text = NadiNames[birthValues[11]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // labels[8] is the first half of entry 6.
            caption.Text = labels[8];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = NadiNames[yearValues[11]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // Row 16 reads index 14 through VargaNames.
            run.Text = VargaNames[birthValues[14]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // labels[11] is the second half of entry 7.
            caption.Text = labels[11];
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = VargaNames[yearValues[14]];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, RightCellMargin, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            // Row 17 is computed rather than looked up: it is Year minus the year of MaleSet.DOB,
            // printed as a whole number. Only the years are subtracted, with no month or day. If
            // Year is 34 more than that birth year, this side shows 34.
            run.Text = Convert.ToString((Year) - GlobalFunction.MaleSet.DOB.Year);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.LabelFamily;
            cell.FontWeight = GetFontWeight(Fonts.LabelFont);
            cell.FontStyle = GetFontStyle(Fonts.LabelFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            caption = new TextBlock();
            // Row 17's caption comes from a different resource, element 11 of the expanded
            // PrnBirthDetailStr, with surrounding white space trimmed. That resource must expand
            // to at least twelve segments.
            caption.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources)[11].Trim();
            caption.FontFamily = Fonts.LabelFamily;
            caption.Margin = new Thickness(2, 0, 2, 0);
            cell.Inlines.Add(caption);
            rule = new Border();
            rule.Width = 145 * ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueFont);
            cell.FontStyle = GetFontStyle(Fonts.ValueFont);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            run = new Run();
            run.FontFamily = Fonts.DigitFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // The right side adds 1 to the same difference, so with a difference of 34 it shows
            // 35. Unlike the left number, it uses ValueFamily at SmallFontSize2.
            run.Text = Convert.ToString((Year) - GlobalFunction.MaleSet.DOB.Year + 1);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // rule is reused here as the outer Border around the whole table. Without ShowBorder
            // it has no thickness and no brush, so it only wraps the table and draws nothing.
            rule = new Border();
            if (ShowBorder)
            {
                rule.BorderThickness = new Thickness(1, 1, 1, 1);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                // BorderRadius rounds all four corners by the same amount.
                rule.CornerRadius = new CornerRadius(BorderRadius);
            }
            // lastColumn is the index of the right value column. The table has three columns, so
            // lastColumn + 1 is the column count.
            int lastColumn = 2;
            // Both rule helpers get the table by reference after all 54 cells (18 rows by 3
            // columns) are in place. AddVerticalRules receives the start index 0, the row count 18
            // and the last column index 2.
            AddVerticalRules(ref table, 0, row + 1, lastColumn);
            // AddRangeRowRules receives the start index 0, the column count 3 and the last row
            // index 17. This is the reverse pairing of count and index from the call above.
            AddRangeRowRules(ref table, 0, lastColumn + 1, row);
            // The nesting runs table inside Border inside Viewbox inside frame. The table is
            // attached only after its rules have been added.
            rule.Child = table;
            // The Viewbox stretches the border and the table together, so when ShowBorder is set,
            // the border thickness and corner radius are scaled along with the cells.
            box.Child = rule;
            frame.Children.Add(box);
            // Page receives one new frame per call. Nothing here removes an earlier frame, so
            // calling the method twice adds two tables.
            Page.Children.Add(frame);
        }
    }
}

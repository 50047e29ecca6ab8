/*
 * Builds the WPF elements for one printed page and adds each to Page: blocks of localized sign
 * lines, pinned to the top or centered, and a page-number label with or without a text prefix.
 * Every method follows the same steps. It resets BaseOffset, computes scales from the given width
 * and height, and converts left and top through ScaleHorizontal and ScaleVertical. It then derives
 * font sizes from the smaller of the horizontal and vertical scales and places its content in a
 * Viewbox inside a fixed-size outer Grid, whose margin sets its position. The font-size fields and
 * BaseOffset belong to the control, so each call overwrites the values the previous call left
 * there.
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
    public sealed partial class LeoPrinting : UserControl
    {
        #region Print Methods

        #region Left part text

        /// <summary>
        /// Loads localized text and splits it into up to four styled segments. Each line of those
        /// segments becomes a row in a one-column grid, which a Viewbox scales to fit the box given
        /// by width and height, with the text pinned to the top of that box.
        /// </summary>
        private void AddSignLinesTop(double left, double right, double top, double bottom, double width, double height)
        {
            string styleName;
            string colorName;
            string[] aligns;
            // Besides the content, LoadLocalizedValues returns a style name, a color name and one
            // alignment code per segment. aligns[k] is read for every drawn segment k, so the
            // array needs an entry for the highest segment index that has text.
            string content = CalculationHelpers.LoadLocalizedValues(1, WarningText, ChartType, "Astrology_Master", out styleName, out colorName, out aligns);
            // Content that is empty or only whitespace returns before BaseOffset, the scales, the
            // font sizes or the style settings are touched, so nothing is drawn and no shared
            // state changes.
            if (content.Trim() == "") return;

            LoadStyleSettings(styleName, colorName);
            // Both separators are local literals. A bare "\n" is not a line separator, so text
            // split by it stays inside one row.
            string segmentSeparator = "*#*";
            string lineSeparator = "\r\n";
            // Only one trailing GlobalState.SegmentSeparator is removed; Substring cuts exactly
            // its length from the end. The split below uses the local segmentSeparator.
            if (content.EndsWith(GlobalState.SegmentSeparator))
                content = content.Substring(0, content.Length - GlobalState.SegmentSeparator.Length);
            // StringSplitOptions.None keeps empty segments, so each segment keeps its index.
            // Because the style is chosen by index, an empty middle segment does not shift the
            // styles of the segments after it.
            string[] segments = content.Split(new string[] { segmentSeparator }, StringSplitOptions.None);

            double leftPos = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            BaseOffset = 0;
            // Scales must be computed before ScaleHorizontal and ScaleVertical and before the font sizes,
            // since those read HorizontalScale, VerticalScale, WidthScale and HeightScale.
            ComputeScales(width, height);
            double textX = ScaleHorizontal(leftPos);
            double textY = ScaleVertical(top);

            // fontScale is the smaller of the two scales, so text sized with it fits in both
            // directions. For example, HorizontalScale 1.25 and VerticalScale 0.8 give 0.8.
            double fontScale = HorizontalScale;
            if (HorizontalScale > VerticalScale) fontScale = VerticalScale;

            // The casts truncate toward zero: a base of 13 at scale 0.8 gives 10.4 and stores 10.
            // The text blocks in this method take their sizes from the ChoicePanel settings, not
            // from these fields.
            SmallFontSize2 = (int)(BaseSize * fontScale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            TitleFontSize2 = (int)((BottomFontBase + Padding) * fontScale);
            CellFontSize = (int)(ValueBaseSize * fontScale);

            System.Windows.Controls.Grid approachGrid_q;
            // Every text line gets its own row here. Rows are appended as lines are read, so the
            // grid ends with one row per line of all drawn segments.
            approachGrid_q = new System.Windows.Controls.Grid();

            approachGrid_q.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            StackPanel approachStackPanel;
            approachStackPanel = new StackPanel();
            approachStackPanel.Orientation = Orientation.Horizontal;

            System.Windows.Controls.TextBlock qTextBlock;
            // rownum starts at -1 and is incremented before each use. The first line therefore
            // lands in row 0, and rownum always equals the index of the row just added.
            int rownum = -1;

            //LEFT
            System.Windows.Controls.Grid qGrid_1 = new System.Windows.Controls.Grid();
            qGrid_1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            qGrid_1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox qViewbox = new System.Windows.Controls.Viewbox();

            // Left and top go through ScaleHorizontal and ScaleVertical, while right and bottom go
            // into the margin unscaled.
            qGrid_1.Margin = new System.Windows.Thickness(textX, textY, rightMargin, bottomMargin);
            // The outer grid gets a fixed size so that the Viewbox inside it has a definite box to
            // scale its content into.
            qGrid_1.Width = width * WidthScale;
            qGrid_1.Height = height * HeightScale;
            qGrid_1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;


            Grid.SetRow(qViewbox, 0);
            Grid.SetColumn(qViewbox, 0);
            String[] qString = null;
            // The segment index picks the style. Index 0 uses ChoicePanelC with AccentColor, 1
            // uses ChoicePanelA with FirstLineColor, 2 uses ChoicePanelB with TextColor, and 3
            // uses ChoicePanelD with BackColor. Segments past index 3 are not drawn.
            for (int i = 0; i < segments.Length; i++)
            {
                // Segments shorter than two characters add no rows, so the lines after them move
                // up. For example, "Title*#**#*Body" splits into three segments: Title goes in row
                // 0 and Body in row 1, and Body still has the index-2 style.
                if (segments[i].Length >= 2)
                {
                    if (i == 0)
                    {
                        // Each CRLF-separated line becomes one row, including empty lines.
                        // "A\r\n\r\nB" adds three rows, the middle one empty.
                        qString = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < qString.Length; j++)
                        {

                            approachGrid_q.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            rownum++;

                            qTextBlock = new System.Windows.Controls.TextBlock();
                            qTextBlock.FontSize = ChoicePanelC.Size;
                            qTextBlock.FontFamily = ChoicePanelC.Family;
                            qTextBlock.FontWeight = ChoicePanelC.Spec.Weight;
                            qTextBlock.Foreground = new SolidColorBrush(AccentColor);
                            qTextBlock.Text = qString[j];
                            // Convert.ToInt32 throws FormatException when the alignment entry is
                            // not an integer string. ToTextAlignment turns the code into the
                            // block's alignment.
                            qTextBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(aligns[0]));
                            Grid.SetRow(qTextBlock, rownum);
                            Grid.SetColumn(qTextBlock, 0);
                            Grid.SetColumnSpan(qTextBlock, 2);
                            approachGrid_q.Children.Add(qTextBlock);

                        }
                    }


                    if (i == 1)
                    {
                        qString = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < qString.Length; j++)
                        {

                            approachGrid_q.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            rownum++;

                            qTextBlock = new System.Windows.Controls.TextBlock();
                            qTextBlock.FontSize = ChoicePanelA.Size;
                            qTextBlock.FontFamily = ChoicePanelA.Family;
                            qTextBlock.FontWeight = ChoicePanelA.Spec.Weight;
                            qTextBlock.Foreground = new SolidColorBrush(FirstLineColor);
                            qTextBlock.Text = qString[j];
                            qTextBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(aligns[1]));
                            Grid.SetRow(qTextBlock, rownum);
                            Grid.SetColumn(qTextBlock, 0);
                            Grid.SetColumnSpan(qTextBlock, 2);
                            approachGrid_q.Children.Add(qTextBlock);
                        }
                    }

                    if (i == 2)
                    {
                        qString = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < qString.Length; j++)
                        {

                            approachGrid_q.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            rownum++;

                            qTextBlock = new System.Windows.Controls.TextBlock();
                            qTextBlock.FontSize = ChoicePanelB.Size;
                            qTextBlock.FontFamily = ChoicePanelB.Family;
                            qTextBlock.FontWeight = ChoicePanelB.Spec.Weight;
                            qTextBlock.Foreground = new SolidColorBrush(TextColor);
                            qTextBlock.Text = qString[j];
                            qTextBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(aligns[2]));
                            Grid.SetRow(qTextBlock, rownum);
                            Grid.SetColumn(qTextBlock, 0);
                            Grid.SetColumnSpan(qTextBlock, 2);
                            approachGrid_q.Children.Add(qTextBlock);
                        }
                    }

                    if (i == 3)
                    {
                        qString = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < qString.Length; j++)
                        {

                            approachGrid_q.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            rownum++;
                            qTextBlock = new System.Windows.Controls.TextBlock();
                            qTextBlock.FontSize = ChoicePanelD.Size;
                            qTextBlock.FontFamily = ChoicePanelD.Family;
                            qTextBlock.FontWeight = ChoicePanelD.Spec.Weight;
                            qTextBlock.Foreground = new SolidColorBrush(BackColor);
                            qTextBlock.Text = qString[j];
                            qTextBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(aligns[3]));
                            Grid.SetRow(qTextBlock, rownum);
                            Grid.SetColumn(qTextBlock, 0);
                            Grid.SetColumnSpan(qTextBlock, 2);
                            approachGrid_q.Children.Add(qTextBlock);
                        }
                    }
                }
            }
            // Top here keeps the scaled text at the top of its box. AddSignLinesCentered uses
            // Center at this point, and it calls ComputeScale where this method calls
            // ComputeScales.
            qViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            qViewbox.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            // The Viewbox measures its child at the child's own size, so it scales the natural
            // extent of the stacked lines to fit the outer grid.
            approachStackPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            approachStackPanel.Children.Add(approachGrid_q);
            qViewbox.Child = approachStackPanel;
            qGrid_1.Children.Add(qViewbox);

            // The element joins Page only after it is fully built, so an exception in an earlier
            // step leaves Page unchanged.
            Page.Children.Add(qGrid_1);
        }
        /// <summary>
        /// Draws the same segments, line splitting and styles as AddSignLinesTop, but centers the
        /// scaled text vertically in its box and computes scales with ComputeScale.
        /// </summary>
        private void AddSignLinesCentered(double left, double right, double top, double bottom, double width, double height)
        {
            string styleName;
            string colorName;
            string[] aligns;
            // The returned aligns array must cover every drawn segment index, because aligns[i] is
            // read for segment i.
            string content = CalculationHelpers.LoadLocalizedValues(1, WarningText, ChartType, "Astrology_Master", out styleName, out colorName, out aligns);
            // Blank content returns before any shared field or style setting changes.
            if (content.Trim() == "") return;

            LoadStyleSettings(styleName, colorName);
            string segmentSeparator = "*#*";
            string lineSeparator = "\r\n";
            if (content.EndsWith(GlobalState.SegmentSeparator))
                content = content.Substring(0, content.Length - GlobalState.SegmentSeparator.Length);
            // Empty segments are kept so that a segment's index, and with it its font and color,
            // does not depend on the segments before it.
            string[] segments = content.Split(new string[] { segmentSeparator }, StringSplitOptions.None);

            double leftPos = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            BaseOffset = 0;
            // Calls ComputeScale, as AddValueRow does, whereas AddSignLinesTop and
            // AddLabeledValueRow call ComputeScales. HorizontalScale, VerticalScale, WidthScale
            // and HeightScale are read after this call.
            ComputeScale(width, height);
            double textX = ScaleHorizontal(leftPos);
            double textY = ScaleVertical(top);

            // Taking the smaller scale means a 2.0 by 0.5 stretch gives fonts at 0.5.
            double fontScale = HorizontalScale;
            if (HorizontalScale > VerticalScale) fontScale = VerticalScale;

            SmallFontSize2 = (int)(BaseSize * fontScale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            TitleFontSize2 = (int)((BottomFontBase + Padding) * fontScale);
            CellFontSize = (int)(ValueBaseSize * fontScale);

            System.Windows.Controls.Grid approachGrid_q;
            approachGrid_q = new System.Windows.Controls.Grid();

            approachGrid_q.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            StackPanel approachStackPanel;
            approachStackPanel = new StackPanel();
            approachStackPanel.Orientation = Orientation.Horizontal;

            System.Windows.Controls.TextBlock qTextBlock;

            // rownum is incremented before each SetRow, so rows are numbered 0, 1, 2 and so on
            // across all drawn segments.
            int rownum = -1;

            //LEFT
            System.Windows.Controls.Grid qGrid_1 = new System.Windows.Controls.Grid();
            qGrid_1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            qGrid_1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox qViewbox = new System.Windows.Controls.Viewbox();

            // As in AddSignLinesTop, only the left and top margins are scaled.
            qGrid_1.Margin = new System.Windows.Thickness(textX, textY, rightMargin, bottomMargin);
            qGrid_1.Width = width * WidthScale;
            qGrid_1.Height = height * HeightScale;
            qGrid_1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;


            Grid.SetRow(qViewbox, 0);
            Grid.SetColumn(qViewbox, 0);
            String[] qString = null;
            // Only indexes 0 to 3 match a branch below; any further segments are read but add
            // nothing.
            for (int i = 0; i < segments.Length; i++)
            {
                // A one-character or empty segment is skipped without using a row or its alignment
                // entry.
                if (segments[i].Length >= 2)
                {
                    if (i == 0)
                    {
                        qString = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < qString.Length; j++)
                        {

                            approachGrid_q.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            rownum++;

                            qTextBlock = new System.Windows.Controls.TextBlock();
                            qTextBlock.FontSize = ChoicePanelC.Size;
                            qTextBlock.FontFamily = ChoicePanelC.Family;
                            qTextBlock.FontWeight = ChoicePanelC.Spec.Weight;
                            qTextBlock.Foreground = new SolidColorBrush(AccentColor);
                            qTextBlock.Text = qString[j];
                            qTextBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(aligns[0]));
                            Grid.SetRow(qTextBlock, rownum);
                            Grid.SetColumn(qTextBlock, 0);
                            Grid.SetColumnSpan(qTextBlock, 2);
                            approachGrid_q.Children.Add(qTextBlock);

                        }
                    }


                    if (i == 1)
                    {
                        qString = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < qString.Length; j++)
                        {

                            approachGrid_q.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            rownum++;

                            qTextBlock = new System.Windows.Controls.TextBlock();
                            qTextBlock.FontSize = ChoicePanelA.Size;
                            qTextBlock.FontFamily = ChoicePanelA.Family;
                            qTextBlock.FontWeight = ChoicePanelA.Spec.Weight;
                            qTextBlock.Foreground = new SolidColorBrush(FirstLineColor);
                            qTextBlock.Text = qString[j];
                            qTextBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(aligns[1]));
                            Grid.SetRow(qTextBlock, rownum);
                            Grid.SetColumn(qTextBlock, 0);
                            Grid.SetColumnSpan(qTextBlock, 2);
                            approachGrid_q.Children.Add(qTextBlock);
                        }
                    }

                    if (i == 2)
                    {
                        qString = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < qString.Length; j++)
                        {

                            approachGrid_q.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            rownum++;

                            qTextBlock = new System.Windows.Controls.TextBlock();
                            qTextBlock.FontSize = ChoicePanelB.Size;
                            qTextBlock.FontFamily = ChoicePanelB.Family;
                            qTextBlock.FontWeight = ChoicePanelB.Spec.Weight;
                            qTextBlock.Foreground = new SolidColorBrush(TextColor);
                            qTextBlock.Text = qString[j];
                            qTextBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(aligns[2]));
                            Grid.SetRow(qTextBlock, rownum);
                            Grid.SetColumn(qTextBlock, 0);
                            Grid.SetColumnSpan(qTextBlock, 2);
                            approachGrid_q.Children.Add(qTextBlock);
                        }
                    }

                    if (i == 3)
                    {
                        qString = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < qString.Length; j++)
                        {

                            approachGrid_q.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            rownum++;
                            qTextBlock = new System.Windows.Controls.TextBlock();
                            qTextBlock.FontSize = ChoicePanelD.Size;
                            qTextBlock.FontFamily = ChoicePanelD.Family;
                            qTextBlock.FontWeight = ChoicePanelD.Spec.Weight;
                            qTextBlock.Foreground = new SolidColorBrush(BackColor);
                            qTextBlock.Text = qString[j];
                            qTextBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(aligns[3]));
                            Grid.SetRow(qTextBlock, rownum);
                            Grid.SetColumn(qTextBlock, 0);
                            Grid.SetColumnSpan(qTextBlock, 2);
                            approachGrid_q.Children.Add(qTextBlock);
                        }
                    }
                }
            }
            qViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // Center is the layout difference from AddSignLinesTop; it places the scaled lines in
            // the vertical middle of the box.
            qViewbox.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            approachStackPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            approachStackPanel.Children.Add(approachGrid_q);
            qViewbox.Child = approachStackPanel;
            qGrid_1.Children.Add(qViewbox);

            Page.Children.Add(qGrid_1);
        }


        #endregion Left part text

        #region Format elements

        /// <summary>
        /// Draws one centered line inside the given box: a bold label from the string resources
        /// followed by " : " and PageNumber, scaled by a Viewbox.
        /// </summary>
        private void AddLabeledValueRow(double left, double right, double top, double bottom, double width, double height)
        {
            double leftPos = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            BaseOffset = 0;
            // The scales must exist before ScaleHorizontal, ScaleVertical and the font sizes below
            // read them.
            ComputeScales(width, height);
            double textX = ScaleHorizontal(leftPos);
            double textY = ScaleVertical(top);

            double fontScale = HorizontalScale;
            if (HorizontalScale > VerticalScale) fontScale = VerticalScale;

            SmallFontSize2 = (int)(BaseSize * fontScale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            TitleFontSize2 = (int)((BottomFontBase + Padding) * fontScale);
            // The font sizes are set just before the runs read them: the label uses SmallFontSize2
            // and the number uses CellFontSize.
            CellFontSize = (int)(ValueBaseSize * fontScale);

            System.Windows.Controls.Grid approachGrid_q;
            approachGrid_q = new System.Windows.Controls.Grid();

            approachGrid_q.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // Unlike the sign-line methods, the inner grid is given the full box size. The Viewbox
            // therefore scales a box the same size as the outer grid, with the text inside it,
            // rather than the text's own extent.
            approachGrid_q.Width = width * WidthScale;
            approachGrid_q.Height = height * HeightScale;

            //LEFT
            System.Windows.Controls.Grid qGrid_1 = new System.Windows.Controls.Grid();
            qGrid_1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            qGrid_1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox qViewbox = new System.Windows.Controls.Viewbox();

            qGrid_1.Margin = new System.Windows.Thickness(textX, textY, rightMargin, bottomMargin);
            qGrid_1.Width = width * WidthScale;
            qGrid_1.Height = height * HeightScale;
            qGrid_1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(qViewbox, 0);
            Grid.SetColumn(qViewbox, 0);

            // Uniform keeps the aspect ratio, so the grid is scaled by the same factor in both
            // directions.
            qViewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            qViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            qViewbox.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            System.Windows.Documents.Run qRun;

            TextBlock qTextBlock = new System.Windows.Controls.TextBlock();
            qTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid.SetRow(qTextBlock, 0);
            qRun = new System.Windows.Documents.Run();
            qRun.FontFamily = Fonts.TextFamily01;
            // ExpandTemplateSegments returns an array, and its element 4 is the label; an array
            // with fewer than five elements makes this index throw. StringResources is passed by
            // ref, so the call may replace that field.
            qRun.Text = GlobalState.ExpandTemplateSegments(StringResources.GetString("GlobalHomeStr"), ref StringResources)[4];
            qRun.FontSize = SmallFontSize2;
            qRun.FontWeight = System.Windows.FontWeights.Bold;
            qRun.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor38);
            qTextBlock.Inlines.Add(qRun);

            qRun = new System.Windows.Documents.Run();
            qRun.FontFamily = Fonts.TextFamily25;
            // With PageNumber 7 this run reads " : 7" and follows the label in the same TextBlock,
            // in its own font and size.
            qRun.Text = " : " + PageNumber.ToString();
            qRun.FontSize = CellFontSize;
            qRun.FontWeight = System.Windows.FontWeights.Bold;
            qRun.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor38);
            qTextBlock.Inlines.Add(qRun);

            // The TextBlock sits in row 0 of a grid that declares no rows, which is the grid's
            // default single row.
            approachGrid_q.Children.Add(qTextBlock);
            qViewbox.Child = approachGrid_q;
            qGrid_1.Children.Add(qViewbox);

            Page.Children.Add(qGrid_1);
        }
        /// <summary>
        /// Draws PageNumber alone, not bold, centered in the given box. It uses ComputeScale, and
        /// unlike AddLabeledValueRow it also centers the outer grid vertically.
        /// </summary>
        private void AddValueRow(double left, double right, double top, double bottom, double width, double height)
        {
            double leftPos = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            BaseOffset = 0;
            // Scales are computed before textX, textY and the font sizes, because all of them read
            // the scale values.
            ComputeScale(width, height);
            double textX = ScaleHorizontal(leftPos);
            double textY = ScaleVertical(top);

            double fontScale = HorizontalScale;
            if (HorizontalScale > VerticalScale) fontScale = VerticalScale;

            SmallFontSize2 = (int)(BaseSize * fontScale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            TitleFontSize2 = (int)((BottomFontBase + Padding) * fontScale);
            // Only CellFontSize is read in this method; the other three sizes are still reset on
            // the control.
            CellFontSize = (int)(ValueBaseSize * fontScale);

            System.Windows.Controls.Grid approachGrid_q;
            approachGrid_q = new System.Windows.Controls.Grid();
            approachGrid_q.Width = width * WidthScale;
            approachGrid_q.Height = height * HeightScale;

            approachGrid_q.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // The single explicit row matches the Grid.SetRow(qTextBlock, 0) call below.
            approachGrid_q.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

            //LEFT
            System.Windows.Controls.Grid qGrid_1 = new System.Windows.Controls.Grid();
            qGrid_1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            qGrid_1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox qViewbox = new System.Windows.Controls.Viewbox();

            qGrid_1.Margin = new System.Windows.Thickness(textX, textY, rightMargin, bottomMargin);
            qGrid_1.Width = width * WidthScale;
            qGrid_1.Height = height * HeightScale;
            qGrid_1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            qGrid_1.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(qViewbox, 0);
            Grid.SetColumn(qViewbox, 0);

            qViewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            qViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            qViewbox.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            System.Windows.Documents.Run qRun;

            System.Windows.Controls.TextBlock qTextBlock = new System.Windows.Controls.TextBlock();
            qTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid.SetRow(qTextBlock, 0);

            qRun = new System.Windows.Documents.Run();
            qRun.FontFamily = Fonts.TextFamily25;
            // For PageNumber 12 the run text is "12", with no label or separator.
            qRun.Text = PageNumber.ToString();
            qRun.FontSize = CellFontSize;
            qRun.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor38);
            qTextBlock.Inlines.Add(qRun);

            approachGrid_q.Children.Add(qTextBlock);
            qViewbox.Child = approachGrid_q;
            qGrid_1.Children.Add(qViewbox);

            // Added to Page last, after the whole nested element is built.
            Page.Children.Add(qGrid_1);
        }

        #endregion Format elements

        #endregion
    }
}

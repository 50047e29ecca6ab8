/*
 * Builds two print sections for the LeoPrinting control and adds them to Page. PrintAspect scales
 * fonts to the page and stacks three bands. The first is an intro paragraph. The second is a
 * ten-row table of fixed angle, orb and strength numbers with localized headings, fitted into a
 * Viewbox. The third is a closing paragraph fed through the shared fitting helpers.
 * PrintYogaKarakas searches for a LineSpacing that makes its text fill BlockHeight2, then renders
 * the text once at that spacing. Both sections share mutable state (LineSpacing, OverflowState,
 * EmptyLineCount, the measure that ResetMeasure clears), so each pass resets it before measuring
 * again.
 */
using System;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using Microsoft.Win32;
using Horoscope;
using System.Windows.Ink;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        private void PrintAspect(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            // BaseOffset is zeroed and the page scale is updated first, because the margins,
            // ScaleX and ScaleY read below depend on this call.
            BaseOffset = 0;
            UpdatePageScale(pageWidth, pageHeight);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);

            // Fonts use ScaleX capped at ScaleY, but the column widths below use the
            // uncapped ScaleX.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // FontScale sits halfway between the capped scale and 1, so line heights change less
            // than font sizes; a scale of 0.8 gives 0.9.
            FontScale = (scale + 1d) / 2d;
            // Each size adds Padding to its base before scaling, and the int cast truncates toward
            // zero, so a product of 11.7 becomes an 11-point font.
            SmallFontSize2 = (int)((SmallBaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((BaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            StackPanel panel = new StackPanel();
            // WidthScale and HeightScale shrink the page to the usable area; the three bands below
            // take 10%, 40% and 50% of that scaled height.
            panel.Width = pageWidth * WidthScale;
            panel.Height = pageHeight * HeightScale;
            panel.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            panel.HorizontalAlignment = HorizontalAlignment.Center;
            panel.VerticalAlignment = VerticalAlignment.Top;
            panel.Orientation = Orientation.Vertical;

            // Only the first localized segment is used here; segment [1] of the same resource
            // becomes the closing paragraph further down.
            string textString = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectComment"), ref LanguageResources)[0];
            double blockHeight = pageHeight * 0.1 * HeightScale;

            StackPanel sp = new StackPanel();
            sp.Width = pageWidth * WidthScale;
            sp.Height = blockHeight;
            sp.HorizontalAlignment = HorizontalAlignment.Center;

            TextBlock tb = new TextBlock();
            tb.Height = blockHeight;
            tb.Width = panel.Width;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily01;
            tb.FontWeight = ToFontWeight(Fonts.TextStyle01);
            tb.FontStyle = ToFontStyle(Fonts.TextStyle01);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Top;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            tb.Text = textString;
            tb.LineHeight = LineSpacing * FontScale;
            tb.TextAlignment = TextAlignment.Justify;
            sp.Children.Add(tb);
            panel.Children.Add(sp);

            Grid table = new Grid();
            table.Width = pageWidth * WidthScale;
            // Base widths in layout units for the label column and the three number columns; each
            // is multiplied by the uncapped ScaleX below.
            double[] columnWidths = new double[] { 150d, 70d, 40d, 60d };
            foreach (double columnWidth in columnWidths)
            {
                ColumnDefinition column = new ColumnDefinition();
                // A base width of 150 with a ScaleX of 1.2 gives a 180-unit column.
                column.Width = new GridLength(columnWidth * ScaleX);
                table.ColumnDefinitions.Add(column);
            }

            // Row starts at -1 so the increment gives 0 for the heading row; after the ten data
            // rows it ends at 10.
            int row = -1;
            table.RowDefinitions.Add(new RowDefinition());
            row++;

            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            frame.Width = pageWidth * WidthScale;
            frame.Height = pageHeight * 0.4 * HeightScale;
            frame.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill lets the Viewbox stretch the table to the frame's width and height without
            // keeping its aspect ratio.
            viewbox.Stretch = Stretch.Fill;

            // The top heading supplies four labels, one per column, and the left heading supplies
            // ten row labels, indexed by col and i below.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectTopHead"), ref LanguageResources);
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectLeftHead"), ref LanguageResources);
            // The three arrays run in parallel: index i holds the angle, orb and strength printed
            // on data row i+1, e.g. row 2 shows 120, 6, 3.
            int[] angles = new int[] { 0, 120, 60, 40, 135, 180, 90, 45, 72, 150 };
            int[] orbs = new int[] { 15, 6, 6, 1, 1, 15, 6, 1, 1, 1 };
            int[] strengths = new int[] { 10, 3, 3, 1, 1, 10, 3, 1, 1, 1 };

            TextBlock cell;
            for (int col = 0; col < 4; col++)
            {
                cell = CreateAspectCell(GlobalState.DefaultScheme.ThemeColor03, HeaderFontSize, Fonts.TextFamily08,
                    ToFontWeight(Fonts.TextStyle08), ToFontStyle(Fonts.TextStyle08), row, col);
                // Only the label column is left-aligned with a CellMargin indent; the number
                // columns are centered.
                if (col == 0)
                {
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.Margin = new Thickness(CellMargin, 0d, 0d, 0d);
                }
                else
                {
                    cell.HorizontalAlignment = HorizontalAlignment.Center;
                }
                cell.Text = Latitudes[col];
                table.Children.Add(cell);
            }

            for (int i = 0; i < 10; i++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;

                cell = CreateAspectCell(GlobalState.DefaultScheme.ThemeColor10, SmallFontSize2, Fonts.TextFamily05,
                    ToFontWeight(Fonts.TextStyle05), ToFontStyle(Fonts.TextStyle05), row, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(CellMargin, 0d, 0d, 0d);
                cell.Text = HeaderTexts[i];
                table.Children.Add(cell);

                // values[col - 1] maps table columns 1, 2 and 3 to angle, orb and strength.
                int[] values = new int[] { angles[i], orbs[i], strengths[i] };
                for (int col = 1; col < 4; col++)
                {
                    cell = CreateAspectCell(GlobalState.DefaultScheme.ThemeColor10, CellFontSize, Fonts.TextFamily25,
                        ToFontWeight(Fonts.TextStyle05), ToFontStyle(Fonts.TextStyle05), row, col);
                    cell.HorizontalAlignment = HorizontalAlignment.Center;
                    cell.Text = values[col - 1].ToString();
                    table.Children.Add(cell);
                }
            }

            Border border = new Border();
            // Without ShowBorder the Border keeps its default settings and just wraps the table.
            if (ShowBorder)
            {
                border.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            int lastColumn = 3;
            // The rule helpers receive the table, a row span of row + 1 (11 rows) and the column
            // count; ruleRows is a one-element array holding row index 0.
            AddVerticalRules(ref table, 0, row + 1, lastColumn);
            int[] ruleRows = new int[1];
            AddRowRules(ref table, ruleRows, lastColumn + 1, 1);
            AddRangeRowRules(ref table, 1, lastColumn + 1, row);
            border.Child = table;
            viewbox.Child = border;
            frame.Children.Add(viewbox);
            panel.Children.Add(frame);

            // The leading blank lines become two empty entries after the split; while
            // OverflowState is 0 the loop below skips them.
            string comment = "\r\n\r\n" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectComment"), ref LanguageResources)[1];
            blockHeight = pageHeight * 0.5 * HeightScale;
            sp = new StackPanel();
            sp.Width = pageWidth * WidthScale;
            sp.Height = blockHeight;
            sp.HorizontalAlignment = HorizontalAlignment.Center;
            // ResetMeasure clears the fitting state left by earlier sections before this paragraph
            // is measured.
            ResetMeasure();

            tb = new TextBlock();
            tb.Height = blockHeight;
            tb.Width = panel.Width;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.TextAlignment = TextAlignment.Justify;
            tb.FontWeight = ToFontWeight(Fonts.TextStyle01);
            tb.FontStyle = ToFontStyle(Fonts.TextStyle01);

            string[] content = comment.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            textString = "";
            for (int i = 0; i < content.Length; i++)
            {
                string str = content[i];
                // Empty lines are dropped only while OverflowState is 0; otherwise they are
                // counted in EmptyLineCount and passed on with an empty textString.
                if (OverflowState == 0 && content[i] == "")
                {
                    continue;
                }
                if (str.Length == 0)
                {
                    EmptyLineCount++;
                }
                if (str.Length > 0)
                {
                    // AppendFittedLine measures the line against the block height using the full
                    // page width times ScaleX, and writes the text to render into textString.
                    AppendFittedLine(pageWidth * ScaleX, blockHeight, str + "\r\n", LineSpacing2, out textString, ref OverflowState, content.Length);
                }
                else
                {
                    textString = "";
                }
                // Runs use a line height three units below LineSpacing, scaled by FontScale, and
                // AppendRuns adds them to tb.
                TextLayout.AppendRuns(textString, str, Fonts.TextFamily01.Source, SmallFontSize2, (LineSpacing - 3) * FontScale, GlobalState.DefaultScheme.ThemeColor27, tb);
            }
            sp.Children.Add(tb);
            panel.Children.Add(sp);
            Page.Children.Add(panel);
        }

        /// <summary>
        /// Sets colour, font and grid position and centers the cell vertically; callers set
        /// horizontal alignment, margin and text, and add the cell to the table.
        /// </summary>
        private TextBlock CreateAspectCell(Color color, double fontSize, FontFamily family, FontWeight weight, FontStyle style, int row, int column)
        {
            TextBlock cell = new TextBlock();
            cell.Foreground = new SolidColorBrush(color);
            cell.FontSize = fontSize;
            cell.FontFamily = family;
            cell.FontWeight = weight;
            cell.FontStyle = style;
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, column);
            cell.VerticalAlignment = VerticalAlignment.Center;
            return cell;
        }

        /// <summary>
        /// The title is the first segment of the same resource whose second segment
        /// PrintYogaKarakas uses as its body.
        /// </summary>
        private void PrintYogaKarakasTitle(double left, double top, double right, double bottom, double pageWidth, double pageHeight)
        {
            string[] content;

            content = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnYogaKarakas"), ref LanguageResources);

            AddStretchedTitle(content[0], left, top, right, bottom, pageWidth, pageHeight);
        }

        private void PrintYogaKarakas(double left, double top, double right, double bottom, double pageWidth, double pageHeight)
        {
            int jj;
            string textString;
            // breadTextEmpty turns true once spacing has been increased; an overflow after that
            // steps back by one and ends the search.
            bool breadTextEmpty = false;
            // usedHeight keeps the value from the last non-empty line measured, which the outer
            // loop compares against BlockHeight2.
            double usedHeight = 0d;

            string[] content;

            SetupColumnLayout(left, top, right, bottom, pageWidth, pageHeight);

            // The body text is split into lines here, so each line is fitted and appended on its
            // own.
            content = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnYogaKarakas"), ref LanguageResources)[1].Split(new string[] { "\r\n" }, StringSplitOptions.None);
            PredictionFont = Fonts.TextFamily02;
            ResetMeasure();

            // CreatePredictionBlock takes its width from ContentPanel, so SetupColumnLayout must
            // run before it.
            PredictionBlock = CreatePredictionBlock();

            // Fitting search over LineSpacing. Each pass measures all lines into PredictionBlock.
            // Overflow shrinks the spacing and spare room grows it, until the text about fills
            // BlockHeight2.
            while (true)
            {
                for (int i = 0; i < content.Length; i++)
                {
                    string str = content[i];
                    if (OverflowState == 0 && content[i] == "")
                    {
                        continue; // This is not an else statment.
                    }
                    if (str.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    if (str.Length > 0)
                    {
                        usedHeight = AppendFittedLine(pageWidth * ScaleX, BlockHeight2, str + "\r\n", LineSpacing2, out textString, ref OverflowState, content.Length);
                    }
                    else
                    {
                        textString = "";
                    }
                    jj = TextLayout.AppendRuns(textString, str, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                    // AppendRuns returns how many characters it placed; anything left over means
                    // the line did not fit at the current spacing.
                    str = str.Substring(jj);
                    if (str.Length > 0)
                    {
                        // An overflow after growing means the previous spacing was the largest
                        // that fit, so LineSpacing steps back and OverflowState 100 ends both
                        // loops.
                        if (breadTextEmpty)
                        {
                            LineSpacing--;
                            OverflowState = 100;
                            break;
                        }
                        // Spacing will not go below 1; at that point the search stops and accepts
                        // the overflow.
                        if (LineSpacing <= 1)
                        {
                            OverflowState = 100;
                            break;
                        }
                        LineSpacing--;
                        i = -1;
                        ResetMeasure();
                    }
                }
                // The search stops once the text is within 30 units of BlockHeight2; with a
                // BlockHeight2 of 600, a usedHeight of 520 grows spacing and retries, while 575
                // stops.
                if (!(usedHeight < BlockHeight2 - 30d) || OverflowState == 100)
                {
                    break;
                }
                breadTextEmpty = true;
                LineSpacing++;
                ResetMeasure();
            }

            // The search filled PredictionBlock with runs from every trial pass. Measurements are
            // reset and a new block is built so only one copy of the text, at the final spacing,
            // reaches the page.
            ResetMeasure();
            // SectionStack is replaced as well, so only the final block is added to ContentPanel.
            SectionStack = new StackPanel();
            PredictionBlock = CreatePredictionBlock();

            for (int i = 0; i < content.Length; i++)
            {
                string str = content[i];
                // Empty lines are kept here if the search ended with OverflowState at 100, which
                // can change spacing compared with the measured passes.
                if (OverflowState == 0 && content[i] == "")
                {
                    continue; // This is not an else statment.
                }
                if (str.Length == 0)
                {
                    EmptyLineCount++;
                }
                if (str.Length > 0)
                {
                    AppendFittedLine(pageWidth * ScaleX, BlockHeight2, str + "\r\n", LineSpacing2, out textString, ref OverflowState, content.Length);
                }
                else
                {
                    textString = "";
                }
                jj = TextLayout.AppendRuns(textString, str, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                str = str.Substring(jj);
            }
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // LineSpacing goes back to 22 so later sections begin their own search from that value
            // instead of the one fitted here.
            LineSpacing = 22;
        }

        private TextBlock CreatePredictionBlock()
        {
            // Only weight and style are set on the block; font family, size, line height and
            // colour come with each run from AppendRuns.
            TextBlock tb = new TextBlock();
            tb.Height = BlockHeight2;
            tb.Width = ContentPanel.Width;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.TextAlignment = TextAlignment.Justify;
            tb.FontWeight = ToFontWeight(Fonts.TextStyle02);
            tb.FontStyle = ToFontStyle(Fonts.TextStyle02);
            return tb;
        }
    }
}

/*
 * Lays out printed pages of remedy content: two text sections (the RemSadeSati text with shlokas
 * inserted, and the RemHowToWearStone text), a title line, and a per-planet gemstone table. Each
 * text section first runs a fitting loop that measures every line into a throwaway TextBlock,
 * lowering LineSpacing on overflow and raising it when enough height is left over. It then
 * rebuilds the block at the settled spacing and attaches it through SectionStack and ContentPanel
 * to Page. The sections share the control's mutable fields (LineSpacing, OverflowState,
 * PredictionBlock, SectionStack, EmptyLineCount), and ResetMeasure runs before every measuring and
 * final pass. The table is a scaled WPF Grid placed in a Viewbox.
 */
#region Using Directives

using System.Text;
using System.Resources;
using System.Drawing;
using System.Drawing.Printing;
using System.Printing;
using System.Timers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;

#endregion


namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Fits the text by adjusting LineSpacing. On each overflow the spacing drops by one and
        /// the scan restarts from the first line. If any shrinking was needed and more than 30
        /// units of BlockHeight2 stay unused, it rises by one per pass until a line overflows, then
        /// steps back. Example: overflow at 22 drops it to 21. At 21 everything fits with
        /// usedHeight 450 of 500, and 450 &lt; 470, so 22 is tried again. That overflows, so it
        /// settles on 21 with OverflowState 100.
        /// </summary>
        private void RenderSadeSati(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            SetupColumnLayout(left, right, top, bottom, pageWidth, pageHeight);
            string fittedText;
            int consumed = 0;
            // Only element 0 of the expanded template is used as the body text.
            string text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemSadeSati"), ref LanguageResources)[0];
            PredictionFont = Fonts.TextFamily11;
            // Trailing CRLF pairs are removed so Split yields no empty trailing lines;
            // "A\r\nB\r\n\r\n" becomes "A\r\nB", giving two lines.
            while (text.EndsWith("\r\n"))
            {
                text = text.Substring(0, text.Length - 2);
            }
            // ResetMeasure precedes every measuring pass and the final pass, here and after each
            // spacing change.
            ResetMeasure();
            string[] lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string line = "";

            // This block only collects text while measuring; it is replaced before the final pass
            // and never attached to the page.
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            int shlokaIndex = 0;
            double usedHeight = 0d;
            // fitsFirstPass stays true only if no line overflowed at the starting spacing; growing
            // turns true once the loop switches from shrinking to loosening.
            bool fitsFirstPass = true;
            bool growing = false;
            while (true)
            {
                // Set when overflow ends a pass; it makes the for loop exit after the inner loop
                // breaks.
                bool abandoned = false;
                for (int i = 0; i < lines.Length; i++)
                {
                    line = lines[i];
                    // While OverflowState is 0, empty lines are skipped. Once it is nonzero
                    // (AppendFittedLine takes it by ref, and overflow sets 100), they are kept,
                    // counted, and passed on with empty text.
                    if (OverflowState != 0 || lines[i] != "")
                    {
                        if (line.Length == 0)
                        {
                            EmptyLineCount++;
                        }
                        // A marker line is replaced as a whole by the shloka it names.
                        if (lines[i].Contains("<Shloka("))
                        {
                            // Only the single character after "<Shloka(" is read, so "<Shloka(3)>"
                            // gives 3 and selects element 2 of the RemSadeSatiShloka list. Indices
                            // above 9 cannot be written this way.
                            shlokaIndex = Convert.ToInt32(lines[i].Substring(lines[i].IndexOf("<Shloka(") + 8, 1));
                            line = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemSadeSatiShloka"), ref LanguageResources)[shlokaIndex - 1];
                            // While measuring, a shloka only contributes height through
                            // AppendFittedLine; it is never checked for leftover text.
                            usedHeight = AppendFittedLine(pageWidth * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                        }
                        else
                        {
                            // Every path through this loop ends in break, so it runs once per line
                            // and only gives the overflow handling a place to break from.
                            while (true)
                            {
                                if (line.Length > 0)
                                {
                                    // The CRLF removed by Split is added back so the measured text
                                    // ends with a line break.
                                    usedHeight = AppendFittedLine(pageWidth * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    fittedText = "";
                                }
                                // AppendLines returns how many characters of line it placed into
                                // PredictionBlock; whatever remains after the Substring is text
                                // that did not fit.
                                consumed = TextLayout.AppendLines(fittedText, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                line = line.Substring(consumed);
                                if (line.Length <= 0)
                                {
                                    break;
                                }
                                // An overflow while growing means the previous spacing was the
                                // largest that fits, so it steps back one and stops.
                                if (growing)
                                {
                                    LineSpacing--;
                                    OverflowState = 100;
                                    abandoned = true;
                                    break;
                                }
                                fitsFirstPass = false;
                                // Spacing is not lowered below 1; at that floor the text is left
                                // overflowing with OverflowState 100.
                                if (LineSpacing <= 1)
                                {
                                    OverflowState = 100;
                                    abandoned = true;
                                    break;
                                }
                                LineSpacing--;
                                // Restart measurement from the top with the tighter spacing.
                                // i = -1 becomes 0 after the for loop's increment, so the scan
                                // starts again at line 0.
                                i = -1;
                                ResetMeasure();
                                break;
                            }
                            // Carries the abandon out of the for loop so no further lines are
                            // measured in this pass.
                            if (abandoned)
                            {
                                break;
                            }
                        }
                    }
                }
                // Stops when the text fit at the starting spacing, when 30 units or less of
                // BlockHeight2 remain unused, or when overflow ended a pass; otherwise spacing
                // grows by one and the text is measured again.
                if (fitsFirstPass || !(usedHeight < BlockHeight2 - 30d) || OverflowState == 100)
                {
                    break;
                }
                growing = true;
                LineSpacing++;
                ResetMeasure();
            }

            // Final pass: the measurement block is dropped and the text is laid out again at the
            // settled LineSpacing. OverflowState keeps its value from measuring, which decides
            // whether empty lines are kept.
            ResetMeasure();
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            for (int i = 0; i < lines.Length; i++)
            {
                line = lines[i];
                if (OverflowState != 0 || lines[i] != "")
                {
                    if (line.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    if (lines[i].Contains("<Shloka("))
                    {
                        shlokaIndex = Convert.ToInt32(lines[i].Substring(lines[i].IndexOf("<Shloka(") + 8, 1));
                        line = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemSadeSatiShloka"), ref LanguageResources)[shlokaIndex - 1];
                        // In the final pass shlokas are drawn through AddHeading rather than
                        // appended to PredictionBlock.
                        AddHeading(line, pageWidth * ScaleX, left, top, pageWidth, pageHeight);
                    }
                    else
                    {
                        if (line.Length > 0)
                        {
                            usedHeight = AppendFittedLine(pageWidth * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                        }
                        else
                        {
                            fittedText = "";
                        }
                        // Same call as while measuring, now with the settled LineSpacing, so this
                        // block's text is what reaches the page.
                        consumed = TextLayout.AppendLines(fittedText, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        line = line.Substring(consumed);
                    }
                }
            }
            // Attach order: block into SectionStack, SectionStack into ContentPanel, ContentPanel
            // onto Page.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // Resets spacing to 22 so the next section starts its fitting from that value,
            // whatever this section settled on.
            LineSpacing = 22;
        }

        /// <summary>
        /// Prints element 1 of the expanded RemediesOptNm list as a stretched title; this section
        /// has no body text.
        /// </summary>
        private void RenderRemediesOption(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            string optionNames = LanguageResources.GetString("RemediesOptNm");
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(optionNames, ref LanguageResources)[1], left, right, top, bottom, pageWidth, pageHeight);
        }

        /// <summary>
        /// Uses the same fit-then-render scheme as RenderSadeSati, with TextFamily02, BodyFontSize
        /// and no shloka markers. Here growth does not require an earlier shrink, so text that fits
        /// at the starting spacing with more than 30 units spare is still loosened until a line
        /// overflows.
        /// </summary>
        private void RenderWearStone(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            SetupColumnLayout(left, right, top, bottom, pageWidth, pageHeight);
            string text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemHowToWearStone"), ref LanguageResources)[0];
            while (text.EndsWith("\r\n"))
            {
                text = text.Substring(0, text.Length - 2);
            }
            PredictionFont = Fonts.TextFamily02;
            ResetMeasure();
            string[] lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string line = "";
            string fittedText = "";

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);

            int consumed = 0;
            double usedHeight = 0d;
            bool growing = false;
            while (true)
            {
                // The index is managed by hand so the overflow path can set it to 0 and continue
                // without passing the increment.
                int i = 0;
                while (i < lines.Length)
                {
                    line = lines[i];
                    if (OverflowState != 0 || lines[i] != "")
                    {
                        if (line.Length == 0)
                        {
                            EmptyLineCount++;
                        }
                        if (line.Length > 0)
                        {
                            // As in RenderSadeSati, CRLF is added back and usedHeight takes the
                            // value returned by AppendFittedLine; the last such value is what the
                            // slack test below compares.
                            usedHeight = AppendFittedLine(pageWidth * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                        }
                        else
                        {
                            fittedText = "";
                        }
                        consumed = TextLayout.AppendLines(fittedText, line, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        line = line.Substring(consumed);
                        // Leftover text means this line did not fit. Shrink the spacing and rescan
                        // from line 0. The continue skips the increment, so the scan truly
                        // restarts at index 0.
                        if (line.Length > 0)
                        {
                            // An overflow after loosening steps back to the last spacing that fit
                            // and ends fitting.
                            if (growing)
                            {
                                LineSpacing--;
                                OverflowState = 100;
                                // This break leaves only the loop over lines; the OverflowState ==
                                // 100 test below then ends the outer loop.
                                break;
                            }
                            if (LineSpacing <= 1)
                            {
                                OverflowState = 100;
                                break;
                            }
                            LineSpacing--;
                            i = 0;
                            ResetMeasure();
                            continue;
                        }
                    }
                    i++;
                }
                // Stops once 30 units or less of BlockHeight2 remain unused or a pass overflowed;
                // otherwise one more unit of spacing is tried.
                if (!(usedHeight < BlockHeight2 - 30d) || OverflowState == 100)
                {
                    break;
                }
                growing = true;
                LineSpacing++;
                ResetMeasure();
            }

            // Final layout at the settled spacing, into a fresh block with fixed height
            // BlockHeight2.
            ResetMeasure();
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);
            for (int i = 0; i < lines.Length; i++)
            {
                line = lines[i];
                if (OverflowState != 0 || lines[i] != "")
                {
                    if (line.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    if (line.Length > 0)
                    {
                        usedHeight = AppendFittedLine(pageWidth * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                    }
                    else
                    {
                        fittedText = "";
                    }
                    consumed = TextLayout.AppendLines(fittedText, line, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    line = line.Substring(consumed);
                }
            }
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // Resets spacing to 22 for the next section, as RenderSadeSati does.
            LineSpacing = 22;
        }

        /// <summary>
        /// Builds a 10-row by 8-column gemstone table, a header row and then one row per planet 0
        /// to 8, from arrays filled by DallaRa.Remedies. The grid sits in a Viewbox with
        /// Stretch.Fill, so it is stretched to the container's page-scaled width and height.
        /// </summary>
        private void RenderStoneTable(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            double offsetLeft = ScaleHorizontal(left);
            double offsetTop = ScaleVertical(top);
            double scale = ScaleX;
            // Font sizes scale by the smaller of ScaleX and ScaleY, so text never outgrows the tighter
            // of the two axes.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // The int cast truncates: with scale 0.9 and BaseSize + Padding equal to 12, 10.8
            // becomes 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            string[] stoneWeights = null;
            byte[] metalIds = null, fingerIds = null, dayIds = null, timeIds = null;
            DallaRa.Remedies remedies = new DallaRa.Remedies();
            // Both calls fill the arrays passed by ref. Each array is indexed by planet 0 to 8
            // below, and the byte ids index the lookup arrays.
            remedies.CallHowToWearStone0Calc(ref stoneWeights, ref metalIds, ref fingerIds, ref dayIds, ref timeIds);
            byte[][] nakshatraIds = null;
            remedies.CallHowToWearStone1Calc(ref nakshatraIds);
            string nakshatras = "";

            Grid table = new Grid();
            table.Width = pageWidth * WidthScale;
            table.Height = pageHeight * HeightScale;
            // Eight fixed column widths, each scaled by ScaleX. Column 7 is widest because it holds
            // three joined nakshatra names.
            double[] columnWidths = { 70d, 60d, 40d, 60d, 70d, 80d, 60d, 200d };
            foreach (double columnWidth in columnWidths)
            {
                ColumnDefinition column = new ColumnDefinition();
                column.Width = new GridLength(columnWidth * ScaleX);
                table.ColumnDefinitions.Add(column);
            }

            // row starts at -1 and is incremented after each RowDefinition is added, so it always
            // names the last row; after the planet loop it is 9.
            int row = -1;
            table.RowDefinitions.Add(new RowDefinition());
            row++;

            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // Left and top margins are scaled page offsets; right and bottom are passed as given.
            container.Margin = new Thickness(offsetLeft, offsetTop, right, bottom);
            container.Width = pageWidth * WidthScale;
            container.Height = pageHeight * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;

            // Latitudes is reused to hold header labels. From tRemStoneFinger, element 0 heads
            // column 0 and elements 1 to 5 head columns 2 to 6.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRemStoneFinger"), ref LanguageResources);
            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);

            AddStoneCell(table, row, 0, Latitudes[0], HeaderFontSize, Fonts.TextFamily08, GetFontWeight(Fonts.TextStyle08), GetFontStyle(Fonts.TextStyle08), GlobalState.DefaultScheme.ThemeColor03);
            for (byte column = 2; column < 7; column++)
            {
                AddStoneCell(table, row, column, Latitudes[column - 1], HeaderFontSize, Fonts.TextFamily08, GetFontWeight(Fonts.TextStyle08), GetFontStyle(Fonts.TextStyle08), GlobalState.DefaultScheme.ThemeColor03);
            }

            // The second label list fills the two remaining header cells: element 1 heads column 1
            // and element 2 heads column 7.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRemStoneNakshatra"), ref LanguageResources);
            AddStoneCell(table, row, 1, Latitudes[1], HeaderFontSize, Fonts.TextFamily08, GetFontWeight(Fonts.TextStyle08), GetFontStyle(Fonts.TextStyle08), GlobalState.DefaultScheme.ThemeColor03);
            AddStoneCell(table, row, 7, Latitudes[2], HeaderFontSize, Fonts.TextFamily08, GetFontWeight(Fonts.TextStyle08), GetFontStyle(Fonts.TextStyle08), GlobalState.DefaultScheme.ThemeColor03);

            for (byte planet = 0; planet < 9; planet++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                AddStoneCell(table, row, 0, StoneNames[planet], LabelFontSize, Fonts.TextFamily03, GetFontWeight(Fonts.TextStyle03), GetFontStyle(Fonts.TextStyle03), GlobalState.DefaultScheme.ThemeColor05);
                // PlanetNames is read from index 1, so planet 0 shows PlanetNames[1].
                AddStoneCell(table, row, 1, PlanetNames[planet + 1], SmallFontSize2, Fonts.TextFamily05, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), GlobalState.DefaultScheme.ThemeColor10);
                AddStoneCell(table, row, 2, stoneWeights[planet], CellFontSize, Fonts.TextFamily25, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), GlobalState.DefaultScheme.ThemeColor10);
                // Columns 3 to 6 map each planet's byte id through a lookup array: metal ids into
                // akry, finger ids into Ranks, day ids into DayNames, time ids into aksa.
                AddStoneCell(table, row, 3, akry[metalIds[planet]], SmallFontSize2, Fonts.TextFamily05, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), GlobalState.DefaultScheme.ThemeColor10);
                AddStoneCell(table, row, 4, Ranks[fingerIds[planet]], SmallFontSize2, Fonts.TextFamily05, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), GlobalState.DefaultScheme.ThemeColor10);
                AddStoneCell(table, row, 5, DayNames[dayIds[planet]], SmallFontSize2, Fonts.TextFamily05, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), GlobalState.DefaultScheme.ThemeColor10);
                AddStoneCell(table, row, 6, aksa[timeIds[planet]], SmallFontSize2, Fonts.TextFamily05, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), GlobalState.DefaultScheme.ThemeColor10);

                nakshatras = string.Empty;
                // Each planet has exactly three nakshatras, joined as "A<separatorText> B<separatorText> C", with no
                // separator after the third.
                for (byte index = 0; index < 3; index++)
                {
                    nakshatras += NakshatraNames3[nakshatraIds[planet][index]];
                    if (index < 2)
                    {
                        nakshatras = string.Concat(nakshatras, separatorText, " ");
                    }
                }
                AddStoneCell(table, row, 7, nakshatras, SmallFontSize2, Fonts.TextFamily05, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), GlobalState.DefaultScheme.ThemeColor10);
            }

            if (BordersEnabled)
            {
                Border border = new Border();
                border.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
                int lastColumn = 7;
                // row + 1 is the row count, 10, so the vertical rules are requested over all rows
                // up to column 7.
                AddVerticalRules(ref table, 0, row + 1, lastColumn);
                // ruleRows holds a single 0, so AddRowRules is given only the header row, and
                // AddRangeRowRules is given rows 1 through row.
                int[] ruleRows = new int[1];
                AddRowRules(ref table, ruleRows, lastColumn + 1, 1);
                AddRangeRowRules(ref table, 1, lastColumn + 1, row);
                // With borders on, the table goes into a rounded 1-unit Border before the Viewbox;
                // otherwise it goes into the Viewbox directly.
                border.Child = table;
                viewbox.Child = border;
            }
            else
            {
                viewbox.Child = table;
            }
            container.Children.Add(viewbox);
            Page.Children.Add(container);
        }

        /// <summary>
        /// Adds one left-aligned, vertically centred text cell to the table at the given row and
        /// column. The left margin BorderPadLeft keeps the text off the cell's left rule.
        /// </summary>
        private void AddStoneCell(Grid table, int row, int column, string text, double fontSize, System.Windows.Media.FontFamily family, FontWeight weight, System.Windows.FontStyle style, System.Windows.Media.Color color)
        {
            TextBlock cell = new TextBlock();
            cell.FontSize = fontSize;
            cell.FontFamily = family;
            cell.FontWeight = weight;
            cell.FontStyle = style;
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, column);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
            cell.VerticalAlignment = VerticalAlignment.Center;
            // Each cell gets its own SolidColorBrush built from the Color passed in.
            cell.Foreground = new SolidColorBrush(color);
            cell.Text = text;
            table.Children.Add(cell);
        }
    }
}

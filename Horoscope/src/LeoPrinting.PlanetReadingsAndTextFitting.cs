/*
 * Lays out horoscope prediction text for printing in this control, page by page. The Fit and
 * Measure helpers put a text into the hidden MeasureBox and MeasureText controls and force a
 * layout pass. From that they work out how many wrapped lines fit the given height, and they
 * return the fitted text and the height used, set the static HasMoreText flag and update a ref
 * line index that holds 100 after a cut. The Render methods each call
 * DallaRa.Prediction.GetReading and then read the shared global gPredictionText, so each reading
 * must be consumed before the next call. Each paragraph goes through AppendFittedLine and
 * TextLayout.AppendLines, with FinishPageAndStart opening a new page while text is left over.
 * OverflowState, EmptyLineCount and PredictionBlock are shared across these calls, and the two tag
 * parsers strip inline markup from a string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Fits the start of a text block into the space left on the current page. The hidden
        /// MeasureBox is filled to find the last visible wrapped line, and MeasureText is filled with the
        /// same text to get the line height the page will use. Returns the height taken, and sets
        /// HasMoreText to false when not all lines fit.
        /// </summary>
        private double FitFirstLines(double width, double height, double fontSize, string text, double spacing, out string fittedText, ref int startLine, int lineCount)
        {
            // The box height caps how many wrapped lines can be visible, so
            // GetLastVisibleLineIndex below reports the last line that lies inside this height.
            this.MeasureBox.Height = height;
            // MeasureBox is 8 wider than MeasureText here and in FitRemainingLines and
            // MeasureWholeText, but not in FitRemainingLinesSpaced, where both get the same width.
            this.MeasureBox.Width = width + 8.0;
            this.MeasureBox.FontFamily = this.PredictionFont;
            this.MeasureBox.FontSize = fontSize;
            this.MeasureBox.TextWrapping = TextWrapping.Wrap;
            // With the scroll bar disabled no bar takes width from the text, so the box wraps at
            // its full width.
            this.MeasureBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.MeasureBox.TextAlignment = TextAlignment.Justify;
            // AppendText adds to what is already in the box, so line indices count from the first
            // text appended since the last Clear. startLine tells the cut branch where this call's
            // lines begin within that total.
            this.MeasureBox.AppendText(text);
            this.MeasureText.Height = height;
            this.MeasureText.Width = width;
            // A fixed LineHeight gives every line the same height, so the number of lines that fit
            // is simply the height divided by LineHeight.
            this.MeasureText.LineHeight = (double)(this.LineSpacing * this.FontScale);
            this.MeasureText.FontFamily = this.PredictionFont;
            this.MeasureText.FontSize = fontSize;
            this.MeasureText.TextWrapping = TextWrapping.Wrap;
            this.MeasureText.TextAlignment = TextAlignment.Justify;
            this.MeasureText.Text += text;
            // UpdateLayout forces a layout pass so that the wrapping and visible-line index read
            // next match the new size, font and text, not the previous layout.
            this.DocumentHost.UpdateLayout();
            // Each counted empty line or spacer takes off half a line. With height 500, LineHeight
            // 20 and EmptyLineCount 3, the result is 25 − 1 = 24, floored to 24, minus 1, which
            // gives maxLine 23.
            int maxLine = (int)System.Math.Floor(this.MeasureText.Height / this.MeasureText.LineHeight - ((double)this.EmptyLineCount - 1.0) * 0.5) - 1;
            int lastLine = this.MeasureBox.GetLastVisibleLineIndex();
            // HasMoreText starts true and stays true when the whole text fits. It is set to false
            // only in the cut branch below.
            LeoPrinting.HasMoreText = true;
            fittedText = "";
            // The box reports a visible line past the usable limit, so the text has to be cut at
            // or before maxLine.
            if (lastLine > maxLine)
            {
                // An overflow of two or more lines gives up one extra line. With maxLine 23,
                // lastLine 26 becomes 22, and lastLine 24 becomes 23.
                if (lastLine - maxLine >= 2)
                {
                    lastLine = maxLine - 1;
                }
                else
                {
                    lastLine = maxLine;
                }
                LeoPrinting.HasMoreText = false;
                // The fitted text is rebuilt from the box's wrapped lines, so it breaks exactly
                // where the box wrapped it.
                for (int line = startLine; line <= lastLine; line++)
                {
                    fittedText += this.MeasureBox.GetLineText(line);
                }
                // 100 marks a cut. The render loops compare OverflowState with 100 to decide
                // whether to finish the page.
                startLine = 100;
            }
            else
            {
                // When everything fits, the text is returned unchanged and startLine moves to the
                // last visible line, so the next call starts reading lines from there.
                fittedText = text;
                startLine = lastLine;
            }
            // Height taken is the lines kept times LineHeight, plus a margin of 10. With lastLine
            // 22 and LineHeight 20 that is 23 × 20 + 10 = 470.
            double usedHeight = (double)(lastLine + 1) * this.MeasureText.LineHeight + 10.0;
            // Every Fit and Measure method hides ToolbarPanel before returning.
            this.ToolbarPanel.Visibility = Visibility.Hidden;
            return usedHeight;
        }

        /// <summary>
        /// Works like FitFirstLines but always uses SmallFontSize2. Its line limit counts a full
        /// half line for each EmptyLineCount and has no −1. On a cut it restores HasMoreText when
        /// the kept lines make up the whole text, and its height has neither the extra line nor the
        /// margin of 10.
        /// </summary>
        private double FitRemainingLines(double width, double height, string text, double spacing, out string fittedText, ref int startLine, int lineCount)
        {
            this.MeasureBox.Height = height;
            this.MeasureBox.Width = width + 8.0;
            this.MeasureBox.FontFamily = this.PredictionFont;
            this.MeasureBox.FontSize = (double)this.SmallFontSize2;
            this.MeasureBox.TextWrapping = TextWrapping.Wrap;
            this.MeasureBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.MeasureBox.TextAlignment = TextAlignment.Justify;
            this.MeasureBox.AppendText(text);
            this.MeasureText.Height = height;
            this.MeasureText.Width = width;
            this.MeasureText.LineHeight = (double)(this.LineSpacing * this.FontScale);
            this.MeasureText.FontFamily = this.PredictionFont;
            this.MeasureText.FontSize = (double)this.SmallFontSize2;
            this.MeasureText.TextWrapping = TextWrapping.Wrap;
            this.MeasureText.TextAlignment = TextAlignment.Justify;
            this.MeasureText.Text += text;
            this.DocumentHost.UpdateLayout();
            // With height 500, LineHeight 20 and EmptyLineCount 2, the result is floor(25 − 1) =
            // 24. FitFirstLines gives 23 for the same numbers.
            int maxLine = (int)System.Math.Floor(this.MeasureText.Height / this.MeasureText.LineHeight - (double)this.EmptyLineCount * 0.5);
            int lastLine = this.MeasureBox.GetLastVisibleLineIndex();
            LeoPrinting.HasMoreText = true;
            fittedText = "";
            if (lastLine > maxLine)
            {
                // This branch is only reached with lastLine > maxLine, so the difference is at
                // least 1 and any overflow ends at maxLine − 1. For example, maxLine 24 and
                // lastLine 25 give 23.
                if (lastLine - maxLine >= 1)
                {
                    lastLine = maxLine - 1;
                }
                else
                {
                    lastLine = maxLine;
                }
                LeoPrinting.HasMoreText = false;
                for (int line = startLine; line <= lastLine; line++)
                {
                    fittedText += this.MeasureBox.GetLineText(line);
                }
                // If the kept lines add up to the full text length, the text counts as fully
                // placed and HasMoreText goes back to true, though startLine is still set to 100
                // below.
                if (fittedText.Length == text.Length)
                {
                    LeoPrinting.HasMoreText = true;
                }
                startLine = 100;
            }
            else
            {
                fittedText = text;
                startLine = lastLine;
            }
            // Height is lastLine times LineHeight, with no +1 and no margin. lastLine 23 with
            // LineHeight 20 gives 460.
            double usedHeight = (double)lastLine * this.MeasureText.LineHeight;
            this.ToolbarPanel.Visibility = Visibility.Hidden;
            return usedHeight;
        }

        /// <summary>
        /// Uses the same line limit, cut rule and height formula as FitFirstLines, but with
        /// SmallFontSize2. MeasureBox gets the same width as MeasureText, so both wrap in the same
        /// width.
        /// </summary>
        private double FitRemainingLinesSpaced(double width, double height, string text, double spacing, out string fittedText, ref int startLine, int lineCount)
        {
            this.MeasureBox.Height = height;
            this.MeasureBox.Width = width;
            this.MeasureBox.FontFamily = this.PredictionFont;
            this.MeasureBox.FontSize = (double)this.SmallFontSize2;
            this.MeasureBox.TextWrapping = TextWrapping.Wrap;
            this.MeasureBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.MeasureBox.TextAlignment = TextAlignment.Justify;
            this.MeasureBox.AppendText(text);
            this.MeasureText.Height = height;
            this.MeasureText.Width = width;
            this.MeasureText.LineHeight = (double)(this.LineSpacing * this.FontScale);
            this.MeasureText.FontFamily = this.PredictionFont;
            this.MeasureText.FontSize = (double)this.SmallFontSize2;
            this.MeasureText.TextWrapping = TextWrapping.Wrap;
            this.MeasureText.TextAlignment = TextAlignment.Justify;
            this.MeasureText.Text += text;
            this.DocumentHost.UpdateLayout();
            // Same limit as FitFirstLines: height 500, LineHeight 20 and EmptyLineCount 1 give
            // floor(25 − 0) − 1 = 24.
            int maxLine = (int)System.Math.Floor(this.MeasureText.Height / this.MeasureText.LineHeight - ((double)this.EmptyLineCount - 1.0) * 0.5) - 1;
            int lastLine = this.MeasureBox.GetLastVisibleLineIndex();
            LeoPrinting.HasMoreText = true;
            fittedText = "";
            if (lastLine > maxLine)
            {
                if (lastLine - maxLine >= 2)
                {
                    lastLine = maxLine - 1;
                }
                else
                {
                    lastLine = maxLine;
                }
                LeoPrinting.HasMoreText = false;
                for (int line = startLine; line <= lastLine; line++)
                {
                    fittedText += this.MeasureBox.GetLineText(line);
                }
                startLine = 100;
            }
            else
            {
                fittedText = text;
                startLine = lastLine;
            }
            double usedHeight = (double)(lastLine + 1) * this.MeasureText.LineHeight + 10.0;
            this.ToolbarPanel.Visibility = Visibility.Hidden;
            return usedHeight;
        }

        /// <summary>
        /// Measures a text from its first line in a freshly cleared box. The other Fit methods add
        /// to the text already in MeasureBox and MeasureText, but this one starts from empty.
        /// </summary>
        private double MeasureWholeText(double width, double height, string text, double spacing, out string fittedText)
        {
            this.MeasureBox.Clear();
            this.MeasureBox.Height = height;
            this.MeasureBox.Width = width + 8.0;
            this.MeasureBox.FontFamily = this.PredictionFont;
            this.MeasureBox.FontSize = (double)this.SmallFontSize2;
            this.MeasureBox.TextWrapping = TextWrapping.Wrap;
            this.MeasureBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.MeasureBox.TextAlignment = TextAlignment.Justify;
            this.MeasureBox.AppendText(text);
            // MeasureText is emptied and then given exactly this text, so no earlier text affects
            // the line count.
            this.MeasureText.Text = "";
            this.MeasureText.Height = height;
            this.MeasureText.Width = width;
            this.MeasureText.LineHeight = (double)(this.LineSpacing * this.FontScale);
            this.MeasureText.FontFamily = this.PredictionFont;
            this.MeasureText.FontSize = (double)this.SmallFontSize2;
            this.MeasureText.TextWrapping = TextWrapping.Wrap;
            this.MeasureText.TextAlignment = TextAlignment.Justify;
            this.MeasureText.Text = text;
            this.DocumentHost.UpdateLayout();
            int maxLine = (int)System.Math.Floor(this.MeasureText.Height / this.MeasureText.LineHeight) - 1;
            int lastLine = this.MeasureBox.GetLastVisibleLineIndex();
            LeoPrinting.HasMoreText = true;
            if (lastLine > maxLine)
            {
                // On overflow the cut is exactly at maxLine, with no extra line given up.
                lastLine = maxLine;
                LeoPrinting.HasMoreText = false;
            }
            fittedText = "";
            for (int line = 0; line <= lastLine; line++)
            {
                fittedText += this.MeasureBox.GetLineText(line);
            }
            // Lines kept times LineHeight plus a margin of 10. With lastLine 24 and LineHeight 20
            // that is 25 × 20 + 10 = 510.
            double usedHeight = (double)(lastLine + 1) * this.MeasureText.LineHeight + 10.0;
            this.ToolbarPanel.Visibility = Visibility.Hidden;
            return usedHeight;
        }

        /// <summary>
        /// Removes Bold and Font markup and returns the plain text. The input is cut at every
        /// "&lt;Bold&gt;", each piece is cleaned on its own, and the pieces are joined back
        /// together in order.
        /// </summary>
        private string ParseFontTags(string text)
        {
            string result = "";
            string tagName = "";
            string[] separators = new string[1];
            separators[0] = "<Bold>";
            // Splitting on "<Bold>" already removes those markers. StringSplitOptions.None keeps
            // empty pieces, which add nothing to the result.
            string[] parts = text.Split(separators, StringSplitOptions.None);
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Contains("<Font>"))
                {
                    // 7 is the length of "<Font><". The name runs up to the first "/>" in the
                    // piece, so a piece with "<Font>" must have "<Font><name/>" before any other
                    // "/>", or Substring throws. For example, "<Font><F1/>Hi</Font></Bold> x"
                    // gives name "F1" and the cleaned piece "Hi x".
                    tagName = parts[i].Substring(parts[i].IndexOf("<Font><") + 7, parts[i].IndexOf("/>") - parts[i].IndexOf("<Font><") - 7);
                    result += parts[i].ToString().Replace("<Bold>", "").Replace("</Bold>", "").Replace("<Font>", "").Replace("</Font>", "").Replace("<" + tagName + "/>", "");
                }
                else if (parts[i].Contains("</Bold>"))
                {
                    // A piece with only a closing Bold tag just loses that tag.
                    result += parts[i].ToString().Replace("<Bold>", "").Replace("</Bold>", "");
                }
                else
                {
                    // A piece without Font or closing Bold tags, such as text before the first
                    // "<Bold>", is kept as it is.
                    result += parts[i];
                }
            }
            return result;
        }

        /// <summary>
        /// Strips Style, Font, FontSize, Color and Align markup from text cut at "&lt;Split&gt;"
        /// markers and returns what remains. Each piece that has a Style tag is added to the
        /// result, and the later tag edits run on the whole result built so far.
        /// </summary>
        private string ParseStyleTags(string text)
        {
            string result = "";
            string tagValue = "";
            string[] separators = new string[1];
            separators[0] = "<Split>";
            string[] parts = text.Split(separators, StringSplitOptions.None);
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Contains("<Style="))
                {
                    // 7 is the length of "<Style="; only one character is read as the value.
                    // "<Style=2>" gives "2", but a two-character value would leave part of the tag
                    // in place.
                    tagValue = parts[i].Substring(parts[i].IndexOf("<Style=") + 7, 1);
                    result += parts[i].ToString().Replace("<Style=" + tagValue + ">", "");
                    if (parts[i].Contains("<Font>"))
                    {
                        // This reads the first "<Font><" in the accumulated result, not just in
                        // this piece, so a Font tag left over from an earlier piece would be the
                        // one found.
                        tagValue = result.Substring(result.IndexOf("<Font><") + 7, result.IndexOf("/>") - result.IndexOf("<Font><") - 7);
                        result = result.ToString().Replace("</Bold>", "").Replace("<Font>", "").Replace("</Font>", "").Replace("<" + tagValue + "/>", "");
                        // 10 is the length of "<FontSize=". The value runs to the first ">" in the
                        // result, so the FontSize tag must come before any other ">" still there.
                        // "<FontSize=12>Text" gives "12".
                        tagValue = result.Substring(result.IndexOf("<FontSize=") + 10, result.IndexOf(">") - result.IndexOf("<FontSize=") - 10);
                        result = result.ToString().Replace("<FontSize=" + tagValue + ">", "");
                    }
                    if (parts[i].Contains("<Color="))
                    {
                        // Color and Align values are read as one character after their 7-character
                        // prefixes, just like Style.
                        tagValue = result.Substring(result.IndexOf("<Color=") + 7, 1);
                        result = result.ToString().Replace("<Color=" + tagValue + ">", "");
                    }
                    if (parts[i].Contains("<Align="))
                    {
                        tagValue = result.Substring(result.IndexOf("<Align=") + 7, 1);
                        result = result.ToString().Replace("<Align=" + tagValue + ">", "");
                    }
                }
                else
                {
                    // Pieces without a Style tag are added verbatim, and any other tags in them
                    // stay.
                    result += parts[i];
                }
            }
            return result;
        }

        private void RenderPlanetInHouse(double left, double top, double right, double bottom, double scale, double gap)
        {
            // Index 0 of this table gives the section header. RenderPlanetReadings asks for
            // indices 1 to 9 for the per-planet headers.
            string tableKey = "Planet_in_House_Reading";
            string header = DallaRa.GlobalFunction.GetTable_Header(tableKey, this.ChartType, 0);
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            this.AddCenteredText(palette.TextFamily09, header, left, top, right, bottom, scale, gap);
        }

        /// <summary>
        /// Prints one block of readings for nine planets. Each planet gets a header, its planet
        /// reading, a half-line spacer, then a house reading (for the first three only, and never
        /// for ChartType 4) and another spacer. The pages are filled through AppendFittedLine and
        /// AppendLines.
        /// </summary>
        private void RenderPlanetReadings(double left, double top, double right, double bottom, double scale, double gap)
        {
            // The key is added only once, however many times this section is rendered.
            if (!this.RenderedKeys.Contains(this.CurrentKey))
            {
                this.RenderedKeys.Add(this.CurrentKey);
            }
            // When TryPrintEditedPrediction returns true, the edited text has been printed and
            // nothing is generated.
            if (this.TryPrintEditedPrediction(left, top, right, bottom, scale, gap))
            {
                return;
            }
            this.SetupColumnLayout(left, top, right, bottom, scale, gap);
            int consumed = 0;
            DallaRa.Prediction prediction = new DallaRa.Prediction();
            // Measuring state is reset before the first paragraph, so the Fit methods start from
            // the top of the page.
            this.ResetMeasure();
            this.SectionStack = new StackPanel();
            this.PredictionBlock = new System.Windows.Controls.TextBlock();
            // One TextBlock takes every paragraph and spacer of the section as inlines, and it is
            // added to the page only after the loop.
            this.PredictionBlock.Height = this.BlockHeight2;
            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
            this.PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            this.PredictionBlock.FontFamily = this.Fonts.TextFamily11;
            this.PredictionBlock.TextAlignment = TextAlignment.Justify;
            this.PredictionBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle11);
            this.PredictionBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle11);
            string remaining;
            string fitted;
            string[] lines;
            string readingKey;
            ushort house;
            string tableKey;
            System.Windows.Controls.TextBlock spacer;
            ThemePalette palette;
            // planet runs from 0 to 8, giving nine readings.
            for (byte planet = 0; planet < 9; planet++)
            {
                tableKey = "Planet_in_House_Reading";
                // Header index planet + 1 picks entries 1 to 9. Entry 0 is the section header.
                fitted = DallaRa.GlobalFunction.GetTable_Header(tableKey, this.ChartType, (byte)(planet + 1));
                palette = GlobalState.LoadFontSchemeWithCount();
                this.AddCenteredSection(fitted, (double)this.ScaleX * scale, palette.TextFamily04, left, right, scale, gap);
                // GetReading leaves its text in the global gPredictionText. That text is read
                // below, before the house reading overwrites it.
                prediction.GetReading((short)3, planet, this.ChartType);
                // Trailing line breaks are stripped only for indices 3 and up. For the first
                // three, the trailing breaks split into empty lines, which are laid out only while
                // OverflowState is not 0.
                if (planet > 2)
                {
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }
                }
                palette = GlobalState.LoadFontSchemeWithCount();
                // Any PredictionFontFamily other than 1 or 2 keeps whatever PredictionFont already
                // held.
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    this.PredictionFont = palette.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    this.PredictionFont = palette.TextFamily16;
                }
                string planetText = DallaRa.GlobalFunction.gPredictionText;
                string[] planetSeparators = new string[1];
                planetSeparators[0] = "\r\n";
                // StringSplitOptions.None keeps empty entries: "A\r\n\r\nB" gives "A", "", "B".
                lines = planetText.Split(planetSeparators, StringSplitOptions.None);
                for (int i = 0; i < lines.Length; i++)
                {
                    remaining = lines[i];
                    // Empty lines are skipped while OverflowState is 0 and laid out otherwise.
                    if (this.OverflowState != 0 || !(lines[i] == ""))
                    {
                        if (remaining.Length == 0)
                        {
                            // EmptyLineCount feeds the half-line term in the Fit methods' line
                            // limit, so each counted blank line lowers that limit.
                            this.EmptyLineCount++;
                        }
                        do
                        {
                            if (remaining.Length > 0)
                            {
                                // OverflowState is passed by ref, so the call can set the 100 cut
                                // marker that the break test below reads.
                                this.AppendFittedLine((double)this.ScaleX * scale, this.BlockHeight2, remaining + "\r\n", this.LineSpacing2, out fitted, ref this.OverflowState, lines.Length);
                            }
                            else
                            {
                                fitted = "";
                            }
                            // AppendLines returns how many characters of the paragraph were placed. That
                            // count decides what is carried over.
                            consumed = TextLayout.AppendLines(fitted, remaining, this.PredictionFont.Source, this.SmallFontSize2, (double)(this.LineSpacing * this.FontScale), GlobalState.DefaultScheme.ThemeColor27, this.PredictionBlock);
                            // Substring needs consumed to be no more than remaining's length. What
                            // is left is laid out on the next page in the same do loop.
                            remaining = remaining.Substring(consumed);
                            // Stops when the paragraph is used up, unless a cut was flagged and
                            // more lines follow. In that case the page is finished first and the
                            // loop then ends because remaining is empty.
                            if (remaining.Length <= 0 && (this.OverflowState != 100 || i >= lines.Length - 1))
                            {
                                break;
                            }
                            // Top and bottom are passed as 0 for the follow-on page.
                            this.FinishPageAndStart(left, 0.0, right, 0.0, scale, gap);
                        }
                        while (remaining.Length > 0);
                    }
                }
                // The spacer is an empty TextBlock with half the normal line height, which matches
                // the half line that EmptyLineCount takes off in the Fit methods.
                this.EmptyLineCount++;
                fitted = "";
                spacer = new System.Windows.Controls.TextBlock();
                spacer.FontSize = 6.0 * (double)this.FontScale;
                spacer.Text = fitted;
                spacer.LineHeight = (double)(this.LineSpacing * this.FontScale) / 2.0;
                spacer.Width = this.ContentPanel.Width;
                this.PredictionBlock.Inlines.Add(spacer);
                // For ChartType 4 no house reading is fetched, so gPredictionText is cleared and
                // the block below lays out nothing.
                if (this.ChartType != 4)
                {
                    if (planet == 0)
                    {
                        readingKey = "Sun_Reading";
                        // The sign difference between Rasi[1] and Rasi[0] is taken as a remainder
                        // by 12, and 1 is added. If the remainder lies in 0..11, the house number
                        // passed is 1 to 12.
                        house = (ushort)(CalculationHelpers.FloorRemainderFloat((float)(DallaRa.GlobalFunction.ActiveSet.Rasi[1] - DallaRa.GlobalFunction.ActiveSet.Rasi[0]), 12f) + 1f);
                        DallaRa.GlobalFunction.GetSunMoonMarsPrediction(readingKey, house, 1, this.ChartType);
                    }
                    else if (planet == 1)
                    {
                        readingKey = "Moon_Reading";
                        house = (ushort)(CalculationHelpers.FloorRemainderFloat((float)(DallaRa.GlobalFunction.ActiveSet.Rasi[2] - DallaRa.GlobalFunction.ActiveSet.Rasi[0]), 12f) + 1f);
                        DallaRa.GlobalFunction.GetSunMoonMarsPrediction(readingKey, house, 1, this.ChartType);
                    }
                    else if (planet == 2)
                    {
                        readingKey = "Mars_Reading";
                        house = (ushort)(CalculationHelpers.FloorRemainderFloat((float)(DallaRa.GlobalFunction.ActiveSet.Rasi[3] - DallaRa.GlobalFunction.ActiveSet.Rasi[0]), 12f) + 1f);
                        DallaRa.GlobalFunction.GetSunMoonMarsPrediction(readingKey, house, 1, this.ChartType);
                    }
                    else
                    {
                        // Index 3 and higher get no house reading. The cleared text splits into
                        // one empty line, which is skipped while OverflowState is 0.
                        DallaRa.GlobalFunction.gPredictionText = "";
                    }
                }
                else
                {
                    DallaRa.GlobalFunction.gPredictionText = "";
                }
                // Trailing breaks are always stripped from the house text, whichever planet it
                // belongs to.
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }
                // The font is chosen again because the scheme is loaded fresh before each text.
                palette = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    this.PredictionFont = palette.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    this.PredictionFont = palette.TextFamily16;
                }
                string houseText = DallaRa.GlobalFunction.gPredictionText;
                string[] houseSeparators = new string[1];
                houseSeparators[0] = "\r\n";
                lines = houseText.Split(houseSeparators, StringSplitOptions.None);
                for (int i = 0; i < lines.Length; i++)
                {
                    remaining = lines[i];
                    // Same paragraph handling as for the planet text above, using the same
                    // OverflowState and EmptyLineCount.
                    if (this.OverflowState != 0 || !(lines[i] == ""))
                    {
                        if (remaining.Length == 0)
                        {
                            this.EmptyLineCount++;
                        }
                        do
                        {
                            if (remaining.Length > 0)
                            {
                                this.AppendFittedLine((double)this.ScaleX * scale, this.BlockHeight2, remaining + "\r\n", this.LineSpacing2, out fitted, ref this.OverflowState, lines.Length);
                            }
                            else
                            {
                                fitted = "";
                            }
                            consumed = TextLayout.AppendLines(fitted, remaining, this.PredictionFont.Source, this.SmallFontSize2, (double)(this.LineSpacing * this.FontScale), GlobalState.DefaultScheme.ThemeColor27, this.PredictionBlock);
                            remaining = remaining.Substring(consumed);
                            if (remaining.Length <= 0 && (this.OverflowState != 100 || i >= lines.Length - 1))
                            {
                                break;
                            }
                            this.FinishPageAndStart(left, 0.0, right, 0.0, scale, gap);
                        }
                        while (remaining.Length > 0);
                    }
                }
                // A second half-line spacer closes each planet, after its house reading.
                this.EmptyLineCount++;
                fitted = "";
                spacer = new System.Windows.Controls.TextBlock();
                spacer.FontSize = 6.0 * (double)this.FontScale;
                spacer.Text = fitted;
                spacer.LineHeight = (double)(this.LineSpacing * this.FontScale) / 2.0;
                spacer.Width = this.ContentPanel.Width;
                this.PredictionBlock.Inlines.Add(spacer);
            }
            // The block goes into the stack, the stack into ContentPanel and ContentPanel onto
            // Page, in that order, after all nine planets.
            this.SectionStack.Children.Add(this.PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            this.Page.Children.Add(this.ContentPanel);
        }

        private void RenderPlanetInHouseNotes(double left, double top, double right, double bottom, double scale, double gap)
        {
            // MonthOffset2, cast to byte, picks which notes entry of the table is printed.
            string notes = DallaRa.GlobalFunction.GetTable_Notes("Planet_In_House_Reading", this.ChartType, (byte)this.MonthOffset2);
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            this.AddCenteredText(palette.TextFamily09, notes, left, top, right, bottom, scale, gap);
        }

        /// <summary>
        /// Prints a single reading, chosen by MonthOffset2, as paragraphs that flow across pages
        /// like the planet readings.
        /// </summary>
        private void RenderReadingSections(double left, double top, double right, double bottom, double scale, double gap)
        {
            if (!this.RenderedKeys.Contains(this.CurrentKey))
            {
                this.RenderedKeys.Add(this.CurrentKey);
            }
            if (this.TryPrintEditedPrediction(left, top, right, bottom, scale, gap))
            {
                return;
            }
            this.SetupColumnLayout(left, top, right, bottom, scale, gap);
            int consumed = 0;
            DallaRa.Prediction prediction = new DallaRa.Prediction();
            // Reading 2 is fetched before ResetMeasure and before the block is built. Its text is
            // read from gPredictionText right after.
            prediction.GetReading((short)2, (byte)this.MonthOffset2, this.ChartType);
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
            }
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
            {
                this.PredictionFont = palette.TextFamily11;
            }
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
            {
                this.PredictionFont = palette.TextFamily16;
            }
            // The reset comes after the font is chosen and before the first paragraph is measured.
            this.ResetMeasure();
            string predictionText = DallaRa.GlobalFunction.gPredictionText;
            string[] separators = new string[1];
            separators[0] = "\r\n";
            string[] lines = predictionText.Split(separators, StringSplitOptions.None);
            string remaining = "";
            this.SectionStack = new StackPanel();
            this.PredictionBlock = new System.Windows.Controls.TextBlock();
            this.PredictionBlock.Height = this.BlockHeight2;
            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
            this.PredictionBlock.TextAlignment = TextAlignment.Justify;
            // Unlike the planet block, no foreground or font family is set here. The text colour
            // comes from the ThemeColor27 passed to AppendLines.
            this.PredictionBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle11);
            this.PredictionBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle11);
            string fitted;
            for (int i = 0; i < lines.Length; i++)
            {
                remaining = lines[i];
                // A blank line is laid out only while OverflowState is not 0, and then it also
                // counts toward EmptyLineCount.
                if (this.OverflowState != 0 || !(lines[i] == ""))
                {
                    if (remaining.Length == 0)
                    {
                        this.EmptyLineCount++;
                    }
                    do
                    {
                        if (remaining.Length > 0)
                        {
                            this.AppendFittedLine((double)this.ScaleX * scale, this.BlockHeight2, remaining + "\r\n", this.LineSpacing2, out fitted, ref this.OverflowState, lines.Length);
                        }
                        else
                        {
                            fitted = "";
                        }
                        consumed = TextLayout.AppendLines(fitted, remaining, this.PredictionFont.Source, this.SmallFontSize2, (double)(this.LineSpacing * this.FontScale), GlobalState.DefaultScheme.ThemeColor27, this.PredictionBlock);
                        remaining = remaining.Substring(consumed);
                        // Leaves the loop once the paragraph is placed, unless a cut was flagged
                        // before the last line. Otherwise FinishPageAndStart starts a new page for
                        // what follows.
                        if (remaining.Length <= 0 && (this.OverflowState != 100 || i >= lines.Length - 1))
                        {
                            break;
                        }
                        this.FinishPageAndStart(left, 0.0, right, 0.0, scale, gap);
                    }
                    while (remaining.Length > 0);
                }
            }
            // The block is attached only once all lines have been placed.
            this.SectionStack.Children.Add(this.PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            this.Page.Children.Add(this.ContentPanel);
        }

        private void RenderManglikVichar(double left, double top, double right, double bottom, double scale, double gap)
        {
            // Index 0 gives the header, printed centred in TextFamily09.
            string header = DallaRa.GlobalFunction.GetTable_Header("Manglik_Vichar", this.ChartType, 0);
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            this.AddCenteredText(palette.TextFamily09, header, left, top, right, bottom, scale, gap);
        }

        /// <summary>
        /// Prints reading 10 as an intro, then reading 11 as a heading, then the main reading 4, a
        /// row of asterisks as a separator, and the closing reading 5. Intro and heading appear
        /// only when reading 10 has text.
        /// </summary>
        private void RenderMainPrediction(double left, double top, double right, double bottom, double scale, double gap)
        {
            if (!this.RenderedKeys.Contains(this.CurrentKey))
            {
                this.RenderedKeys.Add(this.CurrentKey);
            }
            if (this.TryPrintEditedPrediction(left, top, right, bottom, scale, gap))
            {
                return;
            }
            this.SetupColumnLayout(left, top, right, bottom, scale, gap);
            int consumed = 0;
            DallaRa.Prediction prediction = new DallaRa.Prediction();
            this.ResetMeasure();
            System.Windows.Controls.TextBlock spacer;
            this.SectionStack = new StackPanel();
            this.PredictionBlock = new System.Windows.Controls.TextBlock();
            this.PredictionBlock.Height = this.BlockHeight2;
            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
            this.PredictionBlock.TextAlignment = TextAlignment.Justify;
            this.PredictionBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle11);
            this.PredictionBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle11);
            // Reading 10 is fetched before the font is chosen. The same font is then used for the
            // intro and the main reading.
            prediction.GetReading((short)10, 0, this.ChartType);
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
            }
            string remaining, fitted;
            ThemePalette palette;
            palette = GlobalState.LoadFontSchemeWithCount();
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
            {
                this.PredictionFont = palette.TextFamily11;
            }
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
            {
                this.PredictionFont = palette.TextFamily16;
            }
            string[] lines = null;
            string[] separators;
            // When reading 10 is empty, its spacer, the reading 11 heading and the second spacer
            // are all skipped.
            if (DallaRa.GlobalFunction.gPredictionText != "")
            {
                string introText = DallaRa.GlobalFunction.gPredictionText;
                separators = new string[1];
                separators[0] = "\r\n";
                lines = introText.Split(separators, StringSplitOptions.None);
                for (int i = 0; i < lines.Length; i++)
                {
                    remaining = lines[i];
                    if (this.OverflowState != 0 || !(lines[i] == ""))
                    {
                        if (remaining.Length == 0)
                        {
                            this.EmptyLineCount++;
                        }
                        // Any text left over after a new page is started is placed on that page.
                        do
                        {
                            if (remaining.Length > 0)
                            {
                                this.AppendFittedLine((double)this.ScaleX * scale, this.BlockHeight2, remaining + "\r\n", this.LineSpacing2, out fitted, ref this.OverflowState, lines.Length);
                            }
                            else
                            {
                                fitted = "";
                            }
                            consumed = TextLayout.AppendLines(fitted, remaining, this.PredictionFont.Source, this.SmallFontSize2, (double)(this.LineSpacing * this.FontScale), GlobalState.DefaultScheme.ThemeColor27, this.PredictionBlock);
                            remaining = remaining.Substring(consumed);
                            // This does the same as the break test in the other loops. It finishes
                            // the page when text is left or when a cut was flagged before the last
                            // line, and the do loop then repeats only while text remains.
                            if (remaining.Length > 0 || this.OverflowState == 100 && i < lines.Length - 1)
                            {
                                this.FinishPageAndStart(left, 0.0, right, 0.0, scale, gap);
                            }
                        }
                        while (remaining.Length > 0);
                    }
                }
                this.EmptyLineCount++;
                fitted = "";
                spacer = new System.Windows.Controls.TextBlock();
                spacer.FontSize = 6.0 * (double)this.FontScale;
                spacer.Text = fitted;
                spacer.LineHeight = (double)(this.LineSpacing * this.FontScale) / 2.0;
                spacer.Width = this.ContentPanel.Width;
                this.PredictionBlock.Inlines.Add(spacer);
                // Reading 11 replaces gPredictionText and is passed whole to AddHeading instead of
                // being split into paragraphs.
                prediction.GetReading((short)11, 0, this.ChartType);
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }
                this.AddHeading(DallaRa.GlobalFunction.gPredictionText, (double)this.ScaleX * scale, left, right, scale, gap);
                this.EmptyLineCount++;
                fitted = "";
                spacer = new System.Windows.Controls.TextBlock();
                spacer.FontSize = 6.0 * (double)this.FontScale;
                spacer.Text = fitted;
                spacer.LineHeight = (double)(this.LineSpacing * this.FontScale) / 2.0;
                spacer.Width = this.ContentPanel.Width;
                this.PredictionBlock.Inlines.Add(spacer);
            }
            // The main reading is fetched whether or not the intro was printed. lines now holds
            // its paragraphs.
            prediction.GetReading((short)4, 0, this.ChartType);
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
            }
            string mainText = DallaRa.GlobalFunction.gPredictionText;
            string[] mainSeparators = new string[1];
            mainSeparators[0] = "\r\n";
            lines = mainText.Split(mainSeparators, StringSplitOptions.None);
            for (int i = 0; i < lines.Length; i++)
            {
                remaining = lines[i];
                if (this.OverflowState != 0 || !(lines[i] == ""))
                {
                    if (remaining.Length == 0)
                    {
                        this.EmptyLineCount++;
                    }
                    do
                    {
                        if (remaining.Length > 0)
                        {
                            this.AppendFittedLine((double)this.ScaleX * scale, this.BlockHeight2, remaining + "\r\n", this.LineSpacing2, out fitted, ref this.OverflowState, lines.Length);
                        }
                        else
                        {
                            fitted = "";
                        }
                        consumed = TextLayout.AppendLines(fitted, remaining, this.PredictionFont.Source, this.SmallFontSize2, (double)(this.LineSpacing * this.FontScale), GlobalState.DefaultScheme.ThemeColor27, this.PredictionBlock);
                        remaining = remaining.Substring(consumed);
                        if (remaining.Length > 0 || this.OverflowState == 100 && i < lines.Length - 1)
                        {
                            this.FinishPageAndStart(left, 0.0, right, 0.0, scale, gap);
                        }
                    }
                    while (remaining.Length > 0);
                }
            }
            // remaining is reused to hold the separator row.
            remaining = "***********************************";
            this.EmptyLineCount++;
            fitted = "";
            spacer = new System.Windows.Controls.TextBlock();
            spacer.FontSize = 6.0 * (double)this.FontScale;
            spacer.Text = fitted;
            spacer.LineHeight = (double)(this.LineSpacing * this.FontScale) / 2.0;
            spacer.Width = this.ContentPanel.Width;
            this.PredictionBlock.Inlines.Add(spacer);
            // The separator passes through AppendFittedLine so the measuring boxes and
            // OverflowState include it. Its fitted output is not used, and lines.Length here is
            // the main reading's count.
            this.AppendFittedLine((double)this.ScaleX * scale, this.BlockHeight2, remaining + "\r\n", this.LineSpacing2, out fitted, ref this.OverflowState, lines.Length);
            // The visible row is a separate centred, bold TextBlock in ThemeColor03 and
            // TextFamily25.
            spacer = new System.Windows.Controls.TextBlock();
            spacer.Width = this.ContentPanel.Width;
            spacer.FontSize = (double)this.SmallFontSize2;
            spacer.FontFamily = this.Fonts.TextFamily25;
            spacer.FontWeight = FontWeights.Bold;
            spacer.LineHeight = (double)(this.LineSpacing * this.FontScale);
            spacer.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            spacer.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            spacer.Text = remaining;
            spacer.TextAlignment = TextAlignment.Center;
            this.PredictionBlock.Inlines.Add(spacer);
            this.EmptyLineCount++;
            fitted = "";
            spacer = new System.Windows.Controls.TextBlock();
            // This spacer's font size is 6 without the FontScale factor that the other spacers
            // use.
            spacer.FontSize = 6.0;
            spacer.Text = fitted;
            spacer.LineHeight = (double)(this.LineSpacing * this.FontScale) / 2.0;
            spacer.Width = this.ContentPanel.Width;
            this.PredictionBlock.Inlines.Add(spacer);
            // The closing reading uses index 1 where the other readings here use 0.
            prediction.GetReading((short)5, 1, this.ChartType);
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
            }
            string closingText = DallaRa.GlobalFunction.gPredictionText;
            string[] closingSeparators = new string[1];
            closingSeparators[0] = "\r\n";
            lines = closingText.Split(closingSeparators, StringSplitOptions.None);
            remaining = "";
            // The font is chosen again before the closing paragraphs are laid out.
            palette = GlobalState.LoadFontSchemeWithCount();
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
            {
                this.PredictionFont = palette.TextFamily11;
            }
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
            {
                this.PredictionFont = palette.TextFamily16;
            }
            for (int i = 0; i < lines.Length; i++)
            {
                remaining = lines[i];
                if (this.OverflowState != 0 || !(lines[i] == ""))
                {
                    if (remaining.Length == 0)
                    {
                        this.EmptyLineCount++;
                    }
                    do
                    {
                        if (remaining.Length > 0)
                        {
                            this.AppendFittedLine((double)this.ScaleX * scale, this.BlockHeight2, remaining + "\r\n", this.LineSpacing2, out fitted, ref this.OverflowState, lines.Length);
                        }
                        else
                        {
                            fitted = "";
                        }
                        consumed = TextLayout.AppendLines(fitted, remaining, this.PredictionFont.Source, this.SmallFontSize2, (double)(this.LineSpacing * this.FontScale), GlobalState.DefaultScheme.ThemeColor27, this.PredictionBlock);
                        remaining = remaining.Substring(consumed);
                        // Same exit rule as the earlier loops, written as a break.
                        if (remaining.Length <= 0 && (this.OverflowState != 100 || i >= lines.Length - 1))
                        {
                            break;
                        }
                        this.FinishPageAndStart(left, 0.0, right, 0.0, scale, gap);
                    }
                    while (remaining.Length > 0);
                }
            }
            // The whole prediction block is attached to the page once the closing text has been
            // placed.
            this.SectionStack.Children.Add(this.PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            this.Page.Children.Add(this.ContentPanel);
        }

        private void RenderKaalSarp(double left, double top, double right, double bottom, double scale, double gap)
        {
            // Index 0 gives the KaalSarp header.
            string header = DallaRa.GlobalFunction.GetTable_Header("KaalSarp", this.ChartType, 0);
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            System.Windows.Media.FontFamily headerFont = new System.Windows.Media.FontFamily();
            // Family 1 uses TextFamily09 (where the readings use TextFamily11) and family 2 uses
            // TextFamily16. Any other value keeps the FontFamily created just above.
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
            {
                headerFont = palette.TextFamily09;
            }
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
            {
                headerFont = palette.TextFamily16;
            }
            this.AddCenteredText(headerFont, header, left, top, right, bottom, scale, gap);
        }
    }
}

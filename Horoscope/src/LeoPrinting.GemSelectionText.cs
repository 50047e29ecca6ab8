/*
 * Lays out the gem selection text and the prediction table heading for the printed report.
 * PrintGemSelection splits a localized template into lines. It then runs measuring passes that
 * adjust the shared LineSpacing until the text fills its block without overflowing. Finally it
 * renders the lines once more into a fresh TextBlock and attaches it to the page.
 * PrintPredictionTable draws one centered header string using a font from the loaded theme
 * palette.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        #region Private Methods

        private void PrintGemSelection(double x, double y, double width, double height, double columnFactor,
            double gap)
        {
            SetupColumnLayout(x, y, width, height, columnFactor, gap);
            // Only the first expanded segment is printed, and it is split on CRLF so each
            // paragraph is measured and filled on its own.
            var text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnGemSelectionStr"),
                ref LanguageResources)[0];
            PredictionFont = Fonts.TextFamily02;
            ResetMeasure();
            var lines = text.Split(new[] { "\r\n" }, StringSplitOptions.None);
            string line;
            string fitted;

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = ToFontWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = ToFontStyle(Fonts.TextStyle02);
            int consumed;
            double usedHeight = 0;
            var retried = false;

            // Each outer pass measures every line at the current LineSpacing. Inner restarts
            // shrink the spacing when a line overflows, and outer repeats grow it while enough
            // slack remains.
            while (true)
            {
                var index = 0;

                while (index < lines.Length)
                {
                    line = lines[index];
                    // Empty lines are skipped while OverflowState is zero. Once it is nonzero they
                    // are kept and counted in EmptyLineCount.
                    if (OverflowState != 0 || lines[index] != "")
                    {
                        if (line.Length == 0)
                        {
                            EmptyLineCount += 1;
                        }

                        if (line.Length > 0)
                        {
                            usedHeight = AppendFittedLine(columnFactor * ScaleX, BlockHeight2, line + "\r\n",
                                LineSpacing2, out fitted, ref OverflowState, lines.Length);
                        }
                        else
                        {
                            fitted = "";
                        }

                        consumed = TextLayout.FillParagraph(fitted, line, PredictionFont.Source, BodyFontSize,
                            LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        // FillParagraph returns how many characters it placed, so leftover text
                        // means the line did not fit at this spacing.
                        line = line.Substring(consumed);
                        if (line.Length > 0)
                        {
                            // After spacing has been grown once, an overflow steps back to the
                            // last spacing that fit and ends the search. For example, text fits at
                            // 22 with slack, grows to 23, overflows, and returns to 22 with
                            // OverflowState set to 100.
                            if (retried)
                            {
                                LineSpacing--;
                                OverflowState = 100;
                                break;
                            }

                            // Spacing is not shrunk below 1, and the overflow is accepted at that
                            // point.
                            if (LineSpacing <= 1)
                            {
                                OverflowState = 100;
                                break;
                            }
                            LineSpacing--;
                            // Measuring restarts from the first line with the tighter spacing,
                            // since earlier lines now take less height.
                            index = 0;
                            ResetMeasure();
                            continue;
                        }
                    }

                    index++;
                }

                // The search stops once the last measured height is within 30 of BlockHeight2 or
                // an overflow ended it; otherwise there is room to loosen the lines by one step.
                if (!(usedHeight < BlockHeight2 - 30) || OverflowState == 100)
                {
                    break;
                }

                retried = true;
                LineSpacing++;
                ResetMeasure();
            }

            // The measured block is discarded and the text is rebuilt once with the chosen
            // LineSpacing, without checking for leftover characters this time.
            ResetMeasure();
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = ToFontWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = ToFontStyle(Fonts.TextStyle02);

            for (var index = 0; index < lines.Length; index++)
            {
                line = lines[index];
                if (OverflowState != 0 || lines[index] != "")
                {
                    if (line.Length == 0)
                    {
                        EmptyLineCount += 1;
                    }

                    if (line.Length > 0)
                    {
                        AppendFittedLine(columnFactor * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2,
                            out fitted, ref OverflowState, lines.Length);
                    }
                    else
                    {
                        fitted = "";
                    }

                    TextLayout.FillParagraph(fitted, line, PredictionFont.Source, BodyFontSize,
                        LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                }
            }

            // The block is nested into the section stack, the stack into ContentPanel, and
            // ContentPanel into the page.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // Restores the spacing to 22, so the next section does not inherit the value tuned
            // here.
            LineSpacing = 22;
        }

        private void PrintPredictionTable(double x, double y, double width, double height, double columnFactor,
            double gap)
        {
            // Header text is looked up by name and the current ChartType, then drawn centered with
            // the palette font TextFamily09.
            var header = GlobalFunction.GetTable_Header("GemsPredictionOnStrength", ChartType, 0);
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(palette.TextFamily09, header, x, y, width, height, columnFactor, gap);
        }

        #endregion
    }
}

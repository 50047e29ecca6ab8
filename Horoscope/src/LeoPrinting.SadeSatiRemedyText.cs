/*
 * Lays out the Sade Sati remedy text on a printed page and sets up the page that holds it. The
 * text comes from the first segment of the "RemSadeSatiManu" resource and is split on CRLF. Lines
 * carrying a "<Shloka(n" marker are replaced by the n-th "RemSadeSatiShloka" segment. A measuring
 * pass tunes the shared LineSpacing field until the text fits BlockHeight2. A render pass then
 * builds fresh WPF elements with that spacing and adds them to Page, which InitializePage creates.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Xps;
using System.Windows.Documents;
using System.Resources;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Adjusts LineSpacing until the remedy text fits, then renders it with that value into a
        /// new StackPanel inside ContentPanel on Page; LineSpacing is left at 22 afterwards.
        /// </summary>
        private void LayoutRemedies(double Row1, double Col1, double x, double y, double l, double b)
        {
            // yu is set once the text has been made looser by one step, v once any line has
            // overflowed, and stop ends the measuring loop.
            bool yu = false;
            bool v = false;
            bool stop = false;
            double no2 = 0; string kjml2;
            int screenId = 0;
            SetupColumnLayout(Row1, Col1, x, y, l, b);
            string descr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemSadeSatiManu"), ref LanguageResources)[0];
            PredictionFont = Fonts.TextFamily11;
            // Trailing CRLF pairs are removed so the split below yields no empty trailing lines.
            while (descr.EndsWith("\r\n"))
                descr = descr.Substring(0, descr.Length - 2);
            ResetMeasure();
            string[] descrLines = descr.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string[] breakLine = descrLines;
            string txt = "";
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            // Each round measures every line. It shrinks spacing on overflow, and if the last
            // height leaves spare room it tries one looser step.
            while (true)
            {
                for (int k = 0; k < breakLine.Length; k++)
                {
                    txt = breakLine[k];
                    // Blank lines are skipped only while OverflowState is 0; once it is set to 100
                    // they are counted and kept.
                    if ((OverflowState == 0) && (breakLine[k] == ""))
                        continue;
                    if (txt.Length == 0)
                        EmptyLineCount++;
                    if (breakLine[k].Contains("<Shloka("))
                    {
                        // The single character after the 8-character "<Shloka(" marker is the
                        // 1-based segment number, so "<Shloka(2)" selects segment index 1; only
                        // one digit is read.
                        screenId = Convert.ToInt32(breakLine[k].Substring(breakLine[k].IndexOf("<Shloka(") + 8, 1));
                        txt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemSadeSatiShloka"), ref LanguageResources)[screenId - 1];
                        no2 = AppendFittedLine(l * ScaleX, BlockHeight2, txt + "\r\n", LineSpacing2, out kjml2, ref OverflowState, breakLine.Length);
                    }
                    else
                    {
                        while (true)
                        {
                            if (txt.Length > 0)
                                no2 = AppendFittedLine(l * ScaleX, BlockHeight2, txt + "\r\n", LineSpacing2, out kjml2, ref OverflowState, breakLine.Length);
                            else
                                kjml2 = "";
                            // AppendLines returns how many characters of txt it placed, so txt
                            // keeps only the part that did not fit.
                            int cvvv = TextLayout.AppendLines(kjml2, txt, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            txt = txt.Substring(cvvv);
                            if (txt.Length > 0)
                            {
                                // If text overflows after spacing was already loosened, spacing
                                // goes back one step and measuring ends with OverflowState 100.
                                if (yu)
                                {
                                    LineSpacing--;
                                    OverflowState = 100;
                                    stop = true;
                                    break;
                                }
                                else
                                v = true;
                                // A spacing of 1 or less cannot shrink further, so the text is
                                // marked as overflowing and left as is.
                                if (LineSpacing <= 1)
                                {
                                    OverflowState = 100;
                                    stop = true;
                                    break;
                                }
                                LineSpacing--;
                                // With k at -1, the for loop's increment restarts measuring from
                                // the first line at the tighter spacing.
                                k = -1;
                                ResetMeasure();
                                break;
                            }
                            else
                                break;
                        }
                    }
                    if (stop)
                        break;
                }
                // Example: if overflow shrank spacing and the last measured height ends more than
                // 30 units above BlockHeight2, spacing grows by one and the lines are measured
                // again with yu set.
                if (v && no2 < BlockHeight2 - 30 && OverflowState != 100)
                {
                    yu = true;
                    LineSpacing++;
                    ResetMeasure();
                }
                else
                    break;
            }
            // The measuring pass filled PredictionBlock, so a new panel and text block are made before the
            // render pass adds the text again.
            ResetMeasure();
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            // The render pass repeats the line handling with the final LineSpacing but does not
            // adjust it again.
            for (int k = 0; k < breakLine.Length; k++)
            {
                txt = breakLine[k];
                if ((OverflowState == 0) && (breakLine[k] == ""))
                    continue;
                if (txt.Length == 0)
                    EmptyLineCount++;
                if (breakLine[k].Contains("<Shloka("))
                {
                    screenId = Convert.ToInt32(breakLine[k].Substring(breakLine[k].IndexOf("<Shloka(") + 8, 1));
                    txt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemSadeSatiShloka"), ref LanguageResources)[screenId - 1];
                    // In this pass a shloka goes to AddHeading, not into PredictionBlock.
                    AddHeading(txt, l * ScaleX, Row1, x, l, b);
                }
                else
                {
                    if (txt.Length > 0)
                        no2 = AppendFittedLine(l * ScaleX, BlockHeight2, txt + "\r\n", LineSpacing2, out kjml2, ref OverflowState, breakLine.Length);
                    else
                        kjml2 = "";
                    int cvvv = TextLayout.AppendLines(kjml2, txt, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    txt = txt.Substring(cvvv);
                }
            }
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // LineSpacing is reset to 22 because the measuring pass changed this shared field.
            LineSpacing = 22;
        }
        private void InitializePage()
        {
            CurrentPageContent = new PageContent();
            Page = new FixedPage();
            // Height takes the paginator's page width and Width its height, so the fixed page uses
            // swapped page dimensions before LoadPageLayout runs.
            Page.Height = PrintDocument.DocumentPaginator.PageSize.Width;
            Page.Width = PrintDocument.DocumentPaginator.PageSize.Height;
            LoadPageLayout();
        }
    }
}

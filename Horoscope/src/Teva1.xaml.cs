/*
 * Lays out printed pages for two partners, male first and then female. It covers a Paya Vichar
 * prediction and Nakshatra readings that are followed by Gana and Yoni verse blocks. Each body
 * method first records CurrentKey and gives way to an edited prediction when one exists. Otherwise
 * it works out each partner's Avakhada byte array by switching the shared ActiveSet, and fetches
 * text into the shared gPredictionText. It then feeds each CRLF-separated paragraph through
 * AppendFittedLine until the paragraph is used up, calling FinishPageAndStart whenever a fragment
 * must continue on a new page. Shared state (SectionStack, PredictionBlock, OverflowState,
 * EmptyLineCount, ActiveSet, gPredictionText) is changed in place, and each body method ends by
 * attaching PredictionBlock through SectionStack and ContentPanel to Page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        
        /// <summary>
        /// Prints the Paya Vichar heading centred in the box given by x, y, pw and ph, passing hrf
        /// and vdf to AddCenteredText unchanged.
        /// </summary>
        private void RenderPayaVicharHeader(double x, double y, double pw, double ph, double hrf, double vdf)
        {
            // The final argument selects which header entry of the table is shown. This page uses
            // entry 0, while the Nakshatra headers use 2 and 3.
            var header = GlobalFunction.GetTable_Header("Paya_Vichar", ChartType, 0);
            // Only the TextFamily09 family of the loaded scheme is used, so the heading font comes
            // from the scheme and not from the prediction font settings.
            var fh = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(fh.TextFamily09, header, x, y, pw, ph, hrf, vdf);
        }

        /// <summary>
        /// Prints one Paya Vichar prediction for each partner into a single PredictionBlock. Each
        /// partner's text is looked up from its own Avakhada array at entry 18. A partner whose
        /// text is too short is left out entirely, and pages are broken as needed while the
        /// paragraphs are fitted.
        /// </summary>
        private void RenderPayaVichar(double x, double y, double pw, double ph, double hrf, double vdf)
        {
            // The key is recorded even when an edited prediction replaces the generated text
            // below.
            if (!RenderedKeys.Contains(CurrentKey))
            {
                // The Contains check keeps RenderedKeys free of duplicates when the same key is
                // rendered more than once.
                RenderedKeys.Add(CurrentKey);
            }
            // A user-edited prediction, when one is present, is printed instead of the generated
            // text, and all the layout below is skipped.
            if (TryPrintEditedPrediction(x, y, pw, ph, hrf, vdf))
            {
                // Returning here leaves SectionStack, PredictionBlock and Page unchanged by this
                // method.
                return;
            }
            // PredictionBlock below takes its width from ContentPanel.Width, which is read only
            // after this call.
            SetupColumnLayout(x, y, pw, ph, hrf, vdf);
            // Holds how many characters of the current paragraph the last fitted fragment used up.
            var index = 0;
            // p receives the male array and f the female one. Only entry 18 of each is read in
            // this method.
            byte[] p, f;
            // This instance is used only for the two CallAvakhadaCalc calls below.
            var teva = new DallaRa.Teva();
            // Avakhada values are worked out once for each partner before layout. CallAvakhadaCalc
            // reads the partner from ActiveSet, so it is set before each call and cleared
            // afterwards.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
            teva.CallAvakhadaCalc(out p);
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
            teva.CallAvakhadaCalc(out f);
            // ActiveSet stays null from here until the loop selects a partner.
            DallaRa.GlobalFunction.ActiveSet = null;
            
            // Both branches of the loop set the same table name, so the value does not depend on
            // the partner.
            var fileName = string.Empty;
            var textBlock1 = new TextBlock();
            var text = string.Empty;
            // Runs before any AppendFittedLine call in this method.
            ResetMeasure();
            string typeHolder;
            ThemePalette fh;
            // A fresh panel and block are made for each call. Both must exist before
            // AddCenteredSection or AppendFittedLine add to them.
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            // BlockHeight2 is also the height given to AppendFittedLine, so the block and the
            // fitter work to the same height.
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            // ThemeColor27 is the same colour passed to CalculateSubstringIndex when the fitted
            // length is measured.
            PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            // Weight and style come from TextStyle11, matching the TextFamily11 family set just
            // above.
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            // Pass 0 prints the male partner and pass 1 the female one, so the male block always
            // comes first on the page.
            for (var k = 0; k < 2; k++)
            {
                #region Determining gender
                if (k == 0)
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                    // The table name is set before each lookup.
                    fileName = "Paya_Vichar";
                    // p[18] is zero-based and the lookup is one-based. The result lands in the
                    // global gPredictionText, not in a return value.
                    DallaRa.GlobalFunction.GetPayaVicharPrediction(fileName, (ushort) (p[18] + 1), ChartType);
                }
                else
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                    fileName = "Paya_Vichar";
                    DallaRa.GlobalFunction.GetPayaVicharPrediction(fileName, (ushort) (f[18] + 1), ChartType);
                }
                #endregion

                // The scheme is reloaded on every pass. If PredictionFontFamily is neither 1 nor
                // 2, PredictionFont keeps whatever value it already had.
                fh = GlobalState.LoadFontSchemeWithCount();
                // In this method PredictionFont is used only in the measuring call to
                // CalculateSubstringIndex. PredictionBlock's own family was fixed to
                // Fonts.TextFamily11 above.
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    PredictionFont = fh.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    PredictionFont = fh.TextFamily16;
                }

                // Trailing CRLFs are dropped so that the split does not yield empty trailing
                // paragraphs. The length check also counts only real text.
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    // For example, "A\r\n\r\n" becomes "A" after two passes of this loop.
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }

                // Text shorter than 5 characters is treated as no prediction, so that partner gets
                // neither a name heading nor a body.
                if (DallaRa.GlobalFunction.gPredictionText.Length < 5) continue;

                #region Printing Prediction Header
                // ActiveSet still points at the partner chosen above, so the heading shows that
                // partner's name.
                typeHolder = DallaRa.GlobalFunction.ActiveSet.Name;
                // The name heading is scaled by hrf*ScaleX and uses TextFamily25, which sets it
                // apart from the body text.
                AddCenteredSection(typeHolder, hrf*ScaleX, Fonts.TextFamily25, x, pw, hrf, vdf);

                // StringSplitOptions.None keeps empty entries, so "A\r\n\r\nB" gives three
                // paragraphs with an empty middle one. The blank-paragraph rule below handles that
                // entry.
                var paragraphs = DallaRa.GlobalFunction.gPredictionText.Split(new[]{"\r\n"}, StringSplitOptions.None);
                #endregion

                #region Printing Prediction Body

                // Each paragraph is laid out until used up, and it may run across several pages.
                for (var l = 0; l < paragraphs.Length; l++)
                {
                    // typeHolder holds the part of the current paragraph that has not been printed
                    // yet.
                    typeHolder = paragraphs[l];
                    // Blank paragraphs are skipped while no overflow is pending. Once one is, they
                    // are kept and counted as empty lines.
                    if (OverflowState == 0 && paragraphs[l] == "")
                    {
                        continue;
                    }

                    // An empty paragraph reaches this point only while OverflowState is non-zero.
                    if (typeHolder.Length == 0)
                    {
                        EmptyLineCount++;
                    }

                    do
                    {
                        // The CRLF appended ends the fragment, and paragraphs.Length is passed to
                        // AppendFittedLine as the paragraph count.
                        if (typeHolder.Length > 0)
                        {
                            // The part that fits comes back in text, and OverflowState may be
                            // changed by the call.
                            AppendFittedLine(hrf * ScaleX, BlockHeight2, typeHolder + "\r\n", LineSpacing2, out text, ref OverflowState, paragraphs.Length);
                        }
                        else
                        {
                            // An empty paragraph adds no text. If OverflowState is 100 and
                            // paragraphs follow, it falls through to FinishPageAndStart below and
                            // so still breaks the page before the loop ends.
                            text = "";
                        }
                        // The returned index is how many characters of typeHolder the fitted text
                        // covered. For example, a 300-character paragraph of which 120 fit gives
                        // 120, so the Substring below leaves 180 characters for the next page.
                        index = TextLayout.CalculateSubstringIndex(text, typeHolder, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                        typeHolder = typeHolder.Substring(index);
                        // Stop when the paragraph is used up, unless OverflowState is 100 and more
                        // paragraphs follow. In that case a page break is still forced before the
                        // next paragraph.
                        if (typeHolder.Length <= 0 && (OverflowState != 100 || l >= paragraphs.Length - 1))
                        {
                            // Leaving here skips FinishPageAndStart, so the next paragraph
                            // continues on the same page.
                            break;
                        }
                        // Breaks the page and lays out a fresh column, then the remainder of the
                        // same paragraph continues at the top of it.
                        FinishPageAndStart(x, 0, pw, 0, hrf, vdf);
                    } while (typeHolder.Length > 0);
                }
                // A half-height empty spacer is added after each partner's text to separate the
                // two blocks.
                EmptyLineCount++;
                // The spacer carries empty text, so only its line height adds space.
                text = "";
                textBlock1 = new TextBlock();
                // The font size is 6 scaled by FontScale, and the line height is half the normal
                // spacing. With LineSpacing 20 and FontScale 1, the gap is 10.
                textBlock1.FontSize = 6 * FontScale;
                textBlock1.Text = text;
                textBlock1.LineHeight = LineSpacing * FontScale / 2;
                textBlock1.Width = ContentPanel.Width;
                // The spacer is added to PredictionBlock's inlines, so it flows after the
                // partner's last paragraph.
                PredictionBlock.Inlines.Add(textBlock1);
                #endregion

            }
            
            // These are attached only after both partners have been laid out. FinishPageAndStart
            // handles any earlier pages.
            SectionStack.Children.Add(PredictionBlock);
            // SectionStack goes into ContentPanel only after it holds PredictionBlock.
            ContentPanel.Children.Add(SectionStack);
            // ContentPanel is attached to Page last, once all text for this section has been
            // added.
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Prints the Nakshatra heading from entry 2 of the table, centred the same way as the Paya
        /// Vichar heading.
        /// </summary>
        private void RenderNakshatraHeader(double x, double y, double pw, double ph, double hrf, double vdf)
        {
            var header = GlobalFunction.GetTable_Header("Nakshatra_Reading", ChartType, 2);
            var fh = GlobalState.LoadFontSchemeWithCount();
            // The heading uses the loaded scheme's TextFamily09, like the other headings.
            AddCenteredText(fh.TextFamily09, header, x, y, pw, ph, hrf, vdf);
        }

        /// <summary>
        /// For each partner, prints the name heading and then, for sub-indices 14 and 15 in turn, a
        /// Nakshatra reading followed by a Gana verse block. The page order is therefore male name,
        /// reading 14, verse 1, reading 15, verse 2, and then the same for the female partner.
        /// Readings are keyed by entries 4 and 5 of each Avakhada array, and verses by entry 9.
        /// </summary>
        private void RenderNakshatraReading(double x, double y, double pw, double ph, double hrf, double vdf)
        {
            if (!RenderedKeys.Contains(CurrentKey))
            {
                RenderedKeys.Add(CurrentKey);
            }
            if (TryPrintEditedPrediction(x, y, pw, ph, hrf, vdf))
            {
                return;
            }
            SetupColumnLayout(x, y, pw, ph, hrf, vdf);
            // Entries are the reading sub-indices passed to GetNakshatraPrediction. Each one is
            // followed by its own Gana verse block.
            var ganashloka = new int[] { 14, 15 };
            // Verse counters, one for each partner. Each is advanced once for each ganashloka
            // entry, so it runs from 1 to 2.
            var idxmale = 1;
            var idxfml = 1;
            // Holds the number of characters used by the last fitted reading fragment. Verse lines
            // set it from the fitted text length instead.
            var index = 0;
            var textBlock1 = new TextBlock();
            var text = string.Empty;
            text = "";
            ResetMeasure();

            // Only entries 4, 5 and 9 of these arrays are read in this method.
            byte[] p, f;
            var teva = new DallaRa.Teva();
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
            teva.CallAvakhadaCalc(out p);
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
            teva.CallAvakhadaCalc(out f);
            // ActiveSet stays null from here until the loop selects a partner.
            DallaRa.GlobalFunction.ActiveSet = null;

            var fileName = "";
            string typeHolder;
            // Receives the font scheme reloaded before each reading is measured.
            ThemePalette pref;

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            // Pass 0 is the male partner and pass 1 the female, so the male readings and verses
            // always print first.
            for (var k = 0; k < 2; k++)
            {
                #region Determining Gender

                if (k == 0)
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                }
                else
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                }
                #endregion

                // The name heading is printed before any text is fetched, so a partner with no
                // reading text still gets a heading here.
                typeHolder = DallaRa.GlobalFunction.ActiveSet.Name;
                AddCenteredSection(typeHolder, hrf * ScaleX, Fonts.TextFamily25, x, pw, hrf, vdf);

                // Each entry is one reading plus its verse block, so two entries give four lookups
                // for each partner.
                for (var i = 0; i < ganashloka.Length; i++)
                {
                    // The table name is reset here because the verse step below changes fileName
                    // to the verse table.
                    fileName = "Nakshatra_Reading";
                    if (k == 0)
                    {
                        // p[4] is stored zero-based and the lookup expects it one-based, hence +1.
                        // p[5] is passed as is.
                        DallaRa.GlobalFunction.GetNakshatraPrediction(fileName, (ushort)(p[4] + 1), (ushort)p[5], Convert.ToUInt16(ganashloka[i]), ChartType);
                    }
                    else
                    {
                        DallaRa.GlobalFunction.GetNakshatraPrediction(fileName, (ushort)(f[4] + 1), (ushort)f[5], Convert.ToUInt16(ganashloka[i]), ChartType);
                    }

                    // The reading's length is kept here because gPredictionText is overwritten by
                    // GetShlokas before the verse check.
                    var predictiontextholdinglength = DallaRa.GlobalFunction.gPredictionText.Length;
                    //Font
                    pref = GlobalState.LoadFontSchemeWithCount();
                    // If PredictionFontFamily is neither 1 nor 2, PredictionFont keeps its
                    // previous value.
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = pref.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = pref.TextFamily16;
                    }

                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    // A reading under 5 characters skips both its body and its spacer. The verse
                    // step still runs, and it checks the untrimmed length held above, not this
                    // trimmed one.
                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        // Empty entries are kept, and the blank-paragraph rule below decides
                        // whether they print.
                        var paragraphs = DallaRa.GlobalFunction.gPredictionText.Split(new[] { "\r\n" }, StringSplitOptions.None);

                        for (var l = 0; l < paragraphs.Length; l++)
                        {
                            typeHolder = paragraphs[l];
                            // Blank paragraphs are dropped unless an overflow is pending.
                            if (OverflowState == 0 && paragraphs[l] == "")
                            {
                                continue;
                            }

                            if (typeHolder.Length == 0)
                            {
                                EmptyLineCount++;
                            }

                            do
                            {
                                if (typeHolder.Length > 0)
                                {
                                    AppendFittedLine(hrf * ScaleX, BlockHeight2, typeHolder + "\r\n", LineSpacing2, out text, ref OverflowState, paragraphs.Length);
                                }
                                else
                                {
                                    text = "";
                                }
                                // The index of characters used is measured with the prediction
                                // font and SmallFontSize2, and the Substring below removes that
                                // many.
                                index = TextLayout.CalculateSubstringIndex(text, typeHolder, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                typeHolder = typeHolder.Substring(index);
                                // Leaving here keeps the next paragraph on the same page.
                                // Otherwise the page is broken and any remainder continues on the
                                // new one.
                                if (typeHolder.Length <= 0 && (OverflowState != 100 || l >= paragraphs.Length - 1))
                                {
                                    break;
                                }
                                // The page break happens before the active set is selected again.
                                FinishPageAndStart(x, 0, pw, 0, hrf, vdf);
                                // FinishPageAndStart can change the active set, so the partner for
                                // this pass is selected again before the next fragment is laid
                                // out.
                                if (k == 0)
                                {
                                    DallaRa.GlobalFunction.ActiveSet = null;
                                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                                }
                                else
                                {
                                    DallaRa.GlobalFunction.ActiveSet = null;
                                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                                }
                            } while (typeHolder.Length > 0);
                        }
                        // A half-height spacer follows each reading that printed.
                        EmptyLineCount++;
                        text = "";
                        textBlock1 = new TextBlock();
                        textBlock1.FontSize = (double)(6 * FontScale);
                        textBlock1.Text = text;
                        textBlock1.LineHeight = LineSpacing * FontScale / 2;
                        textBlock1.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(textBlock1);
                    }


                    #region Shloka

                    // The verse table is fetched into gPredictionText, replacing the reading text.
                    // This is why the reading's length was held earlier.
                    if (k == 0)
                    {
                        fileName = "Shlokas_on_Gana";
                        // The verse index counts up once per ganashloka entry, so the first
                        // reading gets verse 1 and the second gets verse 2. The counters are
                        // separate for each partner and both start at 1.
                        DallaRa.GlobalFunction.GetShlokas(fileName, (ushort)(p[9] + 1), (ushort)idxmale, ChartType);
                        // Advanced even when the verse is not printed, so the second reading
                        // always asks for verse 2.
                        idxmale++;
                    }
                    else
                    {
                        fileName = "Shlokas_on_Gana";
                        DallaRa.GlobalFunction.GetShlokas(fileName, (ushort)(f[9] + 1), (ushort)idxfml, ChartType);
                        idxfml++;
                    }
                    // Verses print only when both the reading fetched for this pass and the verse
                    // text are at least 5 characters long. Otherwise the global text is cleared so
                    // that stale verse text does not carry over.
                    if (predictiontextholdinglength >= 5 && DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                        }

                        // Empty entries are kept, so blank verse lines can still print as tab-only
                        // lines during an overflow.
                        var paras = DallaRa.GlobalFunction.gPredictionText.Split(new[] { "\r\n" }, StringSplitOptions.None);

                        for (var j = 0; j < paras.Length; j++)
                        {
                            // Every verse line starts with two tabs, which the fitted text and the
                            // index below include.
                            typeHolder = "\t\t" + paras[j];
                            // A short closing verse line (under 15 characters) is indented twice
                            // as deep as the other lines.
                            if (j == paras.Length - 1 && paras[j].Length < 15)
                            {
                                // For example, a 10-character closing line gets four tabs, while a
                                // 20-character one keeps two.
                                typeHolder = "\t\t\t\t" + paras[j];
                            }

                            // The check is on the raw paragraph, not on typeHolder. typeHolder
                            // always holds the tab prefix, so an empty verse line still prints as
                            // tabs once an overflow is in progress.
                            if (OverflowState == 0 && paras[j] == "")
                            {
                                continue;
                            }

                            do
                            {
                                // typeHolder always has at least its tab prefix when this is first
                                // checked.
                                if (typeHolder.Length > 0)
                                {
                                    // The count is padded by 9 over the verse line count, unlike
                                    // the reading paragraphs. Changing it alters how
                                    // AppendFittedLine decides on overflow for the verse block.
                                    AppendFittedLine(hrf * ScaleX, BlockHeight2, typeHolder + "\r\n", LineSpacing2, out text, ref OverflowState, paras.Length + 9);
                                }
                                else
                                {
                                    text = "";
                                }
                                // Trailing CRLFs are removed so the verse TextBlock adds no blank
                                // line of its own. The index below also depends on this length.
                                while (text.EndsWith("\r\n"))
                                {
                                    text = text.Substring(0, text.Length - 2);
                                }

                                // Verse lines use TextFamily12, HeadingFontSize and ThemeColor30,
                                // and are left-aligned, unlike the justified body text.
                                var txt = new TextBlock
                                              {
                                                  Width = ContentPanel.Width,
                                                  FontSize = HeadingFontSize,
                                                  FontFamily = Fonts.TextFamily12,
                                                  FontWeight = GetFontWeight(Fonts.TextStyle12),
                                                  FontStyle = GetFontStyle(Fonts.TextStyle12),
                                                  LineHeight = LineSpacing * FontScale,
                                                  HorizontalAlignment = HorizontalAlignment.Left,
                                                  Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor30),
                                                  Text = text,
                                                  TextAlignment = TextAlignment.Left
                                              };

                                // Each fitted verse fragment becomes its own inline TextBlock
                                // inside PredictionBlock.
                                PredictionBlock.Inlines.Add(txt);

                                // Shloka lines are not measured through CalculateSubstringIndex.
                                // They advance by the length of the fitted text after its trailing
                                // CRLFs are stripped, so the stripping above must run first or the
                                // index overshoots by two per break.
                                index = text.Length;
                                // For example, if the stripped fitted text is 40 characters long,
                                // the remainder starts at character 40 of typeHolder, tabs
                                // included.
                                typeHolder = typeHolder.Substring(index);
                                if (typeHolder.Length <= 0 && (OverflowState != 100 || j >= paras.Length - 1))
                                {
                                    break;
                                }
                                // Breaks the page when the verse line did not fit, or when an
                                // overflow state of 100 forces a break before the next verse line.
                                FinishPageAndStart(x, 0, pw, 0, hrf, vdf);
                                if (k == 0)
                                {
                                    DallaRa.GlobalFunction.ActiveSet = null;
                                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                                }
                                else
                                {
                                    DallaRa.GlobalFunction.ActiveSet = null;
                                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                                }
                            } while (typeHolder.Length > 0);
                        }
                        // A half-height spacer closes each verse block that printed.
                        EmptyLineCount++;
                        text = "";
                        textBlock1 = new TextBlock();
                        textBlock1.FontSize = (double)(6 * FontScale);
                        textBlock1.Text = text;
                        textBlock1.LineHeight = LineSpacing * FontScale / 2;
                        textBlock1.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(textBlock1);
                    }
                    else
                    {
                        // Cleared only when the verses were not printed. A printed verse leaves
                        // its text in gPredictionText until the next lookup replaces it.
                        DallaRa.GlobalFunction.gPredictionText = "";
                    }
                    #endregion
                }
            }
            // Attached once, after both partners' readings and verses are in PredictionBlock.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            // Page receives ContentPanel last, as in the Paya Vichar body.
            Page.Children.Add(ContentPanel);
        }


        /// <summary>
        /// Prints the Nakshatra subheading from entry 3 of the same table, centred like the other
        /// headings.
        /// </summary>
        private void RenderNakshatraSubheader(double x, double y, double pw, double ph, double hrf, double vdf)
        {
            var header = GlobalFunction.GetTable_Header("Nakshatra_Reading", ChartType, 3);
            var pg = GlobalState.LoadFontSchemeWithCount();
            // Uses the TextFamily09 family of the loaded scheme.
            AddCenteredText(pg.TextFamily09, header, x, y, pw, ph, hrf, vdf);
        }

        
        /// <summary>
        /// For each partner, prints a Yoni reading from sub-index 16 and then a verse from the Yoni
        /// verse table keyed by entry 10 of the Avakhada array. The name heading appears only when
        /// the reading has text. Layout, page breaks and spacers follow the Gana readings.
        /// </summary>
        private void RenderNakshatraYoniReading(double x, double y, double pw, double ph, double hrf, double vdf)
        {
            if (!RenderedKeys.Contains(CurrentKey))
            {
                RenderedKeys.Add(CurrentKey);
            }
            if (TryPrintEditedPrediction(x, y, pw, ph, hrf, vdf))
            {
                return;
            }
            SetupColumnLayout(x, y, pw, ph, hrf, vdf);
            // The single sub-index used for the Yoni reading. The verse index stays at 1 because
            // the counters are never advanced here.
            var yonishloka = new int[] { 16 };
            // Both counters stay at 1, so every Yoni verse lookup asks for verse 1.
            var idxmale = 1;
            var idxfml = 1;
            // Holds the number of characters used by the last fitted fragment, for readings and
            // verses alike.
            var index = 0;
            // Replaced by a new spacer each time one is added.
            TextBlock textBlock1 = new TextBlock();
            var text = string.Empty;
            text = "";
            // Runs before any fragment is fitted in this method.
            ResetMeasure();

            byte[] p, f;
            var teva = new DallaRa.Teva();
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
            teva.CallAvakhadaCalc(out p);
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
            teva.CallAvakhadaCalc(out f);
            // ActiveSet stays null until the loop selects a partner.
            DallaRa.GlobalFunction.ActiveSet = null;

            // Switches between the reading table and the verse table within each pass.
            var FileName = "";
            // s1 holds the partner's name for the heading and then the unprinted remainder of each
            // paragraph.
            var s1 = string.Empty;
            ThemePalette fh;


            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            // Pass 0 is the male partner and pass 1 the female.
            for (var k = 0; k < 2; k++)
            {
                // The array has one entry, so each partner gets one reading and one verse block.
                for (var i = 0; i < yonishloka.Length; i++)
                {
                    FileName = "Nakshatra_Reading";
                    if (k == 0)
                    {
                        DallaRa.GlobalFunction.ActiveSet = null;
                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                        // The reading is keyed by p[4]+1 and p[5], the same keys as the Gana
                        // readings, with sub-index 16.
                        DallaRa.GlobalFunction.GetNakshatraPrediction(FileName, (ushort)(p[4] + 1), (ushort)p[5], Convert.ToUInt16(yonishloka[i]), ChartType);
                    }
                    else
                    {
                        DallaRa.GlobalFunction.ActiveSet = null;
                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                        DallaRa.GlobalFunction.GetNakshatraPrediction(FileName, (ushort)(f[4] + 1), (ushort)f[5], Convert.ToUInt16(yonishloka[i]), ChartType);
                    }

                    // Taken before trailing CRLFs are removed, so it counts them. For example,
                    // "abc\r\n\r\n" gives 7 here but only 3 once trimmed.
                    var predictiontextholdinglength = DallaRa.GlobalFunction.gPredictionText.Length;
                    //Font
                    fh = GlobalState.LoadFontSchemeWithCount();
                    // If PredictionFontFamily is neither 1 nor 2, PredictionFont keeps its
                    // previous value.
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = fh.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = fh.TextFamily16;
                    }

                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    // Unlike the Gana section, the partner's name heading appears only when the
                    // Yoni reading has text.
                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        // ActiveSet still points at the partner selected for this pass when the
                        // heading name is read.
                        s1 = DallaRa.GlobalFunction.ActiveSet.Name;
                        AddCenteredSection(s1, hrf * ScaleX, Fonts.TextFamily25, x, pw, hrf, vdf);

                        // Empty entries are kept, and the blank-paragraph rule below filters them.
                        var paras = DallaRa.GlobalFunction.gPredictionText.Split(new[] { "\r\n" }, StringSplitOptions.None);

                        for (var l = 0; l < paras.Length; l++)
                        {
                            s1 = paras[l];
                            // Blank paragraphs are skipped unless an overflow is pending.
                            if (OverflowState == 0 && paras[l] == "")
                            {
                                continue;
                            }

                            if (s1.Length == 0)
                            {
                                EmptyLineCount++;
                            }

                            do
                            {
                                if (s1.Length > 0)
                                {
                                    // paras.Length is passed unpadded for reading text, unlike the
                                    // verse block below.
                                    AppendFittedLine(hrf * ScaleX, BlockHeight2, s1 + "\r\n", LineSpacing2, out text, ref OverflowState, paras.Length);
                                }
                                else
                                {
                                    text = "";
                                }
                                // Measures how many characters of s1 the fitted text covered, so
                                // the Substring below drops them.
                                index = TextLayout.CalculateSubstringIndex(text, s1, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                s1 = s1.Substring(index);
                                // Stops at the end of the paragraph unless OverflowState is 100
                                // and more paragraphs follow.
                                if (s1.Length <= 0 && (OverflowState != 100 || l >= paras.Length - 1))
                                {
                                    break;
                                }
                                // Breaks the page, and the rest of s1 continues on the new one.
                                FinishPageAndStart(x, 0, pw, 0, hrf, vdf);
                            } while (s1.Length > 0);
                        }
                        // A half-height spacer follows the Yoni reading.
                        EmptyLineCount++;
                        text = "";
                        textBlock1 = new TextBlock();
                        textBlock1.FontSize = (double)(6 * FontScale);
                        textBlock1.Text = text;
                        textBlock1.LineHeight = LineSpacing * FontScale / 2;
                        textBlock1.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(textBlock1);
                    }


                    #region Shloka

                    // The active set is selected again because FinishPageAndStart during the
                    // reading may have changed it.
                    if (k == 0)
                    {
                        DallaRa.GlobalFunction.ActiveSet = null;
                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                        // The verse table replaces the reading text in gPredictionText.
                        FileName = "Shlokas_on_Yoni";
                        // p[10] selects the Yoni verse set, shifted to one-based as for the other
                        // lookups.
                        DallaRa.GlobalFunction.GetShlokas(FileName, (ushort)(p[10] + 1), (ushort)idxmale, ChartType);
                    }
                    else
                    {
                        DallaRa.GlobalFunction.ActiveSet = null;
                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                        FileName = "Shlokas_on_Yoni";
                        DallaRa.GlobalFunction.GetShlokas(FileName, (ushort)(f[10] + 1), (ushort)idxfml, ChartType);
                    }
                    // Verses print only when the held reading length and the verse text are both
                    // at least 5 characters.
                    if (predictiontextholdinglength >= 5 && DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {

                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                        }

                        // Empty entries are kept for the blank-line rule below.
                        var paras = DallaRa.GlobalFunction.gPredictionText.Split(new[] { "\r\n" }, StringSplitOptions.None);

                        for (var j = 0; j < paras.Length; j++)
                        {
                            // Every verse line gets a two-tab prefix.
                            s1 = "\t\t" + paras[j];
                            if (j == paras.Length - 1 && paras[j].Length < 15)
                            {
                                // A closing line under 15 characters gets four tabs instead of
                                // two.
                                s1 = "\t\t\t\t" + paras[j];
                            }

                            // The check uses the raw line, so tab-only lines print only while an
                            // overflow is pending.
                            if (OverflowState == 0 && paras[j] == "")
                            {
                                continue;
                            }

                            do
                            {
                                if (s1.Length > 0)
                                {
                                    // The padding of 9 matches the Gana verse block, so the two
                                    // verse sections break the same way.
                                    AppendFittedLine(hrf * ScaleX, BlockHeight2, s1 + "\r\n", LineSpacing2, out text, ref OverflowState, paras.Length + 9);
                                }
                                else
                                {
                                    text = "";
                                }
                                // Stripping must come before the length is taken below, or the
                                // advance overshoots by two characters per break.
                                while (text.EndsWith("\r\n"))
                                {
                                    text = text.Substring(0, text.Length - 2);
                                }

                                // Verse fragments use the TextFamily12 family and ThemeColor30, as
                                // in the Gana verses.
                                var txt = new TextBlock();
                                txt.Width = ContentPanel.Width;
                                txt.FontSize = HeadingFontSize;
                                txt.FontFamily = Fonts.TextFamily12;
                                txt.FontWeight = GetFontWeight(Fonts.TextStyle12);
                                txt.FontStyle = GetFontStyle(Fonts.TextStyle12);
                                txt.LineHeight = LineSpacing * FontScale;
                                txt.HorizontalAlignment = HorizontalAlignment.Left;
                                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor30);
                                txt.Text = text;
                                txt.TextAlignment = TextAlignment.Left;
                                // Each fitted verse fragment becomes its own inline in
                                // PredictionBlock.
                                PredictionBlock.Inlines.Add(txt);

                                // The advance uses the stripped fitted length, as in the Gana
                                // verses.
                                index = text.Length;
                                // For example, stripped fitted text of 40 characters leaves s1
                                // starting at character 40.
                                s1 = s1.Substring(index);
                                if (s1.Length <= 0 && (OverflowState != 100 || j >= paras.Length - 1))
                                {
                                    break;
                                }
                                // The page break is not followed by selecting the partner again in
                                // this method.
                                FinishPageAndStart(x, 0, pw, 0, hrf, vdf);
                            } while (s1.Length > 0);
                        }
                        // A half-height spacer closes the Yoni verse block.
                        EmptyLineCount++;
                        text = "";
                        textBlock1 = new TextBlock();
                        textBlock1.FontSize = (double)(6 * FontScale);
                        textBlock1.Text = text;
                        textBlock1.LineHeight = LineSpacing * FontScale / 2;
                        textBlock1.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(textBlock1);
                    }
                    else
                    {
                        // Cleared so that verse text from this pass does not reach later code.
                        DallaRa.GlobalFunction.gPredictionText = "";
                    }
                    #endregion
                }
            }
            // PredictionBlock is attached only after both partners have been laid out.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            // ContentPanel is added to Page last, completing this section.
            Page.Children.Add(ContentPanel);
        }
    }
}

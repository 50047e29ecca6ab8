/*
 * Renders tagged prediction text onto printed pages, and provides setters that store a print
 * option and then act on it at once. RenderText splits the text on CRLF and sends each line down
 * the first branch whose tag it contains, so a line holding several tags is handled only by the
 * earliest matching branch. Body lines go through AppendFittedLine, which returns the part that
 * fits. Any remainder is kept, FinishPageAndStart is called, and the loop continues, with
 * OverflowState shared across these calls by ref. Text accumulates as inlines in PredictionBlock,
 * which is attached to the page only after every line is processed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        #region Shloka / Prediction
        /// <summary>
        /// Lays out the whole prediction string, one CRLF-separated line at a time, starting from
        /// the margins and column sizes given by the caller.
        /// </summary>
        void RenderText(string text, double marg, double Rmarg, double TMarg, double BMarg, double patternSpacing, double bodyWidth)
        {
            string[] lines;
            // PredictionBlock below takes its height from BlockHeight2 and its width from
            // ContentPanel.Width, so this layout setup and the measure reset must come first.
            SetupColumnLayout(marg, Rmarg, TMarg, BMarg, patternSpacing, bodyWidth);
            int pNoFlag = 0;
            ResetMeasure();
            TextBlock tb = new TextBlock();
            {
                // Each call replaces SectionStack and PredictionBlock, so inlines from an earlier
                // call are not carried into this one.
                SectionStack = new StackPanel();
                PredictionBlock = new TextBlock();
                PredictionBlock.Height = BlockHeight2;
                PredictionBlock.Width = ContentPanel.Width;
                PredictionBlock.TextWrapping = TextWrapping.Wrap;
                PredictionBlock.TextAlignment = TextAlignment.Justify;
                PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
                PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

                String S;
                ThemePalette typ = default(ThemePalette);
                string line = "", line1;
                // The input is stored in the shared global first and then split from that global,
                // so the global keeps the raw text for the rest of the render.
                DallaRa.GlobalFunction.gPredictionText = text;
                lines = DallaRa.GlobalFunction.gPredictionText.Split(new[] { "\r\n" }, StringSplitOptions.None);
                for (int i = 0; i < lines.Length; i++)
                {
                    string item = lines[i];
                    line = item;
                    // Blank lines are dropped only while OverflowState is 0; otherwise they fall
                    // through to the default path and are counted in EmptyLineCount.
                    if (OverflowState == 0 && item == "")
                        continue;

                    // The scheme is reloaded and PredictionFont is reset to TextFamily11 on every
                    // line, so a font chosen by one branch does not carry into the next line.
                    typ = GlobalState.LoadFontSchemeWithCount();
                    PredictionFont = typ.TextFamily11;
                    //<Bold><Font><FontName/></Font>UnicodeText</Bold>
                    if (item.Contains("<Bold>"))
                    {
                        line = item.Replace("<Bold>", "");
                        // This extracts the font name between "<Font><" and "/>". For
                        // "<Font><Name/></Font>Text</Bold>", IndexOf("<Font><") is 0 and
                        // IndexOf("/>") is 11, which gives Substring(7, 4) = "Name". Removing the
                        // tags then leaves "Text".
                        S = line.Substring(line.IndexOf("<Font><") + 7, line.IndexOf("/>") - line.IndexOf("<Font><") - 7);
                        line = line.ToString().Replace("</Bold>", "").Replace("<Font>", "").Replace("</Font>", "").Replace("<" + S + "/>", "");
                        AddCenteredSection(line, patternSpacing * ScaleX, typ.TextFamily04, marg, TMarg, patternSpacing, bodyWidth);
                        continue;
                    }

                    // <special>Text</special>
                    if (item.Contains("<special>"))
                    {
                        // Special lines are not split across pages. The whole trimmed line goes
                        // into a single centred bold block, and OverflowState is still passed by
                        // ref to AppendFittedLine.
                        line = item.Replace("<special>", "").Replace("</special>", "").Trim();
                        PredictionFont = typ.TextFamily25;
                        AppendFittedLine(patternSpacing * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out line1, ref OverflowState, 1);
                        tb = new TextBlock();
                        tb.Width = ContentPanel.Width;
                        tb.FontSize = SmallFontSize2;
                        tb.FontFamily = PredictionFont;
                        tb.FontWeight = FontWeights.Bold;
                        tb.LineHeight = LineSpacing * FontScale;
                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        tb.Text = line;
                        tb.TextAlignment = TextAlignment.Center;
                        PredictionBlock.Inlines.Add(tb);
                        continue;
                    }

                    //<SubHeadingStart>UnicodeText<SubHeadingEnd>
                    if (item.Contains("<SubHeadingStart>"))
                    {
                        line = item.Replace("<SubHeadingStart>", "").Replace("<SubHeadingEnd>", "").Trim();
                        AddCenteredSection(line, patternSpacing * ScaleX, typ.TextFamily04, marg, TMarg, patternSpacing, bodyWidth);
                        continue;
                    }

                    //<SubHeading2Start>UnicodeText<SubHeading2End>
                    if (item.Contains("<SubHeading2Start>"))
                    {
                        line = item.Replace("<SubHeading2Start>", "").Replace("<SubHeading2End>", "").Trim();
                        AddHeadingBlock(line, patternSpacing * ScaleX, typ.TextFamily04, marg, TMarg, patternSpacing, bodyWidth);
                        continue;
                    }

                    //<SubHeadingLeftStart>UnicodeText<SubHeadingLeftEnd>
                    if (item.Contains("<SubHeadingLeftStart>"))
                    {
                        line = item.Replace("<SubHeadingLeftStart>", "").Replace("<SubHeadingLeftEnd>", "").Trim();
                        AddLeftSection(line, patternSpacing * ScaleX, typ.TextFamily04, marg, TMarg, patternSpacing, bodyWidth);
                        continue;
                    }

                    //<SubHeading2EngStart>UnicodeText<SubHeading2EngEnd>
                    if (item.Contains("<SubHeading2EngStart>"))
                    {
                        // Charts of type 0 and 11 use TitleFontBase unchanged. Every other type uses
                        // a size 4 smaller before scaling by FontScale.
                        if (ChartType != 0 && ChartType != 11)
                            CellFontSize = (int)((TitleFontBase - 4) * FontScale);
                        else
                            CellFontSize = (int)(TitleFontBase * FontScale);
                        // With TitleFontBase 20 and FontScale 1.5, the size set above is 30 for
                        // type 0 and (int)(16 * 1.5) = 24 for type 3. The cast drops any fraction.
                        line = item.Replace("<SubHeading2EngStart>", "").Replace("<SubHeading2EngEnd>", "").Trim();
                        AddPlainBlock(line, patternSpacing * ScaleX, typ.TextFamily25, CellFontSize, marg, TMarg, patternSpacing, bodyWidth);
                        continue;
                    }

                    //<CenteredShlokaTextStart>TitleText<CenteredShlokaTextEnd>
                    if (item.Contains("<CenteredShlokaTextStart>"))
                    {
                        // The end tag must appear on this line or a later one. The scan moves
                        // forward from the current line until it finds it.
                        int fNum = i;
                        while (!lines[fNum].Contains("<CenteredShlokaTextEnd>"))
                            fNum++;
                        item = "";
                        for (int j = i; j <= fNum; j++)
                        {
                            // Lines i through fNum are joined back into one string with CRLF
                            // between them. Three lines therefore become one item with two CRLFs,
                            // which AddHeading receives as a single heading.
                            item += lines[j];
                            if (j < fNum)
                                item += "\r\n";
                        }
                        // Only the space-padded form of each tag is removed here.
                        item = item.Replace(" <CenteredShlokaTextStart> ", "").Replace(" <CenteredShlokaTextEnd> ", "");
                        // Setting i to fNum makes the outer loop resume after the closing line, so
                        // the joined lines are not rendered again.
                        AddHeading(item, patternSpacing * ScaleX, marg, TMarg, patternSpacing, bodyWidth); i = fNum;
                        continue;
                    }

                    //Page Break inside prediction
                    if (item.Contains("<NewPage>"))
                    {
                        FinishPageAndStart(marg, 0, TMarg, 0, patternSpacing, bodyWidth);
                        continue;
                    }

                    //Shloka-Body Font
                    // <ShlokaTextStart>UnicodeText<ShlokaTextEnd>
                    if (item.Contains("<ShlokaTextStart>"))
                    {
                        // Like the centred block, this scans forward to the end tag, but each line
                        // between them is then rendered separately in the shloka font.
                        int fNum = i;
                        while (!lines[fNum].Contains("<ShlokaTextEnd>"))
                            fNum++;
                        for (int j = i; j <= fNum; j++)
                        {
                            // The stripped text is written back into lines, so the array no longer
                            // holds the tags for these indexes.
                            lines[j] = lines[j].Replace(" <ShlokaTextStart> ", "").Replace(" <ShlokaTextEnd> ", "");
                            line = lines[j];
                            if (OverflowState != 0 || line != "")
                            {
                                if (line.Length == 0)
                                    EmptyLineCount++;
                                // Each pass places the part of the line that fits, removes those
                                // characters, and starts a new page for whatever is left.
                                do
                                {
                                    if (line.Length > 0)
                                        AppendFittedLine(patternSpacing * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out line1, ref OverflowState, lines.Length + 9);
                                    else
                                        line1 = "";

                                    // Remove trailing new line characters
                                    while (line1.EndsWith("\r\n"))
                                        line1 = line1.Substring(0, line1.Length - 2);

                                    // Shloka lines use TextFamily12 and TextStyle12 at
                                    // HeadingFontSize, left aligned, rather than the prediction
                                    // font.
                                    tb = new TextBlock();
                                    tb.Width = ContentPanel.Width;
                                    tb.FontSize = HeadingFontSize;
                                    tb.FontFamily = Fonts.TextFamily12;
                                    tb.FontWeight = GetFontWeight(Fonts.TextStyle12);
                                    tb.FontStyle = GetFontStyle(Fonts.TextStyle12);
                                    tb.LineHeight = LineSpacing * FontScale;
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor30);
                                    tb.Text = line1;
                                    tb.TextAlignment = TextAlignment.Left;
                                    PredictionBlock.Inlines.Add(tb);
                                    // The consumed count is the fitted text's length after its
                                    // trailing CRLFs are trimmed. If "abcdef" fits as "abc\r\n",
                                    // three characters are consumed and "def" goes to the next
                                    // page.
                                    pNoFlag = line1.Length;
                                    line = line.Substring(pNoFlag);
                                    // The loop exits when nothing is left, unless OverflowState is
                                    // 100 and this is not the final line. In that case one page
                                    // break still runs, and the while test then ends the loop.
                                    if (line.Length <= 0 && (OverflowState != 100 || j >= lines.Length - 1))
                                        break;
                                    FinishPageAndStart(marg, 0, TMarg, 0, patternSpacing, bodyWidth);
                                } while (line.Length > 0);
                            }
                        }
                        // Skips the outer loop past the shloka block that was just rendered.
                        i = fNum;
                        continue;
                    }

                    //<ColoredTextStart>UnicodeText<ColoredTextEnd>
                    if (item.Contains("<ColoredTextStart>"))
                    {
                        // Only the current line is coloured. Unlike the shloka branch, there is no
                        // search for the end tag on later lines.
                        lines[i] = lines[i].Replace(" <ColoredTextStart> ", "").Replace(" <ColoredTextEnd> ", "");
                        line = lines[i];
                        do
                        {
                            if (line.Length > 0)
                                AppendFittedLine(patternSpacing * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out line1, ref OverflowState, lines.Length);
                            else
                                line1 = "";
                            // TextLayout.AppendText adds the fitted text in ThemeColor03 and
                            // returns how many characters of line it consumed. That count is then
                            // cut from the front of line.
                            pNoFlag = TextLayout.AppendText(line1, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor03, PredictionBlock);
                            line = line.Substring(pNoFlag);
                            if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                                break;
                            FinishPageAndStart(marg, 0, TMarg, 0, patternSpacing, bodyWidth);
                        } while (line.Length > 0);
                        // After the coloured text, an empty 6-point block with half the usual line
                        // height is added as spacing, and EmptyLineCount is incremented.
                        EmptyLineCount++;
                        line1 = "";
                        tb = new TextBlock();
                        tb.FontSize = 6;
                        tb.Text = line1;
                        tb.LineHeight = LineSpacing * FontScale / 2;
                        tb.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(tb);
                        continue;
                    }

                    // The check is made on a lower-cased copy, so the placeholder tags match in
                    // any letter case.
                    if (item.ToLower().Contains("<name.2>") || item.ToLower().Contains("<name.1>"))
                    {
                        if (line.Length == 0)
                            EmptyLineCount++;
                        // Placeholders are replaced before fitting, so the lengths used for page
                        // splitting are those of the substituted text.
                        line = ReplaceNamePlaceholders(line);
                        do
                        {
                            if (line.Length > 0)
                                AppendFittedLine(patternSpacing * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out line1, ref OverflowState, lines.Length);
                            else
                                line1 = "";
                            // AppendNamedText receives both the male and the female names, a
                            // second font and two colours, along with ChartType. It returns the
                            // consumed character count, which is used the same way as in the other
                            // branches.
                            pNoFlag = TextLayout.AppendNamedText(line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, new string[] { DallaRa.GlobalFunction.MaleSet.Name, DallaRa.GlobalFunction.FemaleSet.Name }, Fonts.TextFamily25.Source, GlobalState.DefaultScheme.ThemeColor03, GlobalState.DefaultScheme.ThemeColor27, ChartType, PredictionBlock);

                            line = line.Substring(pNoFlag);
                            if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                                break;
                            FinishPageAndStart(marg, 0, TMarg, 0, patternSpacing, bodyWidth);
                        } while (line.Length > 0);
                        continue;
                    }

                    //Default text
                    if (line.Length == 0)
                        EmptyLineCount++;
                    // Untagged lines use ThemeColor27 and follow the same fit, cut and new-page
                    // cycle as the tagged branches.
                    line = ReplaceNamePlaceholders(line);
                    do
                    {
                        if (line.Length > 0)
                            AppendFittedLine(patternSpacing * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out line1, ref OverflowState, lines.Length);
                        else
                            line1 = "";
                        pNoFlag = TextLayout.AppendText(line1, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        line = line.Substring(pNoFlag);

                        if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                            break;
                        FinishPageAndStart(marg, 0, TMarg, 0, patternSpacing, bodyWidth);
                    } while (line.Length > 0);
                }

                // The block is placed in the stack, the stack in ContentPanel, and the panel on
                // Page, so everything added above ends up on the current page.
                SectionStack.Children.Add(PredictionBlock);
                ContentPanel.Children.Add(SectionStack);
                Page.Children.Add(ContentPanel);
            }
        }

        #endregion
        /// <summary>
        /// Returns the stored KP number without recomputing cusps.
        /// </summary>
        public byte GetKpNo()
        {
            return kpNo;
        }
        /// <summary>
        /// Storing the number also applies it at once through ApplyCusp, so callers need no
        /// separate call to refresh the cusps.
        /// </summary>
        public void SetKpNo(byte o)
        {
            kpNo = o;
            ApplyCusp();
        }

        /// <summary>
        /// Cusps are recalculated only when gPackageType is 6. For any other package, the stored
        /// number is kept but not applied.
        /// </summary>
        public void ApplyCusp()
        {
            if (DallaRa.GlobalFunction.gPackageType == 6)
            {
                //applying here the respective cusp-set
                DallaRa.House_KP hou = new DallaRa.House_KP();
                // When no set is active, WorkingSet becomes the active set before the number is
                // applied to it.
                if (DallaRa.GlobalFunction.ActiveSet == null)
                    DallaRa.GlobalFunction.ActiveSet = WorkingSet;
                // The number is written to the active set and then passed to CuspCal as a short,
                // so the calculation uses the value just assigned.
                DallaRa.GlobalFunction.ActiveSet.KPNo = kpNo;
                hou.CuspCal((short)DallaRa.GlobalFunction.ActiveSet.KPNo);
            }
        }

        /// <summary>
        /// The variant is stored in ChartType before InitializeLanguage runs, so the language setup
        /// sees the new value.
        /// </summary>
        public void SetVariant(byte o)
        {
            ChartType = o;
            InitializeLanguage();
        }

        /// <summary>
        /// Only stores the value in layoutMode; nothing is redrawn here.
        /// </summary>
        public void SetPrintFlag(byte o)
        {
            layoutMode = o;
        }

        /// <summary>
        /// Offset is reset to 0 before PrintPages, so printing of the new text starts from the
        /// beginning.
        /// </summary>
        public void SetContentText(string text)
        {
            modelName = text;
            Offset = 0;
            PrintPages(modelName);
        }

        /// <summary>
        /// The paper name is stored and the page size is applied straight away from that name.
        /// </summary>
        public void SetPaperName(string text)
        {
            PaperName = text;
            ApplyPageSize(PaperName);
        }
    }
}

/*
 * Builds the WPF content for several printed report sections and adds it to the shared Page panel,
 * using a layout box (left, right, top, bottom, width, height) for each call. The text sections
 * follow one pattern. Each calls SetupColumnLayout and ResetMeasure, creates a new SectionStack
 * and PredictionBlock, and splits resource or DallaRa text on "\r\n". Each piece goes through
 * AppendFittedLine and TextLayout.GenerateBlocks, with FinishPageAndStart called whenever a piece
 * has to continue on a later page. The header, title and chart methods instead reset BaseOffset,
 * call ComputeScale and place a scaled panel. State shared across the methods includes the global
 * GlobalFunction.gPredictionText buffer (filled by DallaRa calls and read back here),
 * OverflowState, EmptyLineCount, PredictionFont and SmallFontSize2.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using DallaRa;
using System.Windows.Markup;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// For each of three positions, renders two subsections into one PredictionBlock, six in
        /// all. The first has heading Latitudes[Pos] and body HeaderTexts[Pos]. The second has
        /// heading PrnMatchStr segment 5 and a body chosen from a position-specific resource by
        /// LKTeva[Pos].
        /// </summary>
        private void RenderTevaSections(double left, double right, double top, double bottom, double width, double height)
        {
            SetupColumnLayout(left, right, top, bottom, width, height);
            // HeaderTexts and Latitudes are indexed by Pos 0 to 2 below, so each expanded resource
            // must yield at least three segments.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSaiLKTevaDetails"), ref LanguageResources);
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKTevaNm"), ref LanguageResources);

            byte[] LKTeva;
            DallaRa.LalKitab CalLK = new DallaRa.LalKitab();
            // CallGetLkTeva fills LKTeva. Entries 0 to 2 are read later, and each is used as an
            // index into that position's resource array, so it must be below that array's length.
            CalLK.CallGetLkTeva(out LKTeva);

            int index = 0;
            string[] strPointer;
            string[] SourceString;
            string Tabledetails, Teststr, headerText;
            byte Pos;

            ResetMeasure();
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            // SectionStack and PredictionBlock are fields, so each render method replaces whatever
            // block the previous one left there before appending its own text.
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            TextBlock LineSpaceTextblock;
            PredictionFont = Fonts.TextFamily11;

            // Pos selects the position (0, 1, 2). L = 0 renders the heading-and-text pair from
            // HeaderTexts, and L = 1 renders the second pair from the position's resource.
            for (Pos = 0; Pos < 3; Pos++)
            {
                for (int L = 0; L < 2; L++)
                {
                    #region for left and right
                    if (L == 0)
                    {
                        AddCenteredSection(Latitudes[Pos], width * ScaleX, Fonts.TextFamily04, left, top, width, height);
                        GlobalFunction.gPredictionText = HeaderTexts[Pos];

                        // Trailing "\r\n" pairs are stripped so the Split below yields no trailing
                        // empty entries. For example, "A\r\nB\r\n\r\n" becomes "A\r\nB" and splits
                        // into ["A", "B"].
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }
                    }
                    else
                    {
                        // Segment 5 of PrnMatchStr is the heading of every second subsection.
                        // RenderDebtsDetail uses the same segment for its second pass.
                        headerText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchStr"), ref LanguageResources)[5];
                        AddCenteredSection(headerText, width * ScaleX, Fonts.TextFamily04, left, top, width, height);
                        // Pos 0 and 1 each have their own resource, and any other Pos value falls
                        // through to the last one.
                        if (Pos == 0) strPointer = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKRatandh"), ref LanguageResources);
                        else if (Pos == 1) strPointer = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKDharmi"), ref LanguageResources);
                        else strPointer = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKNaabalig"), ref LanguageResources);

                        // LKTeva[Pos] picks which segment of the position's resource becomes the
                        // body text.
                        GlobalFunction.gPredictionText = strPointer[LKTeva[Pos]];

                        while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }
                    }

                    // StringSplitOptions.None keeps empty entries, so blank lines between
                    // paragraphs survive as "" and can be counted below.
                    SourceString = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None); //to split on basis of escape sequences.
                    for (int i = 0; i < SourceString.Length; i++)
                    {
                        Tabledetails = SourceString[i];
                        // While OverflowState is 0, empty lines are dropped entirely. The
                        // EmptyLineCount increment on the next line is therefore only reached for
                        // empty lines when OverflowState is non-zero.
                        if (OverflowState == 0 && SourceString[i] == "") continue;
                        if (Tabledetails.Length == 0) EmptyLineCount = EmptyLineCount + 1;

                        // Fits one source line, possibly across several pages. AppendFittedLine
                        // gets the available width and height plus the line with "\r\n" appended,
                        // returns the portion to lay out in Teststr, and may update OverflowState.
                        // GenerateBlocks appends that portion to PredictionBlock and returns how
                        // many characters it consumed, so the remainder is carried to the next
                        // iteration.
                        do
                        {
                            if (Tabledetails.Length > 0)
                                AppendFittedLine(width * ScaleX, BlockHeight2, Tabledetails + "\r\n", LineSpacing2, out Teststr, ref OverflowState, SourceString.Length);
                            else
                                Teststr = "";

                            // An empty line still goes through GenerateBlocks with Teststr = "",
                            // so the blank line can still produce layout in PredictionBlock.
                            index = TextLayout.GenerateBlocks(Teststr, Tabledetails, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                            // The loop exits when nothing is left and either OverflowState is not
                            // 100 or this was the last line. If the line is used up but
                            // OverflowState is 100 and more lines follow, FinishPageAndStart still
                            // runs once, and the while condition then ends the loop. This gives a
                            // page break between lines. If text remains, FinishPageAndStart runs
                            // and the rest is fitted on the new page.
                            Tabledetails = Tabledetails.Substring(index);
                            //Page Continuity
                            if (Tabledetails.Length <= 0 && ((OverflowState != 100) || (i >= SourceString.Length - 1)))
                                break;
                            FinishPageAndStart(left, 0, top, 0, width, height);
                        } while (Tabledetails.Length > 0);
                    }

                    //To add last blank line
                    EmptyLineCount = EmptyLineCount + 1;
                    // After each subsection a spacer TextBlock is appended, half a line high with
                    // a font size of 6 times FontScale, to separate it from the next one.
                    Teststr = "";
                    LineSpaceTextblock = new TextBlock();
                    LineSpaceTextblock.FontSize = 6 * FontScale;
                    LineSpaceTextblock.Text = Teststr;
                    LineSpaceTextblock.LineHeight = LineSpacing * FontScale / 2;
                    LineSpaceTextblock.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add(LineSpaceTextblock);
                    #endregion for left and right
                }
            }

            // The nesting order is PredictionBlock inside SectionStack, inside ContentPanel,
            // inside Page. ContentPanel is the panel whose width sized the block.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Draws segment 4 of PrnSaiLKHeadStr as a stretched title within the given box.
        /// </summary>
        private void RenderHeader(double left, double right, double top, double bottom, double width, double height)
        {
            string[] HeaderNameStr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSaiLKHeadStr"), ref LanguageResources);
            AddStretchedTitle(HeaderNameStr[4], left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Renders one note section. The heading comes from segment 10 of PrnLKHeadStr and the body
        /// from segment 0 of SaiLKNote, using the same line-fitting loop as RenderTevaSections.
        /// </summary>
        private void RenderNote(double left, double right, double top, double bottom, double width, double height)
        {
            SetupColumnLayout(left, right, top, bottom, width, height);
            int index = 0;
            // The body is written into the global gPredictionText and split from there further
            // down, so nothing between this line and the Split may overwrite that buffer.
            GlobalFunction.gPredictionText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("SaiLKNote"), ref LanguageResources)[0];
            PredictionFont = Fonts.TextFamily11;
            ResetMeasure();

            string Tabledetails = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKHeadStr"), ref LanguageResources)[10];
            string Teststr;
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            // The heading is added before any body lines, so it appears above the text that
            // follows it.
            AddCenteredSection(Tabledetails, width * ScaleX, Fonts.TextFamily04, left, top, width, height);

            // Trailing line breaks are not stripped here. Any trailing empty entries are handled
            // by the OverflowState check inside the loop.
            string[] SourceString = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None); //to split on basis of escape sequences.

            for (int i = 0; i < SourceString.Length; i++)
            {
                Tabledetails = SourceString[i];
                if (OverflowState == 0 && SourceString[i] == "") continue;
                if (Tabledetails.Length == 0) EmptyLineCount = EmptyLineCount + 1;

                do
                {
                    // Same fitting step as in RenderTevaSections: AppendFittedLine picks the
                    // fitting portion and GenerateBlocks reports how many characters it consumed.
                    if (Tabledetails.Length > 0)
                        AppendFittedLine(width * ScaleX, BlockHeight2,
                            Tabledetails + "\r\n", LineSpacing2, out Teststr, ref OverflowState, SourceString.Length);
                    else
                        Teststr = "";

                    //section-2 : Text is splited at various height on various pages. 

                    index = TextLayout.GenerateBlocks(Teststr, Tabledetails, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                    Tabledetails = Tabledetails.Substring(index);
                    //Page Continuity                    
                    if (Tabledetails.Length <= 0 && ((OverflowState != 100) || (i >= SourceString.Length - 1)))
                        break;
                    // Reached when the line still has text left, or when the line is used up but
                    // OverflowState is 100 and more lines follow.
                    FinishPageAndStart(left, 0, top, 0, width, height);
                } while (Tabledetails.Length > 0);
            }

            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Places a bold title line, segment 2 of PrnSaiLKHeadStr followed by StartYear, Separator
        /// and StartYear + 1, inside a uniformly stretched Viewbox at the converted position.
        /// </summary>
        private void RenderReadingHeader(double left, double right, double top, double bottom, double width, double height)
        {
            double xv = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // BaseOffset is reset to 0 before ComputeScale, so the position conversions below do not
            // include an offset left over from earlier calls.
            BaseOffset = 0;
            // ComputeScale sets ScaleX and ScaleY from the box size, and these are read
            // immediately below.
            ComputeScale(width, height);

            // The header font is scaled by the smaller of ScaleX and ScaleY, so the title stays
            // within the tighter dimension.
            double minvalimeter = ScaleX;
            if (ScaleX > ScaleY)
            {
                minvalimeter = ScaleY;
            }

            // The result is truncated to an int. For example, if HeaderFontBase + Padding is 20
            // and the smaller scale is 0.75, TitleFontSize is 15.
            TitleFontSize = (int)((HeaderFontBase + Padding) * minvalimeter);
            double dataXLevel = ConvertXPosition(xv);
            double dataYLevel = ConvertYPosition(top);

            StackPanel SelectableTablePanel = new StackPanel();
            SelectableTablePanel.Width = width * WidthScale;
            SelectableTablePanel.Height = height * HeightScale;
            // Only the left and top margins are converted positions. The right and bottom margins
            // are passed through unconverted.
            SelectableTablePanel.Margin = new Thickness(dataXLevel, dataYLevel, rightMargin, bottomMargin);
            // Stretch.Uniform scales the title stack to fit the panel while keeping its aspect
            // ratio, so a long title shrinks rather than being clipped.
            Viewbox RowHederViewbox = new Viewbox();
            RowHederViewbox.Stretch = Stretch.Uniform;

            TextBlock RowHederColTextBlock;
            StackPanel RowHederColStackPanel = new StackPanel();
            RowHederColStackPanel.Width = width * WidthScale;
            RowHederColStackPanel.Height = height * HeightScale;
            RowHederColStackPanel.HorizontalAlignment = HorizontalAlignment.Center;

            RowHederColTextBlock = new TextBlock();
            RowHederColTextBlock.FontSize = TitleFontSize;
            RowHederColTextBlock.FontFamily = Fonts.TextFamily11;
            RowHederColTextBlock.FontWeight = FontWeights.Bold;
            RowHederColTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
            RowHederColTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            string[] PageHeader = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSaiLKHeadStr"), ref LanguageResources);
            // The year range is built as StartYear, then Separator, then StartYear + 1. For a
            // start year N, the title ends with "N" + Separator + "N+1".
            RowHederColTextBlock.Text = PageHeader[2] + " " + StartYear.ToString() + Separator + Convert.ToString(StartYear + 1);
            RowHederColStackPanel.Children.Add(RowHederColTextBlock);

            RowHederViewbox.Child = RowHederColStackPanel;
            SelectableTablePanel.Children.Add(RowHederViewbox);

            Page.Children.Add(SelectableTablePanel);
        }

        /// <summary>
        /// Draws the debts table header, taken from GetTable_Header with selector 2, centred in the
        /// box using TextFamily09 from a freshly loaded font scheme.
        /// </summary>
        private void RenderDebts(double left, double right, double top, double bottom, double width, double height)
        {
            string debtsHeader = DallaRa.GlobalFunction.GetTable_Header("LKDebts", ChartType, (byte)2);
            ThemePalette scheme;
            scheme = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(scheme.TextFamily09, debtsHeader, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Renders an introductory paragraph, segment 1 of PrnLKDebtsStr, then nine entries. Each
        /// entry has two subsections: the prediction text from CallGetLKDebtsPrediction, then a
        /// detail text from GetRinaDetails under the PrnMatchStr segment 5 heading. All of it goes
        /// into one PredictionBlock.
        /// </summary>
        private void RenderDebtsDetail(double left, double right, double top, double bottom, double width, double height)
        {
            SetupColumnLayout(left, right, top, bottom, width, height);
            string DocStr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKDebtsStr"), ref LanguageResources)[1];
            int index = 0;
            string Teststr = "";
            string rightAns = "";
            byte Target_Rasi_Number, RN;
            string Permonth = "";
            int NOL = 0;
            DallaRa.LalKitab LK = new DallaRa.LalKitab();

            ResetMeasure();

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            TextBlock LineSpaceTextblock;

            // Trailing "\r\n" pairs are removed before splitting, so no trailing empty lines are
            // produced.
            while (DocStr.EndsWith("\r\n"))
            {
                DocStr = DocStr.Substring(0, DocStr.Length - 2);
            }

            string[] SourceString = DocStr.Split(new string[] { "\r\n" }, StringSplitOptions.None); //to split on basis of escape sequences.
            for (int i = 0; i < SourceString.Length; i++)
            {
                DocStr = SourceString[i];
                if (OverflowState == 0 && SourceString[i] == "") continue;
                if (DocStr.Length == 0) EmptyLineCount = EmptyLineCount + 1;

                do
                {
                    if (DocStr.Length > 0) AppendFittedLine(width * ScaleX, BlockHeight2, DocStr + "\r\n", LineSpacing2, out Teststr, ref OverflowState, SourceString.Length);
                    else
                        Teststr = "";
                    // The introductory lines use whatever PredictionFont is current at this point.
                    // The per-entry font selection further down only affects text rendered after
                    // it.
                    index = TextLayout.GenerateBlocks(Teststr, DocStr, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    DocStr = DocStr.Substring(index);
                    if (DocStr.Length <= 0 && ((OverflowState != 100) || (i >= SourceString.Length - 1)))
                        break;
                    FinishPageAndStart(left, 0, top, 0, width, height);

                } while (DocStr.Length > 0);
            }

            //To add last blank line
            EmptyLineCount = EmptyLineCount + 1;
            Teststr = "";
            LineSpaceTextblock = new TextBlock();
            LineSpaceTextblock.FontSize = 6 * FontScale;
            LineSpaceTextblock.Text = Teststr;
            LineSpaceTextblock.LineHeight = LineSpacing * FontScale / 2;
            LineSpaceTextblock.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(LineSpaceTextblock);

            // RN runs 0 to 8, nine entries. The DallaRa calls below receive RN + 1, so they see 1
            // to 9.
            for (RN = 0; RN <= 8; RN++)
            {
                NOL = 0;

                // The byte returned for RN is kept and passed to GetRinaDetails together with RN +
                // 1.
                Target_Rasi_Number = LK.CallGetLkRina(RN);//getting Rashi number using target rashi number.
                Permonth = string.Empty;
                LK.CallGetLKDebtsPrediction(Convert.ToByte(RN + 1), 0, ChartType);//getting permonth text.

                // CallGetLKDebtsPrediction leaves its text in the global gPredictionText. It is
                // copied to Permonth at once because that buffer is rewritten for each entry.
                Permonth = GlobalFunction.gPredictionText;

                ThemePalette scheme;
                scheme = GlobalState.LoadFontSchemeWithCount();
                // Only values 1 and 2 change the font. Any other value keeps the PredictionFont
                // already set.
                if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = scheme.TextFamily11;
                else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = scheme.TextFamily16;
                // This loop runs exactly twice per entry: NOL = 0 renders the prediction
                // subsection, and NOL = 1 renders the detail subsection before the break at the
                // end.
                do
                {
                    if (NOL == 0)
                    {
                        // rightAns is fetched on the first pass but only rendered on the second.
                        // The trimming that follows acts on gPredictionText as it stands after
                        // GetRinaDetails returns.
                        rightAns = GetRinaDetails(RN + 1, Target_Rasi_Number);
                        { //Get the text # for Debts, According tho RN.
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            {
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                            }
                        }
                        DocStr = Permonth;

                        // On this pass the centred heading is Permonth, the text captured right
                        // after CallGetLKDebtsPrediction. The body is split from the current
                        // gPredictionText.
                        AddCenteredSection(DocStr, width * ScaleX, Fonts.TextFamily04, left, top, width, height);
                        string[] SourceString1 = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None); //to split on basis of escape sequences.
                        for (int i = 0; i < SourceString1.Length; i++)
                        {
                            DocStr = SourceString1[i];
                            if (OverflowState == 0 && SourceString1[i] == "") continue;
                            if (DocStr.Length == 0) EmptyLineCount = EmptyLineCount + 1;

                            do
                            {
                                if (DocStr.Length > 0) AppendFittedLine(width * ScaleX, BlockHeight2, DocStr + "\r\n", LineSpacing2, out Teststr, ref OverflowState, SourceString1.Length);
                                else
                                    Teststr = "";
                                // Same fit-and-carry step as elsewhere: the characters consumed
                                // are cut from DocStr, and any remainder goes onto a new page.
                                index = TextLayout.GenerateBlocks(Teststr, DocStr, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                DocStr = DocStr.Substring(index);
                                if (DocStr.Length <= 0 && ((OverflowState != 100) || (i >= SourceString1.Length - 1)))
                                    break;
                                FinishPageAndStart(left, 0, top, 0, width, height);
                            } while (DocStr.Length > 0);
                        }

                        //To add last blank line

                        EmptyLineCount = EmptyLineCount + 1;
                        Teststr = "";
                        LineSpaceTextblock = new TextBlock();
                        LineSpaceTextblock.FontSize = 6 * FontScale;
                        LineSpaceTextblock.Text = Teststr;
                        LineSpaceTextblock.LineHeight = LineSpacing * FontScale / 2;
                        LineSpaceTextblock.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(LineSpaceTextblock);
                    }
                    else
                    {
                        // On the second pass rightAns is put into gPredictionText, so the shared
                        // trim-and-split code can read it from the same place.
                        GlobalFunction.gPredictionText = rightAns;
                        { //Get the text # for Debts, According tho RN.
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            {
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                            }
                        }

                        // The second subsection of every entry uses segment 5 of PrnMatchStr as
                        // its heading.
                        DocStr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchStr"), ref LanguageResources)[5];
                        AddCenteredSection(DocStr, width * ScaleX, Fonts.TextFamily04, left, top, width, height);
                        string[] SourceString1 = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None); //to split on basis of escape sequences.
                        for (int i = 0; i < SourceString1.Length; i++)
                        {
                            DocStr = SourceString1[i];
                            if (OverflowState == 0 && SourceString1[i] == "") continue;
                            if (DocStr.Length == 0) EmptyLineCount = EmptyLineCount + 1;

                            do
                            {
                                if (DocStr.Length > 0)
                                    AppendFittedLine(width * ScaleX, BlockHeight2, DocStr + "\r\n", LineSpacing2, out Teststr, ref OverflowState, SourceString1.Length);
                                else
                                    Teststr = "";

                                //section-2 : Text is splited at various height on various pages. 

                                index = TextLayout.GenerateBlocks(Teststr, DocStr, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                DocStr = DocStr.Substring(index);
                                //Page Continuity                                    
                                if (DocStr.Length <= 0 && ((OverflowState != 100) || (i >= SourceString1.Length - 1)))
                                    break;
                                FinishPageAndStart(left, 0, top, 0, width, height);
                            } while (DocStr.Length > 0);
                        }

                        //To add last blank line
                        EmptyLineCount = EmptyLineCount + 1;
                        Teststr = "";
                        LineSpaceTextblock = new TextBlock();
                        LineSpaceTextblock.FontSize = 6 * FontScale;
                        LineSpaceTextblock.Text = Teststr;
                        LineSpaceTextblock.LineHeight = LineSpacing * FontScale / 2;
                        LineSpaceTextblock.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(LineSpaceTextblock);
                    }
                    // NOL is 0 on the first pass, so the loop continues. After the increment it is
                    // 1, and the second pass ends here.
                    if (NOL != 0) break;
                    NOL += 1;
                } while (true);
            }

            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Draws the notes text from GetTable_Notes with selector 0, centred in the box using
        /// TextFamily09 from a freshly loaded font scheme.
        /// </summary>
        private void RenderLalKitabNotes(double left, double right, double top, double bottom, double width, double height)
        {
            string notesText = DallaRa.GlobalFunction.GetTable_Notes("Lalkitab", ChartType, (byte)0);
            ThemePalette scheme;
            scheme = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(scheme.TextFamily09, notesText, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Renders nine reading sections, for indices 0 to 8. Each calls CallGetLkReading for
        /// StartYear, uses PlanetNames[index + 1] as the heading and lays out the returned text,
        /// all in one PredictionBlock.
        /// </summary>
        private void RenderReadings(double left, double right, double top, double bottom, double width, double height)
        {
            SetupColumnLayout(left, right, top, bottom, width, height);
            string Tabledetails;
            string Teststr;
            int index = 0;
            DallaRa.LalKitab LK = new DallaRa.LalKitab();
            ResetMeasure();

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            TextBlock LineSpaceTextblock;

            byte SrangeperMonth = 0;
            do
            {
                // The reading text for this index comes back in gPredictionText, which is trimmed
                // and split below.
                LK.CallGetLkReading(1, SrangeperMonth, 0, ChartType, StartYear);

                #region  text_Blocks_by_monthwise.

                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }

                // The heading is read at index + 1, so PlanetNames needs entries at indices 1 to
                // 9.
                AddCenteredSection(PlanetNames[SrangeperMonth + 1], width * ScaleX, Fonts.TextFamily04, left, top, width, height);
                //Call fuction to replace virtual font values as per choice

                ThemePalette scheme;
                // The font scheme is reloaded on every iteration. PredictionFont changes only when
                // PredictionFontFamily is 1 or 2.
                scheme = GlobalState.LoadFontSchemeWithCount();
                if (GlobalFunction.PredictionFontFamily == 1)
                {
                    PredictionFont = scheme.TextFamily11;
                }
                else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = scheme.TextFamily16;

                string[] SourceString1 = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None); //to split on basis of escape sequences.

                for (int i = 0; i < SourceString1.Length; i++)
                {
                    Tabledetails = SourceString1[i];
                    if (OverflowState == 0 && SourceString1[i] == "") continue;
                    if (Tabledetails.Length == 0) EmptyLineCount = EmptyLineCount + 1;

                    do
                    {
                        if (Tabledetails.Length > 0) AppendFittedLine(width * ScaleX, BlockHeight2, Tabledetails + "\r\n", LineSpacing2, out Teststr, ref OverflowState, SourceString1.Length);
                        else
                            Teststr = "";
                        // Same fitting step as the other sections: GenerateBlocks reports the
                        // characters consumed, and the rest is carried to a new page.
                        index = TextLayout.GenerateBlocks(Teststr, Tabledetails, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        Tabledetails = Tabledetails.Substring(index);
                        if (Tabledetails.Length <= 0 && ((OverflowState != 100) || (i >= SourceString1.Length - 1)))
                            break;
                        FinishPageAndStart(left, 0, top, 0, width, height);
                    } while (Tabledetails.Length > 0);
                }

                //To add last blank line
                EmptyLineCount += 1;
                Teststr = "";
                LineSpaceTextblock = new TextBlock();
                LineSpaceTextblock.FontSize = 6 * FontScale;
                LineSpaceTextblock.Text = Teststr;
                LineSpaceTextblock.LineHeight = LineSpacing * FontScale / 2;
                LineSpaceTextblock.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(LineSpaceTextblock);
                #endregion

                // The index is incremented after rendering, and the loop stops once it passes 8,
                // giving nine sections.
                SrangeperMonth++;
            }
            while (SrangeperMonth <= 8);
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Builds one chart cell: a title row of height SmallFontSize2 + 2 above a LeoChart filling
        /// the rest, placed at the converted position with size cellWidth × WidthScale by
        /// cellHeight × HeightScale.
        /// </summary>
        private void RenderChartCell(byte chartType, byte chartLayout, double left, double right, double top, double bottom, double cellWidth, double cellHeight)
        {
            double xPos = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(cellWidth, cellHeight);
            double or = ConvertXPosition(xPos);
            double rc = ConvertYPosition(top);
            // The chart cell scales with the larger of ScaleX and ScaleY. RenderReadingHeader
            // uses the smaller of the two.
            double tx = ScaleX;
            if (ScaleY > ScaleX)
            {
                tx = ScaleY;
            }
            if (tx < 0.5)
            {
                tx = 0.8;
            }
            else if ((tx > 0.5) && (tx < 1.3))
            {
                tx = 1.2;
            }
            else if ((tx > 1.3) && (tx < 1.6))
            {
                tx = 1.6;
            }
            else if (tx > 2.8)
            {
                tx = 2.8;
            }
            // Worked case: ScaleX 0.9 and ScaleY 1.1 give tx 1.1, snapped to 1.2. With a BaseSize
            // of 10, SmallFontSize2 becomes 12. SmallFontSize2 is a field that the text sections
            // also pass to GenerateBlocks, so this call affects later text rendering too.
            SmallFontSize2 = (int)(BaseSize * tx); // font size calculated
            // The label comes from the chartType parameter, but the substitution depends on the
            // ChartType field. Each branch replaces a fixed literal within the label.
            string format = GetChartLabel(chartType);
            if (ChartType == 0)
                format = format.Replace("LalKitab", "Sai Cynevel LalKitab");
            else
                format = format.Replace("kÁkÂPßÁÁf", "pÁNCanêc kÁkÂPßÁÁf");

            Grid result = new Grid();
            RowDefinition rd = new RowDefinition();
            // The fixed first row matches the SmallFontSize2 + 2 that is subtracted from the
            // chart's design height below, so the two rows add up to the cell height.
            rd.Height = new GridLength((double)(SmallFontSize2 + 2));
            result.RowDefinitions.Add(rd);
            result.RowDefinitions.Add(new RowDefinition());
            result.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock t;
            StackPanel sp = new StackPanel();
            Grid g2 = new Grid();
            g2.RowDefinitions.Add(new RowDefinition());
            g2.ColumnDefinitions.Add(new ColumnDefinition());

            // As in RenderReadingHeader, only the left and top margins are converted positions,
            // and the right and bottom margins are passed through unconverted.
            g2.Margin = new Thickness(or, rc, rightMargin, bottomMargin);

            g2.Width = cellWidth * WidthScale;
            g2.Height = cellHeight * HeightScale;
            g2.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(result, 0);
            Grid.SetColumn(result, 0);
            Viewbox vb = new Viewbox();
            sp = new StackPanel();
            t = new TextBlock();
            t.FontSize = SmallFontSize2;
            t.FontFamily = Fonts.TextFamily13;
            t.FontWeight = GetFontWeight(Fonts.TextStyle13);
            t.FontStyle = GetFontStyle(Fonts.TextStyle13);
            t.HorizontalAlignment = HorizontalAlignment.Center;
            t.VerticalAlignment = VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The 2-unit bottom margin on the title is the extra space that the + 2 in the first
            // row's height leaves room for.
            t.Margin = new Thickness(0, 0, 0, 2); // extra margin added to heading

            t.Text = format;
            sp.Children.Add(t);
            // The title uses Stretch.Uniform so the text keeps its proportions within the first
            // row.
            vb.Stretch = Stretch.Uniform;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.Child = sp;
            result.Children.Add(vb);

            sp = new StackPanel();
            vb = new Viewbox();
            Grid.SetRow(vb, 1);
            Grid.SetColumn(vb, 0);
            // The chart row uses Stretch.Fill, so the chart is scaled to fill the row even if that
            // changes its aspect ratio.
            vb.Stretch = Stretch.Fill;

            LeoChart myChart = new LeoChart();
            myChart.SetDesignWidth(cellWidth * WidthScale);
            // The design height excludes the title row, while the layout height set next is the
            // full cell height.
            myChart.SetDesignHeight((cellHeight - (SmallFontSize2 + 2)) * HeightScale);
            myChart.SetLayoutHeight(cellHeight * HeightScale);
            myChart.SetOriginX(0);
            myChart.SetOriginY(0);
            myChart.UseAltTheme = true;
            myChart.SetColorScheme(ColorSchemeName);
            myChart.SetChartTitle(FontSchemeName);
            myChart.SetPackageType(DallaRa.GlobalFunction.gPackageType);
            myChart.SetLanguage(ChartType);
            // SetChartIndex receives the same Padding field that RenderReadingHeader adds to
            // HeaderFontBase.
            myChart.SetChartIndex(Padding);
            myChart.SetChartLayout(chartLayout);
            myChart.SetTransitFlag(TransitFlag);
            myChart.SetVarshYear(StartYear);
            myChart.SetChartType(chartType);

            sp.Children.Add(myChart);
            sp.VerticalAlignment = VerticalAlignment.Stretch;
            // The background brush is set on the chart's stack panel, so it fills the chart row
            // behind the chart.
            sp.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
            vb.Child = sp;

            result.Children.Add(vb);
            g2.Children.Add(result);

            // Only g2 is added to Page. The title and chart grid is nested inside it, which is
            // what positions the whole cell.
            Page.Children.Add(g2);
        }
    }
}

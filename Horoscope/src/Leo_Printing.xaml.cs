/*
 * Lays out horoscope prediction text on printable pages. Each Render method gathers text, either
 * read back from GlobalFunction.gPredictionText after a DallaRa prediction call or taken from
 * server data, splits it into CRLF lines and pours them into one justified PredictionBlock. Every
 * line passes through the same fitting loop: AppendFittedLine produces the part that fits,
 * TextLayout.AddFittedText adds it and returns how many characters were used, and
 * FinishPageAndStart runs when text remains or OverflowState is 100. The methods share instance
 * state across calls (OverflowState, EmptyLineCount, PredictionFont, PredictionBlock,
 * SectionStack, ContentPanel) as well as the global prediction text. Each method therefore sets up
 * the layout and the block before its loops, and only at the end attaches the block through
 * SectionStack and ContentPanel to Page.
 */
namespace Horoscope
{
    #region UsingDirectives

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using System.Windows.Xps;
    using System.Windows.Xps.Packaging;

    using DallaRa;
    using PdfSharp;
    using PdfSharp.Pdf;
    using PdfSharp.Drawing;

    #endregion


  
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Prints the gems reading for Rasi[0] and ChartType in two parts, part 0 and then part 1,
        /// separated by a half-height spacer, into a single PredictionBlock.
        /// </summary>
        private void RenderGemsReading(double left, double right, double top, double bottom, double width, double height)
        {
            // The Contains check keeps CurrentKey in RenderedKeys at most once, however many times
            // this key is rendered.
            if (RenderedKeys.Contains(CurrentKey) == false)
            {
                RenderedKeys.Add(CurrentKey);
            }

            // When TryPrintEditedPrediction returns true, the edited text replaces the generated
            // reading and nothing below runs. The key has still been recorded above.
            if (TryPrintEditedPrediction(left, right, top, bottom, width, height))
            {
                return;
            }

            // The column layout is set before PredictionBlock reads ContentPanel.Width below.
            SetupColumnLayout(left, right, top, bottom, width, height);
            // Holds the number of characters AddFittedText consumed in the latest pass, which is
            // used to cut the placed prefix off the current line.
            int @do = 0;

            DallaRa.Prediction pred = new DallaRa.Prediction();

            // Requests part 0; the text is read back from GlobalFunction.gPredictionText below.
            pred.GetGemsReading(0, GlobalFunction.ActiveSet.Rasi[0], ChartType);
            ThemePalette pf = new ThemePalette();
            pf = GlobalState.LoadFontSchemeWithCount();
            // Font selection: 1 picks TextFamily11 and 2 picks TextFamily16. Any other value
            // leaves PredictionFont as it was set by an earlier render.
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = pf.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = pf.TextFamily16;
            }
            // Measurement state is reset before any line is fitted, so overflow tracking starts
            // fresh for this reading.
            ResetMeasure();

            // StringSplitOptions.None keeps blank lines, so "a\r\n\r\nb" becomes ["a", "", "b"]. A
            // blank entry is printed only while OverflowState is nonzero.
            string[] write = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string line = "";
            // A new SectionStack and PredictionBlock are created on each call. The block gets the
            // fixed height BlockHeight2 and the width already set on ContentPanel.
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            for (int i = 0; i < write.Length; i++)
            {
                line = write[i];
                // Non-empty lines always pass this test. Empty lines pass only while an overflow
                // is in progress.
                if (OverflowState != 0 || write[i] != "")
                {
                    // Only blank lines that pass the filter are counted in EmptyLineCount.
                    if (line.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    // Each pass places as much of the line as fits and drops that prefix. A long
                    // line may take several passes and start new pages between them.
                    do
                    {
                        string write1 = "";
                        // A blank line skips AppendFittedLine, so write1 stays "" for it.
                        // Otherwise the width scaled by ScaleX, the line plus CRLF and the total
                        // line count go in, and OverflowState comes back by ref.
                        if (line.Length > 0)
                        {
                            AppendFittedLine((width * ScaleX), BlockHeight2, (line + "\r\n"), LineSpacing2, out write1, ref OverflowState, write.Length);
                        }

                        // The returned count must lie between 0 and the line's length, or the
                        // Substring call that follows throws.
                        @do = TextLayout.AddFittedText(write1, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        line = line.Substring(@do);
                        if ((line.Length <= 0) && (OverflowState != 100 || i >= write.Length - 1))
                        {
                            break;
                        }
                        // Starts the next page with 0 passed for both the right and the bottom
                        // argument.
                        FinishPageAndStart(left, 0, top, 0, width, height);
                    } while (line.Length > 0);
                }
            }

            // A 6-point (scaled) empty TextBlock with half the line height is added as a small gap
            // between part 0 and part 1, and it counts as one more empty line.
            EmptyLineCount++;
            var lin = "";
            TextBlock text = new TextBlock();
            text.FontSize = 6 * FontScale;
            text.Text = lin;
            text.LineHeight = LineSpacing * FontScale / 2;
            text.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(text);
            // Part 1 replaces GlobalFunction.gPredictionText, so part 0 must already be fully
            // placed at this point.
            pred.GetGemsReading(1, GlobalFunction.ActiveSet.Rasi[0], ChartType);
            string[] lis = GlobalFunction.gPredictionText.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
            for (int h = 0; h < lis.Length; h++)
            {
                string l = lis[h];
                // Same filter and fitting loop as for part 0. OverflowState carries over from part
                // 0.
                if (OverflowState != 0 || lis[h] != "")
                {
                    if (l.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    do
                    {
                        string write1 = "";
                        if (l.Length > 0)
                        {
                            AppendFittedLine((width * ScaleX), BlockHeight2, (l.ToString() + "\r\n"), LineSpacing2, out write1, ref OverflowState, lis.Length);
                        }

                        @do = TextLayout.AddFittedText(write1, l, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                        l = l.Substring(@do);
                        if ((l.Length <= 0) && (OverflowState != 100 || h >= lis.Length - 1))
                        {
                            break;
                        }
                        FinishPageAndStart(left, 0, top, 0, width, height);
                    } while (l.Length > 0);
                }
            }

            // The tree is assembled only after all text is placed: PredictionBlock into
            // SectionStack, SectionStack into ContentPanel, ContentPanel onto Page.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        private double MeasureFittingText(double b, double e, string p, double s, out string @as)
        {
            // The measuring box is cleared and sized to the target area on every call, so results
            // from earlier calls do not carry over.
            MeasureRichBox.Document.Blocks.Clear();
            MeasureRichBox.Height = e;
            MeasureRichBox.Width = b;
            MeasureRichBox.FontFamily = PredictionFont;
            MeasureRichBox.FontSize = SmallFontSize2;
            MeasureRichBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            MeasureRichBox.AppendText(p);
            // UpdateLayout forces a layout pass so that the line lengths read below reflect the
            // text just appended.
            MeasureGrid.UpdateLayout();
            int by = 0;
            double @do = 0;
            int dp = 0;
            // With dp at 0 the estimate is 4 × (SmallFontSize2 + 2), for example 48 when the font
            // size is 10.
            @do = ((dp + 4) * (SmallFontSize2 + 2));
            for (int @if = 0; @if <= dp; @if++)
            {
                by += MeasureBox.GetLineLength(@if);
            }

            // The branch depends on whether the counted characters cover all of p.
            if (by < p.Length)
            {
                by -= MeasureBox.GetLineLength(dp);
            }
            else if (e - @do > 40 * s)
            {
                // Example: font size 10 gives an estimate of 48. With e = 500 and s = 1, 500 − 48
                // = 452 > 40, so 38 is returned.
                @do -= (SmallFontSize2);
            }
            // by is never above p.Length at this point, so Substring stays in range.
            @as = p.Substring(0, by);
            // The measuring panel is collapsed again once measuring is done.
            MeasurePanel.Visibility = System.Windows.Visibility.Collapsed;
            return @do;
        }

        /// <summary>
        /// Prints a prediction delivered as one "*$*"-separated string in
        /// GlobalState.DataServerInfoValue.PredictionData: a centred heading followed by justified
        /// body text in a font named by the data itself.
        /// </summary>
        private void RenderSplitPrediction(double left, double right, double top, double bottom, double width, double height)
        {
            var lt = "*$*";
            // ContentPanel is recreated before SetupColumnLayout here. The other render methods
            // reuse the existing panel.
            ContentPanel = new StackPanel();
            SetupColumnLayout(left, right, top, bottom, width, height);
            int dp = 0;
            // StringSplitOptions.None keeps empty pieces, so piece positions stay fixed even when
            // a field is blank.
            string[] @in = GlobalState.DataServerInfoValue.PredictionData.Split(new string[] { lt }, StringSplitOptions.None);
            // Inside this branch, pieces 0, 2 and 3 are indexed, so the data needs at least four
            // pieces. Piece 1 is not read.
            if (@in.Length > 1)
            {
                ResetMeasure();
                SectionStack = new StackPanel();
                PredictionBlock = new TextBlock();
                // Unlike the other render methods, no fixed Height is set on this block.
                PredictionBlock.Width = ContentPanel.Width;
                PredictionBlock.TextWrapping = TextWrapping.Wrap;
                PredictionBlock.TextAlignment = TextAlignment.Justify;
                PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
                PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
                // Piece 0 is used as a font family name for both the heading and the body text.
                FontFamily img = new FontFamily(@in[0]);
                // Piece 2 is added as a centred section at the scaled width, in that font.
                AddCenteredSection(@in[2], width * ScaleX, img, left, top, width, height);
                // The body goes through the shared global text, overwriting whatever an earlier
                // reading left there.
                GlobalFunction.gPredictionText = @in[3];
                // Trailing CRLFs are removed so the split does not end in empty lines. For
                // example, "Body\r\n\r\n" becomes "Body".
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }
                PredictionFont = img;

                string[] @if1 = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                string line = "";
                for (int h = 0; h < @if1.Length; h++)
                {
                    line = @if1[h];
                    // Same blank-line filter and per-line fitting loop as the gems reading.
                    if (OverflowState != 0 || @if1[h] != "")
                    {
                        if (line.Length == 0)
                        {
                            EmptyLineCount++;
                        }
                        do
                        {
                            string write = "";
                            if (line.Length > 0)
                            {
                                AppendFittedLine((width * ScaleX), BlockHeight2, (line + "\r\n"), LineSpacing2, out write, ref OverflowState, @if1.Length);
                            }

                            dp = TextLayout.AddFittedText(write, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            line = line.Substring(dp);
                            if ((line.Length <= 0) && (OverflowState != 100 || h >= @if1.Length - 1))
                            {
                                break;
                            }
                           
                            // Reached when text remains, or when this line is consumed under
                            // overflow state 100 but is not the last line.
                            FinishPageAndStart(left, 0, top, 0, width, height);
         
                        } while (line.Length > 0);
                    }
                }

                SectionStack.Children.Add(PredictionBlock);
                ContentPanel.Children.Add(SectionStack);
            }
            // ContentPanel is attached to the page even when the data has no "*$*" split and no
            // text was added.
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Builds the "Nakshatra_Reading" table header for ChartType and adds it as centred text in
        /// the scheme's TextFamily09.
        /// </summary>
        private void RenderNakshatraTable(double left, double right, double top, double bottom, double width, double height)
        {
            var @do = GlobalFunction.GetTable_Header("Nakshatra_Reading", ChartType, 0);
            ThemePalette dp = new ThemePalette();
            dp = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(dp.TextFamily09, @do, left, right, top, bottom, width, height);
        }
      
        /// <summary>
        /// Prints the complete nakshatra reading. It walks the sectn script, which mixes numbered
        /// prediction sections, verses with meanings, a paya section and Moon, Sun and Mars
        /// readings, all into one PredictionBlock, with a spacer after each printed entry.
        /// </summary>
        private void RenderFullReading(double left, double right, double top, double bottom, double width, double height)
        {
            if (RenderedKeys.Contains(CurrentKey) == false)
            {
                RenderedKeys.Add(CurrentKey);
            }

            // As in the gems reading, an edited prediction takes over and the method returns once
            // the key is recorded.
            if (TryPrintEditedPrediction(left, right, top, bottom, width, height))
            {
                return;
            }

            // Holds the number of characters consumed in each fitting pass.
            int sdr = 0;
            SetupColumnLayout(left, right, top, bottom, width, height);
            byte[] dp1;
            DallaRa.Teva tv = new Teva();
            // dp1 supplies the lookup indices used below: entries 4 and 5 for nakshatra sections,
            // 2 for rashi, 9 for gana, 10 for yoni, 3 for planet and 18 for paya. Most of them get
            // 1 added first.
            tv.CallAvakhadaCalc(out dp1);
            string table = "Nakshatra_Reading";
            int tempp = 0;
            // sectn is the print script. Values 1 to 19 are nakshatra sections (13, 18 and 19 do
            // not appear). 0 prints the next verse, 20 is paya, and 30, 40 and 50 are the Moon,
            // Sun and Mars readings. Its 16 zeros match 5 + 8 + 1 + 1 + 1 verses, so every verse
            // stage runs through once.
            int[] sectn = { 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 20, 6, 0, 7, 0, 8, 0, 9, 0, 10, 0, 11, 0, 12, 0, 14, 0, 15, 0, 16, 0, 30, 40, 50, 17, 0 };
            // n1 is the verse number within a stage and r1 is the stage: 0 nakshatra, 1 rashi, 2
            // gana, 3 yoni, 4 planet.
            int n1 = 1, r1 = 0;
            // Reused for the spacer that follows each verse block.
            TextBlock tb = new TextBlock();
            ResetMeasure();
            ThemePalette pff = new ThemePalette();
            FontFamily ff = new FontFamily();
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            // Defaults set on the block. Each fitted run also passes its own font, size and colour
            // to AddFittedText.
            PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            for (int j = 0; j < sectn.Length; j++)
            {
                // Numbered sections from 1 to 19.
                if (sectn[j] > 0 && sectn[j] < 20)
                {
                    table = "Nakshatra_Reading";
                    var lines = "";
                    string[] line;
                    // The section number is passed as the requested part, together with dp1[4] + 1
                    // and dp1[5].
                    DallaRa.GlobalFunction.GetNakshatraPrediction(table, (ushort)(dp1[4] + 1), dp1[5], (ushort)Convert.ToByte(sectn[j]), ChartType);
                    // The untrimmed length is kept in tempp so the verse that follows can be
                    // skipped when this section was too short.
                    tempp = GlobalFunction.gPredictionText.Length;
                    pff = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = pff.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = pff.TextFamily16;
                    }
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    // Text shorter than 5 characters after trimming is not printed. continue also
                    // skips the spacer at the end of the loop body.
                    if (GlobalFunction.gPredictionText.Length < 5)
                    {
                        continue;
                    }
                    line = GlobalFunction.gPredictionText.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
                    for (int h = 0; h < line.Length; h++)
                    {
                        lines = line[h];
                        if (OverflowState != 0 || line[h] != "")
                        {
                            if (lines.Length == 0)
                            {
                                EmptyLineCount++;
                            }
                            do
                            {
                                string write1 = "";
                                if (lines.Length > 0)
                                {
                                    AppendFittedLine((width * ScaleX), BlockHeight2, (lines + "\r\n"), LineSpacing2, out write1, ref OverflowState, line.Length);
                                }

                                sdr = TextLayout.AddFittedText(write1, lines, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                lines = lines.Substring(sdr);
                                // Same break rule as the other loops, with ">" in the last-line
                                // test where the others use ">=".
                                if ((lines.Length <= 0) && (OverflowState != 100 || h > line.Length - 1))
                                {
                                    break;
                                }
                                FinishPageAndStart(left, 0, top, 0, width, height);
                            } while (lines.Length > 0);
                        }
                    }
                }
                else if (sectn[j] == 0)
                {
                    // typeee holds the verse meaning, printed after the verse itself. It stays ""
                    // for rashi and planet verses, so their meaning step is skipped.
                    string typeee = "";
                    // Each zero advances n1. When n1 passes the stage's verse count, r1 moves to
                    // the next stage and n1 starts at 1 again.
                    if (r1 == 0)
                    {
                        table = "Shlokas_on_Nakshatra";
                        DallaRa.GlobalFunction.GetShlokas(table, (ushort)(dp1[4] + 1), (ushort)n1, ChartType);
                        typeee = DallaRa.GlobalFunction.GetShlokasMeaning(table, (ushort)(dp1[4] + 1), (ushort)n1, ChartType);
                        n1++;
                        // The nakshatra stage has five verses, so the first five zeros print
                        // verses 1 to 5.
                        if (n1 > 5)
                        {
                            r1++;
                            n1 = 1;
                        }
                    }
                    else if (r1 == 1)
                    {
                        table = "Shlokas_on_Rashi";
                        DallaRa.GlobalFunction.GetShlokas(table, (ushort)(dp1[2] + 1), (ushort)n1, ChartType);
                        typeee = "";
                        n1++;
                        // The rashi stage has eight verses, indexed by dp1[2] + 1.
                        if (n1 > 8)
                        {
                            r1++;
                            n1 = 1;
                        }
                    }
                    else if (r1 == 2)
                    {
                        table = "Shlokas_on_Gana";
                        DallaRa.GlobalFunction.GetShlokas(table, (ushort)(dp1[9] + 1), (ushort)n1, ChartType);
                        typeee = DallaRa.GlobalFunction.GetShlokasMeaning(table, (ushort)(dp1[9] + 1), (ushort)n1, ChartType);
                        n1++;
                        // Gana, yoni and planet each have a single verse, so each uses one zero.
                        if (n1 > 1)
                        {
                            r1++;
                            n1 = 1;
                        }
                    }
                    else if (r1 == 3)
                    {
                        table = "Shlokas_on_Yoni";
                        DallaRa.GlobalFunction.GetShlokas(table, (ushort)(dp1[10] + 1), (ushort)n1, ChartType);
                        typeee = DallaRa.GlobalFunction.GetShlokasMeaning(table, (ushort)(dp1[10] + 1), (ushort)n1, ChartType);
                        n1++;
                        if (n1 > 1)
                        {
                            r1++;
                            n1 = 1;
                        }
                    }
                    else if (r1 == 4)
                    {
                        table = "Shlokas_on_Planet";
                        // The planet lookup uses dp1[3] as it is, without adding 1.
                        DallaRa.GlobalFunction.GetShlokas(table, (ushort)dp1[3], (ushort)n1, ChartType);
                        typeee = "";
                        n1++;
                        if (n1 > 1)
                        {
                            r1++;
                            n1 = 1;
                        }
                    }
                    var lines = "";
                    string[] line;
                    // tempp still holds the length of the most recent numbered section. If it was
                    // under 5, this verse is dropped as well, and the shared text is cleared
                    // first.
                    if (tempp < 5)
                    {
                        GlobalFunction.gPredictionText = "";
                        continue;
                    }
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    // A verse that is shorter than 5 characters after trimming is also dropped,
                    // with the shared text cleared.
                    if (GlobalFunction.gPredictionText.Length < 5)
                    {
                        GlobalFunction.gPredictionText = "";
                        continue;
                    }
                    line = GlobalFunction.gPredictionText.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
                    for (int h = 0; h < line.Length; h++)
                    {
                        // Verse lines are indented with two tabs. A short final line gets four
                        // tabs instead; for example "abc" on the last line becomes "\t\t\t\tabc".
                        lines = "\t\t" + line[h];
                        if (h == line.Length - 1 && line[h].Length < 15)
                        {
                            lines = "\t\t\t\t" + line[h];
                        }
                        // The tab prefix means lines is never empty here, so EmptyLineCount is not
                        // increased for verse lines.
                        if (OverflowState != 0 || line[h] != "")
                        {
                            if (lines.Length == 0)
                            {
                                EmptyLineCount++;
                            }
                            do
                            {
                                string write1 = "";
                                if (lines.Length > 0)
                                {
                                    // The line count passed in is 9 more than the number of verse
                                    // lines. Only this call adds such an offset.
                                    AppendFittedLine((width * ScaleX), BlockHeight2, (lines + "\r\n"), LineSpacing2, out write1, ref OverflowState, line.Length + 9);
                                }

                                // Trailing CRLFs are stripped so the consumed length matches
                                // lines. If "\t\tabc\r\n" came back whole, stripping gives length
                                // 5 and Substring(5) leaves "". The unstripped length 7 would
                                // throw.
                                while (write1.EndsWith("\r\n"))
                                {
                                    write1 = write1.Substring(0, write1.Length - 2);
                                }

                                // Each fitted part of a verse becomes its own left-aligned
                                // TextBlock in the heading font, size and ThemeColor30, added
                                // inline to PredictionBlock.
                                TextBlock text = new TextBlock();
                                text.Width = ContentPanel.Width;
                                text.FontSize = HeadingFontSize;
                                text.FontFamily = Fonts.TextFamily12;
                                text.FontWeight = GetFontWeight(Fonts.TextStyle12);
                                text.FontStyle = GetFontStyle(Fonts.TextStyle12);
                                text.LineHeight = LineSpacing * FontScale;
                                text.HorizontalAlignment = HorizontalAlignment.Left;
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor30);
                                text.Text = write1;
                                text.TextAlignment = TextAlignment.Left;
                                PredictionBlock.Inlines.Add(text);

                                // The consumed count here is the stripped length of write1, not a
                                // value returned by AddFittedText.
                                sdr = write1.Length;
                                lines = lines.Substring(sdr);
                                if ((lines.Length <= 0) && (OverflowState != 100 || h >= line.Length - 1))
                                {
                                    break;
                                }
                                FinishPageAndStart(left, 0, top, 0, width, height);
                            } while (lines.Length > 0);
                        }
                    }

                    // A half-height spacer separates the verse from its meaning.
                    EmptyLineCount++;
                    lines = "";
                    tb = new TextBlock();
                    tb.FontSize = 6 * FontScale;
                    tb.Text = lines;
                    tb.LineHeight = LineSpacing * FontScale / 2;
                    tb.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add(tb);

                    // The meaning replaces the shared text. An empty or short meaning ends this
                    // entry without the closing spacer.
                    GlobalFunction.gPredictionText = typeee;
                    if (GlobalFunction.gPredictionText.Length < 5)
                    {
                        continue;
                    }
                    line = GlobalFunction.gPredictionText.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
                    for (int h = 0; h < line.Length; h++)
                    {
                        lines = line[h];
                        if (OverflowState != 0 || line[h] != "")
                        {
                            if (lines.Length == 0)
                            {
                                EmptyLineCount++;
                            }
                            do
                            {
                                string write1 = "";
                                if (lines.Length > 0)
                                {
                                    AppendFittedLine((width * ScaleX), BlockHeight2, (lines + "\r\n"), LineSpacing2, out write1, ref OverflowState, line.Length);
                                }

                                // Meanings use TextFamily12 at HeadingFontSize, not the body font
                                // and size.
                                sdr = TextLayout.AddFittedText(write1, lines, Fonts.TextFamily12.Source, HeadingFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                lines = lines.Substring(sdr);
                                if ((lines.Length <= 0) && (OverflowState != 100 || h >= line.Length - 1))
                                {
                                    break;
                                }
                                FinishPageAndStart(left, 0, top, 0, width, height);
                            } while (lines.Length > 0);
                        }
                    }
                }
                else if (sectn[j] == 20)
                {
                    // The paya section is looked up with dp1[18] + 1 and printed with the same
                    // trim, length check and fitting loop as the numbered sections.
                    table = "Paya_Vichar";
                    DallaRa.GlobalFunction.GetPayaVicharPrediction(table, (ushort)(dp1[18] + 1), ChartType);
                    pff = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = pff.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = pff.TextFamily16;
                    }
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    if (GlobalFunction.gPredictionText.Length < 5)
                    {
                        continue;
                    }
                    string[] arg = GlobalFunction.gPredictionText.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
                    for (int h = 0; h < arg.Length; h++)
                    {
                        var l1 = arg[h];
                        if (OverflowState != 0 || arg[h] != "")
                        {
                            if (l1.Length == 0)
                            {
                                EmptyLineCount++;
                            }
                            do
                            {
                                string write1 = "";
                                if (l1.Length > 0)
                                {
                                    AppendFittedLine((width * ScaleX), BlockHeight2, (l1 + "\r\n"), LineSpacing2, out write1, ref OverflowState, arg.Length);
                                }

                                sdr = TextLayout.AddFittedText(write1, l1, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                l1 = l1.Substring(sdr);
                                if ((l1.Length <= 0) && (OverflowState != 100 || h >= arg.Length - 1))
                                {
                                    break;
                                }
                                FinishPageAndStart(left, 0, top, 0, width, height);
                            } while (l1.Length > 0);
                        }
                    }
                }
                else if (sectn[j] == 30)
                {
                    table = "Moon_Reading";
                    // The house is counted from Rasi[0] to Rasi[2], modulo 12, plus 1. For
                    // example, Rasi[2] = 7 and Rasi[0] = 2 give 5, so the house is 6.
                    var day = (ushort)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[2] - GlobalFunction.ActiveSet.Rasi[0], 12) + 1);
                    DallaRa.GlobalFunction.GetSunMoonMarsPrediction(table, day, 1, ChartType);
                    pff = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = pff.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = pff.TextFamily16;
                    }
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    if (GlobalFunction.gPredictionText.Length < 5)
                    {
                        continue;
                    }
                    string[] argm = GlobalFunction.gPredictionText.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
                    for (int h = 0; h < argm.Length; h++)
                    {
                        var line1 = argm[h];
                        if (OverflowState != 0 || argm[h] != "")
                        {
                            if (line1.Length == 0)
                            {
                                EmptyLineCount++;
                            }
                            do
                            {
                                string write1 = "";
                                if (line1.Length > 0)
                                {
                                    AppendFittedLine((width * ScaleX), BlockHeight2, (line1 + "\r\n"), LineSpacing2, out write1, ref OverflowState, argm.Length);
                                }

                                sdr = TextLayout.AddFittedText(write1, line1, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                line1 = line1.Substring(sdr);
                                if ((line1.Length <= 0) && (OverflowState != 100 || h >= argm.Length - 1))
                                {
                                    break;
                                }
                                FinishPageAndStart(left, 0, top, 0, width, height);
                            } while (line1.Length > 0);
                        }
                    }
                }
                else if (sectn[j] == 40)
                {
                    table = "Sun_Reading";
                    // The Sun reading uses Rasi[1] in the same house count. With Rasi[1] = 4 and
                    // Rasi[0] = 1 it becomes 4.
                    var day = (ushort)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[1] - GlobalFunction.ActiveSet.Rasi[0], 12) + 1);
                    DallaRa.GlobalFunction.GetSunMoonMarsPrediction(table, day, 1, ChartType);
                    pff = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = pff.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = pff.TextFamily16;
                    }
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    if (GlobalFunction.gPredictionText.Length < 5)
                    {
                        continue;
                    }
                    var line = GlobalFunction.gPredictionText.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
                    for (int h = 0; h < line.Length; h++)
                    {
                        var argm1 = line[h];
                        if (OverflowState != 0 || line[h] != "")
                        {
                            if (argm1.Length == 0)
                            {
                                EmptyLineCount++;
                            }
                            do
                            {
                                string write1 = "";
                                if (argm1.Length > 0)
                                {
                                    AppendFittedLine((width * ScaleX), BlockHeight2, (argm1 + "\r\n"), LineSpacing2, out write1, ref OverflowState, line.Length);
                                }

                                sdr = TextLayout.AddFittedText(write1, argm1, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                argm1 = argm1.Substring(sdr);
                                if ((argm1.Length <= 0) && (OverflowState != 100 || h >= line.Length - 1))
                                {
                                    break;
                                }
                                FinishPageAndStart(left, 0, top, 0, width, height);
                            } while (argm1.Length > 0);
                        }
                    }
                }
                else if (sectn[j] == 50)
                {
                    table = "Mars_Reading";
                    // The Mars reading uses Rasi[3] in the same house count before the shared
                    // fitting loop.
                    var day = (ushort)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[3] - GlobalFunction.ActiveSet.Rasi[0], 12) + 1);
                    DallaRa.GlobalFunction.GetSunMoonMarsPrediction(table, day, 1, ChartType);
                    pff = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = pff.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = pff.TextFamily16;
                    }
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    if (GlobalFunction.gPredictionText.Length < 5)
                    {
                        continue;
                    }
                    var line = GlobalFunction.gPredictionText.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
                    for (int h = 0; h < line.Length; h++)
                    {
                        var l3 = line[h];
                        if (OverflowState != 0 || line[h] != "")
                        {
                            if (l3.Length == 0)
                            {
                                EmptyLineCount++;
                            }
                            do
                            {
                                string write1 = "";
                                if (l3.Length > 0)
                                {
                                    AppendFittedLine((width * ScaleX), BlockHeight2, (l3 + "\r\n"), LineSpacing2, out write1, ref OverflowState, line.Length);
                                }

                                sdr = TextLayout.AddFittedText(write1, l3, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                l3 = l3.Substring(sdr);
                                if ((l3.Length <= 0) && (OverflowState != 100 || h >= line.Length - 1))
                                {
                                    break;
                                }
                                FinishPageAndStart(left, 0, top, 0, width, height);
                            } while (l3.Length > 0);
                        }
                    }
                }

                // Each sectn entry that reaches this point ends with a half-height spacer. Entries
                // left through continue get none.
                EmptyLineCount++;
                var li1 = "";
                TextBlock text1 = new TextBlock();
                text1.FontSize = 6 * FontScale;
                text1.Text = li1;
                text1.LineHeight = LineSpacing * FontScale / 2;
                text1.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(text1);
            }

            // The tree is attached only after the whole script has run, in the same order as in
            // the other render methods.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }
    }
}

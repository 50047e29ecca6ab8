/*
 * Lays out printable page content for a birth reading in WPF: thin ruled lines drawn as
 * GridSplitter bars, a centered header, and a long run of reading texts that flows across pages.
 * Both line builders follow one recipe: reset BaseOffset, recompute scale from the page size,
 * refresh the shared font-size fields, then nest the bar in a grid, a Viewbox and an outer grid
 * that is placed on Page by its margin. The readings builder walks reading codes 1 to 15 and
 * fetches each text through a Prediction object that reports back through the shared
 * DallaRa.GlobalFunction.gPredictionText field. It prints the text's first line as a centered
 * title and fits the rest, line by line, into PredictionBlock, calling FinishPageAndStart whenever
 * a line does not fit or OverflowState asks for a break. Page, ScaleX, ScaleY, OverflowState,
 * EmptyLineCount, PredictionFont and the font-size fields are class state shared with other
 * methods.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using Microsoft.Win32;
using System.Windows.Ink;
using System.Printing;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// hier wird eine horizontale Linie geprinted
        /// </summary>
        void AddHorizontalSplitter(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            // Only left and top are passed through ScaleHorizontal/ScaleVertical below. Right and bottom go into the
            // margin exactly as given.
            double dLeftScreenOffset = left;
            double dRightScreenOffset = right;
            double dBottomScreenOffset = bottom;

            // BaseOffset is reset before ComputeScale, so the splitter is placed without any offset
            // left over from earlier text layout.
            BaseOffset = 0;
            // ScaleX and ScaleY are read only after this call, so they reflect the pageWidth and
            // pageHeight passed here rather than an earlier page size.
            ComputeScale(pageWidth, pageHeight);

            // The scale factor is capped at ScaleY. For example, with ScaleX 1.8 and a
            // cap of 1.5, the fonts use 1.5.
            double dFontFactor = ScaleX;
            // When ScaleX is already the smaller value, for example 0.9 against 1.2, it is kept,
            // so the factor is effectively the minimum of the two scales.
            if (ScaleX > ScaleY)
                dFontFactor = ScaleY;

            // These three font-size fields are shared with the text-writing methods, so drawing a
            // line also resets them for any text laid out afterwards. The cast truncates: BaseSize
            // 10 at factor 1.25 gives 12.5, which is stored as 12.
            SmallFontSize2 = (int)(BaseSize * dFontFactor);
            // Padding is added before scaling, so it grows with the page: a header base of 14 with
            // Padding 2 at factor 1.25 gives 20.
            TitleFontSize = (int)((HeaderFontBase + Padding) * dFontFactor);
            TitleFontSize2 = (int)((HeaderFontBase2 + Padding) * dFontFactor);

            dLeftScreenOffset = ScaleHorizontal(dLeftScreenOffset);
            // Left and top use separate scaling calls, one per axis, and the results become the
            // first two values of grid1's margin.
            double dTopScreenOffset = ScaleVertical(top);


            // grid1 is the positioned outer box. Its margin places it on Page, and its single cell
            // holds the Viewbox.
            Grid grid1 = new Grid();
            grid1.RowDefinitions.Add(new RowDefinition());
            grid1.ColumnDefinitions.Add(new ColumnDefinition());

            // The Viewbox wraps gridLine. With Stretch.Uniform, any rescale keeps gridLine's
            // width-to-height ratio, so the bar keeps its proportions.
            Viewbox vbGrid = new Viewbox();
            grid1.Margin = new Thickness(dLeftScreenOffset, dTopScreenOffset, dRightScreenOffset, dBottomScreenOffset);
            // The size is the raw page size times WidthScale and HeightScale, for example 800 ×
            // 0.9 = 720. gridLine below gets the same size, so the Viewbox wraps a child of
            // matching dimensions.
            grid1.Width = pageWidth * WidthScale;
            grid1.Height = pageHeight * HeightScale;
            grid1.HorizontalAlignment = HorizontalAlignment.Stretch;

            // Row 0 and column 0 form the only cell grid1 defines, so these calls pin the Viewbox
            // into it explicitly.
            Grid.SetRow(vbGrid, 0);
            Grid.SetColumn(vbGrid, 0);
            // Left alignment keeps the Viewbox flush with the left margin instead of centering it
            // when it is narrower than grid1.
            vbGrid.HorizontalAlignment = HorizontalAlignment.Left;
            vbGrid.Stretch = Stretch.Uniform;



            // gridLine is the surface the bar is drawn on. It gets one row, and the splitter in
            // that row is what shows as the line.
            Grid gridLine = new Grid();
            gridLine.Width = pageWidth * WidthScale;
            gridLine.Height = pageHeight * HeightScale;

            gridLine.RowDefinitions.Add(new RowDefinition());


            // The GridSplitter serves only as a thin filled bar. It is 1.5 units tall, stretched
            // across gridLine and pinned to its top edge, so the line sits at the scaled top
            // offset.
            GridSplitter gs = new GridSplitter();
            gs.Height = 1.5;
            // ThemeColor31 of the default scheme colors both the horizontal and the vertical line.
            gs.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            gs.HorizontalAlignment = HorizontalAlignment.Stretch;
            gs.VerticalAlignment = VerticalAlignment.Top;

            Grid.SetRow(gs, 0);
            Grid.SetColumn(gs, 0);

            // The nesting order is Page, then grid1, then the Viewbox, then gridLine, then the
            // splitter. Each call builds a fresh chain, so two calls draw two separate lines.
            gridLine.Children.Add(gs);

            vbGrid.Child = gridLine;
            grid1.Children.Add(vbGrid);

            // Adding to Page is the last step and happens only once the whole tree is assembled.
            Page.Children.Add(grid1);

        }
        /// <summary>
        /// hier wird eine vertikale Linie geprinted
        /// </summary>
        void AddVerticalSplitter(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            // As with the horizontal line, right and bottom stay unscaled, while left and top are
            // converted further down.
            double dLeftScreenOffset = left;
            double dRightScreenOffset = right;
            double dBottomScreenOffset = bottom;

            // BaseOffset is reset before ComputeScale, as for the horizontal line.
            BaseOffset = 0;
            // Recomputing the scale here means a vertical line drawn after a page of another size
            // still uses this page's ScaleX and ScaleY.
            ComputeScale(pageWidth, pageHeight);

            // The factor is capped at ScaleY, and the font fields are recomputed just as for
            // the horizontal line.
            double dFontFactor = ScaleX;
            if (ScaleX > ScaleY)
                dFontFactor = ScaleY;

            // These assignments overwrite the shared font sizes exactly as the horizontal line
            // does, so calling either method between text blocks changes later text sizes in the
            // same way.
            SmallFontSize2 = (int)(BaseSize * dFontFactor);
            TitleFontSize = (int)((HeaderFontBase + Padding) * dFontFactor);
            TitleFontSize2 = (int)((HeaderFontBase2 + Padding) * dFontFactor);

            // The scaled left offset becomes the line's x position, because the bar is pinned to
            // gridLine's left edge.
            dLeftScreenOffset = ScaleHorizontal(dLeftScreenOffset);
            double dTopScreenOffset = ScaleVertical(top);


            // This is the same outer box as for the horizontal line: a one-cell grid positioned on
            // Page by its margin.
            Grid grid1 = new Grid();
            grid1.RowDefinitions.Add(new RowDefinition());
            grid1.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox vbGrid = new Viewbox();
            grid1.Margin = new Thickness(dLeftScreenOffset, dTopScreenOffset, dRightScreenOffset, dBottomScreenOffset);
            // The size is again the page size times WidthScale and HeightScale. A 1100-unit page
            // at HeightScale 0.8 gives 880, which is also the bar's length, because the bar
            // stretches vertically.
            grid1.Width = pageWidth * WidthScale;
            grid1.Height = pageHeight * HeightScale;
            grid1.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(vbGrid, 0);
            Grid.SetColumn(vbGrid, 0);
            vbGrid.HorizontalAlignment = HorizontalAlignment.Left;
            // Uniform stretch keeps the 1-unit bar thin relative to its height if the Viewbox
            // rescales.
            vbGrid.Stretch = Stretch.Uniform;



            // Here gridLine gets one column instead of one row, and that column is the cell the
            // vertical bar occupies.
            Grid gridLine = new Grid();
            gridLine.Width = pageWidth * WidthScale;
            gridLine.Height = pageHeight * HeightScale;

            gridLine.ColumnDefinitions.Add(new ColumnDefinition());


            GridSplitter gs = new GridSplitter();
            // The vertical bar is 1 unit wide, slightly thinner than the 1.5-unit horizontal bar.
            gs.Width = 1;
            gs.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            // Left alignment combined with vertical stretch lays the bar along gridLine's left
            // edge over its full height.
            gs.HorizontalAlignment = HorizontalAlignment.Left;
            gs.VerticalAlignment = VerticalAlignment.Stretch;

            Grid.SetRow(gs, 0);
            Grid.SetColumn(gs, 0);

            gridLine.Children.Add(gs);

            // Assembly mirrors the horizontal line: gridLine goes into the Viewbox, the Viewbox
            // into grid1, and grid1 onto Page.
            vbGrid.Child = gridLine;
            grid1.Children.Add(vbGrid);

            Page.Children.Add(grid1);

        }

        /// <summary>
        /// Writes the centered header for the readings. The header text is looked up for the field
        /// name BirthOnDayTime with the current ChartType and index 0, then drawn in the scheme's
        /// TextFamily09 inside the given box.
        /// </summary>
        void AddHeader(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            string fieldName = "BirthOnDayTime";
            // ChartType is class state, so the header follows the same chart type that AddReadings
            // uses for its texts.
            string headerText = DallaRa.GlobalFunction.GetTable_Header(fieldName, ChartType, 0);
            ThemePalette fontScheme;
            // The font scheme is loaded on every call, so a scheme change between calls is picked
            // up here.
            fontScheme = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(fontScheme.TextFamily09, headerText, left, right, top, bottom, pageWidth, pageHeight);
        }
        /// <summary>
        /// Prints all birth readings. For reading codes 1 to 15 it fetches each text, draws its
        /// first line as a centered title through AddCenteredSection, and flows the remaining lines
        /// into PredictionBlock, starting new pages through FinishPageAndStart when needed. At most
        /// 184 texts are requested (5 + 5×12 + 21 + 35 + 35 + 21 + 7), and any text shorter than 5
        /// characters is skipped. PredictionBlock, SectionStack and ContentPanel are attached only
        /// after the loop.
        /// </summary>
        void AddReadings(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            // The column layout must be set up first, because ContentPanel's width is read below
            // for the text block and every spacer.
            SetupColumnLayout(left, right, top, bottom, pageWidth, pageHeight);

            // lastWrittenLen and s carry the result of each fitting step. s is assigned on every
            // pass, so no value carries over from one line to the next.
            int lastWrittenLen = 0;
            string s = "";


            // One Prediction object serves every fetch. Its results are read from
            // DallaRa.GlobalFunction.gPredictionText, not from a return value.
            DallaRa.Prediction oPrediction = new DallaRa.Prediction();

            // ResetMeasure runs before any text is appended, so the fitting below starts from
            // fresh measurement state.
            ResetMeasure();


            // A new SectionStack replaces any earlier one, and it receives PredictionBlock after
            // the loop.
            SectionStack = new StackPanel();


            PredictionBlock = new TextBlock();
            // The block has the fixed height BlockHeight2, the same height passed to
            // AppendFittedLine as the space available for text.
            PredictionBlock.Height = BlockHeight2;
            // Its width comes from ContentPanel, which SetupColumnLayout prepared above, and every
            // spacer below uses the same width.
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            // The text is wrapped and justified in ThemeColor27. The same color and the block
            // itself are handed to WieVielPasstRein on each fitting pass.
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            // Weight and style both come from Fonts.TextStyle11, converted by GetFontWeight and
            // GetFontStyle.
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            // Codes 1 to 5 yield one reading each, codes 6 to 10 yield twelve sub-readings each,
            // and codes 11 to 15 yield one reading per combination of 2 to 6 distinct indices from
            // 1 to 7.
            for (int iRC = 1; iRC <= 15; iRC ++)
            {
                var allText = "";
                // Codes 1 to 5 request a single reading with sub-index 0.
                if (iRC < 6)
                {
                    // Clearing the shared text first means a call that writes nothing leaves an
                    // empty string. That string fails the length test below, so the previous
                    // reading is not printed again.
                    DallaRa.GlobalFunction.gPredictionText = "";
                    oPrediction.GetReadingOnBirth((Int16)iRC, ChartType, 0);
                    // Texts under 5 characters, including the empty string, are skipped entirely:
                    // no title, no body and no spacer are added.
                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        // The text is expected to contain at least one CRLF. Everything before the
                        // first CRLF is the title and everything after it is the body. For "Sun",
                        // CRLF, "Line A", CRLF, "Line B", the title is "Sun" and the body is "Line
                        // A", CRLF, "Line B".
                        var title = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n"));
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                        // Trailing CRLFs are stripped one pair at a time, so the split below
                        // produces no empty entries at the end. A body of "A" followed by two
                        // CRLFs becomes just "A".
                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

                        ThemePalette fontScheme;
                        fontScheme = GlobalState.LoadFontSchemeWithCount();
                        // A PredictionFontFamily of 1 picks TextFamily11 and 2 picks TextFamily16.
                        // Any other value leaves PredictionFont as it was before this reading, and
                        // that font is what WieVielPasstRein measures with.
                        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                        {
                            PredictionFont = fontScheme.TextFamily11;
                        }
                        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                        {
                            PredictionFont = fontScheme.TextFamily16;
                        }

                        // The scheme is loaded again for the title, which is drawn in TextFamily04
                        // across a width of pageWidth × ScaleX.
                        fontScheme = GlobalState.LoadFontSchemeWithCount();
                        AddCenteredSection(title, pageWidth * ScaleX, fontScheme.TextFamily04, left, top, pageWidth, pageHeight);

                        allText = DallaRa.GlobalFunction.gPredictionText;

                        // StringSplitOptions.None keeps blank lines, so "A", CRLF, CRLF, "B"
                        // splits into "A", an empty string and "B".
                        string[] lines = allText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                        for (int iLine = 0; iLine < lines.Length; iLine++)
                        {
                            string remainingLine = lines[iLine];
                            // A blank line is skipped while OverflowState is 0. When OverflowState
                            // is non-zero, the blank line goes through the fitting loop and is
                            // counted.
                            if (OverflowState != 0 || remainingLine != "")
                            {
                                // EmptyLineCount counts the blank lines that are actually
                                // processed, plus one per printed reading for the spacer added
                                // after its body.
                                if (remainingLine.Length == 0)
                                    EmptyLineCount++;

                                do
                                {
                                    // Only non-empty text goes to AppendFittedLine. The appended
                                    // CRLF ends the paragraph, lines.Length is passed as the
                                    // reading's total line count, and OverflowState is passed by
                                    // ref, so it may change here.
                                    if (remainingLine.Length > 0)
                                    {
                                        AppendFittedLine(pageWidth * ScaleX, BlockHeight2, remainingLine + "\r\n", LineSpacing2, out s, ref OverflowState, lines.Length);
                                    }
                                    else s = "";

                                    // This returns how many characters of remainingLine were taken. It is
                                    // measured with the same font, size and line spacing as the
                                    // block, so the cut matches what is really shown. For an empty
                                    // s, remainingLine is empty too, so 0 characters are consumed.
                                    lastWrittenLen = TextLayout.WieVielPasstRein(s, remainingLine, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                    // The unconsumed tail is kept for the next pass. For example,
                                    // a 120-character line with 80 characters consumed leaves 40.
                                    remainingLine = remainingLine.Substring(lastWrittenLen);

                                    // A page break happens when part of the line is left over, or
                                    // when OverflowState is 100 and this is not the reading's last
                                    // line. In the second case the break comes after the line was
                                    // fully written.
                                    if (remainingLine.Length > 0 || (OverflowState == 100 && iLine < lines.Length - 1))
                                    {
                                        // The new page keeps the same left and top values and uses
                                        // zero right and bottom margins. The loop then continues
                                        // with whatever text remains.
                                        FinishPageAndStart(left, 0, top, 0, pageWidth, pageHeight);

                                    }
                                } while (remainingLine.Length > 0);
                            }
                        }

                        // After the body, a small spacer separates this reading from the next one.
                        EmptyLineCount++;
                        s = "";
                        TextBlock emptyLine = new TextBlock();
                        // The spacer font size is 6 × FontScale, and its height is half the scaled
                        // line spacing: LineSpacing 20 at FontScale 1 gives a 10-unit gap.
                        emptyLine.FontSize = 6 * FontScale;
                        emptyLine.Text = s;
                        emptyLine.LineHeight = LineSpacing * FontScale / 2;
                        emptyLine.Width = ContentPanel.Width;
                        // Adding a TextBlock to Inlines wraps it as an inline UI element, so it
                        // sits inside PredictionBlock's text flow rather than as a separate panel
                        // child.
                        PredictionBlock.Inlines.Add(emptyLine);
                    }
                }
                else if (iRC < 11)
                {
                    // Codes 6 to 10 request twelve sub-readings each, with sub-index 0 to 11,
                    // giving up to 60 texts.
                    for (byte iTI = 0; iTI < 12; iTI++)
                    {
                        // The shared text is cleared for each sub-index, so a missing sub-reading
                        // cannot reuse the text of the one before it.
                        DallaRa.GlobalFunction.gPredictionText = "";
                        oPrediction.GetReadingOnBirth((Int16)iRC, ChartType, iTI);
                        if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                        {
                            // Title and body are split at the first CRLF, exactly as for codes 1
                            // to 5.
                            var title = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n"));
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

                            ThemePalette fontScheme;
                            fontScheme = GlobalState.LoadFontSchemeWithCount();
                            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                            {
                                PredictionFont = fontScheme.TextFamily11;
                            }
                            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                            {
                                PredictionFont = fontScheme.TextFamily16;
                            }

                            fontScheme = GlobalState.LoadFontSchemeWithCount();
                            // Each sub-reading gets its own centered title before its body.
                            AddCenteredSection(title, pageWidth * ScaleX, fontScheme.TextFamily04, left, top, pageWidth, pageHeight);

                            allText = DallaRa.GlobalFunction.gPredictionText;
                            // Blank lines in the body survive the split as empty entries.
                            string[] lines = allText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                            for (int iLine = 0; iLine < lines.Length; iLine++)
                            {
                                string remainingLine = lines[iLine];
                                // The blank-line rule is the same as above: a blank line is
                                // skipped unless OverflowState is non-zero.
                                if (OverflowState != 0 || remainingLine != "")
                                {
                                    if (remainingLine.Length == 0)
                                        EmptyLineCount++;

                                    do
                                    {
                                        if (remainingLine.Length > 0)
                                        {
                                            // The fitting call works with BlockHeight2 and
                                            // LineSpacing2, while the count below measures with
                                            // LineSpacing × FontScale.
                                            AppendFittedLine(pageWidth * ScaleX, BlockHeight2, remainingLine + "\r\n", LineSpacing2, out s, ref OverflowState, lines.Length);
                                        }
                                        else s = "";

                                        lastWrittenLen = TextLayout.WieVielPasstRein(s, remainingLine, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                        // If nothing was consumed, remainingLine stays the same,
                                        // so the page-break test below fires and the next pass
                                        // retries on the new page.
                                        remainingLine = remainingLine.Substring(lastWrittenLen);

                                        if (remainingLine.Length > 0 || (OverflowState == 100 && iLine < lines.Length - 1))
                                        {
                                            // A page is finished and a new one started before the
                                            // rest of this line, or before the next line when
                                            // OverflowState is 100.
                                            FinishPageAndStart(left, 0, top, 0, pageWidth, pageHeight);
                                        }
                                    } while (remainingLine.Length > 0);
                                }
                            }

                            // One spacer follows each printed sub-reading. Skipped sub-readings
                            // add none.
                            EmptyLineCount++;
                            s = "";
                            TextBlock emptyLine = new TextBlock();
                            emptyLine.FontSize = 6 * FontScale;
                            emptyLine.Text = s;
                            emptyLine.LineHeight = LineSpacing * FontScale / 2;
                            emptyLine.Width = ContentPanel.Width;
                            PredictionBlock.Inlines.Add(emptyLine);
                        }

                    }
                }
                else if (iRC == 11)
                {
                    // Code 11 visits every pair of distinct indices from 1 to 7 in increasing
                    // order, (1,2), (1,3) up to (6,7), which makes 21 calls. The pair fills the
                    // first two index slots and the remaining slots are 0.
                    for (byte h_0 = 1; h_0 <= 6; h_0++)
                        for (byte iTI = (byte)(h_0 + 1); iTI <= 7; iTI++)
                        {
                            // The shared text is cleared for each pair before the fetch.
                            DallaRa.GlobalFunction.gPredictionText = "";
                            oPrediction.GetReadingOnPlanetWithPlanets((Int16)iRC, ChartType, h_0, iTI, 0, 0, 0, 0);
                            if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                            {
                                // The title split is identical to the one used for the other
                                // codes.
                                var title = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n"));
                                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

                                ThemePalette fontScheme;
                                fontScheme = GlobalState.LoadFontSchemeWithCount();
                                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                                {
                                    PredictionFont = fontScheme.TextFamily11;
                                }
                                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                                {
                                    PredictionFont = fontScheme.TextFamily16;
                                }

                                fontScheme = GlobalState.LoadFontSchemeWithCount();
                                // The title width is pageWidth × ScaleX, for example 800 × 1.2 =
                                // 960.
                                AddCenteredSection(title, pageWidth * ScaleX, fontScheme.TextFamily04, left, top, pageWidth, pageHeight);

                                allText = DallaRa.GlobalFunction.gPredictionText;
                                string[] lines = allText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                                for (int iLine = 0; iLine < lines.Length; iLine++)
                                {
                                    string remainingLine = lines[iLine];
                                    // Blank lines are again processed only when OverflowState is
                                    // non-zero.
                                    if (OverflowState != 0 || remainingLine != "")
                                    {
                                        if (remainingLine.Length == 0)
                                            EmptyLineCount++;

                                        do
                                        {
                                            if (remainingLine.Length > 0)
                                            {
                                                // The current line plus a CRLF is fitted into the
                                                // remaining block height.
                                                AppendFittedLine(pageWidth * ScaleX, BlockHeight2, remainingLine + "\r\n", LineSpacing2, out s, ref OverflowState, lines.Length);
                                            }
                                            else s = "";

                                            // The count is measured with PredictionFont, which may
                                            // have just been switched by PredictionFontFamily
                                            // above.
                                            lastWrittenLen = TextLayout.WieVielPasstRein(s, remainingLine, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                            remainingLine = remainingLine.Substring(lastWrittenLen);

                                            // The page-break condition is the same as in the other
                                            // codes.
                                            if (remainingLine.Length > 0 || (OverflowState == 100 && iLine < lines.Length - 1))
                                            {
                                                FinishPageAndStart(left, 0, top, 0, pageWidth, pageHeight);
                                            }
                                        } while (remainingLine.Length > 0);
                                    }
                                }

                                // A spacer is added after each printed pair reading.
                                EmptyLineCount++;
                                s = "";
                                TextBlock emptyLine = new TextBlock();
                                emptyLine.FontSize = 6 * FontScale;
                                emptyLine.Text = s;
                                emptyLine.LineHeight = LineSpacing * FontScale / 2;
                                emptyLine.Width = ContentPanel.Width;
                                PredictionBlock.Inlines.Add(emptyLine);
                            }
                        }


                }
                else if (iRC == 12)
                {
                    // Code 12 visits increasing triples from 1 to 7, (1,2,3) up to (5,6,7), which
                    // makes 35 calls. The first index stops at 5, because two larger values must
                    // still fit below 8.
                    for (byte h_0 = 1; h_0 <= 5; h_0++)
                        for (byte i1 = (byte)(h_0 + 1); i1 <= 6; i1++)
                            for (byte iTI = (byte)(i1 + 1); iTI <= 7; iTI++)
                            {
                                DallaRa.GlobalFunction.gPredictionText = "";
                                // The triple fills three index slots and the last three slots are
                                // 0.
                                oPrediction.GetReadingOnPlanetWithPlanets((Int16)iRC, ChartType, h_0, (byte)(i1), (byte)(iTI), 0, 0, 0);
                                if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                                {
                                    var title = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n"));
                                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

                                    ThemePalette fontScheme;
                                    fontScheme = GlobalState.LoadFontSchemeWithCount();
                                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                                    {
                                        PredictionFont = fontScheme.TextFamily11;
                                    }
                                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                                    {
                                        PredictionFont = fontScheme.TextFamily16;
                                    }

                                    fontScheme = GlobalState.LoadFontSchemeWithCount();
                                    // Each triple reading gets a centered title in TextFamily04.
                                    AddCenteredSection(title, pageWidth * ScaleX, fontScheme.TextFamily04, left, top, pageWidth, pageHeight);

                                    allText = DallaRa.GlobalFunction.gPredictionText;

                                    string[] lines = allText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                                    for (int iLine = 0; iLine < lines.Length; iLine++)
                                    {
                                        string remainingLine = lines[iLine];
                                        // A blank line is processed only while OverflowState is
                                        // non-zero.
                                        if (OverflowState != 0 || remainingLine != "")
                                        {
                                            if (remainingLine.Length == 0)
                                                EmptyLineCount++;

                                            do
                                            {
                                                if (remainingLine.Length > 0)
                                                {
                                                    AppendFittedLine(pageWidth * ScaleX, BlockHeight2, remainingLine + "\r\n", LineSpacing2, out s, ref OverflowState, lines.Length);
                                                }
                                                else s = "";

                                                lastWrittenLen = TextLayout.WieVielPasstRein(s, remainingLine, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                                // The tail that did not fit is kept for the next
                                                // pass of the loop.
                                                remainingLine = remainingLine.Substring(lastWrittenLen);

                                                // A break is taken when text remains, or when
                                                // OverflowState is 100 and more lines of this
                                                // reading follow.
                                                if (remainingLine.Length > 0 || (OverflowState == 100 && iLine < lines.Length - 1))
                                                {
                                                    FinishPageAndStart(left, 0, top, 0, pageWidth, pageHeight);
                                                }
                                            } while (remainingLine.Length > 0);
                                        }
                                    }

                                    // The spacer count and the spacer block match the other codes.
                                    EmptyLineCount++;
                                    s = "";
                                    TextBlock emptyLine = new TextBlock();
                                    emptyLine.FontSize = 6 * FontScale;
                                    emptyLine.Text = s;
                                    emptyLine.LineHeight = LineSpacing * FontScale / 2;
                                    emptyLine.Width = ContentPanel.Width;
                                    PredictionBlock.Inlines.Add(emptyLine);
                                }
                            }
                }
                else if (iRC == 13)
                {
                    // Code 13 visits increasing sets of four indices from 1 to 7, which makes 35
                    // calls. The first index stops at 4, because three larger values must follow
                    // it.
                    for (byte h_0 = 1; h_0 <= 4; h_0++)
                        for (byte i1 = (byte)(h_0 + 1); i1 <= 5; i1++)
                            for (byte i2 = (byte)(i1 + 1); i2 <= 6; i2++)
                                for (byte iTI = (byte)(i2 + 1); iTI <= 7; iTI++)
                                {
                                    DallaRa.GlobalFunction.gPredictionText = "";
                                    // Four slots carry indices and the last two are 0.
                                    oPrediction.GetReadingOnPlanetWithPlanets((Int16)iRC, ChartType, h_0, (byte)(i1), (byte)(i2), (byte)(iTI), 0, 0);
                                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                                    {
                                        var title = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n"));
                                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

                                        ThemePalette fontScheme;
                                        fontScheme = GlobalState.LoadFontSchemeWithCount();
                                        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                                        {
                                            PredictionFont = fontScheme.TextFamily11;
                                        }
                                        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                                        {
                                            PredictionFont = fontScheme.TextFamily16;
                                        }

                                        fontScheme = GlobalState.LoadFontSchemeWithCount();
                                        // The title is drawn before the body lines are fitted.
                                        AddCenteredSection(title, pageWidth * ScaleX, fontScheme.TextFamily04, left, top, pageWidth, pageHeight);

                                        allText = DallaRa.GlobalFunction.gPredictionText;

                                        string[] lines = allText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                                        for (int iLine = 0; iLine < lines.Length; iLine++)
                                        {
                                            string remainingLine = lines[iLine];
                                            // Blank lines follow the same OverflowState rule.
                                            if (OverflowState != 0 || remainingLine != "")
                                            {
                                                if (remainingLine.Length == 0)
                                                    EmptyLineCount++;

                                                do
                                                {
                                                    if (remainingLine.Length > 0)
                                                    {
                                                        AppendFittedLine(pageWidth * ScaleX, BlockHeight2, remainingLine + "\r\n", LineSpacing2, out s, ref OverflowState, lines.Length);
                                                    }
                                                    else s = "";

                                                    lastWrittenLen = TextLayout.WieVielPasstRein(s, remainingLine, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                                    // The unconsumed remainder of the line carries into
                                                    // the next pass.
                                                    remainingLine = remainingLine.Substring(lastWrittenLen);

                                                    if (remainingLine.Length > 0 || (OverflowState == 100 && iLine < lines.Length - 1))
                                                    {
                                                        // The new page starts with zero right and bottom
                                                        // margins, as in every other code.
                                                        FinishPageAndStart(left, 0, top, 0, pageWidth, pageHeight);
                                                    }
                                                } while (remainingLine.Length > 0);
                                            }
                                        }

                                        // A spacer separates this reading from the next.
                                        EmptyLineCount++;
                                        s = "";
                                        TextBlock emptyLine = new TextBlock();
                                        emptyLine.FontSize = 6 * FontScale;
                                        emptyLine.Text = s;
                                        emptyLine.LineHeight = LineSpacing * FontScale / 2;
                                        emptyLine.Width = ContentPanel.Width;
                                        PredictionBlock.Inlines.Add(emptyLine);
                                    }
                                }
                }
                else if (iRC == 14)
                {
                    // Code 14 visits increasing sets of five indices from 1 to 7, which makes 21
                    // calls, for example (1,2,3,4,5) and (3,4,5,6,7). The first index stops at 3.
                    for (byte h_0 = 1; h_0 <= 3; h_0++)
                        for (byte i1 = (byte)(h_0 + 1); i1 <= 4; i1++)
                            for (byte i2 = (byte)(i1 + 1); i2 <= 5; i2++)
                                for (byte i3 = (byte)(i2 + 1); i3 <= 6; i3++)
                                    for (byte iTI = (byte)(i3 + 1); iTI <= 7; iTI++)
                                    {
                                        DallaRa.GlobalFunction.gPredictionText = "";
                                        // Five slots carry indices and the last slot is 0.
                                        oPrediction.GetReadingOnPlanetWithPlanets((Int16)iRC, ChartType, h_0, (byte)(i1), (byte)(i2), (byte)(i3), (byte)(iTI), 0);
                                        if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                                        {
                                            var title = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n"));
                                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                                            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

                                            ThemePalette fontScheme;
                                            fontScheme = GlobalState.LoadFontSchemeWithCount();
                                            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                                            {
                                                PredictionFont = fontScheme.TextFamily11;
                                            }
                                            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                                            {
                                                PredictionFont = fontScheme.TextFamily16;
                                            }

                                            fontScheme = GlobalState.LoadFontSchemeWithCount();
                                            // The centered title precedes the body.
                                            AddCenteredSection(title, pageWidth * ScaleX, fontScheme.TextFamily04, left, top, pageWidth, pageHeight);

                                            allText = DallaRa.GlobalFunction.gPredictionText;

                                            string[] lines = allText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                                            for (int iLine = 0; iLine < lines.Length; iLine++)
                                            {
                                                string remainingLine = lines[iLine];
                                                // Blank lines are processed only when OverflowState
                                                // is non-zero.
                                                if (OverflowState != 0 || remainingLine != "")
                                                {
                                                    if (remainingLine.Length == 0)
                                                        EmptyLineCount++;

                                                    do
                                                    {
                                                        if (remainingLine.Length > 0)
                                                        {
                                                            AppendFittedLine(pageWidth * ScaleX, BlockHeight2, remainingLine + "\r\n", LineSpacing2, out s, ref OverflowState, lines.Length);
                                                        }
                                                        else s = "";

                                                        lastWrittenLen = TextLayout.WieVielPasstRein(s, remainingLine, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                                        // The unconsumed tail carries over to the next pass.
                                                        remainingLine = remainingLine.Substring(lastWrittenLen);

                                                        // The break rule is identical to the other codes.
                                                        if (remainingLine.Length > 0 || (OverflowState == 100 && iLine < lines.Length - 1))
                                                        {
                                                            FinishPageAndStart(left, 0, top, 0, pageWidth, pageHeight);
                                                        }
                                                    } while (remainingLine.Length > 0);
                                                }
                                            }

                                            // A spacer is added after each printed reading.
                                            EmptyLineCount++;
                                            s = "";
                                            TextBlock emptyLine = new TextBlock();
                                            emptyLine.FontSize = 6 * FontScale;
                                            emptyLine.Text = s;
                                            emptyLine.LineHeight = LineSpacing * FontScale / 2;
                                            emptyLine.Width = ContentPanel.Width;
                                            PredictionBlock.Inlines.Add(emptyLine);
                                        }
                                    }
                }
                else if (iRC == 15)
                {
                    // Code 15 visits increasing sets of six indices from 1 to 7, which makes 7
                    // calls, each leaving out exactly one index. The first index can only be 1 or
                    // 2.
                    for (byte h_0 = 1; h_0 <= 2; h_0++)
                        for (byte i1 = (byte)(h_0 + 1); i1 <= 3; i1++)
                            for (byte i2 = (byte)(i1 + 1); i2 <= 4; i2++)
                                for (byte i3 = (byte)(i2 + 1); i3 <= 5; i3++)
                                    for (byte i4 = (byte)(i3 + 1); i4 <= 6; i4++)
                                        for (byte iTI = (byte)(i4 + 1); iTI <= 7; iTI++)
                                        {
                                            DallaRa.GlobalFunction.gPredictionText = "";
                                            // All six index slots are filled here, so none is 0.
                                            oPrediction.GetReadingOnPlanetWithPlanets((Int16)iRC, ChartType, h_0, (byte)(i1), (byte)(i2), (byte)(i3), (byte)(i4), (byte)(iTI));
                                            if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                                            {
                                                var title = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n"));
                                                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                                                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

                                                ThemePalette fontScheme;
                                                fontScheme = GlobalState.LoadFontSchemeWithCount();
                                                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                                                {
                                                    PredictionFont = fontScheme.TextFamily11;
                                                }
                                                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                                                {
                                                    PredictionFont = fontScheme.TextFamily16;
                                                }

                                                fontScheme = GlobalState.LoadFontSchemeWithCount();
                                                // The title is centered across pageWidth × ScaleX.
                                                AddCenteredSection(title, pageWidth * ScaleX, fontScheme.TextFamily04, left, top, pageWidth, pageHeight);

                                                allText = DallaRa.GlobalFunction.gPredictionText;

                                                string[] lines = allText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                                                for (int iLine = 0; iLine < lines.Length; iLine++)
                                                {
                                                    string remainingLine = lines[iLine];
                                                    // The blank-line rule is unchanged.
                                                    if (OverflowState != 0 || remainingLine != "")
                                                    {
                                                        if (remainingLine.Length == 0)
                                                            EmptyLineCount++;

                                                        do
                                                        {
                                                            if (remainingLine.Length > 0)
                                                            {
                                                                AppendFittedLine(pageWidth * ScaleX, BlockHeight2, remainingLine + "\r\n", LineSpacing2, out s, ref OverflowState, lines.Length);
                                                            }
                                                            else s = "";

                                                            lastWrittenLen = TextLayout.WieVielPasstRein(s, remainingLine, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                                            // The remainder carries into the next pass.
                                                            remainingLine = remainingLine.Substring(lastWrittenLen);

                                                            // A break is taken on leftover text, or on
                                                            // OverflowState 100 before the last line.
                                                            if (remainingLine.Length > 0 || (OverflowState == 100 && iLine < lines.Length - 1))
                                                            {
                                                                FinishPageAndStart(left, 0, top, 0, pageWidth, pageHeight);
                                                            }
                                                        } while (remainingLine.Length > 0);
                                                    }
                                                }

                                                // This is the final spacer for a code-15 reading.
                                                EmptyLineCount++;
                                                s = "";
                                                TextBlock emptyLine = new TextBlock();
                                                emptyLine.FontSize = 6 * FontScale;
                                                emptyLine.Text = s;
                                                emptyLine.LineHeight = LineSpacing * FontScale / 2;
                                                emptyLine.Width = ContentPanel.Width;
                                                PredictionBlock.Inlines.Add(emptyLine);
                                            }
                                        }

                }
            }

            // After all codes, the block goes into SectionStack, the stack into ContentPanel and
            // the panel onto Page. Each child is added before its parent is attached.
            SectionStack.Children.Add(PredictionBlock);

            ContentPanel.Children.Add(SectionStack);
            // ContentPanel is put on Page only here, so everything added to PredictionBlock during
            // the loop becomes visible on Page together at this step.
            Page.Children.Add(ContentPanel);
        }
    }
}

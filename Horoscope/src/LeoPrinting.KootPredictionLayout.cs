/*
 * Builds the printed pages of an eight-section matching report inside a WPF UserControl.
 * RenderKootPrediction gets scored results from DallaRa.Matrimony. For each section it turns the
 * result into cleaned prediction text, adds a centred heading, and pours the text line by line
 * into the shared PredictionBlock TextBlock. Every piece is first measured with AppendFittedLine.
 * When OverflowState, or a line-limit check, comes back as 100, FinishPageAndStart attaches
 * PredictionBlock inside SectionStack, ContentPanel and Page, then starts a new page and rebuilds
 * those three. The SetupColumnLayout methods derive margins, block height, font sizes and line
 * spacing from the paper size, and they replace ContentPanel and SectionStack, so they must run
 * before any text element is made.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.IO.Packaging;
namespace Horoscope
{
    ///<summary>
    /// Interaction logic for LeoPrinting.xaml
    ///</summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Renders the eight sections in the fixed order 0 to 7, each as a heading followed by its
        /// prediction paragraphs and a small spacer. The margins and paper size are passed through
        /// to every page break, so continuation pages are laid out from the same values. At the end
        /// the last PredictionBlock is attached to the page. Earlier pages are attached by
        /// FinishPageAndStart as overflow occurs.
        /// </summary>
        private void RenderKootPrediction(double mgLt, double mgRt, double mgTp, double mgBtm, double PaperRep_Width, double PaperRep_Height)
        {
            // The out arrays filled by CallAshtakootChartCalc are indexed by rotationtype 0 to 7,
            // so points and addpoints must hold at least eight entries. clrs is read only at index
            // 3.
            short[] points = null;
            short[] addpoints = null;
            string[] points_hexcolorcode = null;
            string[] clrs = null;
            string fntn = null;
            // Receives the number of characters QueText_Put reports as placed, which is then cut
            // off the front of the remaining line.
            int set = 0;

            // Layout must be set up before the text block is created, because PredictionBlock takes its
            // height from BlockHeight2 and its width from ContentPanel, both assigned there.
            SetupColumnLayout(mgLt, mgRt, mgTp, mgBtm, PaperRep_Width, PaperRep_Height);
            // Runs after SetupColumnLayout, which is the same order FinishPageAndStart uses when
            // it opens a new page.
            ResetMeasure();
            DallaRa.Matrimony kuta = new DallaRa.Matrimony();

            // The evaluation gate applies only in MixMode. A false result or any exception ends
            // the method before a section is created, so nothing is added to Page even though the
            // layout fields were already set up.
            if (GlobalState.CalculationMode == "MixMode")
            {
                bool notEvaluated = true;
                try { if (kuta.LeoStarEvaluationData() == true) { notEvaluated = false; } } catch (Exception) { notEvaluated = true; }
                if (notEvaluated) { return; }
            }

            // Unlike the block that FinishPageAndStart builds for later pages, this first-page
            // PredictionBlock gets an explicit Height of BlockHeight2.
            this.SectionStack = new StackPanel();
            this.PredictionBlock = new TextBlock();
            this.PredictionBlock.Height = BlockHeight2;
            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
            this.PredictionBlock.TextAlignment = TextAlignment.Justify;
            this.PredictionBlock.FontWeight = PrintFontWeight(Fonts.TextStyle11);
            this.PredictionBlock.FontStyle = PrintFontStyle(Fonts.TextStyle11);

            // Called once, before the loop. All eight sections read from the same arrays.
            kuta.CallAshtakootChartCalc(out points, out addpoints, out points_hexcolorcode, out clrs, out fntn);

            // rotationtype selects both the prediction lookup and the section label below. The
            // byte counter stops after 7.
            for (byte rotationtype = 0; rotationtype < 8; rotationtype++)
            {
                // The Yoni section takes its first argument from clrs, not points. The string is
                // parsed as a double in the current culture and then rounded to a short, so "4"
                // gives 4 and "4.6" gives 5. Its second argument is always 0.
                if (rotationtype == 3)
                {
                    DallaRa.GlobalFunction.gPredictionText = kuta.GetKootPrediction(Convert.ToInt16(Convert.ToDouble(clrs[rotationtype])), 0, rotationtype, ChartType);
                }
                else if (rotationtype == 2)
                {
                    // For the Tara section the point value is raised by one before the call, so
                    // points[2] = 3 is passed as 4.
                    DallaRa.GlobalFunction.gPredictionText = kuta.GetKootPrediction(Convert.ToInt16(points[rotationtype] + 1), addpoints[rotationtype], rotationtype, ChartType);
                }
                else
                {
                    DallaRa.GlobalFunction.gPredictionText = kuta.GetKootPrediction(points[rotationtype], addpoints[rotationtype], rotationtype, ChartType);
                }

                // The font scheme is reloaded on every iteration. The heading below always uses
                // its TextFamily04.
                ThemePalette utp = GlobalState.LoadFontSchemeWithCount();

                // A PredictionFontFamily of 1 or 2 picks the family. Any other value leaves
                // PredictionFont as it stood before, from an earlier iteration or earlier state.
                switch (DallaRa.GlobalFunction.PredictionFontFamily)
                {

                    case 1:
                        {
                            PredictionFont = utp.TextFamily11;
                            break;
                        }
                    case 2:
                        {
                            PredictionFont = utp.TextFamily16;
                            break;
                        }
                }

                // Drops one trailing line break so the split below does not end with an empty
                // entry. "A\r\nB\r\n" becomes "A\r\nB" and splits to ["A","B"]. "A\r\n\r\n" keeps
                // one break and splits to ["A",""].
                if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }

                // Removes one space in front of each line break: "word \r\n" becomes "word\r\n". A
                // run of two spaces keeps one of them.
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Replace(" \r\n", "\r\n");

                DallaRa.GlobalFunction.gPredictionText = ReplaceNamePlaceholders(DallaRa.GlobalFunction.gPredictionText);

                // Holds the section label here. Inside the line loop below it is reused to hold
                // the part of the current line still to be placed.
                string strrotationlable = "";

                if (rotationtype == 0)
                {
                    strrotationlable = "Varna";
                }
                else if (rotationtype == 1)
                {
                    strrotationlable = "Vashya";
                }
                else if (rotationtype == 2)
                {
                    strrotationlable = "Tara";
                }
                else if (rotationtype == 3)
                {
                    strrotationlable = "Yoni";
                    // Fills the two Yoni placeholders from YoniNames, indexed by points[3] and
                    // addpoints[3]. Both values must be valid indices into that array, even though
                    // the lookup above used clrs[3].
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Replace("<YONI.1>", (YoniNames[points[rotationtype]])).Replace("<YONI.2>", (YoniNames[addpoints[rotationtype]]));


                }
                else if (rotationtype == 4)
                {
                    strrotationlable = "GrahMaitri";
                }
                else if (rotationtype == 5)
                {
                    strrotationlable = "Gana";
                }
                else if (rotationtype == 6)
                {
                    strrotationlable = "Bhakoot";
                }
                else if (rotationtype == 7)
                {
                    strrotationlable = "Nadi";
                }
                // The header text comes from the label, ChartType and a fixed third argument of 1.
                // It is not the label itself.
                string qstrHeaderTextTable = DallaRa.GlobalFunction.GetTable_Header(strrotationlable, ChartType, 1);
                // The heading width is the paper width scaled by ScaleX. AddCenteredSection may
                // start a new page before placing the heading, and in that case PredictionBlock is
                // already the new page's block when the paragraphs below are added.
                AddCenteredSection(qstrHeaderTextTable, (PaperRep_Width * ScaleX), utp.TextFamily04, mgLt, mgTp, PaperRep_Width, PaperRep_Height);

                // StringSplitOptions.None keeps blank entries, so blank lines in the text survive
                // as empty strings.
                string[] breakedstrarr = DallaRa.GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);


                for (int qcnt = 0; qcnt < breakedstrarr.Length; qcnt++)
                {
                    strrotationlable = breakedstrarr[qcnt];
                    // Non-empty lines are always placed. Empty lines are skipped unless
                    // OverflowState is non-zero, so blank lines are kept only while overflow is
                    // being tracked.
                    if ((OverflowState != 0 || breakedstrarr[qcnt] != ""))
                    {
                        // Each blank line that gets through adds one to EmptyLineCount, the same
                        // counter the spacer blocks increase.
                        if (strrotationlable.Length == 0)
                        {
                            EmptyLineCount = EmptyLineCount + 1;
                        }
                        // Places as much of the line as fits, trims off the placed part, and
                        // starts a new page for the rest. The loop repeats until the line is used
                        // up.
                        do
                        {
                            if (strrotationlable.Length > 0)
                            {
                                // Measures the remaining text plus a line break against the scaled
                                // width and BlockHeight2. It writes the fitted text back into
                                // qstrHeaderTextTable and updates OverflowState.
                                // breakedstrarr.Length is passed as the line count of the
                                // paragraph.
                                AppendFittedLine(PaperRep_Width * ScaleX, BlockHeight2, strrotationlable + "\r\n", LineSpacing2, out qstrHeaderTextTable, ref OverflowState, breakedstrarr.Length);
                            }
                            else
                            {
                                // A blank line sends an empty string to QueText_Put without being
                                // measured.
                                qstrHeaderTextTable = "";
                            }
                            // The line break added for measuring is removed again, so QueText_Put
                            // gets only the visible text.
                            if (qstrHeaderTextTable.EndsWith("\r\n"))
                            {
                                qstrHeaderTextTable = qstrHeaderTextTable.Substring(0, qstrHeaderTextTable.Length - 2);
                            }
                            string rtfstring = qstrHeaderTextTable;
                            // Line height for the placed text is LineSpacing times FontScale, not
                            // the clamped LineSpacing2 used for measuring.
                            double ss212 = LineSpacing * FontScale;

                            string fmlstring = PredictionFont.Source;
                            // Adds the text to PredictionBlock in the prediction font and the
                            // small font size, passing both names and two theme colours. It
                            // returns the count of characters taken.
                            set = TextLayout.QueText_Put(rtfstring, fmlstring, SmallFontSize2, ss212, new string[] { DallaRa.GlobalFunction.MaleSet.Name, DallaRa.GlobalFunction.FemaleSet.Name }, Fonts.TextFamily25.Source, GlobalState.DefaultScheme.ThemeColor03, GlobalState.DefaultScheme.ThemeColor27, ChartType, PredictionBlock);

                            // set must lie between 0 and the remaining length. With "abcdef" and
                            // set 4 the remainder is "ef". With set 6 it is empty.
                            strrotationlable = strrotationlable.Substring(set);
                            // Stops once the line is used up, unless OverflowState is 100 and more
                            // lines follow. In that case the page is still broken, so the next
                            // line starts on the new page, and the while test then ends the loop.
                            // On the last line no page break is forced, even at 100.
                            if (strrotationlable.Length <= 0 && (OverflowState != 100 || qcnt >= breakedstrarr.Length - 1))
                            {
                                break;
                            }

                            // The page break rebuilds PredictionBlock, so text placed after this lands on
                            // the new page.
                            FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                        } while (strrotationlable.Length > 0);
                    }
                }
                // After each section an empty spacer TextBlock is added inline to PredictionBlock.
                // Its font size is 6 times FontScale and its line height is half the normal one,
                // which gives a small gap before the next heading.
                EmptyLineCount = EmptyLineCount + 1;
                qstrHeaderTextTable = "";
                TextBlock Blockset = new TextBlock();
                Blockset.FontSize = (6 * FontScale);
                Blockset.Text = qstrHeaderTextTable;
                Blockset.LineHeight = ((LineSpacing * FontScale) / 2);
                Blockset.Width = this.ContentPanel.Width;
                PredictionBlock.Inlines.Add(Blockset);
            }
            // Nests the final block from the inside out, in the same order FinishPageAndStart uses
            // for earlier pages.
            this.SectionStack.Children.Add(PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            this.Page.Children.Add(this.ContentPanel);
        }


        /// <summary>
        /// Carries out exactly the same steps as SetupColumnLayout, so a change made to one does
        /// not reach the other. Returns the usable block height.
        /// </summary>
        private double SetupColumnLayoutA(double mgLt, double mgRt, double mgTp, double mgBtm, double PaperRep_Width, double PaperRep_Height)
        {
            double mrgn_lft = mgLt;
            double mrgn_rgt = mgRt;
            double mrgn_btm = mgBtm;
            // BaseOffset is cleared on every layout, so no offset carries over from an earlier
            // page.
            BaseOffset = 0;

            // Runs before ScaleX, ScaleY or WidthScale is read below.
            this.ComputeScale(PaperRep_Width, PaperRep_Height);

            double mrgin_lft = ScaleHorizontal(mrgn_lft);
            double mrgin_tp = ScaleVertical(mgTp);

            this.ContentPanel = new System.Windows.Controls.StackPanel();

            // Only the left and top margins go through the scaling helpers. The right and bottom
            // margins are used as given.
            this.ContentPanel.Margin = new System.Windows.Thickness(mrgin_lft, mrgin_tp, mrgn_rgt, mrgn_btm);
            BlockHeight2 = PaperRep_Height * ScaleY;
            // The font factor lies halfway between 1 and ScaleX, so ScaleX 1.4 gives 1.2 and
            // ScaleX 0.6 gives 0.8.
            Longitude = ScaleX;
            Longitude = (Longitude + 1) / 2;
            FontScale = Longitude;

            ContentPanel.Width = PaperRep_Width * WidthScale;

            // The casts truncate, so a scaled size of 11.9 becomes 11.
            SmallFontSize2 = (int)((baseSmallFontSize + Padding) * Longitude);
            TitleFontSize = (int)((baseTitleFontSize + Padding) * Longitude);
            TitleFontSize2 = (int)((baseTitleFontSize2 + Padding) * Longitude);
            HeadingFontSize = (int)((baseHeadingFontSize + Padding) * Longitude);
            BodyFontSize = (int)((BaseCaptionSize + Padding) * Longitude);
            // Only SmallFontSize2 decides the clamp. When it falls below 10, or rises above 26,
            // the small, title and body sizes are all replaced by fixed presets. HeadingFontSize
            // keeps its computed value either way.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 8;
                TitleFontSize = 14;
                TitleFontSize2 = 12;
                BodyFontSize = 8;
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
                TitleFontSize2 = 30;
                BodyFontSize = 26;
            }
            // Line spacing follows ScaleY. Values above 2 become 1.8 and values below 0.6 become
            // 0.8, so 1.9 stays 1.9 while 2.1 drops to 1.8.
            LineSpacing2 = ScaleY;
            if (LineSpacing2 > 2)
            {
                LineSpacing2 = 1.8;
            }
            else if (LineSpacing2 < 0.6)
            {
                LineSpacing2 = 0.8;
            }
            // RenderKootPrediction and FinishPageAndStart both assign a new uncentred StackPanel
            // to SectionStack right after calling a layout method.
            SectionStack = new System.Windows.Controls.StackPanel();
            SectionStack.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            return BlockHeight2;
        }

        /// <summary>
        /// Sets up the column for a page that keeps its top margin. It sets ContentPanel,
        /// SectionStack, BlockHeight2, FontScale, the font sizes and LineSpacing2, and returns
        /// BlockHeight2.
        /// </summary>
        private double SetupColumnLayout(double mgLt, double mgRt, double mgTp, double mgBtm, double PaperRep_Width, double PaperRep_Height)
        {
            double mrgn_lft = mgLt;
            double mrgn_rgt = mgRt;
            double mrgn_btm = mgBtm;
            BaseOffset = 0;

            this.ComputeScale(PaperRep_Width, PaperRep_Height);

            double mrgin_lft = ScaleHorizontal(mrgn_lft);
            double mrgin_tp = ScaleVertical(mgTp);

            this.ContentPanel = new System.Windows.Controls.StackPanel();

            this.ContentPanel.Margin = new System.Windows.Thickness(mrgin_lft, mrgin_tp, mrgn_rgt, mrgn_btm);
            // The usable height is the full paper height scaled by ScaleY. The top margin is not
            // subtracted here.
            BlockHeight2 = PaperRep_Height * ScaleY;
            Longitude = ScaleX;
            Longitude = (Longitude + 1) / 2;
            FontScale = Longitude;

            // Width uses WidthScale, while the block height above uses ScaleY.
            ContentPanel.Width = PaperRep_Width * WidthScale;

            SmallFontSize2 = (int)((baseSmallFontSize + Padding) * Longitude);
            TitleFontSize = (int)((baseTitleFontSize + Padding) * Longitude);
            TitleFontSize2 = (int)((baseTitleFontSize2 + Padding) * Longitude);
            HeadingFontSize = (int)((baseHeadingFontSize + Padding) * Longitude);
            BodyFontSize = (int)((BaseCaptionSize + Padding) * Longitude);
            // The example here: with a base small size plus Padding of 10 and a factor of 0.9, the
            // result is 9, so the minimum presets 8, 14, 12 and 8 apply.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 8;
                TitleFontSize = 14;
                TitleFontSize2 = 12;
                BodyFontSize = 8;
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
                TitleFontSize2 = 30;
                BodyFontSize = 26;
            }
            LineSpacing2 = ScaleY;
            if (LineSpacing2 > 2)
            {
                LineSpacing2 = 1.8;
            }
            else if (LineSpacing2 < 0.6)
            {
                LineSpacing2 = 0.8;
            }
            SectionStack = new System.Windows.Controls.StackPanel();
            SectionStack.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            return BlockHeight2;
        }

        /// <summary>
        /// Layout for continuation pages. The top margin becomes zero and the caller's top margin
        /// is added to the usable height instead.
        /// </summary>
        private double SetupColumnLayoutWithOffset(double mgLt, double mgRt, double mgTp, double mgBtm, double PaperRep_Width, double PaperRep_Height)
        {
            double mrgn_lft = mgLt;
            double mrgn_rgt = mgRt;
            double mrgn_btm = mgBtm;
            BaseOffset = 0;

            this.ComputeScale(PaperRep_Width, PaperRep_Height);

            double mrgin_lft = ScaleHorizontal(mrgn_lft);
            // The top offset is scaled from 0, so a continuation page starts at the top edge.
            double mrgin_tp = ScaleVertical(0);

            this.ContentPanel = new System.Windows.Controls.StackPanel();

            this.ContentPanel.Margin = new System.Windows.Thickness(mrgin_lft, mrgin_tp, mrgn_rgt, mrgn_btm);
            // Adds the top margin back to the height: with height 700, mgTp 50 and ScaleY 1,
            // BlockHeight2 is 750.
            BlockHeight2 = (PaperRep_Height + mgTp) * ScaleY;
            Longitude = ScaleX;
            Longitude = (Longitude + 1) / 2;
            FontScale = Longitude;

            ContentPanel.Width = PaperRep_Width * WidthScale;

            SmallFontSize2 = (int)((baseSmallFontSize + Padding) * Longitude);
            // Unlike the other layouts, TitleFontSize here is computed without Padding.
            TitleFontSize = (int)(baseTitleFontSize * Longitude);
            TitleFontSize2 = (int)((baseTitleFontSize2 + Padding) * Longitude);
            HeadingFontSize = (int)((baseHeadingFontSize + Padding) * Longitude);
            BodyFontSize = (int)((BaseCaptionSize + Padding) * Longitude);
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 8;
                TitleFontSize = 14;
                TitleFontSize2 = 12;
                BodyFontSize = 8;
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
                TitleFontSize2 = 30;
                BodyFontSize = 26;
            }
            LineSpacing2 = ScaleY;
            if (LineSpacing2 > 2)
            {
                LineSpacing2 = 1.8;
            }
            else if (LineSpacing2 < 0.6)
            {
                LineSpacing2 = 0.8;
            }
            SectionStack = new System.Windows.Controls.StackPanel();
            SectionStack.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            return BlockHeight2;
        }

        /// <summary>
        /// Adds a centred title to parent and attaches parent to ContentPanel. Calling it twice
        /// without a new parent would add the same panel twice, which WPF rejects.
        /// </summary>
        private void AddTitleLine(FontFamily titleFontFamily, string titleText)
        {
            // Reads TitleFontSize from the most recent layout call, or from AddStretchedTitle if
            // that ran later.
            TextBlock titleBlock = new TextBlock();
            titleBlock.FontSize = TitleFontSize;
            titleBlock.FontFamily = titleFontFamily;
            titleBlock.FontWeight = PrintFontWeight(Fonts.TextStyle09);
            titleBlock.FontStyle = PrintFontStyle(Fonts.TextStyle09);
            titleBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            titleBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The 10-unit bottom gap is not scaled with the page.
            titleBlock.Margin = new Thickness(0, 0, 0, 10);
            titleBlock.Text = titleText;
            titleBlock.TextAlignment = System.Windows.TextAlignment.Center;
            SectionStack.Children.Add(titleBlock);
            ContentPanel.Children.Add(SectionStack);
        }

        /// <summary>
        /// Adds a spacer, checks that the heading fits, and starts a new page once if it does not.
        /// It then adds the centred heading and a second spacer. The first spacer stays on the old
        /// page when a break happens.
        /// </summary>
        private void AddSectionHeading(string headingText, double textWidth, FontFamily headingFontFamily, double mgLt, double mgTp, double PaperRep_Width, double PaperRep_Height)
        {
            string fittedText = "";
            EmptyLineCount = EmptyLineCount + 1;
            fittedText = "";

            TextBlock Blockset = new TextBlock();
            Blockset.FontSize = (6 * FontScale);
            Blockset.Text = fittedText;
            Blockset.LineHeight = ((LineSpacing * FontScale) / 2);
            Blockset.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(Blockset);

            // After this call OverflowState decides on a page break. The TextBlock below always
            // carries the whole headingText.
            AppendFittedLine(textWidth, BlockHeight2, headingText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                // The heading is measured again on the new page, with no further check afterwards.
                AppendFittedLine(textWidth, BlockHeight2, headingText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            }

            Blockset = new TextBlock();
            Blockset.Width = ContentPanel.Width;
            Blockset.FontSize = TitleFontSize2;
            Blockset.FontFamily = headingFontFamily;
            Blockset.FontWeight = PrintFontWeight(Fonts.TextStyle04);
            Blockset.FontStyle = PrintFontStyle(Fonts.TextStyle04);
            Blockset.LineHeight = (LineSpacing * FontScale);
            Blockset.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Blockset.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Blockset.Text = headingText;
            Blockset.TextAlignment = System.Windows.TextAlignment.Center;
            PredictionBlock.Inlines.Add(Blockset);

            EmptyLineCount = EmptyLineCount + 1;
            fittedText = "";
            Blockset = new TextBlock();
            Blockset.FontSize = (6 * FontScale);
            Blockset.Text = fittedText;
            Blockset.LineHeight = ((LineSpacing * FontScale) / 2);
            Blockset.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(Blockset);
        }

        /// <summary>
        /// Places a centred section heading. It breaks the page when the measurement reports
        /// overflow 100, or when the short visible-line check sets lineLimit to 100. It returns the
        /// value of the last AppendFittedLine call.
        /// </summary>
        private double AddCenteredSection(string sectionText, double textWidth, FontFamily sectionFontFamily, double mgLt, double mgTp, double PaperRep_Width, double PaperRep_Height)
        {
            double dReturned = 0;
            string fittedText = "";
            int lineLimit = 0;

            dReturned = AppendFittedLine(textWidth, BlockHeight2, sectionText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                dReturned = AppendFittedLine(textWidth, BlockHeight2, sectionText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            }
            else
            {
                // This check runs only when the measurement did not already overflow, so at most
                // one page break happens per call.
                GetVisibleLineLimitShort(ref lineLimit);
                if (lineLimit == 100)
                {
                    FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                    dReturned = AppendFittedLine(textWidth, BlockHeight2, sectionText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                }
            }

            // The heading is added to whichever PredictionBlock is current, which is the new
            // page's block after a break.
            TextBlock Blockset = new TextBlock();
            Blockset.Width = ContentPanel.Width;
            Blockset.FontSize = TitleFontSize2;
            Blockset.FontFamily = sectionFontFamily;
            Blockset.FontWeight = PrintFontWeight(Fonts.TextStyle04);
            Blockset.FontStyle = PrintFontStyle(Fonts.TextStyle04);
            Blockset.LineHeight = (LineSpacing * FontScale);
            Blockset.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Blockset.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Blockset.Text = sectionText;
            Blockset.TextAlignment = System.Windows.TextAlignment.Center;
            PredictionBlock.Inlines.Add(Blockset);

            // A half-height spacer follows the heading, matching the one RenderKootPrediction adds
            // after each section.
            EmptyLineCount = EmptyLineCount + 1;
            fittedText = "";
            Blockset = new TextBlock();
            Blockset.FontSize = (6 * FontScale);
            Blockset.Text = fittedText;
            Blockset.LineHeight = ((LineSpacing * FontScale) / 2);
            Blockset.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(Blockset);
            return dReturned;
        }

        /// <summary>
        /// Same flow as AddCenteredSection, but the caller chooses the heading font size instead of
        /// TitleFontSize2.
        /// </summary>
        private double AddSizedSection(string sectionText, double textWidth, FontFamily sectionFontFamily, double sectionFontSize, double mgLt, double mgTp, double PaperRep_Width, double PaperRep_Height)
        {
            double dReturned = 0;
            string fittedText = "";
            int lineLimit = 0;

            dReturned = AppendFittedLine(textWidth, BlockHeight2, sectionText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                dReturned = AppendFittedLine(textWidth, BlockHeight2, sectionText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            }
            else
            {
                GetVisibleLineLimitShort(ref lineLimit);
                if (lineLimit == 100)
                {
                    FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                    dReturned = AppendFittedLine(textWidth, BlockHeight2, sectionText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                }
            }

            TextBlock Blockset = new TextBlock();
            Blockset.Width = ContentPanel.Width;
            Blockset.FontSize = sectionFontSize;
            Blockset.FontFamily = sectionFontFamily;
            Blockset.FontWeight = PrintFontWeight(Fonts.TextStyle04);
            Blockset.FontStyle = PrintFontStyle(Fonts.TextStyle04);
            Blockset.LineHeight = (LineSpacing * FontScale);
            Blockset.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Blockset.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Blockset.Text = sectionText;
            Blockset.TextAlignment = System.Windows.TextAlignment.Center;
            PredictionBlock.Inlines.Add(Blockset);

            EmptyLineCount = EmptyLineCount + 1;
            fittedText = "";
            Blockset = new TextBlock();
            Blockset.FontSize = (6 * FontScale);
            Blockset.Text = fittedText;
            Blockset.LineHeight = ((LineSpacing * FontScale) / 2);
            Blockset.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(Blockset);
            return dReturned;
        }

        /// <summary>
        /// Same flow as AddCenteredSection, but the text is left-aligned. The block spans
        /// ContentPanel.Width, so the centred HorizontalAlignment does not move the text.
        /// </summary>
        private double AddLeftSection(string sectionText, double textWidth, FontFamily sectionFontFamily, double mgLt, double mgTp, double PaperRep_Width, double PaperRep_Height)
        {
            double dReturned = 0;
            string fittedText = "";
            int lineLimit = 0;

            dReturned = AppendFittedLine(textWidth, BlockHeight2, sectionText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                dReturned = AppendFittedLine(textWidth, BlockHeight2, sectionText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            }
            else
            {
                GetVisibleLineLimitShort(ref lineLimit);
                if (lineLimit == 100)
                {
                    FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                    dReturned = AppendFittedLine(textWidth, BlockHeight2, sectionText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                }
            }

            TextBlock Blockset = new TextBlock();
            Blockset.Width = ContentPanel.Width;
            Blockset.FontSize = TitleFontSize2;
            Blockset.FontFamily = sectionFontFamily;
            Blockset.FontWeight = PrintFontWeight(Fonts.TextStyle04);
            Blockset.FontStyle = PrintFontStyle(Fonts.TextStyle04);
            Blockset.LineHeight = (LineSpacing * FontScale);
            Blockset.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Blockset.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Blockset.Text = sectionText;
            Blockset.TextAlignment = System.Windows.TextAlignment.Left;
            PredictionBlock.Inlines.Add(Blockset);

            EmptyLineCount = EmptyLineCount + 1;
            fittedText = "";
            Blockset = new TextBlock();
            Blockset.FontSize = (6 * FontScale);
            Blockset.Text = fittedText;
            Blockset.LineHeight = ((LineSpacing * FontScale) / 2);
            Blockset.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(Blockset);
            return dReturned;
        }

        /// <summary>
        /// Measures only runTexts[0] to decide on a page break, then adds all runs as one centred
        /// paragraph and a spacer. runTexts must be non-empty, and the font-family and font-size
        /// arrays must be at least as long as runTexts.
        /// </summary>
        private void AddMultiRunParagraph(string[] runTexts, FontFamily[] runFontFamilies, int[] runFontSizes, double textWidth, double mgLt, double mgTp, double PaperRep_Width, double PaperRep_Height)
        {
            string fittedText = "";
            // Built before the page check, but added to PredictionBlock afterwards, so after a
            // break it lands on the new page.
            TextBlock paragraphBlock = new TextBlock();
            paragraphBlock.TextAlignment = System.Windows.TextAlignment.Center;
            paragraphBlock.LineHeight = (LineSpacing * FontScale);
            paragraphBlock.Width = ContentPanel.Width;
            paragraphBlock.FontWeight = PrintFontWeight(Fonts.TextStyle04);
            paragraphBlock.FontStyle = PrintFontStyle(Fonts.TextStyle04);
            int lineLimit = 0;
            Run textRun;
            int runFontSize = 0;

            AppendFittedLine(textWidth, BlockHeight2, runTexts[0] + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                AppendFittedLine(textWidth, BlockHeight2, runTexts[0] + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            }
            else
            {
                GetVisibleLineLimitShort(ref lineLimit);
                if (lineLimit == 100)
                {
                    FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                    AppendFittedLine(textWidth, BlockHeight2, runTexts[0] + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                }
            }

            for (int runIndex = 0; runIndex < runTexts.Length; runIndex++)
            {
                // Each run's size is its base plus Padding, times FontScale, truncated. With 12,
                // Padding 2 and FontScale 1.25 the result is 17.5, stored as 17.
                runFontSize = (int)((runFontSizes[runIndex] + Padding) * FontScale);
                textRun = new Run();
                textRun.FontFamily = runFontFamilies[runIndex];
                textRun.Text = runTexts[runIndex];
                textRun.FontSize = runFontSize;
                textRun.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                paragraphBlock.Inlines.Add(textRun);
            }
            PredictionBlock.Inlines.Add(paragraphBlock);

            EmptyLineCount = EmptyLineCount + 1;
            fittedText = "";
            paragraphBlock = new TextBlock();
            paragraphBlock.FontSize = (6 * FontScale);
            paragraphBlock.Text = fittedText;
            paragraphBlock.LineHeight = ((LineSpacing * FontScale) / 2);
            paragraphBlock.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(paragraphBlock);
        }

        /// <summary>
        /// Like AddCenteredSection, but it uses GetVisibleLineLimit instead of the short variant,
        /// returns nothing, and adds no spacer after the heading.
        /// </summary>
        private void AddHeadingBlock(string headingText, double textWidth, FontFamily headingFontFamily, double mgLt, double mgTp, double PaperRep_Width, double PaperRep_Height)
        {
            string fittedText = "";
            int lineLimit = 0;

            AppendFittedLine(textWidth, BlockHeight2, headingText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                AppendFittedLine(textWidth, BlockHeight2, headingText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            }
            else
            {
                GetVisibleLineLimit(ref lineLimit);
                if (lineLimit == 100)
                {
                    FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                    AppendFittedLine(textWidth, BlockHeight2, headingText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                }
            }

            TextBlock Blockset = new TextBlock();
            Blockset.Width = ContentPanel.Width;
            Blockset.FontSize = TitleFontSize2;
            Blockset.FontFamily = headingFontFamily;
            Blockset.FontWeight = PrintFontWeight(Fonts.TextStyle04);
            Blockset.FontStyle = PrintFontStyle(Fonts.TextStyle04);
            Blockset.LineHeight = (LineSpacing * FontScale);
            Blockset.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Blockset.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Blockset.Text = headingText;
            Blockset.TextAlignment = System.Windows.TextAlignment.Center;
            PredictionBlock.Inlines.Add(Blockset);
        }

        /// <summary>
        /// Checks only OverflowState before placing the text. There is no line-limit check and no
        /// spacer, and the font size comes from the caller.
        /// </summary>
        private void AddPlainBlock(string blockText, double textWidth, FontFamily blockFontFamily, double blockFontSize, double mgLt, double mgTp, double PaperRep_Width, double PaperRep_Height)
        {
            string fittedText = "";

            AppendFittedLine(textWidth, BlockHeight2, blockText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                AppendFittedLine(textWidth, BlockHeight2, blockText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            }

            TextBlock Blockset = new TextBlock();
            Blockset.Width = ContentPanel.Width;
            Blockset.FontSize = blockFontSize;
            Blockset.FontFamily = blockFontFamily;
            Blockset.FontWeight = PrintFontWeight(Fonts.TextStyle04);
            Blockset.FontStyle = PrintFontStyle(Fonts.TextStyle04);
            Blockset.LineHeight = (LineSpacing * FontScale);
            Blockset.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Blockset.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Blockset.Text = blockText;
            Blockset.TextAlignment = System.Windows.TextAlignment.Center;
            PredictionBlock.Inlines.Add(Blockset);
        }

        /// <summary>
        /// Like AddMultiRunParagraph, but it uses GetVisibleLineLimit and adds no trailing spacer.
        /// </summary>
        private void AddMultiRunBlock(string[] runTexts, FontFamily[] runFontFamilies, int[] runFontSizes, double textWidth, double mgLt, double mgTp, double PaperRep_Width, double PaperRep_Height)
        {
            string fittedText = "";
            int lineLimit = 0;

            AppendFittedLine(textWidth, BlockHeight2, runTexts[0] + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                AppendFittedLine(textWidth, BlockHeight2, runTexts[0] + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            }
            else
            {
                GetVisibleLineLimit(ref lineLimit);
                if (lineLimit == 100)
                {
                    FinishPageAndStart(mgLt, 0, mgTp, 0, PaperRep_Width, PaperRep_Height);
                    AppendFittedLine(textWidth, BlockHeight2, runTexts[0] + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                }
            }

            TextBlock paragraphBlock = new TextBlock();
            paragraphBlock.TextAlignment = System.Windows.TextAlignment.Center;
            paragraphBlock.LineHeight = (LineSpacing * FontScale);
            paragraphBlock.Width = ContentPanel.Width;
            paragraphBlock.FontWeight = PrintFontWeight(Fonts.TextStyle04);
            paragraphBlock.FontStyle = PrintFontStyle(Fonts.TextStyle04);
            Run textRun;
            int runFontSize = 0;
            for (int runIndex = 0; runIndex < runTexts.Length; runIndex++)
            {
                runFontSize = (int)((runFontSizes[runIndex] + Padding) * FontScale);
                textRun = new Run();
                textRun.FontFamily = runFontFamilies[runIndex];
                textRun.Text = runTexts[runIndex];
                textRun.FontSize = runFontSize;
                textRun.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                paragraphBlock.Inlines.Add(textRun);
            }
            PredictionBlock.Inlines.Add(paragraphBlock);
        }

        /// <summary>
        /// Closes the current page and opens the next one. Every caller must pass the margins that
        /// continuation pages should use, and the callers in this class pass 0 for the right and
        /// bottom margins.
        /// </summary>
        private void FinishPageAndStart(double mgLt, double mgRt, double mgTp, double mgBtm, double PaperRep_Width, double PaperRep_Height)
        {
            // Attaches the current content from the inside out before any of these fields is
            // replaced below.
            this.SectionStack.Children.Add(PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            this.Page.Children.Add(this.ContentPanel);
            // In print_all mode only PageNumber2 advances. When it has already reached MaxPages,
            // the method returns without starting a page, so SectionStack, ContentPanel and
            // PredictionBlock remain the ones just attached.
            if (this.print_all)
            {
                if (MaxPages == PageNumber2)
                {
                    return;
                }
                PageNumber2++;
            }
            else
            {
                // Otherwise the finished page is stored and labelled with the prefix and the
                // running count. With prefix "K" and PageNumber2 becoming 3, the label is "K-[3]".
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }
            StartPage();
            // Continuation pages use the offset layout, which gives no top margin and a taller
            // block.
            SetupColumnLayoutWithOffset(mgLt, mgRt, mgTp, mgBtm, PaperRep_Width, PaperRep_Height);
            ResetMeasure();
            this.SectionStack = new StackPanel();
            // The rebuilt block gets no explicit Height, unlike the first-page block in
            // RenderKootPrediction.
            this.PredictionBlock = new TextBlock();
            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
            this.PredictionBlock.TextAlignment = TextAlignment.Justify;
            this.PredictionBlock.FontWeight = PrintFontWeight(Fonts.TextStyle11);
            this.PredictionBlock.FontStyle = PrintFontStyle(Fonts.TextStyle11);
        }

        /// <summary>
        /// Same as FinishPageAndStart, except that the new page uses SetupColumnLayout. It keeps
        /// the top margin mgTp and a block height of PaperRep_Height times ScaleY.
        /// </summary>
        private void FinishPageAndStartAlt(double mgLt, double mgRt, double mgTp, double mgBtm, double PaperRep_Width, double PaperRep_Height)
        {
            this.SectionStack.Children.Add(PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            this.Page.Children.Add(this.ContentPanel);
            if (this.print_all)
            {
                if (MaxPages == PageNumber2)
                {
                    return;
                }
                PageNumber2++;
            }
            else
            {
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }
            StartPage();
            SetupColumnLayout(mgLt, mgRt, mgTp, mgBtm, PaperRep_Width, PaperRep_Height);
            ResetMeasure();
            this.SectionStack = new StackPanel();
            this.PredictionBlock = new TextBlock();
            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
            this.PredictionBlock.TextAlignment = TextAlignment.Justify;
            this.PredictionBlock.FontWeight = PrintFontWeight(Fonts.TextStyle11);
            this.PredictionBlock.FontStyle = PrintFontStyle(Fonts.TextStyle11);
        }

        /// <summary>
        /// Adds a page-wide title panel directly to Page, outside ContentPanel. It overwrites
        /// TitleFontSize and returns the scaled page height minus that font size: with height 800,
        /// ScaleY 1 and size 24, it returns 776.
        /// </summary>
        private double AddStretchedTitle(string titleText, double mgLt, double mgRt, double mgTp, double mgBtm, double PaperRep_Width, double PaperRep_Height)
        {
            double mrgn_lft = mgLt;
            double mrgn_rgt = mgRt;
            double mrgn_btm = mgBtm;
            BaseOffset = 0;

            this.ComputeScale(PaperRep_Width, PaperRep_Height);

            // The title scale is based on the smaller of ScaleX and ScaleY, averaged with 1.
            // ScaleX 1.5 and ScaleY 1.1 give 1.05. Unlike the layout methods, the result is not
            // clamped.
            double titleScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                titleScale = ScaleY;
            }
            titleScale = (titleScale + 1) / 2;
            TitleFontSize = (int)((baseTitleFontSize + Padding) * titleScale);

            // The heading offsets are added to the margins before scaling, so they move the title
            // in paper units.
            double mrgin_lft = ScaleHorizontal(mrgn_lft + moveHeadingX);
            double mrgin_tp = ScaleVertical(mgTp + moveHeadingY);

            StackPanel titlePanel = new StackPanel();
            titlePanel.Width = PaperRep_Width * WidthScale;
            titlePanel.Height = PaperRep_Height * HeightScale;
            titlePanel.Margin = new Thickness(mrgin_lft, mrgin_tp, mrgn_rgt, mrgn_btm);

            // Uniform stretch scales the full-page inner panel to fit the outer panel without
            // distorting the text.
            Viewbox titleViewbox = new Viewbox();
            titleViewbox.Stretch = Stretch.Uniform;

            StackPanel innerPanel = new StackPanel();
            innerPanel.Width = PaperRep_Width * WidthScale;
            innerPanel.Height = PaperRep_Height * HeightScale;
            innerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            TextBlock titleBlock = new TextBlock();
            titleBlock.FontSize = TitleFontSize;
            titleBlock.FontFamily = Fonts.TextFamily09;
            titleBlock.FontStyle = PrintFontStyle(Fonts.TextStyle09);
            titleBlock.FontWeight = PrintFontWeight(Fonts.TextStyle09);
            titleBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            titleBlock.Text = titleText;
            titleBlock.TextAlignment = System.Windows.TextAlignment.Center;
            titleBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            innerPanel.Children.Add(titleBlock);
            titleViewbox.Child = innerPanel;
            titlePanel.Children.Add(titleViewbox);
            this.Page.Children.Add(titlePanel);
            return PaperRep_Height * ScaleY - TitleFontSize;
        }

    }
}

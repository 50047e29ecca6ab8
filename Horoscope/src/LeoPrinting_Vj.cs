/*
 * Builds the WPF pages of a printed reading: long prediction text split across as many pages as it
 * needs, a planet-by-planet reading, a banner page with an image, and several framed or stretched
 * headings. Each method creates its own panels and adds them to the shared Page container, after
 * ComputeScale has set the scale factors for the target size. Font sizes, PredictionFont,
 * HeaderTexts and the page counters are fields shared between methods, so one call can change
 * values that a later call reads. The prediction text passes through the static
 * DallaRa.GlobalFunction.gPredictionText: LalKitab calls fill it, and the layout loops read it
 * and, in PaginatePrediction, cut it down as pages are filled.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Markup;
using DallaRa;
using System.Resources;
using System.Drawing;
using Horoscope;




namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Lays the shared prediction text into read-only text boxes, one per page, and starts a
        /// new page whenever too little room is left. All layout values are rebuilt from width and
        /// height for each new page, so the same size rules hold on every page.
        /// </summary>
        private void PaginatePrediction(double width, double height)
        {
            // All three offsets are zero, so the panel's left and top margins come only from what
            // ScaleHorizontal and ScaleVertical return for 0.
            double left = 0, top = 0, bottom = 0;
            BaseOffset = 0;
            // ComputeScale has to run before ScaleX and ScaleY are read below, because every size
            // on the page is derived from them.
            ComputeScale(width, height);
            string pageText;
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);

            //'Panels

            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(marginLeft, marginTop, top, bottom);
            // remaining is the free vertical space on the current page in scaled units. It shrinks
            // as content is placed and is reset to the full scaled height on each new page.
            double remaining = height * ScaleY;
            double scale = ScaleX;
            // Fonts use the smaller of the two scale factors so text fits in both directions; for
            // example, ScaleX 1.2 and ScaleY 0.9 give 0.9.
            if (ScaleX > ScaleY) { scale = ScaleY; }
            panel.Width = width * ScaleX;
            panel.Height = height * ScaleY;

            //'Count
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            TitleFontSize = (int)(HeaderFontBase * scale);
            // The body font is clamped. If BaseSize+Padding were 12, scale 0.75 would give 9,
            // which is below 10, so the body becomes 8 and the title 14. Scale 2.5 would give 30,
            // so they become 26 and 36. The title size is forced only when the body is clamped;
            // otherwise it keeps its own scaled value.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 8;
                TitleFontSize = 14;
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
            }
            // lineScale multiplies the fixed spacing allowances used below. A ScaleY above 2
            // becomes 1.8, one below 0.6 becomes 0.8, and values in between pass unchanged.
            double lineScale = ScaleY;
            if (lineScale > 2)
            {
                lineScale = 1.8;
            }
            else if (lineScale < 0.6)
            {
                lineScale = 0.8;
            }

            //'Head
            TextBox textBox;
            // This heading is added only to the first page; later pages get AddTitle instead.
            StackPanel headPanel = new StackPanel();
            headPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            double fittedHeight = 0;
            int consumed = 0;
            int retryCount = 0;
            TextBlock tx = new TextBlock();
            tx.FontSize = (double)TitleFontSize;
            tx.FontFamily = Fonts.TextFamily11;
            tx.FontWeight = FontWeights.Bold;
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tx.Margin = new Thickness(0, 0, 0, 20);
            // Segment 6 of the expanded PrnSaiLKHeadStr resource supplies the heading text.
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSaiLKHeadStr"), ref LanguageResources)[6];
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.TextAlignment = System.Windows.TextAlignment.Justify;
            headPanel.Children.Add(tx);
            panel.Children.Add(headPanel);
            // The heading's height is taken as its font size plus its 20-unit bottom margin; a
            // TitleFontSize of 20 removes 40 from remaining.
            remaining -= 20 + TitleFontSize;

            //'Sai
            LalKitab lalKitab = new LalKitab();
            // This call fills DallaRa.GlobalFunction.gPredictionText, which the loops below
            // measure and consume.
            lalKitab.CallGetLkVarshReadingSpl((short)1, ChartType, (byte)15, StartYear);
            // PredictionFontFamily selects the body font: 1 picks TextFamily11 and 2 picks
            // TextFamily16. Any other value leaves PredictionFont as it was before this call.
            ThemePalette scheme = GlobalState.LoadFontSchemeWithCount();
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = scheme.TextFamily11;
            }
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = scheme.TextFamily16;
            }
            // Each pass measures the text against the free space. A failed fit shrinks the space
            // by 40*lineScale and measures again, and that second result is accepted whatever it
            // is, because retryCount is then non-zero.
            while (true)
            {
                // A page is closed once the free space drops below 30*lineScale or below 40. With
                // lineScale 1 the limit of 40 decides; with lineScale 1.8 the limit of 54 decides.
                if (remaining - 20 * lineScale < 10 * lineScale || remaining < 40)
                {
                    //'Print page here
                    Page.Children.Add(panel);
                    this.AddSignSection(width * ScaleX, height, this.PageNumber);
                    // When alcy is false, a new page is added and labelled with PageLabelPrefix
                    // and the running PageNumber2, keyed by PageNumber. When alcy is true, no page
                    // is added: PageNumber2 counts up and the method returns as soon as it equals
                    // MaxPages, so the rest of the text is not laid out.
                    if (!(this.alcy))
                    {
                        this.PageNumber++;
                        this.AddCurrentPage();
                        this.PageNumber2++;
                        this.PageLabels.Add(this.PageNumber, this.PageLabelPrefix + "-[" + PageNumber2 + "]");
                    }
                    else
                    {
                        if (this.MaxPages == this.PageNumber2)
                        {
                            return;
                        }
                        this.PageNumber2++;
                    }


                    //'New panel stamps

                    retryCount = 0;
                    // The fresh page repeats the setup from the top of the method (full height, a
                    // new panel, recomputed scales, fonts and lineScale), so each page starts from
                    // the same rules.
                    remaining = height * ScaleY;
                    StartPage();
                    AddTitle(ColumnGap2, BlockHeight);
                    panel = new StackPanel();
                    panel.Margin = new Thickness(marginLeft, marginTop, top, bottom);
                    BaseOffset = 0;
                    ComputeScale(width, height);
                    scale = ScaleX;
                    if (ScaleX > ScaleY) { scale = ScaleY; }
                    panel.Width = width * ScaleX;
                    panel.Height = height * ScaleY;

                    //'Count
                    SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                    TitleFontSize = (int)(HeaderFontBase * scale);
                    if (SmallFontSize2 < 10)
                    {
                        SmallFontSize2 = 8;
                        TitleFontSize = 14;
                    }
                    else if (SmallFontSize2 > 26)
                    {
                        SmallFontSize2 = 26;
                        TitleFontSize = 36;
                    }
                    lineScale = ScaleY;
                    if (lineScale > 2)
                    {
                        lineScale = 1.8;
                    }
                    else if (lineScale < 0.6)
                    {
                        lineScale = 0.8;
                    }
                }

                // For chart types 1 and 3 at reduced scale, the body font is recomputed without
                // Padding but with 2 added. This runs after the 8..26 clamp, so the result can
                // fall outside that range. With BaseSize 10 and scale 0.7 it gives (int)9.0 = 9.
                if (ChartType == 1 || ChartType == 3) { if (scale < 1) { SmallFontSize2 = (int)(BaseSize * scale + 2); } }

                // FitTextLines measures how much of the text fits in this width and height at
                // lineScale. It returns the height used and, through pageText, the part of the
                // text that fits.
                fittedHeight = FitTextLines(width * ScaleX, remaining, DallaRa.GlobalFunction.gPredictionText, lineScale, out pageText);

                // The fit is accepted when at least 20*lineScale is left below the text and the
                // text is no taller than the space, or when this is already the retry. With
                // remaining 500 and lineScale 1, a fitted height of 470 is accepted. A height of
                // 490 is not, so remaining becomes 460 and the next measurement is taken as it is.
                if (remaining - fittedHeight >= 20 * lineScale && fittedHeight <= remaining || retryCount != 0)
                {
                    break;
                }
                remaining -= 40 * lineScale; retryCount++;

            }//While

            //'Sai

            retryCount = 0;
            // The accepted piece goes into a read-only TextBox of exactly the measured height,
            // with scrolling disabled. Its font values must therefore match the ones FitTextLines
            // measured with.
            headPanel = new StackPanel();
            textBox = new TextBox();
            textBox.IsReadOnly = true;
            textBox.Width = panel.Width;
            textBox.Height = fittedHeight;
            textBox.TextWrapping = System.Windows.TextWrapping.Wrap;
            textBox.FontSize = SmallFontSize2;
            textBox.FontFamily = PredictionFont;
            textBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBox.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            textBox.Text = pageText;
            textBox.TextAlignment = System.Windows.TextAlignment.Justify;
            textBox.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
            textBox.BorderBrush = System.Windows.Media.Brushes.White;
            headPanel.Children.Add(textBox);
            panel.Children.Add(headPanel);
            //'Print next page if required
            while (true)
            {
                // The amount removed is the length of the piece just placed, so the shared text is
                // cut from the front; this relies on pageText being the leading characters of
                // gPredictionText.
                consumed = pageText.Length;
                //'Print next page
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(consumed);

                // When no text is left the loop ends, and the panel holding the last piece is
                // added after the loop.
                if (DallaRa.GlobalFunction.gPredictionText.Length <= 0)
                {
                    break;
                }

                // These are the same page-closing steps as in the first loop. If the early return
                // for alcy is taken, this panel has already been added to Page.
                Page.Children.Add(panel);
                this.AddSignSection(width * ScaleX, height, this.PageNumber);
                if (!(this.alcy))
                {
                    this.PageNumber++;
                    this.AddCurrentPage();
                    this.PageNumber2++;
                    this.PageLabels.Add(this.PageNumber, this.PageLabelPrefix + "-[" + PageNumber2 + "]");
                }
                else
                {
                    if (this.MaxPages == this.PageNumber2)
                    {
                        return;
                    }
                    this.PageNumber2++;
                }

                //'New panel stamps
                retryCount = 0;
                remaining = height * ScaleY;
                StartPage();
                AddTitle(ColumnGap2, BlockHeight);
                panel = new StackPanel();
                panel.Margin = new Thickness(marginLeft, marginTop, top, bottom);
                BaseOffset = 0;
                ComputeScale(width, height);
                scale = ScaleX;
                if (ScaleX > ScaleY) { scale = ScaleY; }
                panel.Width = width * ScaleX;
                panel.Height = height * ScaleY;

                //'Count
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)(HeaderFontBase * scale);
                if (SmallFontSize2 < 10)
                {
                    SmallFontSize2 = 8;
                    TitleFontSize = 14;
                }
                else if (SmallFontSize2 > 26)
                {
                    SmallFontSize2 = 26;
                    TitleFontSize = 36;
                }
                lineScale = ScaleY;
                if (lineScale > 2)
                {
                    lineScale = 1.8;
                }
                else if (lineScale < 0.6)
                {
                    lineScale = 0.8;
                }

                // This is the same chart-type 1 and 3 font override as on the first page, again
                // applied after the clamp.
                if (ChartType == 1 || ChartType == 3) { if (scale < 1) { SmallFontSize2 = (int)(BaseSize * scale + 2); } }

                //'Work while I am printing next page data
                while (true)
                {
                    // Unlike the first loop, this loop has no page-break check. At most one shrink
                    // of 40*lineScale happens before the second measurement is accepted as it is.
                    fittedHeight = FitTextLines(width * ScaleX, remaining, DallaRa.GlobalFunction.gPredictionText, lineScale, out pageText);
                    if (remaining - fittedHeight >= 20 * lineScale && fittedHeight <= remaining || retryCount != 0)
                    {
                        break;
                    }
                    remaining -= 40 * lineScale;
                    retryCount++;
                }
                retryCount = 0;
                headPanel = new StackPanel();
                textBox = new TextBox();
                textBox.IsReadOnly = true;
                textBox.Width = panel.Width;
                textBox.Height = fittedHeight;
                textBox.TextWrapping = System.Windows.TextWrapping.Wrap;
                textBox.FontSize = SmallFontSize2;
                textBox.FontFamily = PredictionFont;
                textBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBox.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
                textBox.Text = pageText;
                textBox.TextAlignment = System.Windows.TextAlignment.Justify;
                textBox.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
                textBox.BorderBrush = System.Windows.Media.Brushes.White;
                headPanel.Children.Add(textBox);
                panel.Children.Add(headPanel);
            }//While

            // Adds the panel for the final page, which holds the last piece of text.
            Page.Children.Add(panel);

        }
        /// <summary>
        /// Draws a stretched title made of segment 2 of PrnSaiLKHeadStr, a space, then StartYear,
        /// Separator and StartYear + 1; a StartYear of 5 puts "5", the separator and "6" after the
        /// label.
        /// </summary>
        private void PrintAgePeriod(double left, double right, double top, double bottom, double width, double height)
        {
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSaiLKHeadStr"), ref LanguageResources)[2] + " " + StartYear + Separator + Convert.ToString((int)(StartYear + 1)), left, right, top, bottom, width, height);
        }
        /// <summary>
        /// Lays out a reading section for each of nine planets, then a tenth general section, into
        /// the TextBlock PredictionBlock. Lines are split across pages through AppendFittedLine,
        /// TextLayout.AppendLines and FinishPageAndStart, with OverflowState and EmptyLineCount
        /// carrying layout state between those calls.
        /// </summary>
        private void PrintLalKitabReading2(double left, double right, double top, double bottom, double width, double height)
        {
            SetupColumnLayout(left, right, top, bottom, width, height);

            //'RK Print
            int consumed = 0;
            string header;
            byte planet;
            LalKitab lalKitab = new LalKitab();
            // Measurement state is reset before the first AppendFittedLine call, so earlier
            // layouts do not count against this block.
            ResetMeasure();
            string[] lines = null;
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            // PredictionBlock holds the text for the current page as inlines. Its height is fixed
            // at BlockHeight2, the same height that AppendFittedLine measures against.
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            string line;

            string fittedLine;
            TextBlock tx = new TextBlock();
            // planet is a byte running from 1 to 10. Values 1 to 9 fetch the reading for that
            // planet, and 10 passes 0 in the planet position instead.
            for (planet = 1; planet <= 10; planet++)
            {
                if (planet == 10)
                {
                    lalKitab.CallGetLkReading(2, 0, 0, ChartType, StartYear);
                }
                else
                {
                    lalKitab.CallGetLkReading(2, 0, planet, ChartType, StartYear);
                }
                // Trailing CRLF pairs are removed so the split below does not end in empty lines;
                // "text\r\n\r\n" becomes "text".
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }
                // Planets 1 to 9 get a centred section headed by their PlanetNames entry. The
                // tenth section gets segment 7 of PrnLKHeadStr as its header, followed by a
                // half-height spacer.
                if (planet < 10)
                {
                    AddCenteredSection(PlanetNames[planet], width * ScaleX, Fonts.TextFamily04, left, top, width, height);
                }
                else
                {
                    header = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKHeadStr"), ref LanguageResources)[7];
                    // The header goes through AppendFittedLine with a line count of 1, so the
                    // running measurement and OverflowState include it before its TextBlock is
                    // added.
                    AppendFittedLine(width * ScaleX, BlockHeight2, header + "\r\n", LineSpacing2, out fittedLine, ref OverflowState, 1);
                    tx = new TextBlock();
                    tx.FontSize = (double)SmallFontSize2;
                    tx.FontFamily = Fonts.TextFamily11;
                    tx.Foreground = new System.Windows.Media.SolidColorBrush(Fonts.ThemeColor03);
                    tx.TextAlignment = System.Windows.TextAlignment.Justify;
                    tx.TextWrapping = System.Windows.TextWrapping.Wrap;
                    tx.Text = header;
                    tx.LineHeight = LineSpacing * FontScale;
                    tx.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add(tx);
                    // The spacer after the header is counted in EmptyLineCount, in the same way as
                    // blank lines in the body.
                    EmptyLineCount++;
                    fittedLine = "";
                    tx = new TextBlock();
                    // An empty TextBlock with a small font and half the usual line height gives a
                    // short vertical gap.
                    tx.FontSize = 6 * FontScale;
                    tx.Text = fittedLine;
                    tx.LineHeight = LineSpacing * FontScale / 2;
                    tx.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add(tx);
                }

                // Body font selection works as in PaginatePrediction: 1 gives TextFamily11, 2
                // gives TextFamily16, and any other value keeps the current font.
                ThemePalette scheme = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    PredictionFont = scheme.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    PredictionFont = scheme.TextFamily16;
                }

                String Prediction = DallaRa.GlobalFunction.gPredictionText;

                // Lines are split on CRLF with empty entries kept, so blank lines stay in their
                // positions.
                lines = Prediction.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                for (int o = 0; o <= lines.Length - 1; o++)
                {
                    line = lines[o];
                    // Blank lines are skipped while OverflowState is 0 and are placed, as empty
                    // text, otherwise.
                    if (OverflowState != 0 || !(lines[o] == ""))
                    {
                        if (line.Length == 0) { EmptyLineCount++; }
                        // Each pass places as much of the line as fits, and whatever remains
                        // continues on a new page until the line is used up.
                        do
                        {
                            if (line.Length > 0)
                            {
                                AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedLine, ref OverflowState, lines.Length);
                            }
                            else
                            {
                                fittedLine = "";
                            }
                            // AppendLines returns how many characters of line were placed. The rest is
                            // carried onto a fresh page by FinishPageAndStart.
                            consumed = TextLayout.AppendLines(fittedLine, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            line = line.Substring(consumed);
                            // The loop stops when the line is fully placed, unless OverflowState
                            // is 100 and more lines follow. In that case the page is finished
                            // first; the do-while then ends because the line is empty, and the
                            // next line starts on the fresh page.
                            if ((line.Length <= 0) && (!(OverflowState == 100 && o < lines.Length - 1)))
                            {
                                break;
                            }
                            // The current page is finished and a new one started before the rest
                            // of the line is placed on the next pass.
                            FinishPageAndStart(left, 0, top, 0, width, height);
                        } while (line.Length > 0);
                    }

                }
                // A half-height spacer closes each section so that it is separated from the next
                // one.
                EmptyLineCount++;
                fittedLine = "";
                tx = new TextBlock();
                tx.FontSize = 6 * FontScale;
                tx.Text = fittedLine;
                tx.LineHeight = LineSpacing * FontScale / 2;
                tx.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(tx);
                // After the tenth section, planet becomes 11 and the loop's own increment ends the
                // loop. The shared text is left holding segment 0 of LKReading, and PredictionFont
                // is TextFamily11 on return.
                if (planet == 10)
                {
                    planet++;
                    DallaRa.GlobalFunction.gPredictionText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("LKReading"), ref LanguageResources)[0];
                    PredictionFont = Fonts.TextFamily11;
                }
            }//next
            // The block holding the last part of the reading goes into SectionStack, then into
            // ContentPanel, and then onto Page.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }
        /// <summary>
        /// This builds the banner page: a heading, a three-column row, an image and a framed title.
        /// The image takes whatever height is left after 173*ScaleY is reserved for the fixed rows.
        /// </summary>
        private void PrintHeaderBanner(double width, double height)
        {
            double left = 0, top = 0, bottom = 0;
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);

            new Prediction();

            //'Panel
            StackPanel panel = new StackPanel();
            // This panel and its rows use the unscaled width and height, while the row heights are
            // multiplied by ScaleY.
            panel.Width = width;
            panel.Height = height;
            panel.Margin = new Thickness(marginLeft, marginTop, top, bottom);
            double scale = ScaleX;
            // The title font is HeaderFontBase plus Padding times the smaller scale, with no clamp
            // here. The Viewboxes below stretch each text to its box anyway.
            if (ScaleX > ScaleY) { scale = ScaleY; }

            //'Count
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);

            //'Langs
            ResourceManager languageStrings = GlobalState.GetLanguageResourceManager("Hindi");

            //'Head
            Viewbox SH1 = new Viewbox();
            // Each heading sits in a Viewbox with Uniform stretch, so the text is scaled to fill
            // its box of height 40*ScaleY while keeping its proportions, whatever TitleFontSize
            // is.
            SH1.Stretch = System.Windows.Media.Stretch.Uniform;
            StackPanel SH11 = new StackPanel();
            SH11.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            SH11.Width = width;
            SH11.Height = 40 * ScaleY;
            SH11.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Border headBorder = new Border();
            headBorder.Width = width;
            headBorder.Height = 40 * ScaleY;
            TextBlock tx = new TextBlock();
            tx.FontSize = TitleFontSize;
            tx.FontFamily = PredictionFont;
            tx.FontWeight = FontWeights.Bold;
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // This text comes from the Hindi resource set and is split directly on commas, taking
            // entry 12, rather than going through ExpandTemplateSegments like the other headings.
            tx.Text = languageStrings.GetString("PrnLKHeadStr").Split(new char[] { ',' })[12];
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.TextAlignment = System.Windows.TextAlignment.Justify;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            SH1.Child = tx;
            headBorder.Child = SH1;
            SH11.Children.Add(headBorder);
            panel.Children.Add(SH11);

            //'Second Head
            Grid SH2 = new Grid();
            // Three ColumnDefinitions with default widths share the row equally; the left, centre
            // and right entries are aligned to match their columns.
            SH2.ColumnDefinitions.Add(new ColumnDefinition());
            SH2.ColumnDefinitions.Add(new ColumnDefinition());
            SH2.ColumnDefinitions.Add(new ColumnDefinition());
            SH2.Width = width;
            SH2.Height = 40 * ScaleY;

            //'Naam
            StackPanel SH21 = new StackPanel();
            SH21.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Viewbox SH211 = new Viewbox();
            SH211.Stretch = System.Windows.Media.Stretch.Uniform;
            tx = new TextBlock();
            tx.FontSize = (double)TitleFontSize;
            tx.FontFamily = PredictionFont;
            tx.FontWeight = FontWeights.Bold;
            // The left and right entries are fixed literal strings shown in PredictionFont.
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tx.Text = "nÄg";
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.TextAlignment = System.Windows.TextAlignment.Justify;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            SH21.Children.Add(tx);
            SH211.Child = SH21;
            Grid.SetRow(SH211, 0);
            Grid.SetColumn(SH211, 0);
            SH2.Children.Add(SH211);

            //'<=>
            StackPanel SH22 = new StackPanel();
            SH22.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Viewbox SH221 = new Viewbox();
            SH221.Stretch = System.Windows.Media.Stretch.Uniform;
            tx = new TextBlock();
            tx.FontSize = (double)TitleFontSize;
            // The centre entry uses the LeoPalmSymbol font, so its single character is drawn as
            // that font's glyph.
            tx.FontFamily = new System.Windows.Media.FontFamily("LeoPalmSymbol");
            tx.FontWeight = FontWeights.Bold;
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tx.Text = "@";
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.TextAlignment = System.Windows.TextAlignment.Justify;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            SH22.Children.Add(tx);
            SH221.Child = SH22;
            Grid.SetRow(SH221, 0);
            Grid.SetColumn(SH221, 1);
            SH2.Children.Add(SH221);

            //'jnm
            StackPanel SH23 = new StackPanel();
            SH23.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            Viewbox SH231 = new Viewbox();
            SH231.Stretch = System.Windows.Media.Stretch.Uniform;
            tx = new TextBlock();
            tx.FontSize = (double)TitleFontSize;
            tx.FontFamily = PredictionFont;
            tx.FontWeight = FontWeights.Bold;
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            tx.Text = "kÁg";
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.TextAlignment = System.Windows.TextAlignment.Justify;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            SH23.Children.Add(tx);
            SH231.Child = SH23;
            Grid.SetRow(SH231, 0);
            Grid.SetColumn(SH231, 2);
            SH2.Children.Add(SH231);
            panel.Children.Add(SH2);

            //'Image
            double imageHeight = height - 173 * ScaleY;
            // The image row takes the space that is left over. With ScaleY 1 and a height of 800
            // it gets 800 - 173 = 627; the two heading rows and the framed title account for
            // 140*ScaleY of the reserved amount.
            Grid RI1 = new Grid();
            RI1.Width = width;
            RI1.Height = imageHeight;
            StackPanel RI11 = new StackPanel();
            RI11.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            RI11.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Viewbox RI111 = new Viewbox();
            RI111.Stretch = System.Windows.Media.Stretch.Uniform;
            Border RI1111 = new Border();
            RI1111.Width = width;
            RI1111.Height = imageHeight;
            string imageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Ganeshji\\";
            // The picture is the Border's background through an ImageBrush, whose default Fill
            // stretch makes it cover the whole border before the Viewbox scales it.
            ImageBrush RI11111 = new ImageBrush();
            RI11111.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(imageFolder + "Ganeshji.png"));
            RI1111.Background = RI11111;
            RI111.Child = RI1111;
            RI11.Children.Add(RI111);
            RI1.Children.Add(RI11);
            panel.Children.Add(RI1);

            //'Title
            double titleHeight = 60 * ScaleY;
            // Two nested borders form a double frame. The inner one is 10*ScaleX narrower and
            // 10*ScaleY shorter than the outer one.
            Border TI1 = new Border();
            TI1.BorderThickness = new Thickness(1, 1, 1, 1);
            TI1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            TI1.Width = width;
            TI1.Height = titleHeight;
            Border TI11 = new Border();
            TI11.BorderThickness = new Thickness(1, 1, 1, 1);
            TI11.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            TI11.Width = width - 10 * ScaleX;
            TI11.Height = titleHeight - 10 * ScaleY;
            TI1.Child = TI11;

            Viewbox TI12 = new Viewbox();
            TI12.Stretch = System.Windows.Media.Stretch.Uniform;
            tx = new TextBlock();
            tx.FontSize = TitleFontSize;
            // Chart type 0 uses TextFamily11 for the title; every other chart type uses AltFont.
            if (ChartType == 0)
            {
                tx.FontFamily = Fonts.TextFamily11;
            }
            else
            {
                tx.FontFamily = AltFont;
            }
            tx.FontWeight = FontWeights.Bold;
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // Segment 11 of the expanded PrnLKHeadStr supplies the framed title.
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKHeadStr"), ref LanguageResources)[11];
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.TextAlignment = System.Windows.TextAlignment.Justify;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            TI12.Child = tx;
            TI11.Child = TI12;

            //'Add title
            StackPanel TI13 = new StackPanel();
            TI13.Width = width;
            TI13.Height = titleHeight;
            TI13.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            TI13.Children.Add(TI1);
            panel.Children.Add(TI13);

            Page.Children.Add(panel);
        }
        /// <summary>
        /// This draws a double-framed cell with a centred heading that a Viewbox stretches to fit.
        /// Its size uses the WidthScale/HeightScale factors rather than ScaleX/ScaleY.
        /// </summary>
        private void PrintPlanetCell(double left, double right, double top, double bottom, double width, double height)
        {
            // The right and bottom values go into the margin as given, while left and top pass
            // through ScaleHorizontal and ScaleVertical.
            double leftEdge = left, rightMargin = right, bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY) { scale = ScaleY; }
            // There is no clamp here. If TitleBaseSize+Padding were 20, scale 0.8 would give 16,
            // and the Viewbox then stretches the text to fill the inner frame regardless.
            TitleFontSize = (int)((TitleBaseSize + Padding) * scale);
            double marginLeft = ScaleHorizontal(leftEdge);
            double marginTop = ScaleVertical(top);
            StackPanel cellPanel = new StackPanel();
            cellPanel.Width = width * WidthScale;
            cellPanel.Height = height * HeightScale;
            cellPanel.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);

            Border outerBorder = new Border();
            outerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            outerBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            outerBorder.Width = width * WidthScale;
            outerBorder.Height = height * HeightScale;

            Border innerBorder = new Border();

            innerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            innerBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            // The inner frame is smaller than the outer one by 10*ScaleX and 10*ScaleY, which
            // leaves a visible gap between the two lines.
            innerBorder.Width = (width * WidthScale) - (10 * ScaleX);
            innerBorder.Height = (height * HeightScale) - (10 * ScaleY);

            outerBorder.Child = innerBorder;

            StackPanel SH11 = new StackPanel();
            SH11.Width = width * WidthScale;
            SH11.Height = height * HeightScale;
            SH11.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            Viewbox textBox = new Viewbox();
            textBox.Stretch = System.Windows.Media.Stretch.Uniform;


            TextBlock titleText = new TextBlock();
            titleText.FontSize = TitleFontSize;
            titleText.FontFamily = Fonts.TextFamily06;
            titleText.FontWeight = GetFontWeight(Fonts.TextStyle06);
            titleText.FontStyle = GetFontStyle(Fonts.TextStyle06);
            titleText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // Segment 5 of the expanded PrnSaiLKHeadStr supplies the cell heading.
            titleText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSaiLKHeadStr"), ref LanguageResources)[5];
            titleText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            titleText.TextAlignment = System.Windows.TextAlignment.Justify;
            titleText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBox.Child = titleText;

            innerBorder.Child = textBox;

            SH11.Children.Add(outerBorder);
            cellPanel.Children.Add(SH11);
            Page.Children.Add(cellPanel);
        }
        /// <summary>
        /// Places segment 0 of PrnSaiLKDashaComment in a single fixed-size TextBlock that wraps and
        /// justifies the text within the scaled panel.
        /// </summary>
        private void PrintCommentBlock(double left, double right, double top, double bottom, double width, double height)
        {
            double leftEdge = left, rightMargin = right, bottomMargin = bottom;
            BaseOffset = 0;


            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(leftEdge);
            double marginTop = ScaleVertical(top);

            // Takes the larger of WidthScale and HeightScale and averages it with 1, which halves
            // its distance from 1: 1.4 becomes 1.2 and 0.6 becomes 0.8.
            double scale = WidthScale;
            if (HeightScale > WidthScale) { scale = HeightScale; }
            scale = (scale + 1) / 2;
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            // The body font is clamped to the range 10 to 26. The two title sizes are set only
            // when a clamp applies and otherwise keep their earlier values. If BaseSize+Padding
            // were 12, scale 0.8 would give 9, which becomes 10 with titles of 16 and 12.
            if (SmallFontSize2 < 10) { SmallFontSize2 = 10; TitleFontSize = 16; TitleFontSize2 = 12; }
            else if (SmallFontSize2 > 26) { SmallFontSize2 = 26; TitleFontSize = 36; TitleFontSize2 = 30; }

            StackPanel panel = new StackPanel();
            panel.Width = width * WidthScale;
            panel.Height = height * HeightScale;
            panel.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            panel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            panel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            String comment = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSaiLKDashaComment"), ref LanguageResources)[0];

            TextBlock commentBlock = new TextBlock();
            commentBlock.Width = panel.Width;
            commentBlock.Height = panel.Height;
            // Line height scales with the same softened factor as the font, so line spacing stays
            // in step with the text size.
            commentBlock.LineHeight = LineSpacing * scale;
            commentBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            commentBlock.FontSize = SmallFontSize2;
            commentBlock.FontFamily = Fonts.TextFamily01;
            commentBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
            commentBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
            commentBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            commentBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            commentBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            commentBlock.Text = comment;
            commentBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            panel.Children.Add(commentBlock);
            Page.Children.Add(panel);
        }
        /// <summary>
        /// Builds one list of headings and draws the entry chosen by dashaIndex as a stretched
        /// title.
        /// </summary>
        private void PrintDashaSection(byte dashaIndex, double left, double right, double top, double bottom, double width, double height)
        {
            // The DasaOptNm string, segment 1 of VPDashaOptNm and segment 0 of PrnSaiLKHeadStr are
            // joined with SegmentSeparator and expanded as one string. The resulting array
            // replaces the shared HeaderTexts field.
            string[] titles = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DasaOptNm") + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSaiLKHeadStr"), ref LanguageResources)[0], ref LanguageResources);
            HeaderTexts = titles;
            // An index past the end of HeaderTexts throws IndexOutOfRangeException.
            AddStretchedTitle(HeaderTexts[(int)dashaIndex], left, right, top, bottom, width, height);
        }
        private void PrintSectionFooter(double left, double right, double top, double bottom, double width, double height)
        {
            // Segment 3 of the expanded PrnSaiLKHeadStr is drawn as a stretched title at the given
            // position and size.
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnSaiLKHeadStr"), ref LanguageResources)[3], left, right, top, bottom, width, height);
        }
    }
}

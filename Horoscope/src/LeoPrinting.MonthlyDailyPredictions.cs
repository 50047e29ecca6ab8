/*
 * Lays out printable prediction text into WPF panels: twelve monthly predictions for a year, the
 * same months followed by a prediction for each day, one month's multi-part and daily predictions,
 * and a long monthly text split across as many pages as it needs. Each prediction call fills the
 * shared GlobalFunction.gPredictionText, and the render loops read it right after. The column
 * renderers run SetupColumnLayout and ResetMeasure, then pour every line into one PredictionBlock
 * through AppendFittedLine and TextLayout.AppendWrappedText, calling FinishPageAndStart when a
 * page fills. At the end they attach PredictionBlock to SectionStack, ContentPanel and Page in
 * that order. RenderPredictionPages instead measures page-sized chunks with FitTextLines and
 * builds a new page panel for each chunk.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.Windows.Documents;
using System.Resources;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Drawing.Layout;
using System.Runtime.CompilerServices;
using System.Windows.Documents.Serialization;
using System.Management;
using System.Text;
using DallaRa;
using Horoscope;



namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Writes a heading and the monthly prediction for each of the twelve months of year
        /// ItemCounter, starting from January, into a single PredictionBlock. The block can run
        /// over several pages through FinishPageAndStart.
        /// </summary>
        void RenderMonthlyPredictions(double olHeight, double olWidth, double MarginTop, double MarginBottom, double MarginLeft, double MarginRight)
        {
            // Runs before ContentPanel.Width is read below, so the block width matches the column
            // it is given.
            SetupColumnLayout(olHeight, olWidth, MarginTop, MarginBottom, MarginLeft, MarginRight);

            int i = 0;
            Prediction prediction = new Prediction();
            ResetMeasure();

            // One SectionStack and one PredictionBlock hold all twelve months; each wrapped line
            // and spacer becomes an inline of this block, which reaches the page only after the
            // loop.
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
            string outputText = "";
            string lineText = "";
            string[] lines;
            byte signIndex;
            ThemePalette palette;

            // Rasi[0] is the offset subtracted when each month is mapped to signIndex below.
            int rasi = GlobalFunction.ActiveSet.Rasi[0];
            // Created on first use and kept in the field, so later calls and the other renderers
            // reuse the same instance.
            if (varshPhal == null)
            {
                varshPhal = new VarshPhal();
            }
            // ItemCounter serves as the year; DateTime throws ArgumentOutOfRangeException if it
            // falls outside 1..9999.
            DateTime startDate = new DateTime(ItemCounter, 1, 1);
            DateTime monthDate = startDate.AddMonths(0);

            for (int month = 0; month < 12; month++)
            {
                monthDate = startDate.AddMonths(month);
                // MonthNumber is a shared field in 1..12 and is used below as
                // MonthNames[MonthNumber - 1].
                MonthNumber = monthDate.Month;
                // Maps the calendar month to a position 1..12 shifted by rasi, taking
                // FloorRemainderFloat with 12 as a remainder in 0..11. Example: MonthNumber 1,
                // rasi 3 gives (1 - 5) → 8, then 8 - 3 + 1 = 6, 6 → 6, plus 1 = 7; each later
                // month moves the result on by one.
                signIndex = (byte)(CalculationHelpers.FloorRemainderFloat(CalculationHelpers.FloorRemainderFloat(MonthNumber - 5, 12f) - rasi + 1f, 12f) + 1f);
                // The heading template comes from the notes table, and its <MonthYear> placeholder
                // is replaced with the month name and year.
                outputText = GlobalFunction.GetTable_Notes("Monthly_Prediction", ChartType, (byte)1);
                palette = GlobalState.LoadFontSchemeWithCount();
                outputText = outputText.Replace("<MonthYear>", MonthNames[MonthNumber - 1] + " " + monthDate.Year.ToString());
                AddSectionHeading(outputText, MarginLeft * ScaleX, palette.TextFamily04, olHeight, MarginTop, MarginLeft, MarginRight);

                // The first argument is a cycle position in 0..11 built from Rasi[2] plus the
                // displayed year, so it uses the same year as the heading above.
                varshPhal.CallMonthlyPredictionText((int)CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[2] + monthDate.Year, 12f), (int)signIndex, ChartType);

                // Trailing CRLF pairs are removed so the Split below yields no trailing blank
                // lines, which could otherwise be counted and printed after the text.
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }

                // PredictionFont only changes when PredictionFontFamily is 1 or 2; any other value
                // keeps the font set earlier.
                palette = GlobalState.LoadFontSchemeWithCount();
                if (GlobalFunction.PredictionFontFamily == 1) { PredictionFont = palette.TextFamily11; }
                else if (GlobalFunction.PredictionFontFamily == 2) { PredictionFont = palette.TextFamily16; }

                lineText = GlobalFunction.gPredictionText;

                // StringSplitOptions.None keeps empty entries, so blank lines between paragraphs
                // reach the loop.
                lines = lineText.Split(new[] { "\r\n" }, StringSplitOptions.None);
                for (int line = 0; line < lines.Length; line++)
                {
                    lineText = lines[line];
                    // A blank line is dropped while OverflowState is 0; otherwise it counts in
                    // EmptyLineCount and goes through with an empty outputText.
                    if (!(OverflowState == 0 && lines[line] == ""))
                    {
                        if (lineText.Length == 0)
                        {
                            EmptyLineCount++;
                        }

                        do
                        {
                            if (lineText.Length > 0)
                            {
                                // The line gets its CRLF back before fitting; AppendFittedLine
                                // returns the text to place through outputText and may change
                                // OverflowState through the ref.
                                AppendFittedLine(MarginLeft * ScaleX, BlockHeight2, lineText + "\r\n", LineSpacing2, out outputText, ref OverflowState, lines.Length);
                            }
                            else
                            {
                                outputText = "";
                            }

                            // AppendWrappedText adds the text to PredictionBlock and returns how
                            // many characters of lineText it used; the rest is carried to the next
                            // page.
                            i = TextLayout.AppendWrappedText(outputText, lineText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            lineText = lineText.Substring(i);

                            if (lineText.Length <= 0 && (OverflowState != 100 || line >= lines.Length - 1))
                            {
                                break;
                            }
                            // Closes the current page and opens a new one before the remaining
                            // part of the line is placed.
                            FinishPageAndStart(olHeight, 0, MarginTop, 0, MarginLeft, MarginRight);

                        } while (lineText.Length > 0);
                    }

                }

                // After each month a blank TextBlock with half the line height is added as an
                // inline, spacing the months; EmptyLineCount counts it.
                EmptyLineCount++;
                outputText = "";
                TextBlock spacer = new TextBlock();
                spacer.FontSize = 6d * FontScale;
                spacer.Text = outputText;
                spacer.LineHeight = LineSpacing * FontScale / 2d;
                spacer.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(spacer);
            }

            // The single block is attached only after all months, so every month's inline ends up
            // in this one PredictionBlock.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Builds the twelve monthly predictions as one marked-up string, with a
        /// &lt;SplitChar&gt;/&lt;Bold&gt; title before each month's text, for later layout.
        /// </summary>
        string BuildMonthlyPredictionText()
        {
            string result = "";
            int rasi = GlobalFunction.ActiveSet.Rasi[0];
            double signIndex = 0;

            if (varshPhal == null)
            {
                varshPhal = new VarshPhal();
            }

            // The start day comes from ColumnCounter; AddMonths clamps the day to each month's
            // length, so day 31 becomes the month's last day in shorter months.
            DateTime startDate = new DateTime(ItemCounter, startMonth, ColumnCounter);
            string title = "";

            DateTime monthDate = startDate.AddMonths(0);
            for (int month = 0; month < 12; month++)
            {
                monthDate = startDate.AddMonths(month);
                MonthNumber = monthDate.Month;
                // Same month-to-position mapping as in RenderMonthlyPredictions, kept as a double
                // here and truncated to int at the call.
                signIndex = CalculationHelpers.FloorRemainderFloat(CalculationHelpers.FloorRemainderFloat(MonthNumber - 5, 12f) - rasi + 1f, 12f) + 1f;

                varshPhal.CallMonthlyPredictionText((int)CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[2] + monthDate.Year, 12f), (int)signIndex, ChartType);
                // Months whose prediction text is empty get no title and no text in the result.
                if (GlobalFunction.gPredictionText != "")
                {
                    // Element 2 of the expanded "PrnMonthlyPredictionStr" resource is the
                    // per-month title; RenderPredictionPages uses element 1 as the page title.
                    title = GlobalState.ExpandTemplateSegments(resourceManager.GetString("PrnMonthlyPredictionStr"), ref resourceManager)[2];
                    title = title.Replace("{0}", MonthNames[monthDate.Month - 1] + " " + Separator + " " + monthDate.Year);
                    // Each month adds "<SplitChar>", two CRLFs, two tabs, " <Bold> ", the title,
                    // "<SplitChar>", a CRLF, then a CRLF, the text and a final CRLF.
                    result = result + "<SplitChar>\r\n\r\n\t\t <Bold> " + title + "<SplitChar>\r\n";
                    result = result + "\r\n" + GlobalFunction.gPredictionText + "\r\n";
                }
            }

            return result;
        }

        /// <summary>
        /// Splits the whole monthly text into page-sized chunks: a title on the first page, then
        /// one text block per page until the text runs out or the page limit is reached. olHeight
        /// sets widths and olWidth sets heights throughout.
        /// </summary>
        void RenderPredictionPages(double olHeight, double olWidth)
        {
            // All margins are zero here; GetLeftMargin and GetTopMargin derive the page offsets
            // from them.
            double MarginTop = 0, MarginBottom = 0, MarginLeft = 0, MarginRight = 0;
            Prediction prediction = new Prediction();
            // BaseOffset is reset before ComputeScale, and ScaleX and ScaleY are read right after
            // it.
            BaseOffset = 0;
            ComputeScale(olHeight, olWidth);
            double left = GetLeftMargin(MarginLeft);
            double top = GetTopMargin(MarginTop);

            string fittedText;

            StackPanel pagePanel = new StackPanel();

            pagePanel.Margin = new Thickness(left, top, MarginBottom, MarginRight);
            // available is the vertical room left for text, in scaled units; FitTextLines fits
            // text into it.
            double available = olWidth * ScaleY;
            double scale = ScaleX;
            // Uses the smaller of ScaleX and ScaleY so fonts shrink with the tighter
            // dimension.
            if (ScaleX > ScaleY) scale = ScaleY;
            pagePanel.Width = olHeight * WidthScale;
            pagePanel.Height = olWidth * HeightScale;


            // Sizes scale with the smaller factor, then get clamped. Example: textFontSize 10,
            // Padding 2, scale 0.7 gives 8.4 → 8, below 10, so sizes become 8, 14 and 12; sizes
            // from 10 to 26 are kept as computed.
            SmallFontSize2 = (int)((textFontSize + Padding) * scale);
            TitleFontSize = (int)(headingFontSize * scale);
            TitleFontSize2 = (int)(subHeadingFontSize * scale);



            if (SmallFontSize2 < 10) { SmallFontSize2 = 8; TitleFontSize = 14; TitleFontSize2 = 12; }
            else if (SmallFontSize2 > 26) { SmallFontSize2 = 26; TitleFontSize = 36; TitleFontSize2 = 30; }

            // ratio scales the spacing checks below. Values over 2 become 1.8 and values under 0.6
            // become 0.8, so 2.1 → 1.8 while 1.9 stays 1.9.
            double ratio = ScaleY;
            if (ratio > 2) { ratio = 1.8; }
            else if (ratio < 0.6) { ratio = 0.8; }

            TextBlock textBlock;

            StackPanel blockPanel = new StackPanel();
            blockPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            TextBlock titleBlock = new TextBlock();
            titleBlock.FontSize = TitleFontSize;
            titleBlock.FontFamily = Fonts.TextFamily11;
            titleBlock.FontWeight = System.Windows.FontWeights.Bold;
            titleBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            titleBlock.Margin = new Thickness(0, 0, 0, 20);
            titleBlock.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("PrnMonthlyPredictionStr"), ref resourceManager)[1];
            titleBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            titleBlock.TextAlignment = TextAlignment.Justify;
            blockPanel.Children.Add(titleBlock);
            pagePanel.Children.Add(blockPanel);

            // Takes off the title's font size plus its 20-unit bottom margin so the first page's
            // text starts below the title.
            available -= (20 + TitleFontSize);
            int consumed = 0;
            int retries = 0;
            double textHeight = 0;
            String expanded = "";
            // The text is built once; every CRLF gets a tab after it, so each following line is
            // indented.
            GlobalFunction.gPredictionText = BuildMonthlyPredictionText2();
            expanded = GlobalFunction.gPredictionText.Replace("\r\n", "\r\n\t");
            GlobalFunction.gPredictionText = expanded;

            ThemePalette palette;
            palette = GlobalState.LoadFontSchemeWithCount();

            // As elsewhere, only family values 1 and 2 change PredictionFont.
            if (GlobalFunction.PredictionFontFamily == 1) { PredictionFont = palette.TextFamily11; }
            else if (GlobalFunction.PredictionFontFamily == 2) { PredictionFont = palette.TextFamily16; }

            // Fits at most twice. If the first fit leaves less than 20 × ratio spare or overflows,
            // available shrinks by 40 × ratio and the fit runs once more, and that result is kept.
            // Example: available 800, ratio 1, height 790 leaves 10 < 20, so the refit uses 760.
            while (true)
            {
                textHeight = FitTextLines(olHeight * ScaleX, available, GlobalFunction.gPredictionText, ratio, out fittedText);
                if ((((available - textHeight) < (20 * ratio)) || (textHeight > available)) && retries == 0)
                {
                    available = available - 40 * ratio;
                    retries++;
                }
                else break;
            }

            // Reset so the next page gets its own single retry.
            retries = 0;
            blockPanel = new StackPanel();
            blockPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock = new TextBlock();
            textBlock.Height = textHeight;
            textBlock.Width = pagePanel.Width;
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            // Fills textBlock with the fitted chunk, using TextFamily25 and the two theme colours.
            TextLayout.RenderFormattedText(fittedText, Fonts.TextFamily25, SmallFontSize2, Fonts.TextFamily25, GlobalState.DefaultScheme.ThemeColor03, GlobalState.DefaultScheme.ThemeColor27, textBlock);
            textBlock.TextAlignment = TextAlignment.Justify;
            blockPanel.Children.Add(textBlock);
            while (true)
            {
                // fittedText.Length characters are cut from the front of gPredictionText, so the
                // next fit starts after what this page shows.
                consumed = fittedText.Length;
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(consumed);

                // When nothing remains the loop ends, and the last block is attached after the
                // loop instead of here.
                if (GlobalFunction.gPredictionText.Length <= 0)
                {
                    break;
                }

                pagePanel.Children.Add(blockPanel);
                Page.Children.Add(pagePanel);
                // Each finished page gets a sign section stamped with the current PageNumber.
                AddSignSection(olHeight * ScaleX, olWidth, PageNumber);

                // With the limit on, text left over once PageNumber2 reaches MaxPages is dropped;
                // PageNumber and PageLabels change only in the other branch.
                if (pageLimitEnabled == true)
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
                    // The label is PageLabelPrefix, "-[", the running PageNumber2 and "]", keyed
                    // by PageNumber.
                    PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                }
                // Each later page gets the full height again, without the title deduction made on
                // the first page.
                available = olWidth * ScaleY;
                // StartPage and AddTitle run before the new page panel is built, so the title
                // comes first on the page.
                StartPage();
                AddTitle(ColumnGap2, BlockHeight);


                pagePanel = new StackPanel();
                pagePanel.Margin = new Thickness(left, top, MarginBottom, MarginRight);

                // Scale and sizes are recomputed for each page; in these clamps TitleFontSize2 is
                // left as computed.
                BaseOffset = 0;
                ComputeScale(olHeight, olWidth);


                scale = ScaleX;
                if (ScaleX > ScaleY) scale = ScaleY;
                pagePanel.Width = olHeight * WidthScale;
                pagePanel.Height = olWidth * HeightScale;

                SmallFontSize2 = (int)((textFontSize + Padding) * scale);
                TitleFontSize = (int)(headingFontSize * scale);
                TitleFontSize2 = (int)(subHeadingFontSize * scale);

                if (SmallFontSize2 < 10) { SmallFontSize2 = 8; TitleFontSize = 14; }
                else if (SmallFontSize2 > 26) { SmallFontSize2 = 26; TitleFontSize = 36; }

                ratio = ScaleY;
                if (ratio > 2) { ratio = 1.8; }
                else if (ratio < 0.6) { ratio = 0.8; }



                // Same single-retry fit as on the first page, now against the full page height.
                while (true)
                {
                    textHeight = FitTextLines(olHeight * ScaleX, available, GlobalFunction.gPredictionText, ratio, out fittedText);
                    if ((((available - textHeight) < (20 * ratio)) || (textHeight > available)) && retries == 0)
                    {
                        available = available - 40 * ratio;
                        retries++;
                    }
                    else break;
                }

                retries = 0;
                blockPanel = new StackPanel();
                blockPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                blockPanel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                textBlock = new TextBlock();
                textBlock.Height = textHeight;
                textBlock.Width = pagePanel.Width;
                textBlock.TextWrapping = TextWrapping.Wrap;
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
                TextLayout.RenderFormattedText(fittedText, Fonts.TextFamily25, SmallFontSize2, Fonts.TextFamily25, GlobalState.DefaultScheme.ThemeColor03, GlobalState.DefaultScheme.ThemeColor27, textBlock);
                textBlock.TextAlignment = TextAlignment.Justify;
                blockPanel.Children.Add(textBlock);

            }

            // Attaches the block built last, which holds the final chunk of text.
            pagePanel.Children.Add(blockPanel);
            Page.Children.Add(pagePanel);
        }

        /// <summary>
        /// For each month of year ItemCounter, writes a month heading and the monthly prediction,
        /// then a dated heading with the weekday and that day's prediction for each day, starting
        /// each new month on a new page.
        /// </summary>
        void RenderDailyPredictions(double olHeight, double olWidth, double MarginTop, double MarginBottom, double MarginLeft, double MarginRight)
        {
            byte[] dayPredictions = null;
            byte[] dayAreas = null;
            SetupColumnLayout(olHeight, olWidth, MarginTop, MarginBottom, MarginLeft, MarginRight);

            int i = 0;
            Prediction prediction = new Prediction();
            ResetMeasure();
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
            string lineText = "";
            string outputText = "";
            string[] lines;
            ThemePalette palette;
            int rasi = GlobalFunction.ActiveSet.Rasi[0];
            byte signIndex = 0;
            if (varshPhal == null)
            {
                varshPhal = new VarshPhal();
            }
            DateTime startDate = new DateTime(ItemCounter, 1, 1);
            DateTime monthDate = startDate.AddMonths(0);
            // These arrays feed the month heading; in the day loop they are replaced by new
            // two-element arrays, which later months then overwrite in place.
            string[] texts = new string[2];
            FontFamily[] fonts = new FontFamily[2];
            int[] sizes = new int[2];

            for (int month = 0; month < 12; month++)
            {
                monthDate = startDate.AddMonths(month);
                MonthNumber = monthDate.Month;
                signIndex = (byte)(CalculationHelpers.FloorRemainderFloat(CalculationHelpers.FloorRemainderFloat(MonthNumber - 5, 12f) - rasi + 1f, 12f) + 1f);
                // The heading's first run comes from the "DailyPredictionWithArea" header table;
                // the second run adds the month name and year.
                outputText = GlobalFunction.GetTable_Header("DailyPredictionWithArea", ChartType, (byte)2);
                palette = GlobalState.LoadFontSchemeWithCount();
                texts[0] = outputText;
                texts[1] = " " + MonthNames[MonthNumber - 1] + " " + monthDate.Year.ToString();
                fonts[0] = palette.TextFamily04;
                fonts[1] = Fonts.TextFamily04;
                // The first run always uses subHeadingFontSize; the month-year run is 3 smaller
                // when ChartType is not 0.
                sizes[0] = subHeadingFontSize; if (ChartType == 0) { sizes[1] = subHeadingFontSize; } else { sizes[1] = subHeadingFontSize - 3; }
                AddMultiRunParagraph(texts, fonts, sizes, MarginLeft * ScaleX, olHeight, MarginTop, MarginLeft, MarginRight);

                varshPhal.CallMonthlyPredictionText((int)CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[2] + monthDate.Year, 12f), (int)signIndex, ChartType);
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }

                palette = GlobalState.LoadFontSchemeWithCount();
                if (GlobalFunction.PredictionFontFamily == 1) { PredictionFont = palette.TextFamily11; }
                else if (GlobalFunction.PredictionFontFamily == 2) { PredictionFont = palette.TextFamily16; }

                lineText = GlobalFunction.gPredictionText;
                lines = lineText.Split(new[] { "\r\n" }, StringSplitOptions.None);
                for (int line = 0; line < lines.Length; line++)
                {
                    lineText = lines[line];
                    if (!(OverflowState == 0 && lines[line] == ""))
                    {
                        if (lineText.Length == 0)
                        {
                            EmptyLineCount++;
                        }
                        do
                        {
                            if (lineText.Length > 0)
                            {
                                AppendFittedLine(MarginLeft * ScaleX, BlockHeight2, lineText + "\r\n", LineSpacing2, out outputText, ref OverflowState, lines.Length);
                            }
                            else
                            {
                                outputText = "";
                            }
                            i = TextLayout.AppendWrappedText(outputText, lineText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            lineText = lineText.Substring(i);
                            if (lineText.Length <= 0 && (OverflowState != 100 || line >= lines.Length - 1)) break;
                            else FinishPageAndStart(olHeight, 0, MarginTop, 0, MarginLeft, MarginRight);
                        } while (lineText.Length > 0);
                    }
                }

                // Spacer between the monthly text and the first day, built as in
                // RenderMonthlyPredictions.
                EmptyLineCount++; outputText = ""; TextBlock monthSpacer = new TextBlock(); monthSpacer.FontSize = 6d * FontScale; monthSpacer.Text = outputText; monthSpacer.LineHeight = LineSpacing * FontScale / 2d; monthSpacer.Width = ContentPanel.Width; PredictionBlock.Inlines.Add(monthSpacer);

                // Fills dayPredictions and dayAreas by ref; the day loop runs once per entry of
                // dayPredictions and reads dayAreas at the same index.
                prediction.DailyPredictionCalc(MonthNumber, monthDate.Year, ref dayPredictions, ref dayAreas);
                DtType date = new DtType();
                // The index is 0-based, so the date shown is index + 1.
                for (byte day = 0; day < dayPredictions.Length; day++)
                {
                    date.Day = day + 1;
                    date.Month = MonthNumber;
                    date.Year = monthDate.Year;
                    outputText = date.DateToStr();

                    // The day count from Astronomy.Days plus dZone / 360 and minus TCor / 24, less
                    // 1, is taken modulo 7 and cast to short to index DayNames.
                    short weekDay = (short)CalculationHelpers.FloorRemainder(Astronomy.Days(date, GlobalFunction.ActiveSet.TOB) + (GlobalFunction.ActiveSet.dZone / 360d - GlobalFunction.ActiveSet.TCor / 24d) - 1d, 7d);
                    texts = new[] { outputText, " " + DayNames[weekDay] };
                    fonts = new FontFamily[2];
                    fonts[0] = palette.TextFamily25;
                    fonts[1] = Fonts.TextFamily04;
                    // For day headings the date run changes size with ChartType and the weekday
                    // run is always subHeadingFontSize, the opposite of the month heading.
                    sizes = new[] { 0, subHeadingFontSize };
                    if (ChartType == 0) { sizes[0] = subHeadingFontSize; } else { sizes[0] = subHeadingFontSize - 3; }
                    AddMultiRunParagraph(texts, fonts, sizes, MarginLeft * ScaleX, olHeight, MarginTop, MarginLeft, MarginRight);

                    // Fills gPredictionText with the text for this day's prediction and area code;
                    // it then goes through the same trim, split and wrap steps as the monthly
                    // text.
                    prediction.GetDailyPrediction(dayPredictions[day], dayAreas[day], ChartType);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }

                    palette = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1) { PredictionFont = palette.TextFamily11; }
                    else if (GlobalFunction.PredictionFontFamily == 2) { PredictionFont = palette.TextFamily16; }

                    lineText = GlobalFunction.gPredictionText;
                    lines = lineText.Split(new[] { "\r\n" }, StringSplitOptions.None);
                    for (int line = 0; line < lines.Length; line++)
                    {
                        lineText = lines[line];
                        if (!(OverflowState == 0 && lines[line] == ""))
                        {
                            if (lineText.Length == 0)
                            {
                                EmptyLineCount++;
                            }
                            do
                            {
                                if (lineText.Length > 0)
                                {
                                    AppendFittedLine(MarginLeft * ScaleX, BlockHeight2, lineText + "\r\n", LineSpacing2, out outputText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    outputText = "";
                                }
                                i = TextLayout.AppendWrappedText(outputText, lineText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                lineText = lineText.Substring(i);
                                if (lineText.Length <= 0 && (OverflowState != 100 || line >= lines.Length - 1)) break;
                                else FinishPageAndStart(olHeight, 0, MarginTop, 0, MarginLeft, MarginRight);
                            } while (lineText.Length > 0);
                        }
                    }

                    // Spacer after each day's text.
                    EmptyLineCount++; outputText = ""; TextBlock daySpacer = new TextBlock(); daySpacer.FontSize = 6d * FontScale; daySpacer.Text = outputText; daySpacer.LineHeight = LineSpacing * FontScale / 2d; daySpacer.Width = ContentPanel.Width; PredictionBlock.Inlines.Add(daySpacer);
                }

                // Each month except the twelfth ends with a page break, so every month starts on a
                // new page; the last one is closed by the attachment below.
                if (month < 11)
                {
                    FinishPageAndStart(olHeight, 0, MarginTop, 0, MarginLeft, MarginRight);
                }
            }

            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Adds a two-run heading with the "DailyPredictionWithArea" title and the month and year
        /// reached by moving MonthOffset2 months from startMonth, counted from the session's start
        /// year.
        /// </summary>
        void RenderPredictionHeader(double olHeight, double olWidth, double MarginTop, double MarginBottom, double MarginLeft, double MarginRight)
        {
            string title = GlobalFunction.GetTable_Header("DailyPredictionWithArea", ChartType, (byte)2);
            ThemePalette palette;
            palette = GlobalState.LoadFontSchemeWithCount();
            // Example: startMonth 11, MonthOffset2 3 gives 13 → 1 → month 2; with startMonth 1 and
            // MonthOffset2 -1 it gives -1 → 11 → month 12.
            int month = (int)(CalculationHelpers.FloorRemainderFloat(startMonth - 1 + MonthOffset2, 12f) + 1f);
            // Math.Floor keeps negative sums right: 13 / 12 gives +1 year and -1 / 12 gives -1
            // year, matching the two month examples above.
            int yearOffset = (int)Math.Floor((startMonth - 1 + MonthOffset2) / 12d);
            int year = GlobalState.SessionStartTime.Year + yearOffset;
            string[] texts = new string[2];
            texts[0] = title;
            texts[1] = " " + MonthNames[month - 1] + " " + year.ToString();
            FontFamily[] fonts = new FontFamily[2];
            fonts[0] = palette.TextFamily09;
            fonts[1] = Fonts.TextFamily09;
            // Both runs use headingFontSize, and the month-year run is 3 smaller when ChartType is
            // not 0.
            int[] sizes = new int[2]; sizes[0] = headingFontSize; if (ChartType == 0) { sizes[1] = headingFontSize; } else { sizes[1] = headingFontSize - 3; }
            AddStyledRuns(texts, fonts, sizes, olHeight, olWidth, MarginTop, MarginBottom, MarginLeft, MarginRight);
        }

        /// <summary>
        /// For one month, writes up to eight headed MahPhal parts and then three prediction
        /// sections for each day, unless TryPrintEditedPrediction prints edited text instead.
        /// </summary>
        void RenderMahaPredictions(double olHeight, double olWidth, double MarginTop, double MarginBottom, double MarginLeft, double MarginRight)
        {
            byte periodIndex = 0;
            byte subPeriodIndex = 0;
            // CurrentKey is recorded before any output, so it is counted as rendered even when the
            // edited text is printed instead.
            if (!RenderedKeys.Contains(CurrentKey))
            {
                RenderedKeys.Add(CurrentKey);
            }

            // When this returns true no layout is built here at all.
            if (TryPrintEditedPrediction(olHeight, olWidth, MarginTop, MarginBottom, MarginLeft, MarginRight)) return;

            SetupColumnLayout(olHeight, olWidth, MarginTop, MarginBottom, MarginLeft, MarginRight);

            int i = 0;

            Prediction prediction = new Prediction();

            ResetMeasure();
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
            string lineText = "";
            string outputText = "";
            string[] lines;
            byte[] dayPredictions = null;
            byte[] dayAreas = null;
            byte[] areas = null;
            // Month and year are derived exactly as in RenderPredictionHeader.
            int month = (int)(CalculationHelpers.FloorRemainderFloat(startMonth - 1 + MonthOffset2, 12f) + 1f);
            int yearOffset = (int)Math.Floor((startMonth - 1 + MonthOffset2) / 12d);
            int year = GlobalState.SessionStartTime.Year + yearOffset;
            ThemePalette palette = default(ThemePalette);
            string[] texts = new string[2];
            FontFamily[] fonts = new FontFamily[2];
            int[] sizes = new int[2];
            // Fills periodIndex, subPeriodIndex and areas; areas is indexed by part - 1 in the
            // loop, then passed by ref again below and indexed by day after that.
            prediction.MahPredictionCalc(month, year, ref periodIndex, ref subPeriodIndex, ref areas);
            int part = 1;
            do
            {
                // Part 8 is skipped when Sex is 0; parts 1 to 7 always run.
                if (part != 8 || GlobalFunction.ActiveSet.Sex != 0)
                {
                    outputText = GlobalFunction.GetTable_Header("MahPhal", ChartType, (byte)part);
                    palette = GlobalState.LoadFontSchemeWithCount();
                    prediction.GetMahPrediction((byte)part, periodIndex, subPeriodIndex, areas[part - 1], ChartType);
                    // The heading is added only when the part's text is longer than 10 characters,
                    // so this check must come after GetMahPrediction; shorter text is still
                    // rendered without a heading.
                    if (GlobalFunction.gPredictionText.Length > 10) AddCenteredSection(outputText, MarginLeft * ScaleX, palette.TextFamily04, olHeight, MarginTop, MarginLeft, MarginRight);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    palette = GlobalState.LoadFontSchemeWithCount();
                    // Unlike the monthly renderers, this also resets SmallFontSize2 from the
                    // palette size. Example: TextSize11 10, Padding 2, FontScale 1.5 gives 18.
                    if (GlobalFunction.PredictionFontFamily == 1) { PredictionFont = palette.TextFamily11; SmallFontSize2 = (int)((palette.TextSize11 + Padding) * FontScale); }
                    else if (GlobalFunction.PredictionFontFamily == 2) { PredictionFont = palette.TextFamily16; SmallFontSize2 = (int)((palette.TextSize16 + Padding) * FontScale); }
                    lineText = GlobalFunction.gPredictionText;
                    lines = lineText.Split(new[] { "\r\n" }, StringSplitOptions.None);
                    for (int line = 0; line < lines.Length; line++)
                    {
                        lineText = lines[line];
                        if (!(OverflowState == 0 && lines[line] == ""))
                        {
                            if (lineText.Length == 0)
                            {
                                EmptyLineCount++;
                            }
                            do
                            {
                                if (lineText.Length > 0)
                                {
                                    AppendFittedLine(MarginLeft * ScaleX, BlockHeight2, lineText + "\r\n", LineSpacing2, out outputText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    outputText = "";
                                }
                                i = TextLayout.AppendWrappedText(outputText, lineText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                lineText = lineText.Substring(i);
                                if (lineText.Length <= 0 && (OverflowState != 100 || line >= lines.Length - 1)) break;
                                else FinishPageAndStart(olHeight, 0, MarginTop, 0, MarginLeft, MarginRight);
                            } while (lineText.Length > 0);
                        }
                    }

                    // Spacer after each rendered part.
                    EmptyLineCount++; outputText = ""; TextBlock partSpacer = new TextBlock(); partSpacer.FontSize = 6d * FontScale; partSpacer.Text = outputText; partSpacer.LineHeight = LineSpacing * FontScale / 2d; partSpacer.Width = ContentPanel.Width; PredictionBlock.Inlines.Add(partSpacer);
                }
                part++;
            } while (part <= 8);

            // Fills dayPredictions, dayAreas and areas for the day loop.
            prediction.GetDailyPredictionCalcWithArea(month, year, ref dayPredictions, ref dayAreas, ref areas);
            DtType date = new DtType();
            // Starts at index 1 and uses the index itself as the day number, so entry 0 of the
            // arrays is not printed.
            for (byte day = 1; day < dayPredictions.Length; day++)
            {
                date.Day = day;
                date.Month = month;
                date.Year = year;
                outputText = date.DateToStr();

                // Weekday from the day count plus zone and time corrections, taken modulo 7, as in
                // RenderDailyPredictions.
                short weekDay = (short)CalculationHelpers.FloorRemainder(Astronomy.Days(date, GlobalFunction.ActiveSet.TOB) + (GlobalFunction.ActiveSet.dZone / 360d - GlobalFunction.ActiveSet.TCor / 24d) - 1d, 7d);
                texts = new[] { outputText, " " + DayNames[weekDay] };
                fonts = new FontFamily[2];
                fonts[0] = palette.TextFamily25;
                fonts[1] = Fonts.TextFamily04;
                // Day headings here use headingFontSize, with the date run 3 smaller when
                // ChartType is not 0.
                sizes = new[] { 0, headingFontSize };
                if (ChartType == 0) { sizes[0] = headingFontSize; } else { sizes[0] = headingFontSize - 3; }
                AddMultiRunParagraph(texts, fonts, sizes, MarginLeft * ScaleX, olHeight, MarginTop, MarginLeft, MarginRight);
                // Three sections per day; the section number goes first to GetDailyPrediction
                // along with that day's values from all three arrays.
                for (byte section = 1; section <= 3; section++)
                {
                    prediction.GetDailyPrediction(section, dayPredictions[day], dayAreas[day], areas[day], ChartType);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }

                    palette = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1) { PredictionFont = palette.TextFamily11; SmallFontSize2 = (int)((palette.TextSize11 + Padding) * FontScale); }
                    else if (GlobalFunction.PredictionFontFamily == 2) { PredictionFont = palette.TextFamily16; SmallFontSize2 = (int)((palette.TextSize16 + Padding) * FontScale); }

                    lineText = GlobalFunction.gPredictionText;
                    lines = lineText.Split(new[] { "\r\n" }, StringSplitOptions.None);
                    for (int line = 0; line < lines.Length; line++)
                    {
                        lineText = lines[line];
                        if (!(OverflowState == 0 && lines[line] == ""))
                        {
                            if (lineText.Length == 0)
                            {
                                EmptyLineCount++;
                            }
                            do
                            {
                                if (lineText.Length > 0)
                                {
                                    AppendFittedLine(MarginLeft * ScaleX, BlockHeight2, lineText + "\r\n", LineSpacing2, out outputText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    outputText = "";
                                }
                                i = TextLayout.AppendWrappedText(outputText, lineText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                lineText = lineText.Substring(i);
                                if (lineText.Length <= 0 && (OverflowState != 100 || line >= lines.Length - 1)) break;
                                else FinishPageAndStart(olHeight, 0, MarginTop, 0, MarginLeft, MarginRight);
                            } while (lineText.Length > 0);
                        }
                    }

                    // Spacer after each of the three sections.
                    EmptyLineCount++; outputText = ""; TextBlock sectionSpacer = new TextBlock(); sectionSpacer.FontSize = 6d * FontScale; sectionSpacer.Text = outputText; sectionSpacer.LineHeight = LineSpacing * FontScale / 2d; sectionSpacer.Width = ContentPanel.Width; PredictionBlock.Inlines.Add(sectionSpacer);
                }
            }

            // Attaches the single block holding every part and day only after all of them have
            // been added.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }
    }
}

/*
 * Builds the printed gemstone-recommendation section of the report, unless
 * TryPrintEditedPrediction has already printed an edited text. Planet strengths from Remedies are
 * ranked from strongest to weakest and split into four bands at 75, 50, 25 and 0. Those bands
 * decide which prediction pages and note texts are fetched, and which gem names fill their
 * placeholders. Text arrives through the shared GlobalFunction.gPredictionText, so each fetch must
 * be read or trimmed before the next call overwrites it. Every paragraph is split into CRLF lines
 * and passed through AppendFittedLine, TextLayout.LayoutLine and, when a page fills,
 * FinishPageAndStart, all sharing OverflowState, EmptyLineCount and PredictionBlock. The finished
 * PredictionBlock is attached to SectionStack, ContentPanel and Page at the end of the method.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;


namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Renders the gem section for CurrentKey into PredictionBlock in a fixed order:
        /// introduction headings, Ratna pages 2 and 3, a reading for each strength band, notes, a
        /// reading for each ranked planet, then gem advice for each dasha from the current one
        /// onward. width, size, fontsize and widthSymbol are passed through to the layout helpers.
        /// height and lineWidth reach only TryPrintEditedPrediction and SetupColumnLayout; the page
        /// breaks further down pass 0 in their place.
        /// </summary>
        private void BuildPredictionPanel(double width, double height, double size, double lineWidth, double fontsize, double widthSymbol)
        {
            // These four are filled through ref by PlanetStrengthForGemSelection. PlanetStrength
            // is indexed by planet number minus one. NaturalStrength is read as the planet number
            // for each dasha slot. Strength[planet - 1][dasha] holds the strength per dasha. Dates
            // holds '/'-separated boundary dates whose third field is the year.
            int[] PlanetStrength = null;
            byte[] NaturalStrength = null;
            int[][] Strength = null;
            string[] Dates = null;
            // The key is recorded before the edited-text check, so it counts as rendered whichever
            // path prints the section.
            if (!RenderedKeys.Contains(CurrentKey)) { RenderedKeys.Add(CurrentKey); }
            // A true result means an edited prediction was printed instead. Everything below is
            // then skipped, including attaching PredictionBlock to Page at the end.
            if (!TryPrintEditedPrediction(width, height, size, lineWidth, fontsize, widthSymbol))
            {
                // tempStr is reused throughout: as a fitted line fragment, a joined gem list, a
                // note text and a heading.
                string tempStr = "";
                Remedies remedies = new Remedies();
                // Every later ranking, band count and dasha loop depends on these arrays. Dates
                // must hold at least ten entries, because the dasha loop reads Dates[dashaIndex +
                // 1] up to index 9.
                remedies.PlanetStrengthForGemSelection(ref PlanetStrength, ref NaturalStrength, ref Strength, ref Dates);
                int j = 0;
                int max = 0;
                int tempMax = 0;
                // The two tables are filled in parallel with ranks 0, 1, 2… as keys. hashMax[r] is
                // the strength and hashList[r] the 1-based planet number of the r-th strongest
                // planet, so the ranking is non-increasing.
                Hashtable hashMax = new Hashtable();
                Hashtable hashList = new Hashtable();
                // Each pass restarts at -1, so only strengths of 0 or more are ever ranked. A
                // planet with a negative strength never appears in hashList.
                tempMax = -1;
                // Repeated selection: each pass scans the planets not yet ranked and keeps the
                // first one holding the largest strength, because the strict < stops an equal
                // later value from replacing it. Example: strengths {40, 80, 40} rank as planet 2
                // (80), planet 1 (40), then planet 3 (40). The loop ends when a pass finds nothing
                // left.
                while (true)
                {
                    bool found = false;

                    for (int i = 0; i < PlanetStrength.Length; i++)
                    {
                        if (tempMax < PlanetStrength[i] && !hashList.ContainsValue(i + 1))
                        {
                            tempMax = PlanetStrength[i];
                            max = i + 1;
                            found = true;
                        }
                    }
                    // No unranked planet with a strength of 0 or more remains, so the ranking is
                    // complete.
                    if (!found) { break; }
                    hashMax.Add(j, tempMax);
                    hashList.Add(j, max);
                    j++;
                    tempMax = -1;
                }

                Prediction prediction = new Prediction();
                // This table name is used further down to look up the gem name for a planet number
                // through GetTable_Header.
                string key = "Ratna_Vichar_House";
                // The last argument selects the introductory page. The call returns nothing; its
                // text appears only in GlobalFunction.gPredictionText.
                prediction.GetRatnaVicharPrediction(ChartType, 0, 0, 0, 0);
                // Trailing CRLF pairs are stripped so the split below yields no empty trailing
                // lines. The same strip follows almost every fetch in this method.
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }
                ThemePalette fontProp;
                // The font scheme is reloaded and PredictionFont reset before each block. If
                // PredictionFontFamily is neither Body nor Heading, PredictionFont keeps whatever
                // value it already had.
                fontProp = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Body)
                {
                    this.PredictionFont = fontProp.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Heading)
                {
                    this.PredictionFont = fontProp.TextFamily16;
                }
                // Column layout and measuring state are prepared before any block below is
                // created, sized against ContentPanel.Width or measured.
                SetupColumnLayout(width, height, size, lineWidth, fontsize, widthSymbol);
                int charLength = 0;
                ResetMeasure();
                string restSentence = GlobalFunction.gPredictionText;
                string[] tmpSplit;
                string splitRest;
                TextBlock tempTextBlock;
                int j1;
                int k1;
                // A fresh SectionStack and PredictionBlock hold this section. All later text and
                // spacers are added to PredictionBlock as inlines.
                SectionStack = new StackPanel();
                PredictionBlock = new TextBlock();
                // BlockHeight2 fixes the block height; the same value is handed to
                // AppendFittedLine as the space that lines are fitted into.
                PredictionBlock.Height = BlockHeight2;
                PredictionBlock.Width = ContentPanel.Width;
                PredictionBlock.TextWrapping = TextWrapping.Wrap;
                PredictionBlock.TextAlignment = TextAlignment.Justify;
                PredictionBlock.FontWeight = this.GetFontWeight(Fonts.TextStyle11);
                PredictionBlock.FontStyle = this.GetFontStyle(Fonts.TextStyle11);
                tempTextBlock = new TextBlock();
                string allText = GlobalFunction.gPredictionText;
                // Every CRLF line of the introduction, empty ones included, becomes its own
                // heading through AddHeading instead of going through the fitting loop used for
                // body text.
                foreach (string splitText in allText.Split(new string[] { "\r\n" }, StringSplitOptions.None))
                {
                    restSentence = splitText;
                    AddHeading(restSentence, fontsize * ScaleX, width, size, fontsize, widthSymbol);
                }

                // Linespace
                EmptyLineCount++;
                // Spacer: an empty TextBlock at font size 6 with half the scaled line spacing adds
                // a half-line gap inside PredictionBlock, and EmptyLineCount is raised with it.
                // The same pattern separates the later blocks.
                tempStr = "";
                tempTextBlock = new TextBlock();
                tempTextBlock.FontSize = (double)6 * FontScale;
                tempTextBlock.Text = tempStr;
                tempTextBlock.LineHeight = (double)(LineSpacing * FontScale) / 2;
                tempTextBlock.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(tempTextBlock);
                // Ends
                #region Ratna 2
                prediction.GetRatnaVicharPrediction(ChartType, 0, 0, 0, 1);
                // The second Ratna page (argument 1) replaces the introduction text in the shared
                // global, so it is trimmed in the same way.
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }
                fontProp = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Body)
                {
                    this.PredictionFont = fontProp.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Heading)
                {
                    this.PredictionFont = fontProp.TextFamily16;
                }
                splitRest = GlobalFunction.gPredictionText;
                // Splitting on the full CRLF pair keeps empty strings for blank lines, which the
                // check below treats as paragraph gaps.
                tmpSplit = splitRest.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                for (j1 = 0; j1 < tmpSplit.Length; j1++)
                {
                    restSentence = tmpSplit[j1];
                    // An empty line is dropped unless OverflowState is nonzero. An empty line that
                    // is kept still counts toward EmptyLineCount and passes through LayoutLine
                    // with an empty fitted string.
                    if (OverflowState != 0 || !(tmpSplit[j1] == ""))
                    {
                        // linespace
                        if (restSentence.Length == 0)
                        {
                            EmptyLineCount++;
                        }
                        // Fitting loop: AppendFittedLine puts in tempStr the part of the line that
                        // fits and updates OverflowState. LayoutLine draws it and returns how many
                        // characters of restSentence it consumed, and the remainder is tried again
                        // after a page break.
                        do
                        {
                            if (restSentence.Length > 0)
                            {
                                // The CRLF is added back so the fitter sees each line as a whole
                                // paragraph line; the total line count tells it how many lines
                                // this block holds.
                                AppendFittedLine(fontsize * ScaleX, BlockHeight2, restSentence + "\r\n", LineSpacing2, out tempStr, ref OverflowState, tmpSplit.Length);
                            }
                            else { tempStr = ""; }
                            // Ratna page 2 is drawn in ThemeColor30, unlike the ThemeColor27 used
                            // by most later blocks.
                            charLength = TextLayout.LayoutLine(tempStr, restSentence, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor30, PredictionBlock);
                            restSentence = restSentence.Substring(charLength);

                            // A line is finished only when nothing is left and either
                            // OverflowState is not 100 or this is the last line. If OverflowState
                            // is 100 on an earlier line, a page break still runs although the line
                            // is fully consumed, and then the do-while exits because restSentence
                            // is empty.
                            if (restSentence.Length <= 0 && (OverflowState != 100 || j1 >= tmpSplit.Length - 1))
                            {
                                break;
                            }

                            else
                            {
                                // The page break passes 0 for the second and fourth layout
                                // arguments where the opening setup used height and lineWidth.
                                FinishPageAndStart(width, 0d, size, 0d, fontsize, widthSymbol);

                            }

                        }
                        while (restSentence.Length > 0);
                    }
                }
                #endregion

                // Linespace
                EmptyLineCount++;
                tempStr = "";
                tempTextBlock = new TextBlock();
                tempTextBlock.FontSize = (double)6 * FontScale;
                tempTextBlock.Text = tempStr;
                tempTextBlock.LineHeight = (double)(LineSpacing * FontScale) / 2;
                tempTextBlock.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(tempTextBlock);
                // ends
                #region Ratna 3
                prediction.GetRatnaVicharPrediction(ChartType, 0, 0, 0, 2);
                // Ratna page 3 (argument 2) goes through the same trim, font reset and fitting
                // loop as page 2, but is drawn in ThemeColor27.
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }
                fontProp = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Body)
                {
                    this.PredictionFont = fontProp.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Heading)
                {
                    this.PredictionFont = fontProp.TextFamily16;
                }
                splitRest = GlobalFunction.gPredictionText;
                tmpSplit = splitRest.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                // A separate counter k1 is used, but it plays the same role as j1 in the previous
                // block, including the last-line test that governs page breaks.
                for (k1 = 0; k1 < tmpSplit.Length; k1++)
                {
                    restSentence = tmpSplit[k1];
                    if (OverflowState != 0 || !(tmpSplit[k1] == ""))
                    {
                        // linespace
                        if (restSentence.Length == 0)
                        {
                            EmptyLineCount++;
                        }
                        do
                        {
                            if (restSentence.Length > 0)
                            {
                                AppendFittedLine(fontsize * ScaleX, BlockHeight2, restSentence + "\r\n", LineSpacing2, out tempStr, ref OverflowState, tmpSplit.Length);
                            }
                            else { tempStr = ""; }
                            charLength = TextLayout.LayoutLine(tempStr, restSentence, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            restSentence = restSentence.Substring(charLength);

                            if (restSentence.Length <= 0 && (OverflowState != 100 || k1 >= tmpSplit.Length - 1))
                            {
                                break;
                            }

                            else
                            {
                                FinishPageAndStart(width, 0d, size, 0d, fontsize, widthSymbol);

                            }

                        }
                        while (restSentence.Length > 0);
                    }
                }
                #endregion

                // Linespace
                EmptyLineCount++;
                tempStr = "";
                tempTextBlock = new TextBlock();
                tempTextBlock.FontSize = (double)6 * FontScale;
                tempTextBlock.Text = tempStr;
                tempTextBlock.LineHeight = (double)(LineSpacing * FontScale) / 2;
                tempTextBlock.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(tempTextBlock);
                // Ends

                // Ratna 4
                key = "GemsPredictionOnStrength";

                // Note 1 of the strength table is shown as a centred section title in
                // TextFamily04. The font reset after it affects only the body text that follows.
                restSentence = GlobalFunction.GetTable_Notes(key, ChartType, 1);

                fontProp = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Body)
                {
                    this.PredictionFont = fontProp.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Heading)
                {
                    this.PredictionFont = fontProp.TextFamily16;
                }

                AddCenteredSection(restSentence, fontsize * ScaleX, fontProp.TextFamily04, width, size, fontsize, widthSymbol);
                // The key goes back to the gem-name table for the band readings below.
                key = "Ratna_Vichar_House";

                // Band thresholds: band 0 holds strengths of 75 and up, band 1 50–74, band 2 25–49
                // and band 3 0–24. tempArray1 receives the number of ranked planets in each band.
                int[] tempArray = new int[4] { 75, 50, 25, 0 };

                int[] tempArray1 = new int[4];
                j = 0;
                max = 0;
                tempMax = 0;
                int j2 = 0;

                // Because hashMax is non-increasing, each band counts forward from where the
                // previous band stopped (max) until a strength drops below its threshold. Example:
                // strengths 80, 60, 55, 30, 10 give counts 1, 2, 1, 1. When the end is reached,
                // that band takes the rest and max becomes Count, so any later bands get 0. The
                // counts always add up to hashMax.Count.
                for (int j3 = 0; j3 < tempArray.Length; j3++)
                {
                    for (j2 = max; j2 < hashMax.Count; j2++)
                    {
                        if (tempArray[j3] <= Convert.ToInt32(hashMax[j2]))
                        { j++; }
                        else
                        { tempArray1[j3] = j; j = 0; max = j2; break; }
                    }
                    // The scan reached the end without a smaller strength, so there was no break
                    // and the count is stored here instead.
                    if (j2 == hashMax.Count)
                    {
                        tempArray1[j3] = j;
                        j = 0;
                        max = j2;
                    }
                }

                #region Predict1
                // For Best Gem Reading
                string firstBestGem = "";
                // secondBestGem keeps the last gem of a multi-gem band; firstBestGem holds the
                // others joined together.
                string secondBestGem = "";
                string result = "";
                tempStr = "";
                string[] splitWord = null;
                // iSlokaCounter and iPageCounter become the fourth and fifth arguments of
                // GetRatnaVicharPrediction in the band readings.
                int iSlokaCounter = 0;
                int iPageCounter = 0;
                max = 0;
                tempMax = 0;
                // Band j1 reads sloka j1 + 1. max tracks the first rank of the current band and is
                // moved past the band at the end of each pass.
                for (j1 = 0; j1 < tempArray1.Length; j1++)
                {
                    tempStr = "";
                    firstBestGem = "";
                    tempMax = tempArray1[j1];
                    // The gem names of the band's planets, in rank order, are joined with commas
                    // and then split apart again.
                    for (j2 = max; j2 < tempMax + max; j2++)
                    {
                        tempStr += GlobalFunction.GetTable_Header(key, ChartType, Convert.ToByte(hashList[j2]));
                        if (j2 < tempMax + max - 1)
                        {
                            tempStr += ",";
                        }
                    }
                    splitWord = tempStr.Split(',');
                    tempStr = "";
                    // A single name, or an empty band (which splits into one empty string), fills
                    // only firstBestGem. With several names, the last goes to secondBestGem and
                    // the rest are joined with separatorText and a space, after which the final
                    // two characters are dropped. Example: A,B,C gives firstBestGem "A" +
                    // separatorText + " B" and secondBestGem "C".
                    if (splitWord.Length == 1)
                    {
                        firstBestGem = splitWord[0];
                        secondBestGem = "";
                    }
                    else
                    {
                        secondBestGem = splitWord[splitWord.Length - 1];
                        firstBestGem = "";
                        for (int j3 = 0; j3 < splitWord.Length - 1; j3++)
                        {
                            firstBestGem += splitWord[j3];
                            firstBestGem += separatorText + " ";
                        }
                        firstBestGem = firstBestGem.Substring(0, firstBestGem.Length - 2);
                    }

                    // Page index: 0 for a single planet, 1 for several, and -1 for an empty band.
                    if (tempMax == 1)
                    {
                        iPageCounter = 0;
                    }
                    else if (tempMax > 1)
                    {
                        iPageCounter = 1;
                    }
                    else { iPageCounter = -1; }
                    iSlokaCounter = j1 + 1;
                    // Only band 0 (75 and up) gets the extended reading built from several pages.
                    // The other bands get just the single page chosen above.
                    if (j1 == 0)
                    {

                        // Single top planet: page 0 names it as <Ratna1>. Then exactly one of
                        // pages 2, 3 or 4 is appended, depending on whether the planet rules
                        // Rasi[0], rules the ninth sign from Rasi[0], or neither. Page 6 closes
                        // the reading.
                        if (tempMax == 1)
                        {
                            prediction.GetRatnaVicharPrediction(ChartType, 3, 0, Convert.ToByte(iSlokaCounter), (Byte)iPageCounter);
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            {
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                            }
                            result = GlobalFunction.gPredictionText;
                            result = result.Replace("<Ratna1>", firstBestGem);
                            // LifeStone
                            if (Convert.ToInt32(hashList[j1]) == Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]))
                            {
                                iPageCounter = 2;
                                prediction.GetRatnaVicharPrediction(ChartType, 3, 0, Convert.ToByte(iSlokaCounter), (Byte)iPageCounter);
                                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                {
                                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                }
                                // Each page is appended after a blank line, and its placeholder is
                                // then replaced across the whole accumulated result.
                                result += "\r\n\r\n";
                                result += GlobalFunction.gPredictionText;
                                result = result.Replace("<LifeStone>", firstBestGem);
                            }
                            // LuckyStone
                            else if (Convert.ToInt32(hashList[j1]) == Astronomy.RLord((Byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[0] - 1 + 8, 12f) + 1f)))
                            {
                                iPageCounter = 3;
                                prediction.GetRatnaVicharPrediction(ChartType, 3, 0, Convert.ToByte(iSlokaCounter), (Byte)iPageCounter);
                                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                {
                                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                }
                                result += "\r\n\r\n";
                                result += GlobalFunction.gPredictionText;
                                result = result.Replace("<LuckyStone>", firstBestGem);
                            }
                            else
                            {
                                iPageCounter = 4;
                                prediction.GetRatnaVicharPrediction(ChartType, 3, 0, Convert.ToByte(iSlokaCounter), (Byte)iPageCounter);
                                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                {
                                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                }
                                result += "\r\n\r\n";
                                result += GlobalFunction.gPredictionText;
                                result = result.Replace("<Karak1>", firstBestGem);
                            }
                            // Page 6 is added whichever of pages 2, 3 or 4 was chosen.
                            iPageCounter = 6;
                            prediction.GetRatnaVicharPrediction(ChartType, 3, 0, Convert.ToByte(iSlokaCounter), (Byte)iPageCounter);
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            {
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                            }
                            result += "\r\n\r\n";
                            result += GlobalFunction.gPredictionText;

                        }
                        else if (tempMax > 1)
                        {
                            prediction.GetRatnaVicharPrediction(ChartType, 3, 0, Convert.ToByte(iSlokaCounter), (Byte)iPageCounter);
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            {
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                            }
                            result = GlobalFunction.gPredictionText;
                            result = result.Replace("<Ratna1>", firstBestGem).Replace("<Ratna2>", secondBestGem);
                            // Both names are cleared so firstBestGem can collect, with a trailing
                            // comma after each, the gems of planets that rule neither sign.
                            firstBestGem = "";
                            secondBestGem = "";
                            // max is still 0 here, so this walks the top band's ranks from the
                            // start.
                            for (int j3 = max; j3 < tempMax + max; j3++)
                            {
                                // LifeStone
                                if (Convert.ToInt32(hashList[j3]) == Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]))
                                {
                                    tempStr = GlobalFunction.GetTable_Header(key, ChartType, Convert.ToByte(hashList[j3]));
                                    iPageCounter = 2;
                                    prediction.GetRatnaVicharPrediction(ChartType, 3, 0, Convert.ToByte(iSlokaCounter), (Byte)iPageCounter);
                                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                    {
                                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                    }
                                    result += "\r\n\r\n";
                                    result += GlobalFunction.gPredictionText;
                                    result = result.Replace("<LifeStone>", tempStr);
                                }
                                // LuckyStone
                                else if (Convert.ToInt32(hashList[j3]) == Astronomy.RLord((Byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[0] - 1 + 8, 12f) + 1f)))
                                {
                                    tempStr = GlobalFunction.GetTable_Header(key, ChartType, Convert.ToByte(hashList[j3]));
                                    iPageCounter = 3;
                                    prediction.GetRatnaVicharPrediction(ChartType, 3, 0, Convert.ToByte(iSlokaCounter), (Byte)iPageCounter);
                                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                    {
                                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                    }
                                    result += "\r\n\r\n";
                                    result += GlobalFunction.gPredictionText;
                                    result = result.Replace("<LuckyStone>", tempStr);
                                }
                                else
                                {
                                    tempStr = GlobalFunction.GetTable_Header(key, ChartType, Convert.ToByte(hashList[j3]));
                                    firstBestGem = firstBestGem + tempStr + ",";
                                }
                            }
                            // This runs only when some top planet ruled neither sign. The trailing
                            // comma is removed before splitting, and the same first/last split as
                            // above fills <Karak1> and <Karak2>.
                            if (firstBestGem.Length > 0)
                            {
                                tempStr = firstBestGem.Substring(0, firstBestGem.Length - 1);
                                splitWord = tempStr.Split(',');
                                tempStr = "";
                                if (splitWord.Length == 1)
                                {
                                    firstBestGem = splitWord[0];
                                    secondBestGem = "";
                                    // Page 4 is the single-gem form and page 5 the multi-gem form,
                                    // matching the 0/1 split used for the band page.
                                    iPageCounter = 4;
                                }
                                else
                                {
                                    secondBestGem = splitWord[splitWord.Length - 1];
                                    firstBestGem = "";
                                    for (int j3 = 0; j3 < splitWord.Length - 1; j3++)
                                    {
                                        firstBestGem += splitWord[j3];
                                        firstBestGem += separatorText + " ";
                                    }
                                    firstBestGem = firstBestGem.Substring(0, firstBestGem.Length - 2);
                                    iPageCounter = 5;
                                }

                                prediction.GetRatnaVicharPrediction(ChartType, 3, 0, Convert.ToByte(iSlokaCounter), (Byte)iPageCounter);
                                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                {
                                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                }
                                result += "\r\n\r\n";
                                result += GlobalFunction.gPredictionText;
                                result = result.Replace("<Karak1>", firstBestGem).Replace("<Karak2>", secondBestGem);
                            }

                            // Page 7 closes the multi-planet reading, just as page 6 closes the
                            // single-planet one.
                            iPageCounter = 7;
                            prediction.GetRatnaVicharPrediction(ChartType, 3, 0, Convert.ToByte(iSlokaCounter), (Byte)iPageCounter);
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            {
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                            }
                            result += "\r\n\r\n";
                            result += GlobalFunction.gPredictionText;
                        }
                    }
                    else
                    {
                        // Bands 1–3: one page chosen by iPageCounter, with the band's gems filling
                        // <Ratna1> and <Ratna2>.
                        prediction.GetRatnaVicharPrediction(ChartType, 3, 0, Convert.ToByte(iSlokaCounter), (Byte)iPageCounter);
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }
                        result = GlobalFunction.gPredictionText;
                        result = result.Replace("<Ratna1>", firstBestGem).Replace("<Ratna2>", secondBestGem);
                    }
                    // A result of six characters or fewer is treated as empty and not laid out,
                    // but the spacer after it is still added. For an empty band 0 the result is
                    // still the initial empty string.
                    if (result.Length > 6)
                    {
                        fontProp = GlobalState.LoadFontSchemeWithCount();
                        if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Body)
                        {
                            this.PredictionFont = fontProp.TextFamily11;
                        }
                        else if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Heading)
                        {
                            this.PredictionFont = fontProp.TextFamily16;
                        }
                        splitRest = result;
                        splitWord = splitRest.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                        for (int j3 = 0; j3 < splitWord.Length; j3++)
                        {
                            restSentence = splitWord[j3];
                            if (OverflowState != 0 || !(splitWord[j3] == ""))
                            {
                                // Linespace
                                if (restSentence.Length == 0)
                                {
                                    EmptyLineCount++;
                                }
                                do
                                {
                                    if (restSentence.Length > 0)
                                    {
                                        AppendFittedLine(fontsize * ScaleX, BlockHeight2, restSentence + "\r\n", LineSpacing2, out tempStr, ref OverflowState, splitWord.Length);
                                    }
                                    else { tempStr = ""; }
                                    // Band readings are drawn in ThemeColor27 with the same
                                    // fitting and page-break rule as the Ratna pages.
                                    charLength = TextLayout.LayoutLine(tempStr, restSentence, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                    restSentence = restSentence.Substring(charLength);
                                    if (restSentence.Length <= 0 && (OverflowState != 100 || j3 >= splitWord.Length - 1)) { break; }
                                    else
                                    {
                                        FinishPageAndStart(width, 0d, size, 0d, fontsize, widthSymbol);
                                    }
                                } while (restSentence.Length > 0);
                            }
                        }
                    }
                    // Linespace
                    EmptyLineCount++;
                    tempStr = "";
                    tempTextBlock = new TextBlock();
                    tempTextBlock.FontSize = (double)6 * FontScale;
                    tempTextBlock.Text = tempStr;
                    tempTextBlock.LineHeight = (double)(LineSpacing * FontScale) / 2;
                    tempTextBlock.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add(tempTextBlock);// Ends
                    // Moves max to the first rank of the next band.
                    max += tempMax;
                }
                #endregion
                // Linespace
                EmptyLineCount++;
                tempStr = "";
                tempTextBlock = new TextBlock();
                tempTextBlock.FontSize = (double)6 * FontScale;
                tempTextBlock.Text = tempStr;
                tempTextBlock.LineHeight = (double)(LineSpacing * FontScale) / 2;
                tempTextBlock.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(tempTextBlock);
                // Ends

                // Ratna 5
                key = "GemsPredictionOnStrength";
                // Note 2 of the strength table is printed as body text in ThemeColor03, not as a
                // heading.
                tempStr = GlobalFunction.GetTable_Notes(key, ChartType, 2);

                fontProp = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Body)
                {
                    this.PredictionFont = fontProp.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Heading)
                {
                    this.PredictionFont = fontProp.TextFamily16;
                }
                // The note may contain several CRLF-separated lines, and each one is fitted
                // separately.
                splitWord = tempStr.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                for (int j3 = 0; j3 < splitWord.Length; j3++)
                {
                    restSentence = splitWord[j3];
                    if (OverflowState != 0 || !(splitWord[j3] == ""))
                    {
                        // Linespace
                        if (restSentence.Length == 0)
                        {
                            EmptyLineCount++;
                        }
                        do
                        {
                            if (restSentence.Length > 0)
                            {
                                AppendFittedLine(fontsize * ScaleX, BlockHeight2, restSentence + "\r\n", LineSpacing2, out tempStr, ref OverflowState, splitWord.Length);
                            }
                            else { tempStr = ""; }
                            charLength = TextLayout.LayoutLine(tempStr, restSentence, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor03, PredictionBlock);
                            restSentence = restSentence.Substring(charLength);
                            if (restSentence.Length <= 0 && (OverflowState != 100 || j3 >= splitWord.Length - 1))
                            {
                                break;
                            }

                            else
                            {
                                FinishPageAndStart(width, 0d, size, 0d, fontsize, widthSymbol);

                            }


                        }
                        while (restSentence.Length > 0);
                    }
                }
                // Ratna 6
                key = "Ratna_Vichar_House";
                // The key returns to the gem-name table for the reading of each ranked planet
                // below.
                byte karakaStatus = 0;

                // One reading is built for each ranked planet, in rank order. Planets with
                // negative strength were never ranked and get none.
                for (int j3 = 0; j3 < hashList.Count; j3++)
                {
                    // A strength of 50 or more gives karakaStatus 0; anything lower gives 1.
                    // Status 0 also adds the category-2 text below.
                    if (Convert.ToInt32(hashMax[j3]) >= 50)
                        karakaStatus = (byte)0;
                    else
                        karakaStatus = (byte)1;
                    // House of the planet's sign counted from Rasi[0], with Rasi[0] itself as 1.
                    // Example: Rasi[0] = 4 with the planet in sign 7 gives (7 - 4) mod 12 + 1 = 4.
                    // Rasi is indexed by the planet number taken from hashList.
                    byte rashi = (byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[Convert.ToInt32(hashList[j3])] - GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
                    // The planet's gem name becomes the centred title of its reading.
                    tempStr = GlobalFunction.GetTable_Header(key, ChartType, Convert.ToByte(hashList[j3]));

                    fontProp = GlobalState.LoadFontSchemeWithCount();
                    if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Body)
                    {
                        this.PredictionFont = fontProp.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Heading)
                    {
                        this.PredictionFont = fontProp.TextFamily16;
                    }
                    AddCenteredSection(tempStr, fontsize * ScaleX, fontProp.TextFamily04, width, size, fontsize, widthSymbol);
                    // Category 0 takes the planet number, its house and its status. The text is
                    // copied into result and trimmed there, leaving the global as it is.
                    prediction.GetRatnaVicharPrediction(ChartType, 0, Convert.ToByte(hashList[j3]), rashi, karakaStatus);
                    result = GlobalFunction.gPredictionText;
                    while (result.EndsWith("\r\n"))
                    {
                        result = result.Substring(0, result.Length - 2);
                    }
                    #region Prediction1
                    // Category 1 gets Rasi[0] in place of the house computed above.
                    prediction.GetRatnaVicharPrediction(ChartType, 1, Convert.ToByte(hashList[j3]), GlobalFunction.ActiveSet.Rasi[0], karakaStatus);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    // For planet numbers above 7, the <Rasi>, <RasiLord> and <RasiGem>
                    // placeholders are filled from the planet's sign, the lord of that sign and
                    // the planet's own gem. For lower planet numbers the text is left as returned.
                    if (Convert.ToByte(hashList[j3]) > 7)
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Rasi>", GlobalFunction.GetTable_Header("Ratna_Vichar_Lagna", ChartType, GlobalFunction.ActiveSet.Rasi[Convert.ToByte(hashList[j3])]));
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<RasiLord>", GlobalFunction.GetTable_Header("Planet_In_House_Reading", ChartType, Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[Convert.ToByte(hashList[j3])])));
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<RasiGem>", GlobalFunction.GetTable_Header(key, ChartType, Convert.ToByte(hashList[j3])));
                    }
                    // Text of ten characters or fewer is skipped, so a near-empty page adds no
                    // blank-line separator.
                    if (GlobalFunction.gPredictionText.Length > 10)
                    {
                        result += "\r\n\r\n";
                        result += GlobalFunction.gPredictionText;
                    }
                    #endregion
                    #region Prediction2
                    // Only planets of status 0 (strength 50 or more) get the category-2 text.
                    if (karakaStatus == (byte)0)
                    {
                        prediction.GetRatnaVicharPrediction(ChartType, 2, Convert.ToByte(hashList[j3]), GlobalFunction.ActiveSet.Rasi[0], karakaStatus);
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }
                        if (GlobalFunction.gPredictionText.Length > 10)
                        {
                            result += "\r\n\r\n";
                            result += GlobalFunction.gPredictionText;
                        }
                    }
                    #endregion
                    // Trailing line breaks are stripped again so that skipped pieces leave no
                    // empty lines at the end of the block.
                    while (result.EndsWith("\r\n"))
                    {
                        result = result.Substring(0, result.Length - 2);
                    }
                    fontProp = GlobalState.LoadFontSchemeWithCount();
                    if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Body)
                    {
                        this.PredictionFont = fontProp.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Heading)
                    {
                        this.PredictionFont = fontProp.TextFamily16;
                    }
                    string splitstr = result;
                    splitWord = splitstr.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    for (int lineIndex = 0; lineIndex < splitWord.Length; lineIndex++)
                    {
                        restSentence = splitWord[lineIndex];
                        // Same fitting loop as before: blank lines are kept only while
                        // OverflowState is nonzero, and a page breaks whenever text is left over.
                        if (OverflowState != 0 || !(splitWord[lineIndex] == ""))
                        {
                            // Linespace
                            if (restSentence.Length == 0)
                            {
                                EmptyLineCount = EmptyLineCount + 1;
                            }
                            do
                            {
                                if (restSentence.Length > 0)
                                {
                                    AppendFittedLine(fontsize * ScaleX, BlockHeight2, restSentence + "\r\n", LineSpacing2, out tempStr, ref OverflowState, splitWord.Length);
                                }
                                else { tempStr = ""; }
                                charLength = TextLayout.LayoutLine(tempStr, restSentence, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                restSentence = restSentence.Substring(charLength);
                                if (restSentence.Length <= 0 && (OverflowState != 100 || lineIndex >= splitWord.Length - 1)) { break; }
                                else
                                {
                                    FinishPageAndStart(width, 0d, size, 0d, fontsize, widthSymbol);
                                }
                            } while (restSentence.Length > 0);
                        }
                    }
                }

                // Gems Prediction on Strength
                key = "GemsPredictionOnStrength";
                // The title for the dasha-based advice comes from the header table at index 2,
                // while the texts below come from the notes of the same key.
                tempStr = GlobalFunction.GetTable_Header(key, ChartType, 2);

                fontProp = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Body)
                {
                    this.PredictionFont = fontProp.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Heading)
                {
                    this.PredictionFont = fontProp.TextFamily16;
                }
                AddCenteredSection(tempStr, fontsize * ScaleX, fontProp.TextFamily04, width, size, fontsize, widthSymbol);
                int status = 0;
                // The year comes from the local clock, so the first dasha shown depends on when
                // the report is printed.
                int currentYear = DateTime.Now.Year;
                // Finds the dasha running now: the first of nine entries whose year is the current
                // year or later, stepped back by one and never below 0. Example: years 1990, 2007,
                // 2014, 2031 with 2024 as the current year stop at index 3, giving status 2. If no
                // year qualifies, status stays 0 and every dasha is shown.
                for (int j3 = 0; j3 < 9; j3++)
                {
                    if (Convert.ToInt32(Dates[j3].ToString().Split('/')[2]) >= currentYear)
                    {
                        status = j3 - 1;
                        if (status < 0) { status = 0; }
                        break;
                    }
                }
                string planetName = "";
                // Each pass prints one dasha: a title, its date range, then the best, good, bad
                // and worst gem notes for that dasha's strengths.
                for (int dashaIndex = status; dashaIndex < 9; dashaIndex++)
                {

                    // The global is cleared at the start so the heading calls below begin from no
                    // leftover prediction text.
                    GlobalFunction.gPredictionText = "";
                    key = "Planet_In_House_Reading";
                    // The dasha planet's name comes from the planet-reading table. It is also used
                    // for the <DashaPlanet> placeholder in the best-gem note.
                    planetName = GlobalFunction.GetTable_Header(key, ChartType, Convert.ToByte(NaturalStrength[dashaIndex]));

                    fontProp = GlobalState.LoadFontSchemeWithCount();
                    AddHeadingBlock(planetName, fontsize * ScaleX, fontProp.TextFamily04, width, size, fontsize, widthSymbol);
                    // Chart types other than 0 and 11 print the dates five units smaller before
                    // FontScale is applied.
                    if (ChartType != 0 && ChartType != 11)
                    {
                        CellFontSize = (int)((TitleFontBase - 5) * FontScale);
                    }
                    else
                    {
                        CellFontSize = (int)(TitleFontBase * FontScale);
                    }

                    // The period runs from this dasha's date to the next one's, so index 9 of
                    // Dates is read for the last dasha.
                    tempStr = "(" + Dates[dashaIndex] + " - " + Dates[dashaIndex + 1] + ")";
                    AddPlainBlock(tempStr, fontsize * ScaleX, fontProp.TextFamily25, CellFontSize, width, size, fontsize, widthSymbol);
                    // Linespace
                    EmptyLineCount++;
                    tempStr = "";
                    tempTextBlock = new TextBlock();
                    tempTextBlock.FontSize = (double)6 * FontScale;
                    tempTextBlock.Text = tempStr;
                    tempTextBlock.LineHeight = (double)(LineSpacing * FontScale) / 2;
                    tempTextBlock.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add(tempTextBlock);
                    // Ends
                    // Gems Mapping
                    j = 0;
                    max = 0;
                    tempMax = 0;
                    int[] tempStrArray = new int[9];
                    // Column dashaIndex of Strength gives each planet's strength during this
                    // dasha. The ranking and banding below repeat the opening steps on these
                    // values.
                    for (byte planet = 1; planet <= 9; planet++) { tempStrArray[planet - 1] = Strength[planet - 1][dashaIndex]; }
                    // The tables are replaced rather than cleared; the ranking from the start of
                    // the method is not used after this point.
                    hashMax = new Hashtable();
                    hashList = new Hashtable();

                    tempMax = -1;
                    while (true)
                    {
                        bool found = false;

                        for (int i = 0; i < tempStrArray.Length; i++)
                        {
                            if (tempMax < tempStrArray[i] && !hashList.ContainsValue(i + 1))
                            {
                                tempMax = tempStrArray[i];
                                max = i + 1;
                                found = true;
                            }
                        }
                        if (!found) { break; }
                        hashMax.Add(j, tempMax);
                        hashList.Add(j, max);
                        j++;
                        tempMax = -1;
                    }

                    j = 0;
                    max = 0;
                    // Band counts are recomputed from the same 75/50/25/0 thresholds against this
                    // dasha's ranking.
                    tempArray1 = new int[4];
                    for (j1 = 0; j1 < tempArray.Length; j1++)
                    {
                        for (j2 = max; j2 < hashMax.Count; j2++)
                        {
                            if (tempArray[j1] <= Convert.ToInt32(hashMax[j2]))
                            { j++; }
                            else
                            { tempArray1[j1] = j; j = 0; max = j2; break; }
                        }
                        if (j2 == hashMax.Count)
                        {
                            tempArray1[j1] = j;
                            j = 0;
                            max = j2;
                        }
                    }
                    // The dasha advice is assembled in the global before layout, so it starts
                    // empty here.
                    GlobalFunction.gPredictionText = "";
                    tempStr = "";
                    firstBestGem = "";
                    secondBestGem = "";
                    splitWord = null;
                    key = "GemsPredictionOnStrength";
                    max = 0;
                    tempMax = 0;
                    iPageCounter = 0;

                    #region Predict2 Free
                    // For Best Gem Reading
                    for (j1 = 0; j1 < 2; j1++)
                    {
                        tempStr = "";
                        firstBestGem = "";
                        secondBestGem = "";
                        tempMax = tempArray1[j1];
                        if (tempMax >= 1)
                        {
                            for (j2 = max; j2 < tempMax + max; j2++)
                            {
                                key = "Ratna_Vichar_House";
                                tempStr += GlobalFunction.GetTable_Header(key, ChartType, Convert.ToByte(hashList[j2]));
                                if (j2 < tempMax + max - 1)
                                {
                                    tempStr += ",";
                                }
                            }
                            splitWord = tempStr.Split(',');
                            tempStr = "";
                            if (splitWord.Length == 1)
                            {
                                firstBestGem = splitWord[0];
                                secondBestGem = "";
                            }
                            else
                            {
                                secondBestGem = splitWord[splitWord.Length - 1];
                                firstBestGem = "";
                                for (int j3 = 0; j3 < splitWord.Length - 1; j3++)
                                {
                                    firstBestGem += splitWord[j3];
                                    firstBestGem += separatorText + " ";
                                }
                                firstBestGem = firstBestGem.Substring(0, firstBestGem.Length - 2);
                            }
                            key = "GemsPredictionOnStrength";
                            if (tempMax == 1)
                            {
                                result = GlobalFunction.GetTable_Notes(key, ChartType, (byte)(j1 * 2 + 4));
                            }
                            else
                            {
                                result = GlobalFunction.GetTable_Notes(key, ChartType, (byte)(j1 * 2 + 5));
                            }
                            if (j1 == 0)
                            {
                                // The best-gem note also names the dasha planet.
                                result = result.Replace("<BestRatna1>", firstBestGem).Replace("<BestRatna2>", secondBestGem).Replace("<DashaPlanet>", planetName);

                            }
                            else
                            {
                                result = result.Replace("<GoodRatna1>", firstBestGem).Replace("<GoodRatna2>", secondBestGem);

                            }
                            // A blank line separates paragraphs only when more than four
                            // characters of text are already present.
                            if (GlobalFunction.gPredictionText.Length > 4)
                            {
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText + "\r\n\r\n";
                            }
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText + result;
                        }
                        max = max + tempMax;
                    }
                    // For Bad Gem Reading
                    j1 = 2;
                    tempStr = "";
                    firstBestGem = "";
                    secondBestGem = "";
                    tempMax = tempArray1[j1];
                    result = "";

                    if (tempMax >= 1)
                    {
                        for (j2 = max; j2 < tempMax + max; j2++)
                        {
                            key = "Ratna_Vichar_House";
                            tempStr += GlobalFunction.GetTable_Header(key, ChartType, Convert.ToByte(hashList[j2]));
                            if (j2 < tempMax + max - 1)
                            {
                                tempStr += ",";
                            }
                        }
                        splitWord = tempStr.Split(',');
                        tempStr = "";
                        if (splitWord.Length == 1)
                        {
                            firstBestGem = splitWord[0];
                            secondBestGem = "";
                        }
                        else
                        {
                            secondBestGem = splitWord[splitWord.Length - 1];
                            firstBestGem = "";

                            for (int j3 = 0; j3 < splitWord.Length - 1; j3++)
                            {
                                firstBestGem += splitWord[j3];
                                firstBestGem += separatorText + " ";
                            }
                            firstBestGem = firstBestGem.Substring(0, firstBestGem.Length - 2);
                        }
                        key = "GemsPredictionOnStrength";
                        if (tempMax == 1)
                        {
                            result = GlobalFunction.GetTable_Notes(key, ChartType, (byte)(j1 * 2 + 4));
                        }
                        else
                        {
                            result = GlobalFunction.GetTable_Notes(key, ChartType, (byte)(j1 * 2 + 5));
                        }

                        result = result.Replace("<BadRatna1>", firstBestGem).Replace("<BadRatna2>", secondBestGem);
                    }
                    // This separator is added even when the bad band is empty, as long as best or
                    // good text already exists.
                    if (GlobalFunction.gPredictionText.Length > 4)
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText + "\r\n\r\n";
                    }

                    max = max + tempMax;
                    j1 = 3;
                    tempStr = "";
                    firstBestGem = "";
                    secondBestGem = "";
                    tempMax = tempArray1[j1];
                    // Note 12 goes between the bad and worst texts only when both bands have
                    // planets.
                    if (tempMax >= 1 && tempArray1[j1 - 1] >= 1)
                    {
                        result += GlobalFunction.GetTable_Notes(key, ChartType, (byte)(12));
                    }
                    if (tempMax >= 1)
                    {

                        for (j2 = max; j2 < tempMax + max; j2++)
                        {
                            key = "Ratna_Vichar_House";
                            tempStr += GlobalFunction.GetTable_Header(key, ChartType, Convert.ToByte(hashList[j2]));
                            if (j2 < tempMax + max - 1)
                            {
                                tempStr += ",";
                            }
                        }
                        splitWord = tempStr.Split(',');
                        tempStr = "";
                        if (splitWord.Length == 1)
                        {
                            firstBestGem = splitWord[0];
                            secondBestGem = "";
                        }
                        else
                        {
                            secondBestGem = splitWord[splitWord.Length - 1];
                            firstBestGem = "";

                            for (int j3 = 0; j3 < splitWord.Length - 1; j3++)
                            {
                                firstBestGem += splitWord[j3];
                                firstBestGem += separatorText + " ";
                            }
                            firstBestGem = firstBestGem.Substring(0, firstBestGem.Length - 2);
                        }
                        key = "GemsPredictionOnStrength";
                        string tempStr2 = "";
                        // Band 3 gives the worst-gem note, 10 or 11, chosen by the same
                        // single/several rule.
                        if (tempMax == 1)
                        {
                            tempStr2 += GlobalFunction.GetTable_Notes(key, ChartType, (byte)(j1 * 2 + 4));
                        }
                        else
                        {
                            tempStr2 += GlobalFunction.GetTable_Notes(key, ChartType, (byte)(j1 * 2 + 5));
                        }
                        // When the bad band has planets, the worst note is trimmed of surrounding
                        // whitespace before being joined after note 12.
                        if (tempArray1[j1 - 1] > 0)
                        {
                            tempStr2 = tempStr2.Trim();
                        }
                        result += tempStr2;
                        result = result.Replace("<WorstRatna1>", firstBestGem).Replace("<WorstRatna2>", secondBestGem);

                    }

                    // Note 13 ends the advice whenever any bad or worst text was produced.
                    if (result != "")
                    {
                        result += GlobalFunction.GetTable_Notes(key, ChartType, 13);
                    }
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText + result;
                    fontProp = GlobalState.LoadFontSchemeWithCount();
                    if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Body)
                    {
                        this.PredictionFont = fontProp.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == DallaRa.GlobalFunction.LeoFontFamily.Heading)
                    {
                        this.PredictionFont = fontProp.TextFamily16;
                    }
                    // The combined best, good, bad and worst text is split into lines and fitted
                    // like every other block, in ThemeColor27.
                    splitWord = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);


                    for (int j3 = 0; j3 < splitWord.Length; j3++)
                    {
                        restSentence = splitWord[j3];
                        if (OverflowState != 0 || !(splitWord[j3] == ""))
                        {
                            // Linespace
                            if (restSentence.Length == 0)
                            {
                                EmptyLineCount = EmptyLineCount + 1;
                            }
                            do
                            {
                                if (restSentence.Length > 0)
                                {
                                    AppendFittedLine(fontsize * ScaleX, BlockHeight2, restSentence + "\r\n", LineSpacing2, out tempStr, ref OverflowState, splitWord.Length);
                                }
                                else { tempStr = ""; }
                                charLength = TextLayout.LayoutLine(tempStr, restSentence, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                restSentence = restSentence.Substring(charLength);
                                // Same end-of-line rule as above: when OverflowState is 100 before
                                // the last line, a page break follows even a fully placed line.
                                if (restSentence.Length <= 0 && (OverflowState != 100 || j3 >= splitWord.Length - 1)) { break; }
                                else
                                {
                                    FinishPageAndStart(width, 0d, size, 0d, fontsize, widthSymbol);
                                }
                            } while (restSentence.Length > 0);
                        }
                    }
                    #endregion
                }
                // The visual chain is attached only on the generated path: PredictionBlock into
                // SectionStack, SectionStack into ContentPanel, and ContentPanel into Page.
                SectionStack.Children.Add(PredictionBlock);
                ContentPanel.Children.Add(SectionStack);
                Page.Children.Add(ContentPanel);
            }
        }
    }
}

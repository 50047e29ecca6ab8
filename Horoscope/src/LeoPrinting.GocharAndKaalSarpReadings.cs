/*
 * Turns generated prediction text into laid-out print pages for the main period reading, the Kaal
 * Sarp reading and the yearly Gochar transit readings, and also builds the Gochar table header.
 * Each print method fetches text through a Prediction object, then reads it back from the shared
 * GlobalFunction.gPredictionText. It trims trailing CRLF pairs, splits the text into lines and
 * passes each line through AppendFittedLine and TextLayout.FillTextBlock into one PredictionBlock,
 * calling FinishPageAndStart whenever a line carries over. The methods share OverflowState,
 * EmptyLineCount, PredictionFont, SectionStack and PredictionBlock. SetupColumnLayout and
 * ResetMeasure run before the line loops, and the block is attached to the page last.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        #region Printing functions

        /// <summary>
        /// Prints the main period reading as two texts in sequence: reading 6 (bold lines become
        /// centred headings), then reading 7 (plain paragraphs only). Both flow into one justified
        /// PredictionBlock, which is attached to the page only at the end.
        /// </summary>
        private void PrintMainReading(double cm_w, double cm_h, double i_w, double i_h, double w, double h)
        {
            string[] LineSep;
            // Layout is prepared before any text is fetched or measured; the six size arguments
            // are passed through unchanged.
            SetupColumnLayout(cm_w, cm_h, i_w, i_h, w, h);
            int n = 0;
            Prediction p = new Prediction();
            string mStr = "";
            // The method does not use a return value from this call: the text is read back from
            // GlobalFunction.gPredictionText right after it, so the call must come before any use
            // of that field.
            p.GetReading((short)6, (byte)0, ChartType);


            // Strips every trailing CRLF pair. For example, "A\r\nB\r\n\r\n" becomes "A\r\nB", so
            // the split below yields just "A" and "B" with no trailing empty entries.
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            // Runs after the text is fetched and before the first line goes through
            // AppendFittedLine.
            ResetMeasure();

            // StringSplitOptions.None keeps empty entries, so blank lines between paragraphs
            // survive as "" items; the loop below decides whether to skip or count them.
            string[] predfullText = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            LineSep = predfullText;

            string fText;
            string g;
            SectionStack = new StackPanel();
            // A new PredictionBlock is made on each call. Only this method sets its Height, to
            // BlockHeight2; the Kaal Sarp and Gochar methods leave the height unset.
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;

            // Weight and style come from TextStyle11, while the family is chosen separately from
            // the palette below.
            PredictionBlock.FontWeight = ConvertFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ConvertFontStyle(Fonts.TextStyle11);

            ThemePalette reSet;
            // PredictionFontFamily 1 selects TextFamily11 and 2 selects TextFamily16; any other
            // value leaves PredictionFont as it already was.
            reSet = GlobalState.LoadFontSchemeWithCount();
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = reSet.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = reSet.TextFamily16;
            }

            for (int i = 0; i < LineSep.Length; i++)
            {
                fText = LineSep[i];
                // While OverflowState is 0, blank lines are dropped entirely. Once it is non-zero
                // they fall through and are counted and passed on as empty content.
                if ((OverflowState == 0) && (LineSep[i] == ""))
                {
                    continue;
                }
                // A bold line is expected to look like "<Bold><Font><X/>Title</Font></Bold>". The
                // inner tag name is cut out so that the whole self-closing tag can be removed. A
                // bold line must contain "<Font><" followed later by "/>", or Substring receives a
                // negative start or length and throws.
                if (LineSep[i].Contains("<Bold>"))
                {
                    fText = LineSep[i].Replace("<Bold>", "");
                    // Worked example: after "<Bold>" is removed, fText is
                    // "<Font><X/>Title</Font></Bold>". The start index is 0 + 7 = 7, and "/>" is
                    // at 8, so the length is 8 - 0 - 7 = 1 and mStr is "X".
                    mStr = fText.Substring(fText.IndexOf("<Font><") + 7, fText.IndexOf("/>") - fText.IndexOf("<Font><") - 7);
                    // Continuing the example, removing "</Bold>", "<Font>", "</Font>" and "<X/>"
                    // leaves "Title".
                    fText = fText.ToString().Replace("</Bold>", "").Replace("<Font>", "").Replace("</Font>", "").Replace("<" + mStr + "/>", "");
                    // Headings bypass the fitting loop and use the palette's TextFamily04 rather
                    // than PredictionFont.
                    AddCenteredSection(fText, w * ScaleX, reSet.TextFamily04, cm_w, i_w, w, h);
                }
                else
                {
                    // This is reached only when OverflowState is non-zero, because blank lines are
                    // skipped earlier otherwise.
                    if (fText.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    // One source line may need several passes. Each pass puts as much as fits into
                    // PredictionBlock, and the rest carries over to a new page.
                    do
                    {
                        // g is reset on every pass. For an empty line AppendFittedLine is not
                        // called, so FillTextBlock receives "" as its first argument.
                        g = "";
                        if (fText.Length > 0)
                        {
                            // Receives the usable width (w * ScaleX), the block height, the line
                            // with its CRLF restored, the spacing and the total line count. It
                            // returns the fitted text in g and may change OverflowState.
                            AppendFittedLine(w * ScaleX, BlockHeight2, fText + "\r\n", LineSpacing2, out g, ref OverflowState, LineSep.Length);
                        }
                        // n is the number of characters of fText that were consumed; the remainder
                        // is kept for the next pass after a page break.
                        n = TextLayout.FillTextBlock(g, fText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        fText = fText.Substring(n);
                        // The loop stops when the line is used up and either no overflow is
                        // pending (OverflowState is not 100) or this is the last line. If the line
                        // is used up but OverflowState is 100 and more lines follow, the page is
                        // still finished below, so the next line starts on a fresh page.
                        if (fText.Length <= 0 && (((OverflowState != 100) || (i >= LineSep.Length - 1))))
                        {
                            break;
                        }
                        // The height arguments are passed as 0 here, unlike the initial
                        // SetupColumnLayout call.
                        FinishPageAndStart(cm_w, 0, i_w, 0, w, h);
                    }
                    while (fText.Length > 0);
                }
            }

            // Reading 7 is appended to the same PredictionBlock with no heading handling. Any
            // "<Bold>" markup in it would be printed as plain text.
            p.GetReading((short)7, (byte)1, ChartType);

            // This is an if, not a loop, so only one trailing CRLF pair is removed from reading 7.
            if (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }
            string str2 = GlobalFunction.gPredictionText;
            string[] LineSep2 = str2.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            // This loop repeats the fitting logic above but has no bold-line branch. It shares
            // OverflowState, EmptyLineCount and PredictionBlock with reading 6, so reading 7
            // continues exactly where reading 6 stopped.
            for (int i = 0; i < LineSep2.Length; i++)
            {
                fText = LineSep2[i];
                if ((OverflowState == 0) && (LineSep2[i] == ""))
                {
                    continue;
                }
                if (fText.Length == 0)
                {
                    EmptyLineCount++;
                }
                do
                {
                    g = "";
                    if (fText.Length > 0)
                    {
                        AppendFittedLine(w * ScaleX, BlockHeight2, fText + "\r\n", LineSpacing2, out g, ref OverflowState, LineSep2.Length);
                    }
                    n = TextLayout.FillTextBlock(g, fText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    fText = fText.Substring(n);
                    if (fText.Length <= 0 && (((OverflowState != 100) || (i >= LineSep2.Length - 1))))
                    {
                        break;
                    }
                    FinishPageAndStart(cm_w, 0, i_w, 0, w, h);
                }
                while (fText.Length > 0);
            }
            // The finished block is nested PredictionBlock → SectionStack → ContentPanel → Page.
            // This is done once, after all text, so everything added above reaches the page.
            this.SectionStack.Children.Add(PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            this.Page.Children.Add(this.ContentPanel);
        }
        
        /// <summary>
        /// Records CurrentKey in RenderedKeys, then prints either an edited prediction through
        /// TryPrintEditedPrediction or the generated Kaal Sarp text. In the generated case, variant
        /// 3 is printed as a heading and variant 0 as the body, with bold lines in the body printed
        /// as headings.
        /// </summary>
        private void PrintKaalSarpReading(double cm_w, double cm_h, double i_w, double i_h, double w, double h)
        {
            // The Contains check keeps RenderedKeys free of duplicates. The key is recorded before
            // the edited-text check, so it is added whichever path prints the reading.
            if (!RenderedKeys.Contains(CurrentKey))
            {
                RenderedKeys.Add(CurrentKey);
            }
            // When this returns true, nothing from the generated reading is printed and the
            // PredictionBlock below is never built.
            if (TryPrintEditedPrediction(cm_w, cm_h, i_w, i_h, w, h))
            {
                return;
            }

            string strtPred = "";
            SetupColumnLayout(cm_w, cm_h, i_w, i_h, w, h);
            int n = 0;
            Prediction p = new Prediction();
            // The whole text returned for variant 3 is used as one heading below; it is not split
            // into lines.
            p.GetReadingKaalSarp(ChartType, false, (byte)3);

            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            ResetMeasure();

            TextBlock blockText = new TextBlock();
            string str = "";
            string fText = "";
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = ConvertFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ConvertFontStyle(Fonts.TextStyle11);

            ThemePalette reSet;
            reSet = GlobalState.LoadFontSchemeWithCount();
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = reSet.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = reSet.TextFamily16;
            }
            // An empty heading text adds neither the heading nor the spacer that follows it.
            if (GlobalFunction.gPredictionText != "")
            {
                AddHeading(GlobalFunction.gPredictionText, w * ScaleX, cm_w, i_w, w, h);
                EmptyLineCount++;
                str = "";
                // This spacer is an empty TextBlock whose line height is half of LineSpacing *
                // FontScale (for example, 14 * 1 gives 7) and whose font size is 6 * FontScale. It
                // is added to PredictionBlock as an inline element and also counted in
                // EmptyLineCount.
                blockText = new TextBlock();
                blockText.FontSize = (6) * FontScale;
                blockText.Text = str;
                blockText.LineHeight = LineSpacing * FontScale / 2;

                blockText.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(blockText);
            }

            // Overwrites gPredictionText, so the heading text fetched above is no longer available
            // there.
            p.GetReadingKaalSarp(ChartType, false, 0);
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            string str2 = GlobalFunction.gPredictionText;
            string[] LineSep2;
            LineSep2 = str2.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            for (int i = 0; i < LineSep2.Length; i++)
            {
                fText = LineSep2[i];
                if ((OverflowState == 0) && (LineSep2[i] == ""))
                {
                    continue;
                }
                if (LineSep2[i].Contains("<Bold>"))
                {
                    fText = LineSep2[i].Replace("<Bold>", "");
                    // This uses the same tag parsing as the main reading, so a bold line needs
                    // both "<Font><" and a later "/>".
                    strtPred = fText.Substring(fText.IndexOf("<Font><") + 7, fText.IndexOf("/>") - fText.IndexOf("<Font><") - 7);
                    fText = fText.ToString().Replace("</Bold>", "").Replace("<Font>", "").Replace("</Font>", "").Replace("<" + strtPred + "/>", "");
                    // Unlike the main reading, headings here use AddHeadingBlock with the current
                    // PredictionFont instead of a fixed family.
                    AddHeadingBlock(fText, w * ScaleX, PredictionFont, cm_w, i_w, w, h);
                }
                else
                {
                    if (fText.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    do
                    {
                        str = "";
                        if (fText.Length > 0)
                        {
                            // AppendFittedLine writes the fitted text into str, which was used
                            // only for the heading spacer before this point.
                            AppendFittedLine(w * ScaleX, BlockHeight2, fText + "\r\n", LineSpacing2, out str, ref OverflowState, LineSep2.Length);
                        }
                        n = TextLayout.FillTextBlock(str, fText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        fText = fText.Substring(n);
                        if (fText.Length <= 0 && (((OverflowState != 100) || (i >= LineSep2.Length - 1))))
                        {
                            break;
                        }
                        FinishPageAndStart(cm_w, 0, i_w, 0, w, h);

                        // The font is chosen again after each page break, using the same palette
                        // and rule as before the loop, so text after the break uses the same
                        // family.
                        if (GlobalFunction.PredictionFontFamily == 1)
                        {
                            PredictionFont = reSet.TextFamily11;
                        }
                        else if (GlobalFunction.PredictionFontFamily == 2)
                        {
                            PredictionFont = reSet.TextFamily16;

                        }
                    }
                    while (fText.Length > 0);


                }
            }

            // This attachment happens once, after the body loop, so the heading spacer and all
            // body text reach the page together.
            this.SectionStack.Children.Add(this.PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            this.Page.Children.Add(this.ContentPanel);
        }
        
        /// <summary>
        /// Replaces placeholder tags in GlobalFunction.gPredictionText with localised planet, house
        /// and sign names and formatted dates for StartYear, then writes the result back to the
        /// same field.
        /// </summary>
        private void FillPlaceholders()
        {
            Prediction p = new Prediction();
            int[] PlanetPos = null;
            int[] PlanetPosM = null;
            int[] PlanetPosS = null;
            int[] RasiPosS = null;
            string[] DateStr = null;
            // The five arrays start as null and are filled by reference. Only indices 1 to 3 of
            // each array are read below.
            p.GetRecForTransitReadingDasa(StartYear, ref RasiPosS, ref PlanetPos, ref DateStr, ref PlanetPosM, ref PlanetPosS);
            // The text is copied before LoadResourceStrings runs.
            string temp = GlobalFunction.gPredictionText;
            LanguageResources = GlobalState.GetCurrentResourceManager();
            // PlanetNames, HouseNames2 and RasiNames are read after this call. The language is switched
            // back with SelectResourceByLanguage at the end.
            LoadResourceStrings();
            // Each Contains guard means an array is indexed only when its tag is actually present,
            // so a missing tag never touches PlanetPos or the other arrays.
            if (temp.Contains("<PlanetM1>"))
            {
                // PlanetNames is indexed directly by the value in PlanetPos, with no - 1 offset,
                // unlike the house and sign lookups below.
                temp = temp.Replace("<PlanetM1>", PlanetNames[PlanetPos[1]]);
            }
            if (temp.Contains("<PlanetM2>"))
            {
                temp = temp.Replace("<PlanetM2>", PlanetNames[PlanetPos[2]]);
            }
            if (temp.Contains("<PlanetM3>"))
            {
                temp = temp.Replace("<PlanetM3>", PlanetNames[PlanetPos[3]]);
            }
            if (temp.Contains("<PlanetS1>"))
            {
                // The S planet tags read their index from RasiPosS rather than from PlanetPosS.
                temp = temp.Replace("<PlanetS1>", PlanetNames[RasiPosS[1]]);
            }
            if (temp.Contains("<PlanetS2>"))
            {
                temp = temp.Replace("<PlanetS2>", PlanetNames[RasiPosS[2]]);
            }
            if (temp.Contains("<PlanetS3>"))
            {
                temp = temp.Replace("<PlanetS3>", PlanetNames[RasiPosS[3]]);
            }
            if (temp.Contains("<PositionM1>"))
            {
                // House values are 1-based. For example, PlanetPosM[1] = 4 selects HouseNames2[3].
                temp = temp.Replace("<PositionM1>", HouseNames2[PlanetPosM[1] - 1]);
            }
            if (temp.Contains("<PositionM2>"))
            {
                temp = temp.Replace("<PositionM2>", HouseNames2[PlanetPosM[2] - 1]);
            }
            if (temp.Contains("<PositionM3>"))
            {
                temp = temp.Replace("<PositionM3>", HouseNames2[PlanetPosM[3] - 1]);
            }
            if (temp.Contains("<PositionS1>"))
            {
                temp = temp.Replace("<PositionS1>", HouseNames2[PlanetPosS[1] - 1]);
            }
            if (temp.Contains("<PositionS2>"))
            {
                temp = temp.Replace("<PositionS2>", HouseNames2[PlanetPosS[2] - 1]);
            }
            if (temp.Contains("<PositionS3>"))
            {
                temp = temp.Replace("<PositionS3>", HouseNames2[PlanetPosS[3] - 1]);
            }
            if (temp.Contains("<RasiM1>"))
            {
                // The sign is looked up through ActiveSet.Rasi for that planet. Signs are 1-based,
                // so sign 1 maps to RasiNames[0].
                temp = temp.Replace("<RasiM1>", RasiNames[GlobalFunction.ActiveSet.Rasi[PlanetPos[1]] - 1]);
            }
            if (temp.Contains("<RasiM2>"))
            {
                temp = temp.Replace("<RasiM2>", RasiNames[GlobalFunction.ActiveSet.Rasi[PlanetPos[2]] - 1]);
            }
            if (temp.Contains("<RasiM3>"))
            {
                temp = temp.Replace("<RasiM3>", RasiNames[GlobalFunction.ActiveSet.Rasi[PlanetPos[3]] - 1]);
            }
            if (temp.Contains("<RasiS1>"))
            {
                // The S sign tags take the planet index from RasiPosS and then look up that
                // planet's sign through ActiveSet.Rasi.
                temp = temp.Replace("<RasiS1>", RasiNames[GlobalFunction.ActiveSet.Rasi[RasiPosS[1]] - 1]);
            }
            if (temp.Contains("<RasiS2>"))
            {
                temp = temp.Replace("<RasiS2>", RasiNames[GlobalFunction.ActiveSet.Rasi[RasiPosS[2]] - 1]);
            }
            if (temp.Contains("<RasiS3>"))
            {
                temp = temp.Replace("<RasiS3>", RasiNames[GlobalFunction.ActiveSet.Rasi[RasiPosS[3]] - 1]);
            }
            if (temp.Contains("<Date1>"))
            {
                // The date string goes through AppendText with ChartType, and then each "/" is
                // replaced with DateSeparator.
                temp = temp.Replace("<Date1>", GlobalState.AppendText(DateStr[1], ChartType).Replace("/", DateSeparator));
            }
            if (temp.Contains("<Date2>"))
            {
                temp = temp.Replace("<Date2>", GlobalState.AppendText(DateStr[2], ChartType).Replace("/", DateSeparator));
            }
            if (temp.Contains("<Date3>"))
            {
                temp = temp.Replace("<Date3>", GlobalState.AppendText(DateStr[3], ChartType).Replace("/", DateSeparator));
            }

            // Writing the result back lets the caller trim, split and print the substituted text
            // from the shared field.
            GlobalFunction.gPredictionText = temp;
            // Restores the resource language after the name lookups are done.
            SelectResourceByLanguage();
        }

        /// <summary>
        /// Builds the Gochar table header from two runs: the header text returned by
        /// GetTable_Header and " - " followed by StartYear. Each run has its own font family and
        /// size, and both are passed to AddStyledRuns.
        /// </summary>
        private void PrintTableHeader(double cm_w, double cm_h, double i_w, double i_h, double w, double h)
        {
            string predText = GlobalFunction.GetTable_Header("Gochar", ChartType, (byte)0);
            ThemePalette reSet;
            reSet = GlobalState.LoadFontSchemeWithCount();
            // When PredictionFontFamily is neither 1 nor 2, the first run keeps this newly created
            // FontFamily.
            System.Windows.Media.FontFamily _hedFontFamily = new System.Windows.Media.FontFamily();

            if (GlobalFunction.PredictionFontFamily == 1)
            {
                _hedFontFamily = reSet.TextFamily09;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                _hedFontFamily = reSet.TextFamily16;

            }
            string[] predhead = new string[2];
            predhead[0] = predText;
            predhead[1] = " - " + StartYear.ToString();

            System.Windows.Media.FontFamily[] _hedFontArray = new System.Windows.Media.FontFamily[2];
            _hedFontArray[0] = _hedFontFamily;


            // The year run always uses TextFamily25, whatever PredictionFontFamily is set to.
            _hedFontArray[1] = reSet.TextFamily25;

            int[] fontSize = new int[2];
            fontSize[0] = HeaderFontBase;
            // For ChartType 0 both runs use HeaderFontBase. Otherwise the year is 3 points
            // smaller; for example, a base of 16 gives 13.
            if (ChartType == 0)
            {
                fontSize[1] = HeaderFontBase;
            }
            else
            {
                fontSize[1] = HeaderFontBase - 3;
            }
            AddStyledRuns(predhead, _hedFontArray, fontSize, cm_w, cm_h, i_w, i_h, w, h);
        }
        
        /// <summary>
        /// Prints seven transit readings for StartYear (variants 0 to 6) into one PredictionBlock,
        /// with a spacer after each one except the last.
        /// </summary>
        private void PrintGocharReadings(double cm_w, double cm_h, double i_w, double i_h, double w, double h)
        {
            // The key is recorded before the edited-text check, as in PrintKaalSarpReading, so it
            // is added on both paths.
            if (!RenderedKeys.Contains(CurrentKey))
            {
                RenderedKeys.Add(CurrentKey);
            }
            // An edited prediction replaces all seven generated readings.
            if (TryPrintEditedPrediction(cm_w, cm_h, i_w, i_h, w, h))
            {
                return;
            }

            Prediction prediction = new Prediction();
            SetupColumnLayout(cm_w, cm_h, i_w, i_h, w, h);
            int n = 0;
            // Variant 0 is fetched before ResetMeasure and before the font is chosen. Later
            // variants reload the palette after each fetch instead.
            prediction.GetGocharReading(StartYear, (byte)0, ChartType);
            string fText;

            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            ResetMeasure();
            ThemePalette fontScheme;
            fontScheme = GlobalState.LoadFontSchemeWithCount();

            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = fontScheme.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = fontScheme.TextFamily16;
            }
            string g = "";

            // This placeholder is replaced before it is used; each spacer gets its own new
            // TextBlock.
            TextBlock blockText = new TextBlock();

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();

            PredictionBlock.Width = ContentPanel.Width;

            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = ConvertFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ConvertFontStyle(Fonts.TextStyle11);


            string clr = GlobalFunction.gPredictionText;
            string[] LineSep13 = clr.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            for (int i = 0; i < LineSep13.Length; i++)
            {
                fText = LineSep13[i];


                // Blank lines are skipped only while OverflowState is 0. The same OverflowState
                // carries across all seven readings, so one reading's overflow affects how the
                // next reading treats blank lines.
                if ((OverflowState == 0) && (fText == ""))
                {
                    continue;
                }
                if (fText.Length == 0)
                {
                    EmptyLineCount++;
                }
                do
                {


                    g = "";
                    if (fText.Length > 0)
                    {
                        AppendFittedLine(w * ScaleX, BlockHeight2, fText + "\r\n", LineSpacing2, out g, ref OverflowState, LineSep13.Length);
                    }
                    n = TextLayout.FillTextBlock(g, fText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    fText = fText.Substring(n);
                    if (fText.Length <= 0 && (((OverflowState != 100) || (i >= LineSep13.Length - 1))))
                    {
                        break;
                    }
                    // The page break reuses the same zero heights as the other print methods, and
                    // the font is chosen again right after it.
                    FinishPageAndStart(cm_w, 0, i_w, 0, w, h);

                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = fontScheme.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = fontScheme.TextFamily16;
                    }
                }
                while (fText.Length > 0);


            }
            // Spacer after variant 0: an empty inline TextBlock half a line high, which is also
            // counted in EmptyLineCount like a blank source line.
            EmptyLineCount++;
            g = "";
            blockText = new TextBlock();
            blockText.FontSize = (6) * FontScale;
            blockText.Text = g;
            blockText.LineHeight = LineSpacing * FontScale / 2;

            blockText.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(blockText);

            // Each new variant overwrites gPredictionText, so the previous reading must be fully
            // split before this call.
            prediction.GetGocharReading(StartYear, (byte)1, ChartType);
            // The palette is reloaded for each reading, so PredictionFont follows
            // PredictionFontFamily as it stands at that point.
            fontScheme = GlobalState.LoadFontSchemeWithCount();

            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = fontScheme.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = fontScheme.TextFamily16;
            }

            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }
            string reading1Text = GlobalFunction.gPredictionText;
            string[] LineSep = reading1Text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            for (int i = 0; i < LineSep.Length; i++)
            {
                fText = LineSep[i];
                if ((OverflowState == 0) && (LineSep[i] == ""))
                {
                    continue;
                }
                if (fText.Length == 0)
                {
                    EmptyLineCount++;
                }
                do
                {
                    g = "";
                    if (fText.Length > 0)
                    {
                        AppendFittedLine(w * ScaleX, BlockHeight2, fText + "\r\n", LineSpacing2, out g, ref OverflowState, LineSep.Length);
                    }
                    n = TextLayout.FillTextBlock(g, fText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    fText = fText.Substring(n);
                    if (fText.Length <= 0 && (((OverflowState != 100) || (i >= LineSep.Length - 1))))
                    {
                        break;
                    }
                    FinishPageAndStart(cm_w, 0, i_w, 0, w, h);

                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = fontScheme.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = fontScheme.TextFamily16;
                    }
                }
                while (fText.Length > 0);
            }

            EmptyLineCount++;
            g = "";
            blockText = new TextBlock();
            blockText.FontSize = (6) * FontScale;
            blockText.Text = g;
            blockText.LineHeight = LineSpacing * FontScale / 2;

            blockText.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(blockText);

            prediction.GetGocharReading(StartYear, (byte)2, ChartType);
            fontScheme = GlobalState.LoadFontSchemeWithCount();
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = fontScheme.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = fontScheme.TextFamily16;
            }
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }
            string reading2Text = GlobalFunction.gPredictionText;
            string[] LineSep2 = reading2Text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            for (int i = 0; i < LineSep2.Length; i++)
            {
                fText = LineSep2[i];
                if ((OverflowState == 0) && (LineSep2[i] == ""))
                {
                    continue;
                }
                if (fText.Length == 0)
                {
                    EmptyLineCount++;
                }
                do
                {
                    g = "";
                    if (fText.Length > 0)
                    {
                        AppendFittedLine(w * ScaleX, BlockHeight2, fText + "\r\n", LineSpacing2, out g, ref OverflowState, LineSep2.Length);
                    }
                    n = TextLayout.FillTextBlock(g, fText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    fText = fText.Substring(n);
                    if (fText.Length <= 0 && (((OverflowState != 100) || (i >= LineSep2.Length - 1))))
                    {
                        break;
                    }
                    FinishPageAndStart(cm_w, 0, i_w, 0, w, h);

                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = fontScheme.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = fontScheme.TextFamily16;
                    }
                }
                while (fText.Length > 0);


            }

            EmptyLineCount++;
            g = "";
            blockText = new TextBlock();
            blockText.FontSize = (6) * FontScale;
            blockText.Text = g;
            blockText.LineHeight = LineSpacing * FontScale / 2;

            blockText.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(blockText);
            // Variant 3 is the only reading that goes through FillPlaceholders.
            prediction.GetGocharReading(StartYear, (byte)(3), ChartType);
            fontScheme = GlobalState.LoadFontSchemeWithCount();
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = fontScheme.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = fontScheme.TextFamily16;
            }

            // Placeholders are replaced in the full text before trimming and splitting, so the
            // substituted names are fitted and wrapped like any other text.
            FillPlaceholders();

            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }


            string reading3Text = GlobalFunction.gPredictionText;
            string[] LineSep3 = reading3Text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            for (int i = 0; i < LineSep3.Length; i++)
            {
                fText = LineSep3[i];
                if ((OverflowState == 0) && (LineSep3[i] == ""))
                {
                    continue;
                }
                if (fText.Length == 0)
                {
                    EmptyLineCount++;
                }
                do
                {
                    g = "";
                    if (fText.Length > 0)
                    {
                        AppendFittedLine(w * ScaleX, BlockHeight2, fText + "\r\n", LineSpacing2, out g, ref OverflowState, LineSep3.Length);
                    }
                    n = TextLayout.FillTextBlock(g, fText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    fText = fText.Substring(n);
                    if (fText.Length <= 0 && (((OverflowState != 100) || (i >= LineSep3.Length - 1))))
                    {
                        break;
                    }
                    FinishPageAndStart(cm_w, 0, i_w, 0, w, h);

                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = fontScheme.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = fontScheme.TextFamily16;
                    }
                }
                while (fText.Length > 0);
            }

            EmptyLineCount++;
            g = "";
            blockText = new TextBlock();
            blockText.FontSize = (6) * FontScale;
            blockText.Text = g;
            blockText.LineHeight = LineSpacing * FontScale / 2;

            blockText.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(blockText);

            // m runs from 0 to 2, which fetches variants 4, 5 and 6 with the same fitting loop.
            for (byte m = 0; m < 3; m++)
            {
                prediction.GetGocharReading(StartYear, (byte)(4 + m), ChartType);
                fontScheme = GlobalState.LoadFontSchemeWithCount();
                if (GlobalFunction.PredictionFontFamily == 1)
                {
                    PredictionFont = fontScheme.TextFamily11;
                }
                else if (GlobalFunction.PredictionFontFamily == 2)
                {
                    PredictionFont = fontScheme.TextFamily16;
                }
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }


                string readingText = GlobalFunction.gPredictionText;
                string[] LineSep4 = readingText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                for (int i = 0; i < LineSep4.Length; i++)
                {
                    fText = LineSep4[i];
                    if ((OverflowState == 0) && (LineSep4[i] == ""))
                    {
                        continue;
                    }
                    if (fText.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    do
                    {
                        g = "";
                        if (fText.Length > 0)
                        {
                            AppendFittedLine(w * ScaleX, BlockHeight2, fText + "\r\n", LineSpacing2, out g, ref OverflowState, LineSep4.Length);
                        }
                        n = TextLayout.FillTextBlock(g, fText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        fText = fText.Substring(n);
                        if (fText.Length <= 0 && (((OverflowState != 100) || (i >= LineSep4.Length - 1))))
                        {
                            break;
                        }
                        FinishPageAndStart(cm_w, 0, i_w, 0, w, h);

                        if (GlobalFunction.PredictionFontFamily == 1)
                        {
                            PredictionFont = fontScheme.TextFamily11;
                        }
                        else if (GlobalFunction.PredictionFontFamily == 2)
                        {
                            PredictionFont = fontScheme.TextFamily16;
                        }
                    }
                    while (fText.Length > 0);
                }

                // Spacers follow variants 4 and 5 only, so no spacer follows the last reading.
                if (m < 2)
                {
                    EmptyLineCount++;
                    g = "";
                    blockText = new TextBlock();
                    blockText.FontSize = 6 * FontScale;
                    blockText.Text = g;
                    blockText.LineHeight = LineSpacing * FontScale / 2;

                    blockText.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add(blockText);
                }

            }

            // All seven readings and their spacers are attached to the page here in one step,
            // after the final loop.
            this.SectionStack.Children.Add(this.PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            this.Page.Children.Add(this.ContentPanel);
        }

        #endregion
    }
}

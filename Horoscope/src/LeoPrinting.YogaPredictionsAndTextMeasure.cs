/*
 * Lays out yoga predictions and a general reading as printable WPF pages by flowing text into a
 * fixed-height PredictionBlock and moving to a new page when it fills. Text comes from the DallaRa
 * Yogas and Prediction objects through the shared GlobalFunction.gPredictionText string, which is
 * stripped of trailing CRLF pairs and split into lines. Each line goes through AppendFittedLine,
 * which appends it to MeasureBox and returns the part that fits; that part becomes a child
 * TextBlock inside PredictionBlock, the placed characters are cut from the line, and
 * FinishPageAndStart is called while text remains or the page is full. OverflowState carries state
 * between calls: it holds the last visible MeasureBox line index, or 100 once the line limit is
 * passed, and each EmptyLineCount step lowers that limit by half a line. Callers run
 * SetupColumnLayout and ResetMeasure before creating the new PredictionBlock, then nest it in
 * SectionStack, ContentPanel and Page at the end.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Predictions Basic Calculations
        /// </summary>
        private void RenderPrediction(double pHeaHeight, double pHeaWidth, double sHeaHeight, double sHeaWidth, double height_Ratio, double width_Ratio)
        {
            // Case selects which of three passes runs for each life event: 1 for the short text, 2
            // for the full block drawn by RenderFullPrediction, 3 for the closing text. It is set
            // back to 1 for every event.
            int Case = 0;
            SetupColumnLayout(pHeaHeight, pHeaWidth, sHeaHeight, sHeaWidth, height_Ratio, width_Ratio);
            // Planet data is set up only when PlanetDegreeCalcFlag is false; the Astronomy
            // instance is created the first time it is needed and reused after that.
            if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
            {
                if (Astronomy == null)
                {
                    Astronomy = new DallaRa.Astronomy();
                }
                Astronomy.SetAstroData();
            }

            string[] LifeEvensArr;
            DallaRa.Yogas yogas = new DallaRa.Yogas();
            // CallYogaCalc fills LifeEvensArr through the out parameter. Each entry is the heading
            // of one section, and its index i is what later asks the Yogas object for that
            // section's texts. An empty array yields a PredictionBlock with no sections.
            yogas.CallYogaCalc(out LifeEvensArr, ChartType, 0);

            FontFamily fontFamilyCopy = new FontFamily();
            ThemePalette oFont = GlobalState.LoadFontSchemeWithCount();
            // PredictionFontFamily 1 picks TextFamily11 and 2 picks TextFamily16; any other value
            // leaves the default-constructed FontFamily.
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                fontFamilyCopy = oFont.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                fontFamilyCopy = oFont.TextFamily16;
            }

            int TableNo = 0;
            // ResetMeasure writes to the current PredictionBlock before a new one is made below,
            // so a PredictionBlock must already exist here. It also zeroes OverflowState and
            // EmptyLineCount so the page count starts fresh.
            ResetMeasure();
            string[] lines = null;
            string sTemp = "";
            string InsertText;
            // The do ... while (false) body runs exactly once.
            do
            {
                SectionStack = new StackPanel();
                PredictionBlock = new TextBlock();
                // The block gets the full column height because AppendFittedLine divides that
                // height by the line height to get the page's line limit.
                PredictionBlock.Height = BlockHeight2;
                PredictionBlock.Width = ContentPanel.Width;
                PredictionBlock.TextWrapping = TextWrapping.Wrap;
                PredictionBlock.TextAlignment = TextAlignment.Justify;
                PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
                PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
                TextBlock _textBlock2Add = new TextBlock();
                for (int i = 0; i < LifeEvensArr.Length; i++)
                {
                    Case = 1;

                    string cmbRecord = LifeEvensArr[i];
                    // The section heading is drawn before any of the section's texts.
                    AddCenteredSection(cmbRecord, height_Ratio * ScaleX, Fonts.TextFamily04, pHeaHeight, sHeaHeight, height_Ratio, width_Ratio);

                    do
                    {
                        if (Case == 1)
                        {
                            GlobalFunction.gPredictionText = GetPredictionText(i, 2, ref yogas);

                            // Trailing CRLF pairs are stripped so the Split below does not produce
                            // empty final lines. For example, "a\r\nb\r\n\r\n" becomes "a\r\nb"
                            // and splits into two lines instead of four.
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            {
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                            }
                        }
                        else if (Case == 2)
                        {
                            // Case 2 draws its own text, spacer and two-column planet and result
                            // row, so the line loop below is skipped for it.
                            RenderFullPrediction(i, ref yogas, height_Ratio * ScaleX, pHeaHeight, sHeaHeight, height_Ratio, width_Ratio);
                        }
                        else if (Case == 3)
                        {
                            GlobalFunction.gPredictionText = GetPredictionText(i, 3, ref yogas);
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            {
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                            }
                        }

                        // RenderFullPrediction also assigns PredictionFont, so it is set again
                        // here before any measuring.
                        PredictionFont = fontFamilyCopy;
                        if (Case != 2)
                        {
                            // process the completely predited Answer 
                            if (Case == 1)
                            {
                                lines = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                for (int JJ = 0; JJ < lines.Length; JJ++)
                                {
                                    // Lines of the short text are indented by one tab, and the
                                    // last line by two.
                                    sTemp = "\t" + lines[JJ];
                                    

                                    if (JJ == lines.Length - 1)
                                    {
                                        sTemp = "\t\t" + lines[JJ];
                                    }

                                    // Blank lines are dropped only while OverflowState is still 0,
                                    // as it is after ResetMeasure. After that they are kept and
                                    // counted in EmptyLineCount.
                                    if (OverflowState != 0 || lines[JJ] != "")
                                    {
                                        if (sTemp.Length == 0)
                                        {
                                            EmptyLineCount++;
                                        }
                                        // Each pass places as much of sTemp as fits, removes those
                                        // characters and breaks the page if anything is left. A
                                        // long line is therefore spread over as many pages as it
                                        // needs.
                                        do
                                        {
                                            if (sTemp.Length > 0)
                                            {
                                                // The line is sent with a CRLF so that it ends its
                                                // own MeasureBox line. The last argument passes the
                                                // number of lines in this text.
                                                AppendFittedLine(height_Ratio * ScaleX, BlockHeight2, sTemp + "\r\n", LineSpacing2, out InsertText, ref OverflowState, lines.Length);
                                            }
                                            else
                                            {
                                                InsertText = "";
                                            }

                                            // The fitted text can end with the CRLF added for
                                            // measuring, and that is removed before display.
                                            while (InsertText.EndsWith("\r\n"))
                                            {
                                                InsertText = InsertText.Substring(0, InsertText.Length - 2);
                                            }

                                            if (Case == 1)
                                            { 
                                                // In the short-text pass, the fitted text is shown
                                                // as a child TextBlock in the heading font
                                                // (TextFamily12, HeadingFontSize, ThemeColor30). The
                                                // number of characters consumed is taken as the
                                                // length of the text shown.
                                                _textBlock2Add = new TextBlock();
                                                _textBlock2Add.Width = ContentPanel.Width;
                                                _textBlock2Add.FontSize = HeadingFontSize;
                                                _textBlock2Add.FontFamily = Fonts.TextFamily12;
                                                _textBlock2Add.TextWrapping = TextWrapping.Wrap; ;
                                                _textBlock2Add.LineHeight = LineSpacing * FontScale;
                                                _textBlock2Add.HorizontalAlignment = HorizontalAlignment.Left;
                                                _textBlock2Add.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor30);
                                                _textBlock2Add.Text = InsertText;
                                                _textBlock2Add.TextAlignment = TextAlignment.Left;
                                                PredictionBlock.Inlines.Add(_textBlock2Add);
                                                TableNo=InsertText.Length;
                                            }
                                            else
                                            {
                                                // The return value of AddTextCell is used as the
                                                // number of characters of sTemp that were placed.
                                                TableNo = TextLayout.AddTextCell(InsertText, sTemp, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                            }

                                            // Example: if 80 characters of a 120-character sTemp
                                            // fitted, the last 40 go to the next page.
                                            sTemp = sTemp.Substring(TableNo);

                                            // The page breaks when part of the line is left over,
                                            // or when AppendFittedLine has set the sentinel 100
                                            // and more lines of this text follow. A full page on
                                            // the last line does not break here.
                                            if (sTemp.Length > 0 || (OverflowState == 100 && JJ < lines.Length - 1))
                                            {
                                                FinishPageAndStart(pHeaHeight, 0, sHeaHeight, 0, height_Ratio, width_Ratio);
                                            }
                                        } while (sTemp.Length > 0);
                                    }
                                }
                                // A half-height spacer (font size 6 scaled, half the line height)
                                // closes the text. It is counted in EmptyLineCount, which lowers
                                // the page line limit by half a line for each count.
                                EmptyLineCount++;
                                InsertText = "";
                                _textBlock2Add = new TextBlock();
                                _textBlock2Add.FontSize = 6 * FontScale;
                                _textBlock2Add.Text = InsertText;
                                _textBlock2Add.LineHeight = (LineSpacing * FontScale) / 2;
                                _textBlock2Add.Width = ContentPanel.Width;
                                PredictionBlock.Inlines.Add(_textBlock2Add);
                            }
                            else
                            {
                                // The closing text is placed without indentation through
                                // TextLayout.AddTextCell, in PredictionFont at SmallFontSize2 and
                                // ThemeColor27.
                                lines = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                for (int JJ = 0; JJ < lines.Length; JJ++)
                                {
                                    sTemp = lines[JJ];
                                    if (OverflowState != 0 || lines[JJ] != "")
                                    {
                                        if (sTemp.Length == 0)
                                        {
                                            EmptyLineCount++;
                                        }
                                        do
                                        {
                                            if (sTemp.Length > 0)
                                            {
                                                AppendFittedLine(height_Ratio * ScaleX, BlockHeight2, sTemp + "\r\n", LineSpacing2, out InsertText, ref OverflowState, lines.Length);
                                            }
                                            else
                                            {
                                                InsertText = "";
                                            }
                                            while (InsertText.EndsWith("\r\n"))
                                            {
                                                InsertText = InsertText.Substring(0, InsertText.Length - 2);
                                            }
                                            
                                            TableNo = TextLayout.AddTextCell(InsertText, sTemp, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                            sTemp = sTemp.Substring(TableNo);

                                            if (sTemp.Length > 0 || (OverflowState == 100 && JJ < lines.Length - 1))
                                            {
                                                FinishPageAndStart(pHeaHeight, 0, sHeaHeight, 0, height_Ratio, width_Ratio);
                                            }
                                        } while (sTemp.Length > 0);
                                    }
                                }
                                EmptyLineCount++;
                                InsertText = "";
                                _textBlock2Add = new TextBlock();
                                _textBlock2Add.FontSize = 6 * FontScale;
                                _textBlock2Add.Text = InsertText;
                                _textBlock2Add.LineHeight = (LineSpacing * FontScale) / 2;
                                _textBlock2Add.Width = ContentPanel.Width;
                                PredictionBlock.Inlines.Add(_textBlock2Add);
                            }
                        }
                        Case = Case + 1;
                    } while (Case < 4);
                }

                PredictionFont = fontFamilyCopy;

                // Once all sections are placed, PredictionBlock is nested in SectionStack, then
                // ContentPanel, then Page.
                SectionStack.Children.Add(PredictionBlock);
                ContentPanel.Children.Add(SectionStack);
                Page.Children.Add(ContentPanel);

            }
            while (false);
        }

        //Extract and paste the first Paragraphs based on the Arguments..
        private string GetPredictionText(int pLifeArr, byte retTextline, ref DallaRa.Yogas yogas)
        {
            string LifeLineString = "";
            string RetArr = "";
            string SlocPlanets, eValue = "";
            // eValue comes back by ref and is used only in the heading line built below. The text
            // itself is read from the shared GlobalFunction.gPredictionText after the call.
            yogas.CallYogaPrediction((byte)pLifeArr, retTextline, ref eValue, this.ChartType);
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }
            LifeLineString = GlobalFunction.gPredictionText;
            // Only a retTextline of 1 or 4 appends the planet and result heading. RenderPrediction
            // passes 2 and 3, so those calls return just the trimmed text.
            if (retTextline == 1 || retTextline == 4)
            {
                switch (ChartType)
                {
                    case 1:
                        // Chart types 1, 2, 3, 7, 8 and 9 build HeadingLabels[0], " % ", each
                        // planet name followed by "]", then a tab and HeadingLabels[1] with " % ".
                        RetArr = HeadingLabels[0] + " % ";
                        // YogaPlanetArr holds comma-separated planet numbers for each event. Each
                        // number is parsed with Convert.ToByte, which throws on empty or
                        // non-numeric fields, and it must be a valid index into
                        // PlanetNamesKrutidev.
                        SlocPlanets = yogas.YogaPlanetArr[pLifeArr].ToString();
                        string[] SVal = SlocPlanets.Split(',');
                        for (byte i = 0; i < SVal.Length; i++)
                        {
                            RetArr += PlanetNamesKrutidev[Convert.ToByte(SVal[i])].ToString() + "]";
                        }
                        RetArr += " \t" + HeadingLabels[1] + " % ";
                        break;
                    case 2:
                        RetArr = HeadingLabels[0] + " % ";
                        SlocPlanets = yogas.YogaPlanetArr[pLifeArr].ToString();
                        SVal = SlocPlanets.Split(',');
                        for (byte i = 0; i < SVal.Length; i++)
                        {
                            RetArr += PlanetNamesKrutidev[Convert.ToByte(SVal[i])].ToString() + "]";
                        }
                        RetArr += " \t" + HeadingLabels[1] + " % ";
                        break;
                    case 3:
                        RetArr = HeadingLabels[0] + " % ";
                        SlocPlanets = yogas.YogaPlanetArr[pLifeArr].ToString();
                        SVal = SlocPlanets.Split(',');
                        for (byte i = 0; i < SVal.Length; i++)
                        {
                            RetArr += PlanetNamesKrutidev[Convert.ToByte(SVal[i])].ToString() + "]";
                        }
                        RetArr += " \t" + HeadingLabels[1] + " % ";
                        break;
                    case 8:
                        RetArr = HeadingLabels[0] + " % ";
                        SlocPlanets = yogas.YogaPlanetArr[pLifeArr].ToString();
                        SVal = SlocPlanets.Split(',');
                        for (byte i = 0; i < SVal.Length; i++)
                        {
                            RetArr += PlanetNamesKrutidev[Convert.ToByte(SVal[i])].ToString() + "]";
                        }
                        RetArr += " \t" + HeadingLabels[1] + " % ";
                        break;
                    case 7:
                        RetArr = HeadingLabels[0] + " % ";
                        SlocPlanets = yogas.YogaPlanetArr[pLifeArr].ToString();
                        SVal = SlocPlanets.Split(',');
                        for (byte i = 0; i < SVal.Length; i++)
                        {
                            RetArr += PlanetNamesKrutidev[Convert.ToByte(SVal[i])].ToString() + "]";
                        }
                        RetArr += " \t" + HeadingLabels[1] + " % ";
                        break;
                    case 9:
                        RetArr = HeadingLabels[0] + " % ";
                        SlocPlanets = yogas.YogaPlanetArr[pLifeArr].ToString();
                        SVal = SlocPlanets.Split(',');
                        for (byte i = 0; i < SVal.Length; i++)
                        {
                            RetArr += PlanetNamesKrutidev[Convert.ToByte(SVal[i])].ToString() + "]";
                        }
                        RetArr += " \t" + HeadingLabels[1] + " % ";
                        break;
                    case 4:
                        // Types 4, 5 and 10 use the same pieces but start two line breaks below
                        // the text.
                        RetArr = "\r\n\r\n" + HeadingLabels[0] + " % ";
                        SlocPlanets = yogas.YogaPlanetArr[pLifeArr].ToString();
                        SVal = SlocPlanets.Split(',');
                        for (byte i = 0; i < SVal.Length; i++)
                        {
                            RetArr += PlanetNamesKrutidev[Convert.ToByte(SVal[i])].ToString() + "]";
                        }
                        RetArr += " \t" + HeadingLabels[1] + " % ";
                        break;
                    case 5:
                        RetArr = "\r\n\r\n" + HeadingLabels[0] + " % ";
                        SlocPlanets = yogas.YogaPlanetArr[pLifeArr].ToString();
                        SVal = SlocPlanets.Split(',');
                        for (byte i = 0; i < SVal.Length; i++)
                        {
                            RetArr += PlanetNamesKrutidev[Convert.ToByte(SVal[i])].ToString() + "]";
                        }
                        RetArr += " \t" + HeadingLabels[1] + " % ";
                        break;
                    case 10:
                        RetArr = "\r\n\r\n" + HeadingLabels[0] + " % ";
                        SlocPlanets = yogas.YogaPlanetArr[pLifeArr].ToString();
                        SVal = SlocPlanets.Split(',');
                        for (byte i = 0; i < SVal.Length; i++)
                        {
                            RetArr += PlanetNamesKrutidev[Convert.ToByte(SVal[i])].ToString() + "]";
                        }
                        RetArr += " \t" + HeadingLabels[1] + " % ";
                        break;
                    case 6:
                    default:
                        // Type 6 and every unlisted type use " : " separators and a comma after
                        // each planet name, also starting two line breaks below the text.
                        RetArr = "\r\n\r\n" + HeadingLabels[0] + " : ";
                        SlocPlanets = yogas.YogaPlanetArr[pLifeArr].ToString();
                        SVal = SlocPlanets.Split(',');
                        for (byte i = 0; i < SVal.Length; i++)
                        {
                            RetArr += PlanetNamesKrutidev[Convert.ToByte(SVal[i])].ToString() + ",";
                        }
                        RetArr += " \t" + HeadingLabels[1] + " : ";
                        break;
                }
                // eValue goes before HeadingLabels[2] for types 1, 2, 3, 7, 8, 9 and 10, and after
                // it for 0, 4, 5, 6 and 11; any other type shows no eValue. Example for type 1
                // with planets "0,4": label0 % name0]name4] \tlabel1 % eValue label2.
                if (ChartType == 1 || ChartType == 2 || ChartType == 3 || ChartType == 7 || ChartType == 8 || ChartType == 9 || ChartType == 10)
                {
                    RetArr += eValue + " ";
                }
                RetArr = RetArr + HeadingLabels[2];
                if (ChartType == 0 || ChartType == 4 || ChartType == 6 || ChartType == 5 || ChartType == 11)
                {
                    RetArr += " " + eValue;
                }
            }

            // When a heading was built, it follows the text; otherwise RetArr is empty and only
            // the text is returned.
            LifeLineString += RetArr;
            return LifeLineString;
        }

        private void RenderFullPrediction(int j, ref DallaRa.Yogas yogas, double textWidth, double pHeaHeight, double sHeaHeight, double height_Ratio, double width_Ratio)
        {
            string eValue = "";
            // Requests the full text for event j with retTextline 1; eValue comes back by ref for
            // the result column built below.
            yogas.CallYogaPrediction((byte)j, 1, ref eValue, this.ChartType);
            int TableNo = 0;
            FontFamily fontFamilyCopy = new FontFamily();
            ThemePalette oFont = GlobalState.LoadFontSchemeWithCount();
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                fontFamilyCopy = oFont.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                fontFamilyCopy = oFont.TextFamily16;
            }
            PredictionFont = fontFamilyCopy;
            // The language resource manager is replaced and LoadResourceStrings runs before any
            // label field below is read. SelectResourceByLanguage is called at the very end.
            LanguageResources = GlobalState.GetCurrentResourceManager();
            LoadResourceStrings();
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            string InsertText = "";
            string sTemp = "";
            string[] lines = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            // This is the same fit, consume and break loop as the closing pass in
            // RenderPrediction, placing lines without indentation.
            for (int JJ = 0; JJ < lines.Length; JJ++)
            {
                sTemp = lines[JJ];
                if (OverflowState != 0 || lines[JJ] != "")
                {
                    if (sTemp.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    do
                    {
                        if (sTemp.Length > 0)
                        {
                            AppendFittedLine(height_Ratio * ScaleX, BlockHeight2, sTemp + "\r\n", LineSpacing2, out InsertText, ref OverflowState, lines.Length);
                        }
                        else
                        {
                            InsertText = "";
                        }
                        
                        TableNo = TextLayout.AddTextCell(InsertText, sTemp, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        sTemp = sTemp.Substring(TableNo);

                        if (sTemp.Length > 0 || (OverflowState == 100 && JJ < lines.Length - 1))
                        {
                            FinishPageAndStart(pHeaHeight, 0, sHeaHeight, 0, height_Ratio, width_Ratio);
                        }
                    } while (sTemp.Length > 0);


                }
            }
            EmptyLineCount++;
            InsertText = "";
            // A half-height spacer separates the text from the planet and result row.
            TextBlock _textBlock2Add = new TextBlock();
            _textBlock2Add.FontSize = 6 * FontScale;
            _textBlock2Add.Text = InsertText;
            _textBlock2Add.LineHeight = (LineSpacing * FontScale) / 2;
            _textBlock2Add.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(_textBlock2Add);

            // EmptyLineCount is raised before measuring, which lowers the line limit by another
            // half line for the row that follows.
            EmptyLineCount++;
            string P_Temp;
            // The heading label is measured with lines = 1 only to update OverflowState; the
            // fitted text in P_Temp is not used. If the page is full, the break happens first, so
            // the planet and result row starts on the new page.
            AppendFittedLine(textWidth, BlockHeight2, HeadingLabels[0] + "\r\n", LineSpacing2, out P_Temp, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(pHeaHeight, 0, sHeaHeight, 0, height_Ratio, width_Ratio);
            }
            _textBlock2Add = new TextBlock();
            // The planet block is a little under half the width and the result block half the
            // width. Together they fit on one line inside PredictionBlock.
            _textBlock2Add.Width = ContentPanel.Width / 2.1;
            _textBlock2Add.FontSize = SmallFontSize2;
            _textBlock2Add.FontFamily = fontFamilyCopy;
            _textBlock2Add.LineHeight = LineSpacing * FontScale;
            _textBlock2Add.HorizontalAlignment = HorizontalAlignment.Center;
            _textBlock2Add.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            _textBlock2Add.TextAlignment = TextAlignment.Left;

            // The planet column reads HeadingLabels[0], _Kethu, then each planet name followed by
            // separatorText.
            string sTemp1 = HeadingLabels[0] + " " + _Kethu + " ";
            string[] SplitRecord;
            string SlocPlanets = yogas.YogaPlanetArr[j].ToString();
            SplitRecord = SlocPlanets.Split(',');
            for (byte i = 0; i < SplitRecord.Length; i++)
            {
                sTemp1 = sTemp1 + PlanetNamesKrutidev[Convert.ToByte(SplitRecord[i])].ToString();
                sTemp1 = sTemp1 + separatorText;
            }
            // Dropping one character removes the trailing separator when separatorText is one
            // character long; a longer separator keeps all but its last character.
            if (sTemp1.Length > 2)
            {
                sTemp1 = sTemp1.Substring(0, sTemp1.Length - 1);
            }
            _textBlock2Add.Text = sTemp1;
            PredictionBlock.Inlines.Add(_textBlock2Add);

            _textBlock2Add = new TextBlock();
            // The result column takes half the width and is right aligned, next to the planet
            // column.
            _textBlock2Add.Width = ContentPanel.Width / 2.0;
            _textBlock2Add.FontSize = SmallFontSize2;
            _textBlock2Add.FontFamily = fontFamilyCopy;
            _textBlock2Add.LineHeight = LineSpacing * FontScale;
            _textBlock2Add.HorizontalAlignment = HorizontalAlignment.Center;
            _textBlock2Add.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            _textBlock2Add.TextAlignment = TextAlignment.Right;

            sTemp1 = HeadingLabels[1] + " " + _Kethu + " ";
            // eValue is placed by the same chart-type rule as in GetPredictionText.
            if (ChartType == 1 || ChartType == 2 || ChartType == 3 || ChartType == 7 || ChartType == 8 || ChartType == 9 || ChartType == 10)
            {
                sTemp1 = sTemp1 + eValue + " ";
            }
            sTemp1 += HeadingLabels[2];
            if (ChartType == 0 || ChartType == 4 || ChartType == 6 || ChartType == 5 || ChartType == 11)
            {
                sTemp1 = sTemp1 + " " + eValue;
            }
            _textBlock2Add.Text = sTemp1;
            PredictionBlock.Inlines.Add(_textBlock2Add);
            EmptyLineCount++;
            InsertText = "";
            // A closing half-height spacer is added and counted, as after the other texts.
            _textBlock2Add = new TextBlock();
            _textBlock2Add.FontSize = 6 * FontScale;
            _textBlock2Add.Text = InsertText;
            _textBlock2Add.LineHeight = (LineSpacing * FontScale) / 2;
            _textBlock2Add.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(_textBlock2Add);

            SelectResourceByLanguage();
        }

        private void RenderReadingPage(double pHeaHeight, double pHeaWidth, double sHeaHeight, double sHeaWidth, double height_Ratio, double width_Ratio)
        {
            // CurrentKey is recorded once as rendered.
            if (!RenderedKeys.Contains(CurrentKey))
            {
                RenderedKeys.Add(CurrentKey);
            }
            // When TryPrintEditedPrediction returns true, the edited text has already been printed
            // and the generated reading is not built.
            if (TryPrintEditedPrediction(pHeaHeight, pHeaWidth, sHeaHeight, sHeaWidth, height_Ratio, width_Ratio))
            {
                return;
            }

            string InsertText = "";
            DallaRa.Prediction oprediction = new DallaRa.Prediction();
            // The reading is read from the shared gPredictionText after GetReading, and is trimmed
            // of trailing CRLF pairs like the prediction texts.
            oprediction.GetReading(1, 0, this.ChartType);
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }
            ThemePalette oFont = GlobalState.LoadFontSchemeWithCount();
            // Unlike RenderPrediction, there is no fallback here. For values other than 1 and 2,
            // PredictionFont keeps whatever value it already had.
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = oFont.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = oFont.TextFamily16;
            }

            // Here the column layout is set after the font is chosen, but still before
            // ResetMeasure and the new PredictionBlock.
            SetupColumnLayout(pHeaHeight, pHeaWidth, sHeaHeight, sHeaWidth, height_Ratio, width_Ratio);

            int TableNo = 0;
            ResetMeasure();
            string[] lines = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string sTemp = "";
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            // The reading's lines go through one pass of the same fit, consume and break loop, and
            // no spacer is added at the end.
            for (int JJ = 0; JJ < lines.Length; JJ++)
            {
                sTemp = lines[JJ];
                if (OverflowState != 0 || lines[JJ] != "")
                {
                    if (sTemp.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    do
                    {
                        if (sTemp.Length > 0)
                        {
                            AppendFittedLine(height_Ratio * ScaleX, BlockHeight2, sTemp + "\r\n", LineSpacing2, out InsertText, ref OverflowState, lines.Length);
                        }
                        else
                        {
                            InsertText = "";
                        }
                        TableNo = TextLayout.AddTextCell(InsertText, sTemp, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        sTemp = sTemp.Substring(TableNo);
                        if (sTemp.Length > 0 || (OverflowState == 100 && JJ < lines.Length - 1))
                        {
                            FinishPageAndStart(pHeaHeight, 0, sHeaHeight, 0, height_Ratio, width_Ratio);
                        }
                    } while (sTemp.Length > 0);
                }
            }
            // The finished block is nested in SectionStack, ContentPanel and Page, as in
            // RenderPrediction.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        private void RenderNavamsaReading(double pHeaHeight, double pHeaWidth, double sHeaHeight, double sHeaWidth, double height_Ratio, double width_Ratio)
        {
            string sHeader = "Navamsa_Reading";
            // The header text is looked up by the key "Navamsa_Reading" for the current chart type
            // and drawn centred in TextFamily09. Nothing else is placed on the page here.
            string P_Header = DallaRa.GlobalFunction.GetTable_Header(sHeader, ChartType, 0);

            ThemePalette objFont = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(objFont.TextFamily09, P_Header, pHeaHeight, pHeaWidth, sHeaHeight, sHeaWidth, height_Ratio, width_Ratio);
        }

        private void AddTextBlock(string testBlock, double _PanelWidth, double _LineAdjust, double fontSize, System.Windows.TextWrapping _FontAdjust, System.Windows.TextAlignment _FontAdjust2, System.Windows.FontWeight _FontAdjust3, System.Windows.Media.Color MyColor, ref System.Windows.Controls.TextBlock sourceTextBlock2)
        {
            // Builds a child TextBlock from the given width, line height, size, wrapping,
            // alignment, weight and colour, always in TextFamily11. It is added to the target's
            // Inlines, where WPF wraps it in an InlineUIContainer so it flows with the other
            // children.
            TextBlock _textBlock2Add=new TextBlock();
            _textBlock2Add.FontFamily = Fonts.TextFamily11;
            _textBlock2Add.FontSize = fontSize;
            _textBlock2Add.FontWeight = _FontAdjust3;
            _textBlock2Add.Text = testBlock;
            _textBlock2Add.LineHeight = _LineAdjust;
            _textBlock2Add.Width = _PanelWidth;
            _textBlock2Add.TextWrapping = _FontAdjust;
            _textBlock2Add.TextAlignment = _FontAdjust2;
            _textBlock2Add.Foreground = new SolidColorBrush(MyColor);
            sourceTextBlock2.Inlines.Add(_textBlock2Add);
        }

        #region Section 1. Basic Prediction functions
        /// <summary>
        /// Clears the measuring controls and resets the line counters.
        /// </summary>
        private void ResetMeasure()
        {
            MeasureBox.Clear();
            PredictionBlock.Text = "";
            OverflowState = 0;
            EmptyLineCount = 0;
        }

        private int MeasureTextLength(double Width_parameter, double Height_paraparameter, string P_Temp)
        {
            MeasureBox.Clear();
            MeasureBox.Height = Height_paraparameter;
            MeasureBox.Width = Width_parameter;
            MeasureBox.FontFamily = Fonts.TextFamily11;
            MeasureBox.FontSize = BaseSize - 1;
            MeasureBox.TextWrapping = TextWrapping.Wrap;
            MeasureBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            MeasureBox.TextAlignment = TextAlignment.Justify;
            MeasureBox.AppendText(P_Temp);
            // UpdateLayout forces layout now, so the line queries below reflect the appended text.
            LayoutRoot.UpdateLayout();
            int P_Width = 0;
            int LastVLNo = MeasureBox.GetLastVisibleLineIndex();

            for (int i = 0; i <= LastVLNo; i++)
            {
                P_Width = P_Width + MeasureBox.GetLineLength(i);
            }
            // Each measuring method here collapses ExtraOptionsPanel before it returns.
            ExtraOptionsPanel.Visibility = Visibility.Collapsed;

            return P_Width;
        }


        private double FitTextHeight(double Width_parameter, double Height_parameter, string P_Temp, double Ratio, out string P_Temp2)
        {
            // Measures in PredictionFont at SmallFontSize2. It returns the prefix of P_Temp that
            // fits through P_Temp2 and an estimated height as the result.
            MeasureBox.Clear();
            MeasureBox.Height = Height_parameter;
            MeasureBox.Width = Width_parameter;
            MeasureBox.FontFamily = PredictionFont;
            MeasureBox.FontSize = SmallFontSize2;
            MeasureBox.TextWrapping = TextWrapping.Wrap;
            MeasureBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            MeasureBox.TextAlignment = TextAlignment.Justify;
            MeasureBox.AppendText(P_Temp);
            LayoutRoot.UpdateLayout();

            int P_Width = 0;
            double tCurrent = 0;
            int LastVLNo = MeasureBox.GetLastVisibleLineIndex();
            // The height estimate is (last visible index + 4) times (font size + 2). Example:
            // index 9 and SmallFontSize2 of 10 give 13 * 12 = 156.
            tCurrent = (LastVLNo + 4) * (SmallFontSize2 + 2);

            for (int i = 0; i <= LastVLNo; i++)
            {
                P_Width = P_Width + MeasureBox.GetLineLength(i);
            }
            // When not all of the text fit, the last visible line is left out because it may be
            // cut off. Example: 150 characters with visible lines of 40, 40 and 35 sum to 115,
            // which is less than 150, so the count drops to 80 and P_Temp2 is the first 80
            // characters.
            if (P_Width < P_Temp.Length)
            {
                P_Width -= MeasureBox.GetLineLength(LastVLNo);
            }

            // If the estimate is larger than the box, or more than 40 * Ratio away from its
            // height, 22 is subtracted. Example: with height 200, Ratio 1 and estimate 156, the
            // gap of 44 is over 40, so 134 is returned.
            if ((Math.Abs(Height_parameter - tCurrent) > 40 * Ratio) || tCurrent > Height_parameter)
            {
                tCurrent = tCurrent - 22;
            }

            P_Temp2 = P_Temp.Substring(0, P_Width);
            ExtraOptionsPanel.Visibility = Visibility.Collapsed;

            return tCurrent;
        }

        private double FitTextLines(double Width_parameter, double Height_parameter, string P_Temp, double Ratio, out string P_Temp2)
        {
            // Runs the same steps as FitTextHeight and returns the same kind of result.
            MeasureBox.Clear();
            MeasureBox.Height = Height_parameter;
            MeasureBox.Width = Width_parameter;
            MeasureBox.FontFamily = PredictionFont;
            MeasureBox.FontSize = SmallFontSize2;
            MeasureBox.TextWrapping = TextWrapping.Wrap;
            MeasureBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            MeasureBox.TextAlignment = TextAlignment.Justify;
            MeasureBox.AppendText(P_Temp);
            LayoutRoot.UpdateLayout();

            int P_Width = 0;
            double tCurrent = 0;
            int LastVLNo = MeasureBox.GetLastVisibleLineIndex();
            tCurrent = (LastVLNo + 4) * (SmallFontSize2 + 2);

            for (int i = 0; i <= LastVLNo; i++)
            {
                P_Width = P_Width + MeasureBox.GetLineLength(i);
            }
            if (P_Width < P_Temp.Length)
            {
                P_Width -= MeasureBox.GetLineLength(LastVLNo);
            }

            if ((Math.Abs(Height_parameter - tCurrent) > 40 * Ratio) || tCurrent > Height_parameter)
            {
                tCurrent = tCurrent - 22;
            }

            P_Temp2 = P_Temp.Substring(0, P_Width);
            ExtraOptionsPanel.Visibility = Visibility.Collapsed;

            return tCurrent;
        }

        private double AppendFittedLine(double Width_parameter, double Height_parameter, string P_Temp, double GridHeight, out string P_Temp2, ref int PCS, int lines)
        {
            // Text is measured in MeasureBox with the same font, size and justified wrapping as
            // PredictionBlock. MeasureBox is set 8 units wider than the block.
            MeasureBox.Height = Height_parameter;
            MeasureBox.Width = Width_parameter + 8;
            MeasureBox.FontFamily = PredictionFont;
            MeasureBox.FontSize = SmallFontSize2;
            MeasureBox.TextWrapping = TextWrapping.Wrap;
            MeasureBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            MeasureBox.TextAlignment = TextAlignment.Justify;
            MeasureBox.AppendText(P_Temp);

            PredictionBlock.Height = Height_parameter;
            PredictionBlock.Width = Width_parameter;
            PredictionBlock.LineHeight = (LineSpacing * FontScale);
            PredictionBlock.FontFamily = PredictionFont;
            PredictionBlock.FontSize = SmallFontSize2;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.Text += P_Temp;

            LayoutRoot.UpdateLayout();

            double P_Height = PredictionBlock.LineHeight / 2;

            // The line limit is the block height divided by the line height, less half a line for
            // each EmptyLineCount. Example: height 600, line height 20 and EmptyLineCount 4 give
            // floor(30 - 2) = 28; chart types other than 0 and 11 lose one more line, giving 27.
            int P_LastVLNo = (int)Math.Floor(PredictionBlock.Height / PredictionBlock.LineHeight - EmptyLineCount * 0.5);

            if (this.ChartType != 0 && this.ChartType != 11)
            {
                P_LastVLNo = (int)Math.Floor(PredictionBlock.Height / PredictionBlock.LineHeight - EmptyLineCount * 0.5 - 1);
            }

            int P_CurrentVLNo = MeasureBox.GetLastVisibleLineIndex();
            HasMoreText = true;
            P_Temp2 = "";
            // MeasureBox and PredictionBlock are appended to and not cleared here, so they hold
            // everything placed on the current page. A visible line index past the limit means
            // this text would overflow the page.
            if (P_CurrentVLNo > P_LastVLNo)
            {
                if ((P_CurrentVLNo - P_LastVLNo) >= 1)
                {
                    // Over the limit, the last line copied is set one below the limit.
                    P_CurrentVLNo = P_LastVLNo - 1;
                }
                else
                {
                    P_CurrentVLNo = P_LastVLNo;
                }
                HasMoreText = false;
                for (int i = PCS; i <= P_CurrentVLNo; i++)
                {
                    P_Temp2 = P_Temp2 + MeasureBox.GetLineText(i);
                }
                // HasMoreText goes back to true only when the joined lines match P_Temp in length.
                if (P_Temp2.Length == P_Temp.Length)
                {
                    HasMoreText = true;
                }
                // The value 100 marks the page as full. The loops above test for it to break the
                // page before the next line, and ResetMeasure sets it back to 0.
                PCS = 100;
            }

            else
            {
                // The whole text fits, so it is returned unchanged and the current last visible
                // index is kept for the next call to start from.
                P_Temp2 = P_Temp;
                PCS = P_CurrentVLNo;
            }
            // The returned height is the number of lines used times the line height, plus 10.
            // Example: index 9 with line height 20 gives 10 * 20 + 10 = 210. The calls above
            // ignore this value.
            P_Height = (P_CurrentVLNo + 1) * PredictionBlock.LineHeight + 10;
            ExtraOptionsPanel.Visibility = Visibility.Collapsed;

            return P_Height;
        }

        private void GetVisibleLineLimit(ref int PCS)
        {
            // Only reads MeasureBox as it stands and adds no text. The limit reserves one extra
            // half line and then one whole line, and the page counts as full when the last visible
            // index plus 3 exceeds it. Example: 600 / 20 with EmptyLineCount 3 gives floor(30 - 2)
            // - 1 = 27; index 24 keeps 24 in PCS, while index 25 sets 100.
            int P_LastVLNo = (int)Math.Floor(PredictionBlock.Height / PredictionBlock.LineHeight - (EmptyLineCount + 1) * 0.5) - 1;

            int P_CurrentVLNo = MeasureBox.GetLastVisibleLineIndex();
            HasMoreText = true;
            if ((P_CurrentVLNo + 3) > P_LastVLNo)
            {
                PCS = 100;
            }
            else
            {
                PCS = P_CurrentVLNo;
            }

            ExtraOptionsPanel.Visibility = Visibility.Collapsed;
        }
        private void GetVisibleLineLimitShort(ref int PCS)
        {
            // Runs the same test without the extra half line and with a margin of 2. Example:
            // floor(30 - 1.5) - 1 = 27; index 25 gives 27, which is not over 27, so 25 is kept,
            // while index 26 sets 100.
            int P_LastVLNo = (int)Math.Floor(PredictionBlock.Height / PredictionBlock.LineHeight - (EmptyLineCount) * 0.5) - 1;

            int P_CurrentVLNo = MeasureBox.GetLastVisibleLineIndex();
            HasMoreText = true;
            if ((P_CurrentVLNo + 2) > P_LastVLNo)
            {
                PCS = 100;
            }
            else
            {
                PCS = P_CurrentVLNo;
            }

            ExtraOptionsPanel.Visibility = Visibility.Collapsed;
        }
        #endregion Section 1. Basic Prediction functions
    }
}

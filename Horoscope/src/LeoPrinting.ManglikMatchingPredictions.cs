/*
 * Draws the marriage-matching parts of the LeoPrinting page: a one-line Mars summary for both
 * partners, a centred section header, and six wrapped prediction sections that can run across
 * pages. BuildMatchingRow and RenderPredictions each create a Matrimony object, and in "MixMode"
 * they stop without drawing unless its LeoStarEvaluationData check passes. Prediction text moves
 * through the shared GlobalFunction.gPredictionText: each option's text is trimmed, has partner
 * names filled in by ReplaceNamePlaceholders, has its Vashya blocks resolved by
 * ResolveVashyaConditions for the first option only, and is then fitted line by line into
 * PredictionBlock. ReplaceNamePlaceholders writes default names back into GlobalFunction.MaleSet
 * and FemaleSet, and RenderPredictions uses the SmallFontSize2 field that BuildMatchingRow sets.
 */
namespace Horoscope
{
    using DallaRa;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;

    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Builds one centred text line giving each partner's Mars status and the overall match
        /// verdict, and adds it to Page inside a Viewbox so it fits the given box. It draws nothing
        /// when the "MixMode" check fails.
        /// </summary>
        private void BuildMatchingRow(double left, double right, double top, double bottom, double width, double height)
        {
            this.BaseOffset = 0;
            // ComputeScale must run first, because the margin scaling and the ScaleX, ScaleY,
            // WidthScale and HeightScale values below depend on it.
            this.ComputeScale(width, height);
            double marginLeft = this.ScaleHorizontal(left);
            double marginTop = this.ScaleVertical(top);
            double scale = this.ScaleX;
            // The scale is the smaller of ScaleX and ScaleY, so fonts never grow past the ScaleY
            // limit.
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }
            // The cast truncates. For example, BaseSize 10, Padding 2 and scale 0.9 give 12 * 0.9
            // = 10.8, which becomes 10.
            this.SmallFontSize2 = (int) ((this.BaseSize + this.Padding) * scale);
            if (this.ChartType == 0)
            {
                this.CellFontSize = (int) ((this.BaseSize + this.Padding) * scale);
            }
            else
            {
                // Charts other than type 0 get a cell font 3 points smaller before scaling. With
                // the numbers above, (10 - 3 + 2) * 0.9 = 8.1 becomes 8.
                this.CellFontSize = (int) ((this.BaseSize - 3.0 + this.Padding) * scale);
            }
            // The nesting is Page, then grid, then the Viewbox element, then the horizontal panel,
            // then the one-column table, then the TextBlock. The Viewbox shrinks or grows the text
            // to fill grid's scaled size.
            Grid table = new Grid();
            table.ColumnDefinitions.Add(new ColumnDefinition());
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            // row starts at -1 so that the single increment before the TextBlock is placed puts it
            // in row 0.
            int row = -1;
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox element = new Viewbox();
            // Only left and top are scaled. The right and bottom margins are used as passed.
            grid.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            grid.Width = width * this.WidthScale;
            grid.Height = height * this.HeightScale;
            grid.HorizontalAlignment = HorizontalAlignment.Center;
            Grid.SetRow(element, 0);
            Grid.SetColumn(element, 0);
            // Every out and ref target is initialised so that it can be passed by ref. Of the
            // results, the code below reads only manglikResult, maleMarsHouse, femaleMarsHouse,
            // maleMarsHouseAlt and femaleMarsHouseAlt.
            float manglikScore = 0f;
            short detail01 = 0;
            byte[] bytes02 = null;
            short detail03 = 0;
            byte[] bytes04 = null;
            short maleMarsHouse = 0;
            short detail06 = 0;
            short femaleMarsHouse = 0;
            short detail08 = 0;
            short maleMarsHouseAlt = 0;
            short detail10 = 0;
            short detail11 = 0;
            short detail12 = 0;
            short femaleMarsHouseAlt = 0;
            short detail14 = 0;
            short detail15 = 0;
            short detail16 = 0;
            short detail17 = 0;
            short detail18 = 0;
            short detail19 = 0;
            short detail20 = 0;
            short detail21 = 0;
            short detail22 = 0;
            short detail23 = 0;
            short detail24 = 0;
            short detail25 = 0;
            short detail26 = 0;
            short detail27 = 0;
            short detail28 = 0;
            short detail29 = 0;
            short detail30 = 0;
            short detail31 = 0;
            short detail32 = 0;
            short detail33 = 0;
            short detail34 = 0;
            short detail35 = 0;
            short detail36 = 0;
            short detail37 = 0;
            short detail38 = 0;
            short detail39 = 0;
            short detail40 = 0;
            short detail41 = 0;
            short detail42 = 0;
            short detail43 = 0;
            short detail44 = 0;
            short detail45 = 0;
            short[] values46 = new short[13];
            short[] values47 = new short[13];
            short detail48 = 0;
            short detail49 = 0;
            Matrimony matrimony = new Matrimony();
            // When LeoStarEvaluationData returns false or throws, the method returns before
            // anything is added to Page. An exception is treated the same as false.
            if (GlobalState.CalculationMode == "MixMode")
            {
                bool blocked = true;
                try
                {
                    if (matrimony.LeoStarEvaluationData())
                    {
                        blocked = false;
                    }
                }
                catch (Exception)
                {
                    blocked = true;
                }
                if (blocked)
                {
                    return;
                }
            }
            // The returned short picks the verdict wording: 0 selects segment 7 of
            // "PrnMAshtakootStr", and any other value selects segment 8.
            short manglikResult = matrimony.CallManglikMatchingPrediction(out manglikScore, out detail01, out bytes02, out detail03, out bytes04, ref maleMarsHouse, ref detail06, ref femaleMarsHouse, ref detail08, ref maleMarsHouseAlt, ref detail10, ref detail11, ref detail12, ref femaleMarsHouseAlt, ref detail14, ref detail15, ref detail16, ref detail17, ref detail18, ref detail19, ref detail20, ref detail21, ref detail22, ref detail23, ref detail24, ref detail25, ref detail26, ref detail27, ref detail28, ref detail29, ref detail30, ref detail31, ref detail32, ref detail33, ref detail34, ref detail35, ref detail36, ref detail37, ref detail38, ref detail39, ref detail40, ref detail41, ref detail42, ref detail43, ref detail44, ref detail45, ref values46, ref values47, ref detail48, ref detail49);
            // yesNoWords[0] is the "yes" word and yesNoWords[1] is the "no" word, used for Mars
            // status.
            string[] yesNoWords = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroYesNoNm"), ref this.LanguageResources);
            // The text is assembled as segment 4, male answer, segment 5, female answer, segment 6
            // and verdict, joined by single spaces.
            string answer = "";
            string text = "";
            // In style 0, a partner is marked afflicted when their Mars house is 1, 4, 7, 8 or 12.
            // For example, house 7 gives yesNoWords[0] and house 3 gives yesNoWords[1].
            if (GlobalFunction.ActiveSet.OptMatchingStyle == 0)
            {
                if (((maleMarsHouse != 1) && (maleMarsHouse != 4)) && ((maleMarsHouse != 7) && ((maleMarsHouse != 8) && (maleMarsHouse != 12))))
                {
                    answer = yesNoWords[1];
                }
                else
                {
                    answer = yesNoWords[0];
                }
                // "PrnMAshtakootStr" is expanded again on every use. ExpandTemplateSegments must
                // yield at least nine segments, or the indexing up to [8] throws.
                text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMAshtakootStr"), ref this.LanguageResources)[4] + " " + answer;
                if (((femaleMarsHouse != 1) && (femaleMarsHouse != 4)) && ((femaleMarsHouse != 7) && ((femaleMarsHouse != 8) && (femaleMarsHouse != 12))))
                {
                    answer = yesNoWords[1];
                }
                else
                {
                    answer = yesNoWords[0];
                }
                text = text + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMAshtakootStr"), ref this.LanguageResources)[5] + " " + answer;
                // Only manglikResult decides the verdict. The Mars answers only change the
                // displayed yes/no words.
                if (manglikResult == 0)
                {
                    answer = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMAshtakootStr"), ref this.LanguageResources)[7];
                }
                else
                {
                    answer = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMAshtakootStr"), ref this.LanguageResources)[8];
                }
                text = text + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMAshtakootStr"), ref this.LanguageResources)[6] + " " + answer;
            }
            else if (GlobalFunction.ActiveSet.OptMatchingStyle != 0)
            {
                // Across these four branches, the male answer is yesNoWords[0] exactly when
                // maleMarsHouseAlt is 1, 4, 7, 8 or 12, whatever maleMarsHouse holds. For example,
                // house 3 with alt 7 gives yes, and house 7 with alt 3 gives no.
                if ((((((maleMarsHouse == 1) || (maleMarsHouse == 4)) || (maleMarsHouse == 7)) || (maleMarsHouse == 8)) || (maleMarsHouse == 12)) && ((((maleMarsHouseAlt == 1) || (maleMarsHouseAlt == 4)) || (maleMarsHouseAlt == 7)) || ((maleMarsHouseAlt == 8) || (maleMarsHouseAlt == 12))))
                {
                    answer = yesNoWords[0];
                }
                else if ((((((maleMarsHouseAlt == 1) || (maleMarsHouseAlt == 4)) || (maleMarsHouseAlt == 7)) || (maleMarsHouseAlt == 8)) || (maleMarsHouseAlt == 12)) && ((((maleMarsHouse == 1) || (maleMarsHouse == 4)) || (maleMarsHouse == 7)) || ((maleMarsHouse == 8) || (maleMarsHouse == 12))))
                {
                    answer = yesNoWords[0];
                }
                else if (((((maleMarsHouseAlt == 1) || (maleMarsHouseAlt == 4)) || (maleMarsHouseAlt == 7)) || (maleMarsHouseAlt == 8)) || (maleMarsHouseAlt == 12))
                {
                    answer = yesNoWords[0];
                }
                else
                {
                    answer = yesNoWords[1];
                }
                text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMAshtakootStr"), ref this.LanguageResources)[4] + " " + answer;
                // The female answer follows the same outcome: yesNoWords[0] exactly when
                // femaleMarsHouseAlt is 1, 4, 7, 8 or 12. For example, femaleMarsHouse 12 with alt
                // 2 gives yesNoWords[1].
                if (((femaleMarsHouse != 1) && (femaleMarsHouse != 4)) && ((femaleMarsHouse != 7) && ((femaleMarsHouse != 8) && (femaleMarsHouse != 12))))
                {
                    if (((femaleMarsHouseAlt != 1) && (femaleMarsHouseAlt != 4)) && ((femaleMarsHouseAlt != 7) && ((femaleMarsHouseAlt != 8) && (femaleMarsHouseAlt != 12))))
                    {
                        answer = yesNoWords[1];
                    }
                    else
                    {
                        answer = yesNoWords[0];
                    }
                }
                else if (((femaleMarsHouseAlt != 1) && (femaleMarsHouseAlt != 4)) && ((femaleMarsHouseAlt != 7) && ((femaleMarsHouseAlt != 8) && (femaleMarsHouseAlt != 12))))
                {
                    answer = yesNoWords[1];
                }
                else
                {
                    answer = yesNoWords[0];
                }
                text = text + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMAshtakootStr"), ref this.LanguageResources)[5] + " " + answer;
                if (manglikResult == 0)
                {
                    answer = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMAshtakootStr"), ref this.LanguageResources)[7];
                }
                else
                {
                    answer = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMAshtakootStr"), ref this.LanguageResources)[8];
                }
                text = text + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMAshtakootStr"), ref this.LanguageResources)[6] + " " + answer;
            }
            // A row is added to table for the one TextBlock. row becomes 0 here.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            TextBlock child = new TextBlock {
                FontSize = this.SmallFontSize2,
                FontFamily = this.Fonts.TextFamily01,
                FontWeight = this.GetFontWeight(this.Fonts.TextStyle01),
                FontStyle = this.GetFontStyle(this.Fonts.TextStyle01),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25),
                Text = text
            };
            Grid.SetRow(child, row);
            Grid.SetColumn(child, 0);
            table.Children.Add(child);
            panel.Children.Add(table);
            element.Child = panel;
            grid.Children.Add(element);
            // The grid is appended to Page, so each call adds another row on top of whatever is
            // already there.
            this.Page.Children.Add(grid);
        }

        /// <summary>
        /// Draws the "Matching1" header centred in the given box. It passes 0 as the last
        /// GetTable_Header argument, where RenderPredictions passes 1 or 2, and it uses
        /// TextFamily09 from a freshly loaded font scheme rather than this.Fonts.
        /// </summary>
        private void BuildHeaderSection(double left, double right, double top, double bottom, double width, double height)
        {
            string tableHeader = GlobalFunction.GetTable_Header("Matching1", this.ChartType, 0);
            ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
            this.AddCenteredText(fonts.TextFamily09, tableHeader, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Lays out the six matching-prediction sections one after another in PredictionBlock. A
        /// section's text moves to a new page through FinishPageAndStart whenever it does not fit.
        /// If TryPrintEditedPrediction handles the output, nothing else is drawn.
        /// </summary>
        private void RenderPredictions(double left, double right, double top, double bottom, double width, double height)
        {
            // CurrentKey is recorded only once, even when this runs again for the same key.
            if (!this.RenderedKeys.Contains(this.CurrentKey))
            {
                this.RenderedKeys.Add(this.CurrentKey);
            }
            // A true result means edited text was printed instead. The generated predictions below
            // are then skipped entirely.
            if (!this.TryPrintEditedPrediction(left, right, top, bottom, width, height))
            {
                int consumed = 0;
                // HeaderTexts is set before SetupColumnLayout and ResetMeasure, which run before
                // any text is measured.
                this.HeaderTexts = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("MatchingPredOptNm"), ref this.LanguageResources);
                this.SetupColumnLayout(left, right, top, bottom, width, height);
                this.ResetMeasure();
                Matrimony matrimony = new Matrimony();
                // This uses the same "MixMode" guard as BuildMatchingRow. On failure, nothing is
                // attached to Page, although HeaderTexts has already been changed and the layout
                // set up.
                if (GlobalState.CalculationMode == "MixMode")
                {
                    bool blocked = true;
                    try
                    {
                        if (matrimony.LeoStarEvaluationData())
                        {
                            blocked = false;
                        }
                    }
                    catch (Exception)
                    {
                        blocked = true;
                    }
                    if (blocked)
                    {
                        return;
                    }
                }
                string remaining = "";
                // SectionStack and PredictionBlock are replaced on each call, so earlier content
                // is no longer referenced by these fields. All six sections share this one
                // PredictionBlock.
                this.SectionStack = new StackPanel();
                this.PredictionBlock = new TextBlock();
                this.PredictionBlock.Height = this.BlockHeight2;
                this.PredictionBlock.Width = this.ContentPanel.Width;
                this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
                this.PredictionBlock.TextAlignment = TextAlignment.Justify;
                this.PredictionBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle11);
                this.PredictionBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle11);
                string strPdkaTitle;
                string bolTitle = "";
                // penSum is reset to 1 on every pass. Only option 5 raises it to 2, which gives a
                // second header for "Matching5".
                byte penSum = 1;
                for (byte option = 0; option < 6; option++)
                {
                    // Each pass works on GlobalFunction.gPredictionText as it stands after
                    // GetMatchingPred for that option.
                    matrimony.GetMatchingPred((short) option, this.ChartType);
                    ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
                    // Only values 1 and 2 choose a font. Any other value keeps whatever
                    // PredictionFont already holds.
                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        this.PredictionFont = fonts.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        this.PredictionFont = fonts.TextFamily16;
                    }
                    // Only one trailing line break is removed. "x\r\n\r\n" becomes "x\r\n".
                    if (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    // One space before each line break is dropped. "a \r\nb" becomes "a\r\nb", and
                    // two spaces leave one behind.
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace(" \r\n", "\r\n");
                    GlobalFunction.gPredictionText = this.ReplaceNamePlaceholders(GlobalFunction.gPredictionText);
                    penSum = 1;
                    // Options map to header keys 0→Matching1, 1→Matching3, 2→Matching2,
                    // 3→Matching4, and 4 and 5→Matching5. Only option 0 has Vashya conditions
                    // resolved.
                    switch (option)
                    {
                        case 0:
                            bolTitle = "Matching1";
                            GlobalFunction.gPredictionText = this.ResolveVashyaConditions(GlobalFunction.gPredictionText);
                            break;

                        case 1:
                            bolTitle = "Matching3";
                            break;

                        case 2:
                            bolTitle = "Matching2";
                            break;

                        case 3:
                            bolTitle = "Matching4";
                            break;

                        case 4:
                            bolTitle = "Matching5";
                            break;

                        case 5:
                            bolTitle = "Matching5";
                            penSum = 2;
                            break;
                    }
                    // strPdkaTitle holds the header here. Further down it is reused for each
                    // fitted piece of text.
                    strPdkaTitle = GlobalFunction.GetTable_Header(bolTitle, this.ChartType, penSum);
                    this.AddCenteredSection(strPdkaTitle, width * this.ScaleX, fonts.TextFamily04, left, top, width, height);
                    string phaldeepikaText = GlobalFunction.gPredictionText;
                    string[] separator = new string[] { "\r\n" };
                    // StringSplitOptions.None keeps empty entries, so blank lines in the
                    // prediction survive as empty strings.
                    string[] predictionLines = phaldeepikaText.Split(separator, StringSplitOptions.None);
                    for (int index = 0; index < predictionLines.Length; index++)
                    {
                        remaining = predictionLines[index];
                        // An empty line is skipped only while OverflowState is 0. Otherwise it is
                        // kept and counted in EmptyLineCount.
                        if ((this.OverflowState != 0) || !(predictionLines[index] == ""))
                        {
                            if (remaining.Length == 0)
                            {
                                this.EmptyLineCount++;
                            }
                            // Each pass fits as much of remaining as the current block allows. It
                            // then starts a new page and continues with the rest until the line is
                            // used up.
                            do
                            {
                                if (remaining.Length > 0)
                                {
                                    // AppendFittedLine returns through strPdkaTitle the part of
                                    // the line that fits, and updates OverflowState. An empty
                                    // remaining skips this call and lays out an empty piece.
                                    this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, remaining + "\r\n", this.LineSpacing2, out strPdkaTitle, ref this.OverflowState, predictionLines.Length);
                                }
                                else
                                {
                                    strPdkaTitle = "";
                                }
                                // The "\r\n" added for measuring is removed again before layout.
                                if (strPdkaTitle.EndsWith("\r\n"))
                                {
                                    strPdkaTitle = strPdkaTitle.Substring(0, strPdkaTitle.Length - 2);
                                }
                                string fontsource = this.PredictionFont.Source;
                                // The font size is the SmallFontSize2 field, which
                                // BuildMatchingRow sets from the current scale.
                                int fontsize = this.SmallFontSize2;
                                double valHeight = this.LineSpacing * this.FontScale;
                                string[] replaceText = new string[] { GlobalFunction.MaleSet.Name, GlobalFunction.FemaleSet.Name };
                                // WrapJustifiedText lays out the fitted text, highlighting both partner names,
                                // and returns how many characters it used. Those characters are
                                // cut from remaining.
                                consumed = TextLayout.WrapJustifiedText(strPdkaTitle, fontsource, fontsize, valHeight, replaceText, this.Fonts.TextFamily25.Source, GlobalState.DefaultScheme.ThemeColor03, GlobalState.DefaultScheme.ThemeColor27, this.ChartType, this.PredictionBlock);
                                remaining = remaining.Substring(consumed);
                                // The loop stops once the line is used up, unless OverflowState is
                                // 100 and more lines follow. In that case FinishPageAndStart runs
                                // first, and then the while test ends the loop, so a page break
                                // follows the line.
                                if ((remaining.Length <= 0) && ((this.OverflowState != 100) || (index >= (predictionLines.Length - 1))))
                                {
                                    break;
                                }
                                // This is reached only when text remains or when the overflow case
                                // above applies. The rest of the line continues on the fresh page.
                                this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
                            }
                            while (remaining.Length > 0);
                        }
                    }
                    // After each section, an empty TextBlock half a line high is added as spacing,
                    // and EmptyLineCount counts it.
                    this.EmptyLineCount++;
                    strPdkaTitle = "";
                    TextBlock block = new TextBlock {
                        FontSize = 6.0 * this.FontScale,
                        Text = strPdkaTitle,
                        LineHeight = (this.LineSpacing * this.FontScale) / 2.0,
                        Width = this.ContentPanel.Width
                    };
                    this.PredictionBlock.Inlines.Add(block);
                }
                // PredictionBlock, SectionStack and ContentPanel are attached only after all six
                // sections have been laid out.
                this.SectionStack.Children.Add(this.PredictionBlock);
                this.ContentPanel.Children.Add(this.SectionStack);
                this.Page.Children.Add(this.ContentPanel);
            }
        }

        /// <summary>
        /// Replaces the partner-name placeholders in text with the current partner names. Each
        /// "&lt;Name.2&gt;" style tag takes FemaleSet.Name and each "&lt;Name.1&gt;" style tag
        /// takes MaleSet.Name.
        /// </summary>
        private string ReplaceNamePlaceholders(string text)
        {
            // A blank name is replaced by a title in the shared set itself, so later readers see
            // it too, including the highlight names used in RenderPredictions. FemaleSet gets
            // "Ms." when Sex is 1 and "Mr." otherwise.
            if (GlobalFunction.FemaleSet.Name.Trim() == "")
            {
                if (GlobalFunction.FemaleSet.Sex == 1)
                {
                    GlobalFunction.FemaleSet.Name = "Ms.";
                }
                else
                {
                    GlobalFunction.FemaleSet.Name = "Mr.";
                }
            }
            // Replace is case-sensitive, so only these four spellings per partner are filled. A
            // tag such as "<name.2>" stays in the text.
            text = text.Replace("<Name.2>", GlobalFunction.FemaleSet.Name);
            text = text.Replace("<NAME.2>", GlobalFunction.FemaleSet.Name);
            text = text.Replace("<Name. 2>", GlobalFunction.FemaleSet.Name);
            text = text.Replace("<NAME. 2>", GlobalFunction.FemaleSet.Name);
            if (GlobalFunction.MaleSet.Name.Trim() == "")
            {
                // For MaleSet, Sex 0 gives "Mr." and any other value gives "Ms.".
                if (GlobalFunction.MaleSet.Sex == 0)
                {
                    GlobalFunction.MaleSet.Name = "Mr.";
                }
                else
                {
                    GlobalFunction.MaleSet.Name = "Ms.";
                }
            }
            text = text.Replace("<Name.1>", GlobalFunction.MaleSet.Name);
            text = text.Replace("<NAME.1>", GlobalFunction.MaleSet.Name);
            text = text.Replace("<Name. 1>", GlobalFunction.MaleSet.Name);
            text = text.Replace("<NAME. 1>", GlobalFunction.MaleSet.Name);
            return text;
        }

        /// <summary>
        /// Keeps only the branch of the "&lt;IF(MVASHYA=1)&gt;…&lt;ELSE&gt;…&lt;ENDIF&gt;" blocks
        /// in text that matches the partners' values, and drops the tags. The values are
        /// MaleSet.MaleArr[6] and MaleSet.FemaleArr[6] (9 or 10) and their [1] flags. Text is
        /// returned unchanged for chart type 7, or when neither value is 9 and they are not both
        /// 10.
        /// </summary>
        private string ResolveVashyaConditions(string text)
        {
            string result = text;
            int partStart = 0;
            int partEnd = 0;
            if (this.ChartType == 7)
            {
                return result;
            }
            // Within this test, the three inner branches cover every remaining case: male 9 alone,
            // female 9 alone, or both values in {9, 10}.
            if ((GlobalFunction.MaleSet.MaleArr[6] == 9) || (GlobalFunction.MaleSet.FemaleArr[6] == 9) || ((GlobalFunction.MaleSet.MaleArr[6] == 10) && (GlobalFunction.MaleSet.FemaleArr[6] == 10)))
            {
                // Male 9 and female neither 9 nor 10: only the MVASHYA block is resolved, chosen
                // by MaleArr[1].
                if (((GlobalFunction.MaleSet.MaleArr[6] == 9) && (GlobalFunction.MaleSet.FemaleArr[6] != 10)) && (GlobalFunction.MaleSet.FemaleArr[6] != 9))
                {
                    if (GlobalFunction.MaleSet.MaleArr[1] == 1L)
                    {
                        // With MaleArr[1] == 1, "A<IF(MVASHYA=1)>B<ELSE>C<ENDIF>D" becomes "ABD".
                        // The first "<ELSE>" and first "<ENDIF>" in the whole text are used, and a
                        // missing tag makes IndexOf return -1, so Substring throws.
                        partStart = text.IndexOf("<IF(MVASHYA=1)>");
                        result = text.Substring(0, partStart);
                        // 15 is the length of "<IF(MVASHYA=1)>", so partStart now points at the first
                        // character of the IF part.
                        partStart += 15;
                        partEnd = text.IndexOf("<ELSE>");
                        result = result + text.Substring(partStart, partEnd - partStart);
                        partEnd = text.IndexOf("<ENDIF>");
                        result = result + text.Substring(partEnd + 7);
                    }
                    else
                    {
                        // This is the ELSE choice. The same example gives "ACD", because 6 skips
                        // "<ELSE>" and 7 skips "<ENDIF>".
                        partStart = text.IndexOf("<IF(MVASHYA=1)>");
                        result = text.Substring(0, partStart);
                        partStart = text.IndexOf("<ELSE>") + 6;
                        partEnd = text.IndexOf("<ENDIF>");
                        result = result + text.Substring(partStart, partEnd - partStart);
                        result = result + text.Substring(partEnd + 7);
                    }
                }
                else if (((GlobalFunction.MaleSet.FemaleArr[6] == 9) && (GlobalFunction.MaleSet.MaleArr[6] != 10)) && (GlobalFunction.MaleSet.MaleArr[6] != 9))
                {
                    if (GlobalFunction.MaleSet.FemaleArr[1] == 1L)
                    {
                        partStart = text.IndexOf("<IF(FVASHYA=1)>");
                        result = text.Substring(0, partStart);
                        partStart += 15;
                        partEnd = text.IndexOf("<ELSE>");
                        result = result + text.Substring(partStart, partEnd - partStart);
                        partEnd = text.IndexOf("<ENDIF>");
                        result = result + text.Substring(partEnd + 7);
                    }
                    else
                    {
                        partStart = text.IndexOf("<IF(FVASHYA=1)>");
                        result = text.Substring(0, partStart);
                        partStart = text.IndexOf("<ELSE>") + 6;
                        partEnd = text.IndexOf("<ENDIF>");
                        result = result + text.Substring(partStart, partEnd - partStart);
                        result = result + text.Substring(partEnd + 7);
                    }
                }
                else if ((((GlobalFunction.MaleSet.MaleArr[6] == 9) && ((GlobalFunction.MaleSet.FemaleArr[6] == 10) || (GlobalFunction.MaleSet.FemaleArr[6] == 9))) || ((GlobalFunction.MaleSet.FemaleArr[6] == 9) && ((GlobalFunction.MaleSet.MaleArr[6] == 10) || (GlobalFunction.MaleSet.MaleArr[6] == 9)))) || ((GlobalFunction.MaleSet.FemaleArr[6] == 10) && (GlobalFunction.MaleSet.MaleArr[6] == 10)))
                {
                    // Both values are in {9, 10}. The text must contain the combined
                    // "<IF(MVASHYA=1)> <IF(FVASHYA=1)>" marker, and each branch first cuts text to
                    // just after it.
                    if (GlobalFunction.MaleSet.MaleArr[1] == 1L)
                    {
                        if (GlobalFunction.MaleSet.FemaleArr[1] == 1L)
                        {
                            // 0x1f is 31, the length of the combined marker: 15 + 1 space + 15.
                            // With both flags 1, the kept part runs from the marker to the first
                            // "<ELSE>", and then everything after "<ENDIF><ENDIF>" (14 characters)
                            // is appended.
                            partStart = text.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                            result = text.Substring(0, partStart);
                            text = text.Substring(partStart + 0x1f);
                            partEnd = text.IndexOf("<ELSE>");
                            result = result + text.Substring(0, partEnd);
                            text = text.Substring(partEnd + 6);
                            partEnd = text.IndexOf("<ENDIF><ENDIF>");
                            result = result + text.Substring(partEnd + 14);
                        }
                        else
                        {
                            // Male flag 1 and female flag not 1: the part between the first
                            // "<ELSE>" and the following "<ENDIF>" after the marker is kept.
                            partStart = text.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                            result = text.Substring(0, partStart);
                            text = text.Substring(partStart + 0x1f);
                            partStart = text.IndexOf("<ELSE>") + 6;
                            partEnd = text.IndexOf("<ENDIF>");
                            result = result + text.Substring(partStart, partEnd - partStart);
                            text = text.Substring(partEnd - partStart + 7);
                            partEnd = text.IndexOf("<ENDIF><ENDIF>");
                            result = result + text.Substring(partEnd + 14);
                        }
                    }
                    else if (GlobalFunction.MaleSet.FemaleArr[1] == 1L)
                    {
                        // Male flag not 1 and female flag 1: this needs a second "<IF(FVASHYA=1)>"
                        // after the combined marker. The text from just past it up to the next
                        // "<ELSE>" is kept.
                        partStart = text.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                        result = text.Substring(0, partStart);
                        text = text.Substring(partStart + 0x1f);
                        partStart = text.IndexOf("<IF(FVASHYA=1)>");
                        text = text.Substring(partStart + 15);
                        partEnd = text.IndexOf("<ELSE>");
                        result = result + text.Substring(0, partEnd);
                        text = text.Substring(partEnd + 6);
                        partEnd = text.IndexOf("<ENDIF><ENDIF>");
                        result = result + text.Substring(partEnd + 14);
                    }
                    else
                    {
                        // Neither flag is 1: after the second "<IF(FVASHYA=1)>", the part between
                        // its "<ELSE>" and "<ENDIF><ENDIF>" is kept, followed by the text after
                        // them.
                        partStart = text.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                        result = text.Substring(0, partStart);
                        text = text.Substring(partStart + 0x1f);
                        partStart = text.IndexOf("<IF(FVASHYA=1)>");
                        text = text.Substring(partStart + 15);
                        partStart = text.IndexOf("<ELSE>") + 6;
                        partEnd = text.IndexOf("<ENDIF><ENDIF>");
                        result = result + text.Substring(partStart, partEnd - partStart);
                        result = result + text.Substring(partEnd + 14);
                    }
                }
            }
            // Resolved text, or the original text when no branch applied.
            return result;
        }
    }
}

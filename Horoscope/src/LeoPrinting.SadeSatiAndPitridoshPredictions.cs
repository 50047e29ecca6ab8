/*
 * Lays out the text of two printed report pages for the LeoPrinting control: a Sadesati page and a
 * Pitridosh page, plus a centered Pitridosh heading. Both page builders follow one path.
 * Prediction text is placed in the shared GlobalFunction.gPredictionText, stripped of trailing
 * CRLFs and split into lines. Each line then goes through AppendFittedLine and a measuring call
 * that reports how many characters fit, and whatever does not fit goes to a fresh page through
 * FinishPageAndStart. Instance state such as OverflowState, EmptyLineCount, PredictionFont,
 * PredictionBlock, SectionStack and ContentPanel is shared between these steps.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using System.Data;
using System.Windows.Annotations;
using System.Windows.Annotations.Storage;

using DallaRa;

using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
	{
        /// <summary>
        /// Builds the Sadesati page in three stages: an opening text, then three numbered cycles
        /// with five table rows each, and finally a closing section. All text is appended to one
        /// PredictionBlock, and page breaks happen inside the wrapping loops.
        /// </summary>
        private void BuildSadesatiPage(double l, double t, double b, double h, double fontSzPct, double maxY)
        {
            // i is reused: it first holds character counts from the measuring call, then serves as
            // the cycle index in the loop over the three cycles.
            int i, j, k;

            SetupColumnLayout(l, t, b, h, fontSzPct, maxY);

            i = 0;

            ResetMeasure();

            // A fresh StackPanel and TextBlock are made on every call, so text from an earlier
            // page build is never carried over into this one.
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new TextBlock();

            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;

            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            // The block's own font settings come from Fonts, while PredictionFont, chosen below,
            // is only what the measuring call uses to decide how much text fits.
            PredictionBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            int i1, i2, i4;
            string dispStr = "", val = "";
            string[] line, line2, line3, line4;
            DallaRa.Remedies rmkCls = new DallaRa.Remedies();
            // The table's rows 1 through 5 are read by the cycle loop below, so it must hold at
            // least six rows or the row indexing throws.
            DataTable dt = rmkCls.CallFillSadeSati();

            // A call with all-zero arguments produces the opening text of the page, which the
            // following lines read back from GlobalFunction.gPredictionText.
            rmkCls.CallSadesatiPrediction(0, 0, 0, 0, ChartType);
            while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

            ThemePalette fntNameCls = default(ThemePalette);
            fntNameCls = GlobalState.LoadFontSchemeWithCount();
            // PredictionFont is only changed when PredictionFontFamily is 1 or 2. For any other
            // value it keeps whatever an earlier build left in it.
            if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = fntNameCls.TextFamily11;
            else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = fntNameCls.TextFamily16;

            // Trailing CRLFs were stripped first, so the split yields no empty trailing entries.
            // Interior blank lines stay as empty strings so that paragraph gaps survive.
            line = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            for (j = 0; j < line.Length; j++)
            {
                val = line[j];

                // While OverflowState is 0, blank lines are dropped entirely. Otherwise they are
                // kept and counted in EmptyLineCount.
                if (OverflowState == 0 && line[j] == "") continue;

                if (val.Length == 0) EmptyLineCount++;
                // Each pass places as much of val as fits in the current page. If text remains, it
                // starts a new page and places the remainder there. An empty line still makes one
                // pass with an empty dispStr.
                do
                {
                    if (val.Length > 0) AppendFittedLine(fontSzPct * ScaleX, BlockHeight2, val + "\r\n", LineSpacing2, out dispStr, ref OverflowState, line.Length);
                    else dispStr = "";

                    // The return value is the number of characters of val that were placed. For
                    // example, a 300-character line of which 180 fit returns 180, and the
                    // remaining 120 carry into the next pass.
                    i = TextLayout.MeasureNonMCLText_fontWidth(dispStr, val, PredictionFont.Source, SmallFontSize2, (LineSpacing * FontScale), GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                    val = val.Substring(i);

                    // The loop stops once the line is used up, unless OverflowState is 100 and
                    // this is not the last line. In that case a new page is started even though
                    // the line is done.
                    if (val.Length <= 0 && (OverflowState != 100 || j >= line.Length - 1)) break;

                    FinishPageAndStart(l, 0, b, 0, fontSzPct, maxY);

                } while (val.Length > 0);
            }

            // An empty TextBlock with a 6-point font scaled by FontScale and half the normal line
            // height is added inline as a small vertical gap after the opening text. The same
            // spacer pattern recurs after each section below.
            EmptyLineCount++;

            dispStr = "";
            TextBlock _t2 = new TextBlock();

            _t2.FontSize = 6 * FontScale;

            _t2.Text = dispStr;
            _t2.LineHeight = LineSpacing * FontScale / 2;

            _t2.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(_t2);

            string cycleName = "";

            int cycleNo = 1;
            int cycleTime = 1;
            int transit_Num = 0;

            // Runs once per cycle. i selects the roman-numeral prefix of the table columns, so i =
            // 1 gives "II" and reads columns such as "IICycleFromDate".
            for (i = 0; i < 3; i++)
            {
                if (i == 0)
                    cycleName = "I";
                else if (i == 1)
                    cycleName = "II";
                else
                    cycleName = "III";

                cycleTime = i + 1;

                // The header id runs 1 to 3 for the three cycles. Id 4 is used for the closing
                // section after the loop.
                dispStr = GlobalFunction.GetTable_Header("Sadesati_Prediction", ChartType, (byte)(i + 1));
                ThemePalette fntName6 = default(ThemePalette);
                fntName6 = GlobalState.LoadFontSchemeWithCount();
                AddHeadingBlock(dispStr, fontSzPct * ScaleX, fntName6.TextFamily04, l, b, fontSzPct, maxY);

                for (k = 1; k <= 5; k++)
                {
                    // Each row's TypeOfSadesati value picks the note heading shown for that row.
                    transit_Num = Convert.ToInt32(dt.Rows[k]["TypeOfSadesati"].ToString());

                    dispStr = GlobalFunction.GetTable_Notes("Sadesati_Prediction", ChartType, (byte)transit_Num);
                    ThemePalette fntName7 = default(ThemePalette);
                    fntName7 = GlobalState.LoadFontSchemeWithCount();
                    AddCenteredSection(dispStr, fontSzPct * ScaleX, fntName7.TextFamily04, l, b, fontSzPct, maxY);

                    //Sadesati_Prediction
                    if (dt.Rows[k][cycleName + "CycleToDate1"].ToString() == "0") cycleNo = 1;
                    else if (dt.Rows[k][cycleName + "CycleToDate2"].ToString() == "0") cycleNo = 2;
                    else cycleNo = 3;

                    // cycleNo comes from the date columns just above. It is 1 if this cycle's
                    // CycleToDate1 reads "0", else 2 if CycleToDate2 reads "0", else 3. For
                    // example, "IICycleToDate1" = "0" gives 1. The call's text is then filled in
                    // through the placeholder replacements below.
                    rmkCls.CallSadesatiPrediction(0, 0, 0, (byte)cycleNo, ChartType);
                    // Each date placeholder is replaced with the matching cycle-prefixed column,
                    // with "/" swapped for DateSeparator.
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<FromDate>", (dt.Rows[k][cycleName + "CycleFromDate"].ToString().Replace("/", DateSeparator)));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<FromDate1>", (dt.Rows[k][cycleName + "CycleFromDate1"].ToString().Replace("/", DateSeparator)));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<FromDate2>", (dt.Rows[k][cycleName + "CycleFromDate2"].ToString().Replace("/", DateSeparator)));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<ToDate>", (dt.Rows[k][cycleName + "CycleToDate"].ToString().Replace("/", DateSeparator)));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<ToDate1>", (dt.Rows[k][cycleName + "CycleToDate1"].ToString().Replace("/", DateSeparator)));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<ToDate2>", (dt.Rows[k][cycleName + "CycleToDate2"].ToString().Replace("/", DateSeparator)));
                    // SatRasi, HouseFromLagna and PositionFromMoonRasi are 1-based, so SatRasi 3
                    // selects RasiNames[2]. A 0 or out-of-range value makes the index throw.
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Sadesati-Sign>", RasiNames[Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) - 1]);
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Sadesati-House>", HouseNames2[Convert.ToInt32(dt.Rows[k]["HouseFromLagna"].ToString()) - 1]);
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Sadesati-Position>", HouseNames2[Convert.ToInt32(dt.Rows[k]["PositionFromMoonRasi"].ToString()) - 1]);

                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                    // The font scheme is reloaded here so that PredictionFont matches the current
                    // setting before this row's text is measured.
                    ThemePalette fntName8 = default(ThemePalette);
                    fntName8 = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = fntName8.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = fntName8.TextFamily16;

                    line2 = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                    // Same fit-and-break loop as for the opening text, applied to this row's first
                    // prediction.
                    for (i1 = 0; i1 < line2.Length; i1++)
                    {
                        val = line2[i1];
                        if (OverflowState == 0 && line2[i1] == "") continue;
                        if (val.Length == 0) EmptyLineCount++;
                        do
                        {
                            if (val.Length > 0) AppendFittedLine(fontSzPct * ScaleX, BlockHeight2, val + "\r\n", LineSpacing2, out dispStr, ref OverflowState, line2.Length);
                            else dispStr = "";

                            i1 = i1;
                            int used = TextLayout.MeasureNonMCLText_fontWidth(dispStr, val, PredictionFont.Source, SmallFontSize2, (LineSpacing * FontScale), GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            val = val.Substring(used);

                            if (val.Length <= 0 && (OverflowState != 100 || i1 >= line2.Length - 1)) break;

                            FinishPageAndStart(l, 0, b, 0, fontSzPct, maxY);
                        } while (val.Length > 0);
                    }

                    // Spacer between a row's first and second prediction.
                    EmptyLineCount++;
                    dispStr = "";
                    _t2 = new TextBlock();

                    _t2.FontSize = 6 * FontScale;

                    _t2.Text = dispStr;
                    _t2.LineHeight = LineSpacing * FontScale / 2;

                    _t2.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add(_t2);

                    if (Convert.ToInt32(dt.Rows[k]["PositionFromMoonRasi"].ToString()) == 1 || Convert.ToInt32(dt.Rows[k]["PositionFromMoonRasi"].ToString()) == 4) cycleNo = 2;
                    else if (Convert.ToInt32(dt.Rows[k]["PositionFromMoonRasi"].ToString()) == 2) cycleNo = 3;
                    else if (Convert.ToInt32(dt.Rows[k]["PositionFromMoonRasi"].ToString()) == 12 || Convert.ToInt32(dt.Rows[k]["PositionFromMoonRasi"].ToString()) == 8)
                    {
                        // Only when PositionFromMoonRasi is 12 or 8 does SatRasi decide the
                        // variant. SatRasi 1, 4, 5, 8, 9 or 12 gives 1; 2, 3, 6 or 7 gives 2; 10
                        // or 11 gives 3. For example, position 8 with SatRasi 6 gives 2.
                        if (Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 1 || Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 4 || Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 5 || Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 8 || Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 9 || Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 12)
                            cycleNo = 1;
                        else if (Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 2 || Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 3 || Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 6 || Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 7)
                            cycleNo = 2;
                        else if (Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 10 || Convert.ToInt32(dt.Rows[k]["SatRasi"].ToString()) == 11)
                            cycleNo = 3;
                    }
                    // This second call is keyed by PositionFromMoonRasi, the cycle number 1 to 3
                    // and cycleNo. Positions 1 and 4 force cycleNo 2 and position 2 forces 3. Any
                    // other position keeps the value derived from the dates above. Only FromDate
                    // and ToDate are substituted in this text.
                    rmkCls.CallSadesatiPrediction(0, (byte)Convert.ToInt32(dt.Rows[k]["PositionFromMoonRasi"].ToString()), (byte)cycleTime, (byte)cycleNo, ChartType);
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<FromDate>", (dt.Rows[k][cycleName + "CycleFromDate"].ToString().Replace("/", DateSeparator)));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<ToDate>", (dt.Rows[k][cycleName + "CycleToDate"].ToString().Replace("/", DateSeparator)));

                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                    ThemePalette fntName9 = default(ThemePalette);
                    fntName9 = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = fntName9.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = fntName9.TextFamily16;

                    // Third wrapping pass for the row, identical in behaviour to the two before
                    // it.
                    line3 = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                    for (i2 = 0; i2 < line3.Length; i2++)
                    {
                        val = line3[i2];
                        if (OverflowState == 0 && line3[i2] == "") continue;
                        if (val.Length == 0) EmptyLineCount++;
                        do
                        {
                            if (val.Length > 0) AppendFittedLine(fontSzPct * ScaleX, BlockHeight2, val + "\r\n", LineSpacing2, out dispStr, ref OverflowState, line3.Length);
                            else dispStr = "";

                            int used = TextLayout.MeasureNonMCLText_fontWidth(dispStr, val, PredictionFont.Source, SmallFontSize2, (LineSpacing * FontScale), GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            val = val.Substring(used);

                            if (val.Length <= 0 && (OverflowState != 100 || i2 >= line3.Length - 1)) break;

                            FinishPageAndStart(l, 0, b, 0, fontSzPct, maxY);
                        } while (val.Length > 0);
                    }

                    // Spacer that closes each of the five rows.
                    EmptyLineCount++;
                    dispStr = "";
                    _t2 = new TextBlock();

                    _t2.FontSize = 6 * FontScale;

                    _t2.Text = dispStr;
                    _t2.LineHeight = LineSpacing * FontScale / 2;

                    _t2.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add(_t2);

                }//For Number of Sadesati Starts

                // An extra spacer after all five rows of a cycle, separating it from the next
                // cycle's heading.
                EmptyLineCount++;
                dispStr = "";
                _t2 = new TextBlock();

                _t2.FontSize = 6 * FontScale;

                _t2.Text = dispStr;
                _t2.LineHeight = LineSpacing * FontScale / 2;

                _t2.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(_t2);

            }//Next Sadesati Cycle Loop End

            //Start Next-Next Sadesati
            dispStr = GlobalFunction.GetTable_Header("Sadesati_Prediction", ChartType, 4);
            ThemePalette fntName10 = default(ThemePalette);
            fntName10 = GlobalState.LoadFontSchemeWithCount();
            // The closing section uses a centered heading, unlike the cycle headings, which go
            // through AddHeadingBlock.
            AddCenteredSection(dispStr, fontSzPct * ScaleX, fntName10.TextFamily04, l, b, fontSzPct, maxY);
            
            // A call with 1 in the third argument and zeros elsewhere yields the closing text. No
            // placeholders are substituted in it.
            rmkCls.CallSadesatiPrediction(0, 0, 1, 0, ChartType);

            while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

            ThemePalette fntName = default(ThemePalette);
            fntName = GlobalState.LoadFontSchemeWithCount();
            if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = fntName.TextFamily11;
            else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = fntName.TextFamily16;

            line4 = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            for (i4 = 0; i4 < line4.Length; i4++)
            {
                val = line4[i4];
                if (OverflowState == 0 && line4[i4] == "") continue;
                if (val.Length == 0) EmptyLineCount++;
                do
                {
                    if (val.Length > 0) AppendFittedLine(fontSzPct * ScaleX, BlockHeight2, val + "\r\n", LineSpacing2, out dispStr, ref OverflowState, line4.Length);
                    else dispStr = "";

                    i = TextLayout.MeasureNonMCLText_fontWidth(dispStr, val, PredictionFont.Source, SmallFontSize2, (LineSpacing * FontScale), GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    val = val.Substring(i);

                    // Same break rule as above: a new page is started only while text remains, or
                    // when OverflowState is 100 and more lines follow.
                    if (val.Length <= 0 && (OverflowState != 100 || i4 >= line4.Length - 1)) break;

                    FinishPageAndStart(l, 0, b, 0, fontSzPct, maxY);

                } while (val.Length > 0);
            }

            // PredictionBlock and the stacks are attached only once, after all text has been
            // appended. Pages already finished by FinishPageAndStart were completed before this
            // point.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);

            // ContentPanel is added to this.Page only after the block and stack are in place, so
            // the final page receives the complete remaining content.
            this.Page.Children.Add(ContentPanel);

            return;
        }

        /// <summary>
        /// Places the Pitridosh header (id 0, in the language given by ChartType) as centered text
        /// using TextFamily09 of a freshly loaded font scheme.
        /// </summary>
        private void RenderPitridoshHeader(double l, double t, double b, double h, double fontSzPct, double maxY)
        {
            string dispStr = GlobalFunction.GetTable_Header("Pitridosh", ChartType, 0);
            ThemePalette fntName = default(ThemePalette);
            fntName = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(fntName.TextFamily09, dispStr, l, t, b, h, fontSzPct, maxY);
        }

        /// <summary>
        /// Builds the Pitridosh page from seven sections, each made of a left-aligned heading and
        /// its wrapped text. If an edited prediction exists it is printed instead and nothing else
        /// is built.
        /// </summary>
        private void BuildPitridoshPage(double l, double t, double b, double h, double fontSzPct, double maxY)
        {
            // CurrentKey is recorded once, even on repeated builds, and before the early return,
            // so it is marked as rendered whichever path prints it.
            if (!RenderedKeys.Contains(CurrentKey)) RenderedKeys.Add(CurrentKey);
            // When the edited text has been printed, the method returns before any layout or
            // blocks are created.
            if (TryPrintEditedPrediction(l, t, b, h, fontSzPct, maxY) == true) return;

            SetupColumnLayout(l, t, b, h, fontSzPct, maxY);

            int i = 0;
            DallaRa.Prediction prediction = new DallaRa.Prediction();

            ResetMeasure();

            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new TextBlock();

            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;

            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            string s = "";
            string[] line;
            int j, k;
            string dispStr = "", sTemp;
            ResourceManager resMngr = default(ResourceManager);
            byte indx = 0;

            // ChartType 0 or 11 selects English (index 0), 2 selects Gujarati (index 2), and any
            // other value selects Hindi (index 1). indx is then the language argument for every
            // table lookup below.
            if (ChartType == 0 || ChartType == 11)
            {
                indx = 0;
                resMngr = GlobalState.GetLanguageResourceManager("English");
            }
            else
            {
                if (ChartType == 2)
                {
                    indx = 2;
                    resMngr = GlobalState.GetLanguageResourceManager("Gujarati");
                }
                else
                {
                    indx = 1;
                    resMngr = GlobalState.GetLanguageResourceManager("Hindi");
                }
            }

            string planetMazag = GlobalFunction.GetTable_Notes("Pitridosh", indx, 8);
            string connectWord = GlobalFunction.GetTable_Notes("Pitridosh", indx, 9);
            string[] strArr = GlobalState.ExpandTemplateSegments(resMngr.GetString("AstroPlanetNm"), ref LanguageResources);
            // Entry 0 is empty, entries 1 and 2 are items 7 and 8 of the expanded planet-name
            // list, and entry 3 joins those two with connectWord. The whole array is passed to
            // GetPitridoshPrediction.
            string[] pitridoshtot = new string[] { "", strArr[7], strArr[8], strArr[7] + " " + connectWord + " " + strArr[8] };

            string[] optionArray = GlobalState.ExpandTemplateSegments(resMngr.GetString("HouseReadingOptNm"), ref resMngr);
            // Sections 1 to 7. Section 6 is generated by GetPitridoshPrediction, and every other
            // section takes its text directly from the notes table under the same id.
            for (j = 1; j < 8; j++)
            {
                if (j == 6)
                {
                    sTemp = GlobalFunction.GetTable_Header("Pitridosh", indx, (byte)j);

                    ThemePalette fntName = default(ThemePalette);
                    fntName = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = fntName.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = fntName.TextFamily16;

                    AddLeftSection(sTemp, fontSzPct * ScaleX, PredictionFont, l, b, fontSzPct, maxY);

                    // The split below reads GlobalFunction.gPredictionText, so section 6's text is
                    // whatever this call leaves there. Unlike the other sections, no trailing
                    // CRLFs are stripped from it here.
                    prediction.GetPitridoshPrediction(indx, PlanetNames, pitridoshtot, optionArray, connectWord, separatorText, planetMazag);

                    ThemePalette fntName2 = default(ThemePalette);
                    fntName2 = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = fntName2.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = fntName2.TextFamily16;
                }
                else
                {
                    sTemp = GlobalFunction.GetTable_Header("Pitridosh", indx, (byte)j);

                    ThemePalette fntName = default(ThemePalette);
                    fntName = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = fntName.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = fntName.TextFamily16;

                    AddLeftSection(sTemp, fontSzPct * ScaleX, PredictionFont, l, b, fontSzPct, maxY);

                    // The note under the section id becomes the shared prediction text, which is
                    // then trimmed and split like the Sadesati text.
                    GlobalFunction.gPredictionText = GlobalFunction.GetTable_Notes("Pitridosh", indx, (byte)j);

                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                    ThemePalette fntName2 = default(ThemePalette);
                    fntName2 = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = fntName2.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = fntName2.TextFamily16;
                }

                line = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                for (k = 0; k < line.Length; k++)
                {
                    s = line[k];

                    // As on the Sadesati page, blank lines are skipped while OverflowState is 0
                    // and are otherwise counted in EmptyLineCount.
                    if (OverflowState == 0 && line[k] == "") continue;
                    if (s.Length == 0) EmptyLineCount++;
                    // A line containing "<Shloka>" is replaced as a whole by note 6 and shown in
                    // its own TextBlock. That block uses TextFamily12 at heading size, left
                    // aligned, in ThemeColor30, rather than the prediction font.
                    if (line[k].Contains("<Shloka>"))
                    {
                        s = GlobalFunction.GetTable_Notes("Pitridosh", indx, 6);
                        do
                        {
                            if (s.Length > 0) AppendFittedLine(fontSzPct * ScaleX, BlockHeight2, s + "\r\n", LineSpacing2, out dispStr, ref OverflowState, line.Length + 9);
                            else dispStr = "";

                            while (dispStr.EndsWith("\r\n")) dispStr = dispStr.Substring(0, dispStr.Length - 2);
                            // A separate TextBlock is created for each chunk, so a shloka split
                            // across pages yields one block on each page.
                            TextBlock txtBlock = new TextBlock();

                            txtBlock.Width = ContentPanel.Width;
                            txtBlock.FontSize = HeadingFontSize;
                            txtBlock.FontFamily = Fonts.TextFamily12;
                            txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle12);
                            txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle12);

                            txtBlock.LineHeight = LineSpacing * FontScale;

                            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            txtBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor30);
                            txtBlock.Text = dispStr;
                            txtBlock.TextAlignment = TextAlignment.Left;
                            PredictionBlock.Inlines.Add(txtBlock);

                            // The consumed length here is the length of the chunk after its
                            // trailing CRLFs were removed, not a measured count. For example, a
                            // 200-character note placed in full leaves s empty.
                            i = dispStr.Length;
                            s = s.Substring(i);

                            if (s.Length <= 0 && (OverflowState != 100 || k >= line.Length - 1)) break;

                            FinishPageAndStart(l, 0, b, 0, fontSzPct, maxY);
                        } while (s.Length > 0);
                    }
                    else
                    {
                        do
                        {
                            if (s.Length > 0) AppendFittedLine(fontSzPct * ScaleX, BlockHeight2, s + "\r\n", LineSpacing2, out dispStr, ref OverflowState, line.Length);
                            else dispStr = "";

                            // Ordinary lines use the measuring call to decide how many characters
                            // were placed, the same way as on the Sadesati page.
                            i = TextLayout.MeasureNonMCLText_fontWidth(dispStr, s, PredictionFont.Source, SmallFontSize2, (LineSpacing * FontScale), GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            s = s.Substring(i);

                            if (s.Length <= 0 && (OverflowState != 100 || k >= line.Length - 1)) break;

                            FinishPageAndStart(l, 0, b, 0, fontSzPct, maxY);

                        } while (s.Length > 0);
                    }
                }//For k

                // A spacer follows each section except the seventh, so no gap is left after the
                // last section.
                if (j < 7)
                {
                    EmptyLineCount++;
                    dispStr = "";
                    TextBlock _t2 = new TextBlock();

                    _t2.FontSize = 6 * FontScale;

                    _t2.Text = dispStr;
                    _t2.LineHeight = LineSpacing * FontScale / 2;

                    _t2.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add(_t2);
                }
            }//for j

            // As on the Sadesati page, the block, stack and panel are attached to this.Page only
            // after all sections have been appended.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            this.Page.Children.Add(ContentPanel);
        }
    }
}

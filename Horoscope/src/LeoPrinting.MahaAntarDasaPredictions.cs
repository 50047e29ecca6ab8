/*
 * Lays out maha dasa and antar dasa prediction pages of a printed horoscope as WPF text blocks,
 * plus a centred gems heading. For each period, the dasa arrays come from Dashas and the reading
 * is fetched with Prediction.GetDasaReading. The shared string GlobalFunction.gPredictionText is
 * then expanded in place, by SetMahaDasaString2 at maha level and ReplaceDasaTokens at antar
 * level. It is split into lines and fed through AppendFittedLine and TextLayout.FitText, with
 * FinishPageAndStart called whenever text carries over. The reading must be fetched before tokens
 * are replaced, and tokens must be replaced before the text is split. The drawing methods share
 * the SectionStack, ContentPanel, PredictionBlock, OverflowState and EmptyLineCount fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Prints one heading, a date line and the wrapped reading for each maha dasa in the chosen
        /// range. A dashatype of 0 prints all nine periods, and a positive dashatype prints only
        /// the periods that overlap the dashatype years starting at GlobalFunction.LKVarshYear.
        /// </summary>
        void DrawMahaDasas(double PgLength, double PgHeight, double pgGap, double xCur, double yCur, double ColFactor, int dashatype)
        {
            // CurrentKey is recorded only once, so repeated renders of the same section add no
            // duplicate entry.
            if (!RenderedKeys.Contains(CurrentKey)) RenderedKeys.Add(CurrentKey);
            // When TryPrintEditedPrediction reports true, the method returns at once, so no dasa
            // data is computed or drawn.
            if (TryPrintEditedPrediction(PgLength, PgHeight, pgGap, xCur, yCur, ColFactor)) return;

            // A new Dashas instance is created on every call, so no dasa data from an earlier
            // section is reused.
            DashaData = new Dashas();

            // strdate receives the period boundary dates and sIndex the planet index of each
            // period. There are ten boundaries for nine periods, because period j runs from
            // strdate[j] to strdate[j + 1].
            string[] strdate = new string[10];
            short[] sIndex = new short[9];
            double[] dl = null; int di = 0;
            string strText; string strTableHdr;
            Prediction prediction = new Prediction();
            // Fills strdate, sIndex, dl and di through ref parameters. dl and sIndex are later
            // passed to GetDasaReading for each period.
            DashaData.CallDashaPredictionCalc(1, 0, ref dl, ref di, ref strdate, ref sIndex, 1);
            int TextIndentLeftRight = 0;
            int StartDasa = 0, EndDasa = 0;
            int model_year = GlobalFunction.LKVarshYear;
            // The range is half-open: j runs from StartDasa up to, but not including, EndDasa. A
            // dashatype of 0 therefore gives periods 0 to 8, and the last of them reads
            // strdate[9].
            if (dashatype == 0)
            {
                // print whole dasa
                StartDasa = 0; EndDasa = 9;
            }
            else if (dashatype > 0)
            {
                // only part of dasa
                for (int i = 0; i < 9; i++)
                {
                    // The year is taken as the third '/'-separated field of the boundary date.
                    // StartDasa is the period before the first boundary that reaches the model
                    // year, which is the period containing that year. Example: with boundary years
                    // 1990, 2001, 2008, 2026, 2033, 2050 and model year 2024, the first match is
                    // at i = 3, so StartDasa = 2 (the 2008–2026 period).
                    if (Convert.ToInt32(strdate[i].ToString().Split('/')[2]) >= model_year)
                    {
                        // The clamp covers a model year at or before the first boundary, where i -
                        // 1 would be -1.
                        StartDasa = i - 1; if (StartDasa < 0) StartDasa = 0;
                        break;
                    }
                }
                for (int i = 0; i < 9; i++)
                {
                    // EndDasa is the index of the first boundary at or after model_year +
                    // dashatype, used as an exclusive end. Continuing the example with dashatype
                    // 10, the target is 2034 and the first match is 2050 at i = 5, so periods 2, 3
                    // and 4 are printed. If no boundary qualifies, EndDasa stays 0 and the loop
                    // body does not run.
                    if (Convert.ToInt32(strdate[i].ToString().Split('/')[2]) >= (model_year + dashatype))
                    {
                        EndDasa = i;
                        break;
                    }
                }
            }
            string[] pqr = null;
            string text = "";

            // These panels exist before the loop so that ContentPanel is available to
            // SetupColumnLayout and to the width reads inside the loop.
            SectionStack = new StackPanel(); SectionStack.HorizontalAlignment = HorizontalAlignment.Center;
            ContentPanel = new StackPanel();
            PredictionBlock = new TextBlock();

            // The loop counter is a Byte, so both bounds are cast. The shown bounds never exceed
            // 9.
            for (Byte j = (Byte)StartDasa; j < (Byte)EndDasa; j++)
            {
                // Column layout is set at the start of each period, before PredictionBlock is
                // sized from ContentPanel.Width.
                SetupColumnLayout(PgLength, PgHeight, pgGap, xCur, yCur, ColFactor);
                // GetDasaReading is called with level 2 for period j. From here on, the method
                // works on GlobalFunction.gPredictionText.
                prediction.GetDasaReading(2, ChartType, j, sIndex, dl);
                // Expands the date and condition tokens in the global prediction text before it is
                // split into lines.
                SetMahaDasaString2(strdate, j);
                // The palette is reloaded for each period. PredictionFont is left unchanged when
                // PredictionFontFamily is neither 1 nor 2.
                ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
                if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = palette.TextFamily11;
                else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = palette.TextFamily16;
                LanguageResources = GlobalState.GetCurrentResourceManager();
                LoadResourceStrings();
                // Resets the measuring state so that each period's text is fitted from a fresh
                // start.
                ResetMeasure();

                // Each period gets a new SectionStack and PredictionBlock, sized to the current
                // column width and BlockHeight2.
                SectionStack = new StackPanel(); PredictionBlock = new TextBlock();
                PredictionBlock.Height = BlockHeight2; PredictionBlock.Width = ContentPanel.Width;
                PredictionBlock.TextWrapping = TextWrapping.Wrap;
                PredictionBlock.TextAlignment = TextAlignment.Justify;
                PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
                PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

                // Print Heading 
                strTableHdr = GlobalFunction.GetTable_Header("MahaDasaSmall", ChartType, 1);
                // The heading's <Planet1> placeholder becomes the name of this period's planet,
                // indexed through sIndex[j].
                strTableHdr = strTableHdr.Replace("<Planet1>", PlanetNames[sIndex[j]]);
                // The heading and date line are drawn through helpers, separately from
                // PredictionBlock, which holds only the body text.
                AddHeadingBlock(strTableHdr, yCur * ScaleX, palette.TextFamily04, PgLength, pgGap, yCur, ColFactor);
                // Print Dasa Dates
                if (ChartType != 0 && ChartType != 11) CellFontSize = (int)((TitleFontBase - 4) * FontScale);
                else CellFontSize = (int)(TitleFontBase * FontScale);

                strTableHdr = GlobalFunction.GetTable_Header("MahaDasaSmall", ChartType, 2);
                // <Date1> and <Date2> are this period's start and end boundaries, which is why
                // strdate holds one more entry than there are periods.
                strTableHdr = strTableHdr.Replace("<Date1>", strdate[j]).Replace("<Date2>", strdate[j + 1]);
                AddPlainBlock(strTableHdr, yCur * ScaleX, palette.TextFamily25, CellFontSize, PgLength, pgGap, yCur, ColFactor);
                // Counts the gap line after the date line, together with the spacer added just
                // below.
                EmptyLineCount++;
                strText = "";

                // An empty 6-point inline with half the normal line height adds a small vertical
                // gap before the body text.
                TextBlock newline = new TextBlock(); newline.FontSize = 6 * FontScale;
                newline.Text = strText; newline.LineHeight = LineSpacing * FontScale / 2;
                newline.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(newline);

                while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                // StringSplitOptions.None keeps blank lines inside the text, so that paragraph
                // gaps can be printed.
                pqr = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                for (int ij = 0; ij < pqr.Length; ij++)
                {
                    text = pqr[ij];
                    // Blank lines are skipped only while OverflowState is 0. In any other state
                    // they are counted and go through the fitting loop with empty text.
                    if (OverflowState == 0 && (pqr[ij] == ""))
                    {
                        continue;
                    }

                    if (text.Length == 0) { EmptyLineCount++; }
                    do
                    {
                        // if text left, then print
                        if (text.Length > 0)
                        {
                            // The line is passed with its CRLF restored, together with the total
                            // line count. AppendFittedLine gives back the fitted part in strText
                            // and may change OverflowState.
                            AppendFittedLine(yCur * ScaleX, BlockHeight2, text + "\r\n", LineSpacing2, out strText, ref OverflowState, pqr.Length);
                        }
                        else strText = "";
                        // FitText returns a character count, which is used to cut the consumed
                        // part off the front of text. Whatever remains is printed on the next pass
                        // after a page or column change.
                        TextIndentLeftRight = TextLayout.FitText(strText, text, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        text = text.Substring(TextIndentLeftRight);
                        // The loop ends when the line is used up, unless OverflowState is 100 and
                        // this is not the last line. In that case FinishPageAndStart still runs
                        // once before the while test ends the loop, so the next line starts on a
                        // fresh page or column.
                        if (text.Length <= 0 && (OverflowState != 100 || ij >= (pqr.Length - 1))) break;
                        FinishPageAndStart(PgLength, 0, pgGap, 0, yCur, ColFactor);
                    }
                    while (text.Length > 0);
                }
                // A page break is inserted between periods but not after the last one in the
                // range.
                if (j < EndDasa - 1) FinishPageAndStart(PgLength, 0, pgGap, 0, yCur, ColFactor);
            }
            // After the loop, the final PredictionBlock is placed in its SectionStack, then in
            // ContentPanel, then on Page.
            SelectResourceByLanguage();
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Rewrites GlobalFunction.gPredictionText in place. It scans for five tokens in a fixed
        /// order: &lt;MDFrom&gt;, &lt;MDTo&gt;, an age condition, &lt;ELSE&gt;/&lt;Else&gt;, and
        /// &lt;EndIf&gt;. A search that finds nothing leaves the cursor where it was. The age
        /// condition may be &lt;If(VPYear-DOB&gt;30)&gt; or &lt;If(VPYear-DOB&lt;30)&gt;. The dates
        /// of period dasaIndex are inserted and one age branch is kept. A sex condition is then
        /// applied, and any exception is shown in a message box instead of being thrown.
        /// </summary>
        private void SetMahaDasaString2(string[] arrDate, Byte dasaIndex)
        {
            try
            {
                Byte CurrentDasa = dasaIndex;
                // The length is captured before the loop and used at the end as the cut-off for
                // copying the remaining tail.
                int textLength = GlobalFunction.gPredictionText.Length;
                string result = "";
                // start is the scan cursor. Each found token moves it past the token, so later
                // searches look only after earlier tokens.
                int start = 0;
                int found = 0;
                Byte step = 0;
                bool firstBranch = false;
                while (step < 5)
                {
                    switch (step)
                    {
                        case 0:
                            found = GlobalFunction.gPredictionText.IndexOf("<MDFrom>", start);
                            break;
                        case 1:
                            found = GlobalFunction.gPredictionText.IndexOf("<MDTo>", start);
                            break;
                        case 2:
                            found = GlobalFunction.gPredictionText.IndexOf("<If(VPYear-DOB>30)>", start);
                            // firstBranch is first set from the over-30 test. If neither age token
                            // is present, it keeps that value for the <ELSE> and <EndIf> steps.
                            firstBranch = GlobalFunction.ActiveSet.OptPredictionYear - GlobalFunction.ActiveSet.DOB.Year > 30;
                            if (found == -1)
                            {
                                found = GlobalFunction.gPredictionText.IndexOf("<If(VPYear-DOB<30)>", start);
                                // An age of exactly 30 fails both tests, so with either token the
                                // else branch is the one printed.
                                if (found != -1) firstBranch = GlobalFunction.ActiveSet.OptPredictionYear - GlobalFunction.ActiveSet.DOB.Year < 30;
                            }
                            break;
                        case 3:
                            found = GlobalFunction.gPredictionText.IndexOf("<ELSE>", start);
                            // Both capitalisations of the else token are accepted, with uppercase
                            // checked first.
                            if (found == -1) found = GlobalFunction.gPredictionText.IndexOf("<Else>", start);
                            break;
                        case 4:
                            found = GlobalFunction.gPredictionText.IndexOf("<EndIf>", start);
                            break;
                    }
                    if (found != -1)
                    {
                        if (step < 3
                            || (step == 3 && firstBranch)
                            || (step == 4 && !firstBranch))
                        {
                            // Text before a token is kept in three cases. For steps 0 to 2 it is
                            // always kept. Before <ELSE> it is kept only when prediction year
                            // minus birth year meets the matched age token's condition. Between
                            // <ELSE> and <EndIf> it is kept only when it does not. Example: with
                            // the over-30 token, prediction year 2020 and birth year 1985 give 35,
                            // so the first branch is printed and the else branch is dropped.
                            result += GlobalFunction.gPredictionText.Substring(start, found - start);
                        }
                    }
                    // The separator comes from the table notes with its "DateSeparator=" prefix
                    // removed. It replaces every '/' in the inserted dates.
                    string separator = GlobalFunction.GetTable_Notes("MahaDasaSmall", ChartType, 0);
                    separator = separator.Replace("DateSeparator=", "");
                    if (step == 0 && found != -1)
                    {
                        result += GlobalState.AppendText(arrDate[CurrentDasa], ChartType).Replace("/", separator);
                        // The date is appended only when <MDFrom> is present. Adding 8 (the token
                        // length) skips the token.
                        found += 8;
                    }
                    else if (step == 1 && found != -1)
                    {
                        // <MDTo> gets the next boundary date, arrDate[dasaIndex + 1]. 6 is the
                        // length of "<MDTo>".
                        result += GlobalState.AppendText(arrDate[CurrentDasa + 1], ChartType).Replace("/", separator);
                        found += 6;
                    }
                    else if (step == 2)
                    {
                        // 19 is the length of either age token.
                        if (found != -1) found += 19;
                    }
                    else if (step == 3)
                    {
                        // 6 is the length of "<ELSE>" or "<Else>".
                        if (found != -1) found += 6;
                    }
                    else if (step == 4 && found != -1)
                    {
                        // 7 is the length of "<EndIf>".
                        found += 7;
                    }
                    if (found != -1) start = found;
                    step++;
                }
                // Whatever follows the last token found is appended unchanged.
                found = textLength;
                result += GlobalFunction.gPredictionText.Substring(start, found - start);

                if (result.Contains("<If(<Table.BirthDetails.Sex(0)>=1)>"))
                {
                    found = result.IndexOf("<If(<Table.BirthDetails.Sex(0)>=1)>", 0);
                    if (found != -1)
                    {
                        if (GlobalFunction.ActiveSet.Sex == 1)
                        {
                            // With Sex equal to 1, only the markers are removed and the enclosed
                            // text is kept. Replace removes every "<EndIf>" left in the result.
                            result = result.Replace("<If(<Table.BirthDetails.Sex(0)>=1)>", "").Replace("<EndIf>", "");
                        }
                        else
                        {
                            // For any other Sex value, the text from the sex condition through the
                            // next "<EndIf>" (7 characters) is cut out, and the text on both sides
                            // is joined.
                            GlobalFunction.gPredictionText = result.Substring(0, found);
                            start = found;
                            found = result.IndexOf("<EndIf>", start);
                            GlobalFunction.gPredictionText += result.Substring(found + 7);
                            result = GlobalFunction.gPredictionText;
                        }
                    }
                }
                GlobalFunction.gPredictionText = result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " SetMahaDasaString()");
            }
        }

        /// <summary>
        /// Prints each maha dasa in the range, followed by its antar dasas. Each antar dasa gets a
        /// two-run heading, a date line and a reading with its tokens expanded. Unlike
        /// DrawMahaDasas, the maha range here is inclusive at both ends, and column layout is set
        /// once before the loop.
        /// </summary>
        void DrawAntarDasas(double PgLength, double PgHeight, double pgGap, double xCur, double yCur, double ColFactor, int dashatype)
        {
            if (!RenderedKeys.Contains(CurrentKey)) RenderedKeys.Add(CurrentKey);
            if (TryPrintEditedPrediction(PgLength, PgHeight, pgGap, xCur, yCur, ColFactor)) return;

            DashaData = new Dashas();

            string[] strdate = new string[10];
            short[] sIndex = new short[9];
            double[] dl = null; int di = 0;
            string[] strValueRh = new string[10];
            short[] subIndex = new short[9];
            double[] dblAntarDasaDuration = null; int c = 0;
            bool blnSpecial = false;
            string strText; string strTableHdr;
            // The same call as in DrawMahaDasas, minus the last argument. It fills the maha
            // boundary dates and planet indexes.
            DashaData.CallDashaPredictionCalc(1, 0, ref dl, ref di, ref strdate, ref sIndex);
            Prediction prediction = new Prediction();
            int StartDasa = 0, EndDasa = 0;
            int model_year = GlobalFunction.LKVarshYear;
            // 0 to 8 inclusive covers all nine maha periods.
            if (dashatype == 0)
            {
                // print whole dasa
                StartDasa = 0; EndDasa = 8;
            }
            else if (dashatype > 0)
            {
                // only part of dasa
                for (int i = 1; i <= 9; i++)
                {
                    // The scan starts at boundary 1 and sets StartDasa to i − 1. This is the
                    // period whose end boundary is the first one to reach the model year, which is
                    // again the period containing that year.
                    if (Convert.ToInt32(strdate[i].ToString().Split('/')[2]) >= model_year)
                    {
                        StartDasa = i - 1; if (StartDasa < 0) StartDasa = 0;
                        break;
                    }
                }
                for (int i = 1; i <= 9; i++)
                {
                    // EndDasa is also i − 1 and the loop is inclusive, so the last period printed
                    // is the one whose end boundary first reaches model_year + dashatype.
                    if (Convert.ToInt32(strdate[i].ToString().Split('/')[2]) >= (model_year + dashatype))
                    {
                        EndDasa = i - 1; if (EndDasa < 0) EndDasa = 0;
                        break;
                    }
                }
            }
            ResetMeasure();
            string[] strPrint = null;
            string text = "";
            int TextIndentLeftRight = 0;

            SectionStack = new StackPanel(); SectionStack.HorizontalAlignment = HorizontalAlignment.Center;
            ContentPanel = new StackPanel();
            PredictionBlock = new TextBlock();
            // Reusable two-element arrays for headings drawn as two runs: the heading text and the
            // planet name, each with its own font family and size.
            string[] strheading = new string[2];
            FontFamily[] objFamily = new FontFamily[2];
            int[] Text_Size = new int[2];
            SetupColumnLayout(PgLength, PgHeight, pgGap, xCur, yCur, ColFactor);

            for (Byte j = (Byte)StartDasa; j <= (Byte)EndDasa; j++)
            {
                prediction.GetDasaReading(2, ChartType, j, sIndex, dl);
                SetMahaDasaString2(strdate, j);
                ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
                if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = palette.TextFamily11;
                else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = palette.TextFamily16;
                LanguageResources = GlobalState.GetCurrentResourceManager();
                LoadResourceStrings();

                SectionStack = new StackPanel(); SectionStack.HorizontalAlignment = HorizontalAlignment.Center;
                PredictionBlock = new TextBlock();
                PredictionBlock.Height = BlockHeight2;
                PredictionBlock.Width = ContentPanel.Width;
                PredictionBlock.TextWrapping = TextWrapping.Wrap;
                PredictionBlock.TextAlignment = TextAlignment.Justify;
                PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
                PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

                // Print Heading 
                strTableHdr = GlobalFunction.GetTable_Header("MahaDasaSmall", ChartType, 1);
                // The <Planet1> placeholder is removed from the heading text, and the planet name
                // is passed as the second run instead.
                strheading[0] = strTableHdr.Replace("<Planet1>", "");
                strheading[1] = PlanetNames[sIndex[j]];
                objFamily[0] = palette.TextFamily04;
                objFamily[1] = palette.TextFamily04;
                Text_Size[0] = TitleFontBase;
                Text_Size[1] = TitleFontBase;
                AddMultiRunBlock(strheading, objFamily, Text_Size, yCur * ScaleX, PgLength, pgGap, yCur, ColFactor);
                // Print Dasa Dates
                if (ChartType != 0 && ChartType != 11)
                    CellFontSize = (int)((TitleFontBase - 4) * FontScale);
                else CellFontSize = (int)(TitleFontBase * FontScale);

                strTableHdr = GlobalFunction.GetTable_Header("MahaDasaSmall", ChartType, 2);
                strTableHdr = strTableHdr.Replace("<Date1>", strdate[j]).Replace("<Date2>", strdate[j + 1]);
                AddPlainBlock(strTableHdr, yCur * ScaleX, palette.TextFamily25, CellFontSize, PgLength, pgGap, yCur, ColFactor);
                EmptyLineCount++;
                strText = "";
                // Empty 6-point spacer inline with half line height, placed between the date line
                // and the body text.
                TextBlock txtblkDasa = new TextBlock(); txtblkDasa.FontSize = 6 * FontScale; txtblkDasa.Text = strText; txtblkDasa.LineHeight = LineSpacing * FontScale / 2; txtblkDasa.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(txtblkDasa);

                while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                strPrint = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                for (int kl = 0; kl < strPrint.Length; kl++)
                {
                    text = strPrint[kl];
                    // Same fitting scheme as in DrawMahaDasas. Blank lines are skipped only while
                    // OverflowState is 0, and a line left over is continued after
                    // FinishPageAndStart.
                    if (OverflowState == 0 && (strPrint[kl] == "")) continue;
                    else
                    {
                        if (text.Length == 0) EmptyLineCount++;
                        do
                        {
                            if (text.Length > 0)
                            {
                                AppendFittedLine(yCur * ScaleX, BlockHeight2, text + "\r\n", LineSpacing2, out strText, ref OverflowState, strPrint.Length);
                            }
                            else strText = "";

                            TextIndentLeftRight = TextLayout.FitText(strText, text, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            text = text.Substring(TextIndentLeftRight);
                            if (text.Length <= 0 && (OverflowState != 100 || kl >= (strPrint.Length - 1))) break;
                            FinishPageAndStart(PgLength, 0, pgGap, 0, yCur, ColFactor);
                        }
                        while (text.Length > 0);
                    }
                }
                // The maha arrays are filled again before the antar calculation. CallDashaCalc
                // then receives j + 1 and fills the antar boundary dates (strValueRh), planet
                // indexes (subIndex) and the dblAntarDasaDuration array.
                DashaData.CallDashaPredictionCalc(1, 0, ref dl, ref di, ref strdate, ref sIndex);
                DashaData.CallDashaCalc(2, 0, (byte)(j + 1), ref dblAntarDasaDuration, ref c, ref strValueRh, ref subIndex);
                int StartAntDasa, EndAntDasa;
                StartAntDasa = 0; EndAntDasa = 0;
                if (dashatype == 0)
                {
                    // The antar range is exclusive at the end, so 0 to 9 gives antar periods 0 to
                    // 8, with the last one reading strValueRh[9].
                    StartAntDasa = 0; EndAntDasa = 9;
                }
                else if (dashatype > 0)
                {
                    // only part of dasa
                    for (int i = 0; i <= 9; i++)
                    {
                        if (Convert.ToInt32(strValueRh[i].ToString().Split('/')[2]) >= model_year)
                        {
                            // Same containing-period rule as the maha scan, applied to antar
                            // boundaries 0 to 9.
                            StartAntDasa = i - 1; if (StartAntDasa < 0) StartAntDasa = 0;
                            break;
                        }
                    }
                    for (int i = 0; i <= 9; i++)
                    {
                        if (Convert.ToInt32(strValueRh[i].ToString().Split('/')[2]) >= (model_year + dashatype))
                        {
                            EndAntDasa = i;
                            break;
                        }
                        // If no antar boundary reaches model_year + dashatype, EndAntDasa ends up
                        // at 9, the last index checked. All antar periods from StartAntDasa onward
                        // are then printed.
                        EndAntDasa = i;
                    }
                }
                // Each maha section's antar list begins on a new page or column.
                FinishPageAndStart(PgLength, 0, pgGap, 0, yCur, ColFactor);
                for (byte jk = (Byte)StartAntDasa; jk < (Byte)EndAntDasa; jk++)
                {
                    // Level 3 fetches the antar reading. The value at position 15 of
                    // dblAntarDasaDuration is used both as the maha planet index and as
                    // BearingMahaDasa for token replacement.
                    prediction.GetDasaReading(3, ChartType, jk, subIndex, dblAntarDasaDuration);
                    GlobalFunction.gPredictionText = ReplaceDasaTokens(GlobalFunction.gPredictionText, strdate, j, strValueRh, jk, (byte)dblAntarDasaDuration[15], (byte)subIndex[jk]);
                    palette = GlobalState.LoadFontSchemeWithCount();
                    if (GlobalFunction.PredictionFontFamily == 1) PredictionFont = palette.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2) PredictionFont = palette.TextFamily16;
                    LanguageResources = GlobalState.GetCurrentResourceManager();
                    LoadResourceStrings();
                    // An antar with a zero boundary date, in either '/' or '.' form, is skipped
                    // entirely. blnSpecial keeps the state of the last antar processed, and this
                    // decides the page break after the loop.
                    if (strValueRh[jk] == "00/00/0000" || strValueRh[jk + 1] == "00/00/0000" || strValueRh[jk] == "00.00.0000" || strValueRh[jk + 1] == "00.00.0000") blnSpecial = true;
                    else
                    {
                        blnSpecial = false;
                        strTableHdr = GlobalFunction.GetTable_Header("AntarDasaSmall", ChartType, 0);
                        strheading[0] = strTableHdr;
                        strTableHdr = GlobalFunction.GetTable_Header("AntarDasaSmall", ChartType, 1);
                        // <Planet1> and <Planet2> are replaced with the maha and antar planet
                        // names. Every '-' in the heading is then replaced with Separator.
                        strheading[1] = strTableHdr.Replace("<Planet1>", PlanetNames[(int)dblAntarDasaDuration[15]]).Replace("<Planet2>", PlanetNames[subIndex[jk]]).Replace("-", Separator);
                        objFamily[0] = palette.TextFamily04;
                        objFamily[1] = palette.TextFamily04;
                        Text_Size[0] = TitleFontBase;
                        Text_Size[1] = TitleFontBase;
                        AddMultiRunBlock(strheading, objFamily, Text_Size, yCur * ScaleX, PgLength, pgGap, yCur, ColFactor);
                        if (ChartType != 0 && ChartType != 11)
                            CellFontSize = (int)((TitleFontBase - 4) * FontScale);
                        else CellFontSize = (int)(TitleFontBase * FontScale);

                        strTableHdr = GlobalFunction.GetTable_Header("AntarDasaSmall", ChartType, 2);
                        // The antar date line uses boundaries jk and jk + 1 from strValueRh.
                        strTableHdr = strTableHdr.Replace("<Date1>", strValueRh[jk]).Replace("<Date2>", strValueRh[jk + 1]);
                        AddPlainBlock(strTableHdr, yCur * ScaleX, palette.TextFamily25, CellFontSize, PgLength, pgGap, yCur, ColFactor);
                        EmptyLineCount++;
                        strText = "";
                        txtblkDasa = new TextBlock();
                        txtblkDasa.FontSize = 6 * FontScale;
                        txtblkDasa.Text = strText;
                        txtblkDasa.LineHeight = LineSpacing * FontScale / 2;
                        txtblkDasa.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(txtblkDasa);
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        string[] strPrint1 = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                        // strPrint1 is also kept in strPrint, so both names refer to the current
                        // antar's lines.
                        strPrint = strPrint1;
                        for (int ai = 0; ai < strPrint1.Length; ai++)
                        {
                            text = strPrint1[ai]; if (OverflowState == 0 && (strPrint1[ai] == "")) continue;
                            else
                            {
                                if (text.Length == 0) EmptyLineCount++;
                                do
                                {
                                    if (text.Length > 0)
                                    {
                                        AppendFittedLine(yCur * ScaleX, BlockHeight2, text + "\r\n", LineSpacing2, out strText, ref OverflowState, strPrint1.Length);
                                    }
                                    else strText = "";
                                    TextIndentLeftRight = TextLayout.FitText(strText, text, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                    text = text.Substring(TextIndentLeftRight);
                                    if (text.Length <= 0 && (OverflowState != 100 || ai >= (strPrint1.Length - 1))) break;
                                    FinishPageAndStart(PgLength, 0, pgGap, 0, yCur, ColFactor);
                                }
                                while (text.Length > 0);
                            }
                        }
                        // A closing spacer separates this antar's text from the next antar
                        // heading.
                        EmptyLineCount++;
                        strText = "";
                        txtblkDasa = new TextBlock();
                        txtblkDasa.FontSize = 6 * FontScale;
                        txtblkDasa.Text = strText;
                        txtblkDasa.LineHeight = LineSpacing * FontScale / 2;
                        txtblkDasa.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(txtblkDasa);
                    }
                }
                // A page break follows a maha section when it is not the last one in range and the
                // last antar processed was not skipped for a zero date.
                if (j <= EndDasa - 1 && !blnSpecial) FinishPageAndStart(PgLength, 0, pgGap, 0, yCur, ColFactor);
            }
            SelectResourceByLanguage();
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Expands tokens in one antar reading and returns the new string. Maha tokens indexed by
        /// BearingMahaDasa take the maha dates. Sub-lord tokens take the antar dates, and the lord
        /// number in those tokens is worked out from the positions of the two bearing values in a
        /// fixed table. At most one planet mantra token is also filled in.
        /// </summary>
        private string ReplaceDasaTokens(string predictionText, string[] arrMahaDate, Byte CurrentMahaDasa, string[] arrAntarDate, Byte CurrentAntarDasa, Byte BearingMahaDasa, Byte BearingAntarDasa)
        {
            // prediction ref
            byte[] ReferenceToDasa = { 4, 9, 6, 1, 2, 3, 8, 5, 7, 4 };
            int from = 0, to = 0, i;
            int subdasindex = 0;
            // find the current set from
            for (i = 0; i < ReferenceToDasa.Length; i++)
            {
                // Each lookup keeps the last matching index, so a value that appears twice in the
                // table resolves to its later position. A bearing value missing from the table
                // leaves its index at 0.
                if (ReferenceToDasa[i] == BearingMahaDasa) from = i;
                if (ReferenceToDasa[i] == BearingAntarDasa) to = i;
            }

            if (to > from) subdasindex = to - from;
            // The distance wraps over nine steps. Example: if BearingMahaDasa is found at index 7
            // and BearingAntarDasa at index 2, subdasindex = 2 − 7 + 9 = 4, and the tokens
            // searched are <SubDasaLord4Date[m]> and <SubDasaLord5Date[m]>. Equal indexes leave
            // subdasindex at 0.
            if (from > to) subdasindex = to - from + (ReferenceToDasa.Length - 1);

            string findSubDasaFrom = "<SubDasaLord" + subdasindex + "Date[" + BearingMahaDasa + "]>";
            string findSubDasaTo = "<SubDasaLord" + (subdasindex + 1) + "Date[" + BearingMahaDasa + "]>";
            string rep1 = GlobalFunction.GetTable_Notes("AntarDasaSmall", ChartType, 0);

            // The separator is read from the "AntarDasaSmall" notes, with its "DateSeparator="
            // prefix stripped, and replaces '/' in every date inserted below.
            rep1 = rep1.Replace("DateSeparator=", "");
            string r1;

            if (predictionText.Contains("<MahaDasaFrom"))
            {
                r1 = GlobalState.AppendText(arrMahaDate[CurrentMahaDasa], ChartType);
                // The Contains test uses a prefix, but Replace changes only the token that carries
                // this maha's bearing value in brackets. Tokens with other bracket values stay in
                // the text.
                predictionText = predictionText.Replace("<MahaDasaFrom[" + BearingMahaDasa + "]>", r1.Replace("/", rep1));
            }
            if (predictionText.Contains("<MahaDasaTo"))
            {
                r1 = GlobalState.AppendText(arrMahaDate[CurrentMahaDasa + 1], ChartType);
                predictionText = predictionText.Replace("<MahaDasaTo[" + BearingMahaDasa + "]>", r1.Replace("/", rep1));
            }
            if (predictionText.Contains(findSubDasaFrom))
            {
                r1 = GlobalState.AppendText(arrAntarDate[CurrentAntarDasa], ChartType);
                // The sub-lord tokens take the antar start and end dates, CurrentAntarDasa and
                // CurrentAntarDasa + 1.
                predictionText = predictionText.Replace(findSubDasaFrom, r1.Replace("/", rep1));
            }
            if (predictionText.Contains(findSubDasaTo))
            {
                r1 = GlobalState.AppendText(arrAntarDate[CurrentAntarDasa + 1], ChartType);
                predictionText = predictionText.Replace(findSubDasaTo, r1.Replace("/", rep1));
            }

            // The mantra list is built from the "DBPlanetMantraSmallNm" resource string. Token
            // index i selects mantras[i].
            string[] mantras = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPlanetMantraSmallNm"), ref LanguageResources);
            if (predictionText.Contains("<AstroStrings."))
            {
                // only the first planet mantra found is replaced
                for (i = 0; i < 9; i++)
                {
                    string mantraToken = "<AstroStrings.PlanetMantraSmall(" + i + ")>";
                    if (predictionText.Contains(mantraToken))
                    {
                        predictionText = predictionText.Replace(mantraToken, mantras[i]);
                        break;
                    }
                }
            }
            return predictionText;
        }

        /// <summary>
        /// Draws the "GemsPrediction" table header, centred in the TextFamily09 font from a freshly
        /// loaded palette. No prediction text is added.
        /// </summary>
        private void DrawGemsPrediction(double PgLength, double PgHeight, double pgGap, double xCur, double yCur, double ColFactor)
        {
            string strTableHdr = GlobalFunction.GetTable_Header("GemsPrediction", ChartType, 0);
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(palette.TextFamily09, strTableHdr, PgLength, PgHeight, pgGap, xCur, yCur, ColFactor);
        }
    }
}

/*
 * Builds match-prediction text for a pair of charts and lays it out in PredictionDocument.
 * RenderKootPrediction and RenderMatchingPrediction fetch text through Matcher.
 * RenderAshtakootPrediction gathers numbered cases from the Matching table. Each fetch leaves its
 * result in GlobalFunction.gPredictionText, and the caller reads and rewrites it at once, so that
 * shared field must not change between a fetch and its read. Each renderer clears
 * PredictionDocument's blocks, fills in names through ReplaceNamePlaceholders, styles the text
 * from GlobalState.FontScheme and adds a single paragraph, then stores FromDatabase and aket; the
 * run-based paths also keep the final text in akes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using System.Windows.Xps;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrediction.xaml
    /// </summary>
    sealed public partial class LeoPrediction : UserControl
    {
        /// <summary>
        /// tabFlag 0 stacks all eight koot factors in one paragraph, each as a centered header
        /// TextBlock followed by a justified body TextBlock. tabFlag 1 to 8 shows only the body of
        /// factor tabFlag - 1, with no header. Both paths fetch and clean the text the same way, so
        /// a change to the argument rules or the Yoni substitution must be made in both places.
        /// </summary>
        private void RenderKootPrediction(byte tabFlag)
        {
            if (tabFlag == 0)
            {
                PredictionDocument.Blocks.Clear();
                // The palette is reloaded from LoadDefaultFontScheme before every TextBlock, so
                // each block picks up the current default scheme.
                ThemePalette Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay = new ThemePalette();
                FontFamily fnt = new FontFamily();
                Paragraph para = new Paragraph();
                TextBlock txt = new TextBlock();
                string str = "";
                string capt = "";
                // i indexes the factors in a fixed order, 0 Varna through 7 Nadi. MaleKootValues
                // and FemaleKootValues are read at every index from 0 to 7, and ChartNotesB only
                // at index 3.
                for (byte i = 0; i < 8; i++)
                {
                    // Yoni (3) reads its first argument from ChartNotesB, parsed as a double and
                    // then cut to short, and passes 0 as the second. Tara (2) passes MaleKootValues shifted
                    // up by one. Every other factor passes MaleKootValues and FemaleKootValues unchanged.
                    if (i == 3)
                        GlobalFunction.gPredictionText = Matcher.GetKootPrediction(Convert.ToInt16(Convert.ToDouble(ChartNotesB[i])), 0, i, akem);
                    else if (i == 2)
                        GlobalFunction.gPredictionText = Matcher.GetKootPrediction((short)(MaleKootValues[i] + 1), FemaleKootValues[i], i, akem);
                    else
                        GlobalFunction.gPredictionText = Matcher.GetKootPrediction(MaleKootValues[i], FemaleKootValues[i], i, akem);
                    // Strips every trailing CRLF pair so the body ends flush. The loop is needed
                    // because each pass removes only one pair: "text\r\n\r\n" takes two passes to
                    // become "text". A lone trailing "\r" or "\n" is left in place.
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    // Replace makes a single pass, so only one space before each line break goes:
                    // "a  \r\n" becomes "a \r\n".
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace(" \r\n", "\r\n");
                    // Runs for every factor. A blank name is defaulted inside this call and
                    // written back into the global MaleSet or FemaleSet.
                    GlobalFunction.gPredictionText = ReplaceNamePlaceholders(GlobalFunction.gPredictionText);
                    // The caption chosen here becomes the first argument to GetTable_Header, so
                    // the header text follows i. Only i 3 also fills the Yoni tags.
                    if (i == 0)
                        capt = "Varna";
                    else if (i == 1)
                        capt = "Vashya";
                    else if (i == 2)
                        capt = "Tara";
                    else if (i == 3)
                    {
                        capt = "Yoni";
                        // MaleKootValues and FemaleKootValues index akek directly, so they must stay within its bounds
                        // for the Yoni factor.
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<YONI.1>", akek[MaleKootValues[i]]).Replace("<YONI.2>", akek[FemaleKootValues[i]]);
                    }
                    else if (i == 4)
                        capt = "GrahMaitri";
                    else if (i == 5)
                        capt = "Gana";
                    else if (i == 6)
                        capt = "Bhakoot";
                    else if (i == 7)
                        capt = "Nadi";
                    // Koot headers always pass 1 as the third argument; RenderMatchingPrediction
                    // passes 1 or 2.
                    str = GlobalFunction.GetTable_Header(capt, akem, 1);
                    Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay = GlobalState.LoadDefaultFontScheme();
                    // When PredictionFontFamily is neither 1 nor 2, fnt keeps its previous value,
                    // which for the first factor is the empty FontFamily created above.
                    if (GlobalFunction.PredictionFontFamily == 1)
                        fnt = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2)
                        fnt = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay.TextFamily16;
                    txt = new TextBlock();
                    txt.FontFamily = fnt;
                    // Only header TextBlocks get a Width (AyanamsaValue); body TextBlocks have
                    // none set.
                    txt.Width = AyanamsaValue;
                    txt.FontSize = aken;
                    // Throughout this file ThemeColor03 colours headers and ThemeColor27 colours
                    // bodies.
                    txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    txt.TextAlignment = TextAlignment.Center;
                    txt.TextWrapping = TextWrapping.Wrap;
                    // The trailing CRLF adds an extra line inside the TextBlock, which separates
                    // it from the next block in the shared paragraph.
                    txt.Text = str + "\r\n";
                    // All sixteen TextBlocks, a header and a body for each of the eight factors,
                    // go into the same paragraph as inline elements.
                    para.Inlines.Add(txt);
                    Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay = new ThemePalette();
                    Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay = GlobalState.LoadDefaultFontScheme();
                    if (GlobalFunction.PredictionFontFamily == 1)
                        fnt = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2)
                        fnt = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay.TextFamily16;
                    txt = new TextBlock();
                    txt.FontFamily = fnt;
                    txt.FontSize = aken;
                    txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                    txt.TextAlignment = TextAlignment.Justify;
                    txt.TextWrapping = TextWrapping.Wrap;
                    txt.Text = GlobalFunction.gPredictionText + "\r\n";
                    para.Inlines.Add(txt);
                }
                // Only the background is set on the document in this path. Foreground, font and
                // size are carried by each TextBlock.
                PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                PredictionDocument.Blocks.Add(para);
                // Clears the shared database flag and mirrors it into FromDatabase. aket then
                // records whatever font family PredictionDocument already has, since this path
                // never assigns one.
                GlobalFunction.PredictionFromDBFlag = false;
                FromDatabase = GlobalFunction.PredictionFromDBFlag;
                aket = PredictionDocument.FontFamily;
                return;
            }
            PredictionDocument.Blocks.Clear();
            // Maps tab numbers to factor indexes: tabFlag 1 gives Varna (k 0), tabFlag 4 gives
            // Yoni (k 3) and tabFlag 8 gives Nadi (k 7).
            byte k = (byte)(tabFlag - 1);
            // Must match the loop's argument choice factor by factor, or a single tab would show
            // different text from the combined view.
            if (k == 3)
                GlobalFunction.gPredictionText = Matcher.GetKootPrediction(Convert.ToInt16(Convert.ToDouble(ChartNotesB[k])), 0, k, akem);
            else if (k == 2)
                GlobalFunction.gPredictionText = Matcher.GetKootPrediction((short)(MaleKootValues[k] + 1), FemaleKootValues[k], k, akem);
            else
                GlobalFunction.gPredictionText = Matcher.GetKootPrediction(MaleKootValues[k], FemaleKootValues[k], k, akem);
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace(" \r\n", "\r\n");
            GlobalFunction.gPredictionText = ReplaceNamePlaceholders(GlobalFunction.gPredictionText);
            // This path has no caption switch, so the Yoni substitution needs its own check on k.
            if (k == 3) {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<YONI.1>", akek[MaleKootValues[k]]).Replace("<YONI.2>", akek[FemaleKootValues[k]]);
            }
            ThemePalette Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay_1 = new ThemePalette();
            Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay_1 = GlobalState.LoadDefaultFontScheme();
            FontFamily fnt_1 = new FontFamily();
            if (GlobalFunction.PredictionFontFamily == 1)
                fnt_1 = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay_1.TextFamily11;
            else if (GlobalFunction.PredictionFontFamily == 2)
                fnt_1 = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay_1.TextFamily16;
            // One justified TextBlock holds the whole body. No CRLF is appended because nothing
            // follows it.
            Paragraph para_1 = new Paragraph();
            TextBlock txt_1 = new TextBlock();
            txt_1.FontFamily = fnt_1;
            txt_1.FontSize = aken;
            txt_1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            txt_1.TextAlignment = TextAlignment.Justify;
            txt_1.TextWrapping = TextWrapping.Wrap;
            txt_1.Text = GlobalFunction.gPredictionText;
            para_1.Inlines.Add(txt_1);
            // As in the combined view, the document gets only a background here; the TextBlock
            // carries its own colour and font.
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.Blocks.Add(para_1);
            GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = GlobalFunction.PredictionFromDBFlag;
            aket = PredictionDocument.FontFamily;
        }

        /// <summary>
        /// MatchingIndex 6 renders all six matching sections; 0 to 5 renders one section as runs
        /// built by TextLayout.SplitRunsByPattern. GetMatchingPred leaves its result in
        /// GlobalFunction.gPredictionText, which is read right after each call.
        /// </summary>
        private void RenderMatchingPrediction()
        {
            // tableName is used only by the all-sections loop, and strSentence only by the
            // single-section path.
            string strSentence = "";
            string tableName = "";
            PredictionDocument.Blocks.Clear();
            // Matcher is created on first use, so GetMatchingPred can always be called below.
            if (Matcher == null)
                Matcher = new Matrimony();
            ThemePalette Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay;
            FontFamily fnt;
            Paragraph para;
            TextBlock txt;
            string str;
            byte j, i;
            if (MatchingIndex == 6)
            {
                PredictionDocument.Blocks.Clear();
                Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay = new ThemePalette();
                fnt = new FontFamily();
                para = new Paragraph();
                txt = new TextBlock();
                str = "";
                // Expands the option-name template held in LanguageResources before any section header is
                // built.
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MatchingPredOptNm"), ref LanguageResources);
                // j is the third argument to GetTable_Header. It is reset to 1 on each pass and
                // raised to 2 only for section 5.
                j = 0;
                for (i = 0; i < 6; i++)
                {
                    // Each call overwrites gPredictionText, so the text is trimmed, name-filled
                    // and copied into a TextBlock before the next section is fetched.
                    Matcher.GetMatchingPred(i, akem);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace(" \r\n", "\r\n");
                    GlobalFunction.gPredictionText = ReplaceNamePlaceholders(GlobalFunction.gPredictionText);
                    j = 1;
                    // Sections map to tables as 0 Matching1, 1 Matching3, 2 Matching2, 3
                    // Matching4, and 4 and 5 both Matching5, which differ only by j. Only section
                    // 0 resolves the Vashya IF blocks.
                    if (i == 0)
                    {
                        tableName = "Matching1";
                        // Runs after names are filled in, so the kept branch already carries real
                        // names.
                        GlobalFunction.gPredictionText = ResolveVashyaConditions(GlobalFunction.gPredictionText);
                    }
                    else if (i == 1)
                        tableName = "Matching3";
                    else if (i == 2)
                        tableName = "Matching2";
                    else if (i == 3)
                        tableName = "Matching4";
                    else if (i == 4)
                        tableName = "Matching5";
                    else if (i == 5)
                    {
                        tableName = "Matching5";
                        j = 2;
                    }
                    // str receives this section's header, which is drawn centered in ThemeColor03
                    // like the koot headers.
                    str = GlobalFunction.GetTable_Header(tableName, akem, j);
                    Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay = GlobalState.LoadDefaultFontScheme();
                    if (GlobalFunction.PredictionFontFamily == 1)
                        fnt = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2)
                        fnt = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay.TextFamily16;
                    txt = new TextBlock();
                    txt.FontFamily = fnt;
                    txt.Width = AyanamsaValue;
                    txt.FontSize = aken;
                    txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    txt.TextAlignment = TextAlignment.Center;
                    txt.TextWrapping = TextWrapping.Wrap;
                    txt.Text = str + "\r\n";
                    para.Inlines.Add(txt);
                    Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay = new ThemePalette();
                    Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay = GlobalState.LoadDefaultFontScheme();
                    if (GlobalFunction.PredictionFontFamily == 1)
                        fnt = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2)
                        fnt = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay.TextFamily16;
                    txt = new TextBlock();
                    txt.FontFamily = fnt;
                    txt.FontSize = aken;
                    txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                    txt.TextAlignment = TextAlignment.Justify;
                    txt.TextWrapping = TextWrapping.Wrap;
                    txt.Text = GlobalFunction.gPredictionText + "\r\n";
                    para.Inlines.Add(txt);
                }

                PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                // All twelve TextBlocks, a header and a body for each of the six sections, share
                // this one paragraph.
                PredictionDocument.Blocks.Add(para);
                GlobalFunction.PredictionFromDBFlag = false;
                FromDatabase = GlobalFunction.PredictionFromDBFlag;
                aket = PredictionDocument.FontFamily;
                return;
            }
            else
            {

                // The single-section text is not trimmed of trailing line breaks or stray spaces,
                // unlike the combined view. Only names and, for section 0, the Vashya blocks are
                // processed.
                Matcher.GetMatchingPred((short)MatchingIndex, akem);
                strSentence = ReplaceNamePlaceholders(GlobalFunction.gPredictionText);
                if (MatchingIndex == 0) {
                    strSentence = ResolveVashyaConditions(strSentence);
                }
                // Styling goes on the document itself rather than on TextBlocks, so the runs
                // inherit foreground, font, size and justification unless they set their own.
                PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

                Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay = new ThemePalette();
                Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay = GlobalState.LoadDefaultFontScheme();
                // If PredictionFontFamily is neither 1 nor 2, the document keeps its current font,
                // and that font's Source is what gets passed on below.
                if (GlobalFunction.PredictionFontFamily == 1)
                    PredictionDocument.FontFamily = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay.TextFamily11;
                else if (GlobalFunction.PredictionFontFamily == 2)
                    PredictionDocument.FontFamily = Rashtrya_Bhasha_Nirmaan_Evam_Punravlokan_Nideshalay.TextFamily16;
                PredictionDocument.FontSize = aken;
                PredictionDocument.TextAlignment = TextAlignment.Justify;
                // fontPath holds the sentence text, not a path. SplitRunsByPattern receives that
                // text, the document's font name and size, both persons' names and the Source of
                // FontScheme.TextFamily25. It returns the runs that make up the paragraph.
                string fontPath = strSentence;
                string fontName = PredictionDocument.FontFamily.Source;
                int fontSize = aken;
                List<Run> newRun = TextLayout.SplitRunsByPattern(
                    fontPath,
                    fontName,
                    fontSize,
                    new string[]{ GlobalFunction.MaleSet.Name, GlobalFunction.FemaleSet.Name },
                    GlobalState.FontScheme.TextFamily25.Source
                );
                Paragraph newPara = new Paragraph();
                foreach (Run r in newRun)
                {
                    newPara.Inlines.Add(r);
                }
                PredictionDocument.Blocks.Add(newPara);
                // This path copies PredictionFromDBFlag into FromDatabase without clearing it
                // first, so FromDatabase keeps whatever value the flag already held.
                FromDatabase = GlobalFunction.PredictionFromDBFlag;
                // akes keeps the processed sentence as it was before being split into runs.
                akes = strSentence;
                aket = PredictionDocument.FontFamily;
                return;

            }


        }

        /// <summary>
        /// Substitutes the two names for their tags. "&lt;Name.2&gt;" and "&lt;NAME.2&gt;", with or
        /// without a space before the digit, take FemaleSet.Name, and the ".1" forms take
        /// MaleSet.Name. Matching is case-sensitive, so "&lt;name.1&gt;" is left untouched. A name
        /// that is empty or only spaces is first replaced by a title and written back into the
        /// global set, so it stays changed for later calls and for the name arrays passed to
        /// SplitRunsByPattern.
        /// </summary>
        private string ReplaceNamePlaceholders(string pText) {
            if (DallaRa.GlobalFunction.FemaleSet.Name.Trim() == "")
            {
                // For FemaleSet, Sex 1 gives "Ms." and any other value gives "Mr.".
                if (DallaRa.GlobalFunction.FemaleSet.Sex == 1)
                    DallaRa.GlobalFunction.FemaleSet.Name = "Ms.";
                else
                    DallaRa.GlobalFunction.FemaleSet.Name = "Mr.";
            }
            pText = pText.Replace("<Name.2>", DallaRa.GlobalFunction.FemaleSet.Name);
            pText = pText.Replace("<NAME.2>", DallaRa.GlobalFunction.FemaleSet.Name);
            pText = pText.Replace("<Name. 2>", DallaRa.GlobalFunction.FemaleSet.Name);
            pText = pText.Replace("<NAME. 2>", DallaRa.GlobalFunction.FemaleSet.Name);
            if (DallaRa.GlobalFunction.MaleSet.Name.Trim() == "")
            {
                // MaleSet tests 0 instead: Sex 0 gives "Mr." and any other value gives "Ms.".
                if (DallaRa.GlobalFunction.MaleSet.Sex == 0)
                    DallaRa.GlobalFunction.MaleSet.Name = "Mr.";
                else
                    DallaRa.GlobalFunction.MaleSet.Name = "Ms.";
            }
            pText = pText.Replace("<Name.1>", DallaRa.GlobalFunction.MaleSet.Name);
            pText = pText.Replace("<NAME.1>", DallaRa.GlobalFunction.MaleSet.Name);
            pText = pText.Replace("<Name. 1>", DallaRa.GlobalFunction.MaleSet.Name);
            pText = pText.Replace("<NAME. 1>", DallaRa.GlobalFunction.MaleSet.Name);
            return pText;
        }
        /// <summary>
        /// This function is call for Prediction Text Formatting for matching prediction report of Kanya and Kumar respectivelly
        /// The pText field is the prediction containing <IF>..... statement for both males and females and if statement execution follows according to their Vashya combination 
        /// </summary>
        private string ResolveVashyaConditions(string pText) {
            string strSentence = pText;
            int startAt = 0;
            int LastAt = 0;
            // When akem is 7 the text comes back with its IF blocks untouched.
            if (akem == 7)
            {
                return strSentence;
            }
            // The seventh entries of MaleSet.MaleArr and MaleSet.FemaleArr choose the branch; both
            // arrays are read from MaleSet. Unless either entry is 9 or both are 10, the text is
            // returned unchanged. The three inner branches cover every case that passes this test:
            // male 9 with female neither 9 nor 10, female 9 with male neither, and all the rest.
            if (
                DallaRa.GlobalFunction.MaleSet.MaleArr[6] == 9 ||
                DallaRa.GlobalFunction.MaleSet.FemaleArr[6] == 9 ||
                (DallaRa.GlobalFunction.MaleSet.MaleArr[6] == 10 && DallaRa.GlobalFunction.MaleSet.FemaleArr[6] == 10)
            )
            {
                if ( // condition for male is vanar and female is not vanar
                    DallaRa.GlobalFunction.MaleSet.MaleArr[6] == 9 &&
                    DallaRa.GlobalFunction.MaleSet.FemaleArr[6] != 10 &&
                    DallaRa.GlobalFunction.MaleSet.FemaleArr[6] != 9
                )
                {
                    // Keeps the IF part when MaleArr[1] is 1 and the ELSE part otherwise. The
                    // offsets are tag lengths: 15 for "<IF(MVASHYA=1)>", 6 for "<ELSE>" and 7 for
                    // "<ENDIF>". For "A<IF(MVASHYA=1)>B<ELSE>C<ENDIF>D" this branch gives "ABD"
                    // and the other gives "ACD".
                    if (DallaRa.GlobalFunction.MaleSet.MaleArr[1] == 1)
                    {
                        // IndexOf finds the first occurrence in the whole text, so only one block
                        // is resolved, and its tags must appear in the order IF, ELSE, ENDIF with
                        // no earlier ELSE or ENDIF. A missing tag yields -1, and Substring then
                        // throws ArgumentOutOfRangeException.
                        startAt = pText.IndexOf("<IF(MVASHYA=1)>");
                        strSentence = pText.Substring(0, startAt);
                        startAt = startAt + 15;
                        LastAt = pText.IndexOf("<ELSE>");
                        strSentence = strSentence + pText.Substring(startAt, LastAt - startAt);
                        LastAt = pText.IndexOf("<ENDIF>");
                        strSentence = strSentence + pText.Substring(LastAt + 7);
                    }
                    else
                    {
                        startAt = pText.IndexOf("<IF(MVASHYA=1)>");
                        strSentence = pText.Substring(0, startAt);
                        startAt = pText.IndexOf("<ELSE>") + 6;
                        LastAt = pText.IndexOf("<ENDIF>");
                        strSentence = strSentence + pText.Substring(startAt, LastAt - startAt);
                        strSentence = strSentence + pText.Substring(LastAt + 7);
                    }
                }
                else if ( //condition for female is vanar and male is independent
                    DallaRa.GlobalFunction.MaleSet.FemaleArr[6] == 9 &&
                    DallaRa.GlobalFunction.MaleSet.MaleArr[6] != 10 &&
                    DallaRa.GlobalFunction.MaleSet.MaleArr[6] != 9
                )
                {
                    // Mirrors the male branch using FemaleArr[1] and the FVASHYA tag, which is
                    // also 15 characters long.
                    if (DallaRa.GlobalFunction.MaleSet.FemaleArr[1] == 1)
                    {
                        startAt = pText.IndexOf("<IF(FVASHYA=1)>");
                        strSentence = pText.Substring(0, startAt);
                        startAt = startAt + 15;
                        LastAt = pText.IndexOf("<ELSE>");
                        strSentence = strSentence + pText.Substring(startAt, LastAt - startAt);
                        LastAt = pText.IndexOf("<ENDIF>");
                        strSentence = strSentence + pText.Substring(LastAt + 7);
                    }
                    else
                    {
                        startAt = pText.IndexOf("<IF(FVASHYA=1)>");
                        strSentence = pText.Substring(0, startAt);
                        startAt = pText.IndexOf("<ELSE>") + 6;
                        LastAt = pText.IndexOf("<ENDIF>");
                        strSentence = strSentence + pText.Substring(startAt, LastAt - startAt);
                        strSentence = strSentence + pText.Substring(LastAt + 7);
                    }
                }
                else if (
                    (
                        DallaRa.GlobalFunction.MaleSet.MaleArr[6] == 9 &&
                        (
                            DallaRa.GlobalFunction.MaleSet.FemaleArr[6] == 10 || DallaRa.GlobalFunction.MaleSet.FemaleArr[6] == 9
                        )
                    ) ||
                    (
                        DallaRa.GlobalFunction.MaleSet.FemaleArr[6] == 9 &&
                        (
                            DallaRa.GlobalFunction.MaleSet.MaleArr[6] == 10 || DallaRa.GlobalFunction.MaleSet.MaleArr[6] == 9
                        )
                    ) ||
                    (
                        DallaRa.GlobalFunction.MaleSet.FemaleArr[6] == 10 && DallaRa.GlobalFunction.MaleSet.MaleArr[6] == 10)
                    )
                {
                    // Nested form: the text must contain "<IF(MVASHYA=1)> <IF(FVASHYA=1)>" (31
                    // characters, with one space between the tags) and close with "<ENDIF><ENDIF>"
                    // (14 characters). Each sub-branch keeps the text before the combined tag, one
                    // middle piece and the text after the double ENDIF.
                    if (DallaRa.GlobalFunction.MaleSet.MaleArr[1] == 1 && DallaRa.GlobalFunction.MaleSet.FemaleArr[1] == 1)
                    {
                        // Both entries are 1: keeps what follows the combined tag up to the first
                        // ELSE.
                        startAt = pText.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                        strSentence = pText.Substring(0, startAt);
                        pText = pText.Substring(startAt + 31);
                        LastAt = pText.IndexOf("<ELSE>");
                        strSentence = strSentence + pText.Substring(0, LastAt);
                        pText = pText.Substring(LastAt + 6);
                        LastAt = pText.IndexOf("<ENDIF><ENDIF>");
                        strSentence = strSentence + pText.Substring(LastAt + 14);
                    }
                    else if (DallaRa.GlobalFunction.MaleSet.MaleArr[1] == 1 && DallaRa.GlobalFunction.MaleSet.FemaleArr[1] != 1)
                    {
                        // Male 1 and female not 1: keeps the piece between the first ELSE and the
                        // first ENDIF after the combined tag.
                        startAt = pText.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                        strSentence = pText.Substring(0, startAt);
                        pText = pText.Substring(startAt + 31);
                        startAt = pText.IndexOf("<ELSE>") + 6;
                        LastAt = pText.IndexOf("<ENDIF>");
                        strSentence = strSentence + pText.Substring(startAt, LastAt - startAt);
                        pText = pText.Substring(LastAt - startAt + 7);
                        LastAt = pText.IndexOf("<ENDIF><ENDIF>");
                        strSentence = strSentence + pText.Substring(LastAt + 14);
                    }
                    else if (DallaRa.GlobalFunction.MaleSet.FemaleArr[1] == 1)
                    {
                        // Reached only when male is not 1 and female is 1. Skips to the next
                        // "<IF(FVASHYA=1)>" after the combined tag and keeps the text up to the
                        // ELSE that follows it.
                        startAt = pText.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                        strSentence = pText.Substring(0, startAt);
                        pText = pText.Substring(startAt + 31);
                        startAt = pText.IndexOf("<IF(FVASHYA=1)>");
                        pText = pText.Substring(startAt + 15);
                        LastAt = pText.IndexOf("<ELSE>");
                        strSentence = strSentence + pText.Substring(0, LastAt);
                        pText = pText.Substring(LastAt + 6);
                        LastAt = pText.IndexOf("<ENDIF><ENDIF>");
                        strSentence = strSentence + pText.Substring(LastAt + 14);
                    }
                    else
                    {
                        // Neither entry is 1: after that second FVASHYA tag, keeps the text
                        // between its ELSE and the double ENDIF.
                        startAt = pText.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                        strSentence = pText.Substring(0, startAt);
                        pText = pText.Substring(startAt + 31);
                        startAt = pText.IndexOf("<IF(FVASHYA=1)>");
                        pText = pText.Substring(startAt + 15);
                        startAt = pText.IndexOf("<ELSE>") + 6;
                        LastAt = pText.IndexOf("<ENDIF><ENDIF>");
                        strSentence = strSentence + pText.Substring(startAt, LastAt - startAt);
                        strSentence = strSentence + pText.Substring(LastAt + 14);
                    }
                }
            }
            return strSentence;
        }

        /// <summary>
        /// Assembles the report from rows of the Matching table. Each row is read by a Select on
        /// [Case] through GetUserPredictionWithColumnName, and its Text1 is then taken from
        /// gPredictionText. Optional cases are appended, each followed by a blank line, and case 41
        /// always closes the text. Fetched text is not trimmed here, unlike the koot renderer.
        /// </summary>
        private void RenderAshtakootPrediction() {
            PredictionDocument.Blocks.Clear();
            string strSentence = string.Empty;
            string strPText = "";
            string tableName = "Matching";
            string strTextNm = "Text1";
            string strFontNm = "";

            // Cases 35, 36 and 39 are included when ChartNotesA[5], [6] and [7] hold "*". Their
            // Severity and Reason tags are filled from SeverityTexts and ReasonTexts through akez
            // entries in pairs; case 36, for example, uses akez[2] and akez[3].
            if (ChartNotesA[5] == "*")
            {
                // Builds, for example, "Select Text1 from [Matching] where [Case]=35".
                strPText = "Select " + strTextNm + " from [" + tableName + "] where [Case]=35";
                DallaRa.GlobalFunction.GetUserPredictionWithColumnName(strPText, tableName, strTextNm, ref strFontNm, akem);
                strSentence = strSentence + DallaRa.GlobalFunction.gPredictionText.Replace("<Severity[Severity(5)]>", SeverityTexts[akez[0]]).Replace("<Reason[Reason(5)]>", ReasonTexts[akez[1]]) + "\r\n\r\n";
            }
            if (ChartNotesA[6] == "*")
            {
                strPText = "Select " + strTextNm + " from [" + tableName + "] where [Case]=36";
                DallaRa.GlobalFunction.GetUserPredictionWithColumnName(strPText, tableName, strTextNm, ref strFontNm, akem);
                strSentence = strSentence + DallaRa.GlobalFunction.gPredictionText.Replace("<Severity[Severity(6)]>", SeverityTexts[akez[2]]).Replace("<Reason[Reason(6)]>", ReasonTexts[akez[3]]) + "\r\n\r\n";
            }
            if (ChartNotesA[7] == "*")
            {
                strPText = "Select " + strTextNm + " from [" + tableName + "] where [Case]=39";
                DallaRa.GlobalFunction.GetUserPredictionWithColumnName(strPText, tableName, strTextNm, ref strFontNm, akem);
                strSentence = strSentence + DallaRa.GlobalFunction.gPredictionText.Replace("<Severity[Severity(7)]>", SeverityTexts[akez[4]]).Replace("<Reason[Reason(7)]>", ReasonTexts[akez[5]]) + "\r\n\r\n";
            }
            // Case 40 is added when akez[6] is 1, and no tags are replaced in it here.
            if (akez[6] == 1)
            {
                strPText = "Select " + strTextNm + " from [" + tableName + "] where [Case]=40";
                DallaRa.GlobalFunction.GetUserPredictionWithColumnName(strPText, tableName, strTextNm, ref strFontNm, akem);
                strSentence = strSentence + DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";
            }

            int nMaleStar = 0;
            int nFemaleStar = 0;

            // Cases 37 and 38 can appear only when OptMatchingStyle is 0. For other styles both
            // star numbers stay 0 and are never read.
            if (DallaRa.GlobalFunction.ActiveSet.OptMatchingStyle == 0)
            {
                // Converts PlanetDegree[2] into a 1-based star number, rising by one every 40/3
                // degrees. For 100 degrees, 300 / 40.0 + 1 = 8.5, floored to 8, so
                // nakshatraNames[7] is used below.
                nMaleStar = (int)Math.Floor(DallaRa.GlobalFunction.MaleSet.PlanetDegree[2] * 3 / 40.0 + 1);
                nFemaleStar = (int)Math.Floor((DallaRa.GlobalFunction.FemaleSet.PlanetDegree[2] * 3) / 40.0 + 1);
                if (ChartPointsA > 0 || akfe > 0)
                {
                    // Case 37 uses the male star and depends on ChartPointsA; case 38 uses the
                    // female star and depends on akfe.
                    if (ChartPointsA > 0)
                    {
                        strPText = "Select " + strTextNm + " from [" + tableName + "] where [Case]=37";
                        DallaRa.GlobalFunction.GetUserPredictionWithColumnName(strPText, tableName, strTextNm, ref strFontNm, akem);
                        strSentence = strSentence + DallaRa.GlobalFunction.gPredictionText.Replace("<Nakshatra[MNakshatra(0)]>", nakshatraNames[nMaleStar - 1]) + "\r\n\r\n";
                    }
                    if (akfe > 0)
                    {
                        strPText = "Select " + strTextNm + " from [" + tableName + "] where [Case]=38";
                        DallaRa.GlobalFunction.GetUserPredictionWithColumnName(strPText, tableName, strTextNm, ref strFontNm, akem);
                        strSentence = strSentence + DallaRa.GlobalFunction.gPredictionText.Replace("<Nakshatra[FNakshatra(0)]>", nakshatraNames[nFemaleStar - 1]) + "\r\n\r\n";
                    }
                }
            }

            // Case 41 is always fetched and ends the text without a trailing blank line.
            strPText = "Select " + strTextNm + " from [" + tableName + "] where [Case]=41";
            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(strPText, tableName, strTextNm, ref strFontNm, akem);

            // MaleKootValues[8], FemaleKootValues[8] and akez[8] are 1-based, hence the -1. akez[7] is used as it
            // stands.
            strSentence = strSentence + DallaRa.GlobalFunction.gPredictionText.Replace("<Varga[Maledata(8)]>", akea[MaleKootValues[8] - 1]).Replace("<Varga[Femaledata(8)]>", akea[FemaleKootValues[8] - 1]);
            // Runs over the whole accumulated text, so a matching tag in any earlier case is
            // filled as well.
            strSentence = strSentence.Replace("<VargaRelationship[VargaRelationship(0)]>", VargaRelationships[akez[7]]).Replace("<AshtakootResult[AshtakootResult(0)]>", AshtakootResults[akez[8] - 1]);
            // gPredictionText keeps this version, with names not yet filled in, while strSentence
            // gets the name-filled copy.
            GlobalFunction.gPredictionText = strSentence;

            strSentence = ReplaceNamePlaceholders(GlobalFunction.gPredictionText);

            // The font always comes from akeq.TextFamily11 here, whatever PredictionFontFamily
            // holds.
            PredictionDocument.FontFamily = akeq.TextFamily11;
            PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.FontSize = aken;
            PredictionDocument.TextAlignment = TextAlignment.Justify;

            // Runs are built as in the single-section matching path, with fontPath again carrying
            // the text.
            string fontPath = strSentence;
            string fontName = PredictionDocument.FontFamily.Source;
            int fontSize = aken;
            List<Run> newRun = TextLayout.SplitRunsByPattern(
                fontPath,
                fontName,
                fontSize,
                new string[] { GlobalFunction.MaleSet.Name, GlobalFunction.FemaleSet.Name },
                GlobalState.FontScheme.TextFamily25.Source
            );
            Paragraph newPara = new Paragraph();
            foreach (Run r in newRun)
            {
                newPara.Inlines.Add(r);
            }
            PredictionDocument.Blocks.Add(newPara);
            // The database flag is cleared before being mirrored, as in the koot renderer.
            GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = GlobalFunction.PredictionFromDBFlag;

            // akes and aket keep the final name-filled text and the document font.
            akes = strSentence;
            aket = PredictionDocument.FontFamily;

            return;

        }
    }
}

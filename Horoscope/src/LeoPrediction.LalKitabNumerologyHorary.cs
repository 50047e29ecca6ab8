/*
 * Builds the text shown in the LeoPrediction control's PredictionDocument for several kinds of
 * reading: matching text, Lal Kitab debts, readings and note, numerology, Loshu grid, remedies,
 * the numerology graph and the horary summary. DallaRa.GlobalFunction.gPredictionText is the
 * shared channel between these methods and the library. DallaRa calls write their result into it,
 * and the methods here read it, trim or split it, and render it. Most methods clear the document
 * first, apply theme fonts and colours from GlobalState.FontScheme, then add their content. They
 * then record FromDatabase, PredictionFont and usually PredictionString, so other code can see
 * what was last displayed. ShowHorary must run its DallaRa.Horary call before ShowHorarySummary,
 * because the summary reads the percentages and result text that call fills.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using DallaRa;

#endregion Using Directives

namespace Horoscope
{
    /// <summary>
    /// To Do Prediction
    /// </summary>
    public sealed partial class LeoPrediction : UserControl
    {
        #region Prediction Calculations
        /// <summary>
        /// Prediction Calculations
        /// </summary>
        private void ShowDatabasePrediction()
        {
            //To Clear All Document Contents.
            PredictionDocument.Blocks.Clear();

            // Accumulates the text of the one matching case chosen below; it stays empty if no
            // branch matches.
            string line = string.Empty;

            string tTablename = "Matching";
            string tColumn = "Text1";
            string LangType = "";

            // The pair of _SearchPred[8] and ChoiceMode selects one of four rows in the Matching
            // table. For example, _SearchPred[8] = 2 with ChoiceMode = 1 selects Case 49. A value
            // above 4, or a ChoiceMode other than 0 or 1, matches no branch, and an empty text is
            // rendered.
            if (_SearchPred[8] == 4 && ChoiceMode == 1)
            {
                // The query result arrives in the global gPredictionText rather than as a return
                // value, so it is read right after the call. LangType is passed by ref and may be
                // updated by the call.
                DallaRa.GlobalFunction.GetUserPredictionWithColumnName("Select " + tColumn + " from [" + tTablename + "] where [Case]=47", tTablename, tColumn, ref LangType, _Lang);
                line += DallaRa.GlobalFunction.gPredictionText;
            }
            else if (_SearchPred[8] < 4 && ChoiceMode == 0)
            {
                DallaRa.GlobalFunction.GetUserPredictionWithColumnName("Select " + tColumn + " from [" + tTablename + "] where [Case]=48", tTablename, tColumn, ref LangType, _Lang);
                line += DallaRa.GlobalFunction.gPredictionText;
            }
            else if (_SearchPred[8] < 4 && ChoiceMode == 1)
            {
                DallaRa.GlobalFunction.GetUserPredictionWithColumnName("Select " + tColumn + " from [" + tTablename + "] where [Case]=49", tTablename, tColumn, ref LangType, _Lang);
                line += DallaRa.GlobalFunction.gPredictionText;
            }
            else if (_SearchPred[8] == 4 && ChoiceMode == 0)
            {
                DallaRa.GlobalFunction.GetUserPredictionWithColumnName("Select " + tColumn + " from [" + tTablename + "] where [Case]=50", tTablename, tColumn, ref LangType, _Lang);
                line += DallaRa.GlobalFunction.gPredictionText;
            }

            //Remove Extra Line Feed.
            bool removeCharacter = true;
            // Strips every trailing CRLF pair, not just one. For example, "abc\r\n\r\n" becomes
            // "abc". A lone trailing "\n" or "\r" is kept, because only the two-character pair is
            // tested.
            while (removeCharacter)
            {
                if ((line.EndsWith("\r\n")))
                    line = line.Substring(0, line.Length - 2);
                else
                    removeCharacter = false;
            }

            // The trimmed text is written back to the global before placeholder replacement, so
            // the global ends up holding the final text that is also stored in PredictionString
            // below.
            DallaRa.GlobalFunction.gPredictionText = line;
            DallaRa.GlobalFunction.gPredictionText = ReplaceNamePlaceholders(DallaRa.GlobalFunction.gPredictionText);

            // Language-specific font FontSize
            PredictionDocument.FontFamily = _style.TextFamily11;

            // Forecolor, Backcolor and Fontsize
            PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            // Colours come from the current GlobalState.FontScheme, while the font family comes
            // from the control's _style, so the two can follow different schemes.
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.FontSize = _Size;
            PredictionDocument.TextAlignment = TextAlignment.Justify;

            // FillRunObjects splits this text into Run objects using the document font and size.
            // The male and female set names and the TextFamily25 font source are passed along with
            // it.
            string s = DallaRa.GlobalFunction.gPredictionText;
            string FontFamily1 = PredictionDocument.FontFamily.Source;
            int PSize = _Size;
            string[] replacewords = new string[2];
            replacewords[0] = GlobalFunction.MaleSet.Name;
            replacewords[1] = GlobalFunction.FemaleSet.Name;
            List<Run> predictionRunobjects = TextLayout.FillRunObjects(s, FontFamily1, PSize, replacewords, GlobalState.FontScheme.TextFamily25.Source);

            // All runs go into a single paragraph, so the whole matching text flows as one
            // justified block.
            Paragraph para = new Paragraph();
            foreach (Run rCheck in predictionRunobjects)
            {
                para.Inlines.Add(rCheck);
            }
            PredictionDocument.Blocks.Add(para);

            // Clears the shared flag and mirrors it into this control's FromDatabase, so later
            // readers of either see that this text was not marked as coming from the database.
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            // PredictionString and PredictionFont keep a copy of the final text and font for code
            // outside this method.
            PredictionString = DallaRa.GlobalFunction.gPredictionText;
            PredictionFont = PredictionDocument.FontFamily;
        }
        #endregion Prediction Calculations

        #region Debts Prediction Text
        /// <summary>
        /// Debts Prediction Text
        /// </summary>
        private void ShowPredictionText()
        {
            // The document is emptied before the text is built, so an exception while building it
            // leaves the view blank rather than stale.
            PredictionDocument.Blocks.Clear();

            // AppendDebtsPrediction takes a one-based number and subtracts one itself for the
            // status lookup. Adding one here turns the zero-based MatchingIndex into that form;
            // for example, index 0 becomes debt 1.
            AppendDebtsPrediction(MatchingIndex + 1);

            // Language-specific font FontSize
            ThemePalette fontScheme = GlobalState.LoadDefaultFontScheme();

            // Only the values 1 and 2 choose a family. Any other value leaves the document's
            // previous font family in place.
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionDocument.FontFamily = fontScheme.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionDocument.FontFamily = fontScheme.TextFamily13;
            }
            PredictionDocument.FontSize = _Size;

            // Forecolor, Backcolor and Fontsize
            PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.TextAlignment = TextAlignment.Justify;

            // RTFText renders the global text into the document with ThemeColor03 and ThemeColor27
            // as its two colours, after the document-level font, size and alignment above are set.
            TextLayout.RTFText(DallaRa.GlobalFunction.gPredictionText, PredictionDocument.FontFamily.Source, _Size, GlobalState.FontScheme.ThemeColor03, GlobalState.FontScheme.ThemeColor27, PredictionDocument);

            // AppendDebtsPrediction has already set the global flag to false, so this copies that
            // value.
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            PredictionString = DallaRa.GlobalFunction.gPredictionText;
            PredictionFont = PredictionDocument.FontFamily;
        }
        #endregion Debts Prediction Text

        #region Get Debtsreturn Prediction
        /// <summary>
        /// Get Debtsreturn Prediction
        /// </summary>
        /// <param name="tPdNo"></param>
        internal void AppendDebtsPrediction(int tPdNo)
        {
            // tCurrDesc receives the conditional part of the second text, and tPred receives the
            // first text followed by tCurrDesc.
            string tCurrDesc = "";
            string tPred = "";
            DallaRa.LalKitab tClsLk = new DallaRa.LalKitab();
            // The status lookup uses the zero-based index. A result of 0 is mapped to 2 and any
            // other result to 1; this chooses which half of the conditional text is kept below.
            byte tCurrStatus = tClsLk.CallGetLkRina((byte)(tPdNo - 1));

            if (tCurrStatus == 0)
                tCurrStatus = 2;
            else
                tCurrStatus = 1;
            tPred = string.Empty;
            // Part 1 is read from the global right after the call, because the next call
            // overwrites the same global.
            tClsLk.CallGetLKDebtsPrediction((byte)tPdNo, 1, _Lang);
            tPred = DallaRa.GlobalFunction.gPredictionText;

            // Part 2 must contain "<Else>", and, for status 2, "<EndIf>" after it. If either is
            // missing, or "<Else>" sits before index 12, Substring throws
            // ArgumentOutOfRangeException.
            tClsLk.CallGetLKDebtsPrediction((byte)tPdNo, 2, _Lang);
            int j = 0, d = 0;
            j = DallaRa.GlobalFunction.gPredictionText.IndexOf("<Else>", d);
            // Status 1 keeps the text from character 12 up to "<Else>". For example, with "<Else>"
            // at 40, Substring(12, 28) is taken.
            if (tCurrStatus == 1)
                tCurrDesc = DallaRa.GlobalFunction.gPredictionText.Substring(12, j - 12);
            else
            {
                // Status 2 keeps the text between the end of "<Else>" (six characters) and
                // "<EndIf>". For example, with "<Else>" at 40 and "<EndIf>" at 70, Substring(46,
                // 24) is taken. The search for "<EndIf>" starts at 0, so it finds the first
                // occurrence anywhere in the text.
                d = DallaRa.GlobalFunction.gPredictionText.IndexOf("<EndIf>", (0));
                tCurrDesc = DallaRa.GlobalFunction.gPredictionText.Substring(j + 6, d - (j + 6));
            }
            // The joined text replaces the global, which ShowPredictionText then renders.
            tPred = tPred + "\r\n" + tCurrDesc;
            DallaRa.GlobalFunction.gPredictionText = tPred;
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
        }
        #endregion Get Debtsreturn Prediction

        #region To Choose Reading Pair
        /// <summary>
        /// To Choose Reading Pair
        /// </summary>
        public void SetVariant(short tLkReadingPairs)
        {
            // Stores the variant that ShowLalKitabReading passes as the last argument to
            // CallGetLkReading, so it must be set before that method runs.
            Variant = tLkReadingPairs;
        }
        #endregion To Choose Reading Pair

        #region To Read Lal Kitab5
        /// <summary>
        /// To Read Lal Kitab5
        /// </summary>
        /// <param name="tLkReadingPairs"></param>
        private void ShowLalKitabReading(short tLkReadingPairs)
        {
            // A new LalKitab instance is created on each call; the reading comes back through the
            // global text, not through this object.
            DallaRa.LalKitab tClsLk = new DallaRa.LalKitab();

            PredictionDocument.Blocks.Clear();

            // MatchingIndex and monthIndex are narrowed to byte for the library call, so they are
            // expected to fit in 0 to 255.
            tClsLk.CallGetLkReading(tLkReadingPairs, (byte)MatchingIndex, (byte)monthIndex, _Lang, Variant);

            // Language-specific font FontSize
            ThemePalette fontScheme = GlobalState.LoadDefaultFontScheme();

            // The font family is chosen the same way as in ShowPredictionText: only the values 1
            // and 2 change it.
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionDocument.FontFamily = fontScheme.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionDocument.FontFamily = fontScheme.TextFamily13;
            }
            PredictionDocument.FontSize = _Size;
            // Forecolor, Backcolor and Fontsize
            PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.TextAlignment = TextAlignment.Justify;

            TextLayout.RTFText(DallaRa.GlobalFunction.gPredictionText, PredictionDocument.FontFamily.Source, _Size, GlobalState.FontScheme.ThemeColor03, GlobalState.FontScheme.ThemeColor27, PredictionDocument);

            // No flag is set here, so FromDatabase takes whatever value the library call left in
            // the shared flag.
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            PredictionString = DallaRa.GlobalFunction.gPredictionText;
            PredictionFont = PredictionDocument.FontFamily;
        }
        #endregion To Read Lal Kitab5

        #region To Read Notes
        /// <summary>
        /// To Read Notes
        /// </summary>
        private void ShowLalKitabNote()
        {
            PredictionDocument.Blocks.Clear();

            string LpText = string.Empty;

            // The note text is the "LKNote" resource. If that key is missing, GetString returns
            // null and the concatenation yields an empty string.
            LpText = LpText + rm.GetString("LKNote");

            DallaRa.GlobalFunction.gPredictionText = LpText;

            //Language-specific font
            PredictionDocument.FontFamily = _style.TextFamily11;

            // Font size
            PredictionDocument.FontSize = _Size;

            // Forecolor, Backcolor and Fontsize
            PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.TextAlignment = TextAlignment.Justify;

            TextLayout.RTFText(DallaRa.GlobalFunction.gPredictionText, PredictionDocument.FontFamily.Source, _Size, GlobalState.FontScheme.ThemeColor03, GlobalState.FontScheme.ThemeColor27, PredictionDocument);

            // The note never comes from the database, so the shared flag is cleared before being
            // mirrored.
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            PredictionString = DallaRa.GlobalFunction.gPredictionText;
            PredictionFont = PredictionDocument.FontFamily;
        }
        #endregion To Read Notes

        #region To Do Numerology Calculations
        /// <summary>
        /// To Do Numerology Calculations
        /// </summary>
        private void ShowNumerologyPrediction()
        {
            DallaRa.Numerology cNum = new DallaRa.Numerology();

            PredictionDocument.Blocks.Clear();

            // The library writes the numerology prediction for the selected MatchingIndex into the
            // global text, which is rendered below.
            cNum.CallNumerologyPrediction((byte)MatchingIndex, _Lang);

            // Language-specific font FontSize
            ThemePalette fontScheme = GlobalState.LoadDefaultFontScheme();

            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionDocument.FontFamily = fontScheme.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionDocument.FontFamily = fontScheme.TextFamily13;
            }
            PredictionDocument.FontSize = _Size;
            // Forecolor, Backcolor and Fontsize
            PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.TextAlignment = TextAlignment.Justify;

            TextLayout.RTFText(DallaRa.GlobalFunction.gPredictionText, PredictionDocument.FontFamily.Source, _Size, GlobalState.FontScheme.ThemeColor03, GlobalState.FontScheme.ThemeColor27, PredictionDocument);

            // As with the Lal Kitab reading, the shared flag is copied unchanged from whatever the
            // library call set.
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            PredictionString = DallaRa.GlobalFunction.gPredictionText;
            PredictionFont = PredictionDocument.FontFamily;
        }
        #endregion To Do Numerology Calculations

        #region To Do Loshu Calculations
        /// <summary>
        /// To Do Loshu Calculations
        /// </summary>
        private void ShowLoshuGrid()
        {
            DallaRa.Numerology cNum = new DallaRa.Numerology();

            PredictionDocument.Blocks.Clear();

            string[] TempArray = null;
            // LoshuCalc fills TempArray from the active set's date of birth; the same array is
            // passed to every prediction call in the loop below.
            cNum.LoshuCalc(ref TempArray, DallaRa.GlobalFunction.ActiveSet.DOB);

            int i = 0;
            int j = 0;
            string tmpString = "";

            // Each entry is how many sub-items the plane at that index has. With 11 planes the
            // loop makes 1+9+2+3+3+2+1+1+1+1+1 = 25 prediction calls, with (plane, k) passed as
            // (i, j).
            int[] tPlane = { 1, 9, 2, 3, 3, 2, 1, 1, 1, 1, 1 };
            FontFamily tmpFontFam = new FontFamily();
            // Every heading and body is appended to this one paragraph, which is added to the
            // document only after the loop ends.
            Paragraph Pp = new Paragraph();

            for (int plane = 0; plane < tPlane.Length; plane++)
            {
                for (int k = 0; k < tPlane[plane]; k++)
                {
                    i = plane;
                    j = k;
                    // The global is cleared before each call so that an item producing no text is
                    // not mistaken for the previous item's output.
                    DallaRa.GlobalFunction.gPredictionText = "";
                    cNum.CallLoshuPrediction(DallaRa.GlobalFunction.ActiveSet.DOB, TempArray, i, j, _Lang);

                    // Results shorter than five characters are treated as empty and skipped. A
                    // longer result must contain "\r\n"; otherwise IndexOf returns -1 and
                    // Substring throws.
                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        // The first line of the result becomes the heading, and the remainder
                        // after the CRLF becomes the body.
                        tmpString = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n"));

                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                        // tmpFontFam keeps its previous value, initially a default FontFamily,
                        // when PredictionFontFamily is neither 1 nor 2.
                        ThemePalette fontScheme = GlobalState.LoadDefaultFontScheme();

                        if (GlobalFunction.PredictionFontFamily == 1)
                        {
                            tmpFontFam = fontScheme.TextFamily11;
                        }
                        else if (GlobalFunction.PredictionFontFamily == 2)
                        {
                            tmpFontFam = fontScheme.TextFamily13;
                        }

                        // The heading block is fixed to AyanamsaValue width and centred in
                        // ThemeColor03. The body block below has no width set and is justified in
                        // ThemeColor27.
                        TextBlock tb = new TextBlock();
                        tb.FontFamily = tmpFontFam;
                        tb.Width = AyanamsaValue;
                        tb.FontSize = _Size;
                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        tb.TextAlignment = TextAlignment.Center;
                        tb.TextWrapping = TextWrapping.Wrap;
                        tb.Text = tmpString.Trim() + "\r\n";
                        Pp.Inlines.Add(tb);

                        tb = new TextBlock();
                        tb.FontFamily = tmpFontFam;
                        tb.FontSize = _Size;
                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                        tb.TextAlignment = TextAlignment.Justify;
                        tb.TextWrapping = TextWrapping.Wrap;
                        tb.Text = DallaRa.GlobalFunction.gPredictionText + "\r\n";
                        Pp.Inlines.Add(tb);
                    }
                }
            }

            // Only the background is set at document level here, because each TextBlock carries
            // its own font, size and colour.
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.Blocks.Add(Pp);

            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
            PredictionFont = PredictionDocument.FontFamily;
        }
        #endregion To Do Loshu Calculations

        #region To Do Numerology Remedies
        /// <summary>
        /// To Do Numerology Remedies
        /// </summary>
        private void ShowNumRemedies()
        {
            PredictionDocument.Blocks.Clear();

            short tBN = 1;
            short tNO = 1;

            short tDNo = 1;
            ushort[] tDivNo = null;
            short[] tFriendlyNo = null;

            short DstNo = 1;

            string DivisionText = string.Empty;

            short SupNo = 1;
            short AntNo = 1;
            short NetNo = 1;
            string FVNOString = string.Empty;
            string EVNoString = string.Empty;
            short NVNo = 1;

            DallaRa.Numerology cNum = new DallaRa.Numerology();

            // FillNumerology derives many numbers from the date of birth and name, but this method
            // uses only tBN.
            cNum.FillNumerology(DallaRa.GlobalFunction.ActiveSet.DOB, DallaRa.GlobalFunction.ActiveSet.Name, out tBN, out tNO, out tDNo, out tDivNo, out tFriendlyNo, out DstNo, out DivisionText, out SupNo, out AntNo, out FVNOString, out EVNoString, out NetNo, out NVNo);

            byte BaseNum = 0;
            string tTableName = "";

            FontFamily tmpFontFam = new FontFamily();

            Paragraph Pp = new Paragraph();

            // i runs from 1 to 21 and gives the header index, while BaseNum skips 2. The pairs go
            // (1,1), (2,3), (3,4) and so on up to (21,22), so header i is shown with the remedy
            // for BaseNum.
            for (byte i = 1; i < 22; i++)
            {
                BaseNum += 1;
                if (BaseNum == 2)
                    BaseNum += 1;

                // The remedy text for this BaseNum and tBN arrives in the global text.
                cNum.CallNumRemediesPrediction(BaseNum, Convert.ToInt16(tBN), _Lang);

                // Removes all trailing CRLF pairs so that the single "\r\n" added after the body
                // controls the spacing.
                while (true)
                {
                    if (!(DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")))
                        break;
                    else
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }

                // Language-specific font FontSize
                ThemePalette fontScheme = GlobalState.LoadDefaultFontScheme();

                if (GlobalFunction.PredictionFontFamily == 1)
                {
                    tmpFontFam = fontScheme.TextFamily11;
                }
                else if (GlobalFunction.PredictionFontFamily == 2)
                {
                    // For family 2 this view uses TextFamily16 rather than the TextFamily13 used
                    // by the numerology and Loshu views.
                    tmpFontFam = fontScheme.TextFamily16;
                }

                // The header is looked up by the loop index i, not BaseNum, from the Num_Remedies
                // table in the current language.
                tTableName = DallaRa.GlobalFunction.GetTable_Header("Num_Remedies", _Lang, i);
                TextBlock tb = new TextBlock();
                tb.FontFamily = tmpFontFam;

                tb.FontSize = _Size;
                tb.Width = AyanamsaValue;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                tb.TextAlignment = TextAlignment.Center;
                tb.TextWrapping = TextWrapping.Wrap;
                tb.Text = tTableName + "\r\n";

                Pp.Inlines.Add(tb);

                tb = new TextBlock();
                tb.FontFamily = tmpFontFam;

                tb.FontSize = _Size;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);

                tb.TextAlignment = TextAlignment.Justify;
                tb.TextWrapping = TextWrapping.Wrap;
                tb.Text = DallaRa.GlobalFunction.gPredictionText + "\r\n";
                Pp.Inlines.Add(tb);
            }

            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.Blocks.Add(Pp);

            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            PredictionFont = PredictionDocument.FontFamily;
        }
        #endregion To Do Numerology Remedies

        #region To Get Loshu LikeValue
        /// <summary>
        /// To Get Loshu LikeValue
        /// </summary>
        private void ShowNumerologyGraph()
        {
            PredictionDocument.Blocks.Clear();

            // Only the first segment of the expanded PrnNumGraphStr resource is used; it is
            // appended as closing text after the favourable numbers.
            string LpText = GlobalState.ExpandTemplateSegments(rm.GetString("PrnNumGraphStr"), ref rm)[0];

            // Language-specific font FontSize
            FontFamily tmpFontFam = new FontFamily();

            Paragraph Pp = new Paragraph();

            ThemePalette fontScheme = GlobalState.LoadDefaultFontScheme();

            if (GlobalFunction.PredictionFontFamily == 1)
            {
                tmpFontFam = fontScheme.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                tmpFontFam = fontScheme.TextFamily13;
            }

            TextBlock tb = new TextBlock();

            // The graph is nested as AllPlanesPanelRoot, then AllPlanesPanel, then a filling
            // Viewbox, then LoshuNumPanel, then LeoBarGraph. Both grids are AyanamsaValue wide,
            // and the root is left-aligned.
            Grid AllPlanesPanel = new Grid();
            AllPlanesPanel.RowDefinitions.Add(new RowDefinition());
            AllPlanesPanel.ColumnDefinitions.Add(new ColumnDefinition());
            AllPlanesPanel.Width = AyanamsaValue;

            Grid AllPlanesPanelRoot = new Grid();
            AllPlanesPanelRoot.RowDefinitions.Add(new RowDefinition());
            AllPlanesPanelRoot.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox RootviewBox1 = new Viewbox();
            AllPlanesPanelRoot.Width = AyanamsaValue;
            AllPlanesPanelRoot.HorizontalAlignment = HorizontalAlignment.Left;

            Grid.SetRow(AllPlanesPanel, 0);
            Grid.SetColumn(AllPlanesPanel, 0);

            StackPanel LoshuNumPanel = new StackPanel();

            #region" Loshu Planet Number Graph "

            LeoBarGraph Lg = new LeoBarGraph();

            RootviewBox1 = new Viewbox();
            Grid.SetRow(RootviewBox1, 0);
            Grid.SetColumn(RootviewBox1, 0);
            RootviewBox1.Stretch = Stretch.Fill;

            // These settings are applied before CallNumerologyLiftGraph, which is given
            // AyanamsaValue as its width.
            Lg.SetLocalPackage = 1;
            Lg.SetLocalLanguage = _Lang;
            Lg.SetLanguageChange = 1;
            Lg.SetLineBarGraphType = 2;
            Lg.CallNumerologyLiftGraph(AyanamsaValue);

            LoshuNumPanel.Children.Add(Lg);

            RootviewBox1.Child = LoshuNumPanel;

            AllPlanesPanel.Children.Add(RootviewBox1);
            AllPlanesPanelRoot.Children.Add(AllPlanesPanel);

            // Adding a UIElement to Inlines wraps it in an InlineUIContainer, so the graph sits
            // inside the same paragraph as the text that follows.
            Pp.Inlines.Add(AllPlanesPanelRoot);

            #endregion" Loshu Planet Number Graph "

            #region" Favoutable Numbers "

            short Tbn1 = 1;
            short Tno1 = 1;
            short Tfn11 = 1;
            ushort[] Tfng11 = null;
            short[] Tfng2211 = null;
            short Tdsn1 = 1;
            string Tdt11 = string.Empty;
            short Tsn1 = 1;
            short Tan1 = 1;
            string Tfvno1 = string.Empty;
            string Tevno1 = string.Empty;
            short Tnn1 = 1;
            short Tnvn1 = 1;

            DallaRa.Numerology cNum = new DallaRa.Numerology();
            // Of the values filled here, only Tfng11 and Tfng2211 are used. Each must hold at
            // least eight entries for the loops below.
            cNum.FillNumerology(DallaRa.GlobalFunction.ActiveSet.DOB, DallaRa.GlobalFunction.ActiveSet.Name, out Tbn1, out Tno1, out Tfn11, out Tfng11, out Tfng2211, out Tdsn1, out Tdt11, out Tsn1, out Tan1, out Tfvno1, out Tevno1, out Tnn1, out Tnvn1);

            string FavouraString = "";
            string[] tmpStringArray = GlobalState.ExpandTemplateSegments(rm.GetString("lNumerologyFavorites"), ref rm);
            byte i = 0;

            // Two rows are built: c2 = 0 from Tfng11 and c2 = 1 from Tfng2211. Each row is
            // labelled by the matching segment of lNumerologyFavorites.
            for (byte c2 = 0; c2 < 2; c2++)
            {
                if ((c2 == 0))
                {
                    FavouraString = "";
                    // The eight values are joined with pTo and a space after each of the first
                    // seven, giving seven separators.
                    for (i = 0; i < 8; i++)
                    {
                        FavouraString = FavouraString + System.Convert.ToString(Math.Abs(Tfng11[i]));
                        if ((i < 7))
                            FavouraString = FavouraString + pTo + " ";
                    }
                }

                if ((c2 == 1))
                {
                    FavouraString = "";
                    for (i = 0; i < 8; i++)
                    {
                        FavouraString = FavouraString + Tfng2211[i].ToString();
                        if ((i < 7))
                            FavouraString = FavouraString + pTo + " ";
                    }
                }

                TextBlock tb1 = new TextBlock();
                tb1.FontFamily = tmpFontFam;
                tb1.Width = AyanamsaValue;
                tb1.FontSize = _Size;
                tb1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                tb1.TextAlignment = TextAlignment.Left;
                tb1.TextWrapping = TextWrapping.Wrap;
                // The label is followed by pOf. The value block is nested inside the label block
                // so that it continues on the same line in ThemeColor27, while the label uses
                // ThemeColor03.
                tb1.Text = "\r\n" + tmpStringArray[c2] + " " + pOf + " ";
                TextBlock tb4 = new TextBlock();
                tb4.FontFamily = tmpFontFam;
                tb4.FontSize = _Size;
                tb4.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                tb4.TextAlignment = TextAlignment.Justify;
                tb4.Text = FavouraString;
                tb1.Inlines.Add(tb4);
                Pp.Inlines.Add(tb1);
            }

            // The TextBlock created earlier is first given its settings here and carries the
            // PrnNumGraphStr text after the two favourable rows.
            tb = new TextBlock();
            tb.FontFamily = tmpFontFam;

            tb.FontSize = _Size;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            tb.TextAlignment = TextAlignment.Justify;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Text = "\r\n" + LpText;
            Pp.Inlines.Add(tb);

            #endregion" Favoutable Numbers "

            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.Blocks.Add(Pp);

            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            PredictionFont = PredictionDocument.FontFamily;
        }
        #endregion To Get Loshu LikeValue

        #region To Do Horary
        /// <summary>
        /// To Do Horary
        /// </summary>
        private void ShowHorary()
        {
            // The Horary instance is created once and reused by later calls.
            if (Horaryindex == null)
            {
                Horaryindex = new DallaRa.Horary();
            }
            // MatchingIndex 0 shows the summary and 1 shows the detailed view. Any other value
            // does nothing, so the document keeps its previous content.
            switch (MatchingIndex)
            {
                case 0:
                    // Fills UnFavourable, Favourable and HoraryResultText by ref;
                    // ShowHorarySummary, called next, reads those fields.
                    Horaryindex.CallHorarySummary(ref UnFavourable, ref Favourable, ref HoraryResultText, _Lang);
                    ShowHorarySummary();
                    break;
                case 1:
                    // The detailed call fills the horary value, lordship and exaltation fields by
                    // ref before BuildPrediction3 is called.
                    Horaryindex.CallHoraryDetailed(ref UnFavourable, ref Favourable, ref BookolestInfo, ref HoraryValues01, ref HoraryValues02, ref HoraryValues03, ref HoraryValues04, ref exaltationCodes, ref HoraryValues05, ref HoraryValues06, ref HoraryValues07, ref HoraryValues08, ref HoraryValues09, ref HoraryValues10, ref HoraryValues11, ref HoraryValues12, ref HoraryValues13, ref HoraryValues14, ref LordshipReturn_H12_H11, ref LordshipReturn_H11, ref LordshipReturn_H12, ref HoraryResultText, _Lang);
                    BuildPrediction3();
                    break;
            }
        }
        #endregion To Do Horary

        #region To Do Horary Summary
        /// <summary>
        /// To Do Horary Summary
        /// </summary>
        private void ShowHorarySummary()
        {
            PredictionDocument.Blocks.Clear();
            string LpText = "";

            // Segments 0, 1, 2 and 12 to 15 of lHoraryResult are used, so the resource must expand
            // to at least 16 segments.
            string[] TmpArrayhor = GlobalState.ExpandTemplateSegments(rm.GetString("lHoraryResult"), ref rm);

            LpText = TmpArrayhor[0] + " " + pOf + " " + DallaRa.GlobalFunction.ActiveSet.HoraryQuestion + "\r\n" + TmpArrayhor[1] + " " + pOf + " ";

            //Horary House Starts
            byte i = 0;
            // Up to three houses are listed, and zero entries are skipped. House numbers are
            // one-based, so house 5 reads pH[4]. A separator follows the first two only when the
            // array has more than two entries. For example, {5,7,11} gives pH[4], pTo, pH[6], pTo,
            // pH[10], while {5,7} gives the two names with no separator.
            for (; i < 3; i++)
            {
                if (DallaRa.GlobalFunction.ActiveSet.HoraryHouse.Length > i)
                {
                    if (DallaRa.GlobalFunction.ActiveSet.HoraryHouse[i] != 0)
                    {
                        LpText = LpText + pH[DallaRa.GlobalFunction.ActiveSet.HoraryHouse[i] - 1];
                        if (i < 2)
                        {
                            if ((DallaRa.GlobalFunction.ActiveSet.HoraryHouse.Length > 2))
                                LpText = LpText + pTo + " ";
                        }
                    }
                }
            }
            //Horary House Ends

            LpText = LpText + "\r\n" + TmpArrayhor[2] + " " + pOf;

            //Horary Planet Starts
            for (i = 0; i < 2; i++)
            {
                // Up to two planets are listed. Planet codes index planetNames directly, without
                // the minus one used for houses, and pTo follows only a non-zero first planet.
                if (DallaRa.GlobalFunction.ActiveSet.HoraryPlanet.Length > i)
                {
                    if (DallaRa.GlobalFunction.ActiveSet.HoraryPlanet[i] != 0)
                    {
                        LpText = LpText + planetNames[DallaRa.GlobalFunction.ActiveSet.HoraryPlanet[i]];
                        if (i == 0)
                            LpText = LpText + pTo + " ";
                    }
                }
            }

            //Horary Planet Ends
            LpText = LpText + "\r\n\r\n" + TmpArrayhor[12] + " " + TmpArrayhor[13] + " " + pOf + " ";

            //Result 1 Starts
            Paragraph pFinal = new Paragraph();

            // The summary paragraph alternates plain labels in TextFamily11 at _Size with figures
            // in TextFamily25 at _sizeB.
            Run run1 = new Run();
            run1.FontFamily = _style.TextFamily11;

            run1.FontSize = _Size;
            run1.Text = LpText;
            pFinal.Inlines.Add(run1);

            // Formats with two decimals plus a percent sign; for example, 37.5 becomes "37.50%".
            LpText = string.Format("{0:F2}", UnFavourable);
            LpText = LpText + "%";

            Run run2 = new Run();
            run2.FontFamily = _style.TextFamily25;
            run2.FontSize = _sizeB;
            run2.Text = LpText;
            pFinal.Inlines.Add(run2);

            //Result 2 Starts
            LpText = "\r\n" + TmpArrayhor[12] + " ";
            LpText = LpText + TmpArrayhor[14];
            LpText = LpText + " " + pOf + " ";

            Run run3 = new Run();
            run3.FontFamily = _style.TextFamily11;

            run3.FontSize = _Size;
            run3.Text = LpText;
            pFinal.Inlines.Add(run3);

            // The favourable figure is formatted the same way as the unfavourable one.
            LpText = string.Format("{0:F2}", Favourable);
            LpText = LpText + "%";

            Run run4 = new Run();
            run4.FontFamily = _style.TextFamily25;

            run4.FontSize = _sizeB;
            run4.Text = LpText;
            pFinal.Inlines.Add(run4);

            LpText = "\r\n\r\n" + TmpArrayhor[15];
            LpText = LpText + " " + pOf;

            // This label ends in pOf; the horary result text it introduces goes into the separate
            // paragraph added below.
            Run run5 = new Run();
            run5.FontFamily = _style.TextFamily11;
            run5.FontSize = _Size;
            run5.Text = LpText;
            pFinal.Inlines.Add(run5);

            //Result 2 Ends

            PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.TextAlignment = TextAlignment.Justify;
            PredictionDocument.Blocks.Add(pFinal);

            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            // This is read before gPredictionText is replaced with HoraryResultText below, so it
            // holds the global text as it was when this method began.
            PredictionString = DallaRa.GlobalFunction.gPredictionText;
            PredictionFont = PredictionDocument.FontFamily;

            LpText = HoraryResultText;

            //'Horary Message Starts
            DallaRa.GlobalFunction.gPredictionText = LpText;

            // The result message gets its own paragraph, with a font chosen by
            // PredictionFontFamily (TextFamily16 for 2). It keeps the default family when
            // PredictionFontFamily is neither 1 nor 2.
            Run Runlist2 = new Run();
            Runlist2.FontSize = _Size;
            Runlist2.Text = DallaRa.GlobalFunction.gPredictionText;

            // Language-specific font FontSize
            ThemePalette fontScheme = GlobalState.LoadDefaultFontScheme();

            if (GlobalFunction.PredictionFontFamily == 1)
            {
                Runlist2.FontFamily = fontScheme.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                Runlist2.FontFamily = fontScheme.TextFamily16;
            }

            PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.TextAlignment = TextAlignment.Justify;
            PredictionDocument.Blocks.Add(new Paragraph(Runlist2));

            // The flag is cleared again after the message paragraph, so FromDatabase stays false
            // once both paragraphs are added.
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
        }
        #endregion To Do Horary Summary
    }
}
